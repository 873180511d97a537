/*
 * Walks Voronoi-diagram edges into polylines whose segments carry a start and an end width, and
 * stores them in PolylineWithWidth. That class keeps each segment with its length, a parallel list
 * of end widths and a running maximum width. WalkEdgesIntoPolyline extends a polyline at one end,
 * using a caller-owned bool array that marks which twin pairs of edges are still unused. Other
 * helpers split connected runs of segments into sweeps, cache a computed range in a fill state,
 * put segment lists in either direction, and hold small grid, tree and sweep containers.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Aura2.Aura.Engine.Util.GeometryBasics.BoostVoronoiLib.Outputs;
using g3;
using Aura2.Geometry;
using Coord = long;

namespace Aura2.Aura.Engine.Util.GeometryBasics;

public static partial class PolygonHelper
{
    public sealed class VariableWidthPathRawSweep
    {
        internal VariableWidthPathRawSweep(List<List<ScaledPoint>> paths, int sweepIndex)
        {
            // A null path list becomes an empty one, so IsEmpty and Paths never see null; IsEmpty
            // counts paths, not points.
            Paths = paths ?? [];
            SweepIndex = sweepIndex;
        }

        internal List<List<ScaledPoint>> Paths { get; }

        internal int SweepIndex { get; }

        public bool IsEmpty => Paths.Count == 0;
    }

    //Follows the edges as long as exactly one unused edge continues from the current one
    private static void WalkEdgesIntoPolyline(Edge start, PolylineWithWidth extrusion, bool[] available, bool forward)
    {
        while (true)
        {
            // Stepping to the twin puts the walk at the far vertex of the edge just taken, so
            // rotating from it visits every other edge leaving that vertex.
            Edge reverse = start.Twin;
            Edge? candidate = null;
            var count = 0;

            // The loop stops when rotation comes back to the twin or reaches null, so the twin
            // itself is never counted as a continuation.
            for (Edge? current = reverse.RotateNext; current != null && current != reverse; current = current.RotateNext)
            {
                // An edge and its twin share one availability slot, so edges 4 and 5 both map to
                // slot 2; the unsigned compare also rejects negative indices.
                var index = current.Index / 2;
                if ((uint)index < (uint)available.Length && available[index])
                {
                    if (count == 0)
                    {
                        candidate = current;
                    }

                    count += 1;
                }
            }

            // Only a single unused continuation extends the polyline; at a vertex with two unused
            // edges besides the twin, count is 2 and the walk stops with no block flag, leaving
            // both branches for other walks.
            if (count == 1)
            {
                Edge next = candidate!;
                var nextIndex = next.Index / 2;
                if (!available[nextIndex])
                {
                    return;
                }

                // Clearing the slot before moving on stops this pair, and its twin, from being
                // taken again by this walk or a later one.
                available[nextIndex] = false;

                if (forward)
                {
                    extrusion.AppendPoint(next.Vertex1.ToScaledPoint(), next.StartWidth, next.EndWidth);
                }
                else
                {
                    // Prepending walks backwards, so the widths are swapped so that they still
                    // read from the new first point towards the old one.
                    extrusion.PrependPoint(next.Vertex1.ToScaledPoint(), next.EndWidth, next.StartWidth);
                }

                start = next;
                continue;
            }

            if (count != 0)
            {
                return;
            }

            // No unused edge leaves this vertex, so the polyline ends here and that end is flagged
            // as blocked.
            if (forward)
            {
                extrusion.EndBlock = true;
            }
            else
            {
                extrusion.StartBlock = true;
            }

            return;
        }
    }

    private static Edge? GetNeighborEdge(Edge e)
    {
        Cell cell = e.Cell;
        if (cell == null)
        {
            return null;
        }

        // The twin of the next edge in the same cell is the edge on the neighbouring cell's side;
        // null comes back when there is no cell or no next edge.
        Edge nextEdge = cell.GetNextEdge(e);
        return nextEdge?.Twin;
    }

    internal readonly struct EdgeVertex
    {
        public EdgeVertex(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }

        public double Y { get; }
    }

    internal sealed partial class ExtrusionGraph
    {
        private readonly IReadOnlyList<ScaledPoint> points;
        private readonly IndexNode tree;

        internal ExtrusionGraph(IReadOnlyList<ScaledPoint> points)
        {
            this.points = points ?? throw new ArgumentNullException(StringTable.GetFormatString(20944));
            // The tree is built over every point index from 0 to Count - 1, starting at depth 0.
            tree = BuildTree(Enumerable.Range(0, points.Count).ToArray(), 0);
        }

        internal sealed class IndexNode
        {
            internal int RangeStart { get; init; }

            internal int RangeEnd { get; init; }

            internal IndexNode Left { get; init; }

            internal IndexNode Right { get; init; }

            public IndexNode()
            {
            }
        }
    }

    internal sealed class PolygonGrid
    {
        private readonly GridCell[] cells;
        private readonly EdgeBucket[] buckets;
        private readonly CellSide[] sides;

        public PolygonGrid(int cellCount, int bucketCount, int sideCount)
        {
            cells = new GridCell[cellCount];
            buckets = new EdgeBucket[bucketCount];
            sides = new CellSide[sideCount];
        }

        public int ActiveCount
        {
            get
            {
                // A linear scan over all cells; with zero cells the count is 0.
                var count = 0;
                GridCell[] all = cells;
                for (var i = 0; i < all.Length; i++)
                {
                    if (all[i] == GridCell.Active)
                    {
                        count += 1;
                    }
                }

                return count;
            }
        }
    }

    public partial class PolylineWithWidth
    {
        /// <summary>
        /// Each segment is paired with its length divided by 1000, and _widthList holds the start
        /// and end width of the segment at the same index.
        /// </summary>
        private readonly List<(Segment, double)> _innerList;
        private readonly List<(double, double)> _widthList;
        private readonly Coord _normalizedLength;
        private double _maxWidth;
        private bool _startBlock;
        private bool _endBlock;

        public IReadOnlyList<(Segment, double)> Segments => _innerList;

        public bool StartBlock
        {
            get => _startBlock;
            set => _startBlock = value;
        }

        public bool EndBlock
        {
            get => _endBlock;
            set => _endBlock = value;
        }

        public PolylineWithWidth(Coord normalizedLength)
        {
            _innerList = [];
            _widthList = [];
            _normalizedLength = normalizedLength;
        }

        public void Reverse()
        {
            // Both lists are reversed together so their indices stay aligned, then each segment's
            // ends and its width pair are swapped so that they read in the new direction.
            _innerList.Reverse();
            _widthList.Reverse();
            for (var i = 0; i < _innerList.Count; i++)
            {
                Segment segment = _innerList[i].Item1;
                ScaledPoint p = segment.A;

                segment.A = segment.B;
                segment.B = p;
                (double, double) width = _widthList[i];
                _widthList[i] = (width.Item2, width.Item1);
            }

            // Three XORs swap StartBlock and EndBlock, so the blocked flags follow their ends
            // after reversal.
            StartBlock ^= EndBlock;
            EndBlock = StartBlock ^ EndBlock;
            StartBlock ^= EndBlock;
        }

        public double GetMaxWidth() => _maxWidth;

        /// <summary>
        /// The length is the sum of the second tuple items, which AddStartSegment fills with the
        /// segment length in millimetres.
        /// </summary>
        public double GetLength() => _innerList.Sum(it => it.Item2);

        /// <summary>
        /// Multiplying by 1000 undoes the division made when the length was stored.
        /// </summary>
        public double GetPreciseLengthUM() => _innerList.Sum(it => it.Item2 * 1000d);

        /// <summary>
        /// On an empty list the default tuple has a null segment, so the result is null rather than
        /// an exception.
        /// </summary>
        public ScaledPoint? GetFirstPoint() => _innerList.FirstOrDefault().Item1?.A;

        public ScaledPoint? GetLastPoint() => _innerList.LastOrDefault().Item1?.B;

        public void ReplaceFirstPoint(ScaledPoint point)
        {
            // An empty polyline has no point to replace, so the call does nothing.
            if (_innerList.Count == 0)
            {
                return;
            }

            _innerList[0].Item1.A = point;
        }

        public void ReplaceLastPoint(ScaledPoint point)
        {
            if (_innerList.Count == 0)
            {
                return;
            }

            _innerList[^1].Item1.B = point;
        }

        public void AddStartSegment(ScaledPoint start, ScaledPoint end, double width1, double width2)
        {
            _maxWidth = Math.Max(Math.Max(width1, width2), _maxWidth);
            // The weight is the mean of the two end widths; widths 400 and 600 give 500,
            // and with a normalized length of 400 the correction is 1.25.
            var weight = 0.5 * (width1 + width2);
            Segment segment = new(start, end);
            segment.ExtrusionWidthCorrection = weight / _normalizedLength;
            // The stored length is the segment length divided by 1000, which GetLength then sums.
            _innerList.Add((segment, segment.Length() / 1000d));
            _widthList.Add((width1, width2));
        }

        public void AddRange(List<(Segment, double)> newList)
        {
            _innerList.AddRange(newList);
            // Segments added from a plain list have a single width, which is used for both ends.
            _widthList.AddRange(newList.Select(it => (it.Item1.WidthInMicrons(), it.Item1.WidthInMicrons())));
            if (newList.Count > 0)
            {
                _maxWidth = Math.Max(_maxWidth, newList.Max(it => it.Item1.WidthInMicrons()));
            }
        }

        public void AddRange(PolylineWithWidth other)
        {
            if (other == null || other._innerList.Count == 0)
            {
                return;
            }

            // The other polyline's block flags are not carried over; only segments, widths and
            // maximum width are.
            _innerList.AddRange(other._innerList);
            _maxWidth = Math.Max(_maxWidth, other._maxWidth);
            _widthList.AddRange(other._widthList);
        }
    }

    internal static double GetScaledLength(Segment s, ref IslandRecord record)
    {
        // The record length scales the segment width; BuildSegmentGroups multiplies this again by
        // the segment length.
        return record.Length * s.WidthInMicrons();
    }

    //Splits the segments between the two indices into runs of connected segments
    internal static void BuildSegmentGroups(int beginIndex, int endIndex,
        ref IslandRecord record, ref SegmentBuffer buffer)
    {
        if (beginIndex >= endIndex)
        {
            return;
        }

        // The accumulator holds the points of the current run and two running sums, Min for total
        // length and Max for length weighted by the scaled width.
        GroupAccumulator group = default;
        group.Points = new List<ScaledPoint>();
        group.Min = 0;
        group.Max = 0;

        for (var currentIndex = beginIndex; currentIndex < endIndex; currentIndex++)
        {
            Segment curr = buffer.Segments2[currentIndex];

            // A segment whose start differs from the last point breaks the run; segments A→B, B→C,
            // D→E give runs [A, B, C] and [D, E].
            if (group.Points.Count == 0 || group.Points[^1] != curr.A)
            {
                // A run is handed to ProcessSweep only once it has at least two points, so the
                // empty start run is never processed.
                if (group.Points.Count >= 2)
                {
                    ProcessSweep(ref record, ref group);
                }

                group.Points = [curr.A];
                group.Min = 0;
                group.Max = 0;
            }

            group.Points.Add(curr.B);

            group.Min += curr.Length();
            group.Max += curr.Length() * GetScaledLength(curr, ref record);
        }

        // The last run is always flushed; the early return above ensures at least one segment, and
        // so two points, is in it.
        ProcessSweep(ref record, ref group);
    }

    internal static (double whole, double normalized) ResolveTangentRange(ref ClassicFillState state)
    {
        // The range is computed once and cached in state.Center, so later calls return the same
        // pair even if the extrusions change.
        if (state.Center.HasValue)
        {
            return state.Center.Value;
        }

        if (state.Extrusions.Count <= 0)
        {
            // With no extrusions there is nothing to derive a range from, so the call throws
            // instead of returning a value.
            throw new ArgumentOutOfRangeException("PolygonWrapper not in acceptable state, block stop, exit engine!");
        }

        // The whole part grows with the extrusion count, and normalized is what remains of the
        // total length after subtracting it.
        double wholeDouble = state.Extrusions.Count * 0.33;
        double normalized = state.Extrusions.TotalLength - wholeDouble;

        state.Center = (wholeDouble, normalized);
        return state.Center.Value;
    }

    internal static List<Segment> OrientSegments(List<Segment> segments, bool isSenseBackwards)
    {
        if (!isSenseBackwards)
        {
            // The forward case returns a deep copy, so callers get a new list in both directions.
            return segments.DeepCopy();
        }

        List<Segment> toReturn = new(segments.Count);

        // Walking backwards and reversing each segment turns [P→Q, Q→R] into [R→Q, Q→P], so the
        // path stays connected in the opposite direction.
        for (var i = segments.Count - 1; i >= 0; i--)
        {
            toReturn.Add(segments[i].Reversed());
        }

        return toReturn;
    }
}
