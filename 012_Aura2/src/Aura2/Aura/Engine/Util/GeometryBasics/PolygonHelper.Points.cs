using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics;

/// <summary>
/// The point and loop operations the polygon cleaning calls: copies, squared distances,
/// projections and the corner clipper that drops points the loop does not need.
/// </summary>
public static partial class PolygonHelper
{
    public static List<ScaledPoint> Copy(this List<ScaledPoint> polygon) => polygon?.ToList();

    public static bool IsEqual(this ScaledPoint point, ScaledPoint other) => point == other;

    /// <summary>
    /// Squared planar distance between the points.
    /// </summary>
    public static long DistanceSquare(this ScaledPoint point, ScaledPoint other)
    {
        long dx = point.X - other.X;
        long dy = point.Y - other.Y;
        return dx * dx + dy * dy;
    }

    /// <summary>
    /// The segment's planar length, truncated to whole microns.
    /// </summary>
    public static long Distance(this Segment segment) => (long)segment.Length;

    /// <summary>
    /// The foot of the perpendicular from the point onto the line through a and b (a itself when
    /// a and b coincide).
    /// </summary>
    public static ScaledPoint MiddlePointBetweenSegments(this ScaledPoint point, ScaledPoint a, ScaledPoint b)
    {
        double dx = b.X - a.X;
        double dy = b.Y - a.Y;
        double lengthSquared = dx * dx + dy * dy;
        if (lengthSquared == 0)
        {
            return a;
        }
        double t = ((point.X - a.X) * dx + (point.Y - a.Y) * dy) / lengthSquared;
        return new ScaledPoint(a.X + t * dx, a.Y + t * dy, 0.0);
    }

    /// <summary>
    /// True when the point lies within the bounds of the segment from a to b (ends included),
    /// as a point projected onto the segment's line does when it falls between its ends.
    /// </summary>
    public static bool IsSegmentPoint(this ScaledPoint point, ScaledPoint a, ScaledPoint b) =>
        point.X >= Math.Min(a.X, b.X) && point.X <= Math.Max(a.X, b.X)
        && point.Y >= Math.Min(a.Y, b.Y) && point.Y <= Math.Max(a.Y, b.Y);

    /// <summary>
    /// The chain's points: every segment's start, then the last end unless it closes the chain.
    /// </summary>
    public static List<ScaledPoint> ToScaledPoints(this List<Segment> segments)
    {
        var points = segments.Select(s => s.Start).ToList();
        if (segments.Count > 0 && segments[^1].End != segments[0].Start)
        {
            points.Add(segments[^1].End);
        }
        return points;
    }

    /// <summary>
    /// The loop with the points it does not need dropped: points closer than the distance to the
    /// previous kept one, and points lying within the distance of the line through their
    /// neighbours (corners cut by less than the distance, spikes folding back).
    /// </summary>
    public static List<ScaledPoint> CornersClipper(this List<ScaledPoint> polygon, double distance, bool isClosed) =>
        GenericPathCleanerClass.CleanLoop_TwoStep_BottleneckAndSpikeV5(polygon, distance, isClosed) ?? new List<ScaledPoint>();

    /// <summary>
    /// The clipped points joined back into segments (closed when asked), points closer than
    /// minSegmentLength to the last kept one skipped.
    /// </summary>
    public static List<Segment> SaveCornersClipperToSegmentPolygon(this List<ScaledPoint> points, bool isClosed, double minSegmentLength) =>
        points.PolygonConvertToPath(isClosed, minSegmentLength);

    /// <summary>
    /// The loop without the points lying within the distance of the line through their
    /// neighbours.
    /// </summary>
    public static List<ScaledPoint> RemoveCoLinears(this List<ScaledPoint> polygon, long distance)
    {
        var result = polygon.ToList();
        var squared = distance * distance;
        bool changed = true;
        while (changed && result.Count > 3)
        {
            changed = false;
            for (int i = 0; i < result.Count && result.Count > 3; i++)
            {
                var previous = result[(i - 1 + result.Count) % result.Count];
                var next = result[(i + 1) % result.Count];
                var foot = result[i].MiddlePointBetweenSegments(previous, next);
                if (result[i].DistanceSquare(foot) <= squared && foot.IsSegmentPoint(previous, next))
                {
                    result.RemoveAt(i);
                    changed = true;
                    i--;
                }
            }
        }
        return result;
    }

    public static Segment SegmentToScaledPoint(this ScaledPoint start, ScaledPoint end) => new Segment(start, end);

    /// <summary>
    /// A set of loops added path by path (AddPaths under the name the polygon helpers call).
    /// </summary>
    public static bool AddPath(this PolygonClipper clipper, List<List<ScaledPoint>> paths, GeometryPathRole role, bool closed) =>
        clipper.AddPaths(paths, role, closed);

    /// <summary>
    /// The path added to the clipper, as a closed loop unless isOpen is set.
    /// </summary>
    public static bool Add(this PolygonClipper clipper, List<ScaledPoint> path, GeometryPathRole role, bool isOpen) =>
        clipper.AddPath(path, role, !isOpen);

    /// <summary>
    /// The paths added to the clipper, as closed loops unless isOpen is set.
    /// </summary>
    public static bool Add(this PolygonClipper clipper, List<List<ScaledPoint>> paths, GeometryPathRole role, bool isOpen) =>
        clipper.AddPaths(paths, role, !isOpen);

    /// <summary>
    /// The loops cleaned by the distance (small ones dropped below the perimeter and area
    /// thresholds unless doNotDeleteSmallArea), then grouped into islands, each outer loop with
    /// its holes.
    /// </summary>
    public static List<List<List<ScaledPoint>>> GetPolygons(this List<List<ScaledPoint>> loops, int clearDistance, bool doNotDeleteSmallArea, int thresholdPerimeter, int thresholdArea) =>
        CleanPolygons(loops, clearDistance, doNotDeleteSmallArea, thresholdPerimeter, thresholdArea)
            .Where(loop => loop != null && loop.Count > 2).ToList().GetIslands();

    /// <summary>
    /// Every closed loop of the tree, outer loops and holes.
    /// </summary>
    public static List<List<ScaledPoint>> GetAllPolygons(this PolygonTree tree) => PolygonClipper.ClosedPathsFromPolyTree(tree);

    /// <summary>
    /// Every open path of the tree.
    /// </summary>
    public static List<List<ScaledPoint>> GetOpenPolygons(this PolygonTree tree) => PolygonClipper.OpenPathsFromPolyTree(tree);

    /// <summary>
    /// Method targets the polygon helpers hand to LINQ.
    /// </summary>
    private static class DelegateCache
    {
        internal static class DelegateHost
        {
            /// <summary>
            /// The loops regrouped into islands, each outer loop with its holes.
            /// </summary>
            internal static List<List<List<ScaledPoint>>> SplitPolygonSet(List<List<ScaledPoint>> polygons) => polygons.GetIslands();
        }
    }
}
