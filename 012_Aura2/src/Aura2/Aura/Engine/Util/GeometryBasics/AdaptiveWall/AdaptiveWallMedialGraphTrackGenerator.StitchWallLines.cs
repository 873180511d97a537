/*
 * Joins open wall tracks end to end into longer polylines or closed loops, and provides helpers
 * for chaining junction-linked spans and for merging attribute values. StitchWallLinesCore groups
 * tracks by inset, gap-filling flag and region. It then grows each unconsumed track greedily from
 * its tail, reversing once to grow from its head, and each step either appends the best partner
 * track or closes the chain. A consumed-flag array per group ensures every kept input track ends
 * up in exactly one output track. BuildTracksFromSpans chains spans by junction id, starting from
 * junctions that touch a single span, and the Merge helpers treat null, negative or Unknown values
 * as absent and a conflict as absent.
 */
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;

public static partial class AdaptiveWallMedialGraphTrackGenerator
{
    /// <summary>
    /// True when the node has at least one boundary id and no neighbour across any adjacent edge
    /// has more; a tie with a neighbour still counts, so equal neighbouring nodes all report true.
    /// </summary>
    private static bool IsLocalRadiusMaximum(
        AdaptiveWallSkeletalNode node,
        AdaptiveWallSkeletalGraph skeleton)
    {
        if (node.BoundaryIdsUM.Count <= 0)
            return false;

        foreach (var edgeIndex in node.AdjacentEdgeIndices)
        {
            var edge = skeleton.Edges[edgeIndex];
            // Edges are undirected, so the far end is whichever endpoint is not this node.
            var otherId = edge.NodeA == node.Id ? edge.NodeB : edge.NodeA;
            var other = skeleton.Nodes[otherId];
            if (other.BoundaryIdsUM.Count <= node.BoundaryIdsUM.Count)
                continue;

            return false;
        }

        return true;
    }

    /// <summary>
    /// Samples twelve points at 30-degree steps on a circle of radiusUM around endpoint, rounding
    /// half away from zero with Z set to zero. A point equal to the previous one is dropped, so
    /// radius 0 yields a single point; the last point is not compared with the first.
    /// </summary>
    private static List<AdaptiveWallVariableWidthPoint> CreateRadialPoints(
        ScaledPoint endpoint,
        long radiusUM,
        long snapDistanceUM)
    {
        var seed = new List<AdaptiveWallVariableWidthPoint>(12);
        for (int i = 0; i < 12; ++i)
        {
            var angle = (2 * Math.PI * i) / 12;
            var next = new ScaledPoint(
                endpoint.X + (long)Math.Round(radiusUM * Math.Cos(angle), MidpointRounding.AwayFromZero),
                endpoint.Y + (long)Math.Round(radiusUM * Math.Sin(angle), MidpointRounding.AwayFromZero),
                0);
            if (seed.Count == 0 || seed[^1].Location != next)
                seed.Add(new AdaptiveWallVariableWidthPoint(next, snapDistanceUM));
        }

        return seed;
    }

    /// <summary>
    /// Treats the points as a ring: every consecutive pair, plus the wrap from the last point back
    /// to the first, must lie inside the connector domain. An empty line passes, and a one-point
    /// line tests a zero-length segment.
    /// </summary>
    private static bool AllPointPairsConnected(
        IReadOnlyList<AdaptiveWallVariableWidthPoint> line,
        List<List<ScaledPoint>> connectorDomain)
    {
        for (int i = 0; i < line.Count; ++i)
        {
            if (!ConnectorChecker.IsSegmentInside(
                    line[i].Location,
                    line[(i + 1) % line.Count].Location,
                    connectorDomain))
                return false;
        }

        return true;
    }

    /// <summary>
    /// Passes snapDistanceUM as the extension margin too, so the snap test and the closing bias
    /// share one value.
    /// </summary>
    public static List<AdaptiveWallTrack> StitchWallLinesReferenceCompatible(
        IEnumerable<AdaptiveWallTrack> sourceLines,
        long innerWallWidthUM,
        List<List<ScaledPoint>> connectorDomain,
        long snapDistanceUM = 10)
        => StitchWallLinesCore(
            sourceLines, innerWallWidthUM, connectorDomain, snapDistanceUM, snapDistanceUM);

