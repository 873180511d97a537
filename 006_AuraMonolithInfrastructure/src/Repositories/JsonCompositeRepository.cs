/*
 * Stores Composite records in a JSON table named "Composites". Each write reads the whole list,
 * edits it in memory and writes it back. Records are found through JsonScopeMatch against a
 * ScopedId built from Id, CompanyId, UserId and ProjectId. CreateAsync and DuplicateAsync build a
 * Composite and pass it to AddAsync, which assigns a missing key and replaces any record with the
 * same scope; UpdateAsync and UpdateSourceAsync go through the same path. On these overwrites and
 * in ApplyChangesAsync, the stored OriginalApTemplateId replaces the incoming one, and the delete
 * methods keep records flagged IsBelmetoApproved.
 */
using Aura.API.Contract;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Infrastructure.JsonStorage;

namespace Aura.Monolith.Infrastructure.Repositories;

public class JsonCompositeRepository : ICompositeRepository
{
    private readonly JsonTableStore<Composite> _store;

    public JsonCompositeRepository(JsonStoragePathResolver pathResolver)
    {
        _store = new JsonTableStore<Composite>(pathResolver, "Composites");
    }

    /// <summary>
    /// The originalApTemplateId argument is kept only when no stored record matches the new
    /// composite's scope, because AddAsync copies the stored value over it.
    /// </summary>
    public Task<Composite> CreateAsync(ScopedId targetId, Guid? originalApTemplateId = null)
    {
        var composite = Composite.Create(targetId);
        composite.SourceType = Composite.CompositeSourceType.Scratch;
        composite.SourceProjectId = null;
        composite.OriginalApTemplateId = originalApTemplateId;
        return AddAsync(composite);
    }

    public async Task<Composite> DuplicateAsync(ScopedId originId, ScopedId targetId, Guid? originalApTemplateId = null)
    {
        var source = await ReadByIdAsync(originId);
        // The second DeepCopy argument is null when origin and target share both Id and CompanyId,
        // and false otherwise.
        var copy = source.DeepCopy(targetId, originId.Id == targetId.Id && originId.CompanyId == targetId.CompanyId ? null : false);
        copy.SourceType = Composite.CompositeSourceType.Scratch;
        copy.SourceProjectId = null;
        // Takes the first link available: the argument, then the source's own link, then the
        // source's Id if it is IsBelmetoApproved. For example, with no argument, no stored link
        // and an approved source, the copy points at source.Id.
        copy.OriginalApTemplateId = originalApTemplateId ?? source.OriginalApTemplateId ?? (source.IsBelmetoApproved ? source.Id : null);
        // Only the Id decides the rename, so a copy with the same Id under another company keeps
        // the original name.
        if (originId.Id != targetId.Id)
        {
            copy.Name = "Copy of " + source.Name;
        }

        return await AddAsync(copy);
    }

    #region IBaseRepository implementation

    public Task<Composite> AddAsync(Composite composite)
    {
        var items = _store.ReadAll();
        // Keys of zero or below count as unassigned and get one more than the highest stored key,
        // so stored keys 3 and 7 give 8 and an empty table gives 1.
        if (composite.Key <= 0)
        {
            composite.Key = items.Count == 0 ? 1 : items.Max(a => a.Key) + 1;
        }

        // Preserve the AP-template link across overwrites.
        var scope = new ScopedId(composite.Id, composite.CompanyId, composite.UserId, composite.ProjectId);
        // SingleOrDefault throws if more than one stored record matches the scope.
        var existing = items.SingleOrDefault(a => JsonScopeMatch.IsMatch(a, scope));
        if (existing is not null)
        {
            composite.OriginalApTemplateId = existing.OriginalApTemplateId;
        }
        // Removing before adding makes this an upsert: the composite replaces its match instead of
        // adding a second record for the same scope.
        items.RemoveAll(a => JsonScopeMatch.IsMatch(a, scope));
        items.Add(composite);
        _store.WriteAll(items);
        return Task.FromResult(composite);
    }

    public Task AddAsync(IEnumerable<Composite> composites)
    {
        var items = _store.ReadAll();
        // nextKey is computed once and advanced for each unkeyed item, so three unkeyed composites
        // over a highest key of 5 get 6, 7 and 8. The whole batch is written once at the end.
        var nextKey = items.Count == 0 ? 1 : items.Max(a => a.Key) + 1;
        foreach (var composite in composites)
        {
            if (composite.Key <= 0)
            {
                composite.Key = nextKey++;
            }

            var scope = new ScopedId(composite.Id, composite.CompanyId, composite.UserId, composite.ProjectId);
            var existing = items.SingleOrDefault(a => JsonScopeMatch.IsMatch(a, scope));
            if (existing is not null)
            {
                composite.OriginalApTemplateId = existing.OriginalApTemplateId;
            }
            items.RemoveAll(a => JsonScopeMatch.IsMatch(a, scope));
            items.Add(composite);
        }

        _store.WriteAll(items);
        return Task.CompletedTask;
    }

