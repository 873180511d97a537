/*
 * Produces straight, direction-alternating infill line segments for plastic model surfaces, plus
 * helpers for polygon paths and polylines. The public entry points validate their inputs and
 * choose how centerline surfaces are paired with endpoint surfaces before passing each pair to
 * BuildMonotonicInfillSegments. That method works in coordinates relative to the part bounding
 * box's minimum corner. It builds and shrinks line chains, orders them into loops and then shifts
 * every segment back to model coordinates. The zig-zag entry point derives its line spacing from
 * extrusion width, layer height and infill percentage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;
using Clipper2Lib;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;

public partial class InfillHelperPlastic
{
    /// <summary>
    /// Appends each clockwise child of the node to the list, in the order given by
    /// GetOrderedIndices on each child's first polygon point. Each child's children are collected
    /// right after it through CollectAllChildenPolyNode.
    /// </summary>
    private static void CollectPolygonPaths(PolygonNode node, List<List<ScaledPoint>> list)
    {
        List<PolygonNode> tempHoleList = node.GetAllCWChildren();
        foreach (var index in GetOrderedIndices(tempHoleList.Select(x => x.Polygon![0]).ToList()))
        {
            // The index is applied to a fresh GetAllCWChildren result, so that call must return
            // its children in the same order as it did for tempHoleList.
            var holeNode = node.GetAllCWChildren()[index];
            List<ScaledPoint> holePoly =
                new(holeNode.GetOutterPolygonData());
            // Reversing paths whose Clipper orientation is positive makes each appended hole path
            // run the same way whatever its stored winding.
            if (holeNode.GetClipperPath64IsPositive())
            {
                holePoly.Reverse();
            }
            list.Add(holePoly);
            CollectAllChildenPolyNode(holeNode, list);
        }
    }

    /// <summary>
    /// Returns -1 for an empty list. Because the test is &lt;=, ties go to the later index. The
    /// scan stops early once a squared distance drops below 1e-6.
    /// </summary>
    private static int FindNearestPointIndex(List<ScaledPoint> vs, ScaledPoint spt)
    {
        double offsetVs2 = double.MaxValue;
        int resIndex = -1;
        for (int i = 0; i < vs.Count; i++)
        {
            double dx = spt.X - vs[i].X;
            double dy = spt.Y - vs[i].Y;
            double dis2 = dx * dx + dy * dy;
            if (dis2 <= offsetVs2)
            {
                resIndex = i;
                offsetVs2 = dis2;
                if (offsetVs2 < 1e-6)
                {
                    break;
                }
            }
        }

        return resIndex;
    }

    /// <summary>
    /// Removes perimeterLength of length from the tail of the polyline, ending on an interpolated
    /// point. For example, with (0,0),(0,10),(0,20) and a length of 15, the first edge of 10 is
    /// dropped and 5 remains. The next edge, of length 10, is longer than that, so ratio is 0.5 and
    /// the result is (0,0),(0,5). The list must not be empty on entry.
    /// </summary>
    private static void TrimPolylineLength(List<ScaledPoint> vs, double perimeterLength)
    {
        while (perimeterLength > 0)
        {
            var pt = vs[^1];
            vs.RemoveAt(vs.Count - 1);

            if (vs.Count == 0)
            {
                return;
            }

            double dx = vs[^1].X - pt.X;
            double dy = vs[^1].Y - pt.Y;
            double dis2 = dx * dx + dy * dy;
            // The squared distance is compared with the squared remaining length, so whole edges
            // are consumed without taking a square root first.
            if (dis2 <= perimeterLength * perimeterLength)
            {
                perimeterLength -= Math.Sqrt(dis2);
                continue;
            }

            double ratio = perimeterLength / Math.Sqrt(dis2);
            // The checked casts throw an OverflowException instead of wrapping when the
            // interpolated point does not fit in a long.
            vs.Add(new ScaledPoint(checked((long)(pt.X + dx * ratio)), checked((long)(pt.Y + dy * ratio)), 0));
            return;
        }
    }

    public
        List<List<Segment>>
        GetMonotonicLineInfillFromFillSurface(SurfaceGeometryD fillSurface
            , BoundingBox bounds,
            long extrusionWidthUM,
            long lineSpacingUM,
            double angleDegrees,
            bool planAsSingleFamily)
    {
        // The fill surface serves as both the centerline and the endpoint geometry, and the final
        // true marks it as a fill surface.
        return
            GetMonotonicLineInfill(
                fillSurface,
                fillSurface,
                bounds,
                extrusionWidthUM,
                lineSpacingUM,
                angleDegrees,
                planAsSingleFamily,
                true
            );
    }

    /// <summary>
    /// Converts the surface with a conversion state built from the bounding-box origin, the cosine
    /// and sine of the angle, and a 10^18 factor. It then inflates the paths outward by spaceWidth
    /// times that factor. A second inflation moves them back inward, leaving an inner set offset by
    /// HalfLineWidthLimit times the outer distance.
    /// </summary>
    private static (SurfaceGeometryD AmountPaths, SurfaceGeometryD Endpoint) OffsetSurfacePair(SurfaceGeometryD geometry, double minX,
        double minY,
        double angle, double spaceWidth)
    {
        ConversionState args = new();
        args.MinX = minX;
        args.MaxX = minY;
        args.MaxY = Math.Cos(angle);
        args.Scale = Math.Sin(angle);
        args.MinY = Math.Pow(10.0, 18);
        List<List<ScaledPoint>> shiftPaths = geometry.Paths.Select(args.ToScaledPoints).ToList();
        SimplifyLoops(shiftPaths);

        var overShiftDis = spaceWidth * args.MinY;
        var outerOffset = overShiftDis;
        var innerOffset = HalfLineWidthLimit * overShiftDis;
        var pathsClip = Clipper.InflatePaths(ToPaths64(shiftPaths), outerOffset, JoinType.Miter,
            EndType.Polygon, 2.0, 0.0);
        args.Offset = HalfLineWidthLimit * innerOffset * innerOffset;
        var amountClip = Clipper.InflatePaths(pathsClip, -(outerOffset - innerOffset), JoinType.Miter,
            EndType.Polygon, 2.0, 0.0);

        // The inner, shrunk paths are returned as AmountPaths and the outer inflated paths as
        // Endpoint. The outer paths therefore bound where line ends may reach.
        return (CreateLineThreads(args, amountClip), CreateLineThreads(args, pathsClip));
    }

    public
        List<List<ModelPathSegmentD>>
        GetPreBoundedModelMonotonicLineInfill(SurfaceGeometryD centerlineSurfaces,
            SurfaceGeometryD endpointSurfaces,
            ModelPathBoundsD partBoundingBox,
            long extrusionWidthUM,
            double lineSpacingMM,
            double angleDegrees,
            bool planAsSingleFamily,
            long? lineSpacingUM = null,
            bool sourceIsFillSurface = false)
    {
        ArgumentNullException.ThrowIfNull(centerlineSurfaces);
        ArgumentNullException.ThrowIfNull(endpointSurfaces);
        if (centerlineSurfaces.IsEmpty || endpointSurfaces.IsEmpty || extrusionWidthUM <= 0 || lineSpacingMM <= 0)
        {
            return [];
        }

        if (lineSpacingUM.HasValue)
        {
            // The optional micrometre spacing must convert exactly to lineSpacingMM; any
            // floating-point mismatch throws.
            if (lineSpacingUM.Value <= 0 || UnitHelper.FromUm(lineSpacingUM.Value) != lineSpacingMM)
            {
                throw new ArgumentOutOfRangeException(nameof(lineSpacingUM));
            }
        }

        List<List<ModelPathSegmentD>> lines = [];
        // When planning as a single family, the whole centerline and endpoint collections go to
        // one build instead of one build per surface.
        if (planAsSingleFamily)
        {
            lines.AddRange(BuildMonotonicInfillSegments(centerlineSurfaces,
                endpointSurfaces,
                partBoundingBox,
                lineSpacingMM,
                angleDegrees,
                lineSpacingUM, sourceIsFillSurface));
            return lines;
        }

        if (sourceIsFillSurface)
        {
            // For fill surfaces, each surface is its own endpoint surface, so no pairing search is
            // needed.
            foreach (var centerlineSurface in centerlineSurfaces.AsReadOnly())
            {
                lines.AddRange(
                    BuildMonotonicInfillSegments(
                        centerlineSurface,
                        centerlineSurface,
                        partBoundingBox,
                        lineSpacingMM,
                        angleDegrees,
                        lineSpacingUM,
                        true
                    )
                );
            }

            return lines;
        }

        IReadOnlyList<SurfaceGeometryD> filledEndpointSurfaces = endpointSurfaces.AsReadOnly();
        foreach (var centerlineSurface in centerlineSurfaces.AsReadOnly())
        {
            SurfaceGeometryD matchedEndpointSurface = null;
            // Each centerline surface is paired with the first endpoint surface whose paths
            // intersect it. Centerline surfaces with no intersecting, non-empty partner produce no
            // lines.
            foreach (var endpointSurface in filledEndpointSurfaces.Where(endpointSurface =>
                         endpointSurface.Paths.HasIntersection(centerlineSurface.Paths)))
            {
                matchedEndpointSurface = endpointSurface;
                break;
            }

            if (matchedEndpointSurface == null || matchedEndpointSurface.IsEmpty)
            {
                continue;
            }

            lines.AddRange(BuildMonotonicInfillSegments(
                centerlineSurface,
                matchedEndpointSurface,
                partBoundingBox,
                lineSpacingMM,
                angleDegrees,
                lineSpacingUM, sourceIsFillSurface));
        }

        return lines;
    }

    private static List<List<ModelPathSegmentD>> BuildMonotonicInfillSegments(
        SurfaceGeometryD centerlineSurface,
        SurfaceGeometryD endpointSurface,
        ModelPathBoundsD partBoundingBox,
        double lineSpacingMM,
        double angleDegrees,
        long? lineSpacingUM = null,
        bool sourceIsFillSurface = false)
    {
        var minX = partBoundingBox.MinX;
        var minY = partBoundingBox.MinY;
        // Adding 90 degrees makes the working angle perpendicular to the requested infill angle
        // before it is converted to radians.
        var angle = (angleDegrees + 90.0) * Math.PI / 180.0;
        double width = partBoundingBox.Width;
        double height = partBoundingBox.Height;
        // The line count covers half the bounding-box diagonal plus one extra spacing. For
        // example, a 30 by 40 box has a diagonal of 50, so with 2 mm spacing the count is ceil((25
        // + 2) / 2) = 14.
        long lineCount = checked((long)Math.Ceiling(
            (Math.Sqrt(width * width + height * height) / 2.0 + lineSpacingMM) / lineSpacingMM));
        if (sourceIsFillSurface)
        {
            // Fill surfaces are first offset into an inner centerline set and an outer endpoint
            // set, which replace the inputs for chain building.
            var rotatedSurfaces = OffsetSurfacePair(centerlineSurface, minX, minY, angle, lineSpacingMM);
            centerlineSurface = rotatedSurfaces.AmountPaths;
            endpointSurface = rotatedSurfaces.Endpoint;
        }

        var (threads, endpointThreads) = BuildLineChains(centerlineSurface,
            endpointSurface, minX, minY, lineCount, lineSpacingMM, angle, 2, lineSpacingUM, sourceIsFillSurface);
        // No chains, or no surviving chains after shrinking, yields an empty result instead of an
        // error.
        if (!HasLineChains(threads, endpointThreads))
        {
            return [];
        }

        var builds = ShrinkThreads(threads);
        if (builds.Count == 0)
        {
            return [];
        }

        ShrinkingLineThreads(builds, threads);

        List<ContourLoop> loops = CollectDirectedSegments(builds);
        List<List<ModelPathSegmentD>> lines = [];
        foreach (var loop in loops)
        {
            // The starting direction comes from the loop's orientation. It then flips after every
            // chain point so consecutive lines run in opposite directions.
            bool reversed = !IsLoopForward(loop);
            foreach (ChainPoint chainPoint in GetChainPoints(GetLoopChain(loop)))
            {
                var start = reversed ? GetEndPoint(chainPoint) : GetStartPoint(chainPoint);
                var end = reversed ? GetStartPoint(chainPoint) : GetEndPoint(chainPoint);
                var startPoint = new ModelPathPointD(start.X + minX, start.Y + minY, 0.0);
                var endPoint = new ModelPathPointD(end.X + minX, end.Y + minY, 0.0);
                // Zero-length segments are dropped, but the direction still toggles for them so
                // the alternation stays in step.
                if (startPoint != endPoint)
                {
                    List<ModelPathSegmentD> tempList = new(
                         [
                             new ModelPathSegmentD(
                                 startPoint,
                                 endPoint
                             )
                                 {
                                    IsTravel = false,
                                    IsSmallHole = false
                                 }
                        ]
                    );
                    lines.Add(tempList);
                }

                reversed = !reversed;
            }
        }

        return lines;
    }

    public static double CalculateModelFlowSpacingMM(long extrusionWidthUM, long layerHeightUM)
    {
        if (extrusionWidthUM <= 0)
        {
            throw new ArgumentOutOfRangeException(nameof(extrusionWidthUM));
        }

        if (layerHeightUM <= 0)
        {
            throw new ArgumentOutOfRangeException(nameof(layerHeightUM));
        }

        // The width is reduced by the layer height times (1 - π/4), then converted from
        // micrometres to millimetres. For example, a width of 400 and a height of 200 give 400 -
        // 42.92 = 357.08, or about 0.357 mm.
        double flowArea = extrusionWidthUM - (layerHeightUM * (1.0 - Math.PI / 4.0));
        double spacingMM = flowArea / 1000.0;
        // A layer height large compared with the width, such as width 10 and height 100, gives a
        // non-positive spacing and throws.
        if (spacingMM <= 0.0)
        {
            throw new ArgumentException(nameof(extrusionWidthUM));
        }

        return spacingMM;
    }

    public List<List<ModelPathSegmentD>> GetPreBoundedModelZigZagInfill(SurfaceGeometryD centerlineSurfaces,
        ModelPathBoundsD partBoundingBox, long extrusionWidthUM, int infillPercent, long infillLayerHeightUM,
        double infillAngleDegree)
    {
        ArgumentNullException.ThrowIfNull(centerlineSurfaces);
        if (centerlineSurfaces.IsEmpty || extrusionWidthUM <= 0 || infillPercent <= 0 ||
            infillLayerHeightUM <= 0)
        {
            return [];
        }

        // Percentages above MaximumSparseMultiLineCount throw. A percentage exactly equal to it
        // passes true as the last argument of each per-surface call.
        if (infillPercent > MaximumSparseMultiLineCount)
        {
            throw new ArgumentOutOfRangeException(nameof(infillPercent));
        }

        var spaceWidth = CalculateModelFlowSpacingMM(extrusionWidthUM, infillLayerHeightUM);
        // The spacing scales inversely with the percentage. For example, a flow spacing of 0.4 mm
        // at 20 percent gives 0.4 * 10 / 20 = 0.2 mm.
        double lineSpacingMM = spaceWidth * 10.0 / infillPercent;
        List<List<ModelPathSegmentD>> lines = [];
        foreach (var surface in centerlineSurfaces.AsReadOnly())
        {
            lines.AddRange(GetModelZigZagLineSegmentsAtLinearizedAngle(surface, partBoundingBox, lineSpacingMM,
                spaceWidth
                , infillAngleDegree, infillPercent == MaximumSparseMultiLineCount));
        }

        return lines;
    }

    /// <summary>
    /// The Conditional attribute removes calls to this method at compile time unless
    /// SLICING_DIAGNOSTICS is defined.
    /// </summary>
    [System.Diagnostics.Conditional("SLICING_DIAGNOSTICS")]
    private static void LogSlicingDiagnostic(string stage, SurfaceGeometryD geometry, string message)
    {
    }

    private List<List<Segment>> PlanMonotonicLines(List<List<ScaledPoint>> polygons,
        BoundingBox bounds, long extrusionWidthUM, long lineSpacingUM, double angleDegrees, long familyLineCount)
    {
        // The single polygon set is wrapped as a one-element collection and supplied as both the
        // centerline and the endpoint input.
        return GetMonotonicLineInfill(new List<List<List<ScaledPoint>>> { polygons },
            new List<List<List<ScaledPoint>>> { polygons }, bounds, extrusionWidthUM, lineSpacingUM,
            angleDegrees, familyLineCount);
    }
}
