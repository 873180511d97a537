/*
 * Positional record sent through MediatR, carrying a ScopedId and string value, returning
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;

public record RequestUpdateCompositeDescription(
    ScopedId Id,
    string Value
) : IRequest<BaseResponse>;
