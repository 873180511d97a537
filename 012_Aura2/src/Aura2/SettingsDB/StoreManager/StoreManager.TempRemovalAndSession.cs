/*
 * Clears temporary printer and profile entries from the settings store, and loads a saved session
 * into it. Both removal methods take a list snapshot of the temporary items and read the session
 * choices first, then loop over the snapshot. Each item is matched against the store, deleted, and
 * the selection falls back to the session's last choice when needed. SetSessionForJson adds each
 * deserialized setting kind in a fixed order, updates the material lists, and selects the
 * session's printer and profile. SetSessionSlots binds a SEM model to every slot index that equals
 * the model's slot total.
 */
using System.Collections.Generic;
using System.Linq;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Settings.Profile;

namespace Aura2.SettingsDB.StoreManager
{
    public partial class StoreManager
    {
        /// <summary>
        /// Removes every printer flagged Temporary while keeping the context's selection and the
        /// session's ten per-slot printer ids.
        /// </summary>
        protected virtual void RemoveTempPrinters()
        {
            // ToList makes a snapshot, so RemoveItemSettings can change the store inside the loop
            // without breaking the enumeration.
            var tempPrinters = SettingStoreProvider.GetSettingsDb(this).GetSettingStore<PrinterSettings>().Settings.Where(f => f.Temporary).ToList();
            // The last selected printer and the ten ids below are read from the session once,
            // before any removal, so every iteration falls back to and restores the same values.
            var lastSelectedPrinter = PrinterFinder.FindPrinter(this, PrinterIdReader.GetSession(ProfileSettingsReader.GetUserSettings(SettingStoreProvider.GetSettingsDb(this))));
            var coolingPrinterId = PrinterCoolingReader.GetPrinterId(PrinterIdReader.GetSession(ProfileSettingsReader.GetUserSettings(SettingStoreProvider.GetSettingsDb(this))));
            var bedPrinterId = PrinterBedReader.GetPrinterId(PrinterIdReader.GetSession(ProfileSettingsReader.GetUserSettings(SettingStoreProvider.GetSettingsDb(this))));
            var fanPrinterId = PrinterFanReader.GetPrinterId(PrinterIdReader.GetSession(ProfileSettingsReader.GetUserSettings(SettingStoreProvider.GetSettingsDb(this))));
            var nozzlePrinterId = PrinterNozzleReader.GetPrinterId(PrinterIdReader.GetSession(ProfileSettingsReader.GetUserSettings(SettingStoreProvider.GetSettingsDb(this))));
            var limitPrinterId = PrinterLimitReader.GetPrinterId(PrinterIdReader.GetSession(ProfileSettingsReader.GetUserSettings(SettingStoreProvider.GetSettingsDb(this))));
            var platePrinterId = PrinterPlateReader.GetPrinterId(PrinterIdReader.GetSession(ProfileSettingsReader.GetUserSettings(SettingStoreProvider.GetSettingsDb(this))));
            var motionPrinterId = PrinterMotionReader.GetPrinterId(PrinterIdReader.GetSession(ProfileSettingsReader.GetUserSettings(SettingStoreProvider.GetSettingsDb(this))));
            var heaterPrinterId = PrinterHeaterReader.GetPrinterId(PrinterIdReader.GetSession(ProfileSettingsReader.GetUserSettings(SettingStoreProvider.GetSettingsDb(this))));
            var speedPrinterId = PrinterSpeedReader.GetPrinterId(PrinterIdReader.GetSession(ProfileSettingsReader.GetUserSettings(SettingStoreProvider.GetSettingsDb(this))));
            var extruderPrinterId = PrinterExtruderReader.GetPrinterId(PrinterIdReader.GetSession(ProfileSettingsReader.GetUserSettings(SettingStoreProvider.GetSettingsDb(this))));
            // Captured before the loop so the check further down compares against the selection
            // that held before any replacement was set.
            var selectedPrinter = EditionLookup.GetSelectedPrinter(ContextAccessor.GetContext(this));
            foreach (var tempPrinter in tempPrinters)
            {
                var printerRef = PrinterEntryCreator.Create();
                printerRef.Printer = tempPrinter;
                // Looks up the first stored printer that the entry's Matches accepts. The store
                // still holds the temporary printer at this point, because removal happens on the
                // next step.
                var replacement = SettingStoreProvider.GetSettingsDb(this).GetSettingStore<PrinterSettings>().Settings.FirstOrDefault(printerRef.Matches);
                // When nothing matches, the selection is left as it is here.
                if (replacement != null) ExtruderSelectionSetter.SetSelectedPrinter(ContextAccessor.GetContext(this), replacement);
                RemoveItemSettings<PrinterSettings>(printerRef.Printer);
                // If the removed printer was the selection captured before the loop, the session's
                // last printer becomes the selection again. This replaces any choice made by the
                // match step above.
                if (printerRef.Printer.Equals(selectedPrinter)) ExtruderSelectionSetter.SetSelectedPrinter(ContextAccessor.GetContext(this), lastSelectedPrinter);
                // Writes the ten ids read before the loop back into the context after each
                // removal.
                SlotStateUpdater.RestorePrinterIds(ContextAccessor.GetContext(this), coolingPrinterId, bedPrinterId, fanPrinterId, nozzlePrinterId, limitPrinterId, platePrinterId, motionPrinterId, heaterPrinterId, speedPrinterId, extruderPrinterId);
            }
        }

