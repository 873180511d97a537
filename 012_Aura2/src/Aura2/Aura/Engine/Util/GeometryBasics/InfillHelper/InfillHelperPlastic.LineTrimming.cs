/*
 * Trims, links and extends paths between neighbouring boundary edges for infill, and carries the
 * plain geometry these steps rest on. TrimInfillLines walks each edge with its successor, wrapping
 * at the end of the list. It samples the path between the two edges, measures how much of each
 * span lies near existing infill segments, and stores the covered lengths at both ends.
 * HasCrossingNeighbor, LinkSharedEdges and TryExtendPath act on the same edges and record results
 * in dictionaries keyed by each edge's key. The remaining methods do segment-distance overlap,
 * interval clipping, polyline cutting and interpolation, segment building and de-duplication.
 */
using System;
using System.Collections.Generic;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;

public partial class InfillHelperPlastic
{
    /// <summary>
    ///  Trim lines which are close to each other
    /// </summary>
    /// <param name="context"></param>
    /// <param name="edges"></param>
    /// <param name="infillLines"></param>
    /// <param name="minDistance"></param>
    private static void TrimInfillLines(
        ClipContext                  context,
        IReadOnlyList<BoundaryEdge>  edges,
        InfillLines                  infillLines,
        double                       minDistance)
    {
        // Returns at once, leaving every edge unchanged, when the validator call on the infill
        // lines is true.
        if (InfillValidator.cgay(infillLines)) return;

        // One list serves every span: it goes to the writer call on each pass and is read back
        // right after, so its contents come from that call.
        var segments = new List<LineSegment>();
        
        // The writer gets the squared distance, while the overlap test below gets minDistance
        // itself.
        var minDistanceSquared = minDistance * minDistance;

        // Passed by ref to the overlap test on every call, so they keep earlier values; they are
        // only read after a call that returns true.
        double localMinOffset = 0.0, localMaxOffset = 0.0;

        for (var i = 0; i < edges.Count; i++)
        {
            var edge1 = edges[i];
            // The modulo pairs the last edge with the first; with a single edge, edge2 is edge1.
            var edge2 = edges[(i + 1) % edges.Count];

            // A single edge has no other edge to measure to, so its length is taken from the
            // context.
            var length = edges.Count == 1
                ? ExtentProvider.cgas(context)
                : DistanceCalculator.cfzi(context, EdgePointReader.cfzg(edge1), EdgePointReader.cfzg(edge2));

            // Written as a negation, so zero and negative lengths are skipped but a NaN length
            // still goes on.
            if (!(length <= 0.0))
            {
                var interpolations = edges.Count == 1
                    ? PathFactory3.cgbe(context, EdgeCoordinateReader.cgba(edge1))
                    : ScanlineBuilder.cgbc(context, EdgePointReader.cfzg(edge1), EdgePointReader.cfzg(edge2), EdgeCoordinateReader.cgba(edge1), EdgeCoordinateReader.cgba(edge2));

                // Running length of the spans handled so far, which turns offsets within a span
                // into offsets along the whole path.
                var relativeStartOffset = 0.0;

                // The infinities mean no overlap has been found yet; they stay so when no segment
                // passes the test, and the check after the loop relies on that.
                var minTruncational = double.PositiveInfinity;
                var maxTruncational = double.NegativeInfinity;

                for (var idx = 1; idx < interpolations.Count; idx++)
                {
                    var lastPoint = interpolations[idx - 1];
                    var point = interpolations[idx];

                    var localStartOffset = ProjectionCalculator2.cgbg(lastPoint, point);

                    // Skipped spans do not advance relativeStartOffset, because the continue comes
                    // before the addition at the loop end.
                    if (localStartOffset <= 0.0) continue;

                    var bounds = DirectionCalculator.cgbi(lastPoint, point);
                    InfillLineWriter.cgbk(infillLines, bounds, minDistanceSquared, segments);

                    foreach (var segment in segments)
                    {
                        var current = segment;

                        if (!SegmentOverlapTester.cgbq(
                                lastPoint,
                                point,
                                SegmentStartReader.cgbm(ref current),
                                SegmentEndReader.cgbo(ref current),
                                minDistance,
                                ref localMinOffset,
                                ref localMaxOffset))
                            continue;

                        // Example: with spans of 10 and 5, an overlap at local 2 to 4 in the
                        // second span becomes 12 to 14 along the path.
                        minTruncational = Math.Min(minTruncational, relativeStartOffset + localMinOffset);
                        maxTruncational = Math.Max(maxTruncational, relativeStartOffset + localMaxOffset);
                    }

                    relativeStartOffset += localStartOffset;
                }

                // Extents are written only when at least one segment overlapped.
                if (double.IsFinite(minTruncational))
                {
                    // Example: length 20, min 3, max 15 gives edge1 an extent of 3 and edge2 an
                    // extent of 20 − 15 = 5; a max beyond the length clamps to 0.
                    ExtentSetter.cgbs(edge1, Math.Max(0.0, minTruncational));
                    ExtentUpdater.cgbu(edge2, Math.Max(0.0, length - maxTruncational));
                }
            }
        }
    }

