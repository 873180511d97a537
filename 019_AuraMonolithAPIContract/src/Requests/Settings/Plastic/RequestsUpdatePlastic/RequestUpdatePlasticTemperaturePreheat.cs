/*
 * Immutable MediatR request that bundles a ScopedId with a nullable int, with a BaseResponse as
 * the reply type.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;

public record RequestUpdatePlasticTemperaturePreheat(ScopedId Id, int? Value) : IRequest<BaseResponse>;
