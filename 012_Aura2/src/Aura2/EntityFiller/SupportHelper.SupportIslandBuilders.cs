/*
 * Turns polygons into closed segment paths and assembles SupportIslandContent records, which hold
 * wall lines, perimeter lines and the source polygons with containsPerimeter set, for several
 * kinds of support island. Each island builder reads settings through
 * SingletonHolder2975.GetSettings(sessionSet), derives widths, spacings and angles from them, and
 * passes the polygons to infill or inset helpers whose output fills the record. Helpers alongside
 * them trim segment paths from their ends by a length, offset contours inward by half a gap, pick
 * an infill delegate for a tree body infill type, and build interface infill lines for classic
 * supports.
 */
using Aura2;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;
using Aura2.Geometry;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura2.Aura.Models.Enums;

namespace Aura2.EntityFiller
{
    /// <summary>
    /// SupportHelper 类，提供树状支撑和经典支撑的生成工具方法
    /// </summary>
    public static partial class SupportHelper
    {
        /// <summary>
        /// 将多边形转换为线段路径（外轮廓）
        /// </summary>
        /// <param name="polygon">输入的多边形（点序列）</param>
        /// <returns>线段路径列表</returns>
        public static List<Segment> GetSegmentPathFromPolygon(List<ScaledPoint> polygon)
        {
            List<Segment> result = new List<Segment>();
            if (polygon == null || polygon.Count < 2)  // 少于2个点则无法构成线段
            {
                return result;
            }
            // 依次连接相邻点（末点与首点相连）
            for (int i = 0; i < polygon.Count; i += 1)
            {
                ScaledPoint currentPoint = polygon[i];
                // The modulo wraps the last index back to 0, so the ring is closed: three points
                // give 0→1, 1→2 and 2→0, and two points give A→B and B→A.
                ScaledPoint nextPoint = polygon[(i + 1) % polygon.Count];
                // 生成线段
                Segment segment = new Segment();
                segment.A=currentPoint;
                segment.B=nextPoint;
                result.Add(segment);
            }
            return result;
        }

        /// <summary>
        /// 从轮廓生成周边线（多边形集合）
        /// </summary>
        /// <param name="contour">输入的轮廓（多边形集合）</param>
        /// <returns>周边线路径列表</returns>
        public static List<List<Segment>> GeneratePerimetersFromContour(List<List<ScaledPoint>> contour)
        {
            List<List<Segment>> res = new List<List<Segment>>();
            // Every polygon adds one entry, even an empty list for a null or one-point polygon, so
            // the output stays index-aligned with the contour list.
            foreach (var polygon in contour)
            {
                List<Segment> ways = GetSegmentPathFromPolygon(polygon);
                res.Add(ways);
            }
            return res;
        }

        /// <summary>
        /// 生成树状支撑岛（带支撑间隙）
        /// </summary>
        private static SupportIslandContent BuildInfillIsland(
            SessionSet sessionSet,
            List<List<ScaledPoint>> polygons,
            int acc,
            long width,
            BoundingBox box_,
            InfillHelperPlastic infillHelper)
        {
            // 参数校验
            if (width <= 0)
            {
                // Width is checked before any settings are read, so a bad width fails without
                // touching the session.
                throw new ArgumentOutOfRangeException(nameof(width), width, "支岛长度太短");
            }

            var settings = SingletonHolder2975.GetSettings(sessionSet);

            // 计算界面填充角度
            double interfaceAngle = SingletonHolder1667.cvjg(settings) + ConstantProvider.NumericConstants(108);
            // The first tuple item becomes the island's wall as is; the second holds raw fill
            // lines that are clipped against box_ in the next call, with interfaceAngle computed
            // above as a settings angle plus NumericConstants(108).
            var (perimeter, rawInfills) = SingletonHolder1447.cvho(polygons, BoundsA.cuhc(settings), width);

            // 生成填充线并裁剪
            var infills = SingletonHolder1537.cvig(rawInfills, box_, BoundsA.cuhc(settings), SingletonHolder1307.cvgm(settings, false),
                TreeInterfaceSupportInfillType.ZigZag, SingletonHolder1347.cvgu(settings), ocx.ctvq(settings), acc,
                SingletonHolder1507.cvia(settings), width, true, infillHelper, interfaceAngle, width, null);
            // The return value is not kept, so this call matters only for what it does to the
            // infills list.
            SingletonHolder1547.cvii(infills, ConstantProvider.GetConstant(45));

            // 构建树状支撑岛结果
            var contentTower = new SupportIslandContent();
            // Field contents differ from their names here: wall gets the outline from cvho and
            // perimeter gets the clipped fill lines.
            contentTower.wall = perimeter;
            contentTower.perimeter = infills;
            contentTower.polygons = polygons;
            contentTower.containsPerimeter = true;

            return contentTower;
        }

