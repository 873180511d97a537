using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Profile.UpdateProfileHandlers;

/// <summary>
/// Sets the InfillPCellularFillAngle setting of the Profile with the request's Id, through the service.
/// </summary>
public class UpdateProfileInfillPCellularFillAngleHandler : IRequestHandler<RequestUpdateProfileInfillPCellularFillAngle, BaseResponse>
{
    private readonly ProfileService _profileService;

    public UpdateProfileInfillPCellularFillAngleHandler(ProfileService profileService)
    {
        _profileService = profileService;
    }

    public async Task<BaseResponse> Handle(RequestUpdateProfileInfillPCellularFillAngle request, CancellationToken cancellationToken)
    {
        try
        {
            await _profileService.UpdateInfillPCellularFillAngleAsync(request.Id, request.Value);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}
