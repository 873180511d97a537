/*
 * A MediatR request that sets the profile's FiberStartMaxSpeed as a whole number.
 */
using MediatR;
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

/// <summary>
/// Value is a nullable int, so a request may omit the number.
/// </summary>
public record RequestUpdateProfileFiberStartMaxSpeed(ScopedId Id, int? Value) : IRequest<BaseResponse>;
