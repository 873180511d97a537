/*
 * Settles conflicts between temporary edits and persisted settings, then writes cleared items to
 * storage, with one overload for printers and one for profiles. Printers bring slots, C and P
 * extruders and slot-extruder-material links; profiles bring PM settings. Each conflict's
 * ConflictMode picks the path: Override copies the temporary record onto the persisted one, and
 * Clone makes a copy of the temporary one. Cleared items go through LowAP and are written, then
 * their temporary children are written after them. The profile path uses SyncProfileMaterials and
 * RemoveOrphanedPMSettings to drop PM settings whose plastic or composite can no longer be read.
 */
using Unity;
using Aura2.SettingsDB.Stores;
using System.Collections.Generic;
using System.Linq;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Settings.Profile;
using Aura2.Aura.Util.Extensions;
using System;
using Microsoft.Extensions.Logging;

namespace Aura2.SettingsDB.StoreManager
{
    public partial class StoreManager
    {
        #region Protected methods
        /// <summary>
        /// Only the first entry of the conflicts dictionary is handled, and any further entries are
        /// ignored. The clears block does not depend on the conflicts block, so one call can run
        /// both.
        /// </summary>
        protected virtual void ProcessConflictsAndClearsForTemp(Dictionary<PrinterSettings, ConflictMode> conflicts, IReadOnlyCollection<PrinterSettings> clears,
            List<ExtruderCSettings> tempExtrudersC, List<ExtruderPSettings> tempExtrudersP, List<SlotSettings> tempSlots)
        {
            var printerStore = _container.GetSettingStore<PrinterSettings>();
            var slotExtruderMatsStore = _container.GetSettingStore<SlotExtruderMaterialSetting>();
            var slotsStore = _container.GetSettingStore<SlotSettings>();
            if (conflicts.TrueAny())
            {
                var selectedConflict = conflicts.FirstOrDefault();
                var selectedForead = selectedConflict.Key;


                var persistedPrinter = printerStore.Read(selectedForead.Id);
                var slotsForPrinter = tempSlots.Where(s => s.ParentId == selectedForead.Id);
                var soemForSlots = slotExtruderMatsStore.ReadAll();

                // Picks the slot-extruder-material records whose parent is one of this printer's
                // temporary slots. Records with an empty ParentId are filtered out before the
                // join.
                var allTempSomesForSlotsForPrinter =
                    slotsForPrinter.Join(
                        soemForSlots.Where(s => s.ParentId != Guid.Empty),
                        s1 => s1.Id,
                        s2 => s2.ParentId,
                        (s1, s2) => s2
                    ).ToList();

                // Matches the same records against the slots already stored for the printer, so
                // the drop step gets both the temporary and the persisted links.
                var persistedSlotsForPrinter = slotsStore.ReadByParent(selectedForead.Id).ToList();
                var allPersistedSomesForSlotsForPrinter = soemForSlots.Where(s => s.ParentId != Guid.Empty)
                    .Join(persistedSlotsForPrinter, s1 => s1.ParentId, s2 => s2.Id, (s1, s2) => s1).ToList();

                var conflict = conflicts.FirstOrDefault();
                var modeSelected = conflict.Value;
                if (modeSelected == ConflictMode.Override)
                {
                    ApplyUpdate(persistedPrinter, selectedForead);

                    // Total is read after ApplyUpdate, so the updated value decides whether the
                    // links are dropped or kept.
                    if (!persistedPrinter.Total)
                        DropSlotsExtruderMaterialSettings(allTempSomesForSlotsForPrinter, allPersistedSomesForSlotsForPrinter);

                    UpdateChildren(tempExtrudersP, persistedPrinter);
                    UpdateChildren(tempExtrudersC, persistedPrinter);
                    UpdateChildren(tempSlots, persistedPrinter);

                }
                else if (modeSelected == ConflictMode.Clone)
                {
                    var cloned = CloneItemSettings(selectedForead, true, true);
                }
            }

            if (clears.TrueAny())
            {
                var slotsTemp = tempSlots;
                // Only records that pass soemsComp are joined to the temporary slots, and the
                // final write covers just those.
                var slotExtruderMats = slotExtruderMatsStore.ReadAll().Where(s => soemsComp(s));

                var allSomesForSlots = slotsTemp.Join(slotExtruderMats, s1 => s1.Id, s2 => s2.ParentId, (s1, s2) => s2).ToList();

                foreach (var clear in clears)
                {
                    LowAP(clear);
                    printerStore.WriteToDB(clear);
                }
                // Writes run in this order: printers, then slots, then C extruders, then P
                // extruders, then slot-extruder-material links.
                tempSlots.ForEach(slotsStore.WriteToDB);
                tempExtrudersC.ForEach(_container.GetSettingStore<ExtruderCSettings>().WriteToDB);
                tempExtrudersP.ForEach(_container.GetSettingStore<ExtruderPSettings>().WriteToDB);
                allSomesForSlots.ForEach(slotExtruderMatsStore.WriteToDB);


            }
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected virtual void ProcessConflictsAndClearsForTemp(Dictionary<ProfileSettings, ConflictMode> conflicts, List<ProfileSettings> clears, IList<PMSettings> tempPMSettings)
        {
            var profileStore = _container.GetSettingStore<ProfileSettings>();
            var pmStore = _container.GetSettingStore<PMSettings>();

            // Unlike the printer overload, this loop handles every conflict in the dictionary.
            foreach (var conflict in conflicts)
            {
                var persisted = profileStore.Read(conflict.Key.Id);
                // The persisted profile's PM settings are read before any update, and the Override
                // path passes them to SyncProfileMaterials as removals.
                var persistedPms = pmStore.ReadAll().Where(p => p.ParentId == persisted.Id).ToList();
                var mode = conflict.Value;

                if (mode == ConflictMode.Clone)
                {
                    // The Clone path passes null as previous, so SyncProfileMaterials runs only
                    // its final branch, which breaks material links on the new profile.
                    var prof = profileStore.Clone(conflict.Key, true);
                    LowAP(prof);

                    SyncProfileMaterials(null, prof, null, tempPMSettings);
                }
                else if (ConflictMode.Override == mode)
                {
                    ApplyUpdate(persisted, conflict.Key);
                    SyncProfileMaterials(persisted, conflict.Key, persistedPms, tempPMSettings);

                }
            }

            if (clears.TrueAny())
            {
                foreach (var clear in clears)
                {
                    LowAP(clear);
                    profileStore.WriteToDB(clear);
                }

                // tempPMSettings may be null, and in that case only the cleared profiles are
                // written.
                if (tempPMSettings != null)
                    tempPMSettings.ForEach(pmStore.WriteToDB);
            }
        }

        #endregion

        #region NonPublic Methods

        /// <summary>
        /// Which branch runs depends on which arguments are null. With both profiles given and
        /// previous.Total true, it returns at once. With both given, Total false and a non-null
        /// list, it prunes orphans, removes the old PMs and clones the remaining temporary ones.
        /// With previous null and afterwards and the list non-null, it prunes orphans and calls
        /// BreakTransitivesMaterial on afterwards for each remaining PM's material.
        /// </summary>
        private void SyncProfileMaterials(ProfileSettings previous, ProfileSettings afterwards, IList<PMSettings> removals, IList<PMSettings> selectExistingAndSet)
        {
            if (previous != null && afterwards != null)
                if (previous.Total)
                    return;

            if (previous != null && afterwards != null)
                if (previous.Total == false && selectExistingAndSet != null)
                {
                    RemoveOrphanedPMSettings(selectExistingAndSet);
                    removals.ForEach(RemoveItemSettings);
                    selectExistingAndSet.ForEach(ClonePmSettings);
                }


            if (previous == null)
                if (afterwards != null)
                    if (selectExistingAndSet != null)
                    {
                        RemoveOrphanedPMSettings(selectExistingAndSet);

                        foreach (var somePm in selectExistingAndSet)
                        {
                            var maybeIdPlastics = somePm.PlasticId;
                            IMaterial material;
                            if (maybeIdPlastics.HasValue)
                            {
                                // PlasticId is checked first. A PM with no PlasticId is expected
                                // to carry a CompositeId here.
                                material = _container.GetSettingStore<PlasticSettings>().Read(somePm.PlasticId.Value);
                            }
                            else
                            {
                                material = _container.GetSettingStore<CompositeSettings>().Read(somePm.CompositeId.Value);
                            }
                            BreakTransitivesMaterial(afterwards, material);
                        }
                    }
        }

        private void RemoveOrphanedPMSettings(IList<PMSettings> somePMS)
        {
            // The loop walks backwards so that RemoveAt never shifts an index it has not yet
            // visited. With three items, removing index 2 leaves indices 1 and 0 where they were.
            for (var pmsIndex = somePMS.Count - 1; pmsIndex >= 0; pmsIndex--)
            {
                if(somePMS[pmsIndex].PlasticId.HasValue)
                    if (_container.GetSettingStore<PlasticSettings>().Read(somePMS[pmsIndex].PlasticId.Value) == null)
                    {
                        somePMS.RemoveAt(pmsIndex);
                        // After a removal, the item at this index is gone, so the composite check
                        // is skipped.
                        continue;
                    }

                if (somePMS[pmsIndex].CompositeId.HasValue)
                    if (_container.GetSettingStore<CompositeSettings>().Read(somePMS[pmsIndex].CompositeId.Value) == null)
                    {
                        somePMS.RemoveAt(pmsIndex);
                        continue;
                    }
            }
        }

        #endregion

    }
}
