/*
 * MediatR request identified solely by a ScopedId; the reply type is the non-generic BaseResponse,
 * without any payload.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderC.RequestsCommitExtruderC;

public record RequestCommitExtruderCNozzleContactRadiusExtended(ScopedId Id) : IRequest<BaseResponse>;
