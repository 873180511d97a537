/*
 * Builds an ExtruderPSettings from an ExtruderPDTO in its constructor. The id and printer id are
 * copied, and each field is wrapped with its ...Over pair; numeric fields also get bounds and an
 * optional default.
 */
using Aura.Models.DTO.Settings;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.ValueGeneric;

namespace Aura.Model.Compat
{
    public class ExtruderPMapper : ExtruderPSettings
    {
        public ExtruderPMapper(ExtruderPDTO dto) :
            base(dto.PrinterId, true)
        {
            GUID = dto.Id;
            ParentGUID = dto.PrinterId;
            Name = new ValueSimple<string>(dto.Name, dto.NameOver);
            OffsetX = new ValueMaxMin<double>(dto.OffsetX, dto.OffsetXOver, maxValue: 10000, minValue: -10000);
            OffsetY = new ValueMaxMin<double>(dto.OffsetY, dto.OffsetYOver, maxValue: 10000, minValue: -10000);
            OffsetZ = new ValueMaxMin<double>(dto.OffsetZ, dto.OffsetZOver, maxValue: 10000, minValue: -10000);
            NozzleDiameter = new ValueMaxMin<double>(dto.NozzleDiameter, dto.NozzleDiameterOver, maxValue: 4, minValue: .1, defaultValue: .4);
            // Heat-up speed has the same 0.1 to 100 bounds as in ExtruderCMapper but defaults to
            // 0.8 instead of 1.
            HeatupSpeed = new ValueMaxMin<double>(dto.HeatupSpeed, dto.HeatupSpeedOver, maxValue: 100, minValue: .1, defaultValue: .8);
            // RetractBeforeWipePercent is passed alone, with neither an ...Over value nor bounds.
            RetractBeforeWipePercent = new ValueSimple<double>(dto.RetractBeforeWipePercent);
            HasFan = new ValueSimple<bool>(dto.HasFan, dto.HasFanOver);
            FanIndex = new ValueMaxMin<int>(dto.FanIndex, dto.FanIndexOver, maxValue: 255, minValue: 0);
        }
    }
}
