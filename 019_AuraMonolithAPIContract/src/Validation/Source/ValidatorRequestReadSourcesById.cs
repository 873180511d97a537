/*
 * Validates RequestReadSourceByIds, failing it when Ids is null, empty or its type's default
 * value.
 */
using Aura.Monolith.API.Contract.Requests.Source;
using FluentValidation;

namespace Aura.Monolith.API.Contract.Validation.Source;

public class ValidatorRequestReadSourcesById : AbstractValidator<RequestReadSourceByIds>
{
	public ValidatorRequestReadSourcesById()
	{
		RuleFor(r => r.Ids)
			.NotEmpty();
	}
}
