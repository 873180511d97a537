using Aura2.SettingsDB.Helpers;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Settings.Profile;
using Aura2.SettingsDB.Settings.ProjectSettings;
using Aura2.SettingsDB.Stores;
using System;
using System.Collections.Generic;

namespace Aura2.SettingsDB.Factory
{
    /// <summary>
    /// Builds one store per settings type when constructed and hands out those same instances
    /// afterwards, so every caller of one factory shares the same stores.
    /// </summary>
    public class StoreFactory : IStoreFactory
    {
        /// <summary>
        /// Get session store to handle session. Only one instance is created for whole session.
        /// </summary>
        public ISessionStore SessionStore { get; private set; }

        /// <summary>
        /// Each store pairs the adapter for its type with the matching settings factory, which
        /// turns that type's rows into objects.
        /// </summary>
        private readonly ISettingsStore<ProfileSettings> profileStore;
        private readonly ISettingsStore<CompositeSettings> compositeStore;
        private readonly ISettingsStore<ExtruderCSettings> extruderCStore;
        private readonly ISettingsStore<ExtruderPSettings> extruderPStore;
        private readonly ISettingsStore<PlasticSettings> plasticStore;
        private readonly ISettingsStore<PrinterSettings> printerStore;
        private readonly ISettingsStore<SlotSettings> slotStore;
        private readonly ISettingsStore<PMSettings> pmStore;
        private readonly ISettingsStore<SlotExtruderMaterialSetting> slotExtruderMaterialSettingStore;
        private readonly ISettingsStore<RecentProject> recentProjectStore;
        
        /// <summary>
        /// Helper class for exporting and importing settings
        /// </summary>
        public IExportImportHelper ExportImportHelper { get; private set; }

        //Constructor
        public StoreFactory(IAdapterFactory adapterFactory)
        {
            // Every store asks the adapter factory for its own adapter, so a type without an
            // adapter fails here while the factory is being built.
            profileStore = SettingsStore<ProfileSettings, ProfileSettingsFactory>.CreateFromAdapter(adapterFactory.GetAdapter<ProfileSettings>(), new ProfileSettingsFactory());
            recentProjectStore = SettingsStore<RecentProject, RecentlyProjectsFactory>.CreateFromAdapter(adapterFactory.GetAdapter<RecentProject>(), new RecentlyProjectsFactory());
            printerStore = SettingsStore<PrinterSettings, PrinterSettingsFactory>.CreateFromAdapter(adapterFactory.GetAdapter<PrinterSettings>(), new PrinterSettingsFactory());
            pmStore = SettingsStore<PMSettings, PMSettingsFactory>.CreateFromAdapter(adapterFactory.GetAdapter<PMSettings>(), new PMSettingsFactory());
            plasticStore = SettingsStore<PlasticSettings, PlasticSettingsFactory>.CreateFromAdapter(adapterFactory.GetAdapter<PlasticSettings>(), new PlasticSettingsFactory());
            slotStore = SettingsStore<SlotSettings , SlotSettingsFactory>.CreateFromAdapter(adapterFactory.GetAdapter<SlotSettings>() , new SlotSettingsFactory());
            // The session store is built from the same generic store as the others and assigned to
            // an ISessionStore property, not kept in a private field.
            SessionStore = SettingsStore<Settings.SessionSettings, SessionSettingsFactory>.CreateFromAdapter(adapterFactory.GetAdapter<SessionSettings>(), new SessionSettingsFactory());
            compositeStore = SettingsStore<CompositeSettings, CompositeSettingsFactory>.CreateFromAdapter(adapterFactory.GetAdapter<CompositeSettings>(), new CompositeSettingsFactory());
            extruderCStore = SettingsStore<ExtruderCSettings, ExtruderCSettingsFactory>.CreateFromAdapter(adapterFactory.GetAdapter<ExtruderCSettings>(), new ExtruderCSettingsFactory());
            extruderPStore = SettingsStore<ExtruderPSettings, ExtruderPSettingsFactory>.CreateFromAdapter(adapterFactory.GetAdapter<ExtruderPSettings>(), new ExtruderPSettingsFactory());
            slotExtruderMaterialSettingStore = SettingsStore<SlotExtruderMaterialSetting, SlotExtruderMaterialSettingFactory>.CreateFromAdapter(adapterFactory.GetAdapter<SlotExtruderMaterialSetting>(), new SlotExtruderMaterialSettingFactory());
            // The export/import helper gets the adapter factory itself rather than any of the
            // stores built above.
            ExportImportHelper = ExportImportHelperFactory.CreateExportImportHelper(adapterFactory);
        }
        //Public Functions
        public ISettingsStore<T> GetSettingStore<T>() where T : class, IBaseSettings
        {
            // Matches on the exact type, so a subclass of a listed settings type falls through to
            // the exception.
            Type type = typeof(T);
            // Session settings, mask rules and project info have no branch here, so requesting
            // them throws; the session store is reached only through SessionStore.
            if (type == typeof(ProfileSettings))
                return profileStore as ISettingsStore<T>;
            else if (type == typeof(CompositeSettings))
                return compositeStore as ISettingsStore<T>;
            else if (type == typeof(ExtruderCSettings))
                return extruderCStore as ISettingsStore<T>;
            else if (type == typeof(ExtruderPSettings))
                return extruderPStore as ISettingsStore<T>;
            else if (type == typeof(PlasticSettings))
                return plasticStore as ISettingsStore<T>;
            else if (type == typeof(PrinterSettings))
                return printerStore as ISettingsStore<T>;
            else if (type == typeof(SlotSettings))
                return slotStore as ISettingsStore<T>;
            else if (type == typeof(SlotExtruderMaterialSetting))
                return slotExtruderMaterialSettingStore as ISettingsStore<T>;
            else if (type == typeof(PMSettings))
                return pmStore as ISettingsStore<T>;
            else if (type == typeof(RecentProject))
                return recentProjectStore as ISettingsStore<T>;
            else
                throw new Exception();
        }

        /// <summary>
        /// The model receives the shared SessionStore, so every session model made by this factory
        /// writes to the same store.
        /// </summary>
        public SessionModel CreateSessionModel(PrinterSettings printer, ProfileSettings profile, List<ISEMModel> currentSessionSems)
        {
            return new SessionModel(SessionStore, printer, profile, currentSessionSems);
        }
    }
}
