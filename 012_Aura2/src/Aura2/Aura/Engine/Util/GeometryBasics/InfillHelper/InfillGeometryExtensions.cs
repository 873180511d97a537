using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util;

/// <summary>
/// The segment, outline and polygon operations the infill helpers call on the geometry types.
/// </summary>
public static partial class Extensions
{
    /// <summary>Planar length of the segment in whole microns, rounded; 0 for a degenerate one.</summary>
    public static int NonZeroLength(this Segment segment) => (int)Math.Round(segment.Length);

    /// <summary>True when both points stand at the same planar position.</summary>
    public static bool Equals(ref ScaledPoint point, ScaledPoint other) => point.X == other.X && point.Y == other.Y;

    /// <summary>The same segment run the other way.</summary>
    public static Segment Flip(this Segment segment) => segment.GetFlipped();

    public static double DistanceToPoint(this ScaledPoint point, ScaledPoint other) => point.Distance(other);

    /// <summary>
    /// Distance from the point to the infinite line through the segment (to its start when the
    /// segment has no length), so parallel lines measure their spacing.
    /// </summary>
    public static long DistanceToPoint(this Segment segment, ScaledPoint point)
    {
        double dx = segment.End.X - segment.Start.X;
        double dy = segment.End.Y - segment.Start.Y;
        double length = Math.Sqrt(dx * dx + dy * dy);
        if (length == 0)
        {
            return (long)segment.Start.Distance(point);
        }
        double cross = dx * (point.Y - segment.Start.Y) - dy * (point.X - segment.Start.X);
        return (long)Math.Round(Math.Abs(cross) / length);
    }

    /// <summary>
    /// Where the infinite line through the segment crosses the infinite line through the other;
    /// false (and null) when they are parallel or either has no length.
    /// </summary>
    public static bool RayCutSegment(this Segment segment, Segment other, out ScaledPoint? cutPoint)
    {
        cutPoint = null;
        double d1x = segment.End.X - segment.Start.X;
        double d1y = segment.End.Y - segment.Start.Y;
        double d2x = other.End.X - other.Start.X;
        double d2y = other.End.Y - other.Start.Y;
        double denominator = d1x * d2y - d1y * d2x;
        if (denominator == 0)
        {
            return false;
        }
        double t = ((other.Start.X - segment.Start.X) * d2y - (other.Start.Y - segment.Start.Y) * d2x) / denominator;
        cutPoint = new ScaledPoint((long)Math.Round(segment.Start.X + t * d1x), (long)Math.Round(segment.Start.Y + t * d1y));
        return true;
    }

    /// <summary>True when the point lies on the segment, within a micron of it.</summary>
    public static bool ContainsPoint(this Segment segment, ScaledPoint point)
        => DistanceToSegment(point, segment.Start, segment.End) <= 1.0;

    private static double DistanceToSegment(ScaledPoint point, ScaledPoint start, ScaledPoint end)
    {
        double dx = end.X - start.X;
        double dy = end.Y - start.Y;
        double lengthSquared = dx * dx + dy * dy;
        double t = lengthSquared == 0 ? 0 : Math.Clamp(((point.X - start.X) * dx + (point.Y - start.Y) * dy) / lengthSquared, 0.0, 1.0);
        double px = start.X + t * dx - point.X;
        double py = start.Y + t * dy - point.Y;
        return Math.Sqrt(px * px + py * py);
    }

    /// <summary>
    /// The nearest point on any edge of the island to the given point, with its distance and the
    /// contour and edge indices; null when the island has no edge.
    /// </summary>
    public static (ScaledPoint, long, int, int)? FindRayIntersection(this List<List<Segment>> island, ScaledPoint point)
    {
        (ScaledPoint, long, int, int)? best = null;
        for (int i = 0; i < island.Count; i++)
        {
            for (int j = 0; j < island[i].Count; j++)
            {
                Segment edge = island[i][j];
                double dx = edge.End.X - edge.Start.X;
                double dy = edge.End.Y - edge.Start.Y;
                double lengthSquared = dx * dx + dy * dy;
                double t = lengthSquared == 0 ? 0 : Math.Clamp(((point.X - edge.Start.X) * dx + (point.Y - edge.Start.Y) * dy) / lengthSquared, 0.0, 1.0);
                ScaledPoint hit = new ScaledPoint((long)Math.Round(edge.Start.X + t * dx), (long)Math.Round(edge.Start.Y + t * dy));
                long distance = (long)Math.Round(hit.Distance(point));
                if (!best.HasValue || distance < best.Value.Item2)
                {
                    best = (hit, distance, i, j);
                }
            }
        }
        return best;
    }

