/*
 * Carries a scoped id and string value as a MediatR request; the handler returns a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;

public record RequestUpdateCompositeFiberType(ScopedId Id, string Value) : IRequest<BaseResponse>;
