/*
 * Defines a MediatR request pairing a ScopedId with an optional double, answered by a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

/// <summary>
/// Value is a nullable double, so a request may carry no number.
/// </summary>
public record RequestUpdateProfileFLExtrusionMultP(ScopedId Id, double? Value) : IRequest<BaseResponse>;
