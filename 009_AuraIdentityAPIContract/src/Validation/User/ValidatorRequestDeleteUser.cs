/*
 * Rejects a user deletion request whose Id is null, empty or the default value of its type.
 */
using FluentValidation;
using Aura.Identity.API.Contract.Requests.User;

namespace Aura.Identity.API.Contract.Validation.User;

public class ValidatorRequestDeleteUser : AbstractValidator<RequestDeleteUser>
{
    public ValidatorRequestDeleteUser()
    {
        RuleFor(a => a.Id).NotEmpty();
    }
}
