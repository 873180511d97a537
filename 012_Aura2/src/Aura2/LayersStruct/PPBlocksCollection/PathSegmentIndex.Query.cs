using System;
using Aura2.Aura.Engine.Util.GeometryBasics;

/// <summary>
/// The query TravelRetractionContextD runs on the index: whether a move crosses any indexed
/// segment of the slicing areas.
/// </summary>
internal sealed partial class PathSegmentIndex
{
    internal bool IsMoveInSlicingAreas(ModelPathSegmentD move)
    {
        if (_root == null)
            return false;

        ModelPathPointD a = move.StartPoint;
        ModelPathPointD b = move.EndPoint;
        double minX = Math.Min(a.X, b.X), maxX = Math.Max(a.X, b.X);
        double minY = Math.Min(a.Y, b.Y), maxY = Math.Max(a.Y, b.Y);
        return Crosses(_root, a, b, minX, minY, maxX, maxY);
    }

    private bool Crosses(SegmentTreeNode node, ModelPathPointD a, ModelPathPointD b,
        double minX, double minY, double maxX, double maxY)
    {
        if (node.BoundsMaxX < minX || node.BoundsMinX > maxX || node.BoundsMaxY < minY || node.BoundsMinY > maxY)
            return false;

        if (!node.IsLeaf)
            return Crosses(node.FirstChild, a, b, minX, minY, maxX, maxY)
                || Crosses(node.SecondChild, a, b, minX, minY, maxX, maxY);

        for (int i = node.EdgeStart; i < node.EdgeStart + node.EdgeCount; i++)
        {
            PathSegmentEdge edge = _branches[i];
            if (edge.MaxX < minX || edge.MinX > maxX || edge.MaxY < minY || edge.MinY > maxY)
                continue;
            if (SegmentsIntersect(a, b, edge.Segment.StartPoint, edge.Segment.EndPoint))
                return true;
        }

        return false;
    }

    private static bool SegmentsIntersect(ModelPathPointD p1, ModelPathPointD p2, ModelPathPointD q1, ModelPathPointD q2)
    {
        double d1 = Cross(q1, q2, p1);
        double d2 = Cross(q1, q2, p2);
        double d3 = Cross(p1, p2, q1);
        double d4 = Cross(p1, p2, q2);
        if (((d1 > 0 && d2 < 0) || (d1 < 0 && d2 > 0)) && ((d3 > 0 && d4 < 0) || (d3 < 0 && d4 > 0)))
            return true;

        return (d1 == 0 && OnSegment(q1, q2, p1)) || (d2 == 0 && OnSegment(q1, q2, p2))
            || (d3 == 0 && OnSegment(p1, p2, q1)) || (d4 == 0 && OnSegment(p1, p2, q2));
    }

    private static double Cross(ModelPathPointD o, ModelPathPointD a, ModelPathPointD b)
        => (a.X - o.X) * (b.Y - o.Y) - (a.Y - o.Y) * (b.X - o.X);

    private static bool OnSegment(ModelPathPointD a, ModelPathPointD b, ModelPathPointD p)
        => p.X >= Math.Min(a.X, b.X) && p.X <= Math.Max(a.X, b.X) && p.Y >= Math.Min(a.Y, b.Y) && p.Y <= Math.Max(a.Y, b.Y);
}
