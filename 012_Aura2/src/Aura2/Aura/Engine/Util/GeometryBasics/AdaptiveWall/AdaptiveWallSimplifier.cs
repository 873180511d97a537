/*
 * Reduces the vertex count of closed polygon islands and of variable-width wall tracks while
 * keeping their shape within fixed tolerances, returning new lists and leaving the inputs
 * unmodified. For contour islands, each ring is cut at its farthest-apart vertex pair and both
 * halves are thinned by recursive farthest-vertex retention. The result is accepted only if its
 * per-island counts match the source and XORSelfUnion against the source yields nothing. For wall
 * tracks, each track is cloned and its width points go through one forward sweep that drops close,
 * nearly collinear or low-deviation points, and may move the last kept point to a corner
 * intersection. Distances are compared as squares throughout, and the wall thresholds are scaled
 * by unitsPerMicron.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;

public static partial class AdaptiveWallSimplifier
{
    /// <summary>
    /// Tolerance for contour simplification; the contour path uses it without unitsPerMicron
    /// scaling and squares it before comparing it with squared distances.
    /// </summary>
    public const long ContourToleranceUM = 10;
    /// <summary>
    /// This and the next two wall thresholds are multiplied by unitsPerMicron and then squared,
    /// because every distance they meet is a squared distance; with unitsPerMicron 1 this limit
    /// becomes 250000.
    /// </summary>
    public const long MaximumShortSegmentLengthUM = 500;
    public const long MaximumPathDeviationUM = 25;
    public const long NearlyCollinearDeviationUM = 1;
    /// <summary>
    /// Default bound for ExtrusionAreaDeviation when the caller passes no maximum; unlike the
    /// length thresholds, it is compared without unit scaling.
    /// </summary>
    public const long MaximumExtrusionAreaDeviationUM2 = 2;
    /// <summary>
    /// Width points closer than this to the last kept point are dropped outright; with
    /// unitsPerMicron 1 the squared limit is 25, so a point 4 away (16) is dropped.
    /// </summary>
    private const long MinimumVertexSpacingUM = 5;

    /// <summary>
    /// Delegates entirely to TryRetainExteriorVertices in the other part of this partial class.
    /// </summary>
    public static bool TrySimplifyPlanningIsland(
        List<List<ScaledPoint>> source,
        out List<List<ScaledPoint>> simplified) =>
        TryRetainExteriorVertices(source, out simplified);

    public static bool TrySimplifyContourIsland(
        List<List<ScaledPoint>> source,
        out List<List<ScaledPoint>> simplified)
    {
        // On every failure path, simplified stays this empty list rather than holding a partial
        // result.
        simplified = new List<List<ScaledPoint>>();
        // A ring with fewer than three points cannot enclose area, so a single such ring rejects
        // the whole island.
        if (!source.TrueAny() || source.Any(component => component == null || component.Count < 3))
            return false;
        List<List<ScaledPoint>> approximated = new();
        foreach (List<ScaledPoint> component in source)
        {
            // The tolerance of 10 applies in the points' own units here, since nothing scales it
            // by units per micron.
            List<ScaledPoint> approx = SimplifyClosedContour(component, ContourToleranceUM);
            if (approx.Count < 3)
                return false;
            // Reversing restores the source ring's winding before the island split and the XOR
            // below.
            if (Aura2.Util.ClipperWrapper.Orientation(approx) != Aura2.Util.ClipperWrapper.Orientation(component))
                approx.Reverse();
            approximated.Add(approx);
        }
        // The sorted per-island counts from SplitIntoIslands must match exactly, so an
        // approximation that merges, splits or reshuffles islands is rejected.
        int[] sourceCounts = Aura2.Util.ClipperWrapper.SplitIntoIslands(source).Select(island => island.Count).OrderBy(count => count).ToArray();
        int[] approximatedCounts = Aura2.Util.ClipperWrapper.SplitIntoIslands(approximated).Select(island => island.Count).OrderBy(count => count).ToArray();
        if (!sourceCounts.SequenceEqual(approximatedCounts))
            return false;
        // Any result from the XOR of the approximation and the source means the simplified shape
        // differs from the source, and the approximation is rejected.
        if (Aura2.Util.ClipperWrapper.XORSelfUnion(new[] { approximated }, new[] { source }).TrueAny())
            return false;
        simplified = approximated;
        return true;
    }

    /// <summary>
    /// Returns true whenever the null and emptiness checks pass, even if every track is dropped.
    /// </summary>
    public static bool TrySimplifyWallLines(
        IReadOnlyList<AdaptiveWallTrack> sourceLines,
        List<List<ScaledPoint>> ownershipIsland,
        out List<AdaptiveWallTrack> simplifiedLines,
        long unitsPerMicron = 1,
        long? maximumExtrusionAreaDeviation = null)
    {
        simplifiedLines = new List<AdaptiveWallTrack>();
        // TrueAny on the island is compared with false, so an island that TrueAny reports as empty
        // rejects all tracks.
        if (sourceLines == null || ownershipIsland.TrueAny().Equals(false))
            return false;
        foreach (AdaptiveWallTrack sourceLine in sourceLines)
        {
            if (sourceLine == null)
                continue;

            // Working on a clone keeps the caller's track and its Width list unchanged.
            AdaptiveWallTrack simplifiedLine = Clone(sourceLine);
            SimplifyRetainedChain(simplifiedLine, unitsPerMicron, maximumExtrusionAreaDeviation);
            // A track whose width list is empty is left out of the result; short tracks at or
            // below the minimum vertex count pass through unchanged.
            if (simplifiedLine.Width.Count == 0)
                continue;
            simplifiedLines.Add(simplifiedLine);
        }
        return true;
    }

    // Splits a closed contour at its two farthest vertices and simplifies both sides as open chains.
    private static List<ScaledPoint> SimplifyClosedContour(
        List<ScaledPoint> contour,
        long tolerance)
    {
        // The caller treats this empty list as a failure, since it has fewer than three points.
        if (contour == null)
            return new List<ScaledPoint>();
        // A triangle has nothing to remove, and a non-positive tolerance disables simplification;
        // both cases return an unmodified copy.
        if (contour.Count <= 3 || tolerance <= 0)
            return new List<ScaledPoint>(contour);

        // Cutting at the farthest pair gives two chains with widely separated fixed endpoints,
        // which serve as the first reference segment for the open-chain thinning.
        var (bridgeStart, bridgeEnd) = FindMaximumSpanningBridge(contour);

        if (bridgeStart == bridgeEnd)
            return new List<ScaledPoint>(contour);

        // For a six-point ring cut at indices 1 and 4, this side is points 1, 2, 3, 4 and the
        // second side wraps as 4, 5, 0, 1.
        List<ScaledPoint> firstSide = ExtractChain(
            contour,
            bridgeStart,
            bridgeEnd);

        List<ScaledPoint> secondSide = ExtractChain(
            contour,
            bridgeEnd,
            bridgeStart);

        List<ScaledPoint> firstRetained = SimplifyOpenChain(
            firstSide,
            tolerance);

        List<ScaledPoint> secondRetained = SimplifyOpenChain(
            secondSide,
            tolerance);

        List<ScaledPoint> result = new(firstRetained);

        // The second side starts with bridgeEnd and ends with bridgeStart, both already in the
        // first side, so only its interior points are appended; the ring stays implicitly closed.
        for (int i = 1; i + 1 < secondRetained.Count; i += 1)
            result.Add(secondRetained[i]);

        return RemoveCoincidentAdjacentPoints(result);
    }

    /// <summary>
    /// Checks every pair in quadratic time; with two or more points the result always has start
    /// below end. Only a strictly larger squared distance replaces the best, so ties keep the first
    /// pair found.
    /// </summary>
    private static (int Start, int End) FindMaximumSpanningBridge(IReadOnlyList<ScaledPoint> points)
    {
        int start = 0;
        int end = 0;
        double best = -1.0;
        for (int i = 0; i < points.Count; i++)
        {
            for (int j = i + 1; j < points.Count; j++)
            {
                double distance = SquaredDistance(points[i], points[j]);
                if (distance <= best)
                    continue;
                start = i;
                best = distance;
                end = j;
            }
        }
        return (start, end);
    }

    private static List<ScaledPoint> ExtractChain(
        IReadOnlyList<ScaledPoint> source,
        int start,
        int end)
    {
        // Both endpoints are included and the walk wraps past the last index; a start equal to end
        // yields a single point.
        List<ScaledPoint> result = new() { source[start] };

        int index = start;

        while (index != end)
        {
            index = (index + 1) % source.Count;
            result.Add(source[index]);
        }

        return result;
    }

    /// <summary>
    /// Douglas-Peucker style thinning: both endpoints are always kept, and an interior point is
    /// kept only where RetainFarthestVertices finds it beyond tolerance.
    /// </summary>
    private static List<ScaledPoint> SimplifyOpenChain(
        IReadOnlyList<ScaledPoint> points,
        long tolerance)
    {
        if (points.Count <= 2)
            return points.ToList();

        bool[] keep = new bool[points.Count];
        keep[0] = true;
        keep[keep.Length - 1] = true;
        // The tolerance is squared because DistanceToLineSegment returns squared distances, so a
        // tolerance of 10 becomes 100.
        RetainFarthestVertices(
            points,
            keep,
            0,
            points.Count - 1,
            (double)tolerance * (double)tolerance);
        List<ScaledPoint> result = new();
        for (int i = 0; i < points.Count; i++)
            if (keep[i])
                result.Add(points[i]);
        return result;
    }

    /// <summary>
    /// Within the span start..end, finds the interior point farthest from the segment joining the
    /// span's ends and, if it exceeds the squared tolerance, keeps it and recurses on both
    /// sub-spans; recursion depth can reach the number of points.
    /// </summary>
    private static void RetainFarthestVertices(
        IReadOnlyList<ScaledPoint> points,
        IList<bool> keep,
        int start,
        int end,
        double tolerance)
    {
        if (end <= start + 1)
            return;
        double worst = -1.0;
        int index = -1;
        for (int i = start + 1; i < end; i++)
        {
            double distance = DistanceToLineSegment(
                points[i],
                points[start],
                points[end]);
            // Only a strictly larger distance wins, so among equal distances the earliest index is
            // chosen.
            if (distance <= worst)
                continue;
            worst = distance;
            index = i;
        }

        // When even the farthest point is within tolerance, every interior point of the span stays
        // unmarked and is dropped.
        if (index < 0 || worst <= tolerance)
            return;
        keep[index] = true;
        RetainFarthestVertices(
            points,
            keep,
            start,
            index,
            tolerance);
        RetainFarthestVertices(points, keep, index, end, tolerance);
    }

    // Drops width breakpoints that are too close, nearly collinear with a small extrusion-area change,
    // or replaceable by a nearby corner projection.
    private static void SimplifyRetainedChain(
        AdaptiveWallTrack track,
        long unitsPerMicron,
        long? maximumExtrusionAreaDeviation)
    {
        // Loop tracks need at least three points and open tracks two; tracks at or below that
        // count are left untouched.
        int minimumVertices = track.IsLoop ? 3 : 2;
        if (track.Width.Count <= minimumVertices)
            return;

        List<AdaptiveWallVariableWidthPoint> working = track.Width.ToList();
        // Appending the first point makes a loop behave like an open chain that ends where it
        // starts; the duplicate is removed again after the sweep.
        if (track.IsLoop)
            working.Add(working[0]);
        if (working.Count <= minimumVertices)
            return;

        // latest is the last kept point and previous the one kept before it; each candidate at
        // index i is judged against latest and the following point, and the first and last working
        // points are always kept.
        List<AdaptiveWallVariableWidthPoint> simplifiedChain = new() { working[0] };
        AdaptiveWallVariableWidthPoint previous = working[0];
        AdaptiveWallVariableWidthPoint latest = working[0];
        AdaptiveWallVariableWidthPoint next = working[1];
        // accumulatedArea sums the cross products of the edges from latest up to the current
        // candidate's outgoing edge, i.e. twice the shoelace area of the not-yet-closed chain.
        long accumulatedArea = CartesianCrossProduct(latest.Point, next.Point);
        for (int i = 1; i < working.Count - 1; i++)
        {
            AdaptiveWallVariableWidthPoint candidate = working[i];
            AdaptiveWallVariableWidthPoint following = working[i + 1];
            long candidateArea = CartesianCrossProduct(candidate.Point, following.Point);
            long closingArea = CartesianCrossProduct(following.Point, latest.Point);
            // The candidate's edge is added before any skip, so the area of dropped points keeps
            // accumulating until a point is kept.
            accumulatedArea += candidateArea;
            double candidateDistance = SquaredDistance(candidate.Point, latest.Point);
            if (candidateDistance < (double)(MinimumVertexSpacingUM * unitsPerMicron) * (double)(MinimumVertexSpacingUM * unitsPerMicron))
                continue;
            // Adding the closing edge back to latest gives twice the signed area of the polygon
            // from latest through the dropped points to following; for latest (0,0), candidate
            // (5,3), following (10,0) it is -30.
            long enclosedArea = accumulatedArea + closingArea;
            double chordLengthSquared = SquaredDistance(following.Point, latest.Point);
            // A chord this short cannot serve as a divisor, so the candidate is dropped.
            if (chordLengthSquared <= ConstantProvider.NumericConstants(117))
                continue;
            // Squared doubled area over squared chord length is the squared height above the
            // chord; continuing the example, 900 / 100 = 9, the square of the candidate's distance
            // 3 from the chord.
            long chordDeviation = (long)((double)enclosedArea * (double)enclosedArea / chordLengthSquared);
            long extrusionAreaDeviation = ExtrusionAreaDeviation(latest, candidate, following);
            // Nearly collinear needs both the area-based deviation and the candidate's own squared
            // distance to the line to be within the scaled limit, i.e. at most 1 when
            // unitsPerMicron is 1.
            bool nearlyCollinear =
                chordDeviation <= (double)(NearlyCollinearDeviationUM * unitsPerMicron) * (double)(NearlyCollinearDeviationUM * unitsPerMicron) &&
                DistanceToLine(candidate.Point, latest.Point, following.Point) <= (double)(NearlyCollinearDeviationUM * unitsPerMicron) * (double)(NearlyCollinearDeviationUM * unitsPerMicron);
            // A nearly collinear point is dropped only if ExtrusionAreaDeviation also stays within
            // the caller's bound, or 2 by default.
            if (nearlyCollinear &&
                extrusionAreaDeviation <= maximumExtrusionAreaDeviation.GetValueOrDefault(MaximumExtrusionAreaDeviationUM2))
                continue;

            // Otherwise, a point closer to latest than the scaled 500 limit, whose removal shifts
            // the path by at most the scaled 25 limit, is either dropped or turned into a corner.
            if (candidateDistance < (double)(MaximumShortSegmentLengthUM * unitsPerMicron) * (double)(MaximumShortSegmentLengthUM * unitsPerMicron) &&
                chordDeviation <= (double)(MaximumPathDeviationUM * unitsPerMicron) * (double)(MaximumPathDeviationUM * unitsPerMicron))
            {
                // If the squared next edge is at or below NumericConstants(25) times the squared
                // short-segment limit, the point is simply dropped; longer next edges try a corner
                // instead.
                if (SquaredDistance(candidate.Point, following.Point) <=
                    ConstantProvider.NumericConstants(25) * (MaximumShortSegmentLengthUM * unitsPerMicron) * (MaximumShortSegmentLengthUM * unitsPerMicron))
                    continue;
                // The corner is where the line previous→latest meets the line candidate→following,
                // carrying the candidate's width; it takes latest's place and the candidate itself
                // is not added.
                if (TryProjectCorner(previous, latest, candidate, following, out AdaptiveWallVariableWidthPoint mapped, unitsPerMicron))
                {
                    // Removing the last chain entry drops latest so the corner replaces it;
                    // previous is left as it was.
                    if (simplifiedChain.Count != 0)
                        simplifiedChain.RemoveAt(simplifiedChain.Count - 1);
                    // Accumulated area restarts from the corner's edge to the candidate plus the
                    // candidate's edge, because the chain now runs from the newly retained point.
                    accumulatedArea = CartesianCrossProduct(mapped.Point, candidate.Point) + candidateArea;
                    latest = mapped;
                    simplifiedChain.Add(mapped);
                    continue;
                }
            }

            // Keeping the candidate restarts the area from its outgoing edge, since it becomes the
            // new latest.
            accumulatedArea = candidateArea;
            previous = latest;
            latest = candidate;
            simplifiedChain.Add(candidate);
        }
        // The final working point is always kept; for loops it is the appended copy of the first
        // point.
        simplifiedChain.Add(working[working.Count - 1]);
        // Only the closing copy is removed, so a loop again has no repeated first point.
        if (track.IsLoop && simplifiedChain.Count > 1 &&
            simplifiedChain[0].Point == simplifiedChain[simplifiedChain.Count - 1].Point)
            simplifiedChain.RemoveAt(simplifiedChain.Count - 1);
        track.Width.Clear();
        track.Width.AddRange(simplifiedChain);
    }

    /// <summary>
    /// Estimates the extruded-area change from removing candidate, using segment lengths truncated
    /// to whole units and the three widths; checked arithmetic throws OverflowException instead of
    /// wrapping.
    /// </summary>
    private static long ExtrusionAreaDeviation(
        AdaptiveWallVariableWidthPoint previous,
        AdaptiveWallVariableWidthPoint candidate,
        AdaptiveWallVariableWidthPoint following)
    {
        long firstLength = (long)Math.Sqrt(SquaredDistance(previous.Point, candidate.Point));
        long secondLength = (long)Math.Sqrt(SquaredDistance(candidate.Point, following.Point));
        long widthChange = Math.Max(Math.Abs(candidate.Width - previous.Width),
                                    Math.Abs(following.Width - candidate.Width));
        // For width steps of at most one unit, the deviation is that step times the shorter
        // segment: widths 400, 401, 401 with lengths 300 and 200 give 1 × 200 = 200.
        if (widthChange <= 1)
            return widthChange * Math.Min(firstLength, secondLength);
        long chordLength = (long)Math.Sqrt(SquaredDistance(previous.Point, following.Point));
        // Coincident previous and following points leave no chord to divide by, and the deviation
        // is reported as zero.
        if (chordLength == 0)
            return 0;
        long referenceWidth = (previous.Width + candidate.Width) / 2;
        long endingWidth = (candidate.Width + following.Width) / 2;
        // projected divides the length-weighted sum of the two segment mean widths by the chord:
        // lengths 3 and 4, chord 5 and widths 100, 110, 130 give means 105 and 120, projected 795
        // / 5 = 159, and a result of 54 × 3 + 39 × 4 = 318.
        long projected = checked(firstLength * referenceWidth + secondLength * endingWidth) / chordLength;
        return checked(Math.Abs(referenceWidth - projected) * firstLength + Math.Abs(endingWidth - projected) * secondLength);
    }

    /// <summary>
    /// Accepts the corner only when the lines are not parallel, the corner's squared distance from
    /// the line latest→candidate is within the scaled 25 limit, and the corner lies within the
    /// scaled 500 limit of both latest and following.
    /// </summary>
    private static bool TryProjectCorner(
        AdaptiveWallVariableWidthPoint previous,
        AdaptiveWallVariableWidthPoint latest,
        AdaptiveWallVariableWidthPoint candidate,
        AdaptiveWallVariableWidthPoint following,
        out AdaptiveWallVariableWidthPoint mapped,
        long unitsPerMicron)
    {
        mapped = default;
        if (!TryIntersectLines(previous.Point, latest.Point, candidate.Point, following.Point, out ScaledPoint corner) ||
            DistanceToLine(corner, latest.Point, candidate.Point) >
            (double)(MaximumPathDeviationUM * unitsPerMicron) * (double)(MaximumPathDeviationUM * unitsPerMicron))
            return false;
        double maximumShift = (double)(MaximumShortSegmentLengthUM * unitsPerMicron) * (double)(MaximumShortSegmentLengthUM * unitsPerMicron);
        if (SquaredDistance(corner, latest.Point) > maximumShift)
            return false;
        if (SquaredDistance(corner, following.Point) > maximumShift)
            return false;
        mapped = new AdaptiveWallVariableWidthPoint(corner, candidate.Width);
        return true;
    }

    /// <summary>
    /// Intersects the two infinite lines, not segments, by solving for the parameter along the
    /// first line; the result is rounded to whole units with Z set to zero.
    /// </summary>
    private static bool TryIntersectLines(
        ScaledPoint firstStart,
        ScaledPoint firstEnd,
        ScaledPoint secondStart,
        ScaledPoint secondEnd,
        out ScaledPoint intersection)
    {
        intersection = default;
        double firstX = (double)firstEnd.X - (double)firstStart.X;
        double firstY = (double)firstEnd.Y - (double)firstStart.Y;
        double secondX = (double)secondEnd.X - (double)secondStart.X;
        double secondY = (double)secondEnd.Y - (double)secondStart.Y;
        // The denominator is the cross product of the two directions; a value near zero means
        // parallel or degenerate lines, and no intersection is reported.
        double denominator = firstX * secondY - firstY * secondX;
        if (Math.Abs(denominator) <= ConstantProvider.NumericConstants(117))
            return false;
        double offsetX = (double)secondStart.X - (double)firstStart.X;
        double offsetY = (double)secondStart.Y - (double)firstStart.Y;
        // Example: first line (0,0)→(10,0) and second (5,5)→(5,-5) give denominator -100,
        // interpolation -50 / -100 = 0.5, and intersection (5,0).
        double interpolation = (offsetX * secondY - offsetY * secondX) / denominator;
        // Inside checked, a rounded coordinate outside the long range throws OverflowException.
        intersection = checked(new ScaledPoint(
            (long)Math.Round(firstStart.X + interpolation * firstX),
            (long)Math.Round(firstStart.Y + interpolation * firstY),
            0L));
        return true;
    }

    /// <summary>
    /// Returns the squared perpendicular distance to the infinite line through start and end,
    /// falling back to the squared distance to start when the two nearly coincide.
    /// </summary>
    private static double DistanceToLine(
        ScaledPoint point,
        ScaledPoint start,
        ScaledPoint end)
    {
        double xDifference = (double)end.X - (double)start.X;
        double yDifference = (double)end.Y - (double)start.Y;
        double squaredLength = xDifference * xDifference + yDifference * yDifference;
        if (squaredLength <= ConstantProvider.NumericConstants(117))
            return SquaredDistance(point, start);
        double cross = ((double)point.X - (double)start.X) * yDifference - ((double)point.Y - (double)start.Y) * xDifference;
        return cross * cross / squaredLength;
    }

    /// <summary>
    /// The 2D cross product equals twice the signed area of the triangle with the origin, which
    /// makes it the term of the shoelace sums; being checked, it throws on overflow.
    /// </summary>
    private static long CartesianCrossProduct(ScaledPoint first, ScaledPoint second) =>
        checked(first.X * second.Y - first.Y * second.X);

    /// <summary>
    /// Accepts a segment only if both endpoints are inside or on the area, no ring edge meets it
    /// except exactly at one of its endpoints, and its midpoint is inside or on the area.
    /// </summary>
    internal static bool IsSegmentInsideIsland(
        ScaledPoint first,
        ScaledPoint second,
        List<List<ScaledPoint>> area)
    {
        if (!PointInAreaLineUnion(first, area) ||
            !PointInAreaLineUnion(second, area))
            return false;
        foreach (List<ScaledPoint> ring in area)
        {
            for (int edgeIndex = 0; edgeIndex < ring.Count; edgeIndex++)
            {
                ScaledPoint edgeStart = ring[edgeIndex];
                ScaledPoint edgeEnd = ring[(edgeIndex + 1) % ring.Count];
                // Any intersection reported by TryDetermineIntersection rejects the segment unless
                // it has a value equal to first or second.
                if (!Intersection.TryDetermineIntersection(first, second, edgeStart, edgeEnd, out ScaledPoint? intersection))
                    continue;
                if (intersection.HasValue &&
                    (intersection.Value == first || intersection.Value == second))
                    continue;
                return false;
            }
        }

        // The midpoint test catches a segment whose ends meet the boundary only at its endpoints
        // but which runs outside between them, such as a chord across a notch; integer division
        // truncates the midpoint.
        ScaledPoint middle = new(
            (first.X + second.X) / 2,
            (first.Y + second.Y) / 2,
            0L);
        return PointInAreaLineUnion(middle, area);
    }

    // Even-odd test over all rings; a point on any ring counts as inside.
    private static bool PointInAreaLineUnion(
        ScaledPoint point,
        List<List<ScaledPoint>> area)
    {
        bool inside = false;
        foreach (List<ScaledPoint> ring in area)
        {
            // PointInPolygon is read as -1 on the ring, 0 outside, and any other value inside.
            int location = Aura2.Util.ClipperWrapper.PointInPolygon(point, ring);
            if (location == -1)
                return true;
            // Each ring containing the point flips the state, so a point inside an outer ring and
            // inside one hole ends up outside.
            if (location != 0)
                inside = !inside;
        }

        return inside;
    }

    /// <summary>
    /// Copies the listed properties and the width entries into the clone's own Width list, so
    /// clearing and refilling the clone's list leaves the source's list alone.
    /// </summary>
    private static AdaptiveWallTrack Clone(AdaptiveWallTrack source)
    {
        AdaptiveWallTrack clone = new();
        clone.Region = source.Region;
        clone.Role = source.Role;
        clone.Kind = source.Kind;
        clone.LineWidth = source.LineWidth;
        clone.IsLoop = source.IsLoop;
        clone.NominalLineWidth = source.NominalLineWidth;
        clone.MinimumWidth = source.MinimumWidth;
        clone.Clearance = source.Clearance;
        clone.ProposedClearance = source.ProposedClearance;
        clone.PreferEarlierInOverlap = source.PreferEarlierInOverlap;
        clone.FollowingGapMinimum = source.FollowingGapMinimum;
        clone.WidthTransitionLength = source.WidthTransitionLength;
        clone.PrimaryGeneratorOrder = source.PrimaryGeneratorOrder;
        clone.Width.AddRange(source.Width);
        return clone;
    }

    /// <summary>
    /// Collapses runs of equal consecutive points and drops a closing copy of the first, e.g. A, A,
    /// B, C, A becomes A, B, C.
    /// </summary>
    private static List<ScaledPoint> RemoveCoincidentAdjacentPoints(
        IEnumerable<ScaledPoint> points)
    {
        List<ScaledPoint> cleaned = new();

        foreach (ScaledPoint point in points)
        {
            if (cleaned.Count == 0 ||
                cleaned[cleaned.Count - 1] != point)
                cleaned.Add(point);
        }

        if (cleaned.Count > 1 &&
            cleaned[0] == cleaned[cleaned.Count - 1])
            cleaned.RemoveAt(cleaned.Count - 1);

        return cleaned;
    }

    /// <summary>
    /// Squared distance to the nearest point of the segment, found by projecting onto the line and
    /// clamping to the ends: for segment (0,0)→(10,0) and point (13,4), the projection 1.3 clamps
    /// to 1, giving 9 + 16 = 25.
    /// </summary>
    private static double DistanceToLineSegment(
        ScaledPoint point,
        ScaledPoint start,
        ScaledPoint end)
    {
        double xDifference = (double)end.X - (double)start.X;
        double yDifference = (double)end.Y - (double)start.Y;
        double squaredLength = xDifference * xDifference + yDifference * yDifference;
        if (squaredLength <= ConstantProvider.NumericConstants(117))
            return SquaredDistance(point, start);

        double interpolation = (((double)point.X - (double)start.X) * xDifference +
                                ((double)point.Y - (double)start.Y) * yDifference) / squaredLength;
        double boundedInterpolation = Math.Clamp(interpolation, 0.0, 1.0);
        double nearestX = start.X + boundedInterpolation * xDifference;
        double nearestY = start.Y + boundedInterpolation * yDifference;
        double deltaX = point.X - nearestX;
        double deltaY = point.Y - nearestY;
        return deltaX * deltaX + deltaY * deltaY;
    }

    /// <summary>
    /// Computed in double so large long coordinates do not overflow when squared.
    /// </summary>
    private static double SquaredDistance(ScaledPoint first, ScaledPoint second)
    {
        double xDifference = (double)second.X - (double)first.X;
        double yDifference = (double)second.Y - (double)first.Y;
        return xDifference * xDifference + yDifference * yDifference;
    }
}
