/*
 * Rejects a read-job-by-id request whose Id is null, empty or its type's default value.
 */
using Aura.Monolith.API.Contract.Requests.Job;
using FluentValidation;

namespace Aura.Monolith.API.Contract.Validation.Job;

public class ValidatorRequestReadJobById : AbstractValidator<RequestReadJobById>
{
	public ValidatorRequestReadJobById()
	{
		RuleFor(r => r.Id)
			.NotEmpty();
	}
}
