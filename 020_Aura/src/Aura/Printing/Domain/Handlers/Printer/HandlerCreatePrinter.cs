/*
 * Creates a printer for a company and user by handing the request's fields to the printer service.
 * The service result is passed to GR with a callback that maps the created printer entity to the
 * response contract.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Printer;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Services;
using Aura.Printing.Domain.Services.Entities;
using Aura.Util;
using MediatR;

namespace Aura.Printing.Domain.Handlers.Printer;

public class HandlerCreatePrinter : IRequestHandler<RequestCreatePrinterInner, BaseResponse<ResponsePrinter>>
{
    private readonly IPrinterMapper _printerMapper;
    private readonly IPrinterServiceM _printerService;


    public HandlerCreatePrinter(IPrinterMapper printerMapper, IPrinterServiceM printerService)
    {
        _printerMapper = printerMapper;
        _printerService = printerService;
    }

    public async Task<BaseResponse<ResponsePrinter>> Handle(RequestCreatePrinterInner request, CancellationToken cancellationToken)
    {
        // Company and user ids come from the inner request, while model id, name and description
        // come from the wrapped outer request.
        CreatePrinterData data = new CreatePrinterData(request.CompanyId, request.UserId,
                                                    request.Outer.PrinterModelId, request.Outer.Name,
                                                    request.Outer.Description);

        RequestResult<Entities.Printer> rr = await _printerService.CreateAsync(data);
        var res = rr;
        // The callback reads res.Payload, so the mapping relies on the service result carrying the
        // created entity.
        return res.GR<Entities.Printer, ResponsePrinter>(() =>
        {
            return _printerMapper.Map(res.Payload);
        });
    }
}
