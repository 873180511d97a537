/*
 * MonolithUser data access shaped like the company repository, plus reads by a set of ids and by
 * company, and a delete overload for many ids that returns users rather than a bare result.
 */
using Aura.Identity.Domain.Entities;
using Aura.Util;

namespace Aura.Identity.Domain.Repositories;

public interface IMonolithUserRepository
{
    Task<RequestResult<MonolithUser>> CreateAsync(MonolithUser user, CancellationToken cancellationToken);

    /// <summary>
    /// CreateManyAsync and DeleteManyAsync return a plain RequestResult, while the DeleteAsync
    /// overload over ids returns a user collection.
    /// </summary>
    Task<RequestResult> CreateManyAsync(IEnumerable<MonolithUser> users, CancellationToken cancellationToken);
    
    Task<RequestResult> DeleteManyAsync(IEnumerable<Guid> ids, CancellationToken cancellationToken);
    
    Task<RequestResult<MonolithUser>> ReadByIdAsync(Guid id, 
                                                    CancellationToken cancellationToken,
                                                    bool isDeep = true);
    
    /// <summary>
    /// isDeep defaults to true here as in ReadByIdAsync.
    /// </summary>
    Task<RequestResult<IEnumerable<MonolithUser>>> ReadByIdsAsync(IEnumerable<Guid> ids, 
                                                                  CancellationToken cancellationToken,
                                                                  bool isDeep = true);
    
    Task<RequestResult<IEnumerable<Guid>>> ReadAllIdsAsync(CancellationToken cancellationToken);
    
    /// <summary>
    /// Returns ids only, not MonolithUser objects.
    /// </summary>
    Task<RequestResult<IEnumerable<Guid>>> ReadByCompanyIdAsync(Guid companyId,
                                                                CancellationToken cancellationToken);
    
    Task<RequestResult<MonolithUser>> DeleteAsync(Guid id, 
                                                  CancellationToken cancellationToken);
    
    Task<RequestResult<IEnumerable<MonolithUser>>> DeleteAsync(IEnumerable<Guid> ids,
                                                               CancellationToken cancellationToken);
    
    Task<RequestResult<MonolithUser>> UpdateAsync(MonolithUser user,
                                                  CancellationToken cancellationToken);
}
