/*
 * Builds PostgreSQL connection strings from configuration and registers an EF Core DbContext that
 * uses Npgsql, either per scope or pooled. The base string comes from the "<serviceName>DBConnect"
 * connection string. If a "<serviceName>DBPasswordFile" entry names an existing file, that file's
 * content is appended as the password. Both registration methods call GetConnectionString inside
 * the options lambda, turn on retry on failure only for a positive retry count, and send EF
 * logging to NLog.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Npgsql.EntityFrameworkCore.PostgreSQL.Infrastructure;

namespace Aura.Util.Extensions;

public static class IServiceCollectionExtensions
{
    /// <summary>
    /// With serviceName "Orders", this reads ConnectionStrings:OrdersDBConnect and
    /// ConnectionStrings:OrdersDBPasswordFile. If the password entry is empty or the file doesn't
    /// exist, the base string is returned unchanged, and it is null if there is no DBConnect entry.
    /// </summary>
    public static string GetConnectionString(IConfiguration configuration, string serviceName)
    {
        var connection = configuration.GetConnectionString($"{serviceName}DBConnect");
        var passwordFile = configuration.GetConnectionString($"{serviceName}DBPasswordFile");
        if (!string.IsNullOrEmpty(passwordFile) && File.Exists(passwordFile))
        {
            // Trailing line breaks in the file are not part of the password.
            var password = File.ReadAllText(passwordFile).TrimEnd('\r', '\n');
            // For example, "Host=db;Database=orders" with a file containing "secret\n" becomes
            // "Host=db;Database=orders;Password=secret".
            connection += $";Password={password}";
        }

        return connection;
    }

    public static IServiceCollection AddPsqlDBContext<T>(this IServiceCollection services, IConfiguration configuration,
        string serviceName, int retries = 6) where T : DbContext
    {
        // Both the context and its options are scoped, so the options lambda, and with it the
        // password-file read, runs again for each scope.
        services.AddDbContext<T>(
            options =>
            {
                options.UseNpgsql(
                        GetConnectionString(configuration, serviceName),
                        builder =>
                        {
                            // ReSharper disable once AccessToModifiedClosure
                            if (retries > 0) builder.EnableRetryOnFailure(retries);
                        })
                    .UseLoggerFactory(new NLog.Extensions.Logging.NLogLoggerFactory());
            }, ServiceLifetime.Scoped, ServiceLifetime.Scoped
        );

        return services;
    }

    public static IServiceCollection AddPsqlDBContextPool<T>(this IServiceCollection services,
        IConfiguration configuration,
        string serviceName, int poolSize, int retries = 6) where T : DbContext
    {
        // The pool reuses up to poolSize context instances. Its options are built once, so the
        // connection string is read a single time.
        services.AddDbContextPool<T>(
            options =>
            {
                options.UseNpgsql(
                        GetConnectionString(configuration, serviceName),
                        builder =>
                        {
                            // ReSharper disable once AccessToModifiedClosure
                            if (retries > 0) builder.EnableRetryOnFailure(retries);
                        })
                    .UseLoggerFactory(new NLog.Extensions.Logging.NLogLoggerFactory());
            }, poolSize);
        return services;
    }
}
