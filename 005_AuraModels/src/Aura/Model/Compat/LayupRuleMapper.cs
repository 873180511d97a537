/*
 * Builds a LayupRule for one part from a LayupRuleDTO and the profile settings it belongs to.
 * Layer index, start and end heights and priority are copied as raw values. The inset counts,
 * fiber switches and infill pattern settings are wrapped in ValueSimple or ValueMaxMin. Unlike the
 * extruder and composite mappers, no field here passes an ...Over value, so each wrapper receives
 * only the DTO value plus any bounds and default.
 */
using Aura2.Aura.Models.Enums;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Settings.Profile;
using Aura2.SettingsDB.ValueGeneric;
using System.ComponentModel.DataAnnotations;
using Aura.Models.DTO.Project;

namespace Aura.Model.Compat
{
    public class LayupRuleMapper : LayupRule
    {
        public LayupRuleMapper(ProfileSettings profileSettings, LayupRuleDTO dto) :
            base(profileSettings, dto.PartId, true)
        {
            // These four values are assigned directly with no wrapper, so no bounds or defaults
            // apply to them.
            LayerIndex = dto.LayerIndex;
            StartHeightMM = dto.StartHeightMM;
            EndHeightMM = dto.EndHeightMM;
            Priority = dto.Priority;
            // Inset counts range from 0 to 10000, so a count of 0 is accepted. Inset0Count
            // defaults to 1, InsetXPCount to 2, and the ...WithFiber counts below to 1.
            Inset0Count = new ValueMaxMin<int>(dto.Inset0Count, minValue: 0, maxValue: 10000, defaultValue: 1);
            InsetXPCount = new ValueMaxMin<int>(dto.InsetXPCount, minValue: 0, maxValue: 10000, defaultValue: 2);
            GenerateFiberPerimeters = new ValueSimple<bool>(dto.GenerateFiberPerimeters);
            InsetFOuterCount = new ValueMaxMin<int>(dto.InsetFOuterCount, minValue: 0, maxValue: 10000, defaultValue: 2);
            InsetFInnerCount = new ValueMaxMin<int>(dto.InsetFInnerCount, minValue: 0, maxValue: 10000, defaultValue: 2);
            InsetXPOuterWithFiberCount = new ValueMaxMin<int>(dto.InsetXPOuterWithFiberCount, minValue: 0, maxValue: 10000, defaultValue: 1);
            InsetXPInnerWithFiberCount = new ValueMaxMin<int>(dto.InsetXPInnerWithFiberCount, minValue: 0, maxValue: 10000, defaultValue: 1);
            GenerateFiberInfill = new ValueSimple<bool>(dto.GenerateFiberInfill);
            InfillFType = new ValueSimple<FiberInfillType>(dto.InfillFType);
            //PATTERN
            //F
            InfillFRhombicFillDensity = new ValueMaxMin<int>(dto.InfillFRhombicFillDensity, minValue: 0, maxValue: 80, defaultValue: 30);
            // Every fiber pattern's fill density is bounded from 0 to 80 with a default of 30. The
            // fill angles and rhombic rib angles are bounded from 0 to 180.
            InfillFRhombicFirstRibAngle = new ValueMaxMin<int>(dto.InfillFRhombicFirstRibAngle, minValue: 0, maxValue: 180, defaultValue: 0);
            InfillFRhombicSecondRibAngle = new ValueMaxMin<int>(dto.InfillFRhombicSecondRibAngle, minValue: 0, maxValue: 180, defaultValue: 90);
            InfillFAnisogridFillDensity = new ValueMaxMin<int>(dto.InfillFAnisogridFillDensity, minValue: 0, maxValue: 80, defaultValue: 30);
            InfillFAnisogridFillAngle = new ValueMaxMin<int>(dto.InfillFAnisogridFillAngle, minValue: 0, maxValue: 180, defaultValue: 0);
            // Ribs angles use the narrower range of 5 to 170 with a default of 30, so 0 or 180
            // falls outside the range.
            InfillFAnisogridRibsAngle = new ValueMaxMin<int>(dto.InfillFAnisogridRibsAngle, minValue: 5, maxValue: 170, defaultValue: 30);
            InfillFIsogridFillDensity = new ValueMaxMin<int>(dto.InfillFIsogridFillDensity, minValue: 0, maxValue: 80, defaultValue: 30);
            InfillFIsogridFillAngle = new ValueMaxMin<int>(dto.InfillFIsogridFillAngle, minValue: 0, maxValue: 180, defaultValue: 0);
            InfillFTetragridFillDensity = new ValueMaxMin<int>(dto.InfillFTetragridFillDensity, minValue: 0, maxValue: 80, defaultValue: 30);
            InfillFTetragridFillAngle = new ValueMaxMin<int>(dto.InfillFTetragridFillAngle, minValue: 0, maxValue: 180, defaultValue: 0);
            InfillFTetragridRibsAngle = new ValueMaxMin<int>(dto.InfillFTetragridRibsAngle, minValue: 5, maxValue: 170, defaultValue: 30);
            // The tetragrid side angle is bounded from 10 to 89, with a default of 60.
            InfillFTetragridSideAngle = new ValueMaxMin<int>(dto.InfillFTetragridSideAngle, minValue: 10, maxValue: 89, defaultValue: 60);
            // The solid angle list is kept as a single string, with no parsing or bounds applied
            // here.
            InfillFSolidAngleList = new ValueSimple<string>(dto.InfillFSolidAngleList);
            //P
            InfillPCellularFillDensity = new ValueMaxMin<int>(dto.InfillPCellularFillDensity, minValue: 0, maxValue: 100, defaultValue: 50);
            // The multi-line count is bounded from 1 to 10 with a default of 1, so a count of zero
            // is below the range.
            InfillPCellularMultiLineCount = new ValueMaxMin<int>(dto.InfillPCellularMultiLineCount, minValue: 1, maxValue: 10, defaultValue: 1);
            InfillPCellularAnchorLengthMM = new ValueMaxMin<double>(dto.InfillPCellularAnchorLengthMM, minValue: 0, maxValue: 1000, defaultValue: 2);
            InfillPCellularAnchorMaximumLengthMM = new ValueMaxMin<double>(dto.InfillPCellularAnchorMaximumLengthMM, minValue: 0, maxValue: 1000, defaultValue: 20);
            InfillPCellularFillType = new ValueSimple<InfillType>(dto.InfillPCellularFillType);
            InfillPCellularFillAngle = new ValueMaxMin<double>(dto.InfillPCellularFillAngle, minValue: 0, maxValue: 360, defaultValue: 0);
            // The angle step may be negative, from -360 to 360, while the fill angle itself stays
            // between 0 and 360.
            InfillPCellularFillAngleStep = new ValueMaxMin<double>(dto.InfillPCellularFillAngleStep, minValue: -360, maxValue: 360, defaultValue: 0);
        }

    }
}
