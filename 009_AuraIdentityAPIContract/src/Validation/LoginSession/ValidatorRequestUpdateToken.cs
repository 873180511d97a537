/*
 * A token refresh request passes only when both CurrentRefreshToken and UserId are non-empty; each
 * failing field is reported separately.
 */
using FluentValidation;
using Aura.Identity.API.Contract.Requests.LoginSession;

namespace Aura.Identity.API.Contract.Validation.LoginSession;

public class ValidatorRequestUpdateToken : AbstractValidator<RequestUpdateToken>
{
    public ValidatorRequestUpdateToken()
    {
        RuleFor(a => a.CurrentRefreshToken).NotEmpty();
        RuleFor(a => a.UserId).NotEmpty();
    }
}
