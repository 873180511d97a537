using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    public static partial class PolygonHelper
    {
        /// <summary>
        /// Collects the parameters along the first segment where it crosses or overlaps the second segment.
        /// </summary>
        /// <param name="l1s">Start of the first segment</param>
        /// <param name="l1e">End of the first segment</param>
        /// <param name="l2s">Start of the second segment</param>
        /// <param name="l2e">End of the second segment</param>
        /// <param name="divides">List the found parameters are added to</param>
        private static void CollectOverlapParameters(EdgeVertex l1s, EdgeVertex l1e, EdgeVertex l2s, EdgeVertex l2e, List<double> divides)
        {
            // Parametric form: first segment is l1s + t*qul2, second is l2s + u*qul1. The cross
            // product of the two directions is zero when they are parallel.
            var qul1 = Subtract(l2e, l2s);
            var qul2 = Subtract(l1e, l1s);
            var qul3 = Subtract(l2s, l1s);
            var denominator = Cross2(qul2, qul1);
            var offsetCross = Cross2(qul3, qul2);

            // Parallel or degenerate directions. The segments can only share points when they also
            // lie on one line, which means the offset is collinear too.
            if (System.Math.Abs(denominator) <= 1e-07)
            {
                if (System.Math.Abs(offsetCross) > 1e-07)
                {
                    return;
                }

                // Squared length of the first segment. If it is near zero the first segment is a
                // point and has no parameter range to project onto.
                var denominator2 = Dot(qul2, qul2);

                if (denominator2 <= 1e-07)
                {
                    return;
                }

                // Project both ends of the second segment onto the first segment's parameter. For
                // example, first segment (0,0)-(10,0) and second (4,0)-(14,0) give 0.4 and 1.4,
                // which are then limited to the range 0.4 to 1.
                var num = Dot(qul3, qul2);
                var t0 = num / denominator2;
                var num2 = Dot(Subtract(l2e, l1s), qul2) / denominator2;
                // Despite their names, min holds the upper end and max holds the lower end of the
                // shared range, each limited to the range 0 to 1.
                var min = System.Math.Min(1d, System.Math.Max(t0, num2));
                var max = System.Math.Max(0.0, System.Math.Min(t0, num2));

                if (min < -1e-07 || max > 1 + 1e-07)
                {
                    return;
                }

                // The projected ranges do not meet within the first segment, allowing 0.0001 of
                // slack.
                if (min < max - 0.0001)
                {
                    return;
                }

                // Both ends of the overlap are added, the lower one first. When the overlap is a
                // single touching point, the same value appears twice; NormalizeSamples removes
                // the duplicate later.
                divides.Add(ClampUnit(max));
                divides.Add(ClampUnit(min));
                return;
            }

            // tg is the parameter on the second segment and denominator3 is the parameter on the
            // first. Both must lie in the range 0 to 1 (with 1e-07 slack) for the segments to
            // cross.
            var tg = Cross2(qul3, qul2) / denominator;
            var denominator3 = Cross2(qul3, qul1) / denominator;

            if (denominator3 < -1e-07 || denominator3 > 1 + 1e-07)
            {
                return;
            }

            if (tg < -1e-07 || tg > 1 + 1e-07)
            {
                return;
            }

            // Only the first segment's parameter is recorded, clamped so that the slack cannot
            // push it outside the range 0 to 1.
            divides.Add(ClampUnit(denominator3));
        }

        /// <summary>
        /// Integrates segment paths of polygons if they are semantically a part of the same path.
        /// </summary>
        /// <param name="polygons"></param>
        private static void JoinOpenPathEnds(List<List<Segment>> polygons)
        {
            // Closes a loop that was split across the list wrap-around: when the last path ends
            // where the first path begins, the last path is placed in front of the first path and
            // its own entry is removed.
            if (polygons == null || polygons.Count < 2)
                return;

            var start = polygons[0];
            var end = polygons[^1];

            // With fewer than two paths or an empty end path there is nothing to join. A
            // one-element list would otherwise join its own path with itself.
            if (start.Count == 0 || end.Count == 0 || !end[^1].Finish().SameSemantically(start[0].Start()))
                return;

            // Path merge
            List<Segment> path = new List<Segment>();

            foreach (var p in end)
                path.Add(p);

            // Remove last one
            polygons.RemoveAt(polygons.Count - 1);

            // Set the path into the polygons
            polygons[0] = path;

            foreach (var p in start)
                polygons[0].Add(p);
        }

        /// <summary>
        /// Method for calculating if a point is inside any of a set of outlines.
        /// </summary>
        /// <param name="p">Point to test</param>
        /// <param name="outlines">Outlines to test, each a set of polygons</param>
        /// <returns>True if the point is inside one of the outlines, false if not</returns>
        private static bool IsPointInAnyOutline(EdgeVertex p, List<List<List<ScaledPoint>>> outlines)
        {
            if (outlines == null || outlines.Count == 0)
                return false;

            foreach (var outline in outlines)
            {
                if (outline == null || outline.Count == 0)
                    continue;
                if (IsPointInsidePolygons(p, outline))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Clamps the values to the range 0 to 1, sorts them and drops values that are nearly equal to the one before.
        /// </summary>
        /// <param name="polygonList"></param>
        /// <returns></returns>
        private static List<double> NormalizeSamples(List<double> polygonList)
        {
            // Clamping happens before sorting, so every value below 0 becomes 0 and collapses into
            // a single entry.
            var polyListMod = polygonList.Select(ClampUnit).OrderBy(eTs => eTs).ToList();
            var ret = new List<double>();

            foreach (var d in polyListMod)
            {
                switch (ret.Count)
                {
                    // Each value is compared with the last value kept, not the last value seen. A
                    // run of values spaced 0.00006 apart therefore keeps every second value.
                    case > 0 when System.Math.Abs(d - ret[^1]) <= 0.0001:
                        continue;
                }

                ret.Add(d);
            }

            return ret;
        }

        private static double ClampUnit(double d)
        {
            switch (d)
            {
                case < 0:
                    return 0;
                case > 1:
                    return 1;
                default:
                    return d;
            }
        }

        private static EdgeVertex Interpolate(EdgeVertex a, EdgeVertex b, double factor)
        {
            return new EdgeVertex(a.X + ((b.X - a.X) * factor), a.Y + ((b.Y - a.Y) * factor));
        }

        private static ScaledPoint ToScaledPoint(EdgeVertex p)
        {
            // Rounding away from zero keeps the rounding symmetric for negative coordinates: -2.5
            // becomes -3 and 2.5 becomes 3.
            return new ScaledPoint((long)System.Math.Round(p.X, MidpointRounding.AwayFromZero),
                (long)System.Math.Round(p.Y, MidpointRounding.AwayFromZero), 0);
        }

        private static EdgeVertex FromScaledPoint(ScaledPoint p)
        {
            return new EdgeVertex(p.X, p.Y);
        }

        private static EdgeVertex Subtract(EdgeVertex a, EdgeVertex b)
        {
            return new EdgeVertex(a.X - b.X, a.Y - b.Y);
        }

        private static double Dot(EdgeVertex a, EdgeVertex b)
        {
            return (a.X * b.X) + (a.Y * b.Y);
        }

        private static double Cross2(EdgeVertex a, EdgeVertex b)
        {
            return (a.X * b.Y) - (a.Y * b.X);
        }

        /// <summary>
        /// Method for calculating if a point is inside a set of polygons.
        /// </summary>
        /// <param name="p">Point to test if it's inside the polygon structure</param>
        /// <param name="polygonList">Polygons to test</param>
        /// <returns>True if the point is inside a polygon or on one of its edges, false if not</returns>
        private static bool IsPointInsidePolygons(EdgeVertex p, List<List<ScaledPoint>> polygonList)
        {
            // Even-odd rule across all polygons: a point inside a hole ring, which is itself
            // inside an outer ring, toggles twice and counts as outside.
            var inside = false;

            foreach (var polygon in polygonList)
            {
                // Rings with fewer than three points enclose no area and are skipped.
                if (polygon == null || polygon.Count < 3)
                    continue;
                // A point on any edge counts as inside right away, because the ray test below
                // gives an unreliable answer on boundaries.
                if (AnyEdgeContains(p, polygon))
                    return true;
                if (IsPointInPolygon(p, polygon))
                    inside = !inside;
            }

            return inside;
        }

        private static bool AnyEdgeContains(EdgeVertex p, List<ScaledPoint> polygon)
        {
            for (var i = 0; i < polygon.Count; i++)
            {
                var qul1 = FromScaledPoint(polygon[i]);
                var qul2 = FromScaledPoint(polygon[(i + 1) % polygon.Count]);
                if (IsPointOnSegment2(p, qul1, qul2))
                    return true;
            }

            return false;
        }

        private static bool IsPointOnSegment2(EdgeVertex p, EdgeVertex qul1, EdgeVertex qul2)
        {
            var direction = Subtract(qul2, qul1);
            var qul3 = Subtract(p, qul1);
            var qul4 = System.Math.Sqrt(Dot(direction, direction));
            // The collinearity tolerance grows with the edge length, because the cross product is
            // the distance times that length. Edges shorter than 1 use an absolute tolerance of
            // 1e-07.
            if (System.Math.Abs(Cross2(direction, qul3)) > (1e-07 * System.Math.Max(1, qul4)))
            {
                return false;
            }

            return p.X >= System.Math.Min(qul1.X, qul2.X) - 1e-07
                && p.X <= System.Math.Max(qul1.X, qul2.X) + 1e-07
                && p.Y >= System.Math.Min(qul1.Y, qul2.Y) - 1e-07
                && p.Y <= System.Math.Max(qul1.Y, qul2.Y) + 1e-07;
        }

        private static bool IsPointInPolygon(EdgeVertex p, List<ScaledPoint> polygon)
        {
            var count = polygon.Count;
            var inside = false;
            for (int i = 0, j = count - 1; i < count; j = i, i++)
            {
                var n1 = FromScaledPoint(polygon[i]);
                var n2 = FromScaledPoint(polygon[j]);
                // Half-open crossing rule: an edge counts only when exactly one end is strictly
                // above p.Y. This stops a vertex lying on the ray from being counted twice. It
                // also skips horizontal edges, so the division below never divides by zero.
                if ((n1.Y > p.Y) == (n2.Y > p.Y))
                {
                    continue;
                }

                var spaceX = ((n2.X - n1.X) * (p.Y - n1.Y) / (n2.Y - n1.Y)) + n1.X;
                // The ray goes toward +X. Only crossings strictly to the right of the point toggle
                // the state.
                if (p.X >= spaceX)
                {
                    continue;
                }

                inside = !inside;
            }

            return inside;
        }

        /// <summary>
        /// Connects polygons that can be connected. This partition polygons that should not be connected together.
        /// </summary>
        /// <param name="segmentPolygon">The polygon in question</param>
        /// <param name="distanceToConnect">The max distance between two segments, for these to be considered connected.</param>
        public static void ConnectSegmentPaths(this List<List<Segment>> segmentPolygon, long distanceToConnect = 0L)
        {
            for (int i = 0; i < segmentPolygon.Count; i++)
            {
                for (int j = i + 1; j < segmentPolygon.Count; j++)
                {
                    // Find origin point
                    var origin = segmentPolygon[i].First().Start();
                    var iFinish = segmentPolygon[i].Last().Finish();
                    var jStart = segmentPolygon[j].First().Start();
                    var jFinish = segmentPolygon[j].Last().Finish();

                    // The four cases are checked in order: j before i, j after i, j reversed
                    // before i, and i end to j end reversed. The matching endpoint of j is moved
                    // so that the joined path has no gap.
                    if (System.Math.Abs(origin.Distance(jFinish)) <= distanceToConnect)
                    {
                        if (!origin.SameSemantically(jFinish))
                            segmentPolygon[j][^1].FromTo(segmentPolygon[j][^1].Start(), segmentPolygon[i][0].Start());

                        segmentPolygon[i].InsertRange(0, segmentPolygon[j]);
                    }
                    else if (System.Math.Abs(jStart.Distance(iFinish)) <= distanceToConnect)
                    {
                        if (!iFinish.SameSemantically(jStart))
                            segmentPolygon[j][0].FromTo(segmentPolygon[i][^1].Finish(), segmentPolygon[j][0].Finish());

                        segmentPolygon[i].AddRange(segmentPolygon[j]);
                    }
                    else if (System.Math.Abs(origin.Distance(jStart)) <= distanceToConnect)
                    {
                        if (!origin.SameSemantically(jStart))
                            segmentPolygon[j][0].FromTo(segmentPolygon[i][0].Start(), segmentPolygon[j][0].Finish());

                        segmentPolygon[j].ReverseSegmentPath();
                        segmentPolygon[i].InsertRange(0, segmentPolygon[j]);
                    }
                    else
                    {
                        if (System.Math.Abs(iFinish.Distance(jFinish)) > distanceToConnect)
                            continue;

                        if (!iFinish.SameSemantically(jFinish))
                            segmentPolygon[j][^1].FromTo(segmentPolygon[j][^1].Start(), segmentPolygon[i][^1].Finish());

                        segmentPolygon[j].ReverseSegmentPath();
                        segmentPolygon[i].AddRange(segmentPolygon[j]);
                    }

                    segmentPolygon.RemoveAt(j);
                    // After a merge, path i has new ends. Setting j back to i makes the loop
                    // rescan every later path against it.
                    j = i;
                }
            }
        }

        /// <summary>
        /// Reverse a polygon path.
        /// </summary>
        /// <param name="polygon">polygon path to reverse</param>
        public static void ReverseSegmentPath(this List<Segment> polygon)
        {
            // The list order and each segment's direction must both be flipped, or the segments'
            // ends would no longer meet.
            polygon.Reverse();
            foreach (var polygonSegment in polygon)
            {
                var start = polygonSegment.Start();
                polygonSegment.FromTo(polygonSegment.Finish(), start);
            }
        }

        /// <summary>
        /// Removes segments that are too small, and scales them up on other segments to scale extrusion up to the correct amount.
        /// </summary>
        /// <param name="segmentPolygons">polygon structure</param>
        /// <param name="minSegmentLengthForMerge">the minimum required length of a segment</param>
        public static void ClearSmallSegments(this List<List<Segment>> segmentPolygons, int minSegmentLengthForMerge = 5)
        {
            // Finding and removing segments too small segments
            for (var i = segmentPolygons.Count - 1; i >= 0; i--)
            {
                for (var j = segmentPolygons[i].Count - 1; j >= 0; j--)
                {
                    // Zero-length segments carry no extrusion, so they are dropped without being
                    // merged.
                    if (segmentPolygons[i][j].Length() == 0)
                    {
                        segmentPolygons[i].RemoveAt(j);
                        continue;
                    }

                    if (segmentPolygons[i][j].Length() >= minSegmentLengthForMerge)
                        continue;

                    // If the segment is too small, look back to find a segment that the too small segment can be merged with. E.g. A B C D -> A + B = AB, AB + C = ABC, ABC + D = ABCD
                    var lengthCombined = segmentPolygons[i][j].Length();
                    var bakcSearch = j - 1;
                    bool merged = false;
                    while (bakcSearch >= 0)
                    {
                        lengthCombined += segmentPolygons[i][bakcSearch].Length();

                        if (lengthCombined < minSegmentLengthForMerge)
                        {
                            bakcSearch--;
                            continue;
                        }

                        merged = true;
                        var start = segmentPolygons[i][bakcSearch].Start();
                        var end = segmentPolygons[i][j].Finish();
                        var width = segmentPolygons[i][bakcSearch].Width();
                        var totalExtrusions = 0d;
                        var startSegment = bakcSearch;
                        var endSegment = j;

                        // Keep track of length
                        for (var k = startSegment; k <= endSegment; k++)
                        {
                            // Extrusion is kept as length times correction, so the new segment's
                            // correction is this total divided by its own length. For example,
                            // lengths 4 and 3 at correction 1, replaced by a segment of length 5,
                            // give a correction of 1.4.
                            totalExtrusions += (segmentPolygons[i][k].Length() * segmentPolygons[i][k].ExtrusionWidthCorrection);
                        }

                        // Remove all small segments, and the segment before.
                        for (var l = bakcSearch; l <= endSegment; l++)
                        {
                            segmentPolygons[i].RemoveAt(bakcSearch);
                        }

                        var segment = Segment.FromTo(start, end, 1, width, SegmentOverhangLevel.Top);

                        if (segment.Length() != 0)
                            segment.ExtrusionWidthCorrection = totalExtrusions / segment.Length();

                        // And make a new extruded segment
                        segmentPolygons[i].Insert(bakcSearch, segment);
                        // The merged segment sits at index bakcSearch. Scanning continues just
                        // below it, so the new segment is not checked again.
                        j = bakcSearch;
                        break;
                    }

                    // if merged, it already removed the segment
                    if (merged)
                        continue;

                    // If not, connect it to the one after it instead.
                    if (j == segmentPolygons[i].Count - 1)
                    {
                        // If we're at the last segment, remove the whole polygon.
                        segmentPolygons.RemoveAt(i);
                        break;
                    }

                    // Every segment up to j is folded into the next segment, which then starts at
                    // the path's first point and carries their summed extrusion.
                    var nextSegment = segmentPolygons[i][j + 1];
                    double totalExtrusion = nextSegment.Length() * nextSegment.ExtrusionWidthCorrection;

                    // Sum up total extrusion
                    for (var finalSearch = 0; finalSearch <= j; finalSearch++)
                    {
                        totalExtrusion += (segmentPolygons[i][finalSearch].Length() * segmentPolygons[i][finalSearch].ExtrusionWidthCorrection);
                    }

                    // Then remove the unused segments
                    nextSegment.FromTo(segmentPolygons[i][0].Start(), nextSegment.Finish());
                    if (nextSegment.Length() != 0)
                        nextSegment.ExtrusionWidthCorrection = totalExtrusion / nextSegment.Length();

                    segmentPolygons[i].RemoveRange(0,
                        j + 1); // Plus one because remove range is exclusive for last index.
                    // Leaves path i after folding. Segments after j+1 are not checked again on
                    // this call.
                    break;
                }
            }

            // Remove empty polygons
            segmentPolygons.RemoveEmptyPaths();
        }

        private static void RemoveEmptyPaths(this List<List<Segment>> a)
        {
            for (int i = a.Count - 1; i >= 0; i--)
            {
                if (a[i].Count == 0)
                {
                    a.RemoveAt(i);
                    continue;
                }
            }
        }

        public static (List<List<Segment>>, List<List<List<ScaledPoint>>>) FindThinLines(
            this List<List<Segment>> islandArea, long maxProximityDistance, long minProximityDistance, long tryingEWUM)
        {
            var polygonList = islandArea.Select(p => p.Points()).ToList();
            return polygonList.FindThinLines(maxProximityDistance, minProximityDistance, tryingEWUM);

        }
    }
}
