/*
 * Reads one printer by the id in the outer request and maps it to the response contract.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Printer;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Repositories;
using Aura.Util;
using MediatR;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace Aura.Printing.Domain.Handlers.Printer;

public class HandlerReadPrinterById : IRequestHandler<RequestReadPrinterByIdInner, BaseResponse<ResponsePrinter>>
{
    private readonly IPrinterRepository _printerRepository;
    private readonly IPrinterMapper _printerMapper;
    private readonly ICancellationService _cancellationService;

    public HandlerReadPrinterById(IPrinterRepository printerRepository, IPrinterMapper printerMapper, ICancellationService cancellationService)
    {
        _printerRepository = printerRepository;
        _printerMapper = printerMapper;
        _cancellationService = cancellationService;
    }

    public async Task<BaseResponse<ResponsePrinter>> Handle(RequestReadPrinterByIdInner request, CancellationToken cancellationToken)
    {
        // The token comes from the cancellation service, not from Handle's parameter, and
        // NeedFields is forwarded to control which related data is loaded.
        RequestResult<Entities.Printer> rr = await _printerRepository
            .ReadByIdAsync(request.Outer.Id, _cancellationService.CancellationToken,
                request.NeedFields);
        RequestResult<Entities.Printer> res = rr;

        return res.GR<Entities.Printer, ResponsePrinter>(() =>
        {
            // The mapper receives res.Payload as returned; this handler itself checks neither
            // success nor null here.
            return _printerMapper.Map(res.Payload);
        });
    }
}
