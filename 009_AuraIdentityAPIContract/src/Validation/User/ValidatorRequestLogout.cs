/*
 * Rejects a logout request unless its RefreshToken is present and non-empty.
 */
using FluentValidation;
using Aura.Identity.API.Contract.Requests.User;

namespace Aura.Identity.API.Contract.Validation.User;

public class ValidatorRequestLogout : AbstractValidator<RequestLogout>
{
    public ValidatorRequestLogout()
    {
        RuleFor(r => r.RefreshToken).NotEmpty();
    }
}
