/*
 * Rejects a request to read job archives for a printer when PrinterId is null, empty, or its
 * type's default value.
 */
using Aura.Monolith.API.Contract.Requests.JobArchieve;

using FluentValidation;

namespace Aura.Monolith.API.Contract.Validation.JobArchieve {
    public class ValidatorRequestReadJobArchievesByPrinterId : AbstractValidator<RequestReadJobArchievesByPrinterId> {
        public ValidatorRequestReadJobArchievesByPrinterId() {
            _ = RuleFor(a => a.PrinterId)
                .NotEmpty();
        }
    }
}
