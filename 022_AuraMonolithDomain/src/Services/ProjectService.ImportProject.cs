/*
 * Imports a project stored in a separate SQLite database as a new temporary project. The source
 * file is checked and migrated, its records are read through EF Core, and each record is turned
 * into a new entity scoped to the company, user and fresh project id. Dictionaries from source id
 * to new id carry each replacement forward, so that settings sets and project data point at the
 * copies. Profile groups and profiles come from approved template groups, one per printer type,
 * and imported profile values are then laid over the template profiles. Each early exit returns
 * InternalServerError with a null payload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Aura.API.Contract;
using Aura.DB.DbContext;
using Aura.DB.OldMigrations;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Entitites;
using Aura.Util;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using NLog;
using P = Aura.Models.Entities.Project;

namespace Aura.Monolith.Domain.Services
{
    public partial class ProjectService : IProjectService
    {
        public async Task<RequestResult<Project?>> ImportProjectAsync(Guid companyId, Guid userId, string projectName, string connectionString)
        {
            RequestResult<Project?> result;
            Project project;
            // The project id is generated before anything is read so the logger can be tagged with
            // it and every project-scoped id built below can use it.
            var projectId = Guid.NewGuid();
            var logger = NLog.LogManager.GetCurrentClassLogger().WithProperty("projectId", projectId);

            logger.Info($"Importing project: {connectionString}");

            // A short-lived raw connection runs the migration check before EF Core opens the file,
            // so a database that can't be migrated is rejected before MigrateAsync changes it.
            using (var check = new SqliteConnection(connectionString))
            {
                check.Open();
                if (!Aura2MigrationHelper.CheckMigration(check))
                {
                    check.Close();

                    logger.Error("Can't migrate Aura 2 project");
                    return new RequestResult<Project?>(DbRequestStatus.InternalServerError, null);
                }

                check.Close();
            }

            // PendingModelChangesWarning is set to be logged, so MigrateAsync is not stopped when
            // the model and the migrations differ.
            var optionsBuilder = new DbContextOptionsBuilder<ProjectDbContext>().UseSqlite(connectionString)
                .ConfigureWarnings(w => w.Log(Microsoft.EntityFrameworkCore.Diagnostics.RelationalEventId.PendingModelChangesWarning));
            var sourceDb = new ProjectDbContext(optionsBuilder.Options);
            // MigrateAsync applies pending migrations to the source file itself, so importing also
            // upgrades that file in place.
            await sourceDb.Database.MigrateAsync();
            // Nothing read from the source context is saved back through it, so change tracking is
            // turned off for every query that follows.
            sourceDb.ChangeTracker.QueryTrackingBehavior = QueryTrackingBehavior.NoTracking;

            // SingleOrDefaultAsync throws if the source holds more than one project row; with
            // none, the caller's projectName is used as the name.
            var oldProjectMeta = await sourceDb.Projects.SingleOrDefaultAsync();
            project = new Project(projectId, userId, companyId, oldProjectMeta != null ? oldProjectMeta.Name : projectName);

            var parts = await sourceDb.Parts.ToListAsync();
            var layupRules = await sourceDb.LayupRules.ToListAsync();
            var maskParts = await sourceDb.MaskParts.ToListAsync();
            var settingsSets = await sourceDb.SettingsSets.ToListAsync();

            // At least one settings set is required, because the first one is the default
            // selection and its fields fill the project data below.
            if (!settingsSets.Any())
            {
                logger.Error("Can't import Aura 2 project: SettingsSets is empty");
                return new RequestResult<Project?>(DbRequestStatus.InternalServerError, null);
            }

            var auraSlotExtruderMaterials = await sourceDb.SlotExtruderMaterials.ToListAsync();

            var importedSettingsSet = settingsSets.First();
            // When the source project row carries serialized data, its slot extruder materials and
            // settings set override the table values; a null field in that data leaves the table
            // value in place.
            if (oldProjectMeta?.Data is { } projectData)
            {
                var aura2ProjectData = JsonSerializer.Deserialize<P.ProjectData>(projectData);
                if (aura2ProjectData != null)
                {
                    if (aura2ProjectData.SlotExtruderMaterials != null)
                        auraSlotExtruderMaterials = aura2ProjectData.SlotExtruderMaterials.ToList();

                    if (aura2ProjectData.SettingsSet != null)
                        importedSettingsSet = aura2ProjectData.SettingsSet;
                }
            }

            // The chosen set is copied field by field into the model type that
            // SetProjectDataFromAuraModels expects.
            var aura2SettingsSet = new Aura.Models.Entities.Project.SettingsSet(
                importedSettingsSet.Id,
                importedSettingsSet.PrinterId,
                importedSettingsSet.ProfileId,
                importedSettingsSet.ProfileGroupId,
                importedSettingsSet.Inset0SemId,
                importedSettingsSet.InsetXpSemId,
                importedSettingsSet.InfillPSemId,
                importedSettingsSet.InfillPCellularSemId,
                importedSettingsSet.SupportSemId,
                importedSettingsSet.SupportInterfaceSemId,
                importedSettingsSet.BrimSemId,
                importedSettingsSet.SkirtSemId,
                importedSettingsSet.InsetXfSemId,
                importedSettingsSet.InfillFSemId);
            // Project data is set here from the raw source values because WriteProjectFilesAsync
            // reads its parts and mask parts; it is set again later with mapped ids.
            project.SetProjectDataFromAuraModels(
                aura2Parts: parts,
                aura2LayupRules: layupRules,
                aura2MaskParts: maskParts,
                aura2SlotExtruderMaterials: auraSlotExtruderMaterials,
                aura2SettingsSet: aura2SettingsSet);

            var writeResult = await WriteProjectFilesAsync(
                companyId,
                userId,
                projectId,
                project.ProjectData.Parts,
                project.ProjectData.MaskParts,
                logger);
            // A failed file write ends the import before any repository reads or the project
            // create happen.
            if (!writeResult)
            {
                return new RequestResult<Project?>(DbRequestStatus.InternalServerError, null);
            }

            // The four repository reads are started without being awaited one by one, then awaited
            // together below.
            var existingAuraPlastics = _plasticRepository.ReadByCompanyAndUserIdAsync(companyId, userId);
            var existingAuraComposites = _compositeRepository.ReadByCompanyAndUserIdAsync(companyId, userId);
            var existingAuraPrinterProperties = _printerPropertiesRepository.ReadByCompanyAndUserIdAsync(companyId, userId, true);
            var existingAuraProfiles = _profileRepository.ReadByCompanyAndUserIdAsync(companyId, userId, false);

            await Task.WhenAll(existingAuraPlastics, existingAuraComposites, existingAuraPrinterProperties, existingAuraProfiles);

            // Only approved records with no ProjectId are kept; ToDictionary throws if two of them
            // share an id.
            var existingApprovedPlastics = existingAuraPlastics.Result.Where(a => a.IsBelmetoApproved && !a.ProjectId.HasValue).ToDictionary(a => a.Id, a => a);
            var existingApprovedComposites = existingAuraComposites.Result.Where(a => a.IsBelmetoApproved && !a.ProjectId.HasValue).ToDictionary(a => a.Id, a => a);
            var existingApprovedPrinterProperties = existingAuraPrinterProperties.Result.Where(a => a.IsBelmetoApproved && !a.ProjectId.HasValue).ToDictionary(a => a.Id, a => a);

            // Each map goes from a source id to the id of the entity created for this project;
            // later steps use them to rewrite references.
            var plasticIdMap = new Dictionary<Guid, Guid>();
            var compositeIdMap = new Dictionary<Guid, Guid>();
            var printerIdMap = new Dictionary<Guid, Guid>();
            var profileIdMap = new Dictionary<Guid, Guid>();
            var profileGroupIdMap = new Dictionary<Guid, Guid>();

            var importedPlastics = await sourceDb.Plastics.ToListAsync();
            var plastics = new List<Plastic>();
            foreach (var importedPlastic in importedPlastics)
            {
                var plastic = MapImportedPlasticAsTemp(companyId, userId, projectId, importedPlastic, existingApprovedPlastics);
                // The map stores whatever id the mapper returned, so later references follow the
                // mapped record even when its id differs from the source id.
                plasticIdMap[importedPlastic.Id] = plastic.Id;
                plastics.Add(plastic);
            }
            project.Plastics = plastics;

            var importedComposites = await sourceDb.Composites.ToListAsync();
            var composites = new List<Composite>();
            foreach (var importedComposite in importedComposites)
            {
                var composite = MapImportedCompositeAsTemp(companyId, userId, projectId, importedComposite, existingApprovedComposites);
                compositeIdMap[importedComposite.Id] = composite.Id;
                composites.Add(composite);
            }
            project.Composites = composites;

            // The printers to import are those named by the selected set or by any table settings
            // set. For example, with sets naming printers A and B out of A, B and C, only A and B
            // are imported; if no set names a printer, every printer is imported.
            var selectedAuraPrinterIds = new HashSet<Guid>();
            if (importedSettingsSet.PrinterId != null)
                selectedAuraPrinterIds.Add(importedSettingsSet.PrinterId.Value);

            foreach (var settingsSet in settingsSets.Where(a => a.PrinterId != null))
                selectedAuraPrinterIds.Add(settingsSet.PrinterId!.Value);

            var allAuraPrinters = await sourceDb.Printers.Include(a => a.ExtruderPs).Include(a => a.ExtruderCs).Include(a => a.Slots).ToListAsync();
            var importedAuraPrinters = allAuraPrinters;
            if (selectedAuraPrinterIds.Any())
                importedAuraPrinters = allAuraPrinters.Where(a => selectedAuraPrinterIds.Contains(a.Id)).ToList();

            // This is reached when the sets name printers that are absent from the source Printers
            // table.
            if (!importedAuraPrinters.Any())
            {
                logger.Error("Can't import Aura 2 project: no printers matched SettingsSet.PrinterId");
                return new RequestResult<Project?>(DbRequestStatus.InternalServerError, null);
            }

            var importedPrinters = new List<PrinterProperties>();
            foreach (var importedPrinter in importedAuraPrinters)
            {
                // The selected set is placed first and the table set with the same id is left out,
                // so the mapper sees the selected version only once. Plastic and composite maps
                // are passed as one sequence of pairs.
                var printer = await MapImportedPrinterAsTemp(
                    companyId,
                    userId,
                    projectId,
                    importedPrinter,
                    existingApprovedPrinterProperties,
                    auraSlotExtruderMaterials,
                    settingsSets.Where(a => a.Id != importedSettingsSet.Id).Prepend(importedSettingsSet),
                    plasticIdMap.Concat(compositeIdMap));
                printerIdMap[importedPrinter.Id] = printer.Id;
                importedPrinters.Add(printer);
            }

            project.Printers = importedPrinters;
            // Extruders and slots are flattened from the mapped printers into project-level lists;
            // they are regrouped per printer near the end.
            project.ExtruderPs = project.Printers.SelectMany(a => a.ExtruderPs).ToList();
            project.ExtruderCs = project.Printers.SelectMany(a => a.ExtruderCs).ToList();
            project.Slots = project.Printers.SelectMany(a => a.Slots).ToList();

            var auraProfiles = await sourceDb.Profiles.ToListAsync();
            var auraProfilesById = auraProfiles.ToDictionary(a => a.Id, a => a);

            // Templates are approved profile groups that are not bound to a project; without any,
            // no profile can be created and the import stops.
            var templateGroups = (await _profileGroupRepository.ReadByCompanyAndUserIdAsync(companyId, userId))
                .Where(g => g.IsBelmetoApproved && !g.ProjectId.HasValue)
                .ToList();
            if (!templateGroups.Any())
            {
                logger.Error("Can't import Aura 2 project: no AP template profile groups found");
                return new RequestResult<Project?>(DbRequestStatus.InternalServerError, null);
            }

            // When several templates share a printer type, the first one read is used for that
            // type.
            var templatePerType = templateGroups
                .GroupBy(g => g.PrinterType)
                .ToDictionary(g => g.Key, g => g.First());

            var printerTypes = project.Printers.Select(p => p.Type).Distinct().ToList();
            // With no printer types, a single group is still made from the first template's type.
            if (!printerTypes.Any())
                printerTypes = templateGroups.Select(g => g.PrinterType).Distinct().Take(1).ToList();

            var instantiatedProfileGroupIdByPrinterType = new Dictionary<int, Guid>();
            var instantiatedProfileGroups = new List<ProfileGroup>();
            var instantiatedProfiles = new List<Profile>();
            var instantiatedProfileMaterials = new List<ProfileMaterial>();
            var instantiatedProfileIdBySourceAiProfileId = new Dictionary<Guid, Guid>();

            foreach (var printerType in printerTypes)
            {
                // A printer type with no template of its own falls back to the first template
                // group.
                var template = templatePerType.TryGetValue(printerType, out var matchedTemplate)
                    ? matchedTemplate
                    : templateGroups.First();

                var instantiatedProfileGroupId = Guid.NewGuid();
                // The template is copied twice with the same new id, first in company and user
                // scope, then in project scope. Only the project-scoped copy is added to the
                // project, but both copies are marked as a temp project cache of this project.
                var instantiatedProfileGroup = template.DeepCopy(
                    targetId: new ScopedId(instantiatedProfileGroupId, companyId, userId));
                var task = instantiatedProfileGroup.DeepCopy(
                        targetId: new ScopedId(instantiatedProfileGroupId, companyId, userId, projectId));

                instantiatedProfileGroup.SourceType = ProfileGroupSourceType.TempProjectCache;
                instantiatedProfileGroup.SourceProjectId = projectId;
                task.SourceType = ProfileGroupSourceType.TempProjectCache;
                task.SourceProjectId = projectId;
                profileGroupIdMap[template.Id] = instantiatedProfileGroupId;
                instantiatedProfileGroupIdByPrinterType[printerType] = instantiatedProfileGroupId;
                instantiatedProfileGroups.Add(task);

                var templateProfiles = (await _profileRepository.ReadByProfileGroupIdAsync(template.Id, true)).ToList();
                foreach (var templateProfile in templateProfiles)
                {
                    var sourceProfileId = Guid.NewGuid();
                    // Each template profile gets one new id shared by both copies, and
                    // profileIdMap records template id to new id so references to the template
                    // profile resolve to the copy.
                    var instantiatedProfile = templateProfile
                        .DeepCopy(
                            targetId: new ScopedId(sourceProfileId, companyId, userId),
                            copyProfileMaterials: true)
                        .DeepCopy(
                            targetId: new ScopedId(sourceProfileId, companyId, userId, projectId),
                            copyProfileMaterials: true);
                    // Set after copying because the copy keeps the template's group id.
                    instantiatedProfile.ProfileGroupId = instantiatedProfileGroupId;
                    instantiatedProfiles.Add(instantiatedProfile);
                    profileIdMap[templateProfile.Id] = sourceProfileId;
                }

                // The first profile added for this group becomes its primary profile, used later
                // as the target when a source profile id is mapped into the group.
                var templatePrimaryProfileId = instantiatedProfiles.FirstOrDefault(p => p.ProfileGroupId == instantiatedProfileGroupId)?.Id;
                if (templatePrimaryProfileId != null)
                    instantiatedProfileIdBySourceAiProfileId[instantiatedProfileGroupId] = templatePrimaryProfileId.Value;

                // Template profile materials get fresh ids in company and user scope; the group
                // id, plastic, composite and group key are carried over as read.
                var templateProfileMaterials = _profileMaterialRepository
                    .ReadByProfileGroupId(new ScopedId(template.Id, companyId, userId))
                    .ToList()
                    .Select(a => ProfileMaterial.Create(new ScopedId(Guid.NewGuid(), companyId, userId), a.ProfileGroupId, a.PlasticId, a.CompositeId, a.ProfileGroupKey))
                    .ToList();

                instantiatedProfileMaterials.AddRange(templateProfileMaterials);
            }

            project.ProfileGroups = instantiatedProfileGroups;
            // Zero groups would leave no fallback group for the profile and settings set mapping
            // below, so the import stops.
            if (!project.ProfileGroups.Any())
            {
                logger.Error("Can't import Aura 2 project: no profile groups instantiated from template");
                return new RequestResult<Project?>(DbRequestStatus.InternalServerError, null);
            }

            // Profile ids come from every table set plus the selected set, which may have come
            // from the serialized data; Distinct removes repeats.
            var importedProfileIds = settingsSets
                .Where(a => a.ProfileId != null)
                .Select(a => a.ProfileId!.Value)
                .Concat(new[] { importedSettingsSet.ProfileId }.Where(a => a != null).Select(a => a!.Value))
                .Distinct()
                .ToList();
            // Ids with no row in the source Profiles table are dropped here and only reach the
            // fallback mapping after the loop.
            var importedProfiles = importedProfileIds
                .Where(auraProfilesById.ContainsKey)
                .Select(a => auraProfilesById[a])
                .ToList();
            var instantiatedProfileById = instantiatedProfiles.ToDictionary(p => p.Id, p => p);
            foreach (var importedProfile in importedProfiles)
            {
                var sourceProfileId = importedProfile.Id;
                // The settings set for a profile is the one that names it, or else one that names
                // the profile's group.
                var selectedSettingsSetForProfile = settingsSets.FirstOrDefault(s => s.ProfileId == sourceProfileId)
                    ?? settingsSets.FirstOrDefault(s => s.ProfileGroupId != null && s.ProfileGroupId == importedProfile.ProfileGroupId)
                    ;

                Guid? targetProfileGroupId = null;
                // The target group is the one made for the type of the printer that the set points
                // to, reached through printerIdMap.
                if (selectedSettingsSetForProfile != null && selectedSettingsSetForProfile.PrinterId != null &&
                    printerIdMap.TryGetValue(selectedSettingsSetForProfile.PrinterId.Value, out var mappedPrinterIdForGroup))
                {
                    var selectedPrinter = project.Printers.FirstOrDefault(p => p.Id == mappedPrinterIdForGroup);
                    if (selectedPrinter != null && instantiatedProfileGroupIdByPrinterType.TryGetValue(selectedPrinter.Type, out var targetPrinterGroupId))
                    {
                        targetProfileGroupId = targetPrinterGroupId;
                    }
                }

                // If no printer-type group was found, the first instantiated group is used; the
                // earlier check guarantees one exists.
                var resolvedGroupId = targetProfileGroupId ?? project.ProfileGroups.First().Id;
                targetProfileGroupId = resolvedGroupId;

                var targetProfiles = instantiatedProfiles
                    .Where(p => p.ProfileGroupId == targetProfileGroupId)
                    .ToList();

                // Every template profile in the target group is rebuilt from the source profile's
                // values in project scope, keeping the template's id, key, group, group key, name
                // and print mode. If two source profiles land in the same group, the later one
                // overwrites the earlier.
                if (targetProfiles.Any())
                {
                    // ApplyOverValueFallback runs on the source profile before it is converted.
                    ApplyOverValueFallback(importedProfile);

                    foreach (var targetProfile in targetProfiles)
                    {
                        var shared = Profile.FromAuraModel(
                            new ScopedId(targetProfile.Id, companyId, userId, projectId),
                            importedProfile,
                            false,
                            true);
                        shared.Key = targetProfile.Key;
                        shared.ProfileGroupId = targetProfile.ProfileGroupId;
                        shared.ProfileGroupKey = targetProfile.ProfileGroupKey;
                        shared.Name = targetProfile.Name;
                        shared.PrintMode = targetProfile.PrintMode;

                        instantiatedProfileById[targetProfile.Id] = shared;
                    }

                    // A source profile id maps to its group's primary profile, or else to the
                    // first target profile; an existing mapping is kept.
                    if (!profileIdMap.ContainsKey(sourceProfileId))
                        profileIdMap[sourceProfileId] = instantiatedProfileIdBySourceAiProfileId.TryGetValue(targetProfileGroupId.Value, out var groupProfileId)
                            ? groupProfileId
                            : targetProfiles.First().Id;
                }
            }

            // Profile ids still unmapped, such as those with no source row, all point to the first
            // profile the dictionary yields, so no settings set keeps a source profile id while a
            // profile exists.
            var fallbackProfileId = instantiatedProfileById.Values.FirstOrDefault()?.Id;
            if (fallbackProfileId != null)
            {
                foreach (var missingProfileId in importedProfileIds)
                {
                    if (!profileIdMap.ContainsKey(missingProfileId))
                        profileIdMap[missingProfileId] = fallbackProfileId.Value;
                }
            }

            project.Profiles = instantiatedProfileById.Values.ToList();
            project.ProfileMaterials = instantiatedProfileMaterials;
            // Used for the selected set when neither its printer nor its profile gives a group.
            var fallbackProfileGroupId = project.ProfileGroups.FirstOrDefault()?.Id;

            project.SlotExtruderMaterials = project.Slots.SelectMany(a => a.SlotExtruderMaterials).Select(MapImportedSlotExtruderMaterialForProjectData).ToList();
            // The sets come from the mapped printers, and each set's printer must be among the
            // imported printers. Every printer type has an entry in the group dictionary, so the
            // type lookup finds its group.
            project.SettingSets = project.Printers.SelectMany(a => a.SettingSets).Select(p =>
            {
                // Each set names the project's copy of its profile and the group made for its
                // printer's type.
                p.ProfileId = p.ProfileId != null && profileIdMap.TryGetValue(p.ProfileId.Value, out var profileId) ? profileId : p.ProfileId;
                p.ProfileGroupId = instantiatedProfileGroupIdByPrinterType[project.Printers.First(a => a.Id == p.PrinterId).Type];
                return p;
            }).ToList();
            // Printer and profile ids in the selected set are mapped when a mapping exists and
            // kept unchanged otherwise.
            var mappedProjectDataPrinterId = importedSettingsSet.PrinterId != null &&
                                            printerIdMap.TryGetValue(importedSettingsSet.PrinterId.Value, out var mappedPrinterId)
                ? mappedPrinterId
                : importedSettingsSet.PrinterId;
            var mappedProjectDataProfileId = importedSettingsSet.ProfileId != null &&
                                             profileIdMap.TryGetValue(importedSettingsSet.ProfileId.Value, out var mappedProfileId)
                ? mappedProfileId
                : importedSettingsSet.ProfileId;
            // The group comes from the mapped printer's type first, then from the mapped profile's
            // group, and finally from the first instantiated group.
            Guid? mappedProjectDataProfileGroupId = null;
            if (mappedProjectDataPrinterId != null)
            {
                var mappedPrinter = project.Printers.FirstOrDefault(a => a.Id == mappedProjectDataPrinterId.Value);
                if (mappedPrinter != null && instantiatedProfileGroupIdByPrinterType.TryGetValue(mappedPrinter.Type, out var mappedPrinterType))
                    mappedProjectDataProfileGroupId = mappedPrinterType;
            }

            if (mappedProjectDataProfileGroupId == null && mappedProjectDataProfileId != null)
            {
                var selectedMappedProfile = project.Profiles.FirstOrDefault(a => a.Id == mappedProjectDataProfileId.Value);
                mappedProjectDataProfileGroupId = selectedMappedProfile?.ProfileGroupId;
            }

            var selectedSettingsSetImported = new Aura.Models.Entities.Project.SettingsSet(
                importedSettingsSet.Id,
                mappedProjectDataPrinterId,
                mappedProjectDataProfileId,
                mappedProjectDataProfileGroupId ?? fallbackProfileGroupId,
                importedSettingsSet.Inset0SemId,
                importedSettingsSet.InsetXpSemId,
                importedSettingsSet.InfillPSemId,
                importedSettingsSet.InfillPCellularSemId,
                importedSettingsSet.SupportSemId,
                importedSettingsSet.SupportInterfaceSemId,
                importedSettingsSet.BrimSemId,
                importedSettingsSet.SkirtSemId,
                importedSettingsSet.InsetXfSemId,
                importedSettingsSet.InfillFSemId);
            // The project's mapped set with the same id is preferred, then any mapped set; the set
            // built here by hand is used only when the project has no settings sets.
            var selectedSourceSettingsSet = project.SettingSets.FirstOrDefault(a => a.Id == selectedSettingsSetImported.Id)
                ?? project.SettingSets.FirstOrDefault();
            var selectedSettingsSet = selectedSourceSettingsSet != null
                ? Aura.Monolith.Domain.Entitites.SettingSet.Map(selectedSourceSettingsSet)
                : selectedSettingsSetImported;

            var sourceSemsByTargetSemId = BuildSourceSemsByTargetSemId(auraSlotExtruderMaterials, aura2SettingsSet, selectedSettingsSet);

            project.SlotExtruderMaterials = project.SlotExtruderMaterials.Select(a => a).ToList();
            var projectDataSlotExtruderMaterials = project.SlotExtruderMaterials.Select(SlotExtruderMaterialEntity.Map).ToList();

            // Project data is rebuilt with the mapped slot extruder materials and the selected
            // settings set, so it refers to new ids rather than source ids.
            project.SetProjectDataFromAuraModels(
                aura2Parts: parts,
                aura2LayupRules: layupRules,
                aura2MaskParts: maskParts,
                aura2SlotExtruderMaterials: projectDataSlotExtruderMaterials,
                aura2SettingsSet: selectedSettingsSet);

            // Each printer's child lists are rebuilt from the project-level lists by PrinterId, so
            // a printer holds only its own extruders, slots and settings sets.
            foreach (var printer in project.Printers)
            {
                printer.ExtruderPs = project.ExtruderPs.Where(a => a.PrinterId == printer.Id).ToList();
                printer.ExtruderCs = project.ExtruderCs.Where(a => a.PrinterId == printer.Id).ToList();
                printer.Slots = project.Slots.Where(a => a.PrinterId == printer.Id).ToList();
                printer.SettingSets = project.SettingSets.Where(a => a.PrinterId == printer.Id).ToList();
            }

            // Slots and profile groups get the same treatment, filtered by SlotId and
            // ProfileGroupId.
            foreach (var slot in project.Slots)
            {
                slot.SlotExtruderMaterials = project.SlotExtruderMaterials.Where(a => a.SlotId == slot.Id).ToList();
            }

            foreach (var profileGroup in project.ProfileGroups)
            {
                profileGroup.Profiles = project.Profiles.Where(a => a.ProfileGroupId == profileGroup.Id).ToList();
                profileGroup.ProfileMaterials = project.ProfileMaterials.Where(a => a.ProfileGroupId == profileGroup.Id).ToList();
            }

            // The project is stored as temporary, matching the temp project cache marking on its
            // profile groups.
            project.IsTemp = 1;

            var createResult = await _projectRepository.CreateAsync(project, CancellationToken);
            result = createResult;
            // A non-OK status or a null payload are both reported as InternalServerError.
            if (!result.IsOk() || result.Payload == null)
            {
                result = new RequestResult<Project?>(DbRequestStatus.InternalServerError, null);
            }
            else
            {
                // IsBelmetoApproved is awaited only after the create has succeeded.
                await IsBelmetoApproved(project, companyId, userId);
                logger.Info("Project was successfully imported");
            }

            return result;
        }
    }
}
