using System;
using System.Collections.Generic;
using Clipper2Lib;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    // The members OrderSegments calls on its helper classes: the end-point nodes of each segment,
    // the heap of nodes by the distance to their nearest partner, the point tree the partners are
    // looked up in, the chain groups and the path read back from the links.
    public static partial class ModelReferencePointChain
    {
        internal sealed partial class OrderingContext
        {
            /// <summary>Node 2i is the start of segment i and node 2i + 1 its end.</summary>
            public IEnumerable<ChainNode> CreateNodes(int segment)
            {
                yield return new ChainNode { Point = Starts[segment] };
                yield return new ChainNode { Point = Ends[segment] };
            }

            /// <summary>A walk may enter a segment at its start, and at its end only if it may be reversed.</summary>
            public bool IsSelectable(int node)
            {
                return (node & 1) == 0 || CanReverse[node >> 1];
            }

            /// <summary>The group a group was merged into (Chain[g] == g for a group still whole; 0 is no group).</summary>
            public int Find(int group)
            {
                while (Chain[group] != group)
                {
                    group = Chain[group];
                }
                return group;
            }

            /// <summary>
            /// The segments in the order the links give, entering the first at the given node; null
            /// when the walk would run a segment backwards that may not be reversed, or does not
            /// reach every segment.
            /// </summary>
            public List<(int idx, bool reversed)> BuildPath(int startNode)
            {
                var path = new List<(int idx, bool reversed)>(Count);
                var node = startNode;
                while (node >= 0 && path.Count < Count)
                {
                    var reversed = (node & 1) != 0;
                    if (reversed && !CanReverse[node >> 1])
                    {
                        return null;
                    }
                    path.Add((node >> 1, reversed));
                    node = Nodes[node ^ 1].Next;
                }
                return path.Count == Count && node < 0 ? path : null;
            }
        }

        internal sealed partial class NodeCursor
        {
            /// <summary>A free end of another segment.</summary>
            public bool IsCandidate(int node)
            {
                return node != Index && node != (Index ^ 1) && Context.Nodes[node].Group == 0;
            }
        }

        internal sealed partial class WalkState
        {
            /// <summary>A free end of another segment whose chain is not the current one (no loop).</summary>
            public bool IsCandidate(int node)
            {
                if (node == Current || node == (Current ^ 1) || Context.Nodes[node].Group != 0)
                {
                    return false;
                }
                var currentSet = Context.Find(Context.Nodes[Current ^ 1].Group);
                return currentSet == 0 || Context.Find(Context.Nodes[node ^ 1].Group) != currentSet;
            }
        }

        internal sealed partial class ReverseState
        {
            /// <summary>An end of a segment not yet walked, where the walk may enter it.</summary>
            public bool IsUnvisited(int node)
            {
                return Context.Nodes[node].Group == 0 && Context.IsSelectable(node);
            }
        }

        /// <summary>A binary min-heap of node indices by their Distance, keeping each node's HeapIndex.</summary>
        internal sealed partial class ChainRoot
        {
            public void Push(int node)
            {
                heap.Add(node);
                nodes[node].HeapIndex = heap.Count - 1;
                SiftUp(heap.Count - 1);
            }

            /// <summary>Takes the first (nearest) node off the heap.</summary>
            public void Pop()
            {
                RemoveAt(0);
            }

            public void RemoveAt(int position)
            {
                var last = heap.Count - 1;
                nodes[heap[position]].HeapIndex = -1;
                if (position != last)
                {
                    heap[position] = heap[last];
                    nodes[heap[position]].HeapIndex = position;
                }
                heap.RemoveAt(last);
                if (position < heap.Count)
                {
                    Update(position);
                }
            }

            /// <summary>Moves the node at the position to its place after its Distance changed.</summary>
            public void Update(int position)
            {
                var node = heap[position];
                SiftUp(position);
                SiftDown(nodes[node].HeapIndex);
            }

            private void SiftUp(int position)
            {
                while (position > 0)
                {
                    var parent = (position - 1) / 2;
                    if (nodes[heap[parent]].Distance <= nodes[heap[position]].Distance)
                    {
                        break;
                    }
                    Swap(parent, position);
                    position = parent;
                }
            }

            private void SiftDown(int position)
            {
                while (true)
                {
                    var smallest = position;
                    var left = 2 * position + 1;
                    var right = left + 1;
                    if (left < heap.Count && nodes[heap[left]].Distance < nodes[heap[smallest]].Distance)
                    {
                        smallest = left;
                    }
                    if (right < heap.Count && nodes[heap[right]].Distance < nodes[heap[smallest]].Distance)
                    {
                        smallest = right;
                    }
                    if (smallest == position)
                    {
                        return;
                    }
                    Swap(smallest, position);
                    position = smallest;
                }
            }

            private void Swap(int a, int b)
            {
                (heap[a], heap[b]) = (heap[b], heap[a]);
                nodes[heap[a]].HeapIndex = a;
                nodes[heap[b]].HeapIndex = b;
            }
        }

        /// <summary>
        /// The nodes' points in a balanced 2-d tree kept in an array: slot s has its children at
        /// 2s + 1 and 2s + 2, split on x at even depths and on y at odd ones; -1 is an empty slot.
        /// </summary>
        internal sealed partial class DisjointSet
        {
            private void Build(int[] order, int slot, int axis, int low, int high)
            {
                if (low > high)
                {
                    return;
                }
                var middle = (low + high) / 2;
                Array.Sort(order, low, high - low + 1, Comparer<int>.Create((a, b) => axis == 0
                    ? nodes[a].Point.X.CompareTo(nodes[b].Point.X)
                    : nodes[a].Point.Y.CompareTo(nodes[b].Point.Y)));
                tree[slot] = order[middle];
                Build(order, 2 * slot + 1, axis ^ 1, low, middle - 1);
                Build(order, 2 * slot + 2, axis ^ 1, middle + 1, high);
            }

            /// <summary>The node nearest the point among those the test accepts; -1 when it accepts none.</summary>
            public int FindNearest(Point64 point, Func<int, bool> accept)
            {
                var best = -1;
                var bestDistance = double.MaxValue;
                Search(0, 0, point, accept, ref best, ref bestDistance);
                return best;
            }

            private void Search(int slot, int axis, Point64 point, Func<int, bool> accept, ref int best, ref double bestDistance)
            {
                if (slot >= tree.Length || tree[slot] < 0)
                {
                    return;
                }
                var node = tree[slot];
                if (accept(node))
                {
                    var distance = Dist2(point, nodes[node].Point);
                    if (distance < bestDistance)
                    {
                        bestDistance = distance;
                        best = node;
                    }
                }
                var delta = axis == 0
                    ? (double)point.X - nodes[node].Point.X
                    : (double)point.Y - nodes[node].Point.Y;
                var near = delta < 0 ? 2 * slot + 1 : 2 * slot + 2;
                var far = delta < 0 ? 2 * slot + 2 : 2 * slot + 1;
                Search(near, axis ^ 1, point, accept, ref best, ref bestDistance);
                if (delta * delta < bestDistance)
                {
                    Search(far, axis ^ 1, point, accept, ref best, ref bestDistance);
                }
            }
        }
    }
}
