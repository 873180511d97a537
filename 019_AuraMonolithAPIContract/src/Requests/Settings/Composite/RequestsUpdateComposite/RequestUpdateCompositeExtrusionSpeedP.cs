/*
 * Same shape as the speed F request: a scoped id and nullable int, dispatched via MediatR for a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;

public record RequestUpdateCompositeExtrusionSpeedP(ScopedId Id, int? Value) : IRequest<BaseResponse>;
