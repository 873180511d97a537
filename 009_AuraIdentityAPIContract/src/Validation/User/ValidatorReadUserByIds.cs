/*
 * A user lookup request must have an Ids collection that is non-null and holds at least one
 * element.
 */
using FluentValidation;
using Aura.Identity.API.Contract.Requests.User;

namespace Aura.Identity.API.Contract.Validation.User;

public class ValidatorReadUserByIds : AbstractValidator<RequestReadUserByIds>
{
    public ValidatorReadUserByIds()
    {
        RuleFor(a => a.Ids).NotEmpty();
    }
}
