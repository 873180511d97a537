/*
 * Handles RequestCommitProfileWipeTowerPosY by awaiting ProfileService.CommitWipeTowerPosYAsync
 * with the request's Id.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsCommitProfile;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Profile.CommitProfileHandlers;

public class CommitProfileWipeTowerPosYHandler(ProfileService _profileService) : IRequestHandler<RequestCommitProfileWipeTowerPosY, BaseResponse>
{
    public async Task<BaseResponse> Handle(RequestCommitProfileWipeTowerPosY request, CancellationToken cancellationToken)
    {
        try
        {
            await _profileService.CommitWipeTowerPosYAsync(request.Id);

            // Success is signalled by BaseResponse(true) alone; no data is returned.
            return new BaseResponse(true);
        }
        catch (Exception e)
        {
            // Catching Exception means every failure, whatever its type, is reported through the
            // response instead of thrown.
            return new BaseResponse(false, e.Message);
        }
    }
}
