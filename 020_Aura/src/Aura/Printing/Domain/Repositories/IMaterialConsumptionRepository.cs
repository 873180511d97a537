/*
 * Creates material consumption records from MCData items under one source id and deletes records
 * by id; both wrap results in RequestResult.
 */
using Aura.Printing.Domain.Entities;
using Aura.Util;

namespace Aura.Printing.Domain.Repositories;

public interface IMaterialConsumptionRepository
{
    Task<RequestResult<List<MaterialConsumption>>> CreateAsync(IEnumerable<MCData> materialConsumptions, Guid sourceId, CancellationToken cancellationToken);
    Task<RequestResult<IEnumerable<MaterialConsumption>>> DeleteAsync(IEnumerable<Guid> ids, CancellationToken cancellationToken);
}
