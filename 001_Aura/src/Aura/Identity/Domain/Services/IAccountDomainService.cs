/*
 * Declares immutable positional records pairing a User with inputs for profile updates, reset-code
 * checks and role changes.
 */
using Aura.Identity.Domain.Entities;

namespace Aura.Identity.Domain.Services
{
    #region records

    public record UpdateInfoData(string NewFirstName, string NewSecondName, string NewPhone, User User);
    public record UpdateForgotPasswordCheckCode(User User, string Code, int ExpirationMinutes, int MaxAttempt);
    public record AddRoleData(User User, Role Role);
    /// <summary>
    /// Same shape as AddRoleData, but record equality compares types, so instances of the two never
    /// compare equal.
    /// </summary>
    public record DeleteRoleData(User User, Role Role);


    #endregion
}
