using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsCommitPlastic;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Plastic.CommitPlasticHandlers;

/// <summary>
/// Commits the pending change of the ExtrusionMultiplierP setting of the Plastic with the request's Id, through the service.
/// </summary>
public class CommitPlasticExtrusionMultiplierPHandler : IRequestHandler<RequestCommitPlasticExtrusionMultiplierP, BaseResponse>
{
    private readonly PlasticService _plasticService;

    public CommitPlasticExtrusionMultiplierPHandler(PlasticService plasticService)
    {
        _plasticService = plasticService;
    }

    public async Task<BaseResponse> Handle(RequestCommitPlasticExtrusionMultiplierP request, CancellationToken cancellationToken)
    {
        try
        {
            await _plasticService.CommitExtrusionMultiplierPAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}
