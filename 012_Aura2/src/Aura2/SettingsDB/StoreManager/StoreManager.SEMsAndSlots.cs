/*
 * Manages SEM records that tie a slot to an extruder and a material, and computes print-area
 * distances from the current profile. It creates slots and their SEM records, and clears extruder
 * or material ids from SEMs and their models when those items are removed. The brim, skirt and WT
 * results read the extruders held in `Get.MachineSettings.RAAS` and return 0 when the matching
 * feature is off. `UpdateToNewAP` migrates data from an older settings file in a fixed order and
 * then deletes that file. All methods share state through `Get.SettingDBManager` stores and
 * `Get.MachineSettings`.
 */
using System;
using System.Linq;
using System.IO;
using System.IO.Compression;
using System.Collections.Generic;
using Newtonsoft.Json;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings.Profile;
using Aura2.Aura.Util.Extensions;
using Aura2.SettingsDB.Stores;
using System.Diagnostics.CodeAnalysis;
using Aura2.SettingsDB.Factory;
using Aura2.SettingsDB;
using Aura2.SettingsDB.ValueGeneric;

namespace Aura2.SettingsDB.StoreManager
{
    public partial class StoreManager
    {
        #region SEM Logic
        /// <summary>
        /// The SEM is created under the slot's parent, not under the slot itself. The runtime type
        /// of the extruder and of the material picks which id field is set: P or C for the
        /// extruder, plastic or composite for the material. A null or other type leaves both fields
        /// unset. `ModifySEM` runs only when the slot belongs to the current printer. With no
        /// current printer, `GetSlotsByPrinter` returns an empty list, so `ModifySEM` is skipped.
        /// </summary>
        protected virtual void CreateAndAddSEMWithModel(SlotSettings slot, IExtruder extruder, IMaterial material)
        {
            var newSEM = Get.SettingDBManager.GetSettingStore<SlotExtruderMaterialSetting>()
                .CreateAndAdd(slot.GetParentType(), slot.GetParentId());

            if(extruder is ExtruderPSettings)
            {
                newSEM.GetExtruderIdSetter()(newSEM, extruder.Id);
            }
            else if(extruder is ExtruderCSettings)
            {
                newSEM.GetCExtruderIdSetter()(newSEM, extruder.Id);
            }


            if (material is PlasticSettings)
            {
                newSEM.GetMaterialIdSetter()(newSEM, material.Id);
            }
            else if(material is CompositeSettings)
            {
                newSEM.GetCMaterialIdSetter()(newSEM, material.Id);
            }

            if (this.GetSlotsByPrinter(Get.MachineSettings.PrinterSettings).Contains(slot))
                this.ModifySEM(newSEM, slot);
        }

        protected virtual void RemoveOldExtruderFromSEMs(IExtruder oldExtruder)
        {
            // A SEM matches if either extruder field holds the old id, so one match is enough to
            // select it.
            Func<SlotExtruderMaterialSetting, bool> toExcludeExtruder = sem => sem.GetExtruderId() == oldExtruder.Id || sem.GetCExtruderId() == oldExtruder.Id;

            var settings = Get.SettingDBManager.GetSettingStore<SlotExtruderMaterialSetting>()
                .Settings.Where(toExcludeExtruder).ToList();

            // Both fields are cleared on every matched SEM, including the field that did not hold
            // the old id.
            settings.ForEach(setting => setting.GetExtruderIdSetter()(setting, null));
            settings.ForEach(setting => setting.GetCExtruderIdSetter()(setting, null));

            // The in-memory models are cleared separately from the stored settings, using the same
            // test on each model's `Data`.
            Get.MachineSettings.SEMModels
                .Where(model => toExcludeExtruder(model.Data)).ForEach(model => model.RemoveExtruder());

        }

        protected virtual void RemoveMaterialFromSEMs(IMaterial oldMaterial)
        {
            // Same scheme as extruder removal: a match in either material field clears both
            // material fields and the matching models.
            Func<SlotExtruderMaterialSetting, bool> toExcludeMaterial = sem => sem.GetMaterialId() == oldMaterial.Id || sem.GetCMaterialId() == oldMaterial.Id;

            var settings = Get.SettingDBManager.GetSettingStore<SlotExtruderMaterialSetting>()
                .Settings.Where(toExcludeMaterial).ToList();

            settings.ForEach(setting => setting.GetMaterialIdSetter()(setting, null));
            settings.ForEach(setting => setting.GetCMaterialIdSetter()(setting, null));

            Get.MachineSettings.SEMModels
                .Where(model => toExcludeMaterial(model.Data)).ForEach(model => model.RemoveMaterial());

        }

        protected virtual IEnumerable<SlotExtruderMaterialSetting> GetSEMsForSlot(SlotSettings slot)
        {
            // `Where` is deferred, so the filter runs again each time the result is enumerated.
            return Get.SettingDBManager.GetSettingStore<SlotExtruderMaterialSetting>().ReadAll()
                .Where(item => item.GetSlotId() == slot.Id);
        }

