/*
 * Rejects a request to read job archives for a company when CompanyId is null, empty, or its
 * type's default value.
 */
using Aura.Monolith.API.Contract.Requests.JobArchieve;

using FluentValidation;

namespace Aura.Monolith.API.Contract.Validation.JobArchieve {
    public class ValidatorRequestReadJobArchivesByCompanyId : AbstractValidator<RequestReadJobArchivesByCompanyId>{
        public ValidatorRequestReadJobArchivesByCompanyId() {
            _ = RuleFor(a => a.CompanyId)
                .NotEmpty();
        }
    }
}
