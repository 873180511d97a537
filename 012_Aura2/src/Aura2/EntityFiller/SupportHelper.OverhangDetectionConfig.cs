using Aura2.Geometry;
using Aura2.SettingsDB.Enums;
using Aura2.Slicer;
using g3;
using Aura2.Aura.Models.Enums;

namespace Aura2.EntityFiller
{
    /// <summary>
    /// Support-specific utilities separate from LooperHelper to isolate support logic
    /// and enable future support-specific optimizations.
    /// </summary>
    public static partial class SupportHelper
    {
        /// <summary>
        /// Configuration for overhang detection and support generation
        /// </summary>
        public class OverhangDetectionConfig
        {
            public double ExtrusionWidthMM { get; set; } = 0.4; // Default 0.4mm
            public double LayerHeightMM { get; set; } = 0.2; // Default 0.2mm
            public double MaxBridgeLengthMM { get; set; } = 10.0; // Default 10mm
            public double RadiusSampleResolutionMM { get; set; } = 0.5; // Default 0.5mm

            // Cached conversions to UM
            public long ExtrusionWidthUM => (long)(ExtrusionWidthMM * 1000);
            /// <summary>
            /// The casts truncate toward zero, so fractions of a micrometre are dropped: 0.2 * 1000
            /// can evaluate just under 200 and give 199. These are recomputed on every read and
            /// follow any change to the MM values.
            /// </summary>
            public long LayerHeightUM => (long)(LayerHeightMM * 1000);
            public long MaxBridgeLengthUM => (long)(MaxBridgeLengthMM * 1000);
            public long RadiusSampleResolutionUM => (long)(RadiusSampleResolutionMM * 1000);

            // Bridge logic
            public bool BridgeNoSupport => MaxBridgeLengthMM > 0;

            /// <summary>
            /// I support critical regions only check small overhangs near cliffs
            /// No unsupported overhangs below will be detectedapart from critical regions
            /// </summary>
            public bool SupportCriticalRegionsOnly { get; set; } = false;

            /// <summary>
            /// Remove too small overhangs that are going to be supported by ist parent and have no sharp tails.
            /// </summary>
            public bool RemoveSmallOverhangs { get; set; } = false;

            /// <summary>
            /// Remove too sharp overhang tails that would be very likely to fail printing.
            /// Note that this does work only for models with sufficient number of bottom layers.
            /// </summary>
            public bool DetectSharpTails { get; set; } = false;

            /// <summary>
            /// Plain setting with no range check; negative values are accepted as given.
            /// </summary>
            public int EnforceSupportLayers { get; set; } = 0;

            public TreeSupportGenerationMode GenerationMode { get; set; } = TreeSupportGenerationMode.normal_automatic;

            /// <summary>
            /// normal_automatic_mandatory is listed here and in IncludesEnforcedRegions, so that
            /// mode turns on both region kinds. Any mode missing from both lists turns on neither.
            /// </summary>
            public bool IncludesAutomaticRegions => GenerationMode switch
            {
                TreeSupportGenerationMode.normal_automatic or
                TreeSupportGenerationMode.normal_auto_only_critical or
                TreeSupportGenerationMode.normal_automatic_mandatory => true,
                _ => false
            };

            public bool IncludesEnforcedRegions => GenerationMode switch
            {
                TreeSupportGenerationMode.normal_enforced or
                TreeSupportGenerationMode.normal_automatic_mandatory or
                TreeSupportGenerationMode.normal_enforced_only => true,
                _ => false
            };

            public double AreaThresholdWellSupportedMM2 { get; set; } = 15; // mm^2

            public double LengthThresholdWellSupportedMM { get; set; } = 7; // mm

            public double LengthThresholdSmallOverhangMM { get; set; } = 1; // mm

            public double SharpTailMaxSupportHeightMM { get; set; } = 2.5; // mm

            public double SupportTreeTipDiameterMM { get; set; } = 0.8; // mm
                                                                        // Cached conversions to UM
            public long AreaThresholdWellSupportedUM2 => (long)(AreaThresholdWellSupportedMM2 * 1_000_000);
            public long LengthThresholdWellSupportedUM => (long)(LengthThresholdWellSupportedMM * 1000);
            public long LengthThresholdSmallOverhangUM => (long)(LengthThresholdSmallOverhangMM * 1000);
            public long SharpTailMaxSupportHeightUM => (long)(SharpTailMaxSupportHeightMM * 1000);

            public long SupportTreeTipDiameterUM => (long)(SupportTreeTipDiameterMM * 1000);

            /// <summary>
            /// Slightly larger than the small-overhang length so a value sitting exactly on the
            /// threshold still falls inside. Example: 1 mm gives 1000 µm, then 1010 µm.
            /// </summary>
            public long RadiusThresholdSmallOverhangUM => (long)(1.01 * LengthThresholdSmallOverhangUM);

