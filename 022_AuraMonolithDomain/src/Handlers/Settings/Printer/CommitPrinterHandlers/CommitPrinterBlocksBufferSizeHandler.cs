using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsCommitPrinter;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Printer.CommitPrinterHandlers;

/// <summary>
/// Commits the pending change of the BlocksBufferSize setting of the Printer with the request's Id, through the service.
/// </summary>
public class CommitPrinterBlocksBufferSizeHandler : IRequestHandler<RequestCommitPrinterBlocksBufferSize, BaseResponse>
{
    private readonly PrinterPropertiesService _printerPropertiesService;

    public CommitPrinterBlocksBufferSizeHandler(PrinterPropertiesService printerPropertiesService)
    {
        _printerPropertiesService = printerPropertiesService;
    }

    public async Task<BaseResponse> Handle(RequestCommitPrinterBlocksBufferSize request, CancellationToken cancellationToken)
    {
        try
        {
            await _printerPropertiesService.CommitBlocksBufferSizeAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}
