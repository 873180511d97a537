/*
 * Exposes the static SessionHelper synchronization routines through the ISessionHelperWrapper
 * instance interface, passing every argument through unchanged, so that the printer, the materials
 * and the profile of a session memento can be synchronized against their stores.
 */
using Aura2.Settings.Memento;
using Aura2.SettingsDB.Stores;

namespace Aura2.Settings.Session
{
    public class SessionHelperWrapper : ISessionHelperWrapper
    {
        public void SynchronizePrinter(
            ISessionMemento session
            , ISettingsStore<IPrinterMemento> printerStore
            , ISettingsFactory factory)
        {
            SessionHelper.SynchronizePrinter(session, printerStore, factory);
        }

        /// <summary>
        /// Plastic and fiber materials come from separate stores, and both are handed over in one
        /// call.
        /// </summary>
        public void SynchronizeMaterials(
            ISessionMemento session
            , ISettingsStore<IMaterialPMemento> plasticStore
            , ISettingsStore<IMaterialFMemento> fiberStore
            , ISettingsFactory factory)
        {
            SessionHelper.SynchronizeMaterials(session, plasticStore, fiberStore, factory);
        }

        public void SynchronizeProfile(ISessionMemento session, ISettingsStore<IProfileMemento> profileStore, ISettingsFactory factory)
        {
            SessionHelper.SynchronizeProfile(session, profileStore, factory);
        }
    }
}
