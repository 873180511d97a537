/*
 * Defines a MediatR request pairing a ScopedId with an optional int, answered by a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

/// <summary>
/// Value is int?, so the request may be sent without any number.
/// </summary>
public record RequestUpdateProfileOverhangInfillTemperatureShift(ScopedId Id, int? Value) : IRequest<BaseResponse>;
