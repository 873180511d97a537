/*
 * Builds an ExtruderCSettings from an ExtruderCDTO in its constructor and ties the extruder to its
 * printer through dto.PrinterId. Each DTO field is wrapped with its ...Over pair, and numeric
 * fields also get a minimum, a maximum and an optional default.
 */
using Aura.Models.DTO.Settings;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.ValueGeneric;

namespace Aura.Model.Compat
{
    public class ExtruderCMapper : ExtruderCSettings
    {
        public ExtruderCMapper(ExtruderCDTO dto)
            : base(dto.PrinterId, true)
        {
            GUID = dto.Id;
            // The printer id goes both to the base constructor and to ParentGUID, so both refer to
            // the same printer.
            ParentGUID = dto.PrinterId;
            Name = new ValueSimple<string>(dto.Name, dto.NameOver);
            // The X, Y and Z offsets are bounded from -10000 to 10000. Like FanIndex below, they
            // pass no default, unlike the other numeric fields.
            OffsetX = new ValueMaxMin<double>(dto.OffsetX, dto.OffsetXOver, maxValue:10000, minValue:-10000);
            OffsetY = new ValueMaxMin<double>(dto.OffsetY, dto.OffsetYOver, maxValue:10000, minValue:-10000);
            OffsetZ = new ValueMaxMin<double>(dto.OffsetZ, dto.OffsetZOver, maxValue:10000, minValue:-10000);
            CutDistance = new ValueMaxMin<double>(dto.CutDistance, dto.CutDistanceOver, maxValue:1000, minValue:1, defaultValue:40);
            FiberRestartLength = new ValueMaxMin<double>(dto.FiberRestartLength, dto.FiberRestartLengthOver, maxValue:1000, minValue:0, defaultValue: 42);
            HeatupSpeed = new ValueMaxMin<double>(dto.HeatupSpeed, dto.HeatupSpeedOver, maxValue:100, minValue:.1, defaultValue: 1);
            FanIndex = new ValueMaxMin<int>(dto.FanIndex, dto.FanIndexOver, maxValue:255, minValue:0);
            HasFan = new ValueSimple<bool>(dto.HasFan, dto.HasFanOver);
            CutCode = new ValueSimple<string>(dto.CutCode, dto.CutCodeOver);
            NozzleContactRadius = new ValueMaxMin<double>(dto.NozzleContactRadius, dto.NozzleContactRadiusOver, maxValue:10, minValue:0, defaultValue: 1.2);
            NozzleContactRadiusExtended = new ValueMaxMin<double>(dto.NozzleContactRadiusExtended, dto.NozzleContactRadiusExtendedOver, maxValue:10, minValue:0, defaultValue: 1.2);
        }
    }
}
