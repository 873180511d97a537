/*
 * Record-based MediatR request holding a ScopedId and a string Value. Two instances with equal
 * members compare equal, and the request is answered with a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;

public record RequestUpdateCompositePlasticType(ScopedId Id, string Value) : IRequest<BaseResponse>;
