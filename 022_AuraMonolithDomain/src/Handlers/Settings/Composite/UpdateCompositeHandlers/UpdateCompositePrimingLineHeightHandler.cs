using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Composite.UpdateCompositeHandlers;

/// <summary>
/// Sets the PrimingLineHeight setting of the Composite with the request's Id, through the service.
/// </summary>
public class UpdateCompositePrimingLineHeightHandler : IRequestHandler<RequestUpdateCompositePrimingLineHeight, BaseResponse>
{
    private readonly CompositeService _compositeService;

    public UpdateCompositePrimingLineHeightHandler(CompositeService compositeService)
    {
        _compositeService = compositeService;
    }

    public async Task<BaseResponse> Handle(RequestUpdateCompositePrimingLineHeight request, CancellationToken cancellationToken)
    {
        try
        {
            await _compositeService.UpdatePrimingLineHeightAsync(request.Id, request.Value);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}
