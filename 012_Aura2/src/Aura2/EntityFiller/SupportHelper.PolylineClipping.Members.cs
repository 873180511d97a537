using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

namespace Aura2.EntityFiller;

public static partial class SupportHelper
{
    public static partial class GeometryUtils
    {
        /// <summary>
        /// Every crossing of the segment p1-p2 with the outer contour and the holes, each with its
        /// parameter t along the segment (0 at p1, 1 at p2). Parallel edges give no crossing.
        /// </summary>
        public static List<(ScaledPoint, double)> FindAllIntersectionsWithPolygon(
            ScaledPoint p1, ScaledPoint p2, List<ScaledPoint> outerContour, Polygons holes)
        {
            var hits = new List<(ScaledPoint, double)>();
            foreach (var ring in new[] { outerContour }.Concat(holes ?? new Polygons()))
            {
                if (ring == null || ring.Count < 2)
                    continue;
                for (int i = 0; i < ring.Count; i++)
                {
                    var a = ring[i];
                    var b = ring[(i + 1) % ring.Count];
                    double dx = p2.X - p1.X, dy = p2.Y - p1.Y;
                    double ex = b.X - a.X, ey = b.Y - a.Y;
                    double denominator = dx * ey - dy * ex;
                    if (denominator == 0)
                        continue;
                    double t = ((a.X - p1.X) * ey - (a.Y - p1.Y) * ex) / denominator;
                    double u = ((a.X - p1.X) * dy - (a.Y - p1.Y) * dx) / denominator;
                    if (t < 0 || t > 1 || u < 0 || u > 1)
                        continue;
                    hits.Add((InterpolatePoint(p1, p2, t), t));
                }
            }
            return hits;
        }
    }
}

/// <summary>Bounds of a contour.</summary>
internal static class GeometryHelper
{
    /// <summary>The contour's (minX, minY, maxX, maxY); all zero for an empty contour.</summary>
    public static (long, long, long, long) GetContourBBox(List<ScaledPoint> contour)
    {
        if (contour == null || contour.Count == 0)
            return (0, 0, 0, 0);
        return (contour.Min(p => p.X), contour.Min(p => p.Y), contour.Max(p => p.X), contour.Max(p => p.Y));
    }
}

/// <summary>Membership tests of the fill regions.</summary>
internal static class EntityTags
{
    /// <summary>
    /// True when the point lies inside the outer contour (its edge counts as inside) and strictly
    /// inside none of the holes.
    /// </summary>
    public static bool IsPointInsideFillRegion(ScaledPoint point, List<ScaledPoint> outerContour, Polygons holes)
    {
        var p = new Clipper2Lib.Point64(point.X, point.Y);
        Clipper2Lib.Path64 ToPath(List<ScaledPoint> ring) => new Clipper2Lib.Path64(ring.Select(q => new Clipper2Lib.Point64(q.X, q.Y)));
        if (outerContour == null || outerContour.Count < 3 ||
            Clipper2Lib.Clipper.PointInPolygon(p, ToPath(outerContour)) == Clipper2Lib.PointInPolygonResult.IsOutside)
            return false;
        return !(holes ?? new Polygons()).Any(hole => hole != null && hole.Count >= 3 &&
            Clipper2Lib.Clipper.PointInPolygon(p, ToPath(hole)) == Clipper2Lib.PointInPolygonResult.IsInside);
    }
}
