/*
 * Identity role with five flags: admin, super admin, billing owner, billing admin and connect
 * user. UserRolesMessage reads four of them to build a user's role summary.
 */
using Microsoft.AspNetCore.Identity;

namespace Aura.Identity.Domain.Entities;

public class Role : IdentityRole<Guid>
{
    /// <summary>
    /// Sets only the flags; the base Name stays null until assigned.
    /// </summary>
    public Role(bool isAdmin,
                bool isSuperAdmin,
                bool isBillingAccountOwner,
                bool isBillingAccountAdmin,
                bool isConnectUser)
    {
        _isAdmin                   = isAdmin;
        _isSuperAdmin              = isSuperAdmin;
        _isBillingAccountOwner     = isBillingAccountOwner;
        _isBillingAccountAdmin     = isBillingAccountAdmin;
        _isConnectUser             = isConnectUser;
    }

    private bool _isAdmin;
    private bool _isSuperAdmin;
    private bool _isBillingAccountOwner;
    private bool _isBillingAccountAdmin;
    private bool _isConnectUser;

    public virtual bool IsAdmin { get => _isAdmin; set => _isAdmin = value; }
    
    public virtual bool IsSuperAdmin { get => _isSuperAdmin; set => _isSuperAdmin = value; }
    
    public virtual bool IsBillingAccountOwner { get => _isBillingAccountOwner; set => _isBillingAccountOwner = value; }
    
    public virtual bool IsBillingAccountAdmin { get => _isBillingAccountAdmin; set => _isBillingAccountAdmin = value; }
    
    public virtual bool IsConnectUser { get => _isConnectUser; set => _isConnectUser = value; }

    /// <summary>
    /// Returns the base Name, which is null for a role whose name was never set.
    /// </summary>
    public override string ToString()
    {
        return Name;
    }
}
