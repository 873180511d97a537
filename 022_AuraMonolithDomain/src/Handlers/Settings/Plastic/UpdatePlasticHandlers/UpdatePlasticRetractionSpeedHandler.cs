using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Plastic.UpdatePlasticHandlers;

/// <summary>
/// Sets the RetractionSpeed setting of the Plastic with the request's Id, through the service.
/// </summary>
public class UpdatePlasticRetractionSpeedHandler : IRequestHandler<RequestUpdatePlasticRetractionSpeed, BaseResponse>
{
    private readonly PlasticService _plasticService;

    public UpdatePlasticRetractionSpeedHandler(PlasticService plasticService)
    {
        _plasticService = plasticService;
    }

    public async Task<BaseResponse> Handle(RequestUpdatePlasticRetractionSpeed request, CancellationToken cancellationToken)
    {
        try
        {
            await _plasticService.UpdateRetractionSpeedAsync(request.Id, request.Value);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}
