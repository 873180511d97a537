/*
 * ITokenValidator that rejects every token by always returning null.
 */
using System.IdentityModel.Tokens.Jwt;


namespace Aura.Util;

public class TokenValidatorDummy : ITokenValidator
{
    public JwtSecurityToken? Validate(string token)
    {
        return null;
    }
}
