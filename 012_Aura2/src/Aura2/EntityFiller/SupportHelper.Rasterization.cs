/*
 * Converts Clipper2 integer paths into row-major byte masks on a grid and turns masks back into
 * paths. BuildRaster derives the grid geometry from the boundary bounds and stores it, with
 * converted boundary paths and an obstacle mask, in a GridInfo through setter delegates.
 * RasterizePaths fills paths with a scanline pass under a non-zero winding rule, then marks every
 * cell an edge passes through. The remaining helpers test segments against cells, filter masks by
 * neighbourhood, sweep cell blocks in set directions, and intersect traced contours with the
 * boundaries. Every mask is indexed as row * width + column, and long loops check the cancellation
 * token.
 */
using Clipper2Lib;
using System.Numerics;

namespace Aura2.EntityFiller;

public static partial class SupportHelper
{
    /// <summary>
    /// This function tests whether the 3 vertices form a degenerate corner: a zero length side or a nearly colinear turn back
    /// </summary>
    /// <param name="v1">First point</param>
    /// <param name="v2">Second point</param>
    /// <param name="v3">Third point</param>
    /// <returns>Returns whether the corner at the second point is degenerate</returns>
    private static bool IsDegenerateTriangle(Clipper2Lib.Point64 v1, Clipper2Lib.Point64 v2, Clipper2Lib.Point64 v3)
    {
        // Coordinates are widened to BigInteger so that the differences and products below cannot
        // overflow, even for coordinates near the limits of long.
        var x1 = new BigInteger(v1.X);
        var y1 = new BigInteger(v1.Y);
        var x2 = new BigInteger(v2.X);
        var y2 = new BigInteger(v2.Y);
        var x3 = new BigInteger(v3.X);
        var y3 = new BigInteger(v3.Y);
        // d1,d2 is the edge from v1 to v2 and d3,d5 the edge from v2 to v3; the corner is judged
        // at v2.
        var d1 = x2 - x1;
        var d2 = y2 - y1;
        var d3 = x3 - x2;
        var d5 = y3 - y2;
        // s is the dot product of the incoming and outgoing edges. It is positive when the path
        // keeps going forward and negative when it turns back; for v1=(0,0), v2=(10,0), v3=(0,0)
        // it is 10*-10 = -100.
        var s = d1 * d3 + d2 * d5;
        if (s > ConstantProvider.GetConstant(3))
            return ConstantProvider.GetConstant(3) != 0;
        // s1 and s2 are built from the components of each edge, each raised to the same constant
        // power. They are compared with a constant to detect a side that has no length.
        var s1 = System.Math.Pow((double)d1, ConstantProvider.NumericConstants(3)) + System.Math.Pow((double)d2, ConstantProvider.NumericConstants(3));
        var s2 = System.Math.Pow((double)d3, ConstantProvider.NumericConstants(3)) + System.Math.Pow((double)d5, ConstantProvider.NumericConstants(3));
        // When the edges are exactly perpendicular, the result depends only on those two per-edge
        // sums.
        if (s.IsZero)
        {
            if (s1 == ConstantProvider.NumericConstants(7))
                return ConstantProvider.GetConstant(0) != 0;
            return s2 == ConstantProvider.NumericConstants(7);
        }
        // sin is the 2D cross product, computed exactly in BigInteger before it is converted. In
        // the turn-back example it is 10*0 - (-10)*0 = 0, so the ratio on the next line is 0.
        var sin = (double)(d1 * d5 - d3 * d2);
        // The squared cross product is divided by the larger edge sum, so the threshold does not
        // depend on the size of the geometry.
        return sin * sin / System.Math.Max(s1, s2) < ConstantProvider.NumericConstants(104);
    }

    /// <summary>
    /// Null and empty inputs are treated alike. The union is run only when both sides have paths;
    /// otherwise the other side goes through FillOrEmpty.
    /// </summary>
    private static Clipper2Lib.Paths64 SafeUnion(Clipper2Lib.Paths64 recoveryBoundary, Clipper2Lib.Paths64 bigBoundary)
    {
        if (recoveryBoundary == null || recoveryBoundary.Count == 0)
        {
            return FillOrEmpty.Invoke(bigBoundary);
        }
        if (bigBoundary == null || bigBoundary.Count == 0)
        {
            return FillOrEmpty.Invoke(recoveryBoundary);
        }
        return PathUnion2.Invoke(recoveryBoundary, bigBoundary, (FillRule)ConstantProvider.GetConstant(0));
    }

