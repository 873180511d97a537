using System.Collections.ObjectModel;
using System.Data;
using Aura2.SettingsDB.DataBase;
using Aura2.SettingsDB.Factory;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Stores;
using Aura2.SettingsDB.Settings.ProjectSettings;

namespace Aura.Tests.Engine;

public class SettingsStoreTests
{
    private sealed class RecordingDb : IDataBaseAdapter<SlotExtruderMaterialSetting>
    {
        public List<string> Calls { get; } = [];
        public ObservableCollection<SlotExtruderMaterialSetting> GetAll() => [];
        public void AddToDb(SlotExtruderMaterialSetting settings) => Calls.Add("add");
        public void WriteToDb(SlotExtruderMaterialSetting settings) => Calls.Add("write");
        public void Update(SlotExtruderMaterialSetting obj) => Calls.Add("update");
        public void Delete(Guid guid) => Calls.Add($"delete {guid}");
        public void Dispose() { }
    }

    private sealed class Factory : ISettingsFactory<SlotExtruderMaterialSetting>
    {
        public SlotExtruderMaterialSetting CreateSettings(bool isTemp) => new(Guid.NewGuid(), isTemp);
        public SlotExtruderMaterialSetting CreateSettings(Guid parentGuid, bool isTemp) => new(parentGuid, isTemp);
        public SlotExtruderMaterialSetting CreateSettings(DataRow row) => new(row);
        public SlotExtruderMaterialSetting CreateSettings(SlotExtruderMaterialSetting settings) => new(settings.PrinterSlotGuid, settings.IsTemp);
        public SlotExtruderMaterialSetting CreateSettings(SlotExtruderMaterialSetting settings, Guid newParentGuid) => new(newParentGuid, settings.IsTemp);
    }

    [Fact]
    public void Store_writes_only_persistent_settings_and_follows_them_into_the_database()
    {
        var db = new RecordingDb();
        var store = new SettingsStore<SlotExtruderMaterialSetting>(db, new Factory());
        var slot = Guid.NewGuid();

        var temp = store.CreateAndAdd(slot, true);
        var kept = store.CreateAndAdd(slot, false);
        store.WriteToDB(temp);
        store.Remove(kept);

        Assert.Equal(["add", "write", "update", $"delete {kept.Guid}"], db.Calls);
        Assert.Equal([temp], store.Settings);
    }

    [Fact]
    public void Project_info_loads_a_row_whose_description_is_null()
    {
        var table = new DataTable();
        table.Columns.Add("ProjectName", typeof(string));
        table.Columns.Add("Description", typeof(string));
        var info = new ProjectInfo(table.Rows.Add("Bracket", DBNull.Value));
        Assert.Equal(("Bracket", (string?)null), (info.ProjectName, info.Description));
    }
}
