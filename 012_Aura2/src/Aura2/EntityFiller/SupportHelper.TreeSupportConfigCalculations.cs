/*
 * Maps a tree support branch's height to its radius and back for the partial TreeSupportConfig,
 * copies the configuration and formats a one-line summary of it. Radius grows linearly from
 * MinRadius at a slope of tan(AutoAngle) times ExpansionFactor and is clamped to MaxRadius. The
 * tangent is computed once and cached, and both height-based calculations read it through
 * GetTanAngle. ClearCache resets that cache, and CalculateNodeRadius computes its own tangent
 * without using it.
 */
using System;

namespace Aura2.EntityFiller
{
    public static partial class SupportHelper
    {
        /// <summary>
        /// Tree organic support configurations
        /// </summary>
        public partial class TreeSupportConfig : ICloneable
        {
            /// <summary>
            /// AutoAngle is in degrees, so it is converted to radians before Math.Tan. Once stored,
            /// the cached tangent is returned unchanged until ClearCache resets it, even if
            /// AutoAngle changes in the meantime.
            /// </summary>
            public double GetTanAngle()
            {
                if (cachedTanAngle == null)
                {
                    cachedTanAngle = Math.Tan(AutoAngle * Math.PI / 180.0);
                }
                return cachedTanAngle.Value;
            }

            /// <summary>
            /// Setting the cache to null makes the next GetTanAngle call recompute the tangent from
            /// the current AutoAngle.
            /// </summary>
            public void ClearCache()
            {
                cachedTanAngle = null;
            }

            /// <summary>
            /// Вычисляет радиус ветви на заданной высоте
            /// </summary>
            public double CalculateRadiusAtHeight(double heightMM)
            {
                // Zero and negative heights get the thinnest branch and never reach the slope
                // calculation.
                if (heightMM <= 0) return MinRadius;

                // Example: with AutoAngle 45 the tangent is 1, so with ExpansionFactor 1 and a
                // height of 2 mm the radius grows by 2 mm.
                double radiusIncrease = heightMM * GetTanAngle() * ExpansionFactor;
                double calculatedRadius = MinRadius + radiusIncrease;
                // Continuing the example with MinRadius 0.5 and MaxRadius 3, height 2 gives 2.5,
                // while height 5 gives 5.5, which is clamped to 3.
                return Math.Min(MaxRadius, Math.Max(MinRadius, calculatedRadius));
            }

            /// <summary>
            /// Вычисляет максимальную высоту для заданного радиуса
            /// </summary>
            public double CalculateMaxHeightForRadius(double radiusMM)
            {
                // Inverts CalculateRadiusAtHeight. Radii at or below MinRadius map to height 0,
                // which matches that method returning MinRadius for any height at or below 0.
                if (radiusMM <= MinRadius) return 0;
                // At or above MaxRadius, the result is a fixed 50 no matter what the angle or
                // expansion settings are.
                if (radiusMM >= MaxRadius) return 50;

                double tanAngle = GetTanAngle();
                // An angle whose tangent is zero or negative would give a divide by zero or a
                // negative height, so those cases return 0 instead.
                if (tanAngle <= 0) return 0;

                // Example: with tangent 1, ExpansionFactor 1 and MinRadius 0.5, a radius of 2.5
                // gives (2.5 - 0.5) / 1 = 2 mm, the inverse of the earlier example.
                return (radiusMM - MinRadius) / (tanAngle * ExpansionFactor);
            }

            public double CalculateNodeRadius(double distanceToTopMM)
            {
                if (distanceToTopMM <= 0) return MinRadius;

                // The tangent is recomputed here instead of read from the cache, and unlike
                // CalculateRadiusAtHeight the slope is not multiplied by ExpansionFactor.
                double tanHalfAngle = Math.Tan(AutoAngle * Math.PI / 180.0);
                double calculatedRadius = MinRadius + distanceToTopMM * tanHalfAngle;
                return Math.Min(MaxRadius, Math.Max(MinRadius, calculatedRadius));
            }

