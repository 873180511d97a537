/*
 * Requires both Id and ContentCode on a source content-code update, so an empty ContentCode fails
 * even when Id is valid.
 */
using Aura.Monolith.API.Contract.Requests.Source;
using FluentValidation;

namespace Aura.Monolith.API.Contract.Validation.Source;

public class ValidatorRequestUpdateSourceContentCode : AbstractValidator<RequestUpdateSourceContentCode>
{
	public ValidatorRequestUpdateSourceContentCode()
	{
		RuleFor(r => r.Id)
			.NotEmpty();
		RuleFor(r => r.ContentCode)
			.NotEmpty();
	}
}
