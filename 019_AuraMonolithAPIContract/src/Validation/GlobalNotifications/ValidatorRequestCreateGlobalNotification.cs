/*
 * Checks a request to create a global notification: the message must have text, and the showing
 * window must end after it starts.
 */
using Aura.Monolith.API.Contract.Requests.GlobalNotifications;
using FluentValidation;
namespace Aura.Monolith.API.Contract.Validation.GlobalNotifications {
    public class ValidatorRequestCreateGlobalNotification : AbstractValidator<RequestCreateGlobalNotification> {
        public ValidatorRequestCreateGlobalNotification() {
            // NotEmpty already rejects null, so a null Message fails both rules. WithMessage
            // attaches only to NotNull, so a NotEmpty failure reports FluentValidation's default
            // text.
            _ = RuleFor(a => a.Message)
                .NotEmpty()
                .NotNull()
                .WithMessage("Message must be not empty or not null!");

            // The bound is read from StartShowing on the same request, so the two values are
            // compared per instance.
            _ = RuleFor(a => a.EndShowing)
                .GreaterThan(a => a.StartShowing)
                .WithMessage("End of global notification must be greater than its Start!");
        }
    }
}
