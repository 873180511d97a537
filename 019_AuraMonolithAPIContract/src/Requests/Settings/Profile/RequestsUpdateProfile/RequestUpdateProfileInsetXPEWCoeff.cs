/*
 * MediatR request carrying a ScopedId and an optional double Value, answered with a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileInsetXPEWCoeff(ScopedId Id, double? Value)
    : IRequest<BaseResponse>;
