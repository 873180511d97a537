using Aura.DB.DbContext;
using Aura.DB.Migrations;
using Aura.DB.OldMigrations;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Entitites;
using Microsoft.Data.Sqlite;
using System.Text.Json;
using System.Text.Json.Nodes;
using Aura.Models.Entities.TypedProfiles;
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

        // The local user the host signs every request in as ships before any cloud token exists.
        Assert.Null(identity.MonolithUsers.AsNoTracking().Single(a => a.Id == Guid.Empty).Token);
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
    public async Task Settings_upgrade_adds_and_renames_the_columns_of_an_older_database()
    {
        var path = Copy("aura3/data/settings.db");
        Execute(path, "ALTER TABLE Profiles DROP COLUMN ClassicSupportBrimWidth; ALTER TABLE Profiles DROP COLUMN ClassicSupportAutoBrimOver;" +
                      "UPDATE Profiles SET TopMostSkinInfillExtendIntoPerimeterRatio = 7; ALTER TABLE Profiles DROP COLUMN TopMostSkinInfillExtension;" +
                      "ALTER TABLE Profiles RENAME COLUMN TopMostSkinInfillExtendIntoPerimeterRatio TO TopMostSkinInfillExtension;");
        for (var run = 0; run < 2; run++)
        {
            using var settings = Open<AuraDbContext>(path);
            await SettingsDatabaseMigrationEntry.UpgradeAsync(settings, CancellationToken.None);
            AssertServes(settings);
            var profile = settings.Profiles.Single();
            Assert.Equal((0.0, 7.0), (profile.ClassicSupportBrimWidth, profile.TopMostSkinInfillExtendIntoPerimeterRatio));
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

    /// <summary>
    /// The preset templates in the shape the start-up seeding reads: a manifest with a version and
    /// its tables, each table a JSON array whose approved rows carry a text Id and no project, the
    /// materials keyed to their group, and the typed tables read as the typed profile entities.
    /// </summary>
    [Fact]
    public void Preset_templates_hold_one_approved_row_per_table()
    {
        var presets = Path.Combine(Shipped, "Templates", "Presets");
        var manifest = JsonNode.Parse(File.ReadAllText(Path.Combine(presets, "manifest.json")))!;
        Assert.True(manifest["PresetVersion"]!.GetValue<int>() > 0);
        JsonArray Table(string name) => JsonNode.Parse(File.ReadAllText(Path.Combine(presets, name + ".json")))!.AsArray();
        foreach (var name in manifest["Tables"]!.AsArray().Select(t => t!.GetValue<string>()))
        {
            var row = Assert.Single(Table(name))!.AsObject();
            Assert.False(string.IsNullOrWhiteSpace(row["Id"]!.GetValue<string>()));
            Assert.Null(row["ProjectId"]);
        }

        var group = Table("ProfileGroups")[0]!;
        Assert.True(group["IsBelmetoApproved"]!.GetValue<bool>());
        var material = Table("ProfileMaterials")[0]!;
        Assert.Equal((group["Id"]!.GetValue<string>(), group["Key"]!.GetValue<int>()),
            (material["ProfileGroupId"]!.GetValue<string>(), material["ProfileGroupKey"]!.GetValue<int>()));

        var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
        (string Table, Type Row)[] stored =
        [
            ("Plastics", typeof(Plastic)), ("Composites", typeof(Composite)),
            ("ExtruderPs", typeof(ExtruderP)), ("ExtruderCs", typeof(ExtruderC)),
            ("Slots", typeof(Slot)), ("PrinterProperties", typeof(PrinterProperties)),
            ("Profiles", typeof(Profile)), ("ProfileGroups", typeof(ProfileGroup)),
            ("ProfileMaterials", typeof(ProfileMaterial)),
            ("SettingsSets", typeof(SettingSet)), ("SlotExtruderMaterials", typeof(SlotExtruderMaterialEntity)),
        ];
        foreach (var (table, row) in stored)
        {
            var read = (IScopedEntity)Table(table)[0].Deserialize(row, options)!;
            Assert.Equal((Guid.Parse(Table(table)[0]!["Id"]!.GetValue<string>()), Guid.Empty, null), (read.Id, read.CompanyId, read.ProjectId));
        }

        ProfileBaseEntity[] typed =
        [
            Table("SpeedyProfiles").Deserialize<List<SpeedyProfileEntity>>(options)!.Single(),
            Table("ReinForcedProfiles").Deserialize<List<ReinForcedProfileEntity>>(options)!.Single(),
            Table("FortifiedProfiles").Deserialize<List<FortifiedProfileEntity>>(options)!.Single(),
        ];
        Assert.All(typed, p => Assert.Equal((Guid.Parse(group["Id"]!.GetValue<string>()), true), (p.ProfileGroupId!.Value, p.IsBelmetoApproved)));
        Assert.Equal(["Speedy", "ReinForced", "Fortified"], typed.Select(p => p.PrintMode));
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

    [Fact]
    public void Upgrade_to_6_keeps_each_rule_and_passes_over_a_layer_index_without_one()
    {
        var path = Path.Combine(_folder, "project.db");
        string[] shared = ["Inset0Count", "InsetXPCount", "GenerateFiberPerimeters", "InsetFOuterCount", "InsetFInnerCount",
            "InsetXPOuterWithFiberCount", "InsetXPInnerWithFiberCount", "GenerateFiberInfill", "InfillFType", "InfillFRhombicFillDensity",
            "InfillFRhombicFirstRibAngle", "InfillFRhombicSecondRibAngle", "InfillFAnisogridFillDensity", "InfillFAnisogridFillAngle",
            "InfillFAnisogridRibsAngle", "InfillFIsogridFillDensity", "InfillFIsogridFillAngle", "InfillFSolidAngleList",
            "InfillPCellularFillDensity", "InfillPCellularFillType", "InfillPCellularFillAngle", "InfillPCellularFillAngleStep"];
        string Rule(IEnumerable<string> names) => "GUID, ParentGUID, " + string.Join(", ", names.Select(n => $"{n} DEFAULT 0, {n}Over"));
        Execute(path, "CREATE TABLE EntityWithLayupData (GUID); CREATE TABLE MaskDataLayerIndex (GUID, ParentGUID, LayerIndex); " +
                      "CREATE TABLE MaskData (GUID, ParentGUID, Priority, ModelName, ModelType, Model); " +
                      $"CREATE TABLE MaskRule ({Rule(["MaskType", "InfillSBottomTopLayerCount", .. shared])}); " +
                      "CREATE TABLE LayupDataLayerIndex (GUID, ParentGUID, LayerIndex); " +
                      $"CREATE TABLE RegionData (GUID, ParentGUID, StartHeightMM, EndHeightMM, Priority); CREATE TABLE LayupRule ({Rule(shared)}); " +
                      "INSERT INTO MaskDataLayerIndex VALUES ('L1', 'E', 3), ('L2', 'E', 4); INSERT INTO MaskData (GUID, ParentGUID) VALUES ('D1', 'L1'); " +
                      "INSERT INTO MaskRule (GUID, ParentGUID) VALUES ('R1', 'D1'); INSERT INTO LayupDataLayerIndex VALUES ('L3', 'E', 5);");

        using var connection = new SqliteConnection("Data Source=" + path + ";Pooling=False");
        connection.Open();
        using var command = connection.CreateCommand();
        command.CommandText = "PRAGMA foreign_keys = false;";
        command.ExecuteNonQuery();
        var version = 5;
        Assert.True(Migration5_6.Up(ref version, command));
        using var check = connection.CreateCommand();
        check.CommandText = "SELECT group_concat(GUID || ParentGUID || LayerIndex) FROM MaskRule";
        Assert.Equal("R1E3", check.ExecuteScalar());
    }

    public void Dispose()
    {
        SqliteConnection.ClearAllPools();
        try { Directory.Delete(_folder, true); } catch (IOException) { }
    }
}
