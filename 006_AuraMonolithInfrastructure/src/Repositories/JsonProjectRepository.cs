/*
 * Stores and reads projects through a project file store that keeps one snapshot per project and a
 * per-user index of items. It also still reads projects that exist only as rows in a set of legacy
 * JSON tables. Lookups go to the index first: the project id is found in a user index, its
 * snapshot is read and mapped to an entity, and only when that fails is the legacy Projects row
 * used, with rows from the other tables attached for deep reads. Writes go through
 * SaveProjectSnapshotAsync, which maps the entity to a snapshot, saves it and upserts the matching
 * index item; settings-set and slot-extruder-material updates also rewrite their legacy table
 * rows. Deletion clears the index item, the snapshot and the legacy rows carrying the project id,
 * and a separate call removes legacy rows of projects already migrated. Most public methods return
 * a Cancelled result, rather than throwing, when the token is already cancelled on entry.
 */
using System.Text.Json;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Entitites;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Domain.Services.ProjectStorage;
using Aura.Monolith.Infrastructure.JsonStorage;
using Aura.Util;

namespace Aura.Monolith.Infrastructure.Repositories;

/// <summary>
/// The class keeps no project state of its own between calls; each method re-reads the tables and
/// indexes it needs through the stores, so it sees writes made by earlier calls.
/// </summary>
public class JsonProjectRepository : IProjectRepository
{
    /// <summary>
    /// Each table store is bound to one legacy table name in the constructor; every store except
    /// _projectStore holds rows with a ProjectId, and those rows are filtered and removed by it.
    /// </summary>
    private readonly JsonTableStore<JsonProjectRow> _projectStore;
    private readonly JsonTableStore<Plastic> _plasticStore;
    private readonly JsonTableStore<Composite> _compositeStore;
    private readonly JsonTableStore<ExtruderC> _extruderCStore;
    private readonly JsonTableStore<ExtruderP> _extruderPStore;
    private readonly JsonTableStore<PrinterProperties> _printerStore;
    private readonly JsonTableStore<ProfileGroup> _profileGroupStore;
    private readonly JsonTableStore<ProfileMaterial> _profileMaterialStore;
    private readonly JsonTableStore<Profile> _profileStore;
    private readonly JsonTableStore<SettingSet> _settingSetStore;
    private readonly JsonTableStore<SlotExtruderMaterialEntity> _slotExtruderMaterialStore;
    private readonly JsonTableStore<Slot> _slotStore;
    private readonly IProjectFileStore _projectFileStore;
    private readonly ProjectMapper _projectMapper;
    /// <summary>
    /// Version given to any project whose stored version is zero or negative; CurrentVersion also
    /// returns it.
    /// </summary>
    private readonly int _initialProjectVersion;

    public JsonProjectRepository(
        JsonStoragePathResolver pathResolver,
        Microsoft.Extensions.Options.IOptions<JsonStorageSettings> storageOptions,
        IProjectFileStore projectFileStore,
        ProjectMapper projectMapper)
    {
        _projectStore = new JsonTableStore<JsonProjectRow>(pathResolver, "Projects");
        _plasticStore = new JsonTableStore<Plastic>(pathResolver, "Plastics");
        _compositeStore = new JsonTableStore<Composite>(pathResolver, "Composites");
        _extruderCStore = new JsonTableStore<ExtruderC>(pathResolver, "ExtruderCs");
        _extruderPStore = new JsonTableStore<ExtruderP>(pathResolver, "ExtruderPs");
        _printerStore = new JsonTableStore<PrinterProperties>(pathResolver, "PrinterProperties");
        _profileGroupStore = new JsonTableStore<ProfileGroup>(pathResolver, "ProfileGroups");
        _profileMaterialStore = new JsonTableStore<ProfileMaterial>(pathResolver, "ProfileMaterials");
        _profileStore = new JsonTableStore<Profile>(pathResolver, "Profiles");
        _settingSetStore = new JsonTableStore<SettingSet>(pathResolver, "SettingsSets");
        _slotExtruderMaterialStore = new JsonTableStore<SlotExtruderMaterialEntity>(pathResolver, "SlotExtruderMaterials");
        _slotStore = new JsonTableStore<Slot>(pathResolver, "Slots");
        _projectFileStore = projectFileStore;
        _projectMapper = projectMapper;
        // Clamps the configured version to at least 1: a setting of 0 or -2 gives 1, while a
        // setting of 4 stays 4.
        _initialProjectVersion = Math.Max(storageOptions.Value.Version, 1);
    }

    public async Task<RequestResult<Project>> CreateAsync(Project project, CancellationToken cancellationToken) {
        if (cancellationToken.IsCancellationRequested) {
            return new RequestResult<Project>(DbRequestStatus.Cancelled, null);
        }

        // Only a non-positive incoming version is replaced; a caller-supplied version such as 7 is
        // saved unchanged.
        if (project.Version <= 0) {
            project.Version = _initialProjectVersion;
        }

        // The temp flag for the index item is true only when IsTemp is exactly 1; any other value
        // files the project as non-temporary.
        await SaveProjectSnapshotAsync(project, project.IsTemp == 1, cancellationToken);
        return new RequestResult<Project>(DbRequestStatus.OK, project);
    }

    public async Task<RequestResult<Project>> UpdateAsync(Project project, CancellationToken cancellationToken) {
        if (cancellationToken.IsCancellationRequested) {
            return new RequestResult<Project>(DbRequestStatus.Cancelled, null);
        }

        // Existence is accepted from a snapshot or from a bare legacy row. The second test matters
        // when an index item exists but its snapshot read returns null, because the snapshot
        // reader does not fall back to the legacy row in that case.
        var existingSnapshot = await ReadSnapshotByProjectOrLegacyRowAsync(project.Id, cancellationToken);
        if (existingSnapshot == null && !_projectStore.ReadAll().Any(r => r.Id == project.Id)) {
            return new RequestResult<Project>(DbRequestStatus.NoRecordFound, null);
        }

        // Version precedence is the incoming version if positive, then the stored snapshot's, then
        // the configured initial one. Example: incoming 0 with stored 3 gives 3; incoming 0 with
        // no snapshot gives _initialProjectVersion.
        project.Version = GetStoredVersionOrDefault(project.Version > 0 ? project.Version : existingSnapshot?.Version ?? 0);
        // The update time is stamped here as local time, overwriting whatever the caller set.
        project.LastUpdateDateTime = DateTime.UtcNow.ToLocalTime();
        // Passes false as the temp flag, so the index item is written as non-temporary whatever
        // project.IsTemp holds.
        await SaveProjectSnapshotAsync(project, false, cancellationToken);
        return new RequestResult<Project>(DbRequestStatus.OK, project);
    }

