/*
 * Defines the FluentValidation rules a company creation request must meet.
 */
using FluentValidation;
using Aura.Identity.API.Contract.Requests.Company;

namespace Aura.Identity.API.Contract.Validation.Company;

public class ValidatorRequestCreateCompany : AbstractValidator<RequestCreateCompany>
{
    public ValidatorRequestCreateCompany()
    {
        // A name of 40 characters passes and one of 41 fails; a blank name fails NotEmpty.
        RuleFor(r => r.Name).NotEmpty().MaximumLength(40);
        RuleFor(r => r.Address);
        // An integer cast to Countries that matches no defined member is rejected.
        RuleFor(r => r.Country).IsInEnum();
        RuleFor(r => r.User).NotEmpty();
    }
}
