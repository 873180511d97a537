/*
 * Defines a MediatR request pairing a ScopedId with an optional double, answered by a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

/// <summary>
/// Shares the ScopedId and double? shape with RequestUpdateProfileFLExtrusionMultP.
/// </summary>
public record RequestUpdateProfileInset0ExtrusionMultP(ScopedId Id, double? Value) : IRequest<BaseResponse>;
