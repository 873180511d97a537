/*
 * Static geometry helpers that work on integer scaled points: finding the nearest boundary point
 * of an island, setting polygon winding by reversing a copy, several kinds of centre, resampling a
 * perimeter at fixed spacing, and basic vector and angle maths. The CalculateCentroid overloads
 * pass work down a chain. The ScaledPoint and island forms delegate to CalculatePolygonCentroid.
 * The ExPolygon form combines that centroid with CalculatePolygonArea to take holes out. The
 * ExPolygons form weights each ExPolygon result by area. Nothing here keeps state between calls,
 * and empty or null input returns the origin or the input itself rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using Aura2.Geometry;
using Aura2.Aura.Engine.Util.GeometryBasics;

namespace Aura2.EntityFiller
{
    /// <summary>
    /// 支撑实体辅助工具类
    /// 提供几何计算、多边形处理、中心检测等辅助功能
    /// </summary>
    public static partial class SupportHelper
    {
        #region 几何工具方法

        public static partial class GeometryUtils
        {
            /// <summary>
            /// 在岛屿中查找距离指定点最近的点
            /// </summary>
            public static ScaledPoint FindClosestPointOnIsland (List<List<ScaledPoint>> island, Point2D point)
            {
                // A null or empty island returns the query point itself as a ScaledPoint with
                // third coordinate 0, so callers never get null back.
                if ( island == null || !island.Any () )
                    return new ScaledPoint (point.X, point.Y, 0);

                // This default survives when every contour is skipped, so an island of only
                // degenerate contours also returns the query point.
                ScaledPoint closestPoint = new ScaledPoint (point.X, point.Y, 0);
                double minDistance = double.MaxValue;

                foreach (var contour in island)
                {
                    // Contours with fewer than two points have no segment to project onto, so they
                    // take no part in the search.
                    if (contour == null || contour.Count < 2)
                        continue;

                    // 使用现有的最近点查找方法
                    var contourClosestPoint = Find_Closest_Point (contour, point);

                    // 计算距离
                    double distance = CalculateDistance (point, contourClosestPoint);
                    // The strict comparison keeps the earlier contour when two contours give the
                    // same distance.
                    if (distance < minDistance)
                    {
                        minDistance = distance;
                        closestPoint = contourClosestPoint;
                    }
                }

                return closestPoint;
            }

            /// <summary>
            /// 确保多边形按照逆时针方向排列
            /// </summary>
            public static List<ScaledPoint> EnsureCounterClockwise (List<ScaledPoint> polygon)
            {
                // Null lists and lists below the minimum point count are returned as they are,
                // with no winding check.
                if (polygon == null || polygon.Count < Constants.LenientGeometry.MIN_POINTS_FOR_POLYGON)
                    return polygon;

                bool isClockwise = Is_Clockwise(polygon);
                
                // 如果是顺时针的，反转点序列得到逆时针
                if (isClockwise)
                {
                    // Reversal works on a copy, so the caller's list is never altered; but an
                    // already counterclockwise polygon comes back as the same instance, so callers
                    // must not assume a new list.
                    var result = new List<ScaledPoint>(polygon);
                    result.Reverse();
                    return result;
                }

                return polygon;
            }

            /// <summary>
            /// 确保多边形按照顺时针方向排列
            /// </summary>
            public static List<ScaledPoint> EnsureClockwise (List<ScaledPoint> polygon)
            {
                // Same guard as EnsureCounterClockwise: null or too-short input comes back
                // unchanged.
                if (polygon == null || polygon.Count < Constants.LenientGeometry.MIN_POINTS_FOR_POLYGON)
                    return polygon;

                bool isClockwise = Is_Clockwise(polygon);

                // 如果是逆时针的，反转点序列得到顺时针
                if (!isClockwise)
                {
                    // Only counterclockwise input is copied and reversed; clockwise input is
                    // returned as the same list object.
                    var result = new List<ScaledPoint>(polygon);
                    result.Reverse();
                    return result;
                }

                return polygon;
            }

            /// <summary>
            /// 反转多边形顶点顺序
            /// </summary>
            public static List<ScaledPoint> ReversePolygon (List<ScaledPoint> polygon)
            {
                if (polygon == null)
                    return polygon;

                // The copy keeps the input list untouched; unlike the Ensure methods, this
                // reverses whatever the current winding is.
                var result = new List<ScaledPoint> (polygon);
                result.Reverse ();
                return result;
            }

            /// <summary>
            /// 计算轮廓中心
            /// </summary>
            public static Point2D CalculateCentroid (List<ScaledPoint> contour)
            {
                // Delegates to the ScaledPoint centroid, which also returns the midpoint for two
                // points. The Point2D overload below reaches that same midpoint through its
                // zero-area fallback.
                return CalculatePolygonCentroid (contour);
            }
            public static Point2D CalculateCentroid (List<Point2D> contour)
            {
                if (contour == null || contour.Count == 0)
                    return new Point2D(0, 0);

                // A single point is its own centroid; without this, the loop would pair the point
                // with itself and fall into the average path anyway.
                if (contour.Count == 1)
                    return contour[0];

                // 计算面积用于加权中心
                long area = 0;
                long cx = 0;
                long cy = 0;

                // Shoelace sums: each cross term is twice the signed area of the triangle formed
                // by the origin and edge p1→p2, and the modulo pairs the last vertex with the
                // first to close the ring.
                for (int i = 0; i < contour.Count; i++)
                {
                    var p1 = contour[i];
                    var p2 = contour[(i + 1) % contour.Count];
                    var cross = p1.X * p2.Y - p2.X * p1.Y;
                    area += cross;
                    cx += (p1.X + p2.X) * cross;
                    cy += (p1.Y + p2.Y) * cross;
                }

                // Zero net area happens for collinear points, such as (0,0),(1,0),(2,0), where
                // every cross term is 0; the vertex mean then gives (1,0).
                if (area == 0)
                {
                    // 如果面积为0，使用简单平均
                    long sumX = 0, sumY = 0;
                    foreach (var p in contour)
                    {
                        sumX += p.X;
                        sumY += p.Y;
                    }
                    return new Point2D(sumX / contour.Count, sumY / contour.Count);
                }

                // area holds the doubled signed area, so dividing by 3 * area gives the standard
                // polygon-centroid formula. For the square (0,0),(2,0),(2,2),(0,2): the cross sum
                // is 8, area stays 8, the cx sum is 24, and cx = 24 / 24 = 1. Integer division
                // truncates the result toward zero.
                cx /= (3 * area);
                cy /= (3 * area);

                // Orientation cancels out. Walking the square clockwise makes the cross sum -8 and
                // the cx sum -24, and -24 / -24 still gives 1.
                return new Point2D(cx, cy);
            }

            /// <summary>
            /// 计算多边形的质心 (Centroid) - 物理重心，适合凸形结构
            /// </summary>
            public static Point2D CalculatePolygonCentroid (List<ScaledPoint> polygon)
            {
                // Same guards as the Point2D overload, but this one returns Point2D values built
                // from ScaledPoint input.
                if (polygon == null || polygon.Count == 0)
                    return new Point2D(0, 0);

                if (polygon.Count == 1)
                    return new Point2D(polygon[0]);

                // With two points the cross terms cancel to zero area, so this shortcut gives the
                // same midpoint the average fallback would, truncated by integer division.
                if (polygon.Count == 2)
                    return new Point2D((polygon[0].X + polygon[1].X) / 2, (polygon[0].Y + polygon[1].Y) / 2);

                // 质心算法（几何重心）
                long area = 0;
                long cx = 0;
                long cy = 0;

                for (int i = 0; i < polygon.Count; i++)
                {
                    var p1 = polygon[i];
                    var p2 = polygon[(i + 1) % polygon.Count];
                    var cross = p1.X * p2.Y - p2.X * p1.Y;
                    area += cross;
                    cx += (p1.X + p2.X) * cross;
                    cy += (p1.Y + p2.Y) * cross;
                }

                // A degenerate ring, either collinear or with lobes whose signed areas cancel,
                // falls back to the plain vertex mean.
                if (area == 0)
                {
                    // 如果面积为0，使用简单平均
                    long sumX = 0, sumY = 0;
                    foreach (var p in polygon)
                    {
                        sumX += p.X;
                        sumY += p.Y;
                    }
                    return new Point2D(sumX / polygon.Count, sumY / polygon.Count);
                }

                // Same formula as the Point2D overload. Dividing by 3 * the doubled area gives
                // the centroid, truncated by integer division.
                cx /= (3 * area);
                cy /= (3 * area);

                return new Point2D(cx, cy);
            }

            /// <summary>
            /// 计算多边形的算术中心 (Arithmetic Center) - 坐标平均值，适合复杂形状
            /// </summary>
            public static Point2D CalculateArithmeticCenter (List<ScaledPoint> polygon)
            {
                // Only a pass-through, so both names always return the same result.
                return CalculatePolygonArithmeticCenter(polygon);
            }

            /// <summary>
            /// 计算多边形的算术中心 (Arithmetic Mean Center) - 坐标平均值
            /// </summary>
            public static Point2D CalculatePolygonArithmeticCenter (List<ScaledPoint> polygon)
            {
                if (polygon == null || polygon.Count == 0)
                    return new Point2D(0, 0);

                long sumX = 0, sumY = 0;
                foreach (var p in polygon)
                {
                    sumX += p.X;
                    sumY += p.Y;
                }

                // Integer division truncates toward zero. For (0,0),(1,0),(0,1) the sums are
                // (1,1), and dividing by 3 gives (0,0).
                return new Point2D(sumX / polygon.Count, sumY / polygon.Count);
            }

            /// <summary>
            /// 计算ExPolygon的面积加权中心
            /// 考虑外轮廓和所有孔洞的相对位置和面积
            /// </summary>
            public static Point2D CalculateCentroid (ExPolygon expoly)
            {
                // A missing outer contour yields the origin, even when holes are present.
                if (expoly == null || expoly.contour == null || expoly.contour.Count == 0)
                    return new Point2D(0, 0);

                // 计算外轮廓的质心（已经包含了面积加权）
                Point2D centroid = CalculatePolygonCentroid(expoly.contour);
                
                // 获取外轮廓的绝对面积
                double totalArea = Math.Abs(CalculatePolygonArea(expoly.contour));
                
                // 如果没有孔洞，直接返回外轮廓质心
                if (expoly.holes == null || expoly.holes.Count == 0)
                    return centroid;
                
                // 从外轮廓质心开始
                long weightedX = (long)(centroid.X * totalArea);
                // Centroid times area is the outer region's first moment. Subtracting each hole's
                // moment and area, then dividing, gives the centroid of what remains. For a 10x10
                // outer square centred at (5,5) with a 2x2 hole centred at (1,1): 500 − 4 = 496,
                // and 496 / 96 ≈ 5.17, which is cast to 5.
                long weightedY = (long)(centroid.Y * totalArea);
                
                // 处理每个孔洞，从质心中扣除孔洞的影响
                foreach (var hole in expoly.holes)
                {
                    // Holes below the minimum point count are left out of both the moment and the
                    // area, so they do not shift the result.
                    if (hole == null || hole.Count < Constants.LenientGeometry.MIN_POINTS_FOR_POLYGON)
                        continue;
                    
                    Point2D holeCentroid = CalculatePolygonCentroid(hole);
                    
                    // 孔洞面积取绝对值（通常是负值）
                    double holeArea = Math.Abs(CalculatePolygonArea(hole));
                    
                    // 从总质心中减去孔洞的贡献
                    weightedX -= (long)(holeCentroid.X * holeArea);
                    // Each moment is cast to long before subtracting, so fractional parts are
                    // dropped at every step as well as at the end.
                    weightedY -= (long)(holeCentroid.Y * holeArea);
                    totalArea -= holeArea;
                }
                
                // 如果总面积变得很小（孔洞过大），返回外轮廓质心
                if (totalArea <= 0.0)
                    return centroid;
                
                // 计算最终加权中心
                return new Point2D(
                    (long)(weightedX / totalArea),
                    (long)(weightedY / totalArea)
                );
            }

            /// <summary>
            /// 计算岛屿(包含多个轮廓)的中心
            /// </summary>
            public static Point2D CalculateCentroid (List<List<ScaledPoint>> island)
            {
                return CalculateIslandCenter(island);
            }

            /// <summary>
            /// 计算岛屿的中心 (基于第一个轮廓)
            /// </summary>
            public static Point2D CalculateIslandCenter (List<List<ScaledPoint>> island)
            {
                if (island == null || island.Count == 0)
                    return new Point2D(0, 0);

                // Only the first contour is used; any later contours in the island, holes
                // included, do not affect the result. A null or empty first contour gives the
                // origin even if other contours exist.
                if (island[0] != null && island[0].Count > 0)
                    return CalculatePolygonCentroid(island[0]);

                return new Point2D(0, 0);
            }

            /// <summary>
            /// 计算ExPolygons集合的整体中心
            /// </summary>
            public static Point2D CalculateCentroid (ExPolygons expolygons)
            {
                if (expolygons == null || expolygons.Count == 0)
                    return new Point2D(0, 0);

                long totalX = 0, totalY = 0;
                double totalArea = 0;

                foreach (var expoly in expolygons)
                {
                    if (expoly != null && expoly.contour != null && expoly.contour.Count > 0)
                    {
                        var center = CalculateCentroid(expoly);
                        // The weight is the outer contour's full area, not the net area after
                        // holes, while the centre itself does account for holes.
                        var area = Math.Abs(CalculatePolygonArea(expoly.contour));

                        // ExPolygons with zero area add nothing, so they cannot pull the combined
                        // centre.
                        if (area > 0.0)
                        {
                            totalX += (long)(center.X * area);
                            totalY += (long)(center.Y * area);
                            totalArea += area;
                        }
                    }
                }

                // When no entry had positive area, the centroid of the first ExPolygon with a
                // non-empty contour is used, ignoring its holes.
                if (totalArea <= 0.0)
                {
                    foreach (var expoly in expolygons)
                    {
                        if (expoly != null && expoly.contour != null && expoly.contour.Count > 0)
                        {
                            return CalculatePolygonCentroid(expoly.contour);
                        }
                    }
                    return new Point2D(0, 0);
                }

                // Area-weighted mean of the per-ExPolygon centres, truncated to whole scaled units
                // by the cast.
                return new Point2D(
                    (long)(totalX / totalArea),
                    (long)(totalY / totalArea)
                );
            }

            /// <summary>
            /// 计算BoundingBox的中心
            /// </summary>
            public static Point2D CalculateCentroid (BoundingBox bbox)
            {
                if (bbox == null) return new Point2D(0.0, 0.0);
                // Midpoint of the box diagonal: Min (0,0) and Max (10,4) give (5,2).
                return new Point2D(
                    (bbox.Min.X + bbox.Max.X) / 2,
                    (bbox.Min.Y + bbox.Max.Y) / 2
                );
            }

            /// <summary>
            /// 在多边形周围均匀采样点 (沿多边形外边缘)
            /// </summary>
            public static List<Point2D> SamplePointsOnPolygon (List<ScaledPoint> polygon, double spacingMM)
            {
                var result = new List<Point2D>();
                if (polygon == null || polygon.Count < 2 || spacingMM <= 0.0)
                    return result;

                // Spacing is converted to scaled units so it can be compared with segment lengths
                // measured in the same integer coordinates.
                long spacing = UnScaledUtil.ToScaledLength(spacingMM);
                // The leftover distance carries across vertices, so samples stay evenly spaced
                // around corners instead of restarting on each edge.
                double cumulativeDistance = 0.0;

                for (int i = 0; i < polygon.Count; i++)
                {
                    var p1 = polygon[i];
                    var p2 = polygon[(i + 1) % polygon.Count];

                    long dx = p2.X - p1.X;
                    long dy = p2.Y - p1.Y;
                    // dx*dx + dy*dy is computed in long before the conversion to double.
                    double segmentLength = Math.Sqrt((double)(dx * dx + dy * dy));

                    // 如果线段太短，跳过
                    if (segmentLength < Constants.Validation.TOLERANCE) continue;

                    cumulativeDistance += segmentLength;

                    // 沿线段采样
                    while (cumulativeDistance >= spacing)
                    {
                        // t is the fraction of this edge to step back from p2. With spacing 10
                        // along (0,0)→(25,0): the distance is 25, so t = 0.6 gives x = 10, then t
                        // = 0.2 gives x = 20, and 5 is carried. On the next edge, (25,0)→(25,25),
                        // the distance reaches 30, t = 0.8, and the sample lands at (25,5).
                        double t = (cumulativeDistance - spacing) / segmentLength;
                        long x = (long)(p2.X - t * dx);
                        long y = (long)(p2.Y - t * dy);

                        result.Add(new Point2D(x, y));
                        cumulativeDistance -= spacing;
                    }
                }

                // No sample is placed at the starting vertex itself; the first sample lies one
                // full spacing along the perimeter from it.
                return result;
            }

            #region 向量与角度计算函数

            /// <summary>
            /// 线性插值函数
            /// </summary>
            /// <param name="a">起始值</param>
            /// <param name="b">结束值</param>
            /// <param name="t">插值参数 (0.0~1.0)</param>
            /// <returns>插值结果</returns>
            public static double Lerp (double a, double b, double t)
            {
                // t is not clamped, so values outside 0..1 extrapolate: Lerp(0, 10, 1.5) gives 15.
                return a + (b - a) * t;
            }

            /// <summary>
            /// 钳制函数
            /// </summary>
            /// <param name="value">待钳制的值</param>
            /// <param name="min">最小值</param>
            /// <param name="max">最大值</param>
            /// <returns>钳制后的结果</returns>
            public static double Clamp (double value, double min, double max)
            {
                if (value < min) return min;
                if (value > max) return max;
                return value;
            }
            /// <summary>
            /// 钳制函数 - long类型版本
            /// </summary>
            /// <param name="value">待钳制的值</param>
            /// <param name="min">最小值</param>
            /// <param name="max">最大值</param>
            /// <returns>钳制后的结果</returns>
            public static long Clamp (long value, long min, long max)
            {
                if (value < min) return min;
                if (value > max) return max;
                return value;
            }

            /// <summary>
            /// 检查两个double值是否几乎相等
            /// </summary>
            /// <param name="a">值A</param>
            /// <param name="b">值B</param>
            /// <param name="epsilon">容差值</param>
            /// <returns>如果几乎相等返回true，否则返回false</returns>
            public static bool NearlyEqual (double a, double b, double epsilon = 1e-9)
            {
                // The tolerance is absolute, not relative, so the default 1e-9 suits values near
                // unit scale rather than large scaled coordinates.
                return Math.Abs (a - b) < epsilon;
            }

            /// <summary>
            /// 计算两个向量的点积
            /// </summary>
            /// <param name="v1">向量1</param>
            /// <param name="v2">向量2</param>
            /// <returns>点积结果</returns>
            public static long DotProduct (Point2D v1, Point2D v2)
            {
                return v1.X * v2.X + v1.Y * v2.Y;
            }

            /// <summary>
            /// 计算两个向量的叉积
            /// </summary>
            /// <param name="v1">向量1</param>
            /// <param name="v2">向量2</param>
            /// <returns>叉积结果</returns>
            public static long CrossProduct (Point2D v1, Point2D v2)
            {
                // The sign gives the turn direction. It is positive when v2 lies counterclockwise
                // of v1 in a y-up frame, negative when clockwise, and zero when the vectors are
                // parallel.
                return v1.X * v2.Y - v1.Y * v2.X;
            }

            /// <summary>
            /// 归一化向量
            /// </summary>
            /// <param name="vector">待归一化的向量</param>
            /// <returns>归一化后的单位向量</returns>
            public static Point2D Normalize (Point2D vector)
            {
                var length = VectorLength(vector);
                // A vector shorter than the tolerance has no usable direction, so the origin is
                // returned instead of dividing by a near-zero length.
                if (length < Constants.Validation.TOLERANCE)
                    return new Point2D(0, 0);
                return new Point2D(vector.X / length, vector.Y / length);
            }

            /// <summary>
            /// 计算向量长度
            /// </summary>
            /// <param name="vector">输入向量</param>
            /// <returns>向量长度</returns>
            public static double VectorLength (Point2D vector)
            {
                return Math.Sqrt ( vector.X * vector.X + vector.Y * vector.Y );
            }

            /// <summary>
            /// 计算两点之间的向量
            /// </summary>
            /// <param name="from">起始点</param>
            /// <param name="to">目标点</param>
            /// <returns>从起始点到目标点的向量</returns>
            public static Point2D Vector (Point2D from, Point2D to)
            {
                // Uses Point2D's subtraction operator, so the result points from "from" toward
                // "to".
                return to - from;
            }

            /// <summary>
            /// 计算两点构成的理论角度 (弧度)
            /// </summary>
            public static double CalculateAngle (Point2D p1, Point2D p2)
            {
                long dx = p2.X - p1.X;
                long dy = p2.Y - p1.Y;
                // Atan2 returns a value in [−π, π] measured from the +x axis: (0,0)→(0,5) gives
                // π/2, and identical points give 0.
                return Math.Atan2 ( dy, dx );
            }

            /// <summary>
            /// 计算两个向量之间的夹角 (弧度)
            /// </summary>
            /// <param name="v1">向量1</param>
            /// <param name="v2">向量2</param>
            /// <returns>夹角 (0~π)</returns>
            public static double AngleBetween (Point2D v1, Point2D v2)
            {
                var dot = DotProduct(v1, v2);
                var len1 = VectorLength(v1);
                var len2 = VectorLength(v2);

                // A near-zero vector has no direction, so 0 is returned instead of dividing by a
                // tiny length.
                if (len1 < Constants.Validation.TOLERANCE || len2 < Constants.Validation.TOLERANCE)
                    return 0.0;

                var cosAngle = dot / (len1 * len2);
                // Floating rounding can push the ratio slightly past ±1, and Acos would then
                // return NaN; clamping keeps parallel vectors at exactly 0 or π.
                cosAngle = Clamp ( cosAngle, -1.0, 1.0 );

                return Math.Acos ( cosAngle );
            }
            #endregion 向量与角度计算函数
            #region 打印几何信息
            /// <summary>
            /// 打印多边形信息用于调试
            /// </summary>
            public static void PrintPolygonInfo (List<ScaledPoint> polygon, string name = "Polygon")
            {
                if (polygon == null) return;
                // Area, winding and centroid are computed whenever the method is called. Only the
                // Debug.WriteLine calls depend on the DEBUG symbol, so the output appears only in
                // debug builds.
                double area = CalculatePolygonArea ( polygon );
                bool isClockwise = Is_Clockwise ( polygon );
                var centroid = CalculatePolygonCentroid ( polygon );

                System.Diagnostics.Debug.WriteLine ( $"{name}: {polygon.Count} 点" );
                System.Diagnostics.Debug.WriteLine ( $"  面积: {area:F2} (正为CCW, 负为CW)" );
                System.Diagnostics.Debug.WriteLine ( $"  方向: {(isClockwise ? "顺时针" : "逆时针")}" );
                System.Diagnostics.Debug.WriteLine ( $"  质心: ({centroid.X}, {centroid.Y})" );
            }
            #endregion
        }
        #endregion

    }
}
