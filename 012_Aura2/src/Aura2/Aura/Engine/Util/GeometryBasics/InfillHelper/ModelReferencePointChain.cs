/*
 * Orders segments, or bare points, into a short travel sequence by greedily linking segment ends
 * in order of their nearest-partner distance and refusing any link that would close a loop. Node
 * indices are read so that node >> 1 is the segment, an odd node is its reversed direction, and
 * node ^ 1 is the opposite end. A heap of nodes drives the linking and is re-positioned whenever a
 * node's Distance changes. A spatial index answers nearest-node queries, and the Chain list acts
 * as a union-find table of chain ids, all shared through OrderingContext. If the finished chain
 * cannot be read from a free end, a plain nearest-neighbour walk produces the order instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Clipper2Lib;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public static partial class ModelReferencePointChain
    {
        /// <summary>
        /// Nearest–neighbour path that gathers *every* index exactly once.
        /// </summary>
        public static List<int> Order(IReadOnlyList<Point64> points)
        {
            // Each point is passed as a zero-length, reversible segment whose start and end
            // coincide, so only the segment index of each result matters.
            var walk = OrderSegments(
                points, points,
                Enumerable.Repeat(true, points.Count).ToArray(),
                null);

            return walk.Select(both => both.Item1).ToList();
        }

        /// <summary>
        /// Nearest-neighbour walk through a set of segments.
        /// <para>
        ///   • <paramref name="starts"/>, <paramref name="ends"/> and <paramref name="canReverse"/>
        ///     must all have the same length (N).<br/>
        ///   • Each element of <paramref name="starts"/>/<paramref name="ends"/> is an end-point;
        ///     if <c>canReverse[i]</c> is <c>true</c>, the walk may treat <c>(ends[i] → starts[i])</c>
        ///     instead.<br/>
        ///   • <paramref name="startNear"/> is optional; if supplied, the walk starts with the
        ///     segment end that is closest to that point.
        /// </para>
        /// Returns a list where each item is
        /// <c>(segmentIndex, reversedFlag)</c>.
        /// </summary>
        public static List<(int idx, bool reversed)> OrderSegments(
            IReadOnlyList<Point64> starts,
            IReadOnlyList<Point64> ends,
            IReadOnlyList<bool> canReverse,
            Point64? startNear)
        {
            int next = default, currentSet = default, nextSet = default;
            var context = new OrderingContext();
            context.Starts = starts;
            context.Ends = ends;
            context.CanReverse = canReverse;
            context.Count = context.Starts.Count;
            if (context.Count == 0) return new();               // nothing to do

            /* trivial 1-element case */
            if (context.Count == 1)                             // single segment
            {
                var list = new List<(int, bool)>(1);
                // SetCount sizes the list to one entry so the span can write that entry in place.
                CollectionsMarshal.SetCount(list, 1);
                var span = CollectionsMarshal.AsSpan(list);

                ref var rb = ref span[0];
                var idx = 0;
                // The lone segment runs reversed only when it may be reversed and a start point
                // lies nearer its end; e.g. start (0,0), end (10,0) and near point (9,0) give 1 <
                // 81, so it is reversed.
                rb = (idx,
                    context.CanReverse[0] &&
                    startNear.HasValue &&
                    Dist2(context.Ends[0], startNear.Value) < Dist2(context.Starts[0], startNear.Value));

                return list;
            }

            /* ---------- build node array ---------- */
            context.Nodes = Enumerable.Range(0, context.Count)
                .SelectMany(context.CreateNodes)
                .ToArray();

            // Used here only as a spatial index: FindNearest returns the closest node that a
            // filter accepts, or a negative value when none does.
            var spatialIndex = new DisjointSet(context.Nodes);
            // Chain is the union-find parent table for chain ids; id 0 is reserved to mean a free
            // end that is not yet in any chain.
            context.Chain = new List<int> { 0 };
            var heap = new ChainRoot(context.Nodes);

            /* ---------- optional start node ---------- */
            context.Start = startNear.HasValue
                ? spatialIndex.FindNearest(startNear.Value, context.IsSelectable)
                : -1;
            var start = context.Start;

            if (context.Start >= 0)
            {
                // The start node gets its own chain id, so it can never be chosen as a partner,
                // which needs Group 0; the loop below skips it, so it never enters the heap.
                context.Nodes[context.Start].Distance = ConstantProvider.NumericConstants(7);
                context.Nodes[context.Start].Group = context.Chain.Count;
                context.Chain.Add(context.Chain.Count);
            }

            /* ---------- nearest partner of every node ---------- */
            for (var i = 0; i < context.Nodes.Length; i++)
            {
                var cursor = new NodeCursor();
                cursor.Context = context;
                if (i == context.Start) continue;

                cursor.Index = i;
                // Every other node records its nearest acceptable partner and the squared distance
                // to it, then enters the heap.
                var best = spatialIndex.FindNearest(context.Nodes[cursor.Index].Point, cursor.IsCandidate);
                context.Nodes[cursor.Index].Next = best;
                context.Nodes[cursor.Index].Distance = Dist2(context.Nodes[cursor.Index].Point, context.Nodes[best].Point);
                heap.Push(cursor.Index);
            }

            /* ---------- greedy linking ---------- */
            var remaining = context.Count - 2;
            int end;
            while (true)
            {
                var walk = new WalkState();
                walk.Context = context;
                walk.Current = heap.FirstIndex;
                next = context.Nodes[walk.Current].Next;
                // Sets are looked up through the opposite ends (^ 1). Linking current to next
                // joins the chains that hold the two segments, and equal non-zero sets would close
                // a loop.
                currentSet = context.Find(context.Nodes[walk.Current ^ 1].Group);
                nextSet = context.Find(context.Nodes[next ^ 1].Group);

                // A link is taken only if the partner end is still free and the two segments lie
                // in different chains, or in no chain at all.
                var accept = context.Nodes[next].Group == 0 &&
                             (currentSet != nextSet || currentSet == 0);
                if (accept)
                {
                    heap.Pop();
                    // The partner is now linked as well, so it leaves the heap and points back at
                    // current with the same distance.
                    heap.RemoveAt(context.Nodes[next].HeapIndex);
                    context.Nodes[next].Next = walk.Current;
                    context.Nodes[next].Distance = context.Nodes[walk.Current].Distance;

                    /* ---------- MERGE sets ---------- */
                    int group;
                    if (currentSet == 0 && nextSet == 0)
                    {
                        group = context.Chain.Count;
                        context.Chain.Add(group);
                    }
                    else if (currentSet == 0)
                    {
                        group = nextSet;
                    }
                    else if (nextSet == 0)
                    {
                        group = currentSet;
                    }
                    else
                    {
                        // choose smallest of the two set IDs
                        group = Math.Min(currentSet, nextSet);
                        // Both old roots point at the smaller id so that later Find calls from
                        // either chain agree; e.g. sets 3 and 5 both map to 3.
                        context.Chain[currentSet] = context.Chain[nextSet] = group;
                    }

                    context.Nodes[walk.Current].Group = context.Nodes[next].Group = group;

                    if (remaining-- != 0) continue;

                    // Without a requested start, the two nodes left in the heap are the chain's
                    // free ends: one becomes the start, the other the end, and neither gets a
                    // successor.
                    if (context.Start < 0)
                    {
                        context.Start = heap.FirstIndex;
                        heap.Pop();
                        context.Nodes[context.Start].Next = -1;
                    }

                    end = heap.FirstIndex;
                    context.Nodes[end].Next = -1;
                    heap.Pop();
                    break;
                }

                // On a rejected link, the node drops its partner and searches again with
                // WalkState's filter, then is re-positioned in the heap for its new distance; no
                // candidate means the ends cannot form one chain.
                context.Nodes[walk.Current].Next = -1;
                next = spatialIndex.FindNearest(context.Nodes[walk.Current].Point, walk.IsCandidate);
                if (next < 0)
                    throw new InvalidOperationException("Disconnected data set");

                context.Nodes[walk.Current].Next = next;
                context.Nodes[walk.Current].Distance = Dist2(context.Nodes[walk.Current].Point,
                                                             context.Nodes[next].Point);
                heap.Update(context.Nodes[walk.Current].HeapIndex);
            }

            /* ---------- SUCCESS: extract path ---------- */
            List<(int idx, bool reversed)> path = context.BuildPath(context.Start);
            if (path != null) return path;
            if (!startNear.HasValue)
            {
                path = context.BuildPath(end);
                if (path != null) return path;
            }

            /* ---------- fallback: plain nearest-neighbour walk ---------- */
            foreach (var node in context.Nodes) node.Group = 0;
            var current = start >= 0 ? start : 0;
            // Node n stands for segment n >> 1, reversed when n is odd; e.g. node 5 is segment 2
            // run backwards.
            path = new List<(int idx, bool reversed)> { (current >> 1, (current & 1) != 0) };
            context.Nodes[current].Group = 1;
            for (var i = context.Count - 1; i > 0; i--)
            {
                var state = new ReverseState();
                state.Context = context;
                // Stepping to the opposite end leaves the segment just entered and marks that end
                // visited; the nearest unvisited node then becomes the entry of the next segment,
                // Count - 1 times in all.
                current ^= 1;
                context.Nodes[current].Group = 1;
                state.Current = current;
                current = spatialIndex.FindNearest(context.Nodes[state.Current].Point, state.IsUnvisited);
                context.Nodes[current].Group = 1;
                path.Add((current >> 1, (current & 1) != 0));
            }

            return path;
        }

        public static Point64 ToGrid(double xMM, double yMM)
        {
            // Divides millimetre coordinates by a scale constant to get grid units for Clipper's
            // integer Point64.
            return new Point64(xMM / ConstantProvider.NumericConstants(1), yMM / ConstantProvider.NumericConstants(1));
        }

        private static double Dist2(Point64 a, Point64 b)
        {
            // Differences are taken in double so that squaring large coordinates cannot overflow
            // long; e.g. (0,0) to (3,4) gives 25, which keeps the same ordering as true distance
            // without a square root.
            double dx = (double)a.X - (double)b.X;
            double dy = (double)a.Y - (double)b.Y;
            return dx * dx + dy * dy;
        }

        /// <summary>
        /// One segment end: Group is its chain id (0 while free), Next is the node it links to or
        /// -1, Distance is the squared distance to Next, and HeapIndex is its slot in the heap.
        /// </summary>
        internal sealed class ChainNode
        {
            internal Point64 Point;
            internal int Group;
            internal int Next = -1;
            internal double Distance = ConstantProvider.NumericConstants(52);
            internal int HeapIndex = -1;
        }

        internal sealed partial class ChainRoot
        {
            private ChainNode[] nodes;
            private readonly List<int> heap;

            public ChainRoot(ChainNode[] nodes)
            {
                this.nodes = nodes;
                heap = new List<int>();
            }

            /// <summary>
            /// The top heap entry, which the linking loop treats as the node to try next.
            /// </summary>
            internal int FirstIndex => heap[0];
        }

        internal sealed partial class DisjointSet
        {
            private readonly ChainNode[] nodes;
            private readonly int[] tree;

            internal DisjointSet(ChainNode[] nodes)
            {
                this.nodes = nodes;
                var size = 1;
                // The tree size is the smallest power of two above the node count, e.g. 6 nodes
                // give 8 and 8 nodes give 16; every slot starts at -1 before Build fills it from
                // all node indices.
                for (; size < nodes.Length + 1; size *= 2)
                {
                }
                tree = Enumerable.Repeat(-1, size).ToArray();
                var order = Enumerable.Range(0, nodes.Length).ToArray();
                Build(order, 0, 0, 0, order.Length - 1);
            }
        }

        internal sealed partial class OrderingContext
        {
            public IReadOnlyList<Point64> Starts;
            public IReadOnlyList<Point64> Ends;
            public IReadOnlyList<bool> CanReverse;
            /// <summary>
            /// Holds the chosen start node, or -1 when no start point was requested.
            /// </summary>
            public int Start;
            public ChainNode[] Nodes;
            public int Count;
            public List<int> Chain;
        }

        internal sealed partial class NodeCursor
        {
            /// <summary>
            /// Each of these small holders pairs a node index with the shared context, so that its
            /// filter method can be passed to FindNearest; a fresh one is made per iteration.
            /// </summary>
            public int Index;
            public OrderingContext Context;
        }

        internal sealed partial class WalkState
        {
            public int Current;
            public OrderingContext Context;
        }

        internal sealed partial class ReverseState
        {
            public int Current;
            public OrderingContext Context;
        }
    }
}
