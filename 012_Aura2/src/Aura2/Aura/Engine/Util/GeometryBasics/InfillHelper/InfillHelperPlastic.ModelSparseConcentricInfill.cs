/*
 * Turns closed boundary polygons into infill toolpaths in two styles: straight lines clipped to
 * each region, and nested concentric loops. For lines, BuildInfillSegments recenters the polygons
 * on their bounding-box center. It then builds either one shared set of parallel lines covering
 * the whole bounds or per-region lines from BuildHatchLines, clips them to each outline with its
 * holes, and converts the surviving pieces back. For concentric infill,
 * GetPreBoundedModelSparseConcentricInfill repeatedly shrinks each region through
 * OffsetInfillRegions, OffsetOrientedPaths, BuildPolygonTree and ExtractPolygonLoops until nothing
 * remains. It then reorders, simplifies and emits the collected loops as infill segments.
 */
using Aura2.Geometry;
using sysmath = System.Math;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;

public partial class InfillHelperPlastic
{
    #region Multiline
    /// <summary>
    /// Returns one list per kept line, each holding a single Segment, and an empty result when
    /// spacing is not positive or no angles are given. Coordinates are shifted to the bounds center
    /// before clipping and shifted back afterwards, so a line pattern built around the origin lines
    /// up with the polygons.
    /// </summary>
    private List<List<Segment>> BuildInfillSegments(List<List<ScaledPoint>> centerPathNode, BoundingBox bounds, long extrusionWidthUM, double lineSpacingLength, IReadOnlyList<double> densityRotationAnglePairs, long angleOffsetUM, bool isInnerLine = false, bool spaceConstraintEndPoints = false, InfillLinker? preBoundedInfillMask = null, CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        var result = new List<List<Segment>>();
        if (lineSpacingLength <= 0 ||
            densityRotationAnglePairs is null ||
            (densityRotationAnglePairs.Count is 0))
        {
            return result;
        }

        var centerPoint = bounds.Center();
        var boundsWidth = CoordinateHelper.ToPathUnits(bounds.Max.X - bounds.Min.X);
        var boundsHeight = CoordinateHelper.ToPathUnits(bounds.Max.Y - bounds.Min.Y);
        var extensionUM = CoordinateHelper.ToPathUnits(sysmath.Abs(angleOffsetUM));
        // Half the bounds diagonal plus the offset and one extra spacing is how far a line must
        // reach from the center to cross the whole region. Example: bounds 30 by 40 path units, no
        // offset, spacing 5 gives 25 + 0 + 5 = 30, so linesCount = ceil(30 / 5) = 6 and 13 lines
        // per angle.
        var enlongateLength = sysmath.Sqrt(boundsWidth * boundsWidth + boundsHeight * boundsHeight) / 2 + extensionUM + lineSpacingLength;
        var linesCount = (long)(sysmath.Ceiling(enlongateLength / lineSpacingLength));
        var sparseTimeLinePattern = new PathsD(0, PathKind.Line);
        // The shared pattern is only built when the per-region hatching below is not used;
        // otherwise it stays empty.
        if (!isInnerLine || spaceConstraintEndPoints)
        {
            sparseTimeLinePattern = new PathsD((int)((2 * linesCount + 1) * densityRotationAnglePairs.Count), PathKind.Line);
            for (var i = 0; i < densityRotationAnglePairs.Count; ++i)
            {
                // Adding 360 degrees leaves sine and cosine unchanged. Each line sits at distance
                // offset along (cos, sin) and runs 2 * enlongateLength along the perpendicular
                // (sin, -cos).
                var angleConverted = (densityRotationAnglePairs[i] + 360) * sysmath.PI / 180.0f;
                var cosValue = sysmath.Cos(angleConverted);
                var sinValue = sysmath.Sin(angleConverted);
                for (var j = -linesCount; j <= linesCount; ++j)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    // With spaceConstraintEndPoints every line shifts by half a spacing, so the
                    // set is no longer symmetric about the center.
                    var offset = j * lineSpacingLength + (spaceConstraintEndPoints ? lineSpacingLength / 2 : 0);
                    var borderLine = new PathD(0, PathKind.Line)
                    {
                        new(offset * cosValue + enlongateLength * sinValue, offset * sinValue - enlongateLength * cosValue, 0), new(offset * cosValue - enlongateLength * sinValue, offset * sinValue + enlongateLength * cosValue, 0)
                    };
                    sparseTimeLinePattern.Add(borderLine);
                }
            }
        }

