/*
 * Resolves conflicts and clears for printer, profile and generic settings. Each overload first
 * walks its conflict dictionary. An Overwrite entry reads the stored record with the same ID and
 * applies the incoming record to it, while a Branch entry clones the incoming record instead. It
 * then walks the cleared records, handing each one and its children, matched by parent or profile
 * ID, to AddExistItem, or for the generic overload writing each one to its store. Conflict modes
 * other than Overwrite and Branch fall through the switch with no action.
 */
using Aura2.SettingsDB.Helpers;
using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Util.Extensions;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Settings;
using System.Diagnostics.CodeAnalysis;
using Aura2.SettingsDB.Settings.Profile;
using Aura2.SettingsDB.Stores;

namespace Aura2.SettingsDB.StoreManager
{
    public partial class StoreManager
    {
        /// <summary>
        /// Pairs old and new SlotExtruderMaterialSetting items by ID with an inner join, so only
        /// IDs present in both collections get a pair. For example, old IDs 1 and 2 with new IDs 2
        /// and 3 yield one pair, for ID 2, and an ID repeated on both sides yields one pair per
        /// combination. Both full collections and the pairs go to UpdateNotAPListBSContainer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected virtual void UpdateChildren(IReadOnlyCollection<SlotExtruderMaterialSetting> newSEMSettings, IReadOnlyCollection<SlotExtruderMaterialSetting> oldSEMSettings)
        {
            var linkedValue = oldSEMSettings.Join(
                newSEMSettings,
                (oldValue) => oldValue.ID,
                (newValue) => newValue.ID,
                (oldValue, newValue) => (OldValue: oldValue, NewValue: newValue)).ToList();

            UpdateNotAPListBSContainer(oldSEMSettings, newSEMSettings, linkedValue);
        }

        protected virtual void ProcessConflictsAndClears(Dictionary<PrinterSettings, ConflictMode> conflicts, IReadOnlyCollection<PrinterSettings> clears, IList<ExtruderCSettings> extrudersC, IList<ExtruderPSettings> extrudersP, IList<SlotSettings> slots, IList<SlotExtruderMaterialSetting> sems)
        {
            // Reassigned for each cleared printer to hold that printer's slots, so the same list
            // can be passed to AddExistItem and then given its SEMs.
            List<SlotSettings> mSlotSettings = default;

            // Conflicted items
            if (conflicts.TrueAny() == true)
            {
                // Keys are the incoming printer records, and each value chooses how that record is
                // resolved.
                foreach (var conflictItem in conflicts)
                {
                    var conflictMode = conflictItem.Value;
                    PrinterSettings conflictClone;
                    switch (conflictMode)
                    {
                        case ConflictMode.Overwrite:
                            // Update old data
                            var oldClone = DIContainer.GetSettingStore<PrinterSettings>().Read(conflictItem.Key.ID);

                            // The stored copy is read by the incoming ID before the incoming
                            // record is applied to it. Children are then updated against the
                            // incoming record, in the order slots, ExtruderCSettings,
                            // ExtruderPSettings.
                            ApplyUpdate(oldClone, conflictItem.Key);

                            UpdateChildren(slots, conflictItem.Key);

                            UpdateChildren(extrudersC, conflictItem.Key);

                            UpdateChildren(extrudersP, conflictItem.Key);
                                
                            break;
                        case ConflictMode.Branch:
                            // Branch new with add items as it
                            conflictClone = DIContainer.GetSettingStore<PrinterSettings>().Clone(conflictItem.Key);

                            // The clone is passed to LowAP, but children are still selected by the
                            // incoming record's ID.
                            LowAP(conflictClone);

                            extrudersC.Where(x => x.ParentID == conflictItem.Key.ID).ForEach(AddExistItem);

                            extrudersP.Where(x => x.ParentID == conflictItem.Key.ID).ForEach(AddExistItem);

                            slots.Where(x => x.ParentID == conflictItem.Key.ID).ForEach(AddExistItem);

                            break;
                    }
                }
            }

            // Clearing
            if (clears.TrueAny() == true)
            {
                foreach (var clearItem in clears)
                {
                    var id = clearItem.ID;

                    AddExistItem(clearItem);

                    // Materialized because these slots are walked twice, first for AddExistItem
                    // and then to attach their SEMs.
                    mSlotSettings = slots.Where(x => x.ParentID == id).ToList();

                    mSlotSettings.ForEach(AddExistItem);

                    extrudersC.Where(x => x.ParentID == id).ForEach(AddExistItem);

                    extrudersP.Where(x => x.ParentID == id).ForEach(AddExistItem);

                    // A slot receives the SEMs whose slot ID equals its ID and whose extruder ID
                    // matches any extruder in either full extruder list, not only the cleared
                    // printer's extruders. For example, a SEM for this slot that points at an
                    // extruder ID found in neither list is left out.
                    mSlotSettings.ForEach(x => x.AddSEM(sems
                                                    .Where(y => y.GetSlotID() == x.ID)
                                                    .Where(y => extrudersC.Any(z => z.ID == y.GetExtruderID()) || extrudersP.Any(z => z.ID == y.GetExtruderID()))));
                }
            }
        }

