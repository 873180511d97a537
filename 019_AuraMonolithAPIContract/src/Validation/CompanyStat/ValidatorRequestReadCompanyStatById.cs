/*
 * Rejects a company-stat read request when CompanyId is null, empty, or its type's default value.
 */
using Aura.Monolith.API.Contract.Requests.CompanyStat;

using FluentValidation;

namespace Aura.Monolith.API.Contract.Validation.CompanyStat {
    public class ValidatorRequestReadCompanyStatById : AbstractValidator<RequestReadCompanyStatById>{
        public ValidatorRequestReadCompanyStatById() {
            RuleFor(a => a.CompanyId)
                .NotEmpty();
        }
    }
}
