/*
 * MediatR request that carries a ScopedId and a nullable int, and whose handler returns a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;

public record RequestUpdatePlasticExtrusionSpeedP(ScopedId Id, int? Value) : IRequest<BaseResponse>;
