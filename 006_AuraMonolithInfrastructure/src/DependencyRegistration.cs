/*
 * Registers the monolith's services in the dependency container and, while doing so, prepares
 * SQLite files and per-user preset JSON folders under the directory in ELECTRON_USER_DATA.
 * AddMonolithServices reads configuration to choose three things: the file store, the repository
 * set (SQLite-backed or JSON-backed) and the message transport (RabbitMQ when a bus host is set,
 * otherwise in-memory). It finishes by calling the two private DbContext registrations. When
 * Monolith.db exists, AddMonolithDbContext copies it to User.db on first run and runs the version
 * upgrade check; in either case it then starts the preset sync. The preset sync seeds missing
 * preset folders from a template. It then replays manifest-driven upgrade steps per folder up to
 * the manifest's version, recording progress in a state file so an interrupted upgrade resumes at
 * the next start.
 */
using Aura.API.Contract.Internal;
using Aura.API.Contract.Internal.Identity;
using Aura.DB.DbContext;
using Aura.DB.OldMigrations;
using Aura.Monolith.Domain.BusConsumers.Company;
using Aura.Monolith.Domain.BusConsumers.Project;
using Aura.Monolith.Domain.BusConsumers.User;
using Aura.Monolith.Domain.Hub;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Domain.Services;
using Aura.Monolith.Domain.Services.ProjectStorage;
using Aura.Monolith.Domain.Services.SettingServices;
using Aura.Monolith.Infrastructure.Data;
using Aura.Monolith.Infrastructure.Hub;
using Aura.Monolith.Infrastructure.Repositories;
using Aura.Monolith.Infrastructure.JsonStorage;
using Aura.Monolith.Infrastructure.Services;
using Aura.Printing.Domain.BusConsumers.Connection;
using Aura.Printing.Domain.BusConsumers.Job;
using Aura.Printing.Domain.BusConsumers.Printer;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Infrastructure;
using Aura.Printing.Infrastructure.Repositories;
using Aura.Printing.Infrastructure.Services;
using Aura.Printing.Domain.Services;
using Aura.Util;
using Aura.Util.Bus;
using Aura.Util.Extensions;
using Aura.Util.Services.Files;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using MassTransit;
using Microsoft.Data.Sqlite;
using SQLitePCL;
using System.Data.Common;
using System.Text.Json;
using System.Text.Json.Nodes;
using NLog.Extensions.Logging;

namespace Aura.Monolith.Infrastructure;

