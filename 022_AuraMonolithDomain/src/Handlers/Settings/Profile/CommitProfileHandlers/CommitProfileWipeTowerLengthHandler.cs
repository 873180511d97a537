/*
 * Handles RequestCommitProfileWipeTowerLength by calling ProfileService.CommitWipeTowerLengthAsync
 * with the request's Id and answering with a BaseResponse that is true on success.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsCommitProfile;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Profile.CommitProfileHandlers;

public class CommitProfileWipeTowerLengthHandler(ProfileService _profileService) : IRequestHandler<RequestCommitProfileWipeTowerLength, BaseResponse>
{
    public async Task<BaseResponse> Handle(RequestCommitProfileWipeTowerLength request, CancellationToken cancellationToken)
    {
        try
        {
            // The await keeps the whole service call inside the try block, so asynchronous
            // failures land in the catch below.
            await _profileService.CommitWipeTowerLengthAsync(request.Id);

            return new BaseResponse(true);
        }
        catch (Exception e)
        {
            return new BaseResponse(false, e.Message);
        }
    }
}
