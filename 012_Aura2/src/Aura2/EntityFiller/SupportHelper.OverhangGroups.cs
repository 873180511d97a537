/*
 * Analyses support overhangs slice by slice. It offsets, intersects and measures outlines to
 * decide whether a region is covered or reachable from the layer below. It groups support-needing
 * regions across layers, strips over-limit groups, and sums up the results.
 * ClassifyOverhangRegions marks unreachable regions using AnyPointInside and MaxDistanceToBoundary
 * against offset copies of the lower layer's model. ProcessDetectionGroups builds groups through
 * BuildSupportGroups and FindOrCreateGroup, marks the regions of groups that exceed the limit, and
 * then deletes every marked region from each slice. A region marked by ClassifyOverhangRegions is
 * therefore also dropped if it is still marked when that final removal runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.EntityFiller.TreeGeometry;
using Aura2.Geometry;

namespace Aura2.EntityFiller
{
    /// <summary>
    /// 支撑处理工具类
    /// </summary>
    public static partial class SupportHelper
    {
        /// <summary>
        /// 判断偏移后的轮廓是否与任一切片相交
        /// </summary>
        private static bool HasOverlapAfterOffset(List<List<ScaledPoint>> prevContour,
                                               List<List<List<ScaledPoint>>> slices,
                                               double scaleValue)
        {
            // Missing or empty input on either side counts as no overlap rather than an error.
            if (prevContour == null || prevContour.Count == 0 || slices == null || slices.Count == 0)
                return false;

            // 缩放当前层轮廓
            var scaled = scaleValue > 0
                ? new List<List<ScaledPoint>>(Mgd(prevContour, scaleValue, TreeJoinType.Round, 0.0, 0.252, 0.0, 1800).BuildPath())
                : prevContour;

            if (scaled == null || scaled.Count == 0)
                return false;

            // 检查是否存在相交
            return slices.Any(lower => PathsIntersect(scaled, lower));
        }

        /// <summary>
        /// 判断两个轮廓是否相交
        /// </summary>
        private static bool PathsIntersect(List<List<ScaledPoint>> contourA, List<List<ScaledPoint>> contourB)
        {
            if (contourA == null ||
                contourA.Count == 0 ||
                contourB == null ||
                contourB.Count == 0)
            {
                return false;
            }


            // Each contour list is wrapped as a single-entry collection so the shared extension
            // can turn it into clipper paths.
            PathsD pathsA = new List<List<List<ScaledPoint>>> { contourA }.WithPolyTreeExtensionToClipperPaths();
            PathsD pathsB = new List<List<List<ScaledPoint>>> { contourB }.WithPolyTreeExtensionToClipperPaths();
            // The overlap is computed as an actual intersection under the NonZero fill rule, so a
            // shape that comes back empty means no overlap.
            var intersection = DoClipDiff(pathsA, pathsB, TreeClipOperation.Intersection, TreeFillRule.NonZero, 0.0, 1800);

            // 交集后不为空则表示相交
            return intersection.Count > 0;
        }

        /// <summary>
        /// 计算边界框尺寸
        /// </summary>
        private static BoundingBox2D ComputeBoundingBox(ExPolygons overhangAreas)
        {
            // Returns null when nothing is measurable; callers must handle that, as
            // IsRegionCoveredBySupport does by skipping its size shortcut.
            if (overhangAreas == null || overhangAreas.Count == 0)
                return null;

            var expolygonPoints = new List<List<ScaledPoint>>();
            foreach (var expolygon in overhangAreas)
            {
                // Only outer contours are collected, which is enough for a bounding box because
                // holes lie inside them.
                if (expolygon?.Contour != null && expolygon.Contour.Count > 0)
                {
                    expolygonPoints.Add(expolygon.Contour);
                }
            }

            if (expolygonPoints.Count <= 0)
                return null;

            // 使用现有的边界框计算方法
            return expolygonPoints.GetBoundingBox();
        }


        /// <summary>
        /// 获取区域距离模型高度
        /// </summary>
        private static double GetStoredOverhangDistance(OverhangRegion overhangRegion)
        {
            if (overhangRegion?.Props != null &&
               overhangRegion.Props.TryGetValue(SupportAttribute.AuraOverhangDis, out var value))
                return Convert.ToDouble(value);
            return 0.0;
        }

        /// <summary>
        /// 计算层高补偿
        /// </summary>
        private static double ComputeLayerHeightDelta(List<SupportLayerData> overhangSlices, int layerIndex)
        {
            // A stored positive compensation overrides the value derived from layer heights.
            double baseHeight = overhangSlices[layerIndex].SupportHeightCompensation;

            if (baseHeight > 0) return baseHeight;

            // 默认计算
            if (layerIndex > 0)
            {
                // LayerIndex is handled as a height in micrometers here: the gap to the previous
                // entry is converted to millimetres and clamped at zero, so an out-of-order list
                // gives 0 rather than a negative delta. layerIndex must be a valid index into
                // overhangSlices.
                return Math.Max(0.0, OmlUtils.MicrometerToMM(overhangSlices[layerIndex].LayerIndex - overhangSlices[layerIndex - 1].LayerIndex));
            }
            // The first entry has no predecessor, so its own height from zero is used.
            return Math.Max(0.0, OmlUtils.MicrometerToMM(overhangSlices[layerIndex].LayerIndex));
        }
        
        /// <summary>
        /// 判断悬挂区域是否被支撑覆盖
        /// </summary>
        private static bool IsRegionCoveredBySupport(ExPolygons overhangAreas, ExPolygons layerModelArea, ExPolygons transModelArea, OverhangDetectionConfig config)
        {
            // With no model area on the layer nothing can cover the region, even if the size
            // shortcut below would have applied.
            if (layerModelArea == null || layerModelArea.Count == 0) return false;
            var layerModeRect = ComputeBoundingBox(overhangAreas);
            var transRect = ComputeBoundingBox(transModelArea);
            //范围差异较大时直接判定
            if (layerModeRect != null && transRect != null)
            {
                // The 2 mm tolerance is converted into the micrometer units used by the bounding
                // boxes.
                double tolerance = OmlUtils.MMToMicrometer(2.0);
                // Both width and depth must exceed the transformed area's by more than the
                // tolerance; if only one dimension does, the overlap test below decides.
                if (layerModeRect.Width - transRect.Width > tolerance && layerModeRect.Depth - transRect.Depth > tolerance)
                    return true;
            }
            // Past the shortcut, the region counts as covered when the grown layer area
            // overlaps the overhang.
            var expandLayerArea = DoOffsetSimple(layerModelArea, OUTWARD_OFFSET_MULTIPLIER * config.OverhangLength, TreeJoinType.Square, 0.252);
            return DoClipDiff(expandLayerArea, overhangAreas, TreeClipOperation.Intersection).Count > 0;
        }

        /// <summary>
        /// 标记当前层中无法到达的悬挂区域
        /// </summary>
        private static void ClassifyOverhangRegions(SupportLayerData layer, SupportLayerData lowerLayer, LayerOverhangs support, long delOffset, OverhangDetectionConfig config, int layerIndex)
        {
            try
            {
                // Integer division, so an OverhangOffset below 12 gives a zero shrink.
                long Offset = config.OverhangOffset / 12;
                var model = SliceHelper.GetLTransExLayerModelByIndex(lowerLayer);
                // A lower layer with no model becomes an empty one, so every later containment
                // test fails instead of throwing.
                if (model == null)
                    model = new List<List<List<ScaledPoint>>>();
                var exModel = model.ConvertExPolygons();
                // newModel is the lower model shrunk inward by Offset and delModel is the same
                // model grown by delOffset, both converted to millimetres for the offset call.
                var newModel = DoOffsetSimple(exModel, -(float)OmlUtils.MicrometerToMM(Offset), TreeJoinType.Square, 0.252);
                var delModel = DoOffsetSimple(exModel, (float)OmlUtils.MicrometerToMM(delOffset), TreeJoinType.Square, 0.252);

                foreach (var overhang in support.RegionList)
                {
                    // Regions already flagged IsInsideTarget keep their state and get no transfer
                    // distance recorded.
                    if (!overhang.IsInsideTarget)
                    {
                        bool overhangValid = true;
                        //设置悬挂点是否存在
                        if (AnyPointInside(overhang.Points, newModel))
                        {
                            overhangValid = false;
                        }
                        else
                        {
                            double transDis = MaxDistanceToBoundary(overhang.Points, delModel, newModel);
                            // Any distance above EPSILON_POS marks the region as unreachable;
                            // zero, when the region lies wholly inside delModel, keeps it.
                            if (transDis > EPSILON_POS)
                            {
                                overhangValid = false;
                            }
                            overhang.SetTransDis(transDis);
                        }
                        //标记悬挂是否需要支撑
                        if (!overhangValid)
                        {
                            overhang.MarkForRemoval(OverhangType.UnreachableArea, true);
                            support.HasUnreachableRegion = true;
                            //设置高度
                            support.LinkedReachableHeight = Math.Max(support.LinkedReachableHeight, overhang.MinTargetDistance);
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 判断是否存在完全位于目标场外的悬挂轮廓
        /// </summary>
        private static bool AnyPointInside(List<List<ScaledPoint>> overhangPoints, ExPolygons targetField)
        {
            try
            {
                if (overhangPoints == null || !overhangPoints.Any())
                    return false;

                var paths = targetField.BuildPath();

                // 查找悬垂点是否在目标场外
                foreach (var contour in overhangPoints)
                {
                    // Null or empty contours neither count as outside nor stop the scan.
                    if (contour == null || !contour.Any()) continue;
                    bool outside = true;
                    foreach (var point in contour)
                    {
                        // Only vertices are tested, so a contour whose edges cross the field while
                        // all its vertices lie outside still counts as outside.
                        if (paths.ContainsPoint(ScaledPoint.WithScaleExtension(point, 0, 0), TreeFillRule.NonZero))
                        {
                            outside = false;
                            break;
                        }
                    }
                    if (outside)
                        return true;
                }

                return false;
            }
            catch
            {
                // A failure reports no outside contour, which leads the caller on to the distance
                // check.
                return false;
            }
        }

        /// <summary>
        /// 计算悬挂区域到目标场的最大距离
        /// </summary>
        private static double MaxDistanceToBoundary(List<List<ScaledPoint>> overhangPoints, ExPolygons targetField, ExPolygons innerField)
        {
            try
            {
                // The overhang contours are rebuilt into ExPolygons so that both operands of the
                // difference have the same form.
                var overhangArea = new List<List<List<ScaledPoint>>> { overhangPoints }.ConvertExPolygons().BuildPath().ToExPolygons();
                var target = targetField.BuildPath().ToExPolygons();
                var outside = DoClipDiff(overhangArea, target, TreeClipOperation.Difference);
                // An empty difference means the region lies wholly within targetField, hence
                // distance 0.
                if (outside.Count == 0)
                    return 0;

                double maxDist = 0;

                // 计算目标场外部分各点的距离
                foreach (var expolygon in outside)
                {
                    if (expolygon?.Contour == null) continue;
                    // Distances are taken only from vertices of outer contours of the outside
                    // parts, so hole vertices never raise the maximum.
                    foreach (var point in expolygon.Contour)
                    {
                        double dist = point.DistanceFromTargetContour(targetField);
                        maxDist = Math.Max(maxDist, dist);
                    }
                }

                // The maximum is measured in micrometers and returned in millimetres.
                return OmlUtils.MicrometerToMM(maxDist);
            }
            catch
            {
                // A failure returns the same 0 that a fully contained region gives.
                return 0;
            }
        }

        /// <summary>
        /// 处理悬挂分组，标记超出限制的区域并移除
        /// </summary>
        private static void ProcessDetectionGroups(List<SupportLayerData> overhangSlices, LayerOverhangs[] slicesSupports, OverhangDetectionConfig config)
        {
            foreach (var group in BuildSupportGroups(overhangSlices, slicesSupports, config))
            {
                group.UpdateLayerRange(overhangSlices);
                // A group is removed as a whole: every region in it is marked, or none is.
                if (!group.ExceedsLimit(config)) continue;

                foreach (var pair in group.RegionsByLayer)
                {
                    // Layer keys outside the slicesSupports bounds are skipped rather than
                    // indexed.
                    if (pair.Key < 0 || pair.Key >= slicesSupports.Length) continue;
                    foreach (var region in pair.Value)
                    {
                        region.MarkForRemoval(OverhangType.GroupLimitExceeded, true);
                    }
                }
            }

            foreach (var slice in slicesSupports)
            {
                // This pass deletes every region whose removal flag is set, whichever step set it.
                slice.RegionList.RemoveAll(region => region.IsMarkedForRemoval);
            }
        }

        /// <summary>
        /// 按层构建悬挂分组
        /// </summary>
        private static List<OverhangGroup> BuildSupportGroups(List<SupportLayerData> overhangSlices, LayerOverhangs[] slicesSupports, OverhangDetectionConfig config)
        {
            var groups = new List<OverhangGroup>();
            long maxOffset = config.OverhangOffset;
            // Layers are visited in ascending order, so each group is created at the lowest layer
            // holding one of its regions.
            for (int i = 0; i < slicesSupports.Length; i++)
            {
                foreach (var region in slicesSupports[i].RegionList)
                {
                    // Regions that do not require support never join a group.
                    if (!region.RequiresSupport) continue;

                    var group = FindOrCreateGroup(groups, region, i, maxOffset);
                    // ContainsLayerOverhang is set when the region itself, compared with ==,
                    // appears in that layer's Overhangs list; the bound check allows
                    // slicesSupports to be longer than overhangSlices.
                    if (i < overhangSlices.Count &&
                        overhangSlices[i]?.Overhangs != null &&
                        overhangSlices[i].Overhangs.Any(item => item == region))
                    {
                        group.ContainsLayerOverhang = true;
                    }
                }
            }
            return groups;
        }

        /// <summary>
        /// 查找可容纳该区域的分组，没有则新建
        /// </summary>
        private static OverhangGroup FindOrCreateGroup(List<OverhangGroup> groups, OverhangRegion region, int layerIndex, long maxOffset)
        {
            // The first group in creation order that accepts the region wins, even if a later
            // group would also accept it.
            foreach (var group in groups)
            {
                if (group.CanAccept(region, layerIndex, maxOffset))
                    return group;
            }

            // A new group is seeded with the region and its layer and appended, so it is tried
            // after all older groups.
            var created = new OverhangGroup(region, layerIndex);
            groups.Add(created);
            return created;
        }

        /// <summary>
        /// 计算相邻层间允许的最大水平跨度
        /// </summary>
        private static long ComputeMaxSpan(int layerIndex, SupportLayerData layer, SupportLayerData lowerLayer, OverhangDetectionConfig config)
        {
            long span;
            if (layerIndex < config.BottomLayerCount)
            {
                // Bottom layers get a negative span of three quarters of OverhangOffset, for
                // example 400 gives -300, which Math.Min below leaves unchanged.
                span = -(config.OverhangOffset * 3) / 4;
            }
            else
            {
                double tan = Math.Tan(config.OverhangAngle);
                // A near-zero tangent would make the division blow up, so the span falls back to
                // OverhangOffset.
                if (Math.Abs(tan) < 1e-6)
                    return config.OverhangOffset;

                int upperHeight = layer.LayerIndex;
                int lowerHeight = lowerLayer.LayerIndex;
                // The height gap is divided by the tangent: a gap of 100 at an angle of π/4
                // (tangent 1) gives 100, and with OverhangOffset 400 Math.Min keeps 100.
                span = (long)((upperHeight - lowerHeight) / tan);
            }
            return Math.Min(span, config.OverhangOffset);
        }

        /// <summary>
        /// 汇总悬挂检测结果
        /// </summary>
        private static OverhangDetectionResult RunOverhangDetection(LayerOverhangs[] slicesSupports, TimeSpan timeout)
        {
            // Success is always true here, and ExecutionTime holds the timeout argument as passed
            // rather than a measured duration.
            var result = new OverhangDetectionResult
            {
                Success = true,
                ExecutionTime = timeout
            };

            // 遍历切片，累计检测到的悬挂区域
            foreach (var slice in slicesSupports)
            {
                // Null slices are skipped through the null-conditional checks.
                if (slice?.TimedOutContinuationTasks != null)
                {
                    // TimedOutContinuationTasks feed DetectedOverhangs, not TimeoutOverhangs.
                    result.DetectedOverhangs.AddRange(slice.TimedOutContinuationTasks.ToOverhangs());
                }

                // 按类型过滤，添加非可支撑区域
                if (slice?.NonSupportOverhangs != null)
                {
                    result.UnsupportedOverhangs.AddRange(slice.NonSupportOverhangs.ToOverhangs());
                }

                if (slice?.TimeoutOverhangs != null)
                {
                    result.TimeoutOverhangs.AddRange(slice.TimeoutOverhangs.ToOverhangs());
                }
            }

            // 转储统计数据
            result.Statistics = new Dictionary<string, object>
            {
                [DetectionMetrics.DetectionOverhangCount] = result.DetectedOverhangs.Count,
                [DetectionMetrics.UnsupportedOverhangCount] = result.UnsupportedOverhangs.Count,
                [DetectionMetrics.TimeoutOverhangCount] = result.TimeoutOverhangs.Count
            };

            return result;
        }
    }
}
