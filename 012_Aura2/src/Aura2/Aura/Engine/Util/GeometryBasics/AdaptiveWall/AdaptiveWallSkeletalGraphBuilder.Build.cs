/*
 * Builds a skeletal graph for a wall region from its boundary polygons. It checks the inputs,
 * resolves the layout strategy and its scale, and adds every non-zero-length boundary segment to a
 * Boost-based Voronoi construction. For each added segment it records the boundary, the vertex and
 * the neighbouring vertex indices in state.Sites. The Voronoi cells and edges then feed a
 * TrackPlanContext, which assigns track counts, discretizes at the scaled step and applies the
 * strategy, and its results are copied onto the graph. Unless transition zones are skipped,
 * transitions, half-edges, sectors, quad faces and regions are built in that order, with the
 * cancellation token checked between stages.
 */
using Aura2.Aura.Engine.Util.GeometryBasics.BoostVoronoiLib;
using Aura2.Aura.Engine.Util.GeometryBasics.BoostVoronoiLib.Outputs;
using Aura2.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ScaledPoint = Aura2.Geometry.ScaledPoint;

namespace Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;

/// <summary>
/// 构建自适应墙骨架图：由轮廓线段的 Voronoi 图生成骨架节点、半边、扇区和四边面。
/// </summary>
public static partial class AdaptiveWallSkeletalGraphBuilder
{
    /// <summary>
    /// Public entry point: always computes transition zones and discards the track plan that the
    /// core method returns through its out parameter.
    /// </summary>
    public static AdaptiveWallSkeletalGraph Build(List<List<ScaledPoint>> island, AdaptiveWallTrackLayoutStrategy trackLayoutStrategy, long discretizationStepUM = 800, CancellationToken cancellationToken = default)
    {
        return BuildSkeletalGraphCore(island, trackLayoutStrategy, out _, discretizationStepUM, cancellationToken, true);
    }

