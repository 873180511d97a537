/*
 * Gathers edges from closed Clipper2 paths, and segments from model path lists, into flat arrays.
 * Each entry stores its axis-aligned bounds and a running index that counts across all input
 * paths. Each constructor passes the whole array range to BuildNode to get a root node, and nodes
 * hold bounds plus a start and count into that array. The comparers order entries by the center of
 * their bounds along one axis, breaking ties by index, or by index alone. SegmentGrid keeps
 * per-cell dictionaries, and its bucket map files each segment under every bucket that its
 * bounding box touches.
 */
using Clipper2Lib;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.PostProcessors.Blocks;
using System;
using System.Collections.Generic;

/// <summary>
/// Broad-phase spatial index for PathsD built by Clipper2.
/// </summary>
internal sealed partial class PathEdgeIndex
{
    /// <summary>
    /// The bounds are worked out once in the constructor, so later code can read them without
    /// repeating the min/max work.
    /// </summary>
    internal readonly struct PathEdge
    {
        internal PathEdge(PointD p1, PointD p2, int i)
        {
            Start = p1;
            End = p2;
            Index = i;
            // For p1=(5,2) and p2=(1,7) this gives MinX 1, MaxX 5, MinY 2 and MaxY 7, whichever
            // point comes first.
            MinX = Math.Min(p1.x, p2.x);
            MaxX = Math.Max(p1.x, p2.x);
            MinY = Math.Min(p1.y, p2.y);
            MaxY = Math.Max(p1.y, p2.y);
        }

        internal PointD Start { get; }
        internal PointD End { get; }
        internal int Index { get; }
        internal double MinX { get; }
        internal double MaxX { get; }
        internal double MinY { get; }
        internal double MaxY { get; }
    }

    private const int CellCount = 8;

    private readonly PathEdge[] _segments;
    private readonly EdgeTreeNode _root;

    internal PathEdgeIndex(PathsD paths)
    {
        ArgumentNullException.ThrowIfNull(paths);

        // idx is not reset per path, so every edge's Index is unique across the whole index and
        // follows input order.
        List<PathEdge> list = new List<PathEdge>();
        int idx = 0;
        foreach (PathD path in paths)
        {
            // Paths with fewer than three points add no edges, so input made only of such paths
            // leaves the array empty.
            if (path.Count < 3) { continue; }
            for (int i = 0; i < path.Count; i++)
            {
                // The modulo wraps the last point back to the first and closes the ring: a 4-point
                // path gives edges 0-1, 1-2, 2-3 and 3-0.
                list.Add(new PathEdge(path[i], path[(i + 1) % path.Count], idx++));
            }
        }

        _segments = list.ToArray();
        // With no edges, BuildNode is not called and the root stays null, so any code that reads
        // _root must handle null.
        _root = _segments.Length == 0 ? null : BuildNode(0, _segments.Length);
    }

    /// <summary>
    /// A node counts as a leaf only when FirstChild is null, whatever SecondChild holds.
    /// </summary>
    internal sealed class EdgeTreeNode
    {
        internal double BoundsMinX, BoundsMinY, BoundsMaxX, BoundsMaxY;
        internal int EdgeStart, EdgeCount;
        internal EdgeTreeNode FirstChild, SecondChild;
        internal bool IsLeaf => FirstChild == null;
    }

    /// <summary>
    /// Ascending compares on the X axis and Descending on the Y axis. Summing min and max gives
    /// twice the center, which sorts the same as the center itself without dividing.
    /// </summary>
    internal sealed class EdgeOrderComparer : IComparer<PathEdge>
    {
        private static readonly EdgeOrderComparer _ascending = new EdgeOrderComparer(true);
        private static readonly EdgeOrderComparer _descending = new EdgeOrderComparer(false);
        private readonly bool _byX;

        internal static EdgeOrderComparer Ascending => _ascending;
        internal static EdgeOrderComparer Descending => _descending;

        private EdgeOrderComparer(bool byX)
        {
            _byX = byX;
        }

