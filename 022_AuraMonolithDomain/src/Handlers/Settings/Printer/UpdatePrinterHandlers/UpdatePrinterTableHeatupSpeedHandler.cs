using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Printer.UpdatePrinterHandlers;

/// <summary>
/// Sets the TableHeatupSpeed setting of the Printer with the request's Id, through the service.
/// </summary>
public class UpdatePrinterTableHeatupSpeedHandler : IRequestHandler<RequestUpdatePrinterTableHeatupSpeed, BaseResponse>
{
    private readonly PrinterPropertiesService _printerPropertiesService;

    public UpdatePrinterTableHeatupSpeedHandler(PrinterPropertiesService printerPropertiesService)
    {
        _printerPropertiesService = printerPropertiesService;
    }

    public async Task<BaseResponse> Handle(RequestUpdatePrinterTableHeatupSpeed request, CancellationToken cancellationToken)
    {
        try
        {
            await _printerPropertiesService.UpdateTableHeatupSpeedAsync(request.Id, request.Value);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}
