/*
 * Brings the setting stores in line with settings imported from a path, and compares temporary
 * entries with stored ones. Each import is diffed against the store by ID, which adds, deletes or
 * updates entries, and then approval is cleared on stored approved-type entries whose ID the
 * import lacks. Profiles are handled child-first: each imported profile's PM settings are synced
 * before the profile list itself. The temp check pairs every stored non-temp entry with a temp
 * entry of the same ID. The report keeps only pairs whose temp copy has a higher modification
 * tick, while UpdateTempSettings passes every paired ID on.
 */
using Aura2.Aura.Util.Extensions;
using Aura2.SettingsDB.Factory;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Settings.Profile;
using Aura2.SettingsDB.Stores;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO.Compression;
using System.Linq;

namespace Aura2.SettingsDB.StoreManager
{
    public partial class StoreManager
    {
        protected virtual void UpdateToNewProfiles(string path)
        {
            var profileStore = _settingsManager.GetSettingStore<ProfileSettings>();
            var currentProfiles = _settingsManager.ExportImportHelper.Import<ProfileSettings>(path).ToList();
            SetAPOnMatchingSettings(profileStore, currentProfiles);
            var pmSettings = _settingsManager.ExportImportHelper.Import<PMSettings>(path);

            // Groups imported PM settings by owning profile ID and attaches the imported profile
            // with that ID, or null when the import has no such profile; null groups never match
            // in the loop below, so their PMs are not applied.
            var groupedPMtpm = pmSettings.GroupBy(c => c.ProfileGuid,
                (idProfile, pmset) => new { profile = currentProfiles.FirstOrDefault(p => p.ID == idProfile), pmset }).ToList();
            var profiles = profileStore.ReadAll().Where(c => !c.IsReadOnly).ToList();
            // Stored editable profiles missing from the import get LowAP, and the list is filtered
            // by IsReadOnly again afterwards before it serves as the current set.
            profiles.Except(currentProfiles, c => c.ID, c => c.ID).ForEach(LowAP);
            profiles = profiles.Where(c => !c.IsReadOnly).ToList();

            foreach (var profile in currentProfiles)
            {
                var groupedPM = groupedPMtpm.SingleOrDefault(c => c.profile == profile);

                // A profile with no PM in the import gets an empty list, so UpdateToNew deletes
                // all of that profile's stored PMs.
                var apPMs = groupedPM != null ? groupedPM.pmset.ToList() : new List<PMSettings>();
                var currentPMs = _settingsManager.GetSettingStore<PMSettings>().ReadAll().Where(c => c.ProfileGuid == profile.ID).ToList();

                UpdateToNew(apPMs, currentPMs);
            }

            // Only non-read-only stored profiles count as currents, so read-only profiles are
            // never deleted or updated here.
            UpdateToNew(currentProfiles, profiles);
        }

        /// <summary>
        /// Diffs by ID: with news {A,B} and currents {B,C}, A is added, C is deleted, and the
        /// stored B takes its values from the imported B. Edits are applied to the stored object,
        /// not the imported one.
        /// </summary>
        public virtual void UpdateToNew<T>(List<T> news, List<T> currents, bool removeApIfNotInNews = true) where T : class, IBaseSettings
        {
            var store = _settingsManager.GetSettingStore<T>();
            var toAdd = news.Except(currents, y => y.ID, y => y.ID);
            var toDelete = currents.Except(news, y => y.ID, y => y.ID);
            var toEdit = currents.Join(news, y => y.ID, h => h.ID, (db, xml) => new { db, xml }).ToList();

            toAdd.ForEach(store.Add);
            toDelete.ForEach(store.Delete);
            toEdit.ForEach(c => c.db.Update(c.xml));
            // Approval is cleared only for types carrying IBelmetoApproved, and callers can turn
            // it off when the new list is partial.
            if (removeApIfNotInNews && typeof(T).GetInterfaces().Contains(typeof(IBelmetoApproved)))
            {
                SyncAP(news);
            }
        }

        /// <summary>
        /// Upserts each imported item by ID and never deletes stored entries missing from the
        /// import. Approval on those missing entries is still cleared when T is an approved type,
        /// and here there is no opt-out.
        /// </summary>
        protected virtual void UpdateToNewNoChildren<T>(string path) where T : class, IBaseSettings
        {
            var store = _settingsManager.GetSettingStore<T>();
            var list = _settingsManager.ExportImportHelper.Import<T>(path);
            if (typeof(T) == typeof(PlasticSettings))
            {
                SetAPOnMatchingSettings(_settingsManager.GetSettingStore<PlasticSettings>(), list.Cast<PlasticSettings>().ToList());
            }
            else if (typeof(T) == typeof(CompositeSettings))
            {
                SetAPOnMatchingSettings(_settingsManager.GetSettingStore<CompositeSettings>(), list.Cast<CompositeSettings>().ToList());
            }
            if (typeof(T).GetInterfaces().Contains(typeof(IBelmetoApproved)))
            {
                // Runs before the upsert loop and only touches stored entries whose ID is absent
                // from the import, so entries added below are not affected.
                SyncAP(list);
            }

            foreach (var item in list)
            {
                var resultDB = store.Read(item.ID.GetGuidKey(), false);
                if (resultDB == null)
                {
                    store.Add(item);
                }
                else
                {
                    resultDB.Update(item);
                }
            }
        }

