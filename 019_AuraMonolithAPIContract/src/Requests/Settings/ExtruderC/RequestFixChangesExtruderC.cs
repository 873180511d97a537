/*
 * A MediatR request that carries only a ScopedId and is answered by a BaseResponse without a typed
 * payload.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderC;

public record RequestFixChangesExtruderC(ScopedId Id)
    : IRequest<BaseResponse>;
