/*
 * Requires a PrinterModelId and a non-blank Name of at most 100 characters, so a 101-character
 * name fails.
 */
using Aura.Monolith.API.Contract.Requests.Printer;
using FluentValidation;

namespace Aura.Monolith.API.Contract.Validation.Printer;

public class ValidatorRequestCreatePrinter : AbstractValidator<RequestCreatePrinter>
{
	public ValidatorRequestCreatePrinter()
	{
		RuleFor(r => r.PrinterModelId)
			.NotEmpty();
		RuleFor(r => r.Name)
			.NotEmpty()
			.MaximumLength(100);
	}
}
