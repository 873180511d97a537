/*
 * Holds one profile of print settings as a flat set of properties. Most of them come in pairs: a
 * settable value, followed by a nullable property of the same type whose name adds the suffix
 * Over. For value types the plain member always holds something (0, false or the enum's zero value
 * until assigned), while the Over companion can be null, so code can tell an unset entry from one
 * set to 0 or false. A few members exist only in the Over form and a few have no companion at all.
 * Id, Edition and IsBelmetoApproved cannot be assigned by outside code once the object is built.
 * NotMapped keeps four members out of database mapping, and JsonPropertyName pins six JSON keys to
 * names that differ from the C# names.
 */
using Aura2.Aura.Models.Enums;
using Aura2.SettingsDB.Enums;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Aura.Models.Entities;

public partial class Profile : ISetting
{
    /// <summary>
    /// Get-only auto-property, so it can be assigned only in a constructor or initializer of this
    /// class. Neither callers nor a serializer's setter path can change it afterwards. It has no
    /// Over companion, so it stands outside the paired scheme.
    /// </summary>
    public virtual Guid Id { get; }
    /// <summary>
    /// Nullable Guid, so a profile can exist with no group id value. Unlike Id it has a public
    /// setter, and it has no Over companion.
    /// </summary>
    public virtual Guid? ProfileGroupId { get; set; }
    
    /// <summary>
    /// The private init accessor lets only code inside this class set the value, and only while the
    /// object is being initialized, after which it is fixed. Unlike almost every other member it is
    /// not virtual, so a derived type cannot override it.
    /// </summary>
    public Edition Edition { get; private init; }

    /// <summary>
    /// Same private init rule as Edition: outside code can read it but never assign it. Unlike
    /// Edition it is virtual, and it has no Over companion.
    /// </summary>
    public virtual bool IsBelmetoApproved { get; private init; }
    
    /// <summary>
    /// Plain settable int with no Over companion. Nothing in this class changes it, so any change
    /// has to come from the code that sets it.
    /// </summary>
    public virtual int Version { get; set; }
    
    /// <summary>
    /// Start of the paired pattern. Reading .Value on a null nullable value-type companion, such as
    /// bool? or int?, throws InvalidOperationException, so code must check HasValue or null first;
    /// a null string companion must likewise be checked before use.
    /// </summary>
    public virtual string Name { get; set; }
    public virtual string? NameOver { get; set; }
    
    /// <summary>
    /// A bool? has three states (null, false, true), so a false stored here cannot be confused with
    /// "not set", which the plain bool above cannot express.
    /// </summary>
    public virtual bool AllowGenerateFiber { get; set; }
    public virtual bool? AllowGenerateFiberOver { get; set; }
    
    public virtual bool IsUniversal { get; set; }
    public virtual bool? IsUniversalOver { get; set; }
    
    /// <summary>
    /// Unlike its neighbours this string has no Over companion, so the profile holds only one value
    /// for it.
    /// </summary>
    public virtual string PrintMode { get; set; }
    
    public virtual bool GenerateBrim { get; set; }
    public virtual bool? GenerateBrimOver { get; set; }
    
    public virtual bool GenerateBrimInHoles { get; set; }
    public virtual bool? GenerateBrimInHolesOver { get; set; }
    
    /// <summary>
    /// Double pair. The companion accepts any double, including 0.0 and negative values, so only
    /// null marks it as absent; nothing here limits the range.
    /// </summary>
    public virtual double BrimEWCoeff { get; set; }
    public virtual double? BrimEWCoeffOver { get; set; }
    
    public virtual double BrimExtrusionMultP { get; set; }
    public virtual double? BrimExtrusionMultPOver { get; set; }

    /// <summary>
    /// Integer count pair. The auto-property setters do no range check, so negative counts are
    /// stored exactly as assigned.
    /// </summary>
    public virtual int BrimLoops { get; set; }
    public virtual int? BrimLoopsOver { get; set; }

    public virtual double BrimDistanceToPart { get; set; }
    public virtual double? BrimDistanceToPartOver { get; set; }
    
