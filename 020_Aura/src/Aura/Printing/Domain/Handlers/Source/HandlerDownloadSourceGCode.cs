/*
 * Serves a source's G-code file as a download. The source record is read by id to get its stored
 * CodePath and CodeFileName, and the file's bytes are loaded through IFileService. Both are
 * wrapped in a successful BaseResponse with a generic binary content type. If either step fails,
 * the response is unsuccessful and carries a message instead.
 */
using Aura.API.Contract.Internal;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Source;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Repositories;
using Aura.Util;
using Aura.Util.Services.Files;
using MediatR;

namespace Aura.Printing.Domain.Handlers.Source;

public class HandlerDownloadSourceGCode : IRequestHandler<RequestDownloadSourceGCode, BaseResponse<ResponseSourceFile>>
{
    private readonly ISourceRepository _repository;
    private readonly IFileService _fileService;

    public HandlerDownloadSourceGCode(Repositories.ISourceRepository repository, IFileService fileService)
    {
        _repository = repository;
        _fileService = fileService;
    }

    public async Task<API.Contract.Internal.BaseResponse.BaseResponse<ResponseSourceFile>> Handle(RequestDownloadSourceGCode request, CancellationToken cancellationToken)
    {
        var readSourceRes = await _repository.ReadAsync(request.SourceId, cancellationToken);
        // Any repository failure is reported as "could not find", with the id in the message; the
        // repository's own message is not passed on.
        if (!readSourceRes.IsOk())
        {
            return new API.Contract.Internal.BaseResponse.BaseResponse<ResponseSourceFile>(false, null, $"Could not find source with id {request.SourceId}");
        }
        var source = readSourceRes.Payload!;
        var gcodeBytes = await _fileService.ReadAsBytesAsync(source.CodePath, cancellationToken);
        // A null result from ReadAsBytesAsync is treated as an unreadable file, and the path goes
        // into the message.
        if (gcodeBytes == null)
        {
            return new API.Contract.Internal.BaseResponse.BaseResponse<ResponseSourceFile>(false, null, $"Could not read file byte at path {source.CodePath}");
        }
        return new API.Contract.Internal.BaseResponse.BaseResponse<ResponseSourceFile>(true, new ResponseSourceFile(gcodeBytes, source.CodeFileName, "application/octet-stream"));
    }
}
