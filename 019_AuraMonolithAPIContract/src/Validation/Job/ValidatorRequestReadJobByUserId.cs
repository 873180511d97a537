/*
 * Validates RequestReadMoreJobsForUser by requiring UserId to be neither null, empty, nor its
 * type's default value.
 */
using Aura.Monolith.API.Contract.Requests.Job;
using FluentValidation;
namespace Aura.Monolith.API.Contract.Validation.Job {
    public class ValidatorRequestReadJobByUserId : AbstractValidator<RequestReadMoreJobsForUser> {
        public ValidatorRequestReadJobByUserId() {
            _ = RuleFor(r => r.UserId).NotEmpty();
        }
    }
}
