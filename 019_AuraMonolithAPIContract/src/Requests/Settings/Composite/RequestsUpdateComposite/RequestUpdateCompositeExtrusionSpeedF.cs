/*
 * Sends a scoped id and a nullable int through MediatR; the handler answers with a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;

public record RequestUpdateCompositeExtrusionSpeedF(ScopedId Id, int? Value) : IRequest<BaseResponse>;
