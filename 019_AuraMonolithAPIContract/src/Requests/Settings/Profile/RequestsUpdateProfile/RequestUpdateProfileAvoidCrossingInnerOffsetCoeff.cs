/*
 * Immutable MediatR request that pairs a ScopedId with a nullable double and is answered by a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileAvoidCrossingInnerOffsetCoeff(ScopedId Id, double? Value) : IRequest<BaseResponse>;
