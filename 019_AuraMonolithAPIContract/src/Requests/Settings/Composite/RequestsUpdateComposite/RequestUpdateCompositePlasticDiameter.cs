/*
 * Positional record whose Id and Value become init-only properties with a deconstructor, sent
 * through MediatR for a BaseResponse.
 */
#nullable disable

using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;

public record RequestUpdateCompositePlasticDiameter(
    Aura.API.Contract.ScopedId Id,
    double? Value
) : IRequest<BaseResponse>;
