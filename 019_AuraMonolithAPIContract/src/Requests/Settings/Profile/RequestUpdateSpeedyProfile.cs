using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings.TypedProfiles;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile
{
    /// <summary>
    /// Request: Update Speedy Profile
    /// </summary>
    /// <param name="Profile">Speedy profile to update</param>
    public record RequestUpdateSpeedyProfile(SpeedyProfileDTO Profile) : IRequest<BaseResponse>;
}
