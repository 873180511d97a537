/*
 * Validates an email change for a given user. UserId must be non-empty, and NewEmail must be
 * present with a single @ that is neither first nor last.
 */
using FluentValidation;
using Aura.Identity.API.Contract.Requests.User;

namespace Aura.Identity.API.Contract.Validation.User;

public class ValidatorRequestUpdateEmail : AbstractValidator<RequestUpdateEmail>
{
    public ValidatorRequestUpdateEmail()
    {
        RuleFor(r => r.UserId).NotEmpty();
        RuleFor(r => r.NewEmail).NotEmpty().EmailAddress(FluentValidation.Validators.EmailValidationMode.AspNetCoreCompatible);
    }
}
