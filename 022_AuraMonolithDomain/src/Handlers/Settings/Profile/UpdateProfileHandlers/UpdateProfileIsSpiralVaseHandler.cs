using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Profile.UpdateProfileHandlers;

/// <summary>
/// Sets the IsSpiralVase setting of the Profile with the request's Id, through the service.
/// </summary>
public class UpdateProfileIsSpiralVaseHandler : IRequestHandler<RequestUpdateProfileIsSpiralVase, BaseResponse>
{
    private readonly ProfileService _profileService;

    public UpdateProfileIsSpiralVaseHandler(ProfileService profileService)
    {
        _profileService = profileService;
    }

    public async Task<BaseResponse> Handle(RequestUpdateProfileIsSpiralVase request, CancellationToken cancellationToken)
    {
        try
        {
            await _profileService.UpdateIsSpiralVaseAsync(request.Id, request.Value);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}
