/*
 * MediatR request record carrying a ScopedId and a nullable int, with BaseResponse as result.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;

public record RequestUpdateCompositeChamberTemperature(
    ScopedId Id,
    int? Value
) : IRequest<BaseResponse>;
