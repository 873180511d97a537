/*
 * Provides an axis-aligned 2D box over Point2D corners and a set of static polygon helpers used by
 * the entity filler. The box stores its corners in integer micron units and derives millimetre
 * sizes by dividing by Coordinates.LengthFactor. The helpers cover signed-area hole tests, area
 * and distance estimates, overlap tests for contours and ExPolygons, iterative polygon offsetting
 * with cleanup, and nearest-point projection onto polygon edges. Several helpers reduce a contour
 * to its box through GetBoundingBox and then work only on that box, so their answers are coarse
 * rather than exact shapes.
 */
using Aura2.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Engine.Util.GeometryBasics;

namespace Aura2.EntityFiller
{
    public static partial class SupportHelper
    {
        public readonly partial struct Point2D : IEquatable<Point2D>
        {
            /// <summary>
            /// Adds the point's distance from the origin, sqrt(X² + Y²), rounded to one decimal.
            /// For example, (3, 4) prints R:5.0.
            /// </summary>
            public string ToStringDetailed()
            {
                return $"Point2D({X}, {Y}, R:{Math.Sqrt(X * X + Y * Y):F1})";
            }
        }

        #region BoundingBox2D 
        /// <summary>
        /// Min and Max are public setters, so nothing keeps Min below Max after construction;
        /// IsValid is the only check. Merge changes the instance in place, while Union and the
        /// Expanded methods build new boxes.
        /// </summary>
        public class BoundingBox2D
        {
            public Point2D Min { get; set; }
            public Point2D Max { get; set; }

            /// <summary>Конструктор из двух точек (min/max из PT2D)</summary>
            public BoundingBox2D(Point2D min, Point2D max)
            {
                Min = min;
                Max = max;
            }

            /// <summary>Конструктор из координат (миллиметры -> микроны)</summary>
            public BoundingBox2D(double minXMM, double minYMM, double maxXMM, double maxYMM)
            {
                Min = new Point2D(minXMM, minYMM);
                Max = new Point2D(maxXMM, maxYMM);
            }

            /// <summary>Конструктор из координат (микроны)</summary>
            public static BoundingBox2D FromMicrons(long minX, long minY, long maxX, long maxY)
            {
                return new BoundingBox2D(new Point2D(minX, minY), new Point2D(maxX, maxY));
            }

            /// <summary>Ширина bbox в микронах</summary>
            public long WidthUM => Max.X - Min.X;

            /// <summary>Высота bbox в микронах</summary>
            public long HeightUM => Max.Y - Min.Y;

            /// <summary>Ширина bbox в миллиметрах</summary>
            public double WidthMM => (double)WidthUM / Coordinates.LengthFactor;

            /// <summary>Высота bbox в миллиметрах</summary>
            public double HeightMM => (double)HeightUM / Coordinates.LengthFactor;

            /// <summary>Центр bbox в PT2D</summary>
            public Point2D Center => new Point2D((Min.X + Max.X) / 2, (Min.Y + Max.Y) / 2);

            /// <summary>Площадь bbox в мм²</summary>
            public double AreaMM => WidthMM * HeightMM;

            /// <summary>Площадь bbox в микронах²</summary>
            public long AreaUM2 => WidthUM * HeightUM;

            /// <summary>Проверяет валидность bbox (min меньше max)</summary>
            public bool IsValid => Min.X <= Max.X && Min.Y <= Max.Y;

            /// <summary>Проверяет, содержит ли bbox указанную точку</summary>
            public bool Contains(Point2D point)
            {
                // Points on any edge count as contained, because both bounds are inclusive.
                return point.X >= Min.X && point.X <= Max.X &&
                       point.Y >= Min.Y && point.Y <= Max.Y;
            }

            /// <summary>Проверяет пересечение с другим bbox</summary>
            public bool Overlaps(BoundingBox2D other)
            {
                // Boxes that only touch along an edge or at a corner count as overlapping. For
                // example, [0,10] and [10,20] on X pass the test.
                return Max.X >= other.Min.X && Min.X <= other.Max.X &&
                       Max.Y >= other.Min.Y && Min.Y <= other.Max.Y;
            }

            /// <summary>Обновляет bbox для включения другого bbox</summary>
            public void Merge(BoundingBox2D other)
            {
                // Changes this box in place. Every holder of a reference to it sees the wider
                // bounds.
                Min = new Point2D(Math.Min(Min.X, other.Min.X), Math.Min(Min.Y, other.Min.Y));
                Max = new Point2D(Math.Max(Max.X, other.Max.X), Math.Max(Max.Y, other.Max.Y));
            }

