/*
 * Pairs settings records that point at one another through NewId with the records whose key
 * matches, and passes each pair to UpdateWithNew along with the store for that type. For each
 * guid, the printer and profile paths find the record keyed by it and the record whose NewId holds
 * it. They then gather the child slot, extruder or PM records of both and update those children
 * before the parent record. Each replace method does its pairing in UpdateTempToNewAP. Smaller
 * helpers find, remove and clone slot material and PM records, and apply a material to the current
 * material group.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Security.Cryptography;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Settings.Profile;
using Aura2.SettingsDB.Settings.ProjectSettings;
using Aura2.SettingsDB.Stores;
using Aura2.SettingsDB.ValueGeneric;

namespace Aura2.SettingsDB.StoreManager
{
    public partial class StoreManager
    {
        private void ReplacePrinterSettings(List<Guid> newProfiles)
        {
            // Single throws unless exactly one printer has the guid as key and exactly one has it
            // as NewId, so a bad guid stops the loop with earlier guids already updated.
            foreach (var newProf in newProfiles)
            {
                // new profile
                PrinterSettings newData = SettingsDb.GetSettingStore<PrinterSettings>().Settings.Single(x => x.key == newProf);
                PrinterSettings oldData = SettingsDb.GetSettingStore<PrinterSettings>().Settings.Single(x => x.NewId == newProf);

                List<SlotSettings> newSlots = SettingsDb
                    .GetSettingStore<SlotSettings>()
                    .ReadByParent(newData.key).ToList();
                List<SlotSettings> oldSlots = SettingsDb
                    .GetSettingStore<SlotSettings>()
                    .ReadByParent(oldData.key).ToList();

                List<ExtruderPSettings> newItemsP = SettingsDb
                    .GetSettingStore<ExtruderPSettings>()
                    .ReadByParent(newData.key).ToList();
                List<ExtruderPSettings> oldItemsP = SettingsDb
                    .GetSettingStore<ExtruderPSettings>()
                    .ReadByParent(oldData.key).ToList();

                List<ExtruderCSettings> newItemsC = SettingsDb
                    .GetSettingStore<ExtruderCSettings>()
                    .ReadByParent(newData.key).ToList();
                List<ExtruderCSettings> oldItemsC = SettingsDb
                    .GetSettingStore<ExtruderCSettings>()
                    .ReadByParent(oldData.key).ToList();

                // Children pair across the two printers only by NewId to key: an old slot with
                // NewId S2 pairs with the new slot keyed S2, and a child without a partner is left
                // untouched.
                UpdateTempToNewAP(newSlots, oldSlots);
                UpdateTempToNewAP(newItemsP, oldItemsP);
                UpdateTempToNewAP(newItemsC, oldItemsC);

                // The printer record itself is updated last, after its slots and extruders.
                UpdateTempToNewAP(new List<PrinterSettings>() { newData }, new List<PrinterSettings>() { oldData });
            }
        }
        
        private void ReplaceProfileSettings(List<Guid> newProfiles)
        {
            foreach (var newProf in newProfiles)
            {
                // new profile
                ProfileSettings newProfile = SettingsDb.GetSettingStore<ProfileSettings>().Settings.Single(x => x.key == newProf);
                ProfileSettings oldProfile = SettingsDb.GetSettingStore<ProfileSettings>().Settings.Single(x => x.NewId == newProf);

                // PM records are not read by parent; they are filtered by ProfileId from the whole
                // store.
                List<PMSettings> newPMs = SettingsDb.GetSettingStore<PMSettings>().ReadAll()
                    .Where(x => x.ProfileId == newProfile.key).ToList();
                List<PMSettings> oldPMs = SettingsDb.GetSettingStore<PMSettings>().ReadAll()
                    .Where(x => x.ProfileId == oldProfile.key).ToList();
                
                UpdateTempToNewAP(newPMs, oldPMs);

                UpdateTempToNewAP(new List<ProfileSettings>() { newProfile }, new List<ProfileSettings>() { oldProfile });
            }
        }

        private void ReplaceSettingsById<T0>(List<Guid> newProfiles) where T0 : class, IBaseSettings
        {
            var oldParents = SettingsDb.GetSettingStore<T0>()
                .Settings.Where(x => newProfiles.Contains(x.key))
                .ToList();

            List<T0> newParents = SettingsDb
                .GetSettingStore<T0>()
                .Settings.Where(x => newProfiles.Contains(x.NewId))
                .ToList();
            
            // For a guid A, the records keyed A go in as the first argument and those whose NewId
            // is A as the second, the same roles as in the printer and profile paths, but no child
            // records are touched.
            UpdateTempToNewAP(oldParents, newParents);
        }

        public virtual void UpdateTempToNewAP<T>(List<T> news, List<T> currents) where T : class, IBaseSettings
        {
            ISettingsStore<T> current = SettingsDb.GetSettingStore<T>();

            // Inner join: a current C with NewId K and a new N keyed K give one pair, with N as
            // source and C as target; unmatched records give no call, and duplicate keys give one
            // call per match.
            var grouped = currents
                .Join(news, to => to.NewId, from => from.key, (to, from) => new { from, to })
                .ToList();

            grouped.ForEach(f => { UpdateWithNew(f.from, f.to, current); });
        }

        private IEnumerable<SlotExtruderMaterialSetting> GetSlotMaterialSettings(SlotSettings slot)
        {
            return FindSlotMaterials(slot);
        }

        private void RemoveSlotMaterial<T0>(SlotExtruderMaterialSetting setting) where T0 : class, IBaseSettings
        {
            RemoveItemSettings(setting);
        }

        private void ClonePmSettings(PMSettings settings)
        {
            SettingsDb.GetSettingStore<PMSettings>().Clone(settings, true);
        }

        private IEnumerable<SlotExtruderMaterialSetting> FindSlotMaterials(SlotSettings slot)
        {
            // Where is deferred, so the filter runs each time the result is enumerated, against
            // the store's contents at that moment.
            var filtered = SettingsDb.GetSettingStore<SlotExtruderMaterialSetting>()
                .ReadAll()
                .Where(x => x.TempSlot == slot.key);

            return filtered;
        }

        private void ApplyMaterialModels(IMaterial material)
        {
            // updated material
            var parent = DbStores.MaterialGroupCurrent;
            parent.MaterialDataGroup = material;

            // The group gets the material first; then every material whose GroupSetting equals its
            // key is cloned.
            DbStores.Material.ReadAll().Where(x => x.GroupSetting == material.key)
                .ForEach(x => DbStores.Material.Clone(x, true));
        }
    }
}
