/*
 * MediatR request record pairing a ScopedId with a nullable double, expecting a BaseResponse back.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite.RequestsUpdateComposite;

public record RequestUpdateCompositeCostPerSpool(
    ScopedId Id,
    double? Value
) : IRequest<BaseResponse>;