        protected virtual void ProcessConflictsAndClears(Dictionary<ProfileSettings, ConflictMode> conflicts, IReadOnlyCollection<ProfileSettings> clears, IList<PMSettings> pmSettingses)
        {
            // Conflicted items
            if (conflicts.TrueAny() == true)
            {
                foreach (var conflictItem in conflicts)
                {
                    var conflictMode = conflictItem.Value;
                    ProfileSettings conflictClone;
                    switch (conflictMode)
                    {
                        case ConflictMode.Overwrite:
                            // Update old data
                            var oldClone = DIContainer.GetSettingStore<ProfileSettings>().Read(conflictItem.Key.ID);

                            ApplyUpdate(oldClone, conflictItem.Key);

                            // This UpdateChildren overload is given a selector for each PMSettings
                            // ID rather than a parent record list.
                            UpdateChildren(pmSettingses, x => x.ID, conflictItem.Key);

                            break;
                        case ConflictMode.Branch:
                            // Branch new with children items
                            conflictClone = DIContainer.GetSettingStore<ProfileSettings>().Clone(conflictItem.Key);

                            LowAP(conflictClone);

                            // This query is lazy and runs when ForEach enumerates it. Here a
                            // branched profile's children go to LowAP, whereas the printer path
                            // passes them to AddExistItem.
                            var children = pmSettingses.Where(x => x.GetProfileID() == conflictItem.Key.ID);

                            children.ForEach(LowAP);

                            break;
                    }
                }
            }

            // Clearing
            if (clears.TrueAny() == true)
            {
                foreach (var clearItem in clears)
                {
                    AddExistItem(clearItem);

                    // ToList takes a snapshot of the matching PMSettings before AddExistItem runs
                    // on them.
                    pmSettingses.Where(x => x.GetProfileID() == clearItem.ID).ToList().ForEach(AddExistItem);
                }
            }
        }

        protected virtual void ProcessConflictsAndClearsForTemp<TModel>(Dictionary<TModel, ConflictMode> conflicts, IEnumerable<TModel> clears)
            where TModel : class, IBaseSettings
        {
            TModel mClone = default;
            // The store is resolved once for TModel and shared by the Overwrite reads and the
            // clear writes.
            var store = DIContainer.GetSettingStore<TModel>();
            // Conflicted items
            if (conflicts.TrueAny() == true)
            {
                foreach (var conflictItem in conflicts)
                {
                    var conflictMode = conflictItem.Value;
                    switch (conflictMode)
                    {
                        case ConflictMode.Overwrite:
                            // Update old data
                            mClone = store.Read(conflictItem.Key.ID);

                            ApplyUpdate(mClone, conflictItem.Key);

                            break;
                        // Branch uses CloneItemSettings instead of the store's Clone, and no
                        // children are involved.
                        case ConflictMode.Branch:
                            // Branch new with children items
                            mClone = CloneItemSettings(conflictItem.Key);

                            break;
                    }
                }
            }

            // Clearing
            foreach (var clearItem in clears)
            {
                // Clears have no TrueAny guard here, so an empty sequence does nothing. Each item
                // passes through LowAP before WriteToDB, so whatever LowAP changes is in place
                // before the write.
                LowAP(clearItem);

                store.WriteToDB(clearItem);
            }
        }
    }
}
