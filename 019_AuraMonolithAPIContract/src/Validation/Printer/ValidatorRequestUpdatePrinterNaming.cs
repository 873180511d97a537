/*
 * Rejects a printer naming update whose Id is null, empty or default, and checks no other
 * property.
 */
using Aura.Monolith.API.Contract.Requests.Printer;
using FluentValidation;

namespace Aura.Monolith.API.Contract.Validation.Printer;

public class ValidatorRequestUpdatePrinterNaming : AbstractValidator<RequestUpdatePrinterNaming>
{
	public ValidatorRequestUpdatePrinterNaming()
	{
		RuleFor(r => r.Id)
			.NotEmpty();
	}
}
