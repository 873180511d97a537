/*
 * Holds a flat set of mutable profile values for gap fill, wall transitioning, fiber-related
 * widths, and classic, hybrid and hybrid tree support, with no logic of its own. Most settings
 * come in a pair: a base property, and a nullable property of the same underlying type whose name
 * adds Over. ProfileDTO is a record, so its compiler-generated equality and hash code take in
 * every property declared here. Changing any one of them, including setting an Over value from
 * null to a number, makes two otherwise equal profiles compare unequal.
 */
namespace Aura.Models.DTO.Settings;

public partial record ProfileDTO
{
    /// <summary>
    /// The base value is a plain double and reads 0 until assigned, while its Over partner is null
    /// until assigned. Null and 0 therefore stay distinct states that code reading the pair can
    /// tell apart.
    /// </summary>
    public double ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatio { get; set; }
    public double? ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatioOver { get; set; }
    /// <summary>
    /// These two flags have no Over partner, so they only ever hold true or false, defaulting to
    /// false.
    /// </summary>
    public bool TopUseMicroInfill { get; set; }
    public bool PutFiberSeamOnLongestEdgeEnd { get; set; }
    public bool GapFillEnabled { get; set; }
    public bool? GapFillEnabledOver { get; set; }
    public double GapFillFlowRatio { get; set; }
    public double? GapFillFlowRatioOver { get; set; }
    public double GapFillWidthTransitionTolerance { get; set; }
    public double? GapFillWidthTransitionToleranceOver { get; set; }
    public double GapFillMinLength { get; set; }
    public double? GapFillMinLengthOver { get; set; }
    /// <summary>
    /// Speeds and counts here are int while their Over partners are int?, so a caller must convert
    /// a value such as 12.5 before storing it. No range is checked, so negatives and zero are kept
    /// as set.
    /// </summary>
    public int GapFillSpeed { get; set; }
    public int? GapFillSpeedOver { get; set; }
    public double WallTransitioningThresholdAngle { get; set; }
    public double? WallTransitioningThresholdAngleOver { get; set; }
    public double WallTransitioningFilterMargin { get; set; }
    public double? WallTransitioningFilterMarginOver { get; set; }
    public double WallTransitionLength { get; set; }
    public double? WallTransitionLengthOver { get; set; }
    public int WallDistributionCount { get; set; }
    public int? WallDistributionCountOver { get; set; }
    public double MinimumWallWidth { get; set; }
    public double? MinimumWallWidthOver { get; set; }
    public double MinimumFeatureSize { get; set; }
    public double? MinimumFeatureSizeOver { get; set; }
    public bool UseClassicWallGenerator { get; set; }
    public bool? UseClassicWallGeneratorOver { get; set; }
    /// <summary>
    /// These widths have no Over partner and no validation, and each defaults to 0 when a profile
    /// is created without assigning it.
    /// </summary>
    public double PlasticFLEWMM { get; set; }
    public double InfillFCellularEWMM { get; set; }
    public double InsetXFEWMM { get; set; }

    /// <summary>
    /// The FiberFL values are plain doubles as well. A NaN stored here still compares equal to NaN
    /// under record equality, because the generated Equals uses the default equality comparer for
    /// double.
    /// </summary>
    public double FiberFLExtrusionMultP { get; set; }
    public double FiberFLEWMM { get; set; }
    public double FiberFLThicknessMM { get; set; }
    public double FiberFLSpeedCoeff { get; set; }

    /// <summary>
    /// From here on both the base value and its Over partner are nullable, so the base itself can
    /// be absent. Null in either is not the same as 0 for equality or hashing.
    /// </summary>
    public int? SupportType { get; set; }
    public int? SupportTypeOver { get; set; }
    public int? CurrentSupportType { get; set; }
    public int? CurrentSupportTypeOver { get; set; }
    public int? CurrentNormalSupportStyle { get; set; }
    public int? CurrentNormalSupportStyleOver { get; set; }

    /// <summary>
    /// Modes and infill types are stored as int? with no check against a fixed set, so any integer,
    /// or null, is kept as given.
    /// </summary>
    public int? ClassicSupportMode { get; set; }
    public int? ClassicSupportModeOver { get; set; }
    public int? ClassicSupportBodyInfillType { get; set; }
    public int? ClassicSupportBodyInfillTypeOver { get; set; }
    public double? SupportBasePatternSpacing { get; set; }
    public double? SupportBasePatternSpacingOver { get; set; }
    public double? ClassicSupportBasePatternSpacing { get; set; }
    public double? ClassicSupportBasePatternSpacingOver { get; set; }
    public double? TreeSupportTopInterfaceSpacing { get; set; }
    public double? TreeSupportTopInterfaceSpacingOver { get; set; }
    public double? TreeSupportBottomInterfaceSpacing { get; set; }
    public double? TreeSupportBottomInterfaceSpacingOver { get; set; }
    public int? ClassicInterfaceSupportInfillType { get; set; }
    public int? ClassicInterfaceSupportInfillTypeOver { get; set; }
    public double? ClassicSupportTopInterfaceSpacing { get; set; }
    public double? ClassicSupportTopInterfaceSpacingOver { get; set; }
    public double? ClassicSupportBottomInterfaceSpacing { get; set; }
    public double? ClassicSupportBottomInterfaceSpacingOver { get; set; }
    public double? ClassicSupportInterfaceFillAngle { get; set; }
    public double? ClassicSupportInterfaceFillAngleOver { get; set; }
    public double? ClassicSupportInterfaceFillAngleStep { get; set; }
    public double? ClassicSupportInterfaceFillAngleStepOver { get; set; }
    /// <summary>
    /// This angle is held as int? degrees, while the interface fill angle and step above are
    /// double?, so a value such as 45.5 fits only the double-typed ones.
    /// </summary>
    public int? SupportThresholdAngleDegree { get; set; }
    public int? SupportThresholdAngleDegreeOver { get; set; }

