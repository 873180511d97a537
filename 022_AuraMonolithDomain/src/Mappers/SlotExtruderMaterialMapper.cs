using Aura.Models.DTO.Settings;
using Aura.Monolith.Domain.Entitites;

namespace Aura.Monolith.Domain.Mappers
{
    /// <summary>
    /// The shared slot-material mapping, plus the stored slot material and its DTO with scope.
    /// </summary>
    public class SlotExtruderMaterialMapper : Aura.Models.Mappers.SlotExtruderMaterialMapper
    {
        public virtual SlotExtruderMaterialEntityDTO Map(SlotExtruderMaterialEntity entity)
        {
            return new SlotExtruderMaterialEntityDTO(entity.Id, entity.CompanyId, entity.UserId, entity.ProjectId,
                entity.SlotId, entity.ExtruderCId, entity.ExtruderPId, entity.PlasticId, entity.CompositeId, entity.PrinterId);
        }

        public virtual SlotExtruderMaterialEntity Map(SlotExtruderMaterialEntityDTO dto)
        {
            return new SlotExtruderMaterialEntity(dto.Id, dto.CompanyId ?? Guid.Empty, dto.UserId, dto.ProjectId,
                dto.SlotId, dto.PrinterId, 0, dto.CompositeId, dto.ExtruderCId, dto.ExtruderPId, dto.PlasticId);
        }
    }
}
