/*
 * Requires both the job Id and the PrinterId to be set before a job's main data can be updated.
 */
using Aura.Monolith.API.Contract.Requests.Job;
using FluentValidation;
namespace Aura.Monolith.API.Contract.Validation.Job {
    public class ValidatorRequestUpdateJobMainData : AbstractValidator<RequestUpdateJobMainData> {
        public ValidatorRequestUpdateJobMainData() {
            // The two rules run independently, so a request missing both reports two errors.
            _ = RuleFor(r => r.Id)
                .NotEmpty();
            _ = RuleFor(r => r.PrinterId)
                .NotEmpty();
        }
    }
}
