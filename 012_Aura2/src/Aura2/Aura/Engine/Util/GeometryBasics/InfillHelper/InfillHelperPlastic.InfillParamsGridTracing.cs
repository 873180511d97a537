/*
 * Turns a sampled distance field into traced outline paths for plastic-printer infill.
 * BuildInfillBits samples the field and packs one bit per grid cell into a word. PackBitsFromGrid
 * reads bit runs from two rows a row stride apart and maps them through LookupTableF into packed
 * per-cell codes. CollectCellChains follows those codes from cell to cell into closed chains,
 * consuming the grid as it goes. TransformChains then replaces each chain entry with a boundary
 * point found by binary search on the field. SimplifyPath6 thins the resulting paths by recursive
 * farthest-point selection.
 */
using g3;
using System;
using System.Collections.Generic;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;

/// <summary>
/// This Class is used for general Infill Generation on Plastic Printers.
/// </summary>
public partial class InfillHelperPlastic
{
    /// <summary>
    /// Fills one word of the bit grid: the word index times the bits-per-word constant gives the
    /// first cell, and each loop pass handles the next cell. A bit is set only when the cell's
    /// sample point is inside the extents and its sampled value exceeds the threshold.
    /// </summary>
    static uint BuildInfillBits(InfillParams parameters, int wordIndex)
    {
        uint bits = (uint)ConstantProvider.GetConstant(3);

        long cellIndex = (long)wordIndex * (long)ConstantProvider.GetConstant(37);
        // Cells are numbered row by row with yIndex as the fast axis; for example, RowLength 100
        // and cellIndex 250 give xIndex 2 and yIndex 50.
        long xIndex = cellIndex / parameters.RowLength;
        long yIndex = cellIndex % parameters.RowLength;

        for (int bit = ConstantProvider.GetConstant(3); bit < ConstantProvider.GetConstant(37); bit += ConstantProvider.GetConstant(0))
        {
            // Sample coordinates are taken from the index shifted back by a constant and scaled by
            // CellSize. Points that land left of or below the origin, or past an extent, are
            // treated as outside and never reach the sampler.
            long x = (xIndex - ConstantProvider.GetConstant(0)) * parameters.CellSize;
            long y = (yIndex - ConstantProvider.GetConstant(0)) * parameters.CellSize;

            int inside;

            if (x < ConstantProvider.GetConstant(3) || x >= parameters.ExtentX || y < ConstantProvider.GetConstant(3))
            {
                inside = ConstantProvider.GetConstant(3);
            }
            else
            {
                inside = y < parameters.ExtentY ? 1 : 0;
            }

            if (inside != 0 && GridDistanceSampler.Sample(parameters, x, y) > parameters.Threshold)
            {
                bits |= (uint)(ConstantProvider.GetConstant(0) << (bit & ConstantProvider.GetConstant(19)));
            }

            // Advance to the next cell; when yIndex runs past RowLength, it wraps to the start of
            // the next row.
            yIndex += ConstantProvider.GetConstant(0);

            if (yIndex >= parameters.RowLength)
            {
                xIndex += ConstantProvider.GetConstant(0);
                yIndex = ConstantProvider.GetConstant(3);
            }
        }

        return bits;
    }

    /// <summary>
    /// Builds one word of packed per-cell codes. Bits from the current row and from the row one
    /// stride later are merged into a single sample word, with the second run shifted above the
    /// first. When the merged samples are zero or equal one fixed pattern, the method skips the
    /// lookup and returns the seed value.
    /// </summary>
    static uint PackBitsFromGrid(uint[] grid, int wordIndex, long rowStride, long bitCount, int wordCount)
    {
        long bitIndex = (long)wordIndex * (long)ConstantProvider.GetConstant(18);

        uint samples =
            ReadWordBits(grid, bitIndex, bitCount, wordCount)
            | ReadWordBits(grid, bitIndex + rowStride, bitCount, wordCount) << ConstantProvider.GetConstant(36);

        if ((samples == 0) || ((int)samples == ConstantProvider.GetConstant(209)))
        {
            return (uint)ConstantProvider.GetConstant(3);
        }

        uint packed = (uint)ConstantProvider.GetConstant(3);

        for (int shift = ConstantProvider.GetConstant(3); shift < ConstantProvider.GetConstant(37); shift += ConstantProvider.GetConstant(12))
        {
            // Each case index combines low bits of the current samples with bits from further up
            // the word, taken from the second row's run. Each cell's code is therefore drawn from
            // neighbouring cells in both rows.
            byte caseIndex = (byte)(((int)samples & ConstantProvider.GetConstant(8))
                | ((int)(samples >> ConstantProvider.GetConstant(48)) & ConstantProvider.GetConstant(148)));

            packed |= (uint)LookupTableF[caseIndex] << (shift & ConstantProvider.GetConstant(19));
            // Shifting the samples moves the window along by one cell for the next lookup, while
            // the output shift advances by the code width.
            samples >>= ConstantProvider.GetConstant(0);
        }

        return packed;
    }

