/*
 * Declares no rules, so every RequestCreateSource passes validation, though the assembly scan
 * still registers it.
 */
using Aura.Monolith.API.Contract.Requests.Source;
using FluentValidation;

namespace Aura.Monolith.API.Contract.Validation.Source;

public class ValidatorRequestCreateSource : AbstractValidator<RequestCreateSource>
{
	public ValidatorRequestCreateSource()
	{
		
	}
}
