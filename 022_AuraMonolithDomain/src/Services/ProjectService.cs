using Aura.API.Contract;
using Aura.DB.DbContext;
using Aura.Models;
using Aura.Models.Entities.Project;
using Aura.Models.Entities.TypedProfiles;
using Aura.Monolith.API.Contract.Requests;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Entitites;
using Aura.Monolith.Domain.Hub;
using Aura.Monolith.Domain.Repositories;
using Aura.Util;
using Aura.Util.Services.Files;
using Microsoft.EntityFrameworkCore;
using NLog;
using System.Text;
using System.Text.Json;

namespace Aura.Monolith.Domain.Services
{
    public partial class ProjectService : IProjectService
    {
        #region Procedures

        /// <summary>
        /// The blob prefix is built from the stored project's CompanyId and UserId, not from the
        /// companyId and userId arguments. The file at connectionString is overwritten table by
        /// table.
        /// </summary>
        public async Task<RequestResult> ExportProjectAsync(
            Guid companyId,
            Guid userId,
            Guid id,
            string connectionString)
        {
            var result = await _projectRepository.ReadAsync(id, CancellationToken, true);

            // A failed read and a missing project both end here, before any blob or file work.
            if (!result.IsOk() || result.Payload == null)
            {
                return new RequestResult(DbRequestStatus.DbError, "project data is null"); ;
            }

            var logger = LogManager.GetCurrentClassLogger().WithProperty("projectId", id);

            var project = result.Payload;
            var data = result.Payload.ProjectData;

            // With no parts and no masks, no blob is read and export goes straight to the SQLite
            // file.
            if (data.Parts.Any() || data.MaskParts.Any())
            {
                var projectId = result.Payload.Id;

                // Example: company c, user u, project p gives "c/u/p", and part 7 is then read
                // from "c/u/p/7/part.STL".
                var prefix = $"{result.Payload.CompanyId}" +
                    $"/{result.Payload.UserId}" +
                    $"/{projectId}";

                var tasks = new List<Task>();
                foreach (var part in data.Parts)
                {
                    var fileName = $"{prefix}" +
                        $"/{part.Id}" +
                        $"/part.STL";

                    // Each read runs on the thread pool with its own stream and writes only its
                    // own part.Model, so the tasks share only the logger and the file service.
                    tasks.Add(Task.Run(async () =>
                    {
                        var memoryStream = new MemoryStream();

                        logger.Debug($"Reading part blob {fileName}");
                        await _fileService.ReadToStreamAsync(memoryStream, fileName, CancellationToken);

                        // The STL bytes are decoded as ASCII text; Encoding.ASCII turns any byte
                        // above 127 into '?'.
                        part.Model = Encoding.ASCII.GetString(memoryStream.ToArray());
                    }));
                }

                foreach (var mask in data.MaskParts)
                {
                    var fileName = $"{prefix}" +
                        $"/{mask.Id}" +
                        $"/mask.STL";

                    tasks.Add(Task.Run(async () =>
                    {
                        var memoryStream = new MemoryStream();

                        logger.Debug($"Reading mask blob {fileName}");
                        await _fileService.ReadToStreamAsync(memoryStream, fileName, CancellationToken);

                        mask.Model = Encoding.ASCII.GetString(memoryStream.ToArray());
                    }));
                }

                // Awaiting WhenAll rethrows the first failure. The catch only logs it, so export
                // goes on, and a part whose read failed keeps the Model value it had before.
                var download = Task.WhenAll(tasks.ToArray());
                try
                {
                    await download;
                }
                catch (Exception e)
                {
                    logger.Error($"Project {projectId}: downloading project files failed: {e.Message}");
                }
                if (!download.IsCompleted)
                {
                    logger.Warn($"Project {projectId}: downloading project files not completed: {download.Status}");
                }
            }

            // The migrations stand for the schema; the model check EF Core 9+ adds before migrating is
            // not one the file format had, so it only logs.
            var options = new DbContextOptionsBuilder<ProjectDbContext>().UseSqlite(connectionString)
                .ConfigureWarnings(w => w.Log(Microsoft.EntityFrameworkCore.Diagnostics.RelationalEventId.PendingModelChangesWarning)).Options;
            // The context is disposed when the method returns, on every path.
            using var context = new ProjectDbContext(options);

            // Queries run without tracking, so the rows that RemoveRange reads below are attached
            // only as Deleted.
            context.ChangeTracker.QueryTrackingBehavior = QueryTrackingBehavior.NoTracking;

            // This creates the schema in a new file or brings an existing file up to the latest
            // migration.
            await context.Database.MigrateAsync();
            var currentVersion = GetCurrentVersion();
            // The format version is stored in the SQLite header field user_version, where a reader
            // can check it without opening any table.
            context.Database.ExecuteSqlRaw($"PRAGMA user_version ={currentVersion};");
            // DELETE journal mode removes the rollback journal at commit, so the export stays a
            // single file with no -wal side file.
            context.Database.ExecuteSqlRaw("PRAGMA journal_mode = DELETE;");
            context.Database.ExecuteSqlRaw("PRAGMA foreign_keys = OFF;");

            // All clearing and every SaveChangesAsync below run in this one transaction; nothing
            // is durable until CommitAsync.
            var transaction = await context.Database.BeginTransactionAsync();
            try
            {
                // All fourteen tables are emptied, which removes anything from an earlier export
                // to the same file. The deletes are only staged here and go out with the first
                // SaveChangesAsync. An exception thrown at this stage is not caught: the finally
                // disposes the transaction and the exception reaches the caller.
                context.Parts.RemoveRange(context.Parts);
                context.LayupRules.RemoveRange(context.LayupRules);
                context.MaskParts.RemoveRange(context.MaskParts);
                context.SlotExtruderMaterials.RemoveRange(context.SlotExtruderMaterials);
                context.SettingsSets.RemoveRange(context.SettingsSets);
                context.Plastics.RemoveRange(context.Plastics);
                context.Composites.RemoveRange(context.Composites);
                context.ExtruderCs.RemoveRange(context.ExtruderCs);
                context.ExtruderPs.RemoveRange(context.ExtruderPs);
                context.ProfileMaterials.RemoveRange(context.ProfileMaterials);
                context.Printers.RemoveRange(context.Printers);
                context.Slots.RemoveRange(context.Slots);
                context.Profiles.RemoveRange(context.Profiles);
                context.Projects.RemoveRange(context.Projects);

                try
                {
                    // The full ProjectData goes into the project row as JSON in Data, next to the
                    // rows written per table below.
                    var auraProject = Domain.Entities.Project.ToAuraModel(project);

                    auraProject.Data = JsonSerializer.Serialize(project.ProjectData);

                    context.Projects.Add(auraProject);

                    if (project.Plastics.Any())
                    {
                        context.Plastics.AddRange(project.Plastics.Select(a => Plastic.ToAuraModel(a.Id, a)));
                    }

                    if (project.Composites.Any())
                    {
                        context.Composites.AddRange(project.Composites.Select(a => Composite.ToAuraModel(a.Id, a)));
                    }

                    if (project.Printers.Any())
                    {
                        context.Printers.AddRange(project.Printers.Select(a => PrinterProperties.ToAuraModel(a.Id, a)));
                    }

                    if (project.Slots.Any())
                    {
                        context.Slots.AddRange(project.Slots.Select(a => Slot.ToAuraModel(a.Id, a)));
                    }

                    // First batch: the staged deletes plus the project, plastics, composites,
                    // printers and slots.
                    await context.SaveChangesAsync();

                    if (project.ExtruderPs.Any())
                    {
                        context.ExtruderPs.AddRange(project.ExtruderPs.Select(a => ExtruderP.ToAuraModel(a.Id, a)));
                    }

                    if (project.ExtruderCs.Any())
                    {
                        context.ExtruderCs.AddRange(project.ExtruderCs.Select(a => ExtruderC.ToAuraModel(a.Id, a)));
                    }

                    if (project.Profiles.Any())
                    {
                        context.Profiles.AddRange(project.Profiles.Select(a => Domain.Entities.Profile.ToAuraModel(a.Id, a)));
                    }

                    // Second batch: extruders and profiles.
                    await context.SaveChangesAsync();

                    if (project.SlotExtruderMaterials.Any())
                    {
                        // Slot-extruder materials and setting sets go through Map, not the
                        // ToAuraModel(id, entity) form used elsewhere.
                        context.SlotExtruderMaterials.AddRange(project.SlotExtruderMaterials.Select(a => Aura.Monolith.Domain.Entitites.SlotExtruderMaterialEntity.Map(a)));
                    }

                    if (project.SettingSets.Any())
                    {
                        context.SettingsSets.AddRange(project.SettingSets.Select(a => Aura.Monolith.Domain.Entitites.SettingSet.Map(a)));
                    }

                    if (project.ProfileMaterials.Any())
                    {
                        context.ProfileMaterials.AddRange(project.ProfileMaterials.Select(a => Aura.Monolith.Domain.Entities.ProfileMaterial.ToAuraModel(a.Id, a)));
                    }

                    await context.SaveChangesAsync();

                    // Parts, masks and layup rules come from ProjectData, not from the project's
                    // collections, and all three are mapped through PartEntity.ToAuraModel.
                    if (data.Parts.Any())
                    {
                        context.Parts.AddRange(data.Parts.Select(a => PartEntity.ToAuraModel(a.Id, a)));
                    }
                    if (data.MaskParts.Any())
                    {
                        context.MaskParts.AddRange(data.MaskParts.Select(a => PartEntity.ToAuraModel(a.Id, a)));
                    }
                    if (data.LayupRules.Any())
                    {
                        context.LayupRules.AddRange(data.LayupRules.Select(a => PartEntity.ToAuraModel(a.Id, a)));
                    }

                    await context.SaveChangesAsync();
                    await transaction.CommitAsync();

                    // Turning checks back on does not check rows that are already written.
                    context.Database.ExecuteSqlRaw("PRAGMA foreign_keys = ON;");

                    return new RequestResult(DbRequestStatus.Ok);
                }
                catch (Exception e)
                {
                    await transaction.RollbackAsync();

                    logger.Error("Export project files failed: " + e.Message);

                    // The caller gets no message; the cause is only in the log.
                    return new RequestResult(DbRequestStatus.DbError);
                }
            }
            finally
            {
                // Disposal runs on every path, including after a successful commit.
                await transaction.DisposeAsync();
            }
        }

