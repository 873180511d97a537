/*
 * Checks the last password recovery step. It requires a well-formed email, the recovery code and a
 * non-empty new password, and all three rules run and report on their own.
 */
using FluentValidation;
using Aura.Identity.API.Contract.Requests.User;

namespace Aura.Identity.API.Contract.Validation.User;

public class ValidatorRequestForgotPasswordNew : AbstractValidator<RequestForgotPasswordNew>
{
    public ValidatorRequestForgotPasswordNew()
    {
        RuleFor(r => r.Email).NotEmpty().EmailAddress(FluentValidation.Validators.EmailValidationMode.AspNetCoreCompatible);
        RuleFor(r => r.Code).NotEmpty();
        RuleFor(r => r.NewPassword).NotEmpty();
    }
}
