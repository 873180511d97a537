/*
 * Rejects a user statistics request whose UserId is null, empty or its type's default value.
 */
using Aura.Monolith.API.Contract.Requests.UserStat;
using FluentValidation;

namespace Aura.Monolith.API.Contract.Validation.UserStat;

public class ValidatorRequestReadUserStatByUserId : AbstractValidator<RequestReadUserStatByUserId>
{
	public ValidatorRequestReadUserStatByUserId()
	{
		RuleFor(r => r.UserId)
			.NotEmpty();
	}
}