        /// <summary>
        /// 生成支撑岛（边界填充）
        /// </summary>
        private static SupportIslandContent BuildBoundaryIsland(
            SessionSet sessionSet,
            List<List<ScaledPoint>> polygons,
            int acc,
            long width,
            InfillHelperPlastic infillHelper)
        {
            // 参数校验
            if (width <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(width), width, "支岛长度太短");
            }

            var settings = SingletonHolder2975.GetSettings(sessionSet);

            // 计算基础参数
            long oneDistanceWInter = Math.Max(0L, (long)DoubleRounder.citj(SingletonHolder1377.cvha(settings)));
            // The line width passed on is derived by cgeg from two settings values, not taken from
            // the width argument, which is only validated.
            long layAqWidth = ExtentCalculator.cgeg(BoundsA.cuhc(settings), BoundsB.cuhe(settings));
            double infillAngle = SingletonHolder1727.cvjs(SingletonHolder1337.cvgs(settings), SingletonHolder1347.cvgu(settings), ocx.ctvq(settings), acc);

            // 生成支撑填充线
            var walls = SingletonHolder1747.cvjw(polygons, layAqWidth, oneDistanceWInter, infillAngle,
                SingletonHolder1737.cvju(settings) > 0, infillHelper);

            // 构建支撑岛结果
            var contentTower = new SupportIslandContent();
            // No separate wall is produced; all generated lines go into perimeter.
            contentTower.wall = new List<List<Segment>>();
            contentTower.perimeter = walls;
            contentTower.polygons = polygons;
            contentTower.containsPerimeter = true;

            return contentTower;
        }

        /// <summary>
        /// 根据会话设置生成经典支撑岛
        /// </summary>
        private static SupportIslandContent BuildInsetIsland(
            SessionSet sessionSet,
            List<List<ScaledPoint>> polygons,
            int acc,
            InsetPlasticHelper perimeterHelper)
        {
            var settings = SingletonHolder2975.GetSettings(sessionSet);

            // Same clamp as in BuildBoundaryIsland, but the spacing and width come from different
            // settings entries.
            long oneDistanceWInter = Math.Max(0L, (long)DoubleRounder.citj(SingletonHolder1757.cvjy(settings)));
            long layAqWidth = ExtentCalculator.cgeg(SingletonHolder1617.cviw(settings), BoundsB.cuhe(settings));
            // The whole record is built by cvkc; this method only gathers the settings values and
            // normalizes the angle with AngleMath.cfnm.
            return SingletonHolder1777.cvkc(polygons, layAqWidth, oneDistanceWInter, AngleMath.cfnm(SingletonHolder1347.cvgu(settings)), acc,
                SingletonHolder1767.cvka(settings), SingletonHolder1737.cvju(settings), perimeterHelper);
        }

