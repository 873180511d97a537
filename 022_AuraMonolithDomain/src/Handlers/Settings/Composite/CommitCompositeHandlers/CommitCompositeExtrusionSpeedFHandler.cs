using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsCommitComposite;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Composite.CommitCompositeHandlers;

/// <summary>
/// Commits the pending change of the ExtrusionSpeedF setting of the Composite with the request's Id, through the service.
/// </summary>
public class CommitCompositeExtrusionSpeedFHandler : IRequestHandler<RequestCommitCompositeExtrusionSpeedF, BaseResponse>
{
    private readonly CompositeService _compositeService;

    public CommitCompositeExtrusionSpeedFHandler(CompositeService compositeService)
    {
        _compositeService = compositeService;
    }

    public async Task<BaseResponse> Handle(RequestCommitCompositeExtrusionSpeedF request, CancellationToken cancellationToken)
    {
        try
        {
            await _compositeService.CommitExtrusionSpeedFAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}