    /// <summary>
    /// The grid built here is the base for the later mask passes. Cancellation is checked once at
    /// the start and then passed to each conversion.
    /// </summary>
    private static GridInfo BuildRaster(Paths64 boundaries, Paths64 obstacles, long xoffset, long pixelSize, CancellationToken cancel)
    {
        cancel.ThrowIfCancellationRequested();
        // Only the boundary paths set the extent. Obstacles are rasterized into the same frame and
        // are cut off at its edges.
        Rect64 bounds = PathBounds.Invoke(boundaries);
        // Despite their names, expectedWidth and expectedHeight hold the snapped left and top
        // edges. All four edges are widened by a constant margin and snapped by the GridFloor and
        // GridCeil delegates with xoffset as the step.
        long expectedWidth = GridFloor.Invoke(bounds.left - ConstantProvider.GetConstant(77), xoffset);
        long expectedHeight = GridFloor.Invoke(bounds.top - ConstantProvider.GetConstant(77), xoffset);
        long expectedRight = GridCeil.Invoke(bounds.right + ConstantProvider.GetConstant(77), xoffset);
        long expectedBottom = GridCeil.Invoke(bounds.bottom + ConstantProvider.GetConstant(77), xoffset);
        // loosenessChosen divides xoffset by the adjusted pixel size and is clamped to a fixed
        // range. The checked cast throws OverflowException if the quotient does not fit an int.
        int loosenessChosen = Math.Clamp(checked((int)(xoffset / (pixelSize + ConstantProvider.GetConstant(45)))), ConstantProvider.GetConstant(0), ConstantProvider.GetConstant(18));
        // loosenessMeters is the raster step in path units. It is the larger of the adjusted pixel
        // size and xoffset shared out over loosenessChosen.
        double loosenessMeters = Math.Max((double)(pixelSize + ConstantProvider.GetConstant(52)), (double)xoffset / loosenessChosen);
        // The origin is moved one step before the snapped left and top edges, which leaves a
        // border around the paths.
        double startingX = expectedWidth - loosenessMeters;
        double startingY = expectedHeight - loosenessMeters;
        // Pixel counts are the snapped span plus extra steps, divided by the step and rounded up.
        // The checked cast guards against huge spans.
        int wideness = checked((int)Math.Ceiling((expectedRight - expectedWidth + ConstantProvider.NumericConstants(3) * loosenessMeters) / loosenessMeters));
        int tallness = checked((int)Math.Ceiling((expectedBottom - expectedHeight + ConstantProvider.NumericConstants(3) * loosenessMeters) / loosenessMeters));
        // The divisor is added before the integer division so that a partial block still counts as
        // a whole block. The result is floored at a constant.
        int columns = Math.Max(ConstantProvider.GetConstant(0), (wideness + loosenessChosen - ConstantProvider.GetConstant(8)) / loosenessChosen);
        int rows = Math.Max(ConstantProvider.GetConstant(0), (tallness + loosenessChosen - ConstantProvider.GetConstant(8)) / loosenessChosen);
        // The raster size is rounded to whole blocks plus a constant, so every block that
        // PropagateFlags walks lies inside the raster.
        int boundaryWidth = checked(columns * loosenessChosen + ConstantProvider.GetConstant(5));
        int boundaryHeight = checked(rows * loosenessChosen + ConstantProvider.GetConstant(5));
        GridInfo grid = RasterFactory.Invoke();
        RasterWidthSetter.Invoke(grid, boundaryWidth);
        RasterHeightSetter.Invoke(grid, boundaryHeight);
        CellColumnsSetter.Invoke(grid, columns);
        CellRowsSetter.Invoke(grid, rows);
        CellSizeSetter.Invoke(grid, loosenessChosen);
        // OffsetXSetter stores the step, OffsetYSetter the X origin and ScaleSetter the Y origin.
        // Code that reads the grid must take the values in this pairing.
        OffsetXSetter.Invoke(grid, loosenessMeters);
        OffsetYSetter.Invoke(grid, startingX);
        ScaleSetter.Invoke(grid, startingY);
        // Boundaries and obstacles go through RasterBoundsReader with the same size, step and
        // origin, so their masks line up pixel for pixel.
        BoundaryPathsSetter.Invoke(grid, RasterBoundsReader.Invoke(boundaries, boundaryWidth, boundaryHeight, loosenessMeters, startingX, startingY, cancel));
        byte[] marks = PathMaskBuilder.Invoke(RasterBoundsReader.Invoke(obstacles, boundaryWidth, boundaryHeight, loosenessMeters, startingX, startingY, cancel), boundaryWidth, boundaryHeight, cancel);
        MaskSetter.Invoke(grid, marks, cancel);
        return grid;
    }

