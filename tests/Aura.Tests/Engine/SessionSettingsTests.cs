using System.Data.SQLite;
using System.Drawing;
using Aura2.Settings.Material;
using Aura2.Settings.Memento;
using Aura2.Aura.Models.Enums;
using Aura2.SettingsDB.Factory;
using Aura2.SettingsDB.Migration;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Settings.Profile;
using Aura2.SettingsDB.ValueGeneric;
using Newtonsoft.Json;
using Edition = Aura2.LM.Enums.Edition;

namespace Aura.Tests.Engine;

public class SessionSettingsTests
{
    // Settings built through their row or flag constructors read the licence edition, a hidden
    // constant; these are built bare, the slot given its index directly.
    private sealed class Slot : SlotSettings
    {
        public Slot(int index) => (SlotIndex, SlotType) = (new ValueMaxMin<int>(index), new ValueSimple<SlotType>(default));
    }

    private static SEMModel Sem(int slotIndex, IExtruder extruder, IMaterial material) =>
        new(new SlotExtruderMaterialSetting(), new Slot(slotIndex), extruder, material);

    [Fact]
    public void Session_set_builds_one_slot_per_material_and_finds_each_role_by_its_model()
    {
        var plasticA = Sem(0, new ExtruderPSettings(), new PlasticSettings());
        var plasticB = Sem(1, new ExtruderPSettings(), new PlasticSettings());
        var composite = Sem(2, new ExtruderCSettings(), new CompositeSettings());
        var model = new SessionModel(new PrinterSettings(), new ProfileSettings(),
            plasticA, plasticA, plasticB, null, plasticB, null, plasticA, null, composite, composite);

        var set = SessionSetFactory.GetSessionSet(model, Edition.OPEN, PrintModes.FORTIFIED);

        Assert.Equal(2, set.CurrentSessionPSEMs.Count);
        Assert.Single(set.CurrentSessionCSEMs);
        Assert.Same(set.Inset0Slot, set.InsetPlasticSlot);
        Assert.Same(set.InfillSolidSlot, set.SupportSlot);
        Assert.NotSame(set.Inset0Slot, set.InfillSolidSlot);
        Assert.Null(set.SkirtSlot);
        Assert.Same(set.InsetFiberSlot, set.InfillFiberSlot);
        Assert.Equal((0, 1, 2), (set.Inset0Slot.SlotIndex, set.SupportSlot.SlotIndex, set.InsetFiberSlot.SlotIndex));
        Assert.Equal(PrintModes.FORTIFIED, set.CurrentSliceType);
    }

    private static (int version, bool ok, List<string> columns) MigrateTo11(string profileColumns)
    {
        var path = Path.Combine(Path.GetTempPath(), $"settings-{Guid.NewGuid():N}.db");
        using var connection = new SQLiteConnection($"Data Source={path};Pooling=False");
        connection.Open();
        using var command = connection.CreateCommand();
        command.CommandText = $"CREATE TABLE Layup (Name VARCHAR); CREATE TABLE Profile ({profileColumns}); " +
                              "CREATE TABLE ProfileL1X4CInfillFiber (Name VARCHAR);";
        command.ExecuteNonQuery();

        var version = 10;
        var ok = Migration10_11.Up(ref version, command);

        command.Transaction = null;
        command.CommandText = "SELECT name FROM pragma_table_info('Profile') UNION ALL SELECT name FROM pragma_table_info('Layup')";
        var columns = new List<string>();
        using (var reader = command.ExecuteReader())
            while (reader.Read()) columns.Add(reader.GetString(0));
        return (version, ok, columns);
    }

    [Fact]
    public void Migration_step_adds_its_columns_once_and_rolls_back_whole_on_failure()
    {
        var fresh = MigrateTo11("Name VARCHAR");
        Assert.Equal((11, true), (fresh.version, fresh.ok));
        Assert.Equal(["Name", "ProfileDescI18n", "Level", "Name", "Density"], fresh.columns);

        var again = MigrateTo11("Name VARCHAR, ProfileDescI18n VARCHAR, Level SMALLINT");
        Assert.Equal((11, true), (again.version, again.ok));

        var broken = MigrateTo11("Name VARCHAR, Level SMALLINT");
        Assert.Equal((10, false), (broken.version, broken.ok));
        Assert.DoesNotContain("Density", broken.columns);
    }

