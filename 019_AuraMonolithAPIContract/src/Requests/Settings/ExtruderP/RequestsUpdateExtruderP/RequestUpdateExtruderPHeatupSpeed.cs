/*
 * MediatR request pairing a ScopedId with a nullable double, so null is an allowed Value.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderP.RequestsUpdateExtruderP;

public record RequestUpdateExtruderPHeatupSpeed(ScopedId Id, double? Value): IRequest<BaseResponse>;