        public int Compare(PathEdge a, PathEdge b)
        {
            double keyA = _byX ? a.MinX + a.MaxX : a.MinY + a.MaxY;
            double keyB = _byX ? b.MinX + b.MaxX : b.MinY + b.MaxY;
            int result = keyA.CompareTo(keyB);
            // Equal centers fall back to Index, so distinct edges never compare as equal and sort
            // results do not depend on the sort algorithm.
            return result == 0 ? a.Index.CompareTo(b.Index) : result;
        }
    }

    /// <summary>
    /// Sorting with this comparer puts entries back into construction order.
    /// </summary>
    internal sealed class EdgeIndexComparer : IComparer<PathEdge>
    {
        private static readonly EdgeIndexComparer _instance = new EdgeIndexComparer();

        internal static EdgeIndexComparer Instance => _instance;

        public int Compare(PathEdge a, PathEdge b) => a.Index.CompareTo(b.Index);
    }
}

/// <summary>
/// Broad-phase spatial index for ModelPathSegmentD branches.
/// </summary>
internal sealed partial class PathSegmentIndex
{
    /// <summary>
    /// Unlike PathEdge, this also keeps a reference to the segment and to the list it came from,
    /// and its bounds are padded.
    /// </summary>
    internal readonly struct PathSegmentEdge
    {
        internal PathSegmentEdge(ModelPathSegmentD branch, List<ModelPathSegmentD> parentList, int index)
        {
            Segment = branch;
            PathSegments = parentList;
            Index = index;

            ModelPathPointD startPoint = branch.StartPoint;
            ModelPathPointD endPoint = branch.EndPoint;
            // Each margin is the segment's extent on that axis times NumericConstants(15), so a
            // vertical segment gets no X padding.
            double marginX = Math.Abs(endPoint.X - startPoint.X) * ConstantProvider.NumericConstants(15);
            double marginY = Math.Abs(endPoint.Y - startPoint.Y) * ConstantProvider.NumericConstants(15);

            MinX = Math.Min(startPoint.X, endPoint.X) - marginX;
            MaxX = Math.Max(startPoint.X, endPoint.X) + marginX;
            MinY = Math.Min(startPoint.Y, endPoint.Y) - marginY;
            MaxY = Math.Max(startPoint.Y, endPoint.Y) + marginY;
        }

        internal ModelPathSegmentD Segment { get; }
        internal List<ModelPathSegmentD> PathSegments { get; }
        internal int Index { get; }
        internal double MinX { get; }
        internal double MaxX { get; }
        internal double MinY { get; }
        internal double MaxY { get; }
    }

    private const int CellCount = 8;

    private readonly PathSegmentEdge[] _branches;
    private readonly SegmentTreeNode _root;

    /// <summary>
    /// There is no minimum path length here: every segment of every list is indexed, even in a list
    /// of one.
    /// </summary>
    internal PathSegmentIndex(IEnumerable<List<ModelPathSegmentD>> allPaths)
    {
        ArgumentNullException.ThrowIfNull(allPaths);

        List<PathSegmentEdge> list = [];
        int idx = 0;
        foreach (List<ModelPathSegmentD> path in allPaths)
        {
            foreach (ModelPathSegmentD seg in path)
            {
                // The parent list is stored as a reference, so later changes to that list show
                // through PathSegments.
                list.Add(new PathSegmentEdge(seg, path, idx++));
            }
        }

        _branches = list.ToArray();
        _root = _branches.Length == 0 ? null : BuildNode(0, _branches.Length);
    }

    /// <summary>
    /// Counts segments across all lists, not the number of lists.
    /// </summary>
    internal int SegmentCount => _branches.Length;

    internal sealed class SegmentTreeNode
    {
        internal double BoundsMinX, BoundsMinY, BoundsMaxX, BoundsMaxY;
        internal int EdgeStart, EdgeCount;
        internal SegmentTreeNode FirstChild, SecondChild;
        internal bool IsLeaf => FirstChild == null;
    }

