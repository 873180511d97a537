using Aura2.EntityFiller.TreeGeometry;
using Aura2.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Aura2.EntityFiller
{
    public static partial class SupportHelper
    {
        /// <summary>
        /// Lays a rotated square grid, with a spacing taken from the support point size, over the
        /// bounding box of all forbidden layer points. It returns the grid points that fall inside
        /// that box, or an empty list when there are no forbidden points.
        /// </summary>
        private static List<ScaledPoint> BuildSupportPoints(
            List<SupportLayerData> forbiddenLayers,
            TreeSupportConfig cfg,
            CancellationToken ct)
        {
            // 1) Collect forbidden points
            var forbidden = new List<ScaledPoint>();
            foreach (var fl in forbiddenLayers)
            {
                // Cancellation is checked at every nesting level, because one layer can hold many
                // polylines.
                ct.ThrowIfCancellationRequested();
                var polyForbidden = Polygonizer.GetPolylineFromLayerData(fl);
                foreach (var polyset in polyForbidden)
                {
                    ct.ThrowIfCancellationRequested();
                    foreach (var poly in polyset)
                    {
                        ct.ThrowIfCancellationRequested();
                        forbidden.AddRange(poly);
                    }
                }
            }

            // Min and Max throw on an empty sequence, so a layer set with no forbidden points
            // returns before the bounding box is built.
            if (!forbidden.Any())
                return new List<ScaledPoint>();

            // 2) Compute global AABB for forbidden points:
            long minX = forbidden.Min(p => p.X),
                 maxX = forbidden.Max(p => p.X),
                 minY = forbidden.Min(p => p.Y),
                 maxY = forbidden.Max(p => p.Y);
            var bbForbidden = new BoundingBox2D(minX, minY, maxX, maxY);

            var result = new List<ScaledPoint>();

            // 3) The grid is rotated around the center of the bounding box.
            double angle = Math.Atan2(1, 7);
            // The grid rows run at a slope of 1/7, about 8.13 degrees, rather than along the X and
            // Y axes.
            double s = Math.Sin(angle), c = Math.Cos(angle);

            // step between grid points
            long stepScaled = Math.Max(
                ScalingConverter.MillimetersToScaledUnits(cfg.SupportPointRadiusMM),
                ScalingConverter.MillimetersToScaledUnits(cfg.SupportPointDiameterMM / 2.0));

            // center of that forbidden bounding box
            var center = bbForbidden.Center;

            // half extents of rotated rectangle
            var size = new Point2D(bbForbidden.Width, bbForbidden.Height);
            // The half extents cover the axis-aligned box after rotating it by the grid angle, so
            // the rotated grid still reaches every corner. For example, a 100 by 50 box with c ≈
            // 0.990 and s ≈ 0.141 gives half extents of about (99 + 7.1) / 2 ≈ 53 and (14.1 +
            // 49.5) / 2 ≈ 31.
            var halfExtents = new Point2D(
                (long)((size.X * Math.Abs(c) + size.Y * Math.Abs(s)) / 2.0),
                (long)((size.X * Math.Abs(s) + size.Y * Math.Abs(c)) / 2.0));

            // 4) Step through the rotated rectangle, rotate each point back, offset by center
            //    and keep it only if it lies inside the forbidden bounding box.
            for (long u = -halfExtents.X; u < halfExtents.X; u += stepScaled)
            {
                ct.ThrowIfCancellationRequested();

                // Both loops only advance when stepScaled is positive, so the configured radius or
                // diameter must give a non-zero step.
                for (long v = -halfExtents.Y; v < halfExtents.Y; v += stepScaled)
                {
                    ct.ThrowIfCancellationRequested();

                    // This rotates the grid coordinate (u, v) by the grid angle into layer space,
                    // relative to the box centre.
                    long ux = (long)(u * c - v * s);
                    long uy = (long)(u * s + v * c);

                    var candidate = new Point2D(ux + center.X, uy + center.Y);
                    // The rotated rectangle pokes out past the box at its corners, so points that
                    // land outside the forbidden box are dropped.
                    if (!bbForbidden.Contains(candidate))
                        continue;

                    // Support points are placed in the layer plane, so Z is always zero.
                    result.Add(new ScaledPoint(ux + center.X, uy + center.Y, 0));
                }
            }

            return result;
        }

        /// <summary>
        /// Inflates <paramref name="shape"/> by <paramref name="offsetUM"/>, cuts away the areas of
        /// <paramref name="forbiddenIslands"/> and returns the remaining contours.
        /// If nothing is left, or the carved perimeter stays below one sixteenth of the original one,
        /// the original <paramref name="shape"/> is returned.
        /// </summary>
        public static List<List<ScaledPoint>> SafeOffsetInc1(
            List<List<ScaledPoint>>? shape,
            long offsetUM,
            List<List<List<ScaledPoint>>>? forbiddenIslands,
            long minFeatureSize,
            int layerIndex)
        {
            // Null input is returned as null, and an empty list as the same empty list, so callers
            // can get null back.
            if (shape == null || !shape.Any())
                return shape;

            // 1) Convert all input shapes into a PathsD
            PathsD aura2UnclippedValue = shape.GetClipperD();

            // 2) Inflate that entire path set by offsetUM
            PathsD inflated = InflatePaths(aura2UnclippedValue, offsetUM * 100);

            // If we got no pieces at all, fall back
            if (inflated.Count == 0)
                return shape;

            // 3) If the caller passed no holes, we're done, return the inflated result
            if (forbiddenIslands == null || !forbiddenIslands.Any())
                return new List<List<ScaledPoint>>(inflated.GetClipperResult());

            // 4) Convert all hole polygons into one PathsD
            PathsD islands = forbiddenIslands.GetClipperD();

            // 5) Subtract the holes from the inflated shape set and clean the result
            PathsD common = inflated.Clip(
                    islands,
                    TreeClipOperation.Difference,
                    TreeFillRule.NonZero,
                    0.0,
                    ClosedRegionsD.PathComposeAndClosePrecision)
                .Clean();

            // When the islands swallow the whole inflated shape, the caller gets the original
            // shape instead of nothing.
            if (common.Count == 0)
                return shape;

            // 6) Check perimeters:
            double perimeterOld = aura2UnclippedValue.Perimeter() * 100;
            double perimeterNew = common.Perimeter() * 100;

            // Both perimeters carry the same factor of 100, so the test compares raw perimeters.
            // The carved result is kept only when its perimeter is at least one sixteenth of the
            // uncarved one. Otherwise the original shape is returned.
            if (perimeterNew * 16f < perimeterOld)
                return shape;

            return new List<List<ScaledPoint>>(common.GetClipperResult());
        }

        /// <summary>
        /// Unions <paramref name="a"/> into regions, offsets every region by <paramref name="offsetScaled"/>
        /// and returns the closed, merged result. Returns an empty PathsD for null or empty input.
        /// </summary>
        private static PathsD InflatePaths(
            PathsD? a,
            double offsetScaled)
        {
            // 1) Prepare empty PathsD
            PathsD inflatedResult = new PathsD(PathKind.Closed, 0);

            // 2) Bail out early if incoming path is empty
            if (a == null || a.Count == 0)
                return inflatedResult;

            // 3) Offset each region and collect the resulting paths
            foreach (var region in a.Union(
                         TreeFillRule.NonZero,
                         0.0,
                         ClosedRegionsD.PathComposeAndClosePrecision))
            {
                // Each unioned region is offset on its own, and the overlapping results are merged
                // into closed regions afterwards.
                foreach (var pd in region.ToPaths().Offset(offsetScaled, TreeJoinType.Round))
                    inflatedResult.Add(pd.GetClipperPath());
            }

            // 4) Merge the collected paths into closed regions
            return inflatedResult.MakeClosedRegionsClosed(
                TreeFillRule.NonZero,
                0.0,
                ClosedRegionsD.PathComposeAndClosePrecision);
        }

        /// <summary>
        /// Splits the support shape into the part that touches the forbidden regions (grown by the
        /// model contact offset) and the remaining free part.
        /// </summary>
        internal static LayerPair ComputeSupportShapes(
            List<List<ScaledPoint>> slicedSupport,
            List<List<List<ScaledPoint>>> forbidden,
            TreeSupportConfig? cfg,
            bool useConvexHull)
        {
            var uncleaned = WrapShapeAsLayers(slicedSupport);

            // Each early return puts the whole unioned support into the first slot of the pair and
            // leaves the second slot empty. This happens when separation is off, a convex hull is
            // used, or the support is too small to split.
            if (cfg == null
             || !cfg.SeparateModelContact
             || useConvexHull
             || uncleaned.Sum(a => ComputeRegionArea(a)) <= ClipperHelper.QUANTITYSUPMINSIZE)
                return new LayerPair(uncleaned, new List<List<List<ScaledPoint>>>());

            // Area of the support that overlaps the forbidden regions
            var contact = IntersectShapeRegions(uncleaned, forbidden);

            // The offset is skipped when nothing touches the forbidden regions, and the contact
            // zone stays empty.
            var contactZone = contact.Count == 0
                ? new List<List<List<ScaledPoint>>>()
                : ClipperHelper.OffsetShapes(contact, ScalingConverter.MillimetersToScaledUnits(cfg.ModelContactOffsetMM));

            // Subtracting the grown contact zone, rather than the raw overlap, leaves a gap of the
            // model contact offset between the two parts.
            var remainder = ClipperHelper.SubtractShapes(uncleaned, contactZone, 0, true);

            // When the free part would be too small, the split is abandoned and the whole support
            // stays as the first part.
            if (remainder.Sum(a => ComputeRegionArea(a)) <= ClipperHelper.QUANTITYSUPMINSIZE)
                return new LayerPair(uncleaned, new List<List<List<ScaledPoint>>>());

            // Both parts are unioned again, so pieces that the subtraction left touching come back
            // as single regions.
            return new LayerPair(UnionShapeRegions(contactZone), UnionShapeRegions(remainder));
        }

        /// <summary>
        /// Intersects all shapes of <paramref name="aura2ListSegmentsOuter"/> with <paramref name="forbiddenInnerIslands"/>.
        /// Returns an empty list if either side is empty.
        /// </summary>
        private static List<List<List<ScaledPoint>>> IntersectShapeRegions(
            IEnumerable<List<List<ScaledPoint>>>? aura2ListSegmentsOuter,
            IEnumerable<List<List<ScaledPoint>>>? forbiddenInnerIslands)
        {
            // 1) Convert everything into PathsD
            PathsD aura2ListPointsFinalPaths                   = (aura2ListSegmentsOuter   ?? Enumerable.Empty<List<List<ScaledPoint>>>()).GetClipperD();
            // A null input on either side counts as empty, and the method then returns an empty
            // list.
            PathsD forbiddenInnerIslandsPathsD    = (forbiddenInnerIslands ?? Enumerable.Empty<List<List<ScaledPoint>>>()).GetClipperD();

            // 2) If either side is empty, return empty.
            if (aura2ListPointsFinalPaths.Count == 0 || forbiddenInnerIslandsPathsD.Count == 0)
                return new List<List<List<ScaledPoint>>>();

            // 3) Intersect both sides and union the result into regions.
            ClosedRegionsD uncleaned = aura2ListPointsFinalPaths.Clip(
                    forbiddenInnerIslandsPathsD,
                    TreeClipOperation.Intersection,
                    TreeFillRule.NonZero,
                    0.0,
                    ClosedRegionsD.PathComposeAndClosePrecision)
                .Union(
                    TreeFillRule.NonZero,
                    0.0,
                    ClosedRegionsD.PathComposeAndClosePrecision);

            // 4) Return pieces.
            return uncleaned.Select(kvp => kvp.GetClipperResult())
                            .ToList();
        }

        /// <summary>
        /// Unions all given shapes and returns the resulting regions.
        /// </summary>
        private static List<List<List<ScaledPoint>>> UnionShapeRegions(
            IEnumerable<List<List<ScaledPoint>>>? aura2ListSegmentsOuter)
        {
            // 1) Convert everything into PathsD and union it into regions
            ClosedRegionsD uncleaned = (aura2ListSegmentsOuter ?? Enumerable.Empty<List<List<ScaledPoint>>>())
                .GetClipperD()
                .Union(
                    TreeFillRule.NonZero,
                    0.0,
                    ClosedRegionsD.PathComposeAndClosePrecision);

            // 2) Return the regions.
            return uncleaned.Select(kvp => kvp.GetClipperResult())
                            .ToList();
        }

        /// <summary>
        /// Unions a single shape into regions; returns an empty list for null input.
        /// </summary>
        private static List<List<List<ScaledPoint>>> WrapShapeAsLayers(
            List<List<ScaledPoint>>? shape)
        {
            // A single shape is wrapped so it goes through the same union, which splits it into
            // its separate regions.
            if (shape != null)
                return UnionShapeRegions(new[] { shape });

            return new List<List<List<ScaledPoint>>>();
        }

        private static List<SupportNode> BuildSupportNodes(
            List<SupportLayerData> lowerLayers,
            SupportLayerData currentLayer,
            double height,
            List<OverhangRegion> overhangs,
            List<ScaledPoint> contactPoints,
            TreeSupportConfig cfg,
            int layerIndex)
        {
            // This overload cannot be cancelled, because it passes CancellationToken.None.
            return BuildSupportNodes(lowerLayers, currentLayer, height, overhangs, contactPoints, cfg, layerIndex, CancellationToken.None);
        }

        /// <summary>
        /// Unions the support shapes and removes from them the layer's own shapes grown by the
        /// configured clearance.
        /// </summary>
        internal static List<List<List<ScaledPoint>>> ExpandSupportShapes(
            IEnumerable<List<List<ScaledPoint>>>? shapes,
            SupportLayerData? layer,
            TreeSupportConfig? cfg,
            bool skipExpansion)
        {
            var result = UnionShapeRegions(shapes ?? Enumerable.Empty<List<List<ScaledPoint>>>());
            // With skipExpansion set or no config, the shapes are unioned but nothing is cut away.
            if (result.Count == 0 || skipExpansion || cfg == null)
                return result;

            var layerShapes = layer != null ? layer.GetShapes() : null;
            if (layerShapes == null || layerShapes.Count == 0)
                return result;

            // Only half of the clearance is applied as the offset, and negative values are clamped
            // to zero. For example, 0.4 mm becomes a 0.2 mm offset.
            long clearance = ScalingConverter.MillimetersToScaledUnits(Math.Max(0.0, cfg.LayerClearanceMM) * 0.5);
            var expanded = clearance > 0
                ? ClipperHelper.OffsetShapes(layerShapes, clearance)
                : UnionShapeRegions(layerShapes);

            // When the grown layer shapes vanish, the unioned support is returned unchanged.
            if (expanded.Count == 0)
                return result;

            return ClipperHelper.SubtractShapes(result, expanded, 0, true);
        }
    }
}
