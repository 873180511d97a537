using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile
{
    /// <summary>
    /// Request: Update Profile
    /// </summary>
    /// <param name="Profile">Profile to update</param>
    public record RequestUpdateProfile(Models.DTO.Settings.ProfileDTO Profile) : IRequest<BaseResponse>;
}
