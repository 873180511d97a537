using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.PM;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.PM;

/// <summary>
/// Deletes the profile material with the request's Id, through the service.
/// </summary>
public class DeletePMHandler : IRequestHandler<RequestDeletePM, BaseResponse>
{
    private readonly ProfileMaterialService _profileMaterialService;

    public DeletePMHandler(ProfileMaterialService profileMaterialService)
    {
        _profileMaterialService = profileMaterialService;
    }

    public async Task<BaseResponse> Handle(RequestDeletePM request, CancellationToken cancellationToken)
    {
        try
        {
            await _profileMaterialService.DeleteAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}
