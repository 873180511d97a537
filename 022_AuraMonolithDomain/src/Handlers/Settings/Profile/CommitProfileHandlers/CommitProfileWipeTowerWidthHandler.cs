/*
 * Passes a RequestCommitProfileWipeTowerWidth's Id to ProfileService.CommitWipeTowerWidthAsync and
 * returns BaseResponse(true) when the awaited call completes.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsCommitProfile;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Profile.CommitProfileHandlers;

public class CommitProfileWipeTowerWidthHandler(ProfileService _profileService) : IRequestHandler<RequestCommitProfileWipeTowerWidth, BaseResponse>
{
    public async Task<BaseResponse> Handle(RequestCommitProfileWipeTowerWidth request, CancellationToken cancellationToken)
    {
        try
        {
            await _profileService.CommitWipeTowerWidthAsync(request.Id);

            return new BaseResponse(true);
        }
        catch (Exception e)
        {
            // If the service throws, the handler still returns normally, with a false response
            // holding the exception's message.
            return new BaseResponse(false, e.Message);
        }
    }
}
