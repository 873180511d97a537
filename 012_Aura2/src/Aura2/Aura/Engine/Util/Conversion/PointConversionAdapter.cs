using System;
using System.Collections.Generic;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.Conversion
{
    /// <summary>
    /// Адаптер конвертации между целочисленными координатами и координатами в миллиметрах
    /// </summary>
    public static class PointConversionAdapter
    {
        /// <summary>
        /// Масштабный коэффициент: 1 единица Int-системы = 0.001 мм
        /// </summary>
        private const double SCALE_FACTOR = 0.001;
        
        /// <summary>
        /// Обратный масштабный коэффициент для конвертации Double→Int
        /// </summary>
        private const double INV_SCALE_FACTOR = 1000.0;
        
        /// <summary>
        /// Точность эпсилон для сравнений (1 нанометр)
        /// </summary>
        private const double EPSILON = 1e-9;

        #region Int → Double Conversion (для существующего кода)

        /// <summary>
        /// Конвертация отдельной точки из Int64 в Double
        /// </summary>
        public static PointD IntToDouble(Geometry.ScaledPoint pt)
        {
            // Each axis is multiplied by 0.001, so integer units become millimetres; for example X
            // = 12345 gives 12.345 mm. Z is scaled too, unlike in ToPointD.
            return new PointD(
                pt.X * SCALE_FACTOR,
                pt.Y * SCALE_FACTOR,
                pt.Z * SCALE_FACTOR
            );
        }

        /// <summary>
        /// Конвертация List&lt;ScaledPoint&gt; → List&lt;PointD&gt;
        /// </summary>
        public static List<PointD> ConvertPath(List<ScaledPoint> path)
        {
            // The capacity is preset to the input count because the output always has one point
            // per input point. A null list throws, and an empty list gives an empty result.
            var result = new List<PointD>(path.Count);
            foreach (var pt in path)
            {
                result.Add(IntToDouble(pt));
            }
            return result;
        }

        /// <summary>
        /// Конвертация List&lt;List&lt;ScaledPoint&gt;&gt; → List&lt;List&lt;PointD&gt;&gt;
        /// </summary>
        public static List<List<PointD>> ConvertPaths(List<List<ScaledPoint>> paths)
        {
            // Each inner path is converted on its own, so the nesting and the order of the outer
            // list are kept. An empty inner path stays as an empty inner list.
            var result = new List<List<PointD>>(paths.Count);
            foreach (var path in paths)
            {
                result.Add(ConvertPath(path));
            }
            return result;
        }

        /// <summary>
        /// Специализированная конвертация для island (List of Lists с 2 слоями)
        /// </summary>
        public static List<List<PointD>> ConvertIsland(List<List<ScaledPoint>> island)
        {
            // The body matches ConvertPaths. Nothing here checks the number of layers, so an
            // island with any count of inner lists is converted the same way.
            var result = new List<List<PointD>>(island.Count);
            foreach (var layer in island)
            {
                result.Add(ConvertPath(layer));
            }
            return result;
        }

        /// <summary>
        /// Конвертация BoundingBox из Int в Double
        /// </summary>
        public static (PointD min, PointD max) ConvertBoundingBox(GeometryBasics.BoundingBox bbox)
        {
            // Min and Max are converted separately with no reordering, so a box whose Min exceeds
            // Max keeps that order in millimetres.
            var min = IntToDouble(bbox.Min);
            var max = IntToDouble(bbox.Max);
            return (min, max);
        }

        #endregion

        #region Double → Int Conversion (возврат к существующей системе)

        /// <summary>
        /// Конвертация отдельной точки из Double обратно в Int64
        /// Используется для экспорта или записи в legacy-формат
        /// </summary>
        public static Geometry.ScaledPoint DoubleToInt(PointD pt)
        {
            // Rounding comes before the cast to long, so 12.3449996 mm becomes 12345 rather than
            // truncating to 12344. Math.Round uses banker's rounding here, so 0.0025 mm, which is
            // 2.5 units, goes to 2.
            return new Geometry.ScaledPoint(
                (long)Math.Round(pt.X * INV_SCALE_FACTOR),
                (long)Math.Round(pt.Y * INV_SCALE_FACTOR),
                (long)Math.Round(pt.Z * INV_SCALE_FACTOR)
            );
        }

        /// <summary>
        /// Конвертация List&lt;PointD&gt; → List&lt;ScaledPoint&gt;
        /// </summary>
        public static List<ScaledPoint> ConvertPathBack(List<PointD> path)
        {
            // This is the mirror of ConvertPath. It keeps the point count and order, and every
            // point goes through the same rounding as DoubleToInt.
            var result = new List<ScaledPoint>(path.Count);
            foreach (var pt in path)
            {
                result.Add(DoubleToInt(pt));
            }
            return result;
        }

        /// <summary>
        /// Конвертация List&lt;List&lt;PointD&gt;&gt; → List&lt;List&lt;ScaledPoint&gt;&gt;
        /// </summary>
        public static List<List<ScaledPoint>> ConvertPathsBack(List<List<PointD>> paths)
        {
            var result = new List<List<ScaledPoint>>(paths.Count);
            foreach (var path in paths)
            {
                result.Add(ConvertPathBack(path));
            }
            return result;
        }

        /// <summary>
        /// Конвертация BoundingBox из Double обратно в Int
        /// </summary>
        public static GeometryBasics.BoundingBox ConvertBoundingBoxBack(PointD min, PointD max)
        {
            // Each corner is rounded on its own. A box narrower than half a unit can therefore
            // collapse to Min equal to Max.
            return new GeometryBasics.BoundingBox(
                DoubleToInt(min),
                DoubleToInt(max)
            );
        }

        #endregion

        #region Hybrid Approach (рекомендуемый для новых методов)

        /// <summary>
        /// Конвертация с учетом специфики задачи:
        /// - XY координаты конвертируются в миллиметры
        /// - Z координата задается явно
        /// </summary>
        public static PointD ToPointD(Geometry.ScaledPoint pt, double zMM = 0.0)
        {
            // Z is taken as given in millimetres and is not scaled, so pt.Z is ignored entirely.
            // With the default zMM every result lies at Z = 0.
            return new PointD(
                pt.X * SCALE_FACTOR,     // X → мм
                pt.Y * SCALE_FACTOR,     // Y → мм
                zMM                       // Z → оставляем как задано
            );
        }

        /// <summary>
        /// Конвертация с Z-координатой в мм
        /// </summary>
        public static PointD ToPointDWithZConversion(Geometry.ScaledPoint pt)
        {
            return new PointD(
                pt.X * SCALE_FACTOR,     // X → мм
                pt.Y * SCALE_FACTOR,     // Y → мм
                pt.Z * SCALE_FACTOR      // Z → мм (конвертируем тоже)
            );
        }

        #endregion

        #region Polyline Conversion (для путей 3D-печати)

        /// <summary>
        /// Конвертация Polyline (List&lt;ScaledPoint&gt;) → List&lt;PointD&gt;
        /// </summary>
        public static List<PointD> ConvertPolyline(List<Geometry.ScaledPoint> polyline)
        {
            // This call does exactly what ConvertPath does and adds no polyline-specific handling.
            return ConvertPath(polyline);
        }

        /// <summary>
        /// Обратная конвертация: List&lt;PointD&gt; → List&lt;ScaledPoint&gt;
        /// </summary>
        public static List<Geometry.ScaledPoint> ConvertPolylineBack(List<PointD> pathD)
        {
            // This list gets no preset capacity, unlike ConvertPathBack. The points and their
            // order come out the same.
            var result = new List<Geometry.ScaledPoint>();
            foreach (var pt in pathD)
            {
                result.Add(DoubleToInt(pt));
            }
            return result;
        }

        #endregion

        #region Validation Helpers

        /// <summary>
        /// Проверяет, равны ли два значения с учетом погрешности
        /// </summary>
        public static bool AlmostEqual(double a, double b, double toleranceMM = EPSILON)
        {
            // The comparison is strict. A difference exactly equal to the tolerance counts as
            // unequal, and a tolerance of zero makes every pair unequal.
            return Math.Abs(a - b) < toleranceMM;
        }

        /// <summary>
        /// Проверяет, равны ли два PointD с учетом погрешности
        /// </summary>
        public static bool AlmostEqual(PointD a, PointD b, double toleranceMM = EPSILON)
        {
            // All three axes must fall within the tolerance, including Z. Points that differ only
            // in Z are therefore never equal here.
            return AlmostEqual(a.X, b.X, toleranceMM) &&
                   AlmostEqual(a.Y, b.Y, toleranceMM) &&
                   AlmostEqual(a.Z, b.Z, toleranceMM);
        }

        /// <summary>
        /// Проверяет корректность конвертации (округление в обратную сторону)
        /// </summary>
        public static bool VerifyConversionAccuracy(Geometry.ScaledPoint original)
        {
            // This is a round trip of integer units to millimetres and back. It returns false when
            // the double product loses precision, which happens for coordinates large enough that
            // value × 0.001 × 1000 no longer rounds back to value.
            var converted = DoubleToInt(IntToDouble(original));
            return original.X == converted.X && 
                   original.Y == converted.Y && 
                   original.Z == converted.Z;
        }

        #endregion
    }
}
