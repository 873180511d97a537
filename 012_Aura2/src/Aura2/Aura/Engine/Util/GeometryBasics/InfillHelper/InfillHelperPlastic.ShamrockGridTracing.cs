/*
 * Traces closed chains of grid positions out of a uint array of per-cell codes, converts chain
 * nodes into edge coordinates, and supplies boundary search, polyline simplification and length
 * helpers plus the public per-island infill entry point. BuildPathChains writes into the array as
 * it walks, so a given array can only be traced once in its current state. Chains use GridCell3
 * with asli holding a grid position and Row a direction code; TransformPathNodes rewrites those
 * same fields in place with an X and Y coordinate. Direction codes 1, 2, 4 and 8 stand for travel
 * toward -Y, +X, +Y and -X, as the switch statements below apply them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;
using System.Collections.Concurrent;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public partial class InfillHelperPlastic
    {
        /// <summary>
        /// Reads the code at index and resolves two particular values into a single direction using
        /// the previous direction. With the default previousDirection of 15, neither special
        /// comparison matches, so the first case yields 4 and the second yields 2. Any other value
        /// is returned as read.
        /// </summary>
        private static byte DecodeFlagByte(uint[] bits, long index, byte previousDirection = 15)
        {
            byte value = BitReader2.chor(bits, index);
            // The choice between 4 and 1 depends only on whether the previous step was 8.
            if (value == ConstantProvider.GetConstant(13))
            {
                if (previousDirection != 8)
                {
                    return 4;
                }
                return 1;
            }
            // The choice between 8 and 2 depends only on whether the previous step was 4.
            if (value == ConstantProvider.GetConstant(2))
            {
                if (previousDirection == 4)
                {
                    return 8;
                }
                return 2;
            }
            return value;
        }

        /// <summary>
        /// Treats each uint as eight four-bit nibbles and returns the index of the first non-zero
        /// nibble at or after start, counted as word * 8 + nibble. If none is found, the result is
        /// bits.Length * 8.
        /// </summary>
        private static long FindNextClearBit(uint[] bits, long start, long limit)
        {
            // Example: start 19 gives word 2 and nibble 3, so the first mask is 15 << 12.
            long word = start / 8;
            int nibble = (int)(start % 8);
            while (word < bits.Length)
            {
                if (bits[word] == 0u)
                {
                    word++;
                    nibble = 0;
                    continue;
                }
                uint mask = 15u << (nibble * 4 & 31);
                // After nibble 7 the left shift pushes the mask out of the 32 bits and it becomes
                // 0, which sends the search on to the next word.
                while (mask != 0u && (bits[word] & mask) == 0u)
                {
                    mask <<= 4;
                    nibble++;
                }
                if (mask == 0u)
                {
                    word++;
                    nibble = 0;
                    continue;
                }
                break;
            }
            // When the outer loop runs past the array, word equals bits.Length and nibble is 0.
            return word * 8 + nibble;
        }

        /// <summary>
        /// Repeatedly asks BitSearcher.chot for a start index, then follows directions from it
        /// until the walk returns to that same index, which makes each chain a closed loop. Each
        /// later search resumes from the previous chain's start. Chains with one cell or none are
        /// dropped.
        /// </summary>
        private static List<List<GridCell3>> BuildPathChains(uint[] bits, long stride, long limit)
        {
            List<List<GridCell3>> chains = new List<List<GridCell3>>();
            long start = 0;
            while (true)
            {
                // The outer loop ends only once chot returns an index at or beyond limit.
                start = BitSearcher.chot(bits, start, limit);
                if (start >= limit)
                {
                    break;
                }
                List<GridCell3> chain = new List<GridCell3>();
                long position = start;
                // Passing 15 as the previous direction means the first read has no prior step to
                // resolve against.
                byte direction = BitValueReader2.chov(bits, position, 15);
                // The cell is recorded and written back before moving on, and the next read is
                // given the current direction as its previous one. The do-while stops only when
                // position equals start exactly.
                do
                {
                    chain.Add(new GridCell3() { asli = position, Row = direction });
                    BitWriter2.chox(bits, position, direction);
                    position = PositionCalculator.choz(position, direction, stride);
                    direction = BitValueReader2.chov(bits, position, direction);
                }
                while (position != start);
                if (chain.Count <= 1)
                {
                    continue;
                }
                chains.Add(chain);
            }
            return chains;
        }

        /// <summary>
        /// Rewrites every node in place into one clipped edge point, turning each chain from
        /// positions into coordinates.
        /// </summary>
        private static void TransformPathNodes(InfillContext2 context, List<List<GridCell3>> chains)
        {
            // resultX and resultY are declared outside the loops and passed by ref, so each chpb
            // call starts from the previous node's result, across chains as well.
            long resultX = 0;
            long resultY = 0;
            long rowLength = context.CellY;
            long stepX = context.StepDivisor;
            long stepY = context.StepDivisor;
            long maxX = context.StepX;
            long maxY = context.asld;
            foreach (List<GridCell3> chain in chains)
            {
                for (int index = 0; index < chain.Count; index++)
                {
                    long position = chain[index].asli;
                    byte flag = (byte)(chain[index].Row & 15);
                    // Splits the position into row and column using CellY as the row length. The -
                    // 1 offsets mean index 1 maps to coordinate 0. Example: CellY 10, position 23
                    // and StepDivisor 100 give major 2 and minor 3, so x0 = 100, y0 = 200, x1 =
                    // 200 and y1 = 300.
                    long major = position / rowLength;
                    long minor = position % rowLength;
                    long x0 = (major - 1) * stepX;
                    long y0 = (minor - 1) * stepY;
                    long x1 = x0 + stepX;
                    long y1 = y0 + stepY;

                    long startX;
                    long startY;
                    long endX;
                    long endY;
                    byte edge;
                    // Each flag selects one cell side, walked in a fixed rotation. Flag 1 runs
                    // along y0 toward +X, 2 along x1 toward +Y, 4 along y1 toward -X, and 8 along
                    // x0 toward -Y. edge records that travel direction.
                    switch (flag)
                    {
                        case 1:
                            startX = x0;
                            startY = y0;
                            endX = x1;
                            endY = y0;
                            edge = 2;
                            break;
                        case 2:
                            startX = x1;
                            startY = y0;
                            endX = x1;
                            endY = y1;
                            edge = 4;
                            break;
                        case 4:
                            startX = x1;
                            startY = y1;
                            endX = x0;
                            endY = y1;
                            edge = 8;
                            break;
                        case 8:
                            startX = x0;
                            startY = y1;
                            endX = x0;
                            endY = y0;
                            edge = 1;
                            break;
                        default:
                            // Nodes with an unrecognised low nibble become (0, 0) and skip
                            // clipping, so they stay in the chain as placeholders.
                            chain[index] = new GridCell3() { asli = 0, Row = 0 };
                            continue;
                    }

                    // Moves the end one unit further in the travel direction. Continuing the
                    // example, flag 1 gives an end X of 201.
                    switch (edge)
                    {
                        case 1:
                            endY -= 1;
                            break;
                        case 2:
                            endX += 1;
                            break;
                        case 4:
                            endY += 1;
                            break;
                        case 8:
                            endX -= 1;
                            break;
                    }

                    // Starts are clamped to [0, max - 1] while ends may reach max itself.
                    startX = Math.Clamp(startX, 0L, maxX - 1);
                    startY = Math.Clamp(startY, 0L, maxY - 1);
                    endX = Math.Clamp(endX, 0L, maxX);
                    endY = Math.Clamp(endY, 0L, maxY);
                    EdgeClipper.chpb(context, startX, startY, endX, endY, edge, context.Margin, ref resultX, ref resultY);
                    // The result is nudged by one on X for travel toward -X and on Y for travel
                    // toward -Y. For the other two directions it is kept as returned.
                    if (edge == 8)
                    {
                        resultX += 1;
                    }
                    else if (edge == 1)
                    {
                        resultY += 1;
                    }
                    chain[index] = new GridCell3() { asli = resultX, Row = resultY };
                }
            }
        }

        /// <summary>
        /// Binary-searches along the segment for the smallest offset whose PointMetric.chon value
        /// is not below threshold. The search assumes the metric crosses the threshold once going
        /// from start toward end. If no offset in [0, span) qualifies, the result is the end point.
        /// </summary>
        private static void FindBoundaryPoint(InfillContext2 context, long startX, long startY, long endX, long endY, byte direction, float threshold, out long resultX, out long resultY)
        {
            long span;
            switch (direction)
            {
                case 1:
                    span = startY - endY;
                    break;
                case 2:
                    span = endX - startX;
                    break;
                case 4:
                    span = endY - startY;
                    break;
                case 8:
                    span = startX - endX;
                    break;
                default:
                    resultX = startX;
                    resultY = startY;
                    return;
            }
            // An unknown direction, or an end not lying ahead of the start in that direction,
            // returns the start unchanged.
            if (span <= 0)
            {
                resultX = startX;
                resultY = startY;
                return;
            }

            // Example: span 8 with values below threshold at offsets 0 to 4. mid 4 is below, so
            // low = 5. mid 6 is not below, so high = 6. mid 5 is not below, so high = 5, and the
            // result is offset 5.
            long low = 0;
            long high = span;
            while (low < high)
            {
                long mid = low + (high - low) / 2;
                long x = startX;
                long y = startY;
                switch (direction)
                {
                    case 1:
                        y = startY - mid;
                        break;
                    case 2:
                        x = startX + mid;
                        break;
                    case 4:
                        y = startY + mid;
                        break;
                    case 8:
                        x = startX - mid;
                        break;
                }
                if (PointMetric.chon(context, x, y) < threshold)
                {
                    low = mid + 1;
                }
                else
                {
                    high = mid;
                }
            }

            resultX = startX;
            resultY = startY;
            switch (direction)
            {
                case 1:
                    resultY = startY - low;
                    break;
                case 2:
                    resultX = startX + low;
                    break;
                case 4:
                    resultY = startY + low;
                    break;
                case 8:
                    resultX = startX - low;
                    break;
            }
        }

        /// <summary>
        /// Paths of more than two points are simplified on a copy. The endpoints are always kept,
        /// and the kept points are emitted in their original order. Paths of two points or fewer
        /// return the same instance.
        /// </summary>
        private static PathD SimplifyPath4(PathD path, double tolerance)
        {
            if (PathCounter.cexo(path) <= 2)
            {
                return path;
            }
            PathD copy = PathCloner.cetq(path);
            bool[] keep = new bool[PathCounter.cexo(copy)];
            keep[0] = true;
            keep[PathCounter.cexo(copy) - 1] = true;
            // Squaring the tolerance lets the range step compare squared distances without taking
            // roots.
            PathSimplifier3.chpd(copy, 0, PathCounter.cexo(copy) - 1, tolerance * tolerance, keep);
            PathD result = PathFactory.ceuc(default(PathKind), PathCounter.cexo(copy));
            for (int index = 0; index < PathCounter.cexo(copy); index++)
            {
                if (keep[index])
                {
                    PathAppender.ceug(result, PathPointAccessor.ceyw(copy, index));
                }
            }
            return result;
        }

        /// <summary>
        /// Recursive Douglas–Peucker step. It finds the interior point farthest from the chord
        /// first–last. If that point's squared distance exceeds toleranceSquared, it marks the
        /// point and splits the range there. A range with no interior point does nothing.
        /// </summary>
        private static void SimplifyRange3(PathD path, int first, int last, double toleranceSquared, bool[] keep)
        {
            if (last - first <= 1)
            {
                return;
            }
            PointD firstPoint = PathPointAccessor.ceyw(path, first);
            PointD lastPoint = PathPointAccessor.ceyw(path, last);
            double directionX = PointXReader.cesq(ref lastPoint) - PointXReader.cesq(ref firstPoint);
            double directionY = PointYReader.cess(ref lastPoint) - PointYReader.cess(ref firstPoint);
            double lengthSquared = directionX * directionX + directionY * directionY;
            double maxDistance = 0.0;
            int maxIndex = first;
            for (int index = first + 1; index < last; index++)
            {
                PointD point = PathPointAccessor.ceyw(path, index);
                double distance;
                // When the chord is shorter than this constant, distance is measured to the first
                // point instead, which avoids dividing by a near-zero length.
                if (lengthSquared < ConstantProvider.NumericConstants(64))
                {
                    double offsetX = PointXReader.cesq(ref point) - PointXReader.cesq(ref firstPoint);
                    double offsetY = PointYReader.cess(ref point) - PointYReader.cess(ref firstPoint);
                    distance = offsetX * offsetX + offsetY * offsetY;
                }
                else
                {
                    double projection = ((PointXReader.cesq(ref point) - PointXReader.cesq(ref firstPoint)) * directionX
                        + (PointYReader.cess(ref point) - PointYReader.cess(ref firstPoint)) * directionY) / lengthSquared;
                    // Clamping measures the distance to the segment rather than to the infinite
                    // line, so points beyond either end are measured to that end.
                    projection = Math.Clamp(projection, 0.0, 1.0);
                    double deltaX = PointXReader.cesq(ref firstPoint) + projection * directionX - PointXReader.cesq(ref point);
                    double deltaY = PointYReader.cess(ref firstPoint) + projection * directionY - PointYReader.cess(ref point);
                    distance = deltaX * deltaX + deltaY * deltaY;
                }
                if (distance > maxDistance)
                {
                    maxDistance = distance;
                    maxIndex = index;
                }
            }
            // Because the comparison is strict, ties keep the earliest farthest index, and a range
            // whose points all lie on the chord marks nothing.
            if (maxDistance > toleranceSquared)
            {
                keep[maxIndex] = true;
                PathSimplifier3.chpd(path, first, maxIndex, toleranceSquared, keep);
                PathSimplifier3.chpd(path, maxIndex, last, toleranceSquared, keep);
            }
        }

        /// <summary>
        /// Sums Euclidean segment lengths of an open path. No closing segment is added, and paths
        /// of zero or one point give 0. Example: (0,0), (3,4), (3,10) gives 5 + 6 = 11.
        /// </summary>
        private static double MeasurePathLength6(PathD path)
        {
            double length = 0.0;
            for (int index = 0; index + 1 < PathCounter.cexo(path); index++)
            {
                PointD next = PathPointAccessor.ceyw(path, index + 1);
                PointD current = PathPointAccessor.ceyw(path, index);
                double deltaX = PointXReader.cesq(ref next) - PointXReader.cesq(ref current);
                double deltaY = PointYReader.cess(ref next) - PointYReader.cess(ref current);
                length += Math.Sqrt(deltaX * deltaX + deltaY * deltaY);
            }
            return length;
        }

        /// <summary>
        /// Generates infill for each island independently through InfillGenerator2.chpf and
        /// concatenates the segment lists in island order. Islands yielding nothing add no entries.
        /// </summary>
        public virtual List<List<Segment>> GetTPMSFKInfill(List<List<List<Aura2.Geometry.ScaledPoint>>> areaIslands, BoundingBox partBoundingBox, long extrusionWidthUM, double infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM, int multiLineCount = 1)
        {
            List<List<Segment>> result = new List<List<Segment>>();
            // Missing or empty inputs, a non-positive width or a non-positive infill percent give
            // an empty list rather than an exception.
            if (areaIslands == null || !areaIslands.Any() || partBoundingBox == null)
            {
                return result;
            }
            if (extrusionWidthUM <= 0 || infillPercent <= 0.0)
            {
                return result;
            }
            foreach (List<List<Aura2.Geometry.ScaledPoint>> island in areaIslands)
            {
                List<List<Segment>> islandInfill = InfillGenerator2.chpf(this, island, partBoundingBox, extrusionWidthUM, infillPercent, infillAngleDegree, infillExtensionUM, layerIndex, infillLayerHeightMM, absoluteZUM, multiLineCount);
                if (islandInfill.Any())
                {
                    result.AddRange(islandInfill);
                }
            }
            return result;
        }
    }
}
