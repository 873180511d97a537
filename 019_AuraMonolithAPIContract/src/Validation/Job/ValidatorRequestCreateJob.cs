/*
 * Requires both PrinterId and JobSourceId on a job creation request, and checks and reports each
 * one separately.
 */
using Aura.Monolith.API.Contract.Requests.Job;
using FluentValidation;

namespace Aura.Monolith.API.Contract.Validation.Job;

public class ValidatorRequestCreateJob : AbstractValidator<RequestCreateJob>
{
	public ValidatorRequestCreateJob()
	{
		RuleFor(r => r.PrinterId)
			.NotEmpty();
		RuleFor(r => r.JobSourceId)
			.NotEmpty();
	}
}
