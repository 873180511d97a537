/*
 * Both user ids of an ownership change request must be non-empty. Each rule runs on its own, so
 * both can fail at once.
 */
using FluentValidation;
using Aura.Identity.API.Contract.Requests.User;

namespace Aura.Identity.API.Contract.Validation.User
{
    public class ValidatorChangeBillingAccountOwner : AbstractValidator<RequestChangeBillingAccountOwner>
    {
        public ValidatorChangeBillingAccountOwner()
        {
            RuleFor(a => a.FromUserId).NotEmpty();
            RuleFor(a => a.ToUserId).NotEmpty();
        }
    }
}
