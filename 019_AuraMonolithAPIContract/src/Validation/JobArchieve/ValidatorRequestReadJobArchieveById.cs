/*
 * Applies to RequestReadJobById from the Job requests namespace, and requires Id to be neither
 * null, empty, nor a default value.
 */
using Aura.Monolith.API.Contract.Requests.Job;

using FluentValidation;

namespace Aura.Monolith.API.Contract.Validation.JobArchieve {
    public class ValidatorRequestReadJobArchieveById : AbstractValidator<RequestReadJobById> {
        public ValidatorRequestReadJobArchieveById() {
            _ = RuleFor(a => a.Id)
                .NotEmpty();
        }
    }
}
