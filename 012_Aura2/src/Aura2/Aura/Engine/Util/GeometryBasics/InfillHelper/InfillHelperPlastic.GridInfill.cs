using ClipperLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Aura2.Geometry;
using g3;



namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public partial class InfillHelperPlastic
    {
        private PathsD BuildRotatedInfillPaths(double supportSpacing, double XYPitch, long supportThicknessUM, int layerIndex, int totalArkLayerNumber, double partRadiusInMMForLineSpacingCompensation)
        {
            var wave = new DimensionPair();
            // Scale between curve units and output units; every output coordinate is multiplied by
            // m, so an XYPitch of 0.1 gives m = 2.
            double m = .2 / XYPitch;

            double n = supportSpacing / m;
            // Chord tolerance is half the support thickness, capped at 144, then divided by m: 100
            // gives 50 / m, and 1000 gives 144 / m.
            double l = Math.Min((double)supportThicknessUM / 2, Math.Pow(12, 2)) / m;
            double p = Math.Sin(n);
            double q = Math.Cos(n);
            wave.Width = p - q;
            wave.Height = p + q;
            // memin..memax is the span of s to cover with curve points; minFillX..maxFillX is the
            // span of row offsets.
            double memin = 0 - totalArkLayerNumber, memax = layerIndex;
            double minFillX = 1, maxFillX = layerIndex + totalArkLayerNumber;

            // When the width term is larger in magnitude, width and height are swapped, and the
            // curve span is swapped with the row span so each range stays paired with its axis.
            bool edgeFlag = Math.Abs(wave.Width) > Math.Abs(wave.Height);
            if (edgeFlag)
            {
                double tmp = wave.Width;
                wave.Width = wave.Height;
                wave.Height = tmp;
                tmp = minFillX;
                minFillX = memin;
                memin = tmp;
                tmp = maxFillX;
                maxFillX = memax;
                memax = tmp;
            }

            List<(double s, double t)> edge = new List<(double s, double t)>();
            var spiral = new Func<double, double>(wave.Evaluate);
            // The first pass samples the curve evenly from memin; the loop below refines it.
            for (int i = 0; i <= ConstantProvider.GetConstant(36); i++)
            {
                var t = memin + 2d * i / ConstantProvider.NumericConstants(131);
                edge.Add((t, spiral(t)));
            }
            for (int i = 0; i + 1 < edge.Count; i++)
            {
                var (x1, y1) = edge[i];
                var (x2, y2) = edge[i + 1];
                var x = (x1 + x2) / 2;
                var y = spiral(x);
                // Keep inserting midpoints until the curve deviates from the chord by no more than "l"
                if (Math.Abs(y - (y1 + y2) / 2) > l)
                {
                    edge.Insert(i + 1, (x, y));
                    // Stepping back re-tests the chord from the previous point to the new
                    // midpoint, so a segment is only accepted once it is within l.
                    i -= 1;
                }
            }

            // The curve repeats every 2 in s, so refined points from index 1 on are copied forward
            // shifted by 2 until the last point reaches memax.
            int nrEdges = 1;
            while (edge.Last().s < memax)
            {
                // Stops if the copy index catches up with the list end, so the loop cannot run
                // without new source points.
                if (nrEdges >= edge.Count) break;
                edge.Add((edge[nrEdges].s + 2, edge[nrEdges].t));
                nrEdges++;
            }

            PathsD _out = new PathsD(); // this is the return variable
            // Rows are spaced 2 apart, starting at minFillX rounded down to a multiple of 2 and
            // running one step past maxFillX so the far edge is covered.
            for (double y = FloorToMultiple(minFillX, 2); y < maxFillX + 2; y += 2)
            {
                // Each row is emitted twice, once with the curve and once mirrored, so the two
                // passes cross.
                List<bool> flags = new bool[] { false, true }.ToList();
                for (int jj = 0; jj < flags.Count; jj++)
                {
                    var flag = flags[jj];
                    PathD contour = new PathD();
                    foreach (var (rawx, rawy) in edge)
                    {
                        var x = (flag == true ? rawy : -rawy) + y;
                        // Row coordinates are mapped to a diagonal frame, with tt the mean and b
                        // the scaled half difference of offset and s, before scaling by m.
                        var tt = (rawx + x) / 2;
                        var b = (x - rawx) / 2 * (edgeFlag == true ? 54 : .2);
                        contour.Add(new PointD(tt * m, b * m, partRadiusInMMForLineSpacingCompensation));
                    }
                    // Rows whose contour has no points are left out of the result.
                    if (contour.Count > 0)
                    {
                        _out.Add(contour);
                    }
                }
            }

            return _out;
        }
        /// <summary>
        /// Rounds down toward negative infinity: a = -3, b = 2 gives -4, and a = 5, b = 2 gives 4.
        /// </summary>
        private static double FloorToMultiple(double a, double b)
        {
            return Math.Floor(a / b) * b;
        }
        /// <summary>
        /// Integer-percent overload. Returns an empty list when the islands are null or empty, the
        /// bounding box is null, the width is not positive or the percent is 1 or less. Islands
        /// that yield no lines add nothing.
        /// </summary>
        public virtual List<List<Segment>> GetGridInfill(List<List<List<ScaledPoint>>> areaIslands, BoundingBox partBoundingBox
            , long extrusionWidthUM, int infillPercent, double infillAngleDegree, long infillExtensionUM
            , int layerIndex, double infillLayerHeightMM, long absoluteZUM)
        {
            var fillAreaList = new List<List<Segment>>();
            if (areaIslands != null && areaIslands.Any() && partBoundingBox != null)
            {
                if (extrusionWidthUM > 0 && infillPercent > 1)
                {
                    foreach (var areaOutlines in areaIslands)
                    {
                        var infillLines = GetGridInfillCommon(areaOutlines, partBoundingBox, extrusionWidthUM
                            , infillPercent, infillAngleDegree, infillExtensionUM
                            , layerIndex, infillLayerHeightMM, absoluteZUM);

                        if (!infillLines.Any())
                            continue;
                        fillAreaList.AddRange(infillLines);
                    }
                }
            }
            return fillAreaList;
        }

        /// <summary>
        /// Same as the integer overload but takes a fractional infill percent.
        /// </summary>
        public virtual List<List<Segment>> GetGridInfill(List<List<List<ScaledPoint>>> areaIslands, BoundingBox partBoundingBox
            , long extrusionWidthUM, double infillPercent, double infillAngleDegree, long infillExtensionUM
            , int layerIndex, double infillLayerHeightMM, long absoluteZUM)
        {
            var fillAreaList = new List<List<Segment>>();
            if (areaIslands != null && areaIslands.Any() && partBoundingBox != null)
            {
                if (extrusionWidthUM > 0 && infillPercent > 1)
                {
                    foreach (var areaOutlines in areaIslands)
                    {
                        var infillLines = GetGridInfillCommon(areaOutlines, partBoundingBox, extrusionWidthUM
                            , infillPercent, infillAngleDegree, infillExtensionUM
                            , layerIndex, infillLayerHeightMM, absoluteZUM);

                        if (!infillLines.Any())
                            continue;
                        fillAreaList.AddRange(infillLines);
                    }
                }
            }
            return fillAreaList;
        }

        /// <summary>
        /// Generate Infill for one outline, possed with a large of helper data.
        /// </summary>
        /// <param name="areaOutlines"> The outlines of the polygin infill </param>
        /// <param name="partBoundingBox"> Bounding box of the whole part, we need to calculate some global parameters </param>
        /// <param name="extrusionWidthUM"> Width of the infill array, aka UM </param>
        /// <param name="infillPercent"> Infill Percent from 0 to 100 </param>
        /// <param name="infillAngleDegree"> Orientation of the infill array </param>
        /// <param name="infillExtensionUM"> Distance away along the normal of the edge where the hatces to exnted, usually XYPitch for plastic fill </param>
        /// <param name="layerIndex"> This function can be used to generate gradual changing infill in each z layers, not used </param>
        /// <param name="infillLayerHeightMM"> Height of the layer PRIOR TO FLATTENING, used for infill visulize, does not effect computing</param>
        /// <param name="absoluteZUM"> Z level of the current layer, should flatten to infillLayerHeightMM or actual Z level </param>
        /// <returns>FillLines</returns>
        public List<List<Segment>> GetGridInfill(List<List<ScaledPoint>> areaOutlines, BoundingBox partBoundingBox, long extrusionWidthUM, double infillPercent, double infillAngleDegree
            , long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM)
        {
            // Returns an empty list unless the outlines are present, the width is positive and the
            // percent is above 1.
            if (areaOutlines != null && areaOutlines.Any() && partBoundingBox != null)
            {
                if (extrusionWidthUM > 0 && infillPercent > 1)
                {
                    // Spacing grows as the percent falls: a width of 400 at 20 percent gives a
                    // spacing of 2000.
                    var lineSpacing = (double)extrusionWidthUM / Math.Max(infillPercent, 0.001) * 100d;

                    // Two passes at right angles make the grid.
                    return GetGridInfillCommon(areaOutlines, partBoundingBox, extrusionWidthUM, lineSpacing, new[] {
                        infillAngleDegree,
                        infillAngleDegree + 90
                    }, infillExtensionUM, false, false, null, default(CancellationToken));
                }
            }

            return new List<List<Segment>>();
        }


        /// <summary>
        /// Spacing comes from lineSpacingUM, not the extrusion width, and lineSpacingUM must be
        /// positive. The extension is 0, since the centerline areas are already the bounds.
        /// </summary>
        public List<List<Segment>> GetPreBoundedGridInfill(List<List<List<ScaledPoint>>> centerlineSurface, BoundingBox partBoundingBox, long extrusionWidthUM, long lineSpacingUM, double infillPercent, double infillAngleDegree)
        {
            var allInfillPolygons = new List<List<Segment>>();

            if (centerlineSurface != null && centerlineSurface.Any() && partBoundingBox != null)
            {
                if (extrusionWidthUM > 0 && lineSpacingUM > 0 && infillPercent > 1)
                {
                    // Example: a lineSpacingUM of 500 at 25 percent gives a spacing of 2000.
                    var lineSpacing = (double)lineSpacingUM / Math.Max(infillPercent, 0.001) * 100d;

                    foreach (var surfacePolygon in centerlineSurface)
                    {
                        var infillLines = GetGridInfillCommon(surfacePolygon, partBoundingBox, extrusionWidthUM, lineSpacing, new[] { infillAngleDegree, infillAngleDegree + 90 }, 0, false, false, null, default(CancellationToken));
                        if (infillLines.Any())
                            allInfillPolygons.AddRange(infillLines);
                    }
                }
            }

            return allInfillPolygons;
        }

        /// <summary>
        /// Generate gyroid infill in multiple islands
        /// </summary>
        /// <param name="areaIslands"> Outlines of all the holes and polygonal regions </param>
        /// <param name="partBoundingBox"> Bounding box of the whole part, we need to calculate some global parameters </param>
        /// <param name="extrusionWidthUM"> Width of the infill array, aka UM </param>
        /// <param name="infillPercent"> Infill Percent from 0 to 100 </param>
        /// <param name="infillAngleDegree"> Orientation of the angle between horizontal and the first set of hatched lines </param>
        /// <param name="infillExtensionUM"> Distance away along the normal of the edge where the hatces to exnted, usually XYPitch for plastic fill </param>
        /// <param name="layerIndex"> This function can be used to generate gradual changing infill in each z layers, not used </param>
        /// <param name="infillLayerHeightMM"> Height of the layer PRIOR TO FLATTENING, used for infill visulize, does not effect computing</param>
        /// <param name="absoluteZUM"> Z level of the current layer, should flatten to infillLayerHeightMM or actual Z level </param>
        /// <returns>FillLines</returns>
        public virtual List<List<Segment>> GetGyroidInfill(List<List<List<ScaledPoint>>> areaIslands, BoundingBox partBoundingBox
            , long extrusionWidthUM, double infillPercent, double infillAngleDegree, long infillExtensionUM
            , int layerIndex, double infillLayerHeightMM, long absoluteZUM)
        {
            // Islands are filled one at a time and their lines joined in order. Islands that yield
            // nothing are skipped, and the same guards as grid infill apply.
            var fillAreaList = new List<List<Segment>>();
            if (areaIslands != null && areaIslands.Any() && partBoundingBox != null)
            {
                if (extrusionWidthUM > 0 && infillPercent > 1)
                {
                    foreach (var areaOutlines in areaIslands)
                    {
                        var infillLines = GetGyroidInfillCommon(areaOutlines, partBoundingBox, extrusionWidthUM
                            , infillPercent, infillAngleDegree, infillExtensionUM
                            , layerIndex, infillLayerHeightMM, absoluteZUM);

                        if (!infillLines.Any())
                            continue;
                        fillAreaList.AddRange(infillLines);
                    }
                }
            }
            return fillAreaList;
        }
    }
}
