/*
 * Holds tree-support settings: mostly pairs of property and private field, a block of default
 * constants, static validators that return their argument or throw InvalidOperationException, and
 * a few values derived on read. Setters only store values; CalculatedMaxMoveDistanceMM,
 * MaxMoveDistanceMM2 and TanAngle are recomputed from BranchAngleDegree, SupportZDistanceMM and
 * BottomExpansionLayerCount on every get, so they reflect any change to those inputs at once.
 * GetDrawingObjectLayerXYDistanceMM chooses between two stored distances by layer index and
 * applies a fixed floor. The type is nested in SupportHelper and implements ICloneable.
 */
using System;
using Aura2.SettingsDB.Enums;
using Aura2.Aura.Models.Enums;

namespace Aura2.EntityFiller;

public static partial class SupportHelper
{
    public partial class TreeSupportConfig : ICloneable
    {
        /// <summary>
        /// Reads and writes isSupportEnabled. Several properties below store into a field with a
        /// different name, so when changing a setting, follow the accessor rather than matching
        /// field names.
        /// </summary>
        public bool TreeSupportAutoBrim
        {
            get => isSupportEnabled;
            set => isSupportEnabled = value;
        }

        /// <summary>
        /// Stored in minimumRadius.
        /// </summary>
        public double TreeSupportBrimWidthMM
        {
            get => minimumRadius;
            set => minimumRadius = value;
        }

        public bool HasRaft
        {
            get => hasRaft;
            set => hasRaft = value;
        }

        /// <summary>
        /// Stored in layerHeight, which is a separate field from layerHeightMM behind
        /// LayerHeightMM.
        /// </summary>
        public double SupportSpeedMMPerSec
        {
            get => layerHeight;
            set => layerHeight = value;
        }

        /// <summary>
        /// Stored in firstLayerHeight. This is a different value from RadiusSampleResolution, which
        /// uses extraRadius, so setting one leaves the other unchanged.
        /// </summary>
        public double RadiusSampleResolutionMM
        {
            get => firstLayerHeight;
            set => firstLayerHeight = value;
        }

        /// <summary>
        /// Square of CalculatedMaxMoveDistanceMM, recomputed on each read. For example, 0.168 gives
        /// about 0.0282, and PositiveInfinity stays PositiveInfinity.
        /// </summary>
        public double MaxMoveDistanceMM2 => CalculatedMaxMoveDistanceMM * CalculatedMaxMoveDistanceMM;

        /// <summary>
        /// Converts BranchAngleDegree to radians and returns its tangent, for example about 0.839
        /// at 40°. It has no 90° cutoff, so at exactly 90° Math.Tan returns a very large finite
        /// number instead of infinity.
        /// </summary>
        public double TanAngle => Math.Tan(BranchAngleDegree * Math.PI / 180.0);

        public double CalculatedMaxMoveDistanceMM
        {
            get
            {
                // Converts degrees to radians so Math.Tan can use the angle.
                double angleRad = BranchAngleDegree * Math.PI / 180.0;
                // Only angles below 90° get a finite distance; anything at or above that falls
                // through to PositiveInfinity.
                if (angleRad < (Math.PI / 2))
                {
                    double tan = Math.Tan(angleRad);
                    // Tangent times SupportZDistanceMM times the bottom-expansion layer count.
                    // Math.Max makes a count of zero act as 1. For example, 40°, 0.2 mm and count
                    // 0 give 0.839 × 0.2 × 1 ≈ 0.168 mm.
                    return tan * SupportZDistanceMM * Math.Max(1, BottomExpansionLayerCount);
                }

                return double.PositiveInfinity;
            }
        }

        public bool ForceTipToRoof
        {
            get => forceTipToRoof;
            set => forceTipToRoof = value;
        }

        public double LayerHeightMM
        {
            get => layerHeightMM;
            set => layerHeightMM = value;
        }

        public double SupportExtrusionWidthMM
        {
            get => supportExtrusionWidthMM;
            set => supportExtrusionWidthMM = value;
        }

        public double FirstLayerSupportExtrusionWidthMM
        {
            get => firstLayerSupportExtrusionWidthMM;
            set => firstLayerSupportExtrusionWidthMM = value;
        }

        public double InterfaceExtrusionWidthMM
        {
            get => interfaceExtrusionWidthMM;
            set => interfaceExtrusionWidthMM = value;
        }

        public double SupportAngleDegree
        {
            get => supportAngleDegree;
            set => supportAngleDegree = value;
        }

        /// <summary>
        /// Delegates to OrganicBranchAngleDegree, so setting either one changes the other, and both
        /// feed TanAngle and CalculatedMaxMoveDistanceMM.
        /// </summary>
        public double BranchAngleDegree
        {
            get => OrganicBranchAngleDegree;
            set => OrganicBranchAngleDegree = value;
        }

