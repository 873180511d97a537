/*
 * Rejects a lookup by name when Name is null or empty, or, if it is a string, only whitespace.
 */
using Aura.Monolith.API.Contract.Requests.SourceGroup;
using FluentValidation;

namespace Aura.Monolith.API.Contract.Validation.SourceGroup;

public class ValidatorRequestReadSourceGroupByName : AbstractValidator<RequestReadSourceGroupByName>
{
	public ValidatorRequestReadSourceGroupByName()
	{
		RuleFor(r => r.Name)
			.NotEmpty();
	}
}
