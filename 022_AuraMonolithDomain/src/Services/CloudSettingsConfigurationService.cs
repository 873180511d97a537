/*
 * Builds cloud service settings from configuration and keeps the service URL in a process-wide
 * store. An environment variable overrides the configured URL. The store keeps the first URL
 * written, so later configuration cannot replace it; only UpdateServiceUrl can.
 */
using System.Collections.Concurrent;
using Microsoft.Extensions.Configuration;

namespace Aura.Monolith.Domain.Services;

using Configurations;

public class CloudSettingsConfigurationService : ICloudSettingsConfigurationService
{
    public CloudServiceSetttings GetSectionCloudSettings(IConfiguration configuration)
    {
        var cloudServiceSetttingsSection = new CloudServiceSetttings();
        ConfigurationServiceCore.GetSection(configuration, cloudServiceSetttingsSection,
            nameof(CloudServiceSetttings));
        var serviceUrl = Environment.GetEnvironmentVariable("CONNECT_SERVICE_URL");
        if (!string.IsNullOrEmpty(serviceUrl))
        {
            cloudServiceSetttingsSection.ServiceUrl = serviceUrl;
        }

        // Example: the first call stores "A"; a later call that binds "B" fails TryAdd and still
        // returns "A".
        if (!string.IsNullOrEmpty(cloudServiceSetttingsSection.ServiceUrl))
        {
            _serviceUrls.TryAdd(SERVICE_URL_KEY, cloudServiceSetttingsSection.ServiceUrl);
        }

        if (_serviceUrls.TryGetValue(SERVICE_URL_KEY, out string newServiceUrl))
        {
            cloudServiceSetttingsSection.ServiceUrl = newServiceUrl;
        }

        return cloudServiceSetttingsSection;
    }
    
    private const string SERVICE_URL_KEY = "serviceUrl";

    /// <summary>
    /// Static, so every instance reads and writes the same URL.
    /// </summary>
    private static readonly ConcurrentDictionary<string, string> _serviceUrls = new ConcurrentDictionary<string, string>();
    
    public string ReadServiceUrl()
    {
        _serviceUrls.TryGetValue(SERVICE_URL_KEY, out var url);
        // Returns an empty string when no URL has been stored yet.
        return url ?? string.Empty;
    }

    public void WriteServiceUrl(string serviceUrl)
    {
        // Has no effect once a URL is already stored.
        _serviceUrls.TryAdd(SERVICE_URL_KEY, serviceUrl);
    }

    public void UpdateServiceUrl(string serviceUrl)
    {
        _serviceUrls.AddOrUpdate(SERVICE_URL_KEY, serviceUrl, (key, oldValue) => serviceUrl);
    }
}
