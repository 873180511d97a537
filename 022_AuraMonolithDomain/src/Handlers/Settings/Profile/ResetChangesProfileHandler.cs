/*
 * Calls ProfileService.ResetHardAsync for the request's id. Completion is reported as a success
 * response, and any exception as a failure response with its message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Profile;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Profile;

public class ResetChangesProfileHandler : IRequestHandler<RequestResetChangesProfile, BaseResponse>
{
    public static class PrivateNames
    {
        public static string _profileService => "_profileService";
    }
	protected virtual ProfileService _profileService { get; }
	/// <summary>
	/// Sets nothing, leaving the service null unless a subclass overrides the property.
	/// </summary>
	protected ResetChangesProfileHandler(){}
    public ResetChangesProfileHandler(
        ProfileService profileService)
    {
        _profileService = profileService;
    }
    public async Task<BaseResponse> Handle(RequestResetChangesProfile request, CancellationToken cancellationToken)
    {
        try
        {
            await _profileService.ResetHardAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception e)
        {
            // No data is attached; the message is the only failure detail.
            return new BaseResponse(false, e.Message);
        }
    }
} 
