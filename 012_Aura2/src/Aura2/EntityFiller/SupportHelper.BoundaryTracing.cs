/*
 * Converts support data between a byte grid, Clipper2 polygons, ScaledPoint polygons and grid
 * cells. TraceBoundaries turns the borders between filled and empty mask cells into closed
 * outlines in mask coordinates, pushed out by an outset. SamplePoints and ExcludeRegions take
 * points from inside one shape and keep the polygon groups of another shape that contain them.
 * ToClipperPaths and ToScaledPointLists convert between the two polygon forms with a factor of
 * 1000. The cell routines work at that raw scale and multiply GridSpacing and OutlineWidth by 1000
 * to match.
 */
using Aura2.Aura;
using Aura2.Aura.Engine.Util;
using Aura2.Geometry;
using Clipper2Lib;
using g3;

namespace Aura2.EntityFiller;

public static partial class SupportHelper
{
    /// <summary>
    /// Builds directed unit edges between differing cells, chains them into closed cycles, keeps
    /// only corner vertices and moves each corner by outset. Throws InvalidOperationException when
    /// a chain cannot be closed.
    /// </summary>
    private static Paths64 TraceBoundaries(
        GridInfo mask,
        byte[] support,
        double outset,
        CancellationToken cancellationToken)
    {
        // edgesByStart maps a vertex to the indexes in edges of the edges that start there. The
        // tracing loop uses it to find the edge that continues from a vertex.
        var edges = new List<GridEdge>();
        var edgesByStart = new Dictionary<(int X, int Y), List<int>>();

        // Both loops start at 1 so that index - 1 and index - Width stay inside support. Row 0 and
        // column 0 are only read as neighbours, so no edges are made along their own top or left
        // borders.
        for (var y = 1; y < mask.Height; ++y)
        {
            cancellationToken.ThrowIfCancellationRequested();

            for (var x = 1; x < mask.Width; ++x)
            {
                var index = (y * mask.Width) + x;

                var left = support[index - 1] > 0;

                var up = support[index - mask.Width] > 0;

                var current = support[index] > 0;

                // The direction puts the filled cell on the right-hand side of the edge, in the
                // same sense the cross product below uses for turns. For example, a filled left
                // cell gives (x, y+1) to (x, y), pointing -Y with the filled side at -X.
                if (left != current)
                {
                    AddDirectedEdge(
                        left
                            ? new GridEdge(x, y + 1, x, y)
                            : new GridEdge(x, y, x, y + 1),
                        edges,
                        edgesByStart);
                }

                if (up != current)
                {
                    AddDirectedEdge(
                        up
                            ? new GridEdge(x, y, x + 1, y)
                            : new GridEdge(x + 1, y, x, y),
                        edges,
                        edgesByStart);
                }
            }
        }

        // used marks edges already placed in a cycle, so each edge ends up in at most one output
        // path.
        var used = new bool[edges.Count];
        var componentPaths = new Paths64();

        for (var edgeIndex = 0; edgeIndex < edges.Count; ++edgeIndex)
        {
            cancellationToken.ThrowIfCancellationRequested();

            if (used[edgeIndex])
            {
                continue;
            }

            var cycle = new List<(int X, int Y)>();
            used[edgeIndex] = true;

            var currentEdge = edges[edgeIndex];
            cycle.Add((currentEdge.End.X, currentEdge.End.Y));

            var closed = false;

            // Follows edges from the current end vertex until the starting edge turns up among the
            // outgoing edges, or until no outgoing edges are registered at that vertex.
            while (edgesByStart.TryGetValue((currentEdge.End.X, currentEdge.End.Y), out var outgoingList))
            {
                cancellationToken.ThrowIfCancellationRequested();

                var bestIndex = -1;

                // Candidates are scanned in list order. The first unused one becomes the fallback,
                // and a later candidate replaces it only if it turns left. If the starting edge
                // shows up first, the cycle closes at once.
                foreach (var candidateIndex in outgoingList)
                {
                    if (candidateIndex == edgeIndex)
                    {
                        closed = true;
                        break;
                    }

                    if (used[candidateIndex])
                    {
                        continue;
                    }

                    if (bestIndex < 0)
                    {
                        bestIndex = candidateIndex;
                        continue;
                    }

                    var candidate = edges[candidateIndex];

                    long currentDx = currentEdge.End.X - currentEdge.Start.X;
                    long currentDy = currentEdge.End.Y - currentEdge.Start.Y;

                    long candidateDx = candidate.End.X - candidate.Start.X;
                    long candidateDy = candidate.End.Y - candidate.Start.Y;

                    // Take the first next edge that turns left relative to the incoming direction.
                    var cross = currentDx * candidateDy - candidateDx * currentDy;
                    // Example: moving along (1, 0), a candidate along (0, 1) gives 1*1 - 0*0 = 1,
                    // which is a left turn, while (0, -1) gives -1.
                    if (cross > 0)
                    {
                        bestIndex = candidateIndex;
                        break;
                    }
                }

                if (closed)
                {
                    break;
                }

                // Every outgoing edge here is already used and none of them is the starting edge,
                // so the walk cannot go on.
                if (bestIndex < 0)
                {
                    throw new InvalidOperationException("Support boundary is not closed.");
                }

                used[bestIndex] = true;
                currentEdge = edges[bestIndex];
                cycle.Add((currentEdge.End.X, currentEdge.End.Y));
            }

            // Reached when the end vertex has no entry in edgesByStart.
            if (!closed)
            {
                throw new InvalidOperationException("Support boundary is not closed.");
            }

            // A cycle with fewer than three vertices cannot enclose any area, so it is dropped.
            if (cycle.Count < 3)
            {
                continue;
            }

            var path = new Path64(cycle.Count);

            for (var i = 0; i < cycle.Count; ++i)
            {
                var prev = cycle[i == 0 ? cycle.Count - 1 : i - 1];
                var current = cycle[i];
                var next = cycle[i + 1 == cycle.Count ? 0 : i + 1];

                var dx = next.X - prev.X;
                var dy = next.Y - prev.Y;

                // If the previous and next vertices share an X or a Y, the current vertex lies on
                // a straight run and is left out. Only corners become path points.
                if (dx == 0 || dy == 0)
                {
                    continue;
                }

                var rawX = mask.XOrigin + (current.X * mask.CellSize);
                var rawY = mask.YOrigin + (current.Y * mask.CellSize);

                // The shift moves both edges that meet at the corner away from the filled side by
                // outset. For example, prev (0,0), current (1,0), next (1,1) gives dx = 1 and dy =
                // 1, so the corner moves to X - outset and Y + outset. The shift is applied after
                // scaling by CellSize.
                rawY += dx < 0 ? -outset : outset;
                rawX += dy > 0 ? -outset : outset;

                path.Add(new Point64(RoundToLong(rawX), RoundToLong(rawY)));
            }

            // Dropping the straight-run vertices can leave fewer than three points, and such a
            // path is discarded.
            if (path.Count >= 3)
            {
                componentPaths.Add(path);
            }
        }

        return componentPaths;
    }

