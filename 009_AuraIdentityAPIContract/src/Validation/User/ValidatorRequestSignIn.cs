/*
 * Checks a sign-in request. The email must be present and contain one @ that is not at either end,
 * and the password must be non-empty.
 */
using FluentValidation;
using Aura.Identity.API.Contract.Requests.User;

namespace Aura.Identity.API.Contract.Validation.User;

public class ValidatorRequestSignIn : AbstractValidator<RequestSignIn>
{
    public ValidatorRequestSignIn()
    {
        RuleFor(a => a.Email).NotEmpty().EmailAddress(FluentValidation.Validators.EmailValidationMode.AspNetCoreCompatible);
        RuleFor(a => a.Password).NotEmpty();
    }
}
