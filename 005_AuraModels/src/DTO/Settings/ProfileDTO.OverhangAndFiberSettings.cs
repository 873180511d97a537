namespace Aura.Models.DTO.Settings;

using System.Text.Json.Serialization;
using Aura2.Aura.Models;
using Aura2.Aura.Models.Enums;

/// <DTO>
/// Represents the configuration settings for a 3D printing profile.
/// </DTO>
public partial record ProfileDTO
{
    /// <summary>
    /// Gets a value indicating whether to generate overhang inset overs wall over area. This property is nullable.
    /// </summary>
    public bool? GenerateOverhangInsetsOver { get; init; }
    
    /// <summary>
    /// Gets the p flow multiplier for the overhang inset.
    /// </summary>
    public double OverhangInsetPFlowMultiplier { get; init; }
    
    /// <summary>
    /// Gets the multiplier for the overhang inset p flow.
    /// </summary>
    public double? OverhangInsetPFlowMultiplierOver { get; init; }
    
    /// <summary>
    /// Gets the p speed of the overhang inset.
    /// </summary>
    public int OverhangInsetPSpeed { get; init; }
    
    /// <summary>
    /// Gets the p speed of the overhang inset.
    /// </summary>
    public int? OverhangInsetPSpeedOver { get; init; }

    //OVERHANG INFILL
    
    /// <summary>
    /// Gets a value indicating whether to generate overhang infill.
    /// </summary>
    public bool GenerateOverhangInfill { get; init; }

    /// <summary>
    /// Gets a value indicating whether to generate overhang infill. This property is nullable.
    /// </summary>
    public bool? GenerateOverhangInfillOver { get; init; }

    /// <summary>
    /// Gets the temperature shift for the overhang infill.
    /// </summary>
    public int OverhangInfillTemperatureShift { get; init; }

    /// <summary>
    /// Gets the temperature shift for the overhang infill.
    /// </summary>
    public int? OverhangInfillTemperatureShiftOver { get; init; }

    /// <summary>
    /// Gets the P Extrusion Mult. of the overhang infill.
    /// </summary>
    public double OverhangInfillPExtrusionMult { get; init; }

    /// <summary>
    /// Gets the P Extrusion Mult. of the overhang infill.
    /// </summary>
    public double? OverhangInfillPExtrusionMultOver { get; init; }

    /// <summary>
    /// Gets the P speed of the overhang infill.
    /// </summary>
    public int OverhangInfillPSpeed { get; init; }
    
    /// <summary>
    /// Gets the P speed of the overhang infill.
    /// </summary>
    public int? OverhangInfillPSpeedOver { get; init; }

    /// <summary>
    /// Gets the P fan speed of the overhang infill.
    /// </summary>
    public int OverhangInfillPFanSpeed { get; init; }

    /// <summary>
    /// Gets the P fan speed of the overhang infill.
    /// </summary>
    public int? OverhangInfillPFanSpeedOver { get; init; }

    /// <summary>
    /// Gets a value indicating whether P override fan speed is enabled for the overhang infill.
    /// </summary>
    public bool OverhangInfillPOverrideFanSpeed { get; init; }

    /// <summary>
    /// Gets a value indicating whether P override fan speed is enabled for the overhang infill. This property is nullable.
    /// </summary>
    public bool? OverhangInfillPOverrideFanSpeedOver { get; init; }
    
    // INSET X

    /// <summary>
    /// Gets the P extrusion mult.
    /// </summary>
    public double InsetXPExtrusionMultP { get; init; }

    /// <summary>
    /// Gets the P extrusion mult.
    /// </summary>
    public double? InsetXPExtrusionMultPOver { get; init; }

    /// <summary>
    /// Gets the width coefficient of the inset X.
    /// </summary>
    public double InsetXPEWCoeff { get; init; }

    /// <summary>
    /// Gets the width coefficient of the inset X.
    /// </summary>
    public double? InsetXPEWCoeffOver { get; init; }

    /// <summary>
    /// Gets the count of insets created on the pattern seam to optimize angles.
    /// </summary>
    public int InsetXPCount { get; init; }

