/*
 * A MediatR request that carries a ScopedId and an optional double value. Sending it through the
 * mediator yields a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;

public record RequestUpdatePlasticExtrusionMultiplierP(ScopedId Id, double? Value)
    : IRequest<BaseResponse>;
