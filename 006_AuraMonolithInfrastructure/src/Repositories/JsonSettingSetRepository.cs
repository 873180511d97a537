/*
 * Persists settings sets as one JSON table named SettingsSets. Every write reads the whole list,
 * edits it in memory and writes the whole list back. Rows are found by a scoped identity built
 * from Id, CompanyId, UserId and ProjectId. A new row gets an integer Key one past the highest
 * stored Key. CreateAsync and both UpdateAsync overloads first drop rows of the same scope and
 * then append, while ApplyChangesAsync only replaces a row that already exists.
 */
using Aura.API.Contract;
using Aura.Monolith.Domain.Entitites;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Infrastructure.JsonStorage;

namespace Aura.Monolith.Infrastructure.Repositories;

public class JsonSettingSetRepository : ISettingSetRepository
{
    private readonly JsonTableStore<SettingSet> _store;

    public JsonSettingSetRepository(JsonStoragePathResolver pathResolver)
    {
        _store = new JsonTableStore<SettingSet>(pathResolver, "SettingsSets");
    }

    public Task<SettingSet> CreateAsync(SettingSet set)
    {
        var all = _store.ReadAll();

        // The Key is assigned before the same-scope row is removed, so a replaced row's Key is not
        // carried over: with stored keys 3 and 7, the new row gets 8 even when it replaces row 3.
        if (set.Key <= 0)
            set.Key = all.Count == 0 ? 1 : all.Max(a => a.Key) + 1;

        // Upsert: för samma scope ersätts eventuellt existerande rad — så metoden
        // kan användas som create-or-update.
        all.RemoveAll(a => JsonScopeMatch.IsMatch(a, new ScopedId(set.Id, set.CompanyId, set.UserId, set.ProjectId)));
        all.Add(set);
        _store.WriteAll(all);

        return Task.FromResult(set);
    }

    public Task ApplyChangesAsync(SettingSet set, SettingSet changes)
    {
        var all = _store.ReadAll();
        var idx = all.FindIndex(a => JsonScopeMatch.IsMatch(a, new ScopedId(set.Id, set.CompanyId, set.UserId, set.ProjectId)));
        if (idx >= 0)
        {
            // If changes carries no Key, it takes the stored row's Key; when no row matches,
            // nothing is written and no row is added.
            if (changes.Key <= 0)
                changes.Key = all[idx].Key;
            all[idx] = changes;
            _store.WriteAll(all);
        }
        return Task.CompletedTask;
    }

    public Task UpdateAsync(SettingSet set) => CreateAsync(set);

    public Task UpdateAsync(IEnumerable<SettingSet> sets)
    {
        // Json-based: replace any existing rows for the same scope, then append the
        // provided ones.
        var all = _store.ReadAll();
        // nextKey is computed once for the batch, so keyless sets get consecutive numbers: with a
        // stored maximum of 4, two keyless sets get 5 and 6.
        var nextKey = all.Count == 0 ? 1 : all.Max(a => a.Key) + 1;
        foreach (var set in sets)
        {
            if (set.Key <= 0)
                set.Key = nextKey++;
            all.RemoveAll(a => JsonScopeMatch.IsMatch(a, new ScopedId(set.Id, set.CompanyId, set.UserId, set.ProjectId)));
            all.Add(set);
        }
        _store.WriteAll(all);
        return Task.CompletedTask;
    }

    public Task DeleteAsync(SettingSet set)
    {
        var all = _store.ReadAll();
        all.RemoveAll(a => JsonScopeMatch.IsMatch(a, new ScopedId(set.Id, set.CompanyId, set.UserId, set.ProjectId)));
        _store.WriteAll(all);
        return Task.CompletedTask;
    }

    public Task DeleteAsync(IEnumerable<SettingSet> sets)
    {
        var keys = sets.Select(a => new ScopedId(a.Id, a.CompanyId, a.UserId, a.ProjectId)).ToHashSet();
        var all = _store.ReadAll();
        all.RemoveAll(a => keys.Contains(new ScopedId(a.Id, a.CompanyId, a.UserId, a.ProjectId)));
        _store.WriteAll(all);
        return Task.CompletedTask;
    }

    public IEnumerable<SettingSet> ReadByPrinterId(ScopedId printerId) =>
        _store.ReadAll().Where(a => a.PrinterId == printerId.Id).Where(a => JsonScopeMatch.IsSameScope(a, printerId)).ToList();

    public Task<IEnumerable<SettingSet>> ReadByCompanyAndUserIdAsync(Guid companyId, Guid userId) =>
        Task.FromResult<IEnumerable<SettingSet>>(
            _store.ReadAll().Where(a => a.CompanyId == companyId && a.UserId == userId && a.ProjectId == null).ToList());

    public Task<SettingSet?> ReadByIdAsync(ScopedId id) =>
        Task.FromResult(_store.ReadAll().SingleOrDefault(a => JsonScopeMatch.IsMatch(a, id)));

    public Task<SettingSet?> ReadByProjectIdAsync(Guid projectId) =>
        Task.FromResult(_store.ReadAll().SingleOrDefault(a => a.ProjectId == projectId));
}
