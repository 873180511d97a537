/*
 * Binds a named configuration section onto an existing object, filling its matching properties in
 * place.
 */
using System.Diagnostics.CodeAnalysis;

namespace Aura.Monolith.Domain.Services;

using Microsoft.Extensions.Configuration;

[ExcludeFromCodeCoverage]
public static class ConfigurationServiceCore
{
    public static void GetSection<T>(IConfiguration configuration, T obj, string name)
        where T : class
    {
        var section = configuration.GetSection(name);
        section.Bind(obj);
    }
}
