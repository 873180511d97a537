/*
 * Calls ProfileService.ApplyHardAsync for the request's id and turns the outcome into a
 * BaseResponse without data. Exceptions are caught and their message is returned with a false
 * flag.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Profile;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Profile;
public class FixChangesProfileHandler : IRequestHandler<RequestFixChangesProfile, BaseResponse>
{
    public static class PrivateNames
    {
        /// <summary>
        /// Returns the literal name of the service property; nothing ties it to the property, so a
        /// rename must update both.
        /// </summary>
        public static string _profileService => "_profileService";
    }
	protected virtual ProfileService _profileService { get; }
	protected FixChangesProfileHandler(){}
    public FixChangesProfileHandler(
        ProfileService profileService)
    {
        _profileService = profileService;
    }
    public async Task<BaseResponse> Handle(RequestFixChangesProfile request, CancellationToken cancellationToken)
    {
        try
        {
            await _profileService.ApplyHardAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception e)
        {
            return new BaseResponse(false, e.Message);
        }
    }
}
