/*
 * Validates a job reorder request by requiring JobId to be neither null, empty, nor its type's
 * default value.
 */
using Aura.Monolith.API.Contract.Requests.Job;
using FluentValidation;
namespace Aura.Monolith.API.Contract.Validation.Job {
    public class ValidatorRequestUpdateJobOrder : AbstractValidator<RequestUpdateJobOrder> {
        public ValidatorRequestUpdateJobOrder() {
            _ = RuleFor(r => r.JobId)
                .NotEmpty();
        }
    }
}
