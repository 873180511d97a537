using Aura2.Geometry;
using Clipper2Lib;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    /// <summary>
    /// Provides methods for creating various types of plastic infill for 3D printing.
    /// This class handles generating concentric and crosshatch infill patterns
    /// by utilizing geometric operations and clipping algorithms.
    /// </summary>
    public partial class InfillHelperPlastic
    {
        /// <summary>
        /// Creates concentric infill for every island group and chains the result into a single layer.
        /// </summary>
        /// <param name="areaIslands">List of island areas needing infill.</param>
        /// <param name="extrusionWidthUM">The width of the extruded line in microns.</param>
        /// <param name="lineSpacingUM">The spacing between concentric lines in microns.</param>
        /// <param name="lineWidthUM">The line width used when clipping each new inset.</param>
        /// <returns>An empty list, or a list holding the chained infill paths.</returns>
        private List<List<List<Segment>>> BuildInfillLayers(List<List<List<ScaledPoint>>> areaIslands,
                                                            long extrusionWidthUM,
                                                            long lineSpacingUM,
                                                            long lineWidthUM)
        {
            if (!areaIslands.TrueAny()) { return [ ]; }
            if (extrusionWidthUM <= 0 || lineSpacingUM <= 0) { return [ ]; }

            List<List<Segment>> infillSegments = [ ];
            // Each island group is split further before insetting. An empty piece is skipped,
            // which keeps Min and Max below off an empty point list.
            foreach (List<List<ScaledPoint>> island in areaIslands.SelectMany(SplitScaledGroupsFourth))
            {
                if (!island.TrueAny()) { continue; }

                List<ScaledPoint> islandPoints = island.Where(contour => contour != null).SelectMany(contour => contour).ToList();
                // Each island gets its own bounding box, so its own minimum becomes the local
                // origin instead of the part's.
                BoundingBox islandBoundingBox = new BoundingBox(new ScaledPoint(islandPoints.Min(pt => pt.X), islandPoints.Min(pt => pt.Y), 0L),
                                                                new ScaledPoint(islandPoints.Max(pt => pt.X), islandPoints.Max(pt => pt.Y), 0L));
                // No extension and no fitting are applied here. A first inset of zero makes the
                // outermost ring follow the island outline itself rather than sitting half a width
                // inside it.
                infillSegments.AddRange(BuildOffsetInfillPaths(island,
                                                               islandBoundingBox,
                                                               extrusionWidthUM,
                                                               lineSpacingUM,
                                                               0L,
                                                               false,
                                                               lineWidthUM,
                                                               0L));
            }
            if (!infillSegments.TrueAny()) { return [ ]; }

            // All islands' rings are chained together and returned as a single layer entry.
            return [ SegmentChainer.ChainSegments(infillSegments) ];
        }

        /// <summary>
        /// Create 0-n layers of concentric infill that follow the perimeter. spacing determines density.
        /// </summary>
        public List<List<Segment>> GetConcentricInfillBySpacing(List<List<List<ScaledPoint>>> areaIslands,
                                                                BoundingBox partBoundingBox,
                                                                long extrusionWidthUM,
                                                                long lineSpacingUM,
                                                                long infillExtensionUM)
        {
            List<List<Segment>> infillOut = [ ];
            // An empty island list, a missing bounding box or a non-positive width or spacing
            // yields an empty list rather than an exception.
            if (areaIslands == null || !areaIslands.Any() || partBoundingBox == null) { return infillOut; }
            if (extrusionWidthUM <= 0) { return infillOut; }
            if (lineSpacingUM <= 0) { return infillOut; }

            foreach (List<List<ScaledPoint>> areaIsland in areaIslands)
            {
                // The rings of every island are appended in island order without any chaining.
                infillOut.AddRange(BuildOffsetInfillPaths(areaIsland,
                                                          partBoundingBox,
                                                          extrusionWidthUM,
                                                          lineSpacingUM,
                                                          infillExtensionUM,
                                                          fitSpacingToArea: false));
            }
            return infillOut;
        }

        /// <summary>
        /// Overall project PathD for clipping to produce infill, then clip
        /// this to produce non overlapping concentric infill Paths
        /// </summary>
        /// <param name="areaIsland">The island needing infill.</param>
        /// <param name="partBoundingBox">The bounding box whose minimum is the path origin.</param>
        /// <param name="extrusionWidthUM">The width of the extruded line in microns.</param>
        /// <param name="spacingForDesiredInfillUM">The spacing between concentric lines in microns.</param>
        /// <param name="infillExtensionUM">Outward extension of the island before infill is generated.</param>
        /// <param name="fitSpacingToArea">Fit the spacing evenly into the width of the area.</param>
        /// <param name="lineWidthUM">Optional line width; the extrusion width is used when not given.</param>
        /// <param name="firstInsetUM">Optional first inset; half the extrusion width is used when not given.</param>
        private List<List<Segment>> BuildOffsetInfillPaths(List<List<ScaledPoint>> areaIsland,
                                                           BoundingBox partBoundingBox,
                                                           long extrusionWidthUM,
                                                           long spacingForDesiredInfillUM,
                                                           long infillExtensionUM,
                                                           bool fitSpacingToArea,
                                                           long? lineWidthUM = null,
                                                           long? firstInsetUM = null)
        {
            List<List<Segment>> concentricInfillSegments = [ ];
            if (spacingForDesiredInfillUM <= 0) { return concentricInfillSegments; }
            ScaledPoint partBoundingBoxMin = partBoundingBox.Left;

            // Points are converted relative to the part bounding box minimum. AppendPathSegments
            // adds the same minimum back, so the output stays in absolute coordinates.
            PathsD islandPathsMicron = ClipperHelpers.GetClipperPathsFromVertices(areaIsland, partBoundingBoxMin.X, partBoundingBoxMin.Y);

            // A positive extension grows the island outward and a negative one shrinks it. Zero
            // skips the extra offset.
            if (infillExtensionUM != 0)
            {
                islandPathsMicron = Clipper2Lib.Clipper.InflatePaths(islandPathsMicron, ClipperHelpers.MicronToClipper(infillExtensionUM), joinType: JoinType.Round, endType: EndType.Polygon);
            }
            if (!islandPathsMicron.Any()) { return concentricInfillSegments; }

            double offsetStepUnitsPerLayer = ClipperHelpers.MicronToClipper(spacingForDesiredInfillUM);
            double lineWidthUnits = ClipperHelpers.MicronToClipper(lineWidthUM ?? extrusionWidthUM);
            double firstInfillClipInflationMicrons = ClipperHelpers.MicronToClipper(firstInsetUM ?? extrusionWidthUM / 2);
            // The first ring sits inside the island's outline by half the extrusion width unless a
            // first inset is given. A zero inset keeps the island paths unchanged.
            PathsD currentInsetPaths = firstInfillClipInflationMicrons == 0 ? islandPathsMicron : Clipper2Lib.Clipper.InflatePaths(islandPathsMicron, -firstInfillClipInflationMicrons, joinType: JoinType.Round, endType: EndType.Polygon);

            // An island thinner than twice the first inset disappears here and yields no segments.
            if (!currentInsetPaths.Any()) { return concentricInfillSegments; }

            (PointD bboxMinClipped, PointD bboxMaxClipped) = ClipperHelpers.GetBoundingBox(currentInsetPaths); // Recalculate on potentially inset paths
            double clippedWidth = bboxMaxClipped.x - bboxMinClipped.x;
            double clippedHeight = bboxMaxClipped.y - bboxMinClipped.y;
            // A collapsed bounding box means the inset paths have no area. Returning here also
            // keeps FitSpacingToLength away from a zero width.
            if (clippedWidth <= 0.0 || clippedHeight <= 0.0) { return concentricInfillSegments; }

            // The spacing is fitted to the width of the inset area's bounding box, not its height.
            // The line width is replaced by a fixed constant, so the shrink-and-grow margin no
            // longer depends on the caller's line width.
            if (fitSpacingToArea)
            {
                offsetStepUnitsPerLayer = FitSpacingToLength(clippedWidth, offsetStepUnitsPerLayer);
                lineWidthUnits = ConstantProvider.NumericConstants(81);
            }

            int layerCount = 0;
            // Each pass emits the current inset rings first, then computes the next ring, so the
            // outermost ring is always emitted. The counter caps the number of rings at 50 even
            // when the inset area never empties.
            while (currentInsetPaths.Any() && layerCount++ < 50) // Safety limit
            {
                AppendPathSegments(concentricInfillSegments, currentInsetPaths, partBoundingBoxMin);

                // The next ring is found by shrinking by the step plus half the line width and
                // then growing back by half the line width. The net inset is one step, but areas
                // narrower than the line width vanish during the shrink. Example: step 400 and
                // line width 400 shrink by 600 and grow by 200.
                PathsD nextLayerPaths = Clipper2Lib.Clipper.InflatePaths(currentInsetPaths, -(offsetStepUnitsPerLayer + lineWidthUnits / 2.0), joinType: JoinType.Round, endType: EndType.Polygon);

                // An empty shrink result ends the loop, because there are no rings left to emit.
                currentInsetPaths = nextLayerPaths.Any()
                    ? Clipper2Lib.Clipper.InflatePaths(nextLayerPaths, lineWidthUnits / 2.0, joinType: JoinType.Round, endType: EndType.Polygon) // Apply next inset
                    : new PathsD(); // No more paths to inset
            }

            return concentricInfillSegments;
        }

        /// <summary>
        /// Utility method that will convert Clipper2Lib.PathsD to extruder Segments.
        /// </summary>
        /// <param name="resultInfillSegments">The list the converted paths are added to.</param>
        /// <param name="pathsToConvert">The closed paths to convert.</param>
        /// <param name="absolutePathOffset">The offset added to every converted point.</param>
        private void AppendPathSegments(List<List<Segment>> resultInfillSegments,
                                        PathsD pathsToConvert,
                                        ScaledPoint absolutePathOffset)
        {
            foreach (PathD path in pathsToConvert)
            {
                // A path with fewer than two points cannot form a segment.
                if (path == null || path.Count < 2) { continue; }
                List<Segment> pathSegments = [ ];
                for (int i = 0; i < path.Count; i++)
                {
                    PointD p_local_start = path[i];
                    // The modulo wraps the last point back to the first, so every path is emitted
                    // as a closed loop.
                    PointD p_local_end = path[(i + 1) % path.Count];
                    ScaledPoint localStart = ClipperHelpers.ClipperToMicron(p_local_start, 0L, 0L);
                    ScaledPoint localEnd = ClipperHelpers.ClipperToMicron(p_local_end, 0L, 0L);
                    ScaledPoint start = new ScaledPoint(localStart.X + absolutePathOffset.X, localStart.Y + absolutePathOffset.Y, 0L);
                    ScaledPoint end = new ScaledPoint(localEnd.X + absolutePathOffset.X, localEnd.Y + absolutePathOffset.Y, 0L);
                    // Zero-length segments, such as duplicate consecutive points, are dropped.
                    if (start != end)
                    {
                        Segment seg = new Segment(start, end);
                        seg.IsNotRetractable = true;
                        seg.IsSolid = true;
                        pathSegments.Add(seg);
                    }
                }
                // A path whose points all coincide produces no entry at all.
                if (pathSegments.Any()) { resultInfillSegments.Add(pathSegments); }
            }
        }

        /// <summary>
        /// Calculates the infill line width for an extrusion width and an infill percentage.
        /// </summary>
        /// <param name="extrusionWidthUM">The width of the extruded line in microns.</param>
        /// <param name="infillPercent">The desired infill density percentage.</param>
        /// <returns>The width in microns, or 0 when the percentage is not positive.</returns>
        private long CalculateInfillWidth(long extrusionWidthUM, int infillPercent)
        {
            if (infillPercent <= 0) { return 0L; }

            // The percentage is clamped to at least 1 and to an upper bound from the constant
            // table before the density factor is looked up.
            infillPercent = Math.Max(1, Math.Min(ConstantProvider.GetConstant(45), infillPercent));
            double spacingUM = extrusionWidthUM / InfillDensityMapper.GetDensityFactor(infillPercent);
            // The width factor is chosen by testing thresholds from the highest bracket downward,
            // so the first threshold the percentage reaches picks the factor.
            double widthFactor = infillPercent >= ConstantProvider.GetConstant(207) ? ConstantProvider.NumericConstants(2)
                               : infillPercent >= ConstantProvider.GetConstant(11) ? ConstantProvider.NumericConstants(87)
                               : infillPercent >= ConstantProvider.GetConstant(77) ? ConstantProvider.NumericConstants(97)
                               : ConstantProvider.NumericConstants(121);
            long infillWidthUM = (long)Math.Round(spacingUM * widthFactor);
            // Only low percentages get the extra cap relative to the extrusion width.
            if (infillPercent < ConstantProvider.GetConstant(77))
            {
                infillWidthUM = Math.Min(infillWidthUM, extrusionWidthUM * ConstantProvider.GetConstant(6));
            }
            // The result is never narrower than one extrusion width. After that the upper cap is
            // applied, so the cap wins if the two ever conflict.
            infillWidthUM = Math.Max(infillWidthUM, extrusionWidthUM);
            infillWidthUM = Math.Min(infillWidthUM, extrusionWidthUM * ConstantProvider.GetConstant(89));
            return infillWidthUM;
        }

        /// <summary>
        /// Adjusts the spacing between fill lines to distribute them across a given dimension,
        /// fitting the desired spacing into the total available space.
        /// </summary>
        /// <param name="dimension_um">The total dimension available for spacing, in micrometers (μm).</param>
        /// <param name="desiredSpacing_um">The ideal spacing requested between lines, in micrometers (μm).</param>
        /// <returns>The desired spacing when no whole step fits, the fitted spacing, or 1.2 times the desired spacing when the fitted spacing exceeds that.</returns>
        /// <exception cref="ArgumentException">Thrown if the dimension is negative or the spacing is not positive.</exception>
        private static double FitSpacingToLength(double dimension_um, double desiredSpacing_um)
        {
            if (dimension_um < 0) { throw new ArgumentException("Total dimension must be non‑negative.", nameof(dimension_um)); }
            if (desiredSpacing_um <= 0) { throw new ArgumentException("Desired spacing must be positive.", nameof(desiredSpacing_um)); }

            // --------------------------------------------------------------------
            // 1. How many whole spacing steps can fit inside the dimension,
            //    leaving a small safety gap?
            // --------------------------------------------------------------------
            double epsilon_um = 1.0;                          // 1 µm safety gap

            // The 1 µm gap is subtracted before dividing, so the fitted steps never fill the whole
            // dimension exactly. Example: dimension 1001 and spacing 250 give floor(1000 / 250) =
            // 4 steps.
            long steps = (long)System.Math.Floor((dimension_um - epsilon_um) / desiredSpacing_um);

            // If the desired spacing is larger than the dimension, the original
            // spacing is returned unchanged.
            if (steps <= 0)
            {
                return desiredSpacing_um;
            }

            // --------------------------------------------------------------------
            // 2. Compute the spacing that exactly distributes those steps:
            //    (dimension – epsilon) / steps
            // --------------------------------------------------------------------
            double adjustedSpacing_um = (dimension_um - epsilon_um) / steps;

            // --------------------------------------------------------------------
            // 3. Clamp: above 1.2 times the desired spacing, that limit is used.
            // --------------------------------------------------------------------
            if (adjustedSpacing_um / desiredSpacing_um > 1.2)
            {
                return desiredSpacing_um * 1.2; // keep at most 20 % extra spacing
            }

            return adjustedSpacing_um;
        }

        /// <summary>
        /// Generates internal crosshatch infill pattern (parallel lines at a specific angle) for the plastic.
        /// </summary>
        /// <param name="areaIslands">List of island areas needing infill.</param>
        /// <param name="partBoundingBox">The bounding box of the part.</param>
        /// <param name="extrusionWidthUM">The width of the extruded line in microns.</param>
        /// <param name="infillPercent">The desired infill density percentage (0-100).</param>
        /// <param name="infillAngleDegree">The angle for the infill lines in degrees.</param>
        /// <param name="absoluteZUM">The absolute Z height for infill generation.</param>
        /// <returns>A list of Segments representing the internal crosshatch pattern.</returns>
        public virtual List<List<Segment>> GetCrossHatchInfill(List<List<List<ScaledPoint>>> areaIslands,
                                                               BoundingBox partBoundingBox,
                                                               long extrusionWidthUM,
                                                               double infillPercent,
                                                               double infillAngleDegree,
                                                               long infillExtensionUM,
                                                               int layerIndex,
                                                               double infillLayerHeightMM,
                                                               long absoluteZUM)
        {
            List<List<Segment>> infillSegment = [ ];
            // Empty input, a missing bounding box, or a non-positive width or percentage returns
            // an empty list.
            if (areaIslands == null || !areaIslands.Any() || partBoundingBox == null) { return infillSegment; }
            if (extrusionWidthUM <= 0) { return infillSegment; }
            if (infillPercent <= 0) { return infillSegment; }

            foreach (var areaIsland in areaIslands)
            {
                List<List<Segment>> island = GenerateInternalCrosshatchForSingleIsland(areaIsland, partBoundingBox,
                                                                                        extrusionWidthUM, infillPercent,
                                                                                        infillAngleDegree, infillExtensionUM,
                                                                                        layerIndex, infillLayerHeightMM, absoluteZUM);
                // Islands that produce no lines add nothing to the result.
                if (island.Any()) { infillSegment.AddRange(island); }
            }
            return infillSegment;
        }

        /// <summary>
        /// Fits the spacing <paramref name="distanceUM"/> into the width <paramref name="widthUM"/>
        /// and rounds the result to whole microns.
        /// </summary>
        /// <param name="widthUM">The total width available for spacing, in microns.</param>
        /// <param name="distanceUM">The desired spacing, in microns.</param>
        /// <returns>The fitted spacing in microns.</returns>
        public static long AdjustSolidSpacing(long widthUM, long distanceUM)
        {
            // An ArgumentException from FitSpacingToLength propagates when the width is negative
            // or the distance is not positive. Example: width 1001 and distance 250 give 250.
            double adjusted = FitSpacingToLength(widthUM, distanceUM);
            return (long)Math.Round(adjusted);
        }
    }
}