    /// <summary>
    /// Each stage depends on the one before it: the track plan needs the Voronoi cells, the
    /// half-edges need the plan, and region detection needs the half-edge topology. With
    /// computeTransitionZones false the method returns right after the strategy is applied, so the
    /// graph then has no half-edges, sectors, faces or regions.
    /// </summary>
    internal static AdaptiveWallSkeletalGraph BuildSkeletalGraphCore(List<List<ScaledPoint>> island, AdaptiveWallTrackLayoutStrategy trackLayoutStrategy, out TrackPlanContext trackPlan, long discretizationStepUM = 800, CancellationToken cancellationToken = default, bool computeTransitionZones = true)
    {
        var state = new BuildState();
        state.Strategy = trackLayoutStrategy;
        cancellationToken.ThrowIfCancellationRequested();
        if (island == null)
        {
            throw new ArgumentNullException(nameof(island));
        }

        // Passes as long as at least one polygon has three or more points. Other null or short
        // contours are skipped later by the per-boundary loop, but a two-point contour still
        // contributes its two segments.
        if (!SafeListExtension.TrueAny(island) || island.All(polygon => polygon == null || polygon.Count < 3))
        {
            throw new ArgumentException("至少需要一个包含三点以上的多边形。", nameof(island));
        }

        if (state.Strategy == null)
        {
            throw new ArgumentNullException(nameof(trackLayoutStrategy));
        }

        if (discretizationStepUM <= 0)
        {
            throw new ArgumentOutOfRangeException(nameof(discretizationStepUM));
        }

        state.ResolvedStrategy = AdaptiveWallTrackLayoutStrategy.Resolve(state.Strategy);
        state.Scale = state.ResolvedStrategy.ScaleFactor;
        // Normalization runs only when the strategy as passed in, not the resolved one, has a
        // scale factor of 1. Otherwise the polygons are used exactly as given.
        island = state.Strategy.ScaleFactor == 1 ? PolygonNormalization.Normalize(island) : island;
        // checked makes an overflow throw OverflowException instead of wrapping. For example, a
        // step of 800 with a scale of 1000 gives 800000.
        state.Step = checked(discretizationStepUM * state.Scale);
        var regionSeed = 0;
        var segmentGroup = SegmentGroup.FromPolygons(island);
        using (var voronoi = new BoostVoronoi())
        {
            // Sites is filled in the order segments are added to the Voronoi builder, so a cell's
            // SourceIndex can be looked up in it later. Because zero-length segments are skipped,
            // a site index need not equal a vertex index.
            state.Sites = new List<(int Boundary, int Vertex, int Previous, int Next)>();
            var boundaryCounts = new List<(int Boundary, int Count)>();
            for (var boundary = 0; boundary < island.Count; boundary++)
            {
                cancellationToken.ThrowIfCancellationRequested();

                var contour = island[boundary];
                if (contour == null || contour.Count < 2)
                {
                    continue;
                }

                // Records the raw vertex count, duplicates included, for every contour that
                // reaches the segment loop.
                boundaryCounts.Add((boundary, contour.Count));
                var orientation = GetOrientation(contour);
                var groupOrientation = segmentGroup.Orientation(boundary);
                // A contour is reversed only when its signed-area orientation is nonzero and
                // differs from the orientation the segment group reports for that boundary. A
                // zero-area contour is never reversed.
                var reversed = orientation != 0 && orientation != groupOrientation;
                for (var vertex = 0; vertex < contour.Count; vertex++)
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    // The modulo closes the ring: in a four-point contour, vertex 3 pairs with
                    // vertex 0.
                    var segment = new Segment(contour[vertex], contour[(vertex + 1) % contour.Count]);
                    // Zero-length segments, such as repeated points, are not sent to the Voronoi
                    // builder and get no site entry.
                    if (segment.Length == 0)
                    {
                        continue;
                    }

                    if (reversed)
                    {
                        segment = new Segment(segment.P1, segment.P0);
                    }

                    voronoi.AddSegment(segment.P0.X, segment.P0.Y, segment.P1.X, segment.P1.Y);
                    // Previous and Next swap when the segment is reversed, so they follow the
                    // segment's direction. For vertex 0 of a five-point contour they are 4 and 1
                    // normally, and 1 and 4 when reversed.
                    state.Sites.Add((boundary, vertex,
                        reversed ? (vertex + 1) % contour.Count : (vertex + contour.Count - 1) % contour.Count,
                        reversed ? (vertex + contour.Count - 1) % contour.Count : (vertex + 1) % contour.Count));
                }
            }

            cancellationToken.ThrowIfCancellationRequested();
            // Construct must follow all AddSegment calls. All reads of the builder's cells and
            // edges happen inside this using block.
            voronoi.Construct();
            cancellationToken.ThrowIfCancellationRequested();
            state.Graph = new AdaptiveWallSkeletalGraph();
            // Counts malformed raw Voronoi edges first. The track plan's own invalid count is
            // added to this total after discretization.
            CountInvalidEdges(voronoi.Edges, state.Graph);
            foreach (var boundaryCount in boundaryCounts)
            {
                state.Graph.BoundaryVertexCounts[boundaryCount.Boundary] = boundaryCount.Count;
                state.Graph.BoundaryOrientations[boundaryCount.Boundary] = segmentGroup.Orientation(boundaryCount.Boundary);
            }

            state.Graph.SiteCount = state.Sites.Count;
            var cellEdges = CollectCellEdges(voronoi.Cells, island, state.Sites, segmentGroup);
            cancellationToken.ThrowIfCancellationRequested();
            // Only cells with a point or a segment source get a boundary site, keyed by the cell
            // object.
            var sitesByCell = voronoi.Cells
                .Where(cell => cell != null && (cell.ContainsPoint || cell.ContainsSegment))
                .ToDictionary(cell => cell, state.CreateBoundarySite);

            // The plan is created, given track counts and then discretized at the scaled step, in
            // this order, before its counts and maps are read.
            state.TrackPlan = TrackPlanContext.Create(cellEdges, sitesByCell, state.SampleCellEdge, state.Scale);
            state.TrackPlan.AssignTrackCounts(state.ResolvedStrategy);
            state.TrackPlan.Discretize(state.Step);
            cancellationToken.ThrowIfCancellationRequested();
            state.Graph.InvalidEdgeCount += state.TrackPlan.InvalidEdgeCount;
            state.Graph.ValidTrackCount = state.TrackPlan.Tracks.Count(track => track.IsValid);
            state.Graph.ValidCellCount = state.TrackPlan.Cells.Count(cell => cell.IsValid);
            state.Graph.TrackSegments = state.TrackPlan.TrackSegments;
            state.Graph.CellSegments = state.TrackPlan.CellSegments;
            state.Graph.DepthMap = state.TrackPlan.DepthMap;
            // The strategy is applied after the first set of counts and maps has been copied onto
            // the graph.
            state.TrackPlan.ApplyStrategy(state.ResolvedStrategy);
            cancellationToken.ThrowIfCancellationRequested();
            if (!computeTransitionZones)
            {
                trackPlan = state.TrackPlan;
                return state.Graph;
            }

            state.ComputeTrackTransitions();
            cancellationToken.ThrowIfCancellationRequested();
            state.ComputeTransitionParameters();
            cancellationToken.ThrowIfCancellationRequested();
            // The valid counts and the track segments are read again after the transition stages,
            // so the graph reports the plan as it stands at this point.
            state.Graph.ValidTrackCount = state.TrackPlan.Tracks.Count(track => track.IsValid);
            state.Graph.ValidCellCount = state.TrackPlan.Cells.Count(cell => cell.IsValid);

            state.Graph.TrackSegments = state.TrackPlan.TrackSegments;
            state.Graph.TrackCountMap = state.TrackPlan.TrackCountMap;
            state.Graph.TransitionMap = state.TrackPlan.TransitionMap;
            state.Graph.SpanMap = state.TrackPlan.SpanMap;
            // Region indices are reset here, before DetectRegions assigns them.
            state.Graph.ResetRegionIndices(regionSeed);
            // BuildHalfEdges also assigns sectors, builds quad faces and validates them, so region
            // detection sees the final node validity flags.
            BuildHalfEdges(state.Graph, state.TrackPlan);
            cancellationToken.ThrowIfCancellationRequested();
            DetectRegions(state.Graph);
            cancellationToken.ThrowIfCancellationRequested();
            trackPlan = state.TrackPlan;
            return state.Graph;
        }
    }
}
