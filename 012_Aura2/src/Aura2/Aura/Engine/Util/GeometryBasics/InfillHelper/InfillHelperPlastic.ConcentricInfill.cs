/*
 * Builds concentric infill paths for one layer. The island overload runs the single-area overload
 * on each island. The single-area overload picks spacing by density and hands the outline to
 * GetConcentricInfillBeadLoopAdaptive. The private helpers plan adaptive walls and turn the
 * generated tracks into segment lists. Point-mode loops are rotated to start near the previous
 * track's end, and each path's tail is shortened by 41% of the extrusion width. ChainNearestPaths
 * orders paths by greedily joining the nearest start points, tracking groups with a union-find
 * held in IndexMaskState.
 */
using Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;
using Aura2.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;

public partial class InfillHelperPlastic
{
    /// <summary>
    /// Appends each island's paths in island order and drops islands that yield nothing. Null or
    /// empty islands, a missing bounding box, or a non-positive width or percent give an empty list
    /// instead of an exception.
    /// </summary>
    public virtual List<List<Segment>> GetConcentricInfill(
        List<List<List<ScaledPoint>>> areaIslands,
        BoundingBox partBoundingBox,
        long extrusionWidthUM,
        int infillPercent,
        double infillAngleDegree,
        long infillExtensionUM,
        int layerIndex,
        double infillLayerHeightMM,
        long absoluteZUM)
    {
        List<List<Segment>> result = new List<List<Segment>>();

        if (areaIslands == null || !areaIslands.Any() || partBoundingBox == null || extrusionWidthUM <= 0 || infillPercent <= 0)
            return result;

        foreach (var islandOutlines in areaIslands)
        {
            List<List<Segment>> islandPaths = GetConcentricInfill(
                islandOutlines,
                partBoundingBox,
                extrusionWidthUM,
                infillPercent,
                infillAngleDegree,
                infillExtensionUM,
                layerIndex,
                infillLayerHeightMM,
                absoluteZUM);

            if (islandPaths.Any())
                result.AddRange(islandPaths);
        }

        return result;
    }

    /// <summary>
    /// The same guard as the island overload applies here. The density threshold picks the
    /// strategy: below 45 percent gets computed spacing plus an X compensation, and 45 percent and
    /// above uses CalculateStepOffset.
    /// </summary>
    public List<List<Segment>> GetConcentricInfill(
        List<List<ScaledPoint>> areaOutlines,
        BoundingBox partBoundingBox,
        long extrusionWidthUM,
        int infillPercent,
        double infillAngleDegree,
        long infillExtensionUM,
        int layerIndex,
        double infillLayerHeightMM,
        long absoluteZUM)
    {
        if (areaOutlines == null || !areaOutlines.Any() || partBoundingBox == null || extrusionWidthUM <= 0 || infillPercent <= 0)
            return new List<List<Segment>>();

        if (infillPercent < 45)
        {
            long infillHeight;
            long widthMin;
            long distanceMax;
            // Multiplies the height by 500 and rounds away from zero, so 0.2 mm gives 100. The Max
            // keeps the value at least 1 even for zero or negative heights.
            infillHeight = Math.Max(1, (long)Math.Round(infillLayerHeightMM * 500.0, MidpointRounding.AwayFromZero));
            // Item1 becomes the X compensation and Item2 the spacing passed on as the distance.
            var config = CalculateInfillParams(extrusionWidthUM, infillPercent, infillHeight);
            widthMin = config.Item1;
            distanceMax = config.Item2;
            return GetConcentricInfillBeadLoopAdaptive(
                areaOutlines,
                partBoundingBox,
                extrusionWidthUM,
                distanceMax,
                infillExtensionUM,
                isDense: false,
                xCompensation: widthMin,
                yCompensation: 0);
        }
        else
        {
            // Both compensations are null here, whereas the sparse branch passes 0 for Y. Only
            // percentages above 95, such as 100, are marked dense.
            return GetConcentricInfillBeadLoopAdaptive(
                areaOutlines,
                partBoundingBox,
                extrusionWidthUM,
                CalculateStepOffset(extrusionWidthUM, infillPercent),
                infillExtensionUM,
                isDense: infillPercent > 95,
                xCompensation: null,
                yCompensation: null);
        }
    }

