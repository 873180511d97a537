/*
 * Rejects a lookup of a single user whose Id is null, empty or the default value of its type.
 */
using FluentValidation;
using Aura.Identity.API.Contract.Requests.User;

namespace Aura.Identity.API.Contract.Validation.User;

public class ValidatorRequestReadUserById : AbstractValidator<RequestReadUserById>
{
    public ValidatorRequestReadUserById()
    {
        RuleFor(a => a.Id).NotEmpty();
    }
}