    internal static List<AdaptiveWallTrack> StitchWallLinesCore(
        IEnumerable<AdaptiveWallTrack> sourceLines,
        long innerWallWidthUM,
        List<List<ScaledPoint>> connectorDomain,
        long snapDistanceUM = 10,
        long extensionMarginUM = 10)
    {
        StitchState state = default;
        EdgeCandidate candidate = default;
        state.Chains = connectorDomain;
        if (sourceLines is null)
            throw new ArgumentNullException(nameof(sourceLines));
        if (innerWallWidthUM <= 0)
            throw new ArgumentOutOfRangeException(nameof(innerWallWidthUM));
        if (snapDistanceUM < 0)
            throw new ArgumentOutOfRangeException(nameof(snapDistanceUM));
        // Rejects a null domain and one for which TrueAny returns false; the domain is read
        // through state.Chains, which was assigned just above.
        if (state.Chains is null || !state.Chains.TrueAny())
            throw new ArgumentException("A connector domain is required.", nameof(connectorDomain));

        // Tracks with null locations or fewer than two points are dropped; if none remain, the
        // result is an empty list.
        var source = sourceLines.Where(t => !(t.Locations is null || t.Locations.Count < 2)).ToList();
        if (source.Count == 0)
            return [];

        // Seed is the inner wall width minus one, floored at zero; a width of 400 gives 399, which
        // caps the closing gap and sets the minimum loop length.
        state.Seed = Math.Max(0, innerWallWidthUM - 1);
        var finished = new List<AdaptiveWallTrack>();
        // Only tracks that share inset index, gap-filling flag and region id can be joined.
        foreach (var propertyGroup in source.GroupBy(t => (t.InsetIndex, t.IsGapFilling, t.RegionId)))
        {
            TrackGroup group;
            group.Tracks = propertyGroup.ToList();
            var consumed = new bool[group.Tracks.Count];

            for (int startIndex = 0; startIndex < group.Tracks.Count; ++startIndex)
            {
                if (consumed[startIndex])
                    continue;

                var start = group.Tracks[startIndex];
                consumed[startIndex] = true;
                // Closed tracks pass through with only their metadata rebuilt, using the same
                // junction at both ends.
                if (start.IsClosed)
                {
                    finished.Add(start.WithArachneMetadata(
                        start.Locations,
                        true,
                        start.JunctionIndex,
                        start.JunctionIndex,
                        start.VariableWidthSegmentIndex));
                    continue;
                }

                var locations = start.Locations.ToList();
                var startJunction = start.JunctionIndex;
                var endJunction = start.EndJunctionIndex;
                var variableWidthIndices = new HashSet<int>();
                if (start.VariableWidthSegmentIndex >= 0)
                    variableWidthIndices.Add(start.VariableWidthSegmentIndex);

                long length = PointListLength.Measure(locations);
                bool closed = false;
                bool reversed = false;
                // Closing is favoured only while the start track and every track joined so far are
                // odd; joining an even partner clears it.
                bool preferClosing = start.IsOdd;

                // Pass 0 grows the chain from its tail. Pass 1 reverses the chain and swaps its
                // junctions, so the original head becomes the tail and grows from there; a chain
                // closed in pass 0 skips pass 1.
                for (int pass = 0; pass < 2 && !closed; ++pass)
                {
                    if (pass != 0)
                    {
                        locations.Reverse();
                        (startJunction, endJunction) = (endJunction, startJunction);
                        reversed = !reversed;
                    }

                    while (true)
                    {
                        // Each step resets the candidate to none found before scoring the closing
                        // option and then every partner.
                        candidate.Point = locations[^1].Location;
                        candidate.BestIndex = -1;
                        candidate.Distance = double.MaxValue;
                        candidate.IsBoundary = false;
                        candidate.Id = long.MaxValue;
                        candidate.IsFlagged = false;

                        long closingDistance = Geom.Distance(candidate.Point, locations[0].Location);
                        // Closing needs more than two points, a gap no larger than Seed, a length
                        // plus gap of at least three Seed, and a gap that is zero or inside the
                        // domain. With Seed 399, a gap of 100 closes only when length is at least
                        // 1097.
                        if (locations.Count > 2 &&
                            closingDistance <= state.Seed &&
                            length + closingDistance >= 3 * state.Seed &&
                            (closingDistance == 0 ||
                             ConnectorChecker.IsSegmentInside(candidate.Point, locations[0].Location, state.Chains)))
                        {
                            candidate.Id = closingDistance;
                            // With a gap of 100 and a margin of 10, the closing score is 90 when
                            // closing is preferred and 110 otherwise.
                            candidate.Distance = closingDistance + (preferClosing ? -extensionMarginUM : extensionMarginUM);
                            candidate.IsFlagged = true;
                        }

                        for (int candidateIndex = 0; candidateIndex < group.Tracks.Count; ++candidateIndex)
                        {
                            if (consumed[candidateIndex] || group.Tracks[candidateIndex].IsClosed)
                                continue;

                            // An odd start offers each partner in both orientations; otherwise
                            // only one orientation is offered, chosen by the pass.
                            if (start.IsOdd)
                            {
                                ConsiderStitchCandidate(candidateIndex, false, ref state, ref group, ref candidate);
                                ConsiderStitchCandidate(candidateIndex, true, ref state, ref group, ref candidate);
                            }
                            else
                            {
                                ConsiderStitchCandidate(candidateIndex, pass != 0, ref state, ref group, ref candidate);
                            }
                        }

                        // If the closing flag is still set after the scan, the chain closes and no
                        // partner is appended.
                        if (candidate.IsFlagged)
                        {
                            closed = true;
                            break;
                        }

                        // With neither a partner nor a closing, this pass ends.
                        if (candidate.BestIndex < 0)
                            break;

                        var partnerTrack = group.Tracks[candidate.BestIndex];
                        var oriented = partnerTrack.Locations.ToList();
                        var orientedStartJunction = partnerTrack.JunctionIndex;
                        var orientedEndJunction = partnerTrack.EndJunctionIndex;
                        // IsBoundary means the partner is joined reversed, so its points and
                        // junctions are flipped before appending.
                        if (candidate.IsBoundary)
                        {
                            oriented.Reverse();
                            (orientedStartJunction, orientedEndJunction) =
                                (orientedEndJunction, orientedStartJunction);
                        }

                        // The partner's first point is skipped when candidate.Id is below
                        // snapDistanceUM, and any point equal to the current tail is skipped;
                        // length grows by each added segment.
                        for (int i = candidate.Id < snapDistanceUM ? 1 : 0; i < oriented.Count; ++i)
                        {
                            if (locations[^1].Location == oriented[i].Location)
                                continue;

                            length += Geom.Distance(locations[^1].Location, oriented[i].Location);
                            locations.Add(oriented[i]);
                        }

                        consumed[candidate.BestIndex] = true;
                        // The partner's far junction becomes the chain's end junction.
                        endJunction = orientedEndJunction;
                        preferClosing &= !partnerTrack.IsOdd;
                        if (partnerTrack.VariableWidthSegmentIndex < 0)
                            continue;

                        variableWidthIndices.Add(partnerTrack.VariableWidthSegmentIndex);
                    }
                }

                // Restores the start track's direction for closed chains and for chains from even
                // starts; an open chain from an odd start that reached pass 1 keeps the reversed
                // order.
                if (reversed && (closed || !start.IsOdd))
                {
                    locations.Reverse();
                    (startJunction, endJunction) = (endJunction, startJunction);
                }

                // Walks backwards so removals do not shift indices still to be checked, dropping
                // consecutive duplicate points.
                for (int i = locations.Count - 1; i > 0; --i)
                {
                    if (locations[i - 1].Location == locations[i].Location)
                        locations.RemoveAt(i);
                }

                // A closed loop does not repeat its first point at the end.
                if (closed && locations.Count > 1 &&
                    locations[0].Location == locations[^1].Location)
                {
                    locations.RemoveAt(locations.Count - 1);
                }

                // Fewer than three points cannot form a loop, so the chain is emitted as open.
                if (closed && locations.Count < 3)
                    closed = false;

                if (closed)
                    endJunction = startJunction;

                // Other properties come from the start track; the variable-width index is kept
                // only when exactly one distinct index was gathered, otherwise it is -1.
                finished.Add(start.WithArachneMetadata(
                    locations,
                    closed,
                    startJunction,
                    endJunction,
                    variableWidthIndices.Count == 1 ? variableWidthIndices.First() : -1));
            }
        }

        return finished;
    }

