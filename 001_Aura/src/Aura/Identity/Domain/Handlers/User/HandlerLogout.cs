using Aura.API.Contract.Internal;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.Domain.Hub;
using Aura.Identity.Domain.Repositories;
using Aura.Identity.Domain.Services.Entities;
using Aura.Monolith.API.Contract.Requests.User;
using Aura.Util;
using Aura.Util.Auth;
using MediatR;
using Microsoft.IdentityModel.JsonWebTokens;

namespace Aura.Identity.Domain.Handlers.User;

/// <summary>
/// Local logout: ends the login session that holds the first local user's refresh token and clears
/// that user's stored tokens.
/// </summary>
public class HandlerLogout(IUserServiceM userService, ILoginSessionRepository loginSessionRepository,
    IIdentityHubService hubService, ICancellationService cancellationService) : IRequestHandler<RequestLogoutInner, BaseResponse>
{
    public async Task<BaseResponse> Handle(RequestLogoutInner request, CancellationToken cancellationToken)
    {
        var result = await userService.ReadFirstUserAsync();
        if (!result.IsOk())
        {
            return new BaseResponse(false, Errors.InternalServerError);
        }
        var localUser = result.Payload;

        // The session is the signed-in user's, whom the token names (the local user holding it may be another).
        var tokens = new JsonWebTokenHandler();
        if (localUser.RefreshToken != null && tokens.CanReadToken(localUser.Token)
            && tokens.ReadJsonWebToken(localUser.Token).TryGetPayloadValue<string>(TokenFields.User, out var userId))
        {
            var session = await loginSessionRepository.ReadByRefreshTokenAsync(Guid.Parse(userId), localUser.RefreshToken,
                cancellationService.CancellationToken);
            if (session.IsOk())
            {
                await loginSessionRepository.DeleteAsync(session.Payload.Id, cancellationService.CancellationToken);
                _ = hubService.OnDeleteLoginSession(session.Payload, localUser.CompanyId);
            }
        }

        await userService.UpdateTokenAsync(new UpdateUserTokenData(localUser.Id, localUser.CompanyId, localUser.Email,
            localUser.FirstName, localUser.SecondName, null, null, localUser.CloudUserId, localUser.RoleLevel));
        return new BaseResponse(true);
    }
}
