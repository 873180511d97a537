/*
 * A MediatR request that sets the profile's InsetXPRatioToMacro.
 */
using MediatR;
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

/// <summary>
/// Value is an int, so this ratio carries only whole numbers; it may be null.
/// </summary>
public record RequestUpdateProfileInsetXPRatioToMacro(ScopedId Id, int? Value) : IRequest<BaseResponse>;
