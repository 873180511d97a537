/*
 * Rejects a source group deletion request whose Id is null, empty or its type's default value.
 */
using Aura.Monolith.API.Contract.Requests.SourceGroup;
using FluentValidation;

namespace Aura.Monolith.API.Contract.Validation.SourceGroup;

public class ValidatorRequestDeleteSourceGroup : AbstractValidator<RequestDeleteSourceGroup>
{
	public ValidatorRequestDeleteSourceGroup()
	{
		RuleFor(r => r.Id)
			.NotEmpty();
	}
}
