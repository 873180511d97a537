/*
 * Rejects a read-printer request whose Id is null, empty or its type's default value.
 */
using Aura.Monolith.API.Contract.Requests.Printer;
using FluentValidation;

namespace Aura.Monolith.API.Contract.Validation.Printer;

public class ValidatorRequestReadPrinterById : AbstractValidator<RequestReadPrinterById>
{
	public ValidatorRequestReadPrinterById()
	{
		RuleFor(r => r.Id)
			.NotEmpty();
	}
}
