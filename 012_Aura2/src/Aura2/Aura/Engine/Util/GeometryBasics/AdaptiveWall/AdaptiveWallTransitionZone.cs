/*
 * Data holders for adaptive-wall transition planning: a zone where the track count changes along
 * an edge, an interval with a forced track count, and a per-edge plan collecting both plus an
 * optional stable count. They carry no logic, and the plan's two lists are created with the
 * object, so only their contents can change.
 */
using System.Collections.Generic;

namespace Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall
{
    public sealed class AdaptiveWallTransitionZone
    {
        public int EdgeId { get; init; }
        public double CenterParameter { get; init; }
        /// <summary>
        /// Start, end and track-ratio values have setters and can be adjusted after creation; the
        /// other members are fixed once initialized.
        /// </summary>
        public double StartParameter { get; set; }
        public double EndParameter { get; set; }
        public int StartTrackCount { get; init; }
        public int EndTrackCount { get; init; }
        public int LowerTrackCount { get; init; }
        public int UpperTrackCount { get; init; }
        public double StartUpperTrackRatio { get; set; }
        public double EndUpperTrackRatio { get; set; }
        public bool IsPropagated { get; init; }
        public int SourceTransitionEdgeId { get; init; }
        public double SourceTransitionParameter { get; init; }
    }
}

namespace Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall
{
    public sealed class AdaptiveWallForcedTrackCountInterval
    {
        public double StartParameter { get; init; }
        public double EndParameter { get; init; }
        public int TrackCount { get; init; }
    }
    public sealed class AdaptiveWallEdgeTransitionPlan
    {
        public int EdgeId { get; init; }
        public List<Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall.AdaptiveWallTransitionZone> Zones { get; } = new();
        public List<Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall.AdaptiveWallForcedTrackCountInterval> ForcedIntervals { get; } = new();
        public int? ForcedStableTrackCount { get; set; }
    }
}