    /// <summary>
    /// Derives the wall count from the larger side of the outlines' bounding box divided by loops,
    /// plus one, with a minimum of 1. For a span of 10000 and loops of 2000 that gives 6. The
    /// checked cast throws OverflowException if the count exceeds int. Walls are planned on
    /// wholeArea; outlines only size the count.
    /// </summary>
    private static AdaptiveConcentricComponentPlan PlanConcentricInfill(List<List<ScaledPoint>> outlines, List<List<ScaledPoint>> wholeArea, long distance, long maxDistance, long extrusionWidth, long loops)
    {
        var (minX, minY, maxX, maxY) = PolygonsHelper.GetBoundingBox(outlines);
        long span = Math.Max(maxX - minX, maxY - minY);

        int loopsToUse = Math.Max(1, checked((int)(span / loops + 1)));
        return BuildConcentricPlan(wholeArea, distance, maxDistance, extrusionWidth, loopsToUse, false);
    }

    /// <summary>
    /// Wraps the component in a one-element outline set, generates walls, converts tracks to
    /// segments, and records the outcome with the raw counts.
    /// </summary>
    private static AdaptiveConcentricComponentPlan BuildConcentricPlan(
       List<List<ScaledPoint>> componentOutlines,
       long innerWallSpacingUM,
       long outerWallSpacingUM,
       long extrusionWidthUM,
       int wallCount,
       bool advancedToolpath = false)
    {
        AdaptiveWallPlannerOptions options = CreatePlannerOptions(
            innerWallSpacingUM: innerWallSpacingUM,
            outerWallSpacingUM: outerWallSpacingUM,
            inputExtrusionWidthUM: extrusionWidthUM,
            wallCount: wallCount);

        // Without the advanced flag this overwrites the width CreatePlannerOptions clamped to the
        // outer spacing with the unclamped fixed value.
        if (!advancedToolpath)
            options.OuterExtrusionWidthUM = PermimeterExtrusionResolver.GetOuterWallExtrusionWidthUMFixed(extrusionWidthUM);

        var wholeOutlineSet = new[] { componentOutlines };
        AdaptiveWallGenerationResult generated = AdaptiveWallGenerator.GenerateWallToolpaths(wholeOutlineSet, options, false, false);

        AdaptiveConcentricComponentOutcome outcome;

        int toolpathCount = generated.ToolpathCount;
        // Segments are built even when the toolpath count is not exactly 1, so Paths can be
        // non-empty for a non-planned outcome.
        List<List<Segment>> segmentPaths = BuildTrackSegments(generated.Tracks, options, extrusionWidthUM);

        // The checks run in order: no toolpaths, then more than one, then whether segments came
        // out. For example, a count of 1 with an empty segment list gives AdaptiveNoSegments.
        if (toolpathCount <= 0)
            outcome = AdaptiveConcentricComponentOutcome.AdaptiveEmptyOutput;
        else if (toolpathCount != 1)
            outcome = AdaptiveConcentricComponentOutcome.AdaptiveMultipleToolpaths;
        else if (segmentPaths.Any())
            outcome = AdaptiveConcentricComponentOutcome.AdaptivePlanned;
        else
            outcome = AdaptiveConcentricComponentOutcome.AdaptiveNoSegments;

        AdaptiveConcentricComponentPlan plan = new AdaptiveConcentricComponentPlan();
        plan.Outcome = outcome;
        plan.Paths = segmentPaths;
        plan.ToolpathCount = generated.ToolpathCount;
        plan.PointCount = generated.PointCount;
        return plan;
    }

    /// <summary>
    /// Outer width is the fixed resolver width capped by the outer spacing. Nozzle diameter is 124%
    /// of width using integer division, so 400 gives 496. Junction length is width divided by 15.4,
    /// rounded away from zero, so 400 gives 26.
    /// </summary>
    private static AdaptiveWallPlannerOptions CreatePlannerOptions(long innerWallSpacingUM, long outerWallSpacingUM, long inputExtrusionWidthUM, int wallCount)
    {
        AdaptiveWallPlannerOptions options = new AdaptiveWallPlannerOptions();
        options.PreferredInnerWallSpacingUM = innerWallSpacingUM;
        options.PreferredOuterWallSpacingUM = outerWallSpacingUM;
        options.InputExtrusionWidthUM = inputExtrusionWidthUM;
        options.WallCount = wallCount;
        options.OuterExtrusionWidthUM = Math.Min(PermimeterExtrusionResolver.GetOuterWallExtrusionWidthUMFixed(inputExtrusionWidthUM), outerWallSpacingUM);
        options.NozzleDiameterUM = inputExtrusionWidthUM * 124 / 100;
        options.SimplifyMaximumDeviationUM = 22;
        options.SplitMiddleSegmentLengthUM = 120;
        options.SimplifyStepLengthUM = 80;
        options.ConnectJunctionMaximumLengthUM = (long)Math.Round(inputExtrusionWidthUM / (0.154 * 100), MidpointRounding.AwayFromZero);
        options.ConnectExtrusionMaximumLengthUM = 0;
        options.MedialAxisSearchResolution = 12;
        options.RecomputeSlopeUM = 8;
        return options;
    }

