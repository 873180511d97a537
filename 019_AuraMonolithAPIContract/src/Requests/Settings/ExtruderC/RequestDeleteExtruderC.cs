/*
 * A MediatR request that names one ScopedId to delete and is answered by a BaseResponse without a
 * typed payload.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderC;

public record RequestDeleteExtruderC(
    ScopedId Id)
    : IRequest<BaseResponse>;
