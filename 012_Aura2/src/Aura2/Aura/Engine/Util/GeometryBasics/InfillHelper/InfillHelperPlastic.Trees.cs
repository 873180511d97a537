using System;
using System.Collections.Generic;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper;

public partial class InfillHelperPlastic
{
    /// <summary>The box around every point; an all-zero box when there is none.</summary>
    private static Bounds BoundsOf(IReadOnlyList<ScaledPoint> points)
    {
        if (points.Count == 0)
        {
            return new Bounds(0, 0, 0, 0);
        }
        long left = long.MaxValue, top = long.MaxValue, right = long.MinValue, bottom = long.MinValue;
        foreach (ScaledPoint point in points)
        {
            left = Math.Min(left, point.X);
            top = Math.Min(top, point.Y);
            right = Math.Max(right, point.X);
            bottom = Math.Max(bottom, point.Y);
        }
        return new Bounds(left, top, right, bottom);
    }

    private static Bounds Union(Bounds a, Bounds b)
        => new Bounds(Math.Min(a.Left2, b.Left2), Math.Min(a.Top2, b.Top2), Math.Max(a.Right, b.Right), Math.Max(a.Bottom, b.Bottom));

    /// <summary>
    /// A box tree over indices[start, start + count): the indices are sorted along the wider axis
    /// of their boxes with the comparer and split in halves, so each node holds the union of its
    /// children's boxes.
    /// </summary>
    private static BoundsNode BuildBoundsTree(int[] indices, int start, int count, Func<int, Bounds> boxOf, Func<bool, IComparer<int>> comparerOf)
    {
        if (count == 1)
        {
            return new BoundsNode(boxOf(indices[start]), indices[start]);
        }
        Bounds all = boxOf(indices[start]);
        for (int i = start + 1; i < start + count; i++)
        {
            all = Union(all, boxOf(indices[i]));
        }
        bool alongX = (double)all.Right - all.Left2 >= (double)all.Bottom - all.Top2;
        Array.Sort(indices, start, count, comparerOf(alongX));
        int half = count / 2;
        BoundsNode left = BuildBoundsTree(indices, start, half, boxOf, comparerOf);
        BoundsNode right = BuildBoundsTree(indices, start + half, count - half, boxOf, comparerOf);
        return new BoundsNode(Union(left.Bounds2, right.Bounds2), left, right);
    }

    internal sealed partial class InfillLines
    {
        private BoundsNode BuildTree(int[] indices, int start, int count)
            => BuildBoundsTree(indices, start, count, index => segments[index].Box2, alongX => new SegmentComparer(segments, alongX));
    }

    internal sealed partial class EdgeSet
    {
        private BoundsNode BuildTree(int[] indices, int start, int count)
            => BuildBoundsTree(indices, start, count, index => edges[index].Box2, alongX => new EdgeComparer(edges, alongX));
    }
}