    /// <summary>A copy of the lists holding copies of the segments.</summary>
    public static List<List<Segment>> CloneListWithItems(this List<List<Segment>> source)
        => source.Select(list => list.Select(segment => segment.Clone()).ToList()).ToList();

    /// <summary>The two parts of the segment either side of the point (one of them has no length when the point is an end).</summary>
    public static (Segment, Segment) CutSegmentIntoMultipleSegments(this Segment segment, ScaledPoint point) => segment.Split(point);

    /// <summary>Copies of the outlines that can enclose an area (three points or more).</summary>
    public static List<List<ScaledPoint>> Polygonize(List<List<ScaledPoint>> outlines)
        => outlines.Where(outline => outline != null && outline.Count >= 3).Select(outline => new List<ScaledPoint>(outline)).ToList();

    /// <summary>
    /// The outlines grown by the infill extension (mitred); with removeSmallGaps, gaps narrower
    /// than smallGapUM are closed by growing and shrinking back by half of it.
    /// </summary>
    public static List<List<ScaledPoint>> FillInfillOffset(this List<List<ScaledPoint>> outlines, long infillExtensionUM, long smallGapUM, bool removeSmallGaps)
    {
        List<List<ScaledPoint>> result = OffsetPaths(Polygonize(outlines), infillExtensionUM, GeometryJoinType.Miter, 2.0);
        if (removeSmallGaps && smallGapUM > 0)
        {
            result = OffsetPaths(OffsetPaths(result, smallGapUM / 2, GeometryJoinType.Miter, 2.0), -(smallGapUM / 2), GeometryJoinType.Miter, 2.0);
        }
        return result;
    }

    private static List<List<ScaledPoint>> OffsetPaths(List<List<ScaledPoint>> paths, double delta, GeometryJoinType joinType, double miterLimit)
    {
        List<List<ScaledPoint>> solution = new List<List<ScaledPoint>>();
        if (paths.Count == 0)
        {
            return solution;
        }
        PolygonOffset offset = new PolygonOffset(miterLimit);
        offset.AddPaths(paths, joinType, GeometryEndType.Polygon);
        offset.Execute(ref solution, delta);
        return solution;
    }

    /// <summary>The outlines as one polygon: the first is the contour, the rest its holes.</summary>
    public static ExPolygon CreatePolygon(this List<List<ScaledPoint>> outlines) => ExPolygon.FromIsland(Polygonize(outlines));

    /// <summary>The polygon offset by delta with the join type; the first outer region left, with its holes.</summary>
    public static ExPolygon OffsetEx(this ExPolygon polygon, float delta, GeometryJoinType joinType, double miterLimit)
    {
        ExPolygons result = OffsetTree(polygon.ToPolygons(), delta, joinType, miterLimit);
        return result.Count > 0 ? result[0] : new ExPolygon();
    }

    private static ExPolygons OffsetTree(List<List<ScaledPoint>> paths, double delta, GeometryJoinType joinType, double miterLimit)
    {
        ExPolygons result = new ExPolygons();
        if (paths.Count == 0)
        {
            return result;
        }
        PolygonOffset offset = new PolygonOffset(miterLimit);
        offset.AddPaths(paths, joinType, GeometryEndType.Polygon);
        PolygonTree tree = new PolygonTree();
        offset.Execute(ref tree, delta);
        AddOuterNodes(tree.Childs, result);
        return result;
    }

    private static void AddOuterNodes(List<PolygonNode> nodes, ExPolygons result)
    {
        foreach (PolygonNode node in nodes)
        {
            if (node.IsHole || node.Contour.Count < 3)
            {
                continue;
            }
            ExPolygon polygon = new ExPolygon(new List<ScaledPoint>(node.Contour));
            foreach (PolygonNode hole in node.Childs)
            {
                polygon.Holes.Add(new List<ScaledPoint>(hole.Contour));
                AddOuterNodes(hole.Childs, result);
            }
            result.Add(polygon);
        }
    }

    public static Polygons AreaOutlines(this ExPolygon polygon) => polygon.ToPolygons();

