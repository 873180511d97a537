using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Plastic.UpdatePlasticHandlers;

/// <summary>
/// Sets the SpoolWeight setting of the Plastic with the request's Id, through the service.
/// </summary>
public class UpdatePlasticSpoolWeightHandler : IRequestHandler<RequestUpdatePlasticSpoolWeight, BaseResponse>
{
    private readonly PlasticService _plasticService;

    public UpdatePlasticSpoolWeightHandler(PlasticService plasticService)
    {
        _plasticService = plasticService;
    }

    public async Task<BaseResponse> Handle(RequestUpdatePlasticSpoolWeight request, CancellationToken cancellationToken)
    {
        try
        {
            await _plasticService.UpdateSpoolWeightAsync(request.Id, request.Value);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}