/// <summary>
/// Only AddMonolithServices is public; every other member here supports it during startup
/// registration.
/// </summary>
public static class DependencyRegistration
{
    /// <summary>
    /// Needs ELECTRON_USER_DATA to be set: both DbContext registrations at the end combine it into
    /// paths, and Path.Combine throws on a null argument. Apart from registrations, this method
    /// also copies and upgrades database files and writes preset files before it returns the same
    /// collection for chaining.
    /// </summary>
    public static IServiceCollection AddMonolithServices(this IServiceCollection services, IConfiguration configuration)
    {
        Console.WriteLine("文件存储服务初始化");
        // A local copy is bound now because the Azure-or-local choice must be made at registration
        // time; the Configure call below only serves later IOptions consumers.
        var fileServSettings = new FileServiceSettings();
        configuration.GetSection("FileServiceSettings").Bind(fileServSettings);

        services.Configure<FileServiceSettings>(configuration.GetSection("FileServiceSettings"));
        services.Configure<AzureFileServiceSettings>(configuration.GetSection("AzureFileServiceSettings"));
        services.Configure<LocalFileServiceSettings>(configuration.GetSection("LocalFileServiceSettings"));
        // TryAdd keeps any IFileService registered earlier by the host; only otherwise does
        // StoreFilesInAzure pick between the two implementations.
        if (fileServSettings.StoreFilesInAzure)
        {
            services.TryAddSingleton<IFileService, AzureFileService>();
        }
        else
        {
            services.TryAddSingleton<IFileService, LocalFileService>();
        }

        Console.WriteLine("云服务配置初始化");
        services.TryAddSingleton<ICloudSettingsConfigurationService, CloudSettingsConfigurationService>();

        services.TryAddScoped<IProjectFileStore, ProjectFileStore>();

        Console.WriteLine("打印服务初始化");
        // The printer repositories are added after AddPrintingServices returns, so for a single
        // resolution they take precedence over any registration of the same interfaces made inside
        // it.
        services.AddPrintingServices()
            .AddScoped<IPrinterRepository, PrinterRepository>()
            .AddScoped<IPrinterModelRepository, PrinterModelRepository>();

        Console.WriteLine("MonolithRepository初始化");
        // Holds true only when the provider resolves to "Json" ignoring case. The lookup order is
        // the MonolithStorage:Provider key, then the MONOLITH_STORAGE_PROVIDER variable, then
        // "Sqlite"; e.g. a config value of "json" gives true, and an unset key and variable give
        // false.
        var storageProvider = string.Equals(
            configuration["MonolithStorage:Provider"] ??
            Environment.GetEnvironmentVariable("MONOLITH_STORAGE_PROVIDER") ??
            "Sqlite",
            "Json",
            StringComparison.OrdinalIgnoreCase);
        services.Configure<JsonStorageSettings>(configuration.GetSection("MonolithStorage"));
        services.TryAddScoped<JsonStoragePathResolver>();
        // Baseline registrations used by both providers. The container resolves the last
        // registration of a service type, so the JSON branch below overrides most of these.
        // IGlobalNotificationRepository keeps this registration in either mode, and
        // ITypedProfileRepository is JsonTypedProfileRepository in both. Resolving IEnumerable of
        // one of these interfaces would return both registrations.
        services.AddScoped<ITypedProfileRepository, JsonTypedProfileRepository>()
            .AddScoped<IProfileRepository, ProfileRepository>()
            .AddScoped<IProfileGroupRepository, ProfileGroupRepository>()
            .AddScoped<IProfileMaterialRepository, ProfileMaterialRepository>()
            .AddScoped<IPrinterPropertiesRepository, PrinterPropertiesRepository>()
            .AddScoped<IExtruderPRepository, ExtruderPRepository>()
            .AddScoped<IExtruderCRepository, ExtruderCRepository>()
            .AddScoped<ICompositeRepository, CompositeRepository>()
            .AddScoped<ISettingSetRepository, SettingSetRepository>()
            .AddScoped<ISlotExtruderMaterialRepository, SlotExtruderMaterialRepository>()
            .AddScoped<IGlobalNotificationRepository, GlobalNotificationRepository>();
        // JSON mode re-registers the profile-related interfaces with their Json implementations,
        // which take precedence over the baseline. It also adds the project, plastic and slot
        // repositories, which the other branch supplies otherwise.
        if (storageProvider)
        {
            Console.WriteLine("MonolithRepository使用 JsonStorage");
            services.AddScoped<IProjectRepository, JsonProjectRepository>()
                .AddScoped<IPlasticRepository, JsonPlasticRepository>()
                .AddScoped<ISlotRepository, JsonSlotRepository>()
                .AddScoped<ITypedProfileRepository, JsonTypedProfileRepository>()
                .AddScoped<IProfileRepository, JsonProfileRepository>()
                .AddScoped<IProfileMaterialRepository, JsonProfileMaterialRepository>()
                .AddScoped<IPrinterPropertiesRepository, JsonPrinterPropertiesRepository>()
                .AddScoped<IExtruderPRepository, JsonExtruderPRepository>()
                .AddScoped<IExtruderCRepository, JsonExtruderCRepository>()
                .AddScoped<ICompositeRepository, JsonCompositeRepository>()
                .AddScoped<ISettingSetRepository, JsonSettingSetRepository>()
                .AddScoped<ISlotExtruderMaterialRepository, JsonSlotExtruderMaterialRepository>()
                .AddScoped<IProfileGroupRepository, JsonProfileGroupRepository>();
        }
        else
        {
            // SQLite mode only adds the three repositories that have no baseline registration; the
            // profile-related interfaces stay as registered above.
            services.AddScoped<IProjectRepository, ProjectRepository>()
                .AddScoped<IPlasticRepository, PlasticRepository>()
                .AddScoped<ISlotRepository, SlotRepository>();
        }

        Console.WriteLine("MonolithHubService初始化");
        // The connection storage is a singleton, so every scoped hub service in every request
        // shares one MonolithHubConnectionStorage instance. The concrete class is registered as
        // well, so it can be injected without the interface.
        services.TryAddSingleton<MonolithHubConnectionStorage>();
        services.TryAddScoped<IMonolithHubService, MonolithHubService>();
        services.TryAddScoped<MonolithHubService>();

        Console.WriteLine("SettingsHubService初始化");
        // Same pattern as the monolith hub: one shared SettingsHubConnectionStorage, and a scoped
        // service that can be resolved by its interface or by its class.
        services.TryAddSingleton<SettingsHubConnectionStorage>();
        services.TryAddScoped<ISettingsHubService, SettingsHubService>();
        services.TryAddScoped<SettingsHubService>();

        Console.WriteLine("切片服务初始化");
        // Called once 017's DependencyRegistration builds; until then the host registers its hub and limits.
        // Aura.GUI.Web.Infrastructure.DependencyRegistration.AddAuraWebServices(services, configuration);

        Console.WriteLine("用户服务初始化");
        Aura.Identity.Infrastructure.DependencyRegistration.AddIdentityServices(services, configuration);

        Console.WriteLine("消息中间件初始化");
        var busSettings = new MessageBusSettings();
        // Bound at registration time because the transport choice and the RabbitMQ credentials are
        // captured in the closures below; later configuration changes do not reach them.
        configuration.GetSection("MessageBusSettings").Bind(busSettings);

        // An empty or missing Host switches the whole bus to the in-memory transport. That mode
        // skips all user, company and printing consumers and the hosted services registered
        // further down.
        var enableRabbitMQ = !string.IsNullOrEmpty(busSettings.Host);

        // Consumers and request clients are collected here; the transport block then decides which
        // consumers are registered and which get receive endpoints.
        services.AddMassTransit(x =>
        {
            // Identity: the request consumers answer GetNewUsers / GetNewCompanies on either transport.
            x.AddConsumer<Aura.Identity.Infrastructure.Services.BusConsumers.GetNewUsersConsumer>();
            x.AddConsumer<Aura.Identity.Infrastructure.Services.BusConsumers.GetNewCompaniesConsumer>();

            // Each consumer is added here because ConfigureConsumer on the explicit receive
            // endpoints below works only for consumers registered with AddConsumer.
            if (enableRabbitMQ)
            {
                // User
                x.AddConsumer<UserCreatedConsumer>();
                x.AddConsumer<UserUpdatedConsumer>();
                x.AddConsumer<UserDeletedConsumer>();
                x.AddConsumer<UserDisconnectedConsumer>();

                // Company
                x.AddConsumer<CompanyCreatedConsumer>();
                x.AddConsumer<CompanyUpdatedConsumer>();
                x.AddConsumer<CompanyDeletedConsumer>();

                // Printing
                x.AddConsumer<JobInvokedConsumer>();
                x.AddConsumer<JobInvokedDecisionConsumer>();
                x.AddConsumer<JobStartedConsumer>();
                x.AddConsumer<JobTransferProgressReceivedConsumer>();
                x.AddConsumer<JobStateReceivedConsumer>();
                x.AddConsumer<PrinterStateReceivedConsumer>();
                x.AddConsumer<JobProgressReceivedConsumer>();
                x.AddConsumer<ConnectionEstablishedConsumer>();
                x.AddConsumer<GetPrinterConsumer>();
                x.AddConsumer<GetNewPrintersConsumer>();
                    x.AddConsumer<PrinterErrorsConsumer>();
                x.AddConsumer<PrinterErrorDataConsumer>();
                x.AddConsumer<GotLogsConsumer>();
                x.AddConsumer<RemovedLogsConsumer>();
                x.AddConsumer<SaveSlicingResultConsumer>();

                x.UsingRabbitMq((context, cfg) =>
                {
                    // Only the part before the first colon is used, so a Host of "rabbit:5672"
                    // connects to "rabbit" on the default port, with the "/" virtual host.
                    var host = busSettings.Host.Split(':')[0];
                    cfg.Host(host, "/", h =>
                    {
                        h.Username(busSettings.Username);
                        h.Password(busSettings.Password);
                    });

                    // 1. Конечные точки Monolith

                    cfg.ReceiveEndpoint(Queues.IUserM, c =>
                    {
                        // Every endpoint applies ConfigureRetry before attaching its consumers.
                        // This user queue carries four consumers, and MassTransit hands each
                        // message to the consumer for its message type.
                        c.ConfigureRetry();
                        c.ConfigureConsumer<UserCreatedConsumer>(context);
                        c.ConfigureConsumer<UserUpdatedConsumer>(context);
                        c.ConfigureConsumer<UserDeletedConsumer>(context);
                        c.ConfigureConsumer<UserDisconnectedConsumer>(context);
                    });

                    cfg.ReceiveEndpoint(Queues.ICompanyM, c =>
                    {
                        c.ConfigureRetry();
                        c.ConfigureConsumer<CompanyCreatedConsumer>(context);
                        c.ConfigureConsumer<CompanyUpdatedConsumer>(context);
                        c.ConfigureConsumer<CompanyDeletedConsumer>(context);
                    });

                    // From here on, each printing consumer gets a queue of its own.
                    cfg.ReceiveEndpoint(Queues.CJobInvokeM, c =>
                    {
                        c.ConfigureRetry();
                        c.ConfigureConsumer<JobInvokedConsumer>(context);
                    });

                    cfg.ReceiveEndpoint(Queues.CJobInvokedDecisionM, c =>
                    {
                        c.ConfigureRetry();
                        c.ConfigureConsumer<JobInvokedDecisionConsumer>(context);
                    });

                    cfg.ReceiveEndpoint(Queues.CJobStartM, c =>
                    {
                        c.ConfigureRetry();
                        c.ConfigureConsumer<JobStartedConsumer>(context);
                    });

                    cfg.ReceiveEndpoint(Queues.CJobStartFileTransferProgressM, c =>
                    {
                        c.ConfigureRetry();
                        c.ConfigureConsumer<JobTransferProgressReceivedConsumer>(context);
                    });

                    cfg.ReceiveEndpoint(Queues.CJobStateM, c =>
                    {
                        c.ConfigureRetry();
                        c.ConfigureConsumer<JobStateReceivedConsumer>(context);
                    });

                    cfg.ReceiveEndpoint(Queues.CPrinterStatusM, c =>
                    {
                        c.ConfigureRetry();
                        c.ConfigureConsumer<PrinterStateReceivedConsumer>(context);
                    });

                    cfg.ReceiveEndpoint(Queues.CProgressM, c =>
                    {
                        c.ConfigureRetry();
                        c.ConfigureConsumer<JobProgressReceivedConsumer>(context);
                    });

                    cfg.ReceiveEndpoint(Queues.CConnectionM, c =>
                    {
                        c.ConfigureRetry();
                        c.ConfigureConsumer<ConnectionEstablishedConsumer>(context);
                    });

                    cfg.ReceiveEndpoint(Queues.GetPrinterM, c =>
                    {
                        c.ConfigureRetry();
                        c.ConfigureConsumer<GetPrinterConsumer>(context);
                    });

                    cfg.ReceiveEndpoint(Queues.GetNewPrintersM, c =>
                    {
                        c.ConfigureRetry();
                        c.ConfigureConsumer<GetNewPrintersConsumer>(context);
                    });
                    
                    // NEW CONSUMERS
                    cfg.ReceiveEndpoint(Queues.CError, c =>
                    {
                        c.ConfigureRetry();
                        c.ConfigureConsumer<PrinterErrorsConsumer>(context);
                    });
                    
                    cfg.ReceiveEndpoint(Queues.CPrinterErrorData, c =>
                    {
                        c.ConfigureRetry();
                        c.ConfigureConsumer<PrinterErrorDataConsumer>(context);
                    });
                    
                    cfg.ReceiveEndpoint(Queues.CGotLogsM, c =>
                    {
                        c.ConfigureRetry();
                        c.ConfigureConsumer<GotLogsConsumer>(context);
                    });
                    
                    cfg.ReceiveEndpoint(Queues.CRemovedLogsM, c =>
                    {
                        c.ConfigureRetry();
                        c.ConfigureConsumer<RemovedLogsConsumer>(context);
                    });

                    cfg.ReceiveEndpoint(Queues.ASaveSlicingResultM, c =>
                    {
                        c.ConfigureRetry();
                        c.ConfigureConsumer<SaveSlicingResultConsumer>(context);
                    });

                    // Runs after the explicit endpoints, so it only creates default endpoints for
                    // consumers not configured yet, which here are the two identity request
                    // consumers.
                    cfg.ConfigureEndpoints(context);
                });
            }
            else
            {
                // In the in-memory transport only the two identity consumers exist, and
                // ConfigureEndpoints gives them default endpoints; at most 100 messages are
                // handled concurrently.
                x.UsingInMemory((context, cfg) =>
                {
                    cfg.ConcurrentMessageLimit = 100;

                    cfg.ConfigureEndpoints(context);
                });
            }

            // Используем GetUriMassTransit для Monolith, так как мы пишем враппер, который читает приходящий Uri RabbitMQ
            // и преобразует его в Uri для MassTransit. То есть request-response работает через MassTransit, а не через RabbitMQ напрямую.
            x.AddRequestClient<GetNewUsers>();
            x.AddRequestClient<GetNewCompanies>();
            // The printer request clients are bound to fixed addresses built by GetUriMassTransit,
            // while the identity clients on the lines above are added without an address.
            x.AddRequestClient<GetPrinterData>(Queues.GetUriMassTransit(Queues.GetPrinterDataC));
            x.AddRequestClient<GetPrinterErrorData>(Queues.GetUriMassTransit(Queues.GetPrinterErrorDataC));
        });
        
        Console.WriteLine("消息中间件enableRabbitMQ初始化");
        if (enableRabbitMQ)
        {
            // Added only for RabbitMQ. With waitUntilStarted false, host startup does not block on
            // the broker; the start timeout is five seconds.
            services.AddMassTransitHostedService(waitUntilStarted: false, startTimeout: TimeSpan.FromSeconds(5));
            // The printers the connector reports and the queue that hands them their jobs run with it.
            services.AddHostedService(sp => (PrinterInMemoryService)sp.GetRequiredService<IPrinterInMemoryService>());
            services.AddHostedService(sp => sp.GetRequiredService<PrintQueueService>());
        }

        Console.WriteLine("消息中间件AddMonolithDbContext初始化");
        // Besides registering contexts, this call does file work right away: the User.db copy, the
        // upgrade check and the preset folder sync.
        services.AddMonolithDbContext(configuration);

        Console.WriteLine("消息中间件AddAuraDbContext初始化");
        services.AddAuraDbContext(configuration);

        Console.WriteLine("消息中间件DefaultSettingService初始化");
        services.TryAddScoped<IDefaultSettingService, DefaultSettingService>();
        services.TryAddScoped<TypedProfileTemplateReader>();

        return services;
    }

