/*
 * Defines persistence for ExtruderP records tied to a printer. Its member set mirrors the
 * ExtruderC contract, including creation from a target scope, printer Guid and integer printerKey.
 */
using Aura.API.Contract;
using Aura.Monolith.Domain.Entities;

namespace Aura.Monolith.Domain.Repositories;

public interface IExtruderPRepository
{
    Task<ExtruderP> CreateAsync(ScopedId targetId, Guid printerId, int printerKey);
    Task ApplyChangesAsync(ExtruderP extruderP, ExtruderP changes);
    Task UpdateAsync(ExtruderP extruderP);
    Task UpdateAsync(IEnumerable<ExtruderP> extruderPs);
    Task DeleteAsync(ExtruderP extruderP);
    Task DeleteAsync(IEnumerable<ExtruderP> extruderPs);

    Task<IEnumerable<ExtruderP>> ReadByCompanyIdAsync(Guid companyId);
    Task<IEnumerable<ExtruderP>> ReadByCompanyAndUserIdAsync(Guid companyId, Guid userId);
    /// <summary>
    /// Unlike the other reads, this one is synchronous, and it looks up by the printer's ScopedId
    /// rather than by a company Guid.
    /// </summary>
    IEnumerable<ExtruderP> ReadByPrinterId(ScopedId printerId);
    Task<ExtruderP> ReadByIdAsync(ScopedId id);
}
