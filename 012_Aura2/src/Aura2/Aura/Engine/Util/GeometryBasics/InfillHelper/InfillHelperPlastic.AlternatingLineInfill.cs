/*
 * Builds open infill paths for a layer: the outlines are converted to floating-point paths around
 * a reference point, optionally grown, and split into areas and their masks. Each area is
 * transformed with an offset derived from the infill angle, and column lines are laid across its
 * bounds, every odd one slanted, then clipped to the area. The surviving lines are ordered by
 * nearest neighbour, improved by reversing ranges, and joined where a short connector stays inside
 * the area. The joined lines go back through the same offset and reference point and are returned
 * as lists of scaled segments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;
using static System.Math;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public partial class InfillHelperPlastic
    {
        /// <summary>
        /// Returns one segment list per connected infill line; layerIndex, infillLayerHeightMM and
        /// absoluteZUM are not read in this method.
        /// </summary>
        public List<List<Segment>> GetAlternatingLineInfill(List<List<ScaledPoint>> areaOutlines,
            BoundingBox partBoundingBox,
            long extrusionWidthUM,
            double infillPercent,
            double infillAngleDegree,
            long infillExtensionUM,
            int layerIndex,
            double infillLayerHeightMM,
            long absoluteZUM)
        {
            var transformHolder = new PathTransformHolder();

            // Missing outlines or bounding box, a non-positive width or a non-positive percentage
            // yields an empty result rather than an error.
            if (areaOutlines == null || !areaOutlines.Any() || partBoundingBox == null || extrusionWidthUM <= 0 || infillPercent <= 0)
                return new List<List<Segment>>();

            var extrusionWidthMM = extrusionWidthUM.ConvertToFractionalMM();

            // Line Spacing
            var distance = extrusionWidthMM / infillPercent.ConvertPercentageToFactor();

            // Zickzack addition to move the points on the ribs so the segments are longer
            var zickzackAddition = Max(0.0, distance - extrusionWidthMM);

            // Twice the line spacing is the largest vertical gap that ConnectLines will still
            // bridge between a line end and the next line start; with a spacing of 2.0 mm that is
            // 4.0 mm.
            var sinusAddition = distance * 2.0;

            // This Offset is used twice: TransformPath applies it to each clipped area, and
            // PathOffsetter2.Apply uses it again on the connected lines before they are scaled
            // back.
            transformHolder.Offset = (infillAngleDegree + ConstantProvider.NumericConstants(108)) * ConstantProvider.NumericConstants(38) / ConstantProvider.NumericConstants(58);

            // Calculate optimal start point without scaling
            var refPoint = partBoundingBox.GetOptimalPartPointWhenScaledToUm();
            // The same reference point is passed to PointFactory.ToScaledPoint at the end, so
            // conversion in and out share one origin.
            var outlinePaths = IslandConverter.Convert(areaOutlines, refPoint.X, refPoint.Y);

            // Extend the infill area outward by the specified distance
            if (infillExtensionUM != 0)
                outlinePaths = PathInflater2.Inflate(outlinePaths, infillExtensionUM.ConvertToFractionalMM(), InfillJoinType.Round,
                    DefaultJoinSettings.Get(), ConstantProvider.GetConstant(2), false, ConstantProvider.GetConstant(194),
                    ConstantProvider.GetConstant(195), ConstantProvider.GetConstant(18), 2.0);

            // The outlines are copied before splitting, so the split works on its own copy rather
            // than on outlinePaths.
            var (drawableAreaPaths, maskCandidates) = PathPairSplitter.Split(PathCopier2.Copy(outlinePaths));

            var alternatingLineInfill = new List<List<Segment>>();

            // Process each connected area in the part
            foreach (var areaPath in drawableAreaPaths)
            {
                var areaState = new AlternatingInfillState();
                areaState.Path = areaPath;

                // Only mask candidates that IsMaskOfArea accepts for this area are subtracted from
                // it, so one area's masks do not cut into another.
                var maskPaths = new PathsD(maskCandidates.Where(areaState.IsMaskOfArea), PathKind.Closed);

                var clippedArea = PathIntersector.Clip(areaState.Path, maskPaths);

                var areaPathsMb = new PathsD(clippedArea.Select(transformHolder.TransformPath), PathKind.Closed);

                // Boundingbox of the drawable area
                var r = GetBounds(areaPathsMb);

                // GetBounds returns null when the transformed area has no points, and that area is
                // skipped.
                if (r == null)
                    continue;

                // Calculate column boundaries
                var firstColumn = (long)Floor(r.Value.xMin / distance) - 1;
                // One extra column on each side makes the lines reach past both edges of the
                // bounds. Example with spacing 2.0 and x from 3.1 to 9.0: floor(1.55) - 1 = 0 and
                // ceil(4.5) + 1 = 6, giving seven columns at x = 0 to 12.
                var lastColumn = (long)Ceiling(r.Value.xMax / distance) + 1;

                // Lines reach this far beyond the top and bottom of the bounds, so clipping always
                // cuts them at the area edge instead of at a line end.
                var zickzackFlex = distance + zickzackAddition;

                // Only the initial capacity is capped by the constant; every column is still added
                // below.
                var infillPaths = new PathsD(PathKind.Open, (int)Min(ConstantProvider.GetConstant(85), lastColumn - firstColumn + 1));

                // Each column is a line across the bounding box, odd columns are slanted by the zickzack addition
                for (long col = firstColumn; col <= lastColumn; col++)
                {
                    var baseX = col * distance;
                    // Each odd column gets a slant, and no even column does. With spacing 2.0 and
                    // width 0.4 the addition is 1.6, so column 1 runs from x = 0.4 at the bottom
                    // to x = 3.6 at the top.
                    var xOffset = ((col & 1) != 0) ? zickzackAddition : 0.0;

                    var columnPath = new PathD(PathKind.Open, 2);
                    columnPath.Add(new PointD(baseX - xOffset, r.Value.yMin - zickzackFlex, 0.0));
                    columnPath.Add(new PointD(baseX + xOffset, r.Value.yMax + zickzackFlex, 0.0));
                    infillPaths.Add(columnPath);
                }

                // Clip the column lines to the drawable area
                var intersection = ClipExecutor.Intersect(infillPaths, areaPathsMb, DefaultJoinSettings.Get(), InfillFillRule.EvenOdd,
                    ConstantProvider.GetConstant(18), InfillOpenPathMode.Keep);

                // only keep lines with at least two points and a minimum length
                var clippedLines = new List<PathD>();

                // Clipped pieces shorter than this multiple of the extrusion width are dropped,
                // along with pieces of fewer than two points.
                var minimumMoveDistance = extrusionWidthMM * ConstantProvider.NumericConstants(112);

                foreach (var line in intersection)
                {
                    if (line.Count >= 2 && !(CalculateApproximatePathLength(line) < minimumMoveDistance))
                        clippedLines.Add(new PathD(line));
                }

                // Sort the lines for short travel moves, then connect neighbouring lines
                foreach (var line in ConnectLines(SortLines(clippedLines), areaPathsMb, extrusionWidthMM, distance, zickzackAddition, sinusAddition))
                {
                    // Lines are brought back out of the area's transformed frame here, before the
                    // points are scaled.
                    var restoredLine = PathOffsetter2.Apply(line, transformHolder.Offset);

                    var lineSegments = new List<Segment>();
                    for (var index = 1; index < restoredLine.Count; index++)
                    {
                        var start = PointFactory.ToScaledPoint(restoredLine[index - 1], refPoint.X, refPoint.Y);
                        var end = PointFactory.ToScaledPoint(restoredLine[index], refPoint.X, refPoint.Y);

                        // Neighbouring points that scale to the same point would give zero-length
                        // segments, so they are skipped; a line with none left is not added.
                        if (start != end)
                            lineSegments.Add(new Segment(start, end));
                    }

                    if (lineSegments.Count > 0)
                        alternatingLineInfill.Add(lineSegments);
                }
            }

            return alternatingLineInfill;
        }

        /// <summary>
        /// Returns the min and max of x and y over every point in the paths, or null when there are
        /// no points at all.
        /// </summary>
        private static (double xMin, double yMin, double xMax, double yMax)? GetBounds(PathsD paths)
        {
            double minX = 0, minY = 0, maxX = 0, maxY = 0;
            var hasAny = false;
            foreach (var p in paths.SelectMany(DelegateCache.Instance.AsPointEnumerable))
            {
                // The first point seeds all four limits, so the zero starting values never enter
                // the result.
                if (!hasAny)
                {
                    minX = maxX = p.X;
                    minY = maxY = p.Y;
                    hasAny = true;
                    continue;
                }
                if (p.X < minX)
                    minX = p.X;
                if (p.Y < minY)
                    minY = p.Y;
                if (p.X > maxX)
                    maxX = p.X;
                if (p.Y > maxY)
                    maxY = p.Y;
            }
            if (!hasAny)
                return null;
            return (minX, minY, maxX, maxY);
        }

        // nearest neighbour ordering of the lines
        private static List<PathD> SortLines(List<PathD> lines)
        {
            // Each line is simplified first; all later reversals act on these simplified paths.
            var workingSet = lines.Select(DelegateCache.Instance.SimplifyPath).ToList();

            var sortedLines = new List<PathD>(workingSet.Count);

            if (workingSet.Count == 0)
                return sortedLines;

            var zeroIndex = 0;

            var currentFirstPoint = workingSet[0][0];

            var reverse = false;

            // begin with the left-most (then lowest) start or end point
            for (var i = 0; i < workingSet.Count; i++)
            {
                for (var index = 0; index < 2; index++)
                {
                    var tryFirst = (index == 0) ? workingSet[i][0] : workingSet[i][(workingSet[i].Count - 1)];

                    // X values within the tolerance count as equal, and the lower Y wins; when an
                    // end point wins, the line is reversed so that it starts there.
                    if (tryFirst.X < currentFirstPoint.X - ConstantProvider.NumericConstants(64) ||
                        (Abs(tryFirst.X - currentFirstPoint.X) <= ConstantProvider.NumericConstants(64) && tryFirst.Y < currentFirstPoint.Y))
                    {
                        zeroIndex = i;
                        reverse = index > 0;
                        currentFirstPoint = tryFirst;
                    }
                }
            }

            var currentLine = workingSet[zeroIndex];
            workingSet.RemoveAt(zeroIndex);

            if (reverse)
                currentLine.Reverse();

            sortedLines.Add(currentLine);

            // find next element that has the closest start OR end point to the current element's end point

            while (workingSet.Count > 0)
            {
                var currentLastPoint = sortedLines[sortedLines.Count - 1][(sortedLines[(sortedLines.Count - 1)].Count - 1)];

                // If no start or end is nearer than this starting value, the first remaining line
                // is taken unreversed.
                var minDistance = ConstantProvider.NumericConstants(70);
                var minIndex = 0;
                var minReverse = false;

                for (var i = 0; i < workingSet.Count; i++)
                {
                    var distance = GetDistance(currentLastPoint, workingSet[i][0]);

                    var reverseDistance = GetDistance(currentLastPoint, workingSet[i][(workingSet[i].Count - 1)]);

                    if (distance < minDistance)
                    {
                        minIndex = i;
                        minDistance = distance;
                        minReverse = false;
                    }

                    // The end point is checked after the start and replaces it only when strictly
                    // nearer, so the line is reversed only on a strictly shorter gap.
                    if (reverseDistance < minDistance)
                    {
                        minIndex = i;
                        minDistance = reverseDistance;
                        minReverse = true;
                    }
                }

                var min = workingSet[minIndex];

                workingSet.RemoveAt(minIndex);

                if (minReverse)
                    min.Reverse();

                sortedLines.Add(min);
            }

            OptimizeLineOrder(sortedLines);

            return sortedLines;
        }

        // reverses a range of lines whenever that shortens the connections around the range
        private static void OptimizeLineOrder(List<PathD> lines)
        {
            bool changed;
            do
            {
                changed = false;

                for (var i = 0; i + 1 < lines.Count; i++)
                {
                    for (var k = i + 1; k < lines.Count; k++)
                    {
                        var originalDistance = CalculateConnectionDistance(lines, i, k, false);

                        // A reversal is applied only when it shortens the two outer connections by
                        // more than the tolerance, which keeps the do-while loop from swapping
                        // back and forth on equal lengths.
                        if (CalculateConnectionDistance(lines, i, k, true) + ConstantProvider.NumericConstants(64) >= originalDistance)
                            continue;

                        // Reversing the order of lines i..k and also the direction of each one
                        // leaves the gaps inside the range the same, so only the two outer gaps
                        // change.
                        lines.Reverse(i, k - i + 1);

                        for (var m = i; m <= k; m++)
                        {
                            lines[m].Reverse();
                        }

                        changed = true;
                    }
                }

            } while (changed);
        }

        /// <summary>
        /// Sums the gap from the line before the range into it and the gap from the range out to
        /// the next line, leaving out whichever neighbour does not exist. For A, B, C, D with range
        /// B..C reversed, it measures A's end to C's last point and B's first point to D's start.
        /// </summary>
        private static double CalculateConnectionDistance(IReadOnlyList<PathD> lines, int lineStartIndex, int lineEndIndex,
            bool reversed)
        {
            var sum = 0.0;

            if (lineStartIndex > 0)
            {
                var previousEnd = lines[lineStartIndex - 1][lines[lineStartIndex - 1].Count - 1];

                var rangeStart = reversed ? lines[lineEndIndex][lines[lineEndIndex].Count - 1] : lines[lineStartIndex][0];

                sum += GetDistance(previousEnd, rangeStart);
            }

            if (lineEndIndex + 1 < lines.Count)
            {
                var rangeEnd = reversed ? lines[lineStartIndex][0] : lines[lineEndIndex][lines[lineEndIndex].Count - 1];

                var nextStart = lines[lineEndIndex + 1][0];

                sum += GetDistance(rangeEnd, nextStart);
            }

            return sum;
        }

        // joins a line to the previous one when its start is a neighbouring column and the connection stays inside the area
        private static List<PathD> ConnectLines(IReadOnlyList<PathD> lines, PathsD areaPaths, double extrusionWidthMM,
            double distance, double zickzackAddition, double maxLateralDistance)
        {
            var connectedLines = new List<PathD>();

            foreach (var line in lines)
            {
                if (connectedLines.Count > 0)
                {
                    var previous = connectedLines[connectedLines.Count - 1];

                    var previousEnd = previous[previous.Count - 1];

                    var lineStart = line[0];

                    var columnDistance = Abs(lineStart.X - previousEnd.X);

                    var lateralDistance = Abs(lineStart.Y - previousEnd.Y);

                    // Joining needs an x gap between the width minus the tolerance and the spacing
                    // plus the slant plus the tolerance, a y gap no larger than
                    // maxLateralDistance, and a connector inside the area. With width 0.4, spacing
                    // 2.0 and slant 1.6, the x gap must be about 0.4 to 3.6.
                    if (columnDistance >= extrusionWidthMM - ConstantProvider.NumericConstants(15)
                        && columnDistance <= distance + zickzackAddition + ConstantProvider.NumericConstants(15)
                        && lateralDistance <= maxLateralDistance
                        && IsSegmentInside(previousEnd, lineStart, areaPaths))
                    {
                        // The line is appended to the previous path, and later lines are compared
                        // against the end of this longer path.
                        AppendPath(previous, line);
                        continue;
                    }
                }

                connectedLines.Add(new PathD(line));
            }

            return connectedLines;
        }

        private static bool IsSegmentInside(PointD start, PointD end, PathsD areaPaths)
        {
            // Connectors no longer than this constant are accepted without any polygon tests.
            if (GetDistance(start, end) <= ConstantProvider.NumericConstants(113))
            {
                return true;
            }

            // Parameters 0 and 1 are the segment's ends; the values AddIntersectionParameters adds
            // for each edge, including the closing edge reached through the modulo, split the
            // segment into pieces.
            var arcList = new List<double> { 0.0, 1.0 };
            foreach (var path in areaPaths)
            {
                for (var j = 0; j < path.Count; j++)
                {
                    var p0 = path[j];

                    var p1 = path[(j + 1) % path.Count];

                    AddIntersectionParameters(start, end, p0, p1, arcList);
                }
            }
            arcList.Sort();
            for (var k = 1; k < arcList.Count; k++)
            {
                var prev = arcList[k - 1];

                var next = arcList[k];

                // Pieces shorter than the tolerance are skipped, because their midpoint would sit
                // almost on an edge and give an unreliable point-in-polygon result.
                if (next - prev <= ConstantProvider.NumericConstants(64))
                {
                    continue;
                }
                var middle = (prev + next) / 2;

                // Each remaining piece is tested at its midpoint, and a single midpoint outside
                // the area rejects the whole connector.
                if (!PointInPolygon(new PointD(start.X + ((end.X - start.X) * middle), start.Y + ((end.Y - start.Y) * middle), 0.0),
                        areaPaths))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
