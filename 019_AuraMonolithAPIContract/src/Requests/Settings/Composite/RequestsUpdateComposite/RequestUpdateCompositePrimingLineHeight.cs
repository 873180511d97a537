/*
 * MediatR request that sends a ScopedId with a nullable double Value and expects a BaseResponse
 * from its handler.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;

public record RequestUpdateCompositePrimingLineHeight(ScopedId Id, double? Value) : IRequest<BaseResponse>;
