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
        (T)Activator.CreateInstance(typeof(T), new DbContextOptionsBuilder<T>().UseSqlite("Data Source=" + path).Options)!;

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
