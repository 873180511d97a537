using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsCommitComposite;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Composite.CommitCompositeHandlers;

/// <summary>
/// Commits the pending change of the PlasticType setting of the Composite with the request's Id, through the service.
/// </summary>
public class CommitCompositePlasticTypeHandler : IRequestHandler<RequestCommitCompositePlasticType, BaseResponse>
{
    private readonly CompositeService _compositeService;

    public CommitCompositePlasticTypeHandler(CompositeService compositeService)
    {
        _compositeService = compositeService;
    }

    public async Task<BaseResponse> Handle(RequestCommitCompositePlasticType request, CancellationToken cancellationToken)
    {
        try
        {
            await _compositeService.CommitPlasticTypeAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}
