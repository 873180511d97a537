/*
 * A MediatR request that carries a ScopedId with a nullable int, so the value must be a whole
 * number.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;

public record RequestUpdatePlasticFirstLayersFanSpeed(ScopedId Id, int? Value)
    : IRequest<BaseResponse>;
