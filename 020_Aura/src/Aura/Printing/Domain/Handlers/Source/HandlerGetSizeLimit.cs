/*
 * Reports the per-company source storage limit taken from MonolithSettings. The settings section
 * is read once, in the constructor, so each handler instance returns the value loaded when it was
 * built.
 */
using Aura.API.Contract.Internal;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;
using Aura.Monolith.API.Contract.Requests.Source;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Configurations;
using Aura.Printing.Domain.Services;
using MediatR;
using Microsoft.Extensions.Configuration;

namespace Aura.Printing.Domain.Handlers.Source;

public class HandlerGetSizeLimit : IRequestHandler<RequestGetSizeLimit, BaseResponse<ResponseSourceGetSizeLimit>>
{
    private readonly MonolithSettings _monolithSettings;
    public HandlerGetSizeLimit(IMonolithConfigurationService monolithConfigurationService, IConfiguration configuration)
    {
        _monolithSettings = monolithConfigurationService.GetSectionMonolithSettings(configuration);
    }

    public async Task<API.Contract.Internal.BaseResponse.BaseResponse<ResponseSourceGetSizeLimit>> Handle(RequestGetSizeLimit request, CancellationToken cancellationToken)
    {
        // HandlerUpdateSourceContentCode checks new content against this same
        // SourceTotalLimitInBytes setting, so the value returned here is the one enforced there.
        return new API.Contract.Internal.BaseResponse.BaseResponse<ResponseSourceGetSizeLimit>(true, new ResponseSourceGetSizeLimit(_monolithSettings.SourceTotalLimitInBytes));
    }
}
