using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Composite.UpdateCompositeHandlers;

/// <summary>
/// Sets the TemperatureOnFLs setting of the Composite with the request's Id, through the service.
/// </summary>
public class UpdateCompositeTemperatureOnFLsHandler : IRequestHandler<RequestUpdateCompositeTemperatureOnFLs, BaseResponse>
{
    private readonly CompositeService _compositeService;

    public UpdateCompositeTemperatureOnFLsHandler(CompositeService compositeService)
    {
        _compositeService = compositeService;
    }

    public async Task<BaseResponse> Handle(RequestUpdateCompositeTemperatureOnFLs request, CancellationToken cancellationToken)
    {
        try
        {
            await _compositeService.UpdateTemperatureOnFLsAsync(request.Id, request.Value);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}
