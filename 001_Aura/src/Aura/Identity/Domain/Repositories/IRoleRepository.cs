/*
 * Role lookups: named getters for the company admin, billing account admin, billing account owner
 * and Aura admin roles, plus reads of all roles and of one role by id.
 */
using Aura.Identity.Domain.Entities;
using Aura.Util;

namespace Aura.Identity.Domain.Repositories;

public interface IRoleRepository
{
    Task<RequestResult<Role>> GetCompanyAdminRoleAsync();

    Task<RequestResult<Role>> GetBillingAccountAdminRoleAsync();
    
    Task<RequestResult<Role>> GetBillingAccountOwnerRoleAsync();
    
    Task<RequestResult<Role>> GetAuraAdminRoleAsync();
    Task<RequestResult<IEnumerable<Role>>> GetAllRolesAsync();
    Task<RequestResult<Role>> ReadByIdAsync(Guid id);
}
