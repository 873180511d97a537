/*
 * MediatR request record that passes a ScopedId and a nullable int to a handler returning a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;

public record RequestUpdatePlasticTemperaturePrint(ScopedId Id, int? Value) : IRequest<BaseResponse>;
