using System;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    // The kinds and states the adaptive-wall and fiber-perimeter code passes around, with the
    // members their callers name. SpanRef is a set of flags the track generator ORs together.

    [Flags]
    internal enum SpanRef
    {
        None = 0
    }

    internal enum BoundaryRef
    {
        None = 0
    }

    public enum AdaptiveWallPlanningMode
    {
        Preview,
        Skipped
    }

    public enum FiberPerimeterGenerationStatus
    {
        NotStarted,
        Success,
        SUCCESS_WITHOUT_PERIMETER,
        NoOuterAreas,
        NoPaths,
        OnlyShortNodes,
        InactivePaths,
        PathsRejected,
        AllPathsOptimizedAway,
        Failed
    }
}

namespace Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall
{
    internal enum DirectionKind
    {
        None,
        Start,
        Center,
        End,
        Backward,
        Unknown
    }

    internal enum ConnectionKind
    {
        Unknown,
        Boundary,
        Medial,
        Junction
    }

    internal enum SpanKind
    {
        None,
        Node
    }

    [Flags]
    public enum AdaptiveWallTrackLayoutPhases
    {
        None = 0
    }

    public enum AdaptiveWallOutlinePreparationStatus
    {
        Succeeded,
        Accepted,
        Empty,
        Unsupported,
        DeferredGoacoreFailure
    }
}

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public enum AdaptiveConcentricComponentOutcome
    {
        calculated,
        invalid_input,
        all_empty,
        child_merge_failed,
        BelowMinimumFeature,
        EligibleButNotGenerated,
        SingleTrack,
        MultipleTracks,
        AdaptivePlanned,
        AdaptiveNoSegments,
        AdaptiveEmptyOutput,
        AdaptiveMultipleToolpaths
    }
}
