/*
 * Parameterless MediatR request whose BaseResponse carries an ExtruderPLimits payload.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.Limits;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderP;

public record RequestGetExtruderPLimits() : IRequest<BaseResponse<ExtruderPLimits>>;
