/*
 * A MediatR request with no parameters, answered by a BaseResponse that wraps an ExtruderCLimits
 * value.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.Limits;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderC;

public record RequestGetExtruderCLimits() : IRequest<BaseResponse<ExtruderCLimits>>;
