/*
 * Join entity linking a user to a role through both navigation objects.
 */
using Microsoft.AspNetCore.Identity;

namespace Aura.Identity.Domain.Entities;

public class UserRole : IdentityUserRole<Guid>

{
    public virtual User User { get; set; }
    
    public virtual Role Role { get; set; }
}
