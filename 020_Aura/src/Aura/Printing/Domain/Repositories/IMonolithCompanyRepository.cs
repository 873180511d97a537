/*
 * Storage contract for company records: single and batch create and delete, a read by id, a read
 * of all ids, and update. The batch members return an untyped RequestResult with no payload, while
 * the single-record members wrap a MonolithCompany. Every member takes a CancellationToken.
 */
using Aura.Printing.Domain.Entities;
using Aura.Util;

namespace Aura.Printing.Domain.Repositories;

public interface IMonolithCompanyRepository
{
    Task<RequestResult<MonolithCompany>> CreateAsync(MonolithCompany company, CancellationToken cancellationToken);
    Task<RequestResult> CreateManyAsync(IEnumerable<MonolithCompany> companies, CancellationToken cancellationToken);
    Task<RequestResult> DeleteManyAsync(IEnumerable<Guid> ids, CancellationToken cancellationToken);


    Task<RequestResult<MonolithCompany>> ReadByIdAsync(Guid id, CancellationToken cancellationToken, bool isDeep);
    Task<RequestResult<IEnumerable<Guid>>> ReadAllIdsAsync(CancellationToken cancellationToken);


    Task<RequestResult<MonolithCompany>> DeleteAsync(Guid id, CancellationToken cancellationToken);
    Task<RequestResult<MonolithCompany>> UpdateAsync(MonolithCompany user, CancellationToken cancellationToken);

}
