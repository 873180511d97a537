/*
 * Turns the track-count transitions recorded on a skeletal wall graph into per-edge transition
 * plans keyed by edge id. CreatePlans first builds one zone around each distinct transition
 * position, sizing it from the strategy's spacing and interior offset. Any part of a zone that
 * runs past an end node is pushed onto neighbouring edges through PropagateTransition and
 * ExpandZoneAlongRoute. It then trims overlapping zones on each edge, lets ApplyForcedConstraints
 * replace short islands of differing track count with forced track-count intervals, and finally
 * resets the side weights of zone ends that touch a node. Positions are normalized along an edge
 * from its start node (0) to its end node (1), and each later step mutates the same plans
 * dictionary, so the order of these calls matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall
{
    public static partial class AdaptiveWallTransitionPlanner
    {
        /// <summary>
        /// Tolerance for comparisons on normalized positions and lengths; a position within it of 0
        /// or 1 counts as lying at a node.
        /// </summary>
        private const double Epsilon = 1e-9;

        /// <summary>
        /// Throws ArgumentNullException for any null argument and runs options.Validate before
        /// anything is read. The returned dictionary can also hold plans for edges with no
        /// transitions of their own, created by propagation or by the forced-constraint pass.
        /// </summary>
        public static IReadOnlyDictionary<int, AdaptiveWallEdgeTransitionPlan> CreatePlans(
            AdaptiveWallSkeletalGraph graph,
            AdaptiveWallTrackLayoutStrategy strategy,
            AdaptiveWallPlannerOptions options)
        {
            if (graph == null) throw new ArgumentNullException(nameof(graph));
            if (strategy == null) throw new ArgumentNullException(nameof(strategy));
            if (options == null) throw new ArgumentNullException(nameof(options));

            options.Validate();

            var result = new Dictionary<int, AdaptiveWallEdgeTransitionPlan>();
            // Grouping by edge means each edge is handled once, however its transitions are
            // ordered in the graph.
            var transitionsByEdge = graph.TrackCountTransitions.GroupBy(t => t.EdgeId);

            foreach (var edgeGroup in transitionsByEdge)
            {
                var edge = graph.Edges[edgeGroup.Key];
                var edgeLength = EdgeLength(graph, edge);
                // Zero-length edges get no zones of their own, since the normalized reach below
                // divides by the length.
                if (edgeLength <= 0.0d) continue;

                // Sorts by position and keeps one transition per exact position, so two records at
                // 0.5 give one zone. OrderBy is stable, so the one kept is the first of them in
                // the graph's order. Positions that differ by any amount stay separate.
                var transitions = edgeGroup
                    .OrderBy(t => t.NormalizedPosition)
                    .GroupBy(t => t.NormalizedPosition)
                    .Select(g => g.First())
                    .ToList();

                // A plan can already exist here because propagation from an earlier edge adds
                // zones to neighbouring edges' plans in result.
                if (!result.TryGetValue(edge.Id, out var plan))
                {
                    plan = new AdaptiveWallEdgeTransitionPlan();
                    plan.EdgeId = edge.Id;
                }

                for (var i = 0; i < transitions.Count; i++)
                {
                    var transition = transitions[i];
                    var structuralCenter = transition.NormalizedPosition;
                    // A rising or flat edge runs from the lower to the higher track count along
                    // its direction; a falling edge runs the other way, so the start and end track
                    // numbers swap.
                    var ascending = edge.EndZ >= edge.StartZ;
                    var startTrack = ascending
                        ? transition.LowerTrackCount
                        : transition.LowerTrackCount + 1;
                    var endTrack = ascending
                        ? transition.LowerTrackCount + 1
                        : transition.LowerTrackCount;

                    // Both the spacing and the interior offset are taken for the lower track count
                    // of the pair.
                    var spacing = TrackSpacing(strategy, transition.LowerTrackCount);
                    var offset = strategy.InteriorTrackOffsets(transition.LowerTrackCount);
                    // The zone reaches spacing × offset before its centre and spacing × (1 −
                    // offset) after it, converted to normalized units and capped at the whole
                    // edge. Example: length 10, spacing 2, offset 0.25 gives leftWeight 0.05 and
                    // rightWeight 0.15.
                    var leftWeight = Math.Min(1.0d, spacing * offset / edgeLength);
                    var rightWeight = Math.Min(1.0d, spacing * (1.0d - offset) / edgeLength);

                    // Neighbouring transitions split the edge at their midpoints, so a zone never
                    // extends past halfway to the next transition; the first and last zones are
                    // bounded by the edge ends. Example: transitions at 0.2 and 0.6 bound each
                    // other at 0.4.
                    var previousCenter = i == 0
                        ? 0.0d
                        : (transitions[i - 1].NormalizedPosition + structuralCenter) * 0.5d;
                    var nextCenter = i + 1 == transitions.Count
                        ? 1.0d
                        : (structuralCenter + transitions[i + 1].NormalizedPosition) * 0.5d;

                    // On a falling edge the two reaches are mirrored. Continuing the example with
                    // centre 0.5 on a rising edge gives start 0.45 and end 0.65.
                    var start = Math.Max(previousCenter, structuralCenter - (ascending ? leftWeight : rightWeight));
                    var end = Math.Min(nextCenter, structuralCenter + (ascending ? rightWeight : leftWeight));

                    // In the example SideWeightAt gives 0 at 0.45 and 1 at 0.65, a full sweep
                    // across the zone. A bound clipped at a node gives the weight reached there.
                    var startPosition = SideWeightAt(edge, structuralCenter, start, spacing, edgeLength, offset);
                    var endPosition = SideWeightAt(edge, structuralCenter, end, spacing, edgeLength, offset);

                    var zones = plan.Zones;
                    zones.Add(new AdaptiveWallTransitionZone
                    {
                        EdgeId = edge.Id,
                        StructuralNormalizedCenter = structuralCenter,
                        NormalizedStart = start,
                        NormalizedEnd = end,
                        StartTrackNumber = startTrack,
                        EndTrackNumber = endTrack,
                        StartSurface = transition.LowerTrackCount,
                        EndSurface = transition.LowerTrackCount + 1,
                        StartOffsetFromLeft = startPosition,
                        EndOffsetFromLeft = endPosition,
                        SourceEdgeId = edge.Id,
                        SourceNormalizedCenter = structuralCenter
                    });
                    // Carries any part of the zone's reach that runs past either end node onto
                    // adjacent edges; the source edge and centre are passed so propagated zones
                    // record where they came from.
                    PropagateTransition(graph, strategy, edge, structuralCenter, spacing, transition.LowerTrackCount, transition.LowerTrackCount + 1, startPosition, endPosition, edge.Id, structuralCenter, result);
                }

                // The plan is stored only when it holds zones; a plan fetched from result above is
                // already stored under the same key.
                if (plan.Zones.Count > 0)
                {
                    result[edge.Id] = plan;
                }
            }

            // Overlap resolution runs after all propagation, so propagated zones are trimmed too.
            // Zones are sorted by structural centre because ResolveZoneOverlaps only compares
            // neighbours in list order.
            foreach (var plan in result.Values)
            {
                var edgeLength = EdgeLength(graph, graph.Edges[plan.EdgeId]);
                if (edgeLength <= 0.0d) continue;
                plan.Zones.Sort((a, b) => a.StructuralNormalizedCenter.CompareTo(b.StructuralNormalizedCenter));
                // The gap is MaxTransitionZoneLength in this edge's normalized units: 2 over an
                // edge of length 10 gives 0.2.
                ResolveZoneOverlaps(plan.Zones, options.MaxTransitionZoneLength / edgeLength);
            }

            // Forced constraints run after overlap resolution and before node clamping, so the
            // clamp applies to whatever zones survive the forced pass.
            ApplyForcedConstraints(graph, strategy, options, result);
            ClampZonesAtNodes(graph, result);

            return result;
        }

        /// <summary>
        /// Overwrites the side weight at any zone end lying at a node (within Epsilon of 0 or 1)
        /// with the weight that node's track count implies for the zone. Ends away from nodes keep
        /// their interpolated weights.
        /// </summary>
        private static void ClampZonesAtNodes(AdaptiveWallSkeletalGraph graph, IReadOnlyDictionary<int, AdaptiveWallEdgeTransitionPlan> plans)
        {
            foreach (var plan in plans.Values)
            {
                var edge = graph.Edges[plan.EdgeId];
                foreach (var zone in plan.Zones)
                {
                    if (zone.NormalizedStart <= Epsilon)
                    {
                        zone.StartOffsetFromLeft = GetNodeZoneWeight(graph.Nodes[edge.StartNodeId], zone);
                    }
                    if (zone.NormalizedEnd >= 1.0d - Epsilon)
                    {
                        zone.EndOffsetFromLeft = GetNodeZoneWeight(graph.Nodes[edge.EndNodeId], zone);
                    }
                }
            }
        }

        /// <summary>
        /// Finds connected groups of nodes sharing one track count whose outside neighbours all
        /// have a single count one step away. When their spans are short enough, it replaces their
        /// transition zones with forced intervals at the neighbours' count. Does nothing when
        /// MaxForcedSpanLength or MaxTransitionZoneLength is not positive.
        /// </summary>
        private static void ApplyForcedConstraints(
            AdaptiveWallSkeletalGraph graph,
            AdaptiveWallTrackLayoutStrategy strategy,
            AdaptiveWallPlannerOptions options,
            Dictionary<int, AdaptiveWallEdgeTransitionPlan> plans)
        {
            var context = new PlanningContext();
            context.Graph = graph;
            context.Strategy = strategy;
            context.Options = options;
            if (context.Options.MaxForcedSpanLength <= 0)
            {
                return;
            }
            if (context.Options.MaxTransitionZoneLength <= 0)
            {
                return;
            }

            // Track counts are computed once per node through the context and used for both
            // grouping and boundary checks.
            var nodeTrackCounts = context.Graph.Nodes.ToDictionary(node => node.Id, context.GetNodeTrackCount);
            var assigned = new HashSet<int>();
            foreach (var node in context.Graph.Nodes)
            {
                var state = new ForcedTrackState();
                state.Context = context;
                // Nodes already absorbed into an earlier component are skipped, so each node
                // belongs to one component only.
                if (!assigned.Add(node.Id))
                {
                    continue;
                }

                var trackCount = nodeTrackCounts[node.Id];
                // Breadth-first flood across edges to neighbours with the same track count; the
                // component set doubles as the visited set.
                var queue = new Queue<int>();
                var component = new HashSet<int> { node.Id };
                queue.Enqueue(node.Id);
                while (queue.Count != 0)
                {
                    var current = queue.Dequeue();
                    foreach (var edgeId in context.Graph.Nodes[current].EdgeIds)
                    {
                        var edge = context.Graph.Edges[edgeId];
                        var neighbor = edge.StartNodeId == current ? edge.EndNodeId : edge.StartNodeId;
                        if (nodeTrackCounts[neighbor] == trackCount && component.Add(neighbor))
                        {
                            assigned.Add(neighbor);
                            queue.Enqueue(neighbor);
                        }
                    }
                }

                // The selector is created on first use and reused for later components.
                if (context.NeighborSelector == null)
                {
                    context.NeighborSelector = context.GetIncidentEdgeIds;
                }
                // For every edge returned for the component nodes, each endpoint outside the
                // component adds one to boundaryCount and contributes its track count.
                var boundaryEdges = component.SelectMany(context.NeighborSelector).Distinct().ToList();
                var neighborTrackCounts = new HashSet<int>();
                var boundaryCount = 0;
                foreach (var edgeId in boundaryEdges)
                {
                    var edge = context.Graph.Edges[edgeId];
                    if (!component.Contains(edge.StartNodeId))
                    {
                        neighborTrackCounts.Add(nodeTrackCounts[edge.StartNodeId]);
                        boundaryCount += 1;
                    }
                    if (!component.Contains(edge.EndNodeId))
                    {
                        neighborTrackCounts.Add(nodeTrackCounts[edge.EndNodeId]);
                        boundaryCount += 1;
                    }
                }

                // A component is forced only when it has at least two outside endpoints and all of
                // them share one track count; a component between two different counts is left
                // alone.
                if (boundaryCount < 2 || neighborTrackCounts.Count != 1)
                {
                    continue;
                }

                state.TargetTrack = neighborTrackCounts.Single();
                // The target must be positive and exactly one step from the component's count.
                // Example: a component at 3 tracks whose outside neighbours are all at 2 is forced
                // to 2, while neighbours at 1 would be rejected.
                if (state.TargetTrack <= 0 || Math.Abs(trackCount - state.TargetTrack) != 1)
                {
                    continue;
                }

                var spans = CollectForcedSpans(context.Graph, component, trackCount, state.TargetTrack);
                if (spans.Count == 0)
                {
                    continue;
                }

                if (context.SpanLengthSelector == null)
                {
                    context.SpanLengthSelector = context.GetSpanLength;
                }
                // The component is skipped when the summed span length exceeds MaxForcedSpanLength
                // or when the state's IsBlockedNode or IsBlockedSpan predicate matches any node or
                // span.
                if (spans.Sum(context.SpanLengthSelector) > context.Options.MaxForcedSpanLength
                    || component.Any(state.IsBlockedNode)
                    || spans.Any(state.IsBlockedSpan))
                {
                    continue;
                }

                // The collected transitions are stored on the state before the zone filter runs
                // over every plan, not only the plans of this component's edges.
                state.TrackLengths = CollectForcedTransitions(context.Graph, spans, trackCount, state.TargetTrack);
                foreach (var plan in plans.Values)
                {
                    if (state.ZoneFilter == null)
                    {
                        state.ZoneFilter = state.IsReplacedZone;
                    }
                    plan.Zones.RemoveAll(state.ZoneFilter);
                }

                // Each span gets a plan if it lacks one, loses the zones in its range, and gains
                // an interval at the target track count.
                foreach (var span in spans)
                {
                    if (!plans.TryGetValue(span.EdgeId, out var plan))
                    {
                        plan = new AdaptiveWallEdgeTransitionPlan();
                        plan.EdgeId = span.EdgeId;
                        plans.Add(span.EdgeId, plan);
                    }

                    RemoveZonesInRange(plan.Zones, span.Start, span.End);
                    plan.ForcedTrackCountIntervals.Add(new AdaptiveWallForcedTrackCountInterval
                    {
                        NormalizedStart = span.Start,
                        NormalizedEnd = span.End,
                        TrackCount = state.TargetTrack
                    });
                    // Merging after each add keeps the list sorted and free of overlapping
                    // same-count intervals.
                    NormalizeForcedTrackCountIntervals(plan.ForcedTrackCountIntervals);
                    // When one merged interval covers the whole edge, the edge's ForcedTrackCount
                    // is set as well.
                    if (plan.ForcedTrackCountIntervals.Count == 1
                        && plan.ForcedTrackCountIntervals[0].NormalizedStart <= Epsilon
                        && plan.ForcedTrackCountIntervals[0].NormalizedEnd >= 1.0d - Epsilon)
                    {
                        plan.ForcedTrackCount = state.TargetTrack;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the stretch of each component edge to be forced. Edges with both ends inside are
        /// forced fully, edges with one end inside are forced from that end to a boundary, and
        /// edges with neither end inside are skipped. Spans no wider than Epsilon are dropped.
        /// </summary>
        private static List<(int EdgeId, double Start, double End)> CollectForcedSpans(
            AdaptiveWallSkeletalGraph graph,
            HashSet<int> component,
            int trackCount,
            int targetTrackCount)
        {
            var context = new NeighborhoodContext();
            context.Graph = graph;
            var spans = new List<(int EdgeId, double Start, double End)>();
            if (context.NeighborSelector == null)
            {
                context.NeighborSelector = context.GetIncidentEdgeIds;
            }

            foreach (var edgeId in component.SelectMany(context.NeighborSelector).Distinct())
            {
                var edge = context.Graph.Edges[edgeId];
                var startInside = component.Contains(edge.StartNodeId);
                var endInside = component.Contains(edge.EndNodeId);
                if (startInside && endInside)
                {
                    spans.Add((edgeId, 0.0d, 1.0d));
                }
                else
                {
                    if (!startInside && !endInside)
                    {
                        continue;
                    }

                    // Example: start inside with boundary 0.3 yields span (0, 0.3); end inside
                    // with boundary 0.7 yields (0.7, 1).
                    var boundary = FindForcedSpanBoundary(context.Graph, edge, trackCount, targetTrackCount, startInside);
                    if (startInside)
                    {
                        spans.Add((edgeId, 0.0d, boundary));
                    }
                    else
                    {
                        spans.Add((edgeId, boundary, 1.0d));
                    }
                }
            }

            return spans.Where(span => span.End - span.Start > Epsilon).ToList();
        }

        /// <summary>
        /// Collects the (edge, position) pairs of transitions matched at the boundary of each
        /// partial span; spans covering the whole edge contribute nothing. The shared SpacingState
        /// carries the smaller of the two track counts to the filter.
        /// </summary>
        private static HashSet<(int EdgeId, double Position)> CollectForcedTransitions(
            AdaptiveWallSkeletalGraph graph,
            IReadOnlyList<(int EdgeId, double Start, double End)> spans,
            int trackCount,
            int targetTrackCount)
        {
            var spacing = new SpacingState();
            var result = new HashSet<(int EdgeId, double Position)>();
            spacing.Spacing = Math.Min(trackCount, targetTrackCount);

            foreach (var span in spans)
            {
                var state = new CountTransitionState();
                state.Edge = graph.Edges[span.EdgeId];
                state.Spacing = spacing;
                if (span.Start > Epsilon || span.End < 1.0d - Epsilon)
                {
                    // A partial span touches a node on one side, so its other end is the boundary:
                    // the start when it is above Epsilon, otherwise the end.
                    state.Ratio = span.Start > Epsilon ? span.Start : span.End;
                    if (state.TransitionFilter == null)
                    {
                        state.TransitionFilter = state.IsMatchingTransition;
                    }
                    foreach (var transition in graph.TrackCountTransitions.Where(state.TransitionFilter))
                    {
                        result.Add((transition.EdgeId, transition.NormalizedPosition));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Picks the boundary from the matching transitions on the edge: the smallest position when
        /// the start node is inside, so the span stops at the first one met from that end, and the
        /// largest when the end node is inside. With no match the edge is split at 0.5.
        /// </summary>
        private static double FindForcedSpanBoundary(
            AdaptiveWallSkeletalGraph graph,
            AdaptiveWallSkeletalEdge edge,
            int trackCount,
            int targetTrackCount,
            bool startInside)
        {
            var state = new EdgeSpanState();
            state.Edge = edge;
            state.MinTrackCount = Math.Min(trackCount, targetTrackCount);
            var positions = graph.TrackCountTransitions
                .Where(state.IsMatchingTransition)
                .Select(t => t.NormalizedPosition)
                .ToList();
            if (positions.Count == 0)
            {
                return 0.5d;
            }

            if (!startInside)
            {
                return positions.Max();
            }

            return positions.Min();
        }

        /// <summary>
        /// Removes every zone that the state's IsInsideBounds predicate matches for the given start
        /// and end.
        /// </summary>
        private static void RemoveZonesInRange(List<AdaptiveWallTransitionZone> zones, double start, double end)
        {
            var state = new ZoneAdjustState();
            state.LeftBound = start;
            state.RightBound = end;
            zones.RemoveAll(state.IsInsideBounds);
        }

        /// <summary>
        /// Sorts by start then end and merges consecutive intervals with the same track count that
        /// overlap or are at most Epsilon apart. Intervals with different counts stay separate even
        /// when they overlap. Example: [0, 0.4] and [0.4, 1] at count 2 become [0, 1].
        /// </summary>
        private static void NormalizeForcedTrackCountIntervals(List<AdaptiveWallForcedTrackCountInterval> intervals)
        {
            if (intervals.Count < 2)
            {
                return;
            }

            var ordered = intervals
                .OrderBy(i => i.NormalizedStart).ThenBy(i => i.NormalizedEnd)
                .ToList();

            intervals.Clear();

            foreach (var interval in ordered)
            {
                var last = intervals.LastOrDefault();
                if (last == null || last.TrackCount != interval.TrackCount)
                {
                    intervals.Add(interval);
                    continue;
                }
                if (interval.NormalizedStart > last.NormalizedEnd + Epsilon)
                {
                    intervals.Add(interval);
                    continue;
                }
                // The merged entry is a new object; the earlier interval instance is not modified.
                intervals[intervals.Count - 1] = new AdaptiveWallForcedTrackCountInterval
                {
                    NormalizedStart = last.NormalizedStart,
                    NormalizedEnd = Math.Max(last.NormalizedEnd, interval.NormalizedEnd),
                    TrackCount = last.TrackCount
                };
            }
        }

        /// <summary>
        /// Converts the zone's reach on each side of its centre into physical distance and, where
        /// it exceeds the distance to that end node, hands the remainder to ExpandZoneAlongRoute.
        /// Example: length 10, centre 0.05, spacing 2, offset 0.5 gives startReach 1 against 0.5 to
        /// the start node, so 0.5 is carried past it.
        /// </summary>
        private static void PropagateTransition(
            AdaptiveWallSkeletalGraph graph,
            AdaptiveWallTrackLayoutStrategy strategy,
            AdaptiveWallSkeletalEdge edge,
            double center,
            double spacing,
            int lowerTrackCount,
            int upperTrackCount,
            double startWeight,
            double endWeight,
            int sourceEdgeId,
            double sourceCenter,
            Dictionary<int, AdaptiveWallEdgeTransitionPlan> plans)
        {
            if (spacing <= 0.0d)
            {
                return;
            }

            var edgeLength = EdgeLength(graph, edge);
            var ratio = strategy.InteriorTrackOffsets(lowerTrackCount);
            var ascending = !(edge.EndZ < edge.StartZ);
            var startReach = spacing * (ascending ? ratio : 1.0d - ratio);
            var endReach = spacing * (ascending ? 1.0d - ratio : ratio);
            var distanceFromStart = center * edgeLength;
            var distanceFromEnd = (1.0d - center) * edgeLength;

            // Past the start node the weight runs from startWeight toward 0 on a rising edge and
            // toward 1 on a falling one; the end side uses the opposite targets. The seed visited
            // set holds the source edge.
            if (distanceFromStart < startReach - Epsilon)
            {
                ExpandZoneAlongRoute(graph, edge.Id, edge.StartNodeId, startReach - distanceFromStart, startWeight,
                    ascending ? 0.0d : 1.0d, lowerTrackCount, upperTrackCount, sourceEdgeId, sourceCenter, startReach,
                    plans, new HashSet<int> { edge.Id });
            }

            if (distanceFromEnd < endReach - Epsilon)
            {
                ExpandZoneAlongRoute(graph, edge.Id, edge.EndNodeId, endReach - distanceFromEnd, endWeight,
                    ascending ? 1.0d : 0.0d, lowerTrackCount, upperTrackCount, sourceEdgeId, sourceCenter, endReach,
                    plans, new HashSet<int> { edge.Id });
            }
        }

        /// <summary>
        /// Walks outward from nodeId over unvisited edges, laying a propagated zone on each for as
        /// much of the remaining distance as the edge holds, and recurses from its far node until
        /// the distance is used up. The weight moves linearly from startWeight toward targetWeight
        /// by the share of remaining covered, so each edge continues the ramp where the last one
        /// stopped.
        /// </summary>
        private static void ExpandZoneAlongRoute(
            AdaptiveWallSkeletalGraph graph,
            int edgeId,
            int nodeId,
            double remaining,
            double startWeight,
            double targetWeight,
            int lowerTrackCount,
            int upperTrackCount,
            int sourceEdgeId,
            double sourceCenter,
            double totalLength,
            Dictionary<int, AdaptiveWallEdgeTransitionPlan> plans,
            HashSet<int> visited)
        {
            // RouteState.StartNode holds the edge just left, TrackCount the source edge id and
            // Width the source centre; the last two are copied into each zone's source fields.
            var route = new RouteState();
            route.StartNode = edgeId;
            route.Visited = visited;
            route.TrackCount = sourceEdgeId;
            route.Width = sourceCenter;
            if (remaining <= Epsilon)
            {
                return;
            }

            // Candidates are taken in edge-id order.
            var nextEdges = graph.Nodes[nodeId].EdgeIds
                .Where(route.IsUnvisitedEdge)
                .OrderBy(id => id)
                .ToList();

            foreach (var nextEdgeId in nextEdges)
            {
                var step = new RouteStepState();
                step.Route = route;
                var nextEdge = graph.Edges[nextEdgeId];
                var fromStart = nextEdge.StartNodeId == nodeId;
                var farNodeId = fromStart ? nextEdge.EndNodeId : nextEdge.StartNodeId;

                // A branch is skipped only when there are several candidates, the weight rises
                // toward the target, and IsRouteResolved reports it resolved within remaining plus
                // totalLength; a single continuation or a non-rising weight is always followed.
                if (nextEdges.Count <= 1
                    || !(targetWeight > startWeight)
                    || !IsRouteResolved(graph, nextEdgeId, nodeId, 0.0d, remaining + totalLength, lowerTrackCount, new HashSet<int>(step.Route.Visited)))
                {
                    var edgeLength = EdgeLength(graph, nextEdge);
                    // Zero-length edges are neither given a zone nor walked through.
                    if (!(edgeLength <= Epsilon))
                    {
                        var nextVisited = new HashSet<int>(step.Route.Visited) { nextEdgeId };
                        // Example: startWeight 0.2, target 0, remaining 3. On an edge of length 2
                        // the whole edge is covered, the far weight is 0.2 − 0.2 × 2/3 ≈ 0.067 and
                        // 1 is left to carry on; on an edge of length 5 only 0.6 of it is covered
                        // and the far weight reaches 0.
                        var covered = Math.Min(remaining, edgeLength);
                        var progress = covered / remaining;
                        var weightAtFarEnd = startWeight + (targetWeight - startWeight) * progress;
                        var coveredRatio = covered / edgeLength;

                        // Coverage is measured from the shared node, which is position 0 when the
                        // edge starts there and 1 otherwise; the offsets are swapped to match.
                        step.Start = fromStart ? 0.0d : 1.0d - coveredRatio;
                        step.End = fromStart ? coveredRatio : 1.0d;
                        var startOffset = fromStart ? startWeight : weightAtFarEnd;
                        var endOffset = fromStart ? weightAtFarEnd : startWeight;

                        if (!plans.TryGetValue(nextEdge.Id, out var plan))
                        {
                            plan = new AdaptiveWallEdgeTransitionPlan();
                            plan.EdgeId = nextEdge.Id;
                            plans.Add(nextEdge.Id, plan);
                        }

                        // The zone is added only if step.DoesNotOverlap holds for every existing
                        // zone on that edge, but the walk continues past the edge either way.
                        if (plan.Zones.All(step.DoesNotOverlap))
                        {
                            // Track numbers follow the direction in which the weight increases
                            // along this edge.
                            plan.Zones.Add(new AdaptiveWallTransitionZone
                            {
                                EdgeId = nextEdge.Id,
                                StructuralNormalizedCenter = (step.Start + step.End) * 0.5d,
                                NormalizedStart = step.Start,
                                NormalizedEnd = step.End,
                                StartTrackNumber = startOffset <= endOffset ? lowerTrackCount : upperTrackCount,
                                EndTrackNumber = startOffset <= endOffset ? upperTrackCount : lowerTrackCount,
                                StartSurface = lowerTrackCount,
                                EndSurface = upperTrackCount,
                                StartOffsetFromLeft = startOffset,
                                EndOffsetFromLeft = endOffset,
                                IsPropagated = true,
                                SourceEdgeId = step.Route.TrackCount,
                                SourceNormalizedCenter = step.Route.Width
                            });
                            // Keeps this edge's zones ordered by start; CreatePlans later re-sorts
                            // them by structural centre before resolving overlaps.
                            plan.Zones.Sort((a, b) => a.NormalizedStart.CompareTo(b.NormalizedStart));
                        }

                        if (!(covered >= remaining - Epsilon))
                        {
                            ExpandZoneAlongRoute(graph, nextEdge.Id, farNodeId, remaining - covered, weightAtFarEnd, targetWeight,
                                lowerTrackCount, upperTrackCount, step.Route.TrackCount, step.Route.Width, totalLength, plans, nextVisited);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether a route entering edgeId from nodeId settles within limit. It succeeds
        /// when the far node has no track capacity, when distance plus the nearest transition
        /// distance on the edge is below limit, or when the far node has fewer tracks, or equal
        /// tracks and no fraction. It fails on a revisited edge, a far node over one track higher,
        /// passing the limit, or a dead end; otherwise every continuation must succeed, each with
        /// its own copy of the visited set.
        /// </summary>
        private static bool IsRouteResolved(
            AdaptiveWallSkeletalGraph graph,
            int edgeId,
            int nodeId,
            double distance,
            double limit,
            int trackCount,
            HashSet<int> visited)
        {
            var state = new BfsState();
            state.NodeId = edgeId;
            state.TrackCount = trackCount;
            state.VisitedNodes = visited;
            if (!state.VisitedNodes.Add(state.NodeId))
            {
                return false;
            }

            var edge = graph.Edges[state.NodeId];
            var farNodeId = edge.StartNodeId == nodeId ? edge.EndNodeId : edge.StartNodeId;
            var farNode = graph.Nodes[farNodeId];
            if (farNode.TrackCapacity <= 0)
            {
                return true;
            }

            if (farNode.TrackCount > state.TrackCount + 1)
            {
                return false;
            }

            state.EdgeLength = EdgeLength(graph, edge);
            // Records which end the route entered from: 0 for the start node, 1 for the end node.
            state.SideWeight = edge.StartNodeId == nodeId ? 0.0d : 1.0d;
            var nearestTransition = graph.TrackCountTransitions
                .Where(state.IsTransitionOnEdge)
                .Select(state.GetTransitionDistance)
                .DefaultIfEmpty(double.PositiveInfinity)
                .Min();
            // With no transition on the edge the infinity default never satisfies this test.
            if (distance + nearestTransition < limit)
            {
                return true;
            }

            if (distance + state.EdgeLength > limit)
            {
                return false;
            }

            // A far node with fewer tracks, or the same count and no fractional part, ends the
            // route; the same count with a fraction, or one track more, keeps searching.
            if (farNode.TrackCount <= state.TrackCount)
            {
                if (farNode.TrackCount != state.TrackCount || farNode.FractionalTrackCount <= 0.0d)
                {
                    return true;
                }
            }

            var continuations = farNode.EdgeIds.Where(state.IsUnvisitedEdge).ToList();
            if (continuations.Count == 0)
            {
                return false;
            }

            foreach (var nextEdgeId in continuations)
            {
                // Distance accumulates the lengths walked so far; one failing branch fails the
                // whole route.
                if (!IsRouteResolved(graph, nextEdgeId, farNodeId, distance + state.EdgeLength, limit, state.TrackCount, new HashSet<int>(state.VisitedNodes)))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Gives the side weight at a position as the interior offset shifted by the distance from
        /// the centre in units of spacing, mirrored on falling edges and clamped to [0, 1]. With
        /// spacing at or below Epsilon it becomes a step from one side to the other at the centre.
        /// </summary>
        private static double SideWeightAt(
            AdaptiveWallSkeletalEdge edge,
            double center,
            double position,
            double spacing,
            double edgeLength,
            double offset)
        {
            if (spacing <= Epsilon)
            {
                if (edge.EndZ >= edge.StartZ)
                {
                    return position < center ? 0.0d : 1.0d;
                }

                return position < center ? 1.0d : 0.0d;
            }

            var distance = (position - center) * edgeLength;
            var direction = edge.EndZ >= edge.StartZ ? 1.0d : -1.0d;
            return Math.Clamp(offset + direction * distance / spacing, 0.0d, 1.0d);
        }

        /// <summary>
        /// Compares the first half, rounded up, of the offsets of the strategy's layout at z for
        /// trackCount against its reference layout at z, returning the largest absolute difference;
        /// layouts of 5 and 4 tracks compare min(3, 2) = 2 offsets. A non-positive track count,
        /// nothing to compare, or either lookup throwing ArgumentOutOfRangeException or
        /// InvalidOperationException gives positive infinity.
        /// </summary>
        private static double MaxLayoutOffsetDifference(AdaptiveWallTrackLayoutStrategy strategy, long z, int trackCount)
        {
            if (trackCount <= 0)
            {
                return double.PositiveInfinity;
            }

            try
            {
                var layout = strategy.GetLayout(z, trackCount);
                var reference = strategy.GetReferenceLayout(z);
                var count = Math.Min((layout.TrackCount + 1) / 2, (reference.TrackCount + 1) / 2);
                if (count == 0)
                {
                    return double.PositiveInfinity;
                }

                var maxDifference = 0.0d;
                for (var i = 0; i < count; i++)
                {
                    maxDifference = Math.Max(maxDifference, (double)Math.Abs(layout.Offsets[i] - reference.Offsets[i]));
                }

                return maxDifference;
            }
            catch (ArgumentOutOfRangeException)
            {
                return double.PositiveInfinity;
            }
            catch (InvalidOperationException)
            {
                return double.PositiveInfinity;
            }
        }

        private static double TrackSpacing(AdaptiveWallTrackLayoutStrategy strategy, int trackCount)
        {
            return strategy.DesiredSpacing(trackCount);
        }

        /// <summary>
        /// Walks adjacent pairs in list order and, where one zone's end and the next zone's start
        /// are closer than minimumGap, trims both to the midpoint of their structural centres, only
        /// ever shortening a zone. Example: [0.3, 0.6] centred 0.45 and [0.5, 0.8] centred 0.65
        /// meet at 0.55. With a small positive gap the midpoint can fall outside both zones,
        /// leaving their bounds unchanged while the offsets are still reset.
        /// </summary>
        private static void ResolveZoneOverlaps(List<AdaptiveWallTransitionZone> zones, double minimumGap)
        {
            if (zones.Count < 2 || minimumGap <= 0.0d)
            {
                return;
            }

            var index = 0;
            while (index + 1 < zones.Count)
            {
                var current = zones[index];
                var next = zones[index + 1];
                if (next.NormalizedStart - current.NormalizedEnd >= minimumGap)
                {
                    index += 1;
                    continue;
                }

                var midpoint = (current.StructuralNormalizedCenter + next.StructuralNormalizedCenter) * 0.5d;
                var currentEnd = Math.Min(midpoint, current.NormalizedEnd);
                // Offsets are interpolated before the bounds change, since InterpolateOffset reads
                // the zone's current start and end.
                var currentEndOffset = InterpolateOffset(current, currentEnd);
                current.NormalizedEnd = currentEnd;
                var nextStart = Math.Max(midpoint, next.NormalizedStart);
                var nextStartOffset = InterpolateOffset(next, nextStart);
                next.NormalizedStart = nextStart;

                // Zones meeting on different track numbers keep their interpolated weights; on the
                // same track number both ends snap to 0 or 1 through TrackWeight.
                if (current.EndTrackNumber != next.StartTrackNumber)
                {
                    current.EndOffsetFromLeft = currentEndOffset;
                    next.StartOffsetFromLeft = nextStartOffset;
                }
                else
                {
                    current.EndOffsetFromLeft = TrackWeight(current, current.EndTrackNumber);
                    next.StartOffsetFromLeft = TrackWeight(next, next.StartTrackNumber);
                }

                // Trimming can invert a zone; it is then collapsed to a point that carries its
                // other end's offset.
                if (current.NormalizedEnd < current.NormalizedStart)
                {
                    current.NormalizedEnd = current.NormalizedStart;
                    current.EndOffsetFromLeft = current.StartOffsetFromLeft;
                }

                if (next.NormalizedStart > next.NormalizedEnd)
                {
                    next.NormalizedStart = next.NormalizedEnd;
                    next.StartOffsetFromLeft = next.EndOffsetFromLeft;
                }

                index += 1;
            }
        }

        /// <summary>
        /// Gives 1 for the zone's EndSurface and 0 for any other track count.
        /// </summary>
        private static double TrackWeight(AdaptiveWallTransitionZone zone, int trackCount)
        {
            if (trackCount != zone.EndSurface)
            {
                return 0.0d;
            }

            return 1.0d;
        }

        /// <summary>
        /// Linear interpolation of the side weight across the zone; a zone no wider than Epsilon
        /// returns its start offset instead of dividing by a near-zero width. Positions outside the
        /// zone are not clamped.
        /// </summary>
        private static double InterpolateOffset(AdaptiveWallTransitionZone zone, double position)
        {
            var width = zone.NormalizedEnd - zone.NormalizedStart;
            if (width <= Epsilon)
            {
                return zone.StartOffsetFromLeft;
            }

            var t = (position - zone.NormalizedStart) / width;
            return zone.StartOffsetFromLeft + (zone.EndOffsetFromLeft - zone.StartOffsetFromLeft) * t;
        }

        /// <summary>
        /// Planar length from the X and Y of the two end nodes; Z is ignored, so a sloped edge
        /// measures its horizontal run.
        /// </summary>
        private static double EdgeLength(AdaptiveWallSkeletalGraph graph, AdaptiveWallSkeletalEdge edge)
        {
            var start = graph.Nodes[edge.StartNodeId].Position;
            var end = graph.Nodes[edge.EndNodeId].Position;
            var dx = (double)end.X - (double)start.X;
            var dy = (double)end.Y - (double)start.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// Z interpolated linearly along the edge and rounded half away from zero: StartZ 10 and
        /// EndZ 15 at 0.5 give 12.5, rounded to 13.
        /// </summary>
        private static long ZAt(AdaptiveWallSkeletalEdge edge, double position)
        {
            return (long)Math.Round(edge.StartZ + (edge.EndZ - edge.StartZ) * position, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Maps a node's track count to a side weight for a zone: a node on StartSurface gives its
        /// fractional track count clamped to [0, 1], or 0 when it has none; a node at or above
        /// EndSurface gives 1; any other count gives 0.
        /// </summary>
        internal static double GetNodeZoneWeight(AdaptiveWallSkeletalNode node, AdaptiveWallTransitionZone zone)
        {
            if (node.TrackCount == zone.StartSurface && node.FractionalTrackCount > 0.0d)
            {
                return Math.Clamp(node.FractionalTrackCount, 0.0d, 1.0d);
            }

            if (node.TrackCount == zone.StartSurface)
            {
                return 0.0d;
            }

            if (node.TrackCount == zone.EndSurface)
            {
                return 1.0d;
            }

            if (node.TrackCount >= zone.EndSurface)
            {
                return 1.0d;
            }

            return 0.0d;
        }

        internal sealed partial class BfsState
        {
            /// <summary>
            /// Holds an edge id: IsRouteResolved stores the edge being examined here.
            /// </summary>
            public int NodeId;
            public int TrackCount;
            public double SideWeight;
            public double EdgeLength;
            /// <summary>
            /// Ids of edges already on the route; each recursive call receives its own copy.
            /// </summary>
            public HashSet<int> VisitedNodes;
        }

        internal sealed partial class PlanningContext
        {
            public AdaptiveWallTrackLayoutStrategy Strategy;
            public AdaptiveWallSkeletalGraph Graph;
            public AdaptiveWallPlannerOptions Options;
            /// <summary>
            /// Created on first use and reused for every later component.
            /// </summary>
            public Func<int, IEnumerable<int>> NeighborSelector;
            public Func<(int EdgeId, double Start, double End), double> SpanLengthSelector;
        }

        internal sealed partial class ForcedTrackState
        {
            public int TargetTrack;
            /// <summary>
            /// Edge id and position of each transition collected by CollectForcedTransitions for
            /// the current component.
            /// </summary>
            public HashSet<(int EdgeId, double Position)> TrackLengths;
            public PlanningContext Context;
            /// <summary>
            /// Set once to IsReplacedZone and reused across all plans for the component.
            /// </summary>
            public Predicate<AdaptiveWallTransitionZone> ZoneFilter;
        }

        internal sealed partial class NeighborhoodContext
        {
            public AdaptiveWallSkeletalGraph Graph;
            public Func<int, IEnumerable<int>> NeighborSelector;
        }

        internal sealed class SpacingState
        {
            /// <summary>
            /// Holds the smaller of the two track counts involved in a forced change, not a
            /// distance.
            /// </summary>
            public int Spacing;
        }

        internal sealed partial class CountTransitionState
        {
            public AdaptiveWallSkeletalEdge Edge;
            /// <summary>
            /// Normalized boundary position of the partial span being examined.
            /// </summary>
            public double Ratio;
            public SpacingState Spacing;
            public Func<AdaptiveWallTrackCountTransition, bool> TransitionFilter;
        }

        internal sealed partial class EdgeSpanState
        {
            public AdaptiveWallSkeletalEdge Edge;
            /// <summary>
            /// Smaller of the component's and the target track count, used when matching
            /// transitions on Edge.
            /// </summary>
            public int MinTrackCount;
        }

        internal sealed partial class ZoneAdjustState
        {
            /// <summary>
            /// Normalized bounds of a forced span whose zones are removed.
            /// </summary>
            public double LeftBound;
            public double RightBound;
        }

        internal sealed partial class RouteState
        {
            public int StartNode;
            public HashSet<int> Visited;
            public int TrackCount;
            public double Width;
        }

        internal sealed partial class RouteStepState
        {
            /// <summary>
            /// Normalized bounds of the zone laid on the current edge, read by the overlap check.
            /// </summary>
            public double Start;
            public double End;
            public RouteState Route;
        }
    }
}
