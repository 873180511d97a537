/*
 * Has the same MediatR shape as its sibling requests, but Value is a nullable int, so fractional
 * values cannot be sent.
 */
#nullable disable

using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;

public record RequestUpdateCompositeFirstLayersFanSpeed(
    Aura.API.Contract.ScopedId Id,
    int? Value
) : IRequest<BaseResponse>;