    /// <summary>
    /// Returns a width*height mask in which the cells filled under the non-zero rule, and the cells
    /// crossed by an edge, are set.
    /// </summary>
    private static byte[] RasterizePaths(Paths64 boundaries, int width, int height, double pixelSize, double xoffset, double yoffset, CancellationToken cancel)
    {
        // The context carries origin and cell size into ToVertices, which converts each path into
        // grid vertices.
        RadiusContext context = RasterParamsFactory.Invoke();
        context.OriginX = xoffset;
        context.CellSize = pixelSize;
        context.OriginY = yoffset;
        cancel.ThrowIfCancellationRequested();
        // The mask is allocated before the empty check, so null or empty input still returns a
        // full-size zeroed mask. The checked multiply throws if width*height overflows.
        byte[] marks = new byte[checked(width * height)];
        if (boundaries == null || boundaries.Count == 0)
        {
            return marks;
        }
        // Where keeps only the paths for which the IsPathTooSmall predicate returns true.
        List<List<GridVertex>> convertResult = boundaries
            .Where(DelegateCache2.Instance.IsPathTooSmall)
            .Select(context.ToVertices)
            .ToList();

        List<Crossing> activeEdges = [];
        // One scanline per raster row; the crossing list is reused between rows to avoid new
        // allocations.
        for (int y = ConstantProvider.GetConstant(3); y < height; y += ConstantProvider.GetConstant(0))
        {
            cancel.ThrowIfCancellationRequested();
            // The scanline is sampled at a fixed offset inside the row, in vertex units. The
            // checked arithmetic guards large rows.
            long row = checked((long)y * ConstantProvider.GetConstant(21) + ConstantProvider.GetConstant(22));

            // 1. Gather intersections
            activeEdges.Clear();
            foreach (var path in convertResult)
            {
                // prev starts at the last vertex so that the closing edge from last back to first
                // is included.
                GridVertex prev = path[path.Count - ConstantProvider.GetConstant(0)];
                foreach (GridVertex next in path)
                {
                    GridVertex current = next;
                    int direction;
                    // The test is half-open (<= on one end, > on the other). A vertex lying
                    // exactly on the scanline is then counted once, not once for each edge that
                    // meets there, and horizontal edges give no crossing.
                    if (EdgeXReader.Invoke(ref prev) <= row && EdgeXReader.Invoke(ref current) > row)
                    {
                        direction = ConstantProvider.GetConstant(0);
                    }
                    else if (EdgeXReader.Invoke(ref current) <= row && EdgeXReader.Invoke(ref prev) > row)
                    {
                        direction = -1;
                    }
                    else
                    {
                        prev = current;
                        continue;
                    }
                    // Linear interpolation of the other coordinate at the scanline. The divisor is
                    // never zero, because the two EdgeXReader values straddle row and so differ.
                    double x = EdgeYReader.Invoke(ref prev) + (row - EdgeXReader.Invoke(ref prev)) * ((double)EdgeYReader.Invoke(ref current) - (double)EdgeYReader.Invoke(ref prev)) / ((double)EdgeXReader.Invoke(ref current) - (double)EdgeXReader.Invoke(ref prev));
                    activeEdges.Add(new Crossing(x, direction));
                    prev = current;
                }
            }

            // 2. Fill the spans with a non-zero winding
            activeEdges.Sort(DelegateCache2.Instance.CompareSortItems2);
            // winding is the running sum of crossing directions from left to right across the row.
            int winding = ConstantProvider.GetConstant(3);
            int index = ConstantProvider.GetConstant(3);
            while (index < activeEdges.Count)
            {
                Crossing edge = activeEdges[index];
                double left = EdgeCrossingKeyReader.Invoke(ref edge);
                // Crossings at the same position are summed together before a span is judged.
                // Coincident edges that cancel out then leave no filled span.
                while (index < activeEdges.Count)
                {
                    edge = activeEdges[index];
                    if (EdgeCrossingKeyReader.Invoke(ref edge) != left)
                    {
                        break;
                    }
                    winding += EdgeWeightReader.Invoke(ref edge);
                    index += ConstantProvider.GetConstant(0);
                }
                // A span is filled only if the winding is non-zero and a further crossing exists
                // to close it on the right.
                if (winding != 0 && index < activeEdges.Count)
                {
                    edge = activeEdges[index];
                    double right = EdgeCrossingKeyReader.Invoke(ref edge);
                    // The left edge is rounded up and the right edge down, so only columns whose
                    // sample point lies within the span are filled, clamped to the raster.
                    int first = Math.Max(ConstantProvider.GetConstant(3), checked((int)Math.Ceiling((left - ConstantProvider.NumericConstants(200)) / ConstantProvider.NumericConstants(201))));
                    int last = Math.Min(width - ConstantProvider.GetConstant(0), checked((int)Math.Floor((right - ConstantProvider.NumericConstants(200)) / ConstantProvider.NumericConstants(201))));
                    for (int col = first; col <= last; col += ConstantProvider.GetConstant(0))
                    {
                        RasterFillWriter.Invoke(marks, width, height, col, y);
                    }
                }
            }
        }

        // 3. Mark every cell the edges pass through
        foreach (var path in convertResult)
        {
            cancel.ThrowIfCancellationRequested();
            // The closing edge wraps here too. This outline pass runs after the fill, so thin
            // parts that no scanline sample hits are still marked.
            GridVertex prev = path[path.Count - ConstantProvider.GetConstant(0)];
            foreach (GridVertex current in path)
            {
                EdgeSegmentPainter.Invoke(marks, width, height, prev, current);
                prev = current;
            }
        }
        return marks;
    }

