/*
 * Deletes the profile with the request's id through ProfileService. It returns a success response
 * if the call completes and a failure response with the exception message otherwise.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Profile;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Profile;

public class DeleteProfileHandler : IRequestHandler<RequestDeleteProfile, BaseResponse>
{
    public static class PrivateNames
    {
        public static string _profileService => "_profileService";
    }
	protected virtual ProfileService _profileService { get; }
	/// <summary>
	/// Leaves _profileService null, so Handle only works in a subclass that overrides the virtual
	/// property.
	/// </summary>
	protected DeleteProfileHandler(){}
    public DeleteProfileHandler(
        ProfileService profileService)
    {
        _profileService = profileService;
    }
	
    public async Task<BaseResponse> Handle(RequestDeleteProfile request, CancellationToken cancellationToken)
    {
        try
        {
            await _profileService.DeleteAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception e)
        {
            // Only the message is kept; the exception type and stack are dropped.
            return new BaseResponse(false, e.Message);
        }
    }
}
