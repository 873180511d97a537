/*
 * Checks only that Id is not null, empty or default, and checks no other property of the request.
 */
using Aura.Monolith.API.Contract.Requests.Source;
using FluentValidation;

namespace Aura.Monolith.API.Contract.Validation.Source;

public class ValidatorRequestUpdateSourceSourceGroup : AbstractValidator<RequestUpdateSourceSourceGroup>
{
	public ValidatorRequestUpdateSourceSourceGroup()
	{
		RuleFor(a => a.Id)
			.NotEmpty();
	}
}
