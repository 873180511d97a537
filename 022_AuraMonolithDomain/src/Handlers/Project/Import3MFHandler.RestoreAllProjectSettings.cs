/*
 * Rebuilds a project's settings graph from a deserialized settings DTO during a 3MF import and
 * attaches it to the project entity. Each imported row gets a fresh Guid, and the old-to-new id
 * pairs are recorded in a SettingsRestoreResult. Later sections use those pairs to rewire foreign
 * keys, so the section order matters: plastics and composites, then printers, extruders and slots,
 * then profile groups and profiles, then profile materials, slot extruder materials and setting
 * sets. Where an approved company/user template matches an imported plastic, composite or printer,
 * a non-project cache copy is stored through its repository. The restored entity takes that copy's
 * Key.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models;
using Aura.Models.DTO.Project;
using Aura.Monolith.API.Contract.Requests.Project;
using Aura.Monolith.API.Contract.Responses.Project;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Entitites;
using Aura.Util;
using MediatR;
using Microsoft.AspNetCore.SignalR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System.IO.Compression;

using System.Text.Json;

using Project = Aura.Monolith.Domain.Entities.Project;

namespace Aura.Monolith.Domain.Handlers.Project
{
    public partial class Import3MFHandler
    : IRequestHandler<Import3MFRequest, BaseResponse<OpenProjectResponse>>
    {
        /// <summary>
        /// Takes the imported project and its optional settings DTO and returns the id mappings it
        /// created. Every Plastics through SettingSets collection on the project is replaced by a
        /// new list, which is empty when the DTO section is null. The two Guids scope every new
        /// ScopedId. Template matching uses only rows read for this company and user.
        /// </summary>
        private async Task<SettingsRestoreResult> RestoreAllProjectSettingsAsync(
            Aura.Monolith.Domain.Entities.Project project,
            ProjectSettingsDTO? settings,
            Guid companyId,
            Guid userId)
        {
            // The result starts with empty maps. Each section writes into them by indexer, so a
            // duplicate DTO id overwrites the earlier entry and later references resolve to the
            // last Guid created for it.
            var result = new SettingsRestoreResult();
            
            // With no settings at all, the method returns the empty result before any repository
            // read. The project's existing collections are then left as they were, unlike a null
            // sub-section, which clears its collection.
            if (settings == null)
            {
                _logger.LogDebug("No project settings to restore");
                return result;
            }

            // Count() is used because the DTO sections are enumerables that may be null, and null
            // counts are logged as 0.
            _logger.LogDebug("Restoring ALL project settings: Plastics={PlasticCount}, Composites={CompositeCount}, Printers={PrinterCount}, Profiles={ProfileCount}, ProfileGroups={ProfileGroupCount}, ExtruderPs={ExtruderPCount}, ExtruderCs={ExtruderCCount}, Slots={SlotCount}",
                settings.Plastics?.Count() ?? 0,
                settings.Composites?.Count() ?? 0,
                settings.Printers?.Count() ?? 0,
                settings.Profiles?.Count() ?? 0,
                settings.ProfileGroups?.Count() ?? 0,
                settings.ExtruderPs?.Count() ?? 0,
                settings.ExtruderCs?.Count() ?? 0,
                settings.Slots?.Count() ?? 0);

            // ==================== PRE-FETCH AP TEMPLATES (anti N+1 F-AQ) ====================
            var templatePlasticsTask = _plasticRepository.ReadByCompanyAndUserIdAsync(companyId, userId);
            var templateCompositesTask = _compositeRepository.ReadByCompanyAndUserIdAsync(companyId, userId);
            var templatePrintersTask = _printerPropertiesRepository.ReadByCompanyAndUserIdAsync(companyId, userId, isDeep: true);
            var templateProfilesTask = _profileRepository.ReadByCompanyAndUserIdAsync(companyId, userId, isDeep: true);
            var templateProfileGroupsTask = _profileGroupRepository.ReadByCompanyAndUserIdAsync(companyId, userId);

            // The five template reads run concurrently and are awaited together, so the .Result
            // accesses below only read completed tasks. If any read fails, WhenAll rethrows and
            // nothing has been restored yet.
            await Task.WhenAll(templatePlasticsTask, templateCompositesTask, templatePrintersTask, templateProfilesTask, templateProfileGroupsTask);

            // Templates are the approved rows not tied to any project. GroupBy on Id keeps the
            // first of any repeated row, so ToDictionary cannot throw on a duplicate key. These
            // dictionaries serve every per-item lookup below without further queries.
            var apTemplatePlastics = templatePlasticsTask.Result.Where(a => a.IsBelmetoApproved && !a.ProjectId.HasValue).GroupBy(a => a.Id).ToDictionary(g => g.Key, g => g.First());
            var apTemplateComposites = templateCompositesTask.Result.Where(a => a.IsBelmetoApproved && !a.ProjectId.HasValue).GroupBy(a => a.Id).ToDictionary(g => g.Key, g => g.First());
            var apTemplatePrinters = templatePrintersTask.Result.Where(a => a.IsBelmetoApproved && !a.ProjectId.HasValue).GroupBy(a => a.Id).ToDictionary(g => g.Key, g => g.First());
            var apTemplateProfiles = templateProfilesTask.Result.Where(a => a.IsBelmetoApproved && !a.ProjectId.HasValue).GroupBy(a => a.Id).ToDictionary(g => g.Key, g => g.First());
            var apTemplateProfileGroups = templateProfileGroupsTask.Result.Where(a => a.IsBelmetoApproved && !a.ProjectId.HasValue).GroupBy(a => a.Id).ToDictionary(g => g.Key, g => g.First());

            // ==================== 1. PLASTICS ====================
            var plastics = new List<Aura.Monolith.Domain.Entities.Plastic>();
            // A null Plastics section skips the loop, so project.Plastics becomes an empty list.
            if (settings.Plastics != null)
            {
                foreach (var plasticDto in settings.Plastics)
                {
                    var importedPlastic = _plasticMapper.Map(plasticDto);
                    
                    // The new Guid is recorded before template matching, so the map covers every
                    // imported plastic, whether or not a template matched.
                    var newId = Guid.NewGuid();
                    result.PlasticIdMap[plasticDto.Id] = newId;

                    // The target id is scoped to the imported project, while the cache copy below
                    // uses the same Guid with a null project scope.
                    var targetId = new ScopedId(newId, companyId, userId, project.Id);

                    // Find matching template by name (no query)
                    var template = apTemplatePlastics.TryGetValue(plasticDto.Id, out var t) 
                        ? t 
                        : apTemplatePlastics.Values.FirstOrDefault(p => string.Equals(p.Name, importedPlastic.Name, StringComparison.OrdinalIgnoreCase));
                    
                    // The template lookup above tries the DTO's own id first, which hits when the
                    // file references a template id that exists for this user. Otherwise it falls
                    // back to the first template whose name matches case-insensitively. With two
                    // templates named "PLA" and "pla", whichever the repository returned first
                    // wins.
                    if (template != null)
                    {
                        // Copy template as non-AP approved
                        var nonApTemplate = template.DeepCopy(
                            targetId: new ScopedId(newId, companyId, userId, null),
                            isAP: false);
                        // The cache copy is marked as a temporary project cache of this project
                        // before it is stored through the repository.
                        nonApTemplate.SourceType = Entities.Plastic.PlasticSourceType.TempProjectCache;
                        nonApTemplate.SourceProjectId = project.Id;
                        await _plasticRepository.AddAsync(nonApTemplate);
                        
                        // Create project-specific copy from the non-AP template
                        var projectCopy = nonApTemplate.DeepCopy(targetId, isAP: false);
                        
                        // Create a new plastic from imported data
                        var newPlastic = Entities.Plastic.FromAuraModel(targetId, importedPlastic, isAP: false);
                        // The restored plastic's fields come from the imported DTO. From the
                        // template chain it takes only the Key of the second deep copy.
                        newPlastic.Key = projectCopy.Key;
                        newPlastic.SourceType = Entities.Plastic.PlasticSourceType.TempProjectCache;
                        newPlastic.SourceProjectId = project.Id;
                        plastics.Add(newPlastic);
                    }
                    else
                    {
                        // Plastic doesn't exist as AP template, create new project-specific plastic
                        var newPlastic = Entities.Plastic.FromAuraModel(targetId, importedPlastic, isAP: false);
                        // Without a template, the plastic keeps whatever Key FromAuraModel gives
                        // it. It is still marked as a project cache entry for this project.
                        newPlastic.SourceType = Entities.Plastic.PlasticSourceType.TempProjectCache;
                        newPlastic.SourceProjectId = project.Id;
                        plastics.Add(newPlastic);
                    }
                }
            }
            // The list replaces the collection on the project entity; the restored plastics
            // themselves are not passed to the repository here.
            project.Plastics = plastics;

            // ==================== 2. COMPOSITES ====================
            var composites = new List<Aura.Monolith.Domain.Entities.Composite>();
            if (settings.Composites != null)
            {
                foreach (var compositeDto in settings.Composites)
                {
                    var importedComposite = _compositeMapper.Map(compositeDto);
                    
                    var newId = Guid.NewGuid();
                    // Composites follow the same flow as plastics: map the DTO, record a fresh id,
                    // match a template by id and then by case-insensitive name, and take the Key
                    // from the template copy.
                    result.CompositeIdMap[compositeDto.Id] = newId;

                    var targetId = new ScopedId(newId, companyId, userId, project.Id);

                    // Find matching template by name (no query)
                    var template = apTemplateComposites.TryGetValue(compositeDto.Id, out var t) 
                        ? t 
                        : apTemplateComposites.Values.FirstOrDefault(c => string.Equals(c.Name, importedComposite.Name, StringComparison.OrdinalIgnoreCase));
                    
                    // When a template exists, the cache copy is added through the composite
                    // repository. The project-scoped composite is built from the imported data.
                    if (template != null)
                    {
                        // Copy template as non-AP approved
                        var nonApTemplate = template.DeepCopy(
                            targetId: new ScopedId(newId, companyId, userId, null),
                            isAP: false);
                        nonApTemplate.SourceType = Entities.Composite.CompositeSourceType.TempProjectCache;
                        nonApTemplate.SourceProjectId = project.Id;
                        await _compositeRepository.AddAsync(nonApTemplate);
                        
                        // Create project-specific copy from the non-AP template
                        var projectCopy = nonApTemplate.DeepCopy(targetId, isAP: false);
                        
                        // Create a new composite from imported data
                        var newComposite = Entities.Composite.FromAuraModel(targetId, importedComposite, isAP: false);
                        // Only Key, SourceType and SourceProjectId differ from what FromAuraModel
                        // produced.
                        newComposite.Key = projectCopy.Key;
                        newComposite.SourceType = Entities.Composite.CompositeSourceType.TempProjectCache;
                        newComposite.SourceProjectId = project.Id;
                        composites.Add(newComposite);
                    }
                    else
                    {
                        // Composite doesn't exist as AP template, create new project-specific composite
                        var newComposite = Entities.Composite.FromAuraModel(targetId, importedComposite, isAP: false);
                        newComposite.SourceType = Entities.Composite.CompositeSourceType.TempProjectCache;
                        newComposite.SourceProjectId = project.Id;
                        composites.Add(newComposite);
                    }
                }
            }
            // This list stays empty when the DTO has no Composites section.
            project.Composites = composites;

            // ==================== 3. PRINTERS ====================
            var printers = new List<Aura.Monolith.Domain.Entities.PrinterProperties>();
            if (settings.Printers != null)
            {
                foreach (var printerDto in settings.Printers)
                {
                    var importedPrinter = _printerMapper.Map(printerDto);

                    var newId = Guid.NewGuid();
                    // Printer ids must be mapped before extruders, slots and setting sets, which
                    // resolve their PrinterId through PrinterIdMap.
                    result.PrinterIdMap[printerDto.Id] = newId;

                    var targetId = new ScopedId(newId, companyId, userId, project.Id);

                    // Find matching template by type (no query)
                    var template = apTemplatePrinters.TryGetValue(printerDto.Id, out var t) 
                        ? t 
                        : apTemplatePrinters.Values.FirstOrDefault(p => p.Type == importedPrinter.Type);
                    
                    // The template fallback for printers matches on Type with plain equality, not
                    // by name. The first template of the same type is used.
                    if (template != null)
                    {
                        // Copy template as non-AP approved
                        var nonApTemplate = template.DeepCopy(
                            targetId: new ScopedId(newId, companyId, userId, null),
                            isAP: false);
                        nonApTemplate.SourceType = Entities.PrinterProperties.PrinterPropertiesSourceType.TempProjectCache;
                        nonApTemplate.SourceProjectId = project.Id;
                        await _printerPropertiesRepository.AddAsync(nonApTemplate);
                        
                        // Create project-specific copy from the non-AP template
                        var projectCopy = nonApTemplate.DeepCopy(targetId, isAP: false);

                        // Create a new printer from imported data
                        var newPrinter = Entities.PrinterProperties.FromAuraModel(targetId, importedPrinter, isAP: false);
                        newPrinter.Key = projectCopy.Key;
                        // Unlike plastics, the printer also takes the extruder, slot and
                        // setting-set collections of the template copy. The linking loop near the
                        // end later reassigns these four collections for every restored printer.
                        newPrinter.ExtruderPs = projectCopy.ExtruderPs;
                        newPrinter.ExtruderCs = projectCopy.ExtruderCs;
                        newPrinter.Slots = projectCopy.Slots;
                        newPrinter.SettingSets = projectCopy.SettingSets;
                        newPrinter.SourceType = Entities.PrinterProperties.PrinterPropertiesSourceType.TempProjectCache;
                        newPrinter.SourceProjectId = project.Id;
                        printers.Add(newPrinter);
                    }
                    else
                    {
                        // Printer doesn't exist as AP template, create new project-specific printer
                        var newPrinter = Entities.PrinterProperties.FromAuraModel(targetId, importedPrinter, isAP: false);
                        newPrinter.SourceType = Entities.PrinterProperties.PrinterPropertiesSourceType.TempProjectCache;
                        newPrinter.SourceProjectId = project.Id;
                        printers.Add(newPrinter);
                    }
                }
            }
            project.Printers = printers;

            // The dictionary is keyed by the new printer Id and holds each printer's Key. Ids are
            // fresh Guids, so no duplicate key can occur. Extruders, slots and setting sets read
            // their printerKey from it.
            var printerIdByKey = printers.ToDictionary(p => p.Id, p => p.Key);

            // ==================== 4. EXTRUDERS ====================
            var extruderPs = new List<Aura.Monolith.Domain.Entities.ExtruderP>();
            if (settings.ExtruderPs != null)
            {
                foreach (var extruderPDto in settings.ExtruderPs)
                {
                    var importedExtruderP = _extruderPMapper.Map(extruderPDto);

                    var newId = Guid.NewGuid();
                    result.ExtruderPIdMap[extruderPDto.Id] = newId;

                    // The DTO's PrinterId resolves through the map. If it was not restored, the
                    // extruder attaches to the first restored printer, or to Guid.Empty when there
                    // are none. Example: with printers A→A2 and B→B2, PrinterId B gives B2, and an
                    // unknown id Z gives A2.
                    var mappedPrinterId = result.PrinterIdMap.TryGetValue(extruderPDto.PrinterId, out var pId) ? pId : printers.FirstOrDefault()?.Id ?? Guid.Empty;
                    // The key lookup uses the already mapped id, so it falls to 0 only when no
                    // printer was restored.
                    var extruderPrinterKey = printerIdByKey.TryGetValue(mappedPrinterId, out var key) ? key : 0;

                    var newExtruderP = Entities.ExtruderP.FromAuraModel(
                        new ScopedId(newId, companyId, userId, project.Id),
                        importedExtruderP,
                        printerKey: extruderPrinterKey,
                        printerId: mappedPrinterId);
                    extruderPs.Add(newExtruderP);
                }
            }
            // ExtruderP ids are recorded so slot extruder materials can remap their ExtruderPId
            // later.
            project.ExtruderPs = extruderPs;

            var extruderCs = new List<Aura.Monolith.Domain.Entities.ExtruderC>();
            if (settings.ExtruderCs != null)
            {
                foreach (var extruderCDto in settings.ExtruderCs)
                {
                    var importedExtruderC = _extruderCMapper.Map(extruderCDto);
                    
                    var newId = Guid.NewGuid();
                    result.ExtruderCIdMap[extruderCDto.Id] = newId;

                    // ExtruderC rows resolve their printer the same way: mapped id, else the first
                    // restored printer, else Guid.Empty with key 0.
                    var mappedPrinterId = result.PrinterIdMap.TryGetValue(extruderCDto.PrinterId, out var pId) ? pId : printers.FirstOrDefault()?.Id ?? Guid.Empty;
                    var extruderPrinterKey = printerIdByKey.TryGetValue(mappedPrinterId, out var key) ? key : 0;

                    var newExtruderC = Entities.ExtruderC.FromAuraModel(
                        new ScopedId(newId, companyId, userId, project.Id),
                        importedExtruderC,
                        printerKey: extruderPrinterKey,
                        printerId: mappedPrinterId);
                    extruderCs.Add(newExtruderC);
                }
            }
            // ExtruderC ids are recorded so slot extruder materials can remap their ExtruderCId
            // later.
            project.ExtruderCs = extruderCs;

            // ==================== 5. SLOTS ====================
            var slots = new List<Aura.Monolith.Domain.Entities.Slot>();
            if (settings.Slots != null)
            {
                foreach (var slotDto in settings.Slots)
                {
                    var importedSlot = _slotMapper.Map(slotDto);

                    // SlotIdMap must hold every slot, since slot extruder materials resolve their
                    // SlotId through it in section 9.
                    var newId = Guid.NewGuid();
                    // WICHTIG: IMMER die Map füllen, auch für Slots!
                    result.SlotIdMap[slotDto.Id] = newId;

                    // Slots use the same printer fallback as the extruders, so a slot whose
                    // printer is missing lands on the first restored printer.
                    var mappedPrinterId = result.PrinterIdMap.TryGetValue(slotDto.PrinterId, out var pId) ? pId : printers.FirstOrDefault()?.Id ?? Guid.Empty;
                    var slotPrinterKey = printerIdByKey.TryGetValue(mappedPrinterId, out var key) ? key : 0;

                    var newSlot = Entities.Slot.FromAuraModel(
                        new ScopedId(newId, companyId, userId, project.Id),
                        importedSlot,
                        printerKey: slotPrinterKey,
                        printerId: mappedPrinterId);
                    slots.Add(newSlot);
                }
            }
            project.Slots = slots;

            // The dictionary is keyed by the new slot Id and holds each slot's Key. It supplies
            // the slotKey of slot extruder materials.
            var slotIdByKey = slots.ToDictionary(s => s.Id, s => s.Key);

            // ==================== 6. PROFILE GROUPS ====================
            var profileGroups = new List<Aura.Monolith.Domain.Entities.ProfileGroup>();
            if (settings.ProfileGroups != null)
            {
                foreach (var profileGroupDto in settings.ProfileGroups)
                {
                    var importedProfileGroup = _profileGroupMapper.Map(profileGroupDto);

                    var newId = Guid.NewGuid();
                    // Profile group ids must be mapped before profiles and profile materials,
                    // which reference them.
                    result.ProfileGroupIdMap[profileGroupDto.Id] = newId;

                    var targetId = new ScopedId(newId, companyId, userId, project.Id);

                    // Find matching template by printer type (no query)
                    var template = apTemplateProfileGroups.TryGetValue(profileGroupDto.Id, out var t) 
                        ? t 
                        : apTemplateProfileGroups.Values.FirstOrDefault(g => g.PrinterType == importedProfileGroup.PrinterType);
                    
                    // The template fallback for groups matches on PrinterType. In this branch no
                    // cache copy is stored through a repository; only the Key of the second copy
                    // is used.
                    if (template != null)
                    {
                        // Copy template as non-AP approved
                        var nonApTemplate = template.DeepCopy(
                            targetId: new ScopedId(newId, companyId, userId, null),
                            isAP: false);
                        
                        // Create project-specific copy from the non-AP template
                        var projectCopy = nonApTemplate.DeepCopy(targetId, isAP: false);

                        // Create a new profile group from imported data
                        var newProfileGroup = Entities.ProfileGroup.FromAuraModel(targetId, importedProfileGroup, isAP: false);
                        // Source fields are set in both branches, so every restored group is a
                        // temporary cache entry of this project.
                        newProfileGroup.Key = projectCopy.Key;
                        newProfileGroup.SourceType = ProfileGroupSourceType.TempProjectCache;
                        newProfileGroup.SourceProjectId = project.Id;
                        profileGroups.Add(newProfileGroup);
                    }
                    else
                    {
                        // Profile group doesn't exist as AP template, create new project-specific profile group
                        var newProfileGroup = Entities.ProfileGroup.FromAuraModel(targetId, importedProfileGroup, isAP: false);
                        newProfileGroup.SourceType = ProfileGroupSourceType.TempProjectCache;
                        newProfileGroup.SourceProjectId = project.Id;
                        profileGroups.Add(newProfileGroup);
                    }
                }
            }
            // Groups are assigned before profiles are built, but the link from groups to their
            // profiles is filled only in the final loop.
            project.ProfileGroups = profileGroups;

            // Profiles and profile materials read ProfileGroupKey from this Id-to-Key lookup.
            var profileGroupIdByKey = profileGroups.ToDictionary(pg => pg.Id, pg => pg.Key);

            // ==================== 7. PROFILES ====================
            var profiles = new List<Aura.Monolith.Domain.Entities.Profile>();
            if (settings.Profiles != null)
            {
                foreach (var profileDto in settings.Profiles)
                {
                    var importedProfile = _profileMapper.Map(profileDto);

                    var newId = Guid.NewGuid();
                    result.ProfileIdMap[profileDto.Id] = newId;

                    var targetId = new ScopedId(newId, companyId, userId, project.Id);

                    // Find matching template by print mode (no query)
                    var template = apTemplateProfiles.TryGetValue(profileDto.Id, out var t) 
                        ? t 
                        : apTemplateProfiles.Values.FirstOrDefault(p => string.Equals(p.PrintMode, importedProfile.PrintMode, StringComparison.OrdinalIgnoreCase));
                    
                    Aura.Monolith.Domain.Entities.Profile newProfile;
                    // The profile fallback matches on PrintMode, case-insensitively. Both deep
                    // copies are asked to copy profile materials, though only the resulting Key
                    // reaches the restored profile.
                    if (template != null)
                    {
                        // Copy template as non-AP approved
                        var nonApTemplate = template.DeepCopy(
                            targetId: new ScopedId(newId, companyId, userId, null),
                            isAP: false,
                            copyProfileMaterials: true);
                        
                        // Create project-specific copy from the non-AP template
                        var projectCopy = nonApTemplate.DeepCopy(targetId, copyProfileMaterials: true, isAP: false);

                        // Create a new profile from imported data
                        newProfile = Entities.Profile.FromAuraModel(targetId, importedProfile, isAP: false);
                        // Unlike the other sections, the profile's SourceType and SourceProjectId
                        // are not set here.
                        newProfile.Key = projectCopy.Key;
                    }
                    else
                    {
                        // Profile doesn't exist as AP template, create new project-specific profile
                        newProfile = Entities.Profile.FromAuraModel(targetId, importedProfile, isAP: false);
                    }
                    
                    // Map ProfileGroupId
                    var mappedProfileGroupId = profileDto.ProfileGroupId.HasValue && result.ProfileGroupIdMap.TryGetValue(profileDto.ProfileGroupId.Value, out var pgId)
                        ? pgId
                        : profileDto.ProfileGroupId;
                    
                    // A mapped group id replaces the DTO's id. An unmapped one is kept as it
                    // stands. A null ProfileGroupId leaves whatever FromAuraModel set.
                    if (mappedProfileGroupId.HasValue)
                    {
                        newProfile.ProfileGroupId = mappedProfileGroupId;
                        // The group key is set only when the id belongs to a group restored in
                        // this call. For an unmapped id the profile keeps the foreign id without a
                        // key.
                        if (profileGroupIdByKey.TryGetValue(mappedProfileGroupId.Value, out var pgKey))
                        {
                            newProfile.ProfileGroupKey = pgKey;
                        }
                    }
                    
                    profiles.Add(newProfile);
                }
            }
            // Profiles are recorded in ProfileIdMap so setting sets can remap their ProfileId.
            project.Profiles = profiles;

            // ==================== 8. PROFILE MATERIALS ====================
            var profileMaterials = new List<Aura.Monolith.Domain.Entities.ProfileMaterial>();
            if (settings.ProfileMaterials != null)
            {
                foreach (var pmDto in settings.ProfileMaterials)
                {
                    // ProfileGroupId is non-nullable here, and an id not in the map is passed
                    // through unchanged.
                    var mappedProfileGroupId = result.ProfileGroupIdMap.TryGetValue(pmDto.ProfileGroupId, out var pg) ? pg : pmDto.ProfileGroupId;
                    // The key is 0 whenever the group id is not a restored group, including the
                    // pass-through case.
                    var profileGroupKey = profileGroupIdByKey.TryGetValue(mappedProfileGroupId, out var key) ? key : 0;

                    // Profile materials are not added to any id map, so nothing later in this
                    // method can reference them by their new ids.
                    var newId = new ScopedId(Guid.NewGuid(), companyId, userId, project.Id);
                    
                    // Plastic and composite ids are remapped when present in the maps, kept as is
                    // when unknown, and stay null when absent.
                    var newPm = Entities.ProfileMaterial.Create(
                        newId,
                        profileGroupId: mappedProfileGroupId,
                        plasticId: pmDto.PlasticId.HasValue && result.PlasticIdMap.TryGetValue(pmDto.PlasticId.Value, out var p) ? p : pmDto.PlasticId,
                        compositeId: pmDto.CompositeId.HasValue && result.CompositeIdMap.TryGetValue(pmDto.CompositeId.Value, out var c) ? c : pmDto.CompositeId,
                        profileGroupKey: profileGroupKey);
                    profileMaterials.Add(newPm);
                }
            }
            // These materials are linked to their groups in the final loop by ProfileGroupId.
            project.ProfileMaterials = profileMaterials;

            // ==================== 9. SLOT EXTRUDER MATERIALS ====================
            var slotExtruderMaterials = new List<Aura.Monolith.Domain.Entitites.SlotExtruderMaterialEntity>();
            if (settings.SlotExtruderMaterials != null)
            {
                foreach (var semeDto in settings.SlotExtruderMaterials)
                {
                    var newId = Guid.NewGuid();
                    // Slot extruder material ids are recorded because setting sets refer to up to
                    // ten of them.
                    result.SlotExtruderMaterialIdMap[semeDto.Id] = newId;

                    // The mapped slot id, or the original id when the slot was not restored, is
                    // used for the slot lookup below.
                    var mappedSlotId = result.SlotIdMap.TryGetValue(semeDto.SlotId, out var s) ? s : semeDto.SlotId;
                    // A linear search over the restored slots finds the slot whose printer the
                    // material inherits.
                    var slot = slots.FirstOrDefault(s => s.Id == mappedSlotId);
                    // The printer comes from the matched slot. If the slot was not restored, it
                    // falls back to the first printer, then to Guid.Empty.
                    var mappedPrinterId = slot?.PrinterId ?? printers.FirstOrDefault()?.Id ?? Guid.Empty;
                    // The slot key is 0 when the slot id did not resolve to a restored slot.
                    var slotKey = slotIdByKey.TryGetValue(mappedSlotId, out var key) ? key : 0;

                    // The four optional references are each remapped through their own map when
                    // present, or passed through unchanged.
                    var newSeme = Entitites.SlotExtruderMaterialEntity.Create(
                        new ScopedId(newId, companyId, userId, project.Id),
                        plasticId: semeDto.PlasticId.HasValue && result.PlasticIdMap.TryGetValue(semeDto.PlasticId.Value, out var p) ? p : semeDto.PlasticId,
                        compositeId: semeDto.CompositeId.HasValue && result.CompositeIdMap.TryGetValue(semeDto.CompositeId.Value, out var c) ? c : semeDto.CompositeId,
                        extruderCId: semeDto.ExtruderCId.HasValue && result.ExtruderCIdMap.TryGetValue(semeDto.ExtruderCId.Value, out var ec) ? ec : semeDto.ExtruderCId,
                        extruderPId: semeDto.ExtruderPId.HasValue && result.ExtruderPIdMap.TryGetValue(semeDto.ExtruderPId.Value, out var ep) ? ep : semeDto.ExtruderPId,
                        slotId: mappedSlotId,
                        printerId: mappedPrinterId,
                        slotKey: slotKey);
                    slotExtruderMaterials.Add(newSeme);
                }
            }
            // SlotExtruderMaterialIdMap is complete at this point, which the setting sets below
            // depend on.
            project.SlotExtruderMaterials = slotExtruderMaterials;

            // ==================== 10. SETTING SETS ====================
            var settingSets = new List<Aura.Monolith.Domain.Entitites.SettingSet>();
            if (settings.SettingSets != null)
            {
                foreach (var ssDto in settings.SettingSets)
                {
                    var newId = Guid.NewGuid();
                    result.SettingSetIdMap[ssDto.Id] = newId;

                    // Precedence makes the fallback differ from the extruders'. A mapped id wins,
                    // an unmapped non-null id is kept as is, and only a null PrinterId falls back
                    // to the first printer or Guid.Empty. Example: unknown id Z stays Z and then
                    // gets printerKey 0.
                    var mappedPrinterId = ssDto.PrinterId.HasValue && result.PrinterIdMap.TryGetValue(ssDto.PrinterId.Value, out var pId) ? pId : ssDto.PrinterId ?? printers.FirstOrDefault()?.Id ?? Guid.Empty;
                    // Profile and group references are remapped when known, kept when unknown, and
                    // stay null when absent.
                    var mappedProfileId = ssDto.ProfileId.HasValue && result.ProfileIdMap.TryGetValue(ssDto.ProfileId.Value, out var pr) ? pr : ssDto.ProfileId;
                    var mappedProfileGroupId = ssDto.ProfileGroupId.HasValue && result.ProfileGroupIdMap.TryGetValue(ssDto.ProfileGroupId.Value, out var pg) ? pg : ssDto.ProfileGroupId;
                    
                    // The key is looked up by the mapped id, so a kept foreign printer id yields
                    // 0.
                    var printerKey = printerIdByKey.TryGetValue(mappedPrinterId, out var key) ? key : 0;

                    // Each of the ten material slots resolves independently through
                    // SlotExtruderMaterialIdMap. Null stays null, and unknown ids pass through.
                    var newSs = Entitites.SettingSet.Create(
                        new ScopedId(newId, companyId, userId, project.Id),
                        printerId: mappedPrinterId,
                        printerKey: printerKey,
                        profileId: mappedProfileId,
                        profileGroupId: mappedProfileGroupId,
                        inset0SemId: ssDto.Inset0SemId.HasValue && result.SlotExtruderMaterialIdMap.TryGetValue(ssDto.Inset0SemId.Value, out var seme) ? seme : ssDto.Inset0SemId,
                        insetXPSemId: ssDto.InsetXPSemId.HasValue && result.SlotExtruderMaterialIdMap.TryGetValue(ssDto.InsetXPSemId.Value, out var seme2) ? seme2 : ssDto.InsetXPSemId,
                        infillPSemId: ssDto.InfillPSolidSemId.HasValue && result.SlotExtruderMaterialIdMap.TryGetValue(ssDto.InfillPSolidSemId.Value, out var seme3) ? seme3 : ssDto.InfillPSolidSemId,
                        infillPCellularSemId: ssDto.InfillPCellularSemId.HasValue && result.SlotExtruderMaterialIdMap.TryGetValue(ssDto.InfillPCellularSemId.Value, out var seme4) ? seme4 : ssDto.InfillPCellularSemId,
                        supportSemId: ssDto.SupportSemId.HasValue && result.SlotExtruderMaterialIdMap.TryGetValue(ssDto.SupportSemId.Value, out var seme5) ? seme5 : ssDto.SupportSemId,
                        supportInterfaceSemId: ssDto.SupportInterfaceSemId.HasValue && result.SlotExtruderMaterialIdMap.TryGetValue(ssDto.SupportInterfaceSemId.Value, out var seme6) ? seme6 : ssDto.SupportInterfaceSemId,
                        brimSemId: ssDto.BrimSemId.HasValue && result.SlotExtruderMaterialIdMap.TryGetValue(ssDto.BrimSemId.Value, out var seme7) ? seme7 : ssDto.BrimSemId,
                        skirtSemId: ssDto.SkirtSemId.HasValue && result.SlotExtruderMaterialIdMap.TryGetValue(ssDto.SkirtSemId.Value, out var seme8) ? seme8 : ssDto.SkirtSemId,
                        insetXFSemId: ssDto.InsetXFSemId.HasValue && result.SlotExtruderMaterialIdMap.TryGetValue(ssDto.InsetXFSemId.Value, out var seme9) ? seme9 : ssDto.InsetXFSemId,
                        infillFSemId: ssDto.InfillFSemId.HasValue && result.SlotExtruderMaterialIdMap.TryGetValue(ssDto.InfillFSemId.Value, out var seme10) ? seme10 : ssDto.InfillFSemId);
                    settingSets.Add(newSs);
                }
            }
            // With every flat list assigned, the loops below build the navigation collections by
            // matching foreign ids.
            project.SettingSets = settingSets;

            // Each restored printer's four child collections are replaced with the rows whose
            // PrinterId equals its new Id. This includes collections taken from a template copy.
            // Rows whose PrinterId was passed through unmapped belong to no printer.
            foreach (var printer in project.Printers)
            {
                printer.ExtruderPs = project.ExtruderPs.Where(e => e.PrinterId == printer.Id).ToList();
                printer.ExtruderCs = project.ExtruderCs.Where(e => e.PrinterId == printer.Id).ToList();
                printer.Slots = project.Slots.Where(s => s.PrinterId == printer.Id).ToList();
                printer.SettingSets = project.SettingSets.Where(ss => ss.PrinterId == printer.Id).ToList();
            }
            // Slot extruder materials attach to their slot by the mapped SlotId.
            foreach (var slot in project.Slots)
            {
                slot.SlotExtruderMaterials = project.SlotExtruderMaterials.Where(sem => sem.SlotId == slot.Id).ToList();
            }
            // Profiles and profile materials attach to their group by ProfileGroupId. Profiles
            // without a group, or with an unmapped one, appear in no group's list.
            foreach (var profileGroup in project.ProfileGroups)
            {
                profileGroup.Profiles = project.Profiles.Where(p => p.ProfileGroupId == profileGroup.Id).ToList();
                profileGroup.ProfileMaterials = project.ProfileMaterials.Where(pm => pm.ProfileGroupId == profileGroup.Id).ToList();
            }
            
            // These counts are taken from the restored lists, so they can differ from the DTO
            // counts logged at the start only where a section was null.
            _logger.LogInformation("Project settings restored: Plastics={PlasticCount}, Composites={CompositeCount}, Printers={PrinterCount}, ExtruderPs={ExtruderPCount}, ExtruderCs={ExtruderCCount}, Slots={SlotCount}, ProfileGroups={ProfileGroupCount}, Profiles={ProfileCount}, ProfileMaterials={ProfileMaterialCount}, SettingSets={SettingSetCount}",
                plastics.Count, composites.Count, printers.Count, extruderPs.Count, extruderCs.Count, slots.Count, profileGroups.Count, profiles.Count, profileMaterials.Count, settingSets.Count);

            // The caller receives only the id maps. All restored entities are reachable through
            // the project entity passed in.
            return result;
        }
    }
}
