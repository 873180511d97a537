/*
 * Reads the material consumption statistics recorded for one printer and returns them as a
 * response list. The repository's entities are mapped one by one through the injected mapper. Any
 * exception becomes a failed response instead of propagating to the MediatR caller.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.CompanyStat;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Repositories;
using Aura.Util;
using MediatR;

namespace Aura.Printing.Domain.Handlers.MaterialConsumptionPrinterStat;

public class HandlerReadMaterialConsumptionPrinterStatByPrinterId : IRequestHandler<RequestReadMaterialConsumptionPrinterStatByPrinterId, BaseResponse<ResponseMaterialConsumptionPrinterStats>>
{
    private readonly IMaterialConsumptionPrinterStatRepository _repo;
    private readonly IMaterialConsumptionPrinterStatMapper _mapper;

    public HandlerReadMaterialConsumptionPrinterStatByPrinterId(IMaterialConsumptionPrinterStatRepository repo, IMaterialConsumptionPrinterStatMapper mapper)
    {
        _repo = repo;
        _mapper = mapper;
    }

    public async Task<BaseResponse<ResponseMaterialConsumptionPrinterStats>> Handle(RequestReadMaterialConsumptionPrinterStatByPrinterId request, CancellationToken cancellationToken)
    {
        try
        {
            IEnumerable<Entities.MaterialConsumptionPrinterStat> entities = await _repo.ReadByPrinterIdAsync(request.PrinterId);
            // Select is lazy, so each entity is mapped only when the sequence is enumerated;
            // whether that happens inside this try depends on the response constructor.
            return new BaseResponse<ResponseMaterialConsumptionPrinterStats>(true,
                new ResponseMaterialConsumptionPrinterStats(entities.Select(a => _mapper.Map(a))));
        }
        catch(Exception ex)
        {
            // The exception message is kept as the error text and the payload is null, so callers
            // see a failure flag rather than an exception.
            return new BaseResponse<ResponseMaterialConsumptionPrinterStats>(false, null, ex.Message);
        }
    }
}
