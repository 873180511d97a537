/*
 * Checks an update to a global notification the same way as creation, using the New-prefixed
 * message and showing-window properties.
 */
using Aura.Monolith.API.Contract.Requests.GlobalNotifications;
using FluentValidation;
namespace Aura.Monolith.API.Contract.Validation.GlobalNotifications {
    public class ValidatorRequestUpdateGlobalNotification : AbstractValidator<RequestUpdateGlobalNotification> {
        public ValidatorRequestUpdateGlobalNotification() {
            // The custom message belongs to NotNull only, and a null NewMessage also fails
            // NotEmpty, so it produces two errors.
            _ = RuleFor(a => a.NewMessage)
                .NotEmpty()
                .NotNull()
                .WithMessage("Message must be not empty or not null!");

            // The bound is NewStartShowing from the same request. An end equal to the start fails,
            // because GreaterThan is strict.
            _ = RuleFor(a => a.NewEndShowing)
                .GreaterThan(a => a.NewStartShowing)
                .WithMessage("End of global notification must be greater than its Start!");
        }
    }
}
