/*
 * A MediatR message sending a ScopedId and a nullable double; the handler returns a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileInsetXFSpeedCoeff(ScopedId Id, double? Value) : IRequest<BaseResponse>;
