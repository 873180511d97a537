/*
 * Positional MediatR request holding a ScopedId and a nullable double; sending it yields a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;

public record RequestUpdateCompositeExtraLengthPOnToolChange(
    ScopedId Id,
    double? Value
) : IRequest<BaseResponse>;
