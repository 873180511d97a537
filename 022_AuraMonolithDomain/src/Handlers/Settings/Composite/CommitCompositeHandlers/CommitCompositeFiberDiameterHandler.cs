using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsCommitComposite;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Composite.CommitCompositeHandlers;

/// <summary>
/// Commits the pending change of the FiberDiameter setting of the Composite with the request's Id, through the service.
/// </summary>
public class CommitCompositeFiberDiameterHandler : IRequestHandler<RequestCommitCompositeFiberDiameter, BaseResponse>
{
    private readonly CompositeService _compositeService;

    public CommitCompositeFiberDiameterHandler(CompositeService compositeService)
    {
        _compositeService = compositeService;
    }

    public async Task<BaseResponse> Handle(RequestCommitCompositeFiberDiameter request, CancellationToken cancellationToken)
    {
        try
        {
            await _compositeService.CommitFiberDiameterAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}
