using Aura.Models.DTO.Settings;
using Aura2.SettingsDB.Settings;

namespace Aura.Model.Compat
{
    /// <summary>
    /// Printer settings for the slicing engine, built from a stored printer record.
    /// </summary>
    public class PrinterMapper : PrinterSettings
    {
        public PrinterMapper(PrinterDTO dto) : base(isTemp: true)
        {
            GUID = dto.Id;
            SettingsDtoValues.Fill(this, dto);
        }
    }

    /// <summary>
    /// Slot settings for the slicing engine, built from a stored slot record of the printer given
    /// in PrinterId.
    /// </summary>
    public class SlotMapper : SlotSettings
    {
        public SlotMapper(SlotDTO dto) : base(dto.PrinterId, true)
        {
            GUID = dto.Id;
            SettingsDtoValues.Fill(this, dto, (nameof(SlotIndex), nameof(dto.Index)), (nameof(SlotType), nameof(dto.Type)));
        }
    }
}