    /// <summary>
    /// Registers AuraDbContext against &lt;ELECTRON_USER_DATA&gt;/aura3/data/settings.db with a
    /// scoped lifetime.
    /// </summary>
    private static IServiceCollection AddAuraDbContext(
        this IServiceCollection services,
        IConfiguration configuration)
    {
        var path = Path.Combine(
            Path.Combine(
                Path.Combine(Environment.GetEnvironmentVariable("ELECTRON_USER_DATA")!, "aura3"), "data"),
            "settings.db");
        // Cache=Shared puts connections to this file in the process into SQLite's shared cache;
        // the full path is printed on the next line.
        var connectionString = "Data Source=" + path + ";Cache=Shared";
        Console.WriteLine("Aura Connection String: " + connectionString);
        
        services.AddDbContext<AuraDbContext>(options =>
            {
                // EF Core warnings are logged instead of thrown, detailed errors are enabled, and
                // a new NLogLoggerFactory is created each time this options lambda runs.
                options.UseSqlite(connectionString)
                    .EnableDetailedErrors()
                    .ConfigureWarnings(warnings => { warnings.Default(WarningBehavior.Log); })
                    .UseLoggerFactory(new NLogLoggerFactory());
            },
            ServiceLifetime.Scoped);


        return services;
    }

