/*
 * Splits a boundary area into bottom-bridge, bottom, top, internal-solid and sparse parts, then
 * reshapes the solid and sparse parts where they meet those surfaces. PrepareInput carves the
 * boundary into these parts in a fixed priority order through Consume. Process runs
 * PartitionRegionsD three times over shared WaveStep holders, so area that one pass takes from a
 * surface is already gone in the next pass. Each pass builds wave-shaped bands from where a part's
 * boundary crosses a surface (CrossingLinesD), cuts the part with them and keeps the piece that
 * holds its first vertex. Every surface that contributed a cut then loses whatever the pass
 * returns.
 */
using Clipper2Lib;

namespace Aura2.Aura.Engine.Util.GeometryBasics;

public static class SurfacePartitionD
{
    public static Input PrepareInput(
        SurfaceGeometryD concreteBoundary,
        SurfaceGeometryD bottomBridgeCandidate,
        SurfaceGeometryD bottomCandidate,
        SurfaceGeometryD topCandidate,
        SurfaceGeometryD internalSolidCandidate)
    {
        // remaining starts as the whole boundary and shrinks with every Consume, so the order of
        // the four calls sets priority: where candidates overlap, the earlier one keeps the shared
        // area, and the five returned parts don't overlap. Whatever no candidate claims becomes
        // Sparse.
        var remainingInternalSolid = concreteBoundary;
        var bottomBridge = Consume(ref remainingInternalSolid, bottomBridgeCandidate);
        var bottom = Consume(ref remainingInternalSolid, bottomCandidate);
        var top = Consume(ref remainingInternalSolid, topCandidate);
        var internalSolid = Consume(ref remainingInternalSolid, internalSolidCandidate);

        return new Input(
            BottomBridge: bottomBridge,
            Bottom: bottom,
            Top: top,
            InternalSolid: internalSolid,
            Sparse: remainingInternalSolid);
    }

    public static Result Process(
        Input input,
        WaveParameters solidParameters,
        WaveParameters sparseParameters,
        double closingRadiusMM)
    {
        // Bottom is paired with sparseParameters, while the bridge and top use solidParameters.
        // Each PartitionRegionsD call below can overwrite these holders' Geometry.
        var regionPlans = new List<WaveStep>
        {
            new(input.BottomBridge, solidParameters),
            new(input.Bottom, sparseParameters),
            new(input.Top, solidParameters)
        };

        var processedInternalSolid = PartitionRegionsD(
            input.InternalSolid,
            regionPlans,
            closingRadiusMM);

        // Top is read after the internal-solid pass has already subtracted from it. It is then
        // dropped from the list, so the sparse and top passes are cut only by the bridge and
        // bottom.
        var topAfterCurrentPriority = regionPlans[2].Geometry;
        regionPlans.RemoveAt(2);

        // The two remaining passes reuse the same bridge and bottom holders, so the result's
        // BottomBridge and Bottom have lost area to the internal-solid, sparse and top outputs in
        // turn.
        var processedSparse = PartitionRegionsD(
            input.Sparse,
            regionPlans,
            closingRadiusMM);
        var processedTop = PartitionRegionsD(
            topAfterCurrentPriority,
            regionPlans,
            closingRadiusMM);

        return new Result(
            BottomBridge: regionPlans[0].Geometry,
            Bottom: regionPlans[1].Geometry,
            Top: processedTop,
            RemainingInternalSolid: processedInternalSolid,
            RemainingSparse: processedSparse);
    }

    /// <summary>
    /// Returns the part of candidate that lies within remaining and removes it from remaining
    /// through the ref parameter. If either input is empty, a new empty geometry is returned and
    /// remaining is left as it was. remaining is also untouched when the overlap is empty.
    /// </summary>
    public static SurfaceGeometryD Consume(ref SurfaceGeometryD remaining, SurfaceGeometryD candidate)
    {
        if (remaining.IsEmpty || candidate.IsEmpty)
        {
            return SurfaceGeometryD.New();
        }

        var consumed = SurfaceGeometryD.Intersect(candidate, remaining);
        if (!consumed.IsEmpty)
        {
            remaining = SurfaceGeometryD.Subtract(remaining, consumed);
        }

        return consumed;
    }