    /// <summary>
    /// Rounds halves to even, and throws OverflowException instead of wrapping when the value does
    /// not fit in a long.
    /// </summary>
    private static long RoundToLong(double value)
    {
        return checked((long)Math.Round(value, MidpointRounding.ToEven));
    }

    /// <summary>
    /// Collects a few points from just inside each independent polygon group of shape, for use by
    /// ExcludeRegions.
    /// </summary>
    private static List<Point64> SamplePoints(
        Paths64 shape,
        CancellationToken cancellationToken)
    {
        var notchPoints = new List<Point64>();

        foreach (var polygonPaths in DivideIndependentPolies(shape))
        {
            cancellationToken.ThrowIfCancellationRequested();

            // Shrinking by 10 raw units pulls the sampled points off the boundary. A group that
            // disappears after shrinking gives no points.
            var eroded = Clipper.InflatePaths(polygonPaths, -10.0, JoinType.Square, EndType.Polygon);
            var erodedOuter = eroded.FirstOrDefault(path => path is { Count: > 0 });

            if (erodedOuter is null)
            {
                continue;
            }

            // Count is at least 1 here, so step is never zero. For 10 points, step = 10 / 4 = 2
            // and indices 0, 2, 4, 6, 8 are taken, which is five points. For 3 points, all three
            // are taken.
            var sampleCount = Math.Min(erodedOuter.Count, 4);
            var step = erodedOuter.Count / sampleCount;

            for (var i = 0; i < erodedOuter.Count; i += step)
            {
                notchPoints.Add(erodedOuter[i]);
            }
        }

        return notchPoints;
    }

