using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsCommitPlastic;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Plastic.CommitPlasticHandlers;

/// <summary>
/// Commits the pending change of the ExtrusionSpeedP setting of the Plastic with the request's Id, through the service.
/// </summary>
public class CommitPlasticExtrusionSpeedPHandler : IRequestHandler<RequestCommitPlasticExtrusionSpeedP, BaseResponse>
{
    private readonly PlasticService _plasticService;

    public CommitPlasticExtrusionSpeedPHandler(PlasticService plasticService)
    {
        _plasticService = plasticService;
    }

    public async Task<BaseResponse> Handle(RequestCommitPlasticExtrusionSpeedP request, CancellationToken cancellationToken)
    {
        try
        {
            await _plasticService.CommitExtrusionSpeedPAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}
