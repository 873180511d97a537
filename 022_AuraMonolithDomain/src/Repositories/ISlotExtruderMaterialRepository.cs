/*
 * Defines persistence for slot extruder material entities. Creation only exists in bulk and
 * returns no entities, so callers keep the instances they passed in. Records can be deleted one at
 * a time, in a batch, or all at once for a project.
 */
using Aura.API.Contract;
using Aura.Monolith.Domain.Entitites;

namespace Aura.Monolith.Domain.Repositories;

public interface ISlotExtruderMaterialRepository
{
    Task ApplyChangesAsync(SlotExtruderMaterialEntity slotExtruderMaterial, SlotExtruderMaterialEntity changes);
    Task CreateAsync(IEnumerable<SlotExtruderMaterialEntity> slotExtruderMaterials);
    Task UpdateAsync(SlotExtruderMaterialEntity slotExtruderMaterial);
    Task UpdateAsync(IEnumerable<SlotExtruderMaterialEntity> slotExtruderMaterials);
    Task DeleteAsync(SlotExtruderMaterialEntity slotExtruderMaterial);
    Task DeleteAsync(IEnumerable<SlotExtruderMaterialEntity> slotExtruderMaterials);
    /// <summary>
    /// Removes by project id alone, without the caller loading the entities first.
    /// </summary>
    Task DeleteByProjectIdAsync(Guid projectId);
    /// <summary>
    /// Synchronous lookup by the printer's ScopedId; the result is not a Task and is not awaited.
    /// </summary>
    IEnumerable<SlotExtruderMaterialEntity> ReadByPrinterId(ScopedId printerId);
    Task<IEnumerable<SlotExtruderMaterialEntity>> ReadByCompanyAndUserIdAsync(Guid companyId, Guid userId);
    Task<SlotExtruderMaterialEntity> ReadByIdAsync(ScopedId id);
}