        /// <summary>
        /// Forwards with a default stitch distance of 5 and fixed null, null, true for the
        /// remaining parameters.
        /// </summary>
        public static List<AdaptiveWallTrack> StitchWallSpans(
        IEnumerable<AdaptiveWallTrackSpan> sourceSpans,
        long stitchDistanceUM = 5)
        => StitchWallSpans(sourceSpans, stitchDistanceUM, null, null, true);

    private static List<AdaptiveWallTrack> BuildTracksFromSpans(
        int connectedComponentIndex,
        IReadOnlyList<AdaptiveWallTrackSpan> component,
        AdaptiveWallSkeletalGraph skeleton)
    {
        PairListIndex index = default;
        TrackOutput output = default;
        output.TrackList = new List<AdaptiveWallTrack>();
        // The EdgeIndex key is always null, so spans are split only by inset, gap-filling flag and
        // line junction id.
        foreach (var propertyGroup in component.GroupBy(track =>
                     (track.InsetIndex, track.IsGapFilling, track.LineJunctionId, EdgeIndex: (int?)null)))
        {
            index.Spans = propertyGroup.ToList();
            // EdgesByNode maps each junction id to the span endpoints registered there.
            index.EdgesByNode = new Dictionary<int, List<(int TrackIndex, bool AtStart)>>();
            for (int i = 0; i < index.Spans.Count; ++i)
            {
                RegisterSpanEndpoint(index.Spans[i].StartJunctionId, i, true, ref index);
                RegisterSpanEndpoint(index.Spans[i].EndJunctionId, i, false, ref index);
            }

            index.Consumed = new bool[index.Spans.Count];
            // A junction with a single registered endpoint is where a chain cannot continue, so
            // chains start there first, in ascending junction id and span index order.
            foreach (var (junctionId, endpoints) in index.EdgesByNode
                         .Where(item => item.Value.Count == 1)
                         .OrderBy(item => item.Key))
            {
                foreach (var endpoint in endpoints.OrderBy(entry => entry.Item1))
                {
                    if (!index.Consumed[endpoint.Item1])
                        AppendSpanChain(endpoint.Item1, junctionId, ref output, ref index);
                }
            }

            // Any span the first loop did not reach starts its own chain from its start junction;
            // Consumed is shared through index, so spans already taken are skipped.
            for (int startTrackIndex = 0; startTrackIndex < index.Spans.Count; ++startTrackIndex)
            {
                if (!index.Consumed[startTrackIndex])
                    AppendSpanChain(
                        startTrackIndex, index.Spans[startTrackIndex].StartJunctionId, ref output, ref index);
            }
        }

        return output.TrackList;
    }