        /// <summary>
        /// If the group is not in project.ProfileGroups, the source id is reused and the key is
        /// null. The three reads run one after another. The result replaces the project's three
        /// typed-profile lists entirely, dropping whatever they held before.
        /// </summary>
        private async Task CopyTypedProfilesIntoProjectAsync(Guid sourceProfileGroupId, Project project)
        {
            var sourceProfileGroup = project.ProfileGroups.FirstOrDefault(a => a.Id == sourceProfileGroupId);
            var targetProfileGroupId = sourceProfileGroup?.Id ?? sourceProfileGroupId;
            var targetProfileGroupKey = sourceProfileGroup?.Key;

            // ToList forces the lazy copy iterator, so the copies exist before the lists are
            // assigned.
            var speedyProfiles = CopyTypedProfilesForProject(
                await _typedProfileRepository.ReadSpeedyByProfileGroupIdAsync(sourceProfileGroupId, true),
                project,
                targetProfileGroupId,
                targetProfileGroupKey).ToList();

            var reinForcedProfiles = CopyTypedProfilesForProject(
                await _typedProfileRepository.ReadReinForcedByProfileGroupIdAsync(sourceProfileGroupId, true),
                project,
                targetProfileGroupId,
                targetProfileGroupKey).ToList();

            var fortifiedProfiles = CopyTypedProfilesForProject(
                await _typedProfileRepository.ReadFortifiedByProfileGroupIdAsync(sourceProfileGroupId, true),
                project,
                targetProfileGroupId,
                targetProfileGroupKey).ToList();

            project.SpeedyProfiles = speedyProfiles;
            project.ReinForcedProfiles = reinForcedProfiles;
            project.FortifiedProfiles = fortifiedProfiles;
        }

