/*
 * Joins slice perimeter segments into closed polygons and defines the option and result types for
 * classic gap fill. ChainSegments must run first: it follows each segment to the next one through
 * the mesh vertex or edge id they share. It sends loops that close straight to the output and
 * keeps the rest in m_chains. GetPolygons then drains and clears m_chains, joining the open chains
 * by matching ids or by nearest start point, and emits every result as a polygon.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Models.Enums;
using Aura2.Geometry;
using System.Collections.Generic;
using System.Linq;


#nullable enable

#region SlicingEngine

internal sealed class SegmentChainBuilder
{
    private const double GridScale = 2000d;
    private const double AlignTolerance = 0.3;

    private readonly List<SlicePerimeterSegment> m_segments;
    private readonly List<PerimeterChain> m_chains;

    /// <summary>
    /// The list is kept, not copied, so the HasBeenAddedToPolygon flags reset here and set later
    /// live on the caller's segment objects.
    /// </summary>
    internal SegmentChainBuilder(List<SlicePerimeterSegment> lines)
    {
        m_chains = new List<PerimeterChain>();
        m_segments = lines;
        foreach (var line in lines)
        {
            line.HasBeenAddedToPolygon = false;
        }
    }

    /// <summary>
    /// Negative ids are ignored, and lists keep insertion order, so a lookup later takes the
    /// earliest unused segment for that id.
    /// </summary>
    private static void Add(Dictionary<int, List<SlicePerimeterSegment>> map, int id, SlicePerimeterSegment segment)
    {
        if (id < 0) return;
        if (!map.TryGetValue(id, out List<SlicePerimeterSegment>? list))
        {
            map.Add(id, list = new List<SlicePerimeterSegment>());
        }
        list.Add(segment);
    }

    /// <summary>
    /// Links the segments into chains through the mesh vertex (or, without one, the mesh edge) their
    /// ends lie on: a segment continues the chain that ends where it starts. A chain that comes back
    /// to its first start is a closed loop and goes into polygons; the others wait for GetPolygons.
    /// </summary>
    internal void ChainSegments(List<List<ScaledPoint>> polygons)
    {
        var byVertex = new Dictionary<int, List<SlicePerimeterSegment>>();
        var byEdge = new Dictionary<int, List<SlicePerimeterSegment>>();
        foreach (var segment in m_segments)
        {
            // A segment is indexed by its start vertex when it has one, else by its start edge; a
            // segment with both ids negative is never found as a continuation.
            if (segment.StartVertexId >= 0) Add(byVertex, segment.StartVertexId, segment);
            else Add(byEdge, segment.StartEdgeId, segment);
        }

        foreach (var first in m_segments)
        {
            // A segment already consumed as some chain's continuation never starts a chain of its
            // own.
            if (first.HasBeenAddedToPolygon) continue;
            first.HasBeenAddedToPolygon = true;
            var startKey = new SegmentEnd(first.StartVertexId, first.StartEdgeId);
            var endKey = new SegmentEnd(first.EndVertexId, first.EndEdgeId);
            var points = new List<ScaledPoint> { first.Start, first.End };
            bool closed = false;
            // The walk goes on only while the current end carries a vertex or edge id other than
            // -1.
            while (endKey.IsSentinel)
            {
                // The count check stops the first segment from closing on itself; a loop needs at
                // least two segments.
                if (points.Count > 2 && SameEnd(endKey, startKey))
                {
                    closed = true;
                    break;
                }

                // As in indexing, a vertex id takes precedence over an edge id; with duplicates,
                // the first unused match wins.
                var candidates = endKey.Start >= 0 ? byVertex : byEdge;
                SlicePerimeterSegment? next = candidates.TryGetValue(endKey.Start >= 0 ? endKey.Start : endKey.End, out var list)
                    ? list.FirstOrDefault(s => !s.HasBeenAddedToPolygon)
                    : null;
                if (next == null) break;
                next.HasBeenAddedToPolygon = true;
                points.Add(next.End);
                endKey = new SegmentEnd(next.EndVertexId, next.EndEdgeId);
            }

            if (closed)
            {
                // The last point is the first one reached again.
                points.RemoveAt(points.Count - 1);
                polygons.Add(points);
            }
            else
            {
                m_chains.Add(new PerimeterChain(startKey, endKey, points));
            }
        }
    }

    /// <summary>
    /// Closes the open chains into polygons: a chain is continued by the open chain that starts on
    /// the mesh vertex or edge where it ends, else by the one whose start lies nearest its end, until
    /// its own start is the nearest.
    /// </summary>
    internal void GetPolygons(List<List<ScaledPoint>> polygons)
    {
        // The chains are taken out of m_chains, so a second call finds nothing to join.
        var open = new List<PerimeterChain>(m_chains);
        m_chains.Clear();
        while (open.Count > 0)
        {
            var chain = open[0];
            open.RemoveAt(0);
            while (!(chain.EndKey.IsSentinel && SameEnd(chain.EndKey, chain.StartKey)))
            {
                var tail = chain.Points[^1];
                // A key match is tried first; distance is only the fallback when there is no match
                // or no usable id.
                int best = chain.EndKey.IsSentinel ? open.FindIndex(other => SameEnd(chain.EndKey, other.StartKey)) : -1;
                if (best < 0)
                {
                    // Seeding with the chain's own start means another chain is taken only if
                    // strictly nearer. E.g. own start 3 away and another start 1 away joins that
                    // chain; at exactly 3 it stops.
                    double bestDistance = tail.Distance(chain.Points[0]);
                    for (int i = 0; i < open.Count; i++)
                    {
                        double distance = tail.Distance(open[i].Points[0]);
                        if (distance < bestDistance)
                        {
                            bestDistance = distance;
                            best = i;
                        }
                    }
                }

                // Each join removes one chain from open, so the inner loop always ends.
                if (best < 0) break;
                var next = open[best];
                open.RemoveAt(best);
                // A shared joint point is not repeated.
                chain.Points.AddRange(next.Points[0] == tail ? next.Points.Skip(1) : next.Points);
                chain.EndKey = next.EndKey;
            }

            if (chain.Points.Count > 1 && chain.Points[^1] == chain.Points[0])
                chain.Points.RemoveAt(chain.Points.Count - 1);
            // Every chain is marked closed and emitted, even one that stopped without returning to
            // its start.
            chain.IsClosed = true;
            polygons.Add(chain.Points);
        }
    }

    /// <summary>Two ends meet on the same mesh vertex, or, where neither has one, on the same edge.</summary>
    private static bool SameEnd(SegmentEnd a, SegmentEnd b) =>
        a.Start >= 0 ? a.Start == b.Start : b.Start < 0 && a.End >= 0 && a.End == b.End;

    #region SegmentEnd
    /// <summary>
    /// Start holds the vertex id and End the edge id, as the constructor calls pass them.
    /// </summary>
    internal readonly struct SegmentEnd
    {
        internal readonly int Start, End;

        internal SegmentEnd(int start, int end)
        {
            Start = start;
            End = end;
        }

        internal bool IsSentinel => Start is not -1 || End is not -1;

        /// <summary>
        /// E.g. vertex 3 gives 3, and no vertex with edge 7 gives -7.
        /// </summary>
        internal int SignedIndex => Start >= 0 ? Start : -End;
    }
    #endregion SegmentEnd
    #region PerimeterChain
    internal sealed class PerimeterChain
    {
        internal SegmentEnd StartKey, EndKey;
        internal List<ScaledPoint> Points;
        internal double Length;
        internal bool IsClosed;
        internal PerimeterChain(SegmentEnd start, SegmentEnd end, List<ScaledPoint> pts)
        {
            StartKey = start;
            EndKey = end;
            Points = pts;
            // Length is measured once here and is not updated when GetPolygons appends points.
            Length = SegmentGeometry.CalculateLength(pts);
        }
    }
    #endregion PerimeterChain
    #region OrientedChain
    /// <summary>
    /// One end of a chain; AtStart selects which, and setting OrientedEnd writes through to the
    /// shared chain's key.
    /// </summary>
    internal sealed class OrientedChain
    {
        internal readonly PerimeterChain Chain;
        internal readonly bool AtStart;

        internal OrientedChain(PerimeterChain chain, bool atStart)
        {
            Chain = chain;
            AtStart = atStart;
        }

        internal ScaledPoint TailPoint => AtStart ? Chain.Points[0] : Chain.Points[Chain.Points.Count - 1];

        internal SegmentEnd OrientedEnd
        {
            get => AtStart ? Chain.StartKey : Chain.EndKey;
            set
            {
                if (AtStart)
                {
                    Chain.StartKey = value;
                }
                else
                {
                    Chain.EndKey = value;
                }
            }
        }
    }
    #endregion OrientedChain
    #region ChainGrid
    internal sealed class ChainGrid
    {
        private readonly Dictionary<(long, long), List<OrientedChain>> m_cells;
        private readonly double m_toleranceSquared;
        private readonly int m_bits;
        private readonly long m_extent;

        internal ChainGrid(double tolerance)
        {
            m_cells = new Dictionary<(long, long), List<OrientedChain>>();
            m_toleranceSquared = tolerance * tolerance;
            m_extent = 1;
            // m_extent becomes the smallest power of two not below the bound, and m_bits its
            // exponent; e.g. a bound of 20 gives extent 32 and 5 bits.
            while (m_extent < ConstantProvider.NumericConstants(3) * tolerance + ConstantProvider.NumericConstants(25))
            {
                m_extent = m_extent << 1;
                m_bits += 1;
            }
        }
    }
    #endregion ChainGrid
}
#endregion SlicingEngine

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    #region ClassicGap

    /// <summary>
    /// Init-only settings, fixed once the object is built.
    /// </summary>
    public sealed class ModelClassicGapOptions
    {
        public double NominalWidthMM { get; init; }
        public double LayerHeightMM { get; init; }
        public double MinimumWidthMM { get; init; }
        public double MaximumWidthMM { get; init; }
        public double WidthTransitionToleranceMM { get; init; }
        public double MinimumSegmentLengthMM { get; init; }
        public double MinimumPathLengthMM { get; init; }
        public double MaximumSegmentLengthMM { get; init; }
        public int? Speed { get; init; }
    }

    /// <summary>
    /// Every member defaults to an empty list or SurfaceGeometryD.Empty, so an unset part reads as
    /// empty rather than null.
    /// </summary>
    public sealed class ModelClassicGapFillResult
    {
        internal List<List<Segment>> SegmentGroups { get; init; } = new();

        public List<List<ModelPathSegmentD>> Paths { get; init; } = new();

        /// <summary>
        /// The ordering gets the fresh lists from ToSerializationSegments, so the order of Paths
        /// itself is left as it is.
        /// </summary>
        public List<List<ModelPathSegmentD>> OrderPaths(ModelPathPointD startNear) => ClassicGapGcodeWriter.OrderPaths(this.ToSerializationSegments(), startNear);

        /// <summary>
        /// The paths as they are written out: copies of their segments, in their order.
        /// </summary>
        internal List<List<ModelPathSegmentD>> ToSerializationSegments() => Paths.Select(path => path.Select(segment => segment.Clone()).ToList()).ToList();

        public SurfaceGeometryD AcceptedArea { get; init; } = SurfaceGeometryD.Empty;

        public SurfaceGeometryD PhysicalCoverage { get; init; } = SurfaceGeometryD.Empty;

        public SurfaceGeometryD UnfilledArea { get; init; } = SurfaceGeometryD.Empty;
    }
    #endregion ClassicGap
}
