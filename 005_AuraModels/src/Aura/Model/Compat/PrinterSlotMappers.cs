using Aura.Models.DTO.Settings;
using Aura2.SettingsDB.Settings;

namespace Aura.Model.Compat
{
    /// <summary>
    /// Printer settings for the slicing engine, built from a stored printer record: built with its
    /// defaults (a temporary record starts without values, which SetValues cannot bind), then
    /// marked temporary.
    /// </summary>
    public class PrinterMapper : PrinterSettings
    {
        public PrinterMapper(PrinterDTO dto) : base(isTemp: false)
        {
            IsTemp = true;
            GUID = dto.Id;
            SettingsDtoValues.Fill(this, dto);
        }
    }

    /// <summary>
    /// Slot settings for the slicing engine, built from a stored slot record of the printer given
    /// in PrinterId, built with its defaults and then marked temporary as the printer is.
    /// </summary>
    public class SlotMapper : SlotSettings
    {
        public SlotMapper(SlotDTO dto) : base(dto.PrinterId, false)
        {
            IsTemp = true;
            GUID = dto.Id;
            SettingsDtoValues.Fill(this, dto, (nameof(SlotIndex), nameof(dto.Index)), (nameof(SlotType), nameof(dto.Type)));
        }
    }
}
