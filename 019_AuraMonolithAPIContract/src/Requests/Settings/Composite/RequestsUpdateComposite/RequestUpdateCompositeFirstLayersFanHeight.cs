/*
 * Carries a ScopedId and a nullable double through MediatR, whose single handler for this request
 * answers with a BaseResponse.
 */
#nullable disable

using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;

public record RequestUpdateCompositeFirstLayersFanHeight(
    Aura.API.Contract.ScopedId Id,
    double? Value
) : IRequest<BaseResponse>;
