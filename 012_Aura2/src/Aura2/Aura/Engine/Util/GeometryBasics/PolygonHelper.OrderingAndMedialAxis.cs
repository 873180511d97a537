/*
 * Orders areas or extrusion paths into one travel chain by greedily joining nearby endpoints, and
 * builds medial-axis polylines with widths from a Voronoi diagram of an outline. Both ordering
 * methods push candidate joins onto a priority queue keyed by squared distance and then index.
 * They drop entries whose degree stamp is stale, refuse joins that would give a point a third link
 * or close a loop, and then walk the finished links from one end. The medial-axis path builds the
 * diagram, filters its twin edges, bins them into polylines, clamps their widths, and merges lines
 * that touch once narrow ones are removed.
 */
using Aura2.Aura.Engine.Util.GeometryBasics.BoostVoronoiLib;
using Aura2.Geometry;
using System.Numerics;

namespace Aura2.Aura.Engine.Util.GeometryBasics;

public static partial class PolygonHelper
{
    /// <summary>
    /// Orders the areas into a single chain that links their first points.
    /// </summary>
    public static List<List<List<ScaledPoint>>> OrderByReferencePointChain(List<List<List<ScaledPoint>>> areas)
    {
        // Null gives a new empty list and a single area gives a copy of the list, since one area
        // needs no ordering.
        if (areas is null || areas.Count < 2) return areas?.ToList() ?? new();

        // Each area is represented only by the first point of its first ring, so indices into p
        // are area indices.
        var p = areas.Select(a => a[0][0]).ToList();
        var graph = new ExtrusionGraph(p);
        // q and d both count joins per area: q drives rejections and picks the chain start, while
        // d stamps queue entries.
        var q = new int[p.Count];
        // Each area keeps a label here; a join writes the smaller label of the pair at the index
        // of the larger, and two areas with equal labels are not joined.
        var sorted = Enumerable.Range(0, p.Count).ToArray();
        var links = Enumerable.Range(0, p.Count).Select(_ => new List<int>()).ToArray();

        var d = new int[p.Count];

        // Entries are (lower index, higher index, degree of the enqueued point when pushed),
        // prioritised by squared distance with the indices breaking ties.
        var pq = new PriorityQueue<(int, int, int), (double, int, int)>();
        for (int i = 0; i < p.Count; ++i)
            Enqueue(i);

        int joined = 0;
        // A chain over n areas needs exactly n - 1 joins; if the queue runs out first, the loop
        // ends and the check below throws.
        while (joined < p.Count - 1)
        {
            if (!pq.TryDequeue(out var edge, out _)) break;
            // An entry whose stamp no longer matches the current count of its lower point is stale
            // and is dropped.
            if (edge.Item3 != d[edge.Item1]) continue;

            if (!CircularCanConnect(edge.Item1, edge.Item2))
            {
                // A rejected join re-queues candidates for its lower point so it can still find
                // another partner.
                Enqueue(edge.Item1);
                continue;
            }

            ++d[edge.Item1];
            ++d[edge.Item2];
            ++q[edge.Item1];
            ++q[edge.Item2];
            sorted[Math.Max(min(edge.Item1), min(edge.Item2))] = Math.Min(min(edge.Item1), min(edge.Item2));

            links[edge.Item1].Add(edge.Item2);
            links[edge.Item2].Add(edge.Item1);
            ++joined;

            // Both points re-queue with their new counts, because their older entries are now
            // stale.
            Enqueue(edge.Item1);
            Enqueue(edge.Item2);
        }

        if (joined != p.Count - 1) throw new InvalidOperationException("Logic shortcoming.");

        // With two areas, the single join (0, 1) leaves q as [1, 1], so the walk starts at 0,
        // moves to 1, and stops because links[1] holds only the previous area: the order is 0, 1.
        int startEdge = Enumerable.Range(0, q.Length).First(i => q[i] == 1);

        List<List<List<ScaledPoint>>> orderedAreas = new List<List<List<ScaledPoint>>>(areas.Count);

        int previous = -1;
        while (startEdge >= 0)
        {
            orderedAreas.Add(areas[startEdge]);
            // The -1 default ends the walk at the far end of the chain.
            var next = links[startEdge].FirstOrDefault(i => i != previous, -1);
            previous = startEdge;
            startEdge = next;
        }

        return orderedAreas;

        int min(int i) => sorted[i];

        bool CircularCanConnect(int i, int j)
        {
            // 2 polygons can only connect by an open segment.
            if ((i & 1) != 0) return false;

            // Not connectable if establishes cycle apart from last point.
            if (q[i] == 2 || q[j] == 2) return false;
            if (sorted[i] == sorted[j]) return false;

            return true;
        }

        double SquareDist(int i, int j) => (p[(i >> 1) * 2] - p[(j >> 1) * 2]).EstimatedSquareDistant();

        void Enqueue(int i)
        {
            // Odd indices enqueue nothing.
            if ((i & 1) != 0) return;

            // Candidates are i - 1, i + 1 (i ^ 1 equals i + 1 for even i) and an even index
            // derived from the next area with wrap-around; out-of-range ones are skipped.
            foreach (var j in new int[] { i - 1, i + 1, i ^ 1, (((i >> 1) + 1) % p.Count) * 2 })
            {
                if (j < 0 || j >= d.Length) continue;
                // A point already linked twice takes no more joins.
                if (d[j] > 1) continue;
                pq.Enqueue((Math.Min(i, j), Math.Max(i, j), d[i]), (SquareDist(Math.Min(i, j), Math.Max(i, j)), Math.Min(i, j), Math.Max(i, j)));
            }
        }
    }