        /// <summary>
        /// Same flow as RemoveTempPrinters, applied to profiles, with no per-slot ids to restore.
        /// </summary>
        protected virtual void RemoveTempProfiles()
        {
            var tempProfiles = SettingStoreProvider.GetSettingsDb(this).GetSettingStore<ProfileSettings>().Settings.Where(d => d.Temporary).ToList();
            var selectedProfile = PackageLookup.GetSelectedProfile(ContextAccessor.GetContext(this));
            // Read before any removal, so it is the fallback whenever a removed temporary profile
            // was the one selected.
            var lastSelectedProfile = ProfileSettingsFactory.FindProfile(this, PrinterIdReader.GetSession(ProfileSettingsReader.GetUserSettings(SettingStoreProvider.GetSettingsDb(this))));
            foreach (var tempProfile in tempProfiles)
            {
                var profileLink = ProfileEntryFactory.Create();
                profileLink.Profile = tempProfile;
                var replacement = SettingStoreProvider.GetSettingsDb(this).GetSettingStore<ProfileSettings>().Settings.FirstOrDefault(profileLink.Matches);
                if (replacement != null) PackageWriter.SetSelectedProfile(ContextAccessor.GetContext(this), replacement);
                RemoveItemSettings<ProfileSettings>(profileLink.Profile);
                // Compares against the profile that was selected before the loop. On a hit this
                // overrides the replacement chosen above.
                if (profileLink.Profile.Equals(selectedProfile)) PackageWriter.SetSelectedProfile(ContextAccessor.GetContext(this), lastSelectedProfile);
            }
        }

        /// <summary>
        /// Adds session settings to the store in a fixed order: plastics, slots, extruder P, PM,
        /// extruder C and composites. Material lists are updated with the composites before they
        /// are added, and with the plastics after everything else is added. The printer and the
        /// profile are then selected. Each slot extruder material setting is added and turned into
        /// a SEM model, which drives slot assignment.
        /// </summary>
        public virtual void SetSessionForJson(IList<IBaseSettings> allSessionSettings, EntitiesSlotIndexes entitiesSlotIndexes)
        {
            // Kept in a local list because it is used twice: added now and passed to the material
            // update at the end.
            var plasticSettings = allSessionSettings.OfType<PlasticSettings>().ToList();
            plasticSettings.ForEach(AddExistItem<PlasticSettings>);
            allSessionSettings.OfType<SlotSettings>().ToList().ForEach(AddExistItem<SlotSettings>);
            var compositeSettings = allSessionSettings.OfType<CompositeSettings>().ToList();
            MaterialListUpdater.UpdateMaterials(this, compositeSettings.Cast<IMaterial>().ToList());
            allSessionSettings.OfType<ExtruderPSettings>().ToList().ForEach(AddExistItem<ExtruderPSettings>);
            allSessionSettings.OfType<PMSettings>().ToList().ForEach(AddExistItem<PMSettings>);
            allSessionSettings.OfType<ExtruderCSettings>().ToList().ForEach(AddExistItem<ExtruderCSettings>);
            compositeSettings.ForEach(AddExistItem<CompositeSettings>);
            MaterialListUpdater.UpdateMaterials(this, plasticSettings.Cast<IMaterial>().ToList());
            // SingleOrDefault throws if the list holds more than one PrinterSettings. If there is
            // none, the pattern match fails and the current selection is kept.
            if (allSessionSettings.SingleOrDefault(a => a is PrinterSettings) is PrinterSettings printerSettings)
            {
                AddExistItem<PrinterSettings>(printerSettings);
                ExtruderSelectionSetter.SetSelectedPrinter(ContextAccessor.GetContext(this), printerSettings);
            }
            var slotExtruderMaterialSettings = allSessionSettings.OfType<SlotExtruderMaterialSetting>().ToList();
            foreach (var slotExtruderMaterialSetting in slotExtruderMaterialSettings)
            {
                AddExistItem<SlotExtruderMaterialSetting>(slotExtruderMaterialSetting);
                // The SEM model is built from the setting together with the slot material read for
                // it. Each model is applied to the slot indexes straight away.
                var semModel = MaterialApplier.CreateSemModel(this, slotExtruderMaterialSetting, SlotMaterialReader.GetSlotMaterial(this, slotExtruderMaterialSetting));
                SlotIndexUpdater.ApplySlots(this, entitiesSlotIndexes, semModel);
            }
            // Same single-item rule as for the printer: zero profiles skips this block, and two or
            // more throw.
            if (allSessionSettings.SingleOrDefault(a => a is ProfileSettings) is ProfileSettings profileSetting)
            {
                AddExistItem<ProfileSettings>(profileSetting);
                PackageWriter.SetSelectedProfile(ContextAccessor.GetContext(this), profileSetting);
            }
        }

