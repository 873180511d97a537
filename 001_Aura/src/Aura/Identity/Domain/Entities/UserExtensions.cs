/*
 * Builds the UserRoles message for a user from its role links.
 */
using Aura.API.Contract.Internal.Identity;

namespace Aura.Identity.Domain.Entities;

public static class UserExtensions
{
    public static UserRoles UserRolesMessage(this User user)
    {
        // Arguments run admin, super admin, billing admin, billing owner, each true if any linked
        // Role has that flag; each link's Role must be loaded.
        return new UserRoles(user.Id,
                             user.UserRoles.FirstOrDefault(a => a.Role.IsAdmin) != null,
                             user.UserRoles.FirstOrDefault(a => a.Role.IsSuperAdmin) != null,
                             user.UserRoles.FirstOrDefault(a => a.Role.IsBillingAccountAdmin) != null,
                             user.UserRoles.FirstOrDefault(a => a.Role.IsBillingAccountOwner) != null);
    }
}