    /// <summary>
    /// For each contour of geometry, collects cut shapes from every crossing with every region
    /// contour, cuts the contour with them and keeps the piece that contains the contour's first
    /// vertex. Contours with no crossing pass through unchanged, and a cut contour whose pieces all
    /// miss that vertex is dropped. The kept contours are merged, optionally closed, and subtracted
    /// from every region that contributed a cut. Empty input is returned as is and leaves the
    /// regions, including their flags, untouched.
    /// </summary>
    private static SurfaceGeometryD PartitionRegionsD(
        SurfaceGeometryD geometry,
        IReadOnlyList<WaveStep> regions,
        double closingRadiusMM)
    {
        if (geometry.IsEmpty)
        {
            return geometry;
        }

        IReadOnlyList<SurfaceGeometryD> contours = geometry.ExtractContours();
        PathsD[] regionCuts = contours.Select(_ => new PathsD()).ToArray();

        foreach (var region in regions)
        {
            // The flag is reset on every pass because Process reuses the same WaveStep objects
            // across calls. Only regions flagged in this pass lose area at the end.
            region.WasModified = false;

            int contourIndex = 0;
            IReadOnlyList<SurfaceGeometryD> regionContours = region.Geometry.ExtractContours();

            for (; contourIndex < contours.Count; contourIndex++)
            {
                foreach (SurfaceGeometryD regionContour in regionContours)
                {
                    PathsD crossings = CrossingLinesD(contours[contourIndex], regionContour, region.Parameters);
                    if (crossings.Count == 0)
                    {
                        continue;
                    }

                    region.WasModified = true;
                    regionCuts[contourIndex].AddRange(crossings);
                }
            }
        }

        var finalGeometry = new List<SurfaceGeometryD>();
        for (int contourIndex = 0; contourIndex < contours.Count; contourIndex++)
        {
            if (regionCuts[contourIndex].Count == 0)
            {
                finalGeometry.Add(contours[contourIndex]);
                continue;
            }

            // The first vertex of the contour's first ring is recorded before the cut shapes are
            // appended, so that the piece still holding it can be picked after the split.
            PathsD cutContours = SurfaceGeometryD.ToRings(contours[contourIndex]);
            PointD target = cutContours[0][0];
            cutContours.AddRange(regionCuts[contourIndex]);

            // The cut shapes go in as extra rings, are rebuilt into one geometry, and are offset
            // by a fixed constant before the pieces are extracted.
            IReadOnlyList<SurfaceGeometryD> split = SurfaceGeometryD.DilateOrErode(
                SurfaceGeometryD.FromRings(cutContours),
                ConstantProvider.NumericConstants(10),
                JoinType.Miter,
                2.0,
                0.0).ExtractContours();

            if (split.Count == 1)
            {
                finalGeometry.Add(split[0]);
                continue;
            }

            // IsInside counts a point on the outer edge as inside. If no piece holds target, the
            // result is null and nothing from this contour is kept.
            SurfaceGeometryD selected = split.FirstOrDefault(
                candidate => IsInside(candidate, target));

            if (selected is not null)
            {
                finalGeometry.Add(selected);
            }
        }

        var subtract = new PathsD();
        foreach (SurfaceGeometryD contour in finalGeometry)
        {
            subtract.AddRange(SurfaceGeometryD.ToRings(contour));
        }

        SurfaceGeometryD result = SurfaceGeometryD.FromRings(subtract);
        // Dilating by the radius and then eroding by the same amount fills gaps and notches
        // narrower than about twice the radius. A radius of zero or less skips this step.
        if (!result.IsEmpty && closingRadiusMM > 0.0)
        {
            result = SurfaceGeometryD.DilateOrErode(
                SurfaceGeometryD.DilateOrErode(result, closingRadiusMM, JoinType.Miter, 2.0, 0.0),
                -closingRadiusMM,
                JoinType.Miter,
                2.0,
                0.0);
        }

        foreach (WaveStep region in regions)
        {
            if (region.WasModified)
            {
                // The closed result is what gets subtracted, so a region also loses any area that
                // closing added.
                region.Geometry = SurfaceGeometryD.Subtract(region.Geometry, result);
            }
        }

        return result;
    }