    /// <summary>
    /// Maps a coordinate to a grid index by subtracting the origin, dividing by the pixel size,
    /// scaling, adding a constant and flooring. The checked cast throws on overflow.
    /// </summary>
    private static long ToGridIndex(long value, double origin, double pixelSize)
    {
        return checked((long)Math.Floor((value - origin) / pixelSize * ConstantProvider.NumericConstants(201) + ConstantProvider.NumericConstants(16)));
    }

    /// <summary>
    /// Marks every cell touched by one segment. It first limits the search to the segment's
    /// bounding box in cells, then tests each candidate cell exactly.
    /// </summary>
    private static void FillEdgeSpan(byte[] marks, int width, int height, GridVertex begin, GridVertex end)
    {
        // The cell size is the same constant that RasterizePaths uses to place scanlines, so both
        // passes share one vertex scale.
        long cellSize = ConstantProvider.GetConstant(21);
        // EdgeYReader gives columns and EdgeXReader gives rows, matching the scanline pass. The
        // box is clamped to the raster.
        int left = Math.Max(ConstantProvider.GetConstant(3), checked((int)Math.Floor((double)Math.Min(EdgeYReader.Invoke(ref begin), EdgeYReader.Invoke(ref end)) / (double)cellSize)));
        int right = Math.Min(width - ConstantProvider.GetConstant(0), checked((int)Math.Floor((double)Math.Max(EdgeYReader.Invoke(ref begin), EdgeYReader.Invoke(ref end)) / (double)cellSize)));
        int top = Math.Max(ConstantProvider.GetConstant(3), checked((int)Math.Floor((double)Math.Min(EdgeXReader.Invoke(ref begin), EdgeXReader.Invoke(ref end)) / (double)cellSize)));
        int bottom = Math.Min(height - ConstantProvider.GetConstant(0), checked((int)Math.Floor((double)Math.Max(EdgeXReader.Invoke(ref begin), EdgeXReader.Invoke(ref end)) / (double)cellSize)));
        for (int y = top; y <= bottom; y += ConstantProvider.GetConstant(0))
        {
            for (int x = left; x <= right; x += ConstantProvider.GetConstant(0))
            {
                // The cell test gets the segment plus the cell's corner and size in vertex units,
                // the same argument shape SegmentHitsCell takes.
                if (CellOverlapTest.Invoke(begin, end, checked(x * cellSize), checked(y * cellSize), cellSize))
                {
                    RasterFillWriter.Invoke(marks, width, height, x, y);
                }
            }
        }
    }

