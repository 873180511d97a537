namespace Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;

/// <summary>
/// The stage an adaptive wall planning run has reached, reported to the caller's stage callback.
/// </summary>
public enum AdaptiveWallPlanningStage
{
    StartingAttempt,
    PreparingOutline,
    BuildingTopology,
    SkeletonConstruction,
    TrackGeneration,
    TrackStitching,
    StitchingPaths,
    TrackRefinement,
    GeneratingPaths,
    SimplifyingPaths,
    AreaConstruction,
    FinalizingCoverage,
}
