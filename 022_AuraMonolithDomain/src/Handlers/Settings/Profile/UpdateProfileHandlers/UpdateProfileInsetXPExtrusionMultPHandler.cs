using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Profile.UpdateProfileHandlers;

/// <summary>
/// Sets the InsetXPExtrusionMultP setting of the Profile with the request's Id, through the service.
/// </summary>
public class UpdateProfileInsetXPExtrusionMultPHandler : IRequestHandler<RequestUpdateProfileInsetXPExtrusionMultP, BaseResponse>
{
    private readonly ProfileService _profileService;

    public UpdateProfileInsetXPExtrusionMultPHandler(ProfileService profileService)
    {
        _profileService = profileService;
    }

    public async Task<BaseResponse> Handle(RequestUpdateProfileInsetXPExtrusionMultP request, CancellationToken cancellationToken)
    {
        try
        {
            await _profileService.UpdateInsetXPExtrusionMultPAsync(request.Id, request.Value);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}
