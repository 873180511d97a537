using System.Data.Common;
using Aura.DB.DbContext;
using Aura.DB.Migrations;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace Aura.Monolith.Infrastructure.Services;

public class SettingsMigrationService : IHostedService
{
    private readonly IServiceScopeFactory _serviceScopeFactory;
    private readonly Aura.DB.DbConnection _dbConnectionSettings;

    /// <summary>
    /// 생성자
    /// </summary>
    public SettingsMigrationService(
        IConfiguration configuration,
        IServiceScopeFactory serviceScopeFactory)
    {
        _serviceScopeFactory = serviceScopeFactory;
        _dbConnectionSettings = new Aura.DB.DbConnection();
        configuration.GetSection("DbConnection").Bind(_dbConnectionSettings);
    }

    public async Task StartAsync(CancellationToken cancellationToken)
    {
        using var scope = _serviceScopeFactory.CreateScope();

        var auraContext = scope.ServiceProvider.GetRequiredService<AuraDbContext>();
        await SettingsDatabaseMigrationEntry.UpgradeAsync(auraContext, cancellationToken);

        var userDataPath = Environment.GetEnvironmentVariable("ELECTRON_USER_DATA");
        if (string.IsNullOrWhiteSpace(userDataPath))
        {
            throw new InvalidOperationException("ELECTRON_USER_DATA is not set.");
        }

        var databasePath = Path.Combine(userDataPath, "Database", "User.db");
        if (!File.Exists(databasePath))
        {
            throw new FileNotFoundException("The writable user database was not found.", databasePath);
        }

        await using var monolithConnection = new SqliteConnection($"Data Source={databasePath};Cache=Shared");
        await SettingsDatabaseMigrationEntry.EnsureLateralCellColumnsAsync(monolithConnection, cancellationToken);
    }

    public Task StopAsync(CancellationToken cancellationToken)
    {
        return Task.CompletedTask;
    }
}
