/*
 * MediatR request that pairs a ScopedId with a nullable bool and still resolves to a BaseResponse
 * when sent.
 */
using MediatR;
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileOverhangInfillPOverrideFanSpeed(ScopedId Id, bool? Value) : IRequest<BaseResponse>;
