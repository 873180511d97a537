/*
 * Creates a new MonolithSettings and fills it from the configuration section named after the
 * class, so the section key must be exactly "MonolithSettings".
 */
using Aura.Printing.Domain.Configurations;
using Microsoft.Extensions.Configuration;

namespace Aura.Printing.Domain.Services;

public class MonolithConfigurationService : IMonolithConfigurationService
{
    public MonolithSettings GetSectionMonolithSettings(IConfiguration configuration)
    {
        MonolithSettings settings = new MonolithSettings();
        ConfigurationServiceCore.GetSection<MonolithSettings>(configuration, settings, nameof(MonolithSettings));
        return settings;
    }
}