    public static List<List<Segment>> OrderReferenceExtrusionPaths(List<List<Segment>> paths, ScaledPoint startNear)
    {
        // Remove irrelevant paths.
        var b = paths?.Where(i => i != null && i.Count > 0)?.ToList() ?? new();

        // Base conditions.
        if (b.Count == 0)
        {
            return [];
        }

        // Each path contributes its start at index 2k and its end at 2k + 1, so index / 2 is the
        // path and index ^ 1 is the other end of the same path.
        var p = new List<ScaledPoint>(b.Count * 2);
        foreach (var path in b)
        {
            p.Add(path[0].ScaledP1);
            p.Add(path[^1].ScaledP2);
        }

        if (b.Count == 1)
        {
            // A lone open path is reversed only when its end is strictly closer to startNear than
            // its start; a closed path keeps its direction.
            bool c = !b[0].IsClosedPath() && p[1].EstimatedSquareDistant(startNear) < p[0].EstimatedSquareDistant(startNear);

            return [b[0].ReverseIf(c)];
        }

        var graph = new ExtrusionGraph(p);
        // Each endpoint holds at most one partner, with -1 meaning none.
        var links = Enumerable.Repeat(-1, p.Count).ToArray();

        var degree = new int[p.Count];
        var visited = new bool[p.Count];
        // Union-find parents over path indices; joining merges two sets, and a later join inside
        // one set is refused because it would close a loop.
        var disjointUnion = Enumerable.Range(0, b.Count).ToArray();

        var pq = new PriorityQueue<(int, int, int), (double, int, int)>();

        // The endpoint nearest startNear starts the walk and is marked visited, so it never
        // enqueues joins and stays the chain's open end.
        var xp = graph.FindNearest(startNear, _ => true);
        visited[xp] = true;
        for (int i = 0; i < p.Count; ++i)
            if (i != xp) Enqueue(i);

        int joined = 0;
        for (; joined < b.Count - 1;)
        {
            if (!pq.TryDequeue(out var e, out _)) break;
            // Entries stamped with an out-of-date degree for their lower endpoint are skipped.
            if (e.Item3 != degree[e.Item1]) continue;

            if (!CircularCanConnect(e.Item1, e.Item2))
            {
                Enqueue(e.Item1);
                continue;
            }

            // Visited endpoints enqueue no further candidates.
            visited[e.Item1] = true;
            visited[e.Item2] = true;

            ++degree[e.Item1];
            ++degree[e.Item2];

            links[e.Item1] = e.Item2;
            links[e.Item2] = e.Item1;

            // Endpoint indices halve to path indices for the union.
            Link(e.Item1 / 2, e.Item2 / 2);

            ++joined;
        }

        if (joined != b.Count - 1)
        {
            throw new InvalidOperationException("Logic shortcoming.");
        }

        // Example with paths A and B joined at A's end and B's start (links[1] = 2): starting at
        // 0, A runs forward, other is 1, links[1] gives 2, B runs forward, and links[3] = -1 ends
        // the walk.
        var start = xp;
        var endPath = new List<List<Segment>>(b.Count);
        for (int other; start >= 0; start = links[other])
        {
            int i = start / 2;
            // Entering a path at its end point means it must run backwards; closed paths are never
            // reversed.
            bool reverse = (start & 1) != 0 && !b[i].IsClosedPath();
            other = start ^ 1;
            endPath.Add(b[i].ReverseIf(reverse));
        }

        // A count mismatch means the links did not reach every path.
        if (endPath.Count != b.Count)
        {
            throw new InvalidOperationException("Logic shortcoming.");
        }

        return endPath;

        bool CircularCanConnect(int i, int j)
        {
            // 2 polygons can only connect by an open segment.
            if ((i & 1) != 0) return false;

            // Not connectable if establishes cycle apart from last point.
            if (degree[i] == 2 || degree[j] == 2) 
                return false;

            if (Find(i >> 1) == Find(j >> 1)) 
                return false;

            // Both endpoints of the same path never join each other.
            if (i >> 1 == j >> 1) 
                return false;

            return true;
        }

        int Find(int i)
        {
            // Follows parent links up to the root, without path compression.
            while (disjointUnion[i] != i)
                i = disjointUnion[i];

            return i;
        }

        void Link(int i, int j)
        {
            int ri = Find(i);
            int rj = Find(j);
            // The larger root is attached to the smaller, so each root is the lowest path index in
            // its set.
            disjointUnion[Math.Max(ri, rj)] = Math.Min(ri, rj);
        }

        // Clearing the low bit measures between the start points of the two paths, whichever
        // endpoints are passed.
        double SquareDist(int i, int j) => p[i & ~1].EstimatedSquareDistant(p[j & ~1]);

        void Enqueue(int i)
        {
            // Only open connections are to be checked, as the closed connections will be satisfied.
            if ((i & 1) != 0) return;
            // Visited endpoints, including the walk's start, offer no joins.
            if (visited[i]) return;

            int focusPathAlt = i ^ 1;
            int focusPath = i >> 1;
            // Candidates are the previous path's end, this path's own end (i + 1 and i ^ 1
            // coincide), and the next path's start with wrap-around.
            foreach (var j in new int[] { i - 1, i + 1, focusPathAlt, ((focusPath + 1) % b.Count) << 1 })
            {
                if (j < 0 || j >= degree.Length) continue;

                // Closed points will be satisfied by the loop.
                if (degree[j] > 1) continue;
                pq.Enqueue((Math.Min(i, j), Math.Max(i, j), degree[i]), (SquareDist(Math.Min(i, j), Math.Max(i, j)), Math.Min(i, j), Math.Max(i, j)));
            }
        }
    }