        // Minimum length for lines that are not inner lines; shorter clipped pieces are dropped
        // further down.
        var distance = CoordinateHelper.ToPathUnits(extrusionWidthUM) * MaxInnerLineExpandRatioCanNotExceed;

        var polygonsPath = CoordinateHelper.ConvertToPathsD(centerPathNode, centerPoint.X, centerPoint.Y);
        if (angleOffsetUM != 0)
        {
            // A nonzero angleOffsetUM inflates the polygons by that offset with miter joins before
            // splitting; enlongateLength already includes its absolute value, so the lines still
            // reach the changed outline.
            polygonsPath = polygonsPath.Inflate(CoordinateHelper.ToPathUnits(angleOffsetUM), InfillJoinType.Miter, InfillJoinSettings.Default, 2, false, 100, 100, 2, 2.0);
        }

        // Each outer boundary is clipped together with only the holes it encloses, so a hole
        // inside one island never cuts the lines of another.
        var (boundaryPath, innerPoly) = polygonsPath.Clone().SplitOuterAndHoles();
        foreach (var segment in boundaryPath)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var holes = innerPoly.Where(hole => segment.Encloses(hole)).ToPathsD(PathKind.Polygon);
            // Inner lines without endpoint spacing get lines fitted to this boundary alone; all
            // other cases reuse the shared pattern.
            var linePattern = isInnerLine && !spaceConstraintEndPoints
                ? BuildHatchLines(segment, lineSpacingLength, densityRotationAnglePairs, cancellationToken)
                : sparseTimeLinePattern;
            var clipRegion = segment.WithHoles(holes);
            // A supplied mask does the clipping itself; otherwise open lines are clipped against
            // the boundary and its holes with the even-odd rule.
            var clippedLines = preBoundedInfillMask is not null
                ? preBoundedInfillMask.Clip(linePattern, clipRegion)
                : linePattern.ClipOpen(clipRegion, InfillJoinSettings.Default, InfillFillRule.EvenOdd, 2, InfillOpenPathMode.Default);
            foreach (var line in clippedLines)
            {
                cancellationToken.ThrowIfCancellationRequested();
                if (!(line.Count >= 2))
                {
                    continue;
                }

                var pStartPoint = line[0];
                var pEndPoint = line[line.Count - 1];
                var deltaX = pEndPoint.X - pStartPoint.X;
                var deltaY = pEndPoint.Y - pStartPoint.Y;
                var dis = sysmath.Sqrt(deltaX * deltaX + deltaY * deltaY);
                // Only the straight distance between the first and last points is measured, so a
                // clipped piece is judged by its span.
                if (dis <= ModelPathSegment.SegmentMinLength)
                {
                    continue;
                }

                if (!isInnerLine && dis < distance)
                {
                    continue;
                }

                var p1 = CoordinateHelper.ConvertFromPointD(pStartPoint, centerPoint.X, centerPoint.Y);
                var p2 = CoordinateHelper.ConvertFromPointD(pEndPoint, centerPoint.X, centerPoint.Y);
                // Converting back to scaled coordinates can round both ends to the same point;
                // such zero-length segments are skipped.
                if (p1 != p2)
                {
                    result.Add([new Segment(p1, p2) { FromClipboard = true }]);
                }
            }
        }

        return result;
    }
    #endregion
    #region single line
    /// <summary>
    /// Fits parallel lines to one polygon per angle by projecting its vertices onto the line
    /// direction u = (cos, sin) and the normal v = (-sin, cos). Returns an empty set for a null
    /// polygon, fewer than three points, or non-positive spacing.
    /// </summary>
    private static PathsD BuildHatchLines(PathD centerPathPolygon, double lineSpacingLength, IReadOnlyList<double> densityRotationAnglePairs, CancellationToken cancellationToken = default)
    {
        var sparseFinalPathDataC = new PathsD(0, PathKind.Line);
        if (centerPathPolygon is null ||
            centerPathPolygon.AsList().Count < 3 ||
            lineSpacingLength <= 0)
        {
            return sparseFinalPathDataC;
        }

        foreach (var density in densityRotationAnglePairs)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var angleConverted = (density + 360) * sysmath.PI / 180.0f;
            var cosValue = sysmath.Cos(angleConverted);
            var sinValue = sysmath.Sin(angleConverted);
            var normalX = -sinValue;
            var normalY = cosValue;
            var uMinCenterPath = centerPathPolygon.Min(p => p.X * cosValue + p.Y * sinValue);
            var uMaxCenterPath = centerPathPolygon.Max(p => p.X * cosValue + p.Y * sinValue);
            var vMinCenterPath = centerPathPolygon.Min(p => p.X * normalX + p.Y * normalY);
            var vMaxCenterPath = centerPathPolygon.Max(p => p.X * normalX + p.Y * normalY);
            var extent = uMaxCenterPath - uMinCenterPath;
            var vCenter = (vMinCenterPath + vMaxCenterPath) / 2;
            // Lines run along the normal through the middle of the v range and overhang it by one
            // spacing at each end, leaving the clipping step to trim them to the polygon.
            var halfLength = (vMaxCenterPath - vMinCenterPath) / 2 + lineSpacingLength;
            // The extent is split into equal steps no wider than the spacing, with one line in the
            // middle of each step. Example: extent 10, spacing 3 gives absX = 4, moveStep 2.5 and
            // lines at uMin + 1.25, 3.75, 6.25 and 8.75. A near-zero extent still yields one line,
            // at half a spacing.
            var absX = sysmath.Max(1, (int)(sysmath.Ceiling(extent / lineSpacingLength)));
            var moveStep = extent > ModelPathSegment.SegmentMinLength
                ? extent / absX
                : lineSpacingLength;
            for (var i = 0; i < absX; i++)
            {
                cancellationToken.ThrowIfCancellationRequested();
                var distance = uMinCenterPath + (i + 0.5) * moveStep;
                var x1 = cosValue * distance + normalX * vCenter;
                var y1 = sinValue * distance + normalY * vCenter;
                var borderLine = new PathD(0, PathKind.Line)
                {
                    new(x1 - normalX * halfLength, y1 - normalY * halfLength, 0), new(x1 + normalX * halfLength, y1 + normalY * halfLength, 0)
                };
                sparseFinalPathDataC.Add(borderLine);
            }
        }
        return sparseFinalPathDataC;
    }
    #endregion
    #region sparse concentric

    /// <summary>
    /// Generates the ordered sparse concentric model infill for a closed boundary.
    /// </summary>
    public List<List<ModelPathSegmentD>> GetPreBoundedModelSparseConcentricInfill(SurfaceGeometryD centerlineSurface, long extrusionWidthUM, long layerHeightUM, long nozzleDiameterUM, int infillPercent)
    {
        ArgumentNullException.ThrowIfNull(centerlineSurface, nameof(centerlineSurface));

        // Empty input or any non-positive size or density yields no paths rather than an error.
        if (centerlineSurface.IsEmpty() || infillPercent <= 0 || extrusionWidthUM <= 0 || layerHeightUM <= 0 || nozzleDiameterUM <= 0)
        {
            return new();
        }

        // Densities of 45 percent or more are rejected; at 45 the spacing formula below would
        // equal the line width itself.
        switch (infillPercent)
        {
            case >= 45:
                throw new ArgumentOutOfRangeException(nameof(infillPercent), "Sparse infill above 45% density is not supported");
        }

        // Widths are converted into the units of ScaledPoint by dividing by 0.1; the checked casts
        // throw on overflow instead of wrapping.
        var infillExtrusionWidthUM = checked((long)(GetInfillExtrusionWidth(extrusionWidthUM, layerHeightUM) / 0.1));
        // Loop spacing grows as density falls. Example: width 4000 at 15 percent gives 4000 / (15
        // / 45) = 12000, and linkLinearSpacingUM is 2000.
        var sparseLinearSpacingUM = checked((long)(infillExtrusionWidthUM / (infillPercent / 45.0f)));
        var linkLinearSpacingUM = infillExtrusionWidthUM / 2;
        // Example: nozzle 400 gives 200 / 0.1 * 1.5 = 3000, the tolerance later passed to
        // SimplifyLoop.
        var extrusionRadiusUM = checked((long)(nozzleDiameterUM / 2.0 / 0.1 * 1.5));

        var segmentsIterator = new List<List<ModelPathSegmentD>>();
        foreach (var segment in centerlineSurface.InnerSurface())
        {
            var boundaryPolygons = segment.AsList();
            // The first path of each region is its outline and the rest are its holes.
            var allChainPaddingEndpointCombiningTransformers = boundaryPolygons.Select(ModelPathSegment.ConvertSegmentPath).ToList();
            var contourSets = new List<ContourSet>
            {
                new ContourSet(allChainPaddingEndpointCombiningTransformers[0], allChainPaddingEndpointCombiningTransformers.Skip(1).ToList())
            };
            // The starting paths are copied in, so the region's own boundary is also emitted as a
            // loop.
            var chainInnerLayerClosedLoopValues = new List<List<ScaledPoint>>(allChainPaddingEndpointCombiningTransformers.Select(path => new List<ScaledPoint>(path)));
            while (contourSets.Count != 0)
            {
                // Each pass shrinks by spacing plus link and then offsets back by link, a net step
                // of one spacing inward. Pieces that vanish under the deeper shrink do not return
                // when regrowing. The loop ends once a pass leaves no contours.
                contourSets = ExtractPolygonLoops(BuildPolygonTree(OffsetOrientedPaths(OffsetInfillRegions(contourSets, -(sparseLinearSpacingUM + linkLinearSpacingUM)), linkLinearSpacingUM), GeometryFillRule.NonZero));
                foreach (var contourSet in contourSets)
                {
                    chainInnerLayerClosedLoopValues.Add(contourSet.Outline);
                    chainInnerLayerClosedLoopValues.AddRange(contourSet.Holes);
                }
            }

            var offsetMeasurerRefreshInitializeRetainedTows = new List<List<ScaledPoint>>();
            // An even-odd union merges all collected loops into one nesting tree, and CollectLoops
            // flattens it into a single list of closed loops.
            CollectLoops(BuildPolygonTree(chainInnerLayerClosedLoopValues, GeometryFillRule.EvenOdd), offsetMeasurerRefreshInitializeRetainedTows);

            // Each loop is rotated to start at the point nearest the previous loop's start,
            // beginning from the origin, so consecutive loops start close together.
            var scaledPointInitial = new ScaledPoint(0, 0, 0);
            foreach (var item in offsetMeasurerRefreshInitializeRetainedTows)
            {
                var pointStartingSequenceOffset = FindClosestPointIndex(item, scaledPointInitial);
                var sparseValueDetectorRecorderTuples = new List<ScaledPoint>(item.Count + 1);
                for (var deltaIndex = 0; deltaIndex < item.Count; deltaIndex++)
                {
                    sparseValueDetectorRecorderTuples.Add(item[(pointStartingSequenceOffset + deltaIndex) % item.Count]);
                }

                // Repeating the first point closes the loop; that closing point becomes the next
                // reference and is read before simplification changes the list.
                sparseValueDetectorRecorderTuples.Add(sparseValueDetectorRecorderTuples[0]);
                scaledPointInitial = sparseValueDetectorRecorderTuples[^1];
                SimplifyLoop(sparseValueDetectorRecorderTuples, extrusionRadiusUM);
                // Simplification can leave fewer than two points, which would give no segment.
                if (sparseValueDetectorRecorderTuples.Count < 2)
                {
                    continue;
                }

                // N points give N - 1 segments, each marked as infill and not as support.
                var collection = new List<ModelPathSegmentD>(sparseValueDetectorRecorderTuples.Count - 1);
                for (var i = 1; i < sparseValueDetectorRecorderTuples.Count; i++)
                {
                    var element = new ModelPathSegmentD(ToPathPoint(sparseValueDetectorRecorderTuples[i - 1]), ToPathPoint(sparseValueDetectorRecorderTuples[i]));
                    element.IsInfill = true;
                    element.IsSupport = false;
                    collection.Add(element);
                }
                segmentsIterator.Add(collection);
            }
        }
        return segmentsIterator;
    }
    #endregion

    private static long ToScaledUnits(double d)
    {
        // Divides by 0.1 and rounds halves away from zero; for example, 1.26 becomes 13.
        return checked((long)sysmath.Round(d / 0.1d, System.MidpointRounding.AwayFromZero));
    }

    private static List<List<ScaledPoint>> OffsetPolygon(List<ScaledPoint> m, float size)
    {
        // Offsets one closed path by size with round joins and returns the resulting outlines,
        // which may be none or several.
        var offset = new PolygonOffset(0.1, 0.01, sysmath.Abs(size * 10000f));
        offset.AddPath(m, GeometryJoinType.Round, GeometryEndType.Polygon);
        var outlines = new List<List<ScaledPoint>>();
        offset.Execute(ref outlines, size);
        return outlines;
    }

    private static List<List<ScaledPoint>> OffsetInfillRegions(List<ContourSet> polygonsList, float shrink)
    {
        var shrink_outlines = new List<List<ScaledPoint>>();
        foreach (var polygons in polygonsList)
        {
            // An outline that offsets away entirely is skipped along with all of its holes.
            var polyOutlines = OffsetPolygon(polygons.Outline, shrink);
            if (polyOutlines.Count == 0)
            {
                continue;
            }

            var holeOutlines = new List<List<ScaledPoint>>();
            foreach (var hole in polygons.Holes)
            {
                // Holes are offset by the opposite amount to the outline, so they move against it.
                holeOutlines.AddRange(OffsetPolygon(hole, -shrink));
            }

            if (holeOutlines.Count == 0)
            {
                shrink_outlines.AddRange(polyOutlines);
                continue;
            }

            // The offset holes are subtracted from the offset outlines, and any area they now
            // cover disappears from the region.
            var pc = new PolygonClipper();
            pc.AddPaths(polyOutlines, GeometryPathRole.Subject, true);
            pc.AddPaths(holeOutlines, GeometryPathRole.Clip, true);
            var result = new List<List<ScaledPoint>>();
            pc.Execute(GeometryClipType.Difference, result, GeometryFillRule.NonZero, GeometryFillRule.NonZero);
            shrink_outlines.AddRange(result);
        }

        return shrink_outlines;
    }

    private static List<List<ScaledPoint>> OffsetOrientedPaths(List<List<ScaledPoint>> m, float h)
    {
        var shrink_outlines = new List<List<ScaledPoint>>();
        foreach (var polygon in m)
        {
            // Paths whose Orientation is false are offset by -h instead of h, and their outputs
            // are reversed before joining the combined list.
            var isPositive = polygon.Orientation();
            var offset = OffsetPolygon(polygon, isPositive ? h : -h);
            if (!isPositive)
            {
                foreach (var path in offset)
                {
                    path.Reverse();
                }
            }

            shrink_outlines.AddRange(offset);
        }

        return shrink_outlines;
    }

    private static PolygonTree BuildPolygonTree(List<List<ScaledPoint>> polygons, GeometryFillRule fillRule)
    {
        var polygonClipper = new PolygonClipper();
        polygonClipper.AddPaths(polygons, GeometryPathRole.Subject, true);
        var polygonTree = new PolygonTree();
        // A union of all paths as subjects resolves overlaps under the given fill rule and records
        // which outline contains which hole.
        polygonClipper.Execute(GeometryClipType.Union, polygonTree, fillRule, fillRule);
        return polygonTree;
    }

    private static List<ContourSet> ExtractPolygonLoops(PolygonNode outline)
    {
        // The collector is a struct, so it is passed by ref to let CollectContourSets fill the
        // Tracks list it carries.
        var process = default(SegmentCollector);
        process.Tracks = new List<ContourSet>();
        CollectContourSets(outline, ref process);
        return process.Tracks;
    }
}
