/*
 * Returns the profile limits object from ProfileService wrapped in a success response, or a
 * failure response with the exception message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.Limits;
using Aura.Monolith.API.Contract.Requests.Settings.Profile;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Profile;

public class GetProfileLimitsHandler : IRequestHandler<RequestGetProfileLimits, BaseResponse<ProfileLimits>>
{
    public static class PrivateNames
    {
        public static string _profileService => "_profileService";
    }
	protected virtual ProfileService _profileService { get; }
	protected GetProfileLimitsHandler(){}
    public GetProfileLimitsHandler(
        ProfileService profileService)
    {
        _profileService = profileService;
    }
	
    public async Task<BaseResponse<ProfileLimits>> Handle(RequestGetProfileLimits request, CancellationToken cancellationToken)
    {
        try
        {
            // The synchronous GetProfileLimits call runs on a thread-pool task. If the token is
            // already cancelled, that task is cancelled and the await throws. The catch then turns
            // this into an ordinary failure response.
            var limits = await Task.Run(() => {
                return _profileService.GetProfileLimits();
            }, cancellationToken);
            return new BaseResponse<ProfileLimits>(true, limits);
        }
        catch (Exception exception)
        {
            return new BaseResponse<ProfileLimits>(false, null!, exception.Message);
        }
    }
}
