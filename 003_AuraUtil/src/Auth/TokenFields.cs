/*
 * Claim type names; User is the standard name-identifier claim URI, Expiry the JWT expiry.
 */
using System.Net.Http.Json;
using System.Text.Json.Serialization;

namespace Aura.Util.Auth;

public static class TokenFields
{
    public const string Company = "Company";
    public const string User = "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/nameidentifier";
    public const string Expiry = "exp";
}
