using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Profile.UpdateProfileHandlers;

/// <summary>
/// Sets the InfillPCellularFillDensity setting of the Profile with the request's Id, through the service.
/// </summary>
public class UpdateProfileInfillPCellularFillDensityHandler : IRequestHandler<RequestUpdateProfileInfillPCellularFillDensity, BaseResponse>
{
    private readonly ProfileService _profileService;

    public UpdateProfileInfillPCellularFillDensityHandler(ProfileService profileService)
    {
        _profileService = profileService;
    }

    public async Task<BaseResponse> Handle(RequestUpdateProfileInfillPCellularFillDensity request, CancellationToken cancellationToken)
    {
        try
        {
            await _profileService.UpdateInfillPCellularFillDensityAsync(request.Id, request.Value);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}
