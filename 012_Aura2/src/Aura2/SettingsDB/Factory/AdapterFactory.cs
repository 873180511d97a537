/*
 * Builds and hands out the database adapters for each settings type, along with the small
 * factories those adapters use to create settings objects. The main constructor creates one
 * adapter per supported type. Each adapter gets its own factory and the same update-failure
 * handler, and the profile adapter is then registered with ProfileAdapter. GetAdapter<T>() returns
 * those shared instances by exact type, while GetAdapter<T>(path) builds a new path-bound adapter
 * on every call. Each ISettingsFactory implements only the CreateSettings overloads that suit its
 * type, either top-level objects or children tied to a parent Guid, and throws Exception from the
 * rest.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Aura2.SettingsDB.DataBase;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Settings.Profile;
using Aura2.SettingsDB.Settings.ProjectSettings;
using ExtruderCSettings = Aura2.SettingsDB.Settings.ExtruderCSettings;

namespace Aura2.SettingsDB.Factory;

[ExcludeFromCodeCoverage]
public class AdapterFactory : IAdapterFactory
{
    /// <summary>
    /// Each adapter field is set once by the main constructor and shared by every caller of the
    /// parameterless GetAdapter&lt;T&gt;; the dummy constructor leaves them all null.
    /// </summary>
    private readonly IDataBaseAdapter<ProfileSettings> _profileAdapter;
    private readonly IDataBaseAdapter<CompositeSettings> _compositeAdapter;
    private readonly IDataBaseAdapter<ExtruderCSettings> _extruderCAdapter;
    private readonly IDataBaseAdapter<ExtruderPSettings> _extruderPAdapter;
    private readonly IDataBaseAdapter<PlasticSettings> _plasticAdapter;
    private readonly IDataBaseAdapter<PrinterSettings> _printerAdapter;
    private readonly IDataBaseAdapter<SlotSettings> _slotAdapter;
    private readonly IDataBaseAdapter<SessionSettings> _sessionAdapter;
    private readonly IDataBaseAdapter<PMSettings> _pmAdapter;
    private readonly IDataBaseAdapter<SlotExtruderMaterialSetting> _slotExtruderMaterialAdapter;
    private readonly IDataBaseAdapter<RecentProject> _recentProjectAdapter;
    /// <summary>
    /// The handler is passed to every adapter and factory-built adapter. Because a delegate is
    /// immutable, each adapter keeps the delegate value held when it was built.
    /// </summary>
    private event EventHandler<Exception>? _dbUpdateFail;

    /// <summary>
    /// The bool only selects this overload and its value is never read. Only the handler is stored,
    /// so every adapter field stays null and GetAdapter&lt;T&gt;() returns null for each mapped
    /// type.
    /// </summary>
    public AdapterFactory(bool dummy, EventHandler<Exception>? dbUpdateFail)
    {
        _dbUpdateFail = dbUpdateFail;
    }

    public AdapterFactory(EventHandler<Exception>? dbUpdateFail)
    {
        _dbUpdateFail = dbUpdateFail;

        // Each adapter gets a new factory of its own matching type, so no factory instance is
        // shared between adapters.
        _profileAdapter = new ProfileAdapter(new ProfileSettingsFactory(), _dbUpdateFail);
        _compositeAdapter = new CompositeAdapter(new CompositeSettingsFactory(), _dbUpdateFail);
        _extruderCAdapter = new ExtruderCAdapter(new ExtruderCSettingsFactory(), _dbUpdateFail);
        _extruderPAdapter = new ExtruderPAdapter(new ExtruderPSettingsFactory(), _dbUpdateFail);
        _plasticAdapter = new PlasticAdapter(new PlasticSettingsFactory(), _dbUpdateFail);
        _printerAdapter = new PrinterAdapter(new PrinterSettingsFactory(), _dbUpdateFail);
        _slotAdapter = new SlotAdapter(new SlotSettingsFactory(), _dbUpdateFail);
        _sessionAdapter = new SessionAdapter(new SessionSettingsFactory(), _dbUpdateFail);
        _pmAdapter = new PMAdapter(new PMSettingsFactory(), _dbUpdateFail);
        _slotExtruderMaterialAdapter = new SlotExtruderMaterialSettingsAdapter(new SlotExtruderMaterialSettingsFactory(), _dbUpdateFail);

        // Recent projects are served only by this shared adapter; the path-based GetAdapter has no
        // branch for RecentProject.
        _recentProjectAdapter = new RecentProjectAdapter(new RecentlyProjectsFactory(), _dbUpdateFail);

        // This static call runs last, after every field is assigned, and only in this constructor,
        // so the dummy constructor never makes it.
        ProfileAdapter.SetLookupAdapters(_profileAdapter);
    }

    /// <summary>
    /// Returns the same instance on every call for a given T. Matching uses exact Type equality, so
    /// a type derived from, say, ProfileSettings does not match and falls through to the throw.
    /// Eleven types are mapped. The cast always succeeds because each field's type argument equals
    /// T in its branch.
    /// </summary>
    public IDataBaseAdapter<T> GetAdapter<T>() where T : class, IBaseSettings
    {
        var baseType = typeof(T);

        if (baseType == typeof(ProfileSettings))
        {
            return _profileAdapter as IDataBaseAdapter<T>;
        }
        if (baseType == typeof(CompositeSettings))
        {
            return _compositeAdapter as IDataBaseAdapter<T>;
        }
        if (baseType == typeof(ExtruderCSettings))
        {
            return _extruderCAdapter as IDataBaseAdapter<T>;
        }
        if (baseType == typeof(ExtruderPSettings))
        {
            return _extruderPAdapter as IDataBaseAdapter<T>;
        }
        if (baseType == typeof(PlasticSettings))
        {
            return _plasticAdapter as IDataBaseAdapter<T>;
        }
        if (baseType == typeof(PrinterSettings))
        {
            return _printerAdapter as IDataBaseAdapter<T>;
        }
        if (baseType == typeof(SlotSettings))
        {
            return _slotAdapter as IDataBaseAdapter<T>;
        }
        if (baseType == typeof(SessionSettings))
        {
            return _sessionAdapter as IDataBaseAdapter<T>;
        }
        if (baseType == typeof(PMSettings))
        {
            return _pmAdapter as IDataBaseAdapter<T>;
        }
        if (baseType == typeof(SlotExtruderMaterialSetting))
        {
            return _slotExtruderMaterialAdapter as IDataBaseAdapter<T>;
        }
        if (baseType == typeof(RecentProject))
        {
            return _recentProjectAdapter as IDataBaseAdapter<T>;
        }

        // Reached for any unmapped T, including LayupRule, MaskRule, EntityWithLayupData and
        // ProjectInfo, which only the path overload handles; the plain Exception carries no
        // message.
        throw new Exception();
    }

    /// <summary>
    /// Builds a new adapter bound to the given path, with a new factory, on each call; nothing is
    /// cached, so two calls with the same path return two separate adapters. Fourteen types are
    /// mapped, by exact type as in the overload above, and RecentProject is not one of them.
    /// </summary>
    public IDataBaseAdapter<T> GetAdapter<T>(string path) where T : class, IBaseSettings
    {
        var baseType = typeof(T);

        if (baseType == typeof(ProfileSettings))
        {
            return new ProfileXmlAdapter(new ProfileSettingsFactory(), _dbUpdateFail, path) as IDataBaseAdapter<T>;
        }

        if (baseType == typeof(CompositeSettings))
        {
            return new CompositeXmlAdapter(new CompositeSettingsFactory(), _dbUpdateFail, path) as IDataBaseAdapter<T>;
        }

        if (baseType == typeof(ExtruderCSettings))
        {
            return new ExtruderCXmlAdapter(new ExtruderCSettingsFactory(), _dbUpdateFail, path) as IDataBaseAdapter<T>;
        }

        if (baseType == typeof(ExtruderPSettings))
        {
            return new ExtruderPXmlAdapter(new ExtruderPSettingsFactory(), _dbUpdateFail, path) as IDataBaseAdapter<T>;
        }

        if (baseType == typeof(PlasticSettings))
        {
            return new PlasticXmlAdapter(new PlasticSettingsFactory(), _dbUpdateFail, path) as IDataBaseAdapter<T>;
        }

        if (baseType == typeof(PrinterSettings))
        {
            return new PrinterXmlAdapter(new PrinterSettingsFactory(), _dbUpdateFail, path) as IDataBaseAdapter<T>;
        }

        if (baseType == typeof(SlotSettings))
        {
            return new SlotXmlAdapter(new SlotSettingsFactory(), _dbUpdateFail, path) as IDataBaseAdapter<T>;
        }

        if (baseType == typeof(SessionSettings))
        {
            return new SessionXmlAdapter(new SessionSettingsFactory(), _dbUpdateFail, path) as IDataBaseAdapter<T>;
        }

        if (baseType == typeof(SlotExtruderMaterialSetting))
        {
            return new SlotExtruderMaterialXmlAdapter(new SlotExtruderMaterialSettingsFactory(), _dbUpdateFail, path) as IDataBaseAdapter<T>;
        }

        if (baseType == typeof(PMSettings))
        {
            return new PMXmlAdapter(new PMSettingsFactory(), _dbUpdateFail, path) as IDataBaseAdapter<T>;
        }

        // From here on the branches cover types that have no counterpart in the parameterless
        // overload.
        if (baseType == typeof(EntityWithLayupData))
        {
            return new EntityWithLayupInfoAdapter(new EntityWithLayupDataFactory(), _dbUpdateFail, path) as IDataBaseAdapter<T>;
        }

        if (baseType == typeof(LayupRule))
        {
            return new LayupRuleAdapter(new LayupRuleFactory(), _dbUpdateFail, path) as IDataBaseAdapter<T>;
        }

        if (baseType == typeof(MaskRule))
        {
            return new MaskRuleAdapter(new MaskRuleFactory(), _dbUpdateFail, path) as IDataBaseAdapter<T>;
        }

        if (baseType == typeof(ProjectInfo))
        {
            return new ProjectInfoAdapter(new ProjectInfoFactory(), _dbUpdateFail, path) as IDataBaseAdapter<T>;
        }

        // Reached for RecentProject and for every other unmapped type.
        throw new Exception();
    }
}

/// <summary>
/// Printer settings are top-level: they can be created new, read from a DataRow or copied, but
/// every overload that takes a parent Guid throws.
/// </summary>
public class PrinterSettingsFactory : ISettingsFactory<PrinterSettings>
{
    public PrinterSettings CreateSettings(bool isTemp)
    {
        return new PrinterSettings(isTemp);
    }

    public PrinterSettings CreateSettings(Guid parentGuid, bool isTemp)
    {
        // Printer settings have no parent, so this parent-based creation path throws.
        throw new Exception();
    }

    public PrinterSettings CreateSettings(System.Data.DataRow row)
    {
        return new PrinterSettings(row);
    }

    public PrinterSettings CreateSettings(PrinterSettings settings)
    {
        return new PrinterSettings(settings);
    }

    public PrinterSettings CreateSettings(PrinterSettings settings, Guid newParentGuid)
    {
        throw new Exception();
    }
}

/// <summary>
/// Follows the same top-level pattern as PrinterSettingsFactory: parent-based overloads throw.
/// </summary>
public class CompositeSettingsFactory : ISettingsFactory<CompositeSettings>
{
    public CompositeSettings CreateSettings(bool isTemp)
    {
        return new CompositeSettings(isTemp);
    }

    public CompositeSettings CreateSettings(Guid parentGuid, bool isTemp)
    {
        throw new Exception();
    }

    public CompositeSettings CreateSettings(System.Data.DataRow row)
    {
        return new CompositeSettings(row);
    }

    public CompositeSettings CreateSettings(CompositeSettings settings)
    {
        return new CompositeSettings(settings);
    }

    public CompositeSettings CreateSettings(CompositeSettings settings, Guid newParentGuid)
    {
        throw new Exception();
    }
}

/// <summary>
/// Top-level settings. A plain copy goes through the copy constructor, and re-parenting is not
/// supported.
/// </summary>
public class PlasticSettingsFactory : ISettingsFactory<PlasticSettings>
{
    public PlasticSettings CreateSettings(bool isTemp)
    {
        return new PlasticSettings(isTemp);
    }

    public PlasticSettings CreateSettings(Guid parentGuid, bool isTemp)
    {
        throw new Exception();
    }

    public PlasticSettings CreateSettings(System.Data.DataRow row)
    {
        return new PlasticSettings(row);
    }

    public PlasticSettings CreateSettings(PlasticSettings settings)
    {
        return new PlasticSettings(settings);
    }

    public PlasticSettings CreateSettings(PlasticSettings settings, Guid newParentGuid)
    {
        throw new Exception();
    }
}

/// <summary>
/// Top-level like PrinterSettingsFactory; both overloads that take a parent Guid throw.
/// </summary>
public class ProfileSettingsFactory : ISettingsFactory<ProfileSettings>
{
    public ProfileSettings CreateSettings(bool isTemp)
    {
        return new ProfileSettings(isTemp);
    }

    public ProfileSettings CreateSettings(Guid parentGuid, bool isTemp)
    {
        throw new Exception();
    }

    public ProfileSettings CreateSettings(System.Data.DataRow row)
    {
        return new ProfileSettings(row);
    }

    public ProfileSettings CreateSettings(ProfileSettings settings)
    {
        return new ProfileSettings(settings);
    }

    public ProfileSettings CreateSettings(ProfileSettings settings, Guid newParentGuid)
    {
        throw new Exception();
    }
}

/// <summary>
/// Like the top-level factories, except that the plain copy also throws, so session settings can
/// only be created new or read from a DataRow.
/// </summary>
public class SessionSettingsFactory : ISettingsFactory<SessionSettings>
{
    public SessionSettings CreateSettings(bool isTemp)
    {
        return new SessionSettings(isTemp);
    }

    public SessionSettings CreateSettings(Guid parentGuid, bool isTemp)
    {
        throw new Exception();
    }

    public SessionSettings CreateSettings(System.Data.DataRow row)
    {
        return new SessionSettings(row);
    }

    public SessionSettings CreateSettings(SessionSettings settings)
    {
        throw new Exception();
    }

    public SessionSettings CreateSettings(SessionSettings settings, Guid newParentGuid)
    {
        throw new Exception();
    }
}

/// <summary>
/// Extruder P settings are children: creation needs a parent Guid, and copying is only supported as
/// re-parenting to a new Guid. The parentless create and plain copy both throw.
/// </summary>
public class ExtruderPSettingsFactory : ISettingsFactory<ExtruderPSettings>
{
    public ExtruderPSettings CreateSettings(bool isTemp)
    {
        // Without a parent Guid there is no valid owner, so this overload throws.
        throw new Exception();
    }

    public ExtruderPSettings CreateSettings(Guid parentGuid, bool isTemp)
    {
        return new ExtruderPSettings(parentGuid, isTemp);
    }

    public ExtruderPSettings CreateSettings(System.Data.DataRow row)
    {
        return new ExtruderPSettings(row);
    }

    public ExtruderPSettings CreateSettings(ExtruderPSettings settings)
    {
        throw new Exception();
    }

    /// <summary>
    /// This is the only copy path for this type; a copy always receives the given parent Guid.
    /// </summary>
    public ExtruderPSettings CreateSettings(ExtruderPSettings settings, Guid newParentGuid)
    {
        return new ExtruderPSettings(settings, newParentGuid);
    }
}

/// <summary>
/// Follows the same child pattern as ExtruderPSettingsFactory: parentless create and plain copy
/// throw.
/// </summary>
public class ExtruderCSettingsFactory : ISettingsFactory<ExtruderCSettings>
{
    public ExtruderCSettings CreateSettings(bool isTemp)
    {
        throw new Exception();
    }

    public ExtruderCSettings CreateSettings(Guid parentGuid, bool isTemp)
    {
        return new ExtruderCSettings(parentGuid, isTemp);
    }

    public ExtruderCSettings CreateSettings(System.Data.DataRow row)
    {
        return new ExtruderCSettings(row);
    }

    public ExtruderCSettings CreateSettings(ExtruderCSettings settings)
    {
        throw new Exception();
    }

    public ExtruderCSettings CreateSettings(ExtruderCSettings settings, Guid newParentGuid)
    {
        return new ExtruderCSettings(settings, newParentGuid);
    }
}

/// <summary>
/// Slot settings are children, with the same supported and throwing overloads as
/// ExtruderPSettingsFactory.
/// </summary>
public class SlotSettingsFactory : ISettingsFactory<SlotSettings>
{
    public SlotSettings CreateSettings(bool isTemp)
    {
        throw new Exception();
    }

    public SlotSettings CreateSettings(Guid parentGuid, bool isTemp)
    {
        return new SlotSettings(parentGuid, isTemp);
    }

    public SlotSettings CreateSettings(System.Data.DataRow row)
    {
        return new SlotSettings(row);
    }

    public SlotSettings CreateSettings(SlotSettings settings)
    {
        throw new Exception();
    }

    public SlotSettings CreateSettings(SlotSettings settings, Guid newParentGuid)
    {
        return new SlotSettings(settings, newParentGuid);
    }
}

/// <summary>
/// Follows the same child pattern as SlotSettingsFactory: only parent-based create, DataRow load
/// and re-parenting copy work.
/// </summary>
public class SlotExtruderMaterialSettingsFactory : ISettingsFactory<SlotExtruderMaterialSetting>
{
    public SlotExtruderMaterialSetting CreateSettings(bool isTemp)
    {
        throw new Exception();
    }

    public SlotExtruderMaterialSetting CreateSettings(Guid parentGuid, bool isTemp)
    {
        return new SlotExtruderMaterialSetting(parentGuid, isTemp);
    }

public SlotExtruderMaterialSetting CreateSettings(System.Data.DataRow row)
    {
        return new SlotExtruderMaterialSetting(row);
    }

    public SlotExtruderMaterialSetting CreateSettings(SlotExtruderMaterialSetting settings)
    {
        throw new Exception();
    }

    public SlotExtruderMaterialSetting CreateSettings(SlotExtruderMaterialSetting settings, Guid newParentGuid)
    {
        return new SlotExtruderMaterialSetting(settings, newParentGuid);
    }
}

/// <summary>
/// Only DataRow loading and re-parenting copy are supported; all three overloads that create a new
/// object or copy without a parent throw.
/// </summary>
public class PMSettingsFactory : ISettingsFactory<PMSettings>
{
    public PMSettings CreateSettings(bool isTemp)
    {
        throw new Exception();
    }

    public PMSettings CreateSettings(Guid parentGuid, bool isTemp)
    {
        throw new Exception();
    }

    public PMSettings CreateSettings(System.Data.DataRow row)
    {
        return new PMSettings(row);
    }

    public PMSettings CreateSettings(PMSettings settings)
    {
        throw new Exception();
    }

    public PMSettings CreateSettings(PMSettings settings, Guid newParentGuid)
    {
        return new PMSettings(settings, newParentGuid);
    }
}

/// <summary>
/// Only loading from a DataRow is supported; every other overload throws, so these objects come
/// only from stored rows.
/// </summary>
public class EntityWithLayupDataFactory : ISettingsFactory<EntityWithLayupData>
{
    public EntityWithLayupData CreateSettings(bool isTemp)
    {
        throw new Exception();
    }

    public EntityWithLayupData CreateSettings(Guid parentGuid, bool isTemp)
    {
        throw new Exception();
    }

    public EntityWithLayupData CreateSettings(System.Data.DataRow row)
    {
        return new EntityWithLayupData(row);
    }

    public EntityWithLayupData CreateSettings(EntityWithLayupData settings)
    {
        throw new Exception();
    }

    public EntityWithLayupData CreateSettings(EntityWithLayupData settings, Guid newParentGuid)
    {
        throw new Exception();
    }
}
/// <summary>
/// Supports DataRow loading and a plain copy; all three overloads that create from scratch or take
/// a parent Guid throw.
/// </summary>
public class LayupRuleFactory : ISettingsFactory<LayupRule>
{
    public LayupRule CreateSettings(bool isTemp)
    {
        throw new Exception();
    }

    public LayupRule CreateSettings(Guid parentGuid, bool isTemp)
    {
        throw new Exception();
    }

    public LayupRule CreateSettings(System.Data.DataRow row)
    {
        return new LayupRule(row);
    }

    public LayupRule CreateSettings(LayupRule settings)
    {
        return new LayupRule(settings);
    }

    public LayupRule CreateSettings(LayupRule settings, Guid newParentGuid)
    {
        throw new Exception();
    }
}