    /// <summary>
    /// Returns the bits that start at bitIndex, even when they cross a word boundary. Indices at or
    /// beyond bitCount, and words at or beyond wordCount, yield the seed value instead of reading
    /// the array.
    /// </summary>
    static uint ReadWordBits(uint[] grid, long bitIndex, long bitCount, int wordCount)
    {
        if (bitIndex >= bitCount)
        {
            return (uint)ConstantProvider.GetConstant(3);
        }

        long word = bitIndex / ConstantProvider.GetConstant(37);
        int offset = (int)(bitIndex % ConstantProvider.GetConstant(37));

        uint bits;

        if (word < wordCount)
        {
            bits = grid[word] >> (offset & ConstantProvider.GetConstant(19));
            bits &= (uint)ConstantProvider.GetConstant(210);

            // When the offset is far enough into the word that the needed bits run past its end,
            // the low bits of the following word are shifted in above them. The result is masked
            // again afterward.
            if (offset > ConstantProvider.GetConstant(150) && (word + ConstantProvider.GetConstant(0)) < wordCount)
            {
                bits |= grid[word + ConstantProvider.GetConstant(0)] << ((ConstantProvider.GetConstant(37) - offset) & ConstantProvider.GetConstant(19));
                bits &= (uint)ConstantProvider.GetConstant(210);
            }
        }
        else
        {
            return (uint)ConstantProvider.GetConstant(3);
        }

        return bits;
    }

    /// <summary>
    /// Cells are packed several to a word, each in a fixed-width slot. The slot number times the
    /// slot width gives the shift, and the mask isolates that cell's code.
    /// </summary>
    static byte ReadCellValue2(uint[] grid, long cellIndex)
    {
        long word = cellIndex / ConstantProvider.GetConstant(18);
        int slot = (int)(cellIndex % ConstantProvider.GetConstant(18));

        return (byte)((int)(grid[word] >> (slot * ConstantProvider.GetConstant(12) & ConstantProvider.GetConstant(19))) & ConstantProvider.GetConstant(6));
    }

    static void WriteCellValue2(uint[] grid, long cellIndex, byte value)
    {
        long word = cellIndex / ConstantProvider.GetConstant(18);
        int slot = (int)(cellIndex % ConstantProvider.GetConstant(18));

        // Clears only the bits of this slot that are set in value, leaving every other bit of the
        // word untouched. CollectCellChains passes the direction just used, so the edge it traced
        // no longer counts as filled.
        grid[word] &= ~((uint)value << (slot * ConstantProvider.GetConstant(12) & ConstantProvider.GetConstant(19)));
    }

    /// <summary>
    /// Maps a direction code to a neighbouring cell index. Two codes step by one constant backward
    /// or forward, one steps forward a full row, and another steps back a row. Any other code
    /// leaves the index unchanged.
    /// </summary>
    static long ApplyDirectionOffset2(long cellIndex, byte direction, long rowStride)
    {
        return (direction - ConstantProvider.GetConstant(0)) switch
        {
            0 => cellIndex - ConstantProvider.GetConstant(0),
            1 => cellIndex + rowStride,
            3 => cellIndex + ConstantProvider.GetConstant(0),
            2 => cellIndex,
            _ when direction == ConstantProvider.GetConstant(18) => cellIndex - rowStride,
            _ => cellIndex,
        };
    }

    /// <summary>
    /// Reads a cell's code and resolves two special codes by looking at the direction the trace
    /// arrived from. Every other code is returned unchanged. The default previousDirection is used
    /// when a trace has no earlier step.
    /// </summary>
    static byte GetEdgeCode(uint[] grid, long cellIndex, byte previousDirection = 15)
    {
        byte code = ReadCellValue2(grid, cellIndex);

        if (code == ConstantProvider.GetConstant(13))
        {
            return previousDirection != ConstantProvider.GetConstant(18)
                ? (byte)ConstantProvider.GetConstant(12)
                : (byte)ConstantProvider.GetConstant(0);
        }

        if (code == ConstantProvider.GetConstant(2))
        {
            return previousDirection == ConstantProvider.GetConstant(12)
                ? (byte)ConstantProvider.GetConstant(18)
                : (byte)ConstantProvider.GetConstant(5);
        }

        return code;
    }