    /// <summary>
    /// Finds the open lines where the contour's slightly offset boundary runs inside the region,
    /// simplifies them, thickens them by InitialStepMM and clips the bands to the region. The bands
    /// then grow by OtherStepMM for NumberOfOtherSteps rounds, with a clip after each. For example,
    /// InitialStepMM 2, OtherStepMM 1 and three further steps give bands reaching about 5 mm from
    /// the line, never outside the region. Returns empty when nothing crosses.
    /// </summary>
    private static PathsD CrossingLinesD(
        SurfaceGeometryD toSubtract,
        SurfaceGeometryD region,
        WaveParameters parameters)
    {
        var crossings = IntersectWithArcCaseD(toSubtract, region, parameters.TinyExpansionMM);
        if (crossings.Count == 0)
        {
            return new PathsD();
        }

        var results = new PathsD();
        foreach (PathD curve in crossings)
        {
            // A curve whose ends coincide is a whole ring lying inside the region. It is
            // simplified as closed and thickened as a closed band, while open pieces get round end
            // caps.
            bool startsAtTargetEdge = ArePointsEqual(curve[0], curve[^1]);
            PathD generatedArc = GenerateRingD(curve, parameters.ShortestEdgeLengthMM, startsAtTargetEdge);

            var source = new PathsD { generatedArc };
            results.AddRange(
                Clipper.InflatePaths(
                    source,
                    parameters.InitialStepMM,
                    JoinType.Round,
                    startsAtTargetEdge ? EndType.Joined : EndType.Round,
                    2.0,
                    8,
                    parameters.ArcToleranceMM));
        }

        results = IntersectWithArcCaseD(results, region);

        // The loop stops early once a clip leaves nothing.
        for (int waveIndex = 0; waveIndex < parameters.NumberOfOtherSteps && results.Count > 0; waveIndex++)
        {
            var nextWave = new PathsD();

            foreach (PathD wave in results)
            {
                PathD shrunken = GenerateRingD(wave, parameters.ShortestEdgeLengthMM, true);
                // A negative-orientation ring (a hole) is reversed to positive, so the negative
                // delta shrinks the hole and grows the surrounding filled area, just as a positive
                // delta grows an outer ring. The results are reversed back so they still act as
                // holes under FillRule.Positive.
                bool external = Clipper.IsPositive(shrunken);

                if (!external)
                {
                    shrunken.Reverse();
                }

                var shrunkenCollection = new PathsD { shrunken };
                PathsD intersected = Clipper.InflatePaths(
                    shrunkenCollection,
                    external ? parameters.OtherStepMM : -parameters.OtherStepMM,
                    JoinType.Round,
                    EndType.Polygon,
                    2.0,
                    8,
                    parameters.ArcToleranceMM);

                if (!external)
                {
                    foreach (PathD contour in intersected)
                    {
                        contour.Reverse();
                    }
                }

                nextWave.AddRange(intersected);
            }

            results = IntersectWithArcCaseD(nextWave, region);
        }

        return results;
    }

