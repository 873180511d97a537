/*
 * Writes settings into an export database at a given path and offers lookups for extruders,
 * materials and printers. ExportProject, ExportAllItemSettings and ExportItemSettings first create
 * the export database, then pass items to the list overload of Export. That overload picks a
 * branch by the exact type argument: printers and profiles drag their child settings along, and
 * printers, profiles and materials are first thinned of duplicate links by FilterUniqueByGuid. The
 * remaining methods read from the per-type setting stores of SDBContext, matching records by
 * ModelGuid together with IsTemp.
 */
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Settings.Profile;
using Aura2.SettingsDB.Settings.ProjectSettings;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.SettingsDB.StoreManager
{
    public partial class StoreManager
    {
        public virtual void ExportProject(string path, List<EntityWithLayupData> entityWithLayupData, ProjectInfo projectInfo)
        {
            // Exporting tables that will not change
            ExportDBContext.CreateExportDB<SessionSettings>(path);
            if (ActivePrinterStore != null)
                Export(ActivePrinterStore, path);
            // Only temporary materials are taken, and one model is kept per ModelGuid; since
            // IsTemp is always true here, the key groups by guid alone, and the first entry in the
            // table order wins.
            var materials = AllMaterialsTableModels.Select(m => m.Model).Where(m => m.IsTemp).GroupBy(model => new { model.ModelGuid, model.IsTemp }).Select(model => model.First()).ToList();
            materials.OfType<PlasticSettings>().ForEach(a => Export(a, path));
            materials.OfType<CompositeSettings>().ForEach(a => Export(a, path));
            if (ActiveProfile != null)
            {
                Export(ActiveProfile, path);
            }
            Export(ActiveSession, path);

            // Each entity is written before its face layup and face mask rules; a null rule list
            // is skipped, not treated as empty.
            foreach (var entity in entityWithLayupData)
            {
                // Exporting tables that will change
                Export(entity, path);
                if (entity.FaceLayupData != null)
                {
                    foreach(var rule in entity.FaceLayupData)
                    {
                        Export(rule, path);
                    }
                }
                if(entity.FaceMaskData != null)
                {
                    foreach( var rule in entity.FaceMaskData)
                    {
                        Export(rule, path);
                    }
                }
            }
            // The project info is written last, after all settings and entities.
            Export(projectInfo, path);
        }

        public virtual void ExportAllItemSettings<TModel>(string path)
            where TModel : class, IBaseSettings
        {
            // The items are materialized before the database is created, so the store is read
            // once.
            var items = GetItemSettings<TModel>().ToList();
            ExportDBContext.CreateExportDB<TModel>(path);
            Export(items, path);
        }

        public virtual void ExportItemSettings<TModel>(TModel item, string path)
            where TModel : class, IBaseSettings
        {
            ExportDBContext.CreateExportDB<TModel>(path);
            Export(item, path);
        }

        protected virtual void Export<TModel>(TModel item, string path)
            where TModel : class, IBaseSettings
        {
            // A single item is wrapped in a one-element list so it goes through the same type
            // dispatch and duplicate filtering as bulk exports.
            Export(new List<TModel>() { item }, path);
        }

        protected virtual void Export<TModel>(IList<TModel> items, string path)
            where TModel : class, IBaseSettings
        {
            IList<TModel> itemsWithoutLinks;
            // The checks compare exact types, so a type argument that only derives from one of
            // these falls through to the plain export at the end.
            if (typeof(TModel) == typeof(PrinterSettings))
            {
                // FilterUniqueByGuid returns a List, so the as-cast to List of PrinterSettings
                // succeeds when TModel is PrinterSettings.
                itemsWithoutLinks = FilterUniqueByGuid(items, path);
                ExportPrinterExtras<PrinterSettings>(itemsWithoutLinks as List<PrinterSettings>, path);
            }
            else if (typeof(TModel) == typeof(ProfileSettings))
            {
                var itemsWithoutDuplicates = FilterUniqueByGuid(items, path);
                ExportProfileSubsettings(itemsWithoutDuplicates, path);
            }
            else if (typeof(TModel) == typeof(PlasticSettings) || typeof(TModel) == typeof(CompositeSettings))
            {
                var itemsWithoutLinks2 = FilterUniqueByGuid(items, path);
                SDBContext.ExportImportHelper.Export(itemsWithoutLinks2, path);
            }
            else
            {
                SDBContext.ExportImportHelper.Export(items, path);
            }
        }

        /// <summary>
        /// For each printer in exported SDB, the available nozzles must be added to the SDB
        /// </summary>
        /// <param name="printers"></param>
        /// <param name="path"></param>
        private void ExportPrinterExtras<T>(IList<T> printers, string path) where T : class, IBaseSettings
        {
            // Printers are written before their slots, extruders and slot-extruder-material rows.
            SDBContext.ExportImportHelper.Export(printers, path);
            // All slot-extruder-material rows are read once, before the loop, and filtered per
            // printer in memory.
            var allSlotExtruderMaterialSettings = SDBContext.GetSettingStore<SlotExtruderMaterialSetting>().ReadAll();

            foreach (var printer in printers.Cast<PrinterSettings>())
            {
                // Children are matched by the printer's ModelGuid and IsTemp, so temporary and
                // stored copies of one printer export separate child sets.
                var nozzles = SDBContext.GetSettingStore<SlotSettings>().ReadByParent(printer.ModelGuid, printer.IsTemp).ToList();
                var extrudersC = SDBContext.GetSettingStore<ExtruderCSettings>().ReadByParent(printer.ModelGuid, printer.IsTemp).ToList();
                var extrudersP = SDBContext.GetSettingStore<ExtruderPSettings>().ReadByParent(printer.ModelGuid, printer.IsTemp).ToList();
                var allSEMSettings = new List<SlotExtruderMaterialSetting>();

                // A row is kept when its P or C extruder guid, together with its IsTemp flag,
                // matches one of this printer's extruders; rows for P extruders are added first,
                // then rows for C extruders.
                allSEMSettings.AddRange(allSlotExtruderMaterialSettings.Where(sem => extrudersP.Any(e => e.ModelGuid == sem.ExtruderPGuid && e.IsTemp == sem.IsTemp)));
                allSEMSettings.AddRange(allSlotExtruderMaterialSettings.Where(sem => extrudersC.Any(e => e.ModelGuid == sem.ExtruderCGuid && e.IsTemp == sem.IsTemp)));

                // These lists go through Export, which exports these types without filtering.
                Export(nozzles, path);
                Export(extrudersC, path);
                Export(extrudersP, path);
                Export(allSEMSettings, path);
            }
        }

        /// <summary>
        /// For each profile in exported SDB, the available post machining parameters must be added to the SDB
        /// </summary>
        /// <param name="profiles"></param>
        /// <param name="path"></param>
        private void ExportProfileSubsettings<T>(IList<T> profiles, string path) where T : class, IBaseSettings
        {
            SDBContext.ExportImportHelper.Export(profiles, path);
            foreach (var profile in profiles.Cast<ProfileSettings>())
            {
                // Post machining settings are matched to the profile by ParentGuid and IsTemp; the
                // store is read in full again on each pass of the loop.
                var pmSettings = SDBContext.GetSettingStore<PMSettings>().ReadAll().Where(pm => pm.ParentGuid == profile.ModelGuid && pm.IsTemp == profile.IsTemp).ToList();
                Export(pmSettings, path);
            }
        }

        /// <summary>
        /// Removes duplicates that share a model guid, keeping those that are not links
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="items"></param>
        /// <returns></returns>
        private IList<T> FilterUniqueByGuid<T>(IList<T> items, string path) where T : class, IBaseSettings
        {
            // Collects guids that occur more than once, for example items A (guid 1, link), B
            // (guid 1, not a link) and C (guid 2, link) give only guid 1.
            List<Guid> modelGuids = items.GroupBy(x => x.ModelGuid).Where(c => c.Count() > 1).Select(c => c.Key).ToList();
            List<T> itemsWithoutLinks = new List<T>();
            foreach (var item in items)
            {
                // An item is dropped only if its guid is duplicated and it is a link: in the
                // example, A is dropped while B and C are kept. If every copy is a link, all of
                // them are dropped; if no copy is a link, all are kept.
                if (!modelGuids.Contains(item.ModelGuid) || !item.IsLink)
                {
                    itemsWithoutLinks.Add(item);
                }
            }
            return itemsWithoutLinks;
        }

        protected virtual IEnumerable<IExtruder> GetAllExtruders()
        {
            // P extruders come before C extruders, and the sequence is not materialized until it
            // is enumerated.
            return SDBContext.GetSettingStore<ExtruderPSettings>().Settings.Concat<IExtruder>(SDBContext.GetSettingStore<ExtruderCSettings>().Settings);
        }

        protected virtual IExtruder GetExtruderBySEM(SlotExtruderMaterialSetting sem)
        {
            // When both guids are set, the P extruder wins; when neither is set, the result is
            // null.
            if (sem.ExtruderPGuid != null)
            {
                return SDBContext.GetSettingStore<ExtruderPSettings>().Read(sem.ExtruderPGuid.Value, sem.IsTemp);
            }
            else if (sem.ExtruderCGuid != null)
            {
                return SDBContext.GetSettingStore<ExtruderCSettings>().Read(sem.ExtruderCGuid.Value, sem.IsTemp);
            }
            else
            {
                return null;
            }
        }

        public virtual List<ExtruderCSettings> GetExtrudersCByPrinter(PrinterSettings printer)
        {
            return SDBContext.GetSettingStore<ExtruderCSettings>().ReadByParent(printer.ModelGuid, printer.IsTemp).ToList();
        }

        public virtual List<ExtruderPSettings> GetExtrudersPByPrinter(PrinterSettings printer)
        {
            return SDBContext.GetSettingStore<ExtruderPSettings>().ReadByParent(printer.ModelGuid, printer.IsTemp).ToList();
        }

        public virtual void CreateAndAddNewExtruderP(PrinterSettings printer)
        {
            SDBContext.GetSettingStore<ExtruderPSettings>().CreateAndAdd(printer.ModelGuid, printer.IsTemp);
        }

        public virtual void CreateAndAddNewExtruderC(PrinterSettings printer)
        {
            SDBContext.GetSettingStore<ExtruderCSettings>().CreateAndAdd(printer.ModelGuid, printer.IsTemp);
        }

        protected virtual IList<IMaterial> GetAllMaterials()
        {
            // Unlike GetAllExtruders, this materializes a list, so later store changes don't show
            // in the result.
            return SDBContext.GetSettingStore<PlasticSettings>().Settings.Concat<IMaterial>(SDBContext.GetSettingStore<CompositeSettings>().Settings).ToList();
        }

        public virtual IMaterial GetMaterial(Guid guid, bool isTemp)
        {
            // Plastic materials are searched first; a composite is returned only when no plastic
            // matches, and null when neither does.
            var materials = SDBContext.GetSettingStore<PlasticSettings>().Settings.FirstOrDefault(m => m.ModelGuid == guid && m.IsTemp == isTemp);
            return materials ?? (IMaterial)SDBContext.GetSettingStore<CompositeSettings>().Settings.FirstOrDefault(m => m.ModelGuid == guid && m.IsTemp == isTemp);
        }

        public virtual IEnumerable<PrinterSettings> GetAllPrinters()
        {
            // Sorting descending on the negated flags puts active printers first and, within
            // those, printers that are not connected before connected ones, with ties ordered by
            // name.
            return SDBContext.GetSettingStore<PrinterSettings>().Settings
                .OrderByDescending(p => !p.IsDeactivated)
                .ThenByDescending(p => !p.Connected)
                .ThenBy(p => p.Name);
        }
    }
}
