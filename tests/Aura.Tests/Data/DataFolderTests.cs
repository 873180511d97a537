using Aura.DB.DbContext;
using Aura.DB.Migrations;
using Aura.DB.OldMigrations;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;

namespace Aura.Tests.Data;

/// <summary>
/// The shipped data folder (015_AuraMonolithAPI/UserData) against the code that reads it: every
/// table and column a context maps must exist, and User.db follows the upgrade chain.
/// </summary>
public class DataFolderTests : IDisposable
{
    private static readonly string Shipped = Path.Combine(AppContext.BaseDirectory, "UserData");
    private readonly string _folder = Directory.CreateTempSubdirectory("aura-data-").FullName;

    private string Copy(string relativePath)
    {
        var target = Path.Combine(_folder, Path.GetFileName(relativePath));
        File.Copy(Path.Combine(Shipped, relativePath), target);
        return target;
    }

    private static T Open<T>(string path) where T : DbContext =>
        (T)Activator.CreateInstance(typeof(T), new DbContextOptionsBuilder<T>().UseSqlite("Data Source=" + path)
            .ConfigureWarnings(warnings => warnings.Default(WarningBehavior.Log)).Options)!;

    /// <summary>Selects every mapped column of every mapped table; a missing one fails the query.</summary>
    private static void AssertServes(DbContext context)
    {
        using var connection = new SqliteConnection(context.Database.GetConnectionString());
        connection.Open();
        foreach (var entity in context.Model.GetEntityTypes().Where(e => e.GetTableName() != null))
        {
            var columns = entity.GetProperties().Select(p => "\"" + p.GetColumnName() + "\"");
            using var command = connection.CreateCommand();
            command.CommandText = $"SELECT {string.Join(", ", columns)} FROM \"{entity.GetTableName()}\" LIMIT 1;";
            command.ExecuteNonQuery();
        }
    }

    [Fact]
    public void User_database_serves_the_printing_and_identity_contexts()
    {
        var path = Copy("Database/Monolith.db");
        using var printing = Open<Aura.Printing.Infrastructure.Data.PrintingDbContext>(path);
        using var identity = Open<Aura.Identity.Infrastructure.Data.PrintingDbContext>(path);
        AssertServes(printing);
        AssertServes(identity);
        Assert.Equal(2, printing.PrinterModels.Count());
    }

    [Fact]
    public void Settings_database_serves_the_settings_context_with_its_default_rows()
    {
        using var settings = Open<AuraDbContext>(Copy("aura3/data/settings.db"));
        AssertServes(settings);
        Assert.Equal([1, 1, 1, 1, 1, 1, 1, 1, 1, 1], new[]
        {
            settings.Printers.Count(), settings.ExtruderPs.Count(), settings.ExtruderCs.Count(), settings.Slots.Count(),
            settings.Plastics.Count(), settings.Composites.Count(), settings.Profiles.Count(), settings.ProfileMaterials.Count(),
            settings.SlotExtruderMaterials.Count(), settings.SettingSets.Count(),
        });
    }

    private static void Execute(string path, string sql)
    {
        using var connection = new SqliteConnection("Data Source=" + path + ";Pooling=False");
        connection.Open();
        using var command = connection.CreateCommand();
        command.CommandText = sql;
        command.ExecuteNonQuery();
    }

    [Fact]
    public async Task Settings_upgrade_adds_the_columns_an_older_database_lacks()
    {
        var path = Copy("aura3/data/settings.db");
        Execute(path, "ALTER TABLE Profiles DROP COLUMN ClassicSupportBrimWidth; ALTER TABLE Profiles DROP COLUMN ClassicSupportAutoBrimOver;");
        for (var run = 0; run < 2; run++)
        {
            using var settings = Open<AuraDbContext>(path);
            await SettingsDatabaseMigrationEntry.UpgradeAsync(settings, CancellationToken.None);
            AssertServes(settings);
            Assert.Equal(0.0, settings.Profiles.Single().ClassicSupportBrimWidth);
        }
    }

    [Fact]
    public async Task Lateral_cell_columns_are_added_to_the_user_profiles_once()
    {
        var path = Copy("Database/Monolith.db");
        Execute(path, "ALTER TABLE Profiles DROP COLUMN InfillPCuboidalCellsHeightRatio;");
        for (var run = 0; run < 2; run++)
        {
            await using var connection = new SqliteConnection("Data Source=" + path + ";Pooling=False");
            await SettingsDatabaseMigrationEntry.EnsureLateralCellColumnsAsync(connection, CancellationToken.None);
        }

        await using var check = new SqliteConnection("Data Source=" + path + ";Pooling=False");
        check.Open();
        using var command = check.CreateCommand();
        command.CommandText = "SELECT dflt_value, \"notnull\" FROM pragma_table_info('Profiles') WHERE name = 'InfillPCuboidalCellsHeightRatio';";
        using var reader = command.ExecuteReader();
        Assert.True(reader.Read());
        Assert.Equal("1", reader.GetString(0));
        Assert.Equal(1L, reader.GetInt64(1));
    }

    private static int Version(SqliteConnection connection)
    {
        using var command = connection.CreateCommand();
        return OldDbHelper.GetDbVersion(command);
    }

    [Fact]
    public void Upgrade_reaches_the_shipped_version_and_refuses_a_newer_database()
    {
        using var connection = new SqliteConnection("Data Source=" + Copy("Database/Monolith.db") + ";Pooling=False");
        connection.Open();
        var shipped = Version(connection);
        Assert.Equal(29, shipped);
        Assert.True(Aura2MigrationHelper.CheckMigrationUpgrade(connection, shipped));

        using (var command = connection.CreateCommand())
        {
            command.CommandText = "PRAGMA user_version = 27;";
            command.ExecuteNonQuery();
        }
        Assert.True(Aura2MigrationHelper.CheckMigrationUpgrade(connection, shipped));
        Assert.Equal(29, Version(connection));

        Assert.False(Aura2MigrationHelper.CheckMigrationUpgrade(connection, 28));
        Assert.Equal(29, Version(connection));
    }

    public void Dispose()
    {
        SqliteConnection.ClearAllPools();
        try { Directory.Delete(_folder, true); } catch (IOException) { }
    }
}
