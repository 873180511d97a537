/*
 * Defines persistence for ExtruderC records that belong to a printer and are addressed through
 * ScopedId. Creation needs both the printer's Guid and an integer printerKey.
 */
using Aura.API.Contract;
using Aura.Monolith.Domain.Entities;

namespace Aura.Monolith.Domain.Repositories;

public interface IExtruderCRepository
{
    Task<ExtruderC> CreateAsync(ScopedId targetId, Guid printerId, int printerKey);
    Task ApplyChangesAsync(ExtruderC extruderC, ExtruderC changes);
    Task UpdateAsync(ExtruderC extruderC);
    Task UpdateAsync(IEnumerable<ExtruderC> extruderCs);
    Task DeleteAsync(ExtruderC extruderC);
    Task DeleteAsync(IEnumerable<ExtruderC> extruderCs);

    Task<IEnumerable<ExtruderC>> ReadByCompanyIdAsync(Guid companyId);
    Task<IEnumerable<ExtruderC>> ReadByCompanyAndUserIdAsync(Guid companyId, Guid userId);
    /// <summary>
    /// The only synchronous read here: it returns the sequence directly rather than a Task, so
    /// callers do not await it.
    /// </summary>
    IEnumerable<ExtruderC> ReadByPrinterId(ScopedId printerId);
    Task<ExtruderC> ReadByIdAsync(ScopedId id);
}
