/*
 * A forgot-password request must carry an email that is non-empty and contains exactly one @,
 * neither first nor last.
 */
using FluentValidation;
using Aura.Identity.API.Contract.Requests.User;

namespace Aura.Identity.API.Contract.Validation.User;

public class ValidatorRequestForgotPassword : AbstractValidator<RequestForgotPassword>
{
    public ValidatorRequestForgotPassword()
    {
        RuleFor(r => r.Email).NotEmpty().EmailAddress(FluentValidation.Validators.EmailValidationMode.AspNetCoreCompatible);
    }
}
