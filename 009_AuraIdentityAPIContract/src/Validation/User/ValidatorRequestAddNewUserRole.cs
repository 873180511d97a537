/*
 * Validates a role assignment request. UserId and RoleId must each be non-empty, which means
 * neither null, blank nor the default value of its type.
 */
using FluentValidation;
using Aura.Identity.API.Contract.Requests.User;

namespace Aura.Identity.API.Contract.Validation.User
{
    public class ValidatorRequestAddNewUserRole : AbstractValidator<RequestAddUserRole>
    {
        public ValidatorRequestAddNewUserRole()
        {
            RuleFor(a => a.UserId).NotEmpty();
            RuleFor(a => a.RoleId).NotEmpty();            
        }
    }
}