    public async Task<RequestResult<Project>> ReadAsync(Guid id, CancellationToken cancellationToken, bool isDeep = false) {
        if (cancellationToken.IsCancellationRequested) {
            return new RequestResult<Project>(DbRequestStatus.Cancelled, null);
        }

        var entity = await ReadEntityByProjectOrLegacyRowAsync(id, cancellationToken, isDeep);
        // A missing project returns OK with a null value, not NoRecordFound, so callers must test
        // the value itself.
        if (entity == null) {
            return new RequestResult<Project>(DbRequestStatus.OK, null);
        }

        // For a legacy-only project read deep, the tables were already attached during the read;
        // this attaches them again and replaces the lists with freshly read ones.
        if (isDeep) {
            AttachProjectTables(entity);
        }

        return new RequestResult<Project>(DbRequestStatus.OK, entity);
    }

    public async Task<RequestResult<Project>> DeleteAsync(Project project, CancellationToken cancellationToken) {
        if (cancellationToken.IsCancellationRequested) {
            return new RequestResult<Project>(DbRequestStatus.Cancelled, null);
        }

        // The project is read without data because only its owner and id are needed to reach the
        // index item and snapshot.
        var existing = await ReadEntityByProjectOrLegacyRowAsync(project.Id, cancellationToken, false);
        if (existing == null) {
            return new RequestResult<Project>(DbRequestStatus.NoRecordFound, null);
        }

        // File-store entries are removed first, under the owner found on the stored record rather
        // than the caller's project.UserId.
        await _projectFileStore.RemoveIndexItemAsync(existing.UserId, existing.Id, cancellationToken);
        await _projectFileStore.DeleteSnapshotAsync(existing.UserId, existing.Id, cancellationToken);
        // Legacy rows go next from each table, with true passed through as deleteFileIfEmpty.
        _projectStore.RemoveWhere(r => r.Id == existing.Id, true);
        // The related tables match on the caller's project.Id, which equals existing.Id because
        // the lookup was made with it.
        RemoveByProjectId(_plasticStore, project.Id, true);
        RemoveByProjectId(_compositeStore, project.Id, true);
        RemoveByProjectId(_extruderPStore, project.Id, true);
        RemoveByProjectId(_extruderCStore, project.Id, true);
        RemoveByProjectId(_slotStore, project.Id, true);
        RemoveByProjectId(_printerStore, project.Id, true);
        RemoveByProjectId(_profileStore, project.Id, true);
        RemoveByProjectId(_profileGroupStore, project.Id, true);
        RemoveByProjectId(_profileMaterialStore, project.Id, true);
        RemoveByProjectId(_slotExtruderMaterialStore, project.Id, true);
        RemoveByProjectId(_settingSetStore, project.Id, true);
        return new RequestResult<Project>(DbRequestStatus.OK, existing);
    }

    /// <summary>
    /// Runs synchronously and wraps its results in completed tasks; the file-store snapshots and
    /// index items of these projects are left in place.
    /// </summary>
    public Task<RequestResult<bool>> DeleteMigratedProjectRowsAsync(IEnumerable<Guid> projectIds, CancellationToken cancellationToken) {
        if (cancellationToken.IsCancellationRequested) {
            return Task.FromResult(new RequestResult<bool>(DbRequestStatus.Cancelled, false));
        }

        // ToHashSet drops duplicate ids and gives constant-time lookups inside the removal
        // predicates.
        var ids = projectIds.ToHashSet();
        // An empty id list succeeds without reading or writing any table.
        if (ids.Count == 0) {
            return Task.FromResult(new RequestResult<bool>(DbRequestStatus.OK, true));
        }

        // Deletes only the legacy Projects rows listed in ids; the file goes once it is empty.
        _projectStore.RemoveWhere(r => ids.Contains(r.Id), true);
        RemoveByProjectIds(_plasticStore, ids, true);
        RemoveByProjectIds(_compositeStore, ids, true);
        RemoveByProjectIds(_extruderPStore, ids, true);
        RemoveByProjectIds(_extruderCStore, ids, true);
        RemoveByProjectIds(_slotStore, ids, true);
        RemoveByProjectIds(_printerStore, ids, true);
        RemoveByProjectIds(_profileStore, ids, true);
        RemoveByProjectIds(_profileGroupStore, ids, true);
        RemoveByProjectIds(_profileMaterialStore, ids, true);
        RemoveByProjectIds(_slotExtruderMaterialStore, ids, true);
        RemoveByProjectIds(_settingSetStore, ids, true);
        return Task.FromResult(new RequestResult<bool>(DbRequestStatus.OK, true));
    }

    public async Task<RequestResult<IEnumerable<Project>>> ReadByUserIdAsync(Guid userId, CancellationToken cancellationToken, bool isDeep = false) {
        if (cancellationToken.IsCancellationRequested) {
            return new RequestResult<IEnumerable<Project>>(DbRequestStatus.Cancelled, null);
        }

        // Index entries take precedence: the legacy table is read only when the index yields no
        // non-temporary project with a readable snapshot. A user with one indexed project
        // therefore sees none of their legacy-only projects.
        var projects = await ReadProjectsFromIndexAsync(userId, false, cancellationToken, isDeep);
        if (projects.Count == 0) {
            // Rows with a null IsTemp fail the r.IsTemp == 0 test and are left out of this list.
            projects = _projectStore.ReadAll()
                .Where(r => r.UserId == userId && r.IsTemp == 0)
                .Select(r => MapRowToEntity(r, isDeep))
                .ToList();
        }

        // Deep reads attach the legacy tables, then run DeserializeAndDisposeData on each project
        // that still has Data.
        if (isDeep) {
            foreach (var project in projects) {
                AttachProjectTables(project);
                if (project.Data != null) {
                    project.DeserializeAndDisposeData();
                }

                // Data is rebuilt here from ProjectData, so deep results of this method carry both
                // forms; the temp variant below does not rebuild Data.
                if (project.ProjectData != null) {
                    project.Data = JsonSerializer.SerializeToDocument(project.ProjectData);
                }
            }
        }

        return new RequestResult<IEnumerable<Project>>(DbRequestStatus.OK, projects);
    }

