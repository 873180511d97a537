/*
 * A MediatR request pairing a scoped id with a string, answered by its handler with a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;

public record RequestUpdateCompositeFiberName(ScopedId Id, string Value) : IRequest<BaseResponse>;
