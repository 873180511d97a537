/*
 * Rejects a job-state change request whose JobState is null, empty or its type's default value.
 */
using Aura.API.Contract;
using Aura.Monolith.API.Contract.Requests.Job;
using FluentValidation;

namespace Aura.Monolith.API.Contract.Validation.Job;

public class ValidatorRequestChangeJobStatus : AbstractValidator<RequestChangeJobState>
{
	public ValidatorRequestChangeJobStatus()
	{
		RuleFor(r => r.JobState)
			.NotEmpty();
	}
}
