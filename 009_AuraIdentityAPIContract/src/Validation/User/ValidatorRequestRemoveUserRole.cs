/*
 * UserId and RoleId of a role deletion request must both be non-empty; a missing value in either
 * field fails on its own.
 */
using FluentValidation;
using Aura.Identity.API.Contract.Requests.User;

namespace Aura.Identity.API.Contract.Validation.User;

public class ValidatorRequestRemoveUserRole : AbstractValidator<RequestDeleteUserRole>
{
    public ValidatorRequestRemoveUserRole()
    {
        RuleFor(a => a.UserId).NotEmpty();
        RuleFor(a => a.RoleId).NotEmpty();
    }
}
