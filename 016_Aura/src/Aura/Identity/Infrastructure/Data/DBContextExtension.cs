/*
 * Registers AuthDbContext for dependency injection against PostgreSQL, using the connection string
 * named "Identity" from configuration, with both the context and its options scoped.
 */
using Aura.Util.Extensions;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using NLog.Extensions.Logging;

namespace Aura.Identity.Infrastructure.Data;

public static class DBContextExtension
{
  public static IServiceCollection AddDBContext(
          this IServiceCollection services,
          IConfiguration configuration)
  {
    services.AddDbContext<AuthDbContext>(
            options =>
            {
              // EnableRetryOnFailure(6) retries operations that fail with transient database
              // errors up to six times. EF's logging goes to NLog.
              options.UseNpgsql(
                      IServiceCollectionExtensions.GetConnectionString(configuration, "Identity"),
                      builder => { builder.EnableRetryOnFailure(6); })
                     .UseLoggerFactory(new NLogLoggerFactory());
            },
            ServiceLifetime.Scoped,
            ServiceLifetime.Scoped
    );
    return services;
  }
}
