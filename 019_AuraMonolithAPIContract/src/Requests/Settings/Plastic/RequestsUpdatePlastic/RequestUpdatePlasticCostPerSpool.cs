/*
 * Immutable MediatR request that pairs a ScopedId with a nullable double and expects a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;

public record RequestUpdatePlasticCostPerSpool(ScopedId Id, double? Value) : IRequest<BaseResponse>;
