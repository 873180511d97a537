/*
 * Copies a slot-extruder-material record's six ids (its own id, slot, extruder C, extruder P,
 * plastic and composite) between entity and DTO, in either direction.
 */
using Aura.Models.DTO.Settings;
using Aura.Models.Entities.Project;

namespace Aura.Models.Mappers
{
    public class SlotExtruderMaterialMapper
    {
        public SlotExtruderMaterialDTO Map(SlotExtruderMaterial slotExtruderMaterial)
        {
            return new SlotExtruderMaterialDTO(
                slotExtruderMaterial.Id,
                slotExtruderMaterial.SlotId,
                slotExtruderMaterial.ExtruderCId,
                slotExtruderMaterial.ExtruderPId,
                slotExtruderMaterial.PlasticId,
                slotExtruderMaterial.CompositeId);
        }
        /// <summary>
        /// Both directions use the same argument order, so a DTO-to-entity-to-DTO round trip keeps
        /// every id in place.
        /// </summary>
        public SlotExtruderMaterial Map(SlotExtruderMaterialDTO dto)
        {
            return new SlotExtruderMaterial(
                dto.Id,
                dto.SlotId,
                dto.ExtruderCId,
                dto.ExtruderPId,
                dto.PlasticId,
                dto.CompositeId);
        }
    }
}
