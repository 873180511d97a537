/*
 * Declares user operations that mostly take a dedicated data object. They cover creation,
 * deletion, several forgot-password steps, updates to password, email and info, role changes, and
 * moving billing account ownership. User-returning calls wrap the User in a RequestResult, while
 * the password-related calls return a bare RequestResult.
 */
using Aura.Identity.Domain.Entities;
using Aura.Identity.Domain.Repositories;
using Aura.Util;

namespace Aura.Identity.Domain.Services;

public interface IUserServiceI
{
    Task<RequestResult<User>> CreateAsync(CreateUserData data);

    Task<RequestResult<User>> DeleteAsync(DeleteUserData data);

    Task<RequestResult<User>> UpdateForgotPasswordAsync(UpdateForgotPasswordData data);

    Task<RequestResult<User>> UpdateForgotPasswordNewAsync(UpdateForgotPasswordNewData data);

    Task<RequestResult> UpdateForgotPasswordCheckCodeAsync(UpdateForgotPasswordCheckCode data);

    Task<RequestResult> UpdatePasswordAsync(UpdatePasswordData data);

    Task<RequestResult<User>> UpdateEmailAsync(UpdateEmailData data);

    Task<RequestResult<User>> UpdateInfoAsync(UpdateInfoData data);

    Task<RequestResult<User>> UpdateAsync(User user);

    Task<RequestResult<User>> AddRoleAsync(AddRoleData data);

    Task<RequestResult<User>> DeleteRoleAsync(DeleteRoleData data);

    /// <summary>
    /// Takes two User objects instead of a data object, and the result carries no value.
    /// </summary>
    Task<RequestResult> ChangeBillingAccountOwner(User from, User to);
}
