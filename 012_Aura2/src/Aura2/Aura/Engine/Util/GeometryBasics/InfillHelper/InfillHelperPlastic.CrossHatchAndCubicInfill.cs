/*
 * Turns a layer's area outlines into infill polylines in two patterns, each returned as lists of
 * segments in part coordinates. The cross-hatch path shifts the outlines so the bounding-box
 * minimum is the origin, optionally inflates them, and rotates them by the negative infill angle.
 * It then builds a height-dependent pattern of parallel lines or a skewed lattice over a square
 * grid, clips it against each outer outline and its holes, drops short pieces, and rotates and
 * shifts the result back. The cubic path handles each island separately, building candidate lines
 * at three angle offsets whose shifts depend on the absolute height.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using Aura2.PostProcessors.Blocks;
using Clipper2Lib;
using g3;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public partial class InfillHelperPlastic
    {
        /// <summary>
        /// Returns an empty list when outlines or bounding box are missing or empty, or when
        /// extrusion width or infill percent is zero or negative.
        /// </summary>
        public List<List<Segment>> GetCrossHatchInfill(List<List<Aura2.Geometry.ScaledPoint>>? areaOutlines, BoundingBox? partBoundingBox,
            long extrusionWidthUM, double infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM)
        {
            var retLines = new List<List<Segment>>();
            if (areaOutlines == null || !areaOutlines.Any() || partBoundingBox == null || extrusionWidthUM <= 0 || infillPercent <= 0)
                return retLines;

            // The bounding-box minimum passed to FromScaledPoints is added back to every output
            // point, so results land in the caller's coordinates.
            var offset = partBoundingBox.Min;
            var areaPaths = PathsHelper.FromScaledPoints(areaOutlines, offset.X, offset.Y);
            //Extend the areas to be filled
            if (infillExtensionUM != 0)
                areaPaths = Clipper.InflatePaths(areaPaths, PathsHelper.Mm(infillExtensionUM), JoinType.Round, EndType.Round);
            
            var angle = infillAngleDegree * Math.PI / 180;
            // The area is rotated by the negative angle so the pattern can be built axis-aligned;
            // each clipped piece is rotated back by the positive angle before output.
            var rotatedAreaPaths = PathsHelper.Rotate(areaPaths, -angle);
            PathsD solidSegments;
            PathsD verticalSegments;
            (solidSegments, verticalSegments) = PathsHelper.Split(PathsHelper.Clone(rotatedAreaPaths));

            var infillPerLayers =
                Math.Max(ConstantProvider.NumericConstants(10), PathsHelper.GetInfillPerLayers(infillPercent));
            // Line spacing in mm shrinks as infill per layer grows, so denser infill packs lines
            // closer. The lower bound on infillPerLayers keeps this divisor from reaching zero.
            var lineOffset = PathsHelper.Mm(extrusionWidthUM) / infillPerLayers;
            if (infillPerLayers < ConstantProvider.NumericConstants(122))
            {
                lineOffset *= ConstantProvider.NumericConstants(123);
            }

            var xMax = PathsHelper.Mm(partBoundingBox.Max.X - partBoundingBox.Min.X);
            var yMax = PathsHelper.Mm(partBoundingBox.Max.Y - partBoundingBox.Min.Y);
            var d = PathsHelper.Mm(Math.Abs(infillExtensionUM));
            // The full box diagonal, plus the extension and two line offsets, bounds how far the
            // rotated area can reach. The pattern must cover at least this far on each side.
            var diagonal = Math.Sqrt((xMax * xMax)+(yMax * yMax)) + d + lineOffset * 2;
            var gridStep = lineOffset * ConstantProvider.NumericConstants(25);
            // Snaps the grid start down to a multiple of gridStep, and gridSize rounds the span up
            // to one. For example, with diagonal 23 and gridStep 10, gridStart is floor(-2.3)*10 =
            // -30 and gridSize is ceil(53/10)*10 = 60, so the grid spans -30 to 30 and covers ±23.
            var gridStart = Math.Floor(-diagonal / gridStep) * gridStep;
            var gridSize = Math.Ceiling((diagonal - gridStart) / gridStep) * gridStep;

            var upperCorner = infillPerLayers < ConstantProvider.NumericConstants(75)
                ? Math.Clamp(ConstantProvider.NumericConstants(2) - Math.Exp(ConstantProvider.NumericConstants(124) * infillPerLayers),
                    ConstantProvider.NumericConstants(29), ConstantProvider.NumericConstants(2))
                : ConstantProvider.NumericConstants(2);
            // The absolute height in mm drives the pattern phase, so the layout changes from layer
            // to layer. Without an absolute Z, the height is estimated from the layer index and
            // layer height.
            var z = absoluteZUM != 0
                ? PathsHelper.Mm(absoluteZUM)
                : (layerIndex + ConstantProvider.NumericConstants(16)) * infillLayerHeightMM;

            // The pattern is built over [0, gridSize] on both axes and then shifted by gridStart,
            // so it surrounds the origin where the rotated area lies.
            var offsetted = PathsHelper.Shift(BuildWaveInfillPaths(z, upperCorner, lineOffset, gridSize, gridSize), gridStart, gridStart);

            // Clipped pieces shorter than this multiple of the extrusion width are discarded.
            var infillWidth = PathsHelper.Mm(extrusionWidthUM) * ConstantProvider.NumericConstants(29);
            var xOffset = partBoundingBox.Min.X;
            var yOffset = partBoundingBox.Min.Y;
            
            foreach (var solidSegment in solidSegments)
            {
                // Each clip region is one outer outline plus its direct holes, so its capacity is
                // the inner-outline count plus one.
                var clipPaths = PathsHelper.CreatePaths(PathKind.Closed, PathsHelper.Count(verticalSegments) + 1);
                PathsHelper.Add(clipPaths, solidSegment);
                foreach (var verticalSegment in verticalSegments)
                {
                    // Only inner outlines lying inside this outline, and not inside another outline
                    // nested in it, are added. Under EvenOdd they become holes in the clip region.
                    if (PathsHelper.IsInside(verticalSegment, solidSegment) &&
                        !solidSegments.Any(other => !ReferenceEquals(other, solidSegment) && PathsHelper.IsInside(other, solidSegment) && PathsHelper.IsInside(verticalSegment, other)))
                        PathsHelper.Add(clipPaths, verticalSegment);
                }

                // Clips the open pattern lines against the closed region; open paths are kept, so
                // the result is polylines rather than filled shapes.
                var intersected = PathsHelper.Intersect(offsetted, clipPaths, PathsHelper.DefaultSettings(),
                    InfillFillRule.EvenOdd, ConstantProvider.GetConstant(18), InfillOpenPathMode.Keep);

                foreach (var intersectedOffsettedSegment in intersected)
                {
                    if (PathsHelper.Count(intersectedOffsettedSegment) < 2)
                        continue;

                    if (ComputePathLength(intersectedOffsettedSegment) < infillWidth)
                        continue;

                    var rotatedIntersect = PathsHelper.Rotate(intersectedOffsettedSegment, angle);
                    var lineList = new List<Segment>();
                    for (int i = 0; i + 1 < PathsHelper.Count(rotatedIntersect); i += 1)
                    {
                        // ToScaled is called with a zero offset because the bounding-box minimum
                        // is added explicitly on the next lines.
                        var point = PathsHelper.ToScaled(PathsHelper.Get(rotatedIntersect, i), 0, 0);

                        Aura2.Geometry.ScaledPoint start;
                        Aura2.Geometry.ScaledPoint end;
                        
                        start = new Aura2.Geometry.ScaledPoint(point.X+xOffset,point.Y+yOffset,0);
                        var point1 = PathsHelper.ToScaled(PathsHelper.Get(rotatedIntersect, i + 1), 0, 0);

                        end = new Aura2.Geometry.ScaledPoint(point1.X+xOffset,point1.Y+yOffset,0);
                        // Consecutive points that map to the same scaled point would make a
                        // zero-length segment, so they are skipped.
                        if(start != end)
                            lineList.Add(new Segment(start, end));
                    }

                    if (lineList.Any())
                        retLines.Add(lineList);
                }
            }

            return retLines;
        }

        /// <summary>
        /// Chooses the pattern for height phase from a repeating cycle of length period. The first
        /// extraSpacing of each cycle gives straight parallel lines; the rest gives a lattice whose
        /// skew depends on the position within baseSpacing. A larger fillRatio lengthens the
        /// parallel-line part of the cycle.
        /// </summary>
        private PathsD BuildWaveInfillPaths(double phase, double fillRatio, double spacing, double width, double height)
        {
            var baseSpacing = spacing * ConstantProvider.NumericConstants(125);
            var extraSpacing = spacing * fillRatio;
            var period = baseSpacing + extraSpacing;
            if (period <= 0)
                return BuildParallelLinePaths(1, spacing, width, height);

            // Adding half of extraSpacing centres the parallel-line stretch of the cycle on the
            // phase.
            phase += extraSpacing / 2;
            var shift = PositiveModulo2(phase, period) - extraSpacing;
            // The phase is taken modulo two periods, so direction alternates between consecutive
            // cycles and the line orientation flips from one cycle to the next.
            var direction = PositiveModulo2(phase, period * 2) - (period - ConstantProvider.NumericConstants(2)) <= 0 ? -1 : 1;
            if (shift < 0)
                return BuildParallelLinePaths(direction, spacing, width, height);

            var ratio = shift / baseSpacing;
            // Past the threshold, the skew term counts down from a constant and the direction is
            // inverted. Below it, the skew counts up, so the lattice changes with the phase across
            // the cycle.
            if (!(ratio < ConstantProvider.NumericConstants(16)))
                return BuildRotatedLatticePaths((ConstantProvider.NumericConstants(73) - ratio) * 2, -direction, spacing, width, height);
            return BuildRotatedLatticePaths((ratio + ConstantProvider.NumericConstants(76)) * 2, direction, spacing, width, height);
        }

        /// <summary>
        /// A negative direction gives lines of constant X running along the height; otherwise lines
        /// of constant Y run along the width.
        /// </summary>
        private PathsD BuildParallelLinePaths(int direction, double spacing, double width, double height)
        {
            var length = direction < 0 ? height : width;
            // The plus one makes the last line reach or pass the far edge. For example, width 10
            // with spacing 3 gives ceil(3.33)+1 = 5 lines at 0, 3, 6, 9 and 12.
            var lineCount = (int)Math.Ceiling((direction < 0 ? width : height) / spacing) + 1;
            var lines = PathsHelper.CreatePaths(PathKind.Open, lineCount);

            for (var j = 0; j < lineCount; j++)
            {
                var position = spacing * j;
                var line = PathsHelper.CreatePath(PathKind.Open, 2);
                if (direction >= 0)
                {
                    PathsHelper.Add(line, new PointD(0, position, 0));
                    PathsHelper.Add(line, new PointD(length, position, 0));
                }
                else
                {
                    PathsHelper.Add(line, new PointD(position, 0, 0));
                    PathsHelper.Add(line, new PointD(position, length, 0));
                }

                PathsHelper.Add(lines, line);
            }

            return lines;
        }

        /// <summary>
        /// Repeats one cell's four-point zigzag along a row into a single open polyline, then
        /// stacks copies of that row. The skew sets how far the paired points sit from their
        /// centres, which tilts the short connecting pieces.
        /// </summary>
        private PathsD BuildRotatedLatticePaths(double skew, int direction, double spacing, double width, double height)
        {
            var rowLength = direction < 0 ? height : width;
            var columnLength = direction < 0 ? width : height;
            var cellSize = spacing * 2;
            // With zero skew, delta is zero and each point pair collapses onto one spot.
            var delta = skew * cellSize / ConstantProvider.NumericConstants(95);

            var path = PathsHelper.CreatePath(PathKind.Open, ConstantProvider.GetConstant(12));
            PathsHelper.Add(path, new PointD(cellSize * ConstantProvider.NumericConstants(41) - delta, delta, 0));
            PathsHelper.Add(path, new PointD(cellSize * ConstantProvider.NumericConstants(41) + delta, delta, 0));
            PathsHelper.Add(path, new PointD(cellSize * ConstantProvider.NumericConstants(112) - delta, -delta, 0));
            PathsHelper.Add(path, new PointD(cellSize * ConstantProvider.NumericConstants(112) + delta, -delta, 0));

            var row = PathsHelper.CreatePath(PathKind.Open, 0);
            // Two extra cells past the rounded-up row length keep the row covering the full
            // length.
            for (int size = (int)Math.Ceiling(rowLength / cellSize) + 2, j = 0; j < size; j ++ )
            foreach(var point in path){
                    PathsHelper.Add(row, new PointD(point.X + j * cellSize, point.Y, 0));
            }

            var infillLines = PathsHelper.CreatePaths(PathKind.Open, 0);
            var rowCount = (int)Math.Ceiling(columnLength / cellSize) + 2;
            for (var j = 0; j < rowCount; j++)
            {
                PathsHelper.Add(infillLines, OffsetPathPoints(row, 0, cellSize * j, direction));
                // Every row is paired with a copy moved back half a cell and offset by a fraction
                // of a cell in the stacking direction, which interleaves the lattice.
                PathsHelper.Add(infillLines, OffsetPathPoints(row, -cellSize / 2, (j + ConstantProvider.NumericConstants(16)) * cellSize, direction));
            }

            return infillLines;
        }

        /// <summary>
        /// With a negative direction, X and Y are swapped, so hor ends up on the Y axis and ver on
        /// the X axis. This lets one row builder serve both orientations.
        /// </summary>
        private static PathD OffsetPathPoints(PathD path, double hor, double ver, int direction)
        {
            var retPath = PathsHelper.CreatePath(PathKind.Open, PathsHelper.Count(path));
            foreach (var point in path)
                PathsHelper.Add(retPath, direction < 0
                    ? new PointD(point.Y + ver, point.X + hor, 0)
                    : new PointD(point.X + hor, point.Y + ver, 0));
            return retPath;
        }

        /// <summary>
        /// Sums the Euclidean lengths of the consecutive edges and returns 0 for fewer than two
        /// points. For example, (0,0)→(3,4)→(3,10) gives 5 + 6 = 11.
        /// </summary>
        private static double ComputePathLength(PathD path)
        {
            var retVal = 0.0;
            for (var i = 0; i + 1 < PathsHelper.Count(path); i += 1)
            {
                var p = PathsHelper.Get(path, i + 1);

                var dx = p.X - PathsHelper.Get(path, i).X;
                var dy = p.Y - PathsHelper.Get(path, i).Y;
                retVal += Math.Sqrt(dx * dx + dy * dy);
            }

            return retVal;
        }

        /// <summary>
        /// C# % keeps the dividend's sign, so a negative remainder is lifted by b. For example, -3
        /// % 5 = -3 becomes 2. This holds for positive b.
        /// </summary>
        private static double PositiveModulo2(double a, double b)
        {
            var retVal = a % b;
            if (!(retVal < 0))
                return retVal;
            return retVal + b;
        }

        /// <summary>
        /// Runs the single-area overload on each island and concatenates the results; islands that
        /// produce nothing add nothing.
        /// </summary>
        public virtual List<List<Segment>> GetCubicInfill(List<List<List<Aura2.Geometry.ScaledPoint>>>? areaIslands, BoundingBox? partBoundingBox,
            long extrusionWidthUM, double infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex,
            double infillLayerHeightMM, long absoluteZUM)
        {
            var retLines = new List<List<Segment>>();
            if (areaIslands == null || !areaIslands.Any() || partBoundingBox == null || extrusionWidthUM <= 0 || infillPercent <= 0)
                return retLines;

            foreach (var areaOutlines in areaIslands)
            {
                var points = GetCubicInfill(areaOutlines, partBoundingBox, extrusionWidthUM, infillPercent, infillAngleDegree, infillExtensionUM, layerIndex, infillLayerHeightMM, absoluteZUM);
                if (points.Any())
                {
                    retLines.AddRange(points);
                }
            }

            return retLines;
        }
        
        public List<List<Segment>> GetCubicInfill(List<List<Aura2.Geometry.ScaledPoint>>? areaOutlines, BoundingBox? partBoundingBox,
            long extrusionWidthUM, double infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM)
        {
            var retLines = new List<List<Segment>>();
            if (areaOutlines == null || !areaOutlines.Any() || partBoundingBox == null || extrusionWidthUM <= 0 || infillPercent <= 0)return retLines;
            
            var offset = partBoundingBox.Min;
            // Here the bounding-box minimum is subtracted explicitly before conversion, and it is
            // added back at output.
            var areaPaths = PathsHelper.FromScaledPoints(areaOutlines.Select(l => l.Select(p =>
                new Aura2.Geometry.ScaledPoint(p.X - offset.X, p.Y - offset.Y, 0)).ToList()).ToList());
            
            //Extend the areas to be filled
            var extendedPaths = infillExtensionUM != 0
                ? Clipper.InflatePaths(areaPaths, PathsHelper.Mm(infillExtensionUM), JoinType.Round, EndType.Round)
                : PathsHelper.Copy(areaPaths);

            // Any exception ends processing quietly. The caller gets whatever lines were collected
            // before the exception, which is empty if it happened before output began.
            try
            {
                var infillPerLayerSet = PathsHelper.GetInfillPerLayers(infillPercent) / ConstantProvider.NumericConstants(17);
                if (infillPerLayerSet <= ConstantProvider.NumericConstants(48))
                    infillPerLayerSet = ConstantProvider.NumericConstants(48);
                // Line spacing is kept in whole micrometres. The lower bound on infillPerLayerSet
                // keeps the divisor positive.
                var lineOffset = (long)Math.Round(extrusionWidthUM / infillPerLayerSet);

                double z = absoluteZUM;
                // The three entries pair angle offsets with a shift of alternating sign derived
                // from the height, so the lines of each direction move as Z changes.
                var diagonalStart = (long)Math.Round(Math.Sqrt(ConstantProvider.NumericConstants(16)) * z);
                List<(double, long)> rendColumns= new List<(double, long)>
                {
                    (0.0, diagonalStart),
                    (ConstantProvider.NumericConstants(126), -diagonalStart),
                    (ConstantProvider.NumericConstants(127), diagonalStart)
                };

                PathsD solidSegments;
                PathsD verticalSegments;
                
                (solidSegments, verticalSegments) = PathsHelper.Split(extendedPaths);
                var candidateLines = PathsHelper.CreatePaths(PathKind.Open, 0);
                
                // Only outer outlines with enough points and a non-negligible absolute area
                // produce lines.
                foreach (var columnSegment in solidSegments.Where(c => PathsHelper.Count(c) >= ConstantProvider.GetConstant(8)).Where(c => Math.Abs(PathsHelper.Area(c)) > ConstantProvider.NumericConstants(48)))
                {
                    // Inner outlines equal to the current outer outline are excluded; the rest are
                    // passed as closed paths with it.
                    var towardsSegment = PathsHelper.ToPathsWithOpenness(verticalSegments.Where(c => !PathsHelper.Equals(c, columnSegment)), PathKind.Closed);

                    foreach (var column in rendColumns)
                    {
                        var columnAngle = infillAngleDegree * Math.PI / 180 + column.Item1;
                        var columnShift = column.Item2;
                        var lines = BuildCubicCandidatePaths(columnSegment, towardsSegment, columnAngle, lineOffset, columnShift);
                        PathsHelper.AddRange(candidateLines, lines);
                    }
                }

                foreach (var line in candidateLines)
                {
                    // Paths with fewer than two points cannot form a segment.
                    if (PathsHelper.Count(line) < 2)
                        continue;

                    var segments = new List<Segment>();
                    for (int i = 0; i + 1 < PathsHelper.Count(line); i += 1)
                    {
                        var point = PathsHelper.ToScaled(PathsHelper.Get(line, i), 0, 0);

                        Aura2.Geometry.ScaledPoint pointStart;
                        Aura2.Geometry.ScaledPoint pointEnd;

                        var object0 = PathsHelper.ToScaled(PathsHelper.Get(line, i + 1), 0, 0);
                        pointStart = new Aura2.Geometry.ScaledPoint(point.X+offset.X,point.Y+offset.Y,0);
                        pointEnd = new Aura2.Geometry.ScaledPoint(object0.X+offset.X,object0.Y+offset.Y,0);
                        segments.Add(new Segment(pointStart, pointEnd));
                    }

                    if (segments.Any())
                    {
                        retLines.Add(segments);
                    }
                }
            }
            catch (Exception)
            {
            }

            return retLines;
        }
    }
}