            /// <summary>Расширяет bbox на указанный отступ в миллиметрах</summary>
            public BoundingBox2D ExpandedMM(double offsetMM)
            {
                // The same micron offset is subtracted from Min and added to Max, so each side
                // grows by twice the offset. A 10 mm wide box with offsetMM = 1 becomes 12 mm
                // wide. A negative offset larger than half the size leaves Min above Max.
                var expandMicrons = Coordinates.ToMicrons(offsetMM);
                return new BoundingBox2D(
                    new Point2D(Min.X - expandMicrons, Min.Y - expandMicrons),
                    new Point2D(Max.X + expandMicrons, Max.Y + expandMicrons)
                );
            }

            /// <summary>Объединяет bbox с другим bbox</summary>
            public BoundingBox2D Union(BoundingBox2D other)
            {
                // Returns this same instance rather than a copy. A later Merge on the result
                // therefore also changes the original box.
                if (other == null) return this;
                return new BoundingBox2D(
                    new Point2D(Math.Min(Min.X, other.Min.X), Math.Min(Min.Y, other.Min.Y)),
                    new Point2D(Math.Max(Max.X, other.Max.X), Math.Max(Max.Y, other.Max.Y))
                );
            }

            /// <summary>Расширяет bbox на указанный отступ в микронах</summary>
            public BoundingBox2D ExpandedMicrons(long expandMicrons)
            {
                return new BoundingBox2D(
                    new Point2D(Min.X - expandMicrons, Min.Y - expandMicrons),
                    new Point2D(Max.X + expandMicrons, Max.Y + expandMicrons)
                );
            }

            public override string ToString()
            {
                return $"BoundingBox2D(Min: {Min}, Max: {Max}, Width: {WidthMM:F2}mm, Height: {HeightMM:F2}mm)";
            }
        }
        #endregion
        #region Utils

        public static partial class GeometryUtils
        {
            private const double EPS = 1e-9;
            private const double CLIP_CLEAN_EPS = 0.01;
            private const double DecimalScale = 10.0;
            private const long IntegerScale = 10L;
            private const double UnitScale = 1.0;
            private const double DoubleScale = 2.0;
            private const float SingleScale = 10f;
            private const double PairFactor = 2.0;
            private const double UnitStep = 1.0;
            /// <summary>
            /// The polygon is treated as a hole when CalculateSignedArea reports a negative area,
            /// so the result depends on that function's winding sign.
            /// </summary>
            public static bool IsHole(List<ScaledPoint> polygon)
            {
                return CalculateSignedArea(polygon) < 0;
            }
            public static bool IsHole(List<Clipper2Lib.PointD> polygon)
            {
                return CalculateSignedPolygonArea(polygon) < 0;
            }

            /// <summary>
            /// Вычисляет площадь полигона в квадратных миллиметрах
            /// </summary>
            public static double CalculatePolygonAreaMM(List<ScaledPoint> polygon)
            {
                // Fewer than three points cannot enclose an area, so null, empty and two-point
                // inputs give 0 without calling PolygonArea.
                if (polygon == null || polygon.Count < 3)
                    return 0;
                var polygonPT2 = polygon.Select(p => new Point2D(p.X, p.Y)).ToList();
                return PolygonArea(polygonPT2);
            }

            /// <summary>
            /// Вычисляет максимальное расстояние от контура до области поддержки
            /// </summary>
            public static double CalculateMaxDistanceToSupport(List<List<ScaledPoint>> contour, List<List<List<ScaledPoint>>> supportContours)
            {
                // Returns the larger side of the contour's bounding box in millimetres.
                // supportContours is not read. A null box, as GetBoundingBox reports it, gives 0.
                var bbox = contour.GetBoundingBox();
                if (bbox == null) return 0;


                return Math.Max(bbox.WidthMM, bbox.HeightMM);
            }
            public static double CalculateMaxDistanceToSupport(Polygons contour, List<Polygons> supportContours)
            {
                var bbox = contour.GetBoundingBox();
                if (bbox == null) return 0;

                return Math.Max(bbox.WidthMM, bbox.HeightMM);
            }

