/*
 * Rejects a read-source request whose Id is null, empty or its type's default value.
 */
using Aura.Monolith.API.Contract.Requests.Source;
using FluentValidation;

namespace Aura.Monolith.API.Contract.Validation.Source;

public class ValidatorRequestReadSourceById : AbstractValidator<RequestReadSourceById>
{
	public ValidatorRequestReadSourceById()
	{
		RuleFor(file => file.Id)
			.NotEmpty();
	}
}
