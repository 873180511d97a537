using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsCommitComposite;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Composite.CommitCompositeHandlers;

/// <summary>
/// Commits the pending change of the FiberType setting of the Composite with the request's Id, through the service.
/// </summary>
public class CommitCompositeFiberTypeHandler : IRequestHandler<RequestCommitCompositeFiberType, BaseResponse>
{
    private readonly CompositeService _compositeService;

    public CommitCompositeFiberTypeHandler(CompositeService compositeService)
    {
        _compositeService = compositeService;
    }

    public async Task<BaseResponse> Handle(RequestCommitCompositeFiberType request, CancellationToken cancellationToken)
    {
        try
        {
            await _compositeService.CommitFiberTypeAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}
