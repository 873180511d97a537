/*
 * MediatR request pairing a ScopedId with a nullable double Value, answered by a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileCorrectionMoveFiberFeedrate(ScopedId Id, double? Value)
    : IRequest<BaseResponse>;
