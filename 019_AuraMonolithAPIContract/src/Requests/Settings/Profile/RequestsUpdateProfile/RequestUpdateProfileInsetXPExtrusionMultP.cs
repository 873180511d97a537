/*
 * A MediatR request carrying a ScopedId and a nullable double for InsetXPExtrusionMultP, answered
 * with a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileInsetXPExtrusionMultP(ScopedId Id, double? Value)
  : IRequest<BaseResponse> { };