    public async Task<RequestResult<IEnumerable<Project>>> ReadTempByUserIdAsync(Guid userId, CancellationToken cancellationToken, bool isDeep = false) {
        if (cancellationToken.IsCancellationRequested) {
            return new RequestResult<IEnumerable<Project>>(DbRequestStatus.Cancelled, null);
        }

        // This is the same flow as ReadByUserIdAsync, but for index entries flagged temporary and
        // for legacy rows whose IsTemp is exactly 1.
        var projects = await ReadProjectsFromIndexAsync(userId, true, cancellationToken, isDeep);
        if (projects.Count == 0) {
            projects = _projectStore.ReadAll()
                .Where(r => r.UserId == userId && r.IsTemp == 1)
                .Select(r => MapRowToEntity(r, isDeep))
                .ToList();
        }

        if (isDeep) {
            foreach (var project in projects) {
                AttachProjectTables(project);
                if (project.Data != null) {
                    project.DeserializeAndDisposeData();
                }
            }
        }

        return new RequestResult<IEnumerable<Project>>(DbRequestStatus.OK, projects);
    }

    public async Task<RequestResult<bool>> UpdateLastSlicingDateTimeAsync(Guid projectId, DateTime lastSlicingDateTime, CancellationToken cancellationToken) {
        if (cancellationToken.IsCancellationRequested) {
            return new RequestResult<bool>(DbRequestStatus.Cancelled, false);
        }

        // The project is read with data so that the snapshot saved below is built from the full
        // project and not a shallow copy.
        var project = await ReadEntityByProjectOrLegacyRowAsync(projectId, cancellationToken, true);
        if (project == null) {
            return new RequestResult<bool>(DbRequestStatus.NoRecordFound, false);
        }

        // SaveProjectSnapshotAsync copies this slicing time from the entity into the index item.
        project.SetLastSlicingDateTime(lastSlicingDateTime);
        // Temp status is kept from the loaded entity, which takes it from the index item or the
        // legacy row.
        await SaveProjectSnapshotAsync(project, project.IsTemp == 1, cancellationToken);
        return new RequestResult<bool>(DbRequestStatus.OK, true);
    }

    /// <summary>
    /// Uses the same read, modify and save steps as UpdateLastSlicingDateTimeAsync, and also
    /// refreshes the update time.
    /// </summary>
    public async Task<RequestResult<bool>> UpdateProjectNameByIdAsync(Guid projectId, string projectName, CancellationToken cancellationToken) {
        if (cancellationToken.IsCancellationRequested) {
            return new RequestResult<bool>(DbRequestStatus.Cancelled, false);
        }

        var project = await ReadEntityByProjectOrLegacyRowAsync(projectId, cancellationToken, true);
        if (project == null) {
            return new RequestResult<bool>(DbRequestStatus.NoRecordFound, false);
        }

        project.Name = projectName;
        project.LastUpdateDateTime = DateTime.UtcNow.ToLocalTime();
        await SaveProjectSnapshotAsync(project, project.IsTemp == 1, cancellationToken);
        return new RequestResult<bool>(DbRequestStatus.OK, true);
    }

    /// <summary>
    /// Uses the same read, modify and save steps as the name update, here replacing only
    /// Thumbnail256.
    /// </summary>
    public async Task<RequestResult<bool>> UpdateProjectThumbnailByIdAsync(Guid projectId, string thumbnail256, CancellationToken cancellationToken) {
        if (cancellationToken.IsCancellationRequested) {
            return new RequestResult<bool>(DbRequestStatus.Cancelled, false);
        }

        var project = await ReadEntityByProjectOrLegacyRowAsync(projectId, cancellationToken, true);
        if (project == null) {
            return new RequestResult<bool>(DbRequestStatus.NoRecordFound, false);
        }

        project.Thumbnail256 = thumbnail256;
        project.LastUpdateDateTime = DateTime.UtcNow.ToLocalTime();
        await SaveProjectSnapshotAsync(project, project.IsTemp == 1, cancellationToken);
        return new RequestResult<bool>(DbRequestStatus.OK, true);
    }

    /// <summary>
    /// Refreshes only the last-update time. Every field of the stored snapshot is copied into a new
    /// response, which is written straight to the file store without going through the mapper, and
    /// the index item is then rewritten.
    /// </summary>
    public async Task<RequestResult<bool>> UpdateProjectStateByIdAsync(Guid projectId, CancellationToken cancellationToken) {
        if (cancellationToken.IsCancellationRequested) {
            return new RequestResult<bool>(DbRequestStatus.Cancelled, false);
        }

        var existingSnapshot = await ReadSnapshotByProjectOrLegacyRowAsync(projectId, cancellationToken);
        if (existingSnapshot == null) {
            return new RequestResult<bool>(DbRequestStatus.NoRecordFound, false);
        }

        // The slicing time is read separately because the index item built below gets it from
        // here; a missing entity leaves it null.
        var lastSlicingDateTime =
            (await ReadEntityByProjectOrLegacyRowAsync(projectId, cancellationToken, false))?.LastSlicingDateTime;
        var lastUpdate = DateTime.UtcNow.ToLocalTime();
        // The stored snapshot must have a CreationDateTime, since .Value is taken from it.
        // IsSynced, ThumbnailPath and UnionMD5 are carried over through the initializer.
        var updatedSnapshot = new Aura.Monolith.API.Contract.Responses.Project.OpenProjectResponse(
            existingSnapshot.ProjectId,
            existingSnapshot.UserId,
            existingSnapshot.CompanyId,
            existingSnapshot.ProjectName,
            existingSnapshot.CreationDateTime!.Value,
            lastUpdate,
            existingSnapshot.ProjectSettings,
            existingSnapshot.ProjectData,
            existingSnapshot.SlicingResultPath,
            existingSnapshot.Thumbnail56,
            existingSnapshot.Thumbnail80,
            existingSnapshot.Thumbnail256,
            existingSnapshot.PrintMode,
            existingSnapshot.Version) {
            IsSynced = existingSnapshot.IsSynced,
            ThumbnailPath = existingSnapshot.ThumbnailPath,
            UnionMD5 = existingSnapshot.UnionMD5,
        };
        await _projectFileStore.SaveSnapshotAsync(updatedSnapshot.UserId, updatedSnapshot.ProjectId, updatedSnapshot,
            cancellationToken);

        var thumbnailPath = await _projectFileStore.GetThumbnailPathAsync(updatedSnapshot.UserId,
            updatedSnapshot.ProjectId, cancellationToken);
        var projectJsonPath = await _projectFileStore.GetProjectJsonPathAsync(updatedSnapshot.UserId,
            updatedSnapshot.ProjectId, cancellationToken);
        string? project3mfPath = await _projectFileStore.GetProject3MfPathAsync(updatedSnapshot.UserId,
            updatedSnapshot.ProjectId, cancellationToken);
        // The index item built here has its temp flag set to false, even for a project listed as
        // temporary.
        var indexItem = ProjectIndexItem.FromProject(updatedSnapshot, false, thumbnailPath, projectJsonPath, project3mfPath);
        indexItem.LastSlicingDateTime = lastSlicingDateTime;
        await _projectFileStore.UpsertIndexItemAsync(updatedSnapshot.UserId,
            indexItem,
            cancellationToken);

        return new RequestResult<bool>(DbRequestStatus.OK, true);
    }