    /// <summary>
    /// Returns 41% of the width, rounded away from zero and at least 1; 400 gives 164. This is the
    /// tail length cut from each path.
    /// </summary>
    private static long ScaleDownWidth(long extrusionWidthUM)
    {
        return Math.Max(1, (long)Math.Round(extrusionWidthUM * 0.41, MidpointRounding.AwayFromZero));
    }

    /// <summary>
    /// Returns 120% of the width, rounded away from zero and at least 1; 400 gives 480.
    /// </summary>
    private static long ScaleUpWidth(long extrusionWidthUM)
    {
        return Math.Max(1, (long)Math.Round(extrusionWidthUM * 1.20, MidpointRounding.AwayFromZero));
    }

    /// <summary>
    /// Tracks that are null or have fewer than two points are skipped.
    /// </summary>
    private static List<List<Segment>> BuildTrackSegments(List<AdaptiveWallTrack> tracks, AdaptiveWallPlannerOptions options, long extrusionWidthUM)
    {
        List<List<Segment>> segmentPaths = new List<List<Segment>>();
        // Starts at the origin, so the first point-mode track is rotated to begin at its point
        // nearest (0,0,0).
        ScaledPoint lastEndPoint = new ScaledPoint(0, 0, 0);

        foreach (AdaptiveWallTrack track in tracks)
        {
            if (track == null || track.Points.Count < 2)
                continue;

            if (track.IsPointMode)
                TrimWallPoints(track, lastEndPoint);

            List<Segment> segments = SplitTrackToSegments(track, options.SimplifyMaximumDeviationUM, options.SplitMiddleSegmentLengthUM, options.SplitExtrusionLengthStepUM);
            if (!segments.Any())
                continue;

            // The end is taken before trimming, so the next track rotates toward this track's
            // untrimmed end.
            lastEndPoint = segments[segments.Count - 1].end;
            TrimSegmentsToLength(ref segments, ScaleDownWidth(extrusionWidthUM));
            if (!segments.Any())
                continue;

            foreach (Segment s in segments)
            {
                // Every emitted segment is flagged as a close junction and as retracting.
                PermimeterExtrusionResolverHelper.SetIsCloseJunction(s);
                PermimeterExtrusionResolverHelper.SetIsRetract(s, true);
            }

            segmentPaths.Add(segments);
        }

        return segmentPaths;
    }

    /// <summary>
    /// Rotates the closed point list in place so that its point nearest the reference comes first.
    /// The strict comparison keeps the earliest index on ties.
    /// </summary>
    private static void TrimWallPoints(AdaptiveWallTrack track, ScaledPoint referencePoint)
    {
        int closestIndex = 0;
        double minDistance = double.MaxValue;
        int pointIndex = 0;
        while (pointIndex < track.Points.Count)
        {
            AdaptiveWallVariableWidthPoint point = track.Points[pointIndex];
            long distance = PointDistance.GetDistanceUM(point.dim, referencePoint);
            if (distance < minDistance)
            {
                minDistance = distance;
                closestIndex = pointIndex;
            }

            pointIndex += 1;
        }

        // The nearest point is already first, so the order stays as it is.
        if (closestIndex == 0)
            return;

        List<AdaptiveWallVariableWidthPoint> rotatedPoints = track.Points.Skip(closestIndex).Concat(track.Points.Take(closestIndex)).ToList();
        track.Points.Clear();
        track.Points.AddRange(rotatedPoints);
    }

