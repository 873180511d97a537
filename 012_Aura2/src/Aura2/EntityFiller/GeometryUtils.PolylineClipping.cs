/*
 * Separates contours into outer boundaries and holes, and clips polylines against an outer contour
 * with holes in one of two ways. The first way is hand-written: ClipPolylinesToPolygon hands each
 * polyline to ClipPolylineToPolygonExact, which clips it edge by edge through
 * ClipLineSegmentToPolygon. That method combines point-in-polygon tests with
 * GetLineSegmentIntersections, AddIntersections and GetLineIntersection, and the clipped edge
 * pieces are then joined back into runs. The second way, ClipPolylinesToPolygon2, passes the whole
 * job to PolygonClipper. The helpers for distance and rotation are independent, and no method
 * keeps state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Aura2.Geometry;

namespace Aura2.EntityFiller
{
    public static partial class SupportHelper
    {
        public static partial class GeometryUtils
        {
            /// <summary>
            /// Разделяет контур на внешний и внутренние (дыры) на основе ориентации контуров
            /// </summary>
            public static (Aura2.Aura.Engine.Util.GeometryBasics.Polygons outer, Aura2.Aura.Engine.Util.GeometryBasics.Polygons holes) SeparateContoursAndHoles(List<List<ScaledPoint>> areaOutlines)
            {
                // Each contour goes whole into exactly one of the two lists, chosen by whether
                // PolygonClipper.Orientation returns true; an empty input gives two empty lists.
                var outerPolys = new Aura2.Aura.Engine.Util.GeometryBasics.Polygons();
                var hole = new Aura2.Aura.Engine.Util.GeometryBasics.Polygons();

                foreach (var contour in areaOutlines)
                {
                    bool isCounterClockwise = PolygonClipper.Orientation(contour);
                    if (isCounterClockwise)
                    {
                        outerPolys.Add(contour);
                    }
                    else
                    {
                        hole.Add(contour);
                    }
                }

                return (outerPolys, hole);
            }

            /// <summary>
            /// Same split as the overload above, taking a Polygons collection instead of a list of
            /// point lists.
            /// </summary>
            public static (Aura2.Aura.Engine.Util.GeometryBasics.Polygons outer, Aura2.Aura.Engine.Util.GeometryBasics.Polygons holes) SeparateContoursAndHoles(Aura2.Aura.Engine.Util.GeometryBasics.Polygons polygons)
            {
                var outerPolys = new Aura2.Aura.Engine.Util.GeometryBasics.Polygons();
                var hole = new Aura2.Aura.Engine.Util.GeometryBasics.Polygons();

                foreach (var contour in polygons)
                {
                    bool isCounterClockwise = PolygonClipper.Orientation(contour);
                    if (isCounterClockwise)
                    {
                        outerPolys.Add(contour);
                    }
                    else
                    {
                        hole.Add(contour);
                    }
                }

                return (outerPolys, hole);
            }

            /// <summary>
            /// Обрезает полилинии по заданному полигону с отверстиями
            /// </summary>
            public static List<List<ScaledPoint>> ClipPolylinesToPolygon(
                List<List<ScaledPoint>> polylines,
                List<ScaledPoint> outerContour,
                Aura2.Aura.Engine.Util.GeometryBasics.Polygons holes)
            {
                var result = new List<List<ScaledPoint>>();

                foreach (var polyline in polylines)
                {
                    // Polylines of zero or one point have no edge to clip and add nothing to the
                    // result.
                    if (polyline.Count < 2) continue;

                    // Обрезаем полилинию по полигону
                    var clippedSegments = ClipPolylineToPolygonExact(polyline, outerContour, holes);

                    // One polyline can come back as several pieces, or as none when all of it is
                    // outside, so pieces are appended flat.
                    result.AddRange(clippedSegments);
                }

                return result;
            }

            public static List<List<ScaledPoint>> ClipPolylinesToPolygon2(
               List<List<ScaledPoint>> polylines,
               List<ScaledPoint> outerContour,
               Aura2.Aura.Engine.Util.GeometryBasics.Polygons holes)
            {
                // The outer contour and the holes are gathered into one set of closed clip paths;
                // a null outer contour is allowed here, but holes must not be null.
                List<List<ScaledPoint>> negPrimitives = new List<List<ScaledPoint>>();
                if (outerContour != null)
                {
                    negPrimitives.Add(outerContour);
                }
                negPrimitives.AddRange(holes);

                // With nothing to clip against, the intersection is empty, so the clipper is
                // skipped.
                if (negPrimitives.Count == 0)
                {
                    return new List<List<ScaledPoint>>();
                }

                var clipper = new PolygonClipper();
                // The polylines go in as open subject paths (false) and the contours as closed
                // clip paths (true), so the result is the parts of the lines that fall inside the
                // filled clip region.
                clipper.AddPaths(polylines, GeometryPathRole.Subject, false);
                clipper.AddPaths(negPrimitives, GeometryPathRole.Clip, true);

                var tree = new PolygonTree();
                // Under NonZero fill, a hole cuts a region out of the outer contour only when its
                // winding cancels the outer contour's winding.
                clipper.Execute(
                    GeometryClipType.Intersection,
                    tree,
                    GeometryFillRule.NonZero,
                    GeometryFillRule.NonZero);

                // Open paths are returned from the tree output; an intersection of open subjects
                // gives only open paths.
                return PolygonClipper.OpenPathsFromPolyTree(tree);
            }

            /// <summary>
            /// Обрезает полилинию по полигону с точными координатами пересечений
            /// </summary>
            public static List<List<ScaledPoint>> ClipPolylineToPolygonExact(
                List<ScaledPoint> polyline,
                List<ScaledPoint> outerContour,
                Aura2.Aura.Engine.Util.GeometryBasics.Polygons holes)
            {
                // currentSegment is the run being built from consecutive clipped edges; result
                // receives each run once it breaks.
                var result = new List<List<ScaledPoint>>();
                var currentSegment = new List<ScaledPoint>();
                // A joining tolerance compared against DistanceToMicrons: a new piece continues
                // the run when its start lies under 10 from the run's end.
                const double constlen = 10.0;

                for (int i = 0; i < polyline.Count - 1; i++)
                {
                    var p1 = polyline[i];
                    var p2 = polyline[i + 1];

                    var pp = ClipLineSegmentToPolygon(p1, p2, outerContour, holes);

                    // ClipLineSegmentToPolygon returns either a pair of points or an empty list,
                    // so any other count is treated as an edge with nothing inside.
                    if (pp != null && pp.Count == 2)
                    {
                        if (currentSegment.Count == 0)
                        {
                            currentSegment.AddRange(pp);
                        }
                        else
                        {
                            ScaledPoint prevEnd = currentSegment[currentSegment.Count - 1];
                            // Example: the run ends at (100,0) and the next piece is
                            // (100,0)-(200,0); the distance is 0, so only (200,0) is appended and
                            // the shared point is not repeated.
                            if (new Point2D(pp[0]).DistanceToMicrons(new Point2D(prevEnd)) < constlen)
                            {
                                // Only the piece's far end is added; its start is treated as the
                                // same point as the run's end.
                                currentSegment.Add(pp[pp.Count - 1]);
                            }
                            else
                            {
                                // Разрыв - добавляем текущий сегмент и начинаем новый
                                if (currentSegment.Count >= 2)
                                {
                                    // A copy is stored because currentSegment is replaced or
                                    // cleared afterwards.
                                    result.Add(new List<ScaledPoint>(currentSegment));
                                }
                                // The disjoint piece becomes the start of a new run.
                                currentSegment = new List<ScaledPoint>(pp);
                            }
                        }
                    }
                    else
                    {
                        // Сегмент полностью вне полигона
                        if (currentSegment.Count >= 2)
                        {
                            // An edge with nothing inside ends the run. Clearing is safe after
                            // copying, and a run always holds zero or at least two points.
                            result.Add(new List<ScaledPoint>(currentSegment));
                            currentSegment.Clear();
                        }
                    }
                }

                // Добавляем последний сегмент
                if (currentSegment.Count >= 2)
                {
                    // After the last edge no further reuse happens, so the list itself is stored
                    // without copying.
                    result.Add(currentSegment);
                }

                return result;
            }

            /// <summary>
            /// Обрезает отрезок по полигону с точными координатами
            /// </summary>
            public static List<ScaledPoint> ClipLineSegmentToPolygon(
                ScaledPoint p1, ScaledPoint p2,
                List<ScaledPoint> outerContour,
                Aura2.Aura.Engine.Util.GeometryBasics.Polygons holes)
            {
                // Both inside tests use the full polygon, including holes, so an endpoint inside a
                // hole counts as outside.
                bool p1Inside = IsPointInPolygonWithHoles(p1, outerContour, holes);
                bool p2Inside = IsPointInPolygonWithHoles(p2, outerContour, holes);

                // With both ends inside, the edge is returned unchanged; no crossings are computed
                // in this case.
                if (p1Inside && p2Inside)
                {
                    return new List<ScaledPoint> { p1, p2 };
                }

                if (!p1Inside && !p2Inside)
                {
                    // With both ends outside, the edge can still pass through the polygon; its
                    // crossings, sorted along the edge, mark the candidate pieces.
                    var intersections = GetLineSegmentIntersections(p1, p2, outerContour, holes);
                    if (intersections.Count >= 2)
                    {
                        // Only the first crossing interval whose midpoint is inside is kept, even
                        // if the edge enters the polygon more than once.
                        var validSegment = GetValidSegmentInPolygon(intersections, outerContour, holes);
                        if (validSegment != null)
                        {
                            return validSegment;
                        }
                    }
                    // An empty list, never null, signals no inside part to the caller.
                    return new List<ScaledPoint>();
                }

                // Один конец внутри, другой снаружи
                var intersection = p1Inside
                    ? GetNearestIntersection(p1, p2, outerContour, holes)
                    : GetNearestIntersection(p2, p1, outerContour, holes);
                // The nearest crossing is measured from the inside endpoint because it is passed
                // first, so the kept piece runs from that endpoint to where the edge first leaves.
                if (intersection != null)
                {
                    if (p1Inside)
                    {
                        return new List<ScaledPoint> { p1, intersection.Value };
                    }
                    else
                    {
                        return new List<ScaledPoint> { intersection.Value, p2 };
                    }
                }

                // One endpoint is inside but no crossing was found, so nothing is returned for
                // this edge.
                return new List<ScaledPoint>();
            }

            /// <summary>
            /// Проверяет, находится ли точка внутри полигона с учетом отверстий
            /// </summary>
            public static bool IsPointInPolygonWithHoles(ScaledPoint point, List<ScaledPoint> outerContour, List<List<ScaledPoint>> holes)
            {
                // Точка должна быть внутри внешнего контура
                if (!IsPointInPolygon(new Point2D(point), outerContour))
                    return false;

                // Точка не должна быть внутри ни одного отверстия
                foreach (var hole in holes)
                {
                    // The point is rejected as soon as it falls in any hole; holes are checked
                    // only after the outer contour accepts it.
                    if (IsPointInPolygon(new Point2D(point), hole))
                        return false;
                }

                // Inside the outer contour and inside no hole.
                return true;
            }

            /// <summary>
            /// Получает все точки пересечения отрезка с полигоном (включая отверстия)
            /// </summary>
            public static List<(ScaledPoint point, double t)> GetLineSegmentIntersections(
                ScaledPoint p1, ScaledPoint p2,
                List<ScaledPoint> outerContour,
                Aura2.Aura.Engine.Util.GeometryBasics.Polygons holes)
            {
                // Crossings from the outer contour and from every hole go into one list, which is
                // then sorted by t, the fraction along p1→p2, so index 0 is the crossing nearest
                // p1.
                var intersections = new List<(ScaledPoint point, double t)>();

                // Пересечения с внешним контуром
                AddIntersections(intersections, p1, p2, outerContour);

                // Пересечения с отверстиями
                foreach (var hole in holes)
                {
                    AddIntersections(intersections, p1, p2, hole);
                }

                // Сортируем по параметру t
                intersections.Sort((a, b) => a.t.CompareTo(b.t));

                return intersections;
            }

            /// <summary>
            /// Добавляет пересечения с указанным полигоном
            /// </summary>
            public static void AddIntersections(
                List<(ScaledPoint point, double t)> intersections,
                ScaledPoint p1, ScaledPoint p2,
                List<ScaledPoint> polygon)
            {
                for (int i = 0; i < polygon.Count; i++)
                {
                    // The modulo wraps the last vertex back to index 0, so the closing edge is
                    // tested too.
                    int nextIndex = (i + 1) % polygon.Count;
                    var intersection = GetLineIntersection(p1, p2,
                        polygon[i], polygon[nextIndex]);

                    if (intersection != null)
                    {
                        // Because the bounds are inclusive, a crossing exactly at a shared vertex
                        // is reported by both adjacent edges and appears twice.
                        intersections.Add(intersection.Value);
                    }
                }
            }

            /// <summary>
            /// Получает валидный сегмент внутри полигона
            /// </summary>
            public static List<ScaledPoint> GetValidSegmentInPolygon(
                List<(ScaledPoint point, double t)> intersections,
                List<ScaledPoint> outerContour,
                List<List<ScaledPoint>> holes)
            {
                // At least two crossings are needed to bound a piece.
                if (intersections.Count < 2)
                    return null;

                // Проверяем каждый сегмент между пересечениями
                for (int i = 0; i < intersections.Count - 1; i += 1)
                {
                    var p1 = intersections[i].point;
                    var p2 = intersections[i + 1].point;
                    // The midpoint uses integer division, so it is truncated; it only serves to
                    // test which side of the boundary the interval lies on.
                    var midPoint = new ScaledPoint((p1.X + p2.X) / 2, (p1.Y + p2.Y) / 2, 0);

                    // Проверяем, находится ли середина сегмента внутри полигона
                    if (IsPointInPolygonWithHoles(midPoint, outerContour, holes))
                    {
                        // Intervals are checked in order of t, so this is the inside piece closest
                        // to the segment's start.
                        return new List<ScaledPoint> { p1, p2 };
                    }
                }

                return null;
            }

            /// <summary>
            /// Находит ближайшее пересечение
            /// </summary>
            public static ScaledPoint? GetNearestIntersection(
                ScaledPoint p1, ScaledPoint p2,
                List<ScaledPoint> outerContour,
                Aura2.Aura.Engine.Util.GeometryBasics.Polygons holes)
            {
                // The list is sorted by t from p1, so element 0 is the crossing closest to p1;
                // null means the edge meets no boundary.
                var intersections = GetLineSegmentIntersections(p1, p2, outerContour, holes);
                if (intersections.Count > 0)
                {
                    return intersections[0].point;
                }
                return null;
            }

            /// <summary>
            /// Получает точку пересечения двух отрезков с точными координатами
            /// </summary>
            public static (ScaledPoint point, double t)? GetLineIntersection(
                ScaledPoint p1, ScaledPoint p2,
                ScaledPoint p3, ScaledPoint p4)
            {
                double x1 = p1.X, y1 = p1.Y;
                double x2 = p2.X, y2 = p2.Y;
                double x3 = p3.X, y3 = p3.Y;
                double x4 = p4.X, y4 = p4.Y;

                // This is the cross product of the two direction vectors; near zero means the
                // lines are parallel or collinear, and such edges are reported as no crossing.
                double denom = (x1 - x2) * (y3 - y4) - (y1 - y2) * (x3 - x4);

                if (Math.Abs(denom) < 1e-10)
                    return null;

                // t is the position along p1→p2 and u the position along p3→p4. Example: p1=(0,0),
                // p2=(10,0), p3=(5,-5), p4=(5,5) gives denom=100, t=50/100=0.5 and u=0.5.
                double t = ((x1 - x3) * (y3 - y4) - (y1 - y3) * (x3 - x4)) / denom;
                double u = -((x1 - x2) * (y1 - y3) - (y1 - y2) * (x1 - x3)) / denom;

                // Both parameters must lie within [0,1], so the crossing is on both segments and
                // not just on their extended lines.
                if (t >= 0 && t <= 1 && u >= 0 && u <= 1)
                {
                    // Возвращаем точку с высокой точностью
                    double x = x1 + t * (x2 - x1);
                    // The point is found in doubles and then rounded to whole coordinates. In the
                    // example above it becomes (5,0), and t=0.5 is returned unrounded for sorting.
                    double y = y1 + t * (y2 - y1);

                    // Округляем до ближайшего масштабированного значения
                    return (new ScaledPoint((long)Math.Round(x), (long)Math.Round(y), 0), t);
                }

                return null;
            }

            /// <summary>
            /// Вычисляет расстояние между точками
            /// </summary>
            public static double GetDistance(ScaledPoint p1, ScaledPoint p2)
            {
                // Integer differences feed the square root. Example: (0,0) and (3,4) give
                // sqrt(9+16)=5.
                long dx = p1.X - p2.X;
                long dy = p1.Y - p2.Y;
                return Math.Sqrt(dx * dx + dy * dy);
            }

            /// <summary>
            /// Поворачивает полилинию вокруг заданной точки на заданный угол
            /// </summary>
            public static List<ScaledPoint> RotatePolyline(List<ScaledPoint> polyline, double angle, ScaledPoint center)
            {
                // Each point is rotated separately into a new list, and the input list is left
                // unchanged.
                return polyline.Select(point => RotatePoint(point, angle, center)).ToList();
            }

            /// <summary>
            /// Поворачивает точку вокруг заданного центра
            /// </summary>
            public static ScaledPoint RotatePoint(ScaledPoint point, double angle, ScaledPoint center)
            {
                // Math.Cos and Math.Sin take the angle in radians, with positive angles turning
                // from +X toward +Y.
                double cos = Math.Cos(angle);
                double sin = Math.Sin(angle);

                // Переносим к центру координат
                long dx = point.X - center.X;
                long dy = point.Y - center.Y;

                // Поворачиваем
                long xRotated = (long)(dx * cos - dy * sin);
                // The long casts truncate toward zero instead of rounding. Example: (10,0) about
                // (0,0) by π/2 gives x=(long)(≈6e-16)=0 and y=10, so the result is (0,10).
                long yRotated = (long)(dx * sin + dy * cos);

                return new ScaledPoint(
                    xRotated + center.X,  // Возвращаем на место
                    yRotated + center.Y,
                    0
                );
            }

        }
    }
}