    public virtual double InfillFCellularEW { get; set; }
    public virtual double? InfillFCellularEWOver { get; set; }
    
    public virtual double InfillFCellularExtrusionFPercent { get; set; }
    public virtual double? InfillFCellularExtrusionFPercentOver { get; set; }
    
    public virtual double InfillFCellularSpeedCoeff { get; set; }
    public virtual double? InfillFCellularSpeedCoeffOver { get; set; }
    
    public virtual double InfillFCellularMinSegmentLength { get; set; }
    public virtual double? InfillFCellularMinSegmentLengthOver { get; set; }
    
    public virtual double InfillFCellularExtendIntoPerimeters { get; set; }
    public virtual double? InfillFCellularExtendIntoPerimetersOver { get; set; }
    
    public virtual double InfillPCellularExtrusionMultP { get; set; }
    public virtual double? InfillPCellularExtrusionMultPOver { get; set; }
    
    public virtual double InfillPCellularEWCoeff { get; set; }
    public virtual double? InfillPCellularEWCoeffOver { get; set; }
    
    /// <summary>
    /// Enum-typed pair. The non-nullable property starts at the enum's underlying 0 value, which
    /// need not be a named member, while the nullable companion starts at null.
    /// </summary>
    public virtual InfillType InfillPCellularFillType { get; set; }
    public virtual InfillType? InfillPCellularFillTypeOver { get; set; }
    
    /// <summary>
    /// Although it is a density, it is an int, so fractional values cannot be stored; the same
    /// holds for the other FillDensity members further down.
    /// </summary>
    public virtual int InfillPCellularFillDensity { get; set; }
    public virtual int? InfillPCellularFillDensityOver { get; set; }
    
    /// <summary>
    /// This member, the five after it and the one at InfillPCuboidalCellsHeightRatioOver exist only
    /// in nullable Over form with no plain counterpart. When they are null, the profile holds no
    /// value at all for them.
    /// </summary>
    public virtual double? InfillPLateralGridAngle1DegreeOver { get; set; }
    public virtual double? InfillPLateralGridAngle2DegreeOver { get; set; }
    public virtual double? InfillPLateralTrianglesSideAngleDegreeOver { get; set; }
    public virtual double? InfillPLateralHoneycombOverhangAngleDegreeOver { get; set; }
    public virtual double? InfillPOctahedralCellsSideAngleDegreeOver { get; set; }
    public virtual double? InfillPOctahedralCellsMinLayerOverlapPercentOver { get; set; }
    
    public virtual double? InfillPCuboidalCellsHeightRatioOver { get; set; }
    
    /// <summary>
    /// Double angle pair, whereas the InfillF angle members further down are int pairs, so angles
    /// in the two groups do not share a type.
    /// </summary>
    public virtual double InfillPCellularFillAngle { get; set; }
    public virtual double? InfillPCellularFillAngleOver { get; set; }
    
    public virtual double InfillPCellularFillAngleStep { get; set; }
    public virtual double? InfillPCellularFillAngleStepOver { get; set; }
    
    public virtual int InfillPCellularSpeed { get; set; }
    public virtual int? InfillPCellularSpeedOver { get; set; }
    
    /// <summary>
    /// Int pair stored as given. Nothing here checks that the order values of different members are
    /// distinct or fall in a range.
    /// </summary>
    public virtual int Inset0PrintOrder { get; set; }
    public virtual int? Inset0PrintOrderOver { get; set; }
    
    public virtual double Inset0ExtrusionMultP { get; set; }
    public virtual double? Inset0ExtrusionMultPOver { get; set; }
    
    public virtual double Inset0EWCoeff { get; set; }
    public virtual double? Inset0EWCoeffOver { get; set; }
    
    public virtual int Inset0Count { get; set; }
    public virtual int? Inset0CountOver { get; set; }
    
    public virtual int Inset0Speed { get; set; }
    public virtual int? Inset0SpeedOver { get; set; }
    
