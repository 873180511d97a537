using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsCommitProfile;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Profile.CommitProfileHandlers;

/// <summary>
/// Commits the pending change of the SupportFillType setting of the Profile with the request's Id, through the service.
/// </summary>
public class CommitProfileSupportFillTypeHandler : IRequestHandler<RequestCommitProfileSupportFillType, BaseResponse>
{
    private readonly ProfileService _profileService;

    public CommitProfileSupportFillTypeHandler(ProfileService profileService)
    {
        _profileService = profileService;
    }

    public async Task<BaseResponse> Handle(RequestCommitProfileSupportFillType request, CancellationToken cancellationToken)
    {
        try
        {
            await _profileService.CommitSupportFillTypeAsync(request.Id);
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}