    public Task<RequestResult<bool>> UpdateProjectPartsByIdAsync(
        Guid projectId,
        IEnumerable<Aura.Models.Entities.Project.Part>? parts,
        IEnumerable<Aura.Models.Entities.Project.MaskPart>? maskParts,
        IEnumerable<Aura.Models.Entities.Project.LayupRule>? layupRules,
        CancellationToken cancellationToken) {
        return UpdateProjectDataAsync(projectId, data => {
            // A null collection becomes an empty list, so passing null clears that collection in
            // the stored data rather than keeping it.
            var partsList = parts?.ToList() ?? new List<Aura.Models.Entities.Project.Part>();
            var maskPartsList = maskParts?.ToList() ?? new List<Aura.Models.Entities.Project.MaskPart>();
            var layupRulesList = layupRules?.ToList() ?? new List<Aura.Models.Entities.Project.LayupRule>();
            // ProjectData is a record, so the with expression copies it and replaces only these
            // three members; SlotExtruderMaterials and SettingsSet are kept.
            return data with {
                Parts = partsList, MaskParts = maskPartsList, LayupRules = layupRulesList,
            };
        }, cancellationToken);
    }

    public Task<RequestResult<bool>> UpdateProjectSettingsSetByIdAsync(
        Guid projectId,
        Aura.Models.Entities.Project.SettingsSet settingsSet,
        CancellationToken cancellationToken)
    {
        // The legacy SettingSets row is changed and written before the project data. If the later
        // data update finds no project or sees cancellation, the table change stays written.
        var settingSets = _settingSetStore.ReadAll();
        // The row must match both the project and the set id; SingleOrDefault throws if more than
        // one row matches.
        var settingSetRow = settingSets.SingleOrDefault(r => r.ProjectId == projectId && r.Id == settingsSet.Id);
        if (settingSetRow == null) {
            return Task.FromResult(new RequestResult<bool>(DbRequestStatus.NoRecordFound, false));
        }

        // PrinterId is unwrapped with .Value, so settingsSet.PrinterId must be non-null.
        settingSetRow.PrinterId = settingsSet.PrinterId.Value;
        settingSetRow.ProfileId = settingsSet.ProfileId;
        settingSetRow.ProfileGroupId = settingsSet.ProfileGroupId;
        settingSetRow.Inset0SemId = settingsSet.Inset0SemId;
        settingSetRow.InsetXPSemId = settingsSet.InsetXpSemId;
        settingSetRow.InfillPSemId = settingsSet.InfillPSemId;
        settingSetRow.InfillPCellularSemId = settingsSet.InfillPCellularSemId;
        settingSetRow.SupportSemId = settingsSet.SupportSemId;
        settingSetRow.SupportInterfaceSemId = settingsSet.SupportInterfaceSemId;
        settingSetRow.BrimSemId = settingsSet.BrimSemId;
        settingSetRow.SkirtSemId = settingsSet.SkirtSemId;
        settingSetRow.InsetXFSemId = settingsSet.InsetXfSemId;
        settingSetRow.InfillFSemId = settingsSet.InfillFSemId;
        // WriteAll receives the whole table list read above, with the one row changed in place.
        _settingSetStore.WriteAll(settingSets);

        // The same settings set then replaces SettingsSet in the snapshot data.
        return UpdateProjectDataAsync(projectId, data => data with {SettingsSet = settingsSet}, cancellationToken);
    }

    public async Task<RequestResult<bool>> UpdateProjectSEMsByIdAsync(
        Guid projectId,
        IEnumerable<Aura.Models.Entities.Project.SlotExtruderMaterial>? sems,
        Guid? profileGroupId,
        CancellationToken cancellationToken) {
        // A null sems means an empty list, which clears the project's stored materials and deletes
        // all of its legacy rows below.
        var semList = sems?.ToList() ?? new List<Aura.Models.Entities.Project.SlotExtruderMaterial>();
        if (cancellationToken.IsCancellationRequested) {
            return new RequestResult<bool>(DbRequestStatus.Cancelled, false);
        }

        var project = await ReadEntityByProjectOrLegacyRowAsync(projectId, cancellationToken, true);
        if (project == null) {
            return new RequestResult<bool>(DbRequestStatus.NoRecordFound, false);
        }

        // Maps slot id to its printer and key for filling the legacy rows; ToDictionary throws if
        // two slot rows of this project share an id.
        var slotsById = _slotStore.ReadAll().Where(a => a.ProjectId == projectId)
            .ToDictionary(a => a.Id, a => new {PrinterId = a.PrinterId, Key = a.Key});
        var data = project.ProjectData ?? EmptyProjectData();
        // The snapshot is saved before the legacy table sync, so an exception in the sync leaves
        // the snapshot already updated.
        project.SetProjectData(data with {SlotExtruderMaterials = semList});
        await SaveProjectSnapshotAsync(project, project.IsTemp == 1, cancellationToken);

        var rows = _slotExtruderMaterialStore.ReadAll();
        var semIds = semList.Select(a => a.Id).ToHashSet();
        // Rows of this project whose id is missing from the new list are removed; rows of other
        // projects are kept.
        rows.RemoveAll(a => a.ProjectId == projectId && !semIds.Contains(a.Id));
        foreach (var sem in semList) {
            // SingleOrDefault throws if two rows of this project share a sem id.
            var row = rows.SingleOrDefault(a => a.ProjectId == projectId && a.Id == sem.Id);
            // A SlotId with no matching slot row gives a null reference, which makes PrinterId
            // null.
            var slotRef = slotsById.TryGetValue(sem.SlotId, out var slot) ? slot : null;
            // New rows take the company and user from the loaded project, and a missing slot gives
            // them SlotKey 0.
            if (row == null) {
                rows.Add(new SlotExtruderMaterialEntity(
                    sem.Id,
                    project.CompanyId,
                    project.UserId,
                    projectId,
                    sem.SlotId,
                    slotRef?.PrinterId,
                    slotRef?.Key ?? 0,
                    sem.CompositeId,
                    sem.ExtruderCId,
                    sem.ExtruderPId,
                    sem.PlasticId));
            } else {
                row.SlotId = sem.SlotId;
                row.PrinterId = slotRef?.PrinterId;
                // An existing row keeps its old SlotKey when the slot is not found. Example: a row
                // with key 3 and an unknown slot stays 3, while a new row with an unknown slot
                // gets 0.
                row.SlotKey = slotRef?.Key ?? row.SlotKey;
                row.CompositeId = sem.CompositeId;
                row.ExtruderCId = sem.ExtruderCId;
                row.ExtruderPId = sem.ExtruderPId;
                row.PlasticId = sem.PlasticId;
            }
        }

        _slotExtruderMaterialStore.WriteAll(rows);
        // Profile materials are changed only when a profile group is given.
        if (profileGroupId != null) {
            UpdateProjectProfileMaterials(projectId, profileGroupId.Value, semList);
        }

        return new RequestResult<bool>(DbRequestStatus.OK, true);
    }