        /// <summary>
        /// Each of the ten checks compares the model's slot total with a different slot index and
        /// runs its own binder. The checks are not exclusive, so if readers B and E both return 3
        /// and the total is 3, SemBinderFirst and SemBinderFifth both bind the model. If no index
        /// matches, nothing is bound.
        /// </summary>
        protected virtual void SetSessionSlots(EntitiesSlotIndexes entitiesSlotIndexes, ISEMModel semModel)
        {
            // The slot total is computed again for each comparison from the model's slot setting.
            if (SemTotalCalculator.GetSlot(SemModelKeyProvider.GetSlotSetting(semModel)).Total == SlotCountReader.GetSlotIndex(entitiesSlotIndexes)) SemBinderSecond.Bind(ContextAccessor.GetContext(this), semModel);
            if (SemTotalCalculator.GetSlot(SemModelKeyProvider.GetSlotSetting(semModel)).Total == SlotCountReaderB.GetSlotIndex(entitiesSlotIndexes)) SemBinderFirst.Bind(ContextAccessor.GetContext(this), semModel);
            if (SemTotalCalculator.GetSlot(SemModelKeyProvider.GetSlotSetting(semModel)).Total == SlotCountReaderC.GetSlotIndex(entitiesSlotIndexes)) SemBinderEighth.Bind(ContextAccessor.GetContext(this), semModel);
            if (SemTotalCalculator.GetSlot(SemModelKeyProvider.GetSlotSetting(semModel)).Total == SlotCountReaderD.GetSlotIndex(entitiesSlotIndexes)) SemBinderSeventh.Bind(ContextAccessor.GetContext(this), semModel);
            if (SemTotalCalculator.GetSlot(SemModelKeyProvider.GetSlotSetting(semModel)).Total == SlotCountReaderE.GetSlotIndex(entitiesSlotIndexes)) SemBinderFifth.Bind(ContextAccessor.GetContext(this), semModel);
            if (SemTotalCalculator.GetSlot(SemModelKeyProvider.GetSlotSetting(semModel)).Total == SlotCountReaderF.GetSlotIndex(entitiesSlotIndexes)) SemBinderFourth.Bind(ContextAccessor.GetContext(this), semModel);
            if (SemTotalCalculator.GetSlot(SemModelKeyProvider.GetSlotSetting(semModel)).Total == SlotCountReaderG.GetSlotIndex(entitiesSlotIndexes)) SemBinderThird.Bind(ContextAccessor.GetContext(this), semModel);
            if (SemTotalCalculator.GetSlot(SemModelKeyProvider.GetSlotSetting(semModel)).Total == SlotCountReaderH.GetSlotIndex(entitiesSlotIndexes)) SemBinderTenth.Bind(ContextAccessor.GetContext(this), semModel);
            if (SemTotalCalculator.GetSlot(SemModelKeyProvider.GetSlotSetting(semModel)).Total == SlotCountReaderI.GetSlotIndex(entitiesSlotIndexes)) SemBinderSixth.Bind(ContextAccessor.GetContext(this), semModel);
            if (SemTotalCalculator.GetSlot(SemModelKeyProvider.GetSlotSetting(semModel)).Total == SlotCountReaderJ.GetSlotIndex(entitiesSlotIndexes)) SemBinderNinth.Bind(ContextAccessor.GetContext(this), semModel);
        }
    }
}
