/*
 * Supplies the traversal, keying and caching types the support helper uses around SupportNode
 * graphs. Two enumerators walk from a start node, one down through Childs depth-first and one up
 * through Parent, and both track returned nodes by reference so that a cycle ends the walk instead
 * of looping. Each enumerator object also acts as its own enumerable: it hands itself out once on
 * the thread that created it and hands out a copy otherwise. Computed paths are cached in a
 * dictionary keyed by PathCacheKey and held in the PathsCacheAsync slot, which CacheScope swaps
 * for a fresh one and restores on disposal. The remaining types are plain holders for overhang
 * regions and support paths per layer.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

namespace Aura2.EntityFiller
{
    public static partial class SupportHelper
    {
        /// <summary>
        /// Node for tracking support connections in the structure.
        /// </summary>
        public partial class SupportNode : ICloneable, IEquatable<SupportNode>
        {
            /// <summary>
            /// Walks all descendants of a node depth-first, visiting each node once.
            /// </summary>
            internal sealed partial class DescendantIterator : IEnumerable<SupportNode>, IEnumerable, IEnumerator<SupportNode>, IEnumerator, IDisposable
            {
                /// <summary>
                /// MoveNext resumes according to state. State 0 sets up the walk, and state 1
                /// expands the node returned last time. Any other state ends the walk at once: -1
                /// once the walk has finished, or -2 before GetEnumerator has been called. Children
                /// are therefore pushed lazily, only when the caller asks for the next node.
                /// </summary>
                bool IEnumerator.MoveNext()
                {
                    switch (state)
                    {
                        case 0:
                            state = -1;
                            // Comparing by reference keeps two distinct nodes apart even when
                            // SupportNode's own Equals calls them equal. It also stops a node
                            // reached by two paths, or by a cycle, from being returned twice.
                            visited = new HashSet<SupportNode>(ReferenceEqualityComparer.Instance);
                            // The Stack constructor pushes Root2's children in enumeration order,
                            // so the last child is popped first. With children A, B and C, the
                            // walk visits C and its subtree, then B, then A.
                            pending = new Stack<SupportNode>(Root2.Childs);
                            break;
                        case 1:
                            state = -1;
                            // Children already returned are not pushed. A child pushed twice
                            // before it is visited is still caught by the check after Pop.
                            foreach (var child in currentNode.Childs)
                            {
                                if (!visited.Contains(child))
                                {
                                    pending.Push(child);
                                }
                            }
                            currentNode = null;
                            break;
                        default:
                            return false;
                    }

                    // Duplicates left on the stack are discarded here. When the stack empties, the
                    // walk ends with state still -1, so every later call returns false.
                    while (pending.Count > 0)
                    {
                        currentNode = pending.Pop();
                        if (visited.Contains(currentNode))
                        {
                            continue;
                        }

                        visited.Add(currentNode);
                        current = currentNode;
                        // State 1 tells the next MoveNext to push this node's children before
                        // popping again.
                        state = 1;
                        return true;
                    }

                    return false;
                }

                SupportNode IEnumerator<SupportNode>.Current
                {
                    [DebuggerHidden]
                    get { return current; }
                }

                [DebuggerHidden]
                void IEnumerator.Reset()
                {
                    // Neither iterator can be rewound; call GetEnumerator again to start a new
                    // walk.
                    throw new NotSupportedException();
                }

                object IEnumerator.Current
                {
                    [DebuggerHidden]
                    get { return current; }
                }

                [DebuggerHidden]
                IEnumerator<SupportNode> IEnumerable<SupportNode>.GetEnumerator()
                {
                    DescendantIterator iterator;
                    // The object serves as its own enumerator only once, on the thread that built
                    // it and while still in state -2. Any other call gets a new iterator at state
                    // 0 that shares the same Root2, so two loops over one instance do not disturb
                    // each other.
                    if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
                    {
                        state = 0;
                        iterator = this;
                    }
                    else
                    {
                        iterator = new DescendantIterator(0);
                        iterator.Root2 = Root2;
                    }
                    return iterator;
                }

                [DebuggerHidden]
                IEnumerator IEnumerable.GetEnumerator()
                {
                    return ((IEnumerable<SupportNode>)this).GetEnumerator();
                }
            }

            /// <summary>
            /// Walks the parents of a node up to the root, stopping at a cycle.
            /// </summary>
            internal sealed class AncestorIterator : IEnumerable<SupportNode>, IEnumerable, IEnumerator<SupportNode>, IEnumerator, IDisposable
            {
                private int state;
                private SupportNode current;
                private int initialThreadId;
                /// <summary>
                /// The starting node is never returned itself; the walk begins at its Parent.
                /// </summary>
                public SupportNode root;
                /// <summary>
                /// Holds every ancestor already returned, compared by reference, so a Parent chain
                /// that loops back on itself ends the walk.
                /// </summary>
                private HashSet<SupportNode> visited;
                private SupportNode cursor;

                [DebuggerHidden]
                public AncestorIterator(int state)
                {
                    this.state = state;
                    initialThreadId = Environment.CurrentManagedThreadId;
                }

                [DebuggerHidden]
                void IDisposable.Dispose()
                {
                }

                /// <summary>
                /// Steps one Parent up per call. For the chain N to P to Q to null, the results are
                /// P, then Q, then false. If P's Parent is Q and Q's Parent is P, the results are
                /// P, then Q, then false, because P is already in visited.
                /// </summary>
                bool IEnumerator.MoveNext()
                {
                    switch (state)
                    {
                        case 0:
                            state = -1;
                            visited = new HashSet<SupportNode>(ReferenceEqualityComparer.Instance);
                            cursor = root.Parent;
                            break;
                        case 1:
                            state = -1;
                            cursor = cursor.Parent;
                            break;
                        default:
                            return false;
                    }

                    // visited.Add returns false for a node seen before, so both a null parent and
                    // a cycle end the walk with state left at -1.
                    if (cursor != null && visited.Add(cursor))
                    {
                        current = cursor;
                        state = 1;
                        return true;
                    }

                    return false;
                }

                SupportNode IEnumerator<SupportNode>.Current
                {
                    [DebuggerHidden]
                    get { return current; }
                }

                [DebuggerHidden]
                void IEnumerator.Reset()
                {
                    throw new NotSupportedException();
                }

                object IEnumerator.Current
                {
                    [DebuggerHidden]
                    get { return current; }
                }

                [DebuggerHidden]
                IEnumerator<SupportNode> IEnumerable<SupportNode>.GetEnumerator()
                {
                    AncestorIterator iterator;
                    // Same reuse rule as DescendantIterator: the instance is handed out itself
                    // once, and otherwise a copy carrying the same root is returned.
                    if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
                    {
                        state = 0;
                        iterator = this;
                    }
                    else
                    {
                        iterator = new AncestorIterator(0);
                        iterator.root = root;
                    }
                    return iterator;
                }

                [DebuggerHidden]
                IEnumerator IEnumerable.GetEnumerator()
                {
                    return ((IEnumerable<SupportNode>)this).GetEnumerator();
                }
            }
        }

        /// <summary>
        /// Support paths computed for one layer and region.
        /// </summary>
        internal sealed class LayerGroup
        {
            public int LayerIndex3 { get; init; }

            public int RegionIndex { get; init; }

            /// <summary>
            /// The list starts empty, and because the property is init-only, its reference can be
            /// replaced only in an object initializer.
            /// </summary>
            public List<List<List<ScaledPoint>>> Layers { get; init; } = new List<List<List<ScaledPoint>>>();
        }

        /// <summary>
        /// Overhang regions of a layer, sorted by their role.
        /// </summary>
        internal class LayerOverhangs
        {
            /// <summary>
            /// Every list starts empty, but the public setters let callers replace them or set them
            /// to null.
            /// </summary>
            public List<OverhangRegion> PrimaryRegions { get; set; } = new List<OverhangRegion>();
            public List<OverhangRegion> SecondaryRegions { get; set; } = new List<OverhangRegion>();
            public List<OverhangRegion> TertiaryRegions { get; set; } = new List<OverhangRegion>();
            public List<OverhangRegion> SupportRegions { get; set; } = new List<OverhangRegion>();
            public List<OverhangRegion> BridgeRegions { get; set; } = new List<OverhangRegion>();
            public List<OverhangRegion> AnchorRegions { get; set; } = new List<OverhangRegion>();
            public bool IsClosed { get; set; }
            public bool IsSupported { get; set; }
            public double Threshold { get; set; }
        }

        /// <summary>
        /// Overhang regions grouped over several layers.
        /// </summary>
        internal class OverhangGroup
        {
            public Dictionary<int, List<OverhangRegion>> RegionsByLayer { get; } = new Dictionary<int, List<OverhangRegion>>();

            public ExPolygons Outline { get; private set; } = Holder0842.bzto();

            public BoundingBox2D Bounds { get; private set; }

            public int BaseLayer { get; private set; } = ConstantProvider.GetConstant(85);

            public int LayerCount { get; private set; }

            public long Area { get; private set; }

            public bool IsSolid { get; set; }

            public bool IsValid3 { get; private set; }

            /// <summary>
            /// Construction is delegated entirely to a helper that receives this group, the first
            /// region and its layer.
            /// </summary>
            public OverhangGroup(OverhangRegion region, int layer)
            {
                InstanceHolder3022.cyzu(this, region, layer);
            }

            /// <summary>
            /// Returns zero when the collection is empty. Otherwise the result is an inclusive
            /// count, so values 7 and 3 give 7 - 3 + 1 = 5.
            /// </summary>
            public int RegionSpan
            {
                get
                {
                    if (InstanceHolder3032.cyzw(this).Count == 0)
                    {
                        return 0;
                    }
                    return InstanceHolder3082.czag(this) - InstanceHolder3062.czac(this) + 1;
                }
            }
        }

        /// <summary>
        /// Key of the support path cache.
        /// </summary>
        internal struct PathCacheKey : IEquatable<PathCacheKey>
        {
            public readonly long Code { get; }

            public readonly int Level { get; }

            public PathCacheKey(long code, int level)
            {
                Code = code;
                Level = level;
            }

            /// <summary>
            /// Two keys are equal only when both Code and Level match.
            /// </summary>
            public bool Equals(PathCacheKey other)
            {
                return Code == other.Code && Level == other.Level;
            }

            public override bool Equals(object obj)
            {
                return obj is PathCacheKey other && Equals(other);
            }

            public override int GetHashCode()
            {
                // Multiplication binds tighter than XOR, so Code's hash is scaled by 397 first.
                // For example, a Code hash of 2 and a Level of 5 give 794 ^ 5 = 799.
                return Code.GetHashCode() * 397 ^ Level.GetHashCode();
            }

            public override string ToString()
            {
                return $"{StringTable.GetFormatString(34896)}{Code}{StringTable.GetFormatString(34905)}{Level}{StringTable.GetFormatString(34909)}";
            }
        }

        /// <summary>
        /// Gives the current flow a fresh path cache and restores the previous one when disposed.
        /// </summary>
        internal sealed class CacheScope : IDisposable
        {
            private readonly ConcurrentDictionary<PathCacheKey, List<TreeGeometry.PathsD>> previousCache;
            private bool disposed;

            public CacheScope()
            {
                // Remembers whatever cache was active when the scope opened, which may be null, so
                // that Dispose can put it back.
                previousCache = PathsCacheAsync.Value;
                PathsCacheAsync.Value = new ConcurrentDictionary<PathCacheKey, List<TreeGeometry.PathsD>>();
            }

            /// <summary>
            /// Clears the cache currently in the slot and restores the saved one; repeat calls do
            /// nothing. Nested scopes must be disposed in reverse order of creation. If an outer
            /// scope is disposed first, it clears the wrong cache and leaves the wrong one active.
            /// </summary>
            public void Dispose()
            {
                if (disposed)
                {
                    return;
                }

                var cache = PathsCacheAsync.Value;
                cache?.Clear();
                PathsCacheAsync.Value = previousCache;
                disposed = true;
            }
        }

        /// <summary>
        /// Scope that does nothing.
        /// </summary>
        internal sealed class EmptyScope : IDisposable
        {
            /// <summary>
            /// The private constructor keeps Instance as the only object. Its Dispose does nothing,
            /// so it can be disposed any number of times.
            /// </summary>
            private EmptyScope()
            {
            }

            public void Dispose()
            {
            }

            public static readonly EmptyScope Instance = new EmptyScope();
        }

        /// <summary>
        /// Record equality compares First and Second using List's Equals, which compares by
        /// reference, not by contents.
        /// </summary>
        internal sealed record LayerPair(List<List<List<ScaledPoint>>> First, List<List<List<ScaledPoint>>> Second);
    }
}
