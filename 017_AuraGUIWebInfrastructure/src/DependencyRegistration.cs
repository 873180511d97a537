/*
 * Registers the web infrastructure in the service container: file storage, cancellation, the
 * SignalR hub plumbing, limit models, slicing and generation services, the project repository and
 * the SQLite context. Hub storage and hub service are singletons, so the hub and every sender
 * share one connection registry, while the repository and context are scoped. Most registrations
 * use TryAdd, so a service that is already registered keeps its existing implementation.
 */
using System;
using System.IO;
using System.Linq;
using Aura.GUI.Web.Domain.Hub;
using Aura.GUI.Web.Domain.Repositories;
using Aura.GUI.Web.Domain.Services;
using Aura.GUI.Web.Infrastructure.Data;
using Aura.GUI.Web.Infrastructure.Hub;
using Aura.GUI.Web.Infrastructure.Repositories;
using Aura.Models.Limits;
using Aura.Util.Services;
using Aura.Util.Services.Files;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Logging;
using NLog.Extensions.Logging;

namespace Aura.GUI.Web.Infrastructure;

/// <summary>
/// Сборка всех настроек для проекта Aura.GUI.Web.Infrastructure
/// </summary>
public static class DependencyRegistration
{
    /// <summary>
    /// Выбор FileService, инициализации настроек для сервисов, работающих с файлами
    /// </summary>
    public static IServiceCollection AddAuraWebServices(
        this IServiceCollection services, IConfiguration configuration)
    {
        // The section is bound here because the choice of IFileService has to be made at
        // registration time; the Configure calls below only expose the same sections as options
        // for later injection.
        var fileServiceSettings = new FileServiceSettings();
        configuration.GetSection("FileServiceSettings").Bind(fileServiceSettings);
        services.Configure<FileServiceSettings>(configuration.GetSection("FileServiceSettings"));
        services.Configure<AzureFileServiceSettings>(configuration.GetSection("AzureFileServiceSettings"));
        services.Configure<LocalFileServiceSettings>(configuration.GetSection("LocalFileServiceSettings"));

        // Выбираем необходимый нам FileService
        if (fileServiceSettings.StoreFilesInAzure)
            services.TryAddSingleton<IFileService, AzureFileService>();
        else
            services.TryAddSingleton<IFileService, LocalFileService>();

        //Сервис, который позволяет клиентам отменять работу какой либо логики
        services.TryAddSingleton<CancellationService>();
        // As a singleton, the storage is built once per container, so its constructor starts the
        // timer only once.
        services.TryAddSingleton<GUIHubConnectionStorage>();
        services.TryAddSingleton<IGUIHubService, GUIHubService>();

        services.TryAddSingleton<CompositeLimits>();
        services.TryAddSingleton<ExtruderCLimits>();
        services.TryAddSingleton<ExtruderPLimits>();
        services.TryAddSingleton<PlasticLimits>();
        services.TryAddSingleton<PrinterLimits>();
        services.TryAddSingleton<ProfileLimits>();
        services.TryAddSingleton<SlotLimits>();

        services.TryAddScoped<SlicingService>();
        services.TryAddScoped<Aura2.Aura.Engine.Util.Services.GenerationService>();

        // This is a plain AddScoped, so it adds a registration even if one exists, and resolving
        // the interface then returns this latest one.
        services.AddScoped<IProjectRepository, ProjectRepository>();
        services.TryAddScoped<IAuraBusService, AuraBusService>();

        AddMonolithDbContext(services, configuration);

        return services;
    }

    public static IServiceCollection AddMonolithDbContext(this IServiceCollection services, IConfiguration configuration)
    {
        // Get the ELECTRON_USER_DATA path from the environment
        var electronUserDataPath = Environment.GetEnvironmentVariable("ELECTRON_USER_DATA");

        // output message to the console
        Console.WriteLine("ELECTRON_USER_DATA: " + electronUserDataPath);

        // A value D yields the path D/Database/User.db, joined with the platform's separator.
        var dbPath = Path.Combine(Path.Combine(electronUserDataPath, "Database"), "User.db");

        var connectionString = $"Data Source={dbPath};Cache=Shared";


        Console.WriteLine("Monolith Connection String: " + connectionString);

        services.AddDbContext<MonolithDbContext>(options =>
            {
                // Cache=Shared lets connections in this process share one SQLite cache; detailed
                // errors and sensitive data logging put parameter values into exceptions and logs.
                options.UseSqlite(connectionString)
                    .EnableDetailedErrors(true)
                    .EnableSensitiveDataLogging(true);

                // Logs go both to the console at Debug level and through NLog, and warnings are
                // logged rather than thrown.
                options.LogTo(Console.WriteLine, LogLevel.Debug)
                    .ConfigureWarnings(warnings => warnings.Default(WarningBehavior.Log))
                    .UseLoggerFactory(new NLogLoggerFactory());
            },
            ServiceLifetime.Scoped, ServiceLifetime.Scoped);

        return services;
    }
}
