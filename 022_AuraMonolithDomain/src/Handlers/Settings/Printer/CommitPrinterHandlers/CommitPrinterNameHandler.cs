using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsCommitPrinter;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Printer.CommitPrinterHandlers;

/// <summary>
/// Commits the pending change of the Name setting of the Printer with the request's Id, through the service.
/// </summary>
public class CommitPrinterNameHandler : IRequestHandler<RequestCommitPrinterName, BaseResponse>
{
    private readonly PrinterPropertiesService _printerPropertiesService;

    public CommitPrinterNameHandler(PrinterPropertiesService printerPropertiesService)
    {
        _printerPropertiesService = printerPropertiesService;
    }

    public async Task<BaseResponse> Handle(RequestCommitPrinterName request, CancellationToken cancellationToken)
    {
        try
        {
            await _printerPropertiesService.CommitNameAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}