    public virtual double OuterContourExpansion { get; set; }
    public virtual double? OuterContourExpansionOver { get; set; }
    
    public virtual double HolesExpansion { get; set; }
    public virtual double? HolesExpansionOver { get; set; }

    public virtual double FLExtrusionMultP { get; set; }
    public virtual double? FLExtrusionMultPOver { get; set; }
    
    /// <summary>
    /// Pins the JSON key to "FlewCoeff" whatever the C# name is. Under System.Text.Json's default
    /// case-sensitive matching, input keyed "FLEWCoeff" would not bind here. Renaming the property
    /// leaves the JSON shape unchanged.
    /// </summary>
    [JsonPropertyName("FlewCoeff")]
    public virtual double FLEWCoeff { get; set; }
    /// <summary>
    /// The companion's key is pinned separately to "FlewCoeffOver", so both attributes have to be
    /// kept in step if either key changes.
    /// </summary>
    [JsonPropertyName("FlewCoeffOver")]    
    public virtual double? FLEWCoeffOver { get; set; }
    
    public virtual double FLThickness { get; set; }
    public virtual double? FLThicknessOver { get; set; }
    
    public virtual int FLSpeed { get; set; }
    public virtual int? FLSpeedOver { get; set; }
    
    public virtual bool GenerateSupportTopInterface { get; set; }
    public virtual bool? GenerateSupportTopInterfaceOver { get; set; }
    
    public virtual bool GenerateSupportBottomInterface { get; set; }
    public virtual bool? GenerateSupportBottomInterfaceOver { get; set; }
    
    public virtual int SupportTopInterfaceLayerCount { get; set; }
    public virtual int? SupportTopInterfaceLayerCountOver { get; set; }
    
    public virtual int SupportBottomInterfaceLayerCount { get; set; }
    public virtual int? SupportBottomInterfaceLayerCountOver { get; set; }
    
    public virtual double SupportInterfaceExtrusionMultrP { get; set; }
    public virtual double? SupportInterfaceExtrusionMultrPOver { get; set; }
    
    public virtual int SupportInterfaceShellLoopsCount { get; set; }
    public virtual int? SupportInterfaceShellLoopsCountOver { get; set; }
    
    public virtual double SupportInterfaceEWCoeff { get; set; }
    public virtual double? SupportInterfaceEWCoeffOver { get; set; }
    
    public virtual int SupportInterfaceFillDensity { get; set; }
    public virtual int? SupportInterfaceFillDensityOver { get; set; }
    
    public virtual int SupportInterfaceSpeed { get; set; }
    public virtual int? SupportInterfaceSpeedOver { get; set; }
    
    /// <summary>
    /// Enum-typed pair whose enum type has the same name as the property. The same zero-value
    /// default rule as the other enum pairs applies.
    /// </summary>
    public virtual TreeInterfaceSupportInfillType TreeInterfaceSupportInfillType { get; set; }
    public virtual TreeInterfaceSupportInfillType? TreeInterfaceSupportInfillTypeOver { get; set; }
    
    /// <summary>
    /// Double pair. The int members below whose names end in RatioToMacro are separate settable
    /// values, and nothing in this class computes or checks them against this one.
    /// </summary>
    public virtual double MacroLayerHeight { get; set; }
    public virtual double? MacroLayerHeightOver { get; set; }
    
    /// <summary>
    /// Int pair; the class applies no minimum, so 0 or negative values are stored as assigned.
    /// </summary>
    public virtual int Inset0RatioToMacro { get; set; }
    public virtual int? Inset0RatioToMacroOver { get; set; }
    
    public virtual int InsetXPRatioToMacro { get; set; }
    public virtual int? InsetXPRatioToMacroOver { get; set; }
    
    public virtual int InfillRatioToMacro { get; set; }
    public virtual int? InfillRatioToMacroOver { get; set; }
    
    public virtual int SupportThickRatioToMacro { get; set; }
    public virtual int? SupportThickRatioToMacroOver { get; set; }
    
    public virtual bool DoZHop { get; set; }
    public virtual bool? DoZHopOver { get; set; }
    
