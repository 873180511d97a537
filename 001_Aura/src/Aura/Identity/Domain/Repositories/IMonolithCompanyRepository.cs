/*
 * MonolithCompany data access; single-item create, read, update and delete return a company, while
 * CreateManyAsync and DeleteManyAsync return a RequestResult with no payload.
 */
using Aura.Identity.Domain.Entities;
using Aura.Util;

namespace Aura.Identity.Domain.Repositories;

public interface IMonolithCompanyRepository
{
    Task<RequestResult<MonolithCompany>> CreateAsync(MonolithCompany company, CancellationToken cancellationToken);

    Task<RequestResult> CreateManyAsync(IEnumerable<MonolithCompany> companies, CancellationToken cancellationToken);
    
    Task<RequestResult> DeleteManyAsync(IEnumerable<Guid> ids, CancellationToken cancellationToken);
    
    /// <summary>
    /// isDeep defaults to true, as in the other repositories' id reads.
    /// </summary>
    Task<RequestResult<MonolithCompany>> ReadByIdAsync(Guid id, 
                                                       CancellationToken cancellationToken,
                                                       bool isDeep = true);
    
    /// <summary>
    /// Returns only ids, not companies.
    /// </summary>
    Task<RequestResult<IEnumerable<Guid>>> ReadAllIdsAsync(CancellationToken cancellationToken);
    
    Task<RequestResult<MonolithCompany>> DeleteAsync(Guid id, 
                                                     CancellationToken cancellationToken);
    
    Task<RequestResult<MonolithCompany>> UpdateAsync(MonolithCompany user,
                                                     CancellationToken cancellationToken);
}
