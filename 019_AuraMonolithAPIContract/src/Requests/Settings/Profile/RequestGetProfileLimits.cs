using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.Limits;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile
{
    /// <summary>
    /// Request: Get Profile Limits
    /// </summary>
    public record RequestGetProfileLimits() : IRequest<BaseResponse<ProfileLimits>>;
}
