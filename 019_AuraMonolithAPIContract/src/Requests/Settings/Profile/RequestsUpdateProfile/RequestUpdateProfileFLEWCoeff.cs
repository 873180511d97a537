/*
 * A MediatR request that sets the profile's FLEWCoeff, answered by a BaseResponse.
 */
using MediatR;
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

/// <summary>
/// Value is a nullable double, so a request may carry no number.
/// </summary>
public record RequestUpdateProfileFLEWCoeff(ScopedId Id, double? Value) : IRequest<BaseResponse>;
