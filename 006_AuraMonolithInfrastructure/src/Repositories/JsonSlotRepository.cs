/*
 * Keeps slot entities in one list that is read and rewritten whole through a JSON table store
 * named "Slots". Each operation reads every item, changes the list in memory and writes the full
 * list back, so nothing is cached between calls. Records are matched by the four-part identity of
 * Id, CompanyId, UserId and ProjectId. Key is a separate integer set to one above the current
 * maximum, and every task completes synchronously.
 */
using Aura.API.Contract;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Infrastructure.JsonStorage;

namespace Aura.Monolith.Infrastructure.Repositories;

public class JsonSlotRepository : ISlotRepository
{
	private readonly JsonTableStore<Domain.Entities.Slot> _store;

	public JsonSlotRepository(JsonStoragePathResolver pathResolver)
	{
		_store = new JsonTableStore<Domain.Entities.Slot>(pathResolver, "Slots");
	}

	public Task<Domain.Entities.Slot> CreateAsync(ScopedId targetId, Guid printerId, int index, int printerKey)
	{
		var entity = Domain.Entities.Slot.Create(targetId, printerId, index, printerKey);
		var items = _store.ReadAll();
		// The key is the highest existing key plus one, not the count: with keys 1, 2 and 5 the
		// new slot gets 6, and an empty list starts at 1.
		entity.Key = items.Count == 0 ? 1 : items.Max(a => a.Key) + 1;
		items.Add(entity);
		_store.WriteAll(items);
		return Task.FromResult(entity);
	}

	public Task ApplyChangesAsync(Domain.Entities.Slot slot, Domain.Entities.Slot changes)
	{
		var items = _store.ReadAll();
		// The same Id under another company, user or project counts as a different record.
		var index = items.FindIndex(a => a.Id == slot.Id
			&& a.CompanyId == slot.CompanyId
			&& a.UserId == slot.UserId
			&& a.ProjectId == slot.ProjectId);
		if (index >= 0)
		{
			// A non-positive Key on the replacement keeps the stored key, so callers need not
			// carry it over.
			if (changes.Key <= 0)
			{
				changes.Key = items[index].Key;
			}
			items[index] = changes;
			_store.WriteAll(items);
		}
		// When nothing matches, no write happens and the call still succeeds.
		return Task.CompletedTask;
	}

	public Task UpdateAsync(Domain.Entities.Slot slot)
	{
		var items = _store.ReadAll();
		var index = items.FindIndex(a => a.Id == slot.Id
			&& a.CompanyId == slot.CompanyId
			&& a.UserId == slot.UserId
			&& a.ProjectId == slot.ProjectId);
		if (index >= 0)
		{
			if (slot.Key <= 0)
			{
				slot.Key = items[index].Key;
			}
			items[index] = slot;
		}
		else
		{
			// An unmatched slot is inserted, taking the next key if it has none.
			if (slot.Key <= 0)
			{
				slot.Key = items.Count == 0 ? 1 : items.Max(a => a.Key) + 1;
			}
			items.Add(slot);
		}
		_store.WriteAll(items);
		return Task.CompletedTask;
	}

	public async Task UpdateAsync(IEnumerable<Domain.Entities.Slot> slots)
	{
		// Each slot costs a full read and write, in the order given.
		foreach (var slot in slots)
		{
			await UpdateAsync(slot);
		}
	}

	public Task DeleteAsync(Domain.Entities.Slot slot)
	{
		var items = _store.ReadAll();
		items.RemoveAll(a => a.Id == slot.Id
			&& a.CompanyId == slot.CompanyId
			&& a.UserId == slot.UserId
			&& a.ProjectId == slot.ProjectId);
		_store.WriteAll(items);
		return Task.CompletedTask;
	}

	public Task DeleteAsync(IEnumerable<Domain.Entities.Slot> slots)
	{
		// Duplicate identities collapse in the set, and each stored item costs one hash lookup.
		var keys = slots
			.Select(a => (a.Id, a.CompanyId, a.UserId, a.ProjectId))
			.ToHashSet();
		var items = _store.ReadAll();
		items.RemoveAll(a => keys.Contains((a.Id, a.CompanyId, a.UserId, a.ProjectId)));
		_store.WriteAll(items);
		return Task.CompletedTask;
	}

	public Task<IEnumerable<Domain.Entities.Slot>> ReadByCompanyIdAsync(Guid companyId)
	{
		// Only slots without a project are returned.
		return Task.FromResult<IEnumerable<Domain.Entities.Slot>>(_store.ReadAll()
			.Where(a => a.CompanyId == companyId)
			.Where(a => !a.ProjectId.HasValue)
			.ToList());
	}

	public Task<IEnumerable<Domain.Entities.Slot>> ReadByCompanyAndUserIdAsync(Guid companyId, Guid userId)
	{
		return Task.FromResult<IEnumerable<Domain.Entities.Slot>>(_store.ReadAll()
			.Where(a => a.CompanyId == companyId)
			.Where(a => a.UserId == userId)
			.Where(a => !a.ProjectId.HasValue)
			.ToList());
	}

	public IEnumerable<Domain.Entities.Slot> ReadByPrinterId(ScopedId printerId)
	{
		return _store.ReadAll()
			.Where(a => a.PrinterId == printerId.Id)
			.Where(a => a.CompanyId == printerId.CompanyId
				&& a.UserId == printerId.UserId
				&& a.ProjectId == printerId.ProjectId)
			.ToList();
	}

	public Task<Domain.Entities.Slot> ReadByIdAsync(ScopedId id)
	{
		// This throws if several records match and yields null when none do.
		return Task.FromResult(_store.ReadAll().SingleOrDefault(a => a.Id == id.Id
			&& a.CompanyId == id.CompanyId
			&& a.UserId == id.UserId
			&& a.ProjectId == id.ProjectId)!);
	}
}
