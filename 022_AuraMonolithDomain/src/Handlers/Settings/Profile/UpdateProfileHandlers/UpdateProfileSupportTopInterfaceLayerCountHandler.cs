using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Profile.UpdateProfileHandlers;

/// <summary>
/// Sets the SupportTopInterfaceLayerCount setting of the Profile with the request's Id, through the service.
/// </summary>
public class UpdateProfileSupportTopInterfaceLayerCountHandler : IRequestHandler<RequestUpdateProfileSupportTopInterfaceLayerCount, BaseResponse>
{
    private readonly ProfileService _profileService;

    public UpdateProfileSupportTopInterfaceLayerCountHandler(ProfileService profileService)
    {
        _profileService = profileService;
    }

    public async Task<BaseResponse> Handle(RequestUpdateProfileSupportTopInterfaceLayerCount request, CancellationToken cancellationToken)
    {
        try
        {
            await _profileService.UpdateSupportTopInterfaceLayerCountAsync(request.Id, request.Value);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}
