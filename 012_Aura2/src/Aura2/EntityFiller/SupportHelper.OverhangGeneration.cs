/*
 * Finds overhangs by subtracting a grown copy of the previous layer's slice from the current
 * slice, wraps each resulting polygon as an OverhangRegion, and promotes the regions that pass
 * RequiresSupport to supported overhangs stored on both the layer and its LayerOverhangs record.
 * UpdateLayerSupports then walks the layers and removes from every region list whatever lies
 * inside the model contour grown by the XY support distance. It also trims contact regions against
 * the grown previous layer, optionally adds bridge-derived overhangs, and publishes the combined
 * list to SupportOverhangAreas. Geometry moves between point lists, paths and ExPolygons through
 * ClipperUtility conversions, and CopyRegionFromPolygon keeps a region's flags when clipping
 * splits it. The update reads the Overhangs and SupportedOverhangs lists that detection fills, so
 * detection for a layer runs first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.EntityFiller.TreeGeometry;
using Aura2.Geometry;
using TreeFillRule = Aura2.EntityFiller.TreeGeometry.TreeFillRule;
using TreeJoinType = Aura2.EntityFiller.TreeGeometry.TreeJoinType;
using TreeClipOperation = Aura2.EntityFiller.TreeGeometry.TreeClipOperation;

namespace Aura2.EntityFiller
{
    /// <summary>
    /// SupportHelper: 悬挂区域检测与生成
    /// </summary>
    public static partial class SupportHelper
    {
        #region 悬挂检测

        /// <summary>
        /// Keeps the parts of the current slice that are not over the previous slice grown by
        /// resolution times a constant factor, then adds each part to overhangs.Overhangs as a
        /// Candidate. Nothing happens when the current slice is null or empty or the previous slice
        /// is null; an empty previous slice is still processed, so the whole current slice becomes
        /// overhang.
        /// </summary>
        private static void ComputeLayerOverhangs(SupportLayerData currentLayer, SupportLayerData previousLayer, LayerOverhangs overhangs, long resolution, OverhangDetectionConfig config, int layerIndex)
        {
            if (currentLayer?.SliceContourD == null || !currentLayer.SliceContourD.Any() || previousLayer?.SliceContourD == null)
                return;

            var currentPolys = ClipperUtility.ClipperPointsDToPathsD(currentLayer.SliceContourD);

            // 将上一层轮廓向外偏移
            var offsetPolys = ClipperUtility.OffsetPathsD(
                ClipperUtility.ClipperPointsDToPathsD(previousLayer.SliceContourD),
                resolution * ConstantProvider.NumericConstants(15),
                TreeJoinType.Miter,
                ConstantProvider.GetConstant(2),
                false,
                ConstantProvider.GetConstant(194),
                ConstantProvider.GetConstant(195),
                ConstantProvider.NumericConstants(7),
                ConstantProvider.NumericConstants(3),
                ConstantProvider.NumericConstants(7),
                ConstantProvider.GetConstant(18));

            // 悬挂区域 = 当前层轮廓 - 偏移后的上一层轮廓
            var difference = ClipperUtility.BooleanOpPathsD(currentPolys, offsetPolys, TreeClipOperation.Difference, ConstantProvider.GetConstant(2));

            // 转换为悬挂区域
            var diffPolygons = ClipperUtility.RegionsDToExPolygons(
                ClipperUtility.UnionToRegionsD(difference, TreeFillRule.NonZero, ConstantProvider.NumericConstants(7), ConstantProvider.GetConstant(18)));
            // The NonZero union turns the difference into disjoint polygons with holes, and each
            // becomes one candidate; CreateOverhangRegion returns null for an empty contour, a
            // missing bounding box or a too-small area, and those pieces are dropped.
            foreach (var poly in diffPolygons)
            {
                var overhangRegion = CreateOverhangRegion(poly, layerIndex, config, false);
                if (overhangRegion != null)
                {
                    overhangs.Overhangs.Add(overhangRegion);
                }
            }

            // maxAngle starts from a constant and is only ever raised by Math.Max, and it is not
            // reset per region, so each stored MaxOverhangAngle is the largest angle over the
            // points of every supporting region checked so far in this call.
            double maxAngle = ConstantProvider.NumericConstants(7);
            foreach (var region in overhangs.Overhangs)
            {
                // This loop covers every region in overhangs.Overhangs, including any that were
                // already in the list before this call.
                if (!RequiresSupport(region, previousLayer, resolution, config))
                    continue;

                // Only the points of the outer boundary paths are sampled against the previous
                // layer; holes are not visited.
                foreach (var point in region.Boundary.SelectMany(path => path))
                {
                    double angle = CalculateOverhangAngle(point.X, point.Y, previousLayer);
                    maxAngle = Math.Max(maxAngle, angle);
                }

                // 标记为需要支撑的悬挂
                var supportedRegion = new OverhangRegion(region.LayerIndex, region.Boundary, region.Holes, OverhangType.Overhang);
                // The supported copy has type Overhang and takes the candidate's bounding box,
                // significance and line count, but IsTopSurface is forced true whatever the
                // candidate held; the candidate itself stays in Overhangs unchanged.
                supportedRegion.BoundingBoxD = region.BoundingBoxD;
                supportedRegion.IsSignificant = region.IsSignificant;
                supportedRegion.IsTopSurface = true;
                supportedRegion.SupportLineCount = region.SupportLineCount;

                // The same object goes into the layer's OverhangAreas and into SupportedOverhangs,
                // so a change to it shows in both lists until UpdateLayerSupports refills them.
                currentLayer.OverhangAreas.Add(supportedRegion);
                overhangs.SupportedOverhangs.Add(supportedRegion);
                overhangs.HasSupportedOverhangs = true;
                overhangs.MaxOverhangAngle = Math.Max(overhangs.MaxOverhangAngle, maxAngle);
            }
        }

        #endregion

        #region OverhangRegion生成

        /// <summary>
        /// 使用ExPolygon生成OverhangRegion
        /// </summary>
        /// <param name="expolyon">输入多边形</param>
        /// <param name="layerIndex">层索引</param>
        /// <param name="config">悬挂检测配置</param>
        /// <param name="preserveHoles">是否强制保留该区域</param>
        /// <returns>悬挂区域</returns>
        private static OverhangRegion CreateOverhangRegion(ExPolygon expolyon, int layerIndex, OverhangDetectionConfig config, bool preserveHoles)
        {
            // A null or empty contour gives null at once, before any conversion or area work is
            // done.
            if (expolyon?.Contour == null || expolyon.Contour.Count == 0)
                return null;

            // 转换为ScaledPoint格式
            var shapePoints = PointsToScaledPoints(expolyon.Contour);

            // 计算边界框
            var boundingBox = CalculateBoundingBox(shapePoints);
            if (boundingBox == null)
                return null;

            // 计算面积
            double area = CalculatePolygonArea(expolyon.Contour, expolyon.Holes);
            // The area is taken with the holes passed in, so a contour mostly taken up by holes
            // can fall at or under the threshold and be rejected.
            if (area <= ConstantProvider.NumericConstants(7))
                return null;

            // A null Holes list yields an empty hole list, never null, so later code can iterate
            // it without a check.
            var holes = new List<List<List<ScaledPoint>>>();
            if (expolyon.Holes != null)
            {
                foreach (var hole in expolyon.Holes)
                {
                    holes.Add(PointsToScaledPoints(hole));
                }
            }

            var overhangRegion = new OverhangRegion(layerIndex, shapePoints, holes, OverhangType.Candidate);

            overhangRegion.BoundingBoxD = boundingBox;
            // When preserveHoles is true the region is significant whatever its area; otherwise it
            // must reach config.MinOverhangArea scaled by a constant. The same flag sets
            // IsTopSurface, so bridge regions start as significant top surfaces and detection
            // candidates start false on both.
            overhangRegion.IsSignificant = preserveHoles || area >= config.MinOverhangArea * ConstantProvider.NumericConstants(76);
            overhangRegion.IsTopSurface = preserveHoles;

            return overhangRegion;
        }

        #endregion

        #region 层操作

        /// <summary>
        /// 根据悬挂更新各层的支撑区域
        /// </summary>
        /// <param name="supportLayerDatas">支撑层数据</param>
        /// <param name="layerOverhangs">各层悬挂数据</param>
        /// <param name="config">悬挂检测配置</param>
        private static void UpdateLayerSupports(
            List<SupportLayerData> supportLayerDatas,
            LayerOverhangs[] layerOverhangs,
            OverhangDetectionConfig config)
        {
            // The loop follows layerOverhangs; an index past the end of supportLayerDatas gives a
            // null layer, and such layers and null overhang entries are skipped.
            for (int layerIndex = 0; layerIndex < layerOverhangs.Length; layerIndex++)
            {
                var overhangs = layerOverhangs[layerIndex];
                var currentLayer = layerIndex < supportLayerDatas.Count ? supportLayerDatas[layerIndex] : null;

                if (overhangs == null || currentLayer == null)
                    continue;

                // 外扩模型轮廓
                var inflatedContour = InflatePolygons(currentLayer.ModelContour, config);

                // Each list loses whatever lies inside the grown model contour, and a region can
                // split into several pieces or vanish; contact regions first lose the parts
                // resting on the grown previous layer.
                var overhangRegionsList = ClipRegionsToPolygons(overhangs.Overhangs, inflatedContour);
                var supportedRegions = ClipRegionsToPolygons(overhangs.SupportedOverhangs, inflatedContour);
                var contactRegions = ClipRegionsToPolygons(
                    ClipRegionsToLayer(supportLayerDatas, layerIndex, overhangs.ContactRegions), inflatedContour);

                // Clearing and refilling keeps the same list objects; afterwards the layer lists
                // and the overhang lists hold the same region instances.
                overhangs.SupportedOverhangs.Clear();
                overhangs.SupportedOverhangs.AddRange(supportedRegions);
                currentLayer.OverhangAreas.Clear();
                currentLayer.OverhangAreas.AddRange(supportedRegions);
                overhangs.ContactRegions.Clear();
                overhangs.ContactRegions.AddRange(contactRegions);
                currentLayer.ContactAreas.Clear();
                currentLayer.ContactAreas.AddRange(contactRegions);

                // With both flags set, the candidate list is replaced by the clipped supported
                // regions; with SupportOverhangs off the list is never published, so the swap
                // would make no difference.
                if (config.UseSupportedOverhangsOnly && config.SupportOverhangs)
                {
                    overhangRegionsList = supportedRegions.Where(HasPoints).ToList();
                }

                overhangs.SupportRegions.Clear();
                // SupportRegions is built in a fixed order: overhang regions, then bridge regions,
                // then contact regions.
                if (config.SupportOverhangs)
                {
                    overhangs.SupportRegions.AddRange(overhangRegionsList.Where(HasPoints));
                }

                // 处理桥接风格的接触区域
                overhangs.BridgeRegions.Clear();
                // Layer 0 has no layer below, so it never gets bridge regions; for other layers
                // they are published even when SupportOverhangs is off.
                if (config.UseBridgeStyleContactAreas && layerIndex > 0)
                {
                    overhangs.BridgeRegions.AddRange(ComputeOverhangDifference(
                        currentLayer, supportLayerDatas[layerIndex - 1], inflatedContour, layerIndex, config));
                    overhangs.SupportRegions.AddRange(overhangs.BridgeRegions);
                }

                if (config.SupportOverhangs)
                {
                    overhangs.SupportRegions.AddRange(contactRegions.Where(HasPoints));
                }

                // 最终发布
                currentLayer.SupportOverhangAreas.Clear();
                // SupportOverhangAreas receives the same objects that SupportRegions holds.
                currentLayer.SupportOverhangAreas.AddRange(overhangs.SupportRegions);
            }
        }

        /// <summary>
        /// 去除区域中位于上一层（外扩后）轮廓之上的部分
        /// </summary>
        private static List<OverhangRegion> ClipRegionsToLayer(
            IReadOnlyList<SupportLayerData> layers,
            int layerIndex,
            IEnumerable<OverhangRegion> regions)
        {
            // A null region sequence counts as empty, and layer 0 returns the non-empty regions
            // unclipped because there is nothing below it.
            var validRegions = (regions ?? Enumerable.Empty<OverhangRegion>()).Where(HasPoints).ToList();
            if (layerIndex == 0)
                return validRegions;

            // An index out of range or a previous layer with no slice returns an empty list,
            // dropping every region rather than passing them through.
            if (layerIndex < 0 || layerIndex >= layers.Count || layers[layerIndex - 1]?.SliceContourD == null)
                return new List<OverhangRegion>();

            // The previous slice is grown by a fixed constant with miter joins, and is built once
            // for all the regions.
            var previousContour = ClipperUtility.OffsetExPolygons(
                ClipperUtility.PointsDToExPolygons(layers[layerIndex - 1].SliceContourD),
                ConstantProvider.NumericConstants(204),
                TreeJoinType.Miter,
                ConstantProvider.NumericConstants(17));

            var result = new List<OverhangRegion>();
            foreach (var region in validRegions)
            {
                // Each region is clipped on its own so that every piece it leaves can carry that
                // region's flags through CopyRegionFromPolygon.
                var regionPaths = GetRegionPaths(region);
                var clipped = ClipperUtility.BooleanOpExPolygons(
                    ClipperUtility.PointsDToExPolygons(new List<List<List<ScaledPoint>>> { regionPaths }),
                    previousContour,
                    TreeClipOperation.Difference);

                // Regions lying wholly on the grown previous layer clip to nothing and are
                // skipped; whatever geometry clipping leaves is kept.
                if (clipped.Count == 0)
                    continue;

                foreach (var polygon in clipped)
                {
                    result.Add(CopyRegionFromPolygon(region, polygon));
                }
            }

            return result;
        }

        /// <summary>
        /// 按配置的距离外扩多边形
        /// </summary>
        private static List<List<List<ScaledPoint>>> InflatePolygons(List<List<List<ScaledPoint>>> polygons, OverhangDetectionConfig config)
        {
            // Null or empty input gives a new empty list, which ClipRegionsToPolygons treats as
            // nothing to subtract.
            if (polygons == null || polygons.Count == 0)
                return new List<List<List<ScaledPoint>>>();

            return ClipperUtility.ExPolygonsToPointsD(
                ClipperUtility.OffsetExPolygons(
                    ClipperUtility.PointsDToExPolygons(polygons),
                    config.SupportXyDistance,
                    TreeJoinType.Miter,
                    ConstantProvider.NumericConstants(3)));
        }

        /// <summary>
        /// 计算桥接区域内当前层相对上一层的悬挂
        /// </summary>
        private static List<OverhangRegion> ComputeOverhangDifference(
            SupportLayerData currentLayer,
            SupportLayerData previousLayer,
            List<List<List<ScaledPoint>>> excludedPolygons,
            int layerIndex,
            OverhangDetectionConfig config)
        {
            // Returns empty unless both slices exist and the current layer has at least one bridge
            // area.
            if (currentLayer?.SliceContourD == null || previousLayer?.SliceContourD == null
                || currentLayer.BridgeAreas == null || currentLayer.BridgeAreas.Count == 0)
                return new List<OverhangRegion>();

            // 转换为路径格式
            var currentPolys = ClipperUtility.ClipperPointsDToPathsD(currentLayer.SliceContourD);
            var previousPolys = ClipperUtility.ClipperPointsDToPathsD(previousLayer.SliceContourD);
            var bridgePolys = ClipperUtility.ClipperPointsDToPathsD(currentLayer.BridgeAreas);

            // 悬挂区域 = (当前层轮廓 - 上一层轮廓) ∩ 桥接区域
            var overhangAreas = ClipperUtility.BooleanOpPathsD(
                ClipperUtility.BooleanOpPathsD(currentPolys, previousPolys, TreeClipOperation.Difference, ConstantProvider.GetConstant(2)),
                bridgePolys,
                TreeClipOperation.Intersection,
                ConstantProvider.GetConstant(2));

            // An empty intersection returns at once, skipping the union, offset and later clips.
            if (overhangAreas.Count == 0)
                return new List<OverhangRegion>();

            // The raw bridge overhang is unioned first so the offset grows merged shapes, then
            // grown by config.BridgeExpansion.
            overhangAreas = ClipperUtility.OffsetPathsD(
                ClipperUtility.UnionPathsD(overhangAreas, TreeFillRule.NonZero, ConstantProvider.NumericConstants(7), ConstantProvider.GetConstant(18)),
                config.BridgeExpansion,
                TreeJoinType.Miter,
                ConstantProvider.GetConstant(2),
                false,
                ConstantProvider.GetConstant(194),
                ConstantProvider.GetConstant(195),
                ConstantProvider.NumericConstants(7),
                ConstantProvider.NumericConstants(3),
                ConstantProvider.NumericConstants(7),
                ConstantProvider.GetConstant(18));

            // Subtracting the previous slice again removes whatever the growth pushed onto it, so
            // the widened area stays only where the layer below has no material.
            overhangAreas = ClipperUtility.BooleanOpPathsD(overhangAreas, previousPolys, TreeClipOperation.Difference, ConstantProvider.GetConstant(2));

            // The caller passes the inflated model contour here, so bridge support keeps the XY
            // gap around the model; an empty list skips the clip.
            if (excludedPolygons.Count > 0)
            {
                overhangAreas = ClipperUtility.BooleanOpPathsD(
                    overhangAreas,
                    ClipperUtility.ClipperPointsDToPathsD(excludedPolygons),
                    TreeClipOperation.Difference,
                    ConstantProvider.GetConstant(2));
            }

            var result = new List<OverhangRegion>();
            var polygons = ClipperUtility.RegionsDToExPolygons(
                ClipperUtility.UnionToRegionsD(overhangAreas, TreeFillRule.NonZero, ConstantProvider.NumericConstants(7), ConstantProvider.GetConstant(18)));
            foreach (var poly in polygons)
            {
                // Passing true marks every bridge region significant and top surface, though the
                // area threshold in CreateOverhangRegion still drops tiny pieces.
                var overhangRegion = CreateOverhangRegion(poly, layerIndex, config, true);
                if (overhangRegion != null)
                {
                    result.Add(overhangRegion);
                }
            }

            return result;
        }

        /// <summary>
        /// 从区域中去除给定多边形覆盖的部分
        /// </summary>
        private static List<OverhangRegion> ClipRegionsToPolygons(
            IEnumerable<OverhangRegion> regions,
            List<List<List<ScaledPoint>>> polygons)
        {
            // With nothing to subtract, the original objects are returned, filtered to those with
            // points, not copies; in every other case each result is a fresh copy.
            if (polygons == null || polygons.Count == 0)
                return (regions ?? Enumerable.Empty<OverhangRegion>()).Where(HasPoints).ToList();

            var result = new List<OverhangRegion>();
            foreach (var region in regions ?? Enumerable.Empty<OverhangRegion>())
            {
                if (!HasPoints(region))
                    continue;

                var regionPaths = new List<List<List<ScaledPoint>>>();
                regionPaths.Add(GetRegionPaths(region));

                // The excluded polygons are converted again for every region.
                var clipped = ClipperUtility.BooleanOpExPolygons(
                    ClipperUtility.PointsDToExPolygons(regionPaths),
                    ClipperUtility.PointsDToExPolygons(polygons),
                    TreeClipOperation.Difference);
                // A region that is fully covered adds nothing, and one split in two adds two
                // regions with the same flags.
                foreach (var polygon in clipped)
                {
                    result.Add(CopyRegionFromPolygon(region, polygon));
                }
            }

            return result;
        }

        #endregion

        #region Utility

        /// <summary>
        /// Builds a new region from a clipped polygon that keeps the layer index, type, flags and
        /// priority of its source. Metadata gets a new dictionary holding the same values, so
        /// adding keys to one does not affect the other; BoundingBoxD and SupportLineCount are not
        /// set here.
        /// </summary>
        private static OverhangRegion CopyRegionFromPolygon(OverhangRegion source, ExPolygon polygon)
        {
            var boundary = PointsToScaledPoints(polygon.Contour);
            var holes = new List<List<List<ScaledPoint>>>();
            if (polygon.Holes != null)
            {
                foreach (var hole in polygon.Holes)
                {
                    holes.Add(PointsToScaledPoints(hole));
                }
            }

            var region = new OverhangRegion(source.LayerIndex, boundary, holes, source.Type);
            region.IsSignificant = source.IsSignificant;
            region.IsTopSurface = source.IsTopSurface;
            region.IsHighPriority = source.IsHighPriority;
            region.IsForward = source.IsForward;
            region.Priority = source.Priority;
            region.Metadata = source.Metadata == null
                ? new Dictionary<string, object>()
                : new Dictionary<string, object>(source.Metadata);
            return region;
        }

        /// <summary>
        /// True only for a non-null region whose Boundary holds at least one path; a boundary
        /// holding only empty paths still counts.
        /// </summary>
        private static bool HasPoints(OverhangRegion region)
        {
            if (region?.Boundary != null)
                return region.Boundary.Any();
            return false;
        }

        private static List<List<List<ScaledPoint>>> ToPolygonList(ClosedRegionsD regions)
        {
            return ClipperUtility.ExPolygonsToPointsD(ClipperUtility.RegionsDToExPolygons(regions));
        }

        private static PathsD ToPaths(ExPolygons polygons)
        {
            return ClipperUtility.PathsToPathsD(ClipperUtility.ExPolygonsToPaths(polygons));
        }

        /// <summary>
        /// The NonZero union merges overlapping or nested paths into disjoint polygons with holes
        /// before the conversion to ExPolygons.
        /// </summary>
        private static ExPolygons ToExPolygons(PathsD paths)
        {
            return ClipperUtility.RegionsDToExPolygons(
                ClipperUtility.UnionToRegionsD(paths, TreeFillRule.NonZero, ConstantProvider.NumericConstants(7), ConstantProvider.GetConstant(18)));
        }

        #endregion
    }
}
