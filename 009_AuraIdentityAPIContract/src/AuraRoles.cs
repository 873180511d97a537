/*
 * Role names used by the identity contract; each value is built with nameof, so renaming a
 * constant also changes the role string it carries.
 */
namespace Aura.Identity.API.Contract;

public static class AuraRoles
{
    public const string User = nameof(User);
    public const string CompanyAdmin = nameof(CompanyAdmin);
    public const string AuraAdmin = nameof(AuraAdmin);
    public const string BillingAccountOwner = nameof(BillingAccountOwner);
    public const string BillingAccountAdmin = nameof(BillingAccountAdmin);
    public const string ConnectUser = nameof(ConnectUser);
}