    /// <summary>
    /// Applies one plastic id and one composite id to every profile material of the project and
    /// group, each taken from the first sem that has one.
    /// </summary>
    private void UpdateProjectProfileMaterials(Guid projectId, Guid profileGroupId,
        IReadOnlyList<Aura.Models.Entities.Project.SlotExtruderMaterial> semList) {
        // Example: sems (plastic null, composite C1) and (plastic P2, composite null) give
        // plasticId P2 and compositeId C1; if no sem has a plastic, plasticId is null.
        var plasticId = semList.Select(a => a.PlasticId).FirstOrDefault(a => a != null);
        var compositeId = semList.Select(a => a.CompositeId).FirstOrDefault(a => a != null);
        var profileMaterials = _profileMaterialStore.ReadAll();
        var projectProfileMaterials = profileMaterials
            .Where(a => a.ProjectId == projectId && a.ProfileGroupId == profileGroupId).ToList();
        foreach (var profileMaterial in projectProfileMaterials) {
            // Only ids that are already set get replaced, so a null PlasticId stays null, while a
            // set one becomes the chosen id, or null if none was found.
            if (profileMaterial.PlasticId != null) {
                profileMaterial.PlasticId = plasticId;
            }

            if (profileMaterial.CompositeId != null) {
                profileMaterial.CompositeId = compositeId;
            }
        }

        // The full table list is written back, with rows of other projects and groups unchanged.
        _profileMaterialStore.WriteAll(profileMaterials);
    }

    /// <summary>
    /// Reports the clamped configured version, not the version of any stored project.
    /// </summary>
    public Task<RequestResult<int>> CurrentVersion() {
        return Task.FromResult(new RequestResult<int>(DbRequestStatus.OK, _initialProjectVersion));
    }
    
    /// <summary>
    /// Example: with _initialProjectVersion 2, inputs 0 and -1 give 2, and input 5 stays 5.
    /// </summary>
    private long GetStoredVersionOrDefault(long version) {
        return version <= 0 ? _initialProjectVersion : version;
    }

    private long GetNextVersion(long currentVersion) {
        return GetStoredVersionOrDefault(currentVersion);
    }

    private void TouchProjectRow(JsonProjectRow row) {
        row.Version = GetStoredVersionOrDefault(row.Version);
        row.LastUpdateDateTime = DateTime.UtcNow.ToLocalTime();
    }

    /// <summary>
    /// JsonProjectRow.ToEntity floors a non-positive version to 1, and this line then replaces that
    /// value with the configured initial one. Example: with a configured version of 5, a row
    /// version of 0 gives 5, not 1.
    /// </summary>
    private Project MapRowToEntity(JsonProjectRow row, bool includeData = true) {
        var entity = JsonProjectRow.ToEntity(row, includeData);
        entity.Version = GetStoredVersionOrDefault(row.Version);
        return entity;
    }

    /// <summary>
    /// This is the shared write path of the entity-based methods: it maps the entity, saves the
    /// snapshot, then refreshes the index item so that listings match the snapshot.
    /// </summary>
    private async Task SaveProjectSnapshotAsync(Project project, bool isTemp, CancellationToken cancellationToken) {
        var snapshot = _projectMapper.Map(project);
        await _projectFileStore.SaveSnapshotAsync(project.UserId, project.Id, snapshot, cancellationToken);
        // The hash and the sync flag are copied from the mapped snapshot back into the caller's
        // entity; a null IsSynced becomes false.
        project.UnionMD5 = snapshot.UnionMD5;
        project.IsSynced = snapshot.IsSynced == true;

        // The three paths are requested from the file store after the snapshot is saved and are
        // stored in the index item.
        var thumbnailPath = await _projectFileStore.GetThumbnailPathAsync(project.UserId, project.Id, cancellationToken);
        var projectJsonPath = await _projectFileStore.GetProjectJsonPathAsync(project.UserId, project.Id, cancellationToken);
        string? project3mfPath = await _projectFileStore.GetProject3MfPathAsync(project.UserId, project.Id, cancellationToken);
        // The index item is built from the snapshot, and its slicing time is then set from the
        // entity.
        var indexItem = ProjectIndexItem.FromProject(snapshot, isTemp, thumbnailPath, projectJsonPath, project3mfPath);
        indexItem.LastSlicingDateTime = project.LastSlicingDateTime;
        await _projectFileStore.UpsertIndexItemAsync(project.UserId,
            indexItem,
            cancellationToken);
    }

    /// <summary>
    /// Returns the snapshot held in the file store or, for a project found only in the legacy
    /// table, one mapped from the legacy row with its tables attached.
    /// </summary>
    private async Task<Aura.Monolith.API.Contract.Responses.Project.OpenProjectResponse?>
        ReadSnapshotByProjectOrLegacyRowAsync(
            Guid projectId,
            CancellationToken cancellationToken) {
        var indexItem = await FindIndexItemAsync(projectId, cancellationToken);
        // Once an index item is found, the file store's answer is final: a missing snapshot
        // returns null without trying the legacy row.
        if (indexItem != null) {
            return await _projectFileStore.ReadSnapshotAsync(indexItem.UserId, projectId, cancellationToken);
        }

        var legacyRow = _projectStore.ReadAll().SingleOrDefault(r => r.Id == projectId);
        return legacyRow == null ? null : _projectMapper.Map(LegacyRowToDeepEntity(legacyRow));
    }

