using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public partial class InfillHelperPlastic
    {
        /// <summary>
        /// Generates the path of an Octfill at a given Z (absolute) height using an octagram spiral.
        /// </summary>
        /// <returns></returns>
        public List<List<Segment>> GetOctagramSpiralInfill(List<List<ScaledPoint>> areaOutlines, BoundingBox partBoundingBox,
            long extrusionWidthUM, double infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM)
        {
            List<List<Segment>> result = new List<List<Segment>>();
            if (areaOutlines == null || !areaOutlines.Any() || partBoundingBox == null || extrusionWidthUM <= 0 || infillPercent <= 0)
            {
                return result;
            }

            var partBoundingBoxCenter = partBoundingBox.GetCenter();
            // Outlines are shifted so the part's bounding-box center is the origin; the spiral is
            // centered on 0,0 and results are shifted back in HandleFillClipperPaths.
            var normalizedAreaOutline = ClipperExtensions.ClipperPathsFromAreaOutlines(areaOutlines, partBoundingBoxCenter.X, partBoundingBoxCenter.Y);
            // A nonzero extension grows (or, when negative, shrinks) the outline with round joins
            // before clipping, so infill can reach into the surrounding walls.
            if (infillExtensionUM != 0)
            {
                var extend = UMConversions.ToMMDouble(infillExtensionUM);
                normalizedAreaOutline = ClipperOffsetFunction.InflatePathsAsMM(normalizedAreaOutline, extend, InfillJoinType.Round, InfillClipSettings.Default, ConstantProvider.GetConstant(18), 2.0);
            }

            var polys = ExtremeClipper.CreateVisibilityPolygon(new PathsD(normalizedAreaOutline));
            var sPaths = polys.Item1;
            var tPaths = polys.Item2;

            if (!sPaths.Any())
            {
                return result;
            }

            double infillFraction = (infillPercent / 100.0);
            // Example: 0.4 mm width at 25% infill gives 1.6 mm cell size; the pattern is scaled by
            // this instead of adding more lines.
            double lineWidth = UMConversions.ToMMDouble(extrusionWidthUM) / infillFraction;  // !!This is how much material we will put down with this fill based on infill percentage and extrusion width

            PathD points;
            double partWidthMM = UMConversions.ToMMDouble(partBoundingBox.Max.X - partBoundingBox.Min.X);
            double partDepthMM = UMConversions.ToMMDouble(partBoundingBox.Max.Y - partBoundingBox.Min.Y);
            // The spiral must reach past the bounding-box half-diagonal plus the extension and two
            // cells, so after rotation about the center it still covers every corner of the part.
            points = BuildOctagramCellPath(Math.Sqrt(partWidthMM * partWidthMM + partDepthMM * partDepthMM) / 2 + UMConversions.ToMMDouble(Math.Abs(infillExtensionUM)) + lineWidth * 2, lineWidth);
            points = Ext.PathRotateAround(points, infillAngleDegree * Math.PI / 180.0);

            foreach (var sPath in sPaths)
            {
                // Each outer path is clipped together with only the inner paths inside it, so
                // holes belonging to other islands do not cut this island.
                PathsD cutter = new PathsD(PathKind.Closed, tPaths.Count + 1);
                cutter.Add(sPath);

                foreach (var tPath in tPaths)
                {
                    if (ClipperExtensions.IsPathInside(tPath, sPath) &&
                        !sPaths.Any(other => !ReferenceEquals(other, sPath) && ClipperExtensions.IsPathInside(other, sPath) && ClipperExtensions.IsPathInside(tPath, other)))
                    {
                        cutter.Add(tPath);
                    }
                }

                var pattern = new PathsD(PathKind.Open, 1);
                pattern.Add(points);

                // Even-odd filling makes the nested inner paths act as holes, and open-path
                // clipping keeps only the spiral pieces inside the island.
                var fill = pattern.BuildPathsD(cutter, InfillClipSettings.Default, InfillFillRule.EvenOdd, ConstantProvider.GetConstant(18), InfillOpenPathMode.Clip);
                HandleFillClipperPaths(result, fill, partBoundingBoxCenter);
            }

            return result;
        }

        /// <summary>
        /// Helper function to generate an octagram spiral within boundaries
        /// </summary>
        /// <param name="extentMM"></param>
        /// <param name="cellSizeMM"></param>
        /// <returns></returns>
        private static PathD BuildOctagramCellPath(double extentMM, double cellSizeMM)
        {
            PathD points = new PathD(PathKind.Open, 0)
            {
                new PointD(0.0, 0.0, 0.0)
            };

            PathD result = points;
            double step = Math.Sqrt(2.0);
            double radius = 0; // goes from center at 0,0 to maxRadius
            // Radius counts in cell units, so the loop stops once the spiral has grown past the
            // extent expressed in cells, plus one more cell.
            double maxRadius = extentMM / cellSizeMM + 1;

            while (radius < maxRadius)
            {
                // Each turn grows the radius by the square root of two; with inner = radius /
                // sqrt2 the sixteen points trace an eight-pointed star ring.
                radius += step;
                // Example: radius 1.414 gives inner 1.0 and outer 2.414, so the star tips reach
                // further out than the axis points.
                double inner = radius / Math.Sqrt(2.0);
                double outer = radius + inner;

                result.Add(new PointD(radius * cellSizeMM, 0, 0));
                result.Add(new PointD(outer * cellSizeMM, inner * cellSizeMM, 0));
                result.Add(new PointD(inner * cellSizeMM, inner * cellSizeMM, 0));
                result.Add(new PointD(inner * cellSizeMM, outer * cellSizeMM, 0));
                result.Add(new PointD(0, radius * cellSizeMM, 0));
                result.Add(new PointD(-inner * cellSizeMM, outer * cellSizeMM, 0));
                result.Add(new PointD(-inner * cellSizeMM, inner * cellSizeMM, 0));
                result.Add(new PointD(-outer * cellSizeMM, inner * cellSizeMM, 0));
                result.Add(new PointD(-radius * cellSizeMM, 0, 0));
                result.Add(new PointD(-outer * cellSizeMM, -inner * cellSizeMM, 0));
                result.Add(new PointD(-inner * cellSizeMM, -inner * cellSizeMM, 0));
                result.Add(new PointD(-inner * cellSizeMM, -outer * cellSizeMM, 0));
                result.Add(new PointD(0, -radius * cellSizeMM, 0));
                result.Add(new PointD(inner * cellSizeMM, -outer * cellSizeMM, 0));
                result.Add(new PointD(inner * cellSizeMM, -inner * cellSizeMM, 0));
                // The last point reaches out by one extra step, so it joins the start of the next,
                // larger ring and the spiral stays one continuous open path.
                result.Add(new PointD((outer + step) * cellSizeMM, -inner * cellSizeMM, 0));
            }

            return result;
        }

        /// <summary>
        /// Calculates octahedral cell infill for every island at a given Z (absolute) height.
        /// </summary>
        /// <returns></returns>
        public virtual List<List<Segment>> GetOctahedralCellsInfill(List<List<List<ScaledPoint>>> areaIslands, BoundingBox partBoundingBox, long extrusionWidthUM, double infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM, double sideAngleDegree = 35.26438968, double minimumLayerOverlapPercent = 60)
        {
            List<List<Segment>> result = new List<List<Segment>>();
            if (areaIslands == null || !areaIslands.Any() || partBoundingBox == null || extrusionWidthUM <= 0 || infillPercent <= 0)
            {
                return result;
            }

            foreach (var areaIsland in areaIslands)
            {
                result.AddRange(GetOctahedralCellsInfill(areaOutlines: areaIsland, partBoundingBox: partBoundingBox, extrusionWidthUM: extrusionWidthUM, infillPercent: infillPercent, infillAngleDegree: infillAngleDegree, infillExtensionUM: infillExtensionUM, layerIndex: layerIndex, infillLayerHeightMM: infillLayerHeightMM, absoluteZUM: absoluteZUM, sideAngleDegree: sideAngleDegree, minimumLayerOverlapPercent: minimumLayerOverlapPercent));
            }

            return result;
        }

        /// <summary>
        /// Calculate octahedral cell infill at a given Z (absolute) height.
        /// </summary>
        /// <returns></returns>
        public List<List<Segment>> GetOctahedralCellsInfill(List<List<ScaledPoint>> areaOutlines, BoundingBox partBoundingBox,
            long extrusionWidthUM, double infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM, double sideAngleDegree = 35.26438968, double minimumLayerOverlapPercent = 60)
        {
            if (areaOutlines == null || !areaOutlines.Any() || partBoundingBox == null || extrusionWidthUM <= 0 || infillPercent <= 0)
            {
                return new List<List<Segment>>();
            }

            // Example: 0.4 mm width at 20% gives 0.4 / 0.2 * 0.75 = 1.5 mm spacing; lower
            // percentages spread lines further apart.
            double lineSpacingMMdouble = UMConversions.ToMMDouble(extrusionWidthUM) / (infillPercent / 100.0) * 0.75; //the 0.75 is since one extrusion in one direction is only 75% covered, we want 100% covered.

            double extrusionWidthMM = UMConversions.ToMMDouble(extrusionWidthUM);
            double layerSpacingMM = ComputeQuantizedSpacing(lineSpacingMMdouble, extrusionWidthMM, infillLayerHeightMM, sideAngleDegree, minimumLayerOverlapPercent);

            // The phase grows linearly with absolute Z, so each layer samples a different height
            // inside the cell and the pattern shifts from layer to layer to form the octahedral
            // walls.
            IReadOnlyList<double> verticalOffsets = CreateSampleOffsets(lineSpacingMMdouble /
                (2.0 * layerSpacingMM) * UMConversions.ToMMDouble(absoluteZUM),
                lineSpacingMMdouble
            );

            var result = GenOctFillPathsLib(areaOutlines, partBoundingBox, extrusionWidthUM, lineSpacingMMdouble, infillAngleDegree, verticalOffsets, infillExtensionUM, layerIndex);
            // A second pass at +90 degrees crosses the first set of lines, using the same vertical
            // offsets so both directions stay in phase at this height.
            result.AddRange(GenOctFillPathsLib(areaOutlines, partBoundingBox, extrusionWidthUM, lineSpacingMMdouble, infillAngleDegree + 90, verticalOffsets, infillExtensionUM, layerIndex));

            return result;
        }

        /// <summary>
        /// Calculates the vertical spacing between consecutive lines within an octahedral cell boundary,
        /// as a whole multiple of the layer height
        /// </summary>
        /// <param name="lineSpacingMM"></param>
        /// <param name="extrusionWidthMM"></param>
        /// <param name="layerHeightMM"></param>
        /// <param name="sideAngleDegrees"></param>
        /// <param name="minimumLayerOverlapPercent"></param>
        /// <returns></returns>
        private static double ComputeQuantizedSpacing(double lineSpacingMM, double extrusionWidthMM, double layerHeightMM, double sideAngleDegrees, double minimumLayerOverlapPercent)
        {
            // The side angle is clamped to a fixed range before its tangent is taken, so a zero or
            // extreme angle cannot make the tangent zero or unbounded and blow up the division
            // below.
            double _tanSideAngle = Math.Max(ConstantProvider.NumericConstants(26), Math.Min(Math.Abs(sideAngleDegrees), ConstantProvider.NumericConstants(11)));
            double overlapPercentClamped = Math.Max(ConstantProvider.NumericConstants(11), Math.Min(minimumLayerOverlapPercent, ConstantProvider.NumericConstants(148)));

            // Clamp the side angle
            var tanSideAngle = Math.Tan((_tanSideAngle * Math.PI) / 180.0);

            // Get the minimum line separation for the infill
            var lineSeparationMinimum = lineSpacingMM / (2 * tanSideAngle);

            // Without a usable layer height, just return as-is.
            if (layerHeightMM <= ConstantProvider.NumericConstants(4))
            {
                return lineSeparationMinimum;
            }

            // Calculate the ideal line count by rounding to whole layers.
            var idealLineCount = (long)Math.Max((long)1, (long)Math.Round(lineSeparationMinimum / layerHeightMM, MidpointRounding.AwayFromZero));

            // Now, figure out how much we need to under-extrude by to get proper overlay
            var properLineSeparation = extrusionWidthMM * (ConstantProvider.NumericConstants(2) - overlapPercentClamped / 200.0);

            // Make sure we're still "printable" and could stick together
            properLineSeparation = Math.Max(properLineSeparation, ConstantProvider.NumericConstants(48));

            // Recalculate line count needed for that separation.
            long lineCount = Math.Max((long)1, (long)Math.Ceiling(lineSpacingMM / (2 * properLineSeparation)));

            // Takes the larger of the two line counts, so the spacing both matches whole layers
            // and keeps adjacent lines overlapping enough; the result is always a whole multiple
            // of the layer height, at least one layer.
            return Math.Max(idealLineCount, lineCount) * layerHeightMM;
        }

        /// <summary>
        /// Calculate the vertical offsets within one period; a second, mirrored offset is added when it is far enough from the first
        /// </summary>
        /// <param name="offset"></param>
        /// <param name="period"></param>
        /// <returns></returns>
        private static IReadOnlyList<double> CreateSampleOffsets(double offset, double period)
        {
            // Sampling at +offset and -offset gives the two mirrored walls of the cell within one
            // period.
            double n = WrapValueToPeriod(offset, period);
            double pl = WrapValueToPeriod(-offset, period);
            double q = Math.Abs(n - pl);

            // The distance is taken both ways round the period, so two samples close across the
            // wrap point count as one and only a single offset is returned.
            if (Math.Min(q, period - q) > ConstantProvider.NumericConstants(4)) // do vertical shift
            {
                return new[] { n, pl };
            }
            else
            {
                return new[] { n };
            }
        }

        /// <summary>
        /// Wraps a value into the range of one period; values at either end of the period become zero
        /// </summary>
        /// <param name="value"></param>
        /// <param name="period"></param>
        /// <returns></returns>
        private static double WrapValueToPeriod(double value, double period)
        {
            // The C# % operator keeps the sign of the value, so a negative remainder is moved back
            // into the period range.
            double wrapped = value % period;
            if (wrapped < 0.0)
            {
                wrapped += period;
            }

            // Values within tolerance of either end collapse to zero, so 0 and the full period are
            // treated as the same phase.
            if (wrapped < ConstantProvider.NumericConstants(4) || period - wrapped < ConstantProvider.NumericConstants(4))
            {
                return 0.0;
            }

            return wrapped;
        }

        /// <summary>
        /// Generate primitive infill for every island at a given Z (absolute) height
        /// </summary>
        /// <returns></returns>
        public virtual List<List<Segment>> GetPrimitiveInfill(List<List<List<ScaledPoint>>> areaIslands, BoundingBox partBoundingBox, long extrusionWidthUM, int infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM)
        {
            List<List<Segment>> result = new List<List<Segment>>();
            if (areaIslands == null || !areaIslands.Any() || partBoundingBox == null || extrusionWidthUM <= 0 || infillPercent <= 0)
            {
                return result;
            }

            foreach (var areaIsland in areaIslands)
            {
                var resultSegments = GetPrimitiveInfill(areaOutline: areaIsland, partBoundingBox: partBoundingBox,
                extrusionWidthUM: extrusionWidthUM, infillPercent: infillPercent, infillAngleDegree: infillAngleDegree, infillExtensionUM: infillExtensionUM, layerIndex: layerIndex, infillLayerHeightMM: infillLayerHeightMM, absoluteZUM: absoluteZUM);
                // Islands that yield no segments are skipped, so only non-empty segment lists are
                // appended.
                if (resultSegments.Any())
                {
                    result.AddRange(resultSegments);
                }
            }

            return result;
        }
    }
}