    /// <summary>
    /// Keeps, as copies, only the groups of shape that contain at least one notch point according
    /// to IsPointInside. All other groups are left out.
    /// </summary>
    private static Paths64 ExcludeRegions(
        Paths64 shape,
        List<Point64> notchPoints,
        CancellationToken cancellationToken)
    {
        var mated = new Paths64();

        foreach (var polygonPaths in DivideIndependentPolies(shape))
        {
            cancellationToken.ThrowIfCancellationRequested();

            if (!notchPoints.Any(notch => IsPointInside(notch, polygonPaths)))
            {
                continue;
            }

            foreach (var outLine in polygonPaths)
            {
                mated.Add(new Path64(outLine));
            }
        }

        return mated;
    }

    /// <summary>
    /// The point must be inside or on paths[0], and strictly outside every later path. A point
    /// lying on a later path counts as not inside.
    /// </summary>
    private static bool IsPointInside(Point64 point, Paths64 paths)
    {
        if (paths.Count == 0 || Clipper.PointInPolygon(point, paths[0]) == PointInPolygonResult.IsOutside)
        {
            return false;
        }

        for (var index = 1; index < paths.Count; ++index)
        {
            if (Clipper.PointInPolygon(point, paths[index]) != PointInPolygonResult.IsOutside)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Rotates all paths around (0, 0) by an angle in degrees. Positive angle = counter-clockwise.
    /// </summary>
    private static Paths64 RotatePaths2(Paths64 paths, double angleDegrees)
    {
        if (paths == null || paths.Count == 0)
            return [];

        // A near-zero angle skips the trigonometry. Each path is still copied, so the caller never
        // shares lists with the input.
        if (Math.Abs(angleDegrees) < 1e-12)
            return new Paths64(paths.Select(path => new Path64(path)));

        var angleRadians = angleDegrees * Math.PI / 180.0;

        var cos = Math.Cos(angleRadians);
        var sin = Math.Sin(angleRadians);

        var rotated = new Paths64(paths.Count);

        foreach (var path in paths)
        {
            var newPath = new Path64(path.Count);

            foreach (var p in path)
            {
                // Standard counter-clockwise rotation. The checked context makes an out-of-range
                // double-to-long cast throw instead of giving an undefined value.
                newPath.Add(checked(new Point64(
                    (long)Math.Round(p.X * cos - p.Y * sin, MidpointRounding.ToEven),
                    (long)Math.Round(p.X * sin + p.Y * cos, MidpointRounding.ToEven))));
            }

            rotated.Add(newPath);
        }

        return rotated;
    }
    
    /// <summary>
    /// Example with spacing 10: SnapFloor(25) = 20, SnapCeiling(25) = 30, and SnapFloor(-25) = -30,
    /// because Floor rounds toward negative infinity.
    /// </summary>
    private static long SnapFloor(double value, long spacing) => checked(((long)Math.Floor(value / spacing)) * spacing);

    private static long SnapCeiling(double value, long spacing) => checked(((long)Math.Ceiling(value / spacing)) * spacing);

    /// <summary>
    /// Converts ScaledPoint polygons into Clipper2 paths.
    /// </summary>
    private static Paths64 ToClipperPaths(List<List<List<ScaledPoint>>> polygons)
    {
        var paths = new Paths64();

        if (polygons == null)
        {
            return paths;
        }

        // All contours of all polygons go into one flat Paths64, so the grouping into polygons is
        // lost. ToScaledPointLists rebuilds groups through DivideIndependentPolies.
        foreach (var polygon in polygons)
        {
            if (polygon == null)
            {
                continue;
            }

            foreach (var contour in polygon)
            {
                // Null contours and contours with fewer than three points are skipped, because
                // they enclose no area.
                if (contour == null || contour.Count < 3)
                {
                    continue;
                }

                var path = new Path64(contour.Count);

                foreach (var p in contour)
                {
                    path.Add(new Point64(
                        checked(p.X * 1000),
                        checked(p.Y * 1000)));
                }

                paths.Add(path);
            }
        }

        return paths;
    }

    /// <summary>
    /// Converts Clipper2 paths into ScaledPoint polygons.
    ///
    /// Important:
    /// - Clipper paths are scaled by 1000
    /// - ScaledPoint expects raw scaled units, so we divide by 1000 here
    /// </summary>
    private static List<List<List<ScaledPoint>>> ToScaledPointLists(Paths64 paths)
    {
        var result = new List<List<List<ScaledPoint>>>();

        foreach (var pathsGroup in DivideIndependentPolies(paths))
        {
            var polygon = new List<List<ScaledPoint>>();

            foreach (var path in pathsGroup)
            {
                var contour = new List<ScaledPoint>();

                foreach (var intPoint in path)
                {
                    // Rounding halves to even means that 1499 becomes 1, while 1500 and 2500 both
                    // become 2.
                    var p = new ScaledPoint(
                        checked((long)Math.Round(intPoint.X / 1000.0, MidpointRounding.ToEven)),
                        checked((long)Math.Round(intPoint.Y / 1000.0, MidpointRounding.ToEven)),
                        0);

                    // Neighbouring points that round to the same ScaledPoint are merged, and a
                    // closing point equal to the first is removed below. Contours left with fewer
                    // than three points are dropped.
                    if (contour.Count > 0 && contour[^1].IsTheSame(p))
                    {
                        continue;
                    }

                    contour.Add(p);
                }

                if (contour.Count > 1 && contour[0].IsTheSame(contour[^1]))
                {
                    contour.RemoveAt(contour.Count - 1);
                }

                if (contour.Count >= 3)
                {
                    polygon.Add(contour);
                }
            }

            if (polygon.Count > 0)
            {
                result.Add(polygon);
            }
        }

        return result;
    }

    /// <summary>
    /// Returns each grid cell whose circle of diameter GridSpacing overlaps the offset support by a
    /// nonzero area. Only cells inside the range from TryComputeBounds are tested.
    /// </summary>
    internal static HashSet<Cell2> FindOccupiedCells(
        List<List<List<ScaledPoint>>> supportLayer,
        GridSettings settings,
        CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();

        var seedNodes = new HashSet<Cell2>();

        if (!supportLayer.TrueAny())
        {
            return seedNodes;
        }

        // This is the same conversion and offset that TryFindBounds applies, so both of them see
        // the same geometry.
        var expandedSupport = ToClipperPaths(supportLayer)
                              .MultiInflatePathsNonOverlapping(-settings.ContourOffset);

        if (expandedSupport.Count == 0 || !TryComputeBounds(expandedSupport, settings, out var searchBounds))
        {
            return seedNodes;
        }

        var searchGridStepRaw = checked(settings.GridSpacing * 1000);

        for (long y = searchBounds.MinY; y <= searchBounds.MaxY; y++)
        {
            cancellationToken.ThrowIfCancellationRequested();

            for (long x = searchBounds.MinX; x <= searchBounds.MaxX; x++)
            {
                cancellationToken.ThrowIfCancellationRequested();

                var node = new Cell2(x, y);

                var searchRadiusCircle = new Paths64();
                searchRadiusCircle.Add(node.CircleWithDiameter(searchGridStepRaw));

                // Clipper.Area is in raw units squared. Any overlap above 1E-07 counts, so even a
                // touching sliver marks the cell.
                if (Math.Abs(Clipper.Area(
                        Clipper.Intersect(expandedSupport, searchRadiusCircle, FillRule.NonZero))) > 1E-07)
                {
                    seedNodes.Add(node);
                }

                // With an inclusive bound of long.MaxValue, x++ would wrap and x <= MaxX would
                // stay true. Breaking here ends the loop instead. The check on y does the same for
                // rows.
                if (x == long.MaxValue)
                {
                    break;
                }
            }

            if (y == long.MaxValue)
            {
                break;
            }
        }

        return seedNodes;
    }

    /// <summary>
    /// Gives the cell range that FindOccupiedCells would search for the same polygons and settings.
    /// </summary>
    internal static bool TryFindBounds(
        List<List<List<ScaledPoint>>> polygons,
        GridSettings settings,
        out CellRange bounds)
        => TryComputeBounds(ToClipperPaths(polygons).MultiInflatePathsNonOverlapping(-settings.ContourOffset),
            settings, out bounds);

    private static bool TryComputeBounds(
        Paths64? polygons,
        GridSettings settings,
        out CellRange bounds)
    {
        // bounds gets a value first because it is an out parameter and must be assigned even when
        // the method returns false.
        bounds = default!;
        if (polygons == null || polygons.Count == 0)
        {
            return false;
        }

        var polygonBounds = Clipper.GetBounds(polygons);

        var minX = Math.Min(polygonBounds.left, polygonBounds.right);
        var maxX = Math.Max(polygonBounds.left, polygonBounds.right);
        var minY = Math.Min(polygonBounds.top, polygonBounds.bottom);
        var maxY = Math.Max(polygonBounds.top, polygonBounds.bottom);

        // Geometry with zero width or zero height gives no range.
        if (minX >= maxX || minY >= maxY)
        {
            return false;
        }

        var gridStepRaw = checked(settings.GridSpacing * 1000);

        // Cell indexes are the raw bounds divided by the grid step in raw units, and CeilDiv minus
        // one gives an inclusive upper index. The checked context turns any overflow into an
        // exception.
        bounds = checked(new CellRange(
            FloorDiv(minX, gridStepRaw),
            CeilDiv(maxX, gridStepRaw) - 1,
            FloorDiv(minY, gridStepRaw),
            CeilDiv(maxY, gridStepRaw) - 1));

        if (bounds.MinX > bounds.MaxX)
        {
            return false;
        }

        return bounds.MinY <= bounds.MaxY;
    }

    /// <summary>
    /// Builds the outline polygon of a grid cell.
    /// </summary>
    internal static List<List<List<ScaledPoint>>> BuildCellOutline(Cell2 start, GridSettings settings)
    {
        var gridStepRaw = checked(settings.GridSpacing * 1000);
        var outlineWidthRaw = checked(settings.OutlineWidth * 1000);

        var solute = new Paths64();
        solute.Add(start.CircleWithDiameter(gridStepRaw));
        // The cell circle is grown by a third of the raw outline width plus 5 with square joins,
        // then offset by +ContourOffset. For example, OutlineWidth 3 gives 3000 / 3 + 5 = 1005 raw
        // units.
        return ToScaledPointLists(
            Clipper.InflatePaths(solute, outlineWidthRaw / 3.0 + 5.0, JoinType.Square, EndType.Polygon)
                .MultiInflatePathsNonOverlapping(settings.ContourOffset));
    }
}
