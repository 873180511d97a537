/*
 * Turns a skeletal medial graph into track data for an adaptive wall. Edge positions are sampled
 * into keyed width points, paired across a stretch of the edge and appended as track spans, and
 * some isolated nodes become closed loop tracks. SampleWidthPoints places a point on an edge by
 * ratio, asks the edge for per-track half widths and labels each one with a TrackKey from
 * CreateTrackKey; BuildBoundaryPoints and InterpolateBoundaryPoints register those points through
 * the shared GenerationState2. AddTransitionTracks matches points by key at the two ends of a
 * transition zone, filling gaps with fallback points, and AddTrackSpan appends one span per
 * matched pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall
{
    public static partial class AdaptiveWallMedialGraphTrackGenerator
    {
        /// <summary>
        /// Adds spans across a zone where the track count moves from zone.fromTrackCount to
        /// zone.toTrackCount. Each zone end is sampled with its own blend weight. Keys found at
        /// both ends become plain spans. A key found at only one end gets a fallback point at the
        /// other end, on the straight line between the edge's nodes, and that span is flagged
        /// blended.
        /// </summary>
        private static void AddTransitionTracks(List<AdaptiveWallTrackSpan> spans, AdaptiveWallSkeletalGraph graph, AdaptiveWallSkeletalEdge edge, AdaptiveWallTrackLayoutStrategy strategy, AdaptiveWallPlannerOptions options, AdaptiveWallMedialGraphTrackGenerator.GenerationState2 state, AdaptiveWallTransitionZone zone)
        {
            // A zone of zero or negative length returns before any sampling, so it adds no spans
            // and makes no CreateIndexedPoint calls.
            if (zone.endRatio - zone.startRatio <= 0.0)
            {
                return;
            }
            Dictionary<AdaptiveWallMedialGraphTrackGenerator.TrackKey, IndexedWidthPoint> startPoints = AdaptiveWallMedialGraphTrackGenerator.InterpolateBoundaryPoints(graph, edge, strategy, options, state, zone.startRatio, zone.fromTrackCount, zone.toTrackCount, zone.startBlend);
            Dictionary<AdaptiveWallMedialGraphTrackGenerator.TrackKey, IndexedWidthPoint> endPoints = AdaptiveWallMedialGraphTrackGenerator.InterpolateBoundaryPoints(graph, edge, strategy, options, state, zone.endRatio, zone.fromTrackCount, zone.toTrackCount, zone.endBlend);
            // Spans are appended in this order: keys present at both ends, then start-only keys,
            // then end-only keys.
            foreach (AdaptiveWallMedialGraphTrackGenerator.TrackKey key in startPoints.Keys.Intersect(endPoints.Keys))
            {
                AdaptiveWallMedialGraphTrackGenerator.AddTrackSpan(spans, startPoints[key], endPoints[key], edge, zone.startRatio, zone.endRatio, key, options, false, false);
            }
            foreach (AdaptiveWallMedialGraphTrackGenerator.TrackKey key in startPoints.Keys.Except(endPoints.Keys))
            {
                IndexedWidthPoint startPoint = startPoints[key];
                AdaptiveWallVariableWidthPoint startWidthPoint = startPoint.widthPoint;
                ScaledPoint location = graph.nodes[edge.startNodeId].location.Lerp(graph.nodes[edge.endNodeId].location, zone.endRatio);
                // The fallback half width is capped at the minimum single wall width. For example,
                // a start half width of 40 with a minimum of 25 gives 25, while a start half width
                // of 10 stays 10.
                IndexedWidthPoint endPoint = AdaptiveWallMedialGraphTrackGenerator.CreateFallbackPoint(state, edge, zone.endRatio, key, new AdaptiveWallVariableWidthPoint(location, Math.Min(startWidthPoint.totalHalfWidth, options.minimumSingleWallWidth)));
                AdaptiveWallMedialGraphTrackGenerator.AddTrackSpan(spans, startPoint, endPoint, edge, zone.startRatio, zone.endRatio, key, options, false, true);
            }
            foreach (AdaptiveWallMedialGraphTrackGenerator.TrackKey key in endPoints.Keys.Except(startPoints.Keys))
            {
                IndexedWidthPoint endPoint = endPoints[key];
                AdaptiveWallVariableWidthPoint endWidthPoint = endPoint.widthPoint;
                ScaledPoint location = graph.nodes[edge.startNodeId].location.Lerp(graph.nodes[edge.endNodeId].location, zone.startRatio);
                IndexedWidthPoint startPoint = AdaptiveWallMedialGraphTrackGenerator.CreateFallbackPoint(state, edge, zone.startRatio, key, new AdaptiveWallVariableWidthPoint(location, Math.Min(endWidthPoint.totalHalfWidth, options.minimumSingleWallWidth)));
                AdaptiveWallMedialGraphTrackGenerator.AddTrackSpan(spans, startPoint, endPoint, edge, zone.startRatio, zone.endRatio, key, options, false, true);
            }
        }

        /// <summary>
        /// Builds indexed points at one ratio for a layout partway between two track counts. Blend
        /// 0 gives the from layout and blend 1 gives the to layout, both taken directly from
        /// BuildBoundaryPoints. Any weight in between merges both samples key by key.
        /// </summary>
        private static Dictionary<AdaptiveWallMedialGraphTrackGenerator.TrackKey, IndexedWidthPoint> InterpolateBoundaryPoints(AdaptiveWallSkeletalGraph graph, AdaptiveWallSkeletalEdge edge, AdaptiveWallTrackLayoutStrategy strategy, AdaptiveWallPlannerOptions options, AdaptiveWallMedialGraphTrackGenerator.GenerationState2 state, double ratio, int fromTrackCount, int toTrackCount, double blend)
        {
            // Out-of-range blends are clamped. A blend of -0.3 uses the from layout unchanged, and
            // 1.7 uses the to layout unchanged.
            double weight = Math.Clamp(blend, 0.0, 1.0);
            if (weight <= 0.0)
            {
                return AdaptiveWallMedialGraphTrackGenerator.BuildBoundaryPoints(graph, edge, strategy, options, state, ratio, fromTrackCount);
            }
            if (weight >= 1.0)
            {
                return AdaptiveWallMedialGraphTrackGenerator.BuildBoundaryPoints(graph, edge, strategy, options, state, ratio, toTrackCount);
            }
            // Both layouts are sampled without indexing, so only the merged points below go
            // through CreateIndexedPoint.
            Dictionary<AdaptiveWallMedialGraphTrackGenerator.TrackKey, AdaptiveWallVariableWidthPoint> fromPoints = AdaptiveWallMedialGraphTrackGenerator.SampleWidthPoints(graph, edge, strategy, ratio, fromTrackCount);
            Dictionary<AdaptiveWallMedialGraphTrackGenerator.TrackKey, AdaptiveWallVariableWidthPoint> toPoints = AdaptiveWallMedialGraphTrackGenerator.SampleWidthPoints(graph, edge, strategy, ratio, toTrackCount);
            Dictionary<AdaptiveWallMedialGraphTrackGenerator.TrackKey, IndexedWidthPoint> result = new Dictionary<AdaptiveWallMedialGraphTrackGenerator.TrackKey, IndexedWidthPoint>();
            foreach (AdaptiveWallMedialGraphTrackGenerator.TrackKey key in fromPoints.Keys.Intersect(toPoints.Keys))
            {
                AdaptiveWallVariableWidthPoint fromPoint = fromPoints[key];
                AdaptiveWallVariableWidthPoint toPoint = toPoints[key];
                // Position and half width are interpolated linearly, and the width is rounded away
                // from zero. For example, a from width of 100 and a to width of 60 at weight 0.25
                // give 100 - 40 * 0.25 = 90; widths of 1 and 2 at weight 0.5 give 1.5, which
                // rounds to 2. The floor of 1 keeps the width positive.
                AdaptiveWallVariableWidthPoint blendedPoint = new AdaptiveWallVariableWidthPoint(fromPoint.point.Lerp(toPoint.point, weight), Math.Max(1L, (long)Math.Round(fromPoint.totalHalfWidth + (toPoint.totalHalfWidth - fromPoint.totalHalfWidth) * weight, MidpointRounding.AwayFromZero)));
                result.Add(key, AdaptiveWallMedialGraphTrackGenerator.CreateIndexedPoint(state, edge, ratio, key, blendedPoint));
            }
            // Keys only in the to layout fade in: the to width is scaled by the weight but is
            // never below minimumSingleWallWidth. For example, 80 at weight 0.2 gives 16, raised
            // to the minimum if that is larger. Keys only in the from layout get no entry, so the
            // caller sees them as missing at this ratio.
            foreach (AdaptiveWallMedialGraphTrackGenerator.TrackKey key in toPoints.Keys.Except(fromPoints.Keys))
            {
                AdaptiveWallVariableWidthPoint toPoint = toPoints[key];
                AdaptiveWallVariableWidthPoint scaledPoint = new AdaptiveWallVariableWidthPoint(toPoint.point, Math.Max((long)options.minimumSingleWallWidth, (long)Math.Round(toPoint.totalHalfWidth * weight, MidpointRounding.AwayFromZero)));
                result.Add(key, AdaptiveWallMedialGraphTrackGenerator.CreateIndexedPoint(state, edge, ratio, key, scaledPoint));
            }
            return result;
        }

        /// <summary>
        /// Registers every sampled point through CreateIndexedPoint under its key, so the result
        /// has exactly the keys that SampleWidthPoints produced.
        /// </summary>
        private static Dictionary<AdaptiveWallMedialGraphTrackGenerator.TrackKey, IndexedWidthPoint> BuildBoundaryPoints(AdaptiveWallSkeletalGraph graph, AdaptiveWallSkeletalEdge edge, AdaptiveWallTrackLayoutStrategy strategy, AdaptiveWallPlannerOptions options, AdaptiveWallMedialGraphTrackGenerator.GenerationState2 state, double ratio, int trackCount)
        {
            Dictionary<AdaptiveWallMedialGraphTrackGenerator.TrackKey, AdaptiveWallVariableWidthPoint> widthPoints = AdaptiveWallMedialGraphTrackGenerator.SampleWidthPoints(graph, edge, strategy, ratio, trackCount);
            Dictionary<AdaptiveWallMedialGraphTrackGenerator.TrackKey, IndexedWidthPoint> result = new Dictionary<AdaptiveWallMedialGraphTrackGenerator.TrackKey, IndexedWidthPoint>();
            foreach (KeyValuePair<AdaptiveWallMedialGraphTrackGenerator.TrackKey, AdaptiveWallVariableWidthPoint> keyValuePair in widthPoints)
            {
                result.Add(keyValuePair.Key, AdaptiveWallMedialGraphTrackGenerator.CreateIndexedPoint(state, edge, ratio, keyValuePair.Key, keyValuePair.Value));
            }
            return result;
        }

        private static Dictionary<AdaptiveWallMedialGraphTrackGenerator.TrackKey, AdaptiveWallVariableWidthPoint> SampleWidthPoints(AdaptiveWallSkeletalGraph graph, AdaptiveWallSkeletalEdge edge, AdaptiveWallTrackLayoutStrategy strategy, double ratio, int trackCount)
        {
            // The inner half width is the larger of two values. The first is the layout's half
            // width at its last track index, trackCount - 1, or 0 when there are no tracks. The
            // second is the edge's own half width at this ratio. So the value passed on is never
            // below the edge's width at this spot.
            long innerHalfWidth = Math.Max(trackCount <= 0 ? 0L : strategy.getTotalHalfWidthAtTrackIndex(trackCount - 1), edge.getHalfWidthAtRatio(ratio));
            // The position is a straight lerp between the edge's node locations: ratio 0 is the
            // start node and ratio 1 is the end node.
            ScaledPoint location = graph.nodes[edge.startNodeId].location.Lerp(graph.nodes[edge.endNodeId].location, ratio);
            List<AdaptiveWallVariableWidthPoint> list = edge.evaluateHalfWidths(location, innerHalfWidth, strategy.getOuterHalfWidth(innerHalfWidth, trackCount));
            Dictionary<AdaptiveWallMedialGraphTrackGenerator.TrackKey, AdaptiveWallVariableWidthPoint> result = new Dictionary<AdaptiveWallMedialGraphTrackGenerator.TrackKey, AdaptiveWallVariableWidthPoint>();
            // Keys depend on the length of the returned list, not on trackCount, so a list of a
            // different size gives a different set of keys.
            for (int i = 0; i < list.Count; i++)
            {
                result.Add(AdaptiveWallMedialGraphTrackGenerator.CreateTrackKey(edge, i, list.Count), list[i]);
            }
            return result;
        }

        /// <summary>
        /// Numbers tracks inward from both sides, mirroring them. For count 5, indices 0 and 1
        /// become Start 0 and Start 1, index 2 becomes Center 2, and indices 3 and 4 become End 1
        /// and End 0. For count 4 there is no Center key: indices 2 and 3 become End 1 and End 0.
        /// </summary>
        private static AdaptiveWallMedialGraphTrackGenerator.TrackKey CreateTrackKey(AdaptiveWallSkeletalEdge edge, int index, int count)
        {
            if (count % 2 == 1 && index == count / 2)
            {
                return new AdaptiveWallMedialGraphTrackGenerator.TrackKey(DirectionKind.Center, index, null);
            }
            if (index < count / 2)
            {
                return new AdaptiveWallMedialGraphTrackGenerator.TrackKey(DirectionKind.Start, index, new int?(edge.startSideNodeId));
            }
            // End keys count from the far end of the list and carry the edge's end-side node id.
            // Start and End keys with the same index therefore differ only in kind and node id.
            return new AdaptiveWallMedialGraphTrackGenerator.TrackKey(DirectionKind.End, count - 1 - index, new int?(edge.endSideNodeId));
        }

        /// <summary>
        /// Appends one span built from two indexed points and the key they share. The key's kind,
        /// index and node id fill in the span's role, connector and side fields, and the edge
        /// supplies curve limits and a side offset.
        /// </summary>
        private static void AddTrackSpan(List<AdaptiveWallTrackSpan> spans, IndexedWidthPoint startPoint, IndexedWidthPoint endPoint, AdaptiveWallSkeletalEdge edge, double startRatio, double endRatio, AdaptiveWallMedialGraphTrackGenerator.TrackKey key, AdaptiveWallPlannerOptions options, bool isLoopClosure = false, bool isBlended = false)
        {
            ScaledPoint point = startPoint.widthPoint.point;
            // Returns without adding anything when both endpoints are the same point, so
            // zero-length spans never reach spans.
            if (point == endPoint.widthPoint.point)
            {
                return;
            }
            AdaptiveWallTrackSpan item = new AdaptiveWallTrackSpan();
            item.startPoint = startPoint.widthPoint;
            item.endPoint = endPoint.widthPoint;
            // The key's index serves both as the connector id and as the lookup for the planned
            // travel program.
            item.sourceConnectorEdgeId = key.Index;
            item.isUnlinkedBoundary = key.Kind == DirectionKind.Center;
            item.plannedTravelProgram = options.findConnectorTravelProgram(key.Index);
            item.curveType = options.curveType;
            // Curve limits are read from the edge at each end of the span: the start ratio feeds
            // maximumCurveDegrees and the end ratio feeds maximumCurveMilliseconds.
            item.maximumCurveDegrees = edge.maximumCurveAngle(startRatio);
            item.maximumCurveMilliseconds = edge.maximumCurveAngle(endRatio);
            item.graphEdgeId = new int?(edge.graphEdgeId);
            // startLineWidth and endLineWidth hold the span's edge ratios; the half widths are
            // stored in startHalfWidth and endHalfWidth.
            item.startLineWidth = new double?(startRatio);
            item.endLineWidth = new double?(endRatio);
            item.curveSegmentRole = key.Kind;
            item.sideNodeId = key.NodeId;
            item.startHalfWidth = startPoint.totalHalfWidth;
            item.endHalfWidth = endPoint.totalHalfWidth;
            // Center keys carry a null node id, which GetSideIndex maps to -1.
            item.travelTimeOverride = edge.getSideOffset(key.NodeId);
            item.curveSegmentLocalIndex = AdaptiveWallMedialGraphTrackGenerator.GetSideIndex(edge, key.NodeId);
            item.isLoopClosure = isLoopClosure;
            item.blendedCurveTravel = isBlended;
            spans.Add(item);
        }

        /// <summary>
        /// Maps a side node id to the id of the edge span on that side. A null id, or an id that
        /// matches neither side, gives -1.
        /// </summary>
        private static int GetSideIndex(AdaptiveWallSkeletalEdge edge, int? nodeId)
        {
            if (!nodeId.HasValue)
            {
                return -1;
            }
            if (nodeId.Value == edge.startSideNodeId)
            {
                return edge.startSpan.id;
            }
            if (nodeId.Value == edge.endSideNodeId)
            {
                return edge.endSpan.id;
            }
            return -1;
        }

        /// <summary>
        /// Gives the same kind-to-node mapping that CreateTrackKey uses: Start and End give the
        /// matching side node id, and Center or any other kind gives null.
        /// </summary>
        private static int? GetSideNodeId(AdaptiveWallSkeletalEdge edge, DirectionKind kind)
        {
            switch (kind)
            {
                case DirectionKind.Center:
                    return null;
                case DirectionKind.Start:
                    return new int?(edge.startSideNodeId);
                default:
                    if (kind != DirectionKind.End)
                    {
                        return null;
                    }
                    return new int?(edge.endSideNodeId);
            }
        }

        /// <summary>
        /// Only ratios at or beyond an end of the edge map to a node. For example, 0.0 gives
        /// startNodeId, 1.2 gives endNodeId and 0.5 gives null.
        /// </summary>
        private static int? GetNodeIdAtRatio(AdaptiveWallSkeletalEdge edge, double ratio)
        {
            if (ratio <= 0.0)
            {
                return new int?(edge.startNodeId);
            }
            if (ratio >= 1.0)
            {
                return new int?(edge.endNodeId);
            }
            return null;
        }

        /// <summary>
        /// Builds closed single-track loops around nodes that no reachable edge touches. Each loop
        /// sits at the centre track of the node's own layout and is kept only if it lies inside the
        /// outlines.
        /// </summary>
        internal static List<AdaptiveWallTrack> BuildTracks(AdaptiveWallSkeletalGraph graph, AdaptiveWallTrackLayoutStrategy strategy, AdaptiveWallPlannerOptions options, List<List<ScaledPoint>> outlines)
        {
            AdaptiveWallMedialGraphTrackGenerator.GenerationContext2 context = new AdaptiveWallMedialGraphTrackGenerator.GenerationContext2();
            context.Graph = graph;
            context.Strategy = strategy;
            context.Options = options;
            // Missing inputs, or outlines for which TrueAny reports nothing, give an empty list
            // rather than an exception.
            if (context.Graph == null || context.Strategy == null || context.Options == null || !outlines.TrueAny<List<ScaledPoint>>())
            {
                return new List<AdaptiveWallTrack>();
            }
            // Collects the keys of every edge that the context judges within reach. Nodes touching
            // any of these edges are skipped below.
            HashSet<int> reachableEdges = new HashSet<int>(context.Graph.edges.Where(new Func<AdaptiveWallSkeletalEdge, bool>(context.IsEdgeWithinReach)).Select(new Func<AdaptiveWallSkeletalEdge, int>(AdaptiveWallMedialGraphTrackGenerator.DelegateCache.DelegateTargets.GetEdgeKey)));
            List<AdaptiveWallTrack> list = new List<AdaptiveWallTrack>();
            // Nodes are visited in ascending order of the GetNodeDegree key, which sets the order
            // of the returned tracks.
            foreach (AdaptiveWallSkeletalNode node in context.Graph.nodes.OrderBy(new Func<AdaptiveWallSkeletalNode, int>(AdaptiveWallMedialGraphTrackGenerator.DelegateCache.DelegateTargets.GetNodeDegree)))
            {
                // A node with no incident edges is skipped, and so is any node with an incident
                // edge in the reachable set.
                if (node.incidentEdges.Count == 0 || node.incidentEdges.Any(new Func<int, bool>(reachableEdges.Contains)))
                {
                    continue;
                }
                if (!AdaptiveWallMedialGraphTrackGenerator.IsStandaloneNode(node, context.Graph))
                {
                    continue;
                }
                AdaptiveWallTrackLayout layout = context.Strategy.getTrackLayout(node.halfWidth);
                // Only odd, non-zero layouts have a single centre track. For example, 5 tracks
                // gives centre index 2, while 4 or 0 tracks are skipped.
                if (layout.trackCount == 0 || layout.trackCount % 2 == 0)
                {
                    continue;
                }
                int centerIndex = layout.trackCount / 2;
                // The centre index must be below maximumTrackCount. For example, centre index 2
                // with a maximum of 2 is skipped.
                if (centerIndex >= context.Options.maximumTrackCount)
                {
                    continue;
                }
                long halfWidth = layout.halfWidths[centerIndex];
                // The step is floored at 1, so BuildNodeLoop always gets a positive step, even for
                // very small half widths.
                long step = Math.Max(1L, halfWidth / ConstantProvider.GetConstant(18));
                List<AdaptiveWallVariableWidthPoint> points = AdaptiveWallMedialGraphTrackGenerator.BuildNodeLoop(node.location, step, halfWidth);
                // A loop whose point count differs from the expected count is dropped.
                if (points.Count != ConstantProvider.GetConstant(14))
                {
                    continue;
                }
                // The track is closed, single and indexed at the centre track, with its travel
                // program looked up by that index.
                if (AdaptiveWallMedialGraphTrackGenerator.IsInsideOutlines(points, outlines))
                {
                    AdaptiveWallTrack track = new AdaptiveWallTrack();
                    track.trackIndex = centerIndex;
                    track.isClosed = true;
                    track.isSingleTrack = true;
                    track.plannedTravelProgram = context.Options.findConnectorTravelProgram(centerIndex);
                    track.curveType = context.Options.curveType;
                    track.points.AddRange(points);
                    list.Add(track);
                }
            }
            return list;
        }

        /// <summary>
        /// Decides whether an edge is within track reach from its node locations and half widths. A
        /// zero-length edge fails at once. Otherwise the wider end must reach at least the first
        /// track's total half width, and the difference between the two end half widths must be
        /// smaller than a reach value that grows with edge length.
        /// </summary>
        private static bool IsWithinTrackReach(AdaptiveWallSkeletalEdge edge, AdaptiveWallSkeletalGraph graph, AdaptiveWallTrackLayoutStrategy strategy, AdaptiveWallPlannerOptions options)
        {
            AdaptiveWallSkeletalNode startNode = graph.nodes[edge.startNodeId];
            AdaptiveWallSkeletalNode endNode = graph.nodes[edge.endNodeId];
            double deltaX = (double)endNode.location.X - (double)startNode.location.X;
            double deltaY = (double)endNode.location.Y - (double)startNode.location.Y;
            double length = Math.Sqrt(deltaX * deltaX + deltaY * deltaY);
            if (length <= 0.0)
            {
                return false;
            }
            // If neither end is as wide as the track at index 0, the edge is out of reach whatever
            // its length.
            if (Math.Max(startNode.halfWidth, endNode.halfWidth) >= strategy.getTotalHalfWidthAtTrackIndex(0))
            {
                // The phase is clamped to 0..360 degrees and converted to radians. Its sine is
                // then taken after a further multiplication by pi.
                double phase = Math.Clamp((double)options.wavePhaseDegrees, 0.0, 360.0) * 3.141592653589793 / 180.0;
                double reach = 0.061799739838871021 * length * Math.Sin(phase * 3.141592653589793);
                // When the sine is zero or negative the reach is not positive, and the test fails,
                // because an absolute difference is never below it. For example, a phase of 0
                // gives a reach of 0, so the result is false.
                return Math.Abs(endNode.halfWidth - startNode.halfWidth) < reach;
            }
            return false;
        }
    }
}
