/*
 * A company counts request must carry an Ids collection that is non-null and holds at least one
 * element; an empty list fails.
 */
using FluentValidation;
using Aura.Identity.API.Contract.Requests.Company;

namespace Aura.Identity.API.Contract.Validation.Company;

public class ValidatorRequestReadCountsForCompanies : AbstractValidator<RequestReadCountsForCompanies>
{
    public ValidatorRequestReadCountsForCompanies()
    {
        RuleFor(a => a.Ids).NotEmpty();
    }
}
