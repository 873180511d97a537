using Torverex.API.Contract.Internal;
using Torverex.API.Contract.Internal.BaseResponse;
using Torverex.API.Contract.Responses;
using Torverex.API.Contract;
using Torverex.Monolith.API.Contract.Requests.Source;
using Torverex.Monolith.API.Contract.Responses;
using Torverex.Printing.Domain.Repositories;
using Torverex.Util;
using MediatR;

namespace Torverex.Printing.Domain.Handlers.Source;

/// <summary>
/// Reports the bytes a company's stored sources use in total, the figure compared against the
/// storage limit.
/// </summary>
public class HandlerGetTotalSize(ISourceRepository sourceRepository, ICancellationService cancellationService) : IRequestHandler<RequestGetTotalSize, BaseResponse<ResponseSourceGetTotalSize>>
{
    private readonly ISourceRepository _sourceRepository = sourceRepository;
    private readonly ICancellationService _cancellationService = cancellationService;

    public async Task<API.Contract.Internal.BaseResponse.BaseResponse<ResponseSourceGetTotalSize>> Handle(RequestGetTotalSize request, CancellationToken cancellationToken)
    {
        var readRes = await _sourceRepository.ReadTotalSizeByCompanyIdAsync(request.CompanyId, cancellationToken);
        if (readRes.IsOk())
        {
            var responseGroup = new ResponseSourceGetTotalSize
            {
                TotalSizeInBytes = readRes.Payload
            };

            return new API.Contract.Internal.BaseResponse.BaseResponse<ResponseSourceGetTotalSize>(true, responseGroup);
        }
        // The repository's message is passed through so callers see why the sum failed.
        return new API.Contract.Internal.BaseResponse.BaseResponse<ResponseSourceGetTotalSize>(false, null, readRes.AdditionalMessage);
    }
}