        /// <summary>
        /// The iterator is lazy: nothing is copied until it is enumerated, and a null source yields
        /// an empty sequence.
        /// </summary>
        private static IEnumerable<TProfile> CopyTypedProfilesForProject<TProfile>(
            IEnumerable<TProfile>? sourceProfiles,
            Project project,
            Guid targetProfileGroupId,
            int? targetProfileGroupKey)
            where TProfile : ProfileBaseEntity, new()
        {
            foreach (var sourceProfile in sourceProfiles ?? [])
            {
                var copiedProfile = CopyTypedProfile(sourceProfile);
                NormalizeTypedProfileForProject(copiedProfile, project, targetProfileGroupId, targetProfileGroupKey);
                yield return copiedProfile;
            }
        }

        /// <summary>
        /// This is a shallow reflection copy. A reference-typed property, such as a collection,
        /// ends up shared between the source and the copy.
        /// </summary>
        private static TProfile CopyTypedProfile<TProfile>(TProfile sourceProfile)
            where TProfile : ProfileBaseEntity, new()
        {
            var copiedProfile = new TProfile();

            // A property is copied only if it is readable on the source, writable on the target,
            // matched by exact-case name and of an assignable type. Any other property keeps the
            // new instance's default.
            var sourcePropertiesByName = typeof(TProfile)
                .GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public)
                .Where(property => property.CanRead)
                .ToDictionary(property => property.Name, StringComparer.Ordinal);

