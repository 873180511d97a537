/*
 * Holds supporting types for the track generator. SegmentKey is a value key compared field by
 * field. BoundarySiteIterator is an enumerable that yields a site count and then, in some cases,
 * one more site index. A few small mutable holder classes carry a shared value, graph or option
 * set by reference. DelegateCache pairs static delegate fields with one shared instance whose
 * methods match those delegate types; the methods act as filters, key selectors and tuple
 * projections over spans, medial points, nodes, sectors and tracks.
 */
using Aura2.Geometry;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall
{
    public static partial class AdaptiveWallMedialGraphTrackGenerator
    {
        internal readonly partial struct SegmentKey : IEquatable<SegmentKey>
        {
            /// <summary>
            /// Stores each argument unchanged, with no validation. Equals and GetHashCode use all
            /// eight fields, so two keys match only when every argument, the nullable one included,
            /// is the same.
            /// </summary>
            public SegmentKey(ScaledPoint a, ScaledPoint b, int r, int oth, int d, bool p, long s, int? sig)
            {
                atus = a;
                atut = b;
                ordinal = r;
                atuv = oth;
                atuw = d;
                atux = p;
                atuy = s;
                atuz = sig;
            }


            /// <summary>
            /// These private properties read the fields one to one. Equals and GetHashCode go
            /// through them, so a new field has to be added to both methods, or equal keys could
            /// hash differently.
            /// </summary>
            private ScaledPoint First => this.atus;

            private ScaledPoint Second => this.atut;

            private int Ordinal => this.ordinal;

            private int Sector => this.atuv;

            private int Side => this.atuw;

            private bool IsClosed => this.atux;

            private long Length => this.atuy;

            private int? Group => this.atuz;

            public bool Equals(SegmentKey d)
            {
                // Compares the seven non-nullable fields first and leaves the nullable Group for
                // last.
                if (this.First == d.First && this.Second == d.Second && this.Ordinal == d.Ordinal && this.Sector == d.Sector && this.Side == d.Side && this.IsClosed == d.IsClosed && this.Length == d.Length)
                {
                    // Nullable equality: two nulls are equal, null against a value is unequal, and
                    // otherwise the values are compared. For example, null and null gives true,
                    // but 3 and null gives false.
                    int? n = this.Group;
                    int? n2 = d.Group;
                    return n == n2;
                }
                return false;
            }

            public override bool Equals(Object o)
            {
                // A null argument or a boxed value of another type fails the type test and returns
                // false.
                if (o is SegmentKey)
                {
                    SegmentKey b = (SegmentKey)o;
                    return this.Equals(b);
                }
                return false;
            }

            public override int GetHashCode()
            {
                // Mixes the same eight fields that Equals compares, so keys that are equal always
                // hash alike. HashCode is seeded per process, so these hashes must not be stored
                // or compared across runs.
                HashCode h = default(HashCode);
                h.Add<ScaledPoint>(this.First);
                h.Add<ScaledPoint>(this.Second);
                h.Add<int>(this.Ordinal);
                h.Add<int>(this.Sector);
                h.Add<int>(this.Side);
                h.Add<bool>(this.IsClosed);
                h.Add<long>(this.Length);
                h.Add<int?>(this.Group);
                return h.ToHashCode();
            }
        }

        /// <summary>
        /// A lazy sequence of at most two ints, driven by a state number. State 0 yields the site
        /// count. State 1 may yield one more site index. State 2 and -1 end the sequence.
        /// </summary>
        internal sealed class BoundarySiteIterator : IEnumerable<int>, IEnumerable, IEnumerator<int>, IEnumerator, IDisposable
        {
            /// <summary>
            /// Holds the current step. MoveNext sets it to -1 while it works and leaves it at -1
            /// once the sequence is finished.
            /// </summary>
            private int __state;

            private int __current;

            private int threadId;

            /// <summary>
            /// MoveNext reads only this private field. The public Source is copied into it by
            /// GetEnumerator, so Source must be set before GetEnumerator is called, and each
            /// enumerator keeps its own copy.
            /// </summary>
            private AdaptiveWallBoundarySite source;
            public AdaptiveWallBoundarySite Source;

            [DebuggerHidden]
            public BoundarySiteIterator(int __state)
            {
                // Records the creating thread so that GetEnumerator can hand back this same object
                // only on that thread.
                this.__state = __state;
                this.threadId = Environment.CurrentManagedThreadId;
            }

            [DebuggerHidden]
            void IDisposable.Dispose()
            {
            }

            bool IEnumerator.MoveNext()
            {
                int num = this.__state;
                switch (num)
                {
                    // The first step always yields GetSiteCount(), then moves to state 1.
                    case 0:
                        this.__state = -1;
                        this.__current = this.source.GetSiteCount();
                        this.__state = 1;
                        return true;
                    case 1:
                        this.__state = -1;
                        // The second value is yielded only when IsMinRowBoundarySite() is
                        // non-negative and differs from the site count. With a count of 5: a
                        // result of 2 yields 5 and then 2, but -1 or 5 yields only 5.
                        if (this.source.IsMinRowBoundarySite() >= 0 && this.source.IsMinRowBoundarySite() != this.source.GetSiteCount())
                        {
                            this.__current = this.source.IsMinRowBoundarySite();
                            this.__state = 2;
                            return true;
                        }
                        return false;
                    case 2:
                        // After the second value the sequence ends.
                        this.__state = -1;
                        return false;
                }
                // State -1 and any unknown state also return false, so repeated MoveNext calls
                // after the end keep returning false.
                return false;
            }

            int IEnumerator<int>.Current
            {
                [DebuggerHidden]
                get
                {
                    return this.__current;
                }
            }

            [DebuggerHidden]
            void IEnumerator.Reset()
            {
                // Rewinding is not supported; to iterate again, ask for a new enumerator through
                // GetEnumerator.
                throw new NotSupportedException();
            }

            object IEnumerator.Current
            {
                [DebuggerHidden]
                get
                {
                    return this.__current;
                }
            }

            [DebuggerHidden]
            IEnumerator<int> IEnumerable<int>.GetEnumerator()
            {
                BoundarySiteIterator boundarySiteIterator;
                // The object is reused as its own enumerator only when its state is -2 and the
                // caller is on the creating thread. State -2 is not set anywhere in this class, so
                // it comes only from the constructor argument.
                if (this.__state == -2 && this.threadId == Environment.CurrentManagedThreadId)
                {
                    this.__state = 0;
                    boundarySiteIterator = this;
                }
                else
                {
                    // Otherwise a fresh instance starting at state 0 is returned, so separate
                    // enumerations do not share progress.
                    boundarySiteIterator = new AdaptiveWallMedialGraphTrackGenerator.BoundarySiteIterator(0);
                }
                // Copies Source into the enumerator that was chosen, whether it is this object or
                // a new one.
                boundarySiteIterator.source = Source;
                return boundarySiteIterator;
            }

            [DebuggerHidden]
            IEnumerator IEnumerable.GetEnumerator()
            {
                return ((IEnumerable<int>)this).GetEnumerator();
            }
        }

        /// <summary>
        /// A mutable holder; every delegate that holds a reference to the instance reads and writes
        /// the same Scale value.
        /// </summary>
        internal sealed class ScaleCapture
        {
            public double Scale;
        }

        /// <summary>
        /// A holder that pairs a graph with a half-edge predicate so both can be passed together by
        /// reference.
        /// </summary>
        internal sealed class EdgeFilterCapture
        {
            public AdaptiveWallSkeletalGraph graph;

            public Func<AdaptiveWallSkeletalHalfEdge, Boolean> halfEdgePredicate;
        }

        /// <summary>
        /// A holder for the graph, layout strategy and planner options, kept together in one
        /// reference.
        /// </summary>
        internal sealed class GenerationContext2
        {
            public AdaptiveWallSkeletalGraph Graph;

            public AdaptiveWallTrackLayoutStrategy layoutStrategy;

            public AdaptiveWallPlannerOptions Options;
        }

        /// <summary>
        /// A holder for an index sequence and a single index, shared by reference.
        /// </summary>
        internal sealed class ReachState
        {
            public IEnumerable<int> indices;

            public int index;
        }


        /// <summary>
        /// The static fields start out null. Their signatures match the instance methods of the
        /// single DelegateTargets object, which holds no state itself.
        /// </summary>
        [Serializable]
        internal sealed class DelegateCache
        {
            public static Predicate<AdaptiveWallTrackSpan> SpanPredicate;

            public static Func<AdaptiveWallSkeletalHalfEdge, int> HalfEdgeKeySelector;

            public static Func<AdaptiveWallTrackSpan, bool> SpanFilter;

            public static Func<MedialPoint, int> RpKeySelector;

            public static Func<IGrouping<int, MedialPoint>, MedialPoint> RpGroupLeader;

            public static Func<AdaptiveWallSkeletalNodeSector, bool> SectorFilter;

            public static Func<AdaptiveWallSkeletalNodeSector, int> SectorIndexSelector;

            public static Func<AdaptiveWallTrackSpan, bool> SpanLinkFilter;

            public static Func<AdaptiveWallTrackSpan, IEnumerable<(AdaptiveWallTrackSpan span, Int32? row, AdaptiveWallVariableWidthPoint point, Int32 dir)>> SpanPairSelector;

            public static Func<ValueTuple<AdaptiveWallTrackSpan, Int32?, AdaptiveWallVariableWidthPoint, Int32>, bool> PairHasRow;

            public static Func<ValueTuple<AdaptiveWallTrackSpan, Int32?, AdaptiveWallVariableWidthPoint, Int32>, ValueTuple<int, int, Int64, Int32?>> PairToKey;

            public static Func<ValueTuple<AdaptiveWallTrackSpan, Int32?, AdaptiveWallVariableWidthPoint, Int32>, int> PairKeySelector;

            public static Func<IGrouping<int, (AdaptiveWallTrackSpan span, Int32? row, AdaptiveWallVariableWidthPoint point, Int32 dir)>, (AdaptiveWallTrackSpan span, Int32? row, AdaptiveWallVariableWidthPoint point, Int32 dir)> PairGroupLeader;

            public static Func<ValueTuple<AdaptiveWallTrackSpan, int?, AdaptiveWallVariableWidthPoint, int>, int> PairSortKey;

            public static Func<(AdaptiveWallTrackSpan span, Int32? row, AdaptiveWallVariableWidthPoint point, Int32 dir), Int32> PairOrderKey;

            public static Func<AdaptiveWallSkeletalNode, bool> NodeHasTwoEdges;

            public static Func<MedialPoint, (int row, bool isBendMove, long edgeSerial, int? bendIndex, DirectionKind kind, int departureDir)> RpTupleSelector;

            public static Func<MedialPoint, int> RpGroupKey;

            public static Func<IGrouping<int, MedialPoint>, MedialPoint> RpGroupHead;

            public static Func<MedialPoint, int> RpIndexKey;

            public static Func<AdaptiveWallTrackSpan, bool> SpanKindFilter;

            public static Func<AdaptiveWallSkeletalNode, bool> NodeFewEdges;

            public static Func<MedialPoint, bool> RpFilter;

            public static Func<MedialPoint, (int row, Int64 edgeSerial, Int32? bendIndex, Int32 departureDir)> RpSummarySelector;

            public static Func<MedialPoint, int> RpOrdinalKey;

            public static Func<IGrouping<int, MedialPoint>, bool> GroupSingleFilter;

            public static Func<IGrouping<int, MedialPoint>, MedialPoint> GroupLeader;

            public static Func<MedialPoint, int> RpLinkKey;

            public static Func<MedialPoint, int> RpOrderKey;

            public static Func<AdaptiveWallSkeletalEdge, int> EdgeIdSelector;

            public static Func<AdaptiveWallSkeletalNode, int> NodeKeySelector;

            public static Func<AdaptiveWallTrack, bool> TrackFilter;

            public static Func<AdaptiveWallTrack, (int startRow, bool startsInside, int pointCount)> TrackSummarySelector;

            public static Func<AdaptiveWallTrackSpan, bool> SpanIsOpen;

            public static Func<AdaptiveWallTrackSpan, (int row, bool isBendMove, long edgeSerial, Int32? bendIndex)> SpanSummarySelector;

            public static Func<KeyValuePair<int, List<(int row, bool isBendMove)>>, bool> BucketFilter;

            public static Func<KeyValuePair<int, List<(int row, bool isBendMove)>>, int> BucketKeySelector;

            public static Func<(int row, bool isBendMove), int> BucketValueKey;

            public static readonly DelegateCache DelegateTargets = new DelegateCache();

            internal Boolean HasSamePosition(AdaptiveWallTrackSpan s)
            {
                // True when the point at one end of the span equals the point at the other end.
                return s.GetPoint().Point == s.GetPointOfOtherEnd().Point;
            }

            internal Int32 GetHalfEdgeIndex(AdaptiveWallSkeletalHalfEdge h)
            {
                return h.GetIndex();
            }

            internal Boolean HasSpanValue(AdaptiveWallTrackSpan s)
            {
                // True only for NEW_TRACK_V1 spans that do not move along an edge and have a
                // non-null site index.
                if (s.GetTrackType() == AdaptiveWallTrackType.NEW_TRACK_V1 && !s.MovesAlongEdge())
                {
                    return s.GetSiteIndex() != null;
                }
                return false;
            }

            internal Int32 GetSegmentKey(MedialPoint k)
            {
                // Groups medial points by RowOccupant(). GetRpLinkKey, GetRpSegmentKey and
                // GetRpOrdinalKey return the same value.
                return k.RowOccupant();
            }

            internal MedialPoint FirstOfGroup(IGrouping<int, MedialPoint> g)
            {
                // Takes the first member of a group. Groups produced by GroupBy are never empty,
                // so First does not throw here.
                return g.First<MedialPoint>();
            }

            internal Boolean IsSectorValid(AdaptiveWallSkeletalNodeSector w)
            {
                // True only when the sector's head has index 0 and the sector has a boundary site.
                if (w.GetHead().GetIndex() == 0)
                {
                    return w.HasBoundarySite();
                }
                return false;
            }

            internal Int32 SectorIndex(AdaptiveWallSkeletalNodeSector w)
            {
                // Uses the sector's angle difference as its index key.
                return w.GetAngleDiff();
            }

            internal Boolean IsSpanFlagged(AdaptiveWallTrackSpan s)
            {
                // True only for NEW_TRACK_V1 spans that move along an edge in the Backward
                // direction.
                if (s.GetTrackType() == AdaptiveWallTrackType.NEW_TRACK_V1 && s.MovesAlongEdge())
                {
                    return s.GetDirectionKind() == DirectionKind.Backward;
                }
                return false;
            }

            internal IEnumerable<ValueTuple<AdaptiveWallTrackSpan, Int32?, AdaptiveWallVariableWidthPoint, Int32>> CreateSpanPairs(AdaptiveWallTrackSpan s)
            {
                (AdaptiveWallTrackSpan, Int32?, AdaptiveWallVariableWidthPoint, Int32)[] array = new (AdaptiveWallTrackSpan, Int32?, AdaptiveWallVariableWidthPoint, Int32)[2];
                // Each span gives two tuples, one for each end: (span, preferred row, point,
                // center index). Either preferred row may be null.
                array[0] = (s, s.GetPreferredRow(), s.GetPoint(), s.GetCenterIndex());
                array[1] = (s, s.GetPreferredRowOfOtherEnd(), s.GetPointOfOtherEnd(), s.GetCenterIndexOfOtherEnd());
                return array;
            }

            internal Boolean GetFirstItem((AdaptiveWallTrackSpan, Int32?, AdaptiveWallVariableWidthPoint, Int32) t)
            {
                // Keeps only tuples whose preferred row is set. ToSpanKey reads Item2.Value, which
                // throws when the row is null, so this filter has to run first.
                return t.Item2 != null;
            }

            internal (int, int, Int64, Int32?) ToSpanKey((AdaptiveWallTrackSpan, Int32?, AdaptiveWallVariableWidthPoint, Int32) t)
            {
                // Builds the key (preferred row, adjacent row, edge serial, travel sign). The row
                // comes from the tuple, and the other three come from the span.
                return (t.Item2.Value, t.Item1.GetAdjacentRow(), t.Item1.GetEdgeSerial(), t.Item1.GetTravelSign());
            }

            internal Int32 GetItem4((AdaptiveWallTrackSpan, Int32?, AdaptiveWallVariableWidthPoint, Int32) t)
            {
                return t.Item4;
            }

            internal ValueTuple<AdaptiveWallTrackSpan, Int32?, AdaptiveWallVariableWidthPoint, Int32> FirstOfGroup(IGrouping<int, (AdaptiveWallTrackSpan span, Int32? row, AdaptiveWallVariableWidthPoint point, Int32 dir)> g)
            {
                return g.First<ValueTuple<AdaptiveWallTrackSpan, Nullable<int>, AdaptiveWallVariableWidthPoint, int>>();
            }

            internal Int32 GetTupleLinkIndex(ValueTuple<AdaptiveWallTrackSpan, Int32?, AdaptiveWallVariableWidthPoint, Int32> t)
            {
                // Uses the span's skeletal node index, or -1 when it has none.
                return t.Item1.GetSkeletalNodeIndex() ?? -1;
            }

            internal Int32 GetTupleItem4((AdaptiveWallTrackSpan, Int32?, AdaptiveWallVariableWidthPoint, Int32) t)
            {
                return t.Item4;
            }

            internal Boolean HasTwoEdges(AdaptiveWallSkeletalNode n)
            {
                // True only when the node has exactly two half-edges.
                return n.GetHalfEdgesCW().Count == 2;
            }

            internal (int, bool, long, Int32?, DirectionKind, int) ToRpTuple(MedialPoint k)
            {
                // Projects six properties of the point's span into one tuple, which gives the
                // fields a single comparable value.
                return (k.GetSpan().GetAdjacentRow(), k.GetSpan().MovesAlongEdge(), k.GetSpan().GetEdgeSerial(), k.GetSpan().GetTravelSign(), k.GetSpan().GetDirectionKind(), k.GetSpan().GetDepartureDir());
            }

            internal Int32 GetRpLinkKey(MedialPoint k)
            {
                return k.RowOccupant();
            }

            internal MedialPoint GroupRpHead(IGrouping<int, MedialPoint> g)
            {
                return g.First<MedialPoint>();
            }

            internal Int32 GetRpDepthKey(MedialPoint k)
            {
                return k.GetSpan().GetSkeletalNodeIndex() ?? -1;
            }

            internal Boolean IsSpanKindThree(AdaptiveWallTrackSpan s)
            {
                return s.GetTrackType() == AdaptiveWallTrackType.NEW_TRACK_V1;
            }

            internal Boolean HasFewEdges(AdaptiveWallSkeletalNode n)
            {
                // True when the node has four or more half-edges, and false for three or fewer.
                if (n.GetHalfEdgesCW().Count >= 4)
                {
                    return true;
                }
                return false;
            }

            internal Boolean RpHasLink(MedialPoint k)
            {
                // Points whose span moves along an edge, or has a negative departure direction,
                // are rejected before the site index is checked. For example, departure 0 with a
                // site index gives true.
                if (k.GetSpan().MovesAlongEdge())
                {
                    return false;
                }
                if (k.GetSpan().GetDepartureDir() < 0)
                {
                    return false;
                }
                return k.GetSpan().GetSiteIndex() != null;
            }

            internal (int, Int64, Int32?, Int32) ToRpSummary(MedialPoint k)
            {
                // A four-field summary like ToRpTuple, without the along-edge flag and the
                // direction kind.
                return (k.GetSpan().GetAdjacentRow(), k.GetSpan().GetEdgeSerial(), k.GetSpan().GetTravelSign(), k.GetSpan().GetDepartureDir());
            }

            internal Int32 GetRpSegmentKey(MedialPoint k)
            {
                return k.RowOccupant();
            }

            internal Boolean GroupIsSingle(IGrouping<int, MedialPoint> g)
            {
                // Count enumerates the whole group; true only for groups with exactly one member.
                return g.Count<MedialPoint>() == 1;
            }

            internal MedialPoint GroupFirstRp(IGrouping<int, MedialPoint> g)
            {
                return g.First<MedialPoint>();
            }

            internal Int32 GetRpLinkIndex(MedialPoint k)
            {
                return k.GetSpan().GetSkeletalNodeIndex() ?? -1;
            }

            internal Int32 GetRpOrdinalKey(MedialPoint k)
            {
                return k.RowOccupant();
            }

            internal Int32 GetEdgeKey(AdaptiveWallSkeletalEdge e)
            {
                // Keys edges by their index.
                return e.GetIndex();
            }

            internal Int32 GetNodeDegree(AdaptiveWallSkeletalNode n)
            {
                // Returns the node's index, not the number of its half-edges.
                return n.GetIndex();
            }

            internal Boolean HasFewSpans(AdaptiveWallTrack t)
            {
                // A null track gives false. Otherwise the result is true when the track has two or
                // more spans.
                if (t != null)
                {
                    return t.GetTrackSpans().Count >= 2;
                }
                return false;
            }

            internal (int startRow, Boolean startsInside, Int32 pointCount) ToTrackSummary(AdaptiveWallTrack t)
            {
                // Summarises a track as start row, whether it starts inside, and point count.
                return (t.GetStartRow(), t.StartsInside(), t.GetPointCount());
            }

            internal Boolean HasLongSpan(AdaptiveWallTrackSpan s)
            {
                // True only when both center indices are non-negative. For example, 0 and 3 gives
                // true, and 2 and -1 gives false.
                if (s.GetCenterIndex() >= 0)
                {
                    return s.GetCenterIndexOfOtherEnd() >= 0;
                }
                return false;
            }

            internal (int row, Boolean isBendMove, Int64 edgeSerial, Int32? bendIndex) ToSpanSummary(AdaptiveWallTrackSpan s)
            {
                // Summarises a span as adjacent row, along-edge flag, edge serial and travel sign.
                return (s.GetAdjacentRow(), s.MovesAlongEdge(), s.GetEdgeSerial(), s.GetTravelSign());
            }

            internal Boolean BucketHasTwo(KeyValuePair<int, List<(Int32 row, Boolean isBendMove)>> kvp)
            {
                // True when the bucket holds any count other than two. For example, 1 or 3 entries
                // give true, and exactly 2 gives false.
                return kvp.Value.Count != 2;
            }

            internal Int32 GetBucketKey(KeyValuePair<int, List<(Int32 row, Boolean isBendMove)>> kvp)
            {
                return kvp.Key;
            }

            internal Int32 GetFirstItem((Int32 row, Boolean isBendMove) v)
            {
                // Reads only the row of a (row, isBendMove) pair, for use as a sort or group key.
                return v.row;
            }
        }
    }
}
