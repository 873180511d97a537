/*
 * Validates RequestReadPrinterStatByPrinterId, rejecting it when PrinterId is null, empty or its
 * type's default value.
 */
using Aura.Monolith.API.Contract.Requests.PrinterStat;
using FluentValidation;

namespace Aura.Monolith.API.Contract.Validation.PrinterStat;

public class ValidatorRequestReadPrinterStatById : AbstractValidator<RequestReadPrinterStatByPrinterId>
{
	public ValidatorRequestReadPrinterStatById()
	{
		RuleFor(a => a.PrinterId)
			.NotEmpty();
	}
}
