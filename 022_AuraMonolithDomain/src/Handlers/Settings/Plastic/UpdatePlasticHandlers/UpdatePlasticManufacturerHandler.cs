using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Plastic.UpdatePlasticHandlers;

/// <summary>
/// Sets the Manufacturer setting of the Plastic with the request's Id, through the service.
/// </summary>
public class UpdatePlasticManufacturerHandler : IRequestHandler<RequestUpdatePlasticManufacturer, BaseResponse>
{
    private readonly PlasticService _plasticService;

    public UpdatePlasticManufacturerHandler(PlasticService plasticService)
    {
        _plasticService = plasticService;
    }

    public async Task<BaseResponse> Handle(RequestUpdatePlasticManufacturer request, CancellationToken cancellationToken)
    {
        try
        {
            await _plasticService.UpdateManufacturerAsync(request.Id, request.Value);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}
