/*
 * Declares storage operations for Slot entities: creation from a scoped target, printer id, index
 * and printer key, plus update, delete and lookup by company, user, printer or id.
 */
using Aura.API.Contract;
using Aura.Monolith.Domain.Entities;

namespace Aura.Monolith.Domain.Repositories;

public interface ISlotRepository
{
    Task<Slot> CreateAsync(ScopedId targetId, Guid printerId, int index, int printerKey);
    Task ApplyChangesAsync(Slot slot, Slot changes);

    Task UpdateAsync(Slot slot);
    Task UpdateAsync(IEnumerable<Slot> slots);

    Task DeleteAsync(Slot slot);
    Task DeleteAsync(IEnumerable<Slot> slots);

    Task<IEnumerable<Slot>> ReadByCompanyIdAsync(Guid companyId);
    Task<IEnumerable<Slot>> ReadByCompanyAndUserIdAsync(Guid companyId, Guid userId);
    /// <summary>
    /// The only synchronous read here, returning the sequence directly rather than a Task.
    /// </summary>
    IEnumerable<Slot> ReadByPrinterId(ScopedId printerId);
    Task<Slot> ReadByIdAsync(ScopedId id);
}
