/*
 * A record that pairs a ScopedId with a nullable double and is sent through MediatR to a handler
 * that returns a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileSupportExtrusionMultP(ScopedId Id, double? Value) : IRequest<BaseResponse>;
