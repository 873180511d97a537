/*
 * Builds the set of print-profile settings that callers read as one object, where each property
 * wraps one setting's entry together with an edition tag. Settings without bounds use ValueInfo<T>
 * holding a single value, while bounded ones use ValueInfoLimit<T>, which the factories build from
 * three numbers. The constructor fills the entries with one typed factory call per setting. It
 * takes edition tags, integers and booleans from ConstantProvider.GetConstant, doubles from
 * ConstantProvider.NumericConstants, and some text from StringTable. Three more entries come from
 * property initializers, which C# runs before the constructor body, and a few get-only aliases
 * return existing entries under other spellings.
 */
using System;
using Aura2.Aura.Models.Enums;

namespace Aura2.Aura.Models.Limits
{
    /// <summary>
    /// Every declared property has a public setter, so a caller can replace any entry after
    /// construction. The get-only aliases near the end read their backing property on each access,
    /// so they follow such a replacement. The class holds no other fields, and no constructor
    /// statement reads another property, so each entry depends only on its own factory call.
    /// </summary>
    public class ProfileLimits
    {
        /// <summary>
        /// The profile's own edition. Its factory call passes the same cast constant twice, once as
        /// the entry's edition tag and once as its value. The two stay equal only while both
        /// arguments are edited together.
        /// </summary>
        public ValueInfo<Edition> Edition { get; set; }
        /// <summary>
        /// Text entry whose starting value comes from a StringTable lookup by index rather than an
        /// inline literal. Each new instance asks the table again, so the name follows whatever the
        /// table returns at construction time.
        /// </summary>
        public ValueInfo<String> Name { get; set; }
        /// <summary>
        /// Boolean entries are built by BoolValueFactory2 from a comparison of a ConstantProvider
        /// integer with zero. The stored value is therefore a real C# bool, and any nonzero
        /// constant gives true.
        /// </summary>
        public ValueInfo<Boolean> IsUniversal { get; set; }
        public ValueInfo<Boolean> GenerateBrim { get; set; }
        public ValueInfo<Boolean> GenerateBrimInHoles { get; set; }
        /// <summary>
        /// First of the bounded numeric entries. The generic argument fixes which factory and which
        /// provider lookup the constructor must use: Double entries go through DoubleLimitFactory
        /// with NumericConstants, and int entries through IntLimitFactory with GetConstant.
        /// Changing the type here means changing both calls in the matching assignment.
        /// </summary>
        public ValueInfoLimit<Double> BrimEWCoeff { get; set; }
        public ValueInfoLimit<Double> BrimExtrusionMultP { get; set; }
        public ValueInfoLimit<int> BrimLoops { get; set; }
        public ValueInfoLimit<Double> BrimDistanceToPart { get; set; }
        public ValueInfoLimit<Double> InfillFCellularEW { get; set; }
        public ValueInfoLimit<Double> InfillFCellularExtrusionFPercent { get; set; }
        public ValueInfoLimit<Double> InfillFCellularSpeedCoeff { get; set; }
        public ValueInfoLimit<Double> InfillFCellularMinSegmentLength { get; set; }
        public ValueInfoLimit<Double> InfillFCellularExtendIntoPerimeters { get; set; }
        public ValueInfoLimit<Double> InfillPCellularExtrusionMultP { get; set; }
        public ValueInfoLimit<Double> InfillPCellularEWCoeff { get; set; }
        /// <summary>
        /// Enum-valued entry filled by casting a ConstantProvider integer to InfillType. C# does
        /// not check such a cast against the declared members, so a changed constant would store an
        /// undeclared enum value here without any error at construction.
        /// </summary>
        public ValueInfo<InfillType> InfillPCellularFillType { get; set; }
        public ValueInfoLimit<int> InfillPCellularFillDensity { get; set; }
        public ValueInfoLimit<Double> InfillPCellularFillAngle { get; set; }
        public ValueInfoLimit<Double> InfillPCellularFillAngleStep { get; set; }
        public ValueInfoLimit<int> InfillPCellularSpeed { get; set; }
        public ValueInfoLimit<Double> Inset0ExtrusionMultP { get; set; }
        public ValueInfoLimit<Double> Inset0EWCoeff { get; set; }
        public ValueInfoLimit<int> Inset0Count { get; set; }
        public ValueInfoLimit<int> Inset0Speed { get; set; }
        public ValueInfoLimit<Double> OuterContourExpansion { get; set; }
        public ValueInfoLimit<Double> HolesExpansion { get; set; }
        public ValueInfoLimit<Double> FLExtrusionMultP { get; set; }
        public ValueInfoLimit<Double> FLEWCoeffToNormal { get; set; }
        public ValueInfoLimit<Double> FLThickness { get; set; }
        public ValueInfoLimit<int> FLSpeed { get; set; }
        public ValueInfoLimit<Double> FiberFLExtrusionMultP { get; set; }
        public ValueInfoLimit<Double> FiberFLEWCoeffToNormal { get; set; }
        public ValueInfoLimit<Double> FiberFLThickness { get; set; }
        public ValueInfoLimit<Double> FiberFLSpeedCoeff { get; set; }
        /// <summary>
        /// Both interface switches compare GetConstant(0) with zero, the same index that
        /// IsUniversal and GenerateBrim use, so all four start with the same truth value.
        /// </summary>
        public ValueInfo<Boolean> GenerateSupportTopInterface { get; set; }
        public ValueInfo<Boolean> GenerateSupportBottomInterface { get; set; }
        public ValueInfoLimit<int> SupportTopInterfaceLayerCount { get; set; }
        public ValueInfoLimit<int> SupportBottomInterfaceLayerCount { get; set; }
        public ValueInfoLimit<Double> SupportInterfaceExtrusionMultrP { get; set; }
        public ValueInfoLimit<int> SupportInterfaceShellLoopsCount { get; set; }
        public ValueInfoLimit<Double> SupportInterfaceEWCoeff { get; set; }
        public ValueInfoLimit<int> SupportInterfaceFillDensity { get; set; }
        public ValueInfoLimit<int> SupportInterfaceSpeed { get; set; }
        /// <summary>
        /// SupportInterfaceFillType and TreeInterfaceSupportInfillType have the same enum type and
        /// receive identical factory arguments. They are still two properties filled by two
        /// separate calls, and setting one leaves the other as it was.
        /// </summary>
        public ValueInfo<TreeInterfaceSupportInfillType> SupportInterfaceFillType { get; set; }
        public ValueInfoLimit<Double> MacroLayerHeight { get; set; }
        public ValueInfoLimit<int> Inset0RatioToMacro { get; set; }
        public ValueInfoLimit<int> InsetXPRatioToMacro { get; set; }
        public ValueInfoLimit<int> InfillRatioToMacro { get; set; }
        public ValueInfoLimit<int> SupportThickRatioToMacro { get; set; }
        /// <summary>
        /// The motion switches from DoZHop through DoWipeNozzle all use edition index 14 and
        /// compare GetConstant(3) with zero, so they start equal to one another.
        /// </summary>
        public ValueInfo<Boolean> DoZHop { get; set; }
        public ValueInfo<Boolean> DoAvoidCrossingPerimeters { get; set; }
        public ValueInfoLimit<Double> AvoidCrossingInnerOffsetCoeff { get; set; }
        public ValueInfoLimit<Double> AvoidCrossingOuterOffsetCoeff { get; set; }
        public ValueInfo<Boolean> DoRetractOnlyWhenCrossingPerimeters { get; set; }
        public ValueInfo<Boolean> DoRetractOnLayerChange { get; set; }
        public ValueInfo<Boolean> DoCoastAtEnd { get; set; }
        public ValueInfo<Boolean> DoWipeNozzle { get; set; }
        public ValueInfoLimit<Double> InfillExtensionIntoPerimeters { get; set; }
        public ValueInfoLimit<int> MinLayerTimeForSlowing { get; set; }
        public ValueInfoLimit<Double> TrimGapRatio { get; set; }
        /// <summary>
        /// StartGCode, EndGCode and Description are the only text entries given an inline literal
        /// in the constructor. Name, MinWidthTopSurface and InfillFSolidAngleList take their text
        /// from StringTable instead.
        /// </summary>
        public ValueInfo<String> StartGCode { get; set; }
        public ValueInfo<String> EndGCode { get; set; }
        /// <summary>
        /// Version is built by IntLimitFactory like the counts rather than as a plain ValueInfo. It
        /// therefore carries the same three-number shape as every other int limit, under edition
        /// index 17.
        /// </summary>
        public ValueInfoLimit<int> Version { get; set; }
        public ValueInfo<String> Description { get; set; }
        public ValueInfo<Boolean> GenerateOverhangInsets { get; set; }
        public ValueInfoLimit<Double> OverhangInsetPFlowMultiplier { get; set; }
        public ValueInfoLimit<int> OverhangInsetPSpeed { get; set; }
        public ValueInfo<Boolean> GenerateOverhangInfill { get; set; }
        public ValueInfoLimit<int> OverhangInfillTemperatureShift { get; set; }
        public ValueInfoLimit<Double> OverhangInfillPExtrusionMult { get; set; }
        public ValueInfoLimit<int> OverhangInfillPSpeed { get; set; }
        public ValueInfoLimit<int> OverhangInfillPFanSpeed { get; set; }
        public ValueInfo<Boolean> OverhangInfillPOverrideFanSpeed { get; set; }
        public ValueInfo<Boolean> UseClassicWallGenerator { get; set; }
        /// <summary>
        /// Resolution is a Double entry without bounds. DoubleInfoFactory receives only the edition
        /// and one NumericConstants value, unlike the DoubleLimitFactory entries, which take three
        /// numbers.
        /// </summary>
        public ValueInfo<Double> Resolution { get; set; }
        /// <summary>
        /// Holds text even though the settings around it are numeric. Its value comes from
        /// StringTable, so any reader that needs a number has to convert the string itself.
        /// </summary>
        public ValueInfo<String> MinWidthTopSurface { get; set; }
        public ValueInfoLimit<Double> InsetXPExtrusionMultP { get; set; }
        public ValueInfoLimit<Double> InsetXPEWCoeff { get; set; }
        public ValueInfoLimit<int> InsetXPCount { get; set; }
        public ValueInfoLimit<int> InsetXPSpeed { get; set; }
        public ValueInfo<Boolean> FiberDoZHopAfterCut { get; set; }
        /// <summary>
        /// The property shares its name with its enum type. In its cast the constructor spells the
        /// type with the full Models.Enums path, which keeps the type and this property visibly
        /// apart; Edition and the support infill-type properties follow the same pattern.
        /// </summary>
        public ValueInfo<FiberPrintOrder> FiberPrintOrder { get; set; }
        public ValueInfoLimit<int> FiberStartMaxSpeed { get; set; }
        public ValueInfoLimit<int> FiberStartMinSpeed { get; set; }
        public ValueInfoLimit<int> FiberStartMinLimitSpeed { get; set; }
        public ValueInfoLimit<int> FiberNormalMaxSpeed { get; set; }
        public ValueInfoLimit<int> FiberNormalMinSpeed { get; set; }
        public ValueInfoLimit<int> FiberNormalMinLimitSpeed { get; set; }
        public ValueInfoLimit<int> FiberFinishMaxSpeed { get; set; }
        public ValueInfoLimit<int> FiberFinishMinSpeed { get; set; }
        public ValueInfoLimit<int> FiberFinishMinLimitSpeed { get; set; }
        /// <summary>
        /// This switch and the two correction-move numbers below are independent entries. The
        /// constructor builds all three on every instance, and none is read to build another.
        /// </summary>
        public ValueInfo<Boolean> OverrideCorrectionSegmentSpeed { get; set; }
        public ValueInfoLimit<Double> CorrectionMoveSpeed { get; set; }
        public ValueInfoLimit<Double> CorrectionMoveFiberFeedrate { get; set; }
        public ValueInfoLimit<Double> FiberMinRadius { get; set; }
        public ValueInfoLimit<Double> FiberMaxArcSegmentLength { get; set; }
        public ValueInfoLimit<Double> FiberStartLength { get; set; }
        public ValueInfoLimit<Double> FiberSlowLength { get; set; }
        public ValueInfoLimit<Double> FiberTensionLength { get; set; }
        public ValueInfoLimit<Double> FiberTensionFeedrate { get; set; }
        public ValueInfoLimit<Double> FiberTensionReleaseFraction { get; set; }
        public ValueInfoLimit<Double> FiberAfterCutExtrusionMultP { get; set; }
        /// <summary>
        /// Most fiber infill entries, from GenerateFiberInfill through InfillFSolidAngleList, use
        /// edition index 17, but InfillFAnisogridRibPlacement uses index 14. Entries for one
        /// feature therefore need not share one edition tag.
        /// </summary>
        public ValueInfo<bool> GenerateFiberInfill { get; set; }
        public ValueInfo<FiberInfillType> InfillFType { get; set; }
        public ValueInfoLimit<int> InfillFRhombicFillDensity { get; set; }
        public ValueInfoLimit<int> InfillFRhombicFirstRibAngle { get; set; }
        public ValueInfoLimit<int> InfillFRhombicSecondRibAngle { get; set; }
        public ValueInfoLimit<int> InfillFAnisogridFillDensity { get; set; }
        public ValueInfoLimit<int> InfillFAnisogridFillAngle { get; set; }
        public ValueInfoLimit<int> InfillFAnisogridRibsAngle { get; set; }
        public ValueInfoLimit<int> InfillFIsogridFillDensity { get; set; }
        public ValueInfoLimit<int> InfillFIsogridFillAngle { get; set; }
        public ValueInfoLimit<int> InfillFTetragridFillDensity { get; set; }
        public ValueInfoLimit<int> InfillFTetragridFillAngle { get; set; }
        public ValueInfoLimit<int> InfillFTetragridRibsAngle { get; set; }
        public ValueInfoLimit<int> InfillFTetragridSideAngle { get; set; }
        /// <summary>
        /// A list stored as a single string from StringTable. Nothing in this class splits or
        /// checks it, so its content is whatever the table returns.
        /// </summary>
        public ValueInfo<String> InfillFSolidAngleList { get; set; }
        public ValueInfo<AnisogridRibPlacement> InfillFAnisogridRibPlacement { get; set; }
        public ValueInfo<Boolean> GenerateFiberPerimeters { get; set; }
        public ValueInfoLimit<int> InsetFOuterCount { get; set; }
        public ValueInfoLimit<int> InsetFInnerCount { get; set; }
        public ValueInfoLimit<int> InsetXPOuterWithFiberCount { get; set; }
        public ValueInfoLimit<int> InsetXPInnerWithFiberCount { get; set; }
        public ValueInfoLimit<Double> InsetXFEW { get; set; }
        public ValueInfoLimit<Double> InsetXFExtrusionFPercent { get; set; }
        public ValueInfoLimit<Double> InsetXFSpeedCoeff { get; set; }
        public ValueInfoLimit<Double> MinimumPerimeterLength { get; set; }
        public ValueInfo<Boolean> GenerateSkirt { get; set; }
        public ValueInfoLimit<Double> SkirtExtrusionMultP { get; set; }
        public ValueInfoLimit<Double> SkirtDistance { get; set; }
        public ValueInfoLimit<int> SkirtLoops { get; set; }
        public ValueInfoLimit<Double> InfillFSolidEW { get; set; }
        public ValueInfoLimit<Double> InfillFSolidExtrusionFPercent { get; set; }
        public ValueInfoLimit<Double> InfillFSolidSpeedCoeff { get; set; }
        public ValueInfoLimit<Double> InfillFSolidMinSegmentLength { get; set; }
        public ValueInfoLimit<Double> InfillFSolidExtendIntoPerimeters { get; set; }
        public ValueInfoLimit<Double> InfillPSolidExtrusionMultP { get; set; }
        public ValueInfoLimit<Double> InfillPSolidEWCoeff { get; set; }
        public ValueInfoLimit<int> InfillPSolidBottomTopLayerCount { get; set; }
        public ValueInfoLimit<Double> InfillPSolidFillAngle { get; set; }
        public ValueInfoLimit<Double> InfillPSolidFillAngleStep { get; set; }
        public ValueInfo<Boolean> InfillPSolidDoThinLayersOnTop { get; set; }
        public ValueInfoLimit<int> InfillPSolidSpeed { get; set; }
        /// <summary>
        /// GenerateSupport uses edition index 17, while the other support entries below use index
        /// 12 or 14. It takes its value from GetConstant(3).
        /// </summary>
        public ValueInfo<Boolean> GenerateSupport { get; set; }
        public ValueInfoLimit<Double> SupportExtrusionMultP { get; set; }
        public ValueInfoLimit<Double> SupportEWCoeff { get; set; }
        public ValueInfo<SupportInfillType> SupportFillType { get; set; }
        /// <summary>
        /// CurrentSupportType and CurrentNormalSupportStyle cast GetConstant(0) under edition index
        /// 12. SupportFillType casts GetConstant(3) under index 12, and
        /// ClassicSupportBodyInfillType casts GetConstant(3) under index 14.
        /// </summary>
        public ValueInfo<SupportType> CurrentSupportType { get; set; }
        public ValueInfo<NormalSupportStyle> CurrentNormalSupportStyle { get; set; }
        public ValueInfo<ClassicSupportBodyInfillType> ClassicSupportBodyInfillType { get; set; }
        public ValueInfoLimit<Double> SupportBasePatternSpacing { get; set; }
        public ValueInfoLimit<Double> SupportTopInterfaceSpacing { get; set; }
        public ValueInfoLimit<Double> SupportBottomInterfaceSpacing { get; set; }
        public ValueInfoLimit<Double> ClassicSupportBasePatternSpacing { get; set; }
        public ValueInfo<ClassicSupportGenerationMode> ClassicSupportMode { get; set; }
        public ValueInfoLimit<Double> ClassicSupportBaseFillAngle { get; set; }
        public ValueInfoLimit<Double> TreeSupportTopInterfaceSpacing { get; set; }
        public ValueInfoLimit<Double> TreeSupportBottomInterfaceSpacing { get; set; }
        public ValueInfo<TreeInterfaceSupportInfillType> TreeInterfaceSupportInfillType { get; set; }
        public ValueInfoLimit<Double> TreeSupportInterfaceFillAngle { get; set; }
        public ValueInfoLimit<Double> TreeSupportInterfaceFillAngleStep { get; set; }
        public ValueInfoLimit<Double> ClassicSupportTopInterfaceSpacing { get; set; }
        public ValueInfoLimit<Double> ClassicSupportBottomInterfaceSpacing { get; set; }
        public ValueInfo<ClassicInterfaceSupportInfillType> ClassicInterfaceSupportInfillType { get; set; }
        public ValueInfoLimit<Double> ClassicSupportInterfaceFillAngle { get; set; }
        public ValueInfoLimit<Double> ClassicSupportInterfaceFillAngleStep { get; set; }
        public ValueInfoLimit<int> SupportThresholdAngleDegree { get; set; }
        public ValueInfoLimit<Double> ClassicSupportTopZDistance { get; set; }
        public ValueInfoLimit<Double> ClassicSupportBottomZDistance { get; set; }
        public ValueInfoLimit<Double> ClassicSupportXYDistance { get; set; }
        public ValueInfoLimit<Double> SupportObjectFirstLayerGap { get; set; }
        public ValueInfoLimit<Double> ClassicSupportExpansion { get; set; }
        public ValueInfoLimit<Double> ClassicSupportBrimWidth { get; set; }
        public ValueInfo<Boolean> ClassicSupportAutoBrim { get; set; }
        public ValueInfoLimit<Double> TreeSupportTopZDistance { get; set; }
        public ValueInfoLimit<Double> TreeSupportBottomZDistance { get; set; }
        public ValueInfoLimit<Double> TreeSupportExpansion { get; set; }
        public ValueInfo<Boolean> ClassicSupportUseIndependentLayerHeight { get; set; }
        public ValueInfoLimit<Double> ClassicSupportMinLayerHeight { get; set; }
        public ValueInfoLimit<Double> ClassicSupportMaxLayerHeight { get; set; }
        public ValueInfo<Boolean> ClassicSupportRemoveSmallOverhang { get; set; }
        public ValueInfoLimit<int> ClassicSupportWallCount { get; set; }
        public ValueInfoLimit<Double> OrganicTreeSupportInterfaceFillAngle { get; set; }
        /// <summary>
        /// Unlike ClassicSupportBodyInfillType, which is typed with an enum, the organic and hybrid
        /// infill-type and mode entries are plain int limits. The compiler ties their values to no
        /// enum, and their range comes only from the three integers passed to IntLimitFactory.
        /// </summary>
        public ValueInfoLimit<int> OrganicTreeSupportBodyInfillType { get; set; }
        public ValueInfoLimit<int> OrganicTreeSupportBodyFillDensity { get; set; }
        public ValueInfoLimit<Double> OrganicTreeSupportBodyFillAngle { get; set; }
        public ValueInfoLimit<Double> OrganicTreeSupportBodyFillAngleStep { get; set; }
        public ValueInfoLimit<int> OrganicTreeSupportMode { get; set; }
        public ValueInfoLimit<Double> OrganicTreeSupportExpansion { get; set; }
        public ValueInfo<Boolean> OrganicTreeSupportAutoBrim { get; set; }
        public ValueInfoLimit<Double> OrganicTreeSupportBrimWidth { get; set; }
        public ValueInfoLimit<Double> OrganicTreeSupportInterfaceFillAngleStep { get; set; }
        public ValueInfoLimit<Double> OrganicTreeSupportBranchDiameterAngle { get; set; }
        public ValueInfoLimit<int> OrganicTreeSupportWallCount { get; set; }
        public ValueInfoLimit<Double> OrganicTreeSupportXYDistance { get; set; }
        public ValueInfoLimit<Double> OrganicTreeSupportTopZDistance { get; set; }
        public ValueInfoLimit<Double> OrganicTreeSupportBottomZDistance { get; set; }
        public ValueInfoLimit<int> OrganicTreeInterfaceSupportInfillType { get; set; }
        public ValueInfoLimit<Double> OrganicTreeSupportTopInterfaceSpacing { get; set; }
        public ValueInfoLimit<Double> OrganicTreeSupportBottomInterfaceSpacing { get; set; }
        public ValueInfoLimit<int> OrganicTreeSupportTopInterfaceLayerCount { get; set; }
        public ValueInfoLimit<int> OrganicTreeSupportBottomInterfaceLayerCount { get; set; }
        /// <summary>
        /// Hybrid support repeats many classic, tree and organic settings under its own names. Each
        /// hybrid entry is built by its own factory call, and nothing here copies values between a
        /// hybrid entry and its counterpart, so editing one leaves the other unchanged.
        /// </summary>
        public ValueInfoLimit<int> HybridSupportMode { get; set; }
        public ValueInfo<Boolean> HybridSupportOnBuildPlateOnly { get; set; }
        public ValueInfoLimit<int> HybridSupportThresholdAngleDegree { get; set; }
        public ValueInfo<Boolean> HybridSupportCriticalRegionsOnly { get; set; }
        public ValueInfo<Boolean> HybridSupportRemoveSmallOverhangs { get; set; }
        public ValueInfoLimit<Double> HybridSupportExpansion { get; set; }
        public ValueInfoLimit<Double> HybridSupportXYDistance { get; set; }
        public ValueInfoLimit<Double> HybridSupportTopZDistance { get; set; }
        public ValueInfoLimit<Double> HybridSupportBottomZDistance { get; set; }
        public ValueInfo<Boolean> HybridSupportUseIndependentLayerHeight { get; set; }
        public ValueInfoLimit<Double> HybridSupportMinLayerHeight { get; set; }
        public ValueInfoLimit<Double> HybridSupportMaxLayerHeight { get; set; }
        public ValueInfo<Boolean> HybridSupportGenerateTopInterface { get; set; }
        public ValueInfoLimit<int> HybridSupportTopInterfaceLayerCount { get; set; }
        public ValueInfo<Boolean> HybridSupportGenerateBottomInterface { get; set; }
        public ValueInfoLimit<int> HybridSupportBottomInterfaceLayerCount { get; set; }
        public ValueInfoLimit<Double> HybridTreeSupportBranchDistance { get; set; }
        public ValueInfoLimit<Double> HybridTreeSupportBranchDiameter { get; set; }
        public ValueInfoLimit<Double> HybridTreeSupportBranchAngle { get; set; }
        public ValueInfoLimit<Double> HybridTreeSupportBranchDiameterAngle { get; set; }
        public ValueInfoLimit<int> HybridTreeSupportBodyInfillType { get; set; }
        public ValueInfoLimit<int> HybridTreeSupportBodyFillDensity { get; set; }
        public ValueInfoLimit<Double> HybridTreeSupportBodyFillAngle { get; set; }
        public ValueInfoLimit<Double> HybridTreeSupportBodyFillAngleStep { get; set; }
        public ValueInfoLimit<int> HybridTreeSupportWallCount { get; set; }
        public ValueInfoLimit<int> HybridClassicSupportBodyInfillType { get; set; }
        public ValueInfoLimit<Double> HybridClassicSupportBasePatternSpacing { get; set; }
        public ValueInfoLimit<Double> HybridClassicSupportBaseFillAngle { get; set; }
        public ValueInfoLimit<int> HybridClassicSupportWallCount { get; set; }
        public ValueInfoLimit<int> HybridTreeInterfaceSupportInfillType { get; set; }
        public ValueInfoLimit<Double> HybridTreeSupportInterfaceFillAngle { get; set; }
        public ValueInfoLimit<Double> HybridTreeSupportInterfaceFillAngleStep { get; set; }
        public ValueInfoLimit<Double> HybridTreeSupportTopInterfaceSpacing { get; set; }
        public ValueInfoLimit<Double> HybridTreeSupportBottomInterfaceSpacing { get; set; }
        public ValueInfoLimit<int> HybridClassicInterfaceSupportInfillType { get; set; }
        public ValueInfoLimit<Double> HybridClassicSupportTopInterfaceSpacing { get; set; }
        public ValueInfoLimit<Double> HybridClassicSupportBottomInterfaceSpacing { get; set; }
        public ValueInfo<Boolean> HybridTreeSupportAutoBrim { get; set; }
        public ValueInfo<Boolean> HybridClassicSupportAutoBrim { get; set; }
        public ValueInfoLimit<Double> HybridTreeSupportBrimWidth { get; set; }
        public ValueInfoLimit<Double> HybridClassicSupportBrimWidth { get; set; }
        /// <summary>
        /// SupportFillDensity is a Double limit, while the infill, interface and tree-body
        /// densities are int limits. Its bounds come from NumericConstants, not GetConstant.
        /// </summary>
        public ValueInfoLimit<Double> SupportFillDensity { get; set; }
        public ValueInfoLimit<Double> SupportFillAngle { get; set; }
        public ValueInfoLimit<int> SupportShellLoopsCount { get; set; }
        public ValueInfoLimit<int> SupportSpeed { get; set; }
        public ValueInfo<Boolean> SupportDoAirgaps { get; set; }
        /// <summary>
        /// The two air gaps differ in type. SupportAirGapTop is an int limit built with the same
        /// arguments as SupportThresholdAngleDegree, while SupportAirGapBottom is a Double limit.
        /// </summary>
        public ValueInfoLimit<int> SupportAirGapTop { get; set; }
        public ValueInfoLimit<Double> SupportAirGapBottom { get; set; }
        public ValueInfoLimit<Double> SupportXYDistance { get; set; }
        public ValueInfoLimit<Double> TreeSupportXYDistance { get; set; }
        public ValueInfoLimit<Double> SupportExpansion { get; set; }
        public ValueInfoLimit<Double> SelfSupportDistanceCoeff { get; set; }
        public ValueInfo<Boolean> GenerateInternalSupport { get; set; }
        public ValueInfo<Boolean> GenerateWipeTower { get; set; }
        /// <summary>
        /// The wipe-tower position and size entries all use edition index 12 and share their second
        /// and third NumericConstants indices with each other, apart from width and length, whose
        /// second index differs.
        /// </summary>
        public ValueInfoLimit<Double> WipeTowerPosX { get; set; }
        public ValueInfoLimit<Double> WipeTowerPosY { get; set; }
        public ValueInfoLimit<Double> WipeTowerWidth { get; set; }
        public ValueInfoLimit<Double> WipeTowerLength { get; set; }
        public ValueInfoLimit<int> WipeTowerLoopsCount { get; set; }
        public ValueInfoLimit<int> WipeTowerBrimLoopsCount { get; set; }
        /// <summary>
        /// EnableArcFitting and IsSpiralVase are built like GenerateWipeTower, with edition index
        /// 12 and GetConstant(3), so the three start with the same truth value.
        /// </summary>
        public ValueInfo<Boolean> EnableArcFitting { get; set; }
        public ValueInfo<Boolean> IsSpiralVase { get; set; }

