/*
 * Immutable MediatR request that pairs a ScopedId with a nullable double and expects a
 * BaseResponse back.
 */
using MediatR;
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileClassicSupportExpansion(ScopedId Id, double? Value) : IRequest<BaseResponse>;
