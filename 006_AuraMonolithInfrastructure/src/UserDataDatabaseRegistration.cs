/*
 * Prepares a writable SQLite database and seeded user files, then registers the EF Core contexts
 * against that database. AddSeparatedUserDataDatabases reads two environment variables and finds
 * the bundled Monolith.db. It copies that database to User.db under the user data folder only when
 * User.db is absent, then runs the upgrade check on User.db using the bundled database's version.
 * MonolithDbContext and PrintingDbContext are both bound to User.db, and bundled folders are
 * copied additively. The method throws before registering anything if the user data variable is
 * empty or the bundled database is missing.
 */
namespace Aura.Monolith.Infrastructure;

using Aura.DB.OldMigrations;
using Aura.Monolith.Infrastructure.Data;
using Aura.Printing.Infrastructure.Data;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

public static class UserDataDatabaseRegistration
{
    public static IServiceCollection AddSeparatedUserDataDatabases(this IServiceCollection services)
    {
        string? userDataPath = Environment.GetEnvironmentVariable("ELECTRON_USER_DATA");

        if (string.IsNullOrWhiteSpace(userDataPath))
        {
            throw new InvalidOperationException("ELECTRON_USER_DATA is not set.");
        }

        string? backendResourcesPath = Environment.GetEnvironmentVariable("ELECTRON_BACKEND_RESOURCES");

        if (string.IsNullOrWhiteSpace(backendResourcesPath))
        {
            // Falls back to a resources folder two levels above the app's base directory; for
            // example, a base of /app/bin/net/ resolves to /app/resources.
            backendResourcesPath = Path.GetFullPath(
                Path.Combine(AppContext.BaseDirectory, "..", "..", "resources"));
        }

        string bundledDatabasePath = Path.Combine(backendResourcesPath, "Database", "Monolith.db");

        if (!File.Exists(bundledDatabasePath))
        {
            throw new FileNotFoundException(
                $"Bundled Monolith database was not found at {bundledDatabasePath}.",
                bundledDatabasePath);
        }

        string databaseDirectory = Path.Combine(userDataPath, "Database");
        Directory.CreateDirectory(databaseDirectory);

        string userDatabasePath = Path.Combine(databaseDirectory, "User.db");
        string bundledConnectionString = $"Data Source={bundledDatabasePath};Cache=Shared";
        string userConnectionString = $"Data Source={userDatabasePath};Cache=Shared";

        // The copy runs only on first use, so an existing User.db keeps its data and is brought
        // forward by the upgrade step instead of being overwritten.
        if (!File.Exists(userDatabasePath))
        {
            CopyDatabase(bundledConnectionString, userConnectionString);
        }

        // Must follow the copy, because opening a missing User.db here would create an empty file
        // instead of the bundled snapshot.
        UpgradeDatabase(bundledConnectionString, userConnectionString);

        RegisterDbContexts(services, userConnectionString);
        SeedWritableResources(backendResourcesPath, userDataPath);

        Console.WriteLine($"Bundled backend resources: {backendResourcesPath}");
        Console.WriteLine($"Writable backend user data: {userDataPath}");
        Console.WriteLine($"Writable user database: {userDatabasePath}");

        return services;
    }

    /// <summary>
    /// Initializes SQLite and copies a consistent database snapshot using the
    /// SQLite backup API.
    /// </summary>
    private static void CopyDatabase(string sourceConnectionString, string userConnectionString)
    {
        SQLitePCL.Batteries_V2.Init();

        using var sourceConnection = new SqliteConnection(sourceConnectionString);
        using var userConnection = new SqliteConnection(userConnectionString);

        sourceConnection.Open();
        // With the default open mode, this creates User.db if it does not exist yet, giving the
        // backup a destination file.
        userConnection.Open();

        sourceConnection.BackupDatabase(userConnection);
    }

    private static void UpgradeDatabase(string sourceConnectionString, string userConnectionString)
    {
        int dbVersion;

        using (var sourceConnection = new SqliteConnection(sourceConnectionString))
        using (var sourceCommand = sourceConnection.CreateCommand())
        {
            sourceConnection.Open();
            // The version comes from the bundled database, not from User.db, and is passed along
            // with the open user connection to the migration check.
            dbVersion = OldDbHelper.GetDbVersion(sourceCommand);
        }

        using var userConnection = new SqliteConnection(userConnectionString);

        userConnection.Open();
        Aura2MigrationHelper.CheckMigrationUpgrade(userConnection, dbVersion);
    }

    private static void RegisterDbContexts(
        IServiceCollection services,
        string userConnectionString)
    {
        // Both contexts share the single User.db connection string. Options are scoped, so
        // ConfigureDb runs in each new scope, and each scope gets its own interceptor and logger
        // factory.
        services.AddDbContext<MonolithDbContext>(
            options => ConfigureDb(options, userConnectionString),
            ServiceLifetime.Scoped,
            ServiceLifetime.Scoped);

        services.AddDbContext<PrintingDbContext>(
            options => ConfigureDb(options, userConnectionString),
            ServiceLifetime.Scoped,
            ServiceLifetime.Scoped);
    }

    private static void ConfigureDb(
        DbContextOptionsBuilder options,
        string connectionString)
    {
        // Sensitive data logging writes parameter values to the logs, and every EF warning is
        // logged by default rather than thrown.
        options
            .UseSqlite(connectionString)
            .EnableDetailedErrors(true)
            .EnableSensitiveDataLogging(true)
            .ConfigureWarnings(warnings =>
                warnings.Default(WarningBehavior.Log))
            .AddInterceptors(new InsertDataLoggerInterceptor())
            .UseLoggerFactory(new NLog.Extensions.Logging.NLogLoggerFactory());
    }

    private static void SeedWritableResources(
        string backendResourcesPath,
        string userDataPath)
    {
       // Presets are taken from Templates/Presets in the bundle but land under
       // UserData/Default/Presets in the user data folder.
       CopyDirectoryIfMissing(Path.Combine(backendResourcesPath, "aura3"),Path.Combine(userDataPath, "aura3"));
       CopyDirectoryIfMissing(Path.Combine(backendResourcesPath, "Templates", "Presets"),Path.Combine(userDataPath, "UserData", "Default", "Presets"));
    }

    /// <summary>
    /// Seeding should be additive: preserve existing user files and only provide
    /// bundled files that do not already exist in the AppData copy.
    /// </summary>
    private static void CopyDirectoryIfMissing(
        string sourceDirectory,
        string targetDirectory)
    {
        // A missing bundled folder seeds nothing and raises no error.
        if (!Directory.Exists(sourceDirectory))
        {
            return;
        }

        foreach (string sourceFilePath in Directory.EnumerateFiles(
                     sourceDirectory,
                     "*",
                     SearchOption.AllDirectories))
        {
            // For example, source /r/aura3 with file /r/aura3/a/b.json gives a/b.json, which is
            // copied to the target's a/b.json after folder a is created.
            string relativePath =
                Path.GetRelativePath(sourceDirectory, sourceFilePath);

            string targetFilePath =
                Path.Combine(targetDirectory, relativePath);

            if (File.Exists(targetFilePath))
            {
                continue;
            }

            string targetFileDirectory =
                Path.GetDirectoryName(targetFilePath)!;

            Directory.CreateDirectory(targetFileDirectory);

            File.Copy(sourceFilePath, targetFilePath);
        }
    }
}
