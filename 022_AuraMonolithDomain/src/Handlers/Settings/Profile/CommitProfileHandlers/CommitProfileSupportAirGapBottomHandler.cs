using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsCommitProfile;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Profile.CommitProfileHandlers;

/// <summary>
/// Commits the pending change of the SupportAirGapBottom setting of the Profile with the request's Id, through the service.
/// </summary>
public class CommitProfileSupportAirGapBottomHandler : IRequestHandler<RequestCommitProfileSupportAirGapBottom, BaseResponse>
{
    private readonly ProfileService _profileService;

    public CommitProfileSupportAirGapBottomHandler(ProfileService profileService)
    {
        _profileService = profileService;
    }

    public async Task<BaseResponse> Handle(RequestCommitProfileSupportAirGapBottom request, CancellationToken cancellationToken)
    {
        try
        {
            await _profileService.CommitSupportAirGapBottomAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}
