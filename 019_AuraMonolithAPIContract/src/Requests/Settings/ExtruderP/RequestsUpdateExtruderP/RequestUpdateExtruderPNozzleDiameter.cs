/*
 * MediatR request pairing a ScopedId with a nullable double nozzle diameter; the record sets no
 * range on it.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderP.RequestsUpdateExtruderP;

public record RequestUpdateExtruderPNozzleDiameter(ScopedId Id, double? Value) : IRequest<BaseResponse>;
