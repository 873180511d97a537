/*
 * Holds one declaration of the partial SpeedyProfileDTO record: a flat set of settable
 * auto-properties grouped into orbital, infill, support, solid-part, tree-support and other
 * regions. Nearly every setting comes as a pair: a plain value-typed property, and a nullable
 * property of the same type whose name adds MachineDefinedOverride. No member in this declaration
 * reads, compares or merges the two properties of a pair. Because the type is a record, every
 * property declared here joins the compiler-generated equality, hashing, ToString and with-copies
 * of the whole record, so adding or removing a property changes when two profiles compare equal.
 */
using Aura2.Aura.Models.Enums;
using Aura2.SettingsDB.Enums;

namespace Aura.Models.DTO.Settings.TypedProfiles
{
    public partial record SpeedyProfileDTO: ProfileBaseDTO
    {
        #region Orbital Settings

        /// <summary>
        /// EnableOrbital is nullable itself and has no companion, so it has three states (null,
        /// true, false), and a new instance starts at null rather than false.
        /// </summary>
        public bool? EnableOrbital { get; set; }

        /// <summary>
        /// An unassigned double reads as 0, so this plain property cannot show whether a value was
        /// ever given; its nullable companion can, because it stays null until set.
        /// </summary>
        public double OrbitalSlowDistanceTangential { get; set; }

        /// <summary>
        /// Each MachineDefinedOverride property has the same type as its plain partner made
        /// nullable, so null and 0 are distinct values here.
        /// </summary>
        public double? OrbitalSlowDistanceTangentialMachineDefinedOverride { get; set; }

        public double OrbitalSlowDistanceRadialInner { get; set; }

        public double? OrbitalSlowDistanceRadialInnerMachineDefinedOverride { get; set; }

        public double OrbitalSlowDistanceRadialOuter { get; set; }

        public double? OrbitalSlowDistanceRadialOuterMachineDefinedOverride { get; set; }
        /// <summary>
        /// The setters do no range or sign checks, so negative or zero distances are stored as
        /// given, both here and in the companion.
        /// </summary>
        public double OrbitalUpdateControlDistance { get; set; }

        public double? OrbitalUpdateControlDistanceMachineDefinedOverride { get; set; }

        /// <summary>
        /// A count stored as int; the int? companion lets null stand apart from a real 0.
        /// </summary>
        public int OrbitalAccelerationMinCommands { get; set; }

        public int? OrbitalAccelerationMinCommandsMachineDefinedOverride { get; set; }

        /// <summary>
        /// The plain double and its nullable companion are independent fields, so setting one never
        /// changes the other.
        /// </summary>
        public double OrbitalSlowAccelerationPA { get; set; }

        public double? OrbitalSlowAccelerationPAMachineDefinedOverride { get; set; }

        public double OrbitalSlowVelocityPA { get; set; }

        public double? OrbitalSlowVelocityPAMachineDefinedOverride { get; set; }

        /// <summary>
        /// Nothing here stops a zero or negative frequency from being stored.
        /// </summary>
        public double OrbitalSlowCornerCmdFrequency { get; set; }

        public double? OrbitalSlowCornerCmdFrequencyMachineDefinedOverride { get; set; }

        #endregion
        #region Infill
        /// <summary>
        /// An enum property that is never assigned holds the value whose underlying number is 0,
        /// whether or not the enum names such a member.
        /// </summary>
        public InfillType GiantInfillCorner { get; set; }

        /// <summary>
        /// The nullable enum companion starts at null, so it can mark that no override was given,
        /// which the plain enum cannot.
        /// </summary>
        public InfillType? GiantInfillCornerMachineDefinedOverride { get; set; }

        public int GiantInfillWidth { get; set; }

        public int? GiantInfillWidthMachineDefinedOverride { get; set; }

        /// <summary>
        /// Unlike its neighbours, GiantInfillPrintOffsetForX has no MachineDefinedOverride
        /// companion, so this record has no way to mark it as not given separately from its int
        /// value.
        /// </summary>
        public int GiantInfillPrintOffsetForX { get; set; }

        /// <summary>
        /// The min/max naming of this setting and the next is not enforced: either can hold a
        /// larger value than the other.
        /// </summary>
        public double GiantInfillPrecedingPrintedMinDistance { get; set; }

        public double? GiantInfillPrecedingPrintedMinDistanceMachineDefinedOverride { get; set; }

        public double GiantInfillPrecedingPrintableMaxDistance { get; set; }

