/*
 * Company data access with every result wrapped in RequestResult; unlike the login session and
 * monolith repositories, none of its methods takes a cancellation token.
 */
using Aura.Identity.API.Contract;
using Aura.Identity.Domain.Entities;
using Aura.Util;

namespace Aura.Identity.Domain.Repositories;

public interface ICompanyRepository
{
    Task<RequestResult<Company>> CreateAsync(string name,
                                             string description,
                                             Countries country,
                                             string address,
                                             string email);
    
    Task<RequestResult<Company>> ReadCompanyByName(string name,
                                                   bool isDeep);
    
    Task<RequestResult<Company>> ReadByIdAsync(Guid id,
                                               bool isDeep);
    
    /// <summary>
    /// Count reads return CompanyUserCount pairs of id and count, for one id or a batch of ids.
    /// </summary>
    Task<RequestResult<CompanyUserCount>> ReadCountById(Guid id);
    Task<RequestResult<IEnumerable<CompanyUserCount>>> ReadCountByIds(IEnumerable<Guid> ids);

    Task<RequestResult<IEnumerable<Company>>> ReadAllAsync(CompanyQueryAdditions additions,
                                                           bool isDeep);

    /// <summary>
    /// ReadExceptsAsync returns companies and ReadExcessAsync returns ids, both from a list of ids.
    /// </summary>
    Task<RequestResult<IEnumerable<Company>>> ReadExceptsAsync(IEnumerable<Guid> ids);
    Task<RequestResult<IEnumerable<Guid>>> ReadExcessAsync(IEnumerable<Guid> ids);

    Task<RequestResult<Company>> UpdateCompany(Company company);

    Task<RequestResult<Company>> DeleteCompany(Guid id);
}
