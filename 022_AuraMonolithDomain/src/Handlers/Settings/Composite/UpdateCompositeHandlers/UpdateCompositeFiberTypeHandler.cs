using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Composite.UpdateCompositeHandlers;

/// <summary>
/// Sets the FiberType setting of the Composite with the request's Id, through the service.
/// </summary>
public class UpdateCompositeFiberTypeHandler : IRequestHandler<RequestUpdateCompositeFiberType, BaseResponse>
{
    private readonly CompositeService _compositeService;

    public UpdateCompositeFiberTypeHandler(CompositeService compositeService)
    {
        _compositeService = compositeService;
    }

    public async Task<BaseResponse> Handle(RequestUpdateCompositeFiberType request, CancellationToken cancellationToken)
    {
        try
        {
            await _compositeService.UpdateFiberTypeAsync(request.Id, request.Value);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}
