namespace Aura.Identity.Infrastructure;

using Aura.Identity.Domain.Entities;
using Aura.Identity.Domain.Hub;
using Aura.Identity.Domain.Mappers;
using Aura.Identity.Domain.Repositories;
using Aura.Identity.Domain.Services;
using Aura.Identity.Infrastructure.Hub;
using Aura.Identity.Infrastructure.Data;
using Aura.Identity.Infrastructure.Repositories;
using Aura.Identity.Infrastructure.Services;
using Aura.Util;
using Aura.Util.Services;
using Aura.Util.Services.Email;
using Aura.Util.Extensions;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using System;
using System.IO;
using System.Linq;
using ILoggerFactory = global::Microsoft.Extensions.Logging.ILoggerFactory;
using LoggerFactory = NLog.Extensions.Logging.NLogLoggerFactory;
using NLogLoggerFactory = NLog.Extensions.Logging.NLogLoggerFactory;

/// <summary>
/// A static class for registering all the Identity services in the Infrastructure layer.
/// </summary>
public static class DependencyRegistration
{
    /// <summary>
    /// Adds all the identity services to the service collection.
    /// </summary>
    public static IServiceCollection AddIdentityServices(this IServiceCollection services, IConfiguration configuration)
    {
        // Add the database context
        services.AddMonolithDbContext(configuration);

        // Add the cancellation service
        services.TryAddSingleton<CancellationService>();

        // Add the identity cloud settings configuration service
        services.TryAddSingleton<IIdentityCloudSettingsConfigurationService, IdentityCloudSettingsConfigurationService>();

        // Add the repositories
        services.AddScoped<IMonolithUserRepository, MonolithUserRepository>();

        // Repositories are scoped to match the scoped PrintingDbContext they are expected to use.
        services.AddScoped<IMonolithCompanyRepository, MonolithCompanyRepository>();

        // The identity store (PostgreSQL, connection string IdentityDBConnect) and what works on it
        services.AddDBContext(configuration);
        services.AddIdentityCore<User>()
            .AddRoles<Role>()
            .AddEntityFrameworkStores<AuthDbContext>()
            .AddUserManager<AuthUserManager<User>>();
        services.TryAddSingleton<IConfigurationService, ConfigurationService>();
        services.AddMappers();
        services.AddEmailer(configuration);
        services.AddScoped<IUserRepository, UserRepository>();
        services.AddScoped<ICompanyRepository, CompanyRepository>();
        services.AddScoped<IRoleRepository, RoleRepository>();
        services.AddScoped<ILoginSessionRepository, LoginSessionRepository>();
        services.AddScoped<IIdentityBusService, IdentityBusService>();
        services.AddScoped<IUserServiceI, UserServiceI>();
        services.AddScoped<ICompanyServiceI, CompanyServiceI>();

        // The identity hub
        services.TryAddSingleton<IdentityHubConnectionStorage>();
        services.TryAddScoped<IIdentityHubService, IdentityHubService>();
        services.TryAddScoped<IdentityHubService>();

        // Expired codes and sessions are cleaned where the identity store is configured
        if (!string.IsNullOrEmpty(IServiceCollectionExtensions.GetConnectionString(configuration, "Identity")))
        {
            services.AddHostedService<IdentityEntiretyService>();
        }

        // Return the services
        return services;
    }

    /// <summary>
    /// Adds the Monolith database context to the service collection.
    /// </summary>
    public static IServiceCollection AddMonolithDbContext(this IServiceCollection services, IConfiguration configuration)
    {
        // This is the path where the Monolith database should be stored
        // read path from env variable
        var path = Environment.GetEnvironmentVariable("ELECTRON_USER_DATA")!;
        // If ELECTRON_USER_DATA is unset, path is null despite the null-forgiving operator, and
        // Path.Combine then yields the relative path Database/User.db.
        Console.WriteLine("ELECTRON_USER_DATA: " + path);

        // For example, a data folder of /home/u/app gives /home/u/app/Database/User.db.
        path = Path.Combine(path, "Database", "User.db");

        // Cache=Shared lets connections in this process share one SQLite cache.
        var connectionString = $"Data Source={path};Cache=Shared";
        Console.WriteLine("Monolith Connection String: " + connectionString);
        // Add the database context
        services.AddDbContext<PrintingDbContext>(options =>
        {
            // A new NLog logger factory is created here rather than taken from the container, so
            // EF Core logging goes straight to NLog.
            options
            .UseSqlite(connectionString)
            .EnableDetailedErrors(true)
            .EnableSensitiveDataLogging(true)
            .ConfigureWarnings(warnings =>
            {
                // Log all warnings by default
                warnings.Default(WarningBehavior.Log);
            })
            .UseLoggerFactory(new LoggerFactory());
        }, ServiceLifetime.Scoped, ServiceLifetime.Scoped);

        // Return the services
        return services;
    }

    /// <summary>
    /// Adds the Emailer service to the service collection.
    /// </summary>
    public static IServiceCollection AddEmailer(this IServiceCollection services, IConfiguration configuration)
    {
        // Configure the identity emailer settings
        var settings = new IdentityEmailerSettings();
        // The settings are bound once here, at registration time, because the sender choice below
        // must be made before the container is built; later changes to this section do not switch
        // the sender.
        configuration.GetSection(nameof(IdentityEmailerSettings)).Bind(settings);
        // This separate registration exposes the same section through IOptions for IdentityEmailer
        // and other consumers at runtime.
        services.Configure<IdentityEmailerSettings>(configuration.GetSection(nameof(IdentityEmailerSettings)));

        // Based on the configuration, add the email sender
        if (settings.Type == EmailSenderType.SMTP)
        {
            // Only one sender is registered, selected by Type; any other value registers no sender
            // even though IIdentityEmailer is still added.
            services.AddSMTPEmailSender(configuration);
        }
        else if (settings.Type == EmailSenderType.SendGrid)
        {
            services.AddSendGridEmailSender(configuration);
        }
        else if (settings.Type == EmailSenderType.Azure)
        {
            services.AddAzureEmailSender(configuration);
        }

        // Add the emailer service that uses email sender
        services.AddSingleton<IIdentityEmailer, IdentityEmailer>();

        // Return the services
        return services;
    }
}