    /// <summary>
    /// Works in &lt;ELECTRON_USER_DATA&gt;/Database. Monolith.db is the source copy, and User.db is
    /// the working copy that both MonolithDbContext and PrintingDbContext open. When Monolith.db is
    /// absent, this method registers neither context, but preset files are still prepared.
    /// </summary>
    private static IServiceCollection AddMonolithDbContext(
        this IServiceCollection services,
        IConfiguration configuration)
    {
        string electronDataPath = Environment.GetEnvironmentVariable("ELECTRON_USER_DATA")!;
        Console.WriteLine("ELECTRON_USER_DATA: " + electronDataPath);

        var databaseFolder = Path.Combine(electronDataPath, "Database");
        var sourcePath = Path.Combine(databaseFolder, "Monolith.db");
        var targetPath = Path.Combine(databaseFolder, "User.db");

        if (!File.Exists(sourcePath))
        {
            Console.WriteLine($"ERROR: Source database file not found at {sourcePath}. A new one might be created on first use.");
        }

        if (File.Exists(sourcePath))
        {
            // The source is opened with default settings and is only read: once for the backup and
            // once for its version number.
            var sourceConnectionString = "Data Source=" + sourcePath + ";Cache=Shared";
            // Foreign keys stay off, as the key fix-up after the default upserts expects (a fresh
            // Microsoft.Data.Sqlite connection would turn them on).
            var targetConnectionString = "Data Source=" + targetPath + ";Cache=Shared;Foreign Keys=False";
            
            // Copy database if it doesn't exist
            if (!File.Exists(targetPath))
            {
                // The copy happens once. After User.db exists it is never refreshed from
                // Monolith.db, only upgraded. A failed copy is logged and registration continues;
                // the upgrade check then opens the target path, and Microsoft.Data.Sqlite's
                // default open mode creates the file if none exists.
                try
                {
                    // Initializes the SQLitePCL native provider before the first raw connection in
                    // this method is opened.
                    SQLitePCL.Batteries_V2.Init();
                    using (var sourceConnection = new SqliteConnection(sourceConnectionString))
                    {
                        using (var targetConnection = new SqliteConnection(targetConnectionString))
                        {
                            sourceConnection.Open();
                            targetConnection.Open();
                            // SQLite's online backup copies the source's pages into the target
                            // connection, which created User.db when it opened.
                            sourceConnection.BackupDatabase(targetConnection);
                        }
                    }

                    Console.WriteLine($"First Successfully copied database from {sourcePath} to {targetPath}.");
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"Error copying database: {ex.Message}");
                }
            }

            // Runs on every start, after the copy. It passes the source's version number to the
            // migration check on the target. Nothing around it catches exceptions, so a failure
            // here escapes AddMonolithServices.
            UpdateGradeDatabase(sourceConnectionString, targetConnectionString);
            
            // Both contexts use the same User.db connection string with foreign keys off, and each
            // options build attaches its own InsertDataLoggerInterceptor instance.
            services.AddDbContext<MonolithDbContext>(options =>
            {
                options.UseSqlite(targetConnectionString)
                    .EnableDetailedErrors()
                    .ConfigureWarnings(warnings => { warnings.Default(WarningBehavior.Log); })
                    .AddInterceptors(new InsertDataLoggerInterceptor())
                    .UseLoggerFactory(new NLogLoggerFactory());
            },
            ServiceLifetime.Scoped);

            // PrintingDbContext shares the User.db file with MonolithDbContext, so both see the
            // same tables and data.
            services.AddDbContext<Aura.Printing.Infrastructure.Data.PrintingDbContext>(options =>
            {
                options.UseSqlite(targetConnectionString)
                    .EnableDetailedErrors()
                    .ConfigureWarnings(warnings => { warnings.Default(WarningBehavior.Log); })
                    .AddInterceptors(new InsertDataLoggerInterceptor())
                    .UseLoggerFactory(new NLogLoggerFactory());
            },
            ServiceLifetime.Scoped);
        
        }
        else
        {
            // Reached only when Monolith.db is missing.
            Console.WriteLine($"Target database already exists at {targetPath} or source not found, skipping copy.");
        }

        // Runs whether or not the database step succeeded; without a readable User.db, no folder
        // is picked for a current cloud user.
        EnsureUserPresetFiles(electronDataPath, targetPath);

