/*
 * Rejects a hard printer update whose Id is null, empty or its type's default value.
 */
using Aura.Monolith.API.Contract.Requests.Printer;
using FluentValidation;

namespace Aura.Monolith.API.Contract.Validation.Printer;

public class ValidatorRequestUpdatePrinterHard : AbstractValidator<RequestUpdatePrinterHard>
{
	public ValidatorRequestUpdatePrinterHard()
	{
		RuleFor(r => r.Id)
			.NotEmpty();
	}
}
