/*
 * A MediatR request that sets the description text of the profile that Id points to; its handler
 * answers with a BaseResponse.
 */
using MediatR;
using System.Text.Json.Serialization;
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileDescription(ScopedId Id, string Value) : IRequest<BaseResponse>;
