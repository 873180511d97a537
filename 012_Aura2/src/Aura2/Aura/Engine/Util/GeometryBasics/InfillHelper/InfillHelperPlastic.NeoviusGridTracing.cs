/*
 * Traces closed chains of 4-bit direction codes through a packed grid and turns them into
 * coordinates. The file also simplifies and measures polylines, binary-searches along a grid axis
 * for the point where a sampled value reaches a limit, and generates infill island by island.
 * CollectRunGroups scans the packed words with FindNextZeroBit and produces chains that
 * TransformRunGroups rewrites in place. SimplifyPath2 relies on MarkSimplificationPoints to choose
 * which points to keep.
 */
namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    using Aura2.Geometry;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Plastic-specific infill processor
    /// </summary>
    public partial class InfillHelperPlastic
    {
        /// <summary>
        /// Positions count 4-bit groups, eight per uint, and the result is the first position at or
        /// after startPos whose group is nonzero. If the words run out, the result is array.Length
        /// * 8.
        /// </summary>
        private static long FindNextZeroBit(uint[] array, long startPos, long totalBits)
        {
            // Example: startPos 19 gives word 2, group 3, so the first mask tested is 0xF000.
            long wordIdx = startPos / 8;
            var bitIdx = (int)(startPos % 8);
            
            while (wordIdx < array.Length)
            {
                // A zero word holds no set group, so the scan moves to the next word and starts
                // again at group 0.
                if (array[wordIdx] == 0)
                {
                    bitIdx = 0;
                    wordIdx++;
                    continue;
                }

                uint mask = (uint)(15 << (bitIdx * 4 & 31));
                while ((array[wordIdx] & mask) == 0)
                {
                    mask <<= 4;
                    bitIdx++;
                }
                break;
            }

            return wordIdx * 8 + bitIdx;
        }

        /// <summary>
        /// The scan starts at position 0, and startPos is only handed to CursorStepper.Step. A
        /// chain ends only when stepping comes back to its first position, so each chain kept is a
        /// closed cycle.
        /// </summary>
        private static List<List<GridCell2>> CollectRunGroups(uint[] data, long startPos, long totalBits)
        {
            var chains = new List<List<GridCell2>>();
            long pos = 0;

            while (pos < totalBits)
            {
                pos = FindNextZeroBit(data, pos, totalBits);
                if (pos >= totalBits) break;

                var chain = new List<GridCell2>();
                long current = pos;
                // The code of each visited cell is cleared before the cursor moves on, and the
                // next code is read using the current direction.
                byte direction = BitReader.Read(data, current, 15);

                do
                {
                    chain.Add(new GridCell2 { Position = current, Code = direction });
                    BitWriter.Clear(data, current, direction);
                    current = CursorStepper.Step(current, direction, startPos);
                    direction = BitReader.Read(data, current, direction);
                }
                while (current != pos);
                
                // One-cell cycles are dropped, so every chain returned has at least two entries.
                if (chain.Count > 1)
                    chains.Add(chain);
            }

            return chains;
        }

        /// <summary>
        /// Each entry's Position is split into row and column by CellY, and the low four bits of
        /// its Code select one edge of that cell. The entry is then overwritten in place, with
        /// Position holding the computed X and Code holding the computed Y.
        /// </summary>
        private static void TransformRunGroups(InfillGrid chainList, List<List<GridCell2>> chains)
        {
            // Cells are square, because both pixel sizes come from Segments.
            long width = chainList.CellY;
            long pixelW = chainList.Segments;
            long pixelH = chainList.Segments;
            long maxRow = chainList.RowLimit;
            long maxCol = chainList.ColumnLimit;

            long outX = 0, outY = 0;

            foreach (var chain in chains)
            {
                for (int i = 0; i < chain.Count; i++)
                {
                    long pos = chain[i].Position;
                    byte dir = (byte)(chain[i].Code & 15);

                    // Example: width 10 and pos 23 give row 2 and column 3, so x = Segments and y
                    // = 2 * Segments.
                    long row = pos / width;
                    long col = pos % width;

                    long x = (row - 1) * pixelW;
                    long y = (col - 1) * pixelH;

                    // Corner coordinates
                    long x0 = x, x1 = x + pixelW;
                    long y0 = y, y1 = y + pixelH;

                    long ox, oy, ox2, oy2;
                    byte rot;

                    // The codes 1, 2, 4 and 8 pick the cell's edges in turn. rot is always the
                    // next code in the cycle 1 → 2 → 4 → 8 → 1.
                    switch (dir)
                    {
                        case 1:
                            ox = x0; oy = y0;
                            ox2 = x1; oy2 = y0;
                            rot = 2;
                            break;
                        case 2:
                            ox = x1; oy = y0;
                            ox2 = x1; oy2 = y1;
                            rot = 4;
                            break;
                        case 4:
                            ox = x1; oy = y1;
                            ox2 = x0; oy2 = y1;
                            rot = 8;
                            break;
                        case 8:
                            ox = x0; oy = y1;
                            ox2 = x0; oy2 = y0;
                            rot = 1;
                            break;
                        // Any other code, including zero or more than one set bit, becomes a zero
                        // entry and is skipped.
                        default:
                            chain[i] = new GridCell2 { Position = 0, Code = 0 };
                            continue;
                    }

                    // The end point is moved one unit in the direction of rot.
                    switch (rot)
                    {
                        case 1: oy2--; break;
                        case 2: ox2++; break;
                        case 4: oy2++; break;
                        case 8: ox2--; break;
                    }

                    // Start points are clamped to the last index, while end points may reach
                    // RowLimit or ColumnLimit itself.
                    ox = Math.Clamp(ox, 0L, maxRow - 1);
                    oy = Math.Clamp(oy, 0L, maxCol - 1);
                    ox2 = Math.Clamp(ox2, 0L, maxRow);
                    oy2 = Math.Clamp(oy2, 0L, maxCol);

                    // outX and outY are declared once outside both loops and passed by ref.
                    // Compute therefore starts from the previous entry's output, even across
                    // chains.
                    CellOffsetCalculator.Compute(chainList, ox, oy, ox2, oy2, rot, chainList.Mode, ref outX, ref outY);

                    if (rot == 8)
                        outX++;
                    else if (rot == 1)
                        outY++;

                    chain[i] = new GridCell2 { Position = outX, Code = outY };
                }
            }
        }

        /// <summary>
        /// This is Ramer–Douglas–Peucker simplification. The first and last points are always kept.
        /// Paths of two or fewer points are returned as the same instance.
        /// </summary>
        private static PathD SimplifyPath2(PathD path, double tolerance)
        {
            if (path.Length <= 2) return path;

            var simplified = new PathD(PathKind.Line, path.Length);
            foreach (var pt in path.Points)
                simplified.Add(pt);

            var keepers = new bool[simplified.Length];
            keepers[0] = true;
            keepers[simplified.Length - 1] = true;
            // Squared distances are compared, so a tolerance of 0.5 becomes an epsilon of 0.25.
            MarkSimplificationPoints(simplified, 0, simplified.Length - 1, tolerance * tolerance, keepers);

            var result = new PathD(PathKind.Line, 0);
            for (int i = 0; i < simplified.Length; i++)
            {
                if (keepers[i])
                    result.Add(simplified[i]);
            }
            return result;
        }

        /// <summary>
        /// A point is kept only if it lies strictly farther than epsilon (squared) from the from–to
        /// segment. The span is then split at the farthest point, and both halves are processed
        /// recursively with that point shared between them.
        /// </summary>
        private static void MarkSimplificationPoints(PathD pts, int from, int to, double epsilon, bool[] keepers)
        {
            if (to - from <= 1) return;

            double maxDist = epsilon;
            int split = from;
            double lastX = pts[to].x, lastY = pts[to].y;
            double firstX = pts[from].x, firstY = pts[from].y;
            double dx = lastX - firstX, dy = lastY - firstY;
            double segLen2 = dx * dx + dy * dy;

            for (int i = from + 1; i < to; i++)
            {
                double dist2;
                double px = pts[i].x, py = pts[i].y;

                // When the endpoints nearly coincide, the distance is measured to the first
                // endpoint, which avoids dividing by a near-zero length.
                if (segLen2 < ConstantProvider.NumericConstants(64))
                {
                    double ddx = px - firstX, ddy = py - firstY;
                    dist2 = ddx * ddx + ddy * ddy;
                }
                else
                {
                    // Clamping t to [0, 1] measures distance to the segment rather than to the
                    // infinite line. Example: from (0,0) to (10,0) with point (5,3) gives t = 0.5,
                    // projection (5,0) and dist2 = 9.
                    double t = ((px - firstX) * dx + (py - firstY) * dy) / segLen2;
                    t = Math.Clamp(t, 0, 1);
                    double projX = firstX + t * dx, projY = firstY + t * dy;
                    double ddx = projX - px, ddy = projY - py;
                    dist2 = ddx * ddx + ddy * ddy;
                }

                if (dist2 > maxDist)
                {
                    maxDist = dist2;
                    split = i;
                }
            }

            if (maxDist > epsilon)
            {
                keepers[split] = true;
                MarkSimplificationPoints(pts, from, split, epsilon, keepers);
                MarkSimplificationPoints(pts, split, to, epsilon, keepers);
            }
        }

        /// <summary>
        /// Sums the Euclidean lengths of consecutive segments, and paths with fewer than two points
        /// give 0. Example: (0,0), (3,4), (3,10) gives 5 + 6 = 11.
        /// </summary>
        private static double MeasurePathLength4(PathD path)
        {
            double length = 0;
            for (int i = 0; i < path.Length - 1; i++)
            {
                var p1 = path[i];
                var p2 = path[i + 1];
                double dx = p2.x - p1.x, dy = p2.y - p1.y;
                length += Math.Sqrt(dx * dx + dy * dy);
            }
            return length;
        }

        private static void FindBoundaryPoint(InfillGrid grid, long fromX, long fromY, long toX, long toY, byte direction, float maxDist, out long x, out long y)
        {
            long len;
            // Directions 1, 2, 4 and 8 mean decreasing Y, increasing X, increasing Y and
            // decreasing X. An unknown direction, or a target that is not ahead, returns the start
            // point.
            switch (direction)
            {
                case 1: len = fromY - toY; break;
                case 2: len = toX - fromX; break;
                case 4: len = toY - fromY; break;
                case 8: len = fromX - toX; break;
                default:
                    x = fromX;
                    y = fromY;
                    return;
            }

            if (len <= 0)
            {
                x = fromX;
                y = fromY;
                return;
            }

            // Finds the smallest offset in [0, len] whose sample is at least maxDist, assuming
            // samples fall below the limit before they reach it. If no sample reaches it, the
            // result is the target coordinate. Example: direction 2, fromX 10, toX 18, with
            // samples reaching the limit from x 14 onward: the search probes 14, 12 and 13 and
            // returns x = 14.
            long low = 0;
            long high = len;
            while (low < high)
            {
                long mid = low + (high - low) / 2;
                long probeX = fromX;
                long probeY = fromY;
                switch (direction)
                {
                    case 1: probeY = fromY - mid; break;
                    case 2: probeX = fromX + mid; break;
                    case 4: probeY = fromY + mid; break;
                    case 8: probeX = fromX - mid; break;
                }

                if (GridValueSampler.Sample(grid, probeX, probeY) < maxDist)
                    low = mid + 1;
                else
                    high = mid;
            }

            x = fromX;
            y = fromY;
            switch (direction)
            {
                case 1: y = fromY - low; break;
                case 2: x = fromX + low; break;
                case 4: y = fromY + low; break;
                case 8: x = fromX - low; break;
            }
        }

        /// <summary>
        /// Returns an empty list for missing islands or bounding box, or for a non-positive width
        /// or percent. Otherwise it appends each island's generated segment lists in island order.
        /// </summary>
        public virtual List<List<Segment>> GetOctagramSpiralInfill(List<List<List<ScaledPoint>>> areaIslands, BoundingBox partBoundingBox, long extrusionWidthUM, double infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM)
        {
            var result = new List<List<Segment>>();

            if (areaIslands == null || !areaIslands.Any() || partBoundingBox == null)
                return result;

            if (extrusionWidthUM <= 0 || infillPercent <= 0)
                return result;

            foreach (var island in areaIslands)
            {
                // The helper instance is passed on so that island generation can use this object's
                // settings and overrides.
                var islandInfill = IslandInfillGenerator.Generate(this, island, partBoundingBox, extrusionWidthUM, infillPercent, infillAngleDegree, infillExtensionUM, layerIndex, infillLayerHeightMM, absoluteZUM);
                if (islandInfill.Any())
                    result.AddRange(islandInfill);
            }

            return result;
        }
    }
}
