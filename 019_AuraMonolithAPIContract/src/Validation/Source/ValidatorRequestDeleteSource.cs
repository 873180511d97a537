/*
 * Rejects a source deletion request whose Id is null, empty or its type's default value.
 */
using Aura.Monolith.API.Contract.Requests.Source;
using FluentValidation;

namespace Aura.Monolith.API.Contract.Validation.Source;

public class ValidatorRequestDeleteSource : AbstractValidator<RequestDeleteSource>
{
	public ValidatorRequestDeleteSource()
	{
		RuleFor(file => file.Id)
			.NotEmpty();
	}
}
