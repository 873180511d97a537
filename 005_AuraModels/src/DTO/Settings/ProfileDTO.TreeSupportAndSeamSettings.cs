/*
 * Declares part of an immutable-by-default settings record: almost every value comes as a pair of
 * auto-properties, a base value and a nullable counterpart with the suffix Over, grouped into
 * regions for tree supports, organic trees, wipe tower, fiber, seams and infill. The nullable
 * counterpart is the only member of each pair that can report "not supplied", because the base
 * values are mostly non-nullable value types. No members here compute anything; data only enters
 * through object initializers, `with` expressions or the few `set` accessors, and leaves through
 * property reads. Record value equality compares every property declared here along with those in
 * the record's other parts.
 */
using System;
using Aura.Models.Entities;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Aura.Models.DTO.Settings
{
public partial record ProfileDTO
{
  #region TreeSupport properties

  /// <summary>
  /// Unlike most pairs, both members here are nullable, so an unset base reads as null rather than
  /// 0.
  /// </summary>
  public double? TreeSupportBranchAngle { get; init; }
  public double? TreeSupportBranchAngleOver { get; init; }

  public double? TreeSupportBranchDiameterAngle { get; init; }
  public double? TreeSupportBranchDiameterAngleOver { get; init; }

  /// <summary>
  /// A non-nullable base defaults to 0 or false when omitted from the initializer, so an omitted
  /// value and an explicit 0 or false read the same; only the nullable partner can tell them apart.
  /// </summary>
  public double TreeSupportXYDistance { get; init; }
  public double? TreeSupportXYDistanceOver { get; init; }

  public bool TreeSupportAutoBrim { get; init; }
  public bool? TreeSupportAutoBrimOver { get; init; }

  public bool ClassicSupportAutoBrim { get; init; }
  public bool? ClassicSupportAutoBrimOver { get; init; }

  /// <summary>
  /// The two brim widths are declared together and their nullable partners follow below, so pairs
  /// are matched by name rather than by position.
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

  #endregion

  #region OrganicTreeSupport properties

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

  #endregion

  #region WipeTower properties

  /// <summary>
  /// The base speed is itself nullable here, so both the value and its partner may be null at once.
  /// </summary>
  public int? WipeTowerPrintSpeed { get; init; }
  public int? WipeTowerPrintSpeedOver { get; init; }

  /// <summary>
  /// These three wipe properties use `set` instead of `init`, so they can change after
  /// construction. Because record equality and the hash code include them, changing one alters
  /// both, which matters for any instance already stored in a hash-based collection.
  /// </summary>
  public double WipeSpeedPercent { get; set; }
  public double? WipeSpeedPercentOver { get; set; }

  public bool UseCurrentPrintSpeedForWipe { get; set; }
  public bool? UseCurrentPrintSpeedForWipeOver { get; set; }

  #endregion

  #region XY-Filling order

  public int InsetXFCalcOrder { get; init; }
  public int? InsetXFCalcOrderOver { get; init; }

  #endregion

  #region Fiber properties

  public bool MustGenerateFiberPerimeters { get; init; }
  public bool? MustGenerateFiberPerimetersOver { get; init; }

  public bool EnableArcFitting { get; init; }
  public bool? EnableArcFittingOver { get; init; }

  public bool IsSpiralVase { get; init; }
  public bool? IsSpiralVaseOver { get; init; }

  public double PrimingLineLength { get; init; }
  public double? PrimingLineLengthOver { get; init; }

  public double PrimingLineCenterPosX { get; init; }
  public double? PrimingLineCenterPosXOver { get; init; }

  public double PrimingLineCenterPosY { get; init; }
  public double? PrimingLineCenterPosYOver { get; init; }

  public double PrimingLineWidth { get; init; }
  public double? PrimingLineWidthOver { get; init; }

  public double PrimingLineHeight { get; init; }
  public double? PrimingLineHeightOver { get; init; }

  public double InfillExtendIntoPerimeterRatioPlasticSolid { get; init; }
  public double? InfillExtendIntoPerimeterRatioPlasticSolidOver { get; init; }

  public double InfillExtendIntoPerimeterRatioPlasticCellular { get; init; }
  public double? InfillExtendIntoPerimeterRatioPlasticCellularOver
  {
    get;
    init;
  }

  public double PlasticExtrusionCompensationRatio { get; init; }
  public double? PlasticExtrusionCompensationRatioOver { get; init; }

  public double FiberExtrusionCompensationRatio { get; init; }
  public double? FiberExtrusionCompensationRatioOver { get; init; }

  #endregion

  #region Seam - Plastic

  /// <summary>
  /// The seam properties have no Over partner; each one is nullable on its own, and null is the
  /// only way to express "not supplied". Plastic and fiber carry separate, parallel sets with the
  /// same shape.
  /// </summary>
  public bool? EnableAdjustSeamStartPositionPlastic { get; init; }

  public int? SeamStartPositionTypePlastic { get; init; }

  public double? SeamStartPositionOffsetPlastic { get; init; }

  public bool? EnableAdjustSeamDistributionPositionPlastic { get; init; }

  public int? SeamDistributionPositionTypePlastic { get; init; }

  public double? SeamDistributionPositionOffsetPlastic { get; init; }

  #endregion

  #region Seam - Fiber

  public bool? EnableAdjustSeamStartPositionFiber { get; init; }

  public int? SeamStartPositionTypeFiber { get; init; }

  public double? SeamStartPositionOffsetFiber { get; init; }

  public bool? EnableAdjustSeamDistributionPositionFiber { get; init; }

  public int? SeamDistributionPositionTypeFiber { get; init; }

  public double? SeamDistributionPositionOffsetFiber { get; init; }

  #endregion Seam - Fiber

  /// <summary>
  /// A string property left out of the initializer is null, not empty; record equality compares it
  /// by string content.
  /// </summary>
  public string PrintMode { get; init; }

  #region Infill
  /// <summary>
  /// The infill values are settable after construction. The multi-line count and the two anchor
  /// lengths have no nullable partner, so they always hold a value, defaulting to 0.
  /// </summary>
  public int InfillPCellularMultiLineCount { get; set; }

  public double InfillPCellularAnchorLengthMM { get; set; }
  public double InfillPCellularAnchorMaximumLengthMM { get; set; }

  public double InfillPLateralGridAngle1Degree { get; set; }
  public double? InfillPLateralGridAngle1DegreeOver { get; set; }

  public double InfillPLateralGridAngle2Degree { get; set; }
  public double? InfillPLateralGridAngle2DegreeOver { get; set; }

  public double InfillPLateralTrianglesSideAngleDegree { get; set; }
  public double? InfillPLateralTrianglesSideAngleDegreeOver { get; set; }

  public double InfillPLateralHoneycombOverhangAngleDegree { get; set; }
  public double? InfillPLateralHoneycombOverhangAngleDegreeOver { get; set; }

  public double InfillPOctahedralCellsSideAngleDegree { get; set; }
  public double? InfillPOctahedralCellsSideAngleDegreeOver { get; set; }

  public double InfillPOctahedralCellsMinLayerOverlapPercent { get; set; }
  public double? InfillPOctahedralCellsMinLayerOverlapPercentOver { get; set; }

  public double InfillPCuboidalCellsHeightRatio { get; set; }
  public double? InfillPCuboidalCellsHeightRatioOver { get; set; }
  #endregion

  #region ProfileGroupId
  /// <summary>
  /// Null when the initializer does not set it; a non-null value is compared by GUID value in
  /// record equality.
  /// </summary>
  public Guid? ProfileGroupId { get; init; }
  #endregion

  /// <summary>
  /// Record equality compares this array by reference, so two profiles whose arrays hold equal
  /// elements are still unequal unless they share one array instance. A `with` copy also shares
  /// that same array, so changing an element through one profile is visible through the other.
  /// </summary>
  public LayersAndFanSpeedsModel[] LayersAndFanSpeedsArray { get; init; }
}
}
