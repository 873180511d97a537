using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsCommitProfile;
using Aura.Monolith.Domain.Repositories;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Profile.CommitProfileHandlers;

/// <summary>
/// Commits the IsBelmetoApproved flag of the Profile with the request's Id. The flag has no override
/// pair and is only set when a profile is created, copied or imported, so once the profile is found
/// nothing is left to move.
/// </summary>
public class CommitProfileIsBelmetoApprovedHandler : IRequestHandler<RequestCommitProfileIsBelmetoApproved, BaseResponse>
{
    private readonly IProfileRepository _profileRepository;

    public CommitProfileIsBelmetoApprovedHandler(IProfileRepository profileRepository)
    {
        _profileRepository = profileRepository;
    }

    public async Task<BaseResponse> Handle(RequestCommitProfileIsBelmetoApproved request, CancellationToken cancellationToken)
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