        /// <summary>
        /// Stored in minimumAngle. This is independent of MinimumXYDistanceMM and
        /// TreeSupportXYDistanceMM, which are the values GetDrawingObjectLayerXYDistanceMM actually
        /// reads.
        /// </summary>
        public double XYDistanceMM
        {
            get => minimumAngle;
            set => minimumAngle = value;
        }

        public double SupportExpansionMM
        {
            get => supportExpansionMM;
            set => supportExpansionMM = value;
        }

        public double AvoidDistanceMM
        {
            get => avoidDistanceMM;
            set => avoidDistanceMM = value;
        }

        public double FirstLayerExpansionMM
        {
            get => firstLayerExpansionMM;
            set => firstLayerExpansionMM = value;
        }

        /// <summary>
        /// Stored in bottomOffset.
        /// </summary>
        public double SupportToObjectShellGapMM
        {
            get => bottomOffset;
            set => bottomOffset = value;
        }

        public double PatternAngleDegree
        {
            get => patternAngleDegree;
            set => patternAngleDegree = value;
        }

        public double MinRadiusMM
        {
            get => minRadiusMM;
            set => minRadiusMM = value;
        }

        public double TipRadiusMM
        {
            get => OrganicTipRadiusMM;
            set => OrganicTipRadiusMM = value;
        }

        public double BaseRadiusMM
        {
            get => baseRadiusMM;
            set => baseRadiusMM = value;
        }

        public double ContactRadiusMM
        {
            get => contactRadiusMM;
            set => contactRadiusMM = value;
        }

        public double BranchRadiusMM
        {
            get => branchRadiusMM;
            set => branchRadiusMM = value;
        }

        /// <summary>
        /// Stored in maximumWeight.
        /// </summary>
        public double PointSpacingMM
        {
            get => maximumWeight;
            set => maximumWeight = value;
        }

        public double SupportWidthMM
        {
            get => supportWidthMM;
            set => supportWidthMM = value;
        }

        public double MaxBridgeLengthMM
        {
            get => maxBridgeLengthMM;
            set => maxBridgeLengthMM = value;
        }

        /// <summary>
        /// A plain stored value. Setting it does not affect CalculatedMaxMoveDistanceMM or
        /// MaxMoveDistanceMM2, which are always computed from the angle.
        /// </summary>
        public double MaxMoveDistanceMM
        {
            get => maxMoveDistanceMM;
            set => maxMoveDistanceMM = value;
        }

        public double RadiusSampleResolution
        {
            get => extraRadius;
            set => extraRadius = value;
        }

        public int InterfaceTopLayerCount
        {
            get => interfaceTopLayerCount;
            set => interfaceTopLayerCount = value;
        }

        public int InterfaceBottomLayerCount
        {
            get => interfaceBottomLayerCount;
            set => interfaceBottomLayerCount = value;
        }

        /// <summary>
        /// Stored in bodyDensity.
        /// </summary>
        public double InterfaceTopLineSpacingMM
        {
            get => bodyDensity;
            set => bodyDensity = value;
        }

        /// <summary>
        /// Shares its storage with SupportTopLayerCountComputedFromDistance, so a write through
        /// either name is visible through both.
        /// </summary>
        public int SupportRoofLayerCount
        {
            get => SupportTopLayerCountComputedFromDistance;
            set => SupportTopLayerCountComputedFromDistance = value;
        }

        /// <summary>
        /// Shares its storage with SupportBottomLayerCountComputedFromDistance in the same way.
        /// </summary>
        public int SupportFloorLayerCount
        {
            get => SupportBottomLayerCountComputedFromDistance;
            set => SupportBottomLayerCountComputedFromDistance = value;
        }

        public bool SolubleSupportInterface
        {
            get => solubleSupportInterface;
            set => solubleSupportInterface = value;
        }

        public double InterfaceLineDensityRatio
        {
            get => interfaceLineDensityRatio;
            set => interfaceLineDensityRatio = value;
        }

        public int WallCount
        {
            get => wallCount;
            set => wallCount = value;
        }