            foreach (var targetProperty in typeof(TProfile)
                .GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public)
                .Where(property => property.CanWrite))
            {
                if (!sourcePropertiesByName.TryGetValue(targetProperty.Name, out var sourceProperty))
                {
                    continue;
                }

                if (!targetProperty.PropertyType.IsAssignableFrom(sourceProperty.PropertyType))
                {
                    continue;
                }

                targetProperty.SetValue(copiedProfile, sourceProperty.GetValue(sourceProfile));
            }

            return copiedProfile;
        }

        /// <summary>
        /// The copy is stamped with the project's company, user and id and the target group id, so
        /// it belongs to this project and not to the source group's owner.
        /// </summary>
        private static void NormalizeTypedProfileForProject(
            ProfileBaseEntity typedProfile,
            Project project,
            Guid targetProfileGroupId,
            int? targetProfileGroupKey)
        {
            typedProfile.CompanyId = project.CompanyId;
            typedProfile.UserId = project.UserId;
            typedProfile.ProjectId = project.Id;
            typedProfile.ProfileGroupId = targetProfileGroupId;

            // Example: key 5 overwrites the copied ProfileGroupKey; a null or 0 key leaves the key
            // copied from the source.
            if (targetProfileGroupKey.HasValue && targetProfileGroupKey.Value > 0)
            {
                typedProfile.ProfileGroupKey = targetProfileGroupKey;
            }
        }

        /// <summary>
        /// For an existing project, only IsTemp on the stored record is changed and written back;
        /// the other values in the argument are not applied. A new project is created from the
        /// argument as given.
        /// </summary>
        public async Task<RequestResult<Project>> SaveProjectAsync(Project project)
        {
            var logger = LogManager.GetCurrentClassLogger().WithProperty("projectId", project.Id);

            logger.Info("Saving project");

            var result = await _projectRepository.ReadAsync(project.Id, CancellationToken, false);
            // Any status other than Ok fails, while Ok with a null payload means the project does
            // not exist yet.
            if (result.Status != DbRequestStatus.Ok)
            {
                return new RequestResult<Project>(DbRequestStatus.DbError);
            }

            // проект не новый
            if (result.Payload != null)
            {
                // Setting 0 turns the stored project from temporary into saved.
                result.Payload.IsTemp = 0;
                result = await _projectRepository.UpdateAsync(result.Payload, CancellationToken);
                if (!result.IsOk() || result.Payload == null)
                {
                    return new RequestResult<Project>(DbRequestStatus.DbError);
                }

                // The Ok/error result of the promotion is not checked; only an exception from it
                // would stop the save.
                await PromoteProjectCacheAsync(result.Payload.CompanyId, result.Payload.UserId, result.Payload.Id);
            }
            else
            {
                result = await _projectRepository.CreateAsync(project, CancellationToken);
                logger.Info("Created project");
            }

            // This check covers the create path; the update path returns earlier on failure.
            if (!result.IsOk() || result.Payload == null)
            {
                return new RequestResult<Project>(DbRequestStatus.DbError);
            }

            return result;
        }

        /// <summary>
        /// The five promotions run in this fixed order, starting with profile groups. The method
        /// always returns Ok, and an exception from any step propagates to the caller.
        /// </summary>
        public async Task<RequestResult> PromoteProjectCacheAsync(Guid companyId, Guid userId, Guid projectId)
        {
            await PromoteCacheDerivedProjectProfileGroupsAsync(companyId, userId, projectId);
            await PromoteCacheDerivedProfileGroupsAsync(companyId, userId, projectId);
            await PromoteCacheDerivedPlasticsAsync(companyId, userId, projectId);
            await PromoteCacheDerivedCompositesAsync(companyId, userId, projectId);
            await PromoteCacheDerivedPrintersAsync(companyId, userId, projectId);

            return new RequestResult(DbRequestStatus.Ok);
        }

        public async Task<RequestResult> DeleteProjectAsync(Guid projectId)
        {
            NLog.LogManager.GetCurrentClassLogger().WithProperty(nameof(projectId), projectId).Info("Deleting project");

            var result = await _projectRepository.ReadAsync(projectId, CancellationToken, true);
            if (!result.IsOk() || result.Payload == null)
            {
                return new RequestResult(DbRequestStatus.DbError);
            }

            var deletedProject = result.Payload;
            // The prefix is taken from the loaded record before it is deleted; it is the same
            // folder export reads from.
            var pref = $"{deletedProject.CompanyId}/{deletedProject.UserId}/{deletedProject.Id}";
            result = await _projectRepository.DeleteAsync(deletedProject, CancellationToken);

            if (!result.IsOk())
            {
                return new RequestResult(DbRequestStatus.DbError);
            }

            // The hub call is made without await, and it reads CompanyId and UserId from the
            // payload returned by DeleteAsync.
            _hubService.OnDeleteProjectAsync(projectId, result.Payload!.CompanyId, result.Payload.UserId);

            // Removes the whole blob folder of the project, parts and masks included.
            await Task.Run(() => _fileService.DeleteDirectoryAsync(pref));

            // These loops use the collections loaded before the delete. They remove only
            // temp-cache records that came from this project and are not approved; other records
            // remain.
            if (deletedProject.ProfileGroups != null)
            {
                foreach (var profileGroup in deletedProject.ProfileGroups.Where(a =>
                    !a.IsBelmetoApproved &&
                    a.SourceType == ProfileGroupSourceType.TempProjectCache &&
                    a.SourceProjectId == deletedProject.Id))
                {
                    await _profileGroupRepository.DeleteAsync(profileGroup);
                }
            }

            if (deletedProject.Plastics != null)
            {
                foreach (var plastic in deletedProject.Plastics.Where(a =>
                    !a.IsBelmetoApproved &&
                    a.SourceType == Plastic.PlasticSourceType.TempProjectCache &&
                    a.SourceProjectId == deletedProject.Id))
                {
                    await _plasticRepository.DeleteAsync(plastic);
                }
            }

            if (deletedProject.Composites != null)
            {
                foreach (var composite in deletedProject.Composites.Where(a =>
                    !a.IsBelmetoApproved &&
                    a.SourceType == Composite.CompositeSourceType.TempProjectCache &&
                    a.SourceProjectId == deletedProject.Id))
                {
                    await _compositeRepository.DeleteAsync(composite);
                }
            }

            if (deletedProject.Printers != null)
            {
                foreach (var printer in deletedProject.Printers.Where(a =>
                    !a.IsBelmetoApproved &&
                    a.SourceType == PrinterProperties.PrinterPropertiesSourceType.TempProjectCache &&
                    a.SourceProjectId == deletedProject.Id))
                {
                    await _printerPropertiesRepository.DeleteAsync(printer);
                }
            }

            // Ok is returned whatever the cleanup deletes returned, since their results are not
            // checked.
            return new RequestResult(DbRequestStatus.Ok);
        }

        #endregion
    }
}
