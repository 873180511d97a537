using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Profile.UpdateProfileHandlers;

/// <summary>
/// Sets the SupportDoAirgaps setting of the Profile with the request's Id, through the service.
/// </summary>
public class UpdateProfileSupportDoAirgapsHandler : IRequestHandler<RequestUpdateProfileSupportDoAirgaps, BaseResponse>
{
    private readonly ProfileService _profileService;

    public UpdateProfileSupportDoAirgapsHandler(ProfileService profileService)
    {
        _profileService = profileService;
    }

    public async Task<BaseResponse> Handle(RequestUpdateProfileSupportDoAirgaps request, CancellationToken cancellationToken)
    {
        try
        {
            await _profileService.UpdateSupportDoAirgapsAsync(request.Id, request.Value);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}
