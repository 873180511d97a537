/*
 * Declares a reader for cloud settings taken from an IConfiguration, plus read, write and update
 * operations on a service URL string.
 */
using Aura.Identity.Domain.Configurations;
using Microsoft.Extensions.Configuration;

namespace Aura.Identity.Domain.Services;

public interface IIdentityCloudSettingsConfigurationService
{
    CloudServiceSetttings GetSectionCloudSettings(IConfiguration configuration);

    string ReadServiceUrl();

    void WriteServiceUrl(string serviceUrl);

    void UpdateServiceUrl(string serviceUrl);
}
