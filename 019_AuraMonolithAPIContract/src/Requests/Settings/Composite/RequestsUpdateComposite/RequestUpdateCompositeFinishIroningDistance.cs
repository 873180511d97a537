/*
 * Sends a scoped id and a nullable double through MediatR to a handler returning a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;

public record RequestUpdateCompositeFinishIroningDistance(ScopedId Id, double? Value) : IRequest<BaseResponse>;
