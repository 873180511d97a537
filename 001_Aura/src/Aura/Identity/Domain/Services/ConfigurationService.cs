/*
 * Builds authentication settings objects by passing a fresh instance and a section name to
 * ConfigurationServiceCore.GetSection, one section name per settings type.
 */
using System.Diagnostics.CodeAnalysis;
using Aura.Identity.Domain.Configurations;
using Aura.Util.Auth;
using Microsoft.Extensions.Configuration;

namespace Aura.Identity.Domain.Services;

[ExcludeFromCodeCoverage]
public class ConfigurationService : IConfigurationService
{
    public AuthenticationSettings GetSectionAuthenticationSettings(IConfiguration configuration)
    {
        var authentication = new AuthenticationSettings();
        // The same instance handed to GetSection with the section name "AuthenticationSettings" is
        // the one returned.
        ConfigurationServiceCore.GetSection(configuration, authentication, "AuthenticationSettings");
        return authentication;
    }

    public AuthenticationSettingsBase GetSectionAuthenticationSettingsBase(IConfiguration configuration)
    {
        AuthenticationSettingsBase authentication = new AuthenticationSettingsBase();
        ConfigurationServiceCore.GetSection(configuration, authentication, "AuthenticationSettingsBase");
        return authentication;
    }
}
