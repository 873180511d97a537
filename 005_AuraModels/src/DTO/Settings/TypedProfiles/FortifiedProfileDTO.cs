/*
 * Holds one editable profile of settings covering cellular and solid infill, fiber paths,
 * perimeters, support, tree support and the wipe tower as an immutable record. Nearly every
 * setting appears twice: once as a base value and once as a nullable companion whose name ends in
 * Over, and the two are carried side by side. All members are init-only, so an instance is filled
 * once by an object initializer and can change only by making a copy with a `with` expression. The
 * record declares no methods or logic of its own; it only carries values between the code that
 * fills it and the code that reads it. Base values start at their type default unless an
 * initializer gives another value, and most Over members start as null.
 */
using Aura2.Aura.Models.Enums;

namespace Aura.Models.DTO.Settings.TypedProfiles
{
    /// <summary>
    /// Deriving from ProfileBaseDTO is allowed only because that type is itself a record. The
    /// generated value equality compares every property here plus the base record's members, so two
    /// instances are equal only when every base value and every Over value match. A `with` copy
    /// that changes a single Over property is therefore unequal to its source.
    /// </summary>
    public record FortifiedProfileDTO : ProfileBaseDTO
    {
        /// <summary>
        /// 记录值，用于存储当前参数和覆盖参数，以便用户编辑，默认值必须和后端AuraSetting类中指定的一致
        /// </summary>
        public int MinLayerTimeForSlowing { get; init; } = 10;
        /// <summary>
        /// Each Over member uses the nullable form of its base value's type and has no initializer,
        /// so it starts as null while the base value here starts at 10. The record does not combine
        /// the two, leaving any choice between them to the code that reads it.
        /// </summary>
        public int? MinLayerTimeForSlowingOver { get; init; }
        /// <summary>
        /// Only a few base values carry an initializer: this true, the 10s around it, the "0/90"
        /// angle list, the 1.0 ratios and the 0.4 widths further down. Every other non-nullable
        /// base value starts at false, 0 or the enum value 0, and the nullable ones start at null.
        /// </summary>
        public bool EnableSlowDownAtShortPrintTimeLayer { get; init; } = true;
        public bool? EnableSlowDownAtShortPrintTimeLayerOver { get; init; }
        public double MinPrintSpeedForSlowDownAtShortPrintTimeLayer { get; init; } = 10;
        public double? MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver { get; init; }
        /// <summary>
        /// From here on, base values have no initializer. A DTO built without setting
        /// InfillFCellularEW, for example, carries 0.0 for it and null for InfillFCellularEWOver.
        /// </summary>
        public double InfillFCellularEW { get; init; }
        public double? InfillFCellularEWOver { get; init; }
        public double InfillFCellularExtrusionFPercent { get; init; }
        public double? InfillFCellularExtrusionFPercentOver { get; init; }
        public double InfillFCellularSpeedCoeff { get; init; }
        public double? InfillFCellularSpeedCoeffOver { get; init; }
        public double InfillFCellularMinSegmentLength { get; init; }
        public double? InfillFCellularMinSegmentLengthOver { get; init; }
        public double InfillFCellularExtendIntoPerimeters { get; init; }
        public double? InfillFCellularExtendIntoPerimetersOver { get; init; }
        public  bool GenerateSupportTopInterface { get; init; }
        public bool? GenerateSupportTopInterfaceOver { get; init; }
        public bool GenerateSupportBottomInterface { get; init; }
        public bool? GenerateSupportBottomInterfaceOver { get; init; }
        public int SupportTopInterfaceLayerCount { get; init; }
        public int? SupportTopInterfaceLayerCountOver { get; init; }
        public int SupportBottomInterfaceLayerCount { get; init; }
        public int? SupportBottomInterfaceLayerCountOver { get; init; }
        public double SupportInterfaceExtrusionMultrP { get; init; }
        public double? SupportInterfaceExtrusionMultrPOver { get; init; }
        public int SupportInterfaceShellLoopsCount { get; init; }
        public int? SupportInterfaceShellLoopsCountOver { get; init; }
        public double SupportInterfaceEWCoeff { get; init; }
        public double? SupportInterfaceEWCoeffOver { get; init; }
        public int SupportInterfaceFillDensity { get; init; }
        public int? SupportInterfaceFillDensityOver { get; init; }
        public int SupportInterfaceSpeed { get; init; }
        public int? SupportInterfaceSpeedOver { get; init; }
        /// <summary>
        /// Enum-typed pairs default to the enum value 0 for the base and null for the Over. Nothing
        /// here ties the stored value to a defined member of the enum.
        /// </summary>
        public TreeInterfaceSupportInfillType TreeInterfaceSupportInfillType { get; init; }
        public TreeInterfaceSupportInfillType? TreeInterfaceSupportInfillTypeOver { get; init; }
        /// <summary>
        /// AllowGenerateFiber has no Over companion, so it is held as a single value that starts
        /// false.
        /// </summary>
        public bool AllowGenerateFiber { get; init; }
        public bool FiberDoZHopAfterCut { get; init; }
        public bool? FiberDoZHopAfterCutOver { get; init; }
        public FiberPrintOrder FiberPrintOrder { get; init; }
        public FiberPrintOrder? FiberPrintOrderOver { get; init; }
        /// <summary>
        /// The nine fiber speed values form three stages (Start, Normal, Finish), each with Max,
        /// Min and MinLimit entries and their Over forms. All of them start at 0, and nothing in
        /// the record checks their order, so a Min above its Max is stored as given.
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
        public double FiberTensionReleaseFraction { get; init; }
        public double? FiberTensionReleaseFractionOver { get; init; }
        public double FiberAfterCutExtrusionMultP { get; init; }
        public double? FiberAfterCutExtrusionMultPOver { get; init; }
        public bool GenerateFiberInfill { get; init; }
        public bool? GenerateFiberInfillOver { get; init; }
        /// <summary>
        /// InfillFType sits beside separate density and angle groups for the Rhombic, Anisogrid,
        /// Isogrid and Tetragrid variants. The record keeps every group at once, whatever
        /// InfillFType holds. The angles and densities are plain ints with no range check.
        /// </summary>
        public FiberInfillType InfillFType { get; init; }
        public FiberInfillType? InfillFTypeOver { get; init; }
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
        /// The solid angle list is held as text rather than as a list of numbers and starts as
        /// "0/90". The record stores the string as given and does not parse or validate it.
        /// </summary>
        public string InfillFSolidAngleList { get; init; } = "0/90";
        /// <summary>
        /// Unlike the other Over members, this one is a string initialized to "0/90" rather than
        /// null, so a freshly built instance already holds a non-null value here.
        /// </summary>
        public string InfillFSolidAngleListOver { get; init; } = "0/90";
        public AnisogridRibPlacement InfillFAnisogridRibPlacement { get; init; }
        public AnisogridRibPlacement? InfillFAnisogridRibPlacementOver { get; init; }
        public bool GenerateFiberPerimeters { get; init; }
        public bool? GenerateFiberPerimetersOver { get; init; }
        /// <summary>
        /// The four inset counts are separate int pairs that start at 0. The record does not relate
        /// the outer and inner counts to each other or to GenerateFiberPerimeters.
        /// </summary>
        public int InsetFOuterCount { get; init; }
        public int? InsetFOuterCountOver { get; init; }
        public int InsetFInnerCount { get; init; }
        public int? InsetFInnerCountOver { get; init; }
        public int InsetXPOuterWithFiberCount { get; init; }
        public int? InsetXPOuterWithFiberCountOver { get; init; }
        public int InsetXPInnerWithFiberCount { get; init; }
        public int? InsetXPInnerWithFiberCountOver { get; init; }
        public double InsetXFEW { get; init; }
        public double? InsetXFEWOver { get; init; }
        public double InsetXFExtrusionFPercent { get; init; }
        public double? InsetXFExtrusionFPercentOver { get; init; }
        public double InsetXFSpeedCoeff { get; init; }
        public double? InsetXFSpeedCoeffOver { get; init; }
        public double MinimumPerimeterLength { get; init; }
        public double? MinimumPerimeterLengthOver { get; init; }
        public double InfillFSolidEW { get; init; }
        public double? InfillFSolidEWOver { get; init; }
        public double InfillFSolidExtrusionFPercent { get; init; }
        public double? InfillFSolidExtrusionFPercentOver { get; init; }
        public double InfillFSolidSpeedCoeff { get; init; }
        public double? InfillFSolidSpeedCoeffOver { get; init; }
        public double InfillFSolidMinSegmentLength { get; init; }
        public double? InfillFSolidMinSegmentLengthOver { get; init; }
        public double InfillFSolidExtendIntoPerimeters { get; init; }
        public double? InfillFSolidExtendIntoPerimetersOver { get; init; }
        public bool GenerateSupport { get; init; }
        public bool? GenerateSupportOver { get; init; }
        public double SupportExtrusionMultP { get; init; }
        public double? SupportExtrusionMultPOver { get; init; }
        public double SupportEWCoeff { get; init; }
        public double? SupportEWCoeffOver { get; init; }
        public SupportInfillType SupportFillType { get; init; }
        public SupportInfillType? SupportFillTypeOver { get; init; }
        /// <summary>
        /// SupportFillDensity is a double, while SupportInterfaceFillDensity above is an int, so
        /// code that copies a value between the two must convert it explicitly.
        /// </summary>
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
        /// The top air gap is an int and the bottom air gap is a double, so the two gaps do not
        /// share a type even though they are declared side by side.
        /// </summary>
        public int SupportAirGapTop { get; init; }
        public int? SupportAirGapTopOver { get; init; }
        public double SupportAirGapBottom { get; init; }
        public double? SupportAirGapBottomOver { get; init; }
        public double ClassicSupportXYDistance { get; init; }
        public double? ClassicSupportXYDistanceOver { get; init; }
        public double ClassicSupportExpansion { get; init; }
        public double? ClassicSupportExpansionOver { get; init; }
        public double TreeSupportExpansion { get; init; }
        public double? TreeSupportExpansionOver { get; init; }
        public double SelfSupportDistanceCoeff { get; init; }
        public double? SelfSupportDistanceCoeffOver { get; init; }
        public bool GenerateInternalSupport { get; init; }
        public bool? GenerateInternalSupportOver { get; init; }
        public bool GenerateWipeTower { get; init; }
        public bool? GenerateWipeTowerOver { get; init; }
        public double WipeTowerPosX { get; init; }
        public double? WipeTowerPosXOver { get; init; }
        public double WipeTowerPosY { get; init; }
        public double? WipeTowerPosYOver { get; init; }
        public double WipeTowerWidth { get; init; }
        public double? WipeTowerWidthOver { get; init; }
        public double WipeTowerLength { get; init; }
        public double? WipeTowerLengthOver { get; init; }
        public int WipeTowerLoopsCount { get; init; }
        public int? WipeTowerLoopsCountOver { get; init; }
        public int WipeTowerBrimLoopsCount { get; init; }
        public int? WipeTowerBrimLoopsCountOver { get; init; }
        /// <summary>
        /// From here, several base values are themselves nullable, so both the base value and its
        /// Over can be null. For example, CurrentTreeSupportStyle and CurrentTreeSupportStyleOver
        /// both start as null, whereas the earlier pairs always hold a base value.
        /// </summary>
        public int? CurrentTreeSupportStyle { get; init; }
        public int? CurrentTreeSupportStyleOver { get; init; }
        public int? SupportType { get; init; }
        public int? SupportTypeOver { get; init; }
        public int? CurrentSupportType { get; init; }
        public int? CurrentSupportTypeOver { get; init; }
        public int? CurrentNormalSupportStyle { get; init; }
        public int? CurrentNormalSupportStyleOver { get; init; }
        public int? TreeSupportThresholdAngle { get; init; }
        public int? TreeSupportThresholdAngleOver { get; init; }
        public double? TreeSupportBranchDistance { get; init; }
        public double? TreeSupportBranchDistanceOver { get; init; }
        public double? TreeSupportBranchDiameter { get; init; }
        public double? TreeSupportBranchDiameterOver { get; init; }
        public double? TreeSupportBranchAngle { get; init; }
        public double? TreeSupportBranchAngleOver { get; init; }
        public double? TreeSupportBranchDiameterAngle { get; init; }
        public double? TreeSupportBranchDiameterAngleOver { get; init; }
        public double TreeSupportXYDistance { get; init; }
        public double? TreeSupportXYDistanceOver { get; init; }
        public bool TreeSupportAutoBrim { get; init; }
        public bool? TreeSupportAutoBrimOver { get; init; }
        public bool ClassicSupportAutoBrim { get; init; }
        public bool? ClassicSupportAutoBrimOver { get; init; }
        /// <summary>
        /// The two brim widths and their two Over values are declared in a different order from the
        /// other pairs. Only the names link each width to its Over, so the declaration order does
        /// not change which values belong together.
        /// </summary>
        public double TreeSupportBrimWidth { get; init; }
        public double ClassicSupportBrimWidth { get; init; }
        public double? TreeSupportBrimWidthOver { get; init; }
        public double? ClassicSupportBrimWidthOver { get; init; }
        public double TreeSupportTopZDistance { get; init; }
        public double? TreeSupportTopZDistanceOver { get; init; }
        public double TreeSupportBottomZDistance { get; init; }
        public double? TreeSupportBottomZDistanceOver { get; init; }
        public bool TreeSupportUseIndependentLayerHeight { get; init; }
        public bool? TreeSupportUseIndependentLayerHeightOver { get; init; }
        public double TreeSupportMinLayerHeight { get; init; }
        public double? TreeSupportMinLayerHeightOver { get; init; }
        public double TreeSupportMaxLayerHeight { get; init; }
        public double? TreeSupportMaxLayerHeightOver { get; init; }
        public double TreeSupportInterfaceFillAngle { get; init; }
        public double? TreeSupportInterfaceFillAngleOver { get; init; }
        public double TreeSupportInterfaceFillAngleStep { get; init; }
        public double? TreeSupportInterfaceFillAngleStepOver { get; init; }
        /// <summary>
        /// The tree support body infill type, hybrid normal fill type and mode are stored as raw
        /// ints rather than enums. Any integer is accepted, and its meaning is left to the code
        /// that reads it.
        /// </summary>
        public int TreeSupportBodyInfillType { get; init; }
        public int? TreeSupportBodyInfillTypeOver { get; init; }
        public int TreeSupportHybridNormalFillType { get; init; }
        public int? TreeSupportHybridNormalFillTypeOver { get; init; }
        public int TreeSupportBodyFillDensity { get; init; }
        public int? TreeSupportBodyFillDensityOver { get; init; }
        public double TreeSupportBodyFillAngle { get; init; }
        public double? TreeSupportBodyFillAngleOver { get; init; }
        public double TreeSupportBodyFillAngleStep { get; init; }
        public double? TreeSupportBodyFillAngleStepOver { get; init; }
        public int TreeSupportWallCount { get; init; }
        public int? TreeSupportWallCountOver { get; init; }
        public int TreeSupportMode { get; init; }
        public int? TreeSupportModeOver { get; init; }
        public bool TreeSupportCriticalRegionsOnly { get; init; }
        public bool? TreeSupportCriticalRegionsOnlyOver { get; init; }
        public bool TreeSupportRemoveSmallOverhangs { get; init; }
        public bool? TreeSupportRemoveSmallOverhangsOver { get; init; }
        public double OrganicTreeSupportBranchAngle { get; init; }
        public double? OrganicTreeSupportBranchAngleOver { get; init; }
        public double OrganicTreeSupportPreferredBranchAngle { get; init; }
        public double? OrganicTreeSupportPreferredBranchAngleOver { get; init; }
        public double OrganicTreeSupportBranchDistance { get; init; }
        public double? OrganicTreeSupportBranchDistanceOver { get; init; }
        public double OrganicTreeSupportBranchDiameter { get; init; }
        public double? OrganicTreeSupportBranchDiameterOver { get; init; }
        public double OrganicTreeSupportTipDiameter { get; init; }
        public double? OrganicTreeSupportTipDiameterOver { get; init; }
        public int OrganicTreeSupportTopDensity { get; init; }
        public int? OrganicTreeSupportTopDensityOver { get; init; }
        /// <summary>
        /// The wipe tower print speed is declared apart from the other wipe tower settings. Unlike
        /// them, it has a nullable base value that starts as null.
        /// </summary>
        public int? WipeTowerPrintSpeed { get; init; }
        public int? WipeTowerPrintSpeedOver { get; init; }
        public int InsetXFCalcOrder { get; init; }
        public int? InsetXFCalcOrderOver { get; init; }
        public bool MustGenerateFiberPerimeters { get; init; }
        public bool? MustGenerateFiberPerimetersOver { get; init; }
        /// <summary>
        /// The two compensation ratios start at 1.0 rather than 0. An instance created without
        /// setting them holds 1.0 for both base values and null for both Over values.
        /// </summary>
        public double PlasticExtrusionCompensationRatio { get; init; } = 1.0;
        public double? PlasticExtrusionCompensationRatioOver { get; init; }
        public double FiberExtrusionCompensationRatio { get; init; } = 1.0;
        public double? FiberExtrusionCompensationRatioOver { get; init; }
        /// <summary>
        /// The six fiber seam settings have no Over companion and are all nullable, so each starts
        /// as null and can stay unset.
        /// </summary>
        public bool? EnableAdjustSeamStartPositionFiber { get; init; }
        public int? SeamStartPositionTypeFiber { get; init; }
        public double? SeamStartPositionOffsetFiber { get; init; }
        public bool? EnableAdjustSeamDistributionPositionFiber { get; init; }
        public int? SeamDistributionPositionTypeFiber { get; init; }
        public double? SeamDistributionPositionOffsetFiber { get; init; }
        /// <summary>
        /// The two support width values ending in MM start at 0.4 and have no Over form.
        /// InfillFCellularEWMM and InsetXFEWMM below have no initializer, so they start at 0.
        /// </summary>
        public double SupportInterfaceEWMM { get; init; } = 0.4;
        public double SupportEWMM { get; init; } = 0.4;
        /// <summary>
        /// PutFiberSeamOnLongestEdgeEnd is a single bool with no Over companion and starts false.
        /// </summary>
        public bool PutFiberSeamOnLongestEdgeEnd { get; init; }
        public double InfillFCellularEWMM { get; init; }
        public double InsetXFEWMM { get; init; }
        /// <summary>
        /// The four FiberFL values close the record as single doubles with no Over companions and
        /// no initializers, so each starts at 0.
        /// </summary>
        public double FiberFLExtrusionMultP { get; init; }
        public double FiberFLEWMM { get; init; }
        public double FiberFLThicknessMM { get; init; }
        public double FiberFLSpeedCoeff { get; init; }
    }
}