    /// <summary>
    /// A parametric clip of the segment against the cell's two slabs. The segment hits the cell if
    /// a parameter interval remains inside both.
    /// </summary>
    private static bool SegmentHitsCell(GridVertex begin, GridVertex end, long left, long top, long size)
    {
        double enter = ConstantProvider.NumericConstants(7);
        double exit = ConstantProvider.NumericConstants(2);
        // The && skips the second axis once the first has emptied the interval. enter and exit are
        // shared by ref, so the second clip narrows what the first left.
        if (SegmentRangeClipper.Invoke(EdgeYReader.Invoke(ref begin), (double)EdgeYReader.Invoke(ref end) - (double)EdgeYReader.Invoke(ref begin), left, left + size, ref enter, ref exit)
            && SegmentRangeClipper.Invoke(EdgeXReader.Invoke(ref begin), (double)EdgeXReader.Invoke(ref end) - (double)EdgeXReader.Invoke(ref begin), top, top + size, ref enter, ref exit))
        {
            // The comparison is strict, so a segment that only touches a cell at a single
            // parameter value does not count as a hit.
            return enter < exit;
        }
        return ConstantProvider.GetConstant(3) != 0;
    }

    /// <summary>
    /// Narrows [enter, exit] to the parameters where start + t*delta lies between min and max.
    /// </summary>
    private static bool ClipLineToRange(double start, double delta, double min, double max, ref double enter, ref double exit)
    {
        // When delta is zero the line runs parallel to the slab, so the interval is not narrowed.
        // A hit depends only on whether start lies strictly between min and max.
        if (delta == ConstantProvider.NumericConstants(7))
        {
            if (start > min)
            {
                return start < max;
            }
            return ConstantProvider.GetConstant(3) != 0;
        }
        // near and far are where the line reaches min and max. For start=0, delta=10, min=2, max=5
        // they are 0.2 and 0.5.
        double near = (min - start) / delta;
        double far = (max - start) / delta;
        // A negative delta reverses the order: start=10, delta=-10 gives 0.8 and 0.5, which the
        // swap turns into 0.5 and 0.8.
        if (near > far)
        {
            double swap = far;
            far = near;
            near = swap;
        }
        enter = Math.Max(enter, near);
        exit = Math.Min(exit, far);
        return enter < exit;
    }

    private static void SetPixelIfInside(byte[] marks, int width, int height, int col, int row)
    {
        // Out-of-range cells are ignored silently, so callers may pass positions from unclamped
        // arithmetic.
        if (col < ConstantProvider.GetConstant(3) || col >= width || row < ConstantProvider.GetConstant(3) || row >= height)
        {
            return;
        }
        //we're littering the area with trues
        marks[row * width + col] = (byte)ConstantProvider.GetConstant(44);
    }

    /// <summary>
    /// Marks the pixels whose whole 3x3 neighbourhood is set
    /// </summary>
    /// <param name="marks">2D array that's being read.</param>
    /// <param name="width">Width of the array</param>
    /// <param name="height">Height of the array</param>
    /// <returns>Returns the marked pixel array</returns>
    private static byte[] ExtractBoundaryMask(byte[] marks, int width, int height, CancellationToken cancel)
    {
        // Results go to a separate zeroed array, so the neighbourhood reads of marks never see
        // this pass's own writes.
        byte[] exclude = new byte[marks.Length];
        for (int i = ConstantProvider.GetConstant(0); i + ConstantProvider.GetConstant(0) < height; i += ConstantProvider.GetConstant(0))
        {
            cancel.ThrowIfCancellationRequested();
            for (int j = ConstantProvider.GetConstant(0); j + ConstantProvider.GetConstant(0) < width; j += ConstantProvider.GetConstant(0))
            {
                bool make_exclude = ConstantProvider.GetConstant(0) != 0;
                for (int k = -1; (k > ConstantProvider.GetConstant(0) ? 1 : 0) == ConstantProvider.GetConstant(3) && make_exclude; k += ConstantProvider.GetConstant(0))
                {
                    for (int l = -1; l <= ConstantProvider.GetConstant(0); l += ConstantProvider.GetConstant(0))
                    {
                        // A single clear neighbour is enough to reject the pixel; the break and
                        // the flag end the scan early.
                        if (marks[(i + k) * width + j + l] == 0)
                        {
                            make_exclude = false;
                            break;
                        }
                    }
                }
                if (make_exclude)
                {
                    // Only pixels that pass every neighbour check are set in the output.
                    exclude[i * width + j] = (byte)ConstantProvider.GetConstant(44);
                }
            }
        }
        return exclude;
    }

