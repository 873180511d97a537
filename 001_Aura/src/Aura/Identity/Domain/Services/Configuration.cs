/*
 * Loads cloud service settings from configuration and keeps one service URL in a static cache
 * shared by every instance. GetSectionCloudSettings binds the section, lets the
 * CONNECT_SERVICE_URL environment variable replace the bound URL, and then returns whichever URL
 * the cache holds. The first non-empty URL stored therefore stays in effect until UpdateServiceUrl
 * replaces it.
 */
using System;
using Microsoft.Extensions.Configuration;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using Aura.Identity.Domain.Configurations;

namespace Aura.Identity.Domain.Services;

[ExcludeFromCodeCoverage]
public static class ConfigurationServiceCore
{
    public static void GetSection<T>(IConfiguration configuration, T obj, string name) where T : class
    {
        configuration.GetSection(name).Bind(obj);
    }
}

public class IdentityCloudSettingsConfigurationService : IIdentityCloudSettingsConfigurationService
{
    private static readonly ConcurrentDictionary<string, string> _serviceUrls = new();
    private const string SERVICE_URL_KEY = "serviceUrl";

    public CloudServiceSetttings GetSectionCloudSettings(IConfiguration configuration)
    {
        var settings = new CloudServiceSetttings();
        ConfigurationServiceCore.GetSection(configuration, settings, nameof(CloudServiceSetttings));
        // Override ServiceUrl from env var if set
        var envServiceUrl = Environment.GetEnvironmentVariable("CONNECT_SERVICE_URL");
        if (!string.IsNullOrEmpty(envServiceUrl))
        {
            settings.ServiceUrl = envServiceUrl;
        }
        if (!string.IsNullOrEmpty(settings.ServiceUrl))
        {
            _serviceUrls.TryAdd(SERVICE_URL_KEY, settings.ServiceUrl);
        }

        // If the cache already held a URL, it replaces the one just bound: with A cached and B
        // configured, the result carries A.
        if (_serviceUrls.TryGetValue(SERVICE_URL_KEY, out var serviceUrl))
        {
            settings.ServiceUrl = serviceUrl;
        }

        return settings;
    }

    public string ReadServiceUrl()
    {
        _serviceUrls.TryGetValue(SERVICE_URL_KEY, out var serviceUrl);

        // A missing key leaves serviceUrl null, which is returned as an empty string.
        return serviceUrl ?? string.Empty;
    }

    public void WriteServiceUrl(string serviceUrl)
    {
        _serviceUrls.TryAdd(SERVICE_URL_KEY, serviceUrl);
    }
    
    public void UpdateServiceUrl(string serviceUrl)
    {
        _serviceUrls.AddOrUpdate(SERVICE_URL_KEY, serviceUrl, (key, oldValue) => serviceUrl);
    }
}
