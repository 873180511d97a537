/*
 * Rejects an archive-count request when Ids is null or holds no items, so at least one id must be
 * supplied.
 */
using Aura.Monolith.API.Contract.Requests.JobArchieve;

using FluentValidation;

namespace Aura.Monolith.API.Contract.Validation.JobArchieve {
    public class ValidatorRequestReadJobArchievesCount : AbstractValidator<RequestReadJobArchievesCount> {
        public ValidatorRequestReadJobArchievesCount() {
            _ = RuleFor(a => a.Ids)
                .NotEmpty();
        }
    }
}