            /// <summary>
            /// Проверяет пересечение с контурами слоя
            /// </summary>
            public static bool HasOverlapWithLayer(List<List<ScaledPoint>> contour,
                List<List<List<ScaledPoint>>> layerContours, double expandMM)
            {
                // Only boxes are compared. The contour's box is grown by expandMM on every side
                // before each layer box is tested.
                var contourBbox = contour.GetBoundingBox();

                if (contourBbox == null)
                    return false;

                // The expanded box is rebuilt for every layer contour. A layer contour whose box
                // is null yields null here, and the == true check counts that as no overlap.
                return layerContours.Any(layerContour => layerContour.GetBoundingBox()?.Overlaps(contourBbox.ExpandedMM(expandMM)) == true);
            }

            /// <summary>
            /// Конвертирует квадратные микроны в квадратные миллиметры
            /// </summary>
            public static double SquareMicronsToSquareMM(double squareMicrons)
            {
                // Divides once by MicronsPerMM squared, because an area scales with the square of
                // the length unit.
                return squareMicrons / (Coordinates.MicronsPerMM * Coordinates.MicronsPerMM);
            }

            /// <summary>
            /// Проверяет пересечение двух ExPolygons
            /// </summary>
            public static bool Overlaps(ExPolygons? expolygons1, ExPolygons? expolygons2)
            {
                // Empty or null collections on either side never overlap. Each expolygon's Contour
                // must hold at least one point, because index 0 is read without a check.
                if (expolygons1 == null || expolygons1.Count == 0 || expolygons2 == null || expolygons2.Count == 0)
                    return false;

                foreach (var expolygon1 in expolygons1)
                {
                    foreach (var expolygon2 in expolygons2)
                    {
                        // Overlap is detected when the first vertex of one outer contour lies
                        // inside the other expolygon. Each pair is tested in both directions.
                        if (expolygon1.PointInPolygon(new ScaledPoint(expolygon2.Contour[0].X, expolygon2.Contour[0].Y)) ||
                             expolygon2.PointInPolygon(new ScaledPoint(expolygon1.Contour[0].X, expolygon1.Contour[0].Y)))
                            return true;
                        // Also handles an expolygon2 that wraps around expolygon1 from inside: a
                        // vertex of one of expolygon2's holes lying inside expolygon1 counts as
                        // overlap.
                        foreach (var hole1 in expolygon2.Holes)
                        {
                            if (expolygon1.PointInPolygon(new ScaledPoint(hole1[0].X, hole1[0].Y)))
                                return true;
                        }
                        // Crossing outlines with neither first vertex inside the other still share
                        // an area.
                        if (Clipper2Lib.Clipper.Intersect(expolygon1.ToIsland().Paths(), expolygon2.ToIsland().Paths(), Clipper2Lib.FillRule.EvenOdd).Count > 0)
                            return true;
                    }
                }

                // Reached only after every pair has failed the vertex tests and also the Clipper
                // intersection with the EvenOdd fill rule.
                return false;
            }

            /// <summary>
            /// Вычисляет квадрат значения
            /// </summary>
            public static double Square(double value)
            {
                return value * value;
            }

            /// <summary>
            /// Итеративное смещение полигонов с очисткой результата
            /// </summary>
            public static List<List<ScaledPoint>> OffsetPolygonsRobust(List<List<ScaledPoint>> polygons, long delta, int iterations = 1)
            {
                if (polygons == null || polygons.Count == 0) return new List<List<ScaledPoint>>();

                try
                {
                    // The input is cleaned once before offsetting, and the caller's lists are only
                    // read. The catch returns the caller's original polygons if any step throws.
                    var padding = CleanPolygons(polygons, CLIP_CLEAN_EPS);

                    // Integer division truncates. With delta = 10 and iterations = 3, each pass
                    // offsets by 3. iterations = 0 makes this division throw, so the catch returns
                    // the input unchanged.
                    long stepDelta = delta / iterations;
                    for (int iter = 0; iter < iterations; iter++)
                    {
                        // A fresh offsetter is built on every pass because each pass feeds on the
                        // previous pass's output. The miter limit is scaled from the full delta,
                        // not from stepDelta.
                        var co = new Aura2.Geometry.PolygonOffset(arcTolerance: 0.0, miterLimit: Math.Abs(delta) * 10.0);
                        foreach (var path in padding)
                        {
                            // Paths with fewer than three points are left out of the offset and do
                            // not appear in the output.
                            if (path.Count >= 3)
                                co.AddPath(path, join: Aura2.Geometry.GeometryJoinType.Miter, end: Aura2.Geometry.GeometryEndType.Polygon);
                        }

                        var offsetted_paths = new List<List<ScaledPoint>>();
                        co.Execute(ref offsetted_paths, delta: stepDelta);

                        padding = offsetted_paths;
                    }

                    padding = CleanPolygons(padding, CLIP_CLEAN_EPS);
                    // After the final clean, any path whose absolute signed area from
                    // CalculateSignedArea is 10 or less is dropped. Both windings are kept,
                    // because the test uses the absolute value.
                    padding = padding.Where(p => Math.Abs(CalculateSignedArea(p)) > DecimalScale).ToList();

                    return padding;
                }
                catch (Exception)
                {
                    return polygons;
                }
            }

