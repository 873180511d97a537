/*
 * Authenticates every request, without looking at the request, as a fixed user with an empty Guid
 * for both user and company, valid for twelve hours, holding three roles.
 */
using System.Security.Claims;
using System.Text.Json;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Http;

namespace Aura.Util.Auth;

public class DummyAuthScheme : IAuthenticationHandler
{
    public const string Name = "dummy";

    /// <summary>
    /// Keeps no state from the scheme or context, so every call returns the same identity shape.
    /// </summary>
    public async Task InitializeAsync(AuthenticationScheme scheme, HttpContext context)
    { }

    public async Task<AuthenticateResult> AuthenticateAsync()
    {
        var claims = new List<Claim>()
        {
            new(TokenFields.User, Guid.Empty.ToString()),
            new(TokenFields.Company, Guid.Empty.ToString())
        };
        // Expiry is whole seconds since the Unix epoch, serialized as a JSON number string.
        claims.Add(new(TokenFields.Expiry, JsonSerializer.Serialize((long)DateTime.Now.AddHours(12).Subtract(DateTime.UnixEpoch).TotalSeconds)));
        
        // Grants the roles the endpoints are guarded by, so role-guarded endpoints are reachable.
        claims.Add(new(ClaimTypes.Role,"ConnectUser"));
        claims.Add(new(ClaimTypes.Role,"AuraAdmin"));
        claims.Add(new(ClaimTypes.Role,"CompanyAdmin"));

        // The identity and the ticket both use the name "dummy", matching the scheme name that
        // AddAuthenticationDummy registers.
        return AuthenticateResult.Success(new AuthenticationTicket(new ClaimsPrincipal(new List<ClaimsIdentity>()
        {
            new(claims, Name)
        }), Name));
    }

    /// <summary>
    /// Challenge and forbid do nothing, leaving the response untouched.
    /// </summary>
    public async Task ChallengeAsync(AuthenticationProperties? properties)
    { }

    public async Task ForbidAsync(AuthenticationProperties? properties)
    { }
}
