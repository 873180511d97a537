/*
 * Immutable MediatR request that pairs a ScopedId with a nullable double, and whose handler yields
 * a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;

public record RequestUpdatePlasticWipeNozzleLength(ScopedId Id, double? Value) : IRequest<BaseResponse>;
