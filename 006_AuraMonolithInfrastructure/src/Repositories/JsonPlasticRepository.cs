/*
 * Keeps Plastic records in a JSON table named "Plastics", reading the whole table on each call and
 * writing all of it back after a change. A record is matched on four values together: Id,
 * CompanyId, UserId and ProjectId. Creating, duplicating and updating all go through AddAsync,
 * which replaces any record with the same four values. Deletes leave records flagged
 * IsBelmetoApproved in place, and reads filter the table in memory.
 */
using Aura.API.Contract;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Infrastructure.JsonStorage;

namespace Aura.Monolith.Infrastructure.Repositories;

public class JsonPlasticRepository : IPlasticRepository
{
    private readonly JsonTableStore<Plastic> _store;

    public JsonPlasticRepository(JsonStoragePathResolver pathResolver)
    {
        _store = new JsonTableStore<Plastic>(pathResolver, "Plastics");
    }

    public Task<Plastic> CreateAsync(ScopedId targetId, Guid? originalApTemplateId = null)
    {
        var plastic = Plastic.Create(targetId);
        plastic.SourceType = Plastic.PlasticSourceType.Original;
        plastic.SourceProjectId = null;
        plastic.OriginalApTemplateId = originalApTemplateId;

        return AddAsync(plastic);
    }

    public async Task<Plastic> DuplicateAsync(ScopedId originId, ScopedId targetId, Guid? originalApTemplateId = null)
    {
        // If the origin is absent this returns null. The DeepCopy flag below is false when either
        // Id or CompanyId differs and null when both match; UserId and ProjectId play no part in
        // it.
        var origin = await ReadByIdAsync(originId);

        //if the id or the company is different, we are moving between scopes
        var plastic = origin.DeepCopy(targetId, originId.Id != targetId.Id || originId.CompanyId != targetId.CompanyId ? false : (bool?)null);
        plastic.SourceType = Plastic.PlasticSourceType.Original;
        plastic.SourceProjectId = null;
        // The first non-null value wins: the argument, then the origin's own value, then the
        // origin's Id if the origin is approved. AddAsync may still overwrite it if a record
        // already sits at the target four-part identity.
        plastic.OriginalApTemplateId = originalApTemplateId ?? origin.OriginalApTemplateId ?? (origin.IsBelmetoApproved ? origin.Id : null);
        // The "Copy of " prefix is added only when the Id changes, so a copy into another company
        // with the same Id keeps its name.
        if (originId.Id != targetId.Id)
            plastic.Name = "Copy of " + origin.Name;

        return await AddAsync(plastic);
    }

    public Task<Plastic> AddAsync(Plastic plastic)
    {
        var items = _store.ReadAll();
        // Only a Key of zero or less is replaced. For stored keys 3 and 7 the new Key is 8, and an
        // empty table gives 1.
        if (plastic.Key <= 0)
            plastic.Key = items.Count == 0 ? 1 : items.Max(a => a.Key) + 1;
        // An existing match keeps its OriginalApTemplateId, so an add or update can't change that
        // value. The removal below keeps at most one record per identity, which SingleOrDefault
        // relies on.
        var existing = items.SingleOrDefault(a => a.Id == plastic.Id && a.CompanyId == plastic.CompanyId && a.UserId == plastic.UserId && a.ProjectId == plastic.ProjectId);
        if (existing != null)
            plastic.OriginalApTemplateId = existing.OriginalApTemplateId;
        items.RemoveAll(a => a.Id == plastic.Id && a.CompanyId == plastic.CompanyId && a.UserId == plastic.UserId && a.ProjectId == plastic.ProjectId);
        items.Add(plastic);
        _store.WriteAll(items);
        return Task.FromResult(plastic);
    }

    public Task AddAsync(IEnumerable<Plastic> plastics)
    {
        var items = _store.ReadAll();
        // The next key is taken once from the stored rows and then counted up per item. With a
        // maximum of 5, two new items get 6 and 7. A later batch item with the same identity
        // replaces an earlier one.
        var nextKey = items.Count == 0 ? 1 : items.Max(a => a.Key) + 1;
        foreach (var plastic in plastics)
        {
            if (plastic.Key <= 0)
                plastic.Key = nextKey++;
            var existing = items.SingleOrDefault(a => a.Id == plastic.Id && a.CompanyId == plastic.CompanyId && a.UserId == plastic.UserId && a.ProjectId == plastic.ProjectId);
            if (existing != null)
                plastic.OriginalApTemplateId = existing.OriginalApTemplateId;
            items.RemoveAll(a => a.Id == plastic.Id && a.CompanyId == plastic.CompanyId && a.UserId == plastic.UserId && a.ProjectId == plastic.ProjectId);
            items.Add(plastic);
        }
        _store.WriteAll(items);
        return Task.CompletedTask;
    }