    /// <summary>
    /// Turns each ring of contour that has at least three points into an open line set expansionMM
    /// away from the material. Every ring is simplified and made positive, then the first ring is
    /// grown and later rings are shrunk. Each line is closed by repeating its first point and
    /// clipped to the region as an open path.
    /// </summary>
    private static PathsD IntersectWithArcCaseD(
        SurfaceGeometryD contour,
        SurfaceGeometryD region,
        double expansionMM)
    {
        PathsD results = new();
        PathsD geometryContours = SurfaceGeometryD.ToRings(contour);

        for (int contourIndex = 0; contourIndex < geometryContours.Count; contourIndex++)
        {
            if (geometryContours[contourIndex].Count < 3)
            {
                continue;
            }

            // The simplification distance is expansionMM times a fixed constant, so it scales with
            // the offset.
            PathD expanded = GenerateRingD(
                geometryContours[contourIndex],
                expansionMM * ConstantProvider.NumericConstants(80),
                true);
            if (!Clipper.IsPositive(expanded))
            {
                expanded.Reverse();
            }

            var stroked = new PathsD
            {
                expanded
            };
            PathsD grown = Clipper.InflatePaths(
                stroked,
                contourIndex == 0 ? expansionMM : -expansionMM,
                JoinType.Square,
                EndType.Polygon,
                2.0,
                8,
                0.0);
            foreach (PathD ring in grown)
            {
                if (ring.Count < 2)
                {
                    continue;
                }

                // Repeating the start point gives the open path its closing edge.
                ring.Add(ring[0]);
                results.Add(ring);
            }
        }

        if (results.Count == 0)
        {
            return new PathsD();
        }

        var clipper = new ClipperD(8);
        clipper.AddOpenSubject(results);
        clipper.AddClip(SurfaceGeometryD.ToRings(region));

        var clipped = new PathsD();
        // Only the open solution is collected; the closed-solution list is discarded.
        bool ok = clipper.Execute(ClipType.Intersection, FillRule.NonZero, new PathsD(), clipped);
        if (!ok)
        {
            throw new InvalidOperationException(
                "Pre-processed clipper failed for segment partitioning.");
        }

        // Clipping can split a line at its repeated start point. Merging the two pieces that meet
        // there is how a ring lying wholly inside the region comes back as one path with equal
        // ends.
        foreach (PointD point in results.Select(static path => path[0]))
        {
            MergePointIntoPath(clipped, point);
        }

        return clipped;
    }

    /// <summary>
    /// Empty input returns empty without running the clipper, and a clipper failure throws.
    /// </summary>
    private static PathsD IntersectWithArcCaseD(
        PathsD contours,
        SurfaceGeometryD clippers)
    {
        if (contours.Count == 0)
        {
            return new PathsD();
        }

        var clipper = new ClipperD(8);
        clipper.AddSubject(contours);
        clipper.AddClip(SurfaceGeometryD.ToRings(clippers));

        var result = new PathsD();
        if (!clipper.Execute(ClipType.Intersection, FillRule.Positive, result))
        {
            throw new InvalidOperationException(
                "PartitionShellLib failed to perform segment partition.");
        }

        return result;
    }

    /// <summary>
    /// Drops short edges: a point is kept only if it is at least arcTolerance from the last kept
    /// point, and the first point is always kept. For closed contours, trailing points within
    /// tolerance of the first point go first. With tolerance 0.5, the points (0,0), (0.3,0), (1,0)
    /// become (0,0), (1,0), because 0.3² = 0.09 is below 0.25. A tolerance of zero or less removes
    /// only exact repeats.
    /// </summary>
    private static PathD GenerateRingD(
        PathD geometry,
        double arcTolerance,
        bool closedContour)
    {
        var tolerance = new ToleranceContext { Tolerance = arcTolerance };

        if (geometry.Count == 0)
        {
            return new PathD();
        }

        int last = geometry.Count - 1;
        tolerance.SquaredTolerance = tolerance.Tolerance * tolerance.Tolerance;

        if (closedContour)
        {
            while (last > 0 && WithinTolerance(geometry[last], geometry[0], ref tolerance))
            {
                last--;
            }
        }

        var result = new PathD();
        result.Add(geometry[0]);

        for (int index = 1; index <= last; index++)
        {
            if (!WithinTolerance(result[^1], geometry[index], ref tolerance))
            {
                result.Add(geometry[index]);
            }
        }

        return result;
    }

    /// <summary>
    /// Repeatedly joins the first two paths that start or end exactly at anchor, until fewer than
    /// two remain. For example, anchor→X and Y→anchor become X→anchor→Y. The second match always
    /// has the higher index, so removing it before storing the join keeps the first index valid.
    /// </summary>
    private static void MergePointIntoPath(PathsD paths, PointD anchor)
    {
        while (true)
        {
            (PathD path, int index)[] matches = paths
                .Select((path, index) => (path, index))
                .Where(pair => pair.path.Count > 0
                    && (ArePointsEqual(pair.path[0], anchor) || ArePointsEqual(pair.path[^1], anchor)))
                .Take(2)
                .ToArray();

            if (matches.Length < 2)
            {
                return;
            }

            PathD firstPath = new(matches[0].path);
            PathD secondPath = new(matches[1].path);

            if (!ArePointsEqual(firstPath[^1], anchor)) firstPath.Reverse();
            if (!ArePointsEqual(secondPath[0], anchor)) secondPath.Reverse();

            firstPath.AddRange(secondPath.Skip(1));
            paths.RemoveAt(matches[1].index);
            paths[matches[0].index] = firstPath;
        }
    }