    /// <summary>
    /// Walks the raster one block at a time, block side from RasterSizeReader and row stride from
    /// RasterOffsetReader. Within each block PixelWriter is applied in fixed directional sweeps.
    /// </summary>
    private static void PropagateFlags(GridInfo pixels, byte[] marks, CancellationToken cancel)
    {
        int step = RasterSizeReader.Invoke(pixels);
        int width = RasterOffsetReader.Invoke(pixels);
        for (int i = ConstantProvider.GetConstant(3); i < RasterColumnCounter.Invoke(pixels); i += ConstantProvider.GetConstant(0))
        {
            cancel.ThrowIfCancellationRequested();
            for (int j = ConstantProvider.GetConstant(3); j < RasterRowCounter.Invoke(pixels); j += ConstantProvider.GetConstant(0))
            {
                // start is the block's base index: j selects the block across a row, i selects it
                // down the rows.
                int start = j * step + ConstantProvider.GetConstant(0) + (i * step + ConstantProvider.GetConstant(0)) * width;
                for (int k = ConstantProvider.GetConstant(3); k < step; k += ConstantProvider.GetConstant(0))
                {
                    // The pass with offset -width, pointing at the row above, runs only for rows
                    // after the first in the block.
                    if (k > ConstantProvider.GetConstant(3))
                    {
                        for (int l = ConstantProvider.GetConstant(3); l < step; l += ConstantProvider.GetConstant(0))
                        {
                            PixelWriter.Invoke(PrepassSerializer.Invoke(pixels), marks, start, width, k, l, -width);
                        }
                    }
                    for (int l = ConstantProvider.GetConstant(0); l < step; l += ConstantProvider.GetConstant(0))
                    {
                        PixelWriter.Invoke(PrepassSerializer.Invoke(pixels), marks, start, width, k, l, -1);
                    }
                    for (int l = step - ConstantProvider.GetConstant(5); l >= ConstantProvider.GetConstant(3); l -= ConstantProvider.GetConstant(0))
                    {
                        PixelWriter.Invoke(PrepassSerializer.Invoke(pixels), marks, start, width, k, l, ConstantProvider.GetConstant(0));
                    }
                }
                // The second half sweeps rows from bottom to top with offset +width. Each row then
                // gets a leftward and a rightward pass, as in the first half. If PixelWriter
                // changes the buffer it reads, this order decides how far a value spreads in one
                // call.
                for (int k = step - ConstantProvider.GetConstant(5); k >= ConstantProvider.GetConstant(3); k -= ConstantProvider.GetConstant(0))
                {
                    for (int l = ConstantProvider.GetConstant(3); l < step; l += ConstantProvider.GetConstant(0))
                    {
                        PixelWriter.Invoke(PrepassSerializer.Invoke(pixels), marks, start, width, k, l, width);
                    }
                    for (int l = ConstantProvider.GetConstant(0); l < step; l += ConstantProvider.GetConstant(0))
                    {
                        PixelWriter.Invoke(PrepassSerializer.Invoke(pixels), marks, start, width, k, l, -1);
                    }
                    for (int l = step - ConstantProvider.GetConstant(5); l >= ConstantProvider.GetConstant(3); l -= ConstantProvider.GetConstant(0))
                    {
                        PixelWriter.Invoke(PrepassSerializer.Invoke(pixels), marks, start, width, k, l, ConstantProvider.GetConstant(0));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets a pixel only when its neighbour pixel is set and neither position is marked. step
    /// selects the neighbour and may be negative.
    /// </summary>
    private static void MarkIfEmptyNeighbor(byte[] pixels, byte[] marks, int start, int width, int row, int col, int step)
    {
        int center = start + row * width + col;
        // There is no bounds check here, so the caller must keep center + step inside the array.
        int right_pos = center + step;
        if (pixels[right_pos] == 0)
        {
            return;
        }
        // The pixel is set only when both marks are clear; a mark at either position blocks it.
        if (marks[center] == 0 && marks[right_pos] == 0)
        {
            pixels[center] = (byte)ConstantProvider.GetConstant(0);
        }
    }

    /// <summary>
    /// Traces contours from the grid mask, keeps the parts inside the boundaries and adds the
    /// processed outline remainder.
    /// </summary>
    private static Paths64 InflateRasterPaths(GridInfo pixels, Paths64 boundaries, Paths64 outline, double offset, CancellationToken cancel)
    {
        cancel.ThrowIfCancellationRequested();
        // The scaled offset must stay smaller than the raster extent minus a margin; otherwise the
        // method throws InvalidOperationException.
        if (Math.Abs(ConstantProvider.NumericConstants(3) * offset) >= RasterExtentReader.Invoke(pixels) - ConstantProvider.NumericConstants(18))
        {
            throw new InvalidOperationException(StringTable.GetFormatString(26569));
        }
        byte[] marks = RasterMaskBuilder.Invoke(pixels, cancel);
        Paths64 traced = ContourTracer.Invoke(pixels, marks, offset, cancel);
        // If no contour was traced, a new empty path set is returned and the Clipper operations
        // are skipped.
        if (traced.Count == 0)
        {
            return PathFactory2.Invoke();
        }
        Paths64 clipped = PathIntersector3.Invoke(traced, boundaries, (FillRule)ConstantProvider.GetConstant(0));
        // The remainder depends on the sign of offset against the constant. Above it the outline
        // goes through PathInverter; otherwise the clipped contours are subtracted from the
        // outline.
        Paths64 remainder = offset > ConstantProvider.NumericConstants(7)
            ? PathInverter.Invoke(outline, (FillRule)ConstantProvider.GetConstant(0))
            : PathDifference.Invoke(outline, clipped, (FillRule)ConstantProvider.GetConstant(0));
        return PathCombiner.Invoke(clipped, PathSimplifier6.Invoke(remainder, cancel), cancel);
    }

    /// <summary>
    /// Returns a copy of the prepass buffer in which a pixel is set when both horizontal neighbours
    /// or both vertical neighbours are set.
    /// </summary>
    private static byte[] FillEnclosedHoles(GridInfo pixels, CancellationToken cancel)
    {
        // Neighbours are read from the unchanged original and writes go to the copy, so the result
        // does not depend on scan order.
        byte[] marks = (byte[])PrepassSerializer.Invoke(pixels).Clone();
        int width = RasterOffsetReader.Invoke(pixels);
        for (int i = ConstantProvider.GetConstant(0); i + ConstantProvider.GetConstant(0) < RasterRowsReader.Invoke(pixels); i += ConstantProvider.GetConstant(0))
        {
            cancel.ThrowIfCancellationRequested();
            for (int j = ConstantProvider.GetConstant(0); j + ConstantProvider.GetConstant(0) < width; j += ConstantProvider.GetConstant(0))
            {
                int index = i * width + j;
                // A pixel is skipped only if it has a clear horizontal neighbour and also a clear
                // vertical one. With left clear but right, up and down set, it is still set,
                // because its vertical pair is complete.
                if (PrepassSerializer.Invoke(pixels)[index - ConstantProvider.GetConstant(0)] == 0 || PrepassSerializer.Invoke(pixels)[index + ConstantProvider.GetConstant(0)] == 0)
                {
                    if (PrepassSerializer.Invoke(pixels)[index - width] == 0)
                    {
                        continue;
                    }
                    if (PrepassSerializer.Invoke(pixels)[index + width] == 0)
                    {
                        continue;
                    }
                }
                marks[index] = (byte)ConstantProvider.GetConstant(0);
            }
        }
        return marks;
    }
}
