using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Profile.UpdateProfileHandlers;

/// <summary>
/// Sets the FiberTensionFFeedrate setting of the Profile with the request's Id, through the service.
/// </summary>
public class UpdateProfileFiberTensionFFeedrateHandler : IRequestHandler<RequestUpdateProfileFiberTensionFFeedrate, BaseResponse>
{
    private readonly ProfileService _profileService;

    public UpdateProfileFiberTensionFFeedrateHandler(ProfileService profileService)
    {
        _profileService = profileService;
    }

    public async Task<BaseResponse> Handle(RequestUpdateProfileFiberTensionFFeedrate request, CancellationToken cancellationToken)
    {
        try
        {
            await _profileService.UpdateFiberTensionFeedrateAsync(request.Id, request.Value);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}
