/*
 * MediatR request carrying only a ScopedId, answered with an untyped BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderP;

public record RequestDeleteExtruderP(ScopedId Id) : IRequest<BaseResponse>;
