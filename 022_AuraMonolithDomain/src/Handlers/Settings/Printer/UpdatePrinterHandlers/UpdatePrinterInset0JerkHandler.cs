using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Printer.UpdatePrinterHandlers;

/// <summary>
/// Sets the Inset0Jerk setting of the Printer with the request's Id, through the service.
/// </summary>
public class UpdatePrinterInset0JerkHandler : IRequestHandler<RequestUpdatePrinterInset0Jerk, BaseResponse>
{
    private readonly PrinterPropertiesService _printerPropertiesService;

    public UpdatePrinterInset0JerkHandler(PrinterPropertiesService printerPropertiesService)
    {
        _printerPropertiesService = printerPropertiesService;
    }

    public async Task<BaseResponse> Handle(RequestUpdatePrinterInset0Jerk request, CancellationToken cancellationToken)
    {
        try
        {
            await _printerPropertiesService.UpdateInset0JerkAsync(request.Id, request.Value);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}
