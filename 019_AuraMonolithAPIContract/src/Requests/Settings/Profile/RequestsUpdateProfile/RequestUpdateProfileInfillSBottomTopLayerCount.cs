/*
 * A MediatR request that sets the profile's InfillSBottomTopLayerCount, a nullable whole number.
 */
using MediatR;
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

/// <summary>
/// Value is an int, so fractional counts cannot be expressed in this request.
/// </summary>
public record RequestUpdateProfileInfillSBottomTopLayerCount(ScopedId Id, int? Value) : IRequest<BaseResponse>;
