/*
 * Declares readers that take a caller-supplied IConfiguration and return authentication settings
 * in either full or base form.
 */
using Aura.Identity.Domain.Configurations;
using Aura.Util.Auth;
using Microsoft.Extensions.Configuration;

namespace Aura.Identity.Domain.Services;

public interface IConfigurationService
{
    AuthenticationSettings GetSectionAuthenticationSettings(IConfiguration configuration);
    AuthenticationSettingsBase GetSectionAuthenticationSettingsBase(IConfiguration configuration);
}
