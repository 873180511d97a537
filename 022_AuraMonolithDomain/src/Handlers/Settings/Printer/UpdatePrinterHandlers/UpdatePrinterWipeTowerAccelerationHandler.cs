using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Printer.UpdatePrinterHandlers;

/// <summary>
/// Sets the WipeTowerAcceleration setting of the Printer with the request's Id, through the service.
/// </summary>
public class UpdatePrinterWipeTowerAccelerationHandler : IRequestHandler<RequestUpdatePrinterWipeTowerAcceleration, BaseResponse>
{
    private readonly PrinterPropertiesService _printerPropertiesService;

    public UpdatePrinterWipeTowerAccelerationHandler(PrinterPropertiesService printerPropertiesService)
    {
        _printerPropertiesService = printerPropertiesService;
    }

    public async Task<BaseResponse> Handle(RequestUpdatePrinterWipeTowerAcceleration request, CancellationToken cancellationToken)
    {
        try
        {
            await _printerPropertiesService.UpdateWipeTowerAccelerationAsync(request.Id, request.Value);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}