    public Task ApplyChangesAsync(Composite composite, Composite changes)
    {
        var items = _store.ReadAll();
        var index = items.FindIndex(a => JsonScopeMatch.IsMatch(a, new ScopedId(composite.Id, composite.CompanyId, composite.UserId, composite.ProjectId)));
        if (index >= 0)
        {
            if (changes.Key <= 0)
            {
                changes.Key = items[index].Key;
            }
            // As in AddAsync, the stored template link overrides whatever changes carries. Nothing
            // is written when no record matches.
            changes.OriginalApTemplateId = items[index].OriginalApTemplateId;
            items[index] = changes;
            _store.WriteAll(items);
        }

        return Task.CompletedTask;
    }

    public Task UpdateAsync(Composite composite) => AddAsync(composite);

    public Task UpdateAsync(IEnumerable<Composite> composites) => AddAsync(composites);

    public Task DeleteAsync(Composite composite)
    {
        var items = _store.ReadAll();
        // A matching record that is IsBelmetoApproved is left in the table.
        items.RemoveAll(a => JsonScopeMatch.IsMatch(a, new ScopedId(composite.Id, composite.CompanyId, composite.UserId, composite.ProjectId)) && !a.IsBelmetoApproved);
        _store.WriteAll(items);
        return Task.CompletedTask;
    }

    public Task DeleteAsync(IEnumerable<Composite> composites)
    {
        // Batch delete compares ScopedId values directly through the hash set rather than through
        // JsonScopeMatch.
        var keys = composites.Select(a => new ScopedId(a.Id, a.CompanyId, a.UserId, a.ProjectId)).ToHashSet();
        var items = _store.ReadAll();
        items.RemoveAll(a => keys.Contains(new ScopedId(a.Id, a.CompanyId, a.UserId, a.ProjectId)) && !a.IsBelmetoApproved);
        _store.WriteAll(items);
        return Task.CompletedTask;
    }

    /// <summary>
    /// The company and user reads return only records with no ProjectId; the ProjectNotNull reads
    /// return only records bound to a project.
    /// </summary>
    public Task<IEnumerable<Composite>> ReadByCompanyIdAsync(Guid companyId) => Task.FromResult<IEnumerable<Composite>>(_store.ReadAll().Where(a => a.CompanyId == companyId && a.ProjectId is null).ToList());

    public Task<IEnumerable<Composite>> ReadByCompanyAndUserIdAsync(Guid companyId, Guid userId) => Task.FromResult<IEnumerable<Composite>>(_store.ReadAll().Where(a => a.CompanyId == companyId && a.UserId == userId && a.ProjectId is null).ToList());

    public Task<IEnumerable<Composite>> ReadByCompanyAndUserIdAndProjectNotNullAsync(Guid companyId, Guid userId, Guid id) => Task.FromResult<IEnumerable<Composite>>(_store.ReadAll().Where(a => a.CompanyId == companyId && a.UserId == userId && a.Id == id && a.ProjectId is not null).ToList());

    public Task<IEnumerable<Composite>> ReadByIdAndProjectNotNullAsync(ScopedId id) => Task.FromResult<IEnumerable<Composite>>(_store.ReadAll().Where(a => a.Id == id.Id && a.CompanyId == id.CompanyId && a.UserId == id.UserId && a.ProjectId is not null).ToList());

    public Task<IEnumerable<Composite>> ReadBySourceProjectIdAsync(Guid companyId, Guid userId, Guid sourceProjectId, Composite.CompositeSourceType sourceType)
        => Task.FromResult<IEnumerable<Composite>>(_store.ReadAll()
            .Where(a => a.CompanyId == companyId)
            .Where(a => a.UserId == userId)
            .Where(a => a.SourceType == sourceType)
            .Where(a => a.SourceProjectId == sourceProjectId)
            .ToList());

    /// <summary>
    /// Sets the source fields on the caller's instance before saving, so that object holds the new
    /// values afterwards.
    /// </summary>
    public Task UpdateSourceAsync(Composite composite, Composite.CompositeSourceType sourceType, Guid? sourceProjectId)
    {
        composite.SourceType = sourceType;
        composite.SourceProjectId = sourceProjectId;
        return UpdateAsync(composite);
    }

    /// <summary>
    /// Returns null when nothing matches.
    /// </summary>
    public Task<Composite> ReadByIdAsync(ScopedId id) => Task.FromResult(_store.ReadAll().SingleOrDefault(a => JsonScopeMatch.IsMatch(a, id)));

    #endregion
} 
