/*
 * MediatR request pairing a ScopedId with a nullable double X offset, answered with a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderP.RequestsUpdateExtruderP;

public record RequestUpdateExtruderPOffsetX(ScopedId Id, double? Value) : IRequest<BaseResponse>;
