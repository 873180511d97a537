/*
 * A MediatR message pairing a ScopedId with a nullable double; its handler returns a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileFiberAfterCutExtrusionMultP
    (ScopedId Id, double? Value) : IRequest<BaseResponse>;
