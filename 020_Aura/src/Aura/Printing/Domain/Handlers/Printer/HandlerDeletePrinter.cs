/*
 * Deletes a printer by id through the printer service and answers with that id.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Printer;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Services;
using Aura.Printing.Domain.Services.Entities;
using Aura.Util;
using MediatR;

namespace Aura.Printing.Domain.Handlers.Printer;

public class HandlerDeletePrinter : IRequestHandler<RequestDeletePrinter, BaseResponse<ResponsePrinterId>>
{
    private readonly IPrinterServiceM _printerService;

    public HandlerDeletePrinter(IPrinterServiceM printerService)
    {
        _printerService = printerService;
    }

    public async Task<BaseResponse<ResponsePrinterId>> Handle(RequestDeletePrinter request, CancellationToken cancellationToken)
    {
        var res = await _printerService.DeleteAsync(request.Id);
        return res.GR<Entities.Printer, ResponsePrinterId>(() =>
        {
            // The id is echoed from the request; nothing from the service's Printer payload is
            // used.
            return new ResponsePrinterId(request.Id);
        });
    }
}