        /// <summary>
        /// Every property is assigned here, so none is null after construction. A setting added
        /// above must also be created here, or it stays null.
        /// </summary>
        /// <summary>The limits with their default entries (a new object each call).</summary>
        public static ProfileLimits Create() => new ProfileLimits();

        /// <summary>
        /// No statement here reads a property assigned earlier, so reordering the assignments does
        /// not change the result. InfillSBottomTopLayerCount, WipeSpeedPercent and
        /// UseCurrentPrintSpeedForWipePercent are already set when this body starts, because C#
        /// runs property initializers first.
        /// </summary>
        public ProfileLimits()
        {
            // The edition factory gets the cast constant both as tag and as value; see the Edition
            // property.
            Edition = EditionInfoFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), (Models.Enums.Edition)ConstantProvider.GetConstant(12));
            // Index 19035 is a StringTable key, not a number the profile uses. The edition tag
            // here is index 17, unlike the index 12 of Edition itself.
            Name = StringValueFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(17), StringTable.GetFormatString(19035));
            IsUniversal = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(0) != 0);
            GenerateBrim = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(0) != 0);
            // GenerateBrim compares GetConstant(0) with zero and GenerateBrimInHoles compares
            // GetConstant(3), so the two brim switches can start with different values even though
            // they share edition index 17.
            GenerateBrimInHoles = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(3) != 0);
            // BrimEWCoeff and BrimExtrusionMultP share their second and third NumericConstants
            // indices (76 and 18) and differ only in the first, 176 against 2.
            BrimEWCoeff = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(176), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(18));
            BrimExtrusionMultP = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(18));
            // BrimLoops is an int limit under edition index 14, with its integers read from
            // GetConstant(2), GetConstant(3) and GetConstant(9).
            BrimLoops = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(2), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(9));
            // BrimDistanceToPart passes NumericConstants(7) as both its first and second number,
            // so those two start equal.
            BrimDistanceToPart = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(83));
            // InfillFCellularEW, InsetXFEW and InfillFSolidEW are built from the identical
            // argument set. Each has its own call, so changing one call leaves the other two as
            // they were.
            InfillFCellularEW = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(68), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(27));
            InfillFCellularExtrusionFPercent = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(177), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(172));
            InfillFCellularSpeedCoeff = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(18));
            InfillFCellularMinSegmentLength = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(18), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(83));
            // InfillFCellularExtendIntoPerimeters, InfillExtensionIntoPerimeters and
            // InfillFSolidExtendIntoPerimeters all pass NumericConstants indices 7, 12 and 25
            // under edition index 12.
            InfillFCellularExtendIntoPerimeters = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(12), ConstantProvider.NumericConstants(25));
            InfillPCellularExtrusionMultP = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(18));
            InfillPCellularEWCoeff = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(43), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(18));
            // Casts GetConstant(0) to InfillType; see the InfillPCellularFillType property about
            // unchecked enum casts.
            InfillPCellularFillType = InfillTypeFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), (InfillType)ConstantProvider.GetConstant(0));
            InfillPCellularFillDensity = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(11), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(45));
            // The cellular fill angle and angle step share first and third indices (7 and 133) and
            // differ in the second, 7 against 152. The angle's first two arguments come from the
            // same index and so start equal.
            InfillPCellularFillAngle = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(133));
            InfillPCellularFillAngleStep = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(152), ConstantProvider.NumericConstants(133));
            InfillPCellularSpeed = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(11), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(9));
            // Inset0ExtrusionMultP takes the argument set already used by BrimExtrusionMultP and
            // InfillPCellularExtrusionMultP, which many later multipliers repeat as well. A bound
            // meant to be shared still has to be edited in each call on its own.
            Inset0ExtrusionMultP = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(18));
            Inset0EWCoeff = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(72), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(18));
            // Inset0Count and Inset0Speed share the edition and the last two integer indices (3
            // and 196), and differ in the first, 5 against 156.
            Inset0Count = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(5), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(196));
            Inset0Speed = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(156), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(196));
            // OuterContourExpansion and HolesExpansion start from identical arguments. Nothing in
            // this class links them afterwards.
            OuterContourExpansion = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(178), ConstantProvider.NumericConstants(27));
            HolesExpansion = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(178), ConstantProvider.NumericConstants(27));
            FLExtrusionMultP = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(18));
            FLEWCoeffToNormal = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(43), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(18));
            FLThickness = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(39), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(25));
            FLSpeed = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(77), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(9));
            FiberFLExtrusionMultP = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(18));
            FiberFLEWCoeffToNormal = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(43), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(18));
            FiberFLThickness = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(75), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(25));
            FiberFLSpeedCoeff = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(18));
            GenerateSupportTopInterface = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(0) != 0);
            GenerateSupportBottomInterface = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(0) != 0);
            // The top interface layer count takes GetConstant(3) as its second integer.
            SupportTopInterfaceLayerCount = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(5), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(8));
            // The bottom count matches the top count except that its second integer is the literal
            // -1 instead of GetConstant(3). The organic and hybrid top/bottom count pairs repeat
            // exactly this split.
            SupportBottomInterfaceLayerCount = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(5), -1, ConstantProvider.GetConstant(8));
            SupportInterfaceExtrusionMultrP = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(18));
            SupportInterfaceShellLoopsCount = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(8), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(196));
            SupportInterfaceEWCoeff = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(18));
            SupportInterfaceFillDensity = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(156), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(45));
            SupportInterfaceSpeed = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(156), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(192));
            // Identical to the TreeInterfaceSupportInfillType call further down: same factory,
            // edition index 12 and cast GetConstant(3).
            SupportInterfaceFillType = TreeInterfaceInfillInfoFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), (Models.Enums.TreeInterfaceSupportInfillType)ConstantProvider.GetConstant(3));
            MacroLayerHeight = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(75), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(27));
            // Inset0RatioToMacro starts from GetConstant(12), while InsetXPRatioToMacro,
            // InfillRatioToMacro and SupportThickRatioToMacro start from GetConstant(5). All four
            // share the edition and the other two integers.
            Inset0RatioToMacro = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(2));
            InsetXPRatioToMacro = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(5), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(2));
            InfillRatioToMacro = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(5), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(2));
            SupportThickRatioToMacro = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(5), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(2));
            DoZHop = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(3) != 0);
            DoAvoidCrossingPerimeters = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(3) != 0);
            // The two avoid-crossing coefficients share the second and third indices (180 and 18)
            // and differ in the first, 179 for inner and 181 for outer.
            AvoidCrossingInnerOffsetCoeff = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(179), ConstantProvider.NumericConstants(180), ConstantProvider.NumericConstants(18));
            AvoidCrossingOuterOffsetCoeff = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(181), ConstantProvider.NumericConstants(180), ConstantProvider.NumericConstants(18));
            DoRetractOnlyWhenCrossingPerimeters = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(3) != 0);
            DoRetractOnLayerChange = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(3) != 0);
            DoCoastAtEnd = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(3) != 0);
            DoWipeNozzle = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(3) != 0);
            InfillExtensionIntoPerimeters = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(12), ConstantProvider.NumericConstants(25));
            MinLayerTimeForSlowing = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(79), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(208));
            // TrimGapRatio uses NumericConstants(7) for both its first and second numbers and
            // index 3 for its third.
            TrimGapRatio = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(3));
            StartGCode = StringValueFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), "");
            EndGCode = StringValueFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), "");
            // Version reads GetConstant(0), GetConstant(3) and GetConstant(229). Its edition index
            // 17 matches Name and Description.
            Version = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(229));
            Description = StringValueFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(17), "");
            GenerateOverhangInsets = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(3) != 0);
            OverhangInsetPFlowMultiplier = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(18));
            OverhangInsetPSpeed = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(79), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(9));
            GenerateOverhangInfill = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(0) != 0);
            // OverhangInfillTemperatureShift is the only int limit here whose second integer comes
            // from GetConstant(235).
            OverhangInfillTemperatureShift = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(235), ConstantProvider.GetConstant(45));
            OverhangInfillPExtrusionMult = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(18));
            OverhangInfillPSpeed = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(79), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(9));
            // OverhangInfillPFanSpeed takes GetConstant(45) as both its first and third integer,
            // so those two start equal.
            OverhangInfillPFanSpeed = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(45), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(45));
            OverhangInfillPOverrideFanSpeed = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(3) != 0);
            UseClassicWallGenerator = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(0) != 0);
            // Resolution is the only DoubleInfoFactory call, with a single NumericConstants(81)
            // value.
            Resolution = DoubleInfoFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(81));
            // StringTable key 30692 supplies the text for MinWidthTopSurface.
            MinWidthTopSurface = StringValueFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), StringTable.GetFormatString(30692));
            InsetXPExtrusionMultP = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(18));
            InsetXPEWCoeff = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(43), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(18));
            InsetXPCount = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(196));
            InsetXPSpeed = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(11), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(196));
            FiberDoZHopAfterCut = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(3) != 0);
            FiberPrintOrder = FiberPrintOrderInfoFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), (Models.Enums.FiberPrintOrder)ConstantProvider.GetConstant(3));
            // The nine fiber speeds share edition index 12 and their last two integers
            // (GetConstant(0) and GetConstant(9)). Every MinLimit speed starts from
            // GetConstant(5), the Start and Finish maxima from GetConstant(18), and the Normal
            // maximum from GetConstant(2).
            FiberStartMaxSpeed = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(18), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(9));
            FiberStartMinSpeed = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(8), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(9));
            FiberStartMinLimitSpeed = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(5), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(9));
            FiberNormalMaxSpeed = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(2), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(9));
            FiberNormalMinSpeed = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(13), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(9));
            FiberNormalMinLimitSpeed = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(5), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(9));
            FiberFinishMaxSpeed = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(18), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(9));
            // FiberFinishMinSpeed passes GetConstant(0) as both its first and second integer, so
            // those two start equal; the other minimum speeds use indices 8 and 13 first.
            FiberFinishMinSpeed = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(9));
            FiberFinishMinLimitSpeed = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(5), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(9));
            OverrideCorrectionSegmentSpeed = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(3) != 0);
            CorrectionMoveSpeed = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(3), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(9));
            // CorrectionMoveFiberFeedrate uses NumericConstants(7) for its first two numbers and
            // index 21 for its third.
            CorrectionMoveFiberFeedrate = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(21));
            FiberMinRadius = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(23), ConstantProvider.NumericConstants(81), ConstantProvider.NumericConstants(27));
            FiberMaxArcSegmentLength = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(25), ConstantProvider.NumericConstants(81), ConstantProvider.NumericConstants(27));
            FiberStartLength = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(23), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(9));
            FiberSlowLength = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(182), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(9));
            FiberTensionLength = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(167));
            FiberTensionFeedrate = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(27));
            // FiberTensionReleaseFraction passes NumericConstants(27) as both its first and third
            // number, with index 7 between them.
            FiberTensionReleaseFraction = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(27), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(27));
            FiberAfterCutExtrusionMultP = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(73), ConstantProvider.NumericConstants(81), ConstantProvider.NumericConstants(59));
            GenerateFiberInfill = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(3) != 0);
            InfillFType = FiberInfillTypeFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(17), (FiberInfillType)ConstantProvider.GetConstant(5));
            // The Rhombic, Anisogrid, Isogrid and Tetragrid fill densities all receive the
            // identical integers 79, 3 and 60 under edition index 17. Changing one pattern's
            // density call leaves the others as they were.
            InfillFRhombicFillDensity = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(79), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(60));
            InfillFRhombicFirstRibAngle = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(45));
            InfillFRhombicSecondRibAngle = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(207), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(227));
            InfillFAnisogridFillDensity = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(79), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(60));
            // The Anisogrid, Isogrid and Tetragrid fill angles share the indices 3, 3 and 227. The
            // Rhombic first rib angle matches them in its first two but uses 45 as its third.
            InfillFAnisogridFillAngle = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(227));
            // The Anisogrid and Tetragrid rib angles share indices 79, 13 and 230. Their second
            // integer comes from GetConstant(13), not the GetConstant(3) used by the fill angles.
            InfillFAnisogridRibsAngle = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(79), ConstantProvider.GetConstant(13), ConstantProvider.GetConstant(230));
            InfillFIsogridFillDensity = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(79), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(60));
            InfillFIsogridFillAngle = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(227));
            InfillFTetragridFillDensity = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(79), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(60));
            InfillFTetragridFillAngle = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(227));
            InfillFTetragridRibsAngle = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(79), ConstantProvider.GetConstant(13), ConstantProvider.GetConstant(230));
            // InfillFTetragridSideAngle is the only fiber infill angle whose integers come from
            // indices 42, 2 and 231.
            InfillFTetragridSideAngle = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(42), ConstantProvider.GetConstant(2), ConstantProvider.GetConstant(231));
            InfillFSolidAngleList = StringValueFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(17), StringTable.GetFormatString(30687));
            // The rib placement is tagged with edition index 14, unlike the index 17 of the other
            // fiber infill entries around it, and casts GetConstant(3).
            InfillFAnisogridRibPlacement = AnisogridRibPlacementInfoFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), (AnisogridRibPlacement)ConstantProvider.GetConstant(3));
            GenerateFiberPerimeters = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(3) != 0);
            // InsetFOuterCount and InsetFInnerCount use edition index 17 and start from
            // GetConstant(5). The two XP-with-fiber counts that follow use index 14 and start from
            // GetConstant(0).
            InsetFOuterCount = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(5), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(196));
            InsetFInnerCount = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(5), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(196));
            InsetXPOuterWithFiberCount = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(196));
            InsetXPInnerWithFiberCount = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(196));
            InsetXFEW = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(68), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(27));
            InsetXFExtrusionFPercent = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(27), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(172));
            InsetXFSpeedCoeff = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(18));
            MinimumPerimeterLength = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(128), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(83));
            GenerateSkirt = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(3) != 0);
            SkirtExtrusionMultP = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(18));
            // SkirtDistance is a Double limit under edition index 14 with indices 86, 7 and 9.
            SkirtDistance = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(86), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(9));
            SkirtLoops = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(5), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(9));
            InfillFSolidEW = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(68), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(27));
            InfillFSolidExtrusionFPercent = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(27), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(172));
            InfillFSolidSpeedCoeff = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(18));
            InfillFSolidMinSegmentLength = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(18), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(83));
            InfillFSolidExtendIntoPerimeters = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(12), ConstantProvider.NumericConstants(25));
            InfillPSolidExtrusionMultP = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(18));
            InfillPSolidEWCoeff = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(43), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(18));
            // The InfillSBottomTopLayerCount initializer repeats these exact arguments. The two
            // are separate entries built by separate calls.
            InfillPSolidBottomTopLayerCount = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(8), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(196));
            // The solid infill angle and angle step share their second and third indices with the
            // cellular ones but start from indices 128 and 108 instead of 7.
            InfillPSolidFillAngle = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(128), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(133));
            InfillPSolidFillAngleStep = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(108), ConstantProvider.NumericConstants(152), ConstantProvider.NumericConstants(133));
            InfillPSolidDoThinLayersOnTop = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(3) != 0);
            InfillPSolidSpeed = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(11), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(9));
            GenerateSupport = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(17), ConstantProvider.GetConstant(3) != 0);
            SupportExtrusionMultP = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(18));
            SupportEWCoeff = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(76), ConstantProvider.NumericConstants(18));
            // Four enum entries are cast from provider integers here: SupportFillType and
            // ClassicSupportBodyInfillType from GetConstant(3), and CurrentSupportType and
            // CurrentNormalSupportStyle from GetConstant(0).
            SupportFillType = SupportInfillTypeInfoFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), (SupportInfillType)ConstantProvider.GetConstant(3));
            CurrentSupportType = SupportTypeInfoFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), (SupportType)ConstantProvider.GetConstant(0));
            CurrentNormalSupportStyle = NormalSupportStyleInfoFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), (NormalSupportStyle)ConstantProvider.GetConstant(0));
            ClassicSupportBodyInfillType = ClassicSupportBodyInfillTypeInfoFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), (Models.Enums.ClassicSupportBodyInfillType)ConstantProvider.GetConstant(3));
            SupportBasePatternSpacing = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(181), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(167));
            SupportTopInterfaceSpacing = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(16), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(167));
            SupportBottomInterfaceSpacing = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(16), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(167));
            ClassicSupportBasePatternSpacing = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(181), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(167));
            // ClassicSupportMode is the only enum entry cast from GetConstant(8).
            ClassicSupportMode = ClassicSupportGenerationModeInfoFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), (ClassicSupportGenerationMode)ConstantProvider.GetConstant(8));
            ClassicSupportBaseFillAngle = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(183));
            TreeSupportTopInterfaceSpacing = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(16), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(167));
            TreeSupportBottomInterfaceSpacing = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(16), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(167));
            TreeInterfaceSupportInfillType = TreeInterfaceInfillInfoFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), (Models.Enums.TreeInterfaceSupportInfillType)ConstantProvider.GetConstant(3));
            TreeSupportInterfaceFillAngle = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(128), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(183));
            TreeSupportInterfaceFillAngleStep = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(108), ConstantProvider.NumericConstants(152), ConstantProvider.NumericConstants(133));
            ClassicSupportTopInterfaceSpacing = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(16), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(167));
            ClassicSupportBottomInterfaceSpacing = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(16), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(167));
            ClassicInterfaceSupportInfillType = ClassicInterfaceSupportInfillTypeInfoFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), (Models.Enums.ClassicInterfaceSupportInfillType)ConstantProvider.GetConstant(3));
            ClassicSupportInterfaceFillAngle = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(128), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(183));
            ClassicSupportInterfaceFillAngleStep = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(108), ConstantProvider.NumericConstants(152), ConstantProvider.NumericConstants(133));
            SupportThresholdAngleDegree = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(79), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(207));
            // The classic, tree, organic and hybrid top and bottom Z distances, and
            // SupportObjectFirstLayerGap, all use NumericConstants 29, 7 and 18 under edition
            // index 14.
            ClassicSupportTopZDistance = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(29), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(18));
            ClassicSupportBottomZDistance = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(29), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(18));
            ClassicSupportXYDistance = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(125), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(18));
            SupportObjectFirstLayerGap = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(29), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(18));
            // ClassicSupportExpansion and SupportExpansion share the indices 7, 184 and 167. The
            // tree, organic and hybrid expansions use 7, 7 and 167, so only the middle argument
            // separates the two groups.
            ClassicSupportExpansion = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(184), ConstantProvider.NumericConstants(167));
            ClassicSupportBrimWidth = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(3), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(18));
            ClassicSupportAutoBrim = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(3) != 0);
            TreeSupportTopZDistance = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(29), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(18));
            TreeSupportBottomZDistance = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(29), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(18));
            TreeSupportExpansion = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(167));
            ClassicSupportUseIndependentLayerHeight = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(0) != 0);
            // The minimum and maximum layer heights share their last two indices (81 and 3) and
            // start from 185 and 186. The hybrid pair repeats both calls. Nothing in this class
            // checks that the minimum stays below the maximum.
            ClassicSupportMinLayerHeight = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(185), ConstantProvider.NumericConstants(81), ConstantProvider.NumericConstants(3));
            ClassicSupportMaxLayerHeight = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(186), ConstantProvider.NumericConstants(81), ConstantProvider.NumericConstants(3));
            ClassicSupportRemoveSmallOverhang = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(0) != 0);
            // The wall counts for classic, organic, hybrid tree and hybrid classic support, plus
            // SupportShellLoopsCount, all pass GetConstant 3, 3 and 5 under edition index 14.
            // HybridClassicSupportBodyInfillType passes the same three integers.
            ClassicSupportWallCount = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(5));
            OrganicTreeSupportInterfaceFillAngle = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(128), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(183));
            // OrganicTreeSupportBodyInfillType and HybridTreeSupportBodyInfillType share
            // GetConstant 3, 3 and 12. HybridClassicSupportBodyInfillType ends with GetConstant(5)
            // instead.
            OrganicTreeSupportBodyInfillType = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(12));
            OrganicTreeSupportBodyFillDensity = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(6), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(45));
            OrganicTreeSupportBodyFillAngle = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(128), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(133));
            OrganicTreeSupportBodyFillAngleStep = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(108), ConstantProvider.NumericConstants(152), ConstantProvider.NumericConstants(133));
            // OrganicTreeSupportMode and HybridSupportMode are both built from GetConstant 8, 0
            // and 8, so each one's first and third integers start equal.
            OrganicTreeSupportMode = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(8), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(8));
            OrganicTreeSupportExpansion = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(167));
            OrganicTreeSupportAutoBrim = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(0) != 0);
            OrganicTreeSupportBrimWidth = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(17), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(18));
            OrganicTreeSupportInterfaceFillAngleStep = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(108), ConstantProvider.NumericConstants(152), ConstantProvider.NumericConstants(133));
            // OrganicTreeSupportBranchDiameterAngle and HybridTreeSupportBranchDiameterAngle share
            // the indices 23, 7 and 26.
            OrganicTreeSupportBranchDiameterAngle = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(23), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(26));
            OrganicTreeSupportWallCount = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(5));
            OrganicTreeSupportXYDistance = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(125), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(18));
            OrganicTreeSupportTopZDistance = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(29), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(18));
            OrganicTreeSupportBottomZDistance = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(29), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(18));
            OrganicTreeInterfaceSupportInfillType = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(8));
            OrganicTreeSupportTopInterfaceSpacing = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(16), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(167));
            OrganicTreeSupportBottomInterfaceSpacing = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(16), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(167));
            OrganicTreeSupportTopInterfaceLayerCount = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(5), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(8));
            // Same split as the plain support counts: the bottom count passes the literal -1 where
            // the top count passes GetConstant(3).
            OrganicTreeSupportBottomInterfaceLayerCount = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(5), -1, ConstantProvider.GetConstant(8));
            // Built exactly like OrganicTreeSupportMode; see that call.
            HybridSupportMode = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(8), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(8));
            HybridSupportOnBuildPlateOnly = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(3) != 0);
            HybridSupportThresholdAngleDegree = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(79), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(207));
            HybridSupportCriticalRegionsOnly = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(3) != 0);
            HybridSupportRemoveSmallOverhangs = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(0) != 0);
            HybridSupportExpansion = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(167));
            HybridSupportXYDistance = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(125), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(18));
            HybridSupportTopZDistance = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(29), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(18));
            HybridSupportBottomZDistance = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(29), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(18));
            HybridSupportUseIndependentLayerHeight = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(0) != 0);
            HybridSupportMinLayerHeight = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(185), ConstantProvider.NumericConstants(81), ConstantProvider.NumericConstants(3));
            HybridSupportMaxLayerHeight = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(186), ConstantProvider.NumericConstants(81), ConstantProvider.NumericConstants(3));
            HybridSupportGenerateTopInterface = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(0) != 0);
            HybridSupportTopInterfaceLayerCount = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(5), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(8));
            HybridSupportGenerateBottomInterface = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(0) != 0);
            // The hybrid bottom interface count again passes the literal -1 where its top
            // counterpart uses GetConstant(3).
            HybridSupportBottomInterfaceLayerCount = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(5), -1, ConstantProvider.GetConstant(8));
            // The branch distance and branch diameter take NumericConstants(2) as their second
            // number, where most support distances here take index 7.
            HybridTreeSupportBranchDistance = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(23), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(18));
            HybridTreeSupportBranchDiameter = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(3), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(18));
            HybridTreeSupportBranchAngle = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(128), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(11));
            HybridTreeSupportBranchDiameterAngle = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(23), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(26));
            HybridTreeSupportBodyInfillType = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(12));
            HybridTreeSupportBodyFillDensity = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(6), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(45));
            HybridTreeSupportBodyFillAngle = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(128), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(133));
            HybridTreeSupportBodyFillAngleStep = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(108), ConstantProvider.NumericConstants(152), ConstantProvider.NumericConstants(133));
            HybridTreeSupportWallCount = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(5));
            HybridClassicSupportBodyInfillType = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(5));
            HybridClassicSupportBasePatternSpacing = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(181), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(167));
            HybridClassicSupportBaseFillAngle = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(183));
            HybridClassicSupportWallCount = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(5));
            // HybridTreeInterfaceSupportInfillType and HybridClassicInterfaceSupportInfillType use
            // edition index 12, unlike OrganicTreeInterfaceSupportInfillType and the surrounding
            // hybrid entries, which use index 14.
            HybridTreeInterfaceSupportInfillType = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(8));
            HybridTreeSupportInterfaceFillAngle = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(128), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(183));
            HybridTreeSupportInterfaceFillAngleStep = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(108), ConstantProvider.NumericConstants(152), ConstantProvider.NumericConstants(133));
            HybridTreeSupportTopInterfaceSpacing = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(16), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(167));
            HybridTreeSupportBottomInterfaceSpacing = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(16), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(167));
            HybridClassicInterfaceSupportInfillType = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(8));
            HybridClassicSupportTopInterfaceSpacing = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(16), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(167));
            HybridClassicSupportBottomInterfaceSpacing = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(16), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(167));
            // HybridTreeSupportAutoBrim compares GetConstant(0), as OrganicTreeSupportAutoBrim
            // does, while HybridClassicSupportAutoBrim compares GetConstant(3), as
            // ClassicSupportAutoBrim does. The brim widths follow the same pairing with indices 17
            // and 3.
            HybridTreeSupportAutoBrim = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(0) != 0);
            HybridClassicSupportAutoBrim = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(3) != 0);
            HybridTreeSupportBrimWidth = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(17), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(18));
            HybridClassicSupportBrimWidth = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(3), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(18));
            // SupportFillDensity and SupportAirGapBottom share third index 52, which no other
            // entry here uses.
            SupportFillDensity = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(181), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(52));
            SupportFillAngle = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(183));
            SupportShellLoopsCount = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(5));
            SupportSpeed = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(156), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(192));
            SupportDoAirgaps = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(0) != 0);
            // SupportAirGapTop is built with the same integers as SupportThresholdAngleDegree and
            // HybridSupportThresholdAngleDegree: 79, 3 and 207.
            SupportAirGapTop = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(79), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(207));
            SupportAirGapBottom = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(16), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(52));
            SupportXYDistance = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(125), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(18));
            TreeSupportXYDistance = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(125), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(18));
            SupportExpansion = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(184), ConstantProvider.NumericConstants(167));
            SelfSupportDistanceCoeff = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.NumericConstants(88), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(27));
            GenerateInternalSupport = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(0) != 0);
            GenerateWipeTower = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(3) != 0);
            // WipeTowerPosX and WipeTowerPosY differ only in their first index, 167 against 45.
            // Width and length below share 18, 2 and 71.
            WipeTowerPosX = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(167), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(71));
            WipeTowerPosY = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(45), ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(71));
            WipeTowerWidth = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(18), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(71));
            WipeTowerLength = DoubleLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.NumericConstants(18), ConstantProvider.NumericConstants(2), ConstantProvider.NumericConstants(71));
            WipeTowerLoopsCount = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(45));
            // WipeTowerBrimLoopsCount starts from GetConstant(69), with GetConstant(13) and
            // GetConstant(45) after it. WipeTowerLoopsCount uses 12, 0 and 45.
            WipeTowerBrimLoopsCount = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(69), ConstantProvider.GetConstant(13), ConstantProvider.GetConstant(45));
            EnableArcFitting = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(3) != 0);
            IsSpiralVase = BoolValueFactory2.Create((Models.Enums.Edition)ConstantProvider.GetConstant(12), ConstantProvider.GetConstant(3) != 0);
        }

        // The names the profile entity reads these limits by.
        public ValueInfoLimit<Double> FLEWCoeff => FLEWCoeffToNormal;
        /// <summary>
        /// Expression-bodied and get-only, so each access returns the object currently held by
        /// FiberFLEWCoeffToNormal. Assigning that property changes what this alias returns.
        /// </summary>
        public ValueInfoLimit<Double> FiberFLEWCoeff => FiberFLEWCoeffToNormal;
        /// <summary>
        /// Differs from InsetXPExtrusionMultP only in letter case. Both names reach the same
        /// object, but only the original spelling can be assigned.
        /// </summary>
        public ValueInfoLimit<Double> InsetXPextrusionMultP => InsetXPExtrusionMultP;
        /// <summary>
        /// Returns InsetXPEWCoeff's current object under the lowercase spelling. There is no
        /// setter, so writes must go through InsetXPEWCoeff.
        /// </summary>
        public ValueInfoLimit<Double> InsetXPewCoeff => InsetXPEWCoeff;
        /// <summary>
        /// Reads InsetXFEW on each access, so after InsetXFEW is replaced this returns the new
        /// entry, never a saved copy.
        /// </summary>
        public ValueInfoLimit<Double> InsetXFew => InsetXFEW;

        /// <summary>The support infill's bottom/top layer count: the same limit the mask rules declare for it.</summary>
        public ValueInfoLimit<int> InfillSBottomTopLayerCount { get; set; } = IntLimitFactory.Create((Models.Enums.Edition)ConstantProvider.GetConstant(14), ConstantProvider.GetConstant(8), ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(196));

        /// <summary>The wipe speed and its switch: the defaults the profile settings declare for them (they declare no bounds).</summary>
        public ValueInfo<Double> WipeSpeedPercent { get; set; } = new ValueInfo<Double>(Models.Enums.Edition.OPEN, Aura2.Settings.Memento.DeclaredSetting.Default<Double>(nameof(Aura2.SettingsDB.Settings.Profile.ProfileSettings.WipeSpeedPercent)));
        /// <summary>
        /// The setting name passed to DeclaredSetting.Default is UseCurrentPrintSpeedForWipe,
        /// without the Percent suffix this property carries, because nameof yields only the last
        /// identifier of the path. The edition is the literal Edition.OPEN rather than a
        /// ConstantProvider index, and the initializer runs before the constructor body.
        /// </summary>
        public ValueInfo<Boolean> UseCurrentPrintSpeedForWipePercent { get; set; } = new ValueInfo<Boolean>(Models.Enums.Edition.OPEN, Aura2.Settings.Memento.DeclaredSetting.Default<Boolean>(nameof(Aura2.SettingsDB.Settings.Profile.ProfileSettings.UseCurrentPrintSpeedForWipe)));
    }
}
