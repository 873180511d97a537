/*
 * Pairs a scoped id with a nullable double as a MediatR request whose handler returns a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;

public record RequestUpdateCompositeFiberDiameter(ScopedId Id, double? Value) : IRequest<BaseResponse>;
