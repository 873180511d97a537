/*
 * Requires both Id and ContentProject on a source project update, and the request fails if either
 * is null, empty or default.
 */
using Aura.Monolith.API.Contract.Requests.Source;
using FluentValidation;

namespace Aura.Monolith.API.Contract.Validation.Source;

public class ValidatorRequestUpdateSourceContentProject : AbstractValidator<RequestUpdateSourceContentProject>
{
	public ValidatorRequestUpdateSourceContentProject()
	{
		RuleFor(r => r.Id)
			.NotEmpty();
		RuleFor(r => r.ContentProject)
			.NotEmpty();
	}
}
