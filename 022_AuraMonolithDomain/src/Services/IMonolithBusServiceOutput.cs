/*
 * Declares change queries for users and companies, each given the Guids already present.
 */
using Aura.API.Contract.Internal.Identity;

namespace Aura.Monolith.Domain.Services;

public interface IMonolithBusServiceOutput
{
    Task<UserChangesResponse> ReadUsersChangesAsync(IEnumerable<Guid> exists);
    Task<CompanyChangesResponse> ReadCompaniesChangesAsync(IEnumerable<Guid> exists);
}
