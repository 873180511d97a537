/*
 * MediatR request holding a scoped id and a nullable double; two instances compare equal when both
 * values match.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;

public record RequestUpdatePlasticRetractMinimumTravelNoCrossing(ScopedId Id, double? Value) : IRequest<BaseResponse>;
