/*
 * Turns a sampled scalar grid into boundary points, simplifies the resulting polylines, and
 * provides entry points for triangle and tri-hexagon infill. ResolveCellEdges decodes each cell's
 * grid position and its single edge bit, picks the matching cell side, and calls BisectEdgePoint
 * to locate the threshold crossing on that side. It then overwrites each cell in place with that
 * crossing point. SimplifyPath7 relies on MarkFarthestPoints to select the vertices to keep, and
 * MeasurePathLength8 totals a polyline's length. The multi-island infill overloads run the
 * single-island overload once per island and concatenate the segment lists.
 */
using Aura2.Geometry;
using g3;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Collections.Concurrent;
using Aura2.PostProcessors.Blocks;
using Newtonsoft.Json;
using Clipper2Lib;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public partial class InfillHelperPlastic
    {
        /// <summary>
        /// Rewrites every cell in place so that Position2 holds the crossing X and Value2 the
        /// crossing Y, or both become 0 when the low four bits of Value2 are not exactly one of 1,
        /// 2, 4 or 8. Callers must therefore read crossing coordinates, not grid positions, from
        /// the cells afterwards.
        /// </summary>
        private static void ResolveCellEdges(InfillGrid2 grid, List<List<InfillCell>> cellRows)
        {
            long stride = grid.Stride;
            long cellWidth = grid.Divisor;
            long cellHeight = grid.Divisor;
            // The X limit is taken from grid.CountY and the Y limit from grid.Height; the clamps
            // below use them as the valid coordinate ranges.
            long maxX = grid.CountY;
            long maxY = grid.Height;

            foreach (var cells in cellRows)
            {
                for (int index = 0; index < cells.Count; ++index)
                {
                    long position = cells[index].Position2;
                    byte edge = (byte)(cells[index].Value2 & 15);
                    // A position packs column * stride + row. For example, with stride 100 and
                    // position 305, column = 3 and row = 5. With a divisor of 10, that gives left
                    // 20, bottom 40, right 30 and top 50.
                    long column = position / stride;
                    long row = position % stride;
                    long left = (column - 1) * cellWidth;
                    long bottom = (row - 1) * cellHeight;
                    long right = left + cellWidth;
                    long top = bottom + cellHeight;

                    long startX, startY, endX, endY;
                    byte direction;
                    // Each side is walked counter-clockwise around the cell: bottom runs towards
                    // +X (direction 2), right towards +Y (4), top towards -X (8), and left towards
                    // -Y (1). For the example cell, edge 1 runs from (20,40) to (30,40), and the
                    // one-unit extension makes it end at (31,40).
                    switch (edge)
                    {
                        case 1:
                            startX = left;
                            startY = bottom;
                            endX = right;
                            endY = bottom;
                            direction = 2;
                            break;
                        case 2:
                            startX = right;
                            startY = bottom;
                            endX = right;
                            endY = top;
                            direction = 4;
                            break;
                        case 4:
                            startX = right;
                            startY = top;
                            endX = left;
                            endY = top;
                            direction = 8;
                            break;
                        case 8:
                            startX = left;
                            startY = top;
                            endX = left;
                            endY = bottom;
                            direction = 1;
                            break;
                        // Combined or missing edge bits have no single side to search, so the cell
                        // is zeroed and skipped.
                        default:
                            cells[index] = new InfillCell
                            {
                                Position2 = 0,
                                Value2 = 0
                            };
                            continue;
                    }

                    // Extend the edge end by one unit in its walking direction
                    switch (direction)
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

                    // Start points are kept strictly inside the grid because they are sampled. End
                    // points may reach the limit itself, because BisectEdgePoint only samples
                    // offsets short of the full length.
                    startX = Math.Clamp(startX, 0L, maxX - 1);
                    startY = Math.Clamp(startY, 0L, maxY - 1);
                    endX = Math.Clamp(endX, 0L, maxX);
                    endY = Math.Clamp(endY, 0L, maxY);

                    BisectEdgePoint(grid, startX, startY, endX, endY, direction, grid.Threshold, out long pointX, out long pointY);
                    // For the two decreasing directions, this moves the result one unit back
                    // towards the start. That is the last sampled coordinate that was still below
                    // the threshold, whenever the search advanced at all.
                    if (direction == 8)
                    {
                        pointX += 1;
                    }
                    else if (direction == 1)
                    {
                        pointY += 1;
                    }

                    // The cell fields are reused as coordinate storage rather than holding
                    // position and edge data.
                    cells[index] = new InfillCell
                    {
                        Position2 = pointX,
                        Value2 = pointY
                    };
                }
            }
        }

        /// <summary>
        /// Runs a lower-bound binary search along one axis for the first offset whose sample is at
        /// or above the threshold. This assumes samples along the edge go from below the threshold
        /// to at or above it only once. For example, with length 11 and samples below the threshold
        /// only up to offset 6, the result is start + 7 in the walking direction.
        /// </summary>
        private static void BisectEdgePoint(InfillGrid2 grid, long startX, long startY, long endX, long endY, byte direction, float threshold, out long pointX, out long pointY)
        {
            long length;
            switch (direction)
            {
                case 1:
                    length = startY - endY;
                    break;
                case 2:
                    length = endX - startX;
                    break;
                case 4:
                    length = endY - startY;
                    break;
                case 8:
                    length = startX - endX;
                    break;
                default:
                    pointX = startX;
                    pointY = startY;
                    return;
            }

            // A zero or negative span, for example after clamping collapses the edge, returns the
            // start point without sampling.
            if (length <= 0)
            {
                pointX = startX;
                pointY = startY;
                return;
            }

            // The middle value is always less than high, so only offsets 0 to length - 1 are
            // sampled. If none of them reach the threshold, low ends at length and the result is
            // the end point.
            long low = 0;
            long high = length;
            while (low < high)
            {
                long middle = low + (high - low) / 2;
                long sampleX = startX;
                long sampleY = startY;
                switch (direction)
                {
                    case 1:
                        sampleY = startY - middle;
                        break;
                    case 2:
                        sampleX = startX + middle;
                        break;
                    case 4:
                        sampleY = startY + middle;
                        break;
                    case 8:
                        sampleX = startX - middle;
                        break;
                }

                if (SampleGrid(grid, sampleX, sampleY) < threshold)
                {
                    low = middle + 1;
                }
                else
                {
                    high = middle;
                }
            }

            pointX = startX;
            pointY = startY;
            switch (direction)
            {
                case 1:
                    pointY = startY - low;
                    break;
                case 2:
                    pointX = startX + low;
                    break;
                case 4:
                    pointY = startY + low;
                    break;
                case 8:
                    pointX = startX - low;
                    break;
            }
        }

        /// <summary>
        /// Runs Ramer-Douglas-Peucker simplification with tolerance epsilon. It compares squared
        /// distances against epsilon * epsilon so that no square roots are needed. Kept vertices
        /// stay in their original order.
        /// </summary>
        private static PathD SimplifyPath7(PathD path, double epsilon)
        {
            // Paths with two or fewer points cannot lose a vertex, so the same instance is
            // returned rather than a copy.
            if (path.Count <= 2)
            {
                return path;
            }

            PathD vertices = new PathD(path);

            // Mark the vertices that must be kept
            bool[] keep = new bool[vertices.Count];
            // The endpoints are always kept, so the simplified path starts and ends where the
            // input does.
            keep[0] = true;
            keep[vertices.Count - 1] = true;
            MarkFarthestPoints(vertices, 0, vertices.Count - 1, epsilon * epsilon, keep);

            // Assign the rdp simplified vertices
            PathD simplified = new PathD(vertices.Count);
            for (int i = 0; i < vertices.Count; ++i)
            {
                if (keep[i])
                {
                    simplified.Add(vertices[i]);
                }
            }

            return simplified;
        }

        /// <summary>
        /// Marks the interior point farthest from the chord between startIndex and endIndex, then
        /// recurses on both halves. Ranges with no interior points stop the recursion.
        /// </summary>
        private static void MarkFarthestPoints(PathD path, int startIndex, int endIndex, double epsilonSquared, bool[] keep)
        {
            if (endIndex - startIndex <= 1)
            {
                return;
            }

            double deltaX = path[endIndex].x - path[startIndex].x;
            double deltaY = path[endIndex].y - path[startIndex].y;
            double lengthSquared = deltaX * deltaX + deltaY * deltaY;
            double maxDistance = 0;
            int maxIndex = startIndex;

            for (int i = startIndex + 1; i < endIndex; ++i)
            {
                double distance;

                // When the chord is shorter than 8 units (squared length below 64), distance is
                // measured to the start point instead. This avoids dividing by a near-zero squared
                // length.
                if (lengthSquared < 64)
                {
                    double offsetX = path[i].x - path[startIndex].x;
                    double offsetY = path[i].y - path[startIndex].y;
                    distance = offsetX * offsetX + offsetY * offsetY;
                }
                else
                {
                    // The projection is clamped to 0..1, so the distance is to the chord segment
                    // rather than the infinite line. For example, with a chord from (0,0) to
                    // (10,0), the point (5,1) projects to 0.5 and lands on (5,0), giving a squared
                    // distance of 1.
                    double projection = Math.Clamp(((path[i].x - path[startIndex].x) * deltaX + (path[i].y - path[startIndex].y) * deltaY) / lengthSquared, 0.0, 1.0);
                    double offsetX = path[startIndex].x + projection * deltaX - path[i].x;
                    double offsetY = path[startIndex].y + projection * deltaY - path[i].y;
                    distance = offsetX * offsetX + offsetY * offsetY;
                }

                if (distance > maxDistance)
                {
                    maxDistance = distance;
                    maxIndex = i;
                }
            }

            // The comparison is strict, so a point exactly at epsilon is dropped. On equal
            // distances, the earlier index wins because the search above uses >.
            if (maxDistance > epsilonSquared)
            {
                keep[maxIndex] = true;
                MarkFarthestPoints(path, startIndex, maxIndex, epsilonSquared, keep);
                MarkFarthestPoints(path, maxIndex, endIndex, epsilonSquared, keep);
            }
        }

        /// <summary>
        /// Sums the Euclidean lengths of consecutive segments of an open path, with no closing
        /// segment. For example, (0,0), (3,4), (3,10) gives 5 + 6 = 11. Empty and single-point
        /// paths give 0.
        /// </summary>
        private static double MeasurePathLength8(PathD path)
        {
            double length = 0;

            for (int i = 0; i + 1 < path.Count; ++i)
            {
                double deltaX = path[i + 1].x - path[i].x;
                double deltaY = path[i + 1].y - path[i].y;

                length += Math.Sqrt(deltaX * deltaX + deltaY * deltaY);
            }

            return length;
        }

        /// <summary>
        /// Applies the same validity guard as the single-island overload, so invalid input returns
        /// an empty list without visiting any islands. Islands that produce no segments add
        /// nothing.
        /// </summary>
        public virtual List<List<Segment>> GetTriangleInfill(List<List<List<ScaledPoint>>> areaIslands, BoundingBox partBoundingBox,
            long extrusionWidthUM, double infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex,
            double infillLayerHeightMM, long absoluteZUM)
        {

            var ret = new List<List<Segment>>();
            if (areaIslands != null && areaIslands.Any() && partBoundingBox != null && extrusionWidthUM >= 1 && infillPercent > 0)
            {
                foreach (var island in areaIslands)
                {
                    var infill = GetTriangleInfill(island, partBoundingBox, extrusionWidthUM, infillPercent, infillAngleDegree, infillExtensionUM, layerIndex, infillLayerHeightMM, absoluteZUM);
                    if (infill.Any())
                    {
                        ret.AddRange(infill);
                    }
                }
            }

            return ret;
        }

        public List<List<Segment>> GetTriangleInfill(List<List<ScaledPoint>> areaOutlines, BoundingBox partBoundingBox, long extrusionWidthUM, double infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM)
        {
            if (areaOutlines == null || !areaOutlines.Any() || partBoundingBox == null || extrusionWidthUM < 1 || infillPercent <= 0)
            {
                return new List<List<Segment>>();
            }

            var extrusionWidthMM = UnitMeasureHelper.ConvertUMToMillimeter(extrusionWidthUM);

            // Spacing scales inversely with density. For example, a 0.4 mm width at 20 percent
            // gives 0.4 / 20 * 100 = 2 mm between lines.
            var spacingMM = extrusionWidthMM / (infillPercent.ClipToNonZero()) * 100.0;

            // Three line families at the base angle, +60 and +120 degrees share the same spacing,
            // which makes the triangular pattern. Pattern rotation and overlapping are turned off,
            // and the call cannot be cancelled.
            var result = GetTriHexInfillShared(areaOutlines, partBoundingBox, extrusionWidthUM, spacingMM, new[] { infillAngleDegree, infillAngleDegree + 60, infillAngleDegree + 120 }, infillExtensionUM, patternCanRotate: false, useInfillOverlapping: false, null, CancellationToken.None);

            return result;
        }

        /// <summary>
        /// Uses the same per-island fan-out and guard as the triangle version, but delegates each
        /// island to the single-island GetTriHexagonInfill overload.
        /// </summary>
        public virtual List<List<Segment>> GetTriHexagonInfill(List<List<List<ScaledPoint>>> areaIslands, BoundingBox partBoundingBox,
            long extrusionWidthUM, double infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex,
            double infillLayerHeightMM, long absoluteZUM)
        {

            var ret = new List<List<Segment>>();
            if (areaIslands != null && areaIslands.Any() && partBoundingBox != null && extrusionWidthUM >= 1 && infillPercent > 0)
            {
                foreach (var island in areaIslands)
                {
                    var infill = GetTriHexagonInfill(island, partBoundingBox, extrusionWidthUM, infillPercent, infillAngleDegree, infillExtensionUM, layerIndex, infillLayerHeightMM, absoluteZUM);
                    if (infill.Any())
                    {
                        ret.AddRange(infill);
                    }
                }
            }

            return ret;
        }
    }
}
