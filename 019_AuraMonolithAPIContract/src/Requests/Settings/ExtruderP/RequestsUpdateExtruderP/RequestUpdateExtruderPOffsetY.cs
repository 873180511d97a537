/*
 * Matches the X offset request for the Y axis: a ScopedId plus a nullable double, answered with a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderP.RequestsUpdateExtruderP;

public record RequestUpdateExtruderPOffsetY(ScopedId Id, double? Value) : IRequest<BaseResponse>;