    /// <summary>
    /// Gets the count of insets created on the pattern seam to optimize angles.
    /// </summary>
    public int? InsetXPCountOver { get; init; }

    /// <summary>
    /// Gets the speed of the inset X.
    /// </summary>
    public int InsetXPSpeed { get; init; }

    /// <summary>
    /// Gets the speed of the inset X.
    /// </summary>
    public int? InsetXPSpeedOver { get; init; }
    
    //FIBER

    /// <summary>
    /// Gets a value indicating whether fiber is allowed to be generated.
    /// </summary>
    public bool AllowGenerateFiber { get; init; }
    
    /// <summary>
    /// Gets a value indicating whether to move Z up after cut, relevant if rod rotates too fast.
    /// </summary>
    public bool FiberDoZHopAfterCut { get; init; }

    /// <summary>
    /// Gets a value indicating whether to move Z up after cut, relevant if rod rotates too fast.
    /// </summary>
    public bool? FiberDoZHopAfterCutOver { get; init; }

    /// <summary>
    /// Gets the print order of the fiber.
    /// </summary>
    public FiberPrintOrder FiberPrintOrder { get; init; }

    /// <summary>
    /// Gets the print order of the fiber.
    /// </summary>
    public FiberPrintOrder? FiberPrintOrderOver { get; init; }

    /// <summary>
    /// Gets the maximum speed at the start of fiber printing.
    /// </summary>
    public int FiberStartMaxSpeed { get; init; }

    /// <summary>
    /// Gets the maximum speed at the start of fiber printing.
    /// </summary>
    public int? FiberStartMaxSpeedOver { get; init; }

    /// <summary>
    /// Gets the minimum speed at the start of fiber printing.
    /// </summary>
    public int FiberStartMinSpeed { get; init; }

    /// <summary>
    /// Gets the minimum speed at the start of fiber printing.
    /// </summary>
    public int? FiberStartMinSpeedOver { get; init; }

    /// <summary>
    /// Gets the minimum limit speed at the start of fiber printing.
    /// </summary>
    public int FiberStartMinLimitSpeed { get; init; }

    /// <summary>
    /// Gets the minimum limit speed at the start of fiber printing.
    /// </summary>
    public int? FiberStartMinLimitSpeedOver { get; init; }

    /// <summary>
    /// Gets the maximum speed during normal fiber printing.
    /// </summary>
    public int FiberNormalMaxSpeed { get; init; }

    /// <summary>
    /// Gets the maximum speed during normal fiber printing.
    /// </summary>
    public int? FiberNormalMaxSpeedOver { get; init; }

    /// <summary>
    /// Gets the minimum speed during normal fiber printing.
    /// </summary>
    public int FiberNormalMinSpeed { get; init; }
    
    /// <summary>
    /// Gets the minimum speed during normal fiber printing.
    /// </summary>
    public int? FiberNormalMinSpeedOver { get; init; }

    /// <summary>
    /// Gets the minimum limit speed during normal fiber printing.
    /// </summary>
    public int FiberNormalMinLimitSpeed { get; init; }

    /// <summary>
    /// Gets the minimum limit speed during normal fiber printing.
    /// </summary>
    public int? FiberNormalMinLimitSpeedOver { get; init; }

    /// <summary>
    /// Gets the maximum speed at the end of fiber printing.
    /// </summary>
    public int FiberFinishMaxSpeed { get; init; }

    /// <summary>
    /// Gets the maximum speed at the end of fiber printing.
    /// </summary>
    public int? FiberFinishMaxSpeedOver { get; init; }

    /// <summary>
    /// Gets the minimum speed at the end of fiber printing.
    /// </summary>
    public int FiberFinishMinSpeed { get; init; }

    /// <summary>
    /// Gets the minimum speed at the end of fiber printing.
    /// </summary>
    public int? FiberFinishMinSpeedOver { get; init; }

    /// <summary>
    /// Gets the minimum limit speed at the end of fiber printing.
    /// </summary>
    public int FiberFinishMinLimitSpeed { get; init; }