    public double? ClassicSupportTopZDistance { get; set; }
    public double? ClassicSupportTopZDistanceOver { get; set; }
    public double? ClassicSupportBottomZDistance { get; set; }
    public double? ClassicSupportBottomZDistanceOver { get; set; }
    /// <summary>
    /// Min and max layer heights are separate nullable values with nothing enforcing that min is at
    /// most max; for example, 0.3 as min and 0.1 as max are both stored unchanged.
    /// </summary>
    public bool? ClassicSupportUseIndependentLayerHeight { get; set; }
    public bool? ClassicSupportUseIndependentLayerHeightOver { get; set; }
    public double? ClassicSupportMinLayerHeight { get; set; }
    public double? ClassicSupportMinLayerHeightOver { get; set; }
    public double? ClassicSupportMaxLayerHeight { get; set; }
    public double? ClassicSupportMaxLayerHeightOver { get; set; }
    public bool? ClassicSupportRemoveSmallOverhang { get; set; }
    public bool? ClassicSupportRemoveSmallOverhangOver { get; set; }
    public int? ClassicSupportWallCount { get; set; }
    public int? ClassicSupportWallCountOver { get; set; }
    /// <summary>
    /// The hybrid group repeats many classic settings as its own properties, so updating a classic
    /// setting leaves the matching hybrid setting untouched.
    /// </summary>
    public int? HybridSupportMode { get; set; }
    public int? HybridSupportModeOver { get; set; }
    public bool? HybridSupportOnBuildPlateOnly { get; set; }
    public bool? HybridSupportOnBuildPlateOnlyOver { get; set; }
    public int? HybridSupportThresholdAngleDegree { get; set; }
    public int? HybridSupportThresholdAngleDegreeOver { get; set; }
    public bool? HybridSupportCriticalRegionsOnly { get; set; }
    public bool? HybridSupportCriticalRegionsOnlyOver { get; set; }
    public bool? HybridSupportRemoveSmallOverhangs { get; set; }
    public bool? HybridSupportRemoveSmallOverhangsOver { get; set; }
    public double? HybridSupportExpansion { get; set; }
    public double? HybridSupportExpansionOver { get; set; }
    public double? HybridSupportXYDistance { get; set; }
    public double? HybridSupportXYDistanceOver { get; set; }
    public double? HybridSupportTopZDistance { get; set; }
    public double? HybridSupportTopZDistanceOver { get; set; }
    public double? HybridSupportBottomZDistance { get; set; }
    public double? HybridSupportBottomZDistanceOver { get; set; }
    public bool? HybridSupportUseIndependentLayerHeight { get; set; }
    public bool? HybridSupportUseIndependentLayerHeightOver { get; set; }
    public double? HybridSupportMinLayerHeight { get; set; }
    public double? HybridSupportMinLayerHeightOver { get; set; }
    public double? HybridSupportMaxLayerHeight { get; set; }
    public double? HybridSupportMaxLayerHeightOver { get; set; }
    public bool? HybridSupportGenerateTopInterface { get; set; }
    public bool? HybridSupportGenerateTopInterfaceOver { get; set; }
    /// <summary>
    /// Layer counts are independent of the generate-interface flags; a count of 3 stays stored even
    /// when the matching flag is false or null.
    /// </summary>
    public int? HybridSupportTopInterfaceLayerCount { get; set; }
    public int? HybridSupportTopInterfaceLayerCountOver { get; set; }
    public bool? HybridSupportGenerateBottomInterface { get; set; }
    public bool? HybridSupportGenerateBottomInterfaceOver { get; set; }
    public int? HybridSupportBottomInterfaceLayerCount { get; set; }
    public int? HybridSupportBottomInterfaceLayerCountOver { get; set; }
    public double? HybridTreeSupportBranchDistance { get; set; }
    public double? HybridTreeSupportBranchDistanceOver { get; set; }
    public double? HybridTreeSupportBranchDiameter { get; set; }
    public double? HybridTreeSupportBranchDiameterOver { get; set; }
    public double? HybridTreeSupportBranchAngle { get; set; }
    public double? HybridTreeSupportBranchAngleOver { get; set; }
    public double? HybridTreeSupportBranchDiameterAngle { get; set; }
    public double? HybridTreeSupportBranchDiameterAngleOver { get; set; }
    /// <summary>
    /// Every property has a public setter, so changing one on a profile already used as a
    /// dictionary or hash set key changes its hash code and can make lookups for that entry fail.
    /// </summary>
    public int? HybridTreeSupportBodyInfillType { get; set; }
    public int? HybridTreeSupportBodyInfillTypeOver { get; set; }
}
