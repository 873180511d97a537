/*
 * Binds a named configuration section onto an object the caller already created, filling its
 * matching properties in place.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.Configuration;

namespace Aura.Printing.Domain.Services;

[ExcludeFromCodeCoverage]
public static class ConfigurationServiceCore
{
    public static void GetSection<T>(IConfiguration configuration, T obj, string name) where T : class
    {
        IConfiguration configSec = configuration.GetSection(name);
        configSec.Bind(obj);
    }
}