        protected virtual ISEMModel CreateSEMModel(SlotExtruderMaterialSetting sem, SlotSettings slot)
        {
            // The extruder and material are resolved from the SEM's ids before the factory builds
            // the model from all four parts.
            var extruder = this.GetExtruderBySEM(sem);
            var material = this.GetMaterialBySEM(sem);

            var model = SEMModelFactory.GetSEMModel(sem, slot, extruder, material);

            return model;
        }

        protected virtual void ReplaceSEMMaterial(IList<IMaterial> materials)
        {
            materials.ForEach(ApplyMaterialModels);
        }
        #endregion

        #region Dist Logic
        /// <summary>
        /// Returns 0 when there is no profile, the brim is off, or the first `RAAS` entry is null.
        /// `First()` needs `RAAS` to be non-empty. The extruder must be an `ExtruderPSettings`.
        /// `Convert.ToInt32` rounds the nozzle diameter to a whole number. Example: if `Calculate`
        /// gives 450, dpmm is 0.45. With `BrimDistance` 10 and `BrimWidth` 3, the result is 10 ×
        /// 0.45 + 3 = 7.5.
        /// </summary>
        public virtual double GetBrimDistance()
        {
            var settings = Get.MachineSettings.ProfileSettings;

            if (settings is null || !settings.UsingBrim.Total)
            {
                return 0;
            }

            if (Get.MachineSettings.RAAS.First() == null) return 0;

            var extruder = Get.MachineSettings.RAAS.First()?.GetExtruder();
            var nozzle = Convert.ToInt32(((ExtruderPSettings)extruder).NozzleDiameter.Total);

            var dpmm = Math.Round(ExtrusionWidthCalculator.Calculate(settings.LayerValues.Total, nozzle) / 1000.0, 3);

            return (settings.BrimDistance.Total * dpmm) + settings.BrimWidth.Total;
        }

        public virtual double GetSkirtDistance()
        {
            var settings = Get.MachineSettings.ProfileSettings;

            if (settings is null || !settings.UsingSkirt.Total)
            {
                return 0;
            }

            // Both the first and second `RAAS` entries must be present. The skirt width uses the
            // second extruder.
            if (Get.MachineSettings.RAAS.First() == null || Get.MachineSettings.RAAS[1] == null) return 0;

            var extruder = Get.MachineSettings.RAAS[1]?.GetExtruder();
            var nozzle = Convert.ToInt32(((ExtruderPSettings)extruder).NozzleDiameter.Total);
            var dpmm = Math.Round(ExtrusionWidthCalculator.Calculate(settings.LayerValues.Total, nozzle) / 1000.0, 3);

            // The default height uses the first extruder's dpmm and the brim distance, not the
            // skirt distance. Example: firstDpmm 0.4 and `BrimDistance` 5 give 2.5 + 2 = 4.5. The
            // custom branch instead gives, for example, 4 + 5 × 0.4 = 6.
            if (settings.DefaultSkirtHeight.Total)
            {
                var firstExtruder = Get.MachineSettings.RAAS.First().GetExtruder();
                var firstNozzle = Convert.ToInt32(((ExtruderPSettings)firstExtruder).NozzleDiameter.Total);
                var firstDpmm = Math.Round(ExtrusionWidthCalculator.Calculate(settings.LayerValues.Total, firstNozzle) / 1000.0, 3);

                return 2.5 + (firstDpmm * settings.BrimDistance.Total);
            }
            else
            {
                return settings.CustomSkirtHeight.Total + (settings.SkirtDistance.Total * dpmm);
            }
        }

        /// <summary>
        /// Returns the near and far corners of the WT rectangle, each grown outward by the
        /// border-line width. The rectangle spans from the origin to the origin plus width and
        /// depth. Example: origin (10, 20), width 30, depth 15, two border lines and dpmm 0.5 give
        /// dpd 1. The corners are then (9, 19) and (41, 36). Any early exit returns two zero
        /// tuples.
        /// </summary>
        public virtual (ValueTuple<double, double>, ValueTuple<double, double>) GetWTBox()
        {
            var settings = Get.MachineSettings.ProfileSettings;
            if (settings is null || settings.UsingWT.Total == false)
            {
                return (new(0, 0), new(0, 0));
            }
            var defaultValues = new ValueTuple<double, double>(settings.OriginXWT.Total, settings.OriginYWT.Total);
            var extruder = Get.MachineSettings.RAAS[2]?.GetExtruder();
            if (extruder == null) return (new(0, 0), new(0, 0));
            var nozzle = Convert.ToInt32(((ExtruderPSettings)extruder).NozzleDiameter.Total);
            var dpmm = Math.Round(ExtrusionWidthCalculator.Calculate(settings.WTLayerValues.Total, nozzle) / 1000.0, 3);
            double dpd = settings.WipeBorderLines.Total * dpmm;

            var leftDown = new ValueTuple<double, double>(settings.OriginXWT.Total + settings.WipeWidth.Total, settings.OriginYWT.Total + settings.WipeDepth.Total);


            return (new ValueTuple<double, double>(defaultValues.Item1 - dpd, defaultValues.Item2 - dpd), new ValueTuple<double, double>(leftDown.Item1 + dpd, leftDown.Item2 + dpd));
        }
        #endregion

