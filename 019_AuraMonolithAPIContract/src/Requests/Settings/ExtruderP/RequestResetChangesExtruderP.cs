/*
 * MediatR request with just a ScopedId, expecting a BaseResponse with no payload.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderP;

public record RequestResetChangesExtruderP(ScopedId Id) : IRequest<BaseResponse>;
