/*
 * Requires both a PrinterId and a Payload that are not null, empty or default, and reports each
 * failure separately.
 */
using Aura.Monolith.API.Contract.Requests.Printer;
using FluentValidation;

namespace Aura.Monolith.API.Contract.Validation.Printer;

public class ValidatorRequestSendPayload : AbstractValidator<RequestSendPayload>
{
	public ValidatorRequestSendPayload()
	{
		RuleFor(r => r.PrinterId)
			.NotEmpty();
		RuleFor(r => r.Payload)
			.NotEmpty();
	}
}