        public double? GiantInfillPrecedingPrintableMaxDistanceMachineDefinedOverride { get; set; }

        public double GiantInfillTotalPrecedingDistance { get; set; }

        public double? GiantInfillTotalPrecedingDistanceMachineDefinedOverride { get; set; }

        public double GiantInfillEqualSplitPDAcceptableOffset { get; set; }

        public double? GiantInfillEqualSplitPDAcceptableOffsetMachineDefinedOverride { get; set; }

        /// <summary>
        /// This setting is an int while most distance settings nearby are doubles, so its companion
        /// is int? and assigning a fractional value needs an explicit conversion.
        /// </summary>
        public int GiantInfillPDMinPointDistance { get; set; }

        public int? GiantInfillPDMinPointDistanceMachineDefinedOverride { get; set; }

        public double GiantInfillPDConvexHullMinStep { get; set; }

        public double? GiantInfillPDConvexHullMinStepMachineDefinedOverride { get; set; }

        public double GiantInfillPDCMinAvailableZSpace { get; set; }

        public double? GiantInfillPDCMinAvailableZSpaceMachineDefinedOverride { get; set; }

        /// <summary>
        /// Micro infill settings follow the same plain-plus-nullable pattern, with doubles for rate
        /// and offsets and an int for the point distance.
        /// </summary>
        public double MicroInfillFrequencyRate { get; set; }

        public double? MicroInfillFrequencyRateMachineDefinedOverride { get; set; }

        public double MicroInfillLoosen { get; set; }

        public double? MicroInfillLoosenMachineDefinedOverride { get; set; }

        public double MicroInfillOffset { get; set; }

        public double? MicroInfillOffsetMachineDefinedOverride { get; set; }

        public double MicroInfillOffsetX { get; set; }

        public double? MicroInfillOffsetXMachineDefinedOverride { get; set; }

        public double MicroInfillPolylinePointOffsetY { get; set; }

        public double? MicroInfillPolylinePointOffsetYMachineDefinedOverride { get; set; }

        /// <summary>
        /// Integer distance with an int? companion, matching GiantInfillPDMinPointDistance rather
        /// than the double offsets above it.
        /// </summary>
        public int MicroInfillMinPointsDistance { get; set; }

        public int? MicroInfillMinPointsDistanceMachineDefinedOverride { get; set; }

        #endregion
        #region Support
        /// <summary>
        /// SupportInfillType is used by both support infill settings, so either can hold any of its
        /// members; SolidInfillType and TreeInterfaceSupportInfillType are separate enums and
        /// cannot be assigned here without a cast.
        /// </summary>
        public SupportInfillType SupportPerimeterSolidInfill { get; set; }

        public SupportInfillType? SupportPerimeterSolidInfillMachineDefinedOverride { get; set; }

        public SupportInfillType SupportBaseInfill { get; set; }

        public SupportInfillType? SupportBaseInfillMachineDefinedOverride { get; set; }

        public double SupportOverlappingOffset { get; set; }

        public double? SupportOverlappingOffsetMachineDefinedOverride { get; set; }

        public double SupportPaletteMinWidth { get; set; }

        public double? SupportPaletteMinWidthMachineDefinedOverride { get; set; }

        /// <summary>
        /// A perimeter count stored as int; negative values are accepted by the setter.
        /// </summary>
        public int SupportPerimeter { get; set; }

        public int? SupportPerimeterMachineDefinedOverride { get; set; }

        /// <summary>
        /// A multiplier of 0 or below is stored without complaint; any limit on it is not applied
        /// by this record.
        /// </summary>
        public double SupportPrintSpeedMultiplier { get; set; }

        public double? SupportPrintSpeedMultiplierMachineDefinedOverride { get; set; }

        public double SupportTreeMaxWidth { get; set; }

        public double? SupportTreeMaxWidthMachineDefinedOverride { get; set; }

        #endregion
        #region Solid Parts
        /// <summary>
        /// SolidInfillType types five plain settings in this region (perimeter infill, shell,
        /// bottom, hull, interface), each with its own nullable companion.
        /// </summary>
        public SolidInfillType SolidPartPerimeterInfillType { get; set; }

        public SolidInfillType? SolidPartPerimeterInfillTypeMachineDefinedOverride { get; set; }

        public int SolidPartPerimeter { get; set; }

        public int? SolidPartPerimeterMachineDefinedOverride { get; set; }

        public double SolidPartPrintSpeedMultiplier { get; set; }

        public double? SolidPartPrintSpeedMultiplierMachineDefinedOverride { get; set; }

