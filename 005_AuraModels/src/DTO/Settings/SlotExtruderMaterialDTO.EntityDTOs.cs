/*
 * Immutable positional records carry one slot's extruder, material and printer links as Guid IDs,
 * plus a list wrapper for batches.
 */
using System;
using System.Collections.Generic;

namespace Aura.Models.DTO.Settings
{
    /// <summary>
    /// Only Id and SlotId are non-nullable; every other reference may be null.
    /// </summary>
    public record SlotExtruderMaterialEntityDTO(Guid Id, Guid? CompanyId, Guid? UserId, Guid? ProjectId, Guid SlotId, Guid? ExtruderCId, Guid? ExtruderPId, Guid? PlasticId, Guid? CompositeId, Guid? PrinterId);

    public record SlotExtruderMaterialDTOs(List<SlotExtruderMaterialEntityDTO> Items);
}
