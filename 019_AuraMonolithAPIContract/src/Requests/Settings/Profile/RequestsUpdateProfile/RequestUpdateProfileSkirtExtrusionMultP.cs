/*
 * Pairs a ScopedId with a nullable double Value and is sent through MediatR to get a BaseResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileSkirtExtrusionMultP(ScopedId Id, double? Value) : IRequest<BaseResponse>;
