/*
 * Validates a user lookup by email. The address must be non-empty and contain a single @ that is
 * neither first nor last.
 */
using FluentValidation;
using Aura.Identity.API.Contract.Requests.User;

namespace Aura.Identity.API.Contract.Validation.User;

public class ValidatorRequestReadUserByEmail : AbstractValidator<RequestReadUserByEmail>
{
    public ValidatorRequestReadUserByEmail()
    {
        RuleFor(a => a.Email).NotEmpty().EmailAddress(FluentValidation.Validators.EmailValidationMode.AspNetCoreCompatible);
    }
}
