/*
 * Stores profile groups as rows of one JSON table named "ProfileGroups" and serves the repository
 * interface over them. Each write reads the whole table as a list, changes it in memory and writes
 * the whole list back, so no change is saved until WriteAll runs. Rows are found through ScopedId,
 * and the read queries tell company-level rows (no ProjectId) apart from project copies. Rows that
 * pass through ToStorageRow are saved with empty Profiles and ProfileMaterials lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Aura.API.Contract;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Infrastructure.JsonStorage;

namespace Aura.Monolith.Infrastructure.Repositories
{
public class JsonProfileGroupRepository : IProfileGroupRepository
{
    private readonly JsonTableStore<ProfileGroup> _store;

    public JsonProfileGroupRepository(JsonStoragePathResolver pathResolver)
    {
        _store = new JsonTableStore<ProfileGroup>(pathResolver, "ProfileGroups");
    }

    public Task<ProfileGroup> CreateAsync(
        ScopedId targetId,
        string name,
        int printerType,
        bool isBelmetoApproved,
        ProfileGroupSourceType sourceType = ProfileGroupSourceType.Created,
        Guid? sourceProjectId = null,
        Guid? originalApTemplateId = null)
    {
        (Guid id, Guid companyId, Guid? userId, Guid? projectId) = targetId;
        var profileGroup = new ProfileGroup(id, companyId, userId, projectId,
            name, printerType, isBelmetoApproved, sourceType, sourceProjectId, originalApTemplateId);

        var rows = _store.ReadAll();
        // The key is one more than the highest stored key, or 1 for an empty table; with keys 1, 2
        // and 5 the new group gets 6. If the row holding the highest key is deleted, that key is
        // handed out again.
        profileGroup.Key = rows.Count == 0 ? 1 : rows.Max(a => a.Key) + 1;
        // A normalized copy is stored while the caller gets the original object, whose child lists
        // are not emptied.
        rows.Add(ToStorageRow(profileGroup));
        _store.WriteAll(rows);

        return Task.FromResult(profileGroup);
    }

    public Task UpdateNameAsync(ProfileGroup profileGroup, string newName)
    {
        var rows = _store.ReadAll();
        // SingleOrDefault throws if more than one row matches, and yields null when none does, in
        // which case nothing is written.
        var row = rows.SingleOrDefault(a => a.IsMatch(new ScopedId(profileGroup.Id, profileGroup.CompanyId, profileGroup.UserId, profileGroup.ProjectId)));
        if (row != null)
        {
            // Only the stored row changes; the caller's profileGroup keeps its old name.
            row.Name = newName;
            // Every row is rewritten through ToStorageRow, so every row in the table is saved with
            // empty child lists, not only the renamed one.
            _store.WriteAll(rows.Select(ToStorageRow).ToList());
        }

        return Task.CompletedTask;
    }

    public Task UpdateSourceAsync(ProfileGroup profileGroup, ProfileGroupSourceType sourceType, Guid? sourceProjectId)
    {
        var rows = _store.ReadAll();
        var row = rows.SingleOrDefault(a => a.IsMatch(new ScopedId(profileGroup.Id, profileGroup.CompanyId, profileGroup.UserId, profileGroup.ProjectId)));
        if (row != null)
        {
            row.SourceType = sourceType;
            row.SourceProjectId = sourceProjectId;
            _store.WriteAll(rows.Select(ToStorageRow).ToList());
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// Deleting an approved group silently does nothing, because the filter keeps rows with
    /// IsBelmetoApproved set.
    /// </summary>
    public Task DeleteAsync(ProfileGroup profileGroup)
    {
        var rows = _store.ReadAll();
        rows.RemoveAll(a => a.IsMatch(new ScopedId(profileGroup.Id, profileGroup.CompanyId, profileGroup.UserId, profileGroup.ProjectId))
                            && !a.IsBelmetoApproved);
        _store.WriteAll(rows);
        return Task.CompletedTask;
    }

    public Task<IEnumerable<ProfileGroup>> ReadByCompanyIdAsync(Guid companyId)
    {
        // A null ProjectId limits the result to company-level groups; project copies are excluded.
        return Task.FromResult<IEnumerable<ProfileGroup>>(
            _store.ReadAll().Where(a => a.CompanyId == companyId && a.ProjectId == null).ToList());
    }

    public Task<IEnumerable<ProfileGroup>> ReadByCompanyAndUserIdAsync(Guid companyId, Guid userId)
    {
        return Task.FromResult<IEnumerable<ProfileGroup>>(
            _store.ReadAll().Where(a => a.CompanyId == companyId && a.UserId == userId && a.ProjectId == null).ToList());
    }

    public Task<IEnumerable<ProfileGroup>> ReadByIdAndProjectNotNullAsync(ScopedId id)
    {
        // Looks up the project copies of one group by id, company and user; the ProjectId carried
        // in the ScopedId is ignored.
        return Task.FromResult<IEnumerable<ProfileGroup>>(
            _store.ReadAll().Where(a => a.Id == id.Id && a.CompanyId == id.CompanyId && a.UserId == id.UserId && a.ProjectId != null).ToList());
    }

    public Task<IEnumerable<ProfileGroup>> ReadBySourceProjectIdAsync(Guid companyId, Guid userId, Guid sourceProjectId, ProfileGroupSourceType sourceType)
    {
        return Task.FromResult<IEnumerable<ProfileGroup>>(
            _store.ReadAll()
                .Where(a => a.CompanyId == companyId && a.UserId == userId && a.ProjectId == null)
                .Where(a => a.SourceType == sourceType && a.SourceProjectId == sourceProjectId)
                .ToList());
    }

    public Task<ProfileGroup> ReadByIdAsync(ScopedId id)
    {
        // Returns null when no row matches and throws if several do.
        return Task.FromResult(_store.ReadAll().SingleOrDefault(a => a.IsMatch(id)));
    }

    /// <summary>
    /// Builds a fresh entity from the group through FromAuraModel, then carries over the storage
    /// key and clears both child lists so they are not persisted in this table.
    /// </summary>
    private static ProfileGroup ToStorageRow(ProfileGroup profileGroup)
    {
        var row = ProfileGroup.FromAuraModel(
            new ScopedId(profileGroup.Id, profileGroup.CompanyId, profileGroup.UserId, profileGroup.ProjectId),
            profileGroup,
            profileGroup.IsBelmetoApproved);
        row.Key = profileGroup.Key;
        row.Profiles = new List<Profile>();
        row.ProfileMaterials = new List<ProfileMaterial>();
        return row;
    }
}
}