            /// <summary>
            /// Точная проекция точки на полигон через дистанцию до сегментов
            /// </summary>
            public static Point2D ProjectionOntoRobust(List<List<ScaledPoint>> polygons, Point2D point)
            {
                // When the point lies inside at least one polygon, only the edges of the polygons
                // that contain it are searched. Otherwise every edge of every polygon is searched.
                // bestDist is shared across polygons, so the nearest edge point overall wins.
                if (polygons == null || polygons.Count == 0) return point;

                Point2D actual = point;
                double bestDist = double.MaxValue;
                bool found = false;

                foreach (var polygon in polygons)
                {
                    // A nonzero result from PointInPolygonCached is treated as inside. Once that
                    // happens, the fallback search over all polygons below is skipped.
                    if (polygon.Count >= 3) // Пропускаем вырожденные полигоны
                    {
                        // Если точка внутри полигона — проецируем на его границу
                        if (SupportHelper.PointInPolygonCached(new ScaledPoint(point.X, point.Y), polygon) != 0)
                        {
                            found = true;
                            for (int i = 0; i < polygon.Count; i++)
                            {
                                var segStart = polygon[i];
                                // The modulo wraps the last vertex back to the first, so the
                                // closing edge is also tested.
                                var segEnd = polygon[(i + 1) % polygon.Count];

                                Point2D segmentPoint = ProjectToSegment(point, segStart, segEnd);

                                double dist = DistanceSq(point, segmentPoint);

                                if (dist < bestDist)
                                {
                                    bestDist = dist;
                                    actual = segmentPoint;
                                }
                            }
                        }
                    }
                }

                // The fallback also scans polygons with fewer than three points. A two-point list
                // then contributes its segment in both directions. If every list is empty, the
                // original point is returned.
                if (!found)
                {
                    foreach (var polygon in polygons)
                    {
                        for (int i = 0; i < polygon.Count; i++)
                        {
                            var segStart = polygon[i];
                            var segEnd = polygon[(i + 1) % polygon.Count];

                            Point2D segmentPoint = ProjectToSegment(point, segStart, segEnd);

                            double dist = DistanceSq(point, segmentPoint);

                            if (dist < bestDist)
                            {
                                bestDist = dist;
                                actual = segmentPoint;
                            }
                        }
                    }
                }

                return actual;
            }

            /// <summary>
            /// Проецирует точку на ребро полигона через нормированную параметризацию
            /// </summary>
            public static Point2D ProjectToSegment(Point2D point, ScaledPoint segStart, ScaledPoint segEnd)
            {
                long dx = segEnd.X - segStart.X;
                long dy = segEnd.Y - segStart.Y;

                // A zero-length segment would make the denominator below zero, so its start point
                // is returned instead.
                if (dx == 0 && dy == 0)
                    return new Point2D(segStart.X, segStart.Y);

                // Проекция точки на прямую (параметрическое представление) —
                // t∈[0,1] по построению формулы проекции за счёт clamp.
                double t = (double)((point.X - segStart.X) * dx + (point.Y - segStart.Y) * dy) / (dx * dx + dy * dy);
                // Clamping keeps the result on the segment. For segment (0,0)→(10,0): the point
                // (4,5) gives t = 40/100 = 0.4 and projects to (4,0), while (-3,2) gives t = -0.3,
                // which clamps to 0 and returns (0,0).
                t = Math.Max(0, Math.Min(1, t));

                // The (long) casts truncate toward zero, so the result can sit up to one unit
                // short of the exact projection.
                return new Point2D(
                    segStart.X + (long)(t * dx),
                    segStart.Y + (long)(t * dy)
                );
            }

            /// <summary>
            /// Вычисляет квадрат расстояния между точками
            /// </summary>
            public static double DistanceSq(Point2D p1, Point2D p2)
            {
                long dx = p2.X - p1.X;
                long dy = p2.Y - p1.Y;
                // The squared distance is summed in long arithmetic and then converted to double
                // on return. Skipping the square root keeps the ordering of distances, which is
                // all the projection search compares.
                return dx * dx + dy * dy;
            }
        }
        #endregion
    }
}
