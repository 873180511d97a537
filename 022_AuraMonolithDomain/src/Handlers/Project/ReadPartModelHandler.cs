namespace Aura.Monolith.Domain.Handlers.Project;

using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Project;
using Aura.Monolith.API.Contract.Responses.Project;
using Aura.Util.Services.Files;
using MediatR;
using System.Text;

/// <summary>
/// Reads back a part model that UploadPartModelHandler stored, by the path it answered with.
/// </summary>
public class ReadPartModelHandler : IRequestHandler<ReadPartModelRequest, BaseResponse<ReadPartModelResponse>>
{
    private readonly IFileService _fileService;

    public ReadPartModelHandler(IFileService fileService)
    {
        _fileService = fileService;
    }

    public async Task<BaseResponse<ReadPartModelResponse>> Handle(ReadPartModelRequest request, CancellationToken cancellationToken)
    {
        try
        {
            using var stream = new MemoryStream();
            await _fileService.ReadToStreamAsync(stream, request.path, cancellationToken);
            return new BaseResponse<ReadPartModelResponse>(true, new ReadPartModelResponse(Encoding.ASCII.GetString(stream.ToArray())));
        }
        catch (Exception ex)
        {
            Console.WriteLine($"ReadPartModelHandler exception: {ex.Message}");
            return new BaseResponse<ReadPartModelResponse>(false, errorMessage: ex.Message);
        }
    }
}
