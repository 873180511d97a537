/*
 * Reads the printers whose ids are listed in the outer request and maps each one to the response
 * contract.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Printer;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Configurations;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Repositories;
using Aura.Util;
using MediatR;

namespace Aura.Printing.Domain.Handlers.Printer;

public class HandlerReadPrintersByIds : IRequestHandler<RequestReadPrintersByIdsInner, BaseResponse<ResponsePrinters>>
{
    private readonly IPrinterRepository _printerRepository;
    private readonly IPrinterMapper _printerMapper;
    private readonly ICancellationService _cancellationService;

    public HandlerReadPrintersByIds(IPrinterRepository printerRepository, IPrinterMapper printerMapper, ICancellationService cancellationService)
    {
        _printerRepository = printerRepository;
        _printerMapper = printerMapper;
        _cancellationService = cancellationService;
    }

    public async Task<BaseResponse<ResponsePrinters>> Handle(RequestReadPrintersByIdsInner request, CancellationToken cancellationToken)
    {
        // The id list is passed as is, together with NeedFields and the token from the
        // cancellation service.
        RequestResult<IEnumerable<Entities.Printer>> rr = await _printerRepository
            .ReadByIdsAsync(request.Outer.Ids, _cancellationService.CancellationToken, request.NeedFields);
        RequestResult<IEnumerable<Entities.Printer>> res = rr;
        
        return res.GR<IEnumerable<Entities.Printer>, ResponsePrinters>(() =>
        {
            // The response holds one mapped item per entity returned, so ids the repository does
            // not find simply produce no item.
            return new(res.Payload.Select(a => _printerMapper.Map(a)));
        });
    }
}