    [Fact]
    public void Material_memento_round_trips_through_json_and_builds_the_material_in_micrometres()
    {
        var memento = new MaterialPMemento
        {
            Name = "PLA", Color = Color.Red, FilamentDiameter = 1.75, ExtruderMultiplierPercentage = 1.05,
            FirstLayerHeightMM = 0.3, ZHop = 0.2, WipeNozzleLengthMM = 0.5, TemperaturePrint = 210,
        };

        var copy = JsonConvert.DeserializeObject<MaterialPMemento>(JsonConvert.SerializeObject(memento))!;
        var material = new MaterialP(copy);

        Assert.Equal(new MaterialP(memento), material);
        Assert.Equal(("PLA", 1.05, 210), (material.Name, material.ExtrusionMultiplierP, material.TemperaturePrint));
        Assert.Equal((1750, 300, 200, 500), (material.FilamentDiameterUM, material.FirstLayersHeightUM, material.ZHopPUM, material.WipeNozzleLengthUM));
    }

    [Fact]
    public void Layup_rule_memento_takes_the_stored_layup_rules_declared_defaults_and_replaces_out_of_range_values()
    {
        var rule = new Aura2.Settings.Memento.LayupRule(LayupsNull.Instance);

        Assert.Equal((false, 1, 30, FiberInfillType.CELLULAR_ISOGRID, "0/60/-60"),
            (rule.TrueUseLayupRules, rule.TrueInset0Count, rule.TrueRombicGridDensity, rule.TrueFiberInfillType, rule.AngleList));

        rule.Inset0Count = 4;
        rule.RombicGridDensity = 95;
        var copy = (Aura2.Settings.Memento.LayupRule)JsonConvert.DeserializeObject<Aura2.Settings.Memento.LayupRule>(JsonConvert.SerializeObject(rule))!.Clone();

        Assert.Equal((4, 30), (copy.TrueInset0Count, copy.TrueRombicGridDensity));
        Assert.Equal(rule, copy);
    }

    [Fact]
    public void Inset_memento_round_trips_through_json_and_stores_the_default_for_a_null_flag()
    {
        var memento = new InsetSettingsMemento(true);
        var copy = JsonConvert.DeserializeObject<InsetSettingsMemento>(JsonConvert.SerializeObject(memento))!;

        Assert.Equal(memento, copy);
        copy.ExpandThinWalls = null;
        Assert.False(copy.TrueExpandThinWalls);
    }

    [Fact]
    public void Session_set_finds_a_role_whose_model_is_a_separate_object_for_the_same_slot()
    {
        var brim = Sem(0, new ExtruderPSettings(), new PlasticSettings());
        var skirt = Sem(0, new ExtruderPSettings(), new PlasticSettings());
        var model = new SessionModel(new PrinterSettings(), new ProfileSettings(),
            brim, null, null, null, null, null, brim, skirt, null, null);

        var set = SessionSetFactory.GetSessionSet(model, Edition.OPEN, PrintModes.FORTIFIED);

        Assert.Single(set.CurrentSessionPSEMs);
        Assert.Same(set.BrimSlot, set.SkirtSlot);
    }

    [Fact]
    public void Session_keeps_its_items_and_stores_slot_ids_only_once_no_slot_is_temporary()
    {
        var kept = new SEMModel(new SlotExtruderMaterialSetting(Guid.NewGuid(), false), new Slot(0), new ExtruderPSettings(), new PlasticSettings());
        var temp = new SEMModel(new SlotExtruderMaterialSetting(Guid.NewGuid(), true), new Slot(1), new ExtruderPSettings(), new PlasticSettings());
        var stored = new SessionSettings(false);
        stored.SetInsetPlasticId(temp.GUID);

        var model = new SessionModel(stored, new PrinterSettings(), new ProfileSettings(), [kept, temp]);

        Assert.Equal([kept, temp], model.CurrentSessionSEMs);
        Assert.Null(stored.InfillSolidId);
        model.InsetPlasticSlot = kept;
        Assert.Equal((kept.GUID, kept.GUID), (stored.InfillSolidId, stored.InsetPlasticId));
    }

