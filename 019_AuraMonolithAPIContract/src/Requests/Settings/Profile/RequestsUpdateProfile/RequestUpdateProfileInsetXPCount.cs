/*
 * A MediatR request that sets the profile's InsetXPCount, answered with a BaseResponse.
 */
using MediatR;
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

/// <summary>
/// Value is a nullable int, so a request may carry no count.
/// </summary>
public record RequestUpdateProfileInsetXPCount(ScopedId Id, int? Value) : IRequest<BaseResponse>;
