/*
 * Turns a slot-extruder-material DTO into the settings type, built with Guid.Empty and true, then
 * copies the slot id, both extruder ids and both material ids.
 */
namespace Aura.Model.Compat
{
    using System;
    using Aura.Models.DTO.Settings;
    using Aura2.SettingsDB.Settings;

    public class SlotExtruderMaterialMapper : SlotExtruderMaterialSetting
    {
        public SlotExtruderMaterialMapper(SlotExtruderMaterialDTO dto) : base(Guid.Empty, true)
        {
            PrinterSlotGuid = dto.SlotId;
            ExtruderC = dto.ExtruderCId;
            Extruder = dto.ExtruderPId;
            Material = dto.PlasticId;
            MaterialM = dto.CompositeId;
        }
    }
}
