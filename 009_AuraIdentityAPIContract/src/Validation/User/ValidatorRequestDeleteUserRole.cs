/*
 * Validates a request to remove a role from a user by requiring non-empty UserId and RoleId; each
 * rule reports its own failure.
 */
using FluentValidation;
using Aura.Identity.API.Contract.Requests.User;

namespace Aura.Identity.API.Contract.Validation.User
{
    public class ValidatorRequestDeleteUserRole : AbstractValidator<RequestDeleteUserRole>
    {
        public ValidatorRequestDeleteUserRole()
        {
            RuleFor(a => a.UserId).NotEmpty();
            RuleFor(a => a.RoleId).NotEmpty();            
        }
    }
}
