/*
 * Immutable MediatR request pairing a ScopedId with a nullable int, answered by a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;

public record RequestUpdateCompositeBedTemperatureOnFLs(
    ScopedId Id,
    int? Value
) : IRequest<BaseResponse>;