    /// <summary>
    /// Gets the minimum limit speed at the end of fiber printing.
    /// </summary>
    public int? FiberFinishMinLimitSpeedOver { get; init; }

    /// <summary>
    /// Gets a value indicating whether to override correction segment speed.
    /// </summary>
    public bool OverrideCorrectionSegmentSpeed { get; init; }

    /// <summary>
    /// Gets a value indicating whether to override correction segment speed.
    /// </summary>
    public bool? OverrideCorrectionSegmentSpeedOver { get; init; }

    /// <summary>
    /// Gets the correction speed when not using override correction segment speed.
    /// </summary>
    public double CorrectionMoveSpeed { get; init; }

    /// <summary>
    /// Gets the correction speed when not using override correction segment speed.
    /// </summary>
    public double? CorrectionMoveSpeedOver { get; init; }

    /// <summary>
    /// Gets the correction fiber feedrate.
    /// </summary>
    public double CorrectionMoveFiberFeedrate { get; init; }

    /// <summary>
    /// Gets the correction fiber feedrate.
    /// </summary>
    public double? CorrectionMoveFiberFeedrateOver { get; init; }

    /// <summary>
    /// Gets the minimum radius of the fiber.
    /// </summary>
    public double FiberMinRadius { get; init; }

    /// <summary>
    /// Gets the minimum radius of the fiber.
    /// </summary>
    public double? FiberMinRadiusOver { get; init; }

    /// <summary>
    /// Gets the maximum arc segment length of the fiber.
    /// </summary>
    public double FiberMaxArcSegmentLength { get; init; }

    /// <summary>
    /// Gets the maximum arc segment length of the fiber.
    /// </summary>
    public double? FiberMaxArcSegmentLengthOver { get; init; }

    /// <summary>
    /// Gets the start length of the fiber.
    /// </summary>
    public double FiberStartLength { get; init; }

    /// <summary>
    /// Gets the start length of the fiber.
    /// </summary>
    public double? FiberStartLengthOver { get; init; }

    /// <summary>
    /// Gets the slow length of the fiber.
    /// </summary>
    public double FiberSlowLength { get; init; }

    /// <summary>
    /// Gets the slow length of the fiber.
    /// </summary>
    public double? FiberSlowLengthOver { get; init; }

    /// <summary>
    /// Gets the tension length of the fiber.
    /// </summary>
    public double FiberTensionLength { get; init; }

    /// <summary>
    /// Gets the tension length of the fiber.
    /// </summary>
    public double? FiberTensionLengthOver { get; init; }

    /// <summary>
    /// Gets the tension feedrate of the fiber.
    /// </summary>
    public double FiberTensionFeedrate { get; init; }

    /// <summary>
    /// Gets the tension feedrate of the fiber.
    /// </summary>
    public double? FiberTensionFeedrateOver { get; init; }

    /// <summary>
    /// Gets the tension release fraction of the fiber.
    /// </summary>
    public double FiberTensionReleaseFraction { get; init; }

    /// <summary>
    /// Gets the tension release fraction of the fiber.
    /// </summary>
    public double? FiberTensionReleaseFractionOver { get; init; }

    /// <summary>
    /// Gets the fiber after cut extrusion multiplier of the fiber.
    /// </summary>
    public double FiberAfterCutExtrusionMultP { get; init; }

    /// <summary>
    /// Gets the fiber after cut extrusion multiplier of the fiber.
    /// </summary>
    public double? FiberAfterCutExtrusionMultPOver { get; init; }
    
    //Infill

    /// <summary>
    /// Gets a value indicating whether to generate fiber infill.
    /// </summary>
    public bool GenerateFiberInfill { get; init; }

    /// <summary>
    /// Gets a value indicating whether to generate fiber infill. This property is nullable.
    /// </summary>
    public bool? GenerateFiberInfillOver { get; init; }

    /// <summary>
    /// Gets the infill f type.
    /// </summary>
    public FiberInfillType InfillFType { get; init; }