    /// <summary>
    /// Skips whole zero words, then scans the slots of the first nonzero word from the start slot
    /// upward until a slot mask hits set bits. When no word is nonzero, the result lies at or past
    /// grid.Length times the cells-per-word constant.
    /// </summary>
    static long FindNextFilledCell(uint[] grid, long startCell, long cellCount)
    {
        long word = startCell / ConstantProvider.GetConstant(18);

        int slot = (int)(startCell % ConstantProvider.GetConstant(18));

        while (word < grid.Length)
        {
            if (grid[word] != 0)
            {
                uint mask = (uint)(ConstantProvider.GetConstant(6) << (slot * ConstantProvider.GetConstant(12) & ConstantProvider.GetConstant(19)));

                while ((grid[word] & mask) == 0)
                {
                    // The inner loop relies on the word being nonzero, so some later slot in it
                    // must match the mask.
                    mask <<= ConstantProvider.GetConstant(12);
                    slot += ConstantProvider.GetConstant(0);
                }

                break;
            }

            word += ConstantProvider.GetConstant(0);
            slot = ConstantProvider.GetConstant(3);
        }

        return word * ConstantProvider.GetConstant(18) + slot;
    }

    /// <summary>
    /// Repeatedly finds the next cell that still has code bits and walks from it, recording each
    /// cell and its resolved direction, until the walk returns to the starting cell. Because each
    /// step clears the traced bits, later searches resume from the last start without finding the
    /// same edge again.
    /// </summary>
    static List<List<ClipIndexPair>> CollectCellChains(uint[] grid, long rowStride, long cellCount)
    {
        var chains = new List<List<ClipIndexPair>>();

        long start = ConstantProvider.GetConstant(3);

        while (true)
        {
            start = FindNextFilledCell(grid, start, cellCount);

            if (start >= cellCount) break;

            var chain = new List<ClipIndexPair>();

            long cell = start;
            byte direction = GetEdgeCode(grid, cell, (byte)ConstantProvider.GetConstant(6));

            do
            {
                chain.Add(new ClipIndexPair { First = cell, Second = direction });

                WriteCellValue2(grid, cell, direction);

                cell = ApplyDirectionOffset2(cell, direction, rowStride);
                // The loop stops on return to the start cell, so the start is recorded once and
                // each chain is closed implicitly.
                if (cell == start) break;

                direction = GetEdgeCode(grid, cell, direction);
            }
            while (true);

            if (chain.Count > ConstantProvider.GetConstant(0))
            {
                chains.Add(chain);
            }
        }

        return chains;
    }

