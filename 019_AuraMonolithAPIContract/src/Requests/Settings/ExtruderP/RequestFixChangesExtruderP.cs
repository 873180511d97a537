/*
 * MediatR request holding a single ScopedId, answered by a BaseResponse without payload.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderP;

public record RequestFixChangesExtruderP(ScopedId Id) : IRequest<BaseResponse>;
