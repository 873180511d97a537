/*
 * Copies and deletes settings records held in typed setting stores, and carries each record's
 * dependent records along with it. Cloning a printer also clones its P and C extruders and its
 * slots, then points each cloned slot's extruder-material links at the cloned extruders; cloning a
 * profile copies its PM records. Removal deletes the record first and then cascades by type
 * through recursive RemoveItemSettings calls, clearing the current printer or profile on the app
 * settings handle. ResetAll and FixChanges apply one operation to a printer and to its slots and
 * extruders, and FixChanges ends every clone branch that does not throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Settings.Profile;

namespace Aura2.SettingsDB.StoreManager;

public partial class StoreManager
{
    /// <summary>
    /// Printer, plastic, composite and profile records have a branch here; any other type is still
    /// copied by CloneWithoutDB and then throws "No clone found". Child records are found by the
    /// source item's id and id source, and each child clone takes the new copy's id source and
    /// last-access time.
    /// </summary>
    public virtual TModel CloneItemSettingsWithoutDB<TModel>(TModel item, bool isTemp, bool lowAp = false) where TModel : class, IBaseSettings
    {
        var cloneItem = Store.GetSettingStore<TModel>().CloneWithoutDB(item, isTemp);
        switch (cloneItem)
        {
            case PrinterSettings printerSettings:
                // Maps each original extruder to its clone so that slot links can be pointed at
                // the copies below; Add throws if ReadByParent yields the same extruder twice.
                var extruderPSettingsMap = new Dictionary<IExtruder, IExtruder>();
                var originalExtruderPSettingsItems = Store.GetSettingStore<ExtruderPSettings>().ReadByParent(item.GetId(), item.GetIdSource()).ToList();
                foreach (var originalExtruderPSettings in originalExtruderPSettingsItems)
                {
                    var cloneExtruderPSettings = Store.GetSettingStore<ExtruderPSettings>().Clone(originalExtruderPSettings, printerSettings.GetIdSource(), printerSettings.GetTsLastAccess());
                    extruderPSettingsMap.Add(originalExtruderPSettings, cloneExtruderPSettings);
                }
                var extruderCSettingsMap = new Dictionary<IExtruder, IExtruder>();
                var originalExtruderCSettingsItems = Store
                    .GetSettingStore<ExtruderCSettings>()
                    .ReadByParent(item.GetId(), item.GetIdSource()).ToList();
                foreach (var originalExtruderCSettings in originalExtruderCSettingsItems)
                {
                    var cloneExtruderCSettings = Store.GetSettingStore<ExtruderCSettings>().Clone(originalExtruderCSettings, printerSettings.GetIdSource(), printerSettings.GetTsLastAccess());
                    extruderCSettingsMap.Add(originalExtruderCSettings, cloneExtruderCSettings);
                }
                var slotSettingsMap = new Dictionary<SlotSettings, SlotSettings>();
                var originalSlotSettingsItems = Store.GetSettingStore<SlotSettings>().ReadByParent(item.GetId(), item.GetIdSource()).ToList();
                foreach (var originalSlotSettings in originalSlotSettingsItems)
                {
                    var cloneSlotSettings = Store.GetSettingStore<SlotSettings>().Clone(originalSlotSettings, printerSettings.GetIdSource(), printerSettings.GetTsLastAccess());
                    slotSettingsMap.Add(originalSlotSettings, cloneSlotSettings);
                }
                // This loop runs only after all extruders are cloned, because links are remapped
                // through both maps. For example, with two P extruders and one C extruder, a link
                // on slot A to the C extruder misses the P map and hits the C map, so cloned slot
                // A gets a link to the cloned C extruder.
                foreach (var originalSlotSettings in slotSettingsMap)
                {
                    var originalSlotExtruderMaterialSettingsItems = originalSlotSettings.Key.GetSlotExtruderMaterialSettings().ToList();
                    foreach (var originalSlotExtruderMaterialSettings in originalSlotExtruderMaterialSettingsItems)
                    {
                        var extruderSettings = originalSlotExtruderMaterialSettings.GetExtruder();
                        var materialSettings = originalSlotExtruderMaterialSettings.GetMaterial();
                        // A link without an extruder is copied with a null extruder. The material
                        // is never remapped, so the clone's link holds the same material object as
                        // the original's.
                        if (extruderSettings != null)
                        {
                            if (extruderPSettingsMap.TryGetValue(extruderSettings, out var extruderPSettings))
                            {
                                extruderSettings = extruderPSettings;
                            }
                            else if (extruderCSettingsMap.TryGetValue(extruderSettings, out var extruderCSettings))
                            {
                                extruderSettings = extruderCSettings;
                            }
                            else
                            {
                                // Reached when a slot links to an extruder that is not a child of
                                // the source printer under its id source.
                                throw new Exception("Extruder not included in original items");
                            }
                        }
                        // Writes onto the cloned slot, which is the map's value, and leaves the
                        // original slot's links untouched.
                        originalSlotSettings.Value.SetAndSaveExtruderMaterialSettings(extruderSettings, materialSettings);
                    }
                }
                FixChanges(printerSettings);
                break;
            case PlasticSettings plasticSettings:
                FixChanges(plasticSettings);
                break;
            case CompositeSettings compositeSettings:
                FixChanges(compositeSettings);
                break;
            case ProfileSettings profileSettings:
                // Scans every PM record instead of reading by parent. A record belongs to the
                // profile when its group equals the profile id and its id source matches. The
                // clones are not collected; they are only created in the store.
                var originalPmSettingsItems = Store
                    .GetSettingStore<PMSettings>()
                    .ReadAll()
                    .Where(pm => pm.GetGroup() == item.GetId() && pm.GetIdSource() == item.GetIdSource())
                    .ToList();
                foreach (var originalPmSettings in originalPmSettingsItems)
                {
                    Store.GetSettingStore<PMSettings>().Clone(originalPmSettings, profileSettings.GetIdSource(), profileSettings.GetTsLastAccess());
                }
                FixChanges(profileSettings);
                break;
            default:
                throw new Exception("No clone found");
        }
        // LowAP runs after FixChanges in every branch.
        if (lowAp) LowAP(cloneItem);
        return cloneItem;
    }

    /// <summary>
    /// The copy is created under the original's parent. Only P and C extruders have a branch; any
    /// other type throws "No clone found".
    /// </summary>
    public virtual TModel CloneItemSettingsWithParent<TModel>(TModel item, bool isTemp, bool lowAp = false) where TModel : class, IBaseSettingsWithParent
    {
        var cloneItem = Store.GetSettingStore<TModel>().Clone(item, item.GetParent(), isTemp);
        switch (cloneItem)
        {
            case ExtruderPSettings extruderPSettings:
                FixChanges(extruderPSettings);
                break;
            case ExtruderCSettings extruderCSettings:
                FixChanges(extruderCSettings);
                break;
            default:
                throw new Exception("No clone found");
        }
        if (lowAp) LowAP(cloneItem);
        return cloneItem;
    }

    /// <summary>
    /// The record leaves its store before the per-type cleanup runs. Child records are removed by
    /// recursive calls, so each child passes through its own case: extruders go through
    /// TryRemoveExtruderSettings, slots through slot cleanup and their link records, and links
    /// through CurrentDeviceSettings.
    /// </summary>
    public virtual void RemoveItemSettings<TModel>(TModel item) where TModel : class, IBaseSettings
    {
        Store.GetSettingStore<TModel>().Remove(item);
        switch (item)
        {
            case PlasticSettings:
            case CompositeSettings:
                var materialSettings = (IMaterial)item;
                Instance.TryRemoveMaterial(materialSettings);
                break;
            case ProfileSettings profileSettings:
                // The handle is cleared only when it holds this same profile, compared with ==.
                if (_appSettingsHandle.ProfileSettings == profileSettings)
                {
                    _appSettingsHandle.ProfileSettings = null;
                }
                // ToList takes a snapshot first, so the recursive removals do not change the
                // sequence being walked. PM records are matched by group alone, without an id
                // source check. The PMSettings case adds no further cleanup.
                Store.GetSettingStore<PMSettings>().Settings.Where(pm => pm.GetGroup() == profileSettings.GetId()).ToList().ForEach(x => RemoveItemSettings(x));
                break;
            case PrinterSettings printerSettings:
                if (_appSettingsHandle.PrinterSettings == printerSettings)
                {
                    _appSettingsHandle.PrinterSettings = null;
                }
                // Extruders and slots are matched by a group equal to the printer id, again
                // without an id source check, and each is removed recursively.
                Store.GetSettingStore<ExtruderPSettings>().Settings.Where(cs => cs.GetGroup() == printerSettings.GetId()).ToList().ForEach(x => RemoveItemSettings(x));

                Store.GetSettingStore<ExtruderCSettings>().Settings.Where(ps => ps.GetGroup() == printerSettings.GetId()).ToList().ForEach(x => RemoveItemSettings(x));

                Store.GetSettingStore<SlotSettings>().Settings.Where(ss => ss.GetGroup() == printerSettings.GetId()).ToList().ForEach(x => RemoveItemSettings(x));
                break;
            case SlotSettings slotSettings:
                // The slot is already out of the store, so this read returns only its remaining
                // siblings on the same printer and id source.
                var slotSettingsItems = Store.GetSettingStore<SlotSettings>().ReadByParent(slotSettings.GetGroup(), slotSettings.GetIdSource()).ToList();
                // The list is empty when the removed slot was the printer's last one; the slot
                // cleanup, its slot-material links and device-info entries are removed all the same.
                Instance.TryRemoveSlotSettings(slotSettings, slotSettingsItems);

                var slotExtruderMaterialSettingsItems = Store.GetSettingStore<SlotExtruderMaterialSetting>().ReadAll();
                // A null result ends the method without removing any links.
                if (slotExtruderMaterialSettingsItems == null) return;

                // Each link grouped under this slot is removed recursively, which also drops its
                // device-info entry.
                slotExtruderMaterialSettingsItems.Where(semg => semg.GetGroup() == slotSettings.GetId()).ToList().ForEach(RemoveItemSettings);
                break;
            case ExtruderCSettings:
            case ExtruderPSettings:
                Instance.TryRemoveExtruderSettings((IExtruder)item);
                break;
            case PMSettings:
                break;
            case SlotExtruderMaterialSetting slotExtruderMaterialSetting:
                // SingleOrDefault throws if two device-info models share the link's id. When no
                // model matches, there is nothing to remove.
                var settingToSlot = CurrentDeviceSettings.DeviceInfoModels.SingleOrDefault(x => x.GetId() == slotExtruderMaterialSetting.GetSlotExtruderMaterialSettingId());
                if (settingToSlot == null) break;
                CurrentDeviceSettings.RemoveDeviceInfoModel(settingToSlot);
                break;
            default:
                throw new Exception("No clone found");
        }
    }

    /// <summary>
    /// Resets the item and, for a printer, each slot and each P and C extruder that the Get helpers
    /// return for it.
    /// </summary>
    public virtual void ResetAll<TModel>(TModel item) where TModel : BaseSettings
    {
        item.ResetToDefaultValues();
        if (item is PrinterSettings printerSettings)
        {
            GetSlotSettings(printerSettings).ForEach(x => x.ResetToDefaultValues());

            GetExtruderPSettings(printerSettings).ForEach(x => x.ResetToDefaultValues());

            GetExtruderCSettings(printerSettings).ForEach(x => x.ResetToDefaultValues());
        }
    }

    /// <summary>
    /// Follows the same walk as ResetAll but applies MaskChangesValue. For a cloned printer, it
    /// covers whatever the Get helpers return for the copy.
    /// </summary>
    public virtual void FixChanges<TModel>(TModel item) where TModel : BaseSettings
    {
        item.MaskChangesValue();
        if (item is PrinterSettings printerSettings)
        {
            GetSlotSettings(printerSettings).ForEach(x => x.MaskChangesValue());

            GetExtruderPSettings(printerSettings).ForEach(x => x.MaskChangesValue());

            GetExtruderCSettings(printerSettings).ForEach(x => x.MaskChangesValue());
        }
    }
}
