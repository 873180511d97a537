/*
 * Carries a ScopedId and a string Value that is not checked for null because the nullable context
 * is disabled, and resolves to a BaseResponse.
 */
#nullable disable

using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;

public record RequestUpdateCompositePlasticManufacturer(
    Aura.API.Contract.ScopedId Id,
    string Value
) : IRequest<BaseResponse>;