    /// <summary>
    /// Rewrites each chain in place, replacing a cell index and direction with an (x, y) boundary
    /// point stored in the same First and Second fields. The cell's corners are built from its row
    /// and column. The direction picks the side to search: from bottom-left to bottom-right,
    /// bottom-right to top-right, top-right to top-left, or top-left back to bottom-left.
    /// </summary>
    static void TransformChains(InfillParams parameters, List<List<ClipIndexPair>> chains)
    {
        long rowLength = parameters.RowLength;
        long cellSizeX = parameters.CellSize;
        long cellSizeY = parameters.CellSize;
        long extentX = parameters.ExtentX;
        long extentY = parameters.ExtentY;

        foreach (var chain in chains)
        {
            for (int index = ConstantProvider.GetConstant(3); index < chain.Count; index += ConstantProvider.GetConstant(0))
            {
                long cell = chain[index].First;
                // Only the low code bits are used, so extra flag bits stored with the direction do
                // not change which side is chosen.
                byte direction = (byte)(chain[index].Second & ConstantProvider.GetConstant(6));
                long xIndex = cell / rowLength;
                long yIndex = cell % rowLength;

                long left = (xIndex - ConstantProvider.GetConstant(0)) * cellSizeX;
                long bottom = (yIndex - ConstantProvider.GetConstant(0)) * cellSizeY;

                long rightX = left + cellSizeX;
                long rightY = bottom;
                long topRightX = left + cellSizeX;
                long topRightY = bottom + cellSizeY;
                long topLeftX = left;
                long topLeftY = bottom + cellSizeY;

                long fromX, fromY, toX, toY;
                byte edge;

                switch (direction - ConstantProvider.GetConstant(0))
                {
                    case 0:
                        fromX = left; fromY = bottom;
                        toX = rightX; toY = rightY;
                        edge = (byte)ConstantProvider.GetConstant(5);
                        break;

                    case 1:
                        fromX = rightX; fromY = rightY;
                        toX = topRightX; toY = topRightY;
                        edge = (byte)ConstantProvider.GetConstant(12);
                        break;

                    case 3:
                        fromX = topRightX; fromY = topRightY;
                        toX = topLeftX; toY = topLeftY;
                        edge = (byte)ConstantProvider.GetConstant(18);
                        break;

                    case 2:
                        // Entries whose direction names no side are overwritten with a pair of
                        // seed values instead of a point.
                        chain[index] = new ClipIndexPair { First = ConstantProvider.GetConstant(3), Second = ConstantProvider.GetConstant(3) };
                        continue;

                    default:
                        if (direction != ConstantProvider.GetConstant(18))
                        {
                            chain[index] = new ClipIndexPair { First = ConstantProvider.GetConstant(3), Second = ConstantProvider.GetConstant(3) };
                            continue;
                        }

                        fromX = topLeftX; fromY = topLeftY;
                        toX = left; toY = bottom;
                        edge = (byte)ConstantProvider.GetConstant(0);
                        break;
                }

                // The end of the search range is nudged one step along the side's travel direction
                // before clamping.
                switch (edge - ConstantProvider.GetConstant(0))
                {
                    case 0:
                        toY -= ConstantProvider.GetConstant(0);
                        break;

                    case 1:
                        toX += ConstantProvider.GetConstant(0);
                        break;

                    case 3:
                        toY += ConstantProvider.GetConstant(0);
                        break;

                    case 2:
                        break;

                    default:
                        if (edge == ConstantProvider.GetConstant(18))
                        {
                            toX -= ConstantProvider.GetConstant(0);
                        }
                        break;
                }

                // Start points are clamped one step inside the extents, and end points to the
                // extents themselves, so sampling stays within the field.
                fromX = Math.Clamp(fromX, (long)ConstantProvider.GetConstant(3), extentX - ConstantProvider.GetConstant(0));
                fromY = Math.Clamp(fromY, (long)ConstantProvider.GetConstant(3), extentY - ConstantProvider.GetConstant(0));
                toX = Math.Clamp(toX, (long)ConstantProvider.GetConstant(3), extentX);
                toY = Math.Clamp(toY, (long)ConstantProvider.GetConstant(3), extentY);

                FindBoundaryPoint(parameters, fromX, fromY, toX, toY, edge, parameters.Threshold, out long pointX, out long pointY);

                // The left-moving and downward-moving sides have their found point moved back by
                // one step after the search.
                if (edge == ConstantProvider.GetConstant(18))
                {
                    pointX += ConstantProvider.GetConstant(0);
                }
                else if (edge == ConstantProvider.GetConstant(0))
                {
                    pointY += ConstantProvider.GetConstant(0);
                }

                chain[index] = new ClipIndexPair { First = pointX, Second = pointY };
            }
        }
    }

    /// <summary>
    /// Finds where the field crosses the threshold along one axis-aligned side. The side decides
    /// which coordinate moves and in which sign, and the span length is measured in that direction.
    /// A span no longer than the constant bound, or an unknown side, returns the start point
    /// unchanged.
    /// </summary>
    static void FindBoundaryPoint(InfillParams parameters, long startX, long startY, long endX, long endY, byte edge, float threshold,
        out long pointX, out long pointY)
    {
        long length;

        switch (edge - ConstantProvider.GetConstant(0))
        {
            case 1: length = endX - startX; break;
            case 3: length = endY - startY; break;
            case 0: length = startY - endY; break;

            case 2:
                pointX = startX;
                pointY = startY;
                return;

            default:
                if (edge == ConstantProvider.GetConstant(18))
                {
                    length = startX - endX;
                    break;
                }

                pointX = startX;
                pointY = startY;
                return;
        }

        if (length <= ConstantProvider.GetConstant(3))
        {
            pointX = startX;
            pointY = startY;
            return;
        }

        long low = ConstantProvider.GetConstant(3);
        long high = length;

        // Binary search over offsets: samples below the threshold move low past middle, and others
        // pull high down to middle. The search ends on the smallest tested offset whose sample is
        // not below the threshold.
        while (low < high)
        {
            long middle = low + (high - low) / ConstantProvider.GetConstant(5);

            long sampleX = startX;
            long sampleY = startY;

            switch (edge - ConstantProvider.GetConstant(0))
            {
                case 1:
                    sampleX = startX + middle;
                    break;

                case 3:
                    sampleY = startY + middle;
                    break;

                case 0:
                    sampleY = startY - middle;
                    break;

                case 2:
                    break;

                default:
                    if (edge == ConstantProvider.GetConstant(18))
                    {
                        sampleX = startX - middle;
                    }
                    break;
            }

            var value = GridDistanceSampler.Sample(parameters, sampleX, sampleY);

            if (value < threshold)
            {
                low = middle + ConstantProvider.GetConstant(0);
            }
            else
            {
                high = middle;
            }
        }

        // The final offset low is applied along the same axis and sign that were used while
        // sampling.
        switch (edge - ConstantProvider.GetConstant(0))
        {
            case 1:
                pointX = startX + low;
                pointY = startY;
                return;

            case 3:
                pointX = startX;
                pointY = startY + low;
                return;

            case 0:
                pointX = startX;
                pointY = startY - low;
                return;

            case 2:
                break;

            default:
                if (edge == ConstantProvider.GetConstant(18))
                {
                    pointX = startX - low;
                    pointY = startY;
                    return;
                }
                break;
        }

        pointX = startX;
        pointY = startY;
    }