    /// <summary>
    /// Finds the stored row by the identity of plastic and replaces the whole row with changes,
    /// whatever identity changes carries. If no row matches, nothing is written.
    /// </summary>
    public Task ApplyChangesAsync(Plastic plastic, Plastic changes)
    {
        var items = _store.ReadAll();
        var index = items.FindIndex(a => a.Id == plastic.Id && a.CompanyId == plastic.CompanyId && a.UserId == plastic.UserId && a.ProjectId == plastic.ProjectId);
        if (index >= 0)
        {
            if (changes.Key <= 0)
                changes.Key = items[index].Key;
            changes.OriginalApTemplateId = items[index].OriginalApTemplateId;
            items[index] = changes;
            _store.WriteAll(items);
        }
        return Task.CompletedTask;
    }

    /// <summary>
    /// An update is the same upsert as an add, so it inserts the record if it is missing.
    /// </summary>
    public Task UpdateAsync(Plastic plastic) => AddAsync(plastic);

    public Task UpdateAsync(IEnumerable<Plastic> plastics) => AddAsync(plastics);

    /// <summary>
    /// Approved records are silently kept, and no error is raised when nothing matches.
    /// </summary>
    public Task DeleteAsync(Plastic plastic)
    {
        var items = _store.ReadAll();
        items.RemoveAll(a => a.Id == plastic.Id
            && a.CompanyId == plastic.CompanyId
            && a.UserId == plastic.UserId
            && a.ProjectId == plastic.ProjectId
            && !a.IsBelmetoApproved);
        _store.WriteAll(items);
        return Task.CompletedTask;
    }

    public Task DeleteAsync(IEnumerable<Plastic> plastics)
    {
        // The keys go into a set of tuples, so duplicate inputs collapse into one.
        var keys = plastics.Select(a => (a.Id, a.CompanyId, a.UserId, a.ProjectId)).ToHashSet();
        var items = _store.ReadAll();
        items.RemoveAll(a => keys.Contains((a.Id, a.CompanyId, a.UserId, a.ProjectId)) && !a.IsBelmetoApproved);
        _store.WriteAll(items);
        return Task.CompletedTask;
    }

    public Task<IEnumerable<Plastic>> ReadByCompanyIdAsync(Guid companyId)
    {
        // Returns company-level records only, meaning those with no ProjectId, for any user.
        var result = _store.ReadAll().Where(a => a.CompanyId == companyId).Where(a => !a.ProjectId.HasValue).ToList();
        return Task.FromResult<IEnumerable<Plastic>>(result);
    }

    public Task<IEnumerable<Plastic>> ReadByCompanyAndUserIdAsync(Guid companyId, Guid userId)
    {
        var result = _store.ReadAll().Where(a => a.CompanyId == companyId).Where(a => a.UserId == userId).Where(a => !a.ProjectId.HasValue).ToList();
        return Task.FromResult<IEnumerable<Plastic>>(result);
    }

    /// <summary>
    /// Returns every project-scoped copy of this id within the same company and user.
    /// </summary>
    public Task<IEnumerable<Plastic>> ReadByIdAndProjectNotNullAsync(ScopedId id)
    {
        var result = _store.ReadAll().Where(a => a.Id == id.Id).Where(a => a.CompanyId == id.CompanyId).Where(a => a.UserId == id.UserId).Where(a => a.ProjectId.HasValue).ToList();
        return Task.FromResult<IEnumerable<Plastic>>(result);
    }

    public Task<IEnumerable<Plastic>> ReadBySourceProjectIdAsync(Guid companyId, Guid userId, Guid sourceProjectId, Plastic.PlasticSourceType sourceType)
    {
        var result = _store.ReadAll().Where(a => a.CompanyId == companyId).Where(a => a.UserId == userId).Where(a => a.SourceType == sourceType).Where(a => a.SourceProjectId == sourceProjectId).ToList();
        return Task.FromResult<IEnumerable<Plastic>>(result);
    }

    public Task UpdateSourceAsync(Plastic plastic, Plastic.PlasticSourceType sourceType, Guid? sourceProjectId)
    {
        // The passed object is changed before it is stored.
        plastic.SourceType = sourceType;
        plastic.SourceProjectId = sourceProjectId;
        return UpdateAsync(plastic);
    }

    public Task<Plastic> ReadByIdAsync(ScopedId id)
    {
        // The ProjectId comparison treats two nulls as equal. Returns null when no row matches.
        var result = _store.ReadAll().SingleOrDefault(a => a.Id == id.Id && a.CompanyId == id.CompanyId && a.UserId == id.UserId && a.ProjectId == id.ProjectId);
        return Task.FromResult<Plastic>(result);
    }
}
