using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsCommitProfile;
using Aura.Monolith.Domain.Repositories;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Profile.CommitProfileHandlers;

/// <summary>
/// Commits the Version setting of the Profile with the request's Id. Version has no override pair:
/// ProfileService.UpdateVersionAsync writes it directly, so once the profile is found nothing is
/// left to move.
/// </summary>
public class CommitProfileVersionHandler : IRequestHandler<RequestCommitProfileVersion, BaseResponse>
{
    private readonly IProfileRepository _profileRepository;

    public CommitProfileVersionHandler(IProfileRepository profileRepository)
    {
        _profileRepository = profileRepository;
    }

    public async Task<BaseResponse> Handle(RequestCommitProfileVersion request, CancellationToken cancellationToken)
    {
        try
        {
            _ = await _profileRepository.ReadByIdAsync(request.Id) ?? throw new Exception("Can't read profile");
            return new BaseResponse(true);
        }
        catch (Exception exception)
        {
            return new BaseResponse(false, exception.Message);
        }
    }
}
