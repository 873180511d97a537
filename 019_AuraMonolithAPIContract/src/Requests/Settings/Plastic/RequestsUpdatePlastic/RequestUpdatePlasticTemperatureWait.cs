/*
 * MediatR request that carries a ScopedId plus a nullable int and resolves to a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;

public record RequestUpdatePlasticTemperatureWait(ScopedId Id, int? Value) : IRequest<BaseResponse>;
