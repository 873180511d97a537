/*
 * MediatR request that holds a ScopedId and a nullable int, answered by a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;

public record RequestUpdatePlasticRegularFanSpeed(ScopedId Id, int? Value) : IRequest<BaseResponse>;
