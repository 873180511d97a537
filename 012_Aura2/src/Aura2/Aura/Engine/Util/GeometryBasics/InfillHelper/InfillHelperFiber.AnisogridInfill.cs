/*
 * Builds fiber infill for islands in two grid styles and collects the resulting fiber polygons and
 * pattern segments. For anisogrid, each island is first offset inward and then filled along three
 * axes in a fixed order: whatever area one axis leaves unfilled becomes the input to the next
 * axis. The multi-island entry points loop over islands, match the plastic centerline traces to
 * each island, and merge the per-island results. The tetragrid entry point does the same merging,
 * but hands each island to GetTetrahedronGradingInfill along with the current layer height. A
 * cancellation check runs before each island and each axis pass.
 */
using Aura2.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public partial class InfillHelperFiber
    {
        /// <summary>
        /// Anisogrid内部填充
        /// </summary>
        /// <param name="islands">岛屿集合</param>
        /// <param name="partBoundingBox">岛屿所在分区的边框</param>
        /// <param name="anisogridFiberInfillData">Anisogrid内部填充数据</param>
        /// <param name="plasticCenterlineSurface">塑料表面中心线</param>
        /// <returns>保存Anisogrid内部填充结果的元组</returns>
        public virtual (List<PolygonFiber> polygons, List<Segment> segments) GetAnisogridInfill(
            List<List<List<ScaledPoint>>> islands,
            BoundingBox partBoundingBox,
            in AnisogridFiberInfillData anisogridFiberInfillData,
            List<List<List<ScaledPoint>>> plasticCenterlineSurface = null)
        {
            arbf.ThrowIfCancellationRequested();

            var allPolygon = new List<PolygonFiber>();
            var allSegments = new List<Segment>();

            foreach (var island in islands)
            {
                arbf.ThrowIfCancellationRequested();

                // Before the per-island overload is called, the plastic centerline traces are
                // narrowed by MatchTraceToTraces to those matched to this island.
                var (polygons, segments) = GetAnisogridInfill(island, partBoundingBox, anisogridFiberInfillData, plasticCenterlineSurface.MatchTraceToTraces(island));

                // A null or empty result for an island is skipped rather than merged. The returned
                // lists are therefore always non-null, even when no island produces anything.
                if (polygons != null && polygons.Any())
                    allPolygon.AddRange(polygons);
                if (segments != null && segments.Any())
                    allSegments.AddRange(segments);
            }

            return (allPolygon, allSegments);
        }

        /// <summary>
        /// Anisogrid内部填充
        /// </summary>
        /// <param name="island">岛屿</param>
        /// <param name="partBoundingBox">岛屿所在分区的边框</param>
        /// <param name="anisogridFiberInfillData">Anisogrid内部填充数据</param>
        /// <param name="plasticCenterlineSurface">塑料表面中心线</param>
        /// <returns>保存Anisogrid内部填充结果的元组</returns>
        public (List<PolygonFiber> polygons, List<Segment> segments) GetAnisogridInfill(
            List<List<ScaledPoint>> island,
            BoundingBox partBoundingBox,
            in AnisogridFiberInfillData anisogridFiberInfillData,
            List<List<List<ScaledPoint>>> plasticCenterlineSurface = null)
        {
            arbf.ThrowIfCancellationRequested();

            #region 层数计算

            //轴角度的一半（弧度）
            double radiusAngel = gyj.cfnq(anisogridFiberInfillData) * ConstantProvider.NumericConstants(38) / ConstantProvider.NumericConstants(58) / ConstantProvider.NumericConstants(3);
            // Math.Round uses banker's rounding by default, so a value of exactly 2.5 becomes 2
            // rather than 3. The resulting layerCount is passed to the first two axes and is also
            // used to derive nAngleLayerNum.
            int layerCount = (int)Math.Round(ConstantProvider.GetConstant(5) * FiberLengthCalculator.cfkg(gyk.cfns(anisogridFiberInfillData)) * (ConstantProvider.NumericConstants(2) + Math.Sin(radiusAngel)) / InfillDensityMapper.cfmw(gyl.cfnu(anisogridFiberInfillData)));
            // nAngleLayerNum is the layer count for the third axis, derived from layerCount and
            // the sine of the half axis angle.
            int nAngleLayerNum = (int)Math.Round(layerCount / (ConstantProvider.NumericConstants(3) * Math.Sin(radiusAngel)));

            #endregion

            //岛屿偏移
            List<List<List<ScaledPoint>>> offsetIslands = new List<List<List<ScaledPoint>>>();
            // Only a single offset result is added here, so offsetIslands holds at most one entry.
            // The offset amount comes from the fiber settings.
            offsetIslands.Add(Holder1232.bzwo(island, FiberSettingsReader.cfke(gyk.cfns(anisogridFiberInfillData)), ConstantProvider.GetConstant(2), ConstantProvider.GetConstant(3) != 0));

            // Returns (null, null) instead of empty lists when the offset leaves nothing to fill.
            // The multi-island overload checks for null before merging, so this is handled there.
            if (offsetIslands.Count == 0 || offsetIslands.First() == null || offsetIslands.First().Count == 0)
            {
                return (null, null);
            }

            var allPolygons = new List<PolygonFiber>();
            var patternSegments = new List<Segment>();

            //1轴角度
            double angle1 = gym.cfnw(anisogridFiberInfillData) + gyj.cfnq(anisogridFiberInfillData) / ConstantProvider.NumericConstants(3);
            angle1 = AngleMath.cfnm(angle1);

            //1轴
            List<List<List<ScaledPoint>>> restIslands1 = new List<List<List<ScaledPoint>>>();
            foreach (var islandItem in offsetIslands)
            {
                arbf.ThrowIfCancellationRequested();
                // cfna returns the polygons, the segments, and the regions it left unfilled. Those
                // leftover regions, collected in restIslands1, are the only input to axis 2, which
                // is why the axes must run in this order.
                var (polygons, segments, restIslands) = FiberFillGenerator.cfna(this, angle1, islandItem, partBoundingBox, gyk.cfns(anisogridFiberInfillData), layerCount, ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), plasticCenterlineSurface);
                if (polygons != null && polygons.Any())
                    allPolygons.AddRange(polygons);
                if (segments != null && segments.Any())
                    patternSegments.AddRange(segments);
                if (restIslands != null && restIslands.Any())
                    restIslands1.AddRange(restIslands);
            }

            //2轴角度
            double angle2 = gym.cfnw(anisogridFiberInfillData) - gyj.cfnq(anisogridFiberInfillData) / ConstantProvider.NumericConstants(3);
            angle2 = AngleMath.cfnm(angle2);

            //2轴
            List<List<List<ScaledPoint>>> restIslands2 = new List<List<List<ScaledPoint>>>();
            // Axis 2 fills only the area that axis 1 left over, not the offset island as a whole.
            foreach (var islandItem in restIslands1)
            {
                arbf.ThrowIfCancellationRequested();
                var (polygons, segments, restIslands) = FiberFillGenerator.cfna(this, angle2, islandItem, partBoundingBox, gyk.cfns(anisogridFiberInfillData), layerCount, ConstantProvider.GetConstant(3), ConstantProvider.GetConstant(3), plasticCenterlineSurface);
                if (polygons != null && polygons.Any())
                    allPolygons.AddRange(polygons);
                if (segments != null && segments.Any())
                    patternSegments.AddRange(segments);
                if (restIslands != null && restIslands.Any())
                    restIslands2.AddRange(restIslands);
            }

            //3轴角度
            double angle3 = gym.cfnw(anisogridFiberInfillData) + ConstantProvider.NumericConstants(108);
            angle3 = AngleMath.cfnm(angle3);

            //层数改变
            double lineFactor = FiberLengthCalculator.cfkg(gyk.cfns(anisogridFiberInfillData)) / ConstantProvider.NumericConstants(3);
            // nAngleLayerNum2 is only used when the flag below is true.
            double nAngleLayerNum2 = ConstantProvider.NumericConstants(2) / Math.Sin(radiusAngel) + ConstantProvider.NumericConstants(2);
            int nLinesLayerNum;
            // When the flag is true, the (int) cast truncates toward zero rather than rounding.
            // When it is false, the integer division also truncates; for example, 7 divided by 2
            // gives 3.
            if (gyn.cfny(anisogridFiberInfillData))
            {
                nLinesLayerNum = (int)(lineFactor * nAngleLayerNum2);
            }
            else
            {
                nLinesLayerNum = nAngleLayerNum / ConstantProvider.GetConstant(5);
            }

            //3轴
            foreach (var islandItem in restIslands2)
            {
                arbf.ThrowIfCancellationRequested();
                // Unlike axes 1 and 2, this pass is given nAngleLayerNum and nLinesLayerNum
                // instead of layerCount and the fixed constant.
                var (polygons, segments, _) = FiberFillGenerator.cfna(this, angle3, islandItem, partBoundingBox, gyk.cfns(anisogridFiberInfillData), nAngleLayerNum, nLinesLayerNum, ConstantProvider.GetConstant(3), plasticCenterlineSurface);
                if (polygons != null && polygons.Any())
                    allPolygons.AddRange(polygons);
                if (segments != null && segments.Any())
                    patternSegments.AddRange(segments);
            }

            // Both lists are non-null here, though they may be empty if every cfna call returned
            // nothing.
            return (allPolygons, patternSegments);
        }

        /// <summary>
        /// tetragrid内部填充
        /// </summary>
        /// <param name="islands">岛屿集合</param>
        /// <param name="partBoundingBox">岛屿所在分区的边框</param>
        /// <param name="tetragridFiberInfillData">tetragrid内部填充数据</param>
        /// <param name="currentHeight">当前层高</param>
        /// <param name="plasticCenterlineSurface">塑料表面中心线</param>
        /// <returns>保存tetragrid内部填充结果的元组</returns>
        public virtual (List<PolygonFiber> polygons, List<Segment> segments) GetTetragridInfill(
            List<List<List<ScaledPoint>>> islands,
            BoundingBox partBoundingBox,
            in TetragridFiberInfillData tetragridFiberInfillData,
            long currentHeight,
            List<List<List<ScaledPoint>>> plasticCenterlineSurface = null)
        {
            arbf.ThrowIfCancellationRequested();

            var allPolygon = new List<PolygonFiber>();
            var allSegments = new List<Segment>();

            foreach (var island in islands)
            {
                arbf.ThrowIfCancellationRequested();

                // The current layer height is passed through with each island, which the anisogrid
                // path does not need.
                var result = GetTetrahedronGradingInfill(island, partBoundingBox, tetragridFiberInfillData, currentHeight, plasticCenterlineSurface.MatchTraceToTraces(island));

                if (result.polygons != null && result.polygons.Any())
                    allPolygon.AddRange(result.polygons);
                if (result.segments != null && result.segments.Any())
                    allSegments.AddRange(result.segments);
            }

            return (allPolygon, allSegments);
        }
    }
}
