/*
 * Maps slots between entity and DTO. Entity-to-DTO fills three Guid? arguments with null and the
 * sixth with 0, while the reverse reads only the six shared values, so those positions never
 * survive a round trip.
 */
using Aura.Models.DTO.Settings;
using Aura.Models.Entities;
using System;

namespace Aura.Models.Mappers
{
    public class SlotMapper
    {
        public virtual SlotDTO Map(Slot slot)
        {
            return new SlotDTO(slot.Id, default(Guid?), default(Guid?), default(Guid?), slot.PrinterId, 0, slot.Index, slot.IndexOver, slot.Type, slot.TypeOver);
        }
        public virtual Slot Map(SlotDTO dto)
        {
            return new Slot(dto.Id, dto.PrinterId, dto.Index, dto.IndexOver, dto.Type, dto.TypeOver);
        }
    }
}