        /// <summary>
        /// 生成经典支撑岛（墙体与填充）
        /// </summary>
        private static SupportIslandContent BuildClassicSupportIsland(
            List<List<ScaledPoint>> polygons,
            long startOffset,
            long endOffset,
            double angle,
            int accLayer,
            ClassicSupportBodyInfillType bodyInfillType,
            int wallCount,
            InsetPlasticHelper perimeterHelper)
        {
            // The angle argument is stored in Density and accLayer in baqu; the struct is later
            // passed by ref to each fill call.
            InfillSettings infillSettings = default;
            infillSettings.StartOffset = startOffset;
            infillSettings.Density = angle;
            infillSettings.baqu = accLayer;
            infillSettings.BodyInfillType = bodyInfillType;
            infillSettings.EndOffset = endOffset;

            // Casting to uint turns negatives into huge values, so one comparison rejects both: -1
            // becomes 4294967295 and fails, while only 0, 1 and 2 pass.
            if ((uint)wallCount > 2u)
            {
                throw new ArgumentOutOfRangeException(global::StringTable.GetFormatString(40959), wallCount, global::StringTable.GetFormatString(40932));
            }

            // With no walls the polygons are filled directly, which is why perimeterHelper may be
            // null on this path.
            if (wallCount == 0)
            {
                var contentTower1 = new SupportIslandContent();
                contentTower1.wall = new List<List<Segment>>();
                contentTower1.perimeter = SingletonHolder1787.cvke(polygons, ref infillSettings);
                contentTower1.polygons = polygons;
                contentTower1.containsPerimeter = true;

                return contentTower1;
            }

            // The helper is only required once walls are requested.
            ArgumentNullException.ThrowIfNull(perimeterHelper, nameof(perimeterHelper));

            // The checked cast throws OverflowException when StartOffset does not fit in an int
            // instead of silently truncating.
            int layAqWidth1 = checked((int)infillSettings.StartOffset);

            // The call yields the inner regions to fill, two wall sets and a fourth value that is
            // discarded.
            var (infills, wall, wall2, ignore) = Holder1872.cabm(perimeterHelper, layAqWidth1, wallCount, polygons, false, true, false, true, true, true, false);

            List<List<Segment>> data3 = new List<List<Segment>>();
            // Both wall sets are flattened into one list, wall first and then wall2.
            data3.AddRange(PolygonHelper.MakeAHugeMess<List<Segment>>(wall));
            data3.AddRange(PolygonHelper.MakeAHugeMess<List<Segment>>(wall2));

            List<List<Segment>> data4 = new List<List<Segment>>();
            // Each inner region is filled with the same infillSettings passed by ref, so any
            // change cvke makes to it carries over to the next region.
            foreach (var polygon in infills)
            {
                data4.AddRange(SingletonHolder1787.cvke(polygon, ref infillSettings));
            }

            SupportIslandContent contentTower = new SupportIslandContent();
            contentTower.wall = data3;
            contentTower.perimeter = data4;
            contentTower.polygons = polygons;
            contentTower.containsPerimeter = true;

            return contentTower;
        }