        return services;
    }

    /// <summary>
    /// Order: the Default folder first, then the folder of the user read from User.db, then a
    /// version sync over every UserData subfolder. The copy steps leave existing folders alone;
    /// only the version sync changes their contents.
    /// </summary>
    private static void EnsureUserPresetFiles(string electronDataPath, string userDatabasePath)
    {
        // Covers an empty or whitespace value; a null variable never reaches here, because
        // AddMonolithDbContext has already passed it to Path.Combine.
        if (string.IsNullOrWhiteSpace(electronDataPath))
        {
            Console.WriteLine("ELECTRON_USER_DATA is not set; skip copying preset files.");
            return;
        }

        var templatePresetPath = Path.Combine(electronDataPath, "Templates", "Presets");
        var defaultPresetPath = Path.Combine(electronDataPath, "UserData", "Default", "Presets");
        EnsurePresetDirectory(templatePresetPath, defaultPresetPath);

        var currentCloudUserId = ReadCurrentCloudUserId(userDatabasePath);
        if (!string.IsNullOrWhiteSpace(currentCloudUserId))
        {
            // The folder name is the CloudUserId exactly as stored, giving
            // UserData/<CloudUserId>/Presets.
            var currentUserPresetPath = Path.Combine(electronDataPath, "UserData", currentCloudUserId, "Presets");
            EnsurePresetDirectory(templatePresetPath, currentUserPresetPath);
        }

        // This visits both folders above again, plus every other direct subfolder of UserData.
        EnsurePresetVersions(templatePresetPath, Path.Combine(electronDataPath, "UserData"));
    }

    /// <summary>
    /// Picks one row from MonolithUsers: first a user with a non-empty Token, then one with a
    /// non-empty RefreshToken. Rows tied on both flags come back in whatever order SQLite returns.
    /// A missing file gives null, and so does any exception, which is logged first.
    /// </summary>
    private static string? ReadCurrentCloudUserId(string userDatabasePath)
    {
        if (string.IsNullOrWhiteSpace(userDatabasePath) || !File.Exists(userDatabasePath))
        {
            return null;
        }

        try
        {
            using var connection = new SqliteConnection($"Data Source={userDatabasePath};Cache=Shared");
            connection.Open();
            using var command = connection.CreateCommand();
            command.CommandText = @"
                    SELECT CloudUserId
                    FROM MonolithUsers
                    ORDER BY CASE WHEN IFNULL(Token, '') <> '' THEN 1 ELSE 0 END DESC,
                             CASE WHEN IFNULL(RefreshToken, '') <> '' THEN 1 ELSE 0 END DESC
                    LIMIT 1;";
            // ExecuteScalar gives null when there are no rows and DBNull for a NULL column, whose
            // ToString is empty, so both become null through the whitespace check.
            var userId = command.ExecuteScalar()?.ToString();
            return string.IsNullOrWhiteSpace(userId) ? null : userId;
        }
        catch (Exception ex)
        {
            Console.WriteLine($"Failed to resolve current CloudUserId from '{userDatabasePath}': {ex.Message}");
            return null;
        }
    }

    /// <summary>
    /// Seeds a preset folder only when it does not exist yet; an existing folder, even an empty
    /// one, is never filled here. Every top-level template file except manifest.json is copied,
    /// whatever its extension, without overwriting. A file that fails to copy is logged and
    /// skipped, and the closing log line is written regardless.
    /// </summary>
    private static void EnsurePresetDirectory(string templatePresetPath, string targetPresetPath)
    {
        if (Directory.Exists(targetPresetPath))
        {
            Console.WriteLine($"User preset directory already exists at {targetPresetPath}, skipping template copy.");
            return;
        }

        // Without a template the folder is still created, so the version sync afterwards finds it.
        if (!Directory.Exists(templatePresetPath))
        {
            Console.WriteLine($"Template preset directory not found at {templatePresetPath}; creating empty user preset directory instead.");
            Directory.CreateDirectory(targetPresetPath);
            return;
        }

        Directory.CreateDirectory(targetPresetPath);
        foreach (var sourceFile in Directory.GetFiles(templatePresetPath).Where(path =>
                     !string.Equals(Path.GetFileName(path), "manifest.json", StringComparison.OrdinalIgnoreCase)))
        {
            var destinationFile = Path.Combine(targetPresetPath, Path.GetFileName(sourceFile));
            try
            {
                File.Copy(sourceFile, destinationFile, overwrite: false);
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Failed to copy preset file '{sourceFile}' to '{destinationFile}': {ex.Message}");
            }
        }

        Console.WriteLine($"Copied preset files from {templatePresetPath} to {targetPresetPath}.");
    }

    /// <summary>
    /// Without a valid manifest, no folder is versioned at all. The targets are the Presets folder
    /// under every direct subfolder of UserData, plus Default/Presets even when Default does not
    /// exist yet; Distinct drops the repeat, e.g. subfolders Default and u1 give Default/Presets
    /// and u1/Presets.
    /// </summary>
    private static void EnsurePresetVersions(string templatePresetPath, string userDataPath)
    {
        var manifest = ReadPresetManifest(templatePresetPath);
        if (manifest is null)
        {
            return;
        }

        // Created so that GetDirectories does not throw DirectoryNotFoundException when UserData
        // is missing.
        Directory.CreateDirectory(userDataPath);
        var presetTargets = Directory.GetDirectories(userDataPath)
            .Select(path => Path.Combine(path, "Presets"))
            .Append(Path.Combine(userDataPath, "Default", "Presets"))
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToList();

        foreach (var targetPresetPath in presetTargets)
        {
            // Seeding runs before the version check, so a new folder gets the template files
            // first. With no state file, it then runs every upgrade step from version 1.
            EnsurePresetDirectory(templatePresetPath, targetPresetPath);
            EnsurePresetVersion(templatePresetPath, targetPresetPath, manifest);
        }
    }
    
    /// <summary>
    /// Returns null, which turns off version syncing, when the file is missing, unreadable,
    /// malformed or has a PresetVersion of zero or less. Property names bind case-insensitively, so
    /// presetVersion and PresetVersion both work. A missing Tables becomes an empty array, so
    /// upgrade steps still add missing files and normalize materials.
    /// </summary>
    private static PresetManifest? ReadPresetManifest(string templatePresetPath)
    {
        var manifestPath = Path.Combine(templatePresetPath, "manifest.json");
        if (!File.Exists(manifestPath))
        {
            Console.WriteLine($"Preset manifest not found at {manifestPath}; skip preset version check.");
            return null;
        }

        try
        {
            var manifest = JsonSerializer.Deserialize<PresetManifest>(
                File.ReadAllText(manifestPath),
                new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
            if (manifest is null || manifest.PresetVersion <= 0)
            {
                Console.WriteLine($"Preset manifest at {manifestPath} is invalid; skip preset version check.");
                return null;
            }

            manifest.Tables ??= new JsonArray();
            return manifest;
        }
        catch (Exception ex)
        {
            Console.WriteLine($"Failed to read preset manifest '{manifestPath}': {ex.Message}");
            return null;
        }
    }

    /// <summary>
    /// Replays one step per version, from the stored version up to the manifest's. E.g. a state of
    /// 2 and a manifest of 4 run steps 3 and 4, writing the state after each; a stored version of 0
    /// or below starts at 1. The first failing step is logged and ends the loop, so the state keeps
    /// the last completed version and the next start retries from there.
    /// </summary>
    private static void EnsurePresetVersion(
        string templatePresetPath,
        string targetPresetPath,
        PresetManifest manifest)
    {
        // A missing folder is skipped without writing a state file.
        if (!Directory.Exists(targetPresetPath))
        {
            return;
        }

        var statePath = ResolvePresetStatePath(targetPresetPath);
        var currentVersion = ReadPresetStateVersion(statePath);
        Console.WriteLine($"Preset sync check: stateVersion={currentVersion}, manifestVersion={manifest.PresetVersion}, presetPath={targetPresetPath}");
        if (currentVersion >= manifest.PresetVersion)
        {
            return;
        }

        for (var version = Math.Max(currentVersion + 1, 1); version <= manifest.PresetVersion; version++)
        {
            try
            {
                Console.WriteLine($"Preset upgrade start: targetPath={targetPresetPath}, fromVersion={version - 1}, toVersion={version}");
                ApplyPresetUpgradeStep(
                    templatePresetPath,
                    targetPresetPath,
                    manifest,
                    version);
                // Written after each successful step, not once at the end, so a later failure
                // keeps the earlier progress.
                WritePresetStateVersion(statePath, version);
                Console.WriteLine($"Preset upgrade success: targetPath={targetPresetPath}, toVersion={version}");
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Preset upgrade failed: targetPath={targetPresetPath}, fromVersion={version - 1}, toVersion={version}, error={ex}");
                break;
            }
        }
    }

    /// <summary>
    /// targetVersion only labels the error messages. Every step does the same three things against
    /// the current template, in order: add missing files, sync each named table, then normalize
    /// ProfileMaterials.json. Normalizing last means rows just copied from the template are
    /// normalized too. Each phase's exception is wrapped with the step and phase name for the
    /// caller's log.
    /// </summary>
    private static void ApplyPresetUpgradeStep(
        string templatePresetPath,
        string targetPresetPath,
        PresetManifest manifest,
        int targetVersion)
    {
        try
        {
            EnsureMissingPresetFiles(templatePresetPath, targetPresetPath);
        }
        catch (Exception ex)
        {
            throw new InvalidOperationException(
                $"Step to v{targetVersion}: EnsureMissingPresetFiles failed for '{targetPresetPath}'.",
                ex);
        }

        // Entries with a blank name are skipped. The first table that throws ends the step, and
        // tables synced before it stay rewritten on disk.
        foreach (var table in GetPresetTables(manifest).Where(table => !string.IsNullOrWhiteSpace(table.Name)))
        {
            try
            {
                SyncPresetTable(templatePresetPath, targetPresetPath, table);
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException(
                    $"Step to v{targetVersion}: SyncPresetTable failed for table '{table.Name}' in '{targetPresetPath}'.",
                    ex);
            }
        }

        try
        {
            NormalizePresetProfileMaterials(targetPresetPath);
        }
        catch (Exception ex)
        {
            throw new InvalidOperationException(
                $"Step to v{targetVersion}: NormalizePresetProfileMaterials failed for '{targetPresetPath}'.",
                ex);
        }
    }

    /// <summary>
    /// Overwrites the whole state file with ApPresetVersion and a UTC timestamp. When the resolved
    /// path is an alias name, that alias file is rewritten in this format and keeps being read on
    /// later starts while .preset-state.json is absent.
    /// </summary>
    private static void WritePresetStateVersion(string statePath, int version)
    {
        var state = new PresetState
        {
            ApPresetVersion = version,
            UpdatedAt = DateTimeOffset.UtcNow,
        };
        File.WriteAllText(
            statePath,
            JsonSerializer.Serialize(state, new JsonSerializerOptions { WriteIndented = false }));
    }

    /// <summary>
    /// Unlike the seeding copy, this one runs on existing folders, takes only top-level *.json
    /// files and skips names already present, so files a user changed are never replaced. Copy
    /// failures are only logged, so this phase throws only from the directory calls.
    /// </summary>
    private static void EnsureMissingPresetFiles(string templatePresetPath, string targetPresetPath)
    {
        if (!Directory.Exists(templatePresetPath))
        {
            return;
        }

        Directory.CreateDirectory(targetPresetPath);
        foreach (var sourceFile in Directory.GetFiles(templatePresetPath, "*.json"))
        {
            var fileName = Path.GetFileName(sourceFile);
            if (string.Equals(fileName, "manifest.json", StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            var destinationFile = Path.Combine(targetPresetPath, fileName);
            if (File.Exists(destinationFile))
            {
                continue;
            }

            try
            {
                File.Copy(sourceFile, destinationFile, overwrite: false);
                Console.WriteLine($"Added missing preset template file '{destinationFile}'.");
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Failed to add preset template file '{destinationFile}': {ex.Message}");
            }
        }
    }

    /// <summary>
    /// Lookup order is .preset-state.json, then preset-state.json, then presetState.json. When none
    /// exists the dotted name is returned, so the first write creates it.
    /// </summary>
    private static string ResolvePresetStatePath(string targetPresetPath)
    {
        var statePath = Path.Combine(targetPresetPath, ".preset-state.json");
        if (File.Exists(statePath))
        {
            return statePath;
        }

        var aliases = new[]
        {
            Path.Combine(targetPresetPath, "preset-state.json"),
            Path.Combine(targetPresetPath, "presetState.json"),
        };

        foreach (var aliasPath in aliases)
        {
            if (File.Exists(aliasPath))
            {
                return aliasPath;
            }
        }

        return statePath;
    }

    /// <summary>
    /// A missing file gives 0, which makes every upgrade step run. Otherwise the current
    /// ApPresetVersion is used, bound case-insensitively. If it is absent or not positive, the file
    /// is parsed again for a top-level PresetVersion and then Version, matched case-sensitively.
    /// E.g. {"PresetVersion":3} yields 3 and {} yields 0; malformed JSON is logged and also yields
    /// 0.
    /// </summary>
    private static int ReadPresetStateVersion(string statePath)
    {
        if (!File.Exists(statePath))
        {
            return 0;
        }

        try
        {
            var state = JsonSerializer.Deserialize<PresetState>(
                File.ReadAllText(statePath),
                new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
            if (state?.ApPresetVersion > 0)
            {
                return state.ApPresetVersion;
            }

            // Legacy preset state.
            try
            {
                var root = JsonNode.Parse(File.ReadAllText(statePath)) as JsonObject;
                if (root is not null)
                {
                    if (root.TryGetPropertyValue("PresetVersion", out var legacyValue) && legacyValue is not null)
                    {
                        return legacyValue.GetValue<int>();
                    }

                    if (root.TryGetPropertyValue("Version", out var legacyVersionValue) && legacyVersionValue is not null)
                    {
                        return legacyVersionValue.GetValue<int>();
                    }
                }
            }
            catch
            {
                // Ignore and fallback below.
            }

            return 0;
        }
        catch (Exception ex)
        {
            Console.WriteLine($"Failed to read preset state '{statePath}': {ex.Message}");
            return 0;
        }
    }

    /// <summary>
    /// Merges template rows into the user's &lt;Name&gt;.json by Id. A target row that passes the
    /// table's filter and has its Id in the template is replaced in place by the template row.
    /// Every other target row is kept unchanged, and template rows with no match in the target are
    /// appended. E.g. target [A, U, B] and template {A', C} give [A', U, B, C], where U fails the
    /// filter as user data and B stays although the template no longer has it.
    /// </summary>
    private static void SyncPresetTable(string templatePresetPath, string targetPresetPath, PresetTable table)
    {
        var templateFile = Path.Combine(templatePresetPath, table.Name + ".json");
        if (!File.Exists(templateFile))
        {
            Console.WriteLine($"Preset template table not found at {templateFile}; skip.");
            return;
        }

        var targetFile = Path.Combine(targetPresetPath, table.Name + ".json");
        var templateRows = ReadJsonArray(templateFile);
        var targetRows = File.Exists(targetFile) ? ReadJsonArray(targetFile) : new JsonArray();
        // Only template rows that pass the same filter are eligible. Ids compare ignoring case, so
        // two eligible template rows whose Ids are equal or differ only in case make ToDictionary
        // throw and fail the step. An Id that is not a JSON string also throws, from
        // GetStringProperty.
        var templateRowsById = templateRows
            .OfType<JsonObject>()
            .Where(row => IsPresetRowMatch(row, table.Match))
            .Select(row => new { Id = GetStringProperty(row, "Id"), Row = row })
            .Where(row => !string.IsNullOrWhiteSpace(row.Id))
            .ToDictionary(row => row.Id!, row => row.Row, StringComparer.OrdinalIgnoreCase);

        // With no eligible template rows, the target file is left untouched and is not created.
        if (templateRowsById.Count == 0)
        {
            return;
        }

        var mergedRows = new JsonArray();
        var syncedIds = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var rowNode in targetRows)
        {
            if (rowNode is JsonObject targetRow &&
                IsPresetRowMatch(targetRow, table.Match) &&
                GetStringProperty(targetRow, "Id") is { } targetId &&
                templateRowsById.TryGetValue(targetId, out var templateRow))
            {
                // DeepClone is needed because a JsonNode that already belongs to the template or
                // target array cannot be added to a second parent. Two target rows with the same
                // Id each receive a copy, and syncedIds keeps that Id from being appended again.
                mergedRows.Add(templateRow.DeepClone());
                syncedIds.Add(targetId);
            }
            else
            {
                // Null entries and non-object entries are carried over as they are.
                mergedRows.Add(rowNode?.DeepClone());
            }
        }

        foreach (var (id, templateRow) in templateRowsById)
        {
            if (!syncedIds.Contains(id))
            {
                mergedRows.Add(templateRow.DeepClone());
            }
        }

        Directory.CreateDirectory(targetPresetPath);
        // The whole file is replaced, written without indentation.
        File.WriteAllText(targetFile, mergedRows.ToJsonString(new JsonSerializerOptions { WriteIndented = false }));
    }

    /// <summary>
    /// Makes each material row point at its profile group consistently. ProfileGroupId wins and is
    /// copied into ProfileId, or is filled from ProfileId when blank. ProfileGroupKey takes the Key
    /// of the matching ProfileGroups.json row, or the row's own ProfileKey when no group matches,
    /// and ProfileKey is then removed. E.g. {ProfileId:"p1", ProfileKey:7} with group {Id:"p1",
    /// Key:12} becomes {ProfileId:"p1", ProfileGroupId:"p1", ProfileGroupKey:12}.
    /// </summary>
    private static void NormalizePresetProfileMaterials(string targetPresetPath)
    {
        var materialsPath = Path.Combine(targetPresetPath, "ProfileMaterials.json");
        if (!File.Exists(materialsPath))
        {
            return;
        }

        var materials = ReadJsonArray(materialsPath);
        if (materials.Count == 0)
        {
            return;
        }

        var profileKeysById = ReadPresetKeyById(Path.Combine(targetPresetPath, "ProfileGroups.json"));
        var changed = false;
        foreach (var material in materials.OfType<JsonObject>())
        {
            var profileGroupId = GetStringProperty(material, "ProfileGroupId");
            var profileId = GetStringProperty(material, "ProfileId");
            if (string.IsNullOrWhiteSpace(profileGroupId) && !string.IsNullOrWhiteSpace(profileId))
            {
                material["ProfileGroupId"] = profileId;
                profileGroupId = profileId;
                changed = true;
            }

            if (!string.IsNullOrWhiteSpace(profileGroupId) &&
                !string.Equals(profileId, profileGroupId, StringComparison.OrdinalIgnoreCase))
            {
                material["ProfileId"] = profileGroupId;
                changed = true;
            }

            // A key from ProfileGroups.json takes precedence over the row's ProfileKey, which is
            // read here before it is removed below. A resolved key of zero or less, or none at
            // all, leaves ProfileGroupKey as it was.
            var expectedKey = TryGetIntProperty(material, "ProfileGroupKey");
            int? resolvedKey = !string.IsNullOrWhiteSpace(profileGroupId) &&
                               profileKeysById.TryGetValue(profileGroupId, out var profileKey)
                ? profileKey
                : TryGetIntProperty(material, "ProfileKey");
            if (resolvedKey is { } key && key > 0 && expectedKey != key)
            {
                material["ProfileGroupKey"] = key;
                changed = true;
            }

            if (material.Remove("ProfileKey"))
            {
                changed = true;
            }
        }

        // The file is written only when some row changed, so a normalized folder is not rewritten
        // on later steps.
        if (changed)
        {
            File.WriteAllText(
                materialsPath,
                materials.ToJsonString(new JsonSerializerOptions { WriteIndented = false }));
        }
    }
    
    /// <summary>
    /// Maps Id to an integer Key, with Ids compared ignoring case. Rows with a blank Id or a
    /// non-integer Key are skipped. For a repeated Id the last row's Key wins, and one summary line
    /// reports how many Ids repeated. A missing file gives an empty map, so normalization falls
    /// back to ProfileKey.
    /// </summary>
    private static Dictionary<string, int> ReadPresetKeyById(string path)
    {
        if (!File.Exists(path))
        {
            return new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        }

        var result = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        var duplicateIds = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var rows = ReadJsonArray(path);
        foreach (var row in rows.OfType<JsonObject>())
        {
            var id = GetStringProperty(row, "Id");
            var key = TryGetIntProperty(row, "Key");
            if (!string.IsNullOrWhiteSpace(id) && key is not null)
            {
                if (!result.TryAdd(id, key.Value))
                {
                    result[id] = key.Value;
                    duplicateIds.Add(id);
                }
            }
        }

        if (duplicateIds.Count > 0)
        {
            Console.WriteLine(
                $"Preset file '{path}' contains duplicate Id values " +
                $"({duplicateIds.Count}); latest Key value is used for each duplicate Id.");
        }

        return result;
    }

    /// <summary>
    /// Accepts two entry forms in the manifest's Tables. A bare string such as "Profiles" gets the
    /// default three-part filter. An object such as {"name":"Plastics","match":{"id":true}} is
    /// deserialized case-insensitively, and its match object replaces the default whole, so omitted
    /// flags are false: Plastics only requires an Id. An object without match gets the default;
    /// entries of any other kind are skipped.
    /// </summary>
    private static List<PresetTable> GetPresetTables(PresetManifest manifest)
    {
        var presetTables = new List<PresetTable>();
        if (manifest.Tables is null)
        {
            return presetTables;
        }

        foreach (var tableNode in manifest.Tables)
        {
            if (tableNode is JsonValue { } value && value.TryGetValue(out string? tableName))
            {
                presetTables.Add(new PresetTable
                {
                    Name = tableName,
                    Match = PresetTableMatch.DefaultAp(),
                });
                continue;
            }

            if (tableNode is JsonObject tableObject)
            {
                var table = JsonSerializer.Deserialize<PresetTable>(
                    tableObject,
                    new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
                if (table is not null)
                {
                    table.Match ??= PresetTableMatch.DefaultAp();
                    presetTables.Add(table);
                }
            }
        }

        return presetTables;
    }

    /// <summary>
    /// With the default filter a row must have an Id, a null or absent ProjectId, and
    /// IsBelmetoApproved equal to true. Any other row is treated as user data and never
    /// overwritten.
    /// </summary>
    private static bool IsPresetRowMatch(JsonObject row, PresetTableMatch? match)
    {
        match ??= PresetTableMatch.DefaultAp();

        // Each flag adds one filter. With all flags false every object row passes this check, but
        // rows without an Id are still dropped by the Id lookups in SyncPresetTable.
        if (match.Id && string.IsNullOrWhiteSpace(GetStringProperty(row, "Id")))
        {
            return false;
        }

        if (match.ProjectIdNull && !IsProjectIdNull(row))
        {
            return false;
        }

        if (match.IsBelmetoApproved && !IsBelmetoApproved(row))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Shape of Templates/Presets/manifest.json. PresetVersion is the target version for every
    /// preset folder. Tables stays a raw JsonArray because its entries can be strings or objects,
    /// which GetPresetTables resolves.
    /// </summary>
    private sealed class PresetManifest
    {
        public int PresetVersion { get; set; }
        public string? Strategy { get; set; }
        public JsonArray? Tables { get; set; }
    }

    /// <summary>
    /// One table to sync. Name is the file name without .json inside each preset folder, and Match
    /// is the row filter.
    /// </summary>
    private sealed class PresetTable
    {
        public string Name { get; set; } = string.Empty;
        public PresetTableMatch? Match { get; set; }
    }

    /// <summary>
    /// Row filter flags read by IsPresetRowMatch; DefaultAp turns all three on.
    /// </summary>
    private sealed class PresetTableMatch
    {
        public bool Id { get; set; }
        public bool ProjectIdNull { get; set; }
        public bool IsBelmetoApproved { get; set; }

        public static PresetTableMatch DefaultAp() =>
            new() { Id = true, ProjectIdNull = true, IsBelmetoApproved = true };
    }

    /// <summary>
    /// Content of each folder's state file: the last completed upgrade version and when it was
    /// written.
    /// </summary>
    private sealed class PresetState
    {
        public int ApPresetVersion { get; set; }
        public DateTimeOffset UpdatedAt { get; set; }
    }

    /// <summary>
    /// Reads and parses the whole file. Malformed JSON raises JsonException, and any other root,
    /// such as an object, raises InvalidOperationException; either one ends the current upgrade
    /// step.
    /// </summary>
    private static JsonArray ReadJsonArray(string path)
    {
        if (JsonNode.Parse(File.ReadAllText(path)) is JsonArray array)
        {
            return array;
        }

        throw new InvalidOperationException($"Preset file '{path}' must contain a JSON array.");
    }

    /// <summary>
    /// Only a JSON boolean counts; a missing, null or non-boolean value is treated as not approved.
    /// </summary>
    private static bool IsBelmetoApproved(JsonObject row)
    {
        if (row.TryGetPropertyValue("IsBelmetoApproved", out var value) &&
            value is JsonValue jsonValue &&
            jsonValue.TryGetValue<bool>(out var approved))
        {
            return approved;
        }

        return false;
    }

    /// <summary>
    /// An absent property and JSON null both count as null; an empty string does not.
    /// </summary>
    private static bool IsProjectIdNull(JsonObject row)
    {
        return !row.TryGetPropertyValue("ProjectId", out var value) || value is null;
    }

    /// <summary>
    /// Returns null for an absent property or JSON null; a present non-string value, such as a
    /// numeric Id, makes GetValue throw instead.
    /// </summary>
    private static string? GetStringProperty(JsonObject row, string propertyName)
    {
        return row.TryGetPropertyValue(propertyName, out var value) && value is not null
            ? value.GetValue<string>()
            : null;
    }

    /// <summary>
    /// Returns null instead of throwing for any value GetValue&lt;int&gt; rejects, such as a
    /// string, a fraction or a number outside the int range.
    /// </summary>
    private static int? TryGetIntProperty(JsonObject row, string propertyName)
    {
        if (!row.TryGetPropertyValue(propertyName, out var value) || value is null)
        {
            return null;
        }

        try
        {
            return value.GetValue<int>();
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Reads the version stored in the source database with OldDbHelper.GetDbVersion. It then gives
    /// that number and an open target connection to Aura2MigrationHelper.CheckMigrationUpgrade,
    /// where any upgrade work happens. No exception is caught here.
    /// </summary>
    private static void UpdateGradeDatabase(string sourceConnectionString, string targetConnectionString)
    {
        // DB version
        int originalVersion = 0;
        // The source gets its own connection, used only to read the version and disposed before
        // the target is opened.
        using (var sourceConnection = new SqliteConnection(sourceConnectionString))
        {
            using var command = sourceConnection.CreateCommand();
            sourceConnection.Open();
            originalVersion = OldDbHelper.GetDbVersion(command);
        } 

        // Check for migrations between old and new versions
        using (var targetConnection = new SqliteConnection(targetConnectionString))
        {
            targetConnection.Open();
            if (!Aura2MigrationHelper.CheckMigrationUpgrade(
                    targetConnection,
                    originalVersion)) {
                targetConnection.Close();
                return;
            }

            targetConnection.Close();
        }
    }

    private static void EnsureSourceColumns(string targetConnectionString, string tableName)
    {
        using var targetConnection = new SqliteConnection(targetConnectionString);
        targetConnection.Open();

        var quotedTableName = "\"" + tableName?.Replace("\"", "\"\"") + "\"";

        using var checkCommand = targetConnection.CreateCommand();
        checkCommand.CommandText = $"PRAGMA table_info({quotedTableName});";
        bool hasSourceType = false;
        bool hasSourceProjectId = false;

        using (var reader = checkCommand.ExecuteReader())
        {
            while (reader.Read())
            {
                var columnName = reader["name"]?.ToString();
                if (string.Equals(columnName, "SourceType", StringComparison.OrdinalIgnoreCase))
                {
                    hasSourceType = true;
                }

                if (string.Equals(columnName, "SourceProjectId", StringComparison.OrdinalIgnoreCase))
                {
                    hasSourceProjectId = true;
                }
            }
        }

        if (!hasSourceType)
        {
            using var alterCommand = targetConnection.CreateCommand();
            // SQLite allows ADD COLUMN with NOT NULL only when a non-null default is given;
            // DEFAULT 0 also fills the existing rows.
            alterCommand.CommandText = $"ALTER TABLE {quotedTableName} ADD COLUMN SourceType INTEGER NOT NULL DEFAULT 0;";
            alterCommand.ExecuteNonQuery();
        }

        if (!hasSourceProjectId)
        {
            using var alterCommand = targetConnection.CreateCommand();
            alterCommand.CommandText = $"ALTER TABLE {quotedTableName} ADD COLUMN SourceProjectId TEXT NULL;";
            alterCommand.ExecuteNonQuery();
        }
    }

    private static int GetMonolithVersion(SqliteCommand command)
    {
        try
        {
            command.CommandText = "PRAGMA user_version";
            var reader = command.ExecuteReader();
            reader.Read();
            var version = int.Parse(reader["user_version"].ToString()!);
            reader.Close();
            return version;
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine(ex.ToString());
            return -1;
        }
    }
}
