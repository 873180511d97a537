namespace Aura2.Geometry;

public sealed partial class PolygonClipper
{
    /// <summary>
    /// Drops vertices that lie within <paramref name="distance"/> of the vertex kept before them,
    /// and vertices that lie within that distance of the line through their neighbours. A closed
    /// path is treated as wrapping around; fewer than three points left (two for an open path)
    /// gives an empty path.
    /// </summary>
    private static List<ScaledPoint> CleanPolygonCore(List<ScaledPoint> path, double distance, bool isClosed)
    {
        var distanceSquared = distance * distance;
        var points = new List<ScaledPoint>(path.Count);
        foreach (var point in path)
        {
            if (points.Count == 0 || DistanceSquared(points[^1], point) > distanceSquared)
                points.Add(point);
        }
        if (isClosed && points.Count > 1 && DistanceSquared(points[0], points[^1]) <= distanceSquared)
            points.RemoveAt(points.Count - 1);

        var changed = true;
        while (changed && points.Count > 2)
        {
            changed = false;
            var first = isClosed ? 0 : 1;
            var last = isClosed ? points.Count : points.Count - 1;
            for (var i = first; i < last && points.Count > 2; i++)
            {
                var prev = points[(i - 1 + points.Count) % points.Count];
                var next = points[(i + 1) % points.Count];
                if (DistanceSquaredToLine(points[i], prev, next) <= distanceSquared)
                {
                    points.RemoveAt(i);
                    changed = true;
                    break;
                }
            }
        }
        return points.Count < (isClosed ? 3 : 2) ? new List<ScaledPoint>() : points;
    }

    private static double DistanceSquared(ScaledPoint a, ScaledPoint b)
    {
        double dx = a.X - b.X, dy = a.Y - b.Y;
        return dx * dx + dy * dy;
    }

    private static double DistanceSquaredToLine(ScaledPoint point, ScaledPoint lineStart, ScaledPoint lineEnd)
    {
        double dx = lineEnd.X - lineStart.X, dy = lineEnd.Y - lineStart.Y;
        var lengthSquared = dx * dx + dy * dy;
        if (lengthSquared == 0) return DistanceSquared(point, lineStart);
        var cross = (point.X - lineStart.X) * dy - (point.Y - lineStart.Y) * dx;
        return cross * cross / lengthSquared;
    }
}