        public int SolidPartPreSupportExtraPerimeter { get; set; }

        public int? SolidPartPreSupportExtraPerimeterMachineDefinedOverride { get; set; }

        public double SolidPartPreSupportOffset { get; set; }

        public double? SolidPartPreSupportOffsetMachineDefinedOverride { get; set; }

        public double SolidPartOffset { get; set; }

        public double? SolidPartOffsetMachineDefinedOverride { get; set; }

        public SolidInfillType SolidPartShellType { get; set; }

        public SolidInfillType? SolidPartShellTypeMachineDefinedOverride { get; set; }

        /// <summary>
        /// The shell coefficient and its two adjust values are three separate doubles, each with
        /// its own companion; none is computed from another here.
        /// </summary>
        public double SolidPartShellOffsetCoefficient { get; set; }

        public double? SolidPartShellOffsetCoefficientMachineDefinedOverride { get; set; }

        public int SolidPartShellMaxDuplicationCount { get; set; }

        public int? SolidPartShellMaxDuplicationCountMachineDefinedOverride { get; set; }

        public double SolidPartShellOffsetCoefficientSparseAdjust { get; set; }

        public double? SolidPartShellOffsetCoefficientSparseAdjustMachineDefinedOverride { get; set; }

        public double SolidPartShellOffsetCoefficientSolidAdjust { get; set; }

        public double? SolidPartShellOffsetCoefficientSolidAdjustMachineDefinedOverride { get; set; }

        public double SolidPart2PerimeterSpaceCoefficient { get; set; }

        public double? SolidPart2PerimeterSpaceCoefficientMachineDefinedOverride { get; set; }

        public double SolidPartHull2PerimeterSpaceCoefficient { get; set; }

        public double? SolidPartHull2PerimeterSpaceCoefficientMachineDefinedOverride { get; set; }

        public SolidInfillType SolidPartBottomType { get; set; }

        public SolidInfillType? SolidPartBottomTypeMachineDefinedOverride { get; set; }

        /// <summary>
        /// Each activation threshold is an int that sits next to the type setting it is named for;
        /// the two are stored separately and nothing here links their values.
        /// </summary>
        public int SolidPartBottomTypeActivationThreshold { get; set; }

        public int? SolidPartBottomTypeActivationThresholdMachineDefinedOverride { get; set; }

        public SolidInfillType SolidPartHullType { get; set; }

        public SolidInfillType? SolidPartHullTypeMachineDefinedOverride { get; set; }

        public int SolidPartHullTypeActivationThreshold { get; set; }

        public int? SolidPartHullTypeActivationThresholdMachineDefinedOverride { get; set; }

        public double SolidPartHullShrink { get; set; }

        public double? SolidPartHullShrinkMachineDefinedOverride { get; set; }

        public double SolidPartHullBridgeThresholdHole { get; set; }

        public double? SolidPartHullBridgeThresholdHoleMachineDefinedOverride { get; set; }

        public double SolidPartHullBridgeThresholdAngle { get; set; }

        public double? SolidPartHullBridgeThresholdAngleMachineDefinedOverride { get; set; }

        /// <summary>
        /// A plain bool defaults to false, so an untouched filter reads as off; the bool? companion
        /// adds a third state, null, for not given.
        /// </summary>
        public bool SolidPartCrossIntersectFilter { get; set; }

        public bool? SolidPartCrossIntersectFilterMachineDefinedOverride { get; set; }

        public bool SolidPartCrossOpenFilter { get; set; }

        public bool? SolidPartCrossOpenFilterMachineDefinedOverride { get; set; }

        public bool SolidPartPathOverlappingFilter { get; set; }

        public bool? SolidPartPathOverlappingFilterMachineDefinedOverride { get; set; }

        /// <summary>
        /// The aggregation pair mixes types: a double minimum distance and an int maximum point
        /// count, each with a companion of matching nullable type.
        /// </summary>
        public double SolidPartPolylineCommandAggregationMinDistance { get; set; }

        public double? SolidPartPolylineCommandAggregationMinDistanceMachineDefinedOverride { get; set; }

        public int SolidPartPolylineCommandAggregationMaxPointCount { get; set; }

        public int? SolidPartPolylineCommandAggregationMaxPointCountMachineDefinedOverride { get; set; }

        public SolidInfillType SolidPartInterfaceType { get; set; }

        public SolidInfillType? SolidPartInterfaceTypeMachineDefinedOverride { get; set; }

        public double SolidPartInterfaceOffset { get; set; }

