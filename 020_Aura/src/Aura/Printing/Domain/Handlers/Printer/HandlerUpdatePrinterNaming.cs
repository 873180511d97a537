/*
 * Updates a printer's name, description and printer model. The printer is loaded by id first, and
 * a failed or empty read is returned at once. Otherwise the loaded entity and the new values go to
 * the printer service, whose result is mapped to the response contract.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Printer;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Domain.Services;
using Aura.Printing.Domain.Services.Entities;
using Aura.Util;
using MediatR;

namespace Aura.Printing.Domain.Handlers.Printer;

public class HandlerUpdatePrinterNaming : IRequestHandler<RequestUpdatePrinterNaming, BaseResponse<ResponsePrinter>>
{
    private readonly IPrinterRepository _printerRepository;
    private readonly ICancellationService _cancellationService;
    private readonly IPrinterMapper _printerMapper;
    private readonly IPrinterServiceM _printerService;

    public HandlerUpdatePrinterNaming(IPrinterRepository printerRepository, ICancellationService cancellationService, IPrinterMapper printerMapper, IPrinterServiceM printerService)
    {
        _printerRepository = printerRepository;
        _cancellationService = cancellationService;
        _printerMapper = printerMapper;
        _printerService = printerService;
    }

    public async Task<BaseResponse<ResponsePrinter>> Handle(RequestUpdatePrinterNaming request,
        CancellationToken cancellationToken)
    {
        // NeedFields is false here, so related data is not loaded for the naming update.
        RequestResult<Entities.Printer> rrPrinter = await _printerRepository.ReadByIdAsync(request.Id, _cancellationService.CancellationToken, false);
        // Both a failed read and a null payload stop the handler before anything is changed.
        if (!rrPrinter.IsOk() || rrPrinter.Payload == null)
        {
            // Returning null from the callback keeps the mapper away from a printer that does not
            // exist.
            return rrPrinter.GR<Entities.Printer, ResponsePrinter>(() =>
            {
                return null;
            });
        }
        // The loaded entity travels with the new name, description and model id, so the service
        // updates an existing instance.
        UpdatePrinterNamingData data = new UpdatePrinterNamingData(rrPrinter.Payload, request.Name, request.Description, request.PrinterModelId);
        RequestResult<Entities.Printer> rr = await _printerService.UpdateNamingAsync(data);
        var res = rr;
        return res.GR<Entities.Printer, ResponsePrinter>(() =>
        {
            return _printerMapper.Map(res.Payload);
        });
    }
}
