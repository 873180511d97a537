using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Plastic.UpdatePlasticHandlers;

/// <summary>
/// Sets the RetractionLengthOnTravel setting of the Plastic with the request's Id, through the service.
/// </summary>
public class UpdatePlasticRetractionLengthOnTravelHandler : IRequestHandler<RequestUpdatePlasticRetractionLengthOnTravel, BaseResponse>
{
    private readonly PlasticService _plasticService;

    public UpdatePlasticRetractionLengthOnTravelHandler(PlasticService plasticService)
    {
        _plasticService = plasticService;
    }

    public async Task<BaseResponse> Handle(RequestUpdatePlasticRetractionLengthOnTravel request, CancellationToken cancellationToken)
    {
        try
        {
            await _plasticService.UpdateRetractionLengthOnTravelAsync(request.Id, request.Value);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}
