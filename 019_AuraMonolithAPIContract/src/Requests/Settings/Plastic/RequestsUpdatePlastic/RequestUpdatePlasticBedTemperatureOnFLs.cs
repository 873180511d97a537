/*
 * MediatR request that carries a scoped id and a nullable integer, answered with a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;

public record RequestUpdatePlasticBedTemperatureOnFLs(ScopedId Id, int? Value) : IRequest<BaseResponse>;
