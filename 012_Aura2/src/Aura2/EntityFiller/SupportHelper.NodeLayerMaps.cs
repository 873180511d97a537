/*
 * Tree-support helpers that splice nodes out of the support tree, read layer heights and outlines
 * from the layer list, clamp a branch radius, and sort one layer's nodes into per-region maps.
 * BuildLayerNodeMaps drives the main path: for each usable node that does not reach the build
 * plate, it calls TryPlaceSupport, which tests a circle of the node's radius against the model
 * outlines and calls MarkNodeFlags on failure. Nodes that pass, or that reach the build plate, go
 * to the default map or to a region map. The helpers change SupportNode fields in place
 * (IsDeleted, IsPlaced, ToModelGracious, Contour), so the caller sees those flags after a layer is
 * mapped.
 */
using Aura2.Geometry;
using Aura2.SettingsDB.Settings;
using ScaledPoint = Aura2.Geometry.ScaledPoint;
using Clipper2Lib;
using Newtonsoft.Json;

namespace Aura2.EntityFiller
{
    /// <summary>
    /// 支撑生成辅助类
    /// </summary>
    public static partial class SupportHelper
    {
        #region 节点操作方法
        /// <summary>
        /// 将节点从支撑树中移除，并把其子节点重新连接到原父节点
        /// </summary>
        /// <param name="node">要移除的节点</param>
        private static void RelinkNode(SupportNode node)
        {
            // 保存原父节点
            var parent = node.Parent;

            // 如果存在子节点，将其父节点指向原父节点
            if(node.Child != null)
            {
                // The node's single Child link is moved first; Child need not also be in Children,
                // so it is handled separately. When parent is null, the child becomes a root with
                // no parent.
                node.Child.Parent = parent;
            }

            // 同时更新所有以当前节点为父节点的子节点
            foreach(var child in node.Children)
            {
                // Only children whose Parent still points at this node are moved, so an entry
                // already re-parented elsewhere is left alone.
                if(child != null && child.Parent == node)
                {
                    child.Parent = parent;
                }
            }

            // 原父节点接管当前节点的子节点
            if(parent != null)
            {
                // The parent's Child is overwritten even if it pointed at a sibling, so after
                // relinking it always equals the removed node's Child, which may be null.
                parent.Child = node.Child;

                // Only the first occurrence is removed; the removed node keeps its own Parent,
                // Child and Children links, so it should not be walked afterwards.
                int index = parent.Children.FindIndex(n => n == node);
                if(index >= 0)
                {
                    parent.Children.RemoveAt(index);
                }

                // The node's Children were re-parented above, so the list they join matches
                // their Parent link.
                if(node.Children.Count > 0)
                {
                    parent.Children.AddRange(node.Children);
                }
            }
        }
        #endregion

        #region 层数据获取方法
        /// <summary>
        /// 获取层高度
        /// </summary>
        /// <param name="supportLayers">支撑层数据列表</param>
        /// <param name="layerIndex">层索引</param>
        /// <returns>层高度，索引无效时为0</returns>
        private static double GetLayerHeight(List<SupportLayerData> supportLayers, int layerIndex)
        {
            // An out-of-range index returns 0 mm instead of throwing, unlike GetLayerHeightDelta,
            // so callers cannot tell a bad index from a layer at Z = 0.
            if (layerIndex >= 0 && layerIndex < supportLayers.Count)
            {
                return DeltaConverter.ToMillimeters(supportLayers[layerIndex].Z);
            }
            else
            {
                return 0.0;
            }
        }

        /// <summary>
        /// 获取层高度差
        /// </summary>
        /// <param name="supportLayers">支撑层数据列表</param>
        /// <param name="layerIndex">层索引</param>
        /// <returns>从前一层到当前层的高度差</returns>
        /// <exception cref="ArgumentOutOfRangeException">当层索引超出范围时抛出异常</exception>
        private static double GetLayerHeightDelta(List<SupportLayerData> supportLayers, int layerIndex)
        {
            // 验证参数有效性
            if (layerIndex < 0 || layerIndex >= supportLayers.Count)
            {
                throw new ArgumentOutOfRangeException("layerIndex", 
                    $"层索引 {layerIndex} 超出范围 [0, {supportLayers.Count}");
            }
            
            // 第一层的高度就是该层的高度
            if (layerIndex == 0)
            {
                // Layer 0 has no predecessor, so its delta is its absolute height measured from
                // zero.
                return DeltaConverter.ToMillimeters(supportLayers[0].Z);
            }
            
            // 计算从前一层到当前层的高度差
            long currZ = supportLayers[layerIndex].Z;
            // The subtraction is done on the raw long Z values before conversion, so the delta is
            // exact in integer units; for example, Z 300 and 200 give ToMillimeters(100).
            long prevZ = supportLayers[layerIndex - 1].Z;

            return DeltaConverter.ToMillimeters(currZ - prevZ);
        }

