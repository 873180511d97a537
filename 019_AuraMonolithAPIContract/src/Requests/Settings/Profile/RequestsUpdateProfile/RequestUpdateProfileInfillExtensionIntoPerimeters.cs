/*
 * A MediatR request that sets the profile's InfillExtensionIntoPerimeters as a fractional value.
 */
using MediatR;
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

/// <summary>
/// Value is a nullable double, and the record compares by Id and Value.
/// </summary>
public record RequestUpdateProfileInfillExtensionIntoPerimeters(ScopedId Id, double? Value) : IRequest<BaseResponse>;
