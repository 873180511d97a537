/*
 * Sets the fields a user creation request must carry: a first name, a second name, a password and
 * an email.
 */
using Aura.Identity.API.Contract.Requests.User;
using FluentValidation;

namespace Aura.Identity.API.Contract.Validation.User;

public class ValidatorRequestCreateUser : AbstractValidator<RequestCreateUser>
{
    public ValidatorRequestCreateUser()
    {
        RuleFor(a => a.FirstName).NotEmpty();
        RuleFor(a => a.SecondName).NotEmpty();
        RuleFor(a => a.Password).NotEmpty();
        // The email must be non-blank and contain a single @ that is not at either end, so "a@b"
        // passes and "@b" fails.
        RuleFor(a => a.Email).NotEmpty().EmailAddress(FluentValidation.Validators.EmailValidationMode.AspNetCoreCompatible);
    }
}
