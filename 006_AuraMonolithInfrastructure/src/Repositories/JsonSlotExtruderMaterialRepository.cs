/*
 * Persists slot extruder material rows in a JSON table named SlotExtruderMaterials. Every change
 * reads the full list, edits it in memory and writes it all back. CreateAsync is the single upsert
 * path, and both UpdateAsync overloads route through it. Each incoming row replaces any stored row
 * with the same scoped identity, and rows without a Key get sequential integer Keys.
 * ApplyChangesAsync swaps a matched row in place, and rows can be deleted by one identity, by a
 * set of identities, or by project.
 */
using Aura.API.Contract;
using Aura.Monolith.Domain.Entitites;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Infrastructure.JsonStorage;

namespace Aura.Monolith.Infrastructure.Repositories;

public class JsonSlotExtruderMaterialRepository : ISlotExtruderMaterialRepository
{
    private readonly JsonTableStore<SlotExtruderMaterialEntity> _store;

    public JsonSlotExtruderMaterialRepository(JsonStoragePathResolver pathResolver)
    {
        _store = new JsonTableStore<SlotExtruderMaterialEntity>(pathResolver, "SlotExtruderMaterials");
    }

    public Task CreateAsync(IEnumerable<SlotExtruderMaterialEntity> slotExtruderMaterials)
    {
        var all = _store.ReadAll();
        // The next Key is one past the stored maximum, or 1 for an empty table; for example,
        // stored keys 2 and 9 with three keyless rows give 10, 11 and 12.
        var nextKey = all.Count == 0 ? 1 : all.Max(a => a.Key) + 1;
        foreach (var sem in slotExtruderMaterials)
        {
            if (sem.Key <= 0)
                sem.Key = nextKey++;
            // Removing matching rows before each add makes repeated calls replace rows rather than
            // duplicate them; this also removes a matching row added earlier in the same batch.
            all.RemoveAll(a => JsonScopeMatch.IsMatch(a, new ScopedId(sem.Id, sem.CompanyId, sem.UserId, sem.ProjectId)));
            all.Add(sem);
        }
        _store.WriteAll(all);
        return Task.CompletedTask;
    }

    public Task ApplyChangesAsync(SlotExtruderMaterialEntity slotExtruderMaterial, SlotExtruderMaterialEntity changes)
    {
        var all = _store.ReadAll();
        var idx = all.FindIndex(a => JsonScopeMatch.IsMatch(a, new ScopedId(slotExtruderMaterial.Id, slotExtruderMaterial.CompanyId, slotExtruderMaterial.UserId, slotExtruderMaterial.ProjectId)));
        if (idx >= 0)
        {
            // A keyless changes row keeps the matched row's Key; if no row matches, the file is
            // left untouched.
            if (changes.Key <= 0)
                changes.Key = all[idx].Key;
            all[idx] = changes;
            _store.WriteAll(all);
        }
        return Task.CompletedTask;
    }

    public Task UpdateAsync(SlotExtruderMaterialEntity slotExtruderMaterial) => CreateAsync(new[] { slotExtruderMaterial });

    public Task UpdateAsync(IEnumerable<SlotExtruderMaterialEntity> slotExtruderMaterials) => CreateAsync(slotExtruderMaterials);

    public Task DeleteAsync(SlotExtruderMaterialEntity slotExtruderMaterial)
    {
        var all = _store.ReadAll();
        all.RemoveAll(a => JsonScopeMatch.IsMatch(a, new ScopedId(slotExtruderMaterial.Id, slotExtruderMaterial.CompanyId, slotExtruderMaterial.UserId, slotExtruderMaterial.ProjectId)));
        _store.WriteAll(all);
        return Task.CompletedTask;
    }

    public Task DeleteAsync(IEnumerable<SlotExtruderMaterialEntity> slotExtruderMaterials)
    {
        // Identities are collected first, so the stored list is scanned once against the whole
        // batch.
        var keys = slotExtruderMaterials.Select(a => new ScopedId(a.Id, a.CompanyId, a.UserId, a.ProjectId)).ToHashSet();
        var all = _store.ReadAll();
        all.RemoveAll(a => keys.Contains(new ScopedId(a.Id, a.CompanyId, a.UserId, a.ProjectId)));
        _store.WriteAll(all);
        return Task.CompletedTask;
    }

    public Task DeleteByProjectIdAsync(Guid projectId)
    {
        var all = _store.ReadAll();
        // Removes every row tied to the project; rows with no ProjectId are kept.
        all.RemoveAll(a => a.ProjectId == projectId);
        _store.WriteAll(all);
        return Task.CompletedTask;
    }

    public IEnumerable<SlotExtruderMaterialEntity> ReadByPrinterId(ScopedId printerId) =>
        _store.ReadAll().Where(a => a.PrinterId == printerId.Id).Where(a => JsonScopeMatch.IsSameScope(a, printerId)).ToList();

    public Task<IEnumerable<SlotExtruderMaterialEntity>> ReadByCompanyAndUserIdAsync(Guid companyId, Guid userId) =>
        Task.FromResult<IEnumerable<SlotExtruderMaterialEntity>>(
            _store.ReadAll().Where(a => a.CompanyId == companyId && a.UserId == userId && a.ProjectId == null).ToList());

    public Task<SlotExtruderMaterialEntity?> ReadByIdAsync(ScopedId id) =>
        Task.FromResult(_store.ReadAll().SingleOrDefault(a => JsonScopeMatch.IsMatch(a, id)));
}
