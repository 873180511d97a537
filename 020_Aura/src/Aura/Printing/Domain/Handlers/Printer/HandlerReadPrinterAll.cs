/*
 * Lists all printers of one company, reading them from the repository and mapping each entity to
 * the response contract.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Printer;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Repositories;
using Aura.Util;
using MediatR;

namespace Aura.Printing.Domain.Handlers.Printer;

public class HandlerReadPrinterAll : IRequestHandler<RequestReadPrinterAllInner, BaseResponse<ResponsePrinters>>
{
    private readonly IPrinterRepository _printerRepository;
    private readonly IPrinterMapper _printerMapper;
    /// <summary>
    /// Supplies the cancellation token passed to the repository in place of the token MediatR hands
    /// to Handle.
    /// </summary>
    private readonly ICancellationService _cancellationService;

    public HandlerReadPrinterAll(IPrinterRepository printerRepository, IPrinterMapper printerMapper, ICancellationService cancellationService)
    {
        _printerRepository = printerRepository;
        _printerMapper = printerMapper;
        _cancellationService = cancellationService;
    }

    public async Task<BaseResponse<ResponsePrinters>> Handle(RequestReadPrinterAllInner request, CancellationToken cancellationToken)
    {
        // NeedFields is forwarded unchanged, so the request decides which extra fields the
        // repository loads.
        RequestResult<IEnumerable<Entities.Printer>> rr = await _printerRepository
            .ReadAllByIdCompanyAsync(request.CompanyId, _cancellationService.CancellationToken, request.NeedFields);
        var res = rr;
        return res.GR<IEnumerable<Entities.Printer>, ResponsePrinters>(() =>
        {
            // Each entity is mapped inside the GR callback, so the mapping runs over res.Payload.
            return new(res.Payload.Select(a => _printerMapper.Map(a)));
        });
    }
}
