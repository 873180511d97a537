/*
 * Declares creation, deletion and updates of companies, each returning a RequestResult that wraps
 * the affected Company.
 */
using Aura.Identity.Domain.Entities;
using Aura.Identity.Domain.Repositories;
using Aura.Util;

namespace Aura.Identity.Domain.Services;

public interface ICompanyServiceI
{
    Task<RequestResult<Company>> CreateAsync(CreateCompanyData data);

    Task<RequestResult<Company>> DeleteAsync(Guid companyId);

    Task<RequestResult<Company>> UpdateNamingAsync(UpdateCompanyData data);

    Task<RequestResult<Company>> UpdateAsync(Company company);
}