        protected virtual void UpdateToNewSessionAP(string path)
        {
            var sessionStore = _settingsManager.GetSessionStore();
            // Only the first imported session is used; when the import has none, the current
            // session is left unchanged.
            var sessionAP = _settingsManager.ExportImportHelper.Import<SessionSettings>(path).FirstOrDefault();
            if (sessionAP == null)
                return;

            var currentSession = sessionStore.GetSettings();
            currentSession.UpdateCommon(sessionAP);
        }

        protected virtual void SyncAP<T>(IEnumerable<T> newAP) where T : class, IBaseSettings
        {
            // Entries whose ID is in newAP keep their approval as it is. Every stored entry of the
            // type that implements IBelmetoApproved and is absent is set unapproved and saved one
            // at a time.
            var newAPCod = newAP.Select(c => c.ID).ToList();
            var currents = _settingsManager.GetSettingStore<T>().Settings.OfType<IBelmetoApproved>().Where(c => !newAPCod.Contains(c.ID)).ToList();
            foreach (var current in currents)
            {
                current.ManagedState.IsApproved = false;
                current.ManagedState.Save();
            }
        }

        /// <summary>
        /// The tuple holds a flag that is true when any of the four reports has a line, then the
        /// report lines for printers, profiles, plastics and composites, in that order.
        /// </summary>
        public (bool, List<string>, List<string>, List<string>, List<string>) CheckForUpdateTempSettings()
        {
            var updateSessionSetting = false;
            var printerSettings = CollectStoreReport<PrinterSettings>(ref updateSessionSetting);
            var profiles = CollectStoreReport<ProfileSettings>(ref updateSessionSetting);
            var resins = CollectStoreReport<PlasticSettings>(ref updateSessionSetting);
            var composites = CollectStoreReport<CompositeSettings>(ref updateSessionSetting);
            return (updateSessionSetting, printerSettings, profiles, resins, composites);
        }

        /// <summary>
        /// The flag is only ever raised here and never reset, so it accumulates across the four
        /// calls.
        /// </summary>
        private List<string> CollectStoreReport<T>(ref bool updateSessionSetting) where T : class, IBaseSettings
        {
            var listCompareTotal = CompareStoreEntries(_settingsManager.GetSettingStore<T>());
            if (listCompareTotal.Count > 0)
                updateSessionSetting = true;
            return listCompareTotal;
        }

        private List<string> CompareStoreEntries<T>(ISettingsStore<T> store) where T : class, IBaseSettings
        {
            var comparationString = new List<string>();

            foreach (var id in GetChangedSettingIds(store))
            {
                // Both First calls find a match because the ID came from both subsets; when there
                // are duplicates, the first match wins. Entries must implement IBaseSettingsUpdate
                // and IBaseSettingsWithName, or the casts below throw.
                var newSetting = store.Settings.First(c => c.ID == id && c.IsTemp);
                var current = store.Settings.First(c => c.ID == id && !c.IsTemp);

                int newTick = ((IBaseSettingsUpdate)newSetting).ModificationTick;
                int currentTick = ((IBaseSettingsUpdate)current).ModificationTick;

                // Only a strictly newer temp copy is reported: a current tick of 5 and a temp tick
                // of 7 give the name's Total text followed by "ApC 5 A 7", while equal ticks are
                // skipped.
                if (newTick <= currentTick)
                    continue;

                var totalString = ((IBaseSettingsWithName)current).Name.Total;
                comparationString.Add($"{totalString} ApC {currentTick} A {newTick}");
            }

            return comparationString;
        }

        private List<Guid> GetChangedSettingIds<T>(ISettingsStore<T> store) where T : class, IBaseSettings
        {
            var lists = SplitSettingsByTemp(store);
            // Item1 holds the non-temp entries and Item2 the temp ones. An ID is returned when it
            // appears in both, with no tick comparison, and once for each non-temp entry that
            // carries it.
            return lists.Item1.Select(c => c.ID).Where(id => lists.Item2.Any(c => c.ID == id)).ToList();
        }

        private (List<T>, List<T>) SplitSettingsByTemp<T>(ISettingsStore<T> store) where T : class, IBaseSettings
        {
            return (FilterSettingsByFlag(store, false), FilterSettingsByFlag(store, true));
        }

        private List<T> FilterSettingsByFlag<T>(ISettingsStore<T> store, bool isTemp) where T : class, IBaseSettings
        {
            return store.Settings.Where(c => c.IsTemp == isTemp).ToList();
        }

        /// <summary>
        /// Uses the same pairing as the report but without the tick check, so IDs whose temp copy
        /// is older or equal are passed on too.
        /// </summary>
        public void UpdateTempSettings()
        {
            var printers = GetChangedSettingIds(_settingsManager.GetSettingStore<PrinterSettings>());
            UpdatePrinterSettings(printers);

            var profiles = GetChangedSettingIds(_settingsManager.GetSettingStore<ProfileSettings>());
            UpdateExistingProfiles(profiles);

            var resins = GetChangedSettingIds(_settingsManager.GetSettingStore<PlasticSettings>());
            ReplaceSettingsById<PlasticSettings>(resins);

            var composites = GetChangedSettingIds(_settingsManager.GetSettingStore<CompositeSettings>());
            ReplaceSettingsById<CompositeSettings>(composites);
        }
    }
}
