/*
 * MediatR request with a ScopedId and a nullable double, so Value can be fractional or absent; the
 * handler replies with a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;

public record RequestUpdateCompositeZHopF(ScopedId Id, double? Value) : IRequest<BaseResponse>;
