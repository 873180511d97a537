/*
 * Creates a temporary project for a company and user, optionally seeded from a printer. When a
 * printer id is given, the printer's properties are deep-copied into the new project's scope, and
 * the project takes its slots, extruders and setting sets from that copy. The materials the slots
 * reference are then read and copied as plastics and composites, and the first setting set's
 * profile group, typed profiles and profile materials are copied as well. Copies are marked as
 * temp project cache for the new project id. The assembled project is saved through the project
 * repository, passed to the approval check and announced through the hub service.
 */
using Aura.API.Contract;
using Aura.DB;
using Aura.DB.DbContext;
using Aura.Models.Entities.Project;
using Aura.Models.Entities.TypedProfiles;
using Aura.Monolith.Domain.Configurations;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Entitites;
using Aura.Monolith.Domain.Repositories;
using Aura.Util;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using NLog;

namespace Aura.Monolith.Domain.Services;

public partial class ProjectService : IProjectService
{
    /// <summary>
    /// Returns Error with a null payload if the printer or profile group can't be found, if no
    /// typed profiles are copied, or if the save fails; nothing is saved in the first three cases.
    /// On success it returns the local project instance, not the repository's payload.
    /// </summary>
    public async Task<RequestResult<Domain.Entities.Project>> CreateProjectAsync(Guid companyId, Guid userId, string? projectName, ScopedId? printerId)
    {
        var project = new Domain.Entities.Project(Guid.NewGuid(), userId, companyId, projectName);
        var logger = LogManager.GetCurrentClassLogger().WithProperty("projectId", project.Id);
        
        logger.Info($"Creating new project: {project.Name}");
        
            var slotExtruderMaterials = new List<SlotExtruderMaterial>();
            // Placeholder settings carry only the printer id, with every other argument null;
            // without a printer even that id is null.
            var settingsSet = new SettingsSet(Guid.NewGuid(),
                printerId?.Id, null, null, null, null, null, null, null, null, null, null, null, null);
        
            if (printerId is not null)
            {
                var printer = await _printerPropertiesRepository.ReadByIdAsync(printerId, true);
                
                if (printer is null)
                {
                    logger.Error($"Can't find printer to copy into project: {printerId}");
                    return new RequestResult<Domain.Entities.Project>(DbRequestStatus.Error, null);
                }
                
                // The copy keeps the printer's own id but is scoped to the company, user and new
                // project.
                var copiedPrinterProperties = printer.DeepCopy(new ScopedId(printer.Id, project.CompanyId, userId, project.Id));
                MarkTempProjectCache(copiedPrinterProperties, project.Id);
                project.Printers = [copiedPrinterProperties];
                
                // Slots, extruders and setting sets are taken from the copy, not from the source
                // printer.
                project.Slots = copiedPrinterProperties.Slots;
                project.ExtruderPs = copiedPrinterProperties.ExtruderPs;
                project.ExtruderCs = copiedPrinterProperties.ExtruderCs;
                project.SettingSets = copiedPrinterProperties.SettingSets;
                
                // Only the first setting set feeds the project settings. If the printer has none,
                // the empty settings set is kept and no profile group is copied.
                var settingSet = copiedPrinterProperties.SettingSets.FirstOrDefault();
                settingsSet = settingSet is null ? settingsSet : SettingSet.Map(settingSet);
                
                    // Materials from all slots are flattened into one list; a slot with none adds
                    // nothing.
                    var pms = copiedPrinterProperties.Slots.SelectMany(x => x.SlotExtruderMaterials).ToList();
                    project.SlotExtruderMaterials = pms;
                    slotExtruderMaterials = pms.Select(a => SlotExtruderMaterialEntity.Map(a)).ToList();

                    var plastics = new List<Plastic>();
                    var composites = new List<Composite>();

                    // A material referenced by several slots is copied only once into the
                    // plastic and composite lists. A missing
                    // plastic or composite is skipped without failing the request.
                    foreach (var pm in pms)
                    {
                        if (pm.PlasticId != null)
                        {
                            // The lookup scope has no project id, unlike the scope the copy is
                            // made with.
                            var plastic = await _plasticRepository.ReadByIdAsync(new ScopedId(pm.PlasticId.Value, project.CompanyId, userId));
                            // If two slots both reference plastic P, P is read twice but copied
                            // and added once.
                            if (plastic != null && plastics.All(p => p.Id != plastic.Id))
                            {  
                                var copiedPlastic = plastic.DeepCopy(new ScopedId(plastic.Id, project.CompanyId, userId,
                                    project.Id));
                                MarkTempProjectCache(copiedPlastic, project.Id);
                                plastics.Add(copiedPlastic);
                            }
                        }

                        if (pm.CompositeId != null)
                        {
                            var composite = await _compositeRepository.ReadByIdAsync(new ScopedId(pm.CompositeId.Value, project.CompanyId,userId));
                            if (composite != null && composites.All(c => c.Id != composite.Id))
                            {
                                var copiedComposite = composite.DeepCopy(new ScopedId(composite.Id, project.CompanyId, userId, project.Id));
                                MarkTempProjectCache(copiedComposite, project.Id);
                                composites.Add(copiedComposite);
                            }
                        }
                    }

                    project.Plastics = plastics;
                    project.Composites = composites;

                    foreach (var plastic in project.Plastics)
                    {
                        MarkTempProjectCache(plastic, project.Id);
                    }

                    foreach (var composite in project.Composites)
                    {
                        MarkTempProjectCache(composite, project.Id);
                    }

                    // Profile data is copied only when the first setting set names a profile
                    // group.
                    if (settingSet?.ProfileGroupId is not null)
               {
                   var profileGroup = await _profileGroupRepository.ReadByIdAsync(new ScopedId(settingSet.ProfileGroupId.Value, project.CompanyId, userId));

                    if (profileGroup == null)
                    {
                        logger.Error($"Can't find profileGroup to copy into project: {settingSet.ProfileGroupId}");
                         return new RequestResult<Domain.Entities.Project>(DbRequestStatus.Error, null);
                    }

                    // As with the printer, the copy keeps the source group's id under the project
                    // scope.
                    var copiedProfileGroup = profileGroup.DeepCopy(new ScopedId(settingSet.ProfileGroupId.Value,
                        project.CompanyId, userId, project.Id));
                    copiedProfileGroup.SourceType = ProfileGroupSourceType.TempProjectCache;
                    copiedProfileGroup.SourceProjectId = project.Id;

                    project.ProfileGroups = [copiedProfileGroup];

                    // The check below needs at least one of the Speedy, ReinForced or Fortified
                    // profile lists on the project to be non-empty once this call returns.
                    await CopyTypedProfilesIntoProjectAsync(settingSet.ProfileGroupId.Value, project);

                    if (!project.SpeedyProfiles.Any() && !project.ReinForcedProfiles.Any() &&
                        !project.FortifiedProfiles.Any())
                    {
                        logger.Error($"Can't find profiles to copy into project by profile group: {settingSet.ProfileGroupId}");
                        return new RequestResult<Domain.Entities.Project>(DbRequestStatus.Error, null);
                    }

                    // Each profile material of the group is re-created under the project scope,
                    // keeping its group, plastic, composite and key values.
                    project.ProfileMaterials = _profileMaterialRepository.ReadByProfileGroupId(new ScopedId(settingSet.ProfileGroupId.Value, project.CompanyId, userId))
                        .Select(pm => ProfileMaterial.Create(new ScopedId(pm.Id, project.CompanyId, userId, project.Id), pm.ProfileGroupId, pm.PlasticId, pm.CompositeId, pm.ProfileGroupKey)).ToList();

                }
                }
                
                // Parts, layup rules and mask parts always start empty here; without a printer the
                // slot material list is also empty and the placeholder settings are used.
                project.SetProjectDataFromAuraModels(new List<Part>(),new List<LayupRule>(),new List<MaskPart>(), slotExtruderMaterials, settingsSet);

        // The project is flagged as temporary before it is saved.
        project.IsTemp = 1;
        var response = await _projectRepository.CreateAsync(project, CancellationToken);
        
        // An Ok status with a null payload is still treated as a failure.
        if (!response.IsOk() || response.Payload == null)
        {
            return new RequestResult<Domain.Entities.Project>(DbRequestStatus.Error, null);
        }

        // The approval check gets the saved payload, while the local project is what gets
        // announced and returned.
        await IsBelmetoApproved(response.Payload, companyId, userId);

        logger.Info($"Project was successfully created");
        
        // Subscribers are notified only after a successful save.
        _hubService.OnCreateProjectAsync(project);
        
        return new RequestResult<Domain.Entities.Project>(DbRequestStatus.Ok, project);
    }
}
