/*
 * MediatR request carrying a ScopedId and a nullable int value; its handler answers with a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;

public record RequestUpdatePlasticTemperatureOnFLs(ScopedId Id, int? Value) : IRequest<BaseResponse>;
