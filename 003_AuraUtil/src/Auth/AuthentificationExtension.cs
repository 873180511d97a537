/*
 * Adds JWT bearer authentication that checks tokens against an RSA public key read from a PEM
 * file, or, for testing, a dummy scheme that lets every request in. Both settings readers bind the
 * AuthenticationSettingsBase configuration section: ResolvePublicKeyPath turns its KeySource and
 * PublicKeyPath into a file path, and AddAuthenticationBase reads that file once, at registration,
 * and checks each token's issuer, audience, lifetime and signature against it.
 * AddAuthenticationDummy instead registers the dummy handler, its scheme name and a dummy token
 * validator.
 */
using System.Security.Cryptography;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.IdentityModel.Tokens;

namespace Aura.Util.Auth;

/// <summary>
/// Adds IaaS authentication.
/// </summary>
public static class AuthentificationExtension
{
    /// <summary>
    /// Binds the section again on each call, so it can be used without AddAuthenticationBase.
    /// </summary>
    public static string ResolvePublicKeyPath(this IConfiguration configuration)
    {
        var settingBase = new AuthenticationSettingsBase();
        configuration.GetSection(nameof(AuthenticationSettingsBase)).Bind(settingBase);
        // A missing setting fails here, before any file access.
        if (settingBase.PublicKeyPath == null)
        {
            throw new NullReferenceException("PublicKeyPath isn't set");
        }
        string publicKey = "";

        switch (settingBase.KeySource)
        {
            case KeySource.RELATIVE_PATH:
                // A relative path is resolved against the application base directory, for example
                // "keys/pub.pem" becomes BaseDirectory plus "keys/pub.pem", not against the
                // working directory.
                publicKey = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, settingBase.PublicKeyPath);
                break;
            case KeySource.ABSOLUTE_PATH:
                publicKey = settingBase.PublicKeyPath;
                break;
            case KeySource.AZURE_KEY_VAULT:
                throw new NotImplementedException("Azure Key Vault not implemented");
            // KeySource values not handled above, RUNFILES_PATH among them, throw.
            default:
                throw new ArgumentOutOfRangeException();
        }

        return publicKey;
    }
    
    public static IServiceCollection AddAuthenticationBase(
        this IServiceCollection services,
        IConfiguration configuration)
    {
        // Bind IaaS settings
        var authenticationSettingsBase = new AuthenticationSettingsBase();
        configuration.GetSection(nameof(AuthenticationSettingsBase)).Bind(authenticationSettingsBase);

        // read public key
        RSA rsa = RSA.Create();

        // The file is read once, here; a missing or malformed PEM throws during service
        // registration.
        rsa.ImportFromPem(File.ReadAllText(configuration.ResolvePublicKeyPath()));

        var signingKey = new RsaSecurityKey(rsa);

        services.AddAuthentication(options =>
            {
                options.DefaultAuthenticateScheme = JwtBearerDefaults.AuthenticationScheme;
                options.DefaultChallengeScheme = JwtBearerDefaults.AuthenticationScheme;
            })
            .AddJwtBearer(config =>
            {
                config.RequireHttpsMetadata = false;
                config.SaveToken = true;
                config.TokenValidationParameters = new TokenValidationParameters()
                {
                    IssuerSigningKey = signingKey,
                    ValidateAudience = true,
                    ValidAudience = authenticationSettingsBase.Audience,
                    ValidateIssuer = true,
                    ValidIssuer = authenticationSettingsBase.Issuer,
                    ValidateLifetime = true,
                    ValidateIssuerSigningKey = true,
                };
                // A token in the access_token query parameter is used only when the path starts
                // with the /hubs segment: "/hubs/chat?access_token=x" uses x, while
                // "/api?access_token=x" or "/hubsx" leave context.Token unset, so the default
                // header lookup applies.
                config.Events = new JwtBearerEvents()
                {
                    OnMessageReceived = context =>
                    {
                        var accessToken = context.Request.Query["access_token"];

                        var path = context.HttpContext.Request.Path;

                        if (!string.IsNullOrEmpty(accessToken) &&
                            (path.StartsWithSegments("/hubs")))
                        {
                            context.Token = accessToken;
                        }

                        return Task.CompletedTask;
                    }
                };
            });

        return services;
    }
    
    public static IServiceCollection AddAuthenticationDummy(
        this IServiceCollection services)
    {
        services.AddAuthentication(options =>
        {
            // Only adds the scheme; the default name is published through the
            // AuthentificationSchemes singleton below.
            options.AddScheme<DummyAuthScheme>("dummy", "dummy");
        });
        // TryAdd leaves any earlier registration of these services in place.
        services.TryAddSingleton(new AuthentificationSchemes() { DefaultSchemeName = "dummy" });
        services.TryAddSingleton<ITokenValidator, TokenValidatorDummy>();
        return services;
    }
}