    /// <summary>
    /// Generates the medial axis of the area as polylines with widths, built from a Voronoi diagram of its outline.
    /// </summary>
    public static List<PolylineWithWidth> GenerateClassicMedialAxis(List<List<ScaledPoint>> area, long minimumWidthUM, long maximumWidthUM, long nominalWidthUM) =>
        BuildMedialAxisPolylines(area, minimumWidthUM, maximumWidthUM, nominalWidthUM, 2, false, out var a);

    internal static List<PolylineWithWidth> BuildMedialAxisPolylines(List<List<ScaledPoint>> area,
            double minimumWidthUM, double maximumWidthUM, long minimumEdgeLengthUM,
            double tolerance, bool ignoreDisjointLines, out bool resultMaximaDisjointed)
    {
        // Stays false unless the small-cell removal below reports a disjoint result.
        resultMaximaDisjointed = false;

        // Tolerance is checked before the empty-area early return, while the width and length
        // arguments are checked only after it.
        if (!double.IsFinite(tolerance) || tolerance <= 0)
            throw new ArgumentOutOfRangeException(nameof(tolerance));

        if (!area.TrueAny())
            return new();

        if (minimumWidthUM < 0 || maximumWidthUM < minimumWidthUM)
            throw new ArgumentOutOfRangeException(nameof(minimumWidthUM));

        if (minimumEdgeLengthUM <= 0)
            throw new ArgumentOutOfRangeException(nameof(minimumEdgeLengthUM));

        using var builder = new BoostVoronoiLib.BoostVoronoi();
        builder.Build(area);
        builder.TestIntersections();

        if (ignoreDisjointLines)
        {
            // Only in this mode are narrow cells dropped, and the out flag reports what that
            // removal returned.
            resultMaximaDisjointed = builder.RemoveRestrictivelySmallCells(area, tolerance);
        }

        var structuredEdges = builder.Diagram.Edges;
        var grid = new PolygonGrid(structuredEdges, builder.PointMapping, builder.SegmentMapping);

        var goodEdges = SelectValidVoronoiEdges(structuredEdges, grid,
            minimumWidthUM, maximumWidthUM, tolerance);

        // Kept edges are binned into polylines, using minimumEdgeLengthUM and the tolerance.
        var polylines = BoostVoronoi.BinMaximaLines(goodEdges, minimumEdgeLengthUM, tolerance);

        foreach (var l in polylines)
        {
            var first = l.First;
            var last = l.Last;
            // A polyline whose first and last points coincide is a loop, so neither end counts as
            // free.
            if (first.HasValue && last.HasValue && first.Value == last.Value)
            {
                l.IsStartFree = false;
                l.IsEndFree = false;
            }
        }

        double maximumPolyWidth = polylines.Count != 0 ? polylines.Max(i => i.MaxWidth) : 0;

        foreach (var l in polylines)
        {
            // Widths are clamped against the outline and maximumWidthUM before the minimum-width
            // filter below.
            l.ClampWidths(area, maximumWidthUM, tolerance);
        }

        // Lines whose clamped maximum falls below the minimum width are removed; merging only
        // runs when something was removed.
        if (polylines.RemoveAll(x => x.MaxWidth < minimumWidthUM) > 0)
        {
            MergeOverlappingPolylines(polylines);
        }

        return polylines;
    }