    public virtual bool DoAvoidCrossingPerimeters { get; set; }
    public virtual bool? DoAvoidCrossingPerimetersOver { get; set; }
    
    public virtual double AvoidCrossingInnerOffsetCoeff { get; set; }
    public virtual double? AvoidCrossingInnerOffsetCoeffOver { get; set; }
    
    public virtual double AvoidCrossingOuterOffsetCoeff { get; set; }
    public virtual double? AvoidCrossingOuterOffsetCoeffOver { get; set; }
    
    public virtual bool DoRetractOnlyWhenCrossingPerimeters { get; set; }
    public virtual bool? DoRetractOnlyWhenCrossingPerimetersOver { get; set; }
    
    public virtual bool DoRetractOnLayerChange { get; set; }
    public virtual bool? DoRetractOnLayerChangeOver { get; set; }
    
    public virtual bool DoCoastAtEnd { get; set; }
    public virtual bool? DoCoastAtEndOver { get; set; }
    
    public virtual bool DoWipeNozzle { get; set; }
    public virtual bool? DoWipeNozzleOver { get; set; }
    
    public virtual double InfillExtensionIntoPerimeters { get; set; }
    public virtual double? InfillExtensionIntoPerimetersOver { get; set; }
    
    /// <summary>
    /// Int pair. Nothing here ties it to the four NotMapped Over members that follow.
    /// </summary>
    public virtual int MinLayerTimeForSlowing { get; set; }
    public virtual int? MinLayerTimeForSlowingOver { get; set; }
    
    /// <summary>
    /// NotMapped, from System.ComponentModel.DataAnnotations.Schema, excludes this member from
    /// database mapping, so an ORM that honours it neither stores nor loads it. Only the Over form
    /// exists, so a freshly loaded instance holds null here until something assigns it.
    /// </summary>
    [NotMapped]
    public virtual bool? EnableSlowDownAtShortPrintTimeLayerOver { get; set; }

    /// <summary>
    /// Same exclusion as the member above. It is still public and virtual, so default
    /// System.Text.Json serialization still writes and reads it.
    /// </summary>
    [NotMapped]
    public virtual double? MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver { get; set; }
    
    /// <summary>
    /// Also excluded from mapping, but unlike the two above it is not virtual, so a derived type
    /// cannot override it.
    /// </summary>
    [NotMapped]
    public double? WipeSpeedPercentOver { get; set; }

    /// <summary>
    /// Same shape as WipeSpeedPercentOver: not mapped, not virtual, and present only in Over form.
    /// </summary>
    [NotMapped]
    public bool? UseCurrentPrintSpeedForWipeOver { get; set; }
    
    public virtual double TrimGapRatio { get; set; }
    public virtual double? TrimGapRatioOver { get; set; }
    
    /// <summary>
    /// Pins the JSON key to "StartGcode" with a lowercase c. EndGCode below carries no attribute
    /// and keeps its C# name as its key, so the two start and end keys differ in casing in JSON.
    /// </summary>
    [JsonPropertyName("StartGcode")]
    public virtual string StartGCode { get; set; }
    /// <summary>
    /// The companion is pinned to "StartGcodeOver", matching the casing of the key above.
    /// </summary>
    [JsonPropertyName("StartGcodeOver")]
    public virtual string? StartGCodeOver { get; set; }
    
    public virtual string EndGCode { get; set; }
    public virtual string? EndGCodeOver { get; set; }
    
    public virtual string Description { get; set; }
    public virtual string? DescriptionOver { get; set; }
    
    public virtual bool GenerateOverhangInsets { get; set; }
    public virtual bool? GenerateOverhangInsetsOver { get; set; }
    
    public virtual double OverhangInsetPFlowMultiplier { get; set; }
    public virtual double? OverhangInsetPFlowMultiplierOver { get; set; }

    public virtual int OverhangInsetPSpeed { get; set; }
    public virtual int? OverhangInsetPSpeedOver { get; set; }

    public virtual bool GenerateOverhangInfill { get; set; }
    public virtual bool? GenerateOverhangInfillOver { get; set; }

