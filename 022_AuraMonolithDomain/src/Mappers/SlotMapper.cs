using Aura.Models.DTO.Settings;
using Aura.Monolith.Domain.Entities;

namespace Aura.Monolith.Domain.Mappers
{
    /// <summary>
    /// The shared slot mapping with the stored slot's scope and printer key, which the shared
    /// model does not hold.
    /// </summary>
    public class SlotMapper : Aura.Models.Mappers.SlotMapper
    {
        public virtual SlotDTO Map(Slot slot)
        {
            return new SlotDTO(slot.Id, slot.CompanyId, slot.UserId, slot.ProjectId, slot.PrinterId, slot.PrinterKey,
                slot.Index, slot.IndexOver, slot.Type, slot.TypeOver);
        }

        public new virtual Slot Map(SlotDTO dto)
        {
            return new Slot(dto.Id, dto.CompanyId ?? Guid.Empty, dto.UserId, dto.ProjectId, dto.PrinterId, dto.PrinterKey,
                dto.Index, dto.IndexOver, dto.Type, dto.TypeOver);
        }
    }
}
