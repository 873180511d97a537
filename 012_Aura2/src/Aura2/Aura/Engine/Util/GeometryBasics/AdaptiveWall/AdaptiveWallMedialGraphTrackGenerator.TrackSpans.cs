/*
 * Builds extra track spans in two ways. GenerateTrackSpans buckets medial points taken from the
 * spans that pass IsSpanKindThree. Then, at each graph node that passes HasFewEdges, it pairs
 * points whose graph sites are neighbours and appends one Junction span for each pair whose two
 * points link only to each other. EmitTransitionSpans cuts an edge's 0..1 parameter range at every
 * transition-zone and forced-count boundary. It sends each piece either to SubdivideSpanRange,
 * which joins the crossings at both ends of the piece, or to the zone emitter after
 * ClipTransitionZone trims the zone. Both paths append to the caller's span list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;

public static partial class AdaptiveWallMedialGraphTrackGenerator
{
    private static void GenerateTrackSpans(List<AdaptiveWallTrackSpan> spans, AdaptiveWallSkeletalGraph graph)
    {
        // ToList takes a snapshot before the loop below appends to the same list, so Junction
        // spans added here are not enumerated here.
        var boundarySpans = spans.Where(DelegateCache.DelegateTargets.IsSpanKindThree).ToList();
        var buckets = new BucketIndex();
        // The bucket dictionary is filled through ref by SpanEmitter and later looked up by node
        // id.
        buckets.SpanBuckets = new Dictionary<int, List<MedialPoint>>();

        foreach (var span in boundarySpans)
        {
            // Each selected span is emitted twice into the same buckets: once flagged true with
            // its left value, once flagged false with its offset value.
            SpanEmitter.Emit(span, true, SpanLeftReader.Read(span), ref buckets);
            SpanEmitter.Emit(span, false, SpanOffsetReader.Read(span), ref buckets);
        }

        foreach (var node in GraphNodes.Read(graph).Where(DelegateCache.DelegateTargets.HasFewEdges))
        {
            if (!buckets.SpanBuckets.TryGetValue(NodeIdReader.Read(node), out var points))
            {
                continue;
            }

            // The four items of the group key become the emitted span's index, layer, depth and
            // offset.
            foreach (var group in points.Where(DelegateCache.DelegateTargets.RpHasLink).GroupBy(DelegateCache.DelegateTargets.ToRpSummary))
            {
                // Segment keys held by more than one point are dropped entirely, not kept once.
                // The sort by link index, then ordinal key, fixes the positions i and j used by
                // the adjacency lists.
                var ordered = group
                    .GroupBy(DelegateCache.DelegateTargets.GetRpSegmentKey)
                    .Where(DelegateCache.DelegateTargets.GroupIsSingle)
                    .Select(DelegateCache.DelegateTargets.GroupFirstRp)
                    .OrderBy(DelegateCache.DelegateTargets.GetRpLinkIndex)
                    .ThenBy(DelegateCache.DelegateTargets.GetRpOrdinalKey)
                    .ToList();

                if (ordered.Count < ConstantProvider.GetConstant(5))
                {
                    continue;
                }

                var adjacency = new AdjacencyIndex();
                adjacency.IndexLists = new Dictionary<int, List<int>>();
                // Each unordered pair is tested once and registered in both directions, so the
                // adjacency lists are symmetric. Points with equal candidate keys are never
                // linked.
                for (int i = 0; i < ordered.Count; i++)
                {
                    for (int j = i + 1; j < ordered.Count; j++)
                    {
                        var first = ordered[i];
                        var firstKey = NullableIntConverter.Convert(CandidateKeyReader.Read(ref first));
                        var second = ordered[j];
                        var secondKey = NullableIntConverter.Convert(CandidateKeyReader.Read(ref second));
                        if (firstKey == secondKey)
                        {
                            continue;
                        }

                        if (IsOrderedPair(graph, ordered[i], ordered[j]))
                        {
                            PairRegistrar.Register(i, j, ref adjacency);
                            PairRegistrar.Register(j, i, ref adjacency);
                        }
                    }
                }

                // Only mutual, exclusive pairs become spans. For example, if point 0 links to
                // points 1 and 2, point 0 has two partners and is skipped. Points 1 and 2 each
                // list only 0, but the back check fails because 0's list has two entries, so
                // nothing is emitted.
                var used = new HashSet<int>();
                for (int i = 0; i < ordered.Count; i++)
                {
                    if (used.Contains(i))
                    {
                        continue;
                    }

                    if (adjacency.IndexLists.TryGetValue(i, out var partners) && partners.Count == 1)
                    {
                        var partner = partners[0];
                        if (used.Contains(partner))
                        {
                            continue;
                        }

                        if (adjacency.IndexLists.TryGetValue(partner, out var backLinks) && backLinks.Count == 1 && backLinks[0] == i)
                        {
                            var start = ordered[i];
                            var end = ordered[partner];

                            var span = SpanFactory.Create();
                            SpanLeftSetter.Set(span, CandidateValueReader.Read(ref start));
                            SpanEndSetter.Set(span, CandidateValueReader.Read(ref end));
                            SpanIndexSetter.Set(span, group.Key.Item1);
                            SpanFlagSetter.Set(span, false);
                            SpanLayerSetter.Set(span, group.Key.Item2);
                            SpanDepthSetter.Set(span, group.Key.Item3);
                            // The start and end node are the same, because the junction span joins
                            // two points around one node.
                            SpanFirstNodeSetter.Set(span, new int?(NodeIdReader.Read(node)));
                            SpanEndIdSetter.Set(span, new int?(NodeIdReader.Read(node)));
                            SpanStartPosSetter.Set(span, CandidateIndexReader.Read(ref start));
                            SpanEndPosSetter.Set(span, CandidateIndexReader.Read(ref end));
                            SpanOffsetSetter.Set(span, group.Key.Item4);
                            SpanKindSetter.Set(span, ConnectionKind.Junction);
                            spans.Add(span);

                            // Marking both indices stops the pair from being emitted again when
                            // the loop reaches the partner.
                            used.Add(i);
                            used.Add(partner);
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Two points form a pair when their sites lie on the same non-negative span id and either
    /// share a position or are neighbours on a span treated as a cycle. Missing or out-of-range
    /// site indices give false.
    /// </summary>
    private static bool IsOrderedPair(AdaptiveWallSkeletalGraph graph, MedialPoint first, MedialPoint second)
    {
        var firstIndex = SiteIndexFinder.Find(CandidateKeyReader.Read(ref first));
        var secondIndex = SiteIndexFinder.Find(CandidateKeyReader.Read(ref second));
        if (!firstIndex.HasValue || !secondIndex.HasValue)
        {
            return false;
        }

        var edges = EdgeListReader.Read(graph);
        if (firstIndex.Value < 0 || secondIndex.Value < 0 || firstIndex.Value >= edges.Count || secondIndex.Value >= edges.Count)
        {
            return false;
        }

        var firstEdge = edges[firstIndex.Value];
        // Reads the edge list a second time; the bounds check above covered both indices.
        var secondEdge = EdgeListReader.Read(graph)[secondIndex.Value];

        var firstSite = SiteOfEdge.Read(firstEdge);
        var secondSite = SiteOfEdge.Read(secondEdge);

        if (SpanIdReader.Read(firstSite) != SpanIdReader.Read(secondSite) || SpanIdReader.Read(firstSite) < 0)
        {
            return false;
        }

        if (SpanPositionReader.Read(firstSite) < 0 || SpanPositionReader.Read(secondSite) < 0)
        {
            return false;
        }

        if (SpanPositionReader.Read(firstSite) == SpanPositionReader.Read(secondSite))
        {
            return true;
        }

        // The depth map gives the site count of the span; with one site or none, different
        // positions cannot be neighbours.
        if (!DepthMapReader.Read(graph).TryGetValue(SpanIdReader.Read(firstSite), out var siteCount) || siteCount <= 1)
        {
            return false;
        }

        var distance = Math.Abs(SpanPositionReader.Read(firstSite) - SpanPositionReader.Read(secondSite));
        // With siteCount 6, positions 2 and 3 (distance 1) and positions 0 and 5 (distance 5 = 6 -
        // 1, the wrap-around) pass, while positions 1 and 3 (distance 2) fail.
        return distance == 1 || distance == siteCount - 1;
    }


    private static void EmitTransitionSpans(List<AdaptiveWallTrackSpan> spans, AdaptiveWallSkeletalGraph graph, AdaptiveWallSkeletalEdge edge, AdaptiveWallTrackLayoutStrategy strategy, AdaptiveWallPlannerOptions options, GenerationState2 state, AdaptiveWallEdgeTransitionPlan plan)
    {
        // The sorted set orders the breakpoints and merges duplicates; 0 and 1 are always present,
        // so the pieces cover the whole edge.
        var breakpoints = new SortedSet<double>() { 0.0, 1.0 };

        foreach (var zone in TransitionZoneReader.Read(plan))
        {
            breakpoints.Add(Math.Clamp(ZoneStartReader.Read(zone), 0.0, 1.0));
            breakpoints.Add(Math.Clamp(ZoneEndReader.Read(zone), 0.0, 1.0));
        }

        foreach (var interval in ForcedCountReader.Read(plan))
        {
            breakpoints.Add(Math.Clamp(ForcedCountStartReader.Read(interval), 0.0, 1.0));
            breakpoints.Add(Math.Clamp(ForcedCountEndReader.Read(interval), 0.0, 1.0));
        }

        var points = breakpoints.ToList();
        for (int i = 0; i + 1 < points.Count; i++)
        {
            var capture = ZoneCursorFactory.Create();
            var low = points[i];
            var high = points[i + 1];
            // Pieces no wider than the tolerance constant are skipped, so near-equal breakpoints
            // do not yield zero-length spans.
            if (high - low <= ConstantProvider.NumericConstants(4))
            {
                continue;
            }

            // The capture holds the piece's midpoint, and its Covers predicate picks the first
            // forced interval or zone that matches.
            capture.Scale = (low + high) * 0.5;
            // A forced-count interval takes precedence over a transition zone. With a zone 0.2–0.6
            // and a forced interval 0.5–0.8, the piece 0.5–0.6 (midpoint 0.55) is subdivided with
            // the forced count.
            var forced = ForcedCountReader.Read(plan).FirstOrDefault(capture.Covers);
            if (forced != null)
            {
                SubdivideSpanRange(spans, graph, edge, strategy, options, state, low, high, new int?(IntervalCountReader.Read(forced)));
                continue;
            }

            var transition = TransitionZoneReader.Read(plan).FirstOrDefault(capture.Covers);
            if (transition != null)
            {
                ZoneSpanEmitter.Emit(spans, graph, edge, strategy, options, state, ClipTransitionZone(transition, low, high));
                continue;
            }

            // Pieces covered by neither use the plan-level count from ForcedCountProvider.
            SubdivideSpanRange(spans, graph, edge, strategy, options, state, low, high, ForcedCountProvider.Get(plan));
        }
    }


    private static AdaptiveWallTransitionZone ClipTransitionZone(AdaptiveWallTransitionZone zone, double start, double end)
    {
        var length = ZoneEndReader.Read(zone) - ZoneStartReader.Read(zone);
        // Widths are interpolated linearly from base to top across the zone. With a zone 0.2–0.6,
        // base 2 and top 4, clipping to 0.3–0.5 gives a start width of 2 + 2 × 0.1/0.4 = 2.5 and
        // an end width of 2 + 2 × 0.3/0.4 = 3.5. A zone no longer than the tolerance keeps base
        // and top as they are.
        var startWidth = length <= ConstantProvider.NumericConstants(4) ? ZoneBaseReader.Read(zone) : ZoneBaseReader.Read(zone) + (ZoneTopReader.Read(zone) - ZoneBaseReader.Read(zone)) * ((start - ZoneStartReader.Read(zone)) / length);
        var endWidth = length <= ConstantProvider.NumericConstants(4) ? ZoneTopReader.Read(zone) : ZoneBaseReader.Read(zone) + (ZoneTopReader.Read(zone) - ZoneBaseReader.Read(zone)) * ((end - ZoneStartReader.Read(zone)) / length);

        var clipped = ZoneFactory.Create();
        ZoneEdgeIdSetter.Set(clipped, ZoneSourceReader.Read(zone));
        // The clamp value is pulled into the clipped range. The remaining fields are copied from
        // the source zone by the reader and setter pairs as written.
        ZoneClampSetter.Set(clipped, Math.Clamp(ZoneClampReader.Read(zone), start, end));
        ZoneLowSetter.Set(clipped, start);
        ZoneEndSetter.Set(clipped, end);
        ZoneLayerSetter.Set(clipped, ZoneTrackReader.Read(zone));
        ZoneFlagSetter.Set(clipped, ZoneLayerReader.Read(zone));
        ZoneFromIndexSetter.Set(clipped, ZoneFlagReader.Read(zone));
        ZoneDepthSetter.Set(clipped, ZoneKindReader.Read(zone));
        ZoneBaseSetter.Set(clipped, startWidth);
        ZoneRightValueSetter.Set(clipped, endWidth);
        ZoneFlagSetter2.Set(clipped, ZoneWidthReader.Read(zone));
        ZoneIdSetter.Set(clipped, ZoneIdReader.Read(zone));
        ZoneOffsetSetter.Set(clipped, ZoneOffsetReader.Read(zone));
        return clipped;
    }


    private static void SubdivideSpanRange(List<AdaptiveWallTrackSpan> spans, AdaptiveWallSkeletalGraph graph, AdaptiveWallSkeletalEdge edge, AdaptiveWallTrackLayoutStrategy strategy, AdaptiveWallPlannerOptions options, GenerationState2 state, double start, double end, int? forcedCount = null)
    {
        if (end - start <= ConstantProvider.NumericConstants(4))
        {
            return;
        }

        int trackCount;
        var forced = forcedCount;
        // A forced count wins; otherwise the strategy picks a count at the edge position mapped
        // from the range midpoint.
        trackCount = forced ?? TrackCountPicker.Pick(strategy, SpanPositionMapper.Map(edge, (start + end) * 0.5));

        if (trackCount <= 0)
        {
            return;
        }

        // Both ends are built with the same track count, so their crossing keys can be matched.
        var startCrossings = CrossingMapBuilder.Build(graph, edge, strategy, options, state, start, trackCount);
        var endCrossings = CrossingMapBuilder.Build(graph, edge, strategy, options, state, end, trackCount);

        // Only keys found at both ends produce spans; a crossing present at one end only is
        // dropped.
        foreach (var key in startCrossings.Keys.Intersect(endCrossings.Keys))
        {
            CrossingEmitter.Emit(spans, startCrossings[key], endCrossings[key], edge, start, end, key, options, false, false);
        }
    }
}