    /// <summary>
    /// Int pair that accepts negative as well as positive values; nothing here restricts the sign.
    /// </summary>
    public virtual int OverhangInfillTemperatureShift { get; set; }
    public virtual int? OverhangInfillTemperatureShiftOver { get; set; }

    public virtual double OverhangInfillPExtrusionMult { get; set; }
    public virtual double? OverhangInfillPExtrusionMultOver { get; set; }

    public virtual int OverhangInfillPSpeed { get; set; }
    public virtual int? OverhangInfillPSpeedOver { get; set; }

    public virtual int OverhangInfillPFanSpeed { get; set; }
    public virtual int? OverhangInfillPFanSpeedOver { get; set; }

    public virtual bool OverhangInfillPOverrideFanSpeed { get; set; }
    public virtual bool? OverhangInfillPOverrideFanSpeedOver { get; set; }

    public virtual double InsetXPExtrusionMultP { get; set; }
    public virtual double? InsetXPExtrusionMultPOver { get; set; }
    
    public virtual double InsetXPEWCoeff { get; set; }
    public virtual double? InsetXPEWCoeffOver { get; set; }
    
    public virtual int InsetXPCount { get; set; }
    public virtual int? InsetXPCountOver { get; set; }
    
    public virtual int InsetXPSpeed { get; set; }
    public virtual int? InsetXPSpeedOver { get; set; }
    
    public virtual bool FiberDoZHopAfterCut { get; set; }
    public virtual bool? FiberDoZHopAfterCutOver { get; set; }
    
    /// <summary>
    /// Enum pair; the non-nullable member defaults to the enum's zero value until assigned.
    /// </summary>
    public virtual FiberPrintOrder FiberPrintOrder { get; set; }
    public virtual FiberPrintOrder? FiberPrintOrderOver { get; set; }
    
    /// <summary>
    /// Nine int speed members follow in three groups (Start, Normal, Finish), each with Max, Min
    /// and MinLimit. The class enforces no ordering among them, such as Min not exceeding Max.
    /// </summary>
    public virtual int FiberStartMaxSpeed { get; set; }
    public virtual int? FiberStartMaxSpeedOver { get; set; }

    public virtual int FiberStartMinSpeed { get; set; }
    public virtual int? FiberStartMinSpeedOver { get; set; }

    public virtual int FiberStartMinLimitSpeed { get; set; }
    public virtual int? FiberStartMinLimitSpeedOver { get; set; }

    public virtual int FiberNormalMaxSpeed { get; set; }
    public virtual int? FiberNormalMaxSpeedOver { get; set; }
    
    public virtual int FiberNormalMinSpeed { get; set; }
    public virtual int? FiberNormalMinSpeedOver { get; set; }
    
    public virtual int FiberNormalMinLimitSpeed { get; set; }
    public virtual int? FiberNormalMinLimitSpeedOver { get; set; }

    public virtual int FiberFinishMaxSpeed { get; set; }
    public virtual int? FiberFinishMaxSpeedOver { get; set; }

    public virtual int FiberFinishMinSpeed { get; set; }
    public virtual int? FiberFinishMinSpeedOver { get; set; }

    public virtual int FiberFinishMinLimitSpeed { get; set; }
    public virtual int? FiberFinishMinLimitSpeedOver { get; set; }

    public virtual bool OverrideCorrectionSegmentSpeed { get; set; }
    public virtual bool? OverrideCorrectionSegmentSpeedOver { get; set; }

    /// <summary>
    /// Double, while the fiber speed members above are ints, so values assigned across the two
    /// groups may need conversion.
    /// </summary>
    public virtual double CorrectionMoveSpeed { get; set; }
    public virtual double? CorrectionMoveSpeedOver { get; set; }
    
    public virtual double CorrectionMoveFiberFeedrate { get; set; }
    public virtual double? CorrectionMoveFiberFeedrateOver { get; set; }
    
    public virtual double FiberMinRadius { get; set; }
    public virtual double? FiberMinRadiusOver { get; set; }
    
