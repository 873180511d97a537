/*
 * MediatR request with no parameters, so all instances compare equal. Sending it yields a
 * BaseResponse wrapping LayupRuleLimits.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.Limits;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.RuleLimits;

public record RequestGetLayupRuleLimits : IRequest<BaseResponse<LayupRuleLimits>>;
