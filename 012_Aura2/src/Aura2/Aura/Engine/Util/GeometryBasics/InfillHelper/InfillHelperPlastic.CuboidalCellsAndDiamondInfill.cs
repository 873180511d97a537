/*
 * Builds single-layer infill for plastic parts as cuboidal cells or a diamond grid, plus an
 * obsolete helper that hatches parallel lines. For cuboidal cells, the island overload calls the
 * per-outline overload once per island. That overload derives a line spacing from extrusion width
 * and density and rounds a cell period up to whole layer heights. It then emits either a dense
 * one-direction fill or two perpendicular line sets. The diamond path rotates the outlines into a
 * grid frame, clips a generated cell pattern per outer outline with its holes, rotates the
 * survivors back and shifts them to the part position.
 */
using Aura2.Geometry;
using Aura2.SettingsDB.Factory;
using g3;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    /// <summary>
    /// Handles all geometry infill functions.
    /// </summary>
    public partial class InfillHelperPlastic
    {
        /// <summary>
        /// 生成单方向的平行填充线：<br/>
        /// 把区域和裁剪轮廓旋转 -<paramref name="angle"/> 后求交，在包围盒内按行距生成竖直线并裁剪，
        /// 每条线统一方向后再旋转回原角度。
        /// </summary>
        /// <param name="area">目标区域</param>
        /// <param name="clipPaths">需要与 area 取交集的轮廓</param>
        /// <param name="angle">旋转角度</param>
        /// <param name="lineSpacingUM">线间距（单位：微米）</param>
        /// <param name="lineOffsetUM">线的起始偏移（单位：微米）</param>
        /// <returns>填充线段集合</returns>
        [Obsolete]
        private PathsD BuildHatchedCells(PathD area, PathsD clipPaths, double angle, long lineSpacingUM, long lineOffsetUM)
        {
            // Collects the final output; the raw vertical lines are built separately in result.
            PathsD hatched = PathsFactory2.Create(default(PathKind), 0);

            double spacing = UnitConverter.Convert(lineSpacingUM);
            double offset = UnitConverter.Convert(lineOffsetUM);

            // Rotating area and clips by -angle lets the lines be generated vertically; each line
            // is rotated back by +angle before it is kept.
            PathD rotatedArea = PathOffsetter2.Apply(area, -angle);
            PathsD rotatedClips = PathsFactory2.Create(PathKind.Clip, PathsCounter.Count(clipPaths));
            foreach (var path in clipPaths)
            {
                PathsAppender.Add(rotatedClips, PathOffsetter2.Apply(path, -angle));
            }
            // Both inputs were rotated by the same angle, so their intersection stays in the
            // rotated frame that the lines are built in.
            PathsD clipArea = PathIntersector.Intersect(rotatedArea, rotatedClips);

            var (boundsMin, boundsMax) = BoundsCalculator.GetBounds(clipArea);
            // Lines reach one spacing past the bounds so clipping, not the line ends, decides
            // where each line starts and stops.
            double minY = boundsMin.Y - spacing;
            double maxY = boundsMax.Y + spacing;

            PathsD result = PathsFactory2.Create(default(PathKind), 0);
            // The first x is snapped to a grid of spacing anchored at offset, so line positions do
            // not depend on the area bounds; e.g. boundsMin.X 3.7, spacing 1, offset 0.25 gives
            // floor(3.45)=3, so lines start at 3.25, 4.25 and so on.
            for (double x = Math.Floor((boundsMin.X - offset) / spacing) * spacing + offset; x <= boundsMax.X + spacing; x += spacing)
            {
                PathD value = PathFactory.Create(default(PathKind), 0);
                PathAppender.Add(value, new PointD(x, minY, default(PointD).Z));
                PathAppender.Add(value, new PointD(x, maxY, default(PointD).Z));
                PathsAppender.Add(result, value);
            }

            // Even-odd clipping of the open lines against the rotated clip area leaves the pieces
            // that lie inside it.
            PathsD clipped = ClipExecutor.Execute(
                result,
                clipArea,
                DefaultJoinSettings.Get(),
                InfillFillRule.EvenOdd,
                ConstantProvider.GetConstant(18),
                InfillOpenPathMode.None
            );

            // Keeps paths that pass the IsSmallPath predicate and orders them by average X, then
            // by minimum Y, so pieces go column by column and upward within a column.
            var filtered = clipped
                .Where(DelegateCache.Instance.IsSmallPath)
                .OrderBy(DelegateCache.Instance.AverageX)
                .ThenBy(DelegateCache.Instance.MinY);

            foreach (PathD poly in filtered)
            {
                // Makes every piece run from lower to higher Y in the rotated frame, giving all
                // lines one shared direction.
                if (poly.First().Y > poly.Last().Y)
                {
                    PathEmitter.Reverse(poly);
                }
                PathD rotated = PathOffsetter2.Apply(poly, angle);
                // Pieces with fewer than two points after rotation are dropped.
                if (PathCounter.Count(rotated) >= 2)
                {
                    PathsAppender.Add(hatched, rotated);
                }
            }

            return hatched;
        }

        /// <summary>
        /// 矩形单元格（cuboidal cells）方式生成单层填充，对每个岛分别计算。<br/>
        /// <paramref name="geometryLayerHeightMM"/>: 用于计算层循环周期母单元格高度的层高。<br/>
        /// <paramref name="infillLayerHeightMM"/>: 用于计算该层在母单元格高度的所占比例（实际层高）。<br/>
        /// </summary>
        public virtual List<List<Segment>> GetCuboidalCellsInfill(List<List<List<ScaledPoint>>> areaIslands, BoundingBox partBoundingBox,
            long extrusionWidthUM, double infillPercent, double infillAngleDegree, long infillExtensionUM,
            int layerIndex, double infillLayerHeightMM, long absoluteZUM, double cellHeightRatio = 1.0, double? geometryLayerHeightMM = null)
        {
            List<List<Segment>> result = [];
            // Missing or empty islands, no bounding box, a non-positive width or a non-positive
            // density all yield an empty list.
            if (areaIslands is null || !areaIslands.Any() || partBoundingBox is null || extrusionWidthUM <= default(long) || infillPercent <= 0.0)
            {
                return result;
            }

            foreach (List<List<ScaledPoint>> islandContour in areaIslands)
            {
                // Each island's line sets are appended in island order into one flat list.
                result.AddRange(GetCuboidalCellsInfill(islandContour, partBoundingBox, extrusionWidthUM, infillPercent, infillAngleDegree, infillExtensionUM, layerIndex, infillLayerHeightMM, absoluteZUM, cellHeightRatio, geometryLayerHeightMM));
            }
            return result;
        }

        /// <summary>
        /// 矩形单元格（cuboidal cells）方式生成单层填充。<br/>
        /// 非实心层：沿 <paramref name="infillAngleDegree"/> 和与之垂直的方向各生成一组平行线；<br/>
        /// 实心层：按挤出宽度生成单方向的密实填充线。<br/>
        /// <paramref name="geometryLayerHeightMM"/>: 用于计算层循环周期母单元格高度的层高（未给出时使用 <paramref name="infillLayerHeightMM"/>）。<br/>
        /// <paramref name="infillLayerHeightMM"/>: 用于计算该层在母单元格高度的所占比例（实际层高）。<br/>
        /// </summary>
        public List<List<Segment>> GetCuboidalCellsInfill(List<List<ScaledPoint>> areaOutlines, BoundingBox partBoundingBox,
            long extrusionWidthUM, double infillPercent, double infillAngleDegree, long infillExtensionUM,
            int layerIndex, double infillLayerHeightMM, long absoluteZUM, double cellHeightRatio = 1.0, double? geometryLayerHeightMM = null)
        {
            // Repeats the island overload's guard, so callers of this overload directly also get
            // an empty list on bad input.
            if (areaOutlines is null || !areaOutlines.Any() || partBoundingBox is null || extrusionWidthUM <= default(long) || infillPercent <= 0.0)
            {
                return new();
            }

            // 被等效密度决定的等效间距
            double lineSpacing = UnitConverter.Convert(extrusionWidthUM) / GetActualInfillPercent(infillPercent) * ConstantProvider.NumericConstants(3);
            // 线循环周期(cell高度，cell是平行六面体母单元)
            double period = QuantizeCellSize(lineSpacing, cellHeightRatio, geometryLayerHeightMM ?? infillLayerHeightMM);
            // Absolute Z is converted before the test, which compares the layer's position against
            // the period using the actual infill layer height.
            if (IsCuboidalCellsSolidLayer(UnitConverter.Convert(absoluteZUM), period, infillLayerHeightMM))
            {
                // A solid layer uses the extrusion width itself as line spacing, in one direction
                // offset from the infill angle by a fixed constant.
                return CuboidalBoundedBuilder.Build(this, areaOutlines, partBoundingBox, extrusionWidthUM, UnitConverter.Convert(extrusionWidthUM),
                       [infillAngleDegree + ConstantProvider.NumericConstants(128)], infillExtensionUM, true, false, null, default(CancellationToken));
            }
            else
            {
                // A single-element array holding 0.0 is passed for both directions; the two calls
                // differ only in the angle, which is 90 degrees apart.
                List<List<Segment>> island = CalculateBasicDirectionPath(areaOutlines, partBoundingBox, extrusionWidthUM, lineSpacing,
                       infillAngleDegree, new double[1], infillExtensionUM, layerIndex);
                List<List<Segment>> island2 = CalculateBasicDirectionPath(areaOutlines, partBoundingBox, extrusionWidthUM, lineSpacing,
                       infillAngleDegree + 90.0, new double[1], infillExtensionUM, layerIndex);
                // The perpendicular set is appended after the first, so every line of the base
                // direction comes before the crossing ones.
                island.AddRange(island2);
                return island;
            }
        }

        /// <summary>
        /// 判断绝对高度 <paramref name="absoluteZUM"/> 所在的层是否为矩形单元格填充的“实心层”。<br/>
        /// 挤出宽度或密度无效时返回 false。
        /// </summary>
        /// <param name="geometryLayerHeightMM">用于计算周期高度的层高</param>
        /// <param name="actualLayerHeightMM">实际层高</param>
        /// <param name="absoluteZUM">绝对层高</param>
        public static bool IsCuboidalCellsSolidLayer(long extrusionWidthUM, double infillPercent, double cellHeightRatio, double geometryLayerHeightMM, double actualLayerHeightMM, long absoluteZUM)
        {
            // Invalid width or density never counts as a solid layer, which also avoids dividing
            // by a zero density below.
            if (extrusionWidthUM <= 0 || infillPercent <= 0) return false;
            // Uses the same spacing formula as the instance method; both must stay in step or the
            // two would disagree on which layers are solid.
            double lineSpacing = UnitConverter.Convert(extrusionWidthUM) / GetActualInfillPercent(infillPercent) * ConstantProvider.NumericConstants(3);
            // Unlike the instance method, no fallback to the actual layer height exists here; the
            // geometry layer height is always required.
            double period = QuantizeCellSize(lineSpacing, cellHeightRatio, geometryLayerHeightMM);
            return IsCuboidalCellsSolidLayer(UnitConverter.Convert(absoluteZUM), period, actualLayerHeightMM);
        }

        /// <summary>
        /// 行距 * ratio = 周期高度（ratio 钳位到 [0.1, 100]），再向上取整为层高的整数倍。
        /// </summary>
        private static double QuantizeCellSize(double periodHeightMiro, double heightRatio, double actualLayerHeightMM)
        {
            // Worked case: spacing 3.0 and ratio 0.5 give 1.5; with layer height 0.4, 1.5/0.4=3.75
            // rounds up to 4, giving a period of 1.6. A ratio of 0.05 would be clamped to 0.1.
            return RoundUpToStep(periodHeightMiro * Math.Clamp(heightRatio, 0.1, 100), actualLayerHeightMM);
        }

        /// <summary>
        /// 把 <paramref name="value"/> 向上取整为 <paramref name="step"/> 的整数倍（至少一倍）；步长过小时原样返回。
        /// </summary>
        private static double RoundUpToStep(double value, double step)
        {
            // A step at or below the threshold constant returns the value unrounded, so a zero or
            // tiny layer height never becomes a divisor.
            if (step <= ConstantProvider.NumericConstants(4))
            {
                return value;
            }
            // The Max with 1 gives at least one step even for a zero or negative value; e.g. value
            // 0 with step 0.2 yields 0.2.
            return Math.Max(1L, (long)Math.Ceiling(value / step)) * step;
        }

        /// <summary>
        /// 生成单层的菱形格子（Diamond）填充，对每个岛分别计算，只保留非空结果。
        /// </summary>
        [Obsolete]
        public virtual List<List<Segment>> GetDiamondInfill(List<List<List<ScaledPoint>>> areaIslands, BoundingBox partBoundingBox,
            long extrusionWidthUM, double infillPercent, double infillAngleDegree, long infillExtensionUM,
            int layerIndex, double infillLayerHeightMM, long absoluteZUM)
        {
            List<List<Segment>> result = [];
            if (areaIslands is null || !areaIslands.Any() || partBoundingBox is null || extrusionWidthUM <= default(long) || infillPercent <= 0.0)
            {
                return result;
            }

            foreach (List<List<ScaledPoint>> islandContour in areaIslands)
            {
                List<List<Segment>> result2 = GetDiamondInfill(islandContour, partBoundingBox, extrusionWidthUM, infillPercent, infillAngleDegree, infillExtensionUM, layerIndex, infillLayerHeightMM, absoluteZUM);
                // Islands that produce no lines add nothing.
                if(result2.Any()) result.AddRange(result2);
            }
            return result;
        }

        /// <summary>
        /// 生成单层的菱形格子（Diamond）填充。<br/>
        /// 1) 轮廓按 <paramref name="infillExtensionUM"/> 膨胀（为 0 时复制），并旋转到填充坐标系；<br/>
        /// 2) 由密度得到格子尺寸，在包围盒上生成格子线；<br/>
        /// 3) 按外轮廓（含其孔洞）裁剪，过滤过短的线，旋转回原角度；<br/>
        /// 4) 相邻点连成线段，并平移回零件位置。
        /// </summary>
        [Obsolete]
        public List<List<Segment>> GetDiamondInfill(List<List<ScaledPoint>> areaOutlines, BoundingBox partBoundingBox,
            long extrusionWidthUM, double infillPercent, double infillAngleDegree, long infillExtensionUM,
            int layerIndex, double infillLayerHeightMM, long absoluteZUM)
        {
            // The context is created per call; its Origin is later added back onto every output
            // point.
            InfillContext4 context = InfillContextFactory2.Create();
            List<List<Segment>> result = new ();
            if (areaOutlines is null || !areaOutlines.Any() || partBoundingBox is null || extrusionWidthUM <= default(long) || infillPercent <= 0.0)
            {
                return result;
            }

            // Origin is assigned before the outlines are converted through the same context.
            context.Origin = OffsetCalculator.Calculate(partBoundingBox);

            PathsD areaOl = PathsConverter.Convert(areaOutlines.Select(context.ConvertOutline).ToList());
            // A zero extension copies the outlines instead of inflating them; a non-zero one
            // inflates them with miter joins.
            PathsD inflatedAreaOl = infillExtensionUM != 0
                ? PathInflater.Inflate(areaOl, UnitConverter.Convert(infillExtensionUM), InfillJoinType.Miter, DefaultJoinSettings.Get(), ConstantProvider.GetConstant(18), ConstantProvider.NumericConstants(3))
                : PathCopier.Copy(areaOl);

            double layerZ = UnitConverter.Convert(absoluteZUM);
            // Converts degrees to radians and subtracts 90 degrees; e.g. 45 degrees gives -π/4, so
            // the area is rotated by +π/4.
            double coordRotAngleRad = infillAngleDegree * Math.PI / 180.0 - Math.PI/2;

            PathsD areaOL = PathRotator.Rotate(inflatedAreaOl, -coordRotAngleRad);

            // Density is clamped between 0 and a fixed upper constant before it scales the pulse
            // width.
            double density = Math.Max(0.0, Math.Min(ConstantProvider.NumericConstants(2), GetActualInfillPercent(infillPercent)));
            double toolPulseWidth = Math.Max(0.0, density * ConstantProvider.NumericConstants(130));
            // A pulse width at or below the threshold returns an empty result, which also keeps
            // the next division away from zero.
            if (toolPulseWidth <= ConstantProvider.NumericConstants(4)) return result;

            // Grid spacing shrinks as pulse width grows, i.e. denser infill packs lines closer.
            double spacingForInfillGeneration = UnitConverter.Convert(extrusionWidthUM) / toolPulseWidth;
            // The length threshold is a constant multiple of the extrusion width, rounded to a
            // whole number.
            double minLineLength = Math.Round(ConstantProvider.NumericConstants(97) * UnitConverter.Convert(extrusionWidthUM));

            var (boundsMin, boundsMax) = BoundsCalculator.GetBounds(areaOL);
            double cellSize = ConstantProvider.NumericConstants(5) * spacingForInfillGeneration;
            // Snapping down to multiples of cellSize keeps the grid fixed to the coordinate axes;
            // e.g. boundsMin.X 7.3 with cellSize 2 gives 6.
            double gridX = Math.Floor(boundsMin.X / cellSize) * cellSize;
            double gridY = Math.Floor(boundsMin.Y / cellSize) * cellSize;
            PointD gridOrigin = new PointD(Math.Min(gridX, boundsMin.X), Math.Min(gridY, boundsMin.Y), layerZ);

            double width = boundsMax.X - gridOrigin.X;
            double height = boundsMax.Y - gridOrigin.Y;
            // Column and row counts cover the area's extent from the grid origin plus a fixed
            // constant margin.
            int columns = (int)(Math.Ceiling(width / spacingForInfillGeneration) + ConstantProvider.NumericConstants(15));
            int rows = (int)(Math.Ceiling(height / spacingForInfillGeneration) + ConstantProvider.NumericConstants(15));

            // The builder receives layerIndex times layer height, not the absolute Z, as its Z
            // value.
            double layerHeightForZCenter = layerIndex * infillLayerHeightMM;
            PathsD cells = DiamondCellBuilder.Build(this, layerHeightForZCenter, toolPulseWidth, extrusionWidthUM, columns, rows, layerZ);

            // Separates outer outlines from holes so each outline is clipped together with only
            // the holes it contains.
            var (outlines, holes) = PathPairSplitter.Split(areaOL);
            foreach (PathD outline in outlines)
            {
                PathDataHolder holder = PathFilterStateFactory.Create();
                holder.Path = outline;
                PathsD outlineHoles = PathCollector.Collect(holes.Where(holder.Contains), PathKind.Clip);
                PathsD clipArea = PathIntersector.Intersect(holder.Path, outlineHoles);

                // The cell pattern is shifted to the grid origin and clipped with the even-odd
                // rule against this outline's clip area.
                PathsD clipped = ClipExecutor.Execute(
                    PathTranslator.Translate(cells, gridOrigin.X, gridOrigin.Y),
                    clipArea,
                    FillRuleMapper.Map(layerZ),
                    InfillFillRule.EvenOdd,
                    ConstantProvider.GetConstant(18),
                    InfillOpenPathMode.None);

                foreach (PathD polyLine in clipped)
                {
                    // Measures the straight distance between the first and last points, not the
                    // length along the path.
                    if (PathCounter.Count(polyLine) >= 2 && DistanceBetween(polyLine.First(), polyLine.Last()) >= minLineLength)
                    {
                        // Rotates back by the positive angle, undoing the earlier rotation into
                        // the grid frame.
                        PathD rotated = PathOffsetter2.Apply(polyLine, coordRotAngleRad);
                        if (PathCounter.Count(rotated) >= 2)
                        {
                            List<Segment> currentPath = new List<Segment>();

                            // Calculate points along the polyline taking 2 at a time - producing segments
                            for (int counter = 0; counter + 1 < PathCounter.Count(rotated); counter += 1)
                            {
                                // Each point is converted, shifted by the context origin back to
                                // the part position, and given Z 0.
                                ScaledPoint start = PointFactory.Create(PathPointAccessor.GetPoint(rotated, counter), 0, 0);
                                ScaledPoint SegmentPoint1 = new ScaledPoint(start.X + context.Origin.X, start.Y + context.Origin.Y, 0L);
                                ScaledPoint end = PointFactory.Create(PathPointAccessor.GetPoint(rotated, counter + 1), 0, 0);
                                ScaledPoint SegmentPoint2 = new ScaledPoint(end.X + context.Origin.X, end.Y + context.Origin.Y, 0L);
                                currentPath.Add(SingletonHolder1305.CreateSegment(SegmentPoint1, SegmentPoint2));
                            }

                            // Each surviving polyline becomes its own list of consecutive
                            // segments.
                            result.Add(currentPath);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 把浮点坐标四舍五入为整数坐标点。
        /// </summary>
        private ScaledPoint ToScaledPoint(PointD point)
        {
            // Rounds X, Y and Z to the nearest whole coordinate.
            return new ScaledPoint((long)LongRounder.Round(point.X), (long)LongRounder.Round(point.Y), (long)LongRounder.Round(point.Z));
        }

        /// <summary>
        /// 两点在 XY 平面上的距离。
        /// </summary>
        private double DistanceBetween(PointD first, PointD second)
        {
            // Z is ignored; only the XY distance is returned.
            double dx = first.X - second.X;
            double dy = first.Y - second.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }
    }
}
