/*
 * Declares company create, update and delete, singly or in bulk. Only the single create returns a
 * RequestResult carrying the new MonolithCompany.
 */
using Aura.Monolith.Domain.Entities;
using Aura.Printing.Domain.Entities;
using Aura.Util;

namespace Aura.Monolith.Domain.Services.Entities;

public interface ICompanyServiceM
{
    Task<RequestResult<MonolithCompany>> CreateAsync(CreateCompanyData data);
    Task CreateAsync(IEnumerable<CreateCompanyData> datas);
    Task UpdateAsync(UpdateCompanyData data);
    Task DeleteAsync(Guid companyId);

    Task DeleteAsync(IEnumerable<Guid> companyIds);
}
