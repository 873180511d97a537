/*
 * Builds one settings store per settings type when it is constructed and keeps them for the
 * object's lifetime. Each store pairs the adapter that the given adapter factory returns for that
 * type with the matching settings factory. Callers fetch a store through GetSettingStore, which
 * maps the type argument to the kept instance by exact type comparison. The session store and the
 * export/import helper are exposed as properties instead, and the session store's current session
 * feeds CreateSessionModel.
 */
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
    public class StoreFactory : IStoreFactory
    {
        /// <summary>
        /// Get session store to handle session. Only one instance is created for whole session.
        /// </summary>
        public ISessionStore SessionStore { get; private set; }

        /// <summary>
        /// Each of these ten stores is created once in the constructor, and GetSettingStore returns
        /// the same reference on every request for its type, so all callers share its state.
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
            // Each store asks the adapter factory once for its own type, so construction makes
            // eleven GetAdapter calls, counting the session store. The export/import helper
            // receives the adapter factory itself.
            profileStore = new SettingsStore<ProfileSettings>(adapterFactory.GetAdapter<ProfileSettings>(), new ProfileSettingsFactory());
            recentProjectStore = new SettingsStore<RecentProject>(adapterFactory.GetAdapter<RecentProject>(), new RecentlyProjectsFactory());
            printerStore = new SettingsStore<PrinterSettings>(adapterFactory.GetAdapter<PrinterSettings>(), new PrinterSettingsFactory());
            pmStore = new SettingsStore<PMSettings>(adapterFactory.GetAdapter<PMSettings>(), new PMSettingsFactory());
            plasticStore = new SettingsStore<PlasticSettings>(adapterFactory.GetAdapter<PlasticSettings>(), new PlasticSettingsFactory());
            slotStore = new SettingsStore<SlotSettings>(adapterFactory.GetAdapter<SlotSettings>() , new SlotSettingsFactory());
            // The session store keeps the one session record over the same adapter factory and is
            // assigned to an ISessionStore property, not kept in a private field.
            SessionStore = new SessionStore(adapterFactory.GetAdapter<SessionSettings>(), new SessionSettingsFactory());
            compositeStore = new SettingsStore<CompositeSettings>(adapterFactory.GetAdapter<CompositeSettings>(), new CompositeSettingsFactory());
            extruderCStore = new SettingsStore<ExtruderCSettings>(adapterFactory.GetAdapter<ExtruderCSettings>(), new ExtruderCSettingsFactory());
            extruderPStore = new SettingsStore<ExtruderPSettings>(adapterFactory.GetAdapter<ExtruderPSettings>(), new ExtruderPSettingsFactory());
            slotExtruderMaterialSettingStore = new SettingsStore<SlotExtruderMaterialSetting>(adapterFactory.GetAdapter<SlotExtruderMaterialSetting>(), new SlotExtruderMaterialSettingsFactory());
            ExportImportHelper = new ExportImportHelper(adapterFactory);
        }
        //Public Functions
        public ISettingsStore<T> GetSettingStore<T>() where T : class, IBaseSettings
        {
            // The checks use == on exact types, so a subclass of a listed type matches no branch
            // and reaches the final exception, as SessionSettings does. The as cast cannot fail,
            // because each branch returns the field whose type argument equals T. For example,
            // PMSettings passes eight checks before pmStore is returned.
            Type type = typeof(T);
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
        /// Session is read from the session store at each call, and the caller's printer, profile
        /// and SEM list reference are passed on as given.
        /// </summary>
        public SessionModel CreateSessionModel(PrinterSettings printer, ProfileSettings profile, List<ISEMModel> currentSessionSems)
        {
            return new SessionModel(SessionStore.Session, printer, profile, currentSessionSems);
        }
    }
}
