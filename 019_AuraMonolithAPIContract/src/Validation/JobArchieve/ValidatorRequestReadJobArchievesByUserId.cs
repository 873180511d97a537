/*
 * Rejects a request to read job archives for a user when UserId is null, empty, or its type's
 * default value.
 */
using Aura.Monolith.API.Contract.Requests.JobArchieve;

using FluentValidation;

namespace Aura.Monolith.API.Contract.Validation.JobArchieve {
    public class ValidatorRequestReadJobArchievesByUserId : AbstractValidator<RequestReadJobArchievesByUserId> {
        public ValidatorRequestReadJobArchievesByUserId() {
            _ = RuleFor(a => a.UserId)
                .NotEmpty();
        }
    }
}
