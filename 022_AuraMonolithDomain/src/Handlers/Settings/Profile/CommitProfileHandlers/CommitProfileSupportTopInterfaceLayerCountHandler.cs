/*
 * Routes a RequestCommitProfileSupportTopInterfaceLayerCount through MediatR to
 * ProfileService.CommitSupportTopInterfaceLayerCountAsync and turns the call's outcome into a
 * BaseResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsCommitProfile;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Profile.CommitProfileHandlers;

public class CommitProfileSupportTopInterfaceLayerCountHandler(ProfileService _profileService) : IRequestHandler<RequestCommitProfileSupportTopInterfaceLayerCount, BaseResponse>
{
    public async Task<BaseResponse> Handle(RequestCommitProfileSupportTopInterfaceLayerCount request, CancellationToken cancellationToken)
    {
        try
        {
            // Only request.Id is passed on; the service gets no other field of the request.
            await _profileService.CommitSupportTopInterfaceLayerCountAsync(request.Id);

            return new BaseResponse(true);
        }
        catch (Exception e)
        {
            // A thrown exception yields BaseResponse(false, message) rather than escaping the
            // handler.
            return new BaseResponse(false, e.Message);
        }
    }
}