    /// <summary>
    /// Gets the infill f type.
    /// </summary>
    public FiberInfillType? InfillFTypeOver { get; init; }

    /// <summary>
    /// Gets the infill f rhombic fill density.
    /// </summary>
    public int InfillFRhombicFillDensity { get; init; }

    /// <summary>
    /// Gets the infill f rhombic fill density.
    /// </summary>
    public int? InfillFRhombicFillDensityOver { get; init; }

    /// <summary>
    /// Gets the infill f rhombic first rib angle.
    /// </summary>
    public int InfillFRhombicFirstRibAngle { get; init; }

    /// <summary>
    /// Gets the infill f rhombic first rib angle.
    /// </summary>
    public int? InfillFRhombicFirstRibAngleOver { get; init; }

    /// <summary>
    /// Gets the infill f rhombic second rib angle.
    /// </summary>
    public int InfillFRhombicSecondRibAngle { get; init; }

    /// <summary>
    /// Gets the infill f rhombic second rib angle.
    /// </summary>
    public int? InfillFRhombicSecondRibAngleOver { get; init; }

    /// <summary>
    /// Gets the infill f anisogrid fill density.
    /// </summary>
    public int InfillFAnisogridFillDensity { get; init; }

    /// <summary>
    /// Gets the infill f anisogrid fill density.
    /// </summary>
    public int? InfillFAnisogridFillDensityOver { get; init; }

    /// <summary>
    /// Gets the infill f anisogrid fill angle.
    /// </summary>
    public int InfillFAnisogridFillAngle { get; init; }

    /// <summary>
    /// Gets the infill f anisogrid fill angle.
    /// </summary>
    public int? InfillFAnisogridFillAngleOver { get; init; }

    /// <summary>
    /// Gets the infill f anisogrid ribs angle.
    /// </summary>
    public int InfillFAnisogridRibsAngle { get; init; }

    /// <summary>
    /// Gets the infill f anisogrid ribs angle.
    /// </summary>
    public int? InfillFAnisogridRibsAngleOver { get; init; }

    /// <summary>
    /// Gets the infill f isogrid fill density.
    /// </summary>
    public int InfillFIsogridFillDensity { get; init; }

    /// <summary>
    /// Gets the infill f isogrid fill density.
    /// </summary>
    public int? InfillFIsogridFillDensityOver { get; init; }

    /// <summary>
    /// Gets the infill f isogrid fill angle.
    /// </summary>
    public int InfillFIsogridFillAngle { get; init; }

    /// <summary>
    /// Gets the infill f isogrid fill angle.
    /// </summary>
    public int? InfillFIsogridFillAngleOver { get; init; }

    /// <summary>
    /// Gets the infill f tetragrid fill density.
    /// </summary>
    public int InfillFTetragridFillDensity { get; init; }

    /// <summary>
    /// Gets the infill f tetragrid fill density.
    /// </summary>
    public int? InfillFTetragridFillDensityOver { get; init; }

    /// <summary>
    /// Gets the infill f tetragrid fill angle.
    /// </summary>
    public int InfillFTetragridFillAngle { get; init; }

    /// <summary>
    /// Gets the infill f tetragrid fill angle.
    /// </summary>
    public int? InfillFTetragridFillAngleOver { get; init; }

    /// <summary>
    /// Gets the infill f tetragrid ribs angle.
    /// </summary>
    public int InfillFTetragridRibsAngle { get; init; }

    /// <summary>
    /// Gets the infill f tetragrid ribs angle.
    /// </summary>
    public int? InfillFTetragridRibsAngleOver { get; init; }

    /// <summary>
    /// Gets the infill f tetragrid side angle.
    /// </summary>
    public int InfillFTetragridSideAngle { get; init; }

    /// <summary>
    /// Gets the infill f tetragrid side angle.
    /// </summary>
    public int? InfillFTetragridSideAngleOver { get; init; }

    /// <summary>
    /// Gets the infill f solid angle list.
    /// </summary>
    public string InfillFSolidAngleList { get; init; }

    /// <summary>
    /// Gets the infill f solid angle list.
    /// </summary>
    public string InfillFSolidAngleListOver { get; init; }