        /// <summary>
        /// 从每组周边线末端裁去指定长度
        /// </summary>
        private static void TrimPerimetersToLength(List<List<Segment>> wall, long width)
        {
            // A null list or a non-positive width leaves the paths unchanged.
            if (wall == null || width <= 0)
            {
                return;
            }

            // Paths are visited from the back so RemoveAt does not shift the indices still to be
            // visited.
            for (int i = wall.Count - 1; i >= 0; i--)
            {
                var segments = wall[i];
                long length = width;
                // Length is consumed from the end of each path: segments of 3, 4 and 5 with width
                // 7 drop the 5 (2 left), then the 4 is longer than 2, so it is replaced by Item1
                // of byqt with 2.
                for (int j = segments.Count - 1; j >= 0 && length > 0; j--)
                {
                    var segmentLength = SingletonHolder1345.bygd(segments[j]);
                    if (segmentLength <= length)
                    {
                        length -= segmentLength;
                        segments.RemoveAt(j);
                    }
                    else
                    {
                        segments[j] = SingletonHolder2725.byqt(segments[j], (int)length).Item1;
                        length = 0;
                    }
                }
                // A path whose segments were all consumed is removed entirely.
                if (segments.Count == 0)
                {
                    wall.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// 将轮廓向内偏移半个间隙后生成周边线
        /// </summary>
        internal static List<List<Segment>> OffsetContourPerimeters(List<List<ScaledPoint>> polygons, long gap)
        {
            // Empty input or a non-positive gap gives a new empty list; otherwise the offset is
            // -gap/2 in integer division, so a gap of 5 offsets by -2.
            return polygons.TrueAny() && gap > 0
                ? SingletonHolder1457.cvhq(Holder1982.caci(polygons, -gap / 2, 0, true))
                : (new List<List<Segment>>());
        }

        /// <summary>
        /// 根据树状支撑主体填充类型选择填充生成方法
        /// </summary>
        private static Func<List<List<List<ScaledPoint>>>, BoundingBox, long, int, double, long, int, double, long, List<List<Segment>>> GetInfillGenerator(
            TreeSupportBodyInfillType infillType,
            InfillHelperPlastic infillHelper)
        {
            // The helper is checked before the switch, so even a supported type throws when it is
            // null.
            if (infillHelper == null)
            {
                throw new ArgumentNullException(global::StringTable.GetFormatString(40726));
            }

            // Each case returns a method group bound to this helper instance, so the delegate uses
            // that helper's state when invoked later.
            switch (infillType)
            {
                case TreeSupportBodyInfillType.Line:
                    return infillHelper.GetLineInfill;
                case TreeSupportBodyInfillType.Grid:
                    return infillHelper.GetGridInfill;
                case TreeSupportBodyInfillType.ZigZag:
                    return infillHelper.GetZigZagInfill;
                case TreeSupportBodyInfillType.Honeycomb:
                    return infillHelper.GetHoneycombInfill;
                default:
                    throw new ArgumentOutOfRangeException(global::StringTable.GetFormatString(40705), infillType, null);
            }
        }

        /// <summary>
        /// 计算当前层的主体填充角度
        /// </summary>
        private static double ComputeBodyInfillSpacing(TreeSupportBodyInfillType infillType, int layerIndex, double baseAngle, double angleStep)
        {
            double angle = baseAngle;
            // Only Line and ZigZag rotate per layer: a base of 0, a step of 90 and layer 3 give
            // 270 before normalizing; Grid and Honeycomb keep the base angle.
            if (infillType == TreeSupportBodyInfillType.Line || infillType == TreeSupportBodyInfillType.ZigZag)
            {
                angle += layerIndex * angleStep;
            }
            return AngleMath.cfnm(angle);
        }

        /// <summary>
        /// 根据配置计算宽度
        /// </summary>
        private static double ComputeProfileWidth(ProfileTotal profile)
        {
            // The sign of cvkg picks the flag passed to cuhg: zero or below passes true, positive
            // passes false.
            if (SingletonHolder1797.cvkg(profile) <= 0)
            {
                return HeightCalculator.cuhg(profile, true);
            }
            return HeightCalculator.cuhg(profile, false);
        }

        /// <summary>
        /// 生成经典支撑的界面填充线
        /// </summary>
        private static List<List<Segment>> GenerateInterfaceSupportInfill(
            List<List<List<ScaledPoint>>> paths,
            BoundingBox bounds,
            long lineWidth,
            double extraSpacing,
            ClassicInterfaceSupportInfillType infillType,
            double baseAngle,
            NormalSupportStyle style,
            int layerIndex,
            double density,
            long fallbackGap,
            bool applyGap,
            InfillHelperPlastic infillHelper,
            double? angleOverride = null,
            long? seed = null,
            double? secondarySpacing = null)
        {
            InfillArguments args = default;
            args.Seed = seed;
            args.Bounds = bounds;
            args.Helper = infillHelper;
            ClassicInterfaceSupportInfillType type = infillType;
            args.Paths2 = paths;
            // With applyGap the base spacing combines lineWidth with the seed, or fallbackGap when
            // there is no seed, through cgeg; otherwise it is just lineWidth.
            args.bara = applyGap ? ExtentCalculator.cgeg(lineWidth, args.Seed.GetValueOrDefault(fallbackGap)) : lineWidth;

            // Negative extra spacing is clamped to 0, and the checked sum throws on overflow
            // rather than wrapping.
            long extra = Math.Max(0L, (long)DoubleRounder.citj(extraSpacing));
            long spacing = checked(args.bara + extra);

            double? overrideValue = angleOverride;
            // An explicit angleOverride wins; otherwise the angle comes from the type, base angle,
            // style and layer, and both paths are normalized next.
            double angle = overrideValue.HasValue
                ? overrideValue.GetValueOrDefault()
                : SingletonHolder1727.cvjs(type, baseAngle, style, layerIndex);
            angle = AngleMath.cfnm(angle);

            // A seed replaces the caller's bounds with a box built from two constant points, and
            // the rest of this method then works with that box.
            if (args.Seed.HasValue)
            {
                args.Bounds = SingletonHolder4305.bzcy(
                    new ScaledPoint((long)ConstantProvider.GetConstant(238), (long)ConstantProvider.GetConstant(238), 0L),
                    new ScaledPoint((long)ConstantProvider.GetConstant(9), (long)ConstantProvider.GetConstant(9), 0L));
            }

            // Concentric returns early and ignores the angle.
            if (type == ClassicInterfaceSupportInfillType.Concentric)
            {
                return SingletonHolder1807.cvki(args.Helper, args.Paths2, args.Bounds, lineWidth, spacing, 0);
            }

            if (type == ClassicInterfaceSupportInfillType.Grid)
            {
                // Grid doubles the spacing and draws two passes, the second rotated by
                // NumericConstants(108): a spacing of 400 gives passes 800 apart.
                long gridSpacing = checked(spacing * 2);
                if (applyGap)
                {
                    List<List<Segment>> gapLines = SingletonHolder1817.cvkk(gridSpacing, angle, ref args);
                    gapLines.AddRange(SingletonHolder1817.cvkk(gridSpacing, angle + ConstantProvider.NumericConstants(108), ref args));
                    return gapLines;
                }
                List<List<Segment>> gridLines = SingletonHolder1827.cvkm(args.Helper, args.Paths2, args.Bounds, lineWidth, gridSpacing, angle, 0);
                gridLines.AddRange(SingletonHolder1827.cvkm(args.Helper, args.Paths2, args.Bounds, lineWidth, gridSpacing, angle + ConstantProvider.NumericConstants(108), 0));
                return gridLines;
            }

            // After the Concentric and Grid branches, any type other than Lines or ZigZag is
            // rejected here.
            if (type != ClassicInterfaceSupportInfillType.Lines && type != ClassicInterfaceSupportInfillType.ZigZag)
            {
                throw new ArgumentOutOfRangeException(global::StringTable.GetFormatString(40828), infillType, global::StringTable.GetFormatString(40802));
            }

            // Without a seed, Lines and ZigZag both use the plain line generator with the combined
            // spacing.
            if (!args.Seed.HasValue)
            {
                return SingletonHolder1817.cvkk(spacing, angle, ref args);
            }

            // The secondary spacing falls back to extraSpacing when none is given and is clamped
            // at 0; cvko must return 1 for the obc.ctsc path to be taken.
            long secondary = Math.Max(0L, (long)DoubleRounder.citj(secondarySpacing.GetValueOrDefault(extraSpacing)));
            if ((int)SingletonHolder1837.cvko(type, args.bara, checked(args.bara + secondary)) != 1)
            {
                return SingletonHolder1817.cvkk(spacing, angle, ref args);
            }

            // default(CancellationToken) means this generation cannot be cancelled.
            return obc.ctsc(args.Paths2, args.Bounds, args.bara, spacing, angle, default(CancellationToken));
        }
    }
}
