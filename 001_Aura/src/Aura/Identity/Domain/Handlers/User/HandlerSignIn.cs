using System.Security.Claims;
using System.Security.Cryptography;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Responses;
using Aura.Identity.Domain.Configurations;
using Aura.Identity.Domain.Hub;
using Aura.Identity.Domain.Mappers;
using Aura.Identity.Domain.Repositories;
using Aura.Identity.Domain.Services;
using Aura.Identity.Domain.Services.Entities;
using Aura.Monolith.API.Contract.Requests.User;
using Aura.Util;
using Aura.Util.Auth;
using MediatR;
using Microsoft.Extensions.Configuration;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;

namespace Aura.Identity.Domain.Handlers.User;

/// <summary>
/// Local sign-in against the identity store: checks the password, opens a login session for the
/// device, issues a token pair and stores it on the first local user, as the cloud sign-in does.
/// </summary>
public class HandlerSignIn(IUserRepository userRepository, ILoginSessionRepository loginSessionRepository,
    IIdentityHubService hubService, IMapper mapper, IUserServiceM userService,
    IConfigurationService configurationService, IConfiguration configuration,
    ICancellationService cancellationService) : IRequestHandler<RequestSignInInner, BaseResponse<ResponseToken>>
{
    public async Task<BaseResponse<ResponseToken>> Handle(RequestSignInInner request, CancellationToken cancellationToken)
    {
        var userResult = await userRepository.ReadByEmailPasswordAsync(request.RequestOuter.Email, request.RequestOuter.Password);
        if (!userResult.IsOk())
        {
            return new BaseResponse<ResponseToken>(false, null, Identity_Errors.WrongLoginOrPass);
        }
        var user = userResult.Payload;

        var settings = configurationService.GetSectionAuthenticationSettings(configuration);
        var refreshToken = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));
        var session = await loginSessionRepository.CreateAsync(user.Id, request.DeviceIP, refreshToken,
            cancellationService.CancellationToken);
        if (!session.IsOk())
        {
            return new BaseResponse<ResponseToken>(false, null, Identity_Errors.CantUpdateRefreshToken);
        }

        var now = DateTime.UtcNow;
        var validBeforeToken = now.AddSeconds(settings.ExpirationSecondsToken);
        var token = CreateToken(user, validBeforeToken, settings,
            configurationService.GetSectionAuthenticationSettingsBase(configuration));
        _ = hubService.OnAddLoginSession(session.Payload, user.CompanyId);

        var localUser = await userService.ReadFirstUserAsync();
        if (localUser.IsOk())
        {
            await userService.UpdateTokenAsync(new UpdateUserTokenData(localUser.Payload.Id, localUser.Payload.CompanyId,
                localUser.Payload.Email, localUser.Payload.FirstName, localUser.Payload.SecondName, token, refreshToken,
                localUser.Payload.CloudUserId, user.RoleLevel));
        }

        return new BaseResponse<ResponseToken>(true, new ResponseToken(token, refreshToken, validBeforeToken,
            now.AddDays(settings.ExpirationDaysRefreshToken), session.Payload.Id, mapper.Map(user)));
    }

    /// <summary>
    /// A JWT with the user, company and role claims that the filters and hubs read, signed with the
    /// private key named by AuthenticationSettings.
    /// </summary>
    private static string CreateToken(Entities.User user, DateTime validBefore, AuthenticationSettings settings,
        AuthenticationSettingsBase settingsBase)
    {
        var keyPath = settings.KeySource switch
        {
            Configurations.KeySource.RELATIVE_PATH => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, settings.PrivateKeyPath),
            Configurations.KeySource.ABSOLUTE_PATH => settings.PrivateKeyPath,
            _ => throw new NotSupportedException($"Key source {settings.KeySource} is not supported"),
        };
        var rsa = RSA.Create();
        rsa.ImportFromPem(File.ReadAllText(keyPath));

        var claims = new List<Claim>
        {
            new(TokenFields.User, user.Id.ToString()),
            new(TokenFields.Company, user.CompanyId.ToString()),
        };
        claims.AddRange(user.UserRoles.Where(a => a.Role != null).Select(a => new Claim(ClaimTypes.Role, a.Role.Name)));

        return new JsonWebTokenHandler().CreateToken(new SecurityTokenDescriptor
        {
            Subject = new ClaimsIdentity(claims),
            Expires = validBefore,
            Issuer = settingsBase.Issuer,
            Audience = settingsBase.Audience,
            SigningCredentials = new SigningCredentials(new RsaSecurityKey(rsa), SecurityAlgorithms.RsaSha256),
        });
    }
}
