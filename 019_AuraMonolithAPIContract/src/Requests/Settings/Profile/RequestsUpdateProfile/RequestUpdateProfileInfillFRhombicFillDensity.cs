/*
 * Defines a MediatR request that carries a ScopedId and an optional int and expects a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

/// <summary>
/// Value is declared int?, so fractional densities cannot be sent.
/// </summary>
public record RequestUpdateProfileInfillFRhombicFillDensity(ScopedId Id, int? Value) : IRequest<BaseResponse>;
