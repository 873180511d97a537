/*
 * Rejects a company deletion request whose Id is null, empty or its type's default value.
 */
using FluentValidation;
using Aura.Identity.API.Contract.Requests.Company;


namespace Aura.Identity.API.Contract.Validation.Company;

public class ValidatorRequestDeleteCompany : AbstractValidator<RequestDeleteCompany>
{
    public ValidatorRequestDeleteCompany()
    {
        RuleFor(a => a.Id).NotEmpty();
    }
}
