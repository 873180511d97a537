/*
 * MediatR request that carries a ScopedId and a nullable double Value, so it can be sent with no
 * number at all.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;

public record RequestUpdateCompositePlasticSpoolWeight(ScopedId Id, double? Value) : IRequest<BaseResponse>;
