/*
 * Holds the settings of a reinforced print profile, covering retraction and travel, slowdown on
 * short layers, overhang insets and infill, fiber speeds and path geometry, and fiber infill
 * patterns. The code is one part of a partial record that derives from ProfileBaseDTO. It has no
 * methods or logic: every member is an auto-implemented init-only property, so values are fixed in
 * an object initializer or a `with` copy. Most settings come in pairs, a plain value plus a twin
 * named with the suffix Over, whose type can also hold null. Because it is a record, two instances
 * are equal when all their property values match.
 */
namespace Aura.Models.DTO.Settings.TypedProfiles
{
    public partial record ReinForcedProfileDTO : ProfileBaseDTO
    {
        /// <summary>
        /// When an object initializer omits this nullable property, it is null. A value-typed
        /// partner such as the next property starts at 0 instead. So code can tell a twin that was
        /// never set apart from one that was set to 0.
        /// </summary>
        public double? AvoidCrossingInnerOffsetCoeffOver { get; init; }
        /// <summary>
        /// This plain double starts at 0.0 when it is not set, and nothing here rejects negative or
        /// NaN values.
        /// </summary>
        public double AvoidCrossingOuterOffsetCoeff { get; init; }
        public double? AvoidCrossingOuterOffsetCoeffOver { get; init; }
        /// <summary>
        /// In each bool pair the plain flag has two states. The bool? twin has three: true, false
        /// or null.
        /// </summary>
        public bool DoRetractOnlyWhenCrossingPerimeters { get; init; }
        public bool? DoRetractOnlyWhenCrossingPerimetersOver { get; init; }
        public bool DoRetractOnLayerChange { get; init; }
        public bool? DoRetractOnLayerChangeOver { get; init; }
        public bool DoCoastAtEnd { get; init; }
        public bool? DoCoastAtEndOver { get; init; }
        public bool DoWipeNozzle { get; init; }
        public bool? DoWipeNozzleOver { get; init; }
        public double InfillExtensionIntoPerimeters { get; init; }
        public double? InfillExtensionIntoPerimetersOver { get; init; }
        /// <summary>
        /// For int pairs, a plain default of 0 looks the same as an explicit 0. Only the int? twin
        /// keeps null apart from zero.
        /// </summary>
        public int MinLayerTimeForSlowing { get; init; }
        public int? MinLayerTimeForSlowingOver { get; init; }
        public bool EnableSlowDownAtShortPrintTimeLayer { get; init; }
        public bool? EnableSlowDownAtShortPrintTimeLayerOver { get; init; }
        public double MinPrintSpeedForSlowDownAtShortPrintTimeLayer { get; init; }
        public double? MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver { get; init; }
        public double TrimGapRatio { get; init; }
        public double? TrimGapRatioOver { get; init; }
        public bool GenerateOverhangInsets { get; init; }
        public bool? GenerateOverhangInsetsOver { get; init; }
        /// <summary>
        /// Multipliers like this one are stored as given. A value of 1.0 is not assumed, and an
        /// omitted one starts at 0.0.
        /// </summary>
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
        public int InsetXPCount { get; init; }
        public int? InsetXPCountOver { get; init; }
        public int InsetXPSpeed { get; init; }
        public int? InsetXPSpeedOver { get; init; }
        /// <summary>
        /// This flag has no Over twin, so it always holds true or false. It is false when an
        /// initializer leaves it out.
        /// </summary>
        public bool AllowGenerateFiber { get; init; }
        public bool FiberDoZHopAfterCut { get; init; }
        public bool? FiberDoZHopAfterCutOver { get; init; }
        /// <summary>
        /// An enum property that is not set holds the enum's zero value. That zero value is not
        /// checked against the declared members.
        /// </summary>
        public Aura2.Aura.Models.Enums.FiberPrintOrder FiberPrintOrder { get; init; }
        /// <summary>
        /// The nullable enum twin is null when not set, so it does not share the zero-value default
        /// of the plain enum property.
        /// </summary>
        public Aura2.Aura.Models.Enums.FiberPrintOrder? FiberPrintOrderOver { get; init; }
        /// <summary>
        /// Each fiber phase here (start, normal, finish) has a max, min and min-limit speed. The
        /// init accessors check nothing, so this record does not enforce any order among the three
        /// values, such as min below max.
        /// </summary>
        public int FiberStartMaxSpeed { get; init; }
        public int? FiberStartMaxSpeedOver { get; init; }
        public int FiberStartMinSpeed { get; init; }
        public int? FiberStartMinSpeedOver { get; init; }
        public int FiberStartMinLimitSpeed { get; init; }
        public int? FiberStartMinLimitSpeedOver { get; init; }
        public int FiberNormalMaxSpeed { get; init; }
        public int? FiberNormalMaxSpeedOver { get; init; }
        public int FiberNormalMinSpeed { get; init; }
        public int? FiberNormalMinSpeedOver { get; init; }
        public int FiberNormalMinLimitSpeed { get; init; }
        public int? FiberNormalMinLimitSpeedOver { get; init; }
        public int FiberFinishMaxSpeed { get; init; }
        public int? FiberFinishMaxSpeedOver { get; init; }
        public int FiberFinishMinSpeed { get; init; }
        public int? FiberFinishMinSpeedOver { get; init; }
        public int FiberFinishMinLimitSpeed { get; init; }
        public int? FiberFinishMinLimitSpeedOver { get; init; }
        public bool OverrideCorrectionSegmentSpeed { get; init; }
        public bool? OverrideCorrectionSegmentSpeedOver { get; init; }
        public double CorrectionMoveSpeed { get; init; }
        public double? CorrectionMoveSpeedOver { get; init; }
        public double CorrectionMoveFiberFeedrate { get; init; }
        public double? CorrectionMoveFiberFeedrateOver { get; init; }
        /// <summary>
        /// Length and radius values are plain doubles with no unit or range enforced here, so zero
        /// and negative values are stored as given.
        /// </summary>
        public double FiberMinRadius { get; init; }
        public double? FiberMinRadiusOver { get; init; }
        public double FiberMaxArcSegmentLength { get; init; }
        public double? FiberMaxArcSegmentLengthOver { get; init; }
        public double FiberStartLength { get; init; }
        public double? FiberStartLengthOver { get; init; }
        public double FiberSlowLength { get; init; }
        public double? FiberSlowLengthOver { get; init; }
        public double FiberTensionLength { get; init; }
        public double? FiberTensionLengthOver { get; init; }
        public double FiberTensionFeedrate { get; init; }
        public double? FiberTensionFeedrateOver { get; init; }
        /// <summary>
        /// The property accepts any double. The record enforces no range for a fraction, so values
        /// such as 1.5 or -0.2 are kept unchanged.
        /// </summary>
        public double FiberTensionReleaseFraction { get; init; }
        public double? FiberTensionReleaseFractionOver { get; init; }
        public double FiberAfterCutExtrusionMultP { get; init; }
        public double? FiberAfterCutExtrusionMultPOver { get; init; }
        public bool GenerateFiberInfill { get; init; }
        public bool? GenerateFiberInfillOver { get; init; }
        /// <summary>
        /// Which fiber infill type is chosen is stored only as an enum value. The rhombic,
        /// anisogrid, isogrid and tetragrid properties that follow all keep their values regardless
        /// of this choice.
        /// </summary>
        public Aura2.Aura.Models.Enums.FiberInfillType InfillFType { get; init; }
        public Aura2.Aura.Models.Enums.FiberInfillType? InfillFTypeOver { get; init; }
        /// <summary>
        /// Density and angle values are plain ints with no range checks, so an angle of 400 or a
        /// negative density is stored unchanged.
        /// </summary>
        public int InfillFRhombicFillDensity { get; init; }
        public int? InfillFRhombicFillDensityOver { get; init; }
        public int InfillFRhombicFirstRibAngle { get; init; }
        public int? InfillFRhombicFirstRibAngleOver { get; init; }
        public int InfillFRhombicSecondRibAngle { get; init; }
        public int? InfillFRhombicSecondRibAngleOver { get; init; }
        public int InfillFAnisogridFillDensity { get; init; }
        public int? InfillFAnisogridFillDensityOver { get; init; }
        public int InfillFAnisogridFillAngle { get; init; }
        public int? InfillFAnisogridFillAngleOver { get; init; }
        public int InfillFAnisogridRibsAngle { get; init; }
        public int? InfillFAnisogridRibsAngleOver { get; init; }
        public int InfillFIsogridFillDensity { get; init; }
        public int? InfillFIsogridFillDensityOver { get; init; }
        public int InfillFIsogridFillAngle { get; init; }
        public int? InfillFIsogridFillAngleOver { get; init; }
        public int InfillFTetragridFillDensity { get; init; }
        public int? InfillFTetragridFillDensityOver { get; init; }
        public int InfillFTetragridFillAngle { get; init; }
        public int? InfillFTetragridFillAngleOver { get; init; }
        public int InfillFTetragridRibsAngle { get; init; }
        public int? InfillFTetragridRibsAngleOver { get; init; }
        public int InfillFTetragridSideAngle { get; init; }
        public int? InfillFTetragridSideAngleOver { get; init; }
        /// <summary>
        /// Both properties of this pair are strings, so unlike the value-typed pairs the plain
        /// property can also be null when it is not set. The list text is stored as given and not
        /// parsed here.
        /// </summary>
        public string InfillFSolidAngleList { get; init; }
        public string InfillFSolidAngleListOver { get; init; }
        /// <summary>
        /// This enum property has no nullable twin, so when not set it holds the enum's zero value
        /// and cannot be left null.
        /// </summary>
        public Aura2.Aura.Models.Enums.AnisogridRibPlacement InfillFAnisogridRibPlacement { get; init; }
    }
}
