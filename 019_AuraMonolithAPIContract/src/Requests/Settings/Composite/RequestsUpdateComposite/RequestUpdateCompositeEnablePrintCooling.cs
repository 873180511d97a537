/*
 * Positional MediatR request with a ScopedId and nullable bool; its handler returns a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;

public record RequestUpdateCompositeEnablePrintCooling(
    ScopedId Id,
    bool? Value
) : IRequest<BaseResponse>;
