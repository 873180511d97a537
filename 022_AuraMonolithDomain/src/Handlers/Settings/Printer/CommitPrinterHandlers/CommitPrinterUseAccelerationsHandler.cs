using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsCommitPrinter;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Printer.CommitPrinterHandlers;

/// <summary>
/// Commits the pending change of the UseAccelerations setting of the Printer with the request's Id, through the service.
/// </summary>
public class CommitPrinterUseAccelerationsHandler : IRequestHandler<RequestCommitPrinterUseAccelerations, BaseResponse>
{
    private readonly PrinterPropertiesService _printerPropertiesService;

    public CommitPrinterUseAccelerationsHandler(PrinterPropertiesService printerPropertiesService)
    {
        _printerPropertiesService = printerPropertiesService;
    }

    public async Task<BaseResponse> Handle(RequestCommitPrinterUseAccelerations request, CancellationToken cancellationToken)
    {
        try
        {
            await _printerPropertiesService.CommitUseAccelerationsAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}
