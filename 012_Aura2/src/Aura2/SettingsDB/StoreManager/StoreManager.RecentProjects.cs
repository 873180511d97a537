/*
 * Works over the generic setting stores from GetSettingStore<T>. It looks up and creates
 * printer-material (PM) records for a profile and a material, keeps a short recently-opened
 * project list that is saved through SaveToDB and copied into an observable collection for
 * binding, and reads project info from project files according to their version. It also picks the
 * extruders and materials that fit a SEM model. The update and remove methods for recent projects
 * do not touch RecentProjectsCollection, so InitRecentProjectsCollection has to run again for the
 * collection to reflect store changes.
 */
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Settings.Profile;
using Aura2.SettingsDB.Settings.ProjectSettings;
using Aura2.SettingsDB.Stores;
using System.Collections.ObjectModel;
using Aura2.SettingsDB.Helpers;
using SData = Aura2.SettingsDB.Settings;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Aura2.SettingsDB.StoreManager
{
    public partial class StoreManager
    {
        #region Recent Projects in ComboBox

        /// <summary>
        /// Holds at most two entries, keyed 0 and 1 in newest-first order; filled only by
        /// InitRecentProjectsCollection.
        /// </summary>
        public readonly ObservableCollection<KeyValuePair<int, RecentProject>> RecentProjectsCollection = new();

        #endregion

        #region Additional methods for the PrinterMaterial

        /// <summary>
        /// Read all PMs from a profile 
        /// </summary>
        /// <param name="profileSettings"></param>
        /// <returns>collection of PMs</returns>
        protected virtual IEnumerable<PMSettings> GetPMSettings(ProfileSettings profileSettings)
            => GetSettingStore<PMSettings>().Settings.Where(pm => pm.ProfileId == profileSettings.Id);

        /// <summary>
        /// Read all PMs that can be printed with the material
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        protected virtual IEnumerable<PMSettings> GetPMSettings(IMaterial material)
            => GetSettingStore<PMSettings>().Settings.Where(pm => pm.MaterialId == material.Id);

        /// <summary>
        /// Try to find PM for the profile and the material
        /// </summary>
        /// <param name="profile"></param>
        /// <param name="material"></param>
        /// <param name="isTemp"></param>
        /// <returns>Check whether there is a PM in the current profile for this material; if there is no such PM then return null</returns>
        public virtual PMSettings GetPMSettings(ProfileSettings profile, IMaterial material, bool isTemp)
            => GetSettingStore<PMSettings>().Settings.SingleOrDefault(pm => pm.ProfileId == profile.Id && pm.IsTemp == isTemp && pm.MaterialId == material.Id);

        /// <summary>
        /// Create and add new object PMSettings to DB
        /// </summary>
        /// <param name="profile"></param>
        /// <param name="material"></param>
        public virtual void CreateAndAddNewPM(ProfileSettings profile, IMaterial material)
        {
            // Either argument being null throws a plain Exception before anything reaches the
            // store.
            if (material is null || profile is null)
                throw new Exception();
            // Built from the profile's Id and Version plus the material. No check for an existing
            // PM is made here; the three-argument GetPMSettings uses SingleOrDefault, which throws
            // when more than one record matches.
            var pmSettings = PMSettings.Create(profile.Id, profile.Version, material);
            GetSettingStore<PMSettings>().Add(pmSettings);
        }

        protected virtual void ClonePM(PMSettings pmSettings, ProfileSettings profileNew)
        {
            // The clone receives the new profile's Id and Version, and ProfileId is set again on
            // the returned copy; the copy is not returned to the caller.
            var pmNewSettings = GetSettingStore<PMSettings>().Clone(pmSettings, profileNew.Id, profileNew.Version);
            pmNewSettings.ProfileId = profileNew.Id;
        }
        #endregion

        #region Project
        public void UpdateRecentlyProjectsByOpenProjectPath(string path)
        {
            var projectStore = GetSettingStore<RecentProject>();
            // Matching is exact string equality on InternalPath, so two different spellings of the
            // same file give two entries.
            var recentProject = projectStore.Settings.FirstOrDefault(x => x.InternalPath == path);

            if (recentProject != null)
            {
                // Deleting and re-adding an existing entry puts it back after the others, so the
                // trim below, which removes Settings[0], takes the entry at the front.
                projectStore.Delete(recentProject);
                recentProject.LastOpenDate = DateTime.Now;
            }
            else
                recentProject = new RecentProject(DateTime.Now, path);

            projectStore.Add(recentProject);
            // Cap of five: with five entries and a new path, the add makes six and Settings[0] is
            // removed, leaving five. Only one entry is removed per call.
            if (projectStore.Settings.Count > 5)
                projectStore.Delete(projectStore.Settings[0]);

            SaveToDB();
        }

        public void InitRecentProjectsCollection()
        {
            // Rebuilt from scratch on each call, so stale entries never remain.
            RecentProjectsCollection.Clear();

            var projectStore = GetSettingStore<RecentProject>();

            // Sorted by LastOpenDate, newest first, regardless of the store's own order.
            var listProjects = projectStore.Settings.ToList().OrderByDescending(x => x.LastOpenDate).ToList();
            // Shows only the two newest even though the store keeps up to five; an empty store
            // leaves the collection empty.
            for (var i = 0; i < 2 && i < listProjects.Count; i++)
                RecentProjectsCollection.Add(new KeyValuePair<int, RecentProject>(i, listProjects[i]));
        }

        /// <summary>
        /// Gets ProjectInfo by path to the folder 
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public ProjectInfo GetProjectInfo(string path)
        {
            // A wrong extension or a missing file returns null before the file is read.
            if (Path.GetExtension(path) != XmlProjectSaver.Extension || !File.Exists(path))
                return null;

            // int.Parse throws if Constants.File.Version is not numeric.
            var version = int.Parse(Constants.File.Version);
            int requestedVersion;
            ProjectInfo projectInfo = null;
            requestedVersion = XmlProjectSaver.GetVersionProject(path);

            // Example: with app version 10, a file at version 11 gives null, version 9 is
            // imported, and version 8 gets a placeholder.
            if (version >= requestedVersion)
            {
                if (requestedVersion >= 9)
                {
                    // If Import returns null, projectInfo stays null; an empty result makes First
                    // throw.
                    var projects = new ExportImportHelper(this).Import<ProjectInfo>(path);
                    if (projects != null)
                        projectInfo = projects.First();
                }
                else
                {
                    // Files below version 9 are not imported; a placeholder is built from a fresh
                    // Guid, the file name and RepeatQuestion.Not.
                    return new ProjectInfo(Guid.NewGuid(), null, null, null,
                        Path.GetFileName(path), string.Empty, RepeatQuestion.Not);
                }
            }
            else
                return null;

            return projectInfo;
        }

        public void UpdateProjectInfoInFile(string path, ProjectInfo projectInfo)
        {
            // Writes projectInfo back into the file at path through ExportImportHelper.
            new ExportImportHelper(this).Update<ProjectInfo>(path, projectInfo);
        }

        public void RemoveRecentlyProject(RecentProject recentProject)
        {
            var projectStore = GetSettingStore<RecentProject>();
            // The entry is deleted and saved at once; RecentProjectsCollection is not rebuilt
            // here.
            projectStore.Delete(recentProject);
            SaveToDB();
        }

        /// <summary>
        /// Returns a new list in store order, so callers can change it without touching the store.
        /// </summary>
        public List<RecentProject> GetRecentlyProjects() => GetSettingStore<RecentProject>().Settings.ToList();
        #endregion

        #region SemModel, Material, Extruder
        /// <summary>
        /// Get all extruders for particular emm
        /// </summary>
        /// <param name="sem"></param>
        /// <returns></returns>
        public virtual IEnumerable<IExtruder> GetAllExtrudersForSEM(ISEMModel sem)
        {
            // Total picks the filter: 0 gives every global extruder, 1 gives only global Mono
            // extruders, and any other value gives only global Color extruders.
            if (sem.SEM.ExtruderEmptySettings.Total == 0)
                return GetSettingStore<IExtruder>().Settings.Where(t => t.IsGlobal).ToList();
            return sem.SEM.ExtruderEmptySettings.Total == 1
                ? GetSettingStore<IExtruder>().Settings.Where(t => t.IsGlobal && t.ColorType == ColorType.Mono).ToList()
                : GetSettingStore<IExtruder>().Settings.Where(t => t.IsGlobal && t.ColorType == ColorType.Color).ToList();
        }
        /// <summary>
        /// Gets all printer materials for the SEM model
        /// </summary>
        /// <param name="sem"></param>
        /// <returns></returns>
        public virtual IEnumerable<IMaterial> GetAllMaterialForSEM(ISEMModel sem)
        {
            // Non-global materials only, one per MaterialGUID (the first in store order wins); for
            // this extruder type PlasticSettings come first, then ordering is by Name.
            if (sem.Extruder is ExtruderPSettings)
                return GetSettingStore<IMaterial>().Settings
                    .Where(t => t.IsGlobal == false)
                    .GroupBy(t => t.MaterialGUID) // filter duplicates by old Id
                    .Select(x => x.First())
                    .OrderByDescending(t => t is PlasticSettings)
                    .ThenBy(t => t.Name)
                    .ToList();
            // Same filtering, but CompositeSettings come first.
            if (sem.Extruder is ExtruderCSettings)
                return GetSettingStore<IMaterial>().Settings
                    .Where(t => t.IsGlobal == false)
                    .GroupBy(t => t.MaterialGUID) // filter duplicates by old Id
                    .Select(x => x.First())
                    .OrderByDescending(t => t is CompositeSettings)
                    .ThenBy(t => t.Name)
                    .ToList();
            // Any other extruder type, including null, gives an empty list.
            return new List<IMaterial>();
        }

        /// <summary>
        /// Pairs every material setting of every printer slot with its slot, dropping settings that
        /// have no ExtruderId.
        /// </summary>
        protected virtual IEnumerable<(SlotExtruderMaterialSetting sem, SlotSettings slot)> GetSEMsForPrinter(PrinterSettings printer)
            => GetAllSlots(printer)
                .SelectMany(FindSlotMaterials, (x, y) => new { sem = y, slot = x })
                .Where(pair => pair.sem.ExtruderId.HasValue)
                .Select(pair => (pair.sem, pair.slot));

        /// <summary>
        /// Create for sem item the SEMModel and add it to the global list
        /// </summary>
        /// <param name="sem"></param>
        /// <param name="slot"></param>
        /// <returns></returns>
        protected virtual ISEMModel CreateAndAddSEMModel(SlotExtruderMaterialSetting sem, SlotSettings slot)
        {
            var iSemModel = SEMModelCreator(sem, slot);
            // Each call adds a new model to the shared list from GetAllSEMModels.
            GetAllSEMModels().Add(iSemModel);
            return iSemModel;
        }

        protected virtual IMaterial GetMaterialBySEM(SlotExtruderMaterialSetting semSettings)
        {
            var materialsPlastic = GetSettingStore<PlasticSettings>();
            var materialsComposite = GetSettingStore<CompositeSettings>();
            // IdModifiable wins: when set, only the plastic store is searched and IdMaterial is
            // ignored, even if that search finds nothing.
            if (semSettings.IdModifiable != null)
            {
                var material = materialsPlastic.Read(semSettings.IdModifiable.Value);
                // On a miss, Read is retried with false as its second argument.
                if (material == null)
                    material = materialsPlastic.Read(semSettings.IdModifiable.Value, false);
                return material;
            }
            if (semSettings.IdMaterial != null)
            {
                var material = materialsComposite.Read(semSettings.IdMaterial.Value);
                // Same retry for the composite store.
                if (material == null)
                    material = materialsComposite.Read(semSettings.IdMaterial.Value, false);
                return material;
            }

            // Neither id set gives null.
            return null;
        }
        #endregion
    }
}
