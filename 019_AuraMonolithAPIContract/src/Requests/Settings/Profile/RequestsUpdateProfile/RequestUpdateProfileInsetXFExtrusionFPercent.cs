/*
 * Positional record request that holds a ScopedId and a nullable double, compares by value, and
 * resolves to a BaseResponse through MediatR.
 */
using MediatR;
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileInsetXFExtrusionFPercent(ScopedId Id, double? Value) : IRequest<BaseResponse>;
