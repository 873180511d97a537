/*
 * Rejects a read-source-group request whose Id is null, empty or its type's default value.
 */
using Aura.Monolith.API.Contract.Requests.SourceGroup;
using FluentValidation;

namespace Aura.Monolith.API.Contract.Validation.SourceGroup;

public class ValidatorRequestReadSourceGroupById : AbstractValidator<RequestReadSourceGroupById>
{
	public ValidatorRequestReadSourceGroupById()
	{
		RuleFor(r => r.Id)
			.NotEmpty();
	}
}
