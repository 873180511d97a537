namespace Aura2.EntityFiller;

/// <summary>
/// Named limits and defaults of the tree support settings. The values shown by the messages of
/// TreeSupportConfig.ValidateConfig and by the defaults of TreeSupportConfig are given here; the
/// others are shown nowhere in this repository, so reading one throws through the labelled
/// hidden-value stand-in (HiddenMember).
/// </summary>
internal static class GlobalConstants
{
    public const int Zero = 0;

    // "Layer height should be between 0-2mm", "Line width should be between 0-3mm".
    public const double MaxLayerHeightMM = 2.0;
    public const double MaxLineWidthMM = 3.0;

    // "Minimum branch radius should be between 0-18mm", "... coefficient should be between 0-18mm".
    public const double MaxBranchRadiusMM = 18.0;
    public const double TinyAreaTolerance = 18.0;

    // "Maximum support area should be between 0-27mm", "... should between 0-27".
    public const int MaxBranchNodeCount = 27;

    // "Support interface XY separation distance should be between 0.00-2.00mm".
    public const double MaxExtendedOffsetMM = 2.0;

    // "Support density ratio should be between 0.0-200%".
    public const double SupportDensityRatioMax = 200.0;

    // "recommended at least half the line width", "exceeds line width".
    public const double MinLayerHeightRatio = 0.5;
    public const double MaxLayerHeightRatio = 1.0;

    public const double OrganicDefaultBranchAngle = SupportHelper.TreeSupportConfig.DefaultOrganicBranchAngleDegree;
    public const double PreferredDefaultBranchAngle = SupportHelper.TreeSupportConfig.DefaultPreferredBranchAngleDegree;
    public const double OrganicDefaultBranchDistance = SupportHelper.TreeSupportConfig.DefaultOrganicBranchDistanceMM;
    public const double OrganicDefaultBranchDiameter = SupportHelper.TreeSupportConfig.DefaultOrganicBranchDiameterMM;
    public const double OrganicDefaultTipDiameter = SupportHelper.TreeSupportConfig.DefaultTipDiameterMM;
    public const int BodyDefaultDensity = SupportHelper.TreeSupportConfig.DefaultBodyFillDensityPercent;
    public const double BodyInfillDefaultAngle = SupportHelper.TreeSupportConfig.DefaultBodyFillAngleDegree;

    public static double ModelPlatformHeightMM => throw HiddenMember.Of("GlobalConstants.ModelPlatformHeightMM");
    public static string PolyGridfill2 => throw HiddenMember.Of("GlobalConstants.PolyGridfill2");
    public static double OrificelMinSupportAreaMM2 => throw HiddenMember.Of("GlobalConstants.OrificelMinSupportAreaMM2");
    public static double OrificelMaxSupportAreaMM2 => throw HiddenMember.Of("GlobalConstants.OrificelMaxSupportAreaMM2");
    public static int MaxCircleNodeCountPerLayer => throw HiddenMember.Of("GlobalConstants.MaxCircleNodeCountPerLayer");
    public static double MaxBranchAngleDegree => throw HiddenMember.Of("GlobalConstants.MaxBranchAngleDegree");
    public static double MinBranchDistanceMM => throw HiddenMember.Of("GlobalConstants.MinBranchDistanceMM");
    public static double BranchMergeDistanceMM => throw HiddenMember.Of("GlobalConstants.BranchMergeDistanceMM");
    public static int DefaultParallelThreadCount => throw HiddenMember.Of("GlobalConstants.DefaultParallelThreadCount");
    public static bool EnableParallel => throw HiddenMember.Of("GlobalConstants.EnableParallel");
    public static int DefaultCacheSizeLimit => throw HiddenMember.Of("GlobalConstants.DefaultCacheSizeLimit");
    public static bool EnablePreComputation => throw HiddenMember.Of("GlobalConstants.EnablePreComputation");
    public static int DefaultChunkSize => throw HiddenMember.Of("GlobalConstants.DefaultChunkSize");
    public static double DefaultLayerHeightMM => throw HiddenMember.Of("GlobalConstants.DefaultLayerHeightMM");
    public static double DefaultLineWidthMM => throw HiddenMember.Of("GlobalConstants.DefaultLineWidthMM");
    public static double MinimumWallDistanceMM => throw HiddenMember.Of("GlobalConstants.MinimumWallDistanceMM");
    public static double PointSpreadMM => throw HiddenMember.Of("GlobalConstants.PointSpreadMM");
}

/// <summary>
/// Constants of the support generation named by TreeSupportConfig.CreateDefault.
/// </summary>
internal static class SupportGenerationHelper
{
    internal static class SupportGenerationHelperConst
    {
        /// <summary>45 degrees in radians, as Math.Tan takes it.</summary>
        public const double ConstAngle45 = System.Math.PI / 4.0;

        public static double MinBranchRadiusMM => throw HiddenMember.Of("SupportGenerationHelperConst.MinBranchRadiusMM");
    }
}
