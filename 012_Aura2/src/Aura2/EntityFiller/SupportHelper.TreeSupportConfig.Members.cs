using System;
using Aura2.Aura.Models.Enums;

namespace Aura2.EntityFiller;

public static partial class SupportHelper
{
    /// <summary>
    /// The settings of TreeSupportConfig that its other pieces (Clone, CreateDefault, the wrapper
    /// properties) and the support pieces read and write but that no piece declared.
    /// </summary>
    public partial class TreeSupportConfig
    {
        private bool azas;
        private double azat;
        private double azav;
        private bool azax;
        private bool azay;
        private double azce;
        private int azch;
        private bool azck;
        private double ayzo;
        private double ayzy;
        private double ayzz;
        private double azab;
        private double azac;
        private double azad;
        private int azaf;
        private int azag;
        private double azal;
        private double azam;
        private double azan;
        private double azap;
        private double azar;
        public double OrganicTipRadiusMM { get; set; }
        public int SupportTopLayerCountComputedFromDistance { get; set; }
        public int SupportBottomLayerCountComputedFromDistance { get; set; }
        public int BottomExpansionLayerCount { get; set; }
        public double DrawingObjectLayerXYDistanceMM { get; set; }
        public double FineLayerHeightMM { get; set; }
        public double PrecisionWidthMM { get; set; }
        public double MinAreaMM2 { get; set; }
        public double OffsetStepSize { get; set; }
        public int TopDensity { get; set; }
        public bool UseBrim4AurPath { get; set; }
        public bool BridgeSupportLines { get; set; }
        public double InterfaceDistance { get; set; }
        public double AutoAngle { get; set; }
        public double AutoMaxHeight { get; set; }
        public bool PerimeterWall { get; set; }
        public int TopShape { get; set; }
        public double SideNodeSize { get; set; }
        public int MaxRow { get; set; }
        public int CenteringIterationCount { get; set; }
        public int StyleMode { get; set; }
        public double SideStackingDensity { get; set; }
        public double MinRadius { get; set; }
        public double MaxRadius { get; set; }
        public double SideStackingDistance { get; set; }
        public bool UseSafetyRadius { get; set; }
        public double SafetyRadiusMultiplier { get; set; }
        public double GrowthFactor { get; set; }
        public double CenterProximityRatio { get; set; }
        public double MaxClusterRadius { get; set; }
        public double MaxMultiBodyRadius { get; set; }
        public int PerimeterWallCount { get; set; }
        public double MinTreeSize { get; set; }
        public int TimeoutSeconds { get; set; }
        public int ClusterSize { get; set; }
        public int RetryThreshold { get; set; }
        public double TreeLaziness { get; set; }
        public double ClusterTreeDistanceThreshold { get; set; }
        public double LineSpacingMM { get; set; }
        public int FineLayerLines { get; set; }
        public double InterfaceDensity { get; set; }
        public double InterfaceDistance2 { get; set; }
        public double OffsetMMShape { get; set; }
        public double ShellMMShape { get; set; }
        public double VertexJitterMMShape { get; set; }
        public double MaxHeightMMShape { get; set; }
        public double SidewaysStiffness { get; set; }
        public double SidewaysRandomness { get; set; }
        public double BridgingDistance { get; set; }
        public bool UseLargeClusters { get; set; }
        public bool EasySupports { get; set; }
        public double BridgeTangentLength { get; set; }
        public double BridgeMaxDistance { get; set; }
        public bool UseAdaptiveLayers { get; set; }
        public double AdaptiveLayersMaxStep { get; set; }
        public bool AutoTreeOrientation { get; set; }
        public bool ReducedSupport { get; set; }
        public int FineLayers { get; set; }
        public double HeatupTime { get; set; }
        public double HeatupTimeDelta { get; set; }
        public bool UseHeatup { get; set; }
        public double NeckOffsetMaxMM { get; set; }
        public double NeckOffsetMM { get; set; }
        public double SideNodeSizeForceMM { get; set; }
        public double SideNodeSizeMM { get; set; }
        public double NeckMinLength { get; set; }
        public SupportType SupportType { get; set; }
        public double TransitionRangeTreeSupportMM { get; set; }
        public double TopDistanceMM { get; set; }
        public int MaxMergeSteps { get; set; }
        public double MinDistanceMergeMM { get; set; }
        public double FixedStepsPerGapMM { get; set; }
        public double MergeGap { get; set; }
        public double MergeChance { get; set; }
        public double SafetyMargin { get; set; }
        public double ExpansionFactor { get; set; }
        public double PlatePassESS { get; set; }
        public double TowerBiasStrength { get; set; }
        public double PlateThreshold2XLength { get; set; }
        public double TipThreshold { get; set; }
        public double PlateLength { get; set; }
        public double TowerBaseWeightMM { get; set; }
        public double TowerBasePlatePowerBias { get; set; }
        public double TowerBaseRoundnessFactorMM { get; set; }
        public double TipThresholdESS { get; set; }
        public double TreeMaxAngle { get; set; }
        public bool ForceUnconnectedTreesSearch { get; set; }
        public double AngleMin { get; set; }
        public double AngleMax { get; set; }
        public bool AngleMinEnabled { get; set; }
        public bool UseVertMaxDist { get; set; }
        public double BottomDistance { get; set; }
        public int TopCapLayerCount { get; set; }
        public bool SuppInterfaceLayers { get; set; }
        public bool SuppBaseLayers { get; set; }
        public bool SuppUsePillarsNeverRest { get; set; }
        public bool SuppAlwaysUsePillar { get; set; }
        public double SuppPillarSize { get; set; }
        public double HelperDistance { get; set; }
        public int PillarWallCount { get; set; }
        public int BaseWallCount { get; set; }
        public bool UseTopContactAreaSize { get; set; }
        public double TopPillarInset { get; set; }
        public double SupportDensity { get; set; }
        public bool UseHeightfieldSupport { get; set; }
        public double HeightfieldSupportRadius { get; set; }
        public double HeightfieldSupportMinCalc { get; set; }
        public double HeightfieldSupportMaxCalc { get; set; }
        public int AvoidpartMode { get; set; }
        public int AvoidpartPolyType { get; set; }
        public int AvoidpartRuleType { get; set; }
        public bool UseAvoidpartClipperLayer { get; set; }
        public double AvoidFileAlpha { get; set; }
        public double MaskAlpha { get; set; }
        public double MaskErode { get; set; }
        public double MaskDilate { get; set; }
        public bool UseMaskZCutoff { get; set; }
        public double MaskZCutoff { get; set; }
        public double TipDiameter { get; set; }
        public double MaxBranchAngle { get; set; }
        public bool AllowOverhangBelow { get; set; }
        public bool EnforceFillTipsInsideModels { get; set; }
        public double MinRelativeArea { get; set; }
        public double MinimumArea { get; set; }
        public double MaxRandomArea { get; set; }
        public double RandomRotationSpeed { get; set; }
        public int BottomRowsToSkip { get; set; }
        public double EdgeRadiusLimit { get; set; }
        public double MinSuppRelDist { get; set; }
        public double CalcFactorY { get; set; }
        public double CalcFactorX { get; set; }
        public double CalcFactorZero { get; set; }
        public double CalcFactorSide { get; set; }
        public double CalcFactorUpper { get; set; }
        public double CalcFactorLower { get; set; }
        public int PartsAroundCenter3Exp { get; set; }
        public int PartsAroundCenter5Exp { get; set; }
        public double VertexCheckPartCountAt { get; set; }
        public double VertexCheckThreshold { get; set; }
        public double VertexCheckDiameterDifference { get; set; }
        public double VertexCheckDiffEachLayer { get; set; }
        public double VertexCheckVelocityDiffEachLayer { get; set; }
        public double VertexCheckDiameterAdd { get; set; }
        public bool UseInitialLayerDiameter { get; set; }
        public bool UseInitialLayerDiameterLastPass { get; set; }
        public double InitialLayerDiameterScale { get; set; }
        public double InitialLayerDiameterAngleLimit { get; set; }
        public double InitialLayerDiameterBOLimit { get; set; }
        public double InitialLayerDiameterBOUnlock { get; set; }
        public double ScaleX { get; set; }
        public double ScaleY { get; set; }
        public bool AutomaticAngleUseMinimalThickness { get; set; }
        public bool AutomaticAngleUseFlatPassRadiusLimitChange { get; set; }
        public bool AutomaticAnglePreserveChangeThreshold { get; set; }
        public bool AutomaticAngleReserveCorrection { get; set; }
        public double AutomaticAnglePreserveRadiusTarget { get; set; }
        public double AutomaticAnglePreserveChangeThresholdSize { get; set; }
        public int AutomaticAngleReserveCorrectionLimit { get; set; }
        public double AutomaticAngleReserveCorrectionRadiusStep { get; set; }
        public int AutomaticAngleChangeToType { get; set; }
        public int AutomaticAngleChangeToMinRadius { get; set; }
        public int AutomaticAngleChangeToMaxRadius { get; set; }
        public int AutomaticAngleChangeToMaxPointsToSamples { get; set; }
        public int AutomaticAngleChangeToPointsSearch { get; set; }
        public int AutomaticAngleChangeToLimit { get; set; }
        public int AutomaticAngleChangeToScale { get; set; }
        public int AutomaticAngleChangeToReserveFactor { get; set; }
        public int AutomaticAngleChangeToTargetPlus { get; set; }
        public int AutomaticAngleChangeToCancelSmooth { get; set; }
        public int AutomaticAngleChangeToCancelSmoothRadius { get; set; }
        public bool AutomaticAngleChangeToCancelSmoothRadiusUse { get; set; }
        public int AutomaticAngleSmoothDiameterLimit { get; set; }
        public int ConnectionBehavior { get; set; }
        public bool SkipGapAnalysis { get; set; }
        public bool FillPillarGaps { get; set; }
        public double ExternalFlow { get; set; }
        public double TotalExpand { get; set; }
        public bool HasBranchRadius { get; set; }
        public bool HasExtraWidth { get; set; }
        public bool SeparateModelContact { get; set; }
        public double ModelContactOffsetMM { get; set; }
        public double LayerClearanceMM { get; set; }
        public double SupportPointRadiusMM { get; set; }
        public double SupportPointDiameterMM { get; set; }
        public double MaxMoveAngle { get; set; }
        public bool UseLayerGroups { get; set; }
        public int ModifierMinRadius { get; set; }
        public int ModifierMaxRadius { get; set; }
        public double MinimumRadius { get; set; }
        public int MinimumBranchRadiusLayers { get; set; }
        public double MoveStep { get; set; }
        public double RadiusGrowthFactor { get; set; }
        public bool ThickenThinOverhangs { get; set; }
        public double SupportOverhangDeviation { get; set; }
        public double SupportSlack { get; set; }
        public double BorderDistance { get; set; }
        public double MaximumAngle { get; set; }
        public int MaxBranchNodeCount { get; set; }
        public double MaxBranchRadiusMM { get; set; }

        public bool SupportOnBuildPlateOnly
        {
            get => IsBuildOnBuildplateOnly;
            set => IsBuildOnBuildplateOnly = value;
        }

        // Other names under which callers read the settings declared in the other pieces.
        public double branchAngle
        {
            get => BranchAngleDegree;
            set => BranchAngleDegree = value;
        }

        public double MaxMoveDistMM
        {
            get => MaxMoveDistanceMM;
            set => MaxMoveDistanceMM = value;
        }

        public double MaxMoveDistance
        {
            get => MaxMoveDistanceMM;
            set => MaxMoveDistanceMM = value;
        }

        public double XYDistance
        {
            get => XYDistanceMM;
            set => XYDistanceMM = value;
        }

        public double XyDistance
        {
            get => XYDistanceMM;
            set => XYDistanceMM = value;
        }

        public double BranchRadius
        {
            get => BranchRadiusMM;
            set => BranchRadiusMM = value;
        }

        /// <summary>
        /// True when a modifier radius is set, so the modifier pass has something to apply.
        /// </summary>
        public bool HasModifiers() => ModifierMinRadius > 0 || ModifierMaxRadius > 0;
    }
}
