/*
 * A MediatR request that pairs a ScopedId with an optional double value, answered by its handler
 * with a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;

public record RequestUpdatePlasticDensity(ScopedId Id, double? Value) : IRequest<BaseResponse>;
