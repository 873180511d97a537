/*
 * Rejects a job-count request whose UserIds is null or holds no items, so at least one id must be
 * sent.
 */
using Aura.Monolith.API.Contract.Requests.Job;
using FluentValidation;

namespace Aura.Monolith.API.Contract.Validation.Job {
    public class ValidatorRequestReadJobCountForUserIds : AbstractValidator<RequestReadJobCountForUserIds> {
        public ValidatorRequestReadJobCountForUserIds() {
            _ = RuleFor(a => a.UserIds)
                .NotEmpty();
        }
    }
}
