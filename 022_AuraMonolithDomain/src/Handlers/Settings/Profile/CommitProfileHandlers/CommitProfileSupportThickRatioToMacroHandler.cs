/*
 * Handles a RequestCommitProfileSupportThickRatioToMacro by awaiting
 * ProfileService.CommitSupportThickRatioToMacroAsync with the request's Id and wrapping the
 * outcome in a BaseResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsCommitProfile;
using Aura.Monolith.Domain.Services.SettingServices;
using MediatR;
using System;
using System.Threading.Tasks;

namespace Aura.Monolith.Domain.Handlers.Settings.Profile.CommitProfileHandlers;
public class CommitProfileSupportThickRatioToMacroHandler(ProfileService _profileService) : IRequestHandler<RequestCommitProfileSupportThickRatioToMacro, BaseResponse>
{
    public async Task<BaseResponse> Handle(RequestCommitProfileSupportThickRatioToMacro request, CancellationToken cancellationToken)
    {
        try
        {
            await _profileService.CommitSupportThickRatioToMacroAsync(request.Id);

            return new BaseResponse(true);
        }
        catch (Exception e)
        {
            // Every exception, of any type, is caught here and returned as a failed response
            // holding its message, instead of propagating to MediatR's caller.
            return new BaseResponse(false, e.Message);
        }
    }
}
