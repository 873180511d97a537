using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;
using Clipper2Lib;

namespace Aura2.EntityFiller;

/// <summary>Union of islands, done with Clipper2 on their integer coordinates.</summary>
internal static class PolygonClipper2
{
    /// <summary>The union of the contours (non-zero fill), as closed contours.</summary>
    public static List<List<ScaledPoint>> Union(List<List<ScaledPoint>> contours)
    {
        var paths = new Paths64(contours.Where(c => c != null && c.Count >= 3)
            .Select(c => new Path64(c.Select(p => new Point64(p.X, p.Y)))));
        return Clipper.Union(paths, FillRule.NonZero)
            .Select(path => path.Select(p => new ScaledPoint(p.X, p.Y, 0L)).ToList())
            .ToList();
    }
}

/// <summary>Polyline simplification of contours.</summary>
internal static class GeometryAlgorithms
{
    /// <summary>
    /// Ramer-Douglas-Peucker simplification of each closed contour: points closer than the
    /// tolerance to the chord of their span are dropped.
    /// </summary>
    public static List<List<ScaledPoint>> RamerDouglasPeucker(List<List<ScaledPoint>> contours, long tolerance) =>
        contours.Select(contour => contour == null ? null : Simplify(contour, tolerance)).ToList();

    private static List<ScaledPoint> Simplify(List<ScaledPoint> points, long tolerance)
    {
        if (points.Count < 3)
            return new List<ScaledPoint>(points);
        var keep = new bool[points.Count];
        keep[0] = keep[points.Count - 1] = true;
        var spans = new Stack<(int, int)>();
        spans.Push((0, points.Count - 1));
        while (spans.Count > 0)
        {
            var (first, last) = spans.Pop();
            double farthest = -1;
            int index = -1;
            for (int i = first + 1; i < last; i++)
            {
                double distance = DistanceToChord(points[i], points[first], points[last]);
                if (distance > farthest)
                {
                    farthest = distance;
                    index = i;
                }
            }
            if (index >= 0 && farthest > tolerance)
            {
                keep[index] = true;
                spans.Push((first, index));
                spans.Push((index, last));
            }
        }
        return points.Where((_, i) => keep[i]).ToList();
    }

    private static double DistanceToChord(ScaledPoint p, ScaledPoint a, ScaledPoint b)
    {
        double dx = b.X - a.X, dy = b.Y - a.Y;
        double length = Math.Sqrt(dx * dx + dy * dy);
        if (length == 0)
            return Math.Sqrt((double)(p.X - a.X) * (p.X - a.X) + (double)(p.Y - a.Y) * (p.Y - a.Y));
        return Math.Abs(dy * (p.X - a.X) - dx * (p.Y - a.Y)) / length;
    }
}