            /// <summary>
            /// Enforcer offset follows the small-overhang radius, so changing
            /// LengthThresholdSmallOverhangMM also moves it.
            /// </summary>
            public long EnforcerOverhangOffsetUM => RadiusThresholdSmallOverhangUM;

            private double _supportThresholdAngleDegree = 45.0; // 45 degrees

            /// <summary>
            /// Support threshold angle in degrees (2-90°)
            /// </summary>
            public double SupportThresholdAngleDegree
            {
                get => _supportThresholdAngleDegree;
                // Any assigned value is clamped, so 0 becomes 2 and 120 becomes 90; the getter
                // never returns anything outside 2-90.
                set => _supportThresholdAngleDegree = Math.Clamp(value, 2.0, 90.0);
            }

            /// <summary>
            /// Support threshold angle in radians
            /// </summary>
            public double ThresholdRadian => (SupportThresholdAngleDegree + 2) * Math.PI / 180.0;

            /// <summary>
            /// Number of layers that make up 15 mm of height, truncated. Example: 0.2 mm layers
            /// give 75, 0.3 mm give 50. A zero or negative layer height gives 0 instead of dividing
            /// by zero.
            /// </summary>
            public int ThresholdLayerCountBelow =>
                LayerHeightMM > 0
                    ? (int)( 15 / LayerHeightMM )
                    : 0;

        }

        /// <summary>
        /// Tree support specific geometric utilities
        /// </summary>
        public static partial class GeometryUtils
        {
            public enum ApplySafetyOffset
            {
                No = 0,
                Yes = 1
            }

            public enum Side
            {
                None = 0,
                Left = 1,
                Right = 2,
                Bottom = 4,
                Top = 8
            }
        }

        /// <summary>
        /// Support-specific configuration for support generation parameters
        /// </summary>
        public class SupportConfig
        {
            /// <summary>
            /// Layer height in millimeters
            /// </summary>
            public float LayerHeightMM { get; set; }

            /// <summary>
            /// Support extrusion width in millimeters
            /// </summary>
            public float SupportExtrusionWidthMM { get; set; }

            /// <summary>
            /// Branch angle in degrees
            /// </summary>
            public double TreeSupportBranchAngleDegree { get; set; }

            /// <summary>
            /// Tree support wall count
            /// </summary>
            public int TreeSupportWallCount { get; set; }

            /// <summary>
            /// Base radius for support branches in millimeters
            /// </summary>
            public float BaseRadiusMM { get; set; }

            /// <summary>
            /// Radius sample resolution in millimeters
            /// </summary>
            public float RadiusSampleResolutionMM { get; set; }

            /// <summary>
            /// Diameter angle scale coefficient
            /// </summary>
            public float DiameterAngleScaleCoefficient { get; set; }

            /// <summary>
            /// Minimum branch radius in millimeters
            /// </summary>
            public float MinBranchRadiusMM { get; set; }

            /// <summary>
            /// Merge radius in millimeters
            /// </summary>
            public float MergeRadiusMM { get; set; }

            /// <summary>
            /// Avoidance margin in millimeters
            /// </summary>
            public float AvoidanceMarginMM { get; set; }

            /// <summary>
            /// Support only on build plate
            /// </summary>
            public bool SupportOnBuildPlateOnly { get; set; }

            /// <summary>
            /// Support interface top layer count
            /// </summary>
            public int SupportInterfaceTopLayerCount { get; set; }

            // Calculated properties
            public double BranchAngleRadian => TreeSupportBranchAngleDegree * Math.PI / 180.0;
            public double TanAngle => Math.Tan(BranchAngleRadian);
            /// <summary>
            /// Horizontal shift a branch may make per layer: layer height times tan(branch angle),
            /// scaled by the coefficient but never below 1x. Example: 0.2 mm layer, 45°,
            /// coefficient 0.5 gives 0.2 * 1 * 1 = 0.2 mm. At 90° or more the tangent is unusable,
            /// so a fixed 100 mm is returned instead.
            /// </summary>
            public float MaxMoveDistanceMM => BranchAngleRadian < Math.PI / 2
                ? (float)(LayerHeightMM * TanAngle * Math.Max(1, DiameterAngleScaleCoefficient))
                : 100f; // this might introduce too complicated transition logic

            /// <summary>
            /// Throws on every access, so callers cannot silently fall back to built-in values and
            /// must build the configuration from the settings database.
            /// </summary>
            public static SupportConfig Default => throw new InvalidOperationException("Support configuration must be provided from settings database. No default configuration allowed.");
        }
    }

}
