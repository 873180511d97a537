/*
 * Stores ExtruderC records in a JSON table named "ExtruderCs", reading the whole list and writing
 * it back on each change. Records are matched through JsonScopeMatch by a ScopedId built from Id,
 * CompanyId, UserId and ProjectId. CreateAsync always appends a new record with a fresh key,
 * UpdateAsync replaces a match or appends, and ApplyChangesAsync only replaces an existing match.
 * Deletes remove every matching record, with no approval check.
 */
using Aura.API.Contract;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Infrastructure.JsonStorage;

namespace Aura.Monolith.Infrastructure.Repositories;

public class JsonExtruderCRepository : IExtruderCRepository
{
    private readonly JsonTableStore<ExtruderC> _store;

    public JsonExtruderCRepository(JsonStoragePathResolver pathResolver)
    {
        _store = new JsonTableStore<ExtruderC>(pathResolver, "ExtruderCs");
    }

    public Task<ExtruderC> CreateAsync(ScopedId targetId, Guid printerId, int printerKey)
    {
        var extruderC = ExtruderC.Create(targetId, printerId, printerKey);
        var items = _store.ReadAll();
        // The key is always recomputed as one past the highest stored key, overriding whatever
        // Create set; an empty table starts at 1.
        extruderC.Key = items.Count == 0 ? 1 : items.Max(a => a.Key) + 1;
        items.Add(extruderC);
        _store.WriteAll(items);
        return Task.FromResult(extruderC);
    }

    #region IBaseRepository implementation

    public Task ApplyChangesAsync(ExtruderC extruderC, ExtruderC changes)
    {
        var items = _store.ReadAll();
        var index = items.FindIndex(a => JsonScopeMatch.IsMatch(a, new ScopedId(extruderC.Id, extruderC.CompanyId, extruderC.UserId, extruderC.ProjectId)));
        if (index >= 0)
        {
            if (changes.Key <= 0)
            {
                // A changes object with a key of zero or below takes the stored record's key.
                changes.Key = items[index].Key;
            }
            items[index] = changes;
            _store.WriteAll(items);
        }

        // When no record matches, nothing is written and the task still completes.
        return Task.CompletedTask;
    }

    public Task UpdateAsync(ExtruderC extruderC)
    {
        var items = _store.ReadAll();
        var index = items.FindIndex(a => JsonScopeMatch.IsMatch(a, new ScopedId(extruderC.Id, extruderC.CompanyId, extruderC.UserId, extruderC.ProjectId)));
        // A matched record is replaced at its list index, keeping the stored key if the incoming
        // one is unset. Otherwise the item is appended with a new key, such as 8 when the highest
        // stored key is 7.
        if (index >= 0)
        {
            if (extruderC.Key <= 0)
            {
                extruderC.Key = items[index].Key;
            }
            items[index] = extruderC;
        }
        else
        {
            if (extruderC.Key <= 0)
            {
                extruderC.Key = items.Count == 0 ? 1 : items.Max(a => a.Key) + 1;
            }
            items.Add(extruderC);
        }

        _store.WriteAll(items);
        return Task.CompletedTask;
    }

    public async Task UpdateAsync(IEnumerable<ExtruderC> extruderCs)
    {
        foreach (var extruderC in extruderCs)
        {
            // Each item reads and writes the whole table on its own, so later items see the keys
            // and records written by earlier ones.
            await UpdateAsync(extruderC);
        }
    }

    public Task DeleteAsync(ExtruderC extruderC)
    {
        var items = _store.ReadAll();
        items.RemoveAll(a => JsonScopeMatch.IsMatch(a, new ScopedId(extruderC.Id, extruderC.CompanyId, extruderC.UserId, extruderC.ProjectId)));
        _store.WriteAll(items);
        return Task.CompletedTask;
    }

    public Task DeleteAsync(IEnumerable<ExtruderC> extruderCs)
    {
        // Batch delete compares ScopedId values directly through the hash set rather than through
        // JsonScopeMatch.
        var keys = extruderCs.Select(a => new ScopedId(a.Id, a.CompanyId, a.UserId, a.ProjectId)).ToHashSet();
        var items = _store.ReadAll();
        items.RemoveAll(a => keys.Contains(new ScopedId(a.Id, a.CompanyId, a.UserId, a.ProjectId)));
        _store.WriteAll(items);
        return Task.CompletedTask;
    }

    public Task<IEnumerable<ExtruderC>> ReadByCompanyIdAsync(Guid companyId) => Task.FromResult<IEnumerable<ExtruderC>>(_store.ReadAll().Where(a => a.CompanyId == companyId && a.ProjectId is null).ToList());

    public Task<IEnumerable<ExtruderC>> ReadByCompanyAndUserIdAsync(Guid companyId, Guid userId) => Task.FromResult<IEnumerable<ExtruderC>>(_store.ReadAll().Where(a => a.CompanyId == companyId && a.UserId == userId && a.ProjectId is null).ToList());

    /// <summary>
    /// Synchronous, unlike the other reads. It filters by PrinterId first, then by
    /// JsonScopeMatch.IsSameScope against the printer's ScopedId.
    /// </summary>
    public IEnumerable<ExtruderC> ReadByPrinterId(ScopedId printerId) => _store.ReadAll().Where(a => a.PrinterId == printerId.Id).Where(a => JsonScopeMatch.IsSameScope(a, printerId)).ToList();

    /// <summary>
    /// Returns null when nothing matches; SingleOrDefault throws when several records match.
    /// </summary>
    public Task<ExtruderC> ReadByIdAsync(ScopedId id) => Task.FromResult(_store.ReadAll().SingleOrDefault(a => JsonScopeMatch.IsMatch(a, id)));

    #endregion
}
