/*
 * Declares sending forgot-password, sign-up and deletion emails, each taking its data object and a
 * recipient string.
 */
using Aura.API.Contract;

namespace Aura.Identity.Infrastructure.Services;

public interface IIdentityEmailer
{
    Task UserForgotPassword(UserForgotPasswordData data, string sendTo);
    Task UserSignUp(UserSignUpData data, string sendTo);
    Task UserDelete(UserDeleteData data, string sendTo);
}
