/*
 * Builds a mask rule for slicing from a mask part DTO. Priority, layer index and part id go to the
 * base constructor, and then each per-mask setting is copied from the DTO into a settings wrapper.
 * Integer and floating-point settings are wrapped in ValueMaxMin, each with its own lower limit,
 * upper limit and default. Flags, enums and the solid angle list go into ValueSimple instead. The
 * constructor reads only the DTO and the profile it is given.
 */
using Aura.Models.DTO.Project;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Settings.Profile;
using Aura2.SettingsDB.ValueGeneric;

namespace Aura.Model.Compat;

public class MaskRuleMapper : MaskRule
{
    /// <summary>
    /// Priority, layer index, profile settings and part id reach the base before any setting below
    /// is assigned, and the fifth base argument is always true here.
    /// </summary>
    public MaskRuleMapper(ProfileSettings profileSettings, MaskPartDTO dto)
        : base(dto.Priority, dto.LayerIndex, profileSettings, dto.PartId, true)
    {
        ModelName = dto.Name;
        MaskType = new ValueSimple<Aura2.Aura.Models.Enums.MaskType>(dto.MaskType);
        // Bottom and top solid layer counts both read the single DTO field
        // InfillPSolidBottomTopLayerCount, so they start equal; each allows 0 to 10000 with
        // default 3.
        InfillSBottomLayerCount = new ValueMaxMin<int>(dto.InfillPSolidBottomTopLayerCount, maxValue: 10000, minValue: 0, defaultValue: 3);
        InfillSTopLayerCount = new ValueMaxMin<int>(dto.InfillPSolidBottomTopLayerCount, maxValue: 10000, minValue: 0, defaultValue: 3);
        Inset0Count = new ValueMaxMin<int>(dto.Inset0Count, maxValue: 10000, minValue: 0, defaultValue: 1);
        InsetXPCount = new ValueMaxMin<int>(dto.InsetXPCount, maxValue: 10000, minValue: 0, defaultValue: 2);

        GenerateFiberPerimeters = new ValueSimple<bool>(dto.GenerateFiberPerimeters);
        InsetFOuterCount = new ValueMaxMin<int>(dto.InsetFOuterCount, maxValue: 10000, minValue: 0, defaultValue: 2);
        InsetFInnerCount = new ValueMaxMin<int>(dto.InsetFInnerCount, maxValue: 10000, minValue: 0, defaultValue: 2);
        InsetXPOuterWithFiberCount = new ValueMaxMin<int>(dto.InsetXPOuterWithFiberCount, maxValue: 10000, minValue: 0, defaultValue: 1);
        InsetXPInnerWithFiberCount = new ValueMaxMin<int>(dto.InsetXPInnerWithFiberCount, maxValue: 10000, minValue: 0, defaultValue: 1);

        GenerateFiberInfill = new ValueSimple<bool>(dto.GenerateFiberInfill);
        InfillFType = new ValueSimple<Aura2.Aura.Models.Enums.FiberInfillType>(dto.InfillFType);

        // Fiber infill densities use a 0 to 100 range and fill or rib angles use 0 to 180, except
        // where narrower limits are given below.
        InfillFRhombicFillDensity = new ValueMaxMin<int>(dto.InfillFRhombicFillDensity, minValue: 0, maxValue: 100, defaultValue: 30);
        InfillFRhombicFirstRibAngle = new ValueMaxMin<int>(dto.InfillFRhombicFirstRibAngle, minValue: 0, maxValue: 180, defaultValue: 0);
        InfillFRhombicSecondRibAngle = new ValueMaxMin<int>(dto.InfillFRhombicSecondRibAngle, minValue: 0, maxValue: 180, defaultValue: 90);

        InfillFAnisogridFillDensity = new ValueMaxMin<int>(dto.InfillFAnisogridFillDensity, minValue: 0, maxValue: 100, defaultValue: 30);
        InfillFAnisogridFillAngle = new ValueMaxMin<int>(dto.InfillFAnisogridFillAngle, minValue: 0, maxValue: 180, defaultValue: 0);
        // Ribs angle limits are 5 to 170 rather than the 0 to 180 used for fill angles, with
        // default 30.
        InfillFAnisogridRibsAngle = new ValueMaxMin<int>(dto.InfillFAnisogridRibsAngle, minValue: 5, maxValue: 170, defaultValue: 30);

        InfillFIsogridFillDensity = new ValueMaxMin<int>(dto.InfillFIsogridFillDensity, minValue: 0, maxValue: 100, defaultValue: 30);
        InfillFIsogridFillAngle = new ValueMaxMin<int>(dto.InfillFIsogridFillAngle, minValue: 0, maxValue: 180, defaultValue: 0);

        // Tetragrid density tops out at 80, below the 100 allowed for the other fiber infill
        // densities.
        InfillFTetragridFillDensity = new ValueMaxMin<int>(dto.InfillFTetragridFillDensity, minValue: 0, maxValue: 80, defaultValue: 30);
        InfillFTetragridFillAngle = new ValueMaxMin<int>(dto.InfillFTetragridFillAngle, minValue: 0, maxValue: 180, defaultValue: 0);
        InfillFTetragridRibsAngle = new ValueMaxMin<int>(dto.InfillFTetragridRibsAngle, minValue: 5, maxValue: 170, defaultValue: 30);
        // Side angle has the narrowest range of the fiber settings, 10 to 89, with default 60.
        InfillFTetragridSideAngle = new ValueMaxMin<int>(dto.InfillFTetragridSideAngle, minValue: 10, maxValue: 89, defaultValue: 60);

        // The solid angle list is kept as a raw string with no range or default.
        InfillFSolidAngleList = new ValueSimple<string>(dto.InfillFSolidAngleList);

        InfillPCellularFillDensity = new ValueMaxMin<int>(dto.InfillPCellularFillDensity, minValue: 0, maxValue: 100, defaultValue: 50);
        InfillPCellularMultiLineCount = new ValueMaxMin<int>(dto.InfillPCellularMultiLineCount, minValue: 1, maxValue: 10, defaultValue: 1);
        InfillPCellularAnchorLengthMM = new ValueMaxMin<double>(dto.InfillPCellularAnchorLengthMM, minValue: 0, maxValue: 1000, defaultValue: 2);
        InfillPCellularAnchorMaximumLengthMM = new ValueMaxMin<double>(dto.InfillPCellularAnchorMaximumLengthMM, minValue: 0, maxValue: 1000, defaultValue: 20);

        InfillPCellularFillType = new ValueSimple<Aura2.Aura.Models.Enums.InfillType>(dto.InfillPCellularFillType);
        InfillPCellularFillAngle = new ValueMaxMin<double>(dto.InfillPCellularFillAngle, minValue: 0, maxValue: 360, defaultValue: 0);
        // Angle step is the only setting here that accepts negative values, from -360 to 360; the
        // fill angle itself stays within 0 to 360.
        InfillPCellularFillAngleStep = new ValueMaxMin<double>(dto.InfillPCellularFillAngleStep, minValue: -360, maxValue: 360, defaultValue: 0);
    }
}