    /// <summary>
    /// Paths at or below the size constant are returned as they are. Otherwise a clone is marked
    /// point by point, its first and last points are always flagged, and the result is built from
    /// the flagged points in their original order.
    /// </summary>
    static PathD SimplifyPath6(PathD path, double tolerance)
    {
        if ((path.Count <= ConstantProvider.GetConstant(5)))
            return path;

        PathD source = PathCloner.Clone(path);
        var keep = new bool[source.Count];

        keep[ConstantProvider.GetConstant(3)] = ConstantProvider.GetConstant(0) != 0;
        keep[source.Count - ConstantProvider.GetConstant(0)] = ConstantProvider.GetConstant(0) != 0;

        // Squaring the tolerance here lets the recursion compare squared distances without taking
        // square roots.
        MarkSignificantPoints(source, ConstantProvider.GetConstant(3), source.Count - ConstantProvider.GetConstant(0), tolerance * tolerance, keep);

        PathD result = PathFactory.Create((PathKind)ConstantProvider.GetConstant(3), source.Count);

        for (int index = ConstantProvider.GetConstant(3); index < source.Count; index += ConstantProvider.GetConstant(0))
        {
            if (keep[index])
            {
                result.Add(source[index]);
            }
        }

        return result;
    }

    /// <summary>
    /// Finds the interior point farthest from the line through first and last. If its squared
    /// distance exceeds the squared tolerance, that point is flagged and both halves are processed
    /// recursively. Otherwise every interior point in the range is left unflagged.
    /// </summary>
    static void MarkSignificantPoints(PathD path, int first, int last, double toleranceSquared, bool[] keep)
    {
        if ((last - first) <= ConstantProvider.GetConstant(0))
            return;

        PointD endPoint = path[last];
        PointD startPoint = path[first];

        var lineX = endPoint.X - startPoint.X;
        var lineY = endPoint.Y - startPoint.Y;
        var lineLengthSquared = lineX * lineX + lineY * lineY;

        var farthestIndex = first;

        var farthestDistance = ConstantProvider.NumericConstants(7);

        for (int index = first + ConstantProvider.GetConstant(0); index < last; index += ConstantProvider.GetConstant(0))
        {
            double distance;

            // When the first and last points nearly coincide, the squared distance to the start
            // point is used in place of the distance to the line.
            if (lineLengthSquared < ConstantProvider.NumericConstants(64))
            {
                var offsetX = path[index].X - startPoint.X;
                var offsetY = path[index].Y - startPoint.Y;
                distance = offsetX * offsetX + offsetY * offsetY;
            }
            else
            {
                var offsetX = path[index].X - startPoint.X;
                var offsetY = path[index].Y - startPoint.Y;
                // The projection factor is clamped to the range of two numeric constants before
                // the squared distance to that foot point is measured.
                var projection = (offsetX * lineX + offsetY * lineY) / lineLengthSquared;
                projection = Math.Clamp(projection, ConstantProvider.NumericConstants(7), ConstantProvider.NumericConstants(2));

                offsetX = (startPoint.X + projection * lineX) - path[index].X;
                offsetY = (startPoint.Y + projection * lineY) - path[index].Y;
                distance = offsetX * offsetX + offsetY * offsetY;
            }

            if (distance > farthestDistance)
            {
                farthestDistance = distance;
                farthestIndex = index;
            }
        }

        if (farthestDistance > toleranceSquared)
        {
            keep[farthestIndex] = ConstantProvider.GetConstant(0) != 0;
            MarkSignificantPoints(path, first, farthestIndex, toleranceSquared, keep);
            MarkSignificantPoints(path, farthestIndex, last, toleranceSquared, keep);
        }
    }
}
