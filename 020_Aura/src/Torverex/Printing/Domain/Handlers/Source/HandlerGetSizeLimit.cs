using Torverex.API.Contract.Internal;
using Torverex.API.Contract.Internal.BaseResponse;
using Torverex.API.Contract.Responses;
using Torverex.API.Contract;
using Torverex.Monolith.API.Contract.Requests.Source;
using Torverex.Monolith.API.Contract.Responses;
using Torverex.Printing.Domain.Configurations;
using Torverex.Printing.Domain.Services;
using MediatR;
using Microsoft.Extensions.Configuration;

namespace Torverex.Printing.Domain.Handlers.Source;

/// <summary>
/// Reports the configured per-company storage cap; the value is read once at construction, so
/// configuration changes are not seen by an existing instance.
/// </summary>
public class HandlerGetSizeLimit : IRequestHandler<RequestGetSizeLimit, BaseResponse<ResponseSourceGetSizeLimit>>
{
    private readonly MonolithSettings _monolithSettings;
    public HandlerGetSizeLimit(IMonolithConfigurationService monolithConfigurationService, IConfiguration configuration)
    {
        _monolithSettings = monolithConfigurationService.GetSectionMonolithSettings(configuration);
    }

    public async Task<API.Contract.Internal.BaseResponse.BaseResponse<ResponseSourceGetSizeLimit>> Handle(RequestGetSizeLimit request, CancellationToken cancellationToken)
    {
        // No I/O happens here; the async signature only satisfies the MediatR interface.
        return new API.Contract.Internal.BaseResponse.BaseResponse<ResponseSourceGetSizeLimit>(true, new ResponseSourceGetSizeLimit(_monolithSettings.SourceTotalLimitInBytes));
    }
}
