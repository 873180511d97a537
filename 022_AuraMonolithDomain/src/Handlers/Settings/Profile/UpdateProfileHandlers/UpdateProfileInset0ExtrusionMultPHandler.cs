using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Profile.UpdateProfileHandlers;

/// <summary>
/// Sets the Inset0ExtrusionMultP setting of the Profile with the request's Id, through the service.
/// </summary>
public class UpdateProfileInset0ExtrusionMultPHandler : IRequestHandler<RequestUpdateProfileInset0ExtrusionMultP, BaseResponse>
{
    private readonly ProfileService _profileService;

    public UpdateProfileInset0ExtrusionMultPHandler(ProfileService profileService)
    {
        _profileService = profileService;
    }

    public async Task<BaseResponse> Handle(RequestUpdateProfileInset0ExtrusionMultP request, CancellationToken cancellationToken)
    {
        try
        {
            await _profileService.UpdateInset0ExtrusionMultPAsync(request.Id, request.Value);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}
