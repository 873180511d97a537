/*
 * Requires a PrinterId that is not null, empty or default before active jobs for a printer are
 * read.
 */
using Aura.Monolith.API.Contract.Requests.Job;
using FluentValidation;

namespace Aura.Monolith.API.Contract.Validation.Job;

public class ValidatorRequestReadActiveJobsByPrinterId : AbstractValidator<RequestReadActiveJobsByPrinterId>
{
	public ValidatorRequestReadActiveJobsByPrinterId()
	{
		RuleFor(r => r.PrinterId)
			.NotEmpty();
	}
}
