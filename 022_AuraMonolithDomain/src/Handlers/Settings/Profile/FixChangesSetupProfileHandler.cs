/*
 * Calls ProfileService.ApplyHardSetupAsync for the request's id; apart from that service method,
 * it follows the same path as the plain fix-changes handler. Completion maps to a success
 * response, and any exception maps to a failure response carrying its message.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Profile;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Profile;
public class FixChangesSetupProfileHandler : IRequestHandler<RequestFixChangesProfileSetup, BaseResponse>
{
    public static class PrivateNames
    {
        public static string _profileService => "_profileService";
    }
	/// <summary>
	/// Protected and virtual, so a subclass can replace the service that Handle calls.
	/// </summary>
	protected virtual ProfileService _profileService { get; }
	protected FixChangesSetupProfileHandler(){}
    public FixChangesSetupProfileHandler(
        ProfileService profileService)
    {
        _profileService = profileService;
    }
    public async Task<BaseResponse> Handle(RequestFixChangesProfileSetup request, CancellationToken cancellationToken)
    {
        try
        {
            await _profileService.ApplyHardSetupAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception e)
        {
            return new BaseResponse(false, e.Message);
        }
    }
}
