/*
 * Updates a printer's firmware and hardware details. The handler first loads the printer by id,
 * stops with the read result if that fails or finds nothing, then passes the loaded entity and the
 * new values to the printer service. The service result is mapped to the response contract.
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

public class HandlerUpdatePrinterHard : IRequestHandler<RequestUpdatePrinterHard, BaseResponse<ResponsePrinter>>
{
    private readonly IPrinterRepository _printerRepository;
    private readonly IPrinterMapper _printerMapper;
    private readonly ICancellationService _cancellationService;
    private readonly IPrinterServiceM _printerService;

    public HandlerUpdatePrinterHard(IPrinterRepository printerRepository, IPrinterMapper printerMapper, ICancellationService cancellationService, IPrinterServiceM printerService)
    {
        _printerRepository = printerRepository;
        _printerMapper = printerMapper;
        _cancellationService = cancellationService;
        _printerService = printerService;
    }

    public async Task<BaseResponse<ResponsePrinter>> Handle(RequestUpdatePrinterHard request,
        CancellationToken cancellationToken)
    {
        // False is passed for NeedFields, so only the plain printer is loaded before it is handed
        // to the service.
        RequestResult<Entities.Printer> rrPrinter = await _printerRepository.ReadByIdAsync(request.Id, _cancellationService.CancellationToken, false);
        // A failed read and a missing printer both end here, before the service is called.
        if (!rrPrinter.IsOk() || rrPrinter.Payload == null)
        {
            // The callback returns null, so no mapping is attempted for a printer that was not
            // loaded.
            return rrPrinter.GR<Entities.Printer, ResponsePrinter>(() =>
            {
                return null;
            });
        }
        // The loaded entity is bundled with firmware version, firmware type and hardware version
        // for the service.
        UpdarePrinterHardData data = new UpdarePrinterHardData(rrPrinter.Payload, request.FirmwareVersion, request.FirmwareType, request.HardwareVersion);
        RequestResult<Entities.Printer> rr = await _printerService.UpdateHardAsync(data);
        var res = rr;
        return res.GR<Entities.Printer, ResponsePrinter>(() =>
        {
            return _printerMapper.Map(res.Payload);
        });
    }
}