    /// <summary>
    /// Removes targetLengthUM of extrusion from the end of the list. Whole segments that fit are
    /// dropped, and the first longer one is replaced by the first piece SplitShorterSegment returns
    /// for the remaining length. With lengths [500,100,80] and a target of 164, the 80 is dropped
    /// and the 100 is split at 84. If the total is at most the target, the list ends up empty.
    /// </summary>
    private static void TrimSegmentsToLength(ref List<Segment> segments, long targetLengthUM)
    {
        long remainingLength = targetLengthUM;
        int index = segments.Count - 1;
        while (index >= 0)
        {
            int currentLength = segments[index].extrusionLenUM;

            if (currentLength > remainingLength)
            {
                Segment segment = segments[index];
                segments[index] = SegmentHelper.SplitShorterSegment(segment, checked((int)remainingLength)).Item1;
                return;
            }

            remainingLength -= currentLength;
            segments.RemoveAt(index);

            index -= 1;
        }
    }

    /// <summary>
    /// Returns fewer than two paths unchanged. Otherwise it computes all pairwise distances between
    /// path start points, so every path needs at least one segment. It takes the shortest edges
    /// first, limits each path to two neighbours, and rejects edges that would close a cycle. It
    /// stops after count−1 edges and then walks the resulting chain.
    /// </summary>
    private static List<List<Segment>> ChainNearestPaths(List<List<Segment>> paths)
    {
        IndexMaskState state = new IndexMaskState();

        if (paths.Count < 2)
            return paths;

        List<(int, int, double)> distances = new List<(int, int, double)>();
        int pathIndex = 0;
        while (pathIndex < paths.Count)
        {
            int nextPathIndex = pathIndex + 1;
            while (nextPathIndex < paths.Count)
            {
                distances.Add((
                    pathIndex,
                    nextPathIndex,
                    (double)PointDistance.GetDistanceUM(paths[pathIndex][0].start, paths[nextPathIndex][0].start)));

                nextPathIndex += 1;
            }

            pathIndex += 1;
        }

        distances.Sort((a, b) => a.Item3.CompareTo(b.Item3));

        state.Keep = Enumerable.Range(0, paths.Count).ToArray();
        state.ClusterSizes = new int[paths.Count];

        List<int>[] neighbors = Enumerable.Range(0, paths.Count).Select(_ => new List<int>()).ToArray();
        int edgeCount = 0;
        int distanceIndex = 0;
        while (distanceIndex < distances.Count)
        {
            var distance = distances[distanceIndex];
            // Capping the degree at 2 keeps the linked paths a simple line.
            if (state.ClusterSizes[distance.Item1] >= 2 || state.ClusterSizes[distance.Item2] >= 2)
            {
                distanceIndex += 1;
                continue;
            }

            int rootA = GetPathRoot(state, distance.Item1);
            int rootB = GetPathRoot(state, distance.Item2);
            // A shared root means the two paths are already connected, so this edge would form a
            // loop.
            if (rootA == rootB)
            {
                distanceIndex += 1;
                continue;
            }

            state.Keep[rootB] = rootA;
            state.ClusterSizes[distance.Item1]++;
            state.ClusterSizes[distance.Item2]++;
            neighbors[distance.Item2].Add(distance.Item1);
            neighbors[distance.Item1].Add(distance.Item2);
            distanceIndex += 1;

            edgeCount += 1;
            if (edgeCount == paths.Count - 1)
                break;
        }

        // The walk starts at a path with fewer than two neighbours, which is a chain end.
        int currentPath = Enumerable.Range(0, paths.Count).First(index => state.ClusterSizes[index] < 2);
        // Count is reused as the previously visited index, and -1 means none has been visited yet.
        state.Count = -1;

        List<List<Segment>> sortedPaths = new List<List<Segment>>(paths.Count);
        while (currentPath >= 0)
        {
            sortedPaths.Add(paths[currentPath]);
            // Picks the neighbour that was not just visited. The default of -1 ends the walk at
            // the far end.
            int nextPath = neighbors[currentPath].FirstOrDefault(index => index != state.Count, -1);
            state.Count = currentPath;
            currentPath = nextPath;
        }

        return sortedPaths;
    }

    /// <summary>
    /// Finds the union-find root recursively and writes that root back into each Keep entry it
    /// passes, flattening later lookups.
    /// </summary>
    private static int GetPathRoot(IndexMaskState state, int index)
    {
        return state.Keep[index] == index ? index : state.Keep[index] = GetPathRoot(state, state.Keep[index]);
    }

    /// <summary>
    /// Keep holds union-find parents. ClusterSizes counts each path's linked neighbours (its
    /// degree, not a group size). Count holds the previous path during the walk.
    /// </summary>
    private class IndexMaskState
    {
        public int[] Keep;
        public int[] ClusterSizes;
        public int Count;
    }
}
