/*
 * Defines a MediatR request pairing a ScopedId with an optional bool, answered by a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

/// <summary>
/// A bool? Value has three states: true, false and null.
/// </summary>
public record RequestUpdateProfileInfillPSolidDoThinLayersOnTop(ScopedId Id, bool? Value) : IRequest<BaseResponse>;