    /// <summary>
    /// Unlike the snapshot reader, this method falls back to the legacy row when an index item
    /// exists but its snapshot is missing.
    /// </summary>
    private async Task<Project?> ReadEntityByProjectOrLegacyRowAsync(Guid projectId, CancellationToken cancellationToken, bool includeData) {
        var indexRow = await FindIndexItemAsync(projectId, cancellationToken);
        if (indexRow != null) {
            var snapshot = await _projectFileStore.ReadSnapshotAsync(indexRow.UserId, projectId, cancellationToken);
            if (snapshot != null) {
                var entity = _projectMapper.MaptoEntity(snapshot, snapshot.CompanyId, snapshot.UserId);
                // Temp status and slicing time come from the index item and take precedence over
                // the mapped entity's values.
                entity.IsTemp = indexRow.IsTemp ? 1 : 0;
                // The version is floored to the configured initial value for snapshots stored
                // without a positive one.
                entity.Version = GetStoredVersionOrDefault(entity.Version);
                if (indexRow.LastSlicingDateTime != null) {
                    entity.SetLastSlicingDateTime(indexRow.LastSlicingDateTime.Value);
                }

                // Shallow reads drop Data after mapping, so the snapshot is still read and mapped
                // in full.
                if (!includeData) {
                    entity.Data = null;
                }

                return entity;
            }
        }

        var legacyRow = _projectStore.ReadAll().SingleOrDefault(r => r.Id == projectId);
        if (legacyRow == null) {
            return null;
        }

        // Deep legacy reads attach the tables and run the data step; shallow ones map the row
        // alone and never parse DataJson.
        return includeData ? LegacyRowToDeepEntity(legacyRow) : MapRowToEntity(legacyRow, false);
    }

    /// <summary>
    /// Lists a user's projects in index order. Items whose snapshot is missing are skipped without
    /// error, so the result can be shorter than the index.
    /// </summary>
    private async Task<List<Project>> ReadProjectsFromIndexAsync(Guid userId, bool isTemp, CancellationToken cancellationToken, bool includeData) {
        var index = await _projectFileStore.ReadIndexAsync(userId, cancellationToken);
        var projects = new List<Project>();
        foreach (var item in index.Projects.Where(a => a.IsTemp == isTemp)) {
            var snapshot = await _projectFileStore.ReadSnapshotAsync(userId, item.ProjectId, cancellationToken);
            if (snapshot == null) {
                continue;
            }

            var entity = _projectMapper.MaptoEntity(snapshot, snapshot.CompanyId, snapshot.UserId);
            entity.IsTemp = item.IsTemp ? 1 : 0;
            entity.Version = GetStoredVersionOrDefault(entity.Version);
            if (item.LastSlicingDateTime != null) {
                entity.SetLastSlicingDateTime(item.LastSlicingDateTime.Value);
            }

            if (!includeData) {
                entity.Data = null;
            }

            projects.Add(entity);
        }

        return projects;
    }

    /// <summary>
    /// Finds a project's index item across users. A legacy row names the owner directly, so only
    /// that user's index is read; otherwise the index of each known user is read in turn until the
    /// id turns up.
    /// </summary>
    private async Task<ProjectIndexItem?> FindIndexItemAsync(Guid projectId, CancellationToken cancellationToken) {
        var legacyRow = _projectStore.ReadAll().SingleOrDefault(r => r.Id == projectId);
        if (legacyRow != null) {
            var legacyIndex = await _projectFileStore.ReadIndexAsync(legacyRow.UserId, cancellationToken);
            // If the owner's index lacks the id, the search goes on over all known users instead
            // of returning null.
            var item = legacyIndex.Projects.SingleOrDefault(a => a.ProjectId == projectId);
            if (item != null) {
                return item;
            }
        }

        var userIds = await _projectFileStore.ReadKnownUserIdsAsync(cancellationToken);
        foreach (var userId in userIds) {
            var index = await _projectFileStore.ReadIndexAsync(userId, cancellationToken);
            // SingleOrDefault throws if one index lists the same project twice; the first user
            // whose index holds the id wins.
            var item = index.Projects.SingleOrDefault(a => a.ProjectId == projectId);
            if (item != null) {
                return item;
            }
        }

        return null;
    }

    /// <summary>
    /// Builds a full entity from a legacy row: its data is parsed, related tables are attached,
    /// then DeserializeAndDisposeData is run on it.
    /// </summary>
    private Project LegacyRowToDeepEntity(JsonProjectRow row) {
        var entity = MapRowToEntity(row);
        AttachProjectTables(entity);
        entity.DeserializeAndDisposeData();
        return entity;
    }

    /// <summary>
    /// Each of the eleven tables is read in full and filtered in memory by project id, so one call
    /// costs eleven table reads.
    /// </summary>
    private void AttachProjectTables(Project entity) {
        entity.Plastics = _plasticStore.ReadAll().Where(p => p.ProjectId == entity.Id).ToList();
        entity.Composites = _compositeStore.ReadAll().Where(p => p.ProjectId == entity.Id).ToList();
        entity.ExtruderPs = _extruderPStore.ReadAll().Where(p => p.ProjectId == entity.Id).ToList();
        entity.ExtruderCs = _extruderCStore.ReadAll().Where(p => p.ProjectId == entity.Id).ToList();
        entity.Slots = _slotStore.ReadAll().Where(p => p.ProjectId == entity.Id).ToList();
        entity.Printers = _printerStore.ReadAll().Where(p => p.ProjectId == entity.Id).ToList();
        var profiles = _profileStore.ReadAll().Where(p => p.ProjectId == entity.Id).ToList();
        // Profiles are passed through Profile.NormalizeAfterJsonRead before they are attached.
        Profile.NormalizeAfterJsonRead(profiles);
        entity.Profiles = profiles;
        entity.ProfileGroups = _profileGroupStore.ReadAll().Where(p => p.ProjectId == entity.Id).ToList();
        entity.ProfileMaterials = _profileMaterialStore.ReadAll().Where(p => p.ProjectId == entity.Id).ToList();
        entity.SlotExtruderMaterials =
            _slotExtruderMaterialStore.ReadAll().Where(p => p.ProjectId == entity.Id).ToList();
        entity.SettingSets = _settingSetStore.ReadAll().Where(p => p.ProjectId == entity.Id).ToList();
    }

    /// <summary>
    /// Builds fallback data for projects that have none: empty collections and a settings set with
    /// a new Guid on each call, so two fallbacks get different settings-set ids.
    /// </summary>
    private static Aura.Models.Entities.Project.ProjectData EmptyProjectData() {
        return new Aura.Models.Entities.Project.ProjectData(
            new List<Aura.Models.Entities.Project.Part>(),
            new List<Aura.Models.Entities.Project.MaskPart>(),
            new List<Aura.Models.Entities.Project.LayupRule>(),
            new List<Aura.Models.Entities.Project.SlotExtruderMaterial>(),
            new Aura.Models.Entities.Project.SettingsSet(Guid.NewGuid(), null, null, null, null, null, null, null,
                null, null, null, null, null, null));
    }