            /// <summary>
            /// Builds a new instance from the listed properties. The cached tangent is not among
            /// the copied values.
            /// </summary>
            public object Clone() => new TreeSupportConfig
            {
                FineLayerHeightMM = FineLayerHeightMM,
                PrecisionWidthMM = PrecisionWidthMM,
                MinAreaMM2 = MinAreaMM2,
                OffsetStepSize = OffsetStepSize,
                TopDensity = TopDensity,
                UseBrim4AurPath = UseBrim4AurPath,
                BridgeSupportLines = BridgeSupportLines,
                InterfaceDistance = InterfaceDistance,
                AutoAngle = AutoAngle,
                AutoMaxHeight = AutoMaxHeight,
                PerimeterWall = PerimeterWall,
                TopShape = TopShape,
                SideNodeSize = SideNodeSize,
                MaxRow = MaxRow,
                CenteringIterationCount = CenteringIterationCount,
                StyleMode = StyleMode,
                SideStackingDensity = SideStackingDensity,
                MinRadius = MinRadius,
                MaxRadius = MaxRadius,
                SideStackingDistance = SideStackingDistance,
                UseSafetyRadius = UseSafetyRadius,
                SafetyRadiusMultiplier = SafetyRadiusMultiplier,
                GrowthFactor = GrowthFactor,
                CenterProximityRatio = CenterProximityRatio,
                MaxClusterRadius = MaxClusterRadius,
                MaxMultiBodyRadius = MaxMultiBodyRadius,
                WallCount = WallCount,
                PerimeterWallCount = PerimeterWallCount,
                MinTreeSize = MinTreeSize,
                TimeoutSeconds = TimeoutSeconds,
                ClusterSize = ClusterSize,
                RetryThreshold = RetryThreshold,
                TreeLaziness = TreeLaziness,
                ClusterTreeDistanceThreshold = ClusterTreeDistanceThreshold,
                LineSpacingMM = LineSpacingMM,
                FineLayerLines = FineLayerLines,
                InterfaceDensity = InterfaceDensity,
                InterfaceDistance2 = InterfaceDistance2,
                OffsetMMShape = OffsetMMShape,
                ShellMMShape = ShellMMShape,
                VertexJitterMMShape = VertexJitterMMShape,
                MaxHeightMMShape = MaxHeightMMShape,
                SidewaysStiffness = SidewaysStiffness,
                SidewaysRandomness = SidewaysRandomness,
                BridgingDistance = BridgingDistance,
                UseLargeClusters = UseLargeClusters,
                EasySupports = EasySupports,
                BridgeTangentLength = BridgeTangentLength,
                BridgeMaxDistance = BridgeMaxDistance,
                UseAdaptiveLayers = UseAdaptiveLayers,
                AdaptiveLayersMaxStep = AdaptiveLayersMaxStep,
                AutoTreeOrientation = AutoTreeOrientation,
                ReducedSupport = ReducedSupport,
                FineLayers = FineLayers,
                HeatupTime = HeatupTime,
                HeatupTimeDelta = HeatupTimeDelta,
                UseHeatup = UseHeatup,
                NeckOffsetMaxMM = NeckOffsetMaxMM,
                NeckOffsetMM = NeckOffsetMM,
                SideNodeSizeForceMM = SideNodeSizeForceMM,
                SideNodeSizeMM = SideNodeSizeMM,
                NeckMinLength = NeckMinLength,
                SupportType = SupportType,
                TransitionRangeTreeSupportMM = TransitionRangeTreeSupportMM,
                TopDistanceMM = TopDistanceMM,
                MaxMergeSteps = MaxMergeSteps,
                MinDistanceMergeMM = MinDistanceMergeMM,
                FixedStepsPerGapMM = FixedStepsPerGapMM,
                MergeGap = MergeGap,
                MergeChance = MergeChance,
                SafetyMargin = SafetyMargin,
                ExpansionFactor = ExpansionFactor,
                PlatePassESS = PlatePassESS,
                TowerBiasStrength = TowerBiasStrength,
                PlateThreshold2XLength = PlateThreshold2XLength,
                TipThreshold = TipThreshold,
                PlateLength = PlateLength,
                TowerBaseWeightMM = TowerBaseWeightMM,
                TowerBasePlatePowerBias = TowerBasePlatePowerBias,
                TowerBaseRoundnessFactorMM = TowerBaseRoundnessFactorMM,
                TipThresholdESS = TipThresholdESS,
                TreeMaxAngle = TreeMaxAngle,
                ForceUnconnectedTreesSearch = ForceUnconnectedTreesSearch,
            };

            /// <summary>
            /// The Expansion entry reports UseLargeClusters, not ExpansionFactor. Radius is shown
            /// as a MinRadius-MaxRadius range, and walls are shown as WallCount plus
            /// PerimeterWallCount.
            /// </summary>
            public string GetSummary()
            {
                return
                $"Angle: {AutoAngle}°, " +
                $"MaxH: {AutoMaxHeight}mm, " +
                $"R: {MinRadius}-{MaxRadius}mm, " +
                $"Walls: {WallCount}+{PerimeterWallCount}, " +
                $"Density: Top {TopDensity}%, " +
                $"Expansion: {(UseLargeClusters ? "Enabled" : "Disabled")}";
            }
        }
    }
}
