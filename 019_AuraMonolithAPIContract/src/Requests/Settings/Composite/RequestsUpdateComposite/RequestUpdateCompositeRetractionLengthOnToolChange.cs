/*
 * Immutable MediatR request that carries a ScopedId and a nullable double Value, which may be
 * null; it is answered with a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;

public record RequestUpdateCompositeRetractionLengthOnToolChange(ScopedId Id, double? Value) : IRequest<BaseResponse>;
