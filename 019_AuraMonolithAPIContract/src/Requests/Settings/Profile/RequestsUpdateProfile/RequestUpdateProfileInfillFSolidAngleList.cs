/*
 * Sends a ScopedId and a string Value, not a nullable number, through MediatR for a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileInfillFSolidAngleList(ScopedId Id, string Value)
    : IRequest<BaseResponse>;