        #region Slots Logic
        protected virtual SlotSettings GetSlotBySEM(SlotExtruderMaterialSetting sem)
        {
            // Looks the slot up by both its id and its index as recorded on the SEM.
            return Get.SettingDBManager.GetSettingStore<SlotSettings>().Read(sem.GetSlotId(), sem.GetSlotIndex());
        }

        public virtual IEnumerable<SlotSettings> GetSlotsByPrinter(PrinterSettings printer)
        {
            // `ToList` takes a snapshot of the printer's slots.
            return printer != null ? Get.SettingDBManager.GetSettingStore<SlotSettings>()
                .ReadByParent(printer.GetParentType(), printer.GetParentId()).ToList() : new List<SlotSettings>();
        }

        public virtual void CreateAndAddNewSlot(PrinterSettings printer)
        {
            var slots = this.GetSlotsByPrinter(printer).ToList();

            var slot = Get.SettingDBManager.GetSettingStore<SlotSettings>().CreateAndAdd(printer.GetParentType(), printer.GetParentId());

            // The new slot's index is the number of slots that existed before it was added. For
            // example, three existing slots give index 3. When `TrueAny` is false, the index is 0.
            slot.GetSlotIndexSetter()(slot, slots.TrueAny() ? slots.Count : 0);
            slot.SlotIndex.Refresh();

            // Passing null for both leaves the new SEM with no extruder or material id.
            this.CreateAndAddSEMWithModel(slot, null, null);
        }

        /// <summary>
        /// Closes the gap left by a deleted slot. Example: deleting index 1 from slots 0–3 moves
        /// 2→1 and 3→2. Slots at or below the deleted index, including one equal to it, are left
        /// unchanged.
        /// </summary>
        protected virtual void RecalculateSlotsIndices(SlotSettings deletedSlot, IEnumerable<SlotSettings> slots)
        {
            foreach (var slot in slots)
            {
                if (slot.GetSlotIndex() <= deletedSlot.GetSlotIndex()) continue;

                var slotIndex = slot.GetSlotIndex();
                slot.GetSlotIndexSetter()(slot, slotIndex - 1);
                slot.SlotIndex.Refresh();
            }
        }
        #endregion

        #region Update Up
        /// <summary>
        /// Returns early when the old file is missing, empty, or fails `IsAPREq`. Extruders are
        /// migrated before materials, and slot-bearing data is migrated only when no printer is set
        /// yet. The file is deleted last, so an exception in an earlier step leaves it in place and
        /// the next call tries again.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void UpdateToNewAP()
        {
            string oldFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                FileSystem.ThisDataFolder(), FileSystem.SettingsFile(), FileSystem.Hashed());

            if (!File.Exists(oldFilePath) || new FileInfo(oldFilePath).Length == 0) return;

            if (!DataBaseProvider.IsAPREq(Connector, oldFilePath)) return;

            UpdateToNewExtruders(oldFilePath);

            UpdateToNewNoChildren<PlasticSettings>(oldFilePath);
            UpdateToNewNoChildren<CompositeSettings>(oldFilePath);

            RunUpdateToNew(oldFilePath);

            if (Get.MachineSettings.PrinterSettings == null) UpdateToNewWithChildren(oldFilePath);

            SetDefaults();

            File.Delete(oldFilePath);
        }

        /// <summary>
        /// Settings are matched to store entries by `Id` only, and `SetAP` is applied to each
        /// match.
        /// </summary>
        private void SetAPOnMatchingSettings<T>(ISettingsStore<T> store, List<T> settings) where T : class, IBaseSettings
        {
            var storeSettings = store.ReadAll().ToList();

            var settingIds = settings.Select(s => s.Id).ToList();

            var matchingSettings = storeSettings.Where(s => settingIds.Contains(s.Id)).ToList();

            if (matchingSettings.Count == 0) return;

            matchingSettings.ForEach(SetAP);
        }

        protected virtual void SetDefaults()
        {
            if (Get.MachineSettings.PrinterSettings == null)
            {
                // If no default printer can be created, the first printer of type `Continuous` is
                // used instead. The printer may stay null if neither exists.
                var printer = this.CreateDefaultPrinterSettings(Get.SettingDBManager.GetSettingStore<PrinterSettings>().Id);

                if (printer == null)
                {
                    var firstPrinter = Get.SettingDBManager.GetSettingStore<PrinterSettings>().Settings.FirstOrDefault(p => p.Type == PrinterType.Continuous);

                    if (firstPrinter != null) printer = firstPrinter;
                }

                Get.MachineSettings.PrinterSettings = printer;
            }

            if (Get.MachineSettings.ProfileSettings == null)
            {
                // The default profile is built from the printer store's `Id`. A null result leaves
                // the profile unset.
                var profile = this.CreateDefaultProfileSettings(Get.SettingDBManager.GetSettingStore<PrinterSettings>().Id);
                if (profile != null)
                {
                    Get.MachineSettings.ProfileSettings = profile;
                }
            }
        }
        #endregion
    }
}
