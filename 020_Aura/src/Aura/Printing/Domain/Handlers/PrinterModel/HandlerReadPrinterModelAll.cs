/*
 * Reads every printer model from the repository and maps each one to the response contract.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.PrinterModel;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Repositories;
using Aura.Util;
using MediatR;

namespace Aura.Printing.Domain.Handlers.PrinterModel;

public class HandlerReadPrinterModelAll : IRequestHandler<RequestReadPrinterModelAll, BaseResponse<ResponsePrinterModels>>
{
    private readonly IPrinterModelRepository _printerModelRepository;
    private readonly IPrinterModelMapper _printerModelMapper;
    public HandlerReadPrinterModelAll(IPrinterModelRepository printerModelRepository, IPrinterModelMapper printerModelMapper)
    {
        _printerModelRepository = printerModelRepository;
        _printerModelMapper = printerModelMapper;
    }

    public async Task<BaseResponse<ResponsePrinterModels>> Handle(RequestReadPrinterModelAll request, CancellationToken cancellationToken)
    {
        // This read uses the cancellation token MediatR passes to Handle.
        RequestResult<IEnumerable<Entities.PrinterModel>> rr = await _printerModelRepository.GetAllPrinterModelAsync(cancellationToken);
        RequestResult<IEnumerable<Entities.PrinterModel>> res = rr;
        return res.GR<IEnumerable<Entities.PrinterModel>, ResponsePrinterModels>(() =>
        {
            // The response holds one mapped model per entity returned in the payload.
            return new(res.Payload.Select(a => _printerModelMapper.Map(a)));
        });
    }
}
