using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings.TypedProfiles;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile
{
    /// <summary>
    /// Request: Update ReinForced Profile
    /// </summary>
    /// <param name="Profile">ReinForced profile to update</param>
    public record RequestUpdateReinForcedProfile(ReinForcedProfileDTO Profile) : IRequest<BaseResponse>;
}
