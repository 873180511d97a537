/*
 * Stores and loads Project entities through MonolithDbContext. Deep reads include owned
 * collections and call DeserializeAndDisposeData, while shallow reads project away Data.
 * Whole-entity create, update and delete go through the change tracker and SaveChangesAsync.
 * Single-column updates use ExecuteUpdateAsync, and edits inside the JSON Data column use raw
 * SQLite json_set statements; both bypass tracked entities. Most methods first check the token and
 * return OperationCanceled with a null or false payload. Otherwise the status is OK, and a missing
 * row shows as a null payload or false, except in DeleteAsync.
 */
using System.Text.Encodings.Web;
using System.Text.Json;
using Aura.Models.Entities.Project;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Infrastructure.Data;
using Aura.Monolith.Infrastructure.JsonStorage;
using Aura.Util;
using AuraMonolith = Aura.Monolith.Domain.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using Microsoft.Data.Sqlite;

namespace Aura.Monolith.Infrastructure.Repositories;

public class ProjectRepository : IProjectRepository
{
    private readonly MonolithDbContext _monolithDbContext;
    /// <summary>
    /// Storage version read once from JsonStorageSettings at construction and reported unchanged by
    /// CurrentVersion.
    /// </summary>
    private readonly int _currentVersion;

    public ProjectRepository(MonolithDbContext monolithDbContext, IOptions<JsonStorageSettings> settings)
    {
        _monolithDbContext = monolithDbContext;
        _currentVersion = settings.Value.Version;
    }

    public async Task<RequestResult<AuraMonolith.Project>> CreateAsync(AuraMonolith.Project project, CancellationToken cancellationToken)
    {
        // The token is checked only before the add; after AddAsync starts, a cancelled token makes
        // the awaited calls throw instead of returning OperationCanceled.
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<AuraMonolith.Project>(DbRequestStatus.OperationCanceled,null);
        await _monolithDbContext.Projects.AddAsync(project, cancellationToken);

        await _monolithDbContext.SaveChangesAsync(cancellationToken);

        return new RequestResult<AuraMonolith.Project>(DbRequestStatus.OK, project);
    }

    public async Task<RequestResult<AuraMonolith.Project>> ReadAsync(Guid id, CancellationToken cancellationToken
        ,bool isDeep = true)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<AuraMonolith.Project>(DbRequestStatus.OperationCanceled,null);

        // The flags are inverse. A deep read includes owned collections with full columns, and a
        // shallow read projects to scalars and thumbnails without Data. SingleOrDefaultAsync gives
        // null for an unknown id, which is still returned with status OK, and throws if two rows
        // share the id.
        var project = await _monolithDbContext.Projects.OmitProjectData(!isDeep)
.IncludeProjectOwnedSettings(isDeep)
.SingleOrDefaultAsync(a => a.Id == id, cancellationToken);

        // DeserializeAndDisposeData runs only on deep reads, because the shallow projection never
        // loads Data.
        if (isDeep && project != null)
        {
            project.DeserializeAndDisposeData();
        }

