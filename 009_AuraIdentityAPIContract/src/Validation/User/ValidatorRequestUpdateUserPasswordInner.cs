/*
 * Validates RequestUpdateUserPassword by requiring both Data and UserId to be non-empty; each rule
 * reports its own failure.
 */
using FluentValidation;
using Aura.Identity.API.Contract.Requests.User;

namespace Aura.Identity.API.Contract.Validation.User;

public class ValidatorRequestUpdateUserPasswordInner : AbstractValidator<RequestUpdateUserPassword>
{
    public ValidatorRequestUpdateUserPasswordInner()
    {
        RuleFor(a => a.Data).NotEmpty();
        RuleFor(a => a.UserId).NotEmpty();
    }
}
