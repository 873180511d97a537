/*
 * Rejects a request to delete a login session when IdLoginSession is null, empty or its type's
 * default value.
 */
using FluentValidation;
using Aura.Identity.API.Contract.Requests.LoginSession;

namespace Aura.Identity.API.Contract.Validation.LoginSession;

public class ValidatorRequestDeleteLoginSession : AbstractValidator<RequestDeleteLoginSession>
{
    public ValidatorRequestDeleteLoginSession()
    {
        RuleFor(a => a.IdLoginSession).NotEmpty();
    }
}
