/*
 * Validates a token string and returns the parsed JWT.
 */
using System.IdentityModel.Tokens.Jwt;

namespace Aura.Util;

public interface ITokenValidator
{
    public JwtSecurityToken Validate(string token);
}