    /// <summary>
    /// Null yields the other value, and two different values give null; (2, null) gives 2, and (2,
    /// 3) gives null.
    /// </summary>
    private static int? MergeOptionalInt(int? first, int? second)
    {
        if (first is null)
            return second;
        if (second is null)
            return first;
        if (first != second)
            return null;
        return first;
    }

    /// <summary>
    /// Returns first unless it is negative; second is returned as it is, even when it is also
    /// negative.
    /// </summary>
    private static int SelectValidIndex(int first, int second)
    {
        if (first < 0)
            return second;
        return first;
    }

    /// <summary>
    /// Unknown yields the other kind, and two different known kinds merge to Unknown.
    /// </summary>
    private static ConnectionKind MergeConnectionKind(
        ConnectionKind first,
        ConnectionKind second)
    {
        if (first == ConnectionKind.Unknown)
            return second;
        if (second == ConnectionKind.Unknown)
            return first;

        return first == second ? first : ConnectionKind.Unknown;
    }

    /// <summary>
    /// A negative value means unset; (3, -1) gives 3, and (3, 4) gives -1.
    /// </summary>
    private static int MergeValidInt(int first, int second)
    {
        if (first < 0)
            return second;
        if (second < 0)
            return first;
        return first == second ? first : -1;
    }

    /// <summary>
    /// Unknown yields the other value, and a conflict yields Unknown.
    /// </summary>
    private static DirectionKind MergeDirectionKind(
        DirectionKind first,
        DirectionKind second)
    {
        if (first == DirectionKind.Unknown)
            return second;
        if (second == DirectionKind.Unknown)
            return first;

        return first == second ? first : DirectionKind.Unknown;
    }

    /// <summary>
    /// Values within 0.25 of each other merge to the first; 1.0 and 1.2 give 1.0, while 1.0 and 1.3
    /// give null.
    /// </summary>
    private static double? MergeOptionalDistance(double? first, double? second)
    {
        if (first is null)
            return second;
        if (second is null)
            return first;

        if (Math.Abs(first.Value - second.Value) <= 0.25)
            return first;

        return null;
    }
}