    /// <summary>
    /// This uses the same center-sum ordering as EdgeOrderComparer: Ascending compares on X,
    /// Descending on Y, and ties go by Index.
    /// </summary>
    internal sealed class SegmentOrderComparer : IComparer<PathSegmentEdge>
    {
        private static readonly SegmentOrderComparer _ascending = new SegmentOrderComparer(true);
        private static readonly SegmentOrderComparer _descending = new SegmentOrderComparer(false);
        private readonly bool _byX;

        internal static SegmentOrderComparer Ascending => _ascending;
        internal static SegmentOrderComparer Descending => _descending;

        private SegmentOrderComparer(bool byX)
        {
            _byX = byX;
        }

        public int Compare(PathSegmentEdge a, PathSegmentEdge b)
        {
            double keyA = _byX ? a.MinX + a.MaxX : a.MinY + a.MaxY;
            double keyB = _byX ? b.MinX + b.MaxX : b.MinY + b.MaxY;
            int result = keyA.CompareTo(keyB);
            return result == 0 ? a.Index.CompareTo(b.Index) : result;
        }
    }

    internal sealed class SegmentIndexComparer : IComparer<PathSegmentEdge>
    {
        private static readonly SegmentIndexComparer _instance = new SegmentIndexComparer();

        internal static SegmentIndexComparer Instance => _instance;

        public int Compare(PathSegmentEdge a, PathSegmentEdge b) => a.Index.CompareTo(b.Index);
    }
}

internal sealed partial class SegmentGrid
{
    private const double PointEpsilon = 1e-06;
    private const double ZeroEpsilon = 9.999999999999999e-10;
    private const double DefaultCellSize = 16d;
    private const double MinCellSize = 0.1;
    private const double CellSizeFactor = 10d;

    /// <summary>
    /// All these maps are keyed by integer cell coordinates.
    /// </summary>
    private readonly Dictionary<(int, int), List<GridSegment>> _cellSegments = new Dictionary<(int, int), List<GridSegment>>();
    private readonly Dictionary<(int, int), GridBucketMap> _bucketMaps = new Dictionary<(int, int), GridBucketMap>();
    private readonly Dictionary<(int, int), GridBucketMap> _filteredBucketMaps = new Dictionary<(int, int), GridBucketMap>();
    private readonly Dictionary<(int, int), SurfaceOutlineBuilder> _outlineBuilders = new Dictionary<(int, int), SurfaceOutlineBuilder>();
    private readonly HashSet<(int, int)> _visitedCells = new HashSet<(int, int)>();

    internal sealed class GridSegment
    {
        internal ModelPathPointD Start;
        internal ModelPathPointD End;
        internal double Length;
        internal double Span;
    }

    internal sealed partial class GridBucketMap
    {
        private const double BucketSize = 2d;

        private readonly Dictionary<(long, long), List<GridSegment>> _buckets = new Dictionary<(long, long), List<GridSegment>>();

        internal GridBucketMap(IEnumerable<GridSegment> segments)
        {
            foreach (GridSegment segment in segments)
            {
                // Both loops are inclusive from the min bucket to the max bucket, so a segment
                // goes into every bucket its bounding box overlaps, including ones it does not
                // cross. For example, spanning X buckets 0 to 2 and Y bucket 1 gives three
                // buckets.
                for (long x = ToBucket(Math.Min(segment.Start.X, segment.End.X)); x <= ToBucket(Math.Max(segment.Start.X, segment.End.X)); x++)
                {
                    for (long y = ToBucket(Math.Min(segment.Start.Y, segment.End.Y)); y <= ToBucket(Math.Max(segment.Start.Y, segment.End.Y)); y++)
                    {
                        // Buckets are created on first use, so only buckets that some segment
                        // touches exist.
                        if (!_buckets.TryGetValue((x, y), out List<GridSegment> bucket))
                        {
                            _buckets[(x, y)] = bucket = new List<GridSegment>();
                        }
                        bucket.Add(segment);
                    }
                }
            }
        }
    }
}

/// <summary>
/// Being a record, two keys are equal only when all four members are equal, with Block and Segment
/// compared by their own Equals.
/// </summary>
internal sealed record BlockSegmentKey(int Index, PPBlock Block, ModelPathSegmentD Segment, double Distance);