    /// <summary>
    /// Checks whether a neighbouring edge in another cell can be linked
    /// </summary>
    /// <param name="context"></param>
    /// <param name="edge"></param>
    /// <param name="nextDistance"></param>
    /// <param name="previousDistance"></param>
    /// <param name="maxDistance"></param>
    /// <param name="ranges"></param>
    /// <param name="processInformation"></param>
    /// <returns></returns>
    private static bool HasCrossingNeighbor(
        ClipContext                    context,
        BoundaryEdge                   edge,
        double                         nextDistance,
        double                         previousDistance,
        double                         maxDistance,
        IndexRange                     ranges,
        IDictionary<AreaPathKey, AnchorSet> processInformation)
    {
        // Tries the nearer side first; on a tie the next edge goes first.
        var nextFirst = nextDistance <= previousDistance;

        for (var idx = 0; idx < 2; idx++)
        {
            var useNext = idx == 0 ? nextFirst : !nextFirst;

            var distance = useNext ? nextDistance : previousDistance;

            // Infinite and NaN distances are skipped, and a distance equal to maxDistance still
            // counts.
            if (double.IsFinite(distance) && !(distance > maxDistance))
            {
                var neighbor = useNext
                    ? NextEdgeFinder.cgag(edge)
                    : PreviousEdgeFinder.cfzc(edge);

                var key = EdgeKeyFactory.cfzu(edge);
                // The key is held in a local because the hasher takes it by ref; the same variable
                // is then reused for the neighbor.
                var cell = GridCellIndexer.cfzy(ranges, EdgeKeyHasher.cfzw(ref key));

                key = EdgeKeyFactory.cfzu(neighbor);

                // The linker is only tried when the neighbor hashes to a different cell. The first
                // success returns true, so the second side is not tried.
                if (cell != GridCellIndexer.cfzy(ranges, EdgeKeyHasher.cfzw(ref key)) &&
                    NeighborLinker.cgaa(context, edge, neighbor, useNext, ranges, processInformation))
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Link two edges by the path between them
    /// </summary>
    /// <param name="context"></param>
    /// <param name="edge1"></param>
    /// <param name="edge2"></param>
    /// <param name="isEdge2Start"></param>
    /// <param name="ranges"></param>
    /// <param name="previousInfillLines"></param>
    /// <returns></returns>
    private static bool LinkSharedEdges(
        ClipContext                    context,
        BoundaryEdge                   edge1,
        BoundaryEdge                   edge2,
        bool                           isEdge2Start,
        IndexRange                     ranges,
        IDictionary<AreaPathKey, AnchorSet> previousInfillLines)
    {
        // isEdge2Start flips the order so the path is built from edge2 to edge1 instead of edge1
        // to edge2.
        var startEdge = isEdge2Start ? edge2 : edge1;
        var endEdge   = isEdge2Start ? edge1 : edge2;

        var infillLines = ScanlineBuilder.cgbc(
            context,
            EdgePointReader.cfzg(startEdge),
            EdgePointReader.cfzg(endEdge),
            EdgeCoordinateReader.cgba(startEdge),
            EdgeCoordinateReader.cgba(endEdge));

        // Fewer than two points give no path, and nothing is written or marked.
        if (infillLines.Count < 2)
        {
            return false;
        }

        var connectedFlats = EdgeStateFactory.cgbw(
            EdgeKeyFactory.cfzu(startEdge),
            EdgeKeyFactory.cfzu(endEdge),
            infillLines);

        // Register the link for both edges
        previousInfillLines[EdgeKeyFactory.cfzu(startEdge)] = connectedFlats;
        // The same object is stored under both keys, replacing any entry either edge had before.
        previousInfillLines[EdgeKeyFactory.cfzu(endEdge)]   = connectedFlats;

        // These calls come after the dictionary entries and only on success, so a failed link
        // leaves both edges untouched.
        EdgeRemover.cgby(startEdge);
        EdgeMarker.cgca(endEdge);

        var startKey  = EdgeKeyFactory.cfzu(startEdge);
        var startHash = EdgeKeyHasher.cfzw(ref startKey);
        var endKey    = EdgeKeyFactory.cfzu(endEdge);
        // Writes to the range structure using the hashes of the two linked edges.
        GridCellWriter.cgcc(ranges, startHash, EdgeKeyHasher.cfzw(ref endKey));

        return true;
    }

    /// <summary>
    /// Extend the path of an edge along the contour
    /// </summary>
    /// <param name="context"></param>
    /// <param name="edge"></param>
    /// <param name="forward"></param>
    /// <param name="maxReach"></param>
    /// <param name="minDistance"></param>
    /// <param name="processInfo"></param>
    /// <returns></returns>
    private static bool TryExtendPath(
        ClipContext                    context,
        BoundaryEdge                   edge,
        bool                           forward,
        double                         maxReach,
        double                         minDistance,
        IDictionary<AreaPathKey, List<ScaledPoint>> processInfo)
    {
        // Each edge is extended at most once per dictionary: an existing entry, or a true type
        // check, stops it before any change.
        if (EdgeTypeChecker.cfzq(edge) ||
            processInfo.ContainsKey(EdgeKeyFactory.cfzu(edge)))
            return false;

        // The edge length read depends on the direction.
        var edgeLength = forward
            ? EdgeLengthReader.cgak(edge)
            : AlternateEdgeLengthReader.cgam(edge);

        var neighbor = forward
            ? NextEdgeFinder.cgag(edge)
            : PreviousEdgeFinder.cfzc(edge);

        // The point order swaps with the direction, so the distance is always measured from the
        // neighbor's side toward the edge's side.
        var connectionLength = forward
            ? DistanceCalculator.cfzi(context, EdgePointReader.cfzg(neighbor), EdgePointReader.cfzg(edge))
            : DistanceCalculator.cfzi(context, EdgePointReader.cfzg(edge), EdgePointReader.cfzg(neighbor));

        // When the edge is its own neighbor, the length comes from the context instead of a zero
        // distance.
        if (ReferenceEquals(neighbor, edge))
        {
            connectionLength = ExtentProvider.cgas(context);
        }

        // Find the shortest line to determine the maximum reach
        var reach = Math.Min(
            maxReach,
            Math.Min(
                edgeLength,
                Math.Max(0.0, connectionLength - minDistance)));

        // Flagging, marking and the neighbor's extent happen before the reach check. A false
        // return from here on still leaves the edge and its neighbor changed.
        EdgeFlagSetter.cgce(edge, true);

        if (forward)
        {
            EdgeMarker.cgca(edge);
            // Example: maxReach 5, edgeLength 8, connection 6, minDistance 2 gives reach min(5, 8,
            // 4) = 4, so the neighbor's extent becomes 6 − 4 = 2.
            ExtentSetter.cgbs(neighbor, Math.Max(0.0, connectionLength - reach));
        }
        else
        {
            EdgeRemover.cgby(edge);
            ExtentUpdater.cgbu(neighbor, Math.Max(0.0, connectionLength - reach));
        }

        if (reach <= 0.0)
        {
            return false;
        }

        // Going forward, the path runs from the offset point to the edge's point; going backward,
        // it runs from the edge's point to the offset point.
        var start = forward
            ? PointOffsetter.cgcg(context, EdgePointReader.cfzg(edge), reach)
            : EdgePointReader.cfzg(edge);

        var end = forward
            ? EdgePointReader.cfzg(edge)
            : ReversePointOffsetter.cgci(context, EdgePointReader.cfzg(edge), reach);

        var truncatedInfillLine = ScanlineBuilder.cgbc(
            context,
            start,
            end,
            forward ? PointSideCalculator.cgck(context, start) : EdgeCoordinateReader.cgba(edge),
            forward ? EdgeCoordinateReader.cgba(edge) : PointSideCalculator.cgck(context, end));

        // Too short a path returns false without a dictionary entry, although the edge was already
        // flagged above.
        if (truncatedInfillLine.Count < 2)
        {
            return false;
        }

        // Stored only on success; this entry is what later calls check at the top.
        processInfo[EdgeKeyFactory.cfzu(edge)] = truncatedInfillLine; // Store the result information

        return true;
    }

    /// <summary>
    /// Gets the minimum and maximum offsets along a segment that lie within the distance of another segment
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="otherStart"></param>
    /// <param name="otherEnd"></param>
    /// <param name="distance"></param>
    /// <param name="minOffset"></param>
    /// <param name="maxOffset"></param>
    /// <returns></returns>
    private static bool ComputeSegmentOverlap(
        ScaledPoint start,
        ScaledPoint end,
        ScaledPoint otherStart,
        ScaledPoint otherEnd,
        double      distance,
        out double  minOffset,
        out double  maxOffset)
    {
        // Zeroed first, so every false return leaves both outputs at 0.
        minOffset = 0.0;
        maxOffset = 0.0;

        double deltaX = end.X - start.X;
        double deltaY = end.Y - start.Y;
        double length = Math.Sqrt(deltaX * deltaX + deltaY * deltaY);

        // A zero-length segment or a non-positive distance cannot overlap.
        if (length <= 0.0) return false;
        if (distance <= 0.0) return false;

        // Parameters run from 0 at start to 1 at end; the hits found below are merged by min and
        // max.
        double minParameter = double.PositiveInfinity;
        double maxParameter = double.NegativeInfinity;

        // Circles of the given radius around both endpoints of the other segment.
        RangeIntersector.cgcm(start, deltaX, deltaY, otherStart, distance, ref minParameter, ref maxParameter);
        RangeIntersector.cgcm(start, deltaX, deltaY, otherEnd, distance, ref minParameter, ref maxParameter);

        double otherX = otherEnd.X - otherStart.X;
        double otherY = otherEnd.Y - otherStart.Y;
        double otherLength = Math.Sqrt(otherX * otherX + otherY * otherY);

        // The band along the other segment is only used when it has length. Together with the two
        // circles it forms a capsule around that segment.
        if (otherLength > 0.0)
        {
            double directionX = otherX / otherLength;
            double directionY = otherY / otherLength;
            double normalX = -directionY;
            double normalY = directionX;

            double relativeToX = start.X - otherStart.X;
            double relativeToY = start.Y - otherStart.Y;

            // along/across are the start's coordinates in the other segment's frame; the Step
            // values are how much they change as the parameter goes from 0 to 1.
            double along = relativeToX * directionX + relativeToY * directionY;
            double alongStep = deltaX * directionX + deltaY * directionY;
            double across = relativeToX * normalX + relativeToY * normalY;
            double acrossStep = deltaX * normalX + deltaY * normalY;

            // Limits the band result to this segment's own parameter range.
            double low = 0.0;
            double high = 1.0;

            if (RangeSolver.cgco(ref low, ref high, along, alongStep, 0.0, otherLength) &&
                RangeSolver.cgco(ref low, ref high, across, acrossStep, -distance, distance))
            {
                minParameter = Math.Min(minParameter, low);
                maxParameter = Math.Max(maxParameter, high);
            }
        }

        // Neither circle nor band was hit.
        if (minParameter > maxParameter) return false;

        // Example: length 10 and parameters 0.2 to 0.5 give offsets 2 to 5.
        minOffset = Math.Clamp(minParameter, 0.0, 1.0) * length;
        maxOffset = Math.Clamp(maxParameter, 0.0, 1.0) * length;

        return minOffset <= maxOffset;
    }

    /// <summary>
    /// Widens the parameter range by the part of the segment inside the circle
    /// </summary>
    /// <param name="start"></param>
    /// <param name="deltaX"></param>
    /// <param name="deltaY"></param>
    /// <param name="center"></param>
    /// <param name="radius"></param>
    /// <param name="minimum"></param>
    /// <param name="maximum"></param>
    private static void NarrowIntervalByCircle(ScaledPoint start, double deltaX, double deltaY, ScaledPoint center, double radius, ref double minimum, ref double maximum)
    {
        // Solves |start + t·delta − center|² = radius² as a quadratic in t, with num5, num3 and
        // num4 as its three coefficients.
        double relativeToX = start.X - center.X;
        double relativeToY = start.Y - center.Y;

        var num3 = 2.0 * (relativeToX * deltaX + relativeToY * deltaY);
        var num4 = relativeToX * relativeToX + relativeToY * relativeToY - radius * radius;
        var num5 = deltaX * deltaX + deltaY * deltaY;

        var num6 = num3 * num3 - 4.0 * num5 * num4;

        // A zero-length delta leaves the range unchanged.
        if (num5 <= 0.0)
        {
            return;
        }

        // No real root means the line misses the circle.
        if (num6 < 0.0)
        {
            return;
        }
        var num7 = Math.Sqrt(num6);
        // Roots are clamped to 0 and 1. Example: start (0,0), delta (10,0), center (5,0), radius 2
        // gives the roots 0.3 and 0.7.
        var num9 = Math.Max(0.0, (-num3 - num7) / (2.0 * num5));
        var num8 = Math.Min(1.0, (-num3 + num7) / (2.0 * num5));

        if (num9 > num8)
        {
            return;
        }

        // Takes min and max, so the range is widened to include this hit.
        minimum = Math.Min(minimum, num9);
        maximum = Math.Max(maximum, num8);
    }

    /// <summary>
    /// Clips the parameter range to the part where the value stays between the bounds
    /// </summary>
    /// <param name="minimum"></param>
    /// <param name="maximum"></param>
    /// <param name="start"></param>
    /// <param name="step"></param>
    /// <param name="lower"></param>
    /// <param name="upper"></param>
    /// <returns></returns>
    private static bool ClipParameterInterval(ref double minimum, ref double maximum, double start, double step, double lower, double upper)
    {
        // Near-zero step means the value hardly changes with the parameter, so it passes only if
        // start is within the bounds; the range is left as it is.
        if (Math.Abs(step) <= ConstantProvider.NumericConstants(117))
        {
            if (start >= lower) return start <= upper;

            return false;
        }

        // Parameters where the value reaches each bound; a negative step reverses them. Example:
        // start 5, step −10, bounds 0 to 3 gives 0.5 and 0.2, swapped to 0.2 to 0.5.
        var enter = (lower - start) / step;
        var exit = (upper - start) / step;

        if (enter > exit)
        {
            var swap = exit;
            exit = enter;
            enter = swap;
        }

        minimum = Math.Max(minimum, enter);
        maximum = Math.Min(maximum, exit);

        // False once the clipped range is empty; callers chain calls and stop on the first false.
        return minimum <= maximum;
    }

    /// <summary>
    /// Distance between two points
    /// </summary>
    /// <param name="point1"></param>
    /// <param name="point2"></param>
    /// <returns></returns>
    private static double Distance(ScaledPoint point1, ScaledPoint point2)
    {
        double deltaX = point2.X - point1.X;
        double deltaY = point2.Y - point1.Y;
        return Math.Sqrt(deltaX * deltaX + deltaY * deltaY);
    }

    /// <summary>
    /// Cuts the given lengths from the start and the end of a polyline
    /// </summary>
    /// <param name="points"></param>
    /// <param name="startLength"></param>
    /// <param name="endLength"></param>
    /// <returns></returns>
    private static List<ScaledPoint> ResamplePolylineByLength(IReadOnlyList<ScaledPoint> points, double startLength, double endLength)
    {
        // Fewer than two points have no length to cut.
        if (points.Count < 2)
        {
            return new List<ScaledPoint>();
        }

        var totalLength = 0.0;
        // lengths[0] stays 0 and lengths[i] is the length along the polyline up to point i,
        // measured in X and Y only.
        var lengths = new double[points.Count];

        for (var idx = 1; idx < points.Count; idx++)
        {
            double deltaX = points[idx].X - points[idx - 1].X;
            double deltaY = points[idx].Y - points[idx - 1].Y;
            totalLength += Math.Sqrt(deltaX * deltaX + deltaY * deltaY);
            lengths[idx] = totalLength;
        }

        var from = Math.Clamp(startLength, 0.0, totalLength);
        // to is never below from. Example: total 10, cut 3 and 4 keeps 3 to 6; cut 7 and 5 gives 7
        // to 7, and the result is empty.
        var to = Math.Clamp(totalLength - endLength, from, totalLength);

        if (to <= from)
        {
            return new List<ScaledPoint>();
        }

        var result = new List<ScaledPoint> { InterpolatedPointCalculator.cgcq(points, lengths, from) };

        // Only inner vertices strictly between the cut lengths are kept; both ends are
        // interpolated instead.
        for (var idx = 1; idx < points.Count - 1; idx++)
        {
            if (lengths[idx] > from && lengths[idx] < to)
            {
                result.Add(points[idx]);
            }
        }

        var last = InterpolatedPointCalculator.cgcq(points, lengths, to);

        // The end point is added only when the call comparing it with the current last point is
        // true.
        if (SingletonHolder1254.bwph(result[result.Count - 1], last))
        {
            result.Add(last);
        }

        return result;
    }

    /// <summary>
    /// Gets the point at the given length along a polyline
    /// </summary>
    /// <param name="points"></param>
    /// <param name="lengths"></param>
    /// <param name="length"></param>
    /// <returns></returns>
    private static ScaledPoint InterpolateAtLength(IReadOnlyList<ScaledPoint> points, IReadOnlyList<double> lengths, double length)
    {
        for (var idx = 1; idx < points.Count; idx++)
        {
            // Finds the first point whose length along the polyline reaches the target.
            if (length > lengths[idx]) continue;

            var previousLength = lengths[idx - 1];
            var segmentLength = lengths[idx] - previousLength;

            // A zero-length segment returns its end point and avoids dividing by zero.
            if (segmentLength <= 0.0)
            {
                return points[idx];
            }

            var ratio = (length - previousLength) / segmentLength;
            var previous = points[idx - 1];
            var current = points[idx];

            // Z uses the same ratio as X and Y. Rounding is away from zero, so 2.5 becomes 3, and
            // the checked context throws on a value that does not fit in a long.
            return checked(new ScaledPoint(
                (long)Math.Round(previous.X + (current.X - previous.X) * ratio, MidpointRounding.AwayFromZero),
                (long)Math.Round(previous.Y + (current.Y - previous.Y) * ratio, MidpointRounding.AwayFromZero),
                (long)Math.Round(previous.Z + (current.Z - previous.Z) * ratio, MidpointRounding.AwayFromZero)));
        }

        // Lengths beyond the total give the last point.
        return points[points.Count - 1];
    }

    /// <summary>
    /// Converts scaled points to line segments
    /// </summary>
    /// <param name="points"></param>
    /// <returns></returns>
    private static LineSegment[] BuildSegments(IReadOnlyList<ScaledPoint> points)
    {
        // Allocate a result array
        var result = new LineSegment[Math.Max(0, points.Count - 1)];

        // Allocate new segments
        for (var idx = 1; idx < points.Count; idx += 1)
        {
            // Joins consecutive points, so n points give n − 1 segments, and none for zero or one
            // point.
            result[idx - 1] = new LineSegment(points[idx - 1], points[idx]);
        }

        return result;
    }

    /// <summary>
    /// Combines the shortened polylines to infill lines
    /// </summary>
    /// <param name="points"></param>
    /// <param name="distance"></param>
    /// <returns></returns>
    private static InfillLines CollectSegments(IReadOnlyList<List<ScaledPoint>> points, double distance)
    {
        var processed = new List<LineSegment>();

        // Loop through the polylines
        foreach (var point in points)
        {
            // Null polylines are skipped.
            var polygon = point;

            if (polygon != null)
            {
                // The same distance is passed for both ends of each polyline.
                var mergedPoints = PolylineOffsetter.cgcs(polygon, distance, distance);

                processed.AddRange(SegmentBuilder.cgcu(mergedPoints));
            }
        }

        // All segments from all polylines go into one collection.
        return InfillLinesFactory.cgcw(processed);
    }

    /// <summary>
    /// Removes edges with the same key, keeping the last one
    /// </summary>
    /// <param name="edges"></param>
    private static void RemoveDuplicateEdges(List<BoundaryEdge> edges)
    {
        HashSet<AreaPathKey> keys = new HashSet<AreaPathKey>();

        // Walking backward keeps the last edge with each key, and a removal never shifts an index
        // not yet visited. Example: keys A, B, A become B, A.
        for (int i = edges.Count - 1; i >= 0; i--)
        {
            if (keys.Add(EdgeKeyFactory.cfzu(edges[i])) == false)
            {
                edges.RemoveAt(i);
            }
        }
    }
}
