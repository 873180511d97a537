using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsCommitComposite;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Composite.CommitCompositeHandlers;

/// <summary>
/// Commits the pending change of the CostPerSpool setting of the Composite with the request's Id, through the service.
/// </summary>
public class CommitCompositeCostPerSpoolHandler : IRequestHandler<RequestCommitCompositeCostPerSpool, BaseResponse>
{
    private readonly CompositeService _compositeService;

    public CommitCompositeCostPerSpoolHandler(CompositeService compositeService)
    {
        _compositeService = compositeService;
    }

    public async Task<BaseResponse> Handle(RequestCommitCompositeCostPerSpool request, CancellationToken cancellationToken)
    {
        try
        {
            await _compositeService.CommitCostPerSpoolAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}
