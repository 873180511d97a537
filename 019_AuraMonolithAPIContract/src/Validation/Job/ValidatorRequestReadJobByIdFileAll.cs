/*
 * Validates RequestReadByIdSource by requiring SourceId to be not null, not empty and not its
 * default value.
 */
using Aura.Monolith.API.Contract.Requests.Job;
using FluentValidation;

namespace Aura.Monolith.API.Contract.Validation.Job;

public class ValidatorRequestReadJobByIdFileAll : AbstractValidator<RequestReadByIdSource>
{
	public ValidatorRequestReadJobByIdFileAll()
	{
		RuleFor(r => r.SourceId)
			.NotEmpty();
	}
}
