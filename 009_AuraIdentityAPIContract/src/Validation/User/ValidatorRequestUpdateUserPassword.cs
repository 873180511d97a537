/*
 * Checks the RequestUpdateUserPasswordInUser request type and requires only that NewPassword be
 * non-empty.
 */
using FluentValidation;
using Aura.Identity.API.Contract.Requests.User;

namespace Aura.Identity.API.Contract.Validation.User;

public class ValidatorRequestUpdateUserPassword : AbstractValidator<RequestUpdateUserPasswordInUser>
{
    public ValidatorRequestUpdateUserPassword()
    {
        RuleFor(a => a.NewPassword).NotEmpty();
    }
}
