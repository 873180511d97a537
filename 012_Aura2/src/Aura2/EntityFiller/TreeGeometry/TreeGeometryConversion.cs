/*
 * Converts between the legacy integer geometry (ScaledPoint lists, Polygons, ExPolygon,
 * ExPolygons) and the double-based PathD, PathsD, ClosedRegionD and ClosedRegionsD. Point
 * conversion subtracts an optional X/Y origin on the way to doubles and adds it back on the way
 * out. The From methods skip null paths, islands and polygons and tag every path as a contour. The
 * To methods convert each path back point by point without any origin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

namespace Aura2.EntityFiller.TreeGeometry
{
    public static class TreeGeometryConversion
    {
        /// <summary>
        /// Only X and Y are shifted, and Z passes through unchanged: for example, (1500, -200, 30)
        /// with origin (1000, 0) gives (500, -200, 30).
        /// </summary>
        public static PointD FromScaledPoint(ScaledPoint point, long originXUM = 0, long originYUM = 0)
        {
            return new PointD(
                Convert.ToDouble(point.X - originXUM),
                Convert.ToDouble(point.Y - originYUM),
                Convert.ToDouble(point.Z));
        }

        /// <summary>
        /// Convert.ToInt64 rounds to the nearest integer with ties to even, so 2.5 becomes 2 and
        /// 3.5 becomes 4, and it throws OverflowException for NaN or out-of-range values; checked
        /// makes the origin addition throw on overflow as well.
        /// </summary>
        public static ScaledPoint ToScaledPoint(PointD point, long originXUM = 0, long originYUM = 0)
        {
            return checked(new ScaledPoint(
                Convert.ToInt64(point.X) + originXUM,
                Convert.ToInt64(point.Y) + originYUM,
                Convert.ToInt64(point.Z)));
        }

        /// <summary>
        /// No origin is passed, so coordinates are copied unshifted.
        /// </summary>
        public static PathD FromLegacyPath(IEnumerable<ScaledPoint> path, PathKind kind)
        {
            ArgumentNullException.ThrowIfNull(path);
            return new PathD(path.Select(static p => FromScaledPoint(p)), kind);
        }

        public static PathsD FromIsland(IEnumerable<IEnumerable<ScaledPoint>> island)
        {
            ArgumentNullException.ThrowIfNull(island);
            // Null paths are dropped, but empty paths are kept as empty contours.
            return new PathsD(island.Where(static path => path != null).Select(static path => FromLegacyPath(path!, PathKind.Contour)), PathKind.Contour);
        }

        /// <summary>
        /// All islands end up in one flat contour list, so the grouping into islands is lost; null
        /// islands are skipped.
        /// </summary>
        public static PathsD FromIslands(IEnumerable<IEnumerable<IEnumerable<ScaledPoint>>> islands)
        {
            ArgumentNullException.ThrowIfNull(islands);
            var result = new PathsD(PathKind.Contour);
            foreach (var island in islands)
            {
                if (island == null)
                {
                    continue;
                }

                foreach (var path in FromIsland(island))
                {
                    result.Add(path);
                }
            }

            return result;
        }

        public static ClosedRegionD FromExPolygon(ExPolygon polygon)
        {
            ArgumentNullException.ThrowIfNull(polygon);
            // A null contour becomes an empty outer path rather than an error, and ClosedRegionD
            // accepts it because its kind is Contour.
            var outer = FromLegacyPath(polygon.Contour ?? new List<ScaledPoint>(), PathKind.Contour);
            // Null hole entries are skipped, and the remaining holes keep their order.
            var holes = (polygon.Holes ?? new Polygons())
                .Where(static hole => hole != null)
                .Select(static hole => FromLegacyPath(hole!, PathKind.Contour));
            return new ClosedRegionD(outer, holes);
        }

        public static ClosedRegionsD FromExPolygons(IEnumerable<ExPolygon> polygons)
        {
            ArgumentNullException.ThrowIfNull(polygons);
            // Null polygons are skipped, so the result can have fewer regions than the input.
            return new ClosedRegionsD(polygons.Where(static polygon => polygon != null).Select(FromExPolygon));
        }

        public static List<ScaledPoint> ToLegacyPath(PathD path)
        {
            return path.Select(static p => ToScaledPoint(p)).ToList();
        }

        public static List<List<ScaledPoint>> ToIsland(PathsD paths)
        {
            // The kind of the collection is not checked, so any PathsD converts.
            return paths.Select(ToLegacyPath).ToList();
        }

        public static ExPolygon ToExPolygon(ClosedRegionD region)
        {
            ArgumentNullException.ThrowIfNull(region);
            // Holes are converted first, in their stored order, and the outer path last.
            var holes = new Polygons();
            foreach (var hole in region.Holes)
            {
                holes.Add(new List<ScaledPoint>(ToLegacyPath(hole)));
            }

            return new ExPolygon(new List<ScaledPoint>(ToLegacyPath(region.Outer)), holes);
        }

        public static ExPolygons ToExPolygons(IEnumerable<ClosedRegionD> regions)
        {
            ArgumentNullException.ThrowIfNull(regions);
            // One ExPolygon is created per region, in enumeration order.
            var polygons = new ExPolygons();
            foreach (var region in regions)
            {
                polygons.Add(ToExPolygon(region));
            }

            return polygons;
        }
    }
}
