/*
 * MediatR request with no parameters, so all instances compare equal. Sending it yields a
 * BaseResponse wrapping MaskRuleLimits.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.Limits;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.RuleLimits;

public record RequestGetMaskRuleLimits : IRequest<BaseResponse<MaskRuleLimits>>;
