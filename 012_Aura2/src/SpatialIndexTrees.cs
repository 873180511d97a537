using System;
using System.Collections.Generic;

// The parts of the broad-phase indexes in PathEdgeIndex.cs that build their trees and buckets.

internal sealed partial class PathEdgeIndex
{
    /// <summary>
    /// Builds the box tree over _segments[start .. start + count): a node bounds its edges; above
    /// CellCount edges they are sorted along the node's longer side and split in two halves.
    /// </summary>
    private EdgeTreeNode BuildNode(int start, int count)
    {
        var node = new EdgeTreeNode
        {
            EdgeStart = start,
            EdgeCount = count,
            BoundsMinX = double.MaxValue,
            BoundsMinY = double.MaxValue,
            BoundsMaxX = double.MinValue,
            BoundsMaxY = double.MinValue
        };
        for (int i = start; i < start + count; i++)
        {
            node.BoundsMinX = Math.Min(node.BoundsMinX, _segments[i].MinX);
            node.BoundsMinY = Math.Min(node.BoundsMinY, _segments[i].MinY);
            node.BoundsMaxX = Math.Max(node.BoundsMaxX, _segments[i].MaxX);
            node.BoundsMaxY = Math.Max(node.BoundsMaxY, _segments[i].MaxY);
        }

        if (count <= CellCount)
            return node;

        bool byX = node.BoundsMaxX - node.BoundsMinX >= node.BoundsMaxY - node.BoundsMinY;
        Array.Sort(_segments, start, count, byX ? EdgeOrderComparer.Ascending : EdgeOrderComparer.Descending);
        int half = count / 2;
        node.FirstChild = BuildNode(start, half);
        node.SecondChild = BuildNode(start + half, count - half);
        return node;
    }
}

internal sealed partial class PathSegmentIndex
{
    /// <summary>
    /// The same tree as PathEdgeIndex.BuildNode, over _branches.
    /// </summary>
    private SegmentTreeNode BuildNode(int start, int count)
    {
        var node = new SegmentTreeNode
        {
            EdgeStart = start,
            EdgeCount = count,
            BoundsMinX = double.MaxValue,
            BoundsMinY = double.MaxValue,
            BoundsMaxX = double.MinValue,
            BoundsMaxY = double.MinValue
        };
        for (int i = start; i < start + count; i++)
        {
            node.BoundsMinX = Math.Min(node.BoundsMinX, _branches[i].MinX);
            node.BoundsMinY = Math.Min(node.BoundsMinY, _branches[i].MinY);
            node.BoundsMaxX = Math.Max(node.BoundsMaxX, _branches[i].MaxX);
            node.BoundsMaxY = Math.Max(node.BoundsMaxY, _branches[i].MaxY);
        }

        if (count <= CellCount)
            return node;

        bool byX = node.BoundsMaxX - node.BoundsMinX >= node.BoundsMaxY - node.BoundsMinY;
        Array.Sort(_branches, start, count, byX ? SegmentOrderComparer.Ascending : SegmentOrderComparer.Descending);
        int half = count / 2;
        node.FirstChild = BuildNode(start, half);
        node.SecondChild = BuildNode(start + half, count - half);
        return node;
    }
}

internal sealed partial class SegmentGrid
{
    internal sealed partial class GridBucketMap
    {
        /// <summary>
        /// The bucket a coordinate falls in: buckets are BucketSize wide, counted from 0 both ways
        /// (-0.5 is in bucket -1).
        /// </summary>
        private static long ToBucket(double coordinate) => (long)Math.Floor(coordinate / BucketSize);
    }
}

/// <summary>
/// Builds PreheatContourSet's contour tree over items[start .. end): a node bounds its segments;
/// above MaxLeafSize they are sorted along the node's longer side and split in two halves, and a
/// leaf keeps its segments.
/// </summary>
internal static class ContourNodeFactory
{
    public static PreheatContourSet.ContourPartition.ContourNode Create(PreheatContourSet.ContourBounds[] items, int start, int end)
    {
        var node = new PreheatContourSet.ContourPartition.ContourNode
        {
            minX = long.MaxValue,
            minY = long.MaxValue,
            maxX = long.MinValue,
            maxY = long.MinValue
        };
        for (int i = start; i < end; i++)
        {
            node.minX = Math.Min(node.minX, items[i].MinX);
            node.minY = Math.Min(node.minY, items[i].MinY);
            node.maxX = Math.Max(node.maxX, items[i].MaxX);
            node.maxY = Math.Max(node.maxY, items[i].MaxY);
        }

        if (end - start <= PreheatContourSet.ContourPartition.MaxLeafSize)
        {
            node.items = items[start..end];
            return node;
        }

        bool byX = node.maxX - node.minX >= node.maxY - node.minY;
        Array.Sort(items, start, end - start, Comparer<PreheatContourSet.ContourBounds>.Create((a, b) => byX
            ? (a.MinX + a.MaxX).CompareTo(b.MinX + b.MaxX)
            : (a.MinY + a.MaxY).CompareTo(b.MinY + b.MaxY)));
        int middle = start + (end - start) / 2;
        node.left = Create(items, start, middle);
        node.right = Create(items, middle, end);
        return node;
    }
}
