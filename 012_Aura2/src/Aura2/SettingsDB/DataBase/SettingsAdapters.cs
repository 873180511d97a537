using Aura2.SettingsDB.Factory;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Settings.Profile;
using Aura2.SettingsDB.Settings.ProjectSettings;
using ExtruderCSettings = Aura2.SettingsDB.Settings.ExtruderCSettings;

namespace Aura2.SettingsDB.DataBase;

// The per-type adapters that AdapterFactory builds: each is the table adapter of its settings type
// over an SQLite data adapter that reports failed updates to the given handler. The ...Adapter
// ones open the application's settings database, the path ones (...XmlAdapter, the layup, mask and
// project info adapters) the database file at the path given.

public class ProfileAdapter : DataBaseAdapter<ProfileSettings>
{
    public ProfileAdapter(ISettingsFactory<ProfileSettings> settingsFactory, EventHandler<Exception>? dbUpdateFail)
        : base(settingsFactory, new SQLiteDataAdapterWrapper(dbUpdateFail)) { }

    /// <summary>
    /// The profile adapter that profile lookups go through; the last factory built sets it.
    /// </summary>
    public static IDataBaseAdapter<ProfileSettings>? LookupAdapter { get; private set; }

    public static void SetLookupAdapters(IDataBaseAdapter<ProfileSettings> adapter) => LookupAdapter = adapter;
}

public class CompositeAdapter : DataBaseAdapter<CompositeSettings>
{
    public CompositeAdapter(ISettingsFactory<CompositeSettings> settingsFactory, EventHandler<Exception>? dbUpdateFail)
        : base(settingsFactory, new SQLiteDataAdapterWrapper(dbUpdateFail)) { }
}

public class ExtruderCAdapter : DataBaseAdapter<ExtruderCSettings>
{
    public ExtruderCAdapter(ISettingsFactory<ExtruderCSettings> settingsFactory, EventHandler<Exception>? dbUpdateFail)
        : base(settingsFactory, new SQLiteDataAdapterWrapper(dbUpdateFail)) { }
}

public class ExtruderPAdapter : DataBaseAdapter<ExtruderPSettings>
{
    public ExtruderPAdapter(ISettingsFactory<ExtruderPSettings> settingsFactory, EventHandler<Exception>? dbUpdateFail)
        : base(settingsFactory, new SQLiteDataAdapterWrapper(dbUpdateFail)) { }
}

public class PlasticAdapter : DataBaseAdapter<PlasticSettings>
{
    public PlasticAdapter(ISettingsFactory<PlasticSettings> settingsFactory, EventHandler<Exception>? dbUpdateFail)
        : base(settingsFactory, new SQLiteDataAdapterWrapper(dbUpdateFail)) { }
}

public class PrinterAdapter : DataBaseAdapter<PrinterSettings>
{
    public PrinterAdapter(ISettingsFactory<PrinterSettings> settingsFactory, EventHandler<Exception>? dbUpdateFail)
        : base(settingsFactory, new SQLiteDataAdapterWrapper(dbUpdateFail)) { }
}

public class SlotAdapter : DataBaseAdapter<SlotSettings>
{
    public SlotAdapter(ISettingsFactory<SlotSettings> settingsFactory, EventHandler<Exception>? dbUpdateFail)
        : base(settingsFactory, new SQLiteDataAdapterWrapper(dbUpdateFail)) { }
}

public class SessionAdapter : DataBaseAdapter<SessionSettings>
{
    public SessionAdapter(ISettingsFactory<SessionSettings> settingsFactory, EventHandler<Exception>? dbUpdateFail)
        : base(settingsFactory, new SQLiteDataAdapterWrapper(dbUpdateFail)) { }
}

public class PMAdapter : DataBaseAdapter<PMSettings>
{
    public PMAdapter(ISettingsFactory<PMSettings> settingsFactory, EventHandler<Exception>? dbUpdateFail)
        : base(settingsFactory, new SQLiteDataAdapterWrapper(dbUpdateFail)) { }
}

public class SlotExtruderMaterialSettingsAdapter : DataBaseAdapter<SlotExtruderMaterialSetting>
{
    public SlotExtruderMaterialSettingsAdapter(ISettingsFactory<SlotExtruderMaterialSetting> settingsFactory, EventHandler<Exception>? dbUpdateFail)
        : base(settingsFactory, new SQLiteDataAdapterWrapper(dbUpdateFail)) { }
}

public class RecentProjectAdapter : DataBaseAdapter<RecentProject>
{
    public RecentProjectAdapter(ISettingsFactory<RecentProject> settingsFactory, EventHandler<Exception>? dbUpdateFail)
        : base(settingsFactory, new SQLiteDataAdapterWrapper(dbUpdateFail)) { }
}