    public virtual double FiberMaxArcSegmentLength { get; set; }
    public virtual double? FiberMaxArcSegmentLengthOver { get; set; }
    
    public virtual double FiberStartLength { get; set; }
    public virtual double? FiberStartLengthOver { get; set; }
    
    public virtual double FiberSlowLength { get; set; }
    public virtual double? FiberSlowLengthOver { get; set; }
    
    public virtual double FiberTensionLength { get; set; }
    public virtual double? FiberTensionLengthOver { get; set; }
    
    public virtual double FiberTensionFeedrate { get; set; }
    public virtual double? FiberTensionFeedrateOver { get; set; }
    
    public virtual double FiberTensionReleaseFraction { get; set; }
    public virtual double? FiberTensionReleaseFractionOver { get; set; }

    public virtual double FiberAfterCutExtrusionMultP { get; set; }
    public virtual double? FiberAfterCutExtrusionMultPOver { get; set; }

    public virtual bool GenerateFiberInfill { get; set; }
    public virtual bool? GenerateFiberInfillOver { get; set; }

    /// <summary>
    /// Chooses among fiber infill types. The rhombic, anisogrid, isogrid and tetragrid members
    /// below each keep their own pairs, and all of them stay stored whichever type is chosen here.
    /// </summary>
    public virtual FiberInfillType InfillFType { get; set; }
    public virtual FiberInfillType? InfillFTypeOver { get; set; }

    public virtual int InfillFRhombicFillDensity { get; set; }
    public virtual int? InfillFRhombicFillDensityOver { get; set; }

    public virtual int InfillFRhombicFirstRibAngle { get; set; }
    public virtual int? InfillFRhombicFirstRibAngleOver { get; set; }

    public virtual int InfillFRhombicSecondRibAngle { get; set; }
    public virtual int? InfillFRhombicSecondRibAngleOver { get; set; }

    public virtual int InfillFAnisogridFillDensity { get; set; }
    public virtual int? InfillFAnisogridFillDensityOver { get; set; }

    public virtual int InfillFAnisogridFillAngle { get; set; }
    public virtual int? InfillFAnisogridFillAngleOver { get; set; }

    public virtual int InfillFAnisogridRibsAngle { get; set; }
    public virtual int? InfillFAnisogridRibsAngleOver { get; set; }

    public virtual int InfillFIsogridFillDensity { get; set; }
    public virtual int? InfillFIsogridFillDensityOver { get; set; }
    
    public virtual int InfillFIsogridFillAngle { get; set; }
    public virtual int? InfillFIsogridFillAngleOver { get; set; }
    
    public virtual int InfillFTetragridFillDensity { get; set; }
    public virtual int? InfillFTetragridFillDensityOver { get; set; }
    
    public virtual int InfillFTetragridFillAngle { get; set; }
    public virtual int? InfillFTetragridFillAngleOver { get; set; }
    
    public virtual int InfillFTetragridRibsAngle { get; set; }
    public virtual int? InfillFTetragridRibsAngleOver { get; set; }
    
    public virtual int InfillFTetragridSideAngle { get; set; }
    public virtual int? InfillFTetragridSideAngleOver { get; set; }
    
    /// <summary>
    /// Kept as a string rather than a collection, so this class does no parsing or validation of
    /// its contents.
    /// </summary>
    public virtual string InfillFSolidAngleList { get; set; }
    public virtual string? InfillFSolidAngleListOver { get; set; }
    
    /// <summary>
    /// Enum pair with the same zero-value default rule as the other enum pairs.
    /// </summary>
    public virtual AnisogridRibPlacement InfillFAnisogridRibPlacement { get; set; }
    public virtual AnisogridRibPlacement? InfillFAnisogridRibPlacementOver { get; set; }

    public virtual bool GenerateFiberPerimeters { get; set; }
    public virtual bool? GenerateFiberPerimetersOver { get; set; }

    public virtual int InsetFOuterCount { get; set; }
    public virtual int? InsetFOuterCountOver { get; set; }

