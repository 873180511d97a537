/*
 * MediatR handler that forwards a RequestCommitProfileClassicSupportXYDistance to
 * ProfileService.CommitClassicSupportXYDistanceAsync, passing only the request's Id, and reports
 * the outcome as a BaseResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsCommitProfile;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Profile.CommitProfileHandlers;

public class CommitProfileClassicSupportXYDistanceHandler(ProfileService _profileService) : IRequestHandler<RequestCommitProfileClassicSupportXYDistance, BaseResponse>
{
    public async Task<BaseResponse> Handle(RequestCommitProfileClassicSupportXYDistance request, CancellationToken cancellationToken)
    {
        try
        {
            await _profileService.CommitClassicSupportXYDistanceAsync(request.Id);

            return new BaseResponse(true);
        }
        catch (Exception e)
        {
            // Any exception from the service becomes a failed response carrying only its message;
            // nothing is rethrown to the caller.
            return new BaseResponse(false, e.Message);
        }
    }
}
