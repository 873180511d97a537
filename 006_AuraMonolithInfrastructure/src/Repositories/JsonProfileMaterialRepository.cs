/*
 * Stores profile materials, each linking a profile group to a plastic or a composite, as rows of
 * one JSON table named "ProfileMaterials". Every write reads the full table as a list, edits it
 * and writes it all back. Reads filter by group, plastic, composite or company, and the company
 * reads skip rows that belong to a project. Key holds an integer row number, and any value of zero
 * or below counts as not yet assigned.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Aura.API.Contract;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Infrastructure.JsonStorage;

namespace Aura.Monolith.Infrastructure.Repositories
{
public class JsonProfileMaterialRepository : IProfileMaterialRepository
{
    private readonly JsonTableStore<ProfileMaterial> _store;

    public JsonProfileMaterialRepository(JsonStoragePathResolver pathResolver)
    {
        _store = new JsonTableStore<ProfileMaterial>(pathResolver, "ProfileMaterials");
    }

    public Task<ProfileMaterial> CreateAsync(ScopedId targetId, System.Guid profileGroupId, System.Guid? plasticId, System.Guid? compositeId, int profileGroupKey = 0)
    {
        var material = ProfileMaterial.Create(targetId, profileGroupId, plasticId, compositeId, profileGroupKey);
        var rows = _store.ReadAll();
        // The new key is the highest stored key plus one, or 1 for an empty table. The object
        // added is the same instance returned to the caller.
        material.Key = rows.Count == 0 ? 1 : rows.Max(a => a.Key) + 1;
        rows.Add(material);
        _store.WriteAll(rows);
        return Task.FromResult(material);
    }

    /// <summary>
    /// Works as an upsert: it replaces the matching row with the caller's object, or appends the
    /// object when no row matches.
    /// </summary>
    public Task UpdateAsync(ProfileMaterial profileMaterial)
    {
        var rows = _store.ReadAll();
        var index = rows.FindIndex(a => a.IsMatch(new ScopedId(profileMaterial.Id, profileMaterial.CompanyId, profileMaterial.UserId, profileMaterial.ProjectId)));
        if (index >= 0)
        {
            // Without a positive key, the stored row keeps its key; given Key 0 and a stored key
            // of 7, the row is saved with 7. A positive key from the caller overwrites the stored
            // one.
            if (profileMaterial.Key <= 0)
                profileMaterial.Key = rows[index].Key;
            rows[index] = profileMaterial;
        }
        else
        {
            // For a new row with no key, the next free number is used; with stored keys 1 and 3 it
            // gets 4.
            if (profileMaterial.Key <= 0)
                profileMaterial.Key = rows.Count == 0 ? 1 : rows.Max(a => a.Key) + 1;
            rows.Add(profileMaterial);
        }

        _store.WriteAll(rows);
        return Task.CompletedTask;
    }

    public async Task UpdateAsync(IEnumerable<ProfileMaterial> profileMaterials)
    {
        // Items are awaited one after another, each with its own full read and write of the table.
        foreach (var profileMaterial in profileMaterials)
            await UpdateAsync(profileMaterial);
    }

    public Task DeleteAsync(ProfileMaterial profileMaterial)
    {
        var rows = _store.ReadAll();
        rows.RemoveAll(a => a.IsMatch(new ScopedId(profileMaterial.Id, profileMaterial.CompanyId, profileMaterial.UserId, profileMaterial.ProjectId)));
        _store.WriteAll(rows);
        return Task.CompletedTask;
    }

    public Task DeleteAsync(IEnumerable<ProfileMaterial> profileMaterial)
    {
        // Unlike the single delete, which uses IsMatch, rows here are matched by ScopedId equality
        // over id, company, user and project.
        var keys = profileMaterial.Select(a => new ScopedId(a.Id, a.CompanyId, a.UserId, a.ProjectId)).ToHashSet();
        var rows = _store.ReadAll();
        rows.RemoveAll(a => keys.Contains(new ScopedId(a.Id, a.CompanyId, a.UserId, a.ProjectId)));
        _store.WriteAll(rows);
        return Task.CompletedTask;
    }

    public IEnumerable<ProfileMaterial> ReadAll()
    {
        // Returns every row, including project rows, with no filtering.
        return _store.ReadAll();
    }

    public IEnumerable<ProfileMaterial> ReadByProfileGroupId(ScopedId profileGroupId)
    {
        return _store.ReadAll()
            .Where(a => a.ProfileGroupId == profileGroupId.Id && a.IsSameScope(profileGroupId))
            .ToList();
    }

    public IEnumerable<ProfileMaterial> ReadByPlasticId(ScopedId plasticId)
    {
        return _store.ReadAll()
            .Where(a => a.PlasticId.HasValue && a.PlasticId == plasticId.Id && a.IsSameScope(plasticId))
            .ToList();
    }

    public IEnumerable<ProfileMaterial> ReadByCompositeId(ScopedId compositeId)
    {
        return _store.ReadAll()
            .Where(a => a.CompositeId.HasValue && a.CompositeId == compositeId.Id && a.IsSameScope(compositeId))
            .ToList();
    }

    public Task<IEnumerable<ProfileMaterial>> ReadByCompanyIdAsync(System.Guid companyId)
    {
        // Only company-level rows are returned; any row with a ProjectId is left out.
        return Task.FromResult<IEnumerable<ProfileMaterial>>(
            _store.ReadAll().Where(a => a.CompanyId == companyId && a.ProjectId == null).ToList());
    }

    public Task<IEnumerable<ProfileMaterial>> ReadByCompanyAndUserIdAsync(System.Guid companyId, System.Guid userId)
    {
        return Task.FromResult<IEnumerable<ProfileMaterial>>(
            _store.ReadAll().Where(a => a.CompanyId == companyId && a.UserId == userId && a.ProjectId == null).ToList());
    }

    public Task<ProfileMaterial> ReadByIdAsync(ScopedId id)
    {
        // Returns null when nothing matches and throws when more than one row matches.
        return Task.FromResult(_store.ReadAll().SingleOrDefault(a => a.IsMatch(id)));
    }
}
}