    [Fact]
    public void Slot_model_is_good_only_when_its_material_fits_its_extruder()
    {
        Assert.True(Sem(0, new ExtruderPSettings(), new PlasticSettings()).IsGood());
        Assert.True(Sem(1, new ExtruderCSettings(), new CompositeSettings()).IsGood());
        Assert.False(Sem(2, new ExtruderPSettings(), new CompositeSettings()).IsGood());
        Assert.False(Sem(3, new ExtruderCSettings(), new PlasticSettings()).IsGood());
    }

    [Fact]
    public void Migration_7_8_commits_when_no_table_has_the_supports_column()
    {
        var path = Path.Combine(Path.GetTempPath(), $"settings-{Guid.NewGuid():N}.db");
        using var connection = new SQLiteConnection($"Data Source={path};Pooling=False");
        connection.Open();
        using var command = connection.CreateCommand();
        command.CommandText = "CREATE TABLE ProfileSetting (Name VARCHAR); CREATE TABLE SlicedJobs (Name VARCHAR);";
        command.ExecuteNonQuery();

        var version = 7;
        Assert.True(Migration7_8.Up(ref version, command));
        Assert.Equal(8, version);
    }

    [Fact]
    public void Migration_9_10_rebuilds_the_tool_changes_and_commits()
    {
        var path = Path.Combine(Path.GetTempPath(), $"settings-{Guid.NewGuid():N}.db");
        using var connection = new SQLiteConnection($"Data Source={path};Pooling=False");
        connection.Open();
        using var command = connection.CreateCommand();
        command.CommandText = "CREATE TABLE PresetProcessorSettings (ToolChangeType TEXT); CREATE TABLE TOOLCHANGE (ID TEXT, Name TEXT, " +
                              "AdditionalComment TEXT, UseStockToolChange INTEGER, ToolChangeType INTEGER, MaterialCodes TEXT, " +
                              "ServiceSettings TEXT, SettingsJson TEXT); INSERT INTO TOOLCHANGE VALUES ('T', 'Tool', NULL, 1, 0, NULL, NULL, '{}');";
        command.ExecuteNonQuery();

        var version = 9;
        Assert.True(Migration9_10.Up(ref version, command));
        Assert.Equal(10, version);

        command.Transaction = null;
        command.CommandText = "SELECT Name || SlicingDecemation || PrewipeSeamsOnInfill FROM TOOLCHANGE";
        Assert.Equal("Tool50", command.ExecuteScalar());
    }

    [Fact]
    public void Wipe_tower_memento_stores_a_small_change_and_copies_the_print_speed()
    {
        var memento = new GlobalVariableSettingsMemento();
        memento.SetDefault();
        memento.WipeTowerWidth = 15;

        Assert.Equal((15d, 70), (memento.TrueWipeTowerWidth, memento.TrueWipeTowerPrintSpeed));
        Assert.Equal(memento, new GlobalVariableSettingsMemento(memento));
    }

    [Fact]
    public void Layup_rule_memento_stores_small_count_changes_and_compares_rules_without_an_angle_list()
    {
        var rule = new Aura2.Settings.Memento.LayupRule(LayupsNull.Instance);
        rule.OuterPlasticWhenFiberCount = 3;
        rule.RombicGridDensity = 35;

        Assert.Equal((3, 1, 35), (rule.TrueOuterPlasticWhenFiberCount, rule.TrueInnerPlasticWhenFiberCount, rule.TrueRombicGridDensity));
        Assert.Equal(new Aura2.Settings.Memento.LayupRule(), new Aura2.Settings.Memento.LayupRule());
    }

    [Fact]
    public void Overhang_memento_keeps_the_fan_speed_override_through_json()
    {
        var memento = new OverhangInfillSettingsMemento { NeedOverrideFanSpeed = true };
        var copy = JsonConvert.DeserializeObject<OverhangInfillSettingsMemento>(JsonConvert.SerializeObject(memento))!;

        Assert.True(copy.TrueNeedOverrideFanSpeed);
    }
}