        public double? SolidPartInterfaceOffsetMachineDefinedOverride { get; set; }

        public int SolidPartInterfaceExtraPerimeter { get; set; }

        public int? SolidPartInterfaceExtraPerimeterMachineDefinedOverride { get; set; }

        public double SolidPartInterfacePrintSpeedMultiplier { get; set; }

        public double? SolidPartInterfacePrintSpeedMultiplierMachineDefinedOverride { get; set; }

        #endregion
        #region Tree Support
        /// <summary>
        /// TreeInterfaceSupportInfillType is a different enum from SupportInfillType, so tree
        /// support interface values cannot be copied from the support settings above without a
        /// cast.
        /// </summary>
        public TreeInterfaceSupportInfillType TreeSupportInterfaceType { get; set; }

        public TreeInterfaceSupportInfillType? TreeSupportInterfaceTypeMachineDefinedOverride { get; set; }

        public double TreeSupportLineWidth { get; set; }

        public double? TreeSupportLineWidthMachineDefinedOverride { get; set; }

        public double TreeSupportPrintSpeedMultiplier { get; set; }

        public double? TreeSupportPrintSpeedMultiplierMachineDefinedOverride { get; set; }

        /// <summary>
        /// Tree support has several bool switches; each plain one reads false until set, and each
        /// companion reads null until set.
        /// </summary>
        public bool TreeSupportGustProtection { get; set; }

        public bool? TreeSupportGustProtectionMachineDefinedOverride { get; set; }

        public double TreeSupportMaxStepToIsland { get; set; }

        public double? TreeSupportMaxStepToIslandMachineDefinedOverride { get; set; }

        public double TreeSupportBodyOverlappingOffsetY { get; set; }

        public double? TreeSupportBodyOverlappingOffsetYMachineDefinedOverride { get; set; }

        public bool TreeSupportEnableRectificationProtection { get; set; }

        public bool? TreeSupportEnableRectificationProtectionMachineDefinedOverride { get; set; }

        public bool TreeSupportEnableMoreBaseSupport { get; set; }

        public bool? TreeSupportEnableMoreBaseSupportMachineDefinedOverride { get; set; }

        public double TreeSupportBoundingBoxOffset { get; set; }

        public double? TreeSupportBoundingBoxOffsetMachineDefinedOverride { get; set; }

        /// <summary>
        /// Extra perimeter counts are ints, as in the solid-part region, so fractional values
        /// cannot be stored here.
        /// </summary>
        public int TreeSupportOuterWallExtraPerimeter { get; set; }

        public int? TreeSupportOuterWallExtraPerimeterMachineDefinedOverride { get; set; }

        public double TreeSupportOuterWallPrintSpeedMultiplier { get; set; }

        public double? TreeSupportOuterWallPrintSpeedMultiplierMachineDefinedOverride { get; set; }

        public double TreeSupportOuterWallOffset { get; set; }

        public double? TreeSupportOuterWallOffsetMachineDefinedOverride { get; set; }

        public double TreeSupportIslandCombinedBorderDistance { get; set; }

        public double? TreeSupportIslandCombinedBorderDistanceMachineDefinedOverride { get; set; }

        public bool TreeSupportRefineSupport { get; set; }

        public bool? TreeSupportRefineSupportMachineDefinedOverride { get; set; }

        #endregion
        #region Other
        /// <summary>
        /// The Other region keeps the same plain-plus-nullable pattern for brim and angle-optimize
        /// settings.
        /// </summary>
        public double BrimConnectionDistance { get; set; }

        public double? BrimConnectionDistanceMachineDefinedOverride { get; set; }

        public bool AngleOptimizeCornerBuild { get; set; }

        public bool? AngleOptimizeCornerBuildMachineDefinedOverride { get; set; }

        public double AngleOptimizeHoleShrinkDegree { get; set; }

        public double? AngleOptimizeHoleShrinkDegreeMachineDefinedOverride { get; set; }

        /// <summary>
        /// The tangential compensation Min and Max are independent doubles; nothing here checks
        /// that Min does not exceed Max, in either the plain values or the companions.
        /// </summary>
        public double AngleOptimizeCompensateTangentialMin { get; set; }

        public double? AngleOptimizeCompensateTangentialMinMachineDefinedOverride { get; set; }

        public double AngleOptimizeCompensateTangentialMax { get; set; }

        public double? AngleOptimizeCompensateTangentialMaxMachineDefinedOverride { get; set; }

        #endregion
    }
}
