/*
 * A MediatR request that carries a ScopedId and a nullable bool, so it can hold true, false or no
 * value.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;

public record RequestUpdatePlasticEnablePreheat(ScopedId Id, bool? Value)
    : IRequest<BaseResponse>;
