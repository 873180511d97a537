/*
 * Pairs a scoped id with a nullable double for MediatR dispatch, expecting a BaseResponse back.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;

public record RequestUpdateCompositeFiberSpoolLength(ScopedId Id, double? Value) : IRequest<BaseResponse>;
