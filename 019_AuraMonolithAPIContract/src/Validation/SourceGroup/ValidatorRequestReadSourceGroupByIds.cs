/*
 * Validates RequestReadSourceGroupByIds, failing it when Ids is null, empty or its type's default
 * value.
 */
using Aura.Monolith.API.Contract.Requests.SourceGroup;
using FluentValidation;

namespace Aura.Monolith.API.Contract.Validation.SourceGroup;

public class ValidatorRequestReadSourceGroupByIds : AbstractValidator<RequestReadSourceGroupByIds>
{
	public ValidatorRequestReadSourceGroupByIds()
	{
		RuleFor(r => r.Ids)
			.NotEmpty();
	}
}
