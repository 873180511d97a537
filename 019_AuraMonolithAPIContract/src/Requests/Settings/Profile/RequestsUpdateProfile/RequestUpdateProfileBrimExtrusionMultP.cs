/*
 * A MediatR request carrying a ScopedId and a nullable double for BrimExtrusionMultP, answered
 * with a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileBrimExtrusionMultP(ScopedId Id, double? Value)
  : IRequest<BaseResponse> { };
