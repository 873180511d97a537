/*
 * Checks the code step of password recovery. The email must be present with one @ that is not at
 * either end, and the code must be non-empty.
 */
using FluentValidation;
using Aura.Identity.API.Contract.Requests.User;

namespace Aura.Identity.API.Contract.Validation.User;

public class ValidatorRequestForgotPasswordCheckCode : AbstractValidator<RequestForgotPasswordCheckCode>
{
    public ValidatorRequestForgotPasswordCheckCode()
    {
        RuleFor(r => r.Email).NotEmpty().EmailAddress(FluentValidation.Validators.EmailValidationMode.AspNetCoreCompatible);
        RuleFor(r => r.Code).NotEmpty();
    }
}
