/*
 * MediatR request record pairing a ScopedId with a nullable bool, answered by a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;

public record RequestUpdateCompositeEnablePreheat(
    ScopedId Id,
    bool? Value
) : IRequest<BaseResponse>;
