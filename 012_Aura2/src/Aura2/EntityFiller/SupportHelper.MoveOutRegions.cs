/*
 * Geometry helpers for integer-coordinate ScaledPoint polygons: bounding boxes, in-place
 * translation, vector rescaling, polygon offset and union, and a box outcode. MoveOutTreeRegions
 * expands the tree regions and unions them with the clearance. It then passes the expanded set as
 * the hard forbidden area and the unioned set as the dilated area to MoveOutPolygonsPrepared. That
 * method pushes the point toward the nearest dilated border, capped by a maximum move distance.
 * OffsetPolygons and UnionPolygons drop polygons with fewer than three points, run a geometry
 * engine and simplify the output through CleanPolygons2. On failure they fall back to their input
 * or an empty list instead of throwing.
 */
using Geom = Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.PostProcessors.Blocks;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Aura2.EntityFiller
{
    public static partial class SupportHelper
    {
        public static partial class GeometryUtils
        {
            private static readonly GeometryJoinType DefaultJoinType = GeometryJoinType.Round;

            /// <summary>
            /// Получает bbox для списка точек.
            /// </summary>
            /// <param name="points"></param>
            /// <returns></returns>
            public static Geom.BoundingBox GetBoundingBox2(List<ScaledPoint> points)
            {
                // Null or empty input gives a degenerate box at the origin, which looks the same
                // as the box of a single point at (0,0).
                if (points == null || !points.Any())
                {
                    return new Geom.BoundingBox(
                        new ScaledPoint(0, 0, 0),
                        new ScaledPoint(0, 0, 0));
                }

                // Seeding with the first point avoids sentinel values; the loop visits that point
                // again, which changes nothing.
                long minX = points[0].X;
                long minY = points[0].Y;
                long maxX = points[0].X;
                long maxY = points[0].Y;

                foreach (var point in points)
                {
                    if (point.X < minX) minX = point.X;
                    if (point.Y < minY) minY = point.Y;
                    if (point.X > maxX) maxX = point.X;
                    if (point.Y > maxY) maxY = point.Y;
                }

                // Z is always written as 0, so the box is two-dimensional. Example: points (5,2)
                // and (-1,7) give Min (-1,2) and Max (5,7).
                return new Geom.BoundingBox(
                    new ScaledPoint(minX, minY, 0),
                    new ScaledPoint(maxX, maxY, 0));
            }

            /// <summary>
            /// Получает bbox для списка полигонов Cluster-а
            /// </summary>
            /// <param name="island"></param>
            /// <returns></returns>
            public static Geom.BoundingBox GetBoundingBox3(List<List<ScaledPoint>> island)
            {
                if (island == null || !island.Any())
                {
                    return new Geom.BoundingBox(new ScaledPoint(0, 0, 0), new ScaledPoint(0, 0, 0));
                }

                // Sentinels are used here because the first polygon may be null or empty, and
                // those polygons are skipped below.
                long minX = long.MaxValue;
                long minY = long.MaxValue;
                long maxX = long.MinValue;
                long maxY = long.MinValue;

                    foreach (var polygon in island)
                    {
                        if (polygon != null && polygon.Any())
                        {
                            foreach (var point in polygon)
                            {
                                if (point.X < minX) minX = point.X;
                                if (point.Y < minY) minY = point.Y;
                                if (point.X > maxX) maxX = point.X;
                                if (point.Y > maxY) maxY = point.Y;
                            }
                        }
                    }

                // The sentinels survive only if every polygon was null or empty, so that case also
                // returns the origin box, as empty input does.
                if (minX == long.MaxValue || maxX == long.MinValue)
                {
                    return new Geom.BoundingBox(new ScaledPoint(0, 0, 0), new ScaledPoint(0, 0, 0));  
                }
                return new Geom.BoundingBox(new ScaledPoint(minX, minY, 0), new ScaledPoint(maxX, maxY, 0));
            }

            /// <summary>
            /// Смещает все полилинии: все x увеличиваются на dx, все y — на dy.
            /// </summary>
            public static void TranslatePolylines(List<List<ScaledPoint>> polylines, long dx, long dy)
            {
                // Each polyline is changed in place through TranslatePolyline; nothing is copied,
                // and a null list throws on the foreach.
                foreach (var pl in polylines)
                {
                    TranslatePolyline(pl, dx, dy);
                }
            }


            /// <summary>
            /// Нормализует вектор до указанной длины высчитывая правильный коэффициент
            /// </summary>
            public static Point2D NormalizeToLength(Point2D direction, double targetLength)
            {
                // The components are cast to double before squaring, so large coordinates cannot
                // overflow long.
                double currentLength = Math.Sqrt(
                    (double)direction.X * direction.X +
                    (double)direction.Y * direction.Y);

                // A near-zero vector has no usable direction, so the zero vector is returned
                // instead of dividing by a tiny length. Example: (3,4) with target 10 has length 5
                // and scale 2, giving (6,8).
                if (currentLength < 0.001)
                    return new Point2D(0, 0);

                double scale = targetLength / currentLength;
                return new Point2D(
                    (long)Math.Round(direction.X * scale),
                    (long)Math.Round(direction.Y * scale));
            }

            /// <summary>
            /// Гарантирует, что точка находится вне запрещённых tree-регионов
            /// с учётом зазора.
            /// </summary>
            public static bool MoveOutTreeRegions(List<List<List<ScaledPoint>>> regions, ref Point2D point, long maxMoveDistanceMicrons, long clearanceMicrons)
            {
                // With no regions there is nothing to avoid, so the point is left as it is and
                // reported as fine.
                if (regions == null || regions.Count == 0)
                    return true;

                var expandedRegions = expand(regions);

                // An empty expansion of a non-empty input is treated as an error and throws,
                // rather than returning false.
                if (expandedRegions.Count == 0)
                    throw new InvalidOperationException("Не удалось расширить регион дерева");

                // clearanceMicrons is used only in this union step; the expanded regions without
                // clearance stay the hard forbidden set passed below.
                var cachedPolys = cachePolygons(unionPolygons(expandedRegions, clearanceMicrons));
                if (cachedPolys.Count == 0)
                    throw new InvalidOperationException("Не удалось выполнить Union полигонов");

                return MoveOutPolygonsPrepared(cachePolygons(expandedRegions), cachedPolys, ref point, maxMoveDistanceMicrons);
            }

            /// <summary>
            /// Гарантирует, что точка находится вне запрещённых полигонов.
            /// </summary>
            /// <param name="polygons">Список запрещённых полигонов.</param>
            /// <param name="dilatedPolygons">Расширенная на зазор версия polygons.</param>
            /// <param name="point">Точка, которую требуется корректировать.</param>
            /// <param name="maxMoveDistanceMicrons">Максимальное расстояние, на которое можно передвигать точку, в микронах.</param>
            /// <returns>True, если точка находится или перемещена вне полигонов, иначе False.</returns>
            public static bool MoveOutPolygonsPrepared(
                List<List<ScaledPoint>> polygons,
                List<List<ScaledPoint>> dilatedPolygons,
                ref Point2D point,
                long maxMoveDistanceMicrons)
            {
                // No forbidden polygons means the point is already valid.
                if (polygons == null || polygons.Count == 0)
                    return true;

                // Without a dilated set the point is never moved; the result only says whether it
                // lies outside the hard polygons.
                if (dilatedPolygons == null || dilatedPolygons.Count == 0)
                    return !PolygonUtils.PointInPolygons(point, polygons);

                // A point outside the dilated set already keeps the clearance and stays unchanged.
                if (!PolygonUtils.PointInPolygons(point, dilatedPolygons))
                    return true;

                var closestPoint = FindClosestPolygonBorder(dilatedPolygons, point);
                var dirVec = new Point2D(closestPoint.X - point.X, closestPoint.Y - point.Y);
                // Squared lengths are compared in double, so long overflow is avoided and no
                // square root is needed for the comparison.
                var baseSq = (double)dirVec.X * dirVec.X + (double)dirVec.Y * dirVec.Y;
                var maxSq = (double)maxMoveDistanceMicrons * (double)maxMoveDistanceMicrons;
                Point2D candidate;

                // A point practically on the border has no direction to move in, so the candidate
                // stays at the point.
                if (baseSq <= 1e-6)
                {
                    candidate = point;
                }
                else
                {
                    // The candidate is the point moved exactly maxMoveDistanceMicrons toward the
                    // border, truncated toward zero. Example: point (0,0), border (300,400) and
                    // max 100 give length 500 and candidate (60,80). With max 1000 the candidate
                    // overshoots to (600,800).
                    var baseLength = Math.Sqrt(baseSq);
                    candidate = new Point2D(
                        (long)(point.X + dirVec.X / baseLength * maxMoveDistanceMicrons),
                        (long)(point.Y + dirVec.Y / baseLength * maxMoveDistanceMicrons));
                }

                // If the border is farther than the cap, the capped candidate is used; otherwise
                // it is the border point itself. With max 100 above, 250000 > 10000 selects
                // (60,80); with max 1000, (300,400) is selected.
                var result = (baseSq > maxSq) ? candidate : closestPoint;

                // The point lies inside the clearance band but outside the hard polygons, so it
                // takes the chosen result and succeeds.
                if (!PolygonUtils.PointInPolygons(point, polygons))
                {
                    point = result;
                    return true;
                }

                // Inside a hard polygon only the full-step candidate is tried, even when the
                // border point is nearer.
                if (!PolygonUtils.PointInPolygons(candidate, polygons))
                {
                    point = candidate;
                    return true;
                }

                // The candidate still lies inside a hard polygon, so false is returned and the
                // point is left unchanged.
                return false;
            }

            #region Polygon offset, union
            /// <summary>
            /// Offsets closed polygons by delta with miter joins and returns simplified polygons of
            /// at least three points, or an empty list.
            /// </summary>
            public static List<List<ScaledPoint>> OffsetPolygons(
            List<List<ScaledPoint>> polygons,
            long delta) // сдвиг в микронах
            {
                if (polygons == null || polygons.Count == 0)
                    return new List<List<ScaledPoint>>();

                try
                {
                    // Paths with fewer than three points cannot form a closed polygon and are
                    // dropped before offsetting.
                    var validPolys = polygons
                        .Where(p => p != null && p.Count >= 3)
                        .ToList();

                    if (validPolys.Count == 0)
                        return new List<List<ScaledPoint>>();

                    var offset = new PolygonOffset(
                        0.1,
                        0.02,
                        0.3
                    );

                    offset.SetMiterLimit(1.2);

                    // Добавляем полигоны в offset
                    foreach (var poly in validPolys)
                    {
                        offset.AddPolyline(
                            poly,
                            GeometryJoinType.Miter,
                            GeometryEndType.ClosedPolygon);
                    }

                    var solution = new List<List<ScaledPoint>>();
                    // The offset result is written into solution through the ref argument; a null
                    // or empty result becomes an empty list.
                    offset.AddToSolution(ref solution, delta);
                    
                    if (solution == null || solution.Count == 0)
                        return new List<List<ScaledPoint>>();

                    // Очищаем результат
                    var cleaned = CleanPolygons2(solution, 2);

                    // Фильтруем слишком маленькие полигоны
                    var result = cleaned
                        .Where(p => p != null && p.Count >= 3)
                        .ToList();

                    if (result.Count == 0)
                        return new List<List<ScaledPoint>>();

                    return result;
                }
                catch (Exception)
                {
                    // On an exception a positive delta returns the input list itself, including
                    // any invalid polygons; any other delta returns an empty list.
                    if (delta > 0)
                        return polygons;
                    return new List<List<ScaledPoint>>();
                }
            }

            /// <summary>
            /// Simplifies each polygon and keeps those with three or more points. It returns the
            /// input unchanged when distance is 0, when every polygon is dropped, or on an
            /// exception, so callers filter the result again.
            /// </summary>
            private static List<List<ScaledPoint>> CleanPolygons2(
                List<List<ScaledPoint>> polygons,
                int distance = 10,
                bool strict = false)
            {
                if (distance == 0)
                    return polygons;

                try
                {
                    var cleaned = new List<List<ScaledPoint>>();
                    foreach (var polygon in polygons)
                    {
                        if (polygon == null || polygon.Count < 3)
                            continue;

                        // The tolerance is distance / 0.1, so the value 2 used by the callers
                        // becomes 20.0.
                        var simplified = PolygonUtils.SimplifyPolygon(polygon, distance / 0.1, true);
                        if (simplified != null && simplified.Count >= 3)
                            cleaned.Add(simplified);
                    }

                    if (cleaned.Count == 0)
                        return polygons;
                    return cleaned;
                }
                catch (Exception)
                {
                    return polygons;
                }
            }

            /// <summary>
            /// Merges overlapping polygons into one set, falling back to the valid input polygons
            /// when the union fails or comes out empty.
            /// </summary>
            public static List<List<ScaledPoint>> UnionPolygons(
    List<List<ScaledPoint>> polygons)
            {
                if(polygons==null||
                    ! polygons.Any())
                {
                    return new List<List<ScaledPoint>>();
                }
                // A single polygon needs no union and is returned as the same list instance, or
                // dropped if it has fewer than three points.
                if(polygons.Count==1)
                {
                    var single = polygons[0];
                    if (single != null && single.Count >= 3)
                        return new List<List<ScaledPoint>> { single };
                    return new List<List<ScaledPoint>>();
                }
                try
                {
                    var validPolys = polygons
                        .Where(p => p != null && p.Count >= 3)
                        .ToList();

                    if (validPolys.Count == 0)
                        return new List<List<ScaledPoint>>();

                    if (validPolys.Count == 1)
                        return validPolys;

                    // All valid polygons go in as closed subject paths with no clip paths; a
                    // NonZero union merges any overlaps among them.
                    var clipper = new PolygonClipper();

                    clipper.AddPaths(validPolys, GeometryPathRole.Subject, true);

                    var solution = new List<List<ScaledPoint>>();
                    bool unionSuccess = clipper.Execute(
                        GeometryClipType.Union,
                        solution,
                        GeometryFillRule.NonZero,
                        GeometryFillRule.NonZero);

                    // A failed union returns the valid polygons unmerged, so overlaps may remain
                    // in the output.
                    if (!unionSuccess)
                    {
                        return validPolys;
                    }

                    var cleaned = CleanPolygons2(solution, 2);

                    var result = cleaned
                        .Where(p => p != null && p.Count >= 3)
                        .ToList();

                    // If simplification leaves nothing usable, the unmerged valid polygons are
                    // returned instead.
                    if (result.Count == 0)
                        return validPolys;
                    return result;
                }
                catch (Exception)
                {
                    // On an exception the input is returned without the null and short polygons,
                    // unmerged.
                    return polygons.Where(p => p != null && p.Count >= 3).ToList();
                }
            } 
            #endregion

            /// <summary>
            /// Builds a Cohen–Sutherland-style outcode for the point against the holder's box: bit
            /// 1 is left of Min.X, 2 right of Max.X, 4 below Min.Y and 8 above Max.Y. A point
            /// inside the box or on its edge gets 0. Example: a point left of and above the box
            /// gives 1 | 8 = 9. The holder is passed by ref but is only read.
            /// </summary>
            internal static int ComputeOutcode(ScaledPoint point, ref BoundingBoxHolder holder)
            {
                int code = 0;
                if (point.X < holder.boundingBox.Min.X)
                    code |= 1;
                if (point.X > holder.boundingBox.Max.X)
                    code |= 2;
                if (point.Y < holder.boundingBox.Min.Y)
                    code |= 4;
                if (point.Y > holder.boundingBox.Max.Y)
                    code |= 8;
                return code;
            }
        }
    }
}