public class ProfileXmlAdapter : DataBaseAdapter<ProfileSettings>
{
    public ProfileXmlAdapter(ISettingsFactory<ProfileSettings> settingsFactory, EventHandler<Exception>? dbUpdateFail, string path)
        : base(settingsFactory, new SQLiteDataAdapterWrapper(dbUpdateFail), path) { }
}

public class CompositeXmlAdapter : DataBaseAdapter<CompositeSettings>
{
    public CompositeXmlAdapter(ISettingsFactory<CompositeSettings> settingsFactory, EventHandler<Exception>? dbUpdateFail, string path)
        : base(settingsFactory, new SQLiteDataAdapterWrapper(dbUpdateFail), path) { }
}

public class ExtruderCXmlAdapter : DataBaseAdapter<ExtruderCSettings>
{
    public ExtruderCXmlAdapter(ISettingsFactory<ExtruderCSettings> settingsFactory, EventHandler<Exception>? dbUpdateFail, string path)
        : base(settingsFactory, new SQLiteDataAdapterWrapper(dbUpdateFail), path) { }
}

public class ExtruderPXmlAdapter : DataBaseAdapter<ExtruderPSettings>
{
    public ExtruderPXmlAdapter(ISettingsFactory<ExtruderPSettings> settingsFactory, EventHandler<Exception>? dbUpdateFail, string path)
        : base(settingsFactory, new SQLiteDataAdapterWrapper(dbUpdateFail), path) { }
}

public class PlasticXmlAdapter : DataBaseAdapter<PlasticSettings>
{
    public PlasticXmlAdapter(ISettingsFactory<PlasticSettings> settingsFactory, EventHandler<Exception>? dbUpdateFail, string path)
        : base(settingsFactory, new SQLiteDataAdapterWrapper(dbUpdateFail), path) { }
}

public class PrinterXmlAdapter : DataBaseAdapter<PrinterSettings>
{
    public PrinterXmlAdapter(ISettingsFactory<PrinterSettings> settingsFactory, EventHandler<Exception>? dbUpdateFail, string path)
        : base(settingsFactory, new SQLiteDataAdapterWrapper(dbUpdateFail), path) { }
}

public class SlotXmlAdapter : DataBaseAdapter<SlotSettings>
{
    public SlotXmlAdapter(ISettingsFactory<SlotSettings> settingsFactory, EventHandler<Exception>? dbUpdateFail, string path)
        : base(settingsFactory, new SQLiteDataAdapterWrapper(dbUpdateFail), path) { }
}

public class SessionXmlAdapter : DataBaseAdapter<SessionSettings>
{
    public SessionXmlAdapter(ISettingsFactory<SessionSettings> settingsFactory, EventHandler<Exception>? dbUpdateFail, string path)
        : base(settingsFactory, new SQLiteDataAdapterWrapper(dbUpdateFail), path) { }
}

public class SlotExtruderMaterialXmlAdapter : DataBaseAdapter<SlotExtruderMaterialSetting>
{
    public SlotExtruderMaterialXmlAdapter(ISettingsFactory<SlotExtruderMaterialSetting> settingsFactory, EventHandler<Exception>? dbUpdateFail, string path)
        : base(settingsFactory, new SQLiteDataAdapterWrapper(dbUpdateFail), path) { }
}

public class PMXmlAdapter : DataBaseAdapter<PMSettings>
{
    public PMXmlAdapter(ISettingsFactory<PMSettings> settingsFactory, EventHandler<Exception>? dbUpdateFail, string path)
        : base(settingsFactory, new SQLiteDataAdapterWrapper(dbUpdateFail), path) { }
}

public class EntityWithLayupInfoAdapter : DataBaseAdapter<EntityWithLayupData>
{
    public EntityWithLayupInfoAdapter(ISettingsFactory<EntityWithLayupData> settingsFactory, EventHandler<Exception>? dbUpdateFail, string path)
        : base(settingsFactory, new SQLiteDataAdapterWrapper(dbUpdateFail), path) { }
}

public class LayupRuleAdapter : DataBaseAdapter<LayupRule>
{
    public LayupRuleAdapter(ISettingsFactory<LayupRule> settingsFactory, EventHandler<Exception>? dbUpdateFail, string path)
        : base(settingsFactory, new SQLiteDataAdapterWrapper(dbUpdateFail), path) { }
}

public class MaskRuleAdapter : DataBaseAdapter<MaskRule>
{
    public MaskRuleAdapter(ISettingsFactory<MaskRule> settingsFactory, EventHandler<Exception>? dbUpdateFail, string path)
        : base(settingsFactory, new SQLiteDataAdapterWrapper(dbUpdateFail), path) { }
}

public class ProjectInfoAdapter : DataBaseAdapter<ProjectInfo>
{
    public ProjectInfoAdapter(ISettingsFactory<ProjectInfo> settingsFactory, EventHandler<Exception>? dbUpdateFail, string path)
        : base(settingsFactory, new SQLiteDataAdapterWrapper(dbUpdateFail), path) { }
}
