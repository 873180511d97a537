using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsCommitComposite;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Composite.CommitCompositeHandlers;

/// <summary>
/// Commits the pending change of the Color setting of the Composite with the request's Id, through the service.
/// </summary>
public class CommitCompositeColorHandler : IRequestHandler<RequestCommitCompositeColor, BaseResponse>
{
    private readonly CompositeService _compositeService;

    public CommitCompositeColorHandler(CompositeService compositeService)
    {
        _compositeService = compositeService;
    }

    public async Task<BaseResponse> Handle(RequestCommitCompositeColor request, CancellationToken cancellationToken)
    {
        try
        {
            await _compositeService.CommitColorAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}
