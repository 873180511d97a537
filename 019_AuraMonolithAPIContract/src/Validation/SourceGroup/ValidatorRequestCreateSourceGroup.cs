/*
 * Requires a non-blank source group Name of at most 50 characters, so a 51-character name fails.
 */
using Aura.Monolith.API.Contract.Requests.SourceGroup;
using FluentValidation;

namespace Aura.Monolith.API.Contract.Validation.SourceGroup;

public class ValidatorRequestCreateSourceGroup : AbstractValidator<RequestCreateSourceGroup>
{
	public ValidatorRequestCreateSourceGroup()
	{
		RuleFor(r => r.Name)
			.NotEmpty()
			.MaximumLength(50);
	}
}
