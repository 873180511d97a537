using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    /// <summary>High-precision adapter for the integer adaptive-wall result.</summary>
    public sealed class AdaptiveWallGenerationResultD
    {
        /// <summary>
        /// Defaults to an empty list so a result built without FromPlanningResult can still be
        /// enumerated without null checks. FromPlanningResult always replaces it with converted
        /// tracks, in the same order as the integer wall lines.
        /// </summary>
        public List<AdaptiveWallTrackD> WallLines { get; init; } = new List<AdaptiveWallTrackD>();
        /// <summary>
        /// Always taken from the integer InnerContour. Unlike the coverage and unfilled areas, it
        /// has no micrometre-scale alternative, so its scale follows whatever the planning result
        /// stores there.
        /// </summary>
        public ExPolygonsD InnerContour { get; init; } = new ExPolygonsD();
        /// <summary>
        /// Filled from WallBandAreaUM when that is non-null, otherwise from WallCoverage. A
        /// non-null but empty WallBandAreaUM still wins, so this can be empty even when
        /// WallCoverage is not.
        /// </summary>
        public ExPolygonsD WallCoverage { get; init; } = new ExPolygonsD();
        /// <summary>
        /// Same rule as WallCoverage: UnfilledAreasUM is used whenever it is non-null, even if it
        /// is empty, and UnfilledAreas is used only when it is null.
        /// </summary>
        public ExPolygonsD UnfilledAreas { get; init; } = new ExPolygonsD();
        /// <summary>
        /// Copied unchanged; this adapter neither reads nor branches on the mode.
        /// </summary>
        public AdaptiveWallPlanningMode PlanningMode { get; init; }
        /// <summary>
        /// The counters below are plain copies of the integer result. A counter added here needs a
        /// matching line in FromPlanningResult, or it silently stays zero.
        /// </summary>
        public int SourceBoundarySegmentCount { get; init; }
        public int SkeletalNodeCount { get; init; }
        public int MaximumTopologyTrackCount { get; init; }
        /// <summary>
        /// Kept as long to match the integer result. Narrowing it to int would need a range check
        /// on every copy.
        /// </summary>
        public long MaximumLocalThicknessUM { get; init; }

        // Cumulative authority counters
        public int SkeletalEdgeCount { get; init; }
        public int SkeletalNodeSectorCount { get; init; }
        public int SharedRibNodeSectorJunctionCount { get; init; }
        public int SkeletalQuadFaceCount { get; init; }
        public int SkeletalInvalidComponentCount { get; init; }
        public int RecoveredVoronoiReferenceCount { get; init; }

        /// <summary>Bounded reconstruction candidates rejected because their diagnostic field was degenerate.</summary>
        public int CollapsedDegenerateEdgeCount { get; init; }

        /// <summary>Reconstructed spans already present under reflected/reverse endpoint order.</summary>
        public int DiscardedDuplicateEdgeCount { get; init; }

        /// <summary>
        /// Reconstructed optimum corridors whose retained contour incidences are
        /// neither independently generated source incidences nor inward transitions.
        /// </summary>
        public int UnrecoverableVoronoiEdgeCount { get; init; }

        /// <summary>
        /// Copied verbatim with no unit or scale conversion, unlike the polygon areas.
        /// </summary>
        public int TransitionCount { get; init; }
        public int BoundaryIntersectionCheckCount { get; init; }

        /// <summary>Connected components in the immutable Alpha-1 skeletal graph authority.</summary>
        public int SkeletalComponentCount { get; init; }

        /// <summary>Global Alpha-1 topology-node degree distribution.</summary>
        public int SkeletalDegreeZeroCount { get; init; }
        /// <summary>
        /// The degree buckets are copied independently. This adapter does not check that they add
        /// up to SkeletalNodeCount or to any other total.
        /// </summary>
        public int SkeletalDegreeOneCount { get; init; }
        public int SkeletalDegreeTwoCount { get; init; }
        public int SkeletalDegreeThreeCount { get; init; }
        public int SkeletalDegreeFourOrMoreCount { get; init; }

        /// <summary>
        /// Boundary-split-span endpoints matching Orca's radial source authority
        /// before considering any independent Alpha-1 endpoint shadow.
        /// </summary>
        public int StitchSourceSpanCount { get; init; }

        /// <summary>Unordered endpoint pairs after duplicate reflected spans collapse.</summary>
        public int StitchUniqueSpanCount { get; init; }

        /// <summary>Closed deposited lines exempt from open source-span endpoint matching.</summary>
        public int StitchClosedLineCount { get; init; }

        /// <summary>
        /// Backward-compatible aggregate remainder after valid physical source
        /// matching and deposited-line membership are counted.
        /// </summary>
        public int StitchNoCandidateEndpointCount { get; init; }

        /// <summary>
        /// No endpoint of any other uniquely matched source span is within the
        /// frozen 100 um New-A source-shadow radius.
        /// </summary>
        public int StitchNoNearbyEndpointCount { get; init; }

        /// <summary>
        /// An independent Alpha-1 endpoint is nearby, but exact branch identity or
        /// geometric compatibility rejected it.
        /// </summary>
        public int StitchNearbyIncompatibleEndpointCount { get; init; }

        /// <summary>
        /// Backward-compatible name for the aggregate incompatibility remainder.
        /// This is not a concrete reason taxonomy.
        /// </summary>
        public int StitchBranchRejectedEndpointCount { get; init; }

        /// <summary>
        /// Counts the parent skeletal graph's unique validated intra-quad edge
        /// interconnectors used by each adjacent-quad continuation search.
        /// </summary>
        public int StitchGraphConnectorCount { get; init; }

        /// <summary>
        /// Counts deposited-line boundary splits proving a graph leaf is an
        /// inner-contour cap rather than a true sparse-corridor failure.
        /// </summary>
        public int StitchGraphLeafCapCount { get; init; }

        /// <summary>
        /// Counts unique adjacent source-span endpoint transitions accepted only
        /// through the parent deposited-line graph.
        /// </summary>
        public int StitchQuadContinuationCount { get; init; }

        /// <summary>
        /// Endpoint pairs whose parent deposited-line graph contains both quads,
        /// but whose path crosses quads whose track counts do not match.
        /// </summary>
        public int StitchQuadTrackCountMismatchCount { get; init; }

        /// <summary>
        /// Endpoint pairs rejected because the matching track rows occupy
        /// different perimeter indexes between the two quads.
        /// </summary>
        public int StitchQuadPerimeterIndexMismatchCount { get; init; }

        /// <summary>
        /// Unmatched graph-backed failures whose target is a non-leaf Alpha-1
        /// source node on the selected source track.
        /// </summary>
        public int StitchValidTopologyEndpointCount { get; init; }

        /// <summary>
        /// Unmatched graph-backed failures whose target is a structurally missing
        /// source node or a true sparse-corridor leaf.
        /// </summary>
        public int StitchInvalidTopologyEndpointCount { get; init; }

        /// <summary>
        /// Unmatched graph-backed failures that terminate at a source span's own
        /// adjacent boundary endpoint. Short runs stored on alternating adjacent
        /// tracks expose this as a no-crossing parent path.
        /// </summary>
        public int StitchEdgeBoundaryConnectorCount { get; init; }

        /// <summary>
        /// Graph-backed target endpoints lacking exact Alpha-1 node identity.
        /// This remains the diagnostic remainder after leaf and boundary cases.
        /// </summary>
        public int StitchStopWithoutNodeIdentityCount { get; init; }

        /// <summary>Graph-backed failures terminating at exact source hull leaves.</summary>
        public int StitchStopDegreeOneCount { get; init; }

        /// <summary>Graph-backed failures terminating at exact degree-two corridor paths.</summary>
        public int StitchStopDegreeTwoCount { get; init; }

        /// <summary>Graph-backed failures using exact degree-three-or-higher junctions.</summary>
        public int StitchStopDegreeThreeOrMoreCount { get; init; }

        /// <summary>
        /// Unmatched source endpoints whose nearest independent Alpha-1 endpoint
        /// is within 25 um, prior to applying any other compatibility conditions.
        /// </summary>
        public int StitchShadowWithin25UMEndpointCount { get; init; }

        /// <summary>
        /// Unmatched source endpoints whose nearest independent Alpha-1 endpoint
        /// is within the frozen 100 um New-A source-shadow radius and is not
        /// exempted because the source endpoint lies on the contour.
        /// </summary>
        public int StitchShadowWithin100UMEndpointCount { get; init; }

        /// <summary>
        /// Unmatched source endpoints whose nearest independent Alpha-1 endpoint
        /// is within 200 um. This includes the New-A radius and shows that any
        /// larger radius is only an exploratory comparison point.
        /// </summary>
        public int StitchShadowWithin200UMEndpointCount { get; init; }

        /// <summary>
        /// Copied without conversion. How this count relates to the 25, 100 and 200 um shadow
        /// buckets is decided by the planner, not here.
        /// </summary>
        public int StitchShadowWithinNominalWidthEndpointCount { get; init; }

        /// <summary>
        /// Copied as is, without any domain test being repeated during conversion.
        /// </summary>
        public int StitchShadowInsideDomainEndpointCount { get; init; }

        /// <summary>
        /// Copied as is. Direction filtering is not re-evaluated at this step.
        /// </summary>
        public int StitchShadowDirectionAllowedEndpointCount { get; init; }

        /// <summary>
        /// Copied as is. The unique and ambiguous counts below are copied separately, and this
        /// adapter does not check that they match this total.
        /// </summary>
        public int StitchShadowSafeEndpointCount { get; init; }

        /// <summary>Unmatched source endpoints with exactly one unique 100 um shadow.</summary>
        public int StitchShadowUniqueSafeEndpointCount { get; init; }

        /// <summary>Unmatched source endpoints with multiple unique 100 um shadows.</summary>
        public int StitchShadowAmbiguousSafeEndpointCount { get; init; }

        /// <summary>
        /// Unmatched source endpoints near a safe exact shadow but still excluded
        /// by the 200 um source+range exploratory boundary.
        /// </summary>
        public int StitchShadowSafeWithin200UMEndpointCount { get; init; }

        /// <summary>
        /// Safe exact shadows whose 200 um skeletal radius crosses an even number
        /// of source-boundary segments.
        /// </summary>
        public int StitchShadowSafeEvenEndpointCount { get; init; }

        /// <summary>
        /// Safe exact shadows whose 200 um skeletal radius crosses an odd number
        /// of source-boundary segments.
        /// </summary>
        public int StitchShadowSafeOddEndpointCount { get; init; }

        /// <summary>
        /// Safe ambiguous shadow endpoints winning by clearly smaller wall-weighted
        /// source distance.
        /// </summary>
        public int StitchShadowClearDistanceWinnerEndpointCount { get; init; }

        /// <summary>
        /// Safe ambiguous shadow endpoints winning by clearly better source-tangent
        /// direction despite equal distance rank.
        /// </summary>
        public int StitchShadowClearDirectionWinnerEndpointCount { get; init; }

        /// <summary>
        /// Safe ambiguous shadow endpoints whose distance-rank and direction-rank
        /// winners are the same entity.
        /// </summary>
        public int StitchShadowSameWinnerEndpointCount { get; init; }

        /// <summary>
        /// This is the final counter copied in FromPlanningResult. Keep the property list and the
        /// initializer in step when adding or removing counters.
        /// </summary>
        public int SmallOpenLineRemovalCount { get; init; }

        /// <summary>
        /// Shallow in shape only. Whether the contour and hole point lists are duplicated depends
        /// on the ExPolygonD constructor, so do not rely on this method alone for deep
        /// independence.
        /// </summary>
        internal static ExPolygonsD CopyPolygons(IEnumerable<ExPolygonD> areas)
        {
            ExPolygonsD result = new ExPolygonsD();
            // Each area becomes a new ExPolygonD built from its contour and holes, so the returned
            // collection is a separate list from the source. An empty input gives an empty
            // ExPolygonsD, not null. A null input throws when Select is evaluated, which is why
            // the caller tests the micrometre-scale inputs for null before choosing a source.
            result.AddRange(areas.Select(area => new ExPolygonD(area.Contour, area.Holes)));
            return result;
        }

        /// <summary>
        /// The integer islands (outer contour first, then its holes) as double-precision areas,
        /// coordinates taken over unscaled.
        /// </summary>
        internal static ExPolygonsD CopyPolygons(IEnumerable<List<List<ScaledPoint>>> islands)
        {
            ExPolygonsD result = new ExPolygonsD();
            result.AddRange(islands.Where(island => island.Count > 0).Select(island => new ExPolygonD(
                ToPathD(island[0]), island.Skip(1).Select(ToPathD))));
            return result;

            static Clipper2Lib.PathD ToPathD(List<ScaledPoint> path) =>
                new Clipper2Lib.PathD(path.Select(p => new Clipper2Lib.PointD((double)p.X, (double)p.Y)));
        }

        /// <summary>
        /// Copies the integer planning result into a new, independent representation.
        /// </summary>
        internal static AdaptiveWallGenerationResultD FromPlanningResult(AdaptiveWallGenerationResult result)
        {
            // Builds a new result object rather than wrapping the integer result. Every list and
            // polygon set is rebuilt, and the counters are plain value copies. Later changes to
            // this object's collections therefore never reach back into the planning result.
            return new AdaptiveWallGenerationResultD
            {
                // Keep wall lines not share any reference with the integer path—avoid accidental mutation
                WallLines = result.WallLines.Select(AdaptiveWallTrackD.FromAdaptiveWallTrack).ToList(),
                InnerContour = CopyPolygons(result.InnerContour),
                WallCoverage = result.WallCoverageD == null
                    ? CopyPolygons(result.WallCoverage)
                    : CopyPolygons(result.WallCoverageD),
                UnfilledAreas = result.UnfilledAreasD == null
                    ? CopyPolygons(result.UnfilledAreas)
                    : CopyPolygons(result.UnfilledAreasD),
                PlanningMode = result.PlanningMode,
                SourceBoundarySegmentCount = result.SourceBoundarySegmentCount,
                SkeletalNodeCount = result.SkeletalNodeCount,
                MaximumTopologyTrackCount = result.MaximumTopologyTrackCount,
                MaximumLocalThicknessUM = result.MaximumLocalThicknessUM,
                SkeletalEdgeCount = result.SkeletalEdgeCount,
                SkeletalNodeSectorCount = result.SkeletalNodeSectorCount,
                SharedRibNodeSectorJunctionCount = result.SharedRibNodeSectorJunctionCount,
                SkeletalQuadFaceCount = result.SkeletalQuadFaceCount,
                SkeletalInvalidComponentCount = result.SkeletalInvalidComponentCount,
                RecoveredVoronoiReferenceCount = result.RecoveredVoronoiReferenceCount,
                CollapsedDegenerateEdgeCount = result.CollapsedDegenerateEdgeCount,
                DiscardedDuplicateEdgeCount = result.DiscardedDuplicateEdgeCount,
                UnrecoverableVoronoiEdgeCount = result.UnrecoverableVoronoiEdgeCount,
                TransitionCount = result.TransitionCount,
                BoundaryIntersectionCheckCount = result.BoundaryIntersectionCheckCount,
                SkeletalComponentCount = result.SkeletalComponentCount,
                SkeletalDegreeZeroCount = result.SkeletalDegreeZeroCount,
                SkeletalDegreeOneCount = result.SkeletalDegreeOneCount,
                SkeletalDegreeTwoCount = result.SkeletalDegreeTwoCount,
                SkeletalDegreeThreeCount = result.SkeletalDegreeThreeCount,
                SkeletalDegreeFourOrMoreCount =
                    result.SkeletalDegreeFourOrMoreCount,
                StitchSourceSpanCount = result.StitchSourceSpanCount,
                StitchUniqueSpanCount = result.StitchUniqueSpanCount,
                StitchClosedLineCount = result.StitchClosedLineCount,
                StitchNoCandidateEndpointCount =
                    result.StitchNoCandidateEndpointCount,
                StitchNoNearbyEndpointCount =
                    result.StitchNoNearbyEndpointCount,
                StitchNearbyIncompatibleEndpointCount =
                    result.StitchNearbyIncompatibleEndpointCount,
                StitchBranchRejectedEndpointCount =
                    result.StitchBranchRejectedEndpointCount,
                StitchGraphConnectorCount =
                    result.StitchGraphConnectorCount,
                StitchGraphLeafCapCount =
                    result.StitchGraphLeafCapCount,
                StitchQuadContinuationCount =
                    result.StitchQuadContinuationCount,
                StitchQuadTrackCountMismatchCount =
                    result.StitchQuadTrackCountMismatchCount,
                StitchQuadPerimeterIndexMismatchCount =
                    result.StitchQuadPerimeterIndexMismatchCount,
                StitchValidTopologyEndpointCount =
                    result.StitchValidTopologyEndpointCount,
                StitchInvalidTopologyEndpointCount =
                    result.StitchInvalidTopologyEndpointCount,
                StitchEdgeBoundaryConnectorCount =
                    result.StitchEdgeBoundaryConnectorCount,
                StitchStopWithoutNodeIdentityCount =
                    result.StitchStopWithoutNodeIdentityCount,
                StitchStopDegreeOneCount =
                    result.StitchStopDegreeOneCount,
                StitchStopDegreeTwoCount =
                    result.StitchStopDegreeTwoCount,
                StitchStopDegreeThreeOrMoreCount =
                    result.StitchStopDegreeThreeOrMoreCount,
                StitchShadowWithin25UMEndpointCount =
                    result.StitchShadowWithin25UMEndpointCount,
                StitchShadowWithin100UMEndpointCount =
                    result.StitchShadowWithin100UMEndpointCount,
                StitchShadowWithin200UMEndpointCount =
                    result.StitchShadowWithin200UMEndpointCount,
                StitchShadowWithinNominalWidthEndpointCount =
                    result.StitchShadowWithinNominalWidthEndpointCount,
                StitchShadowInsideDomainEndpointCount =
                    result.StitchShadowInsideDomainEndpointCount,
                StitchShadowDirectionAllowedEndpointCount =
                    result.StitchShadowDirectionAllowedEndpointCount,
                StitchShadowSafeEndpointCount =
                    result.StitchShadowSafeEndpointCount,

                StitchShadowUniqueSafeEndpointCount =
                    result.StitchShadowUniqueSafeEndpointCount,
                StitchShadowAmbiguousSafeEndpointCount =
                    result.StitchShadowAmbiguousSafeEndpointCount,
                StitchShadowSafeWithin200UMEndpointCount =
                    result.StitchShadowSafeWithin200UMEndpointCount,
                StitchShadowSafeEvenEndpointCount =
                    result.StitchShadowSafeEvenEndpointCount,
                StitchShadowSafeOddEndpointCount =
                    result.StitchShadowSafeOddEndpointCount,
                StitchShadowClearDistanceWinnerEndpointCount =
                    result.StitchShadowClearDistanceWinnerEndpointCount,
                StitchShadowClearDirectionWinnerEndpointCount =
                    result.StitchShadowClearDirectionWinnerEndpointCount,
                StitchShadowSameWinnerEndpointCount =
                    result.StitchShadowSameWinnerEndpointCount,
                SmallOpenLineRemovalCount = result.SmallOpenLineRemovalCount
            };
        }
    }
}
