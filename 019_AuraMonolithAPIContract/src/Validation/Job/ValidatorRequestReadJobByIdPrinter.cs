/*
 * Validates RequestReadMoreForPrinter by requiring PrinterId to be neither null, empty, nor its
 * type's default value.
 */
using Aura.Monolith.API.Contract.Requests.Job;
using FluentValidation;
namespace Aura.Monolith.API.Contract.Validation.Job {
    public class ValidatorRequestReadJobByIdPrinter : AbstractValidator<RequestReadMoreForPrinter> {
        public ValidatorRequestReadJobByIdPrinter() {
            _ = RuleFor(r => r.PrinterId).NotEmpty();
        }
    }
}
