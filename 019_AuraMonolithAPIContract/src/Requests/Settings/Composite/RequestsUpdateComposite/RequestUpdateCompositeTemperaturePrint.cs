/*
 * Same shape as the preheat update: a ScopedId plus an optional int Value, dispatched through
 * MediatR for a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;

public record RequestUpdateCompositeTemperaturePrint(ScopedId Id, int? Value) : IRequest<BaseResponse>;