    private static List<BoostVoronoiLib.Outputs.Edge> SelectValidVoronoiEdges(
        IReadOnlyList<BoostVoronoiLib.Outputs.Edge> edges, PolygonGrid grid,
        double minimumWidthUM, double maximumWidthUM, double tolerance)
    {
        // Edges come in twin pairs at i and i + 1, so an odd count cannot be split into pairs.
        if ((edges.Count & 1) != 0)
            throw new InvalidOperationException("Edge count should be even.");

        List<BoostVoronoiLib.Outputs.Edge> retained = new(edges.Count);
        for (int i = 0; i < edges.Count; i += 2)
        {
            var edge = edges[i];
            // Each pair must point at each other and carry its own position as MetadataIndex, or
            // the pairing assumed below would be wrong.
            if (edge is null || edge.MetadataIndex != i
                || edge.SibingPointer?.MetadataIndex != i + 1
                || !ReferenceEquals(edge.SibingPointer.SibingPointer, edge))
                throw new InvalidOperationException("Edge association state should be consistent with the alterations they underwent.");

            if (!edge.IsFinite())
                continue;

            if (!edge.IsPrimary())
                continue;

            // An edge survives when at least one endpoint lies inside the area's grid.
            if (!grid.IsInside(edge.Point0) && !grid.IsInside(edge.Point1))
                continue;

            if (!edge.IsLinear(minimumWidthUM, maximumWidthUM, tolerance))
                continue;

            // Both halves are kept so the output stays paired in even positions.
            retained.Add(edge);
            retained.Add(edge.SibingPointer);
        }

        return retained;
    }

    private static void MergeOverlappingPolylines(List<PolylineWithWidth> lines)
    {
        // Each line that is not free at both ends absorbs the lines that touch it.
        for (int i = 0; i < lines.Count; ++i)
        {
            var l1 = lines[i];
            if (l1.IsStartFree && l1.IsEndFree)
                continue;

            for (int j = i + 1; j < lines.Count; ++j)
            {
                var l2 = lines[j];

                var p1 = l1.First;
                var d1 = l1.Last;
                var p2 = l2.First;
                var d2 = l2.Last;
                if (p1 is null || d1 is null || p2 is null || d2 is null)
                    continue;

                // The cases orient the pair so that l1's last point equals l2's first before
                // appending.
                if (d1.Value == d2.Value)
                {
                    l2.Reverse();
                }
                else if (p1.Value == d2.Value)
                {
                    // Example: with l1 running A to B and l2 running C to A, reversing both gives
                    // B to A and A to C, which join as B, A, C.
                    l1.Reverse();
                    l2.Reverse();
                }
                else if (p1.Value == p2.Value)
                {
                    l1.Reverse();
                }
                else if (!d1.Value.Equals(p2.Value))
                {
                    continue;
                }

                l1.AppendBack(l2);
                // The merged line's end is now l2's end, so it takes l2's end-free flag.
                l1.IsEndFree = l2.IsEndFree;
                lines.RemoveAt(j);
                // Resetting j to i makes the loop's increment rescan from i + 1, because l1's last
                // point has changed.
                j = i;
            }
        }
    }

}
