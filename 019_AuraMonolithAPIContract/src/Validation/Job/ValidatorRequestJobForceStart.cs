/*
 * Rejects a force-start request unless Id holds a value that is not null, empty or default.
 */
using Aura.Monolith.API.Contract.Requests.Job;
using FluentValidation;

namespace Aura.Monolith.API.Contract.Validation.Job;

public class ValidatorRequestJobForceStart : AbstractValidator<RequestJobForceStart>
{
	public ValidatorRequestJobForceStart()
	{
		RuleFor(a => a.Id)
			.NotEmpty();
	}
}
