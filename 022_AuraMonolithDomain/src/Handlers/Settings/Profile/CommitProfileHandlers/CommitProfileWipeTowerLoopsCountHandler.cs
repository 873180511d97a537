/*
 * MediatR handler for RequestCommitProfileWipeTowerLoopsCount: it hands the request's Id to
 * ProfileService.CommitWipeTowerLoopsCountAsync and maps a normal return to success and any
 * exception to failure.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsCommitProfile;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Profile.CommitProfileHandlers;

public class CommitProfileWipeTowerLoopsCountHandler(ProfileService _profileService) : IRequestHandler<RequestCommitProfileWipeTowerLoopsCount, BaseResponse>
{
    public async Task<BaseResponse> Handle(RequestCommitProfileWipeTowerLoopsCount request, CancellationToken cancellationToken)
    {
        try
        {
            await _profileService.CommitWipeTowerLoopsCountAsync(request.Id);

            return new BaseResponse(true);
        }
        catch (Exception e)
        {
            // Failure responses carry the exception message as their only detail, with no payload.
            return new BaseResponse(false, e.Message);
        }
    }
}
