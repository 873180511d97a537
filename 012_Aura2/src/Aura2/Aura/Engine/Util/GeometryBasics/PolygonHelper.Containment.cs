using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics;

/// <summary>
/// The point tests and conversions the containment and intersection helpers call.
/// </summary>
public static partial class PolygonHelper
{
    /// <summary>
    /// The point itself (callers take the point of a segment end this way).
    /// </summary>
    public static ScaledPoint ToScaledPoint(this ScaledPoint point) => point;

    public static g3.Vector3d ToVector3d(this ScaledPoint point) => new g3.Vector3d(point.X, point.Y, point.Z);

    /// <summary>
    /// Squared distance between the points in all three coordinates.
    /// </summary>
    public static double DistanceSquared(this ScaledPoint point, ScaledPoint other)
    {
        double dx = point.X - other.X;
        double dy = point.Y - other.Y;
        double dz = point.Z - other.Z;
        return dx * dx + dy * dy + dz * dz;
    }

    /// <summary>
    /// True when the two points are the same planar point, so the segment between them has no
    /// length.
    /// </summary>
    public static bool IsWithoutLenPoint(this ScaledPoint point, ScaledPoint other) => point.X == other.X && point.Y == other.Y;

    private static Segment CreateSegment(ScaledPoint start, ScaledPoint end) => new Segment(start, end);

    /// <summary>
    /// The loop's points: each segment's start.
    /// </summary>
    public static List<ScaledPoint> GetCoords(this List<Segment> polygon) => polygon.Select(s => s.Start).ToList();

    /// <summary>
    /// The winding number of the loop around the point: 1 inside a counter-clockwise loop, -1
    /// inside a clockwise one, 0 outside (points on the boundary count as outside or inside as
    /// the crossings fall).
    /// </summary>
    public static int SurveyorArea(ScaledPoint point, List<ScaledPoint> polygon)
    {
        int winding = 0;
        if (polygon == null || polygon.Count < 3)
        {
            return 0;
        }
        for (int i = 0; i < polygon.Count; i++)
        {
            var a = polygon[i];
            var b = polygon[(i + 1) % polygon.Count];
            double side = (double)(b.X - a.X) * (point.Y - a.Y) - (double)(point.X - a.X) * (b.Y - a.Y);
            if (a.Y <= point.Y)
            {
                if (b.Y > point.Y && side > 0)
                {
                    winding++;
                }
            }
            else if (b.Y <= point.Y && side < 0)
            {
                winding--;
            }
        }
        return winding;
    }
}

/// <summary>
/// The convex hull of a point set (GrahamScan's hull under the name the polygon helpers call).
/// </summary>
public static class ConvexHull2D
{
    public static IList<ScaledPoint> MonotoneChain(List<ScaledPoint> points) => GrahamScan.GetConvexHull(points);
}