        /// <summary>
        /// 收集层轮廓
        /// </summary>
        /// <param name="supportLayers">支撑层数据列表</param>
        /// <param name="layerIndex">层索引</param>
        /// <returns>该层所有有效的轮廓路径</returns>
        private static List<List<ScaledPoint>> CollectLayerOutlines(List<SupportLayerData> supportLayers, int layerIndex)
        {
            var outlines = new List<List<ScaledPoint>>();

            if(layerIndex < 0 || layerIndex >= supportLayers.Count)
            {
                // A bad index, a null layer entry or a null PolyRegion each give an empty list
                // rather than an exception.
                return outlines;
            }

            var data = supportLayers[layerIndex];
            var polyRegion = data == null ? null : data.PolyRegion;
            if(polyRegion == null)
            {
                return outlines;
            }

            // Any exception during the walk is swallowed, so the list returned holds whatever
            // paths were added before the failure.
            try
            {
                foreach(var polygon in polyRegion)
                {
                    if(polygon == null || polygon.Count == 0)
                        continue;

                    foreach(var path in polygon)
                    {
                        // 只保留点数足够的路径
                        if(path != null && path.Count >= ConstantProvider.GetConstant(8))
                        {
                            // The path list itself is added, not a copy, so changes to a returned
                            // outline also change the layer's PolyRegion.
                            outlines.Add(path);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
            }

            return outlines;
        }
        #endregion

        #region 边界计算方法
        /// <summary>
        /// 计算节点边界
        /// </summary>
        /// <param name="nodes">按层分组的节点集合</param>
        /// <param name="calculationMethod">计算方法</param>
        private static void ComputeNodeBounds(List<List<SupportNode>> nodes, string calculationMethod)
        {
            try
            {
                long minX = long.MaxValue, minY = long.MaxValue;
                long maxX = long.MinValue, maxY = long.MinValue;
                long nodeCount = 0;

                foreach(var layer in nodes)
                {
                    foreach(var node in layer)
                    {
                        // 直接计算边界
                        minX = Math.Min(minX, node.Position.X);
                        maxX = Math.Max(maxX, node.Position.X);
                        minY = Math.Min(minY, node.Position.Y);
                        maxY = Math.Max(maxY, node.Position.Y);

                        nodeCount++;
                    }
                }
            }
            catch(Exception ex)
            {
            }
        }
        #endregion

        #region 支撑分析方法
        /// <summary>
        /// 统计符合条件的节点数量
        /// </summary>
        /// <param name="nodes">节点集合</param>
        /// <param name="layerIndex">层索引</param>
        private static void CountMatchingNodes(List<SupportNode> nodes, int layerIndex)
        {
            if(nodes == null)
                return;

            nodes.Count(IsNodeLive);
        }

        /// <summary>
        /// 计算点集的范围
        /// </summary>
        /// <param name="points">点集合</param>
        /// <param name="label">标签</param>
        private static void ComputePointExtents(List<Point2D> points, string label)
        {
            if(points == null || points.Count == 0)
                return;

            long minX = points.Min(GetPoint2DX);
            long maxX = points.Max(ReadPoint2DX);
            long minY = points.Min(GetPoint2DY);
            long maxY = points.Max(ReadPoint2DY);
        }
        #endregion

        #region 激活点生成和规划方法
        /// <summary>
        /// 遍历前若干个激活点
        /// </summary>
        /// <param name="activePoints">激活点列表</param>
        /// <param name="prefix">前缀</param>
        /// <param name="i">索引</param>
        private static void EnumerateLeadingEntries(List<KeyValuePair<Point2D, SupportNode>> activePoints, int prefix, int i)
        {
            try
            {
                // 遍历前10个激活点
                foreach(var kvp in activePoints.Take(10))
                {
                    Point2D xyPos = kvp.Key;
                    SupportNode node = kvp.Value;
                }

                int totalCount = activePoints.Count;
            }
            catch(Exception ex)
            {
            }
        }
        #endregion

        #region 半径和节点放置方法
        /// <summary>
        /// 限制支撑半径
        /// </summary>
        /// <param name="radius">原始半径</param>
        /// <param name="config">树形支撑配置</param>
        /// <param name="supportLayers">支撑层数据列表</param>
        /// <returns>限制后的半径</returns>
        private static double ClampRadius(double radius, TreeSupportConfig config, List<SupportLayerData> supportLayers)
        {
            // Negative inputs are treated as zero, so a negative radius ends up at MinimumRadius
            // after the clamp.
            double currentRadius = Math.Max(0.0, radius);
            double branchRadius = Math.Max(0.0, config.BranchRadius);
            double result;

            // 超过分支半径的部分按增长系数计算
            if(currentRadius > branchRadius)
            {
                // Only the part above BranchRadius is scaled; for example, radius 3 with
                // BranchRadius 1 and RadiusGrowthFactor 0.5 gives 1 + (3 - 1) * 0.5 = 2.
                result = config.BranchRadius + (currentRadius - branchRadius) * config.RadiusGrowthFactor;
            }
            else
            {
                result = currentRadius;
            }

            // Math.Clamp throws ArgumentException if MinimumRadius is greater than the upper
            // bound, so the configuration must keep MinimumRadius at or below it.
            result = Math.Clamp(result, config.MinimumRadius, ConstantProvider.NumericConstants(18));
            if(config.MinimumBranchRadiusLayers > 0)
            {
                // This step runs after the clamp, so a positive MinimumBranchRadiusLayers can lift
                // the result to BranchRadius even above the clamp's upper bound.
                result = Math.Max(result, config.BranchRadius);
            }

            return result;
        }

        /// <summary>
        /// 按区域建立层节点映射
        /// </summary>
        /// <param name="nodes">节点集合</param>
        /// <param name="layerIndex">层索引</param>
        /// <param name="supportLayers">支撑层数据列表</param>
        /// <param name="config">树形支撑配置</param>
        /// <param name="layerRegions">每层的区域数据</param>
        /// <param name="modelOutlines">模型轮廓</param>
        /// <returns>第一个映射为默认映射，其后每个区域一个映射</returns>
        private static List<Dictionary<Point2D, SupportNode>> BuildLayerNodeMaps(
            List<SupportNode> nodes,
            int layerIndex,
            List<SupportLayerData> supportLayers,
            TreeSupportConfig config,
            List<List<List<List<ScaledPoint>>>> layerRegions,
            List<List<List<ScaledPoint>>> modelOutlines)
        {
            // An index outside layerRegions gives no regions, so every accepted node on that layer
            // lands in the default map.
            var regions = layerIndex >= 0 && layerIndex < layerRegions.Count
                ? layerRegions[layerIndex]
                : new List<List<List<ScaledPoint>>>();

            var nodeMaps = new List<Dictionary<Point2D, SupportNode>>(1 + regions.Count);
            // Index 0 is always the default map, and region i maps to index i + 1, so the list has
            // exactly 1 + regions.Count entries.
            nodeMaps.Add(new Dictionary<Point2D, SupportNode>());
            for(int regionIndex = 0; regionIndex < regions.Count; regionIndex++)
            {
                nodeMaps.Add(new Dictionary<Point2D, SupportNode>());
            }

            foreach(var node in nodes)
            {
                // Null or invalid nodes are skipped without changing any flags.
                if(node == null || !node.IsValid)
                    continue;

                if(!node.ToBuildPlate)
                {
                    // 仅允许支撑到打印平台时，放弃落在模型上的节点
                    if(config.SupportOnBuildPlateOnly)
                    {
                        // In build-plate-only mode a model-resting node is deleted outright and
                        // never tested for placement.
                        node.ToModelGracious = false;
                        node.IsDeleted = true;
                        continue;
                    }

                    // Nodes that fail placement are left out of every map but not marked deleted;
                    // TryPlaceSupport may have set IsPlaced and ToModelGracious instead.
                    if(!TryPlaceSupport(node, modelOutlines))
                        continue;
                }

                // Build-plate nodes ignore regions, and with no regions there is nothing to choose
                // between, so both go to the default map.
                if(node.ToBuildPlate || regions.Count == 0)
                {
                    AddNodeToMap(nodeMaps[0], node);
                }
                else
                {
                    AssignNodeToRegion(nodeMaps, regions, node);
                }
            }

            return nodeMaps;
        }

        /// <summary>
        /// 尝试将支撑放置在模型表面
        /// </summary>
        /// <param name="node">支撑节点</param>
        /// <param name="modelOutlines">模型轮廓</param>
        /// <returns>能否放置</returns>
        private static bool TryPlaceSupport(SupportNode node, List<List<List<ScaledPoint>>> modelOutlines)
        {
            if(node == null)
                return false;

            // A radius that converts to zero or less cannot form a circle, so the node is flagged
            // as not placed.
            long radius = SingletonHolder2087.ToMicrons(node.Radius);
            if(radius <= 0)
                return MarkNodeFlags(node);

            // 节点位于收缩后的轮廓内部时不放置
            var shrunkOutlines = SingletonHolder1997.Offset(modelOutlines, -radius);
            // When the position lies inside the outlines shrunk by the radius, the node is
            // rejected without setting any flags, unlike the later failures.
            if(shrunkOutlines.Count > 0 && OutlineContainsCheck.Contains(node.Position, shrunkOutlines))
                return false;

            // 以节点为圆心生成圆形轮廓
            int segmentCount = ConstantProvider.GetConstant(89);
            // The circle is approximated by segmentCount points, each offset from the node
            // position by the radius at an angle that grows linearly with i, with Z fixed at 0.
            var circle = new List<ScaledPoint>(segmentCount);
            for(int i = 0; i < segmentCount; i++)
            {
                double angle = ConstantProvider.NumericConstants(5) * i / ConstantProvider.NumericConstants(19);
                circle.Add(new ScaledPoint(
                    node.Position.X + (long)(radius * Math.Cos(angle)),
                    node.Position.Y + (long)(radius * Math.Sin(angle)),
                    0L));
            }

            var circlePolygons = new List<List<List<ScaledPoint>>>();
            circlePolygons.Add(new List<List<ScaledPoint>> { circle });

            // The circle is clipped against the model outlines, and a null outline list is
            // replaced by an empty one so the clip still runs.
            var clipped = SingletonHolder2007.Clip(
                circlePolygons,
                modelOutlines ?? new List<List<List<ScaledPoint>>>(),
                0,
                true);

            // 取面积最大的区域
            var candidates = clipped
                .Where(HasMultipleRegions)
                .OrderByDescending(ComputeRegionArea)
                .ToList();
            if(candidates.Count == 0)
                return false;

            // Candidates are sorted by ComputeRegionArea in descending order, so index 0 is the
            // largest region that passed the HasMultipleRegions filter.
            var best = candidates[0];
            // Contour is stored before the size and connection checks, so a node that is then
            // flagged as not placed still carries this contour.
            node.Contour = new List<List<ScaledPoint>>(best.Select(CopyPath));

            // The area threshold is the square of one length in microns, so it is compared in the
            // same squared units as the Area result.
            double minArea = (double)SingletonHolder2087.ToMicrons(ConstantProvider.NumericConstants(2))
                * (double)SingletonHolder2087.ToMicrons(ConstantProvider.NumericConstants(2));
            bool tooSmall = SingletonHolder3247.Area(best) < minArea;

            // 检查与子节点轮廓是否相交
            bool disconnected = false;
            // Connectivity is only required toward a child that itself rests on the model; a child
            // with a null or empty contour counts as disconnected.
            if(node.Child != null && !node.Child.ToBuildPlate)
            {
                var childContour = node.Child.Contour;
                if(childContour != null && childContour.Count != 0)
                {
                    disconnected = !Intersects(best, childContour);
                }
                else
                {
                    disconnected = true;
                }
            }

            // Either a too-small region or a lost connection to the child flags the node and
            // rejects the placement.
            if(tooSmall | disconnected)
                return MarkNodeFlags(node);

            return true;
        }

        /// <summary>
        /// 标记节点为无法放置
        /// </summary>
        /// <param name="node">支撑节点</param>
        /// <returns>始终返回false</returns>
        private static bool MarkNodeFlags(SupportNode node)
        {
            // A null node is tolerated, and the method then only returns false.
            if(node != null)
            {
                node.IsPlaced = false;
                node.ToModelGracious = true;
            }

            // The result is always false, so callers can return MarkNodeFlags(node) directly as
            // their own failure value.
            return false;
        }
        #endregion
    }
}
