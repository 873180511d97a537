/*
 * Imports printers and their slot, extruder and slot-material settings from the export at the path
 * and merges each kind into its setting store through UpdateToNew. Child settings are grouped by
 * the id of the printer they belong to, and slot-material settings reach their printer through the
 * slot they reference. Active stored printers missing from the import go through LowAP first.
 * Then, for each imported printer, its child lists are merged against what the stores hold for it,
 * and the printer list itself is merged last.
 */
using Aura2.Aura.Util.Extensions;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Stores;
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;

namespace Aura2.SettingsDB.StoreManager
{
    public partial class StoreManager
    {
        protected virtual void UpdateToNewPrinters(string path)
        {
            var printerStore = _container.GetSettingStore<PrinterSettings>();

            IList<SlotSettings> allNewSlot = _settingsExport.Import<SlotSettings>(path);
            IList<ExtruderPSettings> allNewExtruderP = _settingsExport.Import<ExtruderPSettings>(path);
            IList<ExtruderCSettings> allNewExtruderC = _settingsExport.Import<ExtruderCSettings>(path);
            IList<SlotExtruderMaterialSetting> allNewSlotExtruderMat = _settingsExport.Import<SlotExtruderMaterialSetting>(path);

            List<PrinterSettings> newPrintersList = _settingsExport.Import<PrinterSettings>(path).ToList();
            SetAPOnMatchingSettings(printerStore, newPrintersList);
            // Each group pairs a parent id with the imported printer of that id; for example,
            // slots with ParentId 7 form one group whose Printer is the imported printer with Id
            // 7.
            var allPrinterSlot = allNewSlot.GroupBy(x => x.ParentId, (x, y) => new { Printer = newPrintersList.FirstOrDefault(p => p.Id == x), Settings = y }).ToList();
            var allPrinterExtruderP = allNewExtruderP.GroupBy(x => x.ParentId, (x, y) => new { Printer = newPrintersList.FirstOrDefault(p => p.Id == x), Settings = y }).ToList();
            var allPrinterExtruderC = allNewExtruderC.GroupBy(x => x.ParentId, (x, y) => new { Printer = newPrintersList.FirstOrDefault(p => p.Id == x), Settings = y }).ToList();
            // Slot-material settings hold no printer id, so they are joined to imported slots on
            // SlotId and grouped by that slot's ParentId; a setting whose SlotId matches no
            // imported slot falls out of the join.
            var allPrinterSlotExtruderMat = allNewSlotExtruderMat.Join(allNewSlot, x => x.SlotId, y => y.Id, (x, y) => new { SlotExtruderMaterialSetting = x, Slot = y }).GroupBy(x => x.Slot.ParentId, (x, y) => new { Printer = newPrintersList.FirstOrDefault(p => p.Id == x), Settings = y.Select(z => z.SlotExtruderMaterialSetting) }).ToList();
            IEnumerable<PrinterSettings> allExisting = printerStore.ReadAll();
            var existingPrinter = allExisting.Where(i => i.IsActive).ToList();

            // These are the active stored printers whose Id matches no imported printer.
            var existsPrinter = existingPrinter.Except(newPrintersList, x => x.Id, y => y.Id);
            existsPrinter.ForEach(LowAP);
            // IsActive is checked again after LowAP, so the final printer merge only sees printers
            // still marked active.
            existingPrinter = existingPrinter.Where(x => x.IsActive).ToList();

            foreach (var importedPrinter in newPrintersList)
            {
                var newSlot = allPrinterSlot.SingleOrDefault(x => x.Printer.Id == importedPrinter.Id)?.Settings.ToList() ?? new List<SlotSettings>();
                // The existing slots are read into a list before the merge, so the slot-material
                // join below uses this pre-merge snapshot.
                var existsSlot = _container.GetSettingStore<SlotSettings>().ReadByParent(importedPrinter.Id).ToList();
                UpdateToNew(newSlot, existsSlot);

                // Like the other lookups, this yields an empty list when an imported printer has no
                // slot-material settings in the export.
                IList<SlotExtruderMaterialSetting> newSlotExtruderMat = allPrinterSlotExtruderMat.SingleOrDefault(x => x.Printer.Id == importedPrinter.Id)?.Settings.ToList() ?? new List<SlotExtruderMaterialSetting>();

                var importedSlotExtruderMat = _container.GetSettingStore<SlotExtruderMaterialSetting>().ReadAll();
                // Stored slot-material settings are narrowed to this printer by joining them to
                // its existing slots on SlotId.
                var printerSlotExtruderMat = importedSlotExtruderMat.Join(existsSlot, x => x.SlotId, y => y.Id, (x, y) => new { SlotExtruderMaterialSetting = x, Slot = y }).Where(x => x.Slot.ParentId == importedPrinter.Id).Select(x => x.SlotExtruderMaterialSetting).ToList();
                UpdateToNew(newSlotExtruderMat, printerSlotExtruderMat);

                IList<ExtruderPSettings> newExtP = allPrinterExtruderP.SingleOrDefault(x => x.Printer.Id == importedPrinter.Id)?.Settings.ToList() ?? new List<ExtruderPSettings>();
                IList<ExtruderPSettings> existsExtP = _container.GetSettingStore<ExtruderPSettings>().ReadByParent(importedPrinter.Id).ToList();
                UpdateToNew(newExtP, existsExtP);

                IList<ExtruderCSettings> newExtC = allPrinterExtruderC.SingleOrDefault(x => x.Printer.Id == importedPrinter.Id)?.Settings.ToList() ?? new List<ExtruderCSettings>();
                IList<ExtruderCSettings> existsExtC = _container.GetSettingStore<ExtruderCSettings>().ReadByParent(importedPrinter.Id).ToList();
                UpdateToNew(newExtC, existsExtC);
            }

            // Printers are merged only after every imported printer's child settings have been
            // merged.
            UpdateToNew(newPrintersList, existingPrinter);
        }
    }
}
