/*
 * A company admins lookup request must name a company through a non-empty CompanyId.
 */
using FluentValidation;
using Aura.Identity.API.Contract.Requests.User;

namespace Aura.Identity.API.Contract.Validation.User;

public class ValidatorRequestReadCompanyAdmins : AbstractValidator<RequestReadCompanyAdmins>
{
    public ValidatorRequestReadCompanyAdmins()
    {
        RuleFor(a => a.CompanyId).NotEmpty();
    }
}
