using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using Aura2.Geometry;
using Clipper2Lib;
using Aura2.PostProcessors.Blocks;
using Aura2.PostProcessors;
using Aura2.Aura.Engine.Util;
using g3;


namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public partial class InfillHelperPlastic
    {
        public List<List<Segment>> GetTriHexagonInfill(List<List<ScaledPoint>> areaOutlines, BoundingBox partBoundingBox, long extrusionWidthUM, double infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM)
        {
            //Return earlier if invalid
            List<List<Segment>> totalWorkMoveSegments = new List<List<Segment>>();
            // Null or empty outlines, a missing bounding box, or a non-positive width or percent
            // give an empty list rather than an exception.
            if (areaOutlines == null || !areaOutlines.Any() || partBoundingBox == null || extrusionWidthUM <= 0 || infillPercent <= 0)
                return totalWorkMoveSegments;

            // Outlines are converted relative to the lower-left corner, so the generated lines
            // only need to cover the box from the origin outward; the origin is added back to
            // every emitted point.
            ScaledPoint areaOriginPoint = partBoundingBox.LowerLeft;
            PathsD areaSubject = ClipperUtil.ConvertToClipperPaths(areaOutlines, areaOriginPoint.X, areaOriginPoint.Y);

            // The offset call runs only for a nonzero extension, and the extension is converted
            // from µm to mm first.
            if(infillExtensionUM != 0)
                areaSubject = ClipperDllWrapper.InflateShrinkPaths(areaSubject, infillExtensionUM.ConvertUMToMMPlastic(), InfillJoinType.Miter, Aura2.PostProcessors.Blocks.ExtrudeCommand.ExtensionJoinType, 2, 2.0);

            (PathsD union, PathsD subject) = ClipperDllWrapper.CorrectIntersectionInflation(PathsUtil.CopyPathsC(areaSubject));
            // The union paths are the islands, and the subject paths are the candidate holes,
            // which are tested against each island below.
            PathsD islands = union;
            PathsD outLines = subject;
            
            // The spacing divisor is the percent factor divided by six, but never above six.
            double infillMultiplier = Math.Min(infillPercent.ConvertPercentIntoFactor() / 6.0, 6);
            double lineOffset = (double)extrusionWidthUM.ConvertUMToMMPlastic() / infillMultiplier;

            // Three directions 120 degrees apart overlay into the triangle-and-hexagon pattern.
            double[] angleValues = { infillAngleDegree, infillAngleDegree + 120.0, infillAngleDegree + 240.0};

            double dimX = ((partBoundingBox.Max.X - partBoundingBox.Min.X).ConvertUMToMMPlastic());
            double dimY = ((partBoundingBox.Max.Y - partBoundingBox.Min.Y).ConvertUMToMMPlastic());
            double diagonalLength = Math.Sqrt(dimX * dimX + dimY * dimY);
            // The full bounding-box diagonal plus the extension and two spacings, so each rotated
            // line reaches past the part in every direction, as the outlines sit at the lower-left
            // corner, not around the origin. For a 30 x 40 mm box, no extension and 1 mm spacing
            // this is 50 + 0 + 2 = 52 mm.
            double totalLength = diagonalLength + (Math.Abs(infillExtensionUM)).ConvertUMToMMPlastic() + 2 * lineOffset;
            // Number of lines on each side of the origin; two more are added so the outermost
            // lines still cross the part after rotation. With the numbers above, ceil(52 / 1) + 2
            // = 54 lines each side.
            long maxExtentLength = (long)Math.Ceiling(totalLength / lineOffset) + 2;

            PathsD lines = PathsUtil.NewPathsC(PathKind.Subject);
            for (int i = 0; i < angleValues.Length; ++i)
            {
                // Lines are built vertical, so a further quarter turn is added before the degrees
                // are converted to radians.
                double rotateAngleImperial = (angleValues[i] + 90) * (2 * Math.PI) / 360;

                // Each family is shifted by a sixth of the spacing per family index, so with 1 mm
                // spacing the offsets are 0, about 0.167 and about 0.333 mm.
                double startOffsetValue = i * lineOffset / 6;
                // Each family gets 2 × maxExtentLength + 1 lines; with 54 per side that is 109
                // lines, or 327 for the three families.
                for (long posIndex = -maxExtentLength; posIndex <= maxExtentLength; ++posIndex)
                {
                    // Line position is posIndex spacings from the origin plus the family shift;
                    // for example, posIndex -2 in family 1 at 1 mm spacing sits at -1.833 mm.
                    double positionOffsetValue = posIndex * lineOffset + startOffsetValue;
                    PathD pathD = PathsUtil.NewPathC(PathKind.Subject, 2);
                    PathUtil.AppendPointC(pathD, new PointD(positionOffsetValue, -totalLength));
                    PathUtil.AppendPointC(pathD, new PointD(positionOffsetValue, totalLength));
                    PathsUtil.AppendPathC(lines, RotationUtil.RotatePath(pathD, rotateAngleImperial));
                }
            }

            foreach (PathD curIsland in islands)
            {
                // The clip set is the island followed by every outline lying inside it, so with
                // the even-odd rule those inner outlines cut holes out of the island.
                PathsD newLines = PathsUtil.NewPathsC(PathKind.Clip, PathsUtil.CountPathC(outLines) + 1);
                PathsUtil.AppendPathC(newLines, curIsland);
                foreach (PathD cur in outLines)
                {
                    if (!PathUtil.IsPathInside(cur, curIsland)) continue; 
                    PathsUtil.AppendPathC(newLines, cur);
                }

                // The open lines are clipped against the closed island and hole set with the
                // even-odd fill rule, and each resulting path becomes one list of segments.
                PathsD filledBox = ClipperDllWrapper.ClipLinesInPath(lines, newLines, Aura2.PostProcessors.Blocks.ExtrudeCommand.ExtensionJoinType, InfillFillRule.EvenOdd, 2, InfillOpenPathMode.OpenForClosed);
                for (int i = 0; i < filledBox.Count; ++i)
                {
                    PathD path = filledBox[i];
                    // Clipped paths with fewer than two points cannot form a segment and are
                    // skipped.
                    if (PathUtil.NumPathC(path) < 2) continue;
                    List<Segment> adjustedFillLines = new List<Segment>();
                    for (int index = 0; index + 1 < PathUtil.NumPathC(path); index += 1)
                    {
                        // Points are converted without an offset and then moved back by the
                        // lower-left corner, undoing the shift applied when the outlines were
                        // converted.
                        ScaledPoint segmentPointA = PointUtil.Convert(PathUtil.PathElementAtC(path, index), 0, 0);
                        ScaledPoint fillLinePointA = new ScaledPoint(segmentPointA.X + areaOriginPoint.X, segmentPointA.Y + areaOriginPoint.Y);
                        ScaledPoint segmentPointB = PointUtil.Convert(PathUtil.PathElementAtC(path, index + 1), 0, 0);
                        ScaledPoint fillLinePointB = new ScaledPoint(segmentPointB.X + areaOriginPoint.X, segmentPointB.Y + areaOriginPoint.Y);
                        // Zero-length segments, where both ends round to the same scaled point,
                        // are dropped.
                        if (fillLinePointA.Equals(fillLinePointB))
                            continue;
                        adjustedFillLines.Add(new Segment(fillLinePointA, fillLinePointB));
                    }
                    // A clipped path with no remaining segments adds no empty list to the result.
                    if(adjustedFillLines.Any())
                        totalWorkMoveSegments.Add(adjustedFillLines);
                }
            }

            return totalWorkMoveSegments;
        }

        public List<List<Segment>> GetOverhangMonotonicLineInfillFromFillSurface(
            SurfaceGeometryD fillSurface,
            BoundingBox boundingBox,
            long extrusionWidthUM,
            long lineSpacingUM,
            double angle)
        {
            // Forwards to the static overhang helper, passing this instance and a fixed true flag.
            return InfillHelperPlasticOverhang.GetOverhangMonotonicLineInfillFromFillSurface(
                this,
                fillSurface,
                boundingBox,
                extrusionWidthUM,
                lineSpacingUM,
                angle,
                true);
        }

        public List<List<Segment>> GetWallContactLineInfill(
               List<List<List<ScaledPoint>>> centerlineSurfaces,
               List<List<List<ScaledPoint>>> physicalDomain,
               BoundingBox boundingBox,
               long extrusionWidthUM,
               int infillPercent,
               double angle,
               bool grid,
               System.Threading.CancellationToken cancellationToken = default,
               bool useSharedAnchorBoundary = false)
        {
            // Cancellation is checked before validation, before each physical island and each
            // centerline surface, and again before returning.
            cancellationToken.ThrowIfCancellationRequested();

            if (!centerlineSurfaces.TrueAny() || !physicalDomain.TrueAny() || boundingBox == null || extrusionWidthUM <= 0 || infillPercent <= 0)
            {
                return new List<List<Segment>>();
            }

            // Grid mode lays two perpendicular directions; otherwise only one direction is used.
            double[] angleDegrees = grid ?
                new[] { angle, angle + 90.0 } :
                new[] { angle };

            // Spacing is multiplied by the number of directions, so in grid mode each direction is
            // twice as sparse as a single-direction fill at the same percent.
            double lineSpacing = extrusionWidthUM.ConvertUMToMMPlastic() / infillPercent.ConvertPercentIntoFactor() * angleDegrees.Length;
            var origin = boundingBox.LowerLeft;
            // Every physical island is converted into one shared clip set, relative to the same
            // lower-left origin as the centerline surfaces.
            PathsD physicalClipper = PathsUtil.NewPathsC(PathKind.Clip);
            foreach (var island in physicalDomain)
            {
                cancellationToken.ThrowIfCancellationRequested();
                PathsUtil.AppendPathsC(
                    physicalClipper,
                    ClipperUtil.ConvertToClipperPaths(island, origin.X, origin.Y));
            }

            // The anchor boundary is built here only when useSharedAnchorBoundary is false, using
            // half the extrusion width in mm; otherwise null is passed on.
            var anchorBoundary = useSharedAnchorBoundary
                ? null
                : SupportDomainBuilder.BuildSharedAnchorBoundary(
                    physicalClipper,
                    physicalDomain.Count,
                    extrusionWidthUM.ConvertUMToMMPlastic() / 2.0,
                    cancellationToken);
            var totalSegments = new List<List<Segment>>();
            foreach (var island in centerlineSurfaces)
            {
                cancellationToken.ThrowIfCancellationRequested();
                // Boundary drawing is off, and the following flag is true only for
                // single-direction fill above 99 percent.
                totalSegments.AddRange(GetWallContactSurfaceLinesAsBoundary(
                    island,
                    boundingBox,
                    extrusionWidthUM,
                    lineSpacing,
                    angleDegrees,
                    drawBoundaryFlag: 0,
                    !grid && infillPercent > 99,
                    false,
                    anchorBoundary,
                    cancellationToken));
            }

            cancellationToken.ThrowIfCancellationRequested();
            return totalSegments;
        }

        /// <summary>
        /// A per-instance thread-safe map from ApproxKey to AdaptiveSegmentState, shared by every
        /// call on this instance.
        /// </summary>
        private readonly ConcurrentDictionary<ApproxKey, AdaptiveSegmentState> gridCache = new ConcurrentDictionary<ApproxKey, AdaptiveSegmentState>();

        protected InfillHelperPlastic()
        {
        }

        public InfillHelperPlastic(InfillHelperUtil infillHelperUtil)
        {
        }

        #region ZigZag
        public List<List<Segment>> GetZigZagInfill(List<List<ScaledPoint>> areaOutlines, BoundingBox partBoundingBox, long extrusionWidthUM, int infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM)
        {
            if (!areaOutlines.TrueAny() || partBoundingBox == null || 
                extrusionWidthUM <= 0 || infillPercent <= 0)
                return new List<List<Segment>>();

            // Spacing in µm is width × 100 / percent; for example, 400 µm at 20 percent gives 2000
            // µm. The checked multiply throws an overflow exception instead of wrapping.
            long lineSpacing = checked(extrusionWidthUM * 100) / infillPercent;
            // The same spacing is passed as both pitch and flow spacing. Above 50 percent, a value
            // of three extrusion widths is passed, and 100 percent or more sets the flag that the
            // connected variant derives from pitch ≤ flow spacing.
            return GetZigZagInfill(areaOutlines, partBoundingBox, lineSpacing, lineSpacing, infillAngleDegree, infillExtensionUM, false, infillPercent > 50 ? checked(3 * extrusionWidthUM) : 0, infillPercent >= 100, 0, false, true, true);
        }
        /// <summary>
        /// Each non-empty island is filled separately through the single-island overload, and the
        /// per-island results are concatenated in order.
        /// </summary>
        public virtual List<List<Segment>> GetZigZagInfill(List<List<List<ScaledPoint>>> areaIslands, BoundingBox partBoundingBox, long extrusionWidthUM, int infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM)
        {
            List<List<Segment>> totalWorkMoveSegments = new List<List<Segment>>();
            if (!areaIslands.TrueAny() || partBoundingBox == null || extrusionWidthUM <= 0 || infillPercent <= 0)
                return totalWorkMoveSegments;

            foreach (var curIslands in areaIslands)
            {
                if (curIslands.TrueAny())
                {
                    totalWorkMoveSegments.AddRange(GetZigZagInfill(curIslands, partBoundingBox, extrusionWidthUM, infillPercent, infillAngleDegree, infillExtensionUM, layerIndex, infillLayerHeightMM, absoluteZUM));
                }
            }
            return totalWorkMoveSegments;
        }
        public virtual List<List<Segment>> GetSparseZigZagInfill(List<List<List<ScaledPoint>>> areaIslands, BoundingBox partBoundingBox, long extrusionWidthUM, int infillPercent, double infillAngleDegree, long infillExtensionUM, int layerIndex, double infillLayerHeightMM, long absoluteZUM)
        {
            List<List<Segment>> totalWorkMoveSegments = new List<List<Segment>>();
            if (!areaIslands.TrueAny() || partBoundingBox == null || extrusionWidthUM <= 0 || infillPercent <= 0)
                return totalWorkMoveSegments;

            // The helper returns both the line spacing and a move count, derived from width,
            // percent and layer height.
            var (lineSpacing, numberOfInfillMoves) = InfillHelperPlasticUtil.CalculateSparseZigZagInfillParameters(extrusionWidthUM, infillPercent, infillLayerHeightMM);

            foreach (var curIslands in areaIslands)
            {
                if (curIslands.TrueAny())
                {
                    // The move count goes in the pitch position and the line spacing in the
                    // flow-spacing position of the forwarded call.
                    totalWorkMoveSegments.AddRange(GetZigZagInfill(curIslands, partBoundingBox, numberOfInfillMoves, lineSpacing, infillAngleDegree, infillExtensionUM, false, infillPercent > 50 ? checked(3 * extrusionWidthUM) : 0, infillPercent >= 100, 0, false, true, true));
                }
            }

            return totalWorkMoveSegments;
        }
        public List<List<Segment>> GetConnectedRectilinearInfillBySpacing(List<List<List<ScaledPoint>>> areaIslands, BoundingBox partBoundingBox, long patternPitchUM, long flowSpacingUM, double infillAngleDegree)
        {
            var totalWorkMoveSegments = new List<List<Segment>>();
            if (!areaIslands.TrueAny() || partBoundingBox == null) return totalWorkMoveSegments;
            // Unlike the percent-based overloads, a non-positive pitch or flow spacing throws, but
            // only after empty input has already returned an empty list.
            if (patternPitchUM <= 0) throw new ArgumentOutOfRangeException(@"patternPitchUM");
            if (flowSpacingUM <= 0) throw new ArgumentOutOfRangeException(@"flowSpacingUM");
            foreach (var curIslands in areaIslands)
            {
                // The flag is set when the pitch does not exceed the flow spacing, meaning the
                // lines would touch or overlap; extension and the extra distance are both zero
                // here.
                if (curIslands.TrueAny()) totalWorkMoveSegments.AddRange(GetZigZagInfill(curIslands, partBoundingBox, patternPitchUM, flowSpacingUM, infillAngleDegree, 0, false, 0, patternPitchUM <= flowSpacingUM, 0, false, true, true));
            }
            return totalWorkMoveSegments;
        }

        public List<List<Segment>> GetSupportRectilinearInfillBySpacing(List<List<List<ScaledPoint>>> areaIslands, BoundingBox referenceBoundingBox, long patternPitchUM, long flowSpacingUM, double infillAngleDegree)
        {
            var totalWorkMoveSegments = new List<List<Segment>>();
            if (!areaIslands.TrueAny() || referenceBoundingBox == null) return totalWorkMoveSegments;
            if (patternPitchUM <= 0) throw new ArgumentOutOfRangeException(@"patternPitchUM");
            if (flowSpacingUM <= 0) throw new ArgumentOutOfRangeException(@"flowSpacingUM");
            // The flag is set when the flow-to-pitch ratio exceeds 0.55, compared in float; for
            // example, 300 / 500 = 0.6 sets it, while 250 / 500 = 0.5 does not.
            bool halfLine = (float)((double)flowSpacingUM / (double)patternPitchUM) > 0.55f;
            foreach (var curIslands in areaIslands)
            {
                // The bounding box passed in is used as the reference, and the last two flags are
                // false, unlike every other zigzag call in this class.
                if (curIslands.TrueAny()) totalWorkMoveSegments.AddRange(GetZigZagInfill(curIslands, referenceBoundingBox, patternPitchUM, flowSpacingUM, infillAngleDegree, 0, false, 0, halfLine, 0, false, false, false));
            }
            return totalWorkMoveSegments;
        }

        #endregion
    }
}