    /// <summary>
    /// Gets the infill f anisogrid rib placement.
    /// </summary>
    public AnisogridRibPlacement InfillFAnisogridRibPlacement { get; init; }

    /// <summary>
    /// Gets the infill f anisogrid rib placement.
    /// </summary>
    public AnisogridRibPlacement? InfillFAnisogridRibPlacementOver { get; init; }
    
    //Perimeter

    /// <summary>
    /// Gets a value indicating whether to generate fiber perimeters.
    /// </summary>
    public bool GenerateFiberPerimeters { get; init; }

    /// <summary>
    /// Gets a value indicating whether to generate fiber perimeters. This property is nullable.
    /// </summary>
    public bool? GenerateFiberPerimetersOver { get; init; }

    /// <summary>
    /// Gets the inset f outer count.
    /// </summary>
    public int InsetFOuterCount { get; init; }

    /// <summary>
    /// Gets the inset f outer count.
    /// </summary>
    public int? InsetFOuterCountOver { get; init; }

    /// <summary>
    /// Gets the inset f inner count.
    /// </summary>
    public int InsetFInnerCount { get; init; }

    /// <summary>
    /// Gets the inset f inner count.
    /// </summary>
    public int? InsetFInnerCountOver { get; init; }
    
    /// <summary>
    /// Gets the over count of the outer layer of the inset X plastic part created separately from inset X where fiber is generated if there are any perimeters.
    /// </summary>
    public int InsetXPOuterWithFiberCount { get; init; }
    
    /// <summary>
    /// Gets the over count of the outer layer of the inset X plastic part created separately from inset X where fiber is generated if there are any perimeters.
    /// </summary>
    public int? InsetXPOuterWithFiberCountOver { get; init; }
    
    /// <summary>
    /// Gets the inset X plastic count separatly to be used 
    /// </summary>
    public int InsetXPInnerWithFiberCount { get; init; }
    
    /// <summary>
    /// Gets the inset X plastic count separatly to be used 
    /// </summary>
    public int? InsetXPInnerWithFiberCountOver { get; init; }

    /// <summary>
    /// Gets the inset f ew.
    /// </summary>
    public double InsetXFEW { get; init; }

    /// <summary>
    /// Gets the inset f ew.
    /// </summary>
    public double? InsetXFEWOver { get; init; }

    /// <summary>
    /// Gets the inset X F filament extrusion percentage.
    /// </summary>
    public double InsetXFExtrusionFPercent{ get; init; }

    /// <summary>
    /// Gets the inset X F filament extrusion percentage.
    /// </summary>
    public double? InsetXFExtrusionFPercentOver{ get; init; }

    /// <summary>
    /// Gets the inset f speed coeff.
    /// </summary>
    public double InsetXFSpeedCoeff { get; init; }

    /// <summary>
    /// Gets the inset f speed coeff.
    /// </summary>
    public double? InsetXFSpeedCoeffOver { get; init; }

    /// <summary>
    /// Gets the minimum perimeter length.
    /// </summary>
    public double MinimumPerimeterLength { get; init; }

    /// <summary>
    /// Gets the minimum perimeter length.
    /// </summary>
    public double? MinimumPerimeterLengthOver { get; init; }
    
    // Skirt

    /// <summary>
    /// Gets a value indicating whether to generate a skirt.
    /// </summary>
    public bool GenerateSkirt { get; init; }

    /// <summary>
    /// Gets a value indicating whether to generate a skirt. This property is nullable.
    /// </summary>
    public bool? GenerateSkirtOver { get; init; }

    /// <summary>
    /// Gets the percentage of the skirt extrusion multiplier.
    /// </summary>
    public double SkirtExtrusionMultP { get; init; }

    /// <summary>
    /// Gets the percentage of the skirt extrusion multiplier.
    /// </summary>
    public double? SkirtExtrusionMultPOver { get; init; }

    /// <summary>
    /// Gets the distance of the skirt.
    /// </summary>
    public double SkirtDistance { get; init; }
}