        /// <summary>
        /// These are const, so the compiler copies their values into any code that uses them. After
        /// changing one, recompile every assembly that references it.
        /// </summary>
        public const bool DefaultAutoBrim = true;
        public const double DefaultBrimWidthMM = 3.0;
        /// <summary>
        /// A default of 0 is inside the 0–5 range that ValidateTreeSupportWallCount accepts.
        /// </summary>
        public const int DefaultWallCount = 0;
        public const double DefaultTopDistanceMM = 0.2;
        public const double DefaultBottomDistanceMM = 0.2;
        public const bool DefaultUseIndependentLayerHeight = true;
        public const double DefaultMinLayerHeightMM = 0.08;
        public const double DefaultMaxLayerHeightMM = 0.28;
        public const double BottomExpansionHeightMM = 2.0;
        public const double HybridBigOverhangThresholdMM2 = 100.0;
        public const double DefaultOrganicBranchAngleDegree = 40.0;
        public const double DefaultPreferredBranchAngleDegree = 25.0;
        public const double DefaultOrganicBranchDistanceMM = 1.0;
        public const double DefaultOrganicBranchDiameterMM = 2.0;
        public const double DefaultTipDiameterMM = 0.8;
        /// <summary>
        /// Percentages stored as whole numbers.
        /// </summary>
        public const int DefaultTopDensityPercent = 30;
        public const TreeInterfaceSupportInfillType DefaultInterfaceFillType = TreeInterfaceSupportInfillType.ZIGZAG;
        public const double DefaultInterfaceFillAngleDegree = 45.0;
        public const double DefaultInterfaceFillAngleStepDegree = 90.0;
        public const TreeSupportBodyInfillType DefaultBodyFillType = TreeSupportBodyInfillType.HOLLOW;
        /// <summary>
        /// 15 lies inside the 1–100 range that ValidateTreeSupportBodyFillDensityPercent accepts.
        /// </summary>
        public const int DefaultBodyFillDensityPercent = 15;
        public const double DefaultBodyFillAngleDegree = 45.0;
        public const double DefaultBodyFillAngleStepDegree = 90.0;

        private bool isSupportEnabled;
        private double minimumRadius;
        private bool hasRaft;
        private double layerHeight;
        private double firstLayerHeight;
        private bool forceTipToRoof;
        private double layerHeightMM;
        private double supportExtrusionWidthMM;
        private double firstLayerSupportExtrusionWidthMM;
        private double interfaceExtrusionWidthMM;
        private double supportAngleDegree;
        private double minimumAngle;
        private double supportExpansionMM;
        private double avoidDistanceMM;
        private double firstLayerExpansionMM;
        private double bottomOffset;
        private double patternAngleDegree;
        private double minRadiusMM;
        private double baseRadiusMM;
        private double contactRadiusMM;
        private double branchRadiusMM;
        private double maximumWeight;
        private double supportWidthMM;
        private double maxBridgeLengthMM;
        private double maxMoveDistanceMM;
        private double extraRadius;
        private int interfaceTopLayerCount;
        private int interfaceBottomLayerCount;
        private double bodyDensity;
        private bool solubleSupportInterface;
        private double interfaceLineDensityRatio;
        private int wallCount;
        private double wallLineWidthMM;
        private double wallLineSpacingMM;
        private double supportObjectFirstLayerGapMM;
        private double minimumXYDistanceMM;
        private double supportZDistanceMM;
        private double shrinkFactor;
        private double supportBottomDistanceMM;
        private bool useIndependentLayerHeight;
        private double minLayerHeightMM;
        private double bottomExpansionWidthMM;
        private double maxLayerHeightMM;
        private bool buildOnBuildplateFlag;
        private bool secondaryOptionEnabled;
        private bool tertiaryOptionEnabled;
        private int maximumIterations;
        private int bodyFillLayerCount;
        private bool enableCollisionCheck;
        private bool enableSmoothing;
        private bool bottomInterfaceEnabled;
        private TreeSupportStyle supportStyle;
        private double contactOffset;
        private double contactRadius;
        private double contactGap;
        private double organicBranchDiameterMM;
        private double platformThickness;
        private int platformCount;
        private TreeInterfaceSupportInfillType interfaceFillKind;
        private double anchorDistance;
        private double anchorRadius;
        private TreeSupportBodyInfillType bodyFillKind;
        private int anchorCount;
        private double bodyFillAngleDegree;
        private double bodyFillAngleStepDegree;
        private bool optimizationOn;
        private bool mergingOn;
        private bool pruningOn;
        private bool smoothingOn;
        private int bridgeLayerCount;
        private bool polygonSupportOn;
        private double densityRatioValue;
        private string profileName;
        private double diameterAngleCoefficient;
        private double minAreaValue;
        private double maxAreaValue;
        private int layerCountLimit;
        private double auxiliaryValue;
        private double branchSpacingMM;
        private double branchMergeDistanceValue;
        private int auxiliaryCount;
        private bool parallelOn;
        private int branchSubdivisionCount;
        private bool auxiliaryFlag;
        private int chunkLength;
        private double? cachedTanAngle;

        /// <summary>
        /// Accepts 0 through 5 inclusive and returns the value unchanged, so a call can wrap an
        /// assignment. For example, 6 or -1 throws InvalidOperationException with the value in the
        /// message.
        /// </summary>
        public static int ValidateTreeSupportWallCount(int wallCount)
        {
            if (wallCount < 0 || wallCount > 5)
            {
                throw new InvalidOperationException($"树形支撑的外壁数为{wallCount}，无效.");
            }

            return wallCount;
        }

