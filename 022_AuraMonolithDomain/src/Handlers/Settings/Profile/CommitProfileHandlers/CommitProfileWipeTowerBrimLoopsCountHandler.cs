/*
 * Serves RequestCommitProfileWipeTowerBrimLoopsCount by awaiting
 * ProfileService.CommitWipeTowerBrimLoopsCountAsync for the request's Id; the BaseResponse reports
 * whether that call threw.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsCommitProfile;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Profile.CommitProfileHandlers;

public class CommitProfileWipeTowerBrimLoopsCountHandler(ProfileService _profileService) : IRequestHandler<RequestCommitProfileWipeTowerBrimLoopsCount, BaseResponse>
{
    public async Task<BaseResponse> Handle(RequestCommitProfileWipeTowerBrimLoopsCount request, CancellationToken cancellationToken)
    {
        try
        {
            await _profileService.CommitWipeTowerBrimLoopsCountAsync(request.Id);

            return new BaseResponse(true);
        }
        catch (Exception e)
        {
            // The exception's message becomes the response's error text; its type and stack trace
            // are dropped, so callers tell failures apart only by message.
            return new BaseResponse(false, e.Message);
        }
    }
}
