/*
 * Validates RequestReadPrintersByIds, failing it when Ids is null, empty or its type's default
 * value.
 */
using Aura.Monolith.API.Contract.Requests.Printer;
using FluentValidation;

namespace Aura.Monolith.API.Contract.Validation.Printer;

public class ValidatorRequestReadPrintersById : AbstractValidator<RequestReadPrintersByIds>
{
	public ValidatorRequestReadPrintersById()
	{
		RuleFor(r => r.Ids)
			.NotEmpty();
	}
}
