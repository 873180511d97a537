/*
 * Immutable MediatR request that pairs a ScopedId with a string Value and expects a BaseResponse
 * back.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;

public record RequestUpdateCompositePlasticName(ScopedId Id, string Value) : IRequest<BaseResponse>;
