/*
 * Stitches medial-graph track spans into polyline tracks. A MedialEdge value names one end of a
 * span. RecordSpanCandidate files these ends into grouping multimaps in GraphBuildState.
 * CollectPairedSpans and LinkAdjacentSpans then join pairs of ends whose positions lie within
 * LinkTolerance, storing them as symmetric Links entries. AppendTrack walks spans through nodes
 * that have exactly two incident spans and marks them in the shared Visited array, so each span
 * ends up in at most one track. IsTrackBoundary decides whether a span end stops a track, and the
 * small value types supply hashable keys and end records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;

public static partial class AdaptiveWallMedialGraphTrackGenerator {
    /// <summary>
    /// Walks unvisited spans from the given span and node through degree-two nodes and appends the resulting track.
    /// </summary>
    internal static void AppendTrack(int startSpanIndex, int startNodeId, ref TrackOutput output, ref PairListIndex lookup) {
        // points collects the oriented positions along the walk, and regionIds gathers the
        // distinct non-negative region ids of the walked spans.
        var points = new List<AdaptiveWallVariableWidthPoint>();
        var regionIds = new HashSet<int>();
        int spanIndex = startSpanIndex;
        int nodeId = startNodeId;
        // Follows the far node of the last walked span, which becomes the track's EndNodeId.
        int endNodeId = startNodeId;
        bool closed = false;

        // If startSpanIndex is already visited on entry, nothing is added and the point-count
        // check below returns without a track.
        while (!lookup.Visited[spanIndex]) {
            AdaptiveWallTrackSpan span = lookup.Spans[spanIndex];
            // A span is walked start-to-end when its start node is the current node. If neither
            // end touches that node, the walk stops without consuming the span.
            bool forward = span.StartNodeId == nodeId;
            if (!forward && span.EndNodeId != nodeId) {
                break;
            }
            AdaptiveWallVariableWidthPoint from = forward ? span.Start : span.End;
            AdaptiveWallVariableWidthPoint to = forward ? span.End : span.Start;
            int nextNodeId = forward ? span.EndNodeId : span.StartNodeId;
            endNodeId = nextNodeId;

            // Only the first span adds its from point; each later span's from equals the previous
            // to.
            if (points.Count == 0) {
                points.Add(from);
            }
            // Consecutive equal positions are collapsed, so zero-length spans add no point.
            if (points[points.Count - 1].Position != to.Position) {
                points.Add(to);
            }

            lookup.Visited[spanIndex] = true;
            if (span.RegionId >= 0) {
                regionIds.Add(span.RegionId);
            }

            // Returning to the start node closes the loop only with more than three points. A
            // triangle A-B-C gives A,B,C,A, which is 4 points and closed; two spans A-B and B-A
            // give A,B,A, which is 3 points and stays open.
            if (nextNodeId == startNodeId) {
                closed = points.Count > 3;
                break;
            }

            // The walk continues only through nodes with exactly two incident spans; leaves,
            // junctions and nodes missing from EdgesByNode end the track.
            if (!lookup.EdgesByNode.TryGetValue(nextNodeId, out var incident) || incident.Count != 2) {
                break;
            }

            int nextSpanIndex = -1;
            // The span just walked is already marked, so this picks the other incident span when
            // it is still unused.
            foreach (var (candidate, _) in incident) {
                if (!lookup.Visited[candidate]) {
                    nextSpanIndex = candidate;
                    break;
                }
            }
            if (nextSpanIndex < 0) {
                break;
            }
            spanIndex = nextSpanIndex;
            nodeId = nextNodeId;
        }

        // Drops the repeated start point on closed tracks, so the triangle ends up as A,B,C.
        if (closed && points.Count > 1 && points[0].Position == points[points.Count - 1].Position) {
            points.RemoveAt(points.Count - 1);
        }
        // Closed tracks need 3 points and open tracks need 2; shorter walks are discarded, but
        // their spans stay marked visited.
        if (points.Count < (closed ? 3 : 2)) {
            return;
        }

        AdaptiveWallTrackSpan first = lookup.Spans[startSpanIndex];
        // The region id is kept only when every walked span with a region shares one id; mixed
        // regions or no region give -1.
        int regionId = regionIds.Count == 1 ? regionIds.First() : -1;
        // Identity fields come from the starting span. Closed tracks get direction None and taper
        // 0, while open ones get Forward and a taper from ConstantProvider.
        var track = new AdaptiveWallTrack {
            ComponentId = first.ComponentId,
            RegionId = regionId,
            IsOuter = first.IsOuter,
            IsClosed = closed,
            ContourId = first.ContourId,
            LoopIndex = first.LoopIndex,
            StartDirection = closed ? TrackDirection.None : TrackDirection.Forward,
            EndDirection = closed ? TrackDirection.None : TrackDirection.Forward,
            StartTaper = closed ? 0 : ConstantProvider.GetDoubleConstant(0),
            EndTaper = closed ? 0 : ConstantProvider.GetDoubleConstant(0),
            StartNodeId = startNodeId,
            EndNodeId = endNodeId,
        };
        track.Points.AddRange(points);
        output.TrackList.Add(track);
    }

    /// <summary>
    /// True when the span end is a terminal, or when an outer span ends at a skeletal node with a single neighbour.
    /// </summary>
    internal static bool IsTrackBoundary(AdaptiveWallTrackSpan span, bool atStart, AdaptiveWallSkeletalGraph graph) {
        if (atStart ? span.IsStartTerminal : span.IsEndTerminal) {
            return true;
        }
        // The leaf test applies only to outer spans that have a graph node and a graph; an
        // out-of-range node index counts as no boundary.
        int? nodeIndex = atStart ? span.StartGraphNode : span.EndGraphNode;
        if (span.IsOuter && nodeIndex.HasValue && graph != null) {
            if (nodeIndex.Value < 0 || nodeIndex.Value >= graph.Nodes.Count) {
                return false;
            }
            return graph.Nodes[nodeIndex.Value].Adjacency.Count == 1;
        }
        return false;
    }

    /// <summary>
    /// Files the span end under the grouping that matches its base index, skeletal node, edge station or half-edge.
    /// </summary>
    internal static void RecordSpanCandidate(AdaptiveWallTrackSpan span, MedialEdge edge, int? nodeIndex, double? station, int baseIndex, ref GraphBuildState state) {
        // A base index takes precedence: such an end goes only into BaseGroups, even without a
        // valid edge. Every key below also carries component, side, contour and loop, so ends from
        // different contours never share a group.
        if (baseIndex >= 0) {
            AddToMultiMap(state.BaseGroups, (baseIndex, span.ComponentId, span.IsOuter, span.ContourId, span.LoopIndex), edge);
            return;
        }

        // Every other grouping needs an in-range skeletal edge index.
        if (span.EdgeIndex is null ||
            span.EdgeIndex.Value < 0 || span.EdgeIndex.Value >= state.SkeletalGraph.Edges.Count) {
            return;
        }
        int edgeIndex = span.EdgeIndex.Value;

        // Without a node, the end is grouped by edge, station and kind; a missing station or kind
        // None drops it.
        if (nodeIndex is null) {
            if (station is null || span.Kind == SpanKind.None) {
                return;
            }
            AddToMultiMap(state.DirectionGroups, (edgeIndex, station.Value, span.Kind, span.ComponentId, span.IsOuter, span.ContourId, span.LoopIndex), edge);
            return;
        }

        if (nodeIndex.Value < 0 || nodeIndex.Value >= state.SkeletalGraph.Nodes.Count) {
            return;
        }
        int degree = state.SkeletalGraph.Nodes[nodeIndex.Value].Adjacency.Count;

        // Ends at nodes of degree three or more are not grouped here.
        if (degree > 2) {
            return;
        }

        // Node-kind ends go only into NodeGroups.
        if (span.Kind == SpanKind.Node) {
            AddToMultiMap(state.NodeGroups, (nodeIndex.Value, span.ComponentId, span.IsOuter, span.ContourId, span.LoopIndex), edge);
            return;
        }

        // Other ends can land both here and, at degree-one nodes, in LeafGroups below.
        if (span.HalfEdgeIndex.HasValue &&
            span.HalfEdgeIndex.Value >= 0 && span.HalfEdgeIndex.Value < state.SkeletalGraph.HalfEdges.Count) {
            AddToMultiMap(state.HalfEdgeGroups, (span.HalfEdgeIndex.Value, nodeIndex.Value, span.ComponentId, span.IsOuter, span.ContourId, span.LoopIndex), edge);
        }

        if (degree == 1) {
            AddToMultiMap(state.LeafGroups, (nodeIndex.Value, edgeIndex, span.ComponentId, span.IsOuter, span.ContourId, span.LoopIndex), edge);
        }
    }

    /// <summary>
    /// Pairs a lone span end on a half-edge with the lone span end on the neighbouring half-edge at the same node.
    /// </summary>
    internal static void CollectPairedSpans((int, int, int, bool, long, int?) key, List<MedialEdge> twinWalk, ref GraphBuildState state) {
        // Pairs only unambiguous groups, meaning groups that hold exactly one end.
        if (twinWalk.Count != 1) {
            return;
        }

        // key.Item1 is indexed unchecked, relying on RecordSpanCandidate filing only in-range
        // half-edge indices; key.Item2 is the node.
        AdaptiveWallSkeletalHalfEdge halfEdge = state.SkeletalGraph.HalfEdges[key.Item1];
        // The neighbouring half-edge at the node is the previous one when the node is the start,
        // or the next one when it is the end; a node on neither end gives no partner.
        int partnerIndex = key.Item2 == halfEdge.StartNodeIndex ? halfEdge.PreviousIndex
            : key.Item2 == halfEdge.EndNodeIndex ? halfEdge.NextIndex
            : -1;
        if (partnerIndex < 0) {
            return;
        }
        (int, int, int, bool, long, int?) partnerKey = (partnerIndex, key.Item2, key.Item3, key.Item4, key.Item5, key.Item6);
        // The partner group, under the same node and contour identity, must also hold exactly one
        // end.
        if (!state.HalfEdgeGroups.TryGetValue(partnerKey, out var partnerWalk) || partnerWalk.Count != 1) {
            return;
        }

        // Builds the two-element list in place, ordered twin end first, then partner end.
        int capacity = 2;
        var synthetic = new List<MedialEdge>(capacity);
        CollectionsMarshal.SetCount(synthetic, capacity);
        var fill = CollectionsMarshal.AsSpan(synthetic);
        int write = 0;
        fill[write++] = twinWalk[0];
        fill[write++] = partnerWalk[0];
        LinkAdjacentSpans(synthetic, ref state);
    }

    /// <summary>
    /// Links two span ends to each other when neither is linked yet and their endpoints can be connected.
    /// </summary>
    internal static void LinkAdjacentSpans(List<MedialEdge> orderedWalk, ref GraphBuildState state) {
        // Two ends of the same span are never linked together.
        if (orderedWalk.Count != 2 || orderedWalk[0].Index == orderedWalk[1].Index) return;
        // Each end is linked at most once, so the first successful pairing wins and later
        // candidates are ignored.
        if (state.Links.ContainsKey(orderedWalk[0]) || state.Links.ContainsKey(orderedWalk[1])) return;

        ScaledPoint first = GetEndpoint(orderedWalk[0], ref state);
        ScaledPoint second = GetEndpoint(orderedWalk[1], ref state);
        if (!ConnectorChecker.CanConnect(first, second, state.LinkTolerance)) {
            return;
        }
        // Stored in both directions so a lookup works from either end.
        state.Links.Add(orderedWalk[0], orderedWalk[1]);
        state.Links.Add(orderedWalk[1], orderedWalk[0]);
    }

    /// <summary>
    /// Position of the span end that the medial edge refers to.
    /// </summary>
    internal static ScaledPoint GetEndpoint(MedialEdge edge, ref GraphBuildState state) {
        AdaptiveWallTrackSpan span = state.TrackSpans[edge.Index];
        // IsForward selects the span's Start position; otherwise its End position is used.
        return edge.IsForward ? span.Start.Position : span.End.Position;
    }

    /// <summary>
    /// Identifies one end of a span by its TrackSpans index and the IsForward flag. Equality uses
    /// both, so it works as a Links key and as a group member.
    /// </summary>
    internal readonly struct MedialEdge : IEquatable<MedialEdge> {
        private readonly int index;
        private readonly bool isForward;

        public MedialEdge(int index, bool isForward) {
            this.index = index;
            this.isForward = isForward;
        }

        public int Index => index;

        public bool IsForward => isForward;

        public bool Equals(MedialEdge other) {
            return Index == other.Index && IsForward == other.IsForward;
        }

        public override bool Equals(object? obj) {
            return obj is MedialEdge other && Equals(other);
        }

        public override int GetHashCode() {
            return HashCode.Combine(Index, IsForward);
        }
    }

    /// <summary>
    /// The constructor only stores the three references; counter starts at zero, and the four
    /// lookups from node, half-edge, station and contour keys to BoundaryPoint start empty.
    /// </summary>
    internal sealed class GenerationState2 {
        private readonly AdaptiveWallSkeletalGraph skeletalGraph;
        private readonly AdaptiveWallTrackLayoutStrategy strategy;
        private readonly AdaptiveWallPlannerOptions options;
        private int counter;
        private readonly Dictionary<(int, int, int), BoundaryPoint> nodePoints = new Dictionary<(int, int, int), BoundaryPoint>();
        private readonly Dictionary<(int, int, int), BoundaryPoint> halfEdgePoints = new Dictionary<(int, int, int), BoundaryPoint>();
        private readonly Dictionary<(int, long, SpanKind, int, int?), BoundaryPoint> stationPoints = new Dictionary<(int, long, SpanKind, int, int?), BoundaryPoint>();
        private readonly Dictionary<(int, long, int), BoundaryPoint> contourPoints = new Dictionary<(int, long, int), BoundaryPoint>();

        public GenerationState2(AdaptiveWallSkeletalGraph skeletalGraph, AdaptiveWallTrackLayoutStrategy strategy, AdaptiveWallPlannerOptions options) {
            this.skeletalGraph = skeletalGraph;
            this.strategy = strategy;
            this.options = options;
        }
    }

    internal readonly struct TrackKey : IEquatable<TrackKey> {
        private readonly SpanKind side;
        private readonly int index;
        private readonly int? extra;

        public TrackKey(SpanKind side, int index, int? extra) {
            this.side = side;
            this.index = index;
            this.extra = extra;
        }

        public SpanKind Side => side;

        public int Index => index;

        public int? Extra => extra;

        /// <summary>
        /// A null Extra matches only another null Extra.
        /// </summary>
        public bool Equals(TrackKey other) {
            return Side == other.Side && Index == other.Index && Extra == other.Extra;
        }

        public override bool Equals(object? obj) {
            return obj is TrackKey other && Equals(other);
        }

        public override int GetHashCode() {
            return HashCode.Combine((int)Side, Index, Extra);
        }
    }

    internal readonly struct MedialPoint {
        private readonly AdaptiveWallTrackSpan span;
        private readonly AdaptiveWallVariableWidthPoint point;
        private readonly int edgeIndex;

        public MedialPoint(AdaptiveWallTrackSpan span, bool atStart) {
            this.span = span;
            point = atStart ? span.Start : span.End;
            // EdgeIndex holds the node id of the chosen end (StartNodeId or EndNodeId), not an
            // edge index.
            edgeIndex = atStart ? span.StartNodeId : span.EndNodeId;
        }

        public AdaptiveWallTrackSpan Span => span;

        public AdaptiveWallVariableWidthPoint Point => point;

        public int EdgeIndex => edgeIndex;
    }

    internal readonly partial struct SegmentKey : IEquatable<SegmentKey> {
        /// <summary>
        /// A segment's two endpoints and an ordinal, plus the component, side, contour and loop
        /// fields that also key the span groups.
        /// </summary>
        private readonly ScaledPoint start;
        private readonly ScaledPoint end;
        private readonly int ordinal;
        private readonly int componentId;
        private readonly int nodeIndex;
        private readonly bool isOuter;
        private readonly long contourId;
        private readonly int? loopIndex;
    }
}
