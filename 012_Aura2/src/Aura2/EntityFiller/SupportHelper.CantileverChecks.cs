/*
 * Decides whether overhang islands lack support from the layer below, and gathers a layer's
 * islands into overhang regions. Polygons move between nested ScaledPoint lists, ExPolygons and
 * PathsD through conversion helpers, and offsetting and clipping run on PathsD. The support tests
 * compare overhang vertices against the vertices of the lower layer's OverhangSimplified and do
 * not test against polygon interiors. The two collectors append OverhangRegion entries to the
 * shared LayerOverhangs and set HasOverhangs whenever they add one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.EntityFiller.TreeGeometry;


namespace Aura2.EntityFiller
{
    public static partial class SupportHelper
    {
        /// <summary>
        /// Offset ExPolygon by specified amount
        /// </summary>
        static ExPolygons OffsetExPolygons(ExPolygons polygons, double offset, TreeJoinType joinType = TreeJoinType.Round, double miterLimit = 2.0)
        {
            // Null or empty input returns a new empty collection, so callers can check Count
            // without a null test.
            if (polygons == null || polygons.Count == 0)
                return new ExPolygons();

            // Convert to PathsD for offsetting
            var pathsD = GetPathsDFromExPolygons(polygons);

            // Perform offset
            var offsetted = Offset(pathsD, offset, joinType, 0.0, miterLimit);

            // Convert back to ExPolygons
            return GetExPolygonsFromPathsD(offsetted);
        }

        /// <summary>
        /// Clip two ExPolygons using specified operation
        /// </summary>
        static ExPolygons ClipExPolygons(ExPolygons subjectPolygons, ExPolygons clipPolygons, TreeClipOperation operation)
        {
            // An empty subject gives an empty result for every operation.
            if (subjectPolygons == null || subjectPolygons.Count == 0)
                return new ExPolygons();

            // An intersection with nothing is empty, so the clipper is not called for it. A null
            // clip set for any other operation falls through and becomes an empty PathsD.
            if (operation == TreeClipOperation.Intersection && (clipPolygons == null || clipPolygons.Count == 0))
                return new ExPolygons();

            var subjectD = GetPathsDFromExPolygons(subjectPolygons);
            var clipD = clipPolygons == null ? new PathsD(PathKind.Unknown, 0) : GetPathsDFromExPolygons(clipPolygons);

            // NonZero fill here, unlike the EvenOdd fill used by ClipLayerPolygons and
            // ClipPathsWithOffset.
            var resultD = TreeClip.Execute(subjectD, clipD, operation, TreeFillRule.NonZero);
            return GetExPolygonsFromPathsD(resultD);
        }

        /// <summary>
        /// Hierarchical clipping that preserves contour-hole pairs
        /// </summary>
        static List<List<List<ScaledPoint>>> ClipLayerPolygons(
            IEnumerable<List<List<ScaledPoint>>> subjectPolygons,
            IEnumerable<List<List<ScaledPoint>>> clipPolygons,
            int threshold = 10,
            bool strict = false)
        {
            // Null subject or clip sequences are treated as empty. An empty subject returns an
            // empty list before any clip work.
            var subjectD = GetPathsDFromPoints(subjectPolygons ?? Enumerable.Empty<List<List<ScaledPoint>>>());
            if (subjectD.Count == 0)
                return new List<List<List<ScaledPoint>>>();

            var clipD = GetPathsDFromPoints(clipPolygons ?? Enumerable.Empty<List<List<ScaledPoint>>>());

            PathsD resultD;
            if (clipD.Count > 0)
            {
                // Subtracts the clip set under EvenOdd, then passes the result through
                // RemovePointsPolygonContour with the caller's threshold and strict flag.
                resultD = RemovePointsPolygonContour(ClippingExtension.Execute(subjectD, clipD, TreeClipOperation.Difference, TreeFillRule.EvenOdd), threshold, strict);
            }
            else
            {
                // With no clip paths the subject is filtered the same way without clipping, so
                // both branches yield comparable output.
                resultD = RemovePointsPolygonContour(subjectD, threshold, strict);
            }

            // Regroups the flat result paths into contour-plus-holes regions under EvenOdd, and
            // converts each region back to nested point lists.
            var closedRegionsD = HierarchyBuilder.BuildClosedRegions(resultD, TreeFillRule.EvenOdd);
            return closedRegionsD.Select(GetPointsFromClosedRegionD).ToList();
        }

        /// <summary>
        /// Calculate actual area of island
        /// </summary>
        static double ComputeRegionArea(List<List<ScaledPoint>> island)
        {
            if (island == null || island.Count == 0) return 0;

            var paths = GetPathsDFromPoints(new[] { island });
            // The union merges overlapping rings before measuring, so overlap is counted once.
            double area = areaPathsD(Union(paths, TreeFillRule.NonZero));

            // The area is scaled by SCALING_FACTOR squared because it is a square measure. An area
            // of 2 in PathsD units becomes 2 × SCALING_FACTOR².
            return area * SCALING_FACTOR * SCALING_FACTOR;
        }

        /// <summary>
        /// Calculate area of contour polygon
        /// </summary>
        static double SumRegionArea(List<List<ScaledPoint>> contours)
        {
            return getExPolygonArea(contours);
        }

        /// <summary>
        /// Check if path is degenerate
        /// </summary>
        static bool IsDegeneratePath(List<ScaledPoint> points)
        {
            // Paths with fewer than 8 points are never reported. A longer path is reported only
            // when its signed area is negative, which depends on its winding direction.
            if (points == null || points.Count < 8) return false;
            double area = signedArea(makePath(points, PathKind.Unknown));
            return area < 0.0;
        }

        /// <summary>
        /// Clip paths and remove small contours from the result
        /// </summary>
        static PathsD ClipPathsWithOffset(PathsD pathsD, PathsD excludedContourPath,
            TreeClipOperation operation, int thresholdArea)
        {
            // Clips under EvenOdd and filters the result with strict set to false.
            return RemovePointsPolygonContour(ClippingExtension.Execute(pathsD, excludedContourPath, operation, TreeFillRule.EvenOdd), thresholdArea, false);
        }

        static bool IsUnsupportedOverhang(ExPolygon overhangPolygon, ExPolygons lowerLayerPolygons, OverhangDetectionConfig config, int layerIndex)
        {
            ExPolygons shrunkOverhang = null;
            // The test distance is DETECTION_TO_SUPPORT_OFFSET times the support layer height,
            // passed through MicronToMm.
            double checkDistance = DETECTION_TO_SUPPORT_OFFSET * MicronToMm(getSupportLayerHeightForConfig(config));
            var overhangPolygons = new ExPolygons();
            overhangPolygons.Add(overhangPolygon);
            // If the overhang, grown by the test distance, touches any lower-layer polygon, it
            // counts as supported.
            if (ClipExPolygons(OffsetExPolygons(overhangPolygons, checkDistance), lowerLayerPolygons,
                TreeClipOperation.Intersection).Count > 0)
                return false;
            // Only overhangs whose area is below MinOverhangArea go on. Larger ones return false
            // here.
            if (!(polygonArea(overhangPolygon.Contour, overhangPolygon.Holes) < squareMmToMicrons(config.MinOverhangArea)))
                return false;
            // Shrinks by the same distance. If nothing survives the shrink, the method returns
            // false.
            shrunkOverhang = OffsetExPolygons(overhangPolygons, -checkDistance);
            if (shrunkOverhang != null && shrunkOverhang.Count > 0)
                return expolygonsArea(shrunkOverhang) < squareMmToScaled(config.MinOverhangArea);
            return false;
        }

        /// <summary>
        /// Check if overhang region has points without support in the lower layer
        /// </summary>
        public static bool IsCantilever(OverhangRegion overhangRegion, SupportLayerData lowerLayer, double lowerLayerOffsetUM, OverhangDetectionConfig config)
        {
            // AreAllPointsSupported returns true when it finds an unsupported vertex. This method
            // therefore returns true as soon as the main polygon, or any one of the contours, has
            // a vertex with no lower-layer vertex nearby.
            if (AreAllPointsSupported(overhangRegion.Polygon, lowerLayer, lowerLayerOffsetUM)) return true;
            foreach (var contour in overhangRegion.Contours)
            {
                if (AreAllPointsSupported(contour, lowerLayer, lowerLayerOffsetUM)) return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true when a contour point has no lower layer point nearby
        /// </summary>
        static bool AreAllPointsSupported(List<List<ScaledPoint>> contour, SupportLayerData lowerLayer, double lowerLayerOffsetUM)
        {
            // A null or empty contour reports nothing unsupported.
            if (contour == null || contour.Count <= 0) return false;

            foreach (var polygon in contour)
            {
                foreach (var point in polygon)
                {
                    // Exits on the first vertex that fails IsPointSupported, so the remaining
                    // vertices are not visited.
                    if (!IsPointSupported(point.X, point.Y, lowerLayer, lowerLayerOffsetUM)) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Check if point sits on supported layer 
        /// </summary>
        public static bool IsPointSupported(double x, double y, SupportLayerData lowerLayer, double lowerLayerOffsetUM)
        {
            bool isSupported = false;
            // A lower layer with null OverhangSimplified supports no point.
            if (lowerLayer.OverhangSimplified != null)
            {
                foreach (var polygons in lowerLayer.OverhangSimplified)
                {
                    foreach (var contour in polygons)
                    {
                        foreach (var point in contour)
                        {
                            // Tests a square window of half-width lowerLayerOffsetUM, not a
                            // circle. With offset 100, the point (0,0) is supported by the vertex
                            // (80,-100) but not by (101,0).
                            if (Math.Abs(point.X - x) <= lowerLayerOffsetUM && Math.Abs(point.Y - y) <= lowerLayerOffsetUM)
                            {
                                isSupported = true;
                                return isSupported;
                            }
                        }
                    }
                }
            }
            return false;
        }

        public static double DistanceToLayer(long X, long Y, SupportLayerData lowerLayer)
        {
            double minDist = double.MaxValue;
            // With no lower-layer data, or no vertices, the result stays double.MaxValue.
            if (lowerLayer.OverhangSimplified == null) return minDist;
            foreach (var polygons in lowerLayer.OverhangSimplified)
            {
                foreach (var contour in polygons)
                {
                    foreach (var point in contour)
                    {
                        // Euclidean distance to each lower-layer vertex before passing it to
                        // MicronToMm. A difference of (3000,4000) gives 5000, which is what gets
                        // converted.
                        var distance = MicronToMm(Math.Sqrt(Math.Pow(point.X - X, 2) + Math.Pow(point.Y - Y, 2)));
                        minDist = Math.Min(minDist, distance);
                    }
                }
            }
            return minDist;
        }

        /// <summary>
        /// Check if overhang region is cantilever with distance check
        /// </summary>
        public static bool IsCantileverWithDistanceCheck(
            OverhangRegion overhangRegion,
            SupportLayerData lowerLayer,
            double lowerLayerOffsetUM,
            OverhangDetectionConfig config)
        {
            // Applies the same test as IsCantilever and returns false early when no vertex in the
            // polygon or contours is unsupported.
            if (!AreAllPointsSupported(overhangRegion.Polygon, lowerLayer, lowerLayerOffsetUM) &&
                !overhangRegion.Contours.Any(contour => AreAllPointsSupported(contour, lowerLayer, lowerLayerOffsetUM)))
            {
                return false;
            }

            // Check each contour point distance to lower layer
            double maxMinDistance = 0;
            // Only the main polygon's vertices are measured here; Contours are not. The result is
            // the largest nearest-vertex distance.
            foreach (var contour in overhangRegion.Polygon)
            {
                foreach (var point in contour)
                {
                    double minDistance = DistanceToLayer(point.X, point.Y, lowerLayer);
                    maxMinDistance = Math.Max(maxMinDistance, minDistance);
                }
            }

            // A lower layer with no vertices gives double.MaxValue, so any region that passed the
            // first test then counts as a cantilever.
            return maxMinDistance > SUPPORT_MARGIN_BY_DETECTION_OFFSET;
        }

        private static void CollectOverhangRegions(SupportLayerData currentLayer, LayerOverhangs overhangs, OverhangDetectionConfig config)
        {
            try
            {
                // An exception anywhere in the body ends collection without rethrowing. Regions
                // added before it remain in overhangs.
                if (currentLayer == null || currentLayer.OverhangSimplified == null || !currentLayer.OverhangSimplified.Any()) return;

                // Use hierarchical island detection to properly handle holes
                foreach (var contoursWithHolesList in currentLayer.OverhangSimplified)
                {
                    // Null or empty islands are skipped, and so is any island without a bounding
                    // box.
                    if (contoursWithHolesList == null || !contoursWithHolesList.Any()) continue;

                    // Get bounding box using hierarchical data
                    var boundingBox = FindBoundingBox(contoursWithHolesList);
                    if (boundingBox != null)
                    {
                        long width = boundingBox.Width;
                        long height = boundingBox.Height;

                        // Apply size filtering on bounding box
                        if (width > config.MaxDimensionFilterMicrons && height > config.MaxDimensionFilterMicrons) continue;
                        // Checked per island, so when DetectOverhangs is false nothing is added,
                        // although bounding boxes are still computed.
                        if (!config.DetectOverhangs) continue;

                        // Uses the layer's LayerOffset as the region position, with no clip
                        // polygons.
                        var islandRegion = new OverhangRegion(currentLayer.LayerOffset, contoursWithHolesList, new List<List<List<ScaledPoint>>>(),
                            OverhangType.OVERHANG);
                        islandRegion.BoundingBox = boundingBox;
                        islandRegion.Area = getListListArea(contoursWithHolesList, new List<List<List<ScaledPoint>>>());
                        islandRegion.NeedsSupport = true;
                        islandRegion.Simple = true;
                        if (islandRegion.CustomData == null) islandRegion.CustomData = new Dictionary<string, object>();
                        // Records the source LayerIndex in CustomData, creating the dictionary
                        // first if the constructor left it null.
                        islandRegion.CustomData[CUSTOM_DATA_ORIGINAL_LAYER_INDEX] = currentLayer.LayerIndex;
                        overhangs.Regions.Add(islandRegion);
                        overhangs.HasOverhangs = true;
                    }
                }
            }
            catch (Exception) { }
        }

        private static void CollectTrimmedOverhangRegions(SupportLayerData currentLayer, SupportLayerData upperLayer, LayerOverhangs overhangs, OverhangDetectionConfig config, int layerIndex)
        {
            try
            {
                if (currentLayer == null || currentLayer.OverhangSimplified == null)
                    return;

                // The margin is DETECTION_TO_SUPPORT_OFFSET times the support layer height,
                // truncated to a long before conversion.
                long margin = (long)(DETECTION_TO_SUPPORT_OFFSET * getSupportLayerHeightForConfig(config));

                // Use the hierarchical structure that preserves contour-hole pairs
                foreach (var currentContoursWithHoles in currentLayer.OverhangSimplified)
                {
                    if (currentContoursWithHoles == null || !currentContoursWithHoles.Any()) continue;

                    // Get bounding box from hierarchical data
                    var boundingBox = FindBoundingBox(currentContoursWithHoles);
                    if (boundingBox != null)
                    {
                        // Check if this island is part of an upper overhang by comparing with upper layer
                        bool isPartOfUpperOverhang = isIslandPartOfUpperOverhang(currentContoursWithHoles, upperLayer.OverhangSimplified,
                            DETECTION_TO_SUPPORT_OFFSET * getDetectionLayerHeightForConfig(config));

                        if (!isPartOfUpperOverhang)
                        {
                            // A square-joined inward offset by the margin. Islands too thin to
                            // survive it yield nothing and are skipped.
                            var shrunk = OffsetExPolygons(GetExPolygonsFromPoints(new List<List<List<ScaledPoint>>> { currentContoursWithHoles }),
                                -(float)MicronToMm(margin), TreeJoinType.Square);
                            if (shrunk.Count <= 0) continue;

                            // This region is positioned by the layerIndex argument, whereas
                            // CollectOverhangRegions uses LayerOffset.
                            var islandRegion = new OverhangRegion(layerIndex, currentContoursWithHoles, new List<List<List<ScaledPoint>>>(),
                                OverhangType.OVERHANG);
                            islandRegion.BoundingBox = boundingBox;
                            // Area is taken from getExPolygonArea and passed through toSquareMm.
                            islandRegion.Area = toSquareMm(getExPolygonArea(currentContoursWithHoles));
                            islandRegion.Simple = true;

                            if (islandRegion.CustomData == null)
                                islandRegion.CustomData = new Dictionary<string, object>();
                            // Marks the region with a trim offset of 0.0 in CustomData.
                            islandRegion.CustomData[CUSTOM_DATA_TRIM_OFFSET] = 0.0;

                            overhangs.Regions.Add(islandRegion);
                            overhangs.HasOverhangs = true;
                        }
                    }
                }
            }
            catch (Exception) { }
        }
    }
}
