/*
 * MediatR request pairing a ScopedId with a nullable double Value, answered by BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderP.RequestsUpdateExtruderP;

public record RequestUpdateExtruderPOffsetZ(ScopedId Id, double? Value): IRequest<BaseResponse>;
