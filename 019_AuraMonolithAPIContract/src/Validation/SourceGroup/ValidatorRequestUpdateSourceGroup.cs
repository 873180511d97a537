/*
 * Requires an Id and a non-blank Name of at most 50 characters, the same name limit the source
 * group creation validator applies.
 */
using Aura.Monolith.API.Contract.Requests.SourceGroup;
using FluentValidation;

namespace Aura.Monolith.API.Contract.Validation.SourceGroup;

public class ValidatorRequestUpdateSourceGroup : AbstractValidator<RequestUpdateSourceGroup>
{
	public ValidatorRequestUpdateSourceGroup()
	{
		RuleFor(r => r.Id)
			.NotEmpty();
		RuleFor(r => r.Name)
			.NotEmpty()
			.MaximumLength(50);
	}
}