        /// <summary>
        /// True whenever BottomExpansionLayerCount is not zero. CalculatedMaxMoveDistanceMM applies
        /// its own Math.Max(1, …) and does not read this flag.
        /// </summary>
        public bool BottomExpansionEnabled => BottomExpansionLayerCount != 0 || BottomExpansionLayerCount > 0;

        public double WallLineWidthMM
        {
            get => wallLineWidthMM;
            set => wallLineWidthMM = value;
        }

        public double WallLineSpacingMM
        {
            get => wallLineSpacingMM;
            set => wallLineSpacingMM = value;
        }

        /// <summary>
        /// Aliases DrawingObjectLayerXYDistanceMM, which is the value
        /// GetDrawingObjectLayerXYDistanceMM uses for every layer except index 0.
        /// </summary>
        public double TreeSupportXYDistanceMM
        {
            get => DrawingObjectLayerXYDistanceMM;
            set => DrawingObjectLayerXYDistanceMM = value;
        }

        public double SupportObjectFirstLayerGapMM
        {
            get => supportObjectFirstLayerGapMM;
            set => supportObjectFirstLayerGapMM = value;
        }

        /// <summary>
        /// Returns the XY gap to use for an object layer, never less than 3 × 2.4 = 7.2.
        /// </summary>
        public double GetDrawingObjectLayerXYDistanceMM(int objectLayerIndex)
        {
            switch (objectLayerIndex)
            {
                // Layer 0 uses MinimumXYDistanceMM. For example, 5 gives 7.2 and 10 gives 10.
                case 0:
                    return Math.Max(3 * 2.4, MinimumXYDistanceMM);
                // Every other index, including negative ones, uses DrawingObjectLayerXYDistanceMM
                // with the same 7.2 floor.
                default:
                    return Math.Max(3 * 2.4, DrawingObjectLayerXYDistanceMM);
            }
        }

        public double MinimumXYDistanceMM
        {
            get => minimumXYDistanceMM;
            set => minimumXYDistanceMM = value;
        }

        /// <summary>
        /// Enum.IsDefined rejects integers cast to the enum that match no named member, such as
        /// (TreeSupportBodyInfillType)99. Defined values are returned unchanged.
        /// </summary>
        public static TreeSupportBodyInfillType ValidateTreeSupportBodyFillType(TreeSupportBodyInfillType fillType)
        {
            if (!Enum.IsDefined(typeof(TreeSupportBodyInfillType), fillType))
            {
                throw new InvalidOperationException($"对树形支撑主体，填充类型 {fillType} 无效.");
            }

            return fillType;
        }

        /// <summary>
        /// Works the same way as the body validator, but for the interface fill enum.
        /// </summary>
        public static TreeInterfaceSupportInfillType ValidateTreeSupportInterfaceFillType(TreeInterfaceSupportInfillType fillType)
        {
            if (!Enum.IsDefined(typeof(TreeInterfaceSupportInfillType), fillType))
            {
                throw new InvalidOperationException($"对树形支撑界面，填充类型 {fillType} 无效.");
            }

            return fillType;
        }

        /// <summary>
        /// Works the same way, but for the hybrid normal-support fill enum.
        /// </summary>
        public static TreeSupportHybridNormalInfillType ValidateTreeSupportHybridNormalFillType(TreeSupportHybridNormalInfillType fillType)
        {
            if (!Enum.IsDefined(typeof(TreeSupportHybridNormalInfillType), fillType))
            {
                throw new InvalidOperationException($"对树形支撑混合正常支撑，填充类型 {fillType} 无效.");
            }

            return fillType;
        }

        /// <summary>
        /// Accepts 1 through 100. Zero is rejected, and 100 passes.
        /// </summary>
        public static int ValidateTreeSupportBodyFillDensityPercent(int densityPercent)
        {
            if (densityPercent <= 0 || densityPercent > 100)
            {
                throw new InvalidOperationException($"树形支撑主体填充密度 {densityPercent}% 无效.");
            }

            return densityPercent;
        }

        /// <summary>
        /// Feeds CalculatedMaxMoveDistanceMM, so changing it scales the derived move distance
        /// linearly.
        /// </summary>
        public double SupportZDistanceMM
        {
            get { return supportZDistanceMM; }
            set { supportZDistanceMM = value; }
        }

        /// <summary>
        /// Stored in shrinkFactor, not in a field named after the top distance.
        /// </summary>
        public double SupportTopDistanceMM
        {
            get { return shrinkFactor; }
            set { shrinkFactor = value; }
        }

        public double SupportBottomDistanceMM
        {
            get { return supportBottomDistanceMM; }
            set { supportBottomDistanceMM = value; }
        }
    }
}
