/*
 * Generates an infill pattern for plastic layers by clipping a periodic line field to each
 * island's outline. The outline is optionally grown or shrunk, rotated so the field can be built
 * axis-aligned over padded bounds at the layer's Z, clipped, and rotated back into segment chains.
 * A second group of helpers traces closed loops through a sampled grid. It builds a
 * one-bit-per-cell fill mask, turns each 2x2 neighbourhood into a 4-bit direction label, then
 * follows and clears those labels into cell chains.
 */
using Aura2;
using Aura2.Aura.Util;
using Aura2.Geometry;
using g3;
using System.Collections.Generic;
using System.Linq;
using System;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public partial class InfillHelperPlastic
    {
        /// <summary>
        /// Sums the Euclidean length of every leg, so a path of zero or one point gives 0. For
        /// example (0,0),(3,4),(3,10) gives 5 + 6 = 11.
        /// </summary>
        private static double MeasureTotalLength(PathD path)
        {
            double total = 0.0;
            for (int i = 0; i + 1 < path.Count; i++)
            {
                PointD next = path[i + 1];
                double dx = next.x - path[i].x;
                double dy = next.y - path[i].y;
                total += Math.Sqrt(dx * dx + dy * dy);
            }
            return total;
        }

        /// <summary>
        /// Runs the single-island overload on each island and concatenates the results, so an
        /// island that yields nothing adds no entry.
        /// </summary>
        public virtual List<List<Segment>> GetTPMSIWPInfill(List<List<List<ScaledPoint>>> areaIslands, BoundingBox partBoundingBox, long extrusionWidthUM, int infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM)
        {
            var list = new List<List<Segment>>();
            foreach (var item in areaIslands)
            {
                var list2 = GetTPMSIWPInfill(item, partBoundingBox, extrusionWidthUM, infillPercent, infillAngleDegree, infillExtensionUM, layerIndex, infillLayerHeightMM, absoluteZUM);
                if (list2.Any())
                {
                    list.AddRange(list2);
                }
            }

            return list;
        }
        public List<List<Segment>> GetTPMSIWPInfill(List<List<ScaledPoint>> areaOutlines, BoundingBox partBoundingBox, long extrusionWidthUM, int infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM)
        {
            var list = new List<List<Segment>>();
            // Missing outlines, a non-positive extrusion width or a non-positive percent all yield
            // an empty list rather than an error.
            if (areaOutlines == null || !areaOutlines.Any() || extrusionWidthUM <= 0L || infillPercent <= 0)
            {
                return list;
            }
            var paths64 = PathsConverter.ConvertScaledPointsToPointsD(areaOutlines);
            // A zero extension only copies the outlines, so the rotation below never alters the
            // caller's data.
            PathsD innerPoly = ((infillExtensionUM != 0) ? PathInflater2.InflatePaths(paths64, UnitConverter.MicronsToMillimeters(infillExtensionUM), InfillJoinType.Square, DefaultJoinSettings.Get(), 10, false, ConstantProvider.GetConstant(194), ConstantProvider.GetConstant(195), 8, ConstantProvider.NumericConstants(3)) : PathCopier2.CopyPaths(paths64));
            // The pattern is built axis-aligned and the outline is turned the opposite way, which
            // is why this same angle is passed to RotateBack later.
            double num = infillAngleDegree * ConstantProvider.NumericConstants(38) / ConstantProvider.NumericConstants(58) + ConstantProvider.NumericConstants(129);
            PathsD toBeRotatedPolys = PathRotator.RotatePaths(innerPoly, 0.0 - num);
            // The mapped density is clamped from both sides, and a result at or below the lower
            // threshold returns an empty list.
            double val = Math.Max(0.0, Math.Min(ConstantProvider.NumericConstants(2), InfillDensityMapper.MapDensity(infillPercent)));
            double num2 = Math.Min(ConstantProvider.NumericConstants(87), val);
            if (num2 <= ConstantProvider.NumericConstants(4))
            {
                return list;
            }
            double d = UnitConverter.MicronsToMillimeters(extrusionWidthUM);
            // Line spacing is inversely proportional to density, so doubling the density halves
            // the spacing for the same extrusion width.
            double num3 = ConstantProvider.NumericConstants(142) * d / num2;
            var (pointD, pointD2) = BoundsCalculator.GetBounds(toBeRotatedPolys);
            PointD val2 = pointD;
            PointD val3 = pointD2;
            // Bounds are padded by a multiple of the extrusion width so the generated lines extend
            // past every outline edge before clipping.
            double num4 = ConstantProvider.NumericConstants(3) * UnitConverter.MicronsToMillimeters(extrusionWidthUM);
            val2 = new PointD(val2.x - num4, val2.y - num4, 0.0);
            val3 = new PointD(val3.x + num4, val3.y + num4, 0.0);
            double z = UnitConverter.MicronsToMillimeters(absoluteZUM);
            PathsD surfaceLines = RefinePaths(BuildIwpLines(val2, val3, z, num3), ConstantProvider.NumericConstants(76));
            // Clipping is done once per closed path, and each pass only uses the open paths that
            // the filter accepts for that path.
            var (solution, open) = PathPairSplitter.Split(toBeRotatedPolys);
            double num5 = ConstantProvider.NumericConstants(97) * UnitConverter.MicronsToMillimeters(extrusionWidthUM);
            foreach (PathD item in solution)
            {
                var filter = new InfillPathFilter();
                filter.CurrentPath = item;
                List<PathD> open2 = open.Where(filter.Includes).ToList();
                foreach (PathD item2 in InfillPathFiller.ClipLines(surfaceLines, filter.CurrentPath, PathCollector.Collect(open2, PathKind.Open), DefaultJoinSettings.Get(), InfillFillRule.EvenOdd, 8, InfillOpenPathMode.Default))
                {
                    // Pieces with fewer than two points, or shorter than a width-based minimum,
                    // are dropped before rotating back.
                    if (item2.Count < 2 || MeasureTotalLength(item2) < num5)
                    {
                        continue;
                    }
                    PathD open3 = PathOffsetter2.RotateBack(item2, num);
                    if (open3.Count >= 2)
                    {
                        List<Segment> list2 = new List<Segment>();
                        // Each consecutive point pair becomes one segment, so n points give n - 1
                        // segments in one chain.
                        for (int i = 0; i + 1 < open3.Count; i++)
                        {
                            list2.Add(new Segment(PointFactory.ToScaledPoint(open3[i], 0, 0), PointFactory.ToScaledPoint(open3[i + 1], 0, 0)));
                        }
                        list.Add(list2);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Each of the 16 entries is computed from its own index by bit shuffles alone, so the
        /// table does not depend on any input.
        /// </summary>
        private static byte[] BuildSwizzleTable()
        {
            byte[] table = new byte[16];
            for (uint b = 0; b < 16; b++)
            {
                uint c = (b & 1) | ((b >> 1) & 6) | ((b << 2) & 8);
                uint d = (c >> 1) | ((c << 3) & 8);
                table[(int)b] = (byte)((int)(~c & d) & 15);
            }
            return table;
        }

        /// <summary>
        /// An empty grid returns an empty collection. Otherwise the fill mask must be fully built
        /// before labelling, because each label reads neighbours in the next row.
        /// </summary>
        private static PathsD BuildGridInfillPaths(InfillGrid2 grid, double smoothing)
        {
            if (grid.CountY <= 0 || grid.Height <= 0)
            {
                return PathsFactory2.Create(PathKind.Default, 0);
            }
            // One uint holds 32 cells, and the +1 covers a partial last word.
            int num = (int)(grid.TotalCells / 32) + 1;
            uint[] array = new uint[num];
            for (int i = 0; i < num; i++)
            {
                array[i] = ComputeRowFillMask(grid, i);
            }
            // One uint holds eight 4-bit labels, so TotalCells / 8 + 1 words. This also places the
            // end of the array past TotalCells, which stops the chain search.
            int num2 = (int)(grid.TotalCells / 8) + 1;
            uint[] array2 = new uint[num2];
            for (int j = 0; j < num2; j++)
            {
                array2[j] = PackBitsFromTable(array, j, grid.Stride, grid.TotalCells, num);
            }
            List<List<InfillCell>> chains = FindConnectedChains(array2, grid.Stride, grid.TotalCells);
            OrderChains(grid, chains);
            PathsD result = PathsFactory2.Create(PathKind.Default, chains.Count);
            foreach (List<InfillCell> chain in chains)
            {
                if (chain.Count < 2)
                {
                    continue;
                }
                PathD path = PathFactory.Create(PathKind.Default, chain.Count + 1);
                foreach (InfillCell cell in chain)
                {
                    PathAppender.Append(path, GetCellPoint(grid, cell.Position2, cell.Value2));
                }
                // Repeating the first point closes the loop before optional smoothing. A negative
                // smoothing value skips it.
                PathAppender.Append(path, path[0]);
                if (smoothing >= 0.0)
                {
                    path = SmoothPath(path, smoothing);
                }
                if (path.Count >= 2)
                {
                    PathsAppender.Append(result, path);
                }
            }
            return result;
        }

        /// <summary>
        /// Cells are numbered row-major with Stride per row. Bit i of chunk k is cell 32k + i, and
        /// row and column advance together as the loop walks. For example, with stride 10, chunk 1
        /// starts at cell 32, which is row 3, column 2.
        /// </summary>
        private static uint ComputeRowFillMask(InfillGrid2 grid, int chunkIndex)
        {
            long start = (long)chunkIndex * 32;
            long row = start / grid.Stride;
            long column = start % grid.Stride;
            uint mask = 0;
            for (int i = 0; i < 32; i++)
            {
                // Row and column are shifted down by one before scaling, so row 0 and column 0
                // fall outside and stay empty. This gives the mask an empty border.
                long y = (row - 1) * grid.Divisor;
                long x = (column - 1) * grid.Divisor;
                bool inside = y >= 0 && y < grid.CountY && x >= 0 && x < grid.Height;
                if (inside && SampleGrid(grid, y, x) > grid.Threshold)
                {
                    mask |= (uint)(1 << (i & 31));
                }
                column++;
                if (column < grid.Stride)
                {
                    continue;
                }
                row++;
                column = 0;
            }
            return mask;
        }

        /// <summary>
        /// Label chunk k covers cells 8k..8k+7. It reads nine bits from this row and nine from the
        /// next, because each cell also needs its right neighbour.
        /// </summary>
        private static uint PackBitsFromTable(uint[] bits, int chunkIndex, long stride, long totalCells, int wordCount)
        {
            long index = (long)chunkIndex * 8;
            uint samples = ReadPackedBits(bits, index, totalCells, wordCount) | ReadPackedBits(bits, index + stride, totalCells, wordCount) << 16;
            // If both nine-bit windows are all clear or all set, no cell in the chunk has a
            // boundary, so the chunk is left at zero.
            if (samples == 0 || (int)samples == 0x01FF01FF)
            {
                return 0;
            }
            uint result = 0;
            for (int shift = 0; shift < 32; shift += 4)
            {
                // The key takes two adjacent bits from the current row as bits 0-1 and the same
                // two from the next row as bits 2-3. The 2x2 result is looked up in arho and
                // stored in the next nibble.
                byte key = (byte)(((int)samples & 3) | ((int)(samples >> 14) & 12));
                result |= (uint)arho[key] << (shift & 31);
                samples >>= 1;
            }
            return result;
        }

        /// <summary>
        /// Indexes at or past TotalCells, or beyond the array, read as zero, which makes the last
        /// row and column behave as empty.
        /// </summary>
        private static uint ReadPackedBits(uint[] bits, long index, long totalCells, int wordCount)
        {
            if (index >= totalCells)
            {
                return 0;
            }
            long word = index / 32;
            int offset = (int)(index % 32);
            if (word >= wordCount)
            {
                return 0;
            }
            uint value = bits[word] >> (offset & 31) & 0x1FFu;
            // A window starting past bit 23 spills into the next word. For example, offset 30
            // takes 2 bits from this word and 7 from the next, shifted up by 2.
            if (word + 1 < wordCount && offset > 23)
            {
                value |= bits[word + 1] << ((32 - offset) & 31) & 0x1FFu;
            }
            return value;
        }

        private static byte ReadPackedByte(uint[] bits, long index)
        {
            long word = index / 8;
            int slot = (int)(index % 8);
            return (byte)((int)(bits[word] >> (slot * 4 & 31)) & 15);
        }

        /// <summary>
        /// Only the bits of the given label are cleared. A cell labelled with two directions keeps
        /// the other direction for a later pass.
        /// </summary>
        private static void ClearPackedBits(uint[] bits, long index, byte label)
        {
            long word = index / 8;
            int slot = (int)(index % 8);
            bits[word] &= ~((uint)label << (slot * 4 & 31));
        }

        /// <summary>
        /// Directions are single bits. 1 and 4 step left and right, while 2 and 8 step a whole row
        /// forward or back. For example, with stride 10, cell 25 and direction 2 give cell 35.
        /// </summary>
        private static long ApplyDirectionOffset3(long index, byte direction, long stride)
        {
            switch (direction)
            {
                case 1:
                    return index - 1;
                case 2:
                    return index + stride;
                case 4:
                    return index + 1;
                case 8:
                    return index - stride;
                default:
                    return index;
            }
        }

        /// <summary>
        /// Labels 10 and 5 each hold two directions. Which one is followed depends on the direction
        /// the walk arrived by, and the default 15 is used for the first cell of a chain.
        /// </summary>
        private static byte ReadPackedValue(uint[] bits, long index, byte incoming = 15)
        {
            byte value = ReadPackedByte(bits, index);
            if (value == 10)
            {
                if (incoming == 4)
                {
                    return 8;
                }
                return 2;
            }
            if (value == 5)
            {
                if (incoming != 8)
                {
                    return 4;
                }
                return 1;
            }
            return value;
        }

        /// <summary>
        /// Empty words are skipped whole. When nothing remains, the result is Length * 8, which is
        /// at least TotalCells and ends the caller's loop.
        /// </summary>
        private static long FindNextSetBit3(uint[] packedBits, long startIndex, long totalCells)
        {
            long word = startIndex / 8;
            int slot = (int)(startIndex % 8);
            while (word < packedBits.Length)
            {
                if (packedBits[word] == 0)
                {
                    word++;
                    slot = 0;
                    continue;
                }
                uint mask = (uint)(15 << (slot * 4 & 31));
                while ((packedBits[word] & mask) == 0)
                {
                    mask <<= 4;
                    slot++;
                }
                break;
            }

            return word * 8 + slot;
        }

        /// <summary>
        /// Each pass starts at the first remaining nonzero label and follows directions, clearing
        /// them as it goes, until the walk returns to its start cell. Chains of a single cell are
        /// discarded.
        /// </summary>
        private static List<List<InfillCell>> FindConnectedChains(uint[] packedBits, long stride, long totalCells)
        {
            List<List<InfillCell>> list = new List<List<InfillCell>>();
            long num = 0L;
            while (true)
            {
                num = FindNextSetBit3(packedBits, num, totalCells);
                if (num >= totalCells)
                {
                    break;
                }
                List<InfillCell> list2 = new List<InfillCell>();
                long num2 = num;
                byte label = ReadPackedValue(packedBits, num2, 15);
                do
                {
                    list2.Add(new InfillCell
                    {
                        Position2 = num2,
                        Value2 = label
                    });
                    ClearPackedBits(packedBits, num2, label);
                    num2 = ApplyDirectionOffset3(num2, label, stride);
                    label = ReadPackedValue(packedBits, num2, label);
                }
                while (num2 != num);

                if (list2.Count > 1)
                {
                    list.Add(list2);
                }
            }
            return list;
        }
    }
}
