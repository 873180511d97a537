/*
 * Returns how many bytes of sources a company currently stores, as reported by
 * ReadTotalSizeByCompanyIdAsync. On success the number is wrapped in ResponseSourceGetTotalSize.
 * On failure the repository's AdditionalMessage is passed through as the error.
 */
using Aura.API.Contract.Internal;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;
using Aura.Monolith.API.Contract.Requests.Source;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Repositories;
using Aura.Util;
using MediatR;

namespace Aura.Printing.Domain.Handlers.Source;

public class HandlerGetTotalSize(ISourceRepository sourceRepository, ICancellationService cancellationService) : IRequestHandler<RequestGetTotalSize, BaseResponse<ResponseSourceGetTotalSize>>
{
    private readonly ISourceRepository _sourceRepository = sourceRepository;
    private readonly ICancellationService _cancellationService = cancellationService;

    public async Task<API.Contract.Internal.BaseResponse.BaseResponse<ResponseSourceGetTotalSize>> Handle(RequestGetTotalSize request, CancellationToken cancellationToken)
    {
        var readRes = await _sourceRepository.ReadTotalSizeByCompanyIdAsync(request.CompanyId, cancellationToken);
        if (readRes.IsOk())
        {
            // The total is passed on exactly as the repository returned it, with no rounding or
            // unit conversion.
            var responseGroup = new ResponseSourceGetTotalSize
            {
                TotalSizeInBytes = readRes.Payload
            };

            return new API.Contract.Internal.BaseResponse.BaseResponse<ResponseSourceGetTotalSize>(true, responseGroup);
        }
        // On failure the data is null and only the repository's message is kept, so callers must
        // check success before reading TotalSizeInBytes.
        return new API.Contract.Internal.BaseResponse.BaseResponse<ResponseSourceGetTotalSize>(false, null, readRes.AdditionalMessage);
    }
}
