/*
 * Grows solid surface regions into neighbouring internal-solid and sparse regions in small offset
 * steps that are clipped after each step, so that growth stays inside the region it enters.
 * PrepareInput first divides a fill boundary among the candidate categories in priority order and
 * leaves the rest as sparse. Process then plans the step distances with BuildParameters and calls
 * the list-level Expand three times in a fixed order. Each call mutates a shared list of
 * ExpansionLayer objects: area a surface claims is subtracted from every layer it reached, so
 * earlier passes limit what later passes can claim. The per-polygon Expand seeds its wave with
 * OffsetOpenPaths and then grows it and clips it to one layer shape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics;

public static class TopBottomSurfaceWaveExpansion
{
    /// <summary>
    /// Used as the shortest-edge length for the merge and closing offsets in the list-level Expand.
    /// </summary>
    public const double GeometricEpsilonUM = 0.1;

    /// <summary>
    /// Default target distance per later step; BuildParameters divides the remaining expansion by
    /// it to choose how many steps to take.
    /// </summary>
    public const double ExpansionStepUM = 100;

    /// <summary>
    /// Cap on how many later steps BuildParameters plans; once the cap is hit, each step gets
    /// longer instead of more steps being added.
    /// </summary>
    public const int MaximumExpansionSteps = 5;

    /// <summary>
    /// Outward offset applied when a source is merged with its waves; the merged polygon is kept at
    /// this inflated size.
    /// </summary>
    public const double SafetyOffsetUM = 10;

    public const double ArcToleranceUM = 100;

    public const double OffsetShortestEdgeFactor = 0.005;

    /// <summary>
    /// Multiplied by ArcToleranceUM, it caps the tiny seed step at about 37.5375.
    /// </summary>
    public const double ClosingFactor = 0.37537500000000007;

    /// <summary>
    /// Splits fullExpansion into a tiny seed offset and n equal later steps whose total is
    /// fullExpansion, and rejects any non-positive argument.
    /// </summary>
    public static Parameters BuildParameters
    (
        double fullExpansion,
        double expansionStep = ExpansionStepUM,
        int maximumExpansionSteps = MaximumExpansionSteps
    )
    {
        if (fullExpansion <= 0)
        {
            throw new ArgumentOutOfRangeException(nameof(fullExpansion));
        }

        if (expansionStep <= 0)
        {
            throw new ArgumentOutOfRangeException(nameof(expansionStep));
        }

        if (maximumExpansionSteps <= 0)
        {
            throw new ArgumentOutOfRangeException(nameof(maximumExpansionSteps));
        }

        // The seed is 10% of the expansion, capped at 37.5375; for 1000 that gives 37.5375, and
        // for 150 it gives 15.
        double initialStep = Math.Min(0.1 * fullExpansion, ArcToleranceUM * ClosingFactor);

        // The floor count is kept at least 1; for 1000 it is floor(962.4625 / 100) = 9.
        int numberOfOtherSteps = Math.Max
        (
            1,
            (int)Math.Floor((fullExpansion - initialStep) / expansionStep)
        );

        double otherStep = 0;

        // When more than one step fits, ceil is used so that no step exceeds expansionStep, unless
        // maximumExpansionSteps forces longer steps; for 1000 this gives min(10, 5) = 5 steps of
        // 192.4925.
        if (numberOfOtherSteps > 1)
        {
            numberOfOtherSteps = Math.Min((int)Math.Ceiling((fullExpansion - initialStep) / expansionStep), maximumExpansionSteps);

            otherStep = (fullExpansion - initialStep) / numberOfOtherSteps;
        }

        // Falls back when only one step fits or when the steps would be shorter than the seed; for
        // 150, floor(135 / 100) = 1, so the plan becomes 15 followed by 135.
        if (otherStep < initialStep || numberOfOtherSteps == 1)
        {
            // Switch to a two-step approach instead.
            initialStep = 0.1 * fullExpansion;

            otherStep = fullExpansion - initialStep;

            numberOfOtherSteps = 1;
        }

        // This equals fullExpansion up to rounding in both branches: seed plus n × (full − seed) /
        // n, or 10% plus 90%.
        double totalExpansionTime = initialStep + numberOfOtherSteps * otherStep;

        // The positional mapping matters here. The seed becomes TinyExpansion, both the first and
        // the later offsets use otherStep, and NumberOfOtherSteps counts only the steps after the
        // first. For 1000 this yields (37.5375, 192.4925, 192.4925, 4, 1100, 100, about 0.962).
        return new
        (
            initialStep,
            otherStep,
            otherStep,
            numberOfOtherSteps - 1,
            totalExpansionTime * 1.1,
            ArcToleranceUM,
            otherStep * OffsetShortestEdgeFactor
        );
    }

    /// <summary>
    /// Expands the bottom bridge into internal solid, sparse and top, then expands bottom and the
    /// remaining top into internal solid and sparse; the returned internal solid and sparse are
    /// whatever no pass claimed.
    /// </summary>
    public static Result Process
    (
        IReadOnlyList<List<List<ScaledPoint>>> bottomBridge,
        IReadOnlyList<List<List<ScaledPoint>>> bottom,
        IReadOnlyList<List<List<ScaledPoint>>> top,
        IReadOnlyList<List<List<ScaledPoint>>> internalSolid,
        IReadOnlyList<List<List<ScaledPoint>>> sparse,
        double shellExpansion,
        double sparseExpansion,
        double closingRadius
    )
    {
        Parameters shellParameters = BuildParameters(shellExpansion);

        Parameters sparseParameters = BuildParameters(sparseExpansion);

        // The layers hold fresh lists from DeepCopy, because Expand replaces each reached layer's
        // Shapes with what is left after its claims.
        List<ExpansionLayer> layers =
        [
            new()
            {
                Shapes = DeepCopy(internalSolid),

                ExpansionParameters = shellParameters
            },
            new()
            {
                Shapes = DeepCopy(sparse),

                ExpansionParameters = sparseParameters
            },
            new()
            {
                Shapes = DeepCopy(top),

                ExpansionParameters = shellParameters
            }
        ];

        const int InternalSolidIndex = 0;

        const int SparseIndex = 1;

        const int TopIndex = 2;

        // The bottom bridge goes first and can also grow into top, so any top area it claims is
        // removed before top is expanded itself.
        List<List<List<ScaledPoint>>> bottomBridgeResult = Expand
        (
            bottomBridge,
            layers,
            closingRadius
        );

        // Read after the bridge pass, so top's own sources already exclude whatever the bridge
        // claimed.
        List<List<List<ScaledPoint>>> remainingTop = layers[TopIndex].Shapes;

        // With the top layer removed, neither bottom nor top can grow into top area; the other
        // indices stay valid because top was last in the list.
        layers.RemoveAt(TopIndex);

        layers[InternalSolidIndex].ExpansionParameters = shellParameters;

        // Bottom runs before top, so where both could reach the same internal-solid or sparse
        // area, bottom claims it.
        List<List<List<ScaledPoint>>> bottomResult = Expand
        (
            bottom,
            layers,
            closingRadius
        );

        List<List<List<ScaledPoint>>> topResult = Expand
        (
            remainingTop,
            layers,
            closingRadius
        );

        return new
        (
            bottomBridgeResult,
            bottomResult,
            topResult,
            layers[InternalSolidIndex].Shapes,
            layers[SparseIndex].Shapes
        );
    }

    /// <summary>
    /// Categories take area in the listed order, so an overlap between candidates goes to the
    /// earlier one; whatever is left of the boundary is returned as sparse.
    /// </summary>
    public static Input PrepareInput
    (
        IReadOnlyList<List<List<ScaledPoint>>> concreteFillBoundary,
        IReadOnlyList<List<List<ScaledPoint>>> bottomBridgeCandidate,
        IReadOnlyList<List<List<ScaledPoint>>> bottomCandidate,
        IReadOnlyList<List<List<ScaledPoint>>> topCandidate,
        IReadOnlyList<List<List<ScaledPoint>>> internalSolidCandidate
    )
    {
        // A working copy that TakeArea shrinks through its ref parameter.
        List<List<List<ScaledPoint>>> whatToKeep = DeepCopy(concreteFillBoundary);

        List<List<List<ScaledPoint>>> bottomBridge = TakeArea(ref whatToKeep, bottomBridgeCandidate),
            bottom = TakeArea(ref whatToKeep, bottomCandidate),
            top = TakeArea(ref whatToKeep, topCandidate),
            internalSolid = TakeArea(ref whatToKeep, internalSolidCandidate);

        return new
        (
            bottomBridge,
            bottom,
            top,
            internalSolid,
            whatToKeep
        );
    }

    /// <summary>
    /// Returns what Intersection finds between candidate and remaining, and replaces remaining with
    /// the result of subtracting that part. If nothing remains, the candidate is null or empty, or
    /// there is no overlap, remaining is left unchanged and an empty list is returned.
    /// </summary>
    private static List<List<List<ScaledPoint>>> TakeArea
    (
        ref List<List<List<ScaledPoint>>> remaining,
        IReadOnlyList<List<List<ScaledPoint>>>? candidate
    )
    {
        if (remaining.Count == 0 || candidate is null || candidate.Count == 0)
        {
            return [];
        }

        List<List<List<ScaledPoint>>> taken = candidate.Intersection(remaining);

        if (taken.Count == 0)
        {
            return [];
        }

        remaining = remaining.Subtracted(taken);

        return taken;
    }

    /// <summary>
    /// Each source polygon absorbs the waves it sends into every layer shape, is merged and
    /// optionally closed, and the result is then subtracted from every layer it reached; layers are
    /// changed in place through Shapes and IsPrimary.
    /// </summary>
    private static List<List<List<ScaledPoint>>> Expand
    (
        IReadOnlyList<List<List<ScaledPoint>>>? sources,
        IReadOnlyList<ExpansionLayer> layers,
        double closingRadius
    )
    {
        if (sources is null || sources.Count == 0)
        {
            return [];
        }

        // Holds one bucket of wave paths per source, indexed like sources.
        List<List<List<ScaledPoint>>> expanded = [.. Enumerable.Range(0, sources.Count).Select(static _ => new List<List<ScaledPoint>>())];

        foreach (ExpansionLayer layer in layers)
        {
            // IsPrimary marks a layer that received at least one non-empty wave during this call;
            // only such layers lose area at the end.
            layer.IsPrimary = false;

            for (int sourceIndex = 0; sourceIndex < sources.Count; sourceIndex++)
            {
                List<List<ScaledPoint>> source = sources[sourceIndex];

                for (int shapeIndex = 0; shapeIndex < layer.Shapes.Count; shapeIndex++)
                {
                    // Every source is tried against every shape in the layer; an empty wave, for
                    // example when none of the source's boundary lies in that shape, adds nothing.
                    List<List<ScaledPoint>> wave = Expand(source, layer.Shapes[shapeIndex], layer.ExpansionParameters);

                    if (wave.Count == 0)
                    {
                        continue;
                    }

                    layer.IsPrimary = true;

                    expanded[sourceIndex].AddRange(wave);
                }
            }
        }

        List<List<List<ScaledPoint>>> result = [];

        for (int sourceIndex = 0; sourceIndex < sources.Count; sourceIndex++)
        {
            List<List<ScaledPoint>> source = sources[sourceIndex];

            // A source that reached nothing is kept unchanged and does not get the SafetyOffsetUM
            // growth.
            if (expanded[sourceIndex].Count == 0)
            {
                result.Add(DeepCopy(source));

                continue;
            }

            // Source paths and wave paths are offset together as one path set by SafetyOffsetUM,
            // so that pieces touching each other fuse into shared polygons.
            List<List<ScaledPoint>> combined = DeepCopy(source);

            combined.AddRange(expanded[sourceIndex].Select(static path => DeepCopy(path)));

            List<List<List<ScaledPoint>>> merged = Offset
            (
                combined,
                SafetyOffsetUM,
                GeometryJoinType.Miter,
                GeometricEpsilonUM
            ).ToPolygons();

            // When merging yields several polygons, only the one containing the source's first
            // point is kept, which drops wave pieces that stayed apart from the source. If no
            // polygon contains that point, or the source has no points, this source contributes
            // nothing.
            if (merged.Count == 1)
            {
                result.Add(merged[0]);

                continue;
            }

            if (source.Count > 0 && source[0].Count > 0)
            {
                ScaledPoint startPoint = source[0][0];

                List<List<ScaledPoint>>? containing = merged.FirstOrDefault(polygon => ContainsPoint(polygon, startPoint));

                if (containing is not null)
                {
                    result.Add(containing);
                }
            }
        }

        // Closing: every result path is grown by closingRadius and then shrunk by the same amount.
        // This fills notches and gaps narrower than about twice the radius and can merge
        // neighbouring results into one polygon.
        if (result.Count > 0 && closingRadius > 0)
        {
            List<List<ScaledPoint>> allPaths = [];

            foreach (List<List<ScaledPoint>> polygon in result)
            {
                allPaths.AddRange(polygon.Select(static path => DeepCopy(path)));
            }

            List<List<ScaledPoint>> closed = Offset
            (
                allPaths,
                closingRadius,
                GeometryJoinType.Miter,
                GeometricEpsilonUM
            );

            // If the outward pass produced nothing, the result is cleared rather than shrunk.
            if (closed.Count == 0)
            {
                result = [];
            }
            else
            {
                result = Offset
                (
                    closed,
                    -closingRadius,
                    GeometryJoinType.Miter,
                    GeometricEpsilonUM
                ).ToPolygons();
            }
        }

        // Claimed area, including the merge and closing growth, is removed from each reached
        // layer, so a later Expand call on these layers cannot claim it again.
        foreach (ExpansionLayer layer in layers)
        {
            if (layer.IsPrimary)
            {
                layer.Shapes = layer.Shapes.Subtracted(result);
            }
        }

        return result;
    }

    /// <summary>
    /// Builds the wave that one source polygon sends into one region. The fronts are pieces just
    /// off the source boundary that lie inside the region; they are grown by InitialStep and then
    /// NumberOfOtherSteps more times by OtherStep, and clipped to the region after each growth.
    /// With 1000 planned, the distances are 37.5375 + 192.4925 + 4 × 192.4925 = 1000.
    /// </summary>
    private static List<List<ScaledPoint>> Expand
    (
        List<List<ScaledPoint>> source,
        List<List<ScaledPoint>> region,
        Parameters parameters
    )
    {
        List<List<ScaledPoint>> fronts = OffsetOpenPaths(source, region, parameters.TinyExpansion);

        if (fronts.Count == 0)
        {
            return [];
        }

        // One offsetter is reused; calling Clear before each AddPath keeps fronts from being
        // offset together.
        PolygonOffset polygonOffset = new(2, 0.1, 0);

        polygonOffset.ArcTolerance = parameters.ArcTolerance;

        polygonOffset.ShortestEdgeLength = parameters.ShortestEdgeLength;

        List<List<ScaledPoint>> wave = [];

        foreach (List<ScaledPoint> front in fronts)
        {
            polygonOffset.Clear();

            polygonOffset.AddPath
            (
                front,
                GeometryJoinType.Round,
                (ScaledPointsEqual(front[0], front[^1]) ? GeometryEndType.Joined : GeometryEndType.Butt)
            );

            List<List<ScaledPoint>> expandedFront = [];

            polygonOffset.Execute(ref expandedFront, parameters.InitialStep);

            wave.AddRange(expandedFront);
        }

        // Clipping right after each growth keeps the wave inside the region, so later steps can
        // only grow from the parts that stayed inside.
        wave = ClipIntersection(wave, region);

        for (int step = 0; step < parameters.NumberOfOtherSteps && wave.Count > 0; ++step)
        {
            List<List<ScaledPoint>> nextWave = [];

            foreach (List<ScaledPoint> path in wave)
            {
                polygonOffset.Clear();

                polygonOffset.AddPath
                (
                    path,
                    GeometryJoinType.Round,
                    GeometryEndType.Polygon
                );

                // Paths that Orientation reports as false are offset by the negated step, and
                // their outputs are reversed before being collected.
                bool isOuter = PolygonClipper.Orientation(path);

                List<List<ScaledPoint>> grown = [];

                polygonOffset.Execute(ref grown, (isOuter ? parameters.OtherStep : -parameters.OtherStep));

                if (!isOuter)
                {
                    foreach (List<ScaledPoint> grownPath in grown)
                    {
                        grownPath.Reverse();
                    }
                }

                nextWave.AddRange(grown);
            }

            wave = ClipIntersection(nextWave, region);
        }

        return wave;
    }

    /// <summary>
    /// Turns the source polygon into lines just off its boundary and keeps only the parts inside
    /// the region. Path 0 is offset by +distance and every later path by −distance, which matches
    /// ContainsPoint's reading of path 0 as the outer boundary and the rest as holes. Each output
    /// is closed by repeating its first point but is passed to the clipper as open, so the clip
    /// yields line pieces.
    /// </summary>
    private static List<List<ScaledPoint>> OffsetOpenPaths
    (
        List<List<ScaledPoint>> source,
        List<List<ScaledPoint>> region,
        double distance
    )
    {
        List<List<ScaledPoint>> rings = [];

        for (int pathIndex = 0; pathIndex < source.Count; pathIndex++)
        {
            List<ScaledPoint> path = source[pathIndex];

            // Paths with fewer than three points enclose no area and are skipped.
            if (path is null || path.Count < 3)
            {
                continue;
            }

            PolygonOffset polygonOffset = new(2, 0.1, 0);

            // The shortest edge scales with the offset; for example, 37.5375 × 0.005 ≈ 0.19.
            polygonOffset.ShortestEdgeLength = distance * OffsetShortestEdgeFactor;

            polygonOffset.AddPath
            (
                path,
                GeometryJoinType.Square,
                GeometryEndType.Polygon
            );

            List<List<ScaledPoint>> offsetPaths = [];

            polygonOffset.Execute(ref offsetPaths, (pathIndex == 0 ? distance : -distance));

            foreach (List<ScaledPoint> offsetPath in offsetPaths)
            {
                if (offsetPath.Count < 2)
                {
                    continue;
                }

                List<ScaledPoint> ring = DeepCopy(offsetPath);

                ring.Add(ring[0]);

                rings.Add(ring);
            }
        }

        if (rings.Count == 0)
        {
            return [];
        }

        PolygonClipper clipper = new();

        clipper.AddPaths(rings, GeometryPathRole.Subject, false);

        clipper.AddPaths(region, GeometryPathRole.Clip, true);

        PolygonTree tree = new();

        clipper.Execute(GeometryClipType.Intersection, tree, GeometryFillRule.NonZero, GeometryFillRule.NonZero);

        List<List<ScaledPoint>> openPaths = PolygonClipper.OpenPathsFromPolyTree(tree);

        // A ring that is clipped as an open path begins and ends at its start point, so clipping
        // can split it there; JoinAt stitches the two pieces that meet at each start point back
        // into one line.
        foreach (ScaledPoint startPoint in rings.Select(static ring => ring[0]))
        {
            JoinAt(openPaths, startPoint);
        }

        return openPaths;
    }

    /// <summary>
    /// Repeatedly takes the first two paths with an end at anchor, orients them so they meet there
    /// and concatenates them; for example, [p, q, a] and [a, r] become [p, q, a, r]. It stops when
    /// fewer than two paths end at anchor, and because each pass removes one path, the loop always
    /// ends.
    /// </summary>
    private static void JoinAt
    (
        List<List<ScaledPoint>> paths,
        ScaledPoint anchor
    )
    {
        // Connect discontinuities.
        while (true)
        {
            List<(List<ScaledPoint> Path, int Index)> touching =
            [
                .. paths
                    .Select(static (path, index) => (path, index))
                    .Where(pair => pair.path.Count > 0
                        && (ScaledPointsEqual(pair.path[0], anchor) || ScaledPointsEqual(pair.path[^1], anchor)))
                    .Take(2)
            ];

            if (touching.Count < 2)
            {
                return;
            }

            (List<ScaledPoint> Path, int Index) first = touching[0];

            (List<ScaledPoint> Path, int Index) second = touching[1];

            List<ScaledPoint> joined = DeepCopy(first.Path);

            List<ScaledPoint> appended = DeepCopy(second.Path);

            if (!ScaledPointsEqual(joined[^1], anchor))
            {
                joined.Reverse();
            }

            if (!ScaledPointsEqual(appended[0], anchor))
            {
                appended.Reverse();
            }

            joined.AddRange(appended.Skip(1));

            // first.Index is smaller than second.Index because touching keeps the list order, so
            // removing second does not shift first.
            paths[first.Index] = joined;

            paths.RemoveAt(second.Index);
        }
    }

    /// <summary>
    /// Copies the subject and intersects it with clip as closed polygons under the Positive fill
    /// rule, so only areas with positive winding count.
    /// </summary>
    private static List<List<ScaledPoint>> ClipIntersection
    (
        IReadOnlyList<List<ScaledPoint>> subject,
        List<List<ScaledPoint>> clip
    )
    {
        if (subject.Count == 0)
        {
            return [];
        }

        PolygonClipper clipper = new();

        clipper.AddPaths(subject.Select(static path => DeepCopy(path)).ToList(), GeometryPathRole.Subject, true);

        clipper.AddPaths(clip, GeometryPathRole.Clip, true);

        List<List<ScaledPoint>> result = [];

        clipper.Execute(GeometryClipType.Intersection, result, GeometryFillRule.Positive, GeometryFillRule.Positive);

        return result;
    }

    /// <summary>
    /// Offsets closed paths by inflation, shrinking them for negative values; it works on copies of
    /// the inputs and returns an empty list for null or empty paths.
    /// </summary>
    private static List<List<ScaledPoint>> Offset
    (
        IReadOnlyList<List<ScaledPoint>>? paths,
        double inflation,
        GeometryJoinType joinType,
        double employedShortestEdge
    )
    {
        if (paths is null || paths.Count == 0)
        {
            return [];
        }

        PolygonOffset polygonOffset = new(2, 0.1, 0);

        polygonOffset.ShortestEdgeLength = employedShortestEdge;

        polygonOffset.AddPaths
        (
            paths.Select(static path => DeepCopy(path)).ToList(),
            joinType,
            GeometryEndType.Polygon
        );

        List<List<ScaledPoint>> result = [];

        polygonOffset.Execute(ref result, inflation);

        return result;
    }

    /// <summary>
    /// Treats path 0 as the outer boundary and later paths as holes. Any nonzero PointInPolygon
    /// result counts as inside, so a point reported as nonzero for a hole means the polygon does
    /// not contain it.
    /// </summary>
    private static bool ContainsPoint
    (
        List<List<ScaledPoint>>? polygon,
        ScaledPoint point
    )
    {
        if (polygon is null || polygon.Count == 0 || PolygonClipper.PointInPolygon(point, polygon[0]) == 0)
        {
            return false;
        }

        for (int holeIndex = 1; holeIndex < polygon.Count; holeIndex++)
        {
            if (PolygonClipper.PointInPolygon(point, polygon[holeIndex]) != 0)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Builds new lists at every level; null becomes an empty list, and the points themselves are
    /// passed through unchanged.
    /// </summary>
    private static List<List<List<ScaledPoint>>> DeepCopy(IReadOnlyList<List<List<ScaledPoint>>>? shapes)
    {
        if (shapes is null)
        {
            return [];
        }

        return [.. shapes.Select(static shape => DeepCopy(shape))];
    }

    private static List<List<ScaledPoint>> DeepCopy(List<List<ScaledPoint>>? shape)
    {
        return shape?.Select(static path => DeepCopy(path)).ToList() ?? [];
    }

    private static List<ScaledPoint> DeepCopy(List<ScaledPoint>? path)
    {
        return path?.Select(static point => point).ToList() ?? [];
    }

    /// <summary>
    /// Uses exact coordinate equality with no tolerance; it detects closed fronts and ring ends in
    /// JoinAt.
    /// </summary>
    private static bool ScaledPointsEqual
    (
        ScaledPoint x,
        ScaledPoint y
    )
    {
        return x.X == y.X && x.Y == y.Y;
    }

    /// <summary>
    /// Distances for one planned expansion; BuildParameters shows how each field is filled.
    /// </summary>
    public sealed record Parameters
    (
        double TinyExpansion,
        double InitialStep,
        double OtherStep,
        int NumberOfOtherSteps,
        double MaximumInflation,
        double ArcTolerance,
        double ShortestEdgeLength
    );

    public sealed record Result
    (
        List<List<List<ScaledPoint>>> BottomBridge,
        List<List<List<ScaledPoint>>> Bottom,
        List<List<List<ScaledPoint>>> Top,
        List<List<List<ScaledPoint>>> RemainingInternalSolid,
        List<List<List<ScaledPoint>>> RemainingSparse
    );

    public sealed record Input
    (
        List<List<List<ScaledPoint>>> BottomBridge,
        List<List<List<ScaledPoint>>> Bottom,
        List<List<List<ScaledPoint>>> Top,
        List<List<List<ScaledPoint>>> InternalSolid,
        List<List<List<ScaledPoint>>> Sparse
    );

    /// <summary>
    /// A region that surfaces may grow into; Expand replaces Shapes after claims and sets IsPrimary
    /// on each call.
    /// </summary>
    internal sealed class ExpansionLayer
    {
        public required List<List<List<ScaledPoint>>> Shapes { get; set; }

        public required Parameters ExpansionParameters { get; set; }

        public bool IsPrimary { get; set; }
    }
}
