/*
 * Holds the output of one adaptive wall generation run: the wall tracks, the inner contour,
 * covered and unfilled regions as nested point lists, double-precision copies of coverage and
 * unfilled areas, and many counters about the skeleton, Voronoi edge recovery and endpoint
 * stitching. Every property is init-only, so an object initializer fills the result once and later
 * code only reads it. ToSegmentPaths is the only behaviour: it turns each stored track into a
 * segment path.
 */
using System.Collections.Generic;
using System.Linq;
using Clipper2Lib;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall
{
    public sealed class AdaptiveWallGenerationResult
    {
        /// <summary>
        /// When an initializer leaves one of these properties out, its getter returns this empty
        /// list rather than null.
        /// </summary>
        private readonly List<AdaptiveWallTrack> wallLines = new();
        /// <summary>
        /// Three levels of nesting, with the innermost list holding the points of one path.
        /// </summary>
        private readonly List<List<List<ScaledPoint>>> innerContour = new();
        private readonly List<List<List<ScaledPoint>>> wallCoverage = new();
        private readonly List<List<List<ScaledPoint>>> unfilledAreas = new();

        /// <summary>
        /// These have no default, so they stay null unless the initializer sets them.
        /// </summary>
        public ExPolygonsD WallCoverageD { get; init; }
        public ExPolygonsD UnfilledAreasD { get; init; }
        /// <summary>
        /// The init accessor stores the caller's list itself and the getter hands back that same
        /// instance. Code that adds to or removes from the returned list therefore changes what
        /// ToSegmentPaths later reads.
        /// </summary>
        public List<AdaptiveWallTrack> WallLines { get => wallLines; init => wallLines = value; }
        public List<List<List<ScaledPoint>>> InnerContour { get => innerContour; init => innerContour = value; }
        public List<List<List<ScaledPoint>>> WallCoverage { get => wallCoverage; init => wallCoverage = value; }
        public List<List<List<ScaledPoint>>> UnfilledAreas { get => unfilledAreas; init => unfilledAreas = value; }
        public AdaptiveWallPlanningMode PlanningMode { get; init; }
        public int SourceBoundarySegmentCount { get; init; }
        public int SkeletalNodeCount { get; init; }
        public int MaximumTopologyTrackCount { get; init; }
        public long MaximumLocalThicknessUM { get; init; }
        public int SkeletalEdgeCount { get; init; }
        public int SkeletalNodeSectorCount { get; init; }
        public int SharedRibNodeSectorJunctionCount { get; init; }
        public int SkeletalQuadFaceCount { get; init; }
        public int SkeletalInvalidComponentCount { get; init; }
        public int RecoveredVoronoiReferenceCount { get; init; }
        public int CollapsedDegenerateEdgeCount { get; init; }
        public int DiscardedDuplicateEdgeCount { get; init; }
        public int UnrecoverableVoronoiEdgeCount { get; init; }
        public int TransitionCount { get; init; }
        public int BoundaryIntersectionCheckCount { get; init; }
        public int SkeletalComponentCount { get; init; }
        public int SkeletalDegreeZeroCount { get; init; }
        public int SkeletalDegreeOneCount { get; init; }
        public int SkeletalDegreeTwoCount { get; init; }
        public int SkeletalDegreeThreeCount { get; init; }
        public int SkeletalDegreeFourOrMoreCount { get; init; }
        public int StitchSourceSpanCount { get; init; }
        public int StitchUniqueSpanCount { get; init; }
        public int StitchClosedLineCount { get; init; }
        public int StitchNoCandidateEndpointCount { get; init; }
        public int StitchNoNearbyEndpointCount { get; init; }
        public int StitchNearbyIncompatibleEndpointCount { get; init; }
        public int StitchBranchRejectedEndpointCount { get; init; }
        public int StitchGraphConnectorCount { get; init; }
        public int StitchGraphLeafCapCount { get; init; }
        public int StitchQuadContinuationCount { get; init; }
        public int StitchQuadTrackCountMismatchCount { get; init; }
        public int StitchQuadPerimeterIndexMismatchCount { get; init; }
        public int StitchValidTopologyEndpointCount { get; init; }
        public int StitchInvalidTopologyEndpointCount { get; init; }
        public int StitchEdgeBoundaryConnectorCount { get; init; }
        public int StitchStopWithoutNodeIdentityCount { get; init; }
        public int StitchStopDegreeOneCount { get; init; }
        public int StitchStopDegreeTwoCount { get; init; }
        public int StitchStopDegreeThreeOrMoreCount { get; init; }
        public int StitchShadowWithin25UMEndpointCount { get; init; }
        public int StitchShadowWithin100UMEndpointCount { get; init; }
        public int StitchShadowWithin200UMEndpointCount { get; init; }
        public int StitchShadowWithinNominalWidthEndpointCount { get; init; }
        public int StitchShadowInsideDomainEndpointCount { get; init; }
        public int StitchShadowDirectionAllowedEndpointCount { get; init; }
        public int StitchShadowSafeEndpointCount { get; init; }
        public int StitchShadowUniqueSafeEndpointCount { get; init; }
        public int StitchShadowAmbiguousSafeEndpointCount { get; init; }
        public int StitchShadowSafeWithin200UMEndpointCount { get; init; }
        public int StitchShadowSafeEvenEndpointCount { get; init; }
        public int StitchShadowSafeOddEndpointCount { get; init; }
        public int StitchShadowClearDistanceWinnerEndpointCount { get; init; }
        public int StitchShadowClearDirectionWinnerEndpointCount { get; init; }
        public int StitchShadowSameWinnerEndpointCount { get; init; }
        public int SmallOpenLineRemovalCount { get; init; }

        /// <summary>
        /// Builds one segment list per wall track and drops tracks that produce no segments.
        /// Because of this, the result can be shorter than WallLines and its indices need not match
        /// track indices. For example, with three tracks where the second yields nothing, the
        /// result has two paths, and path 1 comes from track 2.
        /// </summary>
        public List<List<Segment>> ToSegmentPaths(
            long widthTransitionToleranceUM,
            long maximumSegmentLengthUM)
        {
            // Reads the backing field, which holds the same list that WallLines returns. Both
            // limits go unchanged to every track's ToSegments, so one call applies a single
            // tolerance and a single maximum segment length to all tracks.
            return wallLines
                .Select(track => track.ToSegments(
                    widthTransitionToleranceUM,
                    maximumSegmentLengthUM))
                .Where(segments => segments.Count > 0)
                .ToList();
        }
    }
}
