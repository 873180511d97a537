using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Composite.UpdateCompositeHandlers;

/// <summary>
/// Sets the FiberDiameter setting of the Composite with the request's Id, through the service.
/// </summary>
public class UpdateCompositeFiberDiameterHandler : IRequestHandler<RequestUpdateCompositeFiberDiameter, BaseResponse>
{
    private readonly CompositeService _compositeService;

    public UpdateCompositeFiberDiameterHandler(CompositeService compositeService)
    {
        _compositeService = compositeService;
    }

    public async Task<BaseResponse> Handle(RequestUpdateCompositeFiberDiameter request, CancellationToken cancellationToken)
    {
        try
        {
            await _compositeService.UpdateFiberDiameterAsync(request.Id, request.Value);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}