    /// <summary>
    /// The first ring is treated as the outer boundary and later rings as holes. A point on the
    /// outer edge counts as inside, and a point on a hole's edge is not excluded.
    /// </summary>
    private static bool IsInside(SurfaceGeometryD geometry, PointD point)
    {
        PathsD rings = SurfaceGeometryD.ToRings(geometry);
        if (rings.Count == 0)
        {
            return false;
        }

        if (Clipper.PointInPolygon(point, rings[0], 8) == PointInPolygonResult.IsOutside)
        {
            return false;
        }

        return !rings.Skip(1).Any(hole => Clipper.PointInPolygon(point, hole, 8) == PointInPolygonResult.IsInside);
    }

    /// <summary>
    /// Exact coordinate comparison with no tolerance.
    /// </summary>
    private static bool ArePointsEqual(PointD a, PointD b)
    {
        return a.x == b.x && a.y == b.y;
    }

    internal static bool WithinTolerance(
        PointD a,
        PointD b,
        ref ToleranceContext tolerance)
    {
        // Needs SquaredTolerance to be set by the caller. The strict comparison means a point
        // exactly at tolerance distance counts as apart.
        if (tolerance.Tolerance <= 0.0)
        {
            return ArePointsEqual(a, b);
        }

        double dx = a.x - b.x;
        double dy = a.y - b.y;

        return (dx * dx) + (dy * dy) < tolerance.SquaredTolerance;
    }

    public sealed record Input(
        SurfaceGeometryD BottomBridge,
        SurfaceGeometryD Bottom,
        SurfaceGeometryD Top,
        SurfaceGeometryD InternalSolid,
        SurfaceGeometryD Sparse);

    public sealed record Result(
        SurfaceGeometryD BottomBridge,
        SurfaceGeometryD Bottom,
        SurfaceGeometryD Top,
        SurfaceGeometryD RemainingInternalSolid,
        SurfaceGeometryD RemainingSparse)
    {
        /// <summary>The solid infill left under the surfaces (RemainingInternalSolid).</summary>
        public SurfaceGeometryD SupportingSolidInfill => RemainingInternalSolid;

        /// <summary>The sparse infill left under the surfaces (RemainingSparse).</summary>
        public SurfaceGeometryD SupportingInfill => RemainingSparse;
    }

    /// <summary>
    /// TinyExpansionMM offsets contours before crossings are found. InitialStepMM and OtherStepMM
    /// are the first and later wave widths, and NumberOfOtherSteps counts the later waves.
    /// ArcToleranceMM goes to the wave offsets, and ShortestEdgeLengthMM is the simplification
    /// distance.
    /// </summary>
    public sealed record WaveParameters(
        double TinyExpansionMM,
        double InitialStepMM,
        double OtherStepMM,
        int NumberOfOtherSteps,
        double ArcToleranceMM,
        double ShortestEdgeLengthMM);

    /// <summary>
    /// A mutable holder shared by reference across the partition passes, so its Geometry shrinks as
    /// the passes subtract from it.
    /// </summary>
    internal sealed class WaveStep
    {
        public SurfaceGeometryD Geometry;
        public WaveParameters Parameters;
        public bool WasModified;

        public WaveStep(SurfaceGeometryD geometry, WaveParameters parameters)
        {
            Geometry = geometry;
            Parameters = parameters;
        }
    }

    /// <summary>
    /// Holds the squared tolerance so that distance checks can skip a square root.
    /// </summary>
    internal struct ToleranceContext
    {
        public double Tolerance;
        public double SquaredTolerance;
    }
}
