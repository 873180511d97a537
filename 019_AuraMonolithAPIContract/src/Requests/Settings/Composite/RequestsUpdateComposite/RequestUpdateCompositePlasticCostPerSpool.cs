/*
 * Sends a ScopedId and a nullable double through MediatR; null is a legal Value at the type level.
 */
#nullable disable

using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;

public record RequestUpdateCompositePlasticCostPerSpool(
    Aura.API.Contract.ScopedId Id,
    double? Value
) : IRequest<BaseResponse>;
