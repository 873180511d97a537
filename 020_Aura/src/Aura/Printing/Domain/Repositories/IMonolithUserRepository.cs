/*
 * Storage contract for user records: single and batch create and delete, reads by id, by several
 * ids, of all ids and of a company's user ids, plus update. CreateManyAsync and DeleteManyAsync
 * return an untyped RequestResult, while the DeleteAsync overload over ids wraps a MonolithUser
 * collection. Every member takes a CancellationToken.
 */
using Aura.Printing.Domain.Entities;
using Aura.Util;

namespace Aura.Printing.Domain.Repositories;

public interface IMonolithUserRepository
{
    Task<RequestResult<MonolithUser>> CreateAsync(MonolithUser user, CancellationToken cancellationToken);
    Task<RequestResult> CreateManyAsync(IEnumerable<MonolithUser> users, CancellationToken cancellationToken);
    Task<RequestResult> DeleteManyAsync(IEnumerable<Guid> ids, CancellationToken cancellationToken);

    Task<RequestResult<MonolithUser>> ReadByIdAsync(Guid id, CancellationToken cancellationToken, bool isDeep);
    Task<RequestResult<IEnumerable<MonolithUser>>> ReadByIdsAsync(IEnumerable<Guid> ids, CancellationToken cancellationToken, bool isDeep);
    Task<RequestResult<IEnumerable<Guid>>> ReadAllIdsAsync(CancellationToken cancellationToken);
    /// <summary>
    /// Returns only the ids of the company's users, not the user records.
    /// </summary>
    Task<RequestResult<IEnumerable<Guid>>> ReadByCompanyIdAsync(Guid companyId, CancellationToken cancellationToken);
    Task<RequestResult<MonolithUser>> DeleteAsync(Guid id, CancellationToken cancellationToken);
    Task<RequestResult<IEnumerable<MonolithUser>>> DeleteAsync(IEnumerable<Guid> ids, CancellationToken cancellationToken);

    Task<RequestResult<MonolithUser>> UpdateAsync(MonolithUser user, CancellationToken cancellationToken);

}
