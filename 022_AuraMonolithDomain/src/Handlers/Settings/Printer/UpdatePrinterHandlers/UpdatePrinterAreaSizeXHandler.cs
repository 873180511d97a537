using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Printer.UpdatePrinterHandlers;

/// <summary>
/// Sets the AreaSizeX setting of the Printer with the request's Id, through the service.
/// </summary>
public class UpdatePrinterAreaSizeXHandler : IRequestHandler<RequestUpdatePrinterAreaSizeX, BaseResponse>
{
    private readonly PrinterPropertiesService _printerPropertiesService;

    public UpdatePrinterAreaSizeXHandler(PrinterPropertiesService printerPropertiesService)
    {
        _printerPropertiesService = printerPropertiesService;
    }

    public async Task<BaseResponse> Handle(RequestUpdatePrinterAreaSizeX request, CancellationToken cancellationToken)
    {
        try
        {
            await _printerPropertiesService.UpdateAreaSizeXAsync(request.Id, request.Value);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}