    public virtual int InsetFInnerCount { get; set; }
    public virtual int? InsetFInnerCountOver { get; set; }

    public virtual int InsetXPOuterWithFiberCount { get; set; }
    public virtual int? InsetXPOuterWithFiberCountOver { get; set; }

    public virtual int InsetXPInnerWithFiberCount { get; set; }
    public virtual int? InsetXPInnerWithFiberCountOver { get; set; }

    public virtual double InsetXFEW { get; set; }
    public virtual double? InsetXFEWOver { get; set; }
    
    public virtual double InsetXFExtrusionFPercent { get; set; }
    public virtual double? InsetXFExtrusionFPercentOver { get; set; }
    
    public virtual double InsetXFSpeedCoeff { get; set; }
    public virtual double? InsetXFSpeedCoeffOver { get; set; }

    public virtual double MinimumPerimeterLength { get; set; }
    public virtual double? MinimumPerimeterLengthOver { get; set; }

    /// <summary>
    /// Int pair stored as given, with no range check in this class.
    /// </summary>
    public virtual int InsetXFCalcOrder { get; set; }
    public virtual int? InsetXFCalcOrderOver { get; set; }

    public virtual bool MustGenerateFiberPerimeters { get; set; }
    public virtual bool? MustGenerateFiberPerimetersOver { get; set; }

    public virtual bool EnableArcFitting { get; set; }
    public virtual bool? EnableArcFittingOver { get; set; }

    public virtual bool IsSpiralVase { get; set; }
    public virtual bool? IsSpiralVaseOver { get; set; }

    public virtual bool GenerateSkirt { get; set; }
    public virtual bool? GenerateSkirtOver { get; set; }

    public virtual double SkirtExtrusionMultP { get; set; }
    public virtual double? SkirtExtrusionMultPOver { get; set; }

    public virtual double SkirtDistance { get; set; }
    public virtual double? SkirtDistanceOver { get; set; }

    public virtual int SkirtLoops { get; set; }
    public virtual int? SkirtLoopsOver { get; set; }
    
    public virtual double InfillFSolidEW { get; set; }
    public virtual double? InfillFSolidEWOver { get; set; }
    
    public virtual double InfillFSolidExtrusionFPercent { get; set; }
    public virtual double? InfillFSolidExtrusionFPercentOver { get; set; }
    
    public virtual double InfillFSolidSpeedCoeff { get; set; }
    public virtual double? InfillFSolidSpeedCoeffOver { get; set; }
    
    public virtual double InfillFSolidMinSegmentLength { get; set; }
    public virtual double? InfillFSolidMinSegmentLengthOver { get; set; }
    
    public virtual double InfillFSolidExtendIntoPerimeters { get; set; }
    public virtual double? InfillFSolidExtendIntoPerimetersOver { get; set; }
    
    public virtual double InfillPSolidExtrusionMultP { get; set; }
    public virtual double? InfillPSolidExtrusionMultPOver { get; set; }
    
    public virtual double InfillPSolidEWCoeff { get; set; }
    public virtual double? InfillPSolidEWCoeffOver { get; set; }
    
    /// <summary>
    /// Pins the JSON key to "InfillPSolidBottomTopLayerCount", which follows the InfillPSolid
    /// naming of its neighbours while the C# name does not. JSON consumers must use the pinned key,
    /// not the property name.
    /// </summary>
    [JsonPropertyName("InfillPSolidBottomTopLayerCount")]    
    public virtual int InfillSBottomTopLayerCount { get; set; }
    /// <summary>
    /// The companion is pinned to the matching key with the Over suffix, so it stays aligned with
    /// the key above.
    /// </summary>
    [JsonPropertyName("InfillPSolidBottomTopLayerCountOver")]
    public virtual int? InfillSBottomTopLayerCountOver { get; set; }
    
    public virtual double InfillPSolidFillAngle { get; set; }
    public virtual double? InfillPSolidFillAngleOver { get; set; }

    public virtual double InfillPSolidFillAngleStep { get; set; }
    public virtual double? InfillPSolidFillAngleStepOver { get; set; }

