/*
 * Positional record, so two requests with an equal Id and equal nullable double Value compare
 * equal; MediatR dispatch yields a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;

public record RequestUpdateCompositeZHopFPauseAdhesion(ScopedId Id, double? Value) : IRequest<BaseResponse>;