    public static Polygons AreaOutlines(this ExPolygons polygons) => polygons.ToPolygons();

    /// <summary>(minX, minY, maxX, maxY) of every point; all zero when there is none.</summary>
    public static (long, long, long, long) GetBoundingBox(this Polygons polygons)
    {
        List<ScaledPoint> points = polygons.Where(p => p != null).SelectMany(p => p).ToList();
        if (points.Count == 0)
        {
            return (0L, 0L, 0L, 0L);
        }
        return (points.Min(p => p.X), points.Min(p => p.Y), points.Max(p => p.X), points.Max(p => p.Y));
    }

    /// <summary>The line spacing spread evenly over the width (InfillHelperUtil.AdjustSolidSpacing).</summary>
    public static long GetBoundedLineSpacing(this long widthUM, long lineSpacingUM) => InfillHelperUtil.AdjustSolidSpacing(widthUM, lineSpacingUM);

    /// <summary>Makes the polygon the only one held.</summary>
    public static void SetExPolygon(this ExPolygons polygons, ExPolygon polygon)
    {
        polygons.Clear();
        polygons.Add(polygon);
    }

    /// <summary>The polygons offset by firstDelta and the result offset again by secondDelta.</summary>
    public static ExPolygons GetPolygonTree(this ExPolygons polygons, long firstDelta, long secondDelta, GeometryJoinType joinType, double miterLimit)
    {
        ExPolygons first = OffsetTree(polygons.ToPolygons(), firstDelta, joinType, miterLimit);
        return OffsetTree(first.ToPolygons(), secondDelta, joinType, miterLimit);
    }

    /// <summary>Each polygon as the closed run of its edges.</summary>
    public static List<List<Segment>> CreatePolylineListListFromPolygons(this Polygons polygons)
    {
        List<List<Segment>> result = new List<List<Segment>>();
        foreach (List<ScaledPoint> polygon in polygons)
        {
            if (polygon == null || polygon.Count < 2)
            {
                continue;
            }
            List<Segment> polyline = new List<Segment>();
            for (int i = 0; i < polygon.Count; i++)
            {
                polyline.Add(Segment.Create(polygon[i], polygon[(i + 1) % polygon.Count]));
            }
            result.Add(polyline);
        }
        return result;
    }

    /// <summary>The box's reference point (its minimum corner).</summary>
    public static ScaledPoint GetArea(this BoundingBox boundingBox) => boundingBox.Min;

    /// <summary>Applies the matrix to every point, in place.</summary>
    public static void TransformPoints(this List<List<ScaledPoint>> paths, PointMatrix matrix)
    {
        foreach (List<ScaledPoint> path in paths)
        {
            for (int i = 0; i < path.Count; i++)
            {
                path[i] = matrix.Apply(path[i]);
            }
        }
    }

    /// <summary>The open paths a clip left in the tree.</summary>
    public static List<List<ScaledPoint>> PassEnd(this PolygonTree tree) => PolygonClipper.OpenPathsFromPolyTree(tree);

    /// <summary>
    /// The clipped lines kept as infill: paths shorter than minimumLengthUM are dropped; with
    /// cleanFlag, points nearer than cleanDistanceUM to the previous one are merged and paths
    /// left with fewer than minimumPointCount points are dropped.
    /// </summary>
    public static List<List<ScaledPoint>> GetInfillPaths(this List<List<ScaledPoint>> paths, int minimumLengthUM, bool cleanFlag, long cleanDistanceUM, long minimumPointCount)
    {
        List<List<ScaledPoint>> result = new List<List<ScaledPoint>>();
        foreach (List<ScaledPoint> path in paths)
        {
            List<ScaledPoint> kept = path;
            if (cleanFlag)
            {
                kept = new List<ScaledPoint>();
                foreach (ScaledPoint point in path)
                {
                    if (kept.Count == 0 || kept[kept.Count - 1].Distance(point) >= cleanDistanceUM)
                    {
                        kept.Add(point);
                    }
                }
                if (kept.Count < minimumPointCount)
                {
                    continue;
                }
            }
            double length = 0;
            for (int i = 1; i < kept.Count; i++)
            {
                length += kept[i - 1].Distance(kept[i]);
            }
            if (length >= minimumLengthUM)
            {
                result.Add(kept);
            }
        }
        return result;
    }
}