        return new RequestResult<AuraMonolith.Project>(DbRequestStatus.OK, project);
    }

    public async Task<RequestResult<AuraMonolith.Project>> DeleteAsync(AuraMonolith.Project project, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<AuraMonolith.Project>(DbRequestStatus.OperationCanceled,null);
        // Re-reads the project deep by id so every owned collection is loaded and tracked; the
        // passed instance supplies only its Id.
        var projectResult = await ReadAsync(project.Id, cancellationToken);

        // An unknown id reports InternalServerError rather than returning OK with a null payload
        // as ReadAsync does.
        if (!projectResult.IsOk() || projectResult.Payload == null)
            return new RequestResult<AuraMonolith.Project>(DbRequestStatus.InternalServerError, null);

        // Child rows are marked for removal before the project, and every removal is written
        // together in the single SaveChangesAsync call below.
        _monolithDbContext.ProfileMaterials.RemoveRange(projectResult.Payload.ProfileMaterials);
        _monolithDbContext.Profiles.RemoveRange(projectResult.Payload.Profiles);
        _monolithDbContext.SlotExtruderMaterials.RemoveRange(projectResult.Payload.SlotExtruderMaterials);
        _monolithDbContext.SettingsSets.RemoveRange(projectResult.Payload.SettingSets);
        _monolithDbContext.Composites.RemoveRange(projectResult.Payload.Composites);
        _monolithDbContext.Plastics.RemoveRange(projectResult.Payload.Plastics);
        _monolithDbContext.Slots.RemoveRange(projectResult.Payload.Slots);
        _monolithDbContext.ExtruderPs.RemoveRange(projectResult.Payload.ExtruderPs);
        _monolithDbContext.ExtruderCs.RemoveRange(projectResult.Payload.ExtruderCs);
        _monolithDbContext.PrinterProperties.RemoveRange(projectResult.Payload.Printers);

        // The returned entity is the freshly read instance, not the caller's object; it stays in
        // Deleted state until the save.
        var deleted = _monolithDbContext.Projects.Remove(projectResult.Payload);

        await _monolithDbContext.SaveChangesAsync(cancellationToken);

        return new RequestResult<AuraMonolith.Project>(DbRequestStatus.OK, deleted.Entity);
    }

    public Task<RequestResult<bool>> DeleteMigratedProjectRowsAsync(IEnumerable<Guid> projectIds, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
            return Task.FromResult(new RequestResult<bool>(DbRequestStatus.OperationCanceled, false));
        return Task.FromResult(new RequestResult<bool>(DbRequestStatus.OK, true));
    }

    public async Task<RequestResult<IEnumerable<AuraMonolith.Project>>> ReadByUserIdAsync(
        Guid userId, CancellationToken cancellationToken, bool isDeep = false)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<AuraMonolith.Project>>(DbRequestStatus.OperationCanceled, null);

        // IsTemp 0 selects saved projects, while ReadTempByUserIdAsync uses 1. Unlike ReadAsync,
        // no owned collections are included here even when isDeep is true.
        var projects = await _monolithDbContext.Projects
            .Where(a => a.UserId == userId && a.IsTemp == 0)
            .OmitProjectData(!isDeep)
            .ToListAsync(cancellationToken);

        if (isDeep)
        {
            // Filter already happens at the DB level (IsTemp = 0).
            foreach (var p in projects)
            {
                // After deserializing, Data is rebuilt from ProjectData, so each returned project
                // carries a document serialized from its deserialized state.
                p.DeserializeAndDisposeData();
                p.Data = JsonSerializer.SerializeToDocument(p.ProjectData);
            }
        }

        return new RequestResult<IEnumerable<AuraMonolith.Project>>(DbRequestStatus.OK, projects);
    }

    public async Task<RequestResult<IEnumerable<AuraMonolith.Project>>> ReadTempByUserIdAsync(
        Guid userId, CancellationToken cancellationToken, bool isDeep = false)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<AuraMonolith.Project>>(DbRequestStatus.OperationCanceled, null);

        var projects = await _monolithDbContext.Projects
            .Where(a => a.UserId == userId && a.IsTemp == 1)
            .OmitProjectData(!isDeep)
            .ToListAsync(cancellationToken);

        if (isDeep)
        {
            foreach (var p in projects)
            {
                // Unlike ReadByUserIdAsync, Data is not rebuilt from ProjectData after
                // DeserializeAndDisposeData here.
                p.DeserializeAndDisposeData();
            }
        }

        return new RequestResult<IEnumerable<AuraMonolith.Project>>(DbRequestStatus.OK, projects);
    }

    public async Task<RequestResult<AuraMonolith.Project>> UpdateAsync(AuraMonolith.Project project, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<AuraMonolith.Project>(DbRequestStatus.OperationCanceled,null);

        // Update marks the whole graph as modified, so every column is written; Data only when the
        // project holds it (a shallow read leaves it out, and the stored document stays).
        var updated = _monolithDbContext.Update(project);
        updated.Property(a => a.Data).IsModified = project.Data != null;

        await _monolithDbContext.SaveChangesAsync(cancellationToken);

        // Update tracks the caller's own instance, so updated.Entity is that object; it is passed
        // through DeserializeAndDisposeData after the save and that result is returned.
        return new RequestResult<AuraMonolith.Project>(DbRequestStatus.OK, updated.Entity.DeserializeAndDisposeData());
    }

    public async Task<RequestResult<bool>> UpdateLastSlicingDateTimeAsync(Guid projectId,
        DateTime lastSlicingDateTime, CancellationToken cancellationToken)
    {
        // ExecuteUpdateAsync sends one UPDATE directly and bypasses the change tracker, so an
        // already tracked Project keeps its old value. ConvertTime treats a Local or Unspecified
        // Kind as local time: for example, 14:00 in a UTC+2 zone is stored as 12:00, while a Utc
        // value is unchanged.
        var trimmed = await _monolithDbContext.Projects
            .Where(a => a.Id == projectId)
            .ExecuteUpdateAsync(e => e.SetProperty(a =>a.LastSlicingDateTime,
                TimeZoneInfo.ConvertTime(lastSlicingDateTime, TimeZoneInfo.Utc)), cancellationToken: cancellationToken);

        // True only when exactly one row matched; an unknown id gives false with status OK.
        return new RequestResult<bool>(DbRequestStatus.OK, trimmed == 1);
    }

    public async Task<RequestResult<bool>> UpdateProjectNameByIdAsync(Guid projectId,
        string projectName, CancellationToken cancellationToken)
    {
        var updatedRows = await _monolithDbContext.Projects
            .Where(a => a.Id == projectId)
            .ExecuteUpdateAsync(e => e.SetProperty(a => a.Name, projectName), cancellationToken: cancellationToken);

        return new RequestResult<bool>(DbRequestStatus.OK, updatedRows == 1);
    }

    public async Task<RequestResult<bool>> UpdateProjectThumbnailByIdAsync(Guid projectId,
        string? thumbnail256, CancellationToken cancellationToken)
    {
        // A null thumbnail256 clears the column rather than leaving it unchanged.
        var updatedRows = await _monolithDbContext.Projects
            .Where(a => a.Id == projectId)
            .ExecuteUpdateAsync(e => e.SetProperty(a => a.Thumbnail256, thumbnail256), cancellationToken: cancellationToken);

        return new RequestResult<bool>(DbRequestStatus.OK, updatedRows == 1);
    }

    public async Task<RequestResult<bool>> UpdateProjectStateByIdAsync(Guid projectId, CancellationToken cancellationToken)
    {
        // The timestamp is set from the current UTC time within the update itself, not from any
        // tracked entity, and the tracked copy is not refreshed.
        var updatedRows = await _monolithDbContext.Projects
            .Where(a => a.Id == projectId)
            .ExecuteUpdateAsync(e => e.SetProperty(a => a.LastUpdateDateTime, a => DateTime.UtcNow), cancellationToken: cancellationToken);

        return new RequestResult<bool>(DbRequestStatus.OK, updatedRows == 1);
    }

    public async Task<RequestResult<bool>> UpdateProjectPartsByIdAsync(Guid projectId,
        IEnumerable<Part> parts, IEnumerable<MaskPart> maskParts, IEnumerable<LayupRule> layupRules, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<bool>(DbRequestStatus.OperationCanceled, false);

        var opts = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping, WriteIndented = false };
        var partsJson = JsonSerializer.Serialize(parts, opts);
        var maskPartsJson = JsonSerializer.Serialize(maskParts, opts);
        var layupRulesJson = JsonSerializer.Serialize(layupRules, opts);

        // json_set replaces or adds the three keys inside the stored Data document and leaves its
        // other keys untouched. json() parses each parameter so it is stored as a JSON array, not
        // a quoted string: for example, partsJson "[]" makes $.Parts an empty array rather than
        // the string "[]".
        const string sql = @"
                UPDATE ""Projects""
                SET ""Data"" = json_set(
                    ""Data"",
                    '$.Parts', json(@parts),
                    '$.MaskParts', json(@maskParts),
                    '$.LayupRules', json(@layupRules)
                )
                WHERE ""Id"" = @projectId
            ";
        // Values are bound as parameters rather than spliced into the SQL text, and the Id column
        // is compared with the text that Guid.ToString() produces.
        var parameters = new List<SqliteParameter>
        {
            new("@parts", SqliteType.Text) { Value = partsJson },
            new("@maskParts", SqliteType.Text) { Value = maskPartsJson },
            new("@layupRules", SqliteType.Text) { Value = layupRulesJson },
            new("@projectId", SqliteType.Text) { Value = projectId.ToString() }
        };

        var updatedRows = await _monolithDbContext.Database.ExecuteSqlRawAsync(sql, parameters, cancellationToken);

        // Raw SQL skips the change tracker, so loaded entities keep their old ProjectData. An
        // unknown id updates 0 rows and gives false with status OK.
        return new RequestResult<bool>(DbRequestStatus.OK, updatedRows > 0);
    }

    public async Task<RequestResult<bool>> UpdateProjectSettingsSetByIdAsync(Guid projectId, SettingsSet settingsSet,
        CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<bool>(DbRequestStatus.OperationCanceled, false);

        var opts = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping, WriteIndented = false };
        var settingsSetJson = JsonSerializer.Serialize(settingsSet, opts);

        // Only the SettingsSet key of Data is replaced. The serialized settingsSet is a JSON
        // object, and json() stores it as an object, not as text.
        const string sql = @"
                UPDATE ""Projects""
                SET ""Data"" = json_set(
                    ""Data"",
                    '$.SettingsSet', json(@settingsSet)
                )
                WHERE ""Id"" = @projectId
            ";
        var parameters = new List<SqliteParameter>
        {
            new("@settingsSet", SqliteType.Text) { Value = settingsSetJson },
            new("@projectId", SqliteType.Text) { Value = projectId.ToString() }
        };

        var updatedRows = await _monolithDbContext.Database.ExecuteSqlRawAsync(sql, parameters, cancellationToken);

        return new RequestResult<bool>(DbRequestStatus.OK, updatedRows > 0);
    }

    public async Task<RequestResult<bool>> UpdateProjectSEMsByIdAsync(Guid projectId, IEnumerable<SlotExtruderMaterial> sems, Guid? profileGroupId, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<bool>(DbRequestStatus.OperationCanceled, false);

        var opts = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping, WriteIndented = false };
        var semsJson = JsonSerializer.Serialize(sems, opts);

        // Only the SlotExtruderMaterials key inside the Data document is replaced. The
        // SlotExtruderMaterials table that DeleteAsync clears is not touched by this statement.
        const string sql = @"
                UPDATE ""Projects""
                SET ""Data"" = json_set(
                    ""Data"",
                    '$.SlotExtruderMaterials', json(@sems)
                )
                WHERE ""Id"" = @projectId
            ";
        var parameters = new List<SqliteParameter>
        {
            new("@sems", SqliteType.Text) { Value = semsJson },
            new("@projectId", SqliteType.Text) { Value = projectId.ToString() }
        };

        var updatedRows = await _monolithDbContext.Database.ExecuteSqlRawAsync(sql, parameters, cancellationToken);

        return new RequestResult<bool>(DbRequestStatus.OK, updatedRows > 0);
    }

    public Task<RequestResult<int>> CurrentVersion()
    {
        // Returns the version captured from settings in the constructor as an already completed
        // task, without a database call.
        return Task.FromResult(new RequestResult<int>(DbRequestStatus.OK, _currentVersion));
    }
}
