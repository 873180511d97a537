/*
 * Defines the state containers that the medial-graph track generator passes between its steps,
 * plus helpers for wall cells. The containers are lists and dictionaries keyed by tuples. The
 * helpers are a set of cell and track predicates backed by static accessor classes, and an
 * enumerator that walks a chain of linked cells. Most predicates test the cell or track with a
 * validity checker first and return false when it fails. The enumerator starts at the root's start
 * cell and follows links until it reaches null, the root's own link or an id it has already seen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall
{
    public static partial class AdaptiveWallMedialGraphTrackGenerator
    {
        /// <summary>
        /// Auto layout lets the runtime order the fields freely. A default instance holds null for
        /// every collection field until a caller assigns one.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        internal struct StitchState
        {
            public long Seed;

            public List<List<ScaledPoint>> Chains;
        }

        [StructLayout(LayoutKind.Auto)]
        internal struct TrackGroup
        {
            public List<AdaptiveWallTrack> Tracks;
        }

        [StructLayout(LayoutKind.Auto)]
        internal struct EdgeCandidate
        {
            public ScaledPoint Point;

            public double Distance;

            public int BestIndex;

            public bool IsBoundary;

            public long Id;

            public bool IsFlagged;
        }

        [StructLayout(LayoutKind.Auto)]
        internal struct IndexBuilder
        {
            /// <summary>
            /// Medial points are grouped under a three-integer tuple key, so points whose three
            /// components all match share one list.
            /// </summary>
            public Dictionary<(int, int, int), List<MedialPoint>> SpanGroups;
        }

        [StructLayout(LayoutKind.Auto)]
        internal struct TrackOutput
        {
            public List<AdaptiveWallTrack> TrackList;
        }

        [StructLayout(LayoutKind.Auto)]
        internal struct PairListIndex
        {
            public Dictionary<int, List<(int, bool)>> EdgesByNode;

            public List<AdaptiveWallTrackSpan> Spans;

            public bool[] Visited;
        }

        [StructLayout(LayoutKind.Auto)]
        internal struct GraphBuildState
        {
            /// <summary>
            /// Each grouping dictionary keys on a tuple of different arity. In the nullable int
            /// component, null is its own key value, separate from every integer.
            /// </summary>
            public Dictionary<(int, int, bool, long, int?), List<MedialEdge>> BaseGroups;

            public AdaptiveWallSkeletalGraph SkeletalGraph;

            /// <summary>
            /// The double component of this key compares by exact value, so two distances that
            /// differ only slightly fall into separate groups.
            /// </summary>
            public Dictionary<(int, double, DirectionKind, int, bool, long, int?), List<MedialEdge>> DirectionGroups;

            public Dictionary<(int, int, bool, long, int?), List<MedialEdge>> LeftGroups;

            public Dictionary<(int, int, int, bool, long, int?), List<MedialEdge>> RightGroups;

            public Dictionary<(int, int, int, bool, long, int?), List<MedialEdge>> ExtraGroups;

            public Dictionary<MedialEdge, MedialEdge> Result2;

            public List<List<ScaledPoint>> PointGroups;

            public IReadOnlyList<AdaptiveWallTrackSpan> TrackSpans;
        }

        [StructLayout(LayoutKind.Auto)]
        internal struct LayerIndex2
        {
            public Dictionary<int, List<MedialPoint>> SpansByIndex;
        }

        [StructLayout(LayoutKind.Auto)]
        internal struct BucketIndex
        {
            public Dictionary<int, List<MedialPoint>> SpanBuckets;
        }

        [StructLayout(LayoutKind.Auto)]
        internal struct AdjacencyIndex
        {
            public Dictionary<int, List<int>> IndexLists;
        }
    }
}

internal static class WallPathHelpers
{
    /// <summary>
    /// As a record, two keys compare and hash equal when Node and Kind both compare equal under
    /// their types' default equality, which lets a key be used for dictionary lookup.
    /// </summary>
    internal sealed record WallPathKey
    {
        public WallPathKey(WallCell node, WidthRecord kind)
        {
            Node = node;
            Kind = kind;
        }

        public WallCell Node { get; init; }

        public WidthRecord Kind { get; init; }
    }

    private const long ShortSegmentLength = 20L;

    /// <summary>
    /// This equals ShortSegmentLength squared (20 × 20 = 400), so the two constants must be changed
    /// together.
    /// </summary>
    private const long ShortSegmentLengthSquared = 400L;

    private const long MinSpacing = 10L;

    [Serializable]
    internal sealed class PredicateCache
    {
        /// <summary>
        /// None of the instance methods read instance state, so this one shared instance can serve
        /// every caller.
        /// </summary>
        public static readonly PredicateCache Shared = new PredicateCache();

        /// <summary>
        /// These static delegate fields start null and are not assigned anywhere in this class.
        /// </summary>
        public static Func<WallCell, bool> NodeFilter1;

        public static Func<WallCell, bool> NodeFilter2;

        public static Func<WallTrack2, bool> WallFilter;

        public static Func<WallCell, bool> NodeFilter3;

        public static Func<WallCell, bool> NodeFilter4;

        public static Func<WallCell, bool> NodeFilter5;

        public static Func<WallCell, bool> NodeFilter6;

        public static Func<WallCell, bool> NodeFilter7;

        public static Func<WallCell, bool> NodeFilter8;

        public static Func<WallCell, bool> NodeFilter9;

        public static Func<WallCell, bool> NodeFilter10;

        public static Func<WallCell, bool> NodeFilter11;

        public static Func<WallCell, bool> NodeFilter12;

        public static Func<WallCell, bool> NodeFilter13;

        public static Func<OffsetRecord, long> LengthSelector;

        public static Func<WallCell, bool> NodeFilter14;

        internal bool HasNode(WallCell cell)
        {
            return CellChecker.IsValid(cell);
        }

        /// <summary>
        /// Short-circuiting means closure is checked only for valid cells. The result is true only
        /// when the cell is valid, closed, and its outer track does not pass the HasFlag test.
        /// </summary>
        internal bool IsOpenNode(WallCell cell)
        {
            if (CellChecker.IsValid(cell) && CellClosure.IsClosed(cell))
            {
                return !TrackFlags.HasFlag(CellOuterTrack.Get(cell), false);
            }

            return false;
        }

        /// <summary>
        /// An invalid track returns false without its length being read. A valid track counts when
        /// its length is zero or more.
        /// </summary>
        internal bool IsShortSegment(WallTrack2 track)
        {
            if (TrackChecker.IsValid(track))
            {
                return SegmentLengthHelper.GetLength(track) >= 0;
            }

            return false;
        }

        internal bool IsClosedNode(WallCell cell)
        {
            if (CellChecker.IsValid(cell))
            {
                return CellClosure.IsClosed(cell);
            }

            return false;
        }

        internal bool IsFlagged(WallCell cell)
        {
            if (CellChecker.IsValid(cell))
            {
                // A null flag becomes false through GetValueOrDefault.
                return CellFlagAccessor.GetFlag(cell).GetValueOrDefault();
            }

            return false;
        }

        internal bool HasManyTracks(WallCell cell)
        {
            if (CellChecker.IsValid(cell))
            {
                // When the widths collection is null, the lifted comparison null > 0 is false, so
                // the method returns false.
                return CellWidths.Get(cell)?.Count > 0;
            }

            return false;
        }

        /// <summary>
        /// This needs a valid cell with at least one width. Equal lengths give true, for example
        /// inner 15 and outer 15 gives 15 &lt;= 15.
        /// </summary>
        internal bool IsLongerThanOther(WallCell cell)
        {
            if (CellChecker.IsValid(cell) && CellWidths.Get(cell)?.Count > 0)
            {
                return SegmentLengthHelper.GetLength(CellInnerTrack.Get(cell)) <= SegmentLengthHelper.GetLength(CellOuterTrack.Get(cell));
            }

            return false;
        }

        /// <summary>
        /// Unlike IsFlagged, these flag readers pass the cell to the accessor without a validity
        /// check.
        /// </summary>
        internal bool IsMarked(WallCell cell)
        {
            return CellFlagAccessor.GetFlag(cell).GetValueOrDefault();
        }

        internal bool IsHidden(WallCell cell)
        {
            return CellFlagAccessor.GetFlag(cell).GetValueOrDefault();
        }

        internal bool IsLocked(WallCell cell)
        {
            return CellFlagAccessor.GetFlag(cell).GetValueOrDefault();
        }

        internal bool IsPinned(WallCell cell)
        {
            return CellFlagAccessor.GetFlag(cell).GetValueOrDefault();
        }

        internal bool IsSelected(WallCell cell)
        {
            return CellFlagAccessor.GetFlag(cell).GetValueOrDefault();
        }

        internal bool IsConnected(WallCell cell)
        {
            return CellChecker.IsValid(cell);
        }

        internal bool HasSegments(WallCell cell)
        {
            // A null offsets collection gives false through the lifted comparison.
            return CellOffsets.Get(cell)?.Count > 0;
        }

        internal long GetSegmentLength(OffsetRecord offset)
        {
            return OffsetLength.Get(offset);
        }

        internal bool IsVisible(WallCell cell)
        {
            return CellFlagAccessor.GetFlag(cell).GetValueOrDefault();
        }
    }

    /// <summary>
    /// Works as a hand-written iterator state machine. State -2 means not yet enumerated, 0 means
    /// ready to start, 1 means an item has just been yielded, and -1 means running or finished.
    /// </summary>
    internal sealed class ReachableItemEnumerator : IEnumerable<WallCell>, IEnumerable, IEnumerator<WallCell>, IEnumerator, IDisposable
    {
        private int state;

        private WallCell current;

        private int initialThreadId;

        private WallCell root;

        /// <summary>
        /// GetEnumerator copies Root into the private root field, so Root must be set before
        /// enumeration begins.
        /// </summary>
        public WallCell Root;

        private WallCell cursor;

        /// <summary>
        /// This set is created on the first MoveNext. A repeated cell id ends the walk, which makes
        /// a cyclic chain of links terminate.
        /// </summary>
        private HashSet<int> visitedIds;

        WallCell IEnumerator<WallCell>.Current
        {
            [DebuggerHidden]
            get
            {
                return current;
            }
        }

        object IEnumerator.Current
        {
            [DebuggerHidden]
            get
            {
                return current;
            }
        }

        [DebuggerHidden]
        public ReachableItemEnumerator(int state)
        {
            this.state = state;
            initialThreadId = Environment.CurrentManagedThreadId;
        }

        [DebuggerHidden]
        void IDisposable.Dispose()
        {
        }

        /// <summary>
        /// The first call moves to the root's start cell and each later call follows the current
        /// cell's link. After a step, the cell is yielded only if it passes the checks below;
        /// otherwise enumeration ends for good because state stays -1.
        /// </summary>
        bool IEnumerator.MoveNext()
        {
            switch (state)
            {
                case 0:
                    state = -1;
                    cursor = CellStart.Get(root);
                    visitedIds = new HashSet<int>();
                    break;
                case 1:
                    {
                        state = -1;
                        WallCell link = CellLinkResolver.GetLink(cursor);
                        // When a cell has no link, cursor becomes null, which ends the walk on the
                        // following check.
                        cursor = link == null ? null : LinkTarget.Resolve(link);
                        break;
                    }

                default:
                    return false;
            }

            // The walk stops at null, at the root's own link cell (compared by reference) or at an
            // id already added. HashSet.Add returns false for a duplicate, so a cell is yielded at
            // most once.
            if (cursor != null && !ReferenceEquals(cursor, CellLinkResolver.GetLink(root)) && visitedIds.Add(CellId.Get(cursor)))
            {
                current = cursor;
                state = 1;
                return true;
            }

            return false;
        }

        [DebuggerHidden]
        void IEnumerator.Reset()
        {
            // Reset is not supported, so a fresh enumeration must come from GetEnumerator.
            throw new NotSupportedException();
        }

        [DebuggerHidden]
        IEnumerator<WallCell> IEnumerable<WallCell>.GetEnumerator()
        {
            ReachableItemEnumerator enumerator;
            // The instance hands itself out only for the first enumeration on the creating thread.
            // Any other call gets a new enumerator starting at state 0.
            if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
            {
                state = 0;
                enumerator = this;
            }
            else
            {
                enumerator = new ReachableItemEnumerator(0);
            }

            enumerator.root = Root;
            return enumerator;
        }

        [DebuggerHidden]
        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable<WallCell>)this).GetEnumerator();
        }
    }
}
