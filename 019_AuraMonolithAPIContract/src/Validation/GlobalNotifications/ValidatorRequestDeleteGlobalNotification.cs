/*
 * Sets up no rules, so any non-null delete request for a global notification passes validation
 * with no errors.
 */
using Aura.Monolith.API.Contract.Requests.GlobalNotifications;
using FluentValidation;
namespace Aura.Monolith.API.Contract.Validation.GlobalNotifications {
    public class ValidatorRequestDeleteGlobalNotification : AbstractValidator<RequestDeleteGlobalNotification> {
        public ValidatorRequestDeleteGlobalNotification() {
            // no rules at the moment
        }
    }
}
