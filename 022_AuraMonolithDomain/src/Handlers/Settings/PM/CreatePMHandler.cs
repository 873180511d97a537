using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.PM;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.PM;

/// <summary>
/// Pairs a plastic or a composite with a profile group, through the service.
/// </summary>
public class CreatePMHandler : IRequestHandler<RequestCreatePMInner, BaseResponse>
{
    private readonly ProfileMaterialService _profileMaterialService;

    public CreatePMHandler(ProfileMaterialService profileMaterialService)
    {
        _profileMaterialService = profileMaterialService;
    }

    public async Task<BaseResponse> Handle(RequestCreatePMInner request, CancellationToken cancellationToken)
    {
        try
        {
            await _profileMaterialService.CreateAsync(request.Outer.TargetId, request.Outer.ProfileGroupId,
                request.Outer.PlasticID, request.Outer.CompositeId);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}
