/*
 * Bridges a RequestCommitProfileTrimGapRatio to ProfileService.CommitTrimGapRatioAsync, passing
 * the request's Id, and reports success or failure as a BaseResponse instead of letting exceptions
 * escape.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsCommitProfile;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Profile.CommitProfileHandlers;

public class CommitProfileTrimGapRatioHandler(ProfileService _profileService) : IRequestHandler<RequestCommitProfileTrimGapRatio, BaseResponse>
{
    public async Task<BaseResponse> Handle(RequestCommitProfileTrimGapRatio request, CancellationToken cancellationToken)
    {
        try
        {
            await _profileService.CommitTrimGapRatioAsync(request.Id);

            // A plain true response with no payload signals that the service call finished.
            return new BaseResponse(true);
        }
        catch (Exception e)
        {
            return new BaseResponse(false, e.Message);
        }
    }
}
