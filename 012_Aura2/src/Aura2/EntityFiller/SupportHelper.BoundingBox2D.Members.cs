using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

namespace Aura2.EntityFiller
{
    /// <summary>Length units of the support geometry: micrometres, 1000 to the millimetre.</summary>
    internal static class Coordinates
    {
        public const double MicronsPerMM = 1000.0;

        /// <summary>Micrometres per millimetre, the factor a micron length is divided by to give millimetres.</summary>
        public const double LengthFactor = MicronsPerMM;

        public static long ToMicrons(double valueMM) => (long)Math.Round(valueMM * MicronsPerMM);
    }

    public static partial class SupportHelper
    {
        /// <summary>
        /// Where a point lies against a closed polygon: 0 outside, 1 inside, -1 on its boundary.
        /// </summary>
        public static int PointInPolygonCached(ScaledPoint point, List<ScaledPoint> polygon)
        {
            var path = new Clipper2Lib.Path64(polygon.Select(p => new Clipper2Lib.Point64(p.X, p.Y)));
            return Clipper2Lib.Clipper.PointInPolygon(new Clipper2Lib.Point64(point.X, point.Y), path) switch
            {
                Clipper2Lib.PointInPolygonResult.IsInside => 1,
                Clipper2Lib.PointInPolygonResult.IsOn => -1,
                _ => 0,
            };
        }

        public static partial class GeometryUtils
        {
            /// <summary>Area enclosed by a polygon of micron points, in square millimetres.</summary>
            public static double PolygonArea(List<Point2D> polygon)
            {
                if (polygon == null || polygon.Count < 3)
                    return 0;
                double twiceArea = 0;
                for (int i = 0; i < polygon.Count; i++)
                {
                    var a = polygon[i];
                    var b = polygon[(i + 1) % polygon.Count];
                    twiceArea += (double)a.X * b.Y - (double)b.X * a.Y;
                }
                return Math.Abs(twiceArea) / 2.0 / (Coordinates.MicronsPerMM * Coordinates.MicronsPerMM);
            }
        }
    }

    internal static class BoundingBox2DExtensions
    {
        /// <summary>The bounding box of every point of the polygons, or null when there is none.</summary>
        public static SupportHelper.BoundingBox2D GetBoundingBox(this List<List<ScaledPoint>> polygons)
        {
            var points = polygons?.Where(p => p != null).SelectMany(p => p).ToList();
            if (points == null || points.Count == 0)
                return null;
            return SupportHelper.BoundingBox2D.FromMicrons(points.Min(p => p.X), points.Min(p => p.Y), points.Max(p => p.X), points.Max(p => p.Y));
        }

        public static SupportHelper.BoundingBox2D GetBoundingBox(this Polygons polygons) => ((List<List<ScaledPoint>>)polygons).GetBoundingBox();

        /// <summary>True when the point lies inside (or on) the contour and strictly inside none of the holes.</summary>
        public static bool PointInPolygon(this ExPolygon polygon, ScaledPoint point) =>
            SupportHelper.PointInPolygonCached(point, polygon.Contour) != 0 &&
            !polygon.Holes.Any(hole => hole != null && hole.Count >= 3 && SupportHelper.PointInPolygonCached(point, hole) == 1);
    }
}
