using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsCommitPlastic;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Plastic.CommitPlasticHandlers;

/// <summary>
/// Commits the pending change of the CoastAtEndLength setting of the Plastic with the request's Id, through the service.
/// </summary>
public class CommitPlasticCoastAtEndLengthHandler : IRequestHandler<RequestCommitPlasticCoastAtEndLength, BaseResponse>
{
    private readonly PlasticService _plasticService;

    public CommitPlasticCoastAtEndLengthHandler(PlasticService plasticService)
    {
        _plasticService = plasticService;
    }

    public async Task<BaseResponse> Handle(RequestCommitPlasticCoastAtEndLength request, CancellationToken cancellationToken)
    {
        try
        {
            await _plasticService.CommitCoastAtEndLengthAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}