    /// <summary>
    /// Shared read, mutate and save path: the mutator receives the stored data or the empty
    /// fallback, never null, and its result replaces the project data in the saved snapshot.
    /// </summary>
    private async Task<RequestResult<bool>> UpdateProjectDataAsync(
        Guid projectId,
        Func<Aura.Models.Entities.Project.ProjectData, Aura.Models.Entities.Project.ProjectData> mutator,
        CancellationToken cancellationToken) {
        if (cancellationToken.IsCancellationRequested) {
            return new RequestResult<bool>(DbRequestStatus.Cancelled, false);
        }

        // The project is read with data so the mutator sees the current parts, materials and
        // settings.
        var project = await ReadEntityByProjectOrLegacyRowAsync(projectId, cancellationToken, true);
        if (project == null) {
            return new RequestResult<bool>(DbRequestStatus.NoRecordFound, false);
        }

        var data = project.ProjectData ?? EmptyProjectData();
        project.SetProjectData(mutator(data));
        await SaveProjectSnapshotAsync(project, project.IsTemp == 1, cancellationToken);
        return new RequestResult<bool>(DbRequestStatus.OK, true);
    }

    private void UpsertProjectTables(Project project) {
        var printers = project.Printers?.ToList() ?? new List<PrinterProperties>();

        var printerSlots = printers.SelectMany(p => p.Slots ?? Enumerable.Empty<Slot>());
        var mergedSlots = MergeByScope(project.Slots, printerSlots);
        var mergedExtruderPs = MergeByScope(project.ExtruderPs,
            printers.SelectMany(p => p.ExtruderPs ?? Enumerable.Empty<ExtruderP>()));
        var mergedExtruderCs = MergeByScope(project.ExtruderCs,
            printers.SelectMany(p => p.ExtruderCs ?? Enumerable.Empty<ExtruderC>()));
        var settingSets = MergeByScope(project.SettingSets, printers.SelectMany(p => p.SettingSets ?? Enumerable.Empty<SettingSet>()));
        var slotExtruderMaterials = MergeByScope(project.SlotExtruderMaterials,
            mergedSlots.SelectMany(s => s.SlotExtruderMaterials ?? Enumerable.Empty<SlotExtruderMaterialEntity>()));

        var mergedProfiles = project.Profiles?.ToList() ?? new List<Profile>();
        var profileMaterials = MergeByScope(project.ProfileMaterials,
            mergedProfiles.SelectMany(p => p.ProfileMaterials ?? Enumerable.Empty<ProfileMaterial>()));

        UpsertRows(_plasticStore,
            project.Plastics,
            x => x.Key,
            (x, v) => x.Key = v);

        UpsertRows(_compositeStore,
            project.Composites,
            x => x.Key,
            (x, v) => x.Key = v);

        UpsertRows(_profileMaterialStore,
            profileMaterials,
            x => x.Key,
            (x, v) => x.Key = v);

        UpsertRows(_slotExtruderMaterialStore,
            slotExtruderMaterials,
            x => x.Key,
            (x, v) => x.Key = v);

        UpsertRows(_settingSetStore,
            settingSets,
            x => x.Key,
            (x, v) => x.Key = v);

        UpsertRows(_extruderPStore,
            mergedExtruderPs,
            x => x.Key,
            (x, v) => x.Key = v);

        UpsertRows(_extruderCStore,
            mergedExtruderCs,
            x => x.Key,
            (x, v) => x.Key = v);

        UpsertRows(_slotStore,
            mergedSlots.Select(ToStorageRow),
            x => x.Key,
            (x, v) => x.Key = v);

        UpsertRows(_profileStore,
            mergedProfiles.Select(ToStorageRow),
            x => x.Key,
            (x, v) => x.Key = v);

        UpsertRows(_printerStore,
            printers.Select(ToStorageRow),
            x => x.Key,
            (x, v) => x.Key = v);

        UpsertRows(_profileGroupStore,
            (project.ProfileGroups ?? Enumerable.Empty<ProfileGroup>()).Select(ToStorageRow),
            x => x.Key,
            (x, v) => x.Key = v);
    }

    private static List<T> MergeByScope<T>(IEnumerable<T>? primary, IEnumerable<T>? secondary)
        where T : IScopedEntity {
        var byScope = new Dictionary<Aura.API.Contract.ScopedId, T>();
        if (primary != null) {
            foreach (var item in primary) {
                byScope[new Aura.API.Contract.ScopedId(item.Id, item.CompanyId, item.UserId, item.ProjectId)] = item;
            }
        }

        if (secondary != null) {
            foreach (var item in secondary) {
                byScope[new Aura.API.Contract.ScopedId(item.Id, item.CompanyId, item.UserId, item.ProjectId)] = item;
            }
        }

        return byScope.Values.ToList();
    }

    private static void UpsertRows<T>(
        JsonTableStore<T> store,
        IEnumerable<T>? items,
        Func<T, int> getKey,
        Action<T, int> setKey)
        where T : class, IScopedEntity {
        if (items == null) {
            return;
        }

        var list = items.ToList();
        if (list.Count == 0) {
            return;
        }

        var existing = store.ReadAll();
        var nextNumber = existing.Count == 0 ? 1 : existing.Max(getKey) + 1;
        foreach (var item in list) {
            if (getKey(item) <= 0) {
                setKey(item, nextNumber++);
            }

            existing.RemoveAll(a => JsonScopeMatch.IsMatch(a, new Aura.API.Contract.ScopedId(item.Id, item.CompanyId, item.UserId, item.ProjectId)));
            existing.Add(item);
        }

        store.WriteAll(existing);
    }

    private static PrinterProperties ToStorageRow(PrinterProperties printer) {
        var copy = PrinterProperties.FromAuraModel(
            new Aura.API.Contract.ScopedId(printer.Id, printer.CompanyId, printer.UserId, printer.ProjectId), printer,
            printer.IsBelmetoApproved);
        copy.Key = printer.Key;
        copy.Type = printer.Type;
        copy.SourceType = printer.SourceType;
        copy.SourceProjectId = printer.SourceProjectId;
        copy.OriginalApTemplateId = printer.OriginalApTemplateId;
        copy.Slots = new List<Slot>();
        copy.ExtruderPs = new List<ExtruderP>();
        copy.ExtruderCs = new List<ExtruderC>();
        copy.SettingSets = new List<SettingSet>();
        return copy;
    }