    public virtual bool InfillPSolidDoThinLayersOnTop { get; set; }
    public virtual bool? InfillPSolidDoThinLayersOnTopOver { get; set; }
    
    public virtual int InfillPSolidSpeed { get; set; }
    public virtual int? InfillPSolidSpeedOver { get; set; }
    
    /// <summary>
    /// Three skin groups follow (TopMost, TopIntermediate, Bottom). Each has the same five pairs,
    /// pattern, ExtrusionMultP, EWCoeff, Speed and InfillAngle, and all three use the
    /// SolidInfillType enum.
    /// </summary>
    public virtual SolidInfillType TopMostSkinInfillPattern { get; set; }
    public virtual SolidInfillType? TopMostSkinInfillPatternOver { get; set; }
    
    public virtual double TopMostSkinExtrusionMultP { get; set; }
    public virtual double? TopMostSkinExtrusionMultPOver { get; set; }
    
    public virtual double TopMostSkinEWCoeff { get; set; }
    public virtual double? TopMostSkinEWCoeffOver { get; set; }
    
    public virtual int TopMostSkinSpeed { get; set; }
    public virtual int? TopMostSkinSpeedOver { get; set; }
    
    public virtual double TopMostSkinInfillAngle { get; set; }
    public virtual double? TopMostSkinInfillAngleOver { get; set; }
    
    
    /// <summary>
    /// Second skin group, with the same shape as the first. The groups are stored independently, so
    /// changing one leaves the others as they were set.
    /// </summary>
    public virtual SolidInfillType TopIntermediateSkinInfillPattern { get; set; }
    public virtual SolidInfillType? TopIntermediateSkinInfillPatternOver { get; set; }
    
    public virtual double TopIntermediateSkinExtrusionMultP { get; set; }
    public virtual double? TopIntermediateSkinExtrusionMultPOver { get; set; }
    
    public virtual double TopIntermediateSkinEWCoeff { get; set; }
    public virtual double? TopIntermediateSkinEWCoeffOver { get; set; }
    
    public virtual int TopIntermediateSkinSpeed { get; set; }
    public virtual int? TopIntermediateSkinSpeedOver { get; set; }
    
    public virtual double TopIntermediateSkinInfillAngle { get; set; }
    public virtual double? TopIntermediateSkinInfillAngleOver { get; set; }
    
    
    /// <summary>
    /// Third skin group, with the same five pairs and the same independence from the two groups
    /// above.
    /// </summary>
    public virtual SolidInfillType BottomSkinInfillPattern { get; set; }
    public virtual SolidInfillType? BottomSkinInfillPatternOver { get; set; }
    
    public virtual double BottomSkinExtrusionMultP { get; set; }
    public virtual double? BottomSkinExtrusionMultPOver { get; set; }
    
    public virtual double BottomSkinEWCoeff { get; set; }
    public virtual double? BottomSkinEWCoeffOver { get; set; }
    
    public virtual int BottomSkinSpeed { get; set; }
    public virtual int? BottomSkinSpeedOver { get; set; }
    
    public virtual double BottomSkinInfillAngle { get; set; }
    public virtual double? BottomSkinInfillAngleOver { get; set; }
    
    
    /// <summary>
    /// Uses MicroInfillType, an enum separate from InfillType and SolidInfillType, so values cannot
    /// be assigned between them without a cast.
    /// </summary>
    public virtual MicroInfillType InfillPMicroFillPattern { get; set; }
    public virtual MicroInfillType? InfillPMicroFillPatternOver { get; set; }
    
    public virtual double InfillPMicroExtrusionMultP { get; set; }
    public virtual double? InfillPMicroExtrusionMultPOver { get; set; }
    
    /// <summary>
    /// Last pair. Like the other Speed members in this class, it is an int pair, so fractional
    /// speeds cannot be stored here.
    /// </summary>
    public virtual int InfillPMicroSpeed { get; set; }
    public virtual int? InfillPMicroSpeedOver { get; set; }
}
