/*
 * A MediatR request that bundles a ScopedId with a nullable double. Its handler returns a
 * BaseResponse once the value is processed.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;

public record RequestUpdatePlasticFirstLayersFanHeight(ScopedId Id, double? Value)
    : IRequest<BaseResponse>;
