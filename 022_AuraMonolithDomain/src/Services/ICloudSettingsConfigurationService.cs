/*
 * Declares binding cloud service settings from an IConfiguration section, and reading, writing or
 * updating a stored service URL.
 */
using Aura.Monolith.Domain.Configurations;

namespace Aura.Monolith.Domain.Services;

public interface ICloudSettingsConfigurationService
{
    CloudServiceSetttings GetSectionCloudSettings(Microsoft.Extensions.Configuration.IConfiguration configuration);
    string ReadServiceUrl();
    void WriteServiceUrl(string serviceUrl);
    void UpdateServiceUrl(string serviceUrl);
}