    private static ProfileGroup ToStorageRow(ProfileGroup profileGroup) {
        var copy = ProfileGroup.FromAuraModel(
            new Aura.API.Contract.ScopedId(profileGroup.Id, profileGroup.CompanyId, profileGroup.UserId,
                profileGroup.ProjectId), profileGroup, profileGroup.IsBelmetoApproved);
        copy.Key = profileGroup.Key;
        copy.Profiles = new List<Profile>();
        copy.ProfileMaterials = new List<ProfileMaterial>();
        return copy;
    }

    private static Profile ToStorageRow(Profile profile) {
        var copy = profile.DeepCopy(new Aura.API.Contract.ScopedId(profile.Id, profile.CompanyId, profile.UserId,profile.ProjectId),
            false, profile.IsBelmetoApproved, true);
        copy.Key = profile.Key;
        copy.ProfileMaterials = null;
        return copy;
    }

    private static Slot ToStorageRow(Slot slot) {
        var copy = Slot.FromAuraModel(
            new Aura.API.Contract.ScopedId(slot.Id, slot.CompanyId, slot.UserId, slot.ProjectId), slot,
            slot.PrinterKey, slot.PrinterId);
        copy.Key = slot.Key;
        copy.SlotExtruderMaterials = new List<SlotExtruderMaterialEntity>();
        return copy;
    }

    /// <summary>
    /// Compares the nullable ProjectId with projectId, so rows with a null ProjectId are kept.
    /// </summary>
    private static void RemoveByProjectId<T>(JsonTableStore<T> store, Guid projectId, bool deleteFileIfEmpty = false)
        where T : class, IScopedEntity {
        store.RemoveWhere(a => a.ProjectId == projectId, deleteFileIfEmpty);
    }
    
    /// <summary>
    /// Set-based variant for migrated projects; rows with a null ProjectId are skipped before the
    /// set lookup.
    /// </summary>
    private static void RemoveByProjectIds<T>(JsonTableStore<T> store, ISet<Guid> projectIds, bool deleteFileIfEmpty = false)
        where T : class, IScopedEntity {
        store.RemoveWhere(a => a.ProjectId != null && projectIds.Contains(a.ProjectId.Value), deleteFileIfEmpty);
    }

    /// <summary>
    /// Row shape of the legacy Projects table, holding the project's data as a JSON string in
    /// DataJson.
    /// </summary>
    private sealed class JsonProjectRow {
        public Guid Id { get; set; }
        public Guid UserId { get; set; }
        public Guid CompanyId { get; set; }
        public string Name { get; set; } = string.Empty;
        public string? Thumbnail56 { get; set; }
        public string? Thumbnail80 { get; set; }
        public string? Thumbnail256 { get; set; }
        /// <summary>
        /// ToEntity reads a null IsTemp as 0, but the legacy listing filters compare it directly,
        /// so a row with null here appears in neither the normal nor the temp list.
        /// </summary>
        public int? IsTemp { get; set; }
        public DateTime CreationDateTime { get; set; }
        public DateTime? LastUpdateDateTime { get; set; }
        public DateTime? LastSlicingDateTime { get; set; }
        public string? PrintMode { get; set; }
        public long Version { get; set; }
        public string? DataJson { get; set; }

        public static JsonProjectRow FromEntity(Project project) {
            return new JsonProjectRow {
                Id = project.Id,
                UserId = project.UserId,
                CompanyId = project.CompanyId,
                Name = project.Name,
                Thumbnail56 = project.Thumbnail56,
                Thumbnail80 = project.Thumbnail80,
                Thumbnail256 = project.Thumbnail256,
                IsTemp = project.IsTemp,
                CreationDateTime = project.CreationDateTime,
                LastUpdateDateTime = project.LastUpdateDateTime,
                LastSlicingDateTime = project.LastSlicingDateTime,
                PrintMode = project.PrintMode,
                Version = project.Version > 0 ? project.Version : 1,
                DataJson = ExtractData(project),
            };
        }

        /// <summary>
        /// Builds a Project from a row; when includeData is false or DataJson is blank, Data stays
        /// null and no JSON is parsed.
        /// </summary>
        public static Project ToEntity(JsonProjectRow row, bool includeData = true) {
            var entity = new Project {
                Id = row.Id,
                UserId = row.UserId,
                CompanyId = row.CompanyId,
                Name = row.Name,
                Thumbnail56 = row.Thumbnail56,
                Thumbnail80 = row.Thumbnail80,
                Thumbnail256 = row.Thumbnail256,
                IsTemp = row.IsTemp ?? 0,
                CreationDateTime = row.CreationDateTime,
                LastUpdateDateTime = row.LastUpdateDateTime,
                PrintMode = row.PrintMode,
                Version = row.Version > 0 ? row.Version : 1,
                Data = includeData && !string.IsNullOrWhiteSpace(row.DataJson) ? JsonDocument.Parse(row.DataJson) : null,
            };
            // The slicing time is set through SetLastSlicingDateTime, not the initializer, and
            // only when the row has one.
            if (row.LastSlicingDateTime != null) {
                entity.SetLastSlicingDateTime(row.LastSlicingDateTime.Value);
            }

            return entity;
        }

        public Aura.Models.Entities.Project.ProjectData DeserializeProjectData() {
            if (!string.IsNullOrWhiteSpace(DataJson)) {
                var data = JsonSerializer.Deserialize<Aura.Models.Entities.Project.ProjectData>(DataJson);
                if (data != null) {
                    return data;
                }
            }

            return new Aura.Models.Entities.Project.ProjectData(
                new List<Aura.Models.Entities.Project.Part>(),
                new List<Aura.Models.Entities.Project.MaskPart>(),
                new List<Aura.Models.Entities.Project.LayupRule>(),
                new List<Aura.Models.Entities.Project.SlotExtruderMaterial>(),
                new Aura.Models.Entities.Project.SettingsSet(Guid.NewGuid(), null, null, null, null, null, null, null,
                    null, null, null, null, null, null));
        }

        public void SetProjectData(Aura.Models.Entities.Project.ProjectData data) {
            DataJson = JsonSerializer.Serialize(data);
        }

        private static string? ExtractData(Project project) {
            if (project.Data != null) {
                return project.Data.RootElement.GetRawText();
            }

            var projectData = project.ProjectData;
            return projectData == null ? null : JsonSerializer.Serialize(projectData);
        }
    }
}
