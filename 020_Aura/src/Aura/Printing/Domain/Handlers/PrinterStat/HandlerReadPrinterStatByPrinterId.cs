/*
 * Reads the statistics of one printer by its id and maps the single entity to the response
 * contract.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.PrinterStat;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Repositories;
using Aura.Util;
using MediatR;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace Aura.Printing.Domain.Handlers.PrinterStat;

public class HandlerReadPrinterStatByPrinterId : IRequestHandler<RequestReadPrinterStatByPrinterId, BaseResponse<ResponsePrinterStat>>
{
    private readonly IPrinterStatRepository _printerStatRepository;
    private readonly IPrinterStatMapper _printerStatMapper;

    public HandlerReadPrinterStatByPrinterId(IPrinterStatRepository printerStatRepository, IPrinterStatMapper printerStatMapper)
    {
        _printerStatRepository = printerStatRepository;
        _printerStatMapper = printerStatMapper;
    }

    public async Task<BaseResponse<ResponsePrinterStat>> Handle(RequestReadPrinterStatByPrinterId request, CancellationToken cancellationToken)
    {
        // The repository returns one PrinterStat per printer id, not a list.
        RequestResult<Entities.PrinterStat> rr = await _printerStatRepository.ReadByPrinterIdAsync(request.PrinterId);
        RequestResult<Entities.PrinterStat> res = rr;
        return res.GR<Entities.PrinterStat, ResponsePrinterStat>(() =>
        {
            // The mapper is given res.Payload as returned; this handler makes no null check of its
            // own.
            return _printerStatMapper.Map(res.Payload);
        });
    }
}
