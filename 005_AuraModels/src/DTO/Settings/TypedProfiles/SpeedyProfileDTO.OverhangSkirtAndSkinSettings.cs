/*
 * Holds one block of slicing-profile settings as an immutable record: overhang, inset, skirt,
 * skin, micro infill and support values. Nearly every setting is a pair: a plain value plus a
 * nullable twin ending in Over that has the same underlying type. Because null is distinct from 0
 * or false, a caller can tell whether a value was given for the twin at all. All properties are
 * init-only, so values are fixed when the object is created, and changed copies come from with
 * expressions. As a record deriving from ProfileBaseDTO, its equality compares every property it
 * declares together with the inherited ones.
 */
using Aura2.Aura.Models.Enums;
using Aura2.SettingsDB.Enums;

namespace Aura.Models.DTO.Settings.TypedProfiles;

public partial record SpeedyProfileDTO : ProfileBaseDTO
{
    /// <summary>
    /// Nullable with no plain partner among these lines; it stays null unless set in an
    /// initializer, so readers must handle null instead of assuming false.
    /// </summary>
    public bool? DoWipeNozzleOver { get; init; }

    /// <summary>
    /// In each pair below, the plain value falls back to 0 when not initialized while its Over twin
    /// falls back to null. An unset twin therefore can't be confused with an explicit 0.0.
    /// </summary>
    public double InfillExtensionIntoPerimeters { get; init; }
    public double? InfillExtensionIntoPerimetersOver { get; init; }

    /// <summary>
    /// Both members of this pair are int, so only whole numbers fit, unlike the double settings
    /// around them.
    /// </summary>
    public int MinLayerTimeForSlowing { get; init; }
    public int? MinLayerTimeForSlowingOver { get; init; }

    /// <summary>
    /// The bool? twin has three states: true, false and null, where null means no value was
    /// supplied and false is an explicit choice.
    /// </summary>
    public bool EnableSlowDownAtShortPrintTimeLayer { get; init;}
    public bool? EnableSlowDownAtShortPrintTimeLayerOver { get; init; }

    public double MinPrintSpeedForSlowDownAtShortPrintTimeLayer { get; init; }
    public double? MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver { get; init; }

    public double TrimGapRatio { get; init; }
    public double? TrimGapRatioOver { get; init; }

    /// <summary>
    /// The boolean and the overhang values after it are independent properties; nothing in this
    /// record stops the multiplier, speed or temperature shift from being set while
    /// GenerateOverhangInsets or GenerateOverhangInfill is false.
    /// </summary>
    public bool GenerateOverhangInsets { get; init; }
    public bool? GenerateOverhangInsetsOver { get; init; }

    public double OverhangInsetPFlowMultiplier { get; init; }
    public double? OverhangInsetPFlowMultiplierOver { get; init; }

    public int OverhangInsetPSpeed { get; init; }
    public int? OverhangInsetPSpeedOver { get; init; }

    public bool GenerateOverhangInfill { get; init; }
    public bool? GenerateOverhangInfillOver { get; init; }

    public int OverhangInfillTemperatureShift { get; init; }
    public int? OverhangInfillTemperatureShiftOver { get; init; }

    public double OverhangInfillPExtrusionMult { get; init; }
    public double? OverhangInfillPExtrusionMultOver { get; init; }

    public int OverhangInfillPSpeed { get; init; }
    public int? OverhangInfillPSpeedOver { get; init; }

    public int OverhangInfillPFanSpeed { get; init; }
    public int? OverhangInfillPFanSpeedOver { get; init; }

    public bool OverhangInfillPOverrideFanSpeed { get; init; }
    public bool? OverhangInfillPOverrideFanSpeedOver { get; init; }

    public double InsetXPExtrusionMultP { get; init; }
    public double? InsetXPExtrusionMultPOver { get; init; }

    public double InsetXPEWCoeff { get; init; }
    public double? InsetXPEWCoeffOver { get; init; }

    /// <summary>
    /// No property here checks its range, so a negative count or speed is stored as given; any
    /// limits must be applied by whatever reads the record.
    /// </summary>
    public int InsetXPCount { get; init; }
    public int? InsetXPCountOver { get; init; }

    public int InsetXPSpeed { get; init; }
    public int? InsetXPSpeedOver { get; init; }

    /// <summary>
    /// Skirt distance and loop count are kept even when GenerateSkirt is false, since the record
    /// does not link them.
    /// </summary>
    public bool GenerateSkirt { get; init; }
    public bool? GenerateSkirtOver { get; init; }

    public double SkirtExtrusionMultP { get; init; }
    public double? SkirtExtrusionMultPOver { get; init; }

    public double SkirtDistance { get; init; }
    public double? SkirtDistanceOver { get; init; }

    public int SkirtLoops { get; init; }
    public int? SkirtLoopsOver { get; init; }

    public int InfillPSolidBottomTopLayerCount { get; init; }
    public int? InfillPSolidBottomTopLayerCountOver { get; init; }

    public bool InfillPSolidDoThinLayersOnTop { get; init; }
    public bool? InfillPSolidDoThinLayersOnTopOver { get; init; }

    /// <summary>
    /// For enum-typed pairs the plain member defaults to the enum value 0 when not set, whereas the
    /// nullable twin defaults to null. Only the twin can show that no pattern was chosen.
    /// </summary>
    public SolidInfillType TopMostSkinInfillPattern { get; init; }
    public SolidInfillType? TopMostSkinInfillPatternOver { get; init; }

