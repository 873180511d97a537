/*
 * Gives the service name: the ApplicationName setting, else the calling assembly's name, else
 * NO_SERVICE.
 */
using Microsoft.Extensions.Configuration;
using System.Reflection;

namespace Aura.Util.MassTransit;

public class CqrsExtensions
{
    public static string ResolveAppName(IConfiguration configuration) =>
        configuration["ApplicationName"] ?? Assembly.GetCallingAssembly().GetName().Name ?? "NO_SERVICE";
}
