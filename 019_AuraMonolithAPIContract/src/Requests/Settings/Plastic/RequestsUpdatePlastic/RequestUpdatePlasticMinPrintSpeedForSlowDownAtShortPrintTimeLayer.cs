/*
 * Positional record used as a MediatR request: a scoped id plus a nullable double, answered by a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;

public record RequestUpdatePlasticMinPrintSpeedForSlowDownAtShortPrintTimeLayer(ScopedId Id, double? Value) : IRequest<BaseResponse>;
