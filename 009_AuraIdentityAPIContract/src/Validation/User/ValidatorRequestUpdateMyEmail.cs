/*
 * NewEmail in a self-service email change must be non-empty; no address format rule applies here.
 */
using FluentValidation;
using Aura.Identity.API.Contract.Requests.User;

namespace Aura.Identity.API.Contract.Validation.User;

public class ValidatorRequestUpdateMyEmail : AbstractValidator<RequestUpdateMyEmail>
{
    public ValidatorRequestUpdateMyEmail()
    {
        RuleFor(r => r.NewEmail).NotEmpty();
    }
}