    public double TopMostSkinExtrusionMultP { get; init; }
    public double? TopMostSkinExtrusionMultPOver { get; init; }

    public double TopMostSkinEWCoeff { get; init; }
    public double? TopMostSkinEWCoeffOver { get; init; }

    public int TopMostSkinSpeed { get; init; }
    public int? TopMostSkinSpeedOver { get; init; }

    public double TopMostSkinInfillAngle { get; init; }
    public double? TopMostSkinInfillAngleOver { get; init; }

    public double TopMostSkinInfillExtendIntoPerimeterRatio { get; init; }
    public double? TopMostSkinInfillExtendIntoPerimeterRatioOver { get; init; }

    public SolidInfillType TopIntermediateSkinInfillPattern { get; init; }
    public SolidInfillType? TopIntermediateSkinInfillPatternOver { get; init; }

    public double TopIntermediateSkinExtrusionMultP { get; init; }
    public double? TopIntermediateSkinExtrusionMultPOver { get; init; }

    public double TopIntermediateSkinEWCoeff { get; init; }
    public double? TopIntermediateSkinEWCoeffOver { get; init; }

    public int TopIntermediateSkinSpeed { get; init; }
    public int? TopIntermediateSkinSpeedOver { get; init; }

    public double TopIntermediateSkinInfillAngle { get; init; }
    public double? TopIntermediateSkinInfillAngleOver { get; init; }

    public double TopIntermediateSkinInfillExtendIntoPerimeterRatio { get; init; }
    public double? TopIntermediateSkinInfillExtendIntoPerimeterRatioOver { get; init; }

    public SolidInfillType BottomSkinInfillPattern { get; init; }
    public SolidInfillType? BottomSkinInfillPatternOver { get; init; }

    public double BottomSkinExtrusionMultP { get; init; }
    public double? BottomSkinExtrusionMultPOver { get; init; }

    public double BottomSkinEWCoeff { get; init; }
    public double? BottomSkinEWCoeffOver { get; init; }

    public int BottomSkinSpeed { get; init; }
    public int? BottomSkinSpeedOver { get; init; }

    public double BottomSkinInfillAngle { get; init; }
    public double? BottomSkinInfillAngleOver { get; init; }

    public double BottomSkinInfillExtendIntoPerimeterRatio { get; init; }
    public double? BottomSkinInfillExtendIntoPerimeterRatioOver { get; init; }

    /// <summary>
    /// MicroInfillType is a separate enum from SolidInfillType, so a skin pattern value can't be
    /// assigned here without a cast.
    /// </summary>
    public MicroInfillType InfillPMicroFillPattern { get; init; }
    public MicroInfillType? InfillPMicroFillPatternOver { get; init; }

    public double InfillPMicroExtrusionMultP { get; init; }
    public double? InfillPMicroExtrusionMultPOver { get; init; }

    public int InfillPMicroSpeed { get; init; }
    public int? InfillPMicroSpeedOver { get; init; }

    public double InfillPMicroFillAngle { get; init; }
    public double? InfillPMicroFillAngleOver { get; init; }

    public double InfillPMicroFillAngleStep { get; init; }
    public double? InfillPMicroFillAngleStepOver { get; init; }

    public double InfillPMicroInfillExtendIntoPerimeterRatio { get; init; }
    public double? InfillPMicroInfillExtendIntoPerimeterRatioOver { get; init; }

    /// <summary>
    /// As with the skirt, the support values below stay stored whatever GenerateSupport holds.
    /// </summary>
    public bool GenerateSupport { get; init; }
    public bool? GenerateSupportOver { get; init; }

    public double SupportExtrusionMultP { get; init; }
    public double? SupportExtrusionMultPOver { get; init; }

    public double SupportEWCoeff { get; init; }
    public double? SupportEWCoeffOver { get; init; }

    /// <summary>
    /// SupportInfillType is its own enum, distinct from both infill pattern enums used above.
    /// </summary>
    public SupportInfillType SupportFillType { get; init; }
    public SupportInfillType? SupportFillTypeOver { get; init; }

    public double SupportFillDensity { get; init; }
    public double? SupportFillDensityOver { get; init; }

    public double ClassicSupportBaseFillAngle { get; init; }
    public double? ClassicSupportBaseFillAngleOver { get; init; }

    public int SupportShellLoopsCount { get; init; }
    public int? SupportShellLoopsCountOver { get; init; }

    public int SupportSpeed { get; init; }
    public int? SupportSpeedOver { get; init; }

    public bool SupportDoAirgaps { get; init; }
    public bool? SupportDoAirgapsOver { get; init; }

    /// <summary>
    /// The top gap is int while the bottom gap is double, so only the bottom accepts fractional
    /// values; each twin matches its partner's type, and changing one type means changing both.
    /// </summary>
    public int SupportAirGapTop { get; init; }
    public int? SupportAirGapTopOver { get; init; }

    public double SupportAirGapBottom { get; init; }
    public double? SupportAirGapBottomOver { get; init; }

    public double ClassicSupportXYDistance { get; init; }
    public double? ClassicSupportXYDistanceOver { get; init; }

    /// <summary>
    /// A single plain double; like the other plain values it defaults to 0 when not set in an
    /// initializer.
    /// </summary>
    public double ClassicSupportExpansion { get; init; }
}
