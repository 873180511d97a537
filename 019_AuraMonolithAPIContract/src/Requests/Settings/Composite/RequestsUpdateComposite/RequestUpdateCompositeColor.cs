/*
 * MediatR request record carrying a ScopedId and a string value, answered with a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;

public record RequestUpdateCompositeColor(
    ScopedId Id,
    string Value
) : IRequest<BaseResponse>;
