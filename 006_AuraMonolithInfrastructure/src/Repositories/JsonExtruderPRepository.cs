/*
 * Stores ExtruderP records in a JSON-backed table and rewrites the whole table on every change.
 * Each write loads all items, finds a record by its scoped identity (id, company, user and
 * project), edits the list in memory and writes it back. Numeric keys are one more than the
 * current maximum, starting at 1 for an empty table. Reads filter the loaded list, and the
 * company-level reads return only records without a project.
 */
using Aura.API.Contract;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Infrastructure.JsonStorage;

namespace Aura.Monolith.Infrastructure.Repositories;

public class JsonExtruderPRepository : IExtruderPRepository
{
    private readonly JsonTableStore<ExtruderP> _store;

    public JsonExtruderPRepository(JsonStoragePathResolver pathResolver)
    {
        _store = new(pathResolver, "ExtruderPs");
    }

    public Task<ExtruderP> CreateAsync(ScopedId targetId, Guid printerId, int printerKey)
    {
        var extruderP = ExtruderP.Create(targetId, printerId, printerKey);
        var items = _store.ReadAll();
        // Keys 1, 2 and 5 give 6. Gaps left by deletions are not reused.
        extruderP.Key = items.Count == 0 ? 1 : items.Max(a => a.Key) + 1;
        items.Add(extruderP);
        _store.WriteAll(items);
        return Task.FromResult(extruderP);
    }

    public Task ApplyChangesAsync(ExtruderP extruderP, ExtruderP changes)
    {
        var items = _store.ReadAll();
        var index = items.FindIndex(a => JsonScopeMatch.IsMatch(a, new ScopedId(extruderP.Id, extruderP.CompanyId, extruderP.UserId, extruderP.ProjectId)));
        // When no stored record matches, nothing is written and the call still completes.
        if (index >= 0)
        {
            // If the replacement has no positive key, it takes the stored record's key so the
            // numbering is kept.
            if (changes.Key <= 0)
            {
                changes.Key = items[index].Key;
            }

            items[index] = changes;
            _store.WriteAll(items);
        }

        return Task.CompletedTask;
    }

    public Task UpdateAsync(ExtruderP extruderP)
    {
        var items = _store.ReadAll();
        var index = items.FindIndex(a => JsonScopeMatch.IsMatch(a, new ScopedId(extruderP.Id, extruderP.CompanyId, extruderP.UserId, extruderP.ProjectId)));
        if (index >= 0)
        {
            if (extruderP.Key <= 0)
            {
                extruderP.Key = items[index].Key;
            }
            items[index] = extruderP;
        }
        else
        {
            // An unmatched record is appended, which makes this an upsert. A positive key it
            // already has is kept.
            if (extruderP.Key <= 0)
            {
                extruderP.Key = items.Count == 0 ? 1 : items.Max(a => a.Key) + 1;
            }
            items.Add(extruderP);
        }

        _store.WriteAll(items);
        return Task.CompletedTask;
    }

    public async Task UpdateAsync(IEnumerable<ExtruderP> extruderPs)
    {
        foreach (var extruderP in extruderPs)
        {
            // Each item reads and rewrites the table on its own. Running them in order lets later
            // new items see keys given to earlier ones.
            await UpdateAsync(extruderP);
        }
    }

    public Task DeleteAsync(ExtruderP extruderP)
    {
        var items = _store.ReadAll();
        items.RemoveAll(a => JsonScopeMatch.IsMatch(a, new ScopedId(extruderP.Id, extruderP.CompanyId, extruderP.UserId, extruderP.ProjectId)));
        _store.WriteAll(items);
        return Task.CompletedTask;
    }

    public Task DeleteAsync(IEnumerable<ExtruderP> extruderPs)
    {
        // Matching uses ScopedId equality through the set, so repeated inputs collapse into one
        // entry. The table is written once for the whole batch.
        var keys = extruderPs.Select(a => new ScopedId(a.Id, a.CompanyId, a.UserId, a.ProjectId)).ToHashSet();
        var items = _store.ReadAll();
        items.RemoveAll(a => keys.Contains(new ScopedId(a.Id, a.CompanyId, a.UserId, a.ProjectId)));
        _store.WriteAll(items);
        return Task.CompletedTask;
    }

    public Task<IEnumerable<ExtruderP>> ReadByCompanyIdAsync(Guid companyId)
    {
        var items = _store.ReadAll()
            .Where(a => a.CompanyId == companyId && a.ProjectId is null)
            .ToList();
        return Task.FromResult<IEnumerable<ExtruderP>>(items);
    }

    public Task<IEnumerable<ExtruderP>> ReadByCompanyAndUserIdAsync(Guid companyId, Guid userId)
    {
        var items = _store.ReadAll()
            .Where(a => a.CompanyId == companyId && a.UserId == userId && a.ProjectId is null)
            .ToList();
        return Task.FromResult<IEnumerable<ExtruderP>>(items);
    }

    public IEnumerable<ExtruderP> ReadByPrinterId(ScopedId printerId)
    {
        // Keeps records for this printer id that are also in the same scope as the given id.
        return _store.ReadAll()
            .Where(a => a.PrinterId == printerId.Id)
            .Where(a => JsonScopeMatch.IsSameScope(a, printerId))
            .ToList();
    }

    public Task<ExtruderP> ReadByIdAsync(ScopedId id)
    {
        // SingleOrDefault returns null when nothing matches and throws when more than one record
        // matches.
        var item = _store.ReadAll().SingleOrDefault(a => JsonScopeMatch.IsMatch(a, id));
        return Task.FromResult(item);
    }
}
