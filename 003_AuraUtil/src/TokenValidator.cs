/*
 * Checks JWTs against an RSA public key and the issuer and audience bound from the
 * AuthenticationSettingsBase configuration section. The key is loaded once in the constructor from
 * the path returned by AuthentificationExtension.ResolvePublicKeyPath, while each Validate call
 * builds fresh parameters and a fresh handler. Validate returns the token only when signature,
 * issuer, audience and lifetime all pass and the header algorithm is RS256; any other outcome
 * returns null and writes the reason to the console.
 */
using System;
using System.IO;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Cryptography;
using Aura.Util.Auth;
using Microsoft.Extensions.Configuration;
using Microsoft.IdentityModel.Tokens;

namespace Aura.Util;

public class TokenValidator : ITokenValidator
{
    private readonly RSA _publicRsa;
    private readonly RsaSecurityKey _publicKey;
    private readonly AuthenticationSettingsBase _authenticationSettings;

    public TokenValidator(IConfiguration configuration)
    {
        _authenticationSettings = new AuthenticationSettingsBase();
        configuration.GetSection(nameof(AuthenticationSettingsBase)).Bind(_authenticationSettings);

        _publicRsa = RSA.Create();
        _publicRsa.ImportFromPem(File.ReadAllText(AuthentificationExtension.ResolvePublicKeyPath(configuration)));
        _publicKey = new RsaSecurityKey(_publicRsa);
    }

    public JwtSecurityToken? Validate(string token)
    {
        var validationParameters = new TokenValidationParameters
        {
            IssuerSigningKey = _publicKey,
            ValidateAudience = true,
            ValidAudience = _authenticationSettings.Audience,
            ValidateIssuer = true,
            ValidIssuer = _authenticationSettings.Issuer,
            ValidateLifetime = true,
            ValidateIssuerSigningKey = true
        };

        var tokenHandler = new JwtSecurityTokenHandler();
        try
        {
            tokenHandler.ValidateToken(token, validationParameters, out var validatedToken);
            var jwtToken = validatedToken as JwtSecurityToken;

            // Only RS256 passes this exact, case-sensitive comparison, and a result that is not a
            // JwtSecurityToken also gives null.
            if (jwtToken?.Header.Alg.Equals("RS256", StringComparison.Ordinal) != true)
            {
                Console.WriteLine("ValidateToken: Algorithm must be RsaSha256");
                return null;
            }

            return jwtToken;
        }
        catch (Exception exc)
        {
            Console.WriteLine("ValidateToken exception: " + exc.Message);
            return null;
        }
    }
}
