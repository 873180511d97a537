/*
 * Registers JWT bearer authentication as the "Bearer" scheme, checking tokens against an RSA
 * public key read from publicKey.pem in baseDir and against the issuer and audience under
 * AuthenticationSettings in configuration. The options delegate runs when the JWT options are
 * first built, not during this call, so a missing or malformed key file fails at that later point.
 * Event hooks let a token arrive in an auth_token header and write authentication failures to the
 * console.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.IdentityModel.Tokens;
using Microsoft.Extensions.Options;
using System.Security.Cryptography;
using Microsoft.Extensions.Primitives;

namespace Aura.Util.Auth;

public static class AuthenticationExtensions
{
    #pragma warning disable CS8602
    public static IServiceCollection ConfigureJwtAuthentication(this IServiceCollection services, IConfiguration configuration, string baseDir)
    {
        // Регистрируем схему аутентификации JWT и настраиваем TokenValidationParameters
        services
            .AddAuthentication("Bearer")
            .AddJwtBearer(options =>
            {
                // Прочитать PEM-ключ
                var publicKeyPem = File.ReadAllText(Path.Combine(baseDir, "publicKey.pem")); 
                // The RSA instance is held by the RsaSecurityKey below and has to stay alive for
                // as long as tokens are validated with these options.
                var rsa = RSA.Create();
                rsa.ImportFromPem(publicKeyPem);
                

                
                options.TokenValidationParameters = new TokenValidationParameters
                {
                    ValidateIssuerSigningKey = true,
                    IssuerSigningKey = new RsaSecurityKey(rsa),
                    
                    ValidateIssuer = true,
                    ValidIssuer    = configuration["AuthenticationSettings:Issuer"],
                    
                    ValidateAudience = true,
                    ValidAudience    = configuration["AuthenticationSettings:Audience"],
                    
                    ValidateLifetime = true
                };

                // Если нужно считывать токен из кастомного заголовка:
                options.Events = new JwtBearerEvents
                {
                    OnMessageReceived = ctx =>
                    {
                        // Пример чтения заголовка auth_token 
                        StringValues token1;
                        // A value in auth_token becomes the token to validate; when the header is
                        // absent ctx.Token stays unset and the handler falls back to reading the
                        // standard Authorization bearer header.
                        if (ctx.Request.Headers.TryGetValue("auth_token", out token1))
                        {
                            ctx.Token = token1;
                        }
                        return Task.CompletedTask;
                    },

                    OnTokenValidated = ctx =>
                    {
                        var principal = ctx.Principal;
                        return Task.CompletedTask;
                    },

                    OnAuthenticationFailed = ctx =>
                    {
                        // Логируем ошибки в аутентификации
                        Console.WriteLine("OnAuthenticationFailed: " + ctx.Exception.Message);
                        return Task.CompletedTask;
                    }
                };
            });

        // Returns the same collection so further registrations can be chained.
        return services;
    }
    #pragma warning restore CS8602
}
