/*
 * Rejects a delete-job request whose Id is null, empty or its type's default value.
 */
using Aura.Monolith.API.Contract.Requests.Job;
using FluentValidation;

namespace Aura.Monolith.API.Contract.Validation.Job;

public class ValidatorRequestDeleteJob : AbstractValidator<RequestDeleteJob>
{
	public ValidatorRequestDeleteJob()
	{
		RuleFor(r => r.Id)
			.NotEmpty();
	}
}
