/*
 * Reads and writes small values packed into uint arrays, walks direction codes over a packed cell
 * grid to collect closed chains of cells, turns each chain entry into a clamped edge segment with
 * a crossing point, and thins PathD polylines by farthest-point subdivision. The cells array is
 * shared state: CollectBoundaryChains reads it through GridSeeker.cgrw and GridFlags.cgry and
 * passes each visited cell to GridWriter.cgsa during the same walk. ClampSegmentsToGrid then
 * rewrites those chain lists in place, so after it runs each GridCell holds crossing coordinates
 * rather than a cell index and direction. GetLineInfill hands all of its arguments to
 * InfillLineBuilder.cgsi.
 */
using System;
using Aura2.Geometry;
using System.Collections.Generic;
using Clipper2Lib;
using clipper = Clipper2Lib.Clipper;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public partial class InfillHelperPlastic
    {
        /// <summary>
        /// Reads a bit field that starts at bitIndex and may run across two words. Past bitEnd, or
        /// past the last word, it returns a fallback constant instead of indexing the array.
        /// Otherwise it shifts the word right by the in-word offset and masks the result. When the
        /// offset is large enough that the field spills into the next word, and that word exists,
        /// the spilled bits are shifted left into place and ORed in. Every shift amount is masked
        /// with a constant before it is used, which keeps it inside the legal shift range for a
        /// uint.
        /// </summary>
        private static uint ReadPackedWordRange(uint[] words, long bitIndex, long bitEnd, int wordCount)
        {
            if (bitIndex >= bitEnd)
            {
                return (uint)ConstantProvider.GetConstant(3);
            }
            // The same divisor gives both the word position and the bit offset inside that word.
            long wordIndex = bitIndex / ConstantProvider.GetConstant(37);
            int shift = (int)(bitIndex % ConstantProvider.GetConstant(37));
            if (wordIndex >= wordCount)
            {
                return (uint)ConstantProvider.GetConstant(3);
            }
            uint value = words[wordIndex] >> (shift & ConstantProvider.GetConstant(19)) & (uint)ConstantProvider.GetConstant(210);
            // This runs only when the field crosses a word boundary. Without it the high part of a
            // straddling value would be lost. The extra wordIndex check keeps the read inside
            // wordCount.
            if (shift > ConstantProvider.GetConstant(150) && wordIndex + ConstantProvider.GetConstant(0) < wordCount)
            {
                value |= words[wordIndex + ConstantProvider.GetConstant(0)] << (ConstantProvider.GetConstant(37) - shift & ConstantProvider.GetConstant(19)) & (uint)ConstantProvider.GetConstant(210);
            }
            return value;
        }

        /// <summary>
        /// Cells are stored several to a uint. The index is split into a word and a slot, the slot
        /// times the field width gives the bit offset, and a mask leaves only that one cell's bits.
        /// </summary>
        private static byte ReadCellValue(uint[] cells, long index)
        {
            long word = index / ConstantProvider.GetConstant(18);
            int slot = (int)(index % ConstantProvider.GetConstant(18));
            return (byte)((int)(cells[word] >> (slot * ConstantProvider.GetConstant(12) & ConstantProvider.GetConstant(19))) & ConstantProvider.GetConstant(6));
        }

        /// <summary>
        /// Finds the word and slot the same way ReadCellValue does, then clears the bits of that
        /// word that are set in value shifted to the slot. Bits that are clear in value are left as
        /// they were, and the rest of the word is untouched.
        /// </summary>
        private static void WriteCellValue(uint[] cells, long index, byte value)
        {
            long word = index / ConstantProvider.GetConstant(18);
            int slot = (int)(index % ConstantProvider.GetConstant(18));
            cells[word] &= ~((uint)value << (slot * ConstantProvider.GetConstant(12) & ConstantProvider.GetConstant(19)));
        }

        /// <summary>
        /// Turns a direction code into the index of a neighbouring cell. Two cases step by a
        /// constant amount, one steps forward by rowStride, and one returns the index unchanged.
        /// Any other code is also returned unchanged, except one specific code, which steps back by
        /// rowStride.
        /// </summary>
        private static long OffsetByDirection(long index, byte direction, long rowStride)
        {
            switch (direction - ConstantProvider.GetConstant(0))
            {
                case 0:
                    return index - ConstantProvider.GetConstant(0);
                case 1:
                    return index + rowStride;
                case 3:
                    return index + ConstantProvider.GetConstant(0);
                case 2:
                    return index;
                default:
                    if (direction != ConstantProvider.GetConstant(18))
                    {
                        return index;
                    }

                    return index - rowStride;
            }
        }

        /// <summary>
        /// Reads a cell's code through CellReader.cgru. Two particular codes are ambiguous, and the
        /// code resolves each one to a single direction using the previous step's direction. All
        /// other codes come back exactly as read. The default previous value, 15, applies when the
        /// caller has no earlier step.
        /// </summary>
        private static byte ReadDirectionCode(uint[] cells, long index, byte previous = 15)
        {
            byte code = CellReader.cgru(cells, index);
            if (code == ConstantProvider.GetConstant(13))
            {
                if (previous != ConstantProvider.GetConstant(18))
                {
                    return (byte)ConstantProvider.GetConstant(12);
                }
                return (byte)ConstantProvider.GetConstant(0);
            }
            if (code == ConstantProvider.GetConstant(2))
            {
                if (previous == ConstantProvider.GetConstant(12))
                {
                    return (byte)ConstantProvider.GetConstant(18);
                }
                return (byte)ConstantProvider.GetConstant(5);
            }
            return code;
        }

        /// <summary>
        /// Scans forward from start for the next nonzero field. Whole words that are zero are
        /// skipped at once, and the slot is reset for the next word. In a nonzero word the mask
        /// slides one field at a time from the current slot until it hits a set bit. The result is
        /// word times fields-per-word plus slot, and it can reach or pass the end of the grid when
        /// no later field is set.
        /// </summary>
        private static long FindNextFreeCell(uint[] cells, long start, long limit)
        {
            long word = start / ConstantProvider.GetConstant(18);
            int slot = (int)(start % ConstantProvider.GetConstant(18));
            while (word < cells.Length)
            {
                if (cells[word] == 0u)
                {
                    word += ConstantProvider.GetConstant(0);
                    slot = ConstantProvider.GetConstant(3);
                    continue;
                }
                uint mask = (uint)(ConstantProvider.GetConstant(6) << (slot * ConstantProvider.GetConstant(12) & ConstantProvider.GetConstant(19)));
                while ((cells[word] & mask) == 0u)
                {
                    mask = mask << ConstantProvider.GetConstant(12);
                    slot += ConstantProvider.GetConstant(0);
                }
                break;
            }
            return word * ConstantProvider.GetConstant(18) + slot;
        }

        /// <summary>
        /// Builds closed loops over the cell grid. Each outer pass asks GridSeeker.cgrw for the
        /// next start at or after the previous one and stops once that start reaches limit. The
        /// inner walk records each cell with its direction, passes the cell to GridWriter.cgsa, and
        /// moves to the neighbour given by GridNeighbor.cgsc. It then reads the next direction
        /// through GridFlags.cgry, which is given the previous direction. The walk ends only when
        /// it comes back to the start cell.
        /// </summary>
        private static List<List<GridCell>> CollectBoundaryChains(uint[] cells, long rowStride, long limit)
        {
            var tLines = new List<List<GridCell>>();
            long start = ConstantProvider.GetConstant(3);
            while (true)
            {
                start = GridSeeker.cgrw(cells, start, limit);
                if (start >= limit)
                {
                    break;
                }
                var tLine = new List<GridCell>();
                long cell = start;
                // The first direction is read with a fixed previous value, because there is no
                // earlier step yet.
                byte direction = GridFlags.cgry(cells, cell, (byte)ConstantProvider.GetConstant(6));
                do
                {
                    tLine.Add(new GridCell() { First = cell, Second = direction });
                    GridWriter.cgsa(cells, cell, direction);
                    cell = GridNeighbor.cgsc(cell, direction, rowStride);
                    direction = GridFlags.cgry(cells, cell, direction);
                }
                while (cell != start);
                // The do-while always records the start cell, so a chain has at least one entry.
                // Chains whose count is at or below this constant are dropped rather than
                // returned.
                if (tLine.Count <= ConstantProvider.GetConstant(0))
                {
                    continue;
                }
                tLines.Add(tLine);
            }
            return tLines;
        }

        /// <summary>
        /// Replaces each chain entry with a crossing point in layout coordinates. The cell index is
        /// split into grid coordinates, the corners of the cell's square are computed, and the
        /// masked direction picks one side of the square along with an edge direction. The side's
        /// endpoints are then nudged and clamped to the layout, and SegmentMarker.cgse is called to
        /// get a crossing. Entries whose direction selects no side are overwritten with constant
        /// placeholder values.
        /// </summary>
        private static void ClampSegmentsToGrid(InfillLayout layout, List<List<GridCell>> chains)
        {
            long cellsPerRow = layout.MaxCount;
            long stepX = layout.RowStride;
            long stepY = layout.RowStride;
            long height = layout.MaxLength;
            long width = layout.Width2;
            // These are declared outside the loops and passed by ref. Each call to
            // SegmentMarker.cgse therefore starts from the values left by the previous segment,
            // even one in an earlier chain.
            long crossX = default, crossY = default;
            foreach (List<GridCell> chain in chains)
            {
                for (int index = ConstantProvider.GetConstant(3); index < chain.Count; index += ConstantProvider.GetConstant(0))
                {
                    long cell = chain[index].First;
                    // Only the masked bits of Second pick the side, so any extra bits stored with
                    // the direction are ignored here.
                    byte direction = (byte)(chain[index].Second & ConstantProvider.GetConstant(6));
                    // gridX comes from the quotient and gridY from the remainder of the same
                    // MaxCount divisor. Both are then shifted by a constant and scaled by
                    // RowStride to give the square's top-left corner.
                    long gridX = cell / cellsPerRow;
                    long gridY = cell % cellsPerRow;
                    long left = (gridX - ConstantProvider.GetConstant(0)) * stepX;
                    long top = (gridY - ConstantProvider.GetConstant(0)) * stepY;
                    long corner1X = left + stepX;
                    long corner1Y = top;
                    long corner2X = left + stepX;
                    long corner2Y = top + stepY;
                    long corner3X = left;
                    long corner3Y = top + stepY;

                    long startX, startY, endX, endY;
                    byte edgeDirection;
                    // The four usable cases run around the square from left/top to corner1, then
                    // corner2, then corner3, and back to left/top. Each case fixes the edge
                    // direction handed to SegmentMarker.cgse.
                    switch (direction - ConstantProvider.GetConstant(0))
                    {
                        case 0:
                            startX = left;
                            startY = top;
                            endX = corner1X;
                            endY = corner1Y;
                            edgeDirection = (byte)ConstantProvider.GetConstant(5);
                            break;
                        case 1:
                            startX = corner1X;
                            startY = corner1Y;
                            endX = corner2X;
                            endY = corner2Y;
                            edgeDirection = (byte)ConstantProvider.GetConstant(12);
                            break;
                        case 3:
                            startX = corner2X;
                            startY = corner2Y;
                            endX = corner3X;
                            endY = corner3Y;
                            edgeDirection = (byte)ConstantProvider.GetConstant(18);
                            break;
                        case 2:
                            // This code has no side, so the entry becomes a constant placeholder
                            // and no segment is marked for it.
                            chain[index] = new GridCell() { First = ConstantProvider.GetConstant(3), Second = ConstantProvider.GetConstant(3) };
                            continue;
                        default:
                            if (direction != ConstantProvider.GetConstant(18))
                            {
                                chain[index] = new GridCell() { First = ConstantProvider.GetConstant(3), Second = ConstantProvider.GetConstant(3) };
                                continue;
                            }
                            startX = corner3X;
                            startY = corner3Y;
                            endX = left;
                            endY = top;
                            edgeDirection = (byte)ConstantProvider.GetConstant(0);
                            break;
                    }

                    // Moves the end point by a constant along the edge direction. Each axis moves
                    // in its own sign, and one direction leaves the end unchanged.
                    switch (edgeDirection - ConstantProvider.GetConstant(0))
                    {
                        case 1:
                            endX += ConstantProvider.GetConstant(0);
                            break;
                        case 3:
                            endY += ConstantProvider.GetConstant(0);
                            break;
                        case 0:
                            endY -= ConstantProvider.GetConstant(0);
                            break;
                        case 2:
                            break;
                        default:
                            if (edgeDirection == ConstantProvider.GetConstant(18))
                            {
                                endX -= ConstantProvider.GetConstant(0);
                            }
                            break;
                    }

                    // The start is clamped below width and height minus a constant, while the end
                    // may reach width and height themselves. The start's upper bound is therefore
                    // one constant step tighter than the end's.
                    startX = Math.Clamp(startX, (long)ConstantProvider.GetConstant(3), width - ConstantProvider.GetConstant(0));
                    startY = Math.Clamp(startY, (long)ConstantProvider.GetConstant(3), height - ConstantProvider.GetConstant(0));
                    endX = Math.Clamp(endX, (long)ConstantProvider.GetConstant(3), width);
                    endY = Math.Clamp(endY, (long)ConstantProvider.GetConstant(3), height);
                    SegmentMarker.cgse(layout, startX, startY, endX, endY, edgeDirection, layout.MinScale, ref crossX, ref crossY);
                    // After the marker returns, the crossing is shifted by a constant on the x
                    // axis for one edge direction and on the y axis for another. Other directions
                    // keep the crossing as returned.
                    if (edgeDirection == ConstantProvider.GetConstant(18))
                    {
                        crossX += ConstantProvider.GetConstant(0);
                    }
                    else if (edgeDirection == ConstantProvider.GetConstant(0))
                    {
                        crossY += ConstantProvider.GetConstant(0);
                    }
                    // The entry now holds x and y, not cell and direction. Any later code that
                    // reads these chains must treat First and Second as coordinates.
                    chain[index] = new GridCell() { First = crossX, Second = crossY };
                }
            }
        }

        /// <summary>
        /// Measures the run from start to end along the axis named by direction, with its sign
        /// chosen so the run is positive when end lies ahead. A run at or below a constant, or a
        /// direction with no axis, returns the start point. Otherwise it binary-searches offsets in
        /// [low, high) and probes GridThresholdTester.cgrq at each one. The offset found is the
        /// first where the probed value is not below threshold only if values along the run change
        /// once from below to not below. If every probe stays below, low rises to the full run,
        /// which is the end point on that axis.
        /// </summary>
        private static void FindBoundaryCrossing(InfillLayout layout, long startX, long startY, long endX, long endY, byte direction, float threshold, out long crossX, out long crossY)
        {
            long distance;
            switch (direction - ConstantProvider.GetConstant(0))
            {
                case 1:
                    distance = endX - startX;
                    break;
                case 3:
                    distance = endY - startY;
                    break;
                case 0:
                    distance = startY - endY;
                    break;
                case 2:
                    crossX = startX;
                    crossY = startY;
                    return;
                default:
                    if (direction != ConstantProvider.GetConstant(18))
                    {
                        crossX = startX;
                        crossY = startY;
                        return;
                    }
                    distance = startX - endX;
                    break;
            }
            if (distance <= ConstantProvider.GetConstant(3))
            {
                crossX = startX;
                crossY = startY;
                return;
            }
            long low = ConstantProvider.GetConstant(3);
            long high = distance;
            while (low < high)
            {
                // Writing the midpoint as low plus half the gap keeps the sum from overflowing
                // when the offsets are large.
                long middle = low + (high - low) / ConstantProvider.GetConstant(5);
                long probeX = startX;
                long probeY = startY;
                switch (direction - ConstantProvider.GetConstant(0))
                {
                    case 1:
                        probeX = startX + middle;
                        break;
                    case 3:
                        probeY = startY + middle;
                        break;
                    case 0:
                        probeY = startY - middle;
                        break;
                    case 2:
                        break;
                    default:
                        if (direction == ConstantProvider.GetConstant(18))
                        {
                            probeX = startX - middle;
                        }
                        break;
                }
                // A value below threshold moves low past the midpoint. Any other value keeps the
                // midpoint as a candidate by lowering high to it, so the loop narrows until low
                // meets high.
                if (GridThresholdTester.cgrq(layout, probeX, probeY) < threshold)
                {
                    low = middle + ConstantProvider.GetConstant(0);
                }
                else
                {
                    high = middle;
                }
            }
            // Turns the final offset back into a point, moving along the same axis and in the same
            // sign that the probes used.
            crossX = startX;
            crossY = startY;
            switch (direction - ConstantProvider.GetConstant(0))
            {
                case 0:
                    crossY = startY - low;
                    return;
                case 1:
                    crossX = startX + low;
                    return;
                case 2:
                    return;
                case 3:
                    crossY = startY + low;
                    return;
            }
            if (direction == ConstantProvider.GetConstant(18))
            {
                crossX = startX - low;
            }
        }

        /// <summary>
        /// Paths at or below a small point count are returned as the same instance, not as a copy.
        /// Longer paths are copied point by point into a new PathD, and keep flags are set at both
        /// ends of the copy. PathSubdivider.cgsg then runs over the full range with the squared
        /// tolerance, because the distances it compares are squared. Only flagged points are
        /// appended to the result, in their original order.
        /// </summary>
        private static PathD SimplifyPath(PathD path, double tolerance)
        {
            if (PathCounter.cexo(path) <= ConstantProvider.GetConstant(5))
            {
                return path;
            }
            PathD copy = PathFactory.ceuc((PathKind)ConstantProvider.GetConstant(3), PathCounter.cexo(path));
            using (IEnumerator<PointD> points = PathEnumerator.cezw(path))
            {
                while (points.MoveNext())
                {
                    PathAppender.ceug(copy, points.Current);
                }
            }
            bool[] keep = new bool[PathCounter.cexo(copy)];
            keep[ConstantProvider.GetConstant(3)] = ConstantProvider.GetConstant(0) != 0;
            keep[PathCounter.cexo(copy) - ConstantProvider.GetConstant(0)] = ConstantProvider.GetConstant(0) != 0;
            PathSubdivider.cgsg(copy, ConstantProvider.GetConstant(3), PathCounter.cexo(copy) - ConstantProvider.GetConstant(0), tolerance * tolerance, keep);
            PathD result = PathFactory.ceuc((PathKind)ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3));
            for (int index = ConstantProvider.GetConstant(3); index < PathCounter.cexo(copy); index += ConstantProvider.GetConstant(0))
            {
                if (keep[index])
                {
                    PathAppender.ceug(result, PathPointAccessor.ceyw(copy, index));
                }
            }
            return result;
        }

        /// <summary>
        /// Measures each interior point's squared distance to the segment from first to last and
        /// finds the farthest one. If that distance is above toleranceSquared, the point is flagged
        /// and PathSubdivider.cgsg runs on the two halves, which share that point. Ranges at or
        /// below a constant span return without flagging anything.
        /// </summary>
        private static void SimplifyRange(PathD path, int first, int last, double toleranceSquared, bool[] keep)
        {
            if (last - first <= ConstantProvider.GetConstant(0))
            {
                return;
            }
            PointD point = PathPointAccessor.ceyw(path, last);
            double lastX = PointXReader.cesq(ref point);
            point = PathPointAccessor.ceyw(path, first);
            double directionX = lastX - PointXReader.cesq(ref point);
            point = PathPointAccessor.ceyw(path, last);
            double lastY = PointYReader.cess(ref point);
            point = PathPointAccessor.ceyw(path, first);
            double directionY = lastY - PointYReader.cess(ref point);
            double lengthSquared = directionX * directionX + directionY * directionY;
            // The running maximum starts at a numeric constant. A point is taken as the farthest
            // only if its squared distance is strictly greater, so on ties the earliest point
            // wins.
            double maxDistance = ConstantProvider.NumericConstants(7);
            int maxIndex = first;
            for (int index = first + ConstantProvider.GetConstant(0); index < last; index += ConstantProvider.GetConstant(0))
            {
                double distance;
                // When first and last nearly coincide, dividing by lengthSquared would blow up.
                // The distance to the first point is used instead.
                if (lengthSquared < ConstantProvider.NumericConstants(64))
                {
                    point = PathPointAccessor.ceyw(path, index);
                    double pointX = PointXReader.cesq(ref point);
                    point = PathPointAccessor.ceyw(path, first);
                    double offsetX = pointX - PointXReader.cesq(ref point);
                    point = PathPointAccessor.ceyw(path, index);
                    double pointY = PointYReader.cess(ref point);
                    point = PathPointAccessor.ceyw(path, first);
                    double offsetY = pointY - PointYReader.cess(ref point);
                    distance = offsetX * offsetX + offsetY * offsetY;
                }
                else
                {
                    point = PathPointAccessor.ceyw(path, index);
                    double pointX = PointXReader.cesq(ref point);
                    point = PathPointAccessor.ceyw(path, first);
                    double projection = (pointX - PointXReader.cesq(ref point)) * directionX;
                    point = PathPointAccessor.ceyw(path, index);
                    double pointY = PointYReader.cess(ref point);
                    point = PathPointAccessor.ceyw(path, first);
                    // t is the projection scaled by lengthSquared and clamped between two
                    // constants. This keeps the nearest point from running far along the infinite
                    // line, so a point beyond either end is measured to a bounded position near
                    // that end.
                    double t = Math.Clamp((projection + (pointY - PointYReader.cess(ref point)) * directionY) / lengthSquared, ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(2));
                    point = PathPointAccessor.ceyw(path, first);
                    double nearestX = PointXReader.cesq(ref point) + t * directionX;
                    point = PathPointAccessor.ceyw(path, index);
                    double offsetX = nearestX - PointXReader.cesq(ref point);
                    point = PathPointAccessor.ceyw(path, first);
                    double nearestY = PointYReader.cess(ref point) + t * directionY;
                    point = PathPointAccessor.ceyw(path, index);
                    double offsetY = nearestY - PointYReader.cess(ref point);
                    distance = offsetX * offsetX + offsetY * offsetY;
                }
                if (distance > maxDistance)
                {
                    maxDistance = distance;
                    maxIndex = index;
                }
            }
            if (maxDistance > toleranceSquared)
            {
                keep[maxIndex] = ConstantProvider.GetConstant(0) != 0;
                PathSubdivider.cgsg(path, first, maxIndex, toleranceSquared, keep);
                PathSubdivider.cgsg(path, maxIndex, last, toleranceSquared, keep);
            }
        }

        /// <summary>
        /// Adds up the straight-line distance between each consecutive pair of points, stepping by
        /// a constant while the next index is still inside the path. The total starts from a
        /// numeric constant, and a path too short for any pair returns that starting value.
        /// </summary>
        private static double MeasurePathLength3(PathD path)
        {
            double offsetX = default, offsetY = default;
            double length = ConstantProvider.NumericConstants(7);
            for (int index = ConstantProvider.GetConstant(3); index + ConstantProvider.GetConstant(0) < PathCounter.cexo(path); index += ConstantProvider.GetConstant(0))
            {
                PointD point = PathPointAccessor.ceyw(path, index + ConstantProvider.GetConstant(0));
                double nextX = PointXReader.cesq(ref point);
                point = PathPointAccessor.ceyw(path, index);
                offsetX = nextX - PointXReader.cesq(ref point);
                point = PathPointAccessor.ceyw(path, index + ConstantProvider.GetConstant(0));
                double nextY = PointYReader.cess(ref point);
                point = PathPointAccessor.ceyw(path, index);
                offsetY = nextY - PointYReader.cess(ref point);
                length += Math.Sqrt(offsetX * offsetX + offsetY * offsetY);
            }
            return length;
        }

    /// <summary>
    /// Virtual, so a subclass can replace line infill. This version passes this and every argument
    /// unchanged to InfillLineBuilder.cgsi and returns its result directly.
    /// </summary>
    public virtual List<List<Segment>> GetLineInfill(List<List<List<Aura2.Geometry.ScaledPoint>>> areaIslands, BoundingBox partBoundingBox, long extrusionWidthUM, int infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM)
    {
      return InfillLineBuilder.cgsi(this, areaIslands, partBoundingBox, extrusionWidthUM, infillPercent, infillAngleDegree, infillExtensionUM, layerIndex, infillLayerHeightMM, absoluteZUM);
    }
    }
}
