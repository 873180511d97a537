/*
 * Defines a MediatR request pairing a ScopedId with an optional int, answered by a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

/// <summary>
/// As a positional record, two requests with equal Id and Value compare equal.
/// </summary>
public record RequestUpdateProfileFiberFinishMinSpeed(ScopedId Id, int? Value) : IRequest<BaseResponse>;
