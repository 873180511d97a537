/*
 * Builds spatial indexes over scaled points and tree nodes, plus the lazy iterators that walk
 * them. PointIndex takes two nested point collections and turns them into one sorted entry list,
 * then files each entry's index under a grid-cell key. BucketGrid files TreeNode2 objects by cell,
 * and its BucketEnumerator yields every node in the cells covered by a square around an origin.
 * FlatteningEnumerator yields each source node and then the nodes derived from it. ContourPipeline
 * keeps one shared instance, cached delegate fields, and small helpers that turn point lists into
 * segments. GridKey and IndexEntry are value keys compared field by field.
 */
using System.Linq;

internal static partial class SegmentGraph {
    /// <summary>
    /// Value key made of two longs and four doubles. Equals(GridKey) and GetHashCode read the
    /// fields directly, while the operators and Equals(object) go through helpers. The doubles are
    /// compared with EqualityComparer&lt;double&gt;.Default, so a NaN field equals another NaN
    /// field, unlike the double == operator.
    /// </summary>
    internal readonly struct GridKey : System.IEquatable<SegmentGraph.GridKey> {
        private readonly long layer;
        private readonly long row;
        private readonly double minX;
        private readonly double maxX;
        private readonly double minY;
        private readonly double maxY;
        /// <summary>
        /// The positional parameters map in order: a is layer, b is row, c is minX, d is maxX, e is
        /// minY and i is maxY.
        /// </summary>
        public GridKey(long a, long b, double c, double d, double e, double i) {
            layer = a;
            row = b;
            minX = c;
            maxX = d;
            minY = e;
            maxY = i;
        }
        /// <summary>
        /// The init accessors may write the readonly backing fields because they run only during
        /// construction, through object initializers or with-expressions.
        /// </summary>
        public long Layer {
            get {
                return layer;
            }
            init {
                layer = value;
            }
        }
        public long Row {
            get {
                return row;
            }
            init {
                row = value;
            }
        }
        public double MinX {
            get {
                return minX;
            }
            init {
                minX = value;
            }
        }
        public double MaxX {
            get {
                return maxX;
            }
            init {
                maxX = value;
            }
        }
        public double MinY {
            get {
                return minY;
            }
            init {
                minY = value;
            }
        }
        public double MaxY {
            get {
                return maxY;
            }
            init {
                maxY = value;
            }
        }
        /// <summary>
        /// The text is two table strings, then whatever the helper appends for the members, then a
        /// closing brace. When the helper returns true, b becomes 0 and a space goes before the
        /// brace.
        /// </summary>
        public override string ToString() {
            System.Text.StringBuilder a = new System.Text.StringBuilder();
            a.Append(StringTable.GetFormatString(57111));
            a.Append(StringTable.GetFormatString(57091));
            SegmentGraph.GridKey self = this;
            int b;
            if (!StaticSlot285.ddxi(ref self, a)) {
                b = 1;
            } else {
                b = 0;
            }
            if (b == 0) {
                a.Append(' ');
            }
            a.Append('}');
            return a.ToString();
        }
        /// <summary>
        /// This operator is the negation of a separate helper rather than of ==, so != and == stay
        /// opposite only while the two helpers agree.
        /// </summary>
        public static bool operator !=(SegmentGraph.GridKey left, SegmentGraph.GridKey right) {
            return !StaticSlot286.ddxk(left, right);
        }
        public static bool operator ==(SegmentGraph.GridKey left, SegmentGraph.GridKey right) {
            return StaticSlot287.ddxm(ref left, right);
        }
        /// <summary>
        /// Combines the six field hashes in declaration order by multiplying by -1521134295 and
        /// adding the next hash. In the default unchecked context the products wrap on overflow
        /// rather than throw. Keys with equal fields under Equals(GridKey) get equal hashes.
        /// </summary>
        public override int GetHashCode() {
            return ((((System.Collections.Generic.EqualityComparer<long>.Default.GetHashCode(layer) * -1521134295 + System.Collections.Generic.EqualityComparer<long>.Default.GetHashCode(row)) * -1521134295 + System.Collections.Generic.EqualityComparer<double>.Default.GetHashCode(minX)) * -1521134295 + System.Collections.Generic.EqualityComparer<double>.Default.GetHashCode(maxX)) * -1521134295 + System.Collections.Generic.EqualityComparer<double>.Default.GetHashCode(minY)) * -1521134295 + System.Collections.Generic.EqualityComparer<double>.Default.GetHashCode(maxY);
        }
        /// <summary>
        /// A null argument or a boxed value of any other type fails the is test and gives false.
        /// Only a boxed GridKey is unboxed and passed to the equality helper.
        /// </summary>
        public override bool Equals(object a) {
            int b;
            if (a is SegmentGraph.GridKey) {
                b = 0;
            } else {
                b = 1;
            }
            if (b == 0) {
                SegmentGraph.GridKey self = this;
                return StaticSlot287.ddxm(ref self, (SegmentGraph.GridKey)a);
            }
            return false;
        }
        /// <summary>
        /// Compares the fields in the order layer, row, minX, maxX, minY, maxY and stops at the
        /// first that differs.
        /// </summary>
        public bool Equals(SegmentGraph.GridKey a) {
            return System.Collections.Generic.EqualityComparer<long>.Default.Equals(layer, a.layer) && System.Collections.Generic.EqualityComparer<long>.Default.Equals(row, a.row) && System.Collections.Generic.EqualityComparer<double>.Default.Equals(minX, a.minX) && System.Collections.Generic.EqualityComparer<double>.Default.Equals(maxX, a.maxX) && System.Collections.Generic.EqualityComparer<double>.Default.Equals(minY, a.minY) && System.Collections.Generic.EqualityComparer<double>.Default.Equals(maxY, a.maxY);
        }
    }
    /// <summary>
    /// Tree node that holds a point, a parent link and a child list. The child list is created once
    /// with the node and never replaced, so callers change it in place.
    /// </summary>
    internal sealed class TreeNode2 {
        private Aura2.Geometry.ScaledPoint point;
        private SegmentGraph.TreeNode2 parent;
        private readonly System.Collections.Generic.List<SegmentGraph.TreeNode2> children = new System.Collections.Generic.List<SegmentGraph.TreeNode2>();
        /// <summary>
        /// The children initializer runs before this body, so the list already exists when the
        /// helper receives the new node and its point.
        /// </summary>
        public TreeNode2(Aura2.Geometry.ScaledPoint a) {
            StaticSlot288.ddxo(this, a);
        }
        public Aura2.Geometry.ScaledPoint Point {
            get {
                return point;
            }
            set {
                point = value;
            }
        }
        public SegmentGraph.TreeNode2 Parent {
            get {
                return parent;
            }
            set {
                parent = value;
            }
        }
        public System.Collections.Generic.List<SegmentGraph.TreeNode2> Children {
            get {
                return children;
            }
        }
        /// <summary>
        /// The degree is the count of the list returned by ddxq, plus one when ddxs gives a
        /// non-null result. For example, a list of 3 with a non-null result gives 4, and an empty
        /// list with null gives 0.
        /// </summary>
        public int Degree {
            get {
                int b;
                if (StaticSlot290.ddxs(this) == null) {
                    b = 0;
                } else {
                    b = 1;
                }
                return StaticSlot289.ddxq(this).Count + b;
            }
        }
    }
    internal sealed partial class PointIndex {
        /// <summary>
        /// Bucket width derived from spacing in the constructor; always at least 1.
        /// </summary>
        private readonly long cellSize;
        /// <summary>
        /// The spacing argument clamped to at least 1.
        /// </summary>
        private readonly long spacing;
        /// <summary>
        /// Entries in sorted order. The positions in this list are the integers stored in buckets
        /// and the slots of visited.
        /// </summary>
        private readonly System.Collections.Generic.List<SegmentGraph.PointIndex.IndexEntry> entries;
        /// <summary>
        /// Maps a cell tuple to the indexes of the entries in that cell. Indexes are added in
        /// ascending order, so each list follows the sort order of entries.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<System.ValueTuple<long, long>, System.Collections.Generic.List<int>> buckets = new System.Collections.Generic.Dictionary<System.ValueTuple<long, long>, System.Collections.Generic.List<int>>();
        /// <summary>
        /// One flag per entry, parallel to entries and all false after construction.
        /// </summary>
        private readonly bool[] visited;
        private int cursor;
        /// <summary>
        /// spacing is b clamped to at least 1, and cellSize is spacing/6 clamped to at least 1. For
        /// example, b = 30 gives cellSize 5; b = 5 gives 5/6 = 0, raised to 1; a zero or negative b
        /// gives spacing 1 and cellSize 1.
        /// </summary>
        public PointIndex(System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>> a, long b, System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>> c) {
            int d;
            spacing = System.Math.Max(1L, b);
            cellSize = System.Math.Max(1L, spacing / 6);
            // Entries come from the helper applied to a and c, sorted first by bdxp and then by
            // the IndexEntry overload of EntryKey. That overload is chosen because the delegate
            // type is Func<IndexEntry, long>. OrderBy and ThenBy are stable, so entries that tie
            // on both keys keep the helper's order. ToList runs the sort once.
            entries = ((System.Collections.Generic.IEnumerable<SegmentGraph.PointIndex.IndexEntry>)StaticSlot292.ddxw(this, a, c)).OrderBy(this.bdxp).ThenBy(SortKeys.entryKeySelector ??= new System.Func<IndexEntry, long>(SortKeys.Instance.EntryKey)).ToList();
            visited = new bool[entries.Count];
            d = 0;
            // Files every entry index under the cell key the helper computes from the entry. The
            // entry is copied to a local first because the helper takes it by ref, and a List
            // indexer returns only a copy.
            while (d < entries.Count) {
                SegmentGraph.PointIndex.IndexEntry e = entries[d];
                System.ValueTuple<long, long> z = StaticSlot294.ddya(this, StaticSlot293.ddxy(ref e));
                System.Collections.Generic.List<int> i;
                // On the first index for a cell, a list is created and stored. Later indexes for
                // that cell append to the same list.
                if (!buckets.TryGetValue(z, out i)) {
                    i = new System.Collections.Generic.List<int>();
                    buckets.Add(z, i);
                }
                i.Add(d);
                ++d;
            }
        }
        /// <summary>
        /// Value entry holding a point, a distance and an order. Equality and hashing cover all
        /// three fields.
        /// </summary>
        internal readonly struct IndexEntry : System.IEquatable<SegmentGraph.PointIndex.IndexEntry> {
            private readonly Aura2.Geometry.ScaledPoint point;
            private readonly double distance;
            private readonly long order;
            /// <summary>
            /// Parameter a is the point, b the distance and c the order.
            /// </summary>
            public IndexEntry(Aura2.Geometry.ScaledPoint a, double b, long c) {
                point = a;
                distance = b;
                order = c;
            }
            public Aura2.Geometry.ScaledPoint Point {
                get {
                    return point;
                }
                init {
                    point = value;
                }
            }
            public double Distance {
                get {
                    return distance;
                }
                init {
                    distance = value;
                }
            }
            public long Order {
                get {
                    return order;
                }
                init {
                    order = value;
                }
            }
            /// <summary>
            /// Unlike GridKey.ToString, the helper's result is tested directly: a true result adds
            /// a space before the closing brace.
            /// </summary>
            public override string ToString() {
                System.Text.StringBuilder a = new System.Text.StringBuilder();
                a.Append(StringTable.GetFormatString(54753));
                a.Append(StringTable.GetFormatString(54746));
                SegmentGraph.PointIndex.IndexEntry self = this;
                if (StaticSlot299.ddyk(ref self, a)) {
                    a.Append(' ');
                }
                a.Append('}');
                return a.ToString();
            }
            /// <summary>
            /// Negates a different helper from the one == uses, so the two operators stay opposite
            /// only while those helpers agree.
            /// </summary>
            public static bool operator !=(SegmentGraph.PointIndex.IndexEntry left, SegmentGraph.PointIndex.IndexEntry right) {
                return !StaticSlot301.ddyo(left, right);
            }
            public static bool operator ==(SegmentGraph.PointIndex.IndexEntry left, SegmentGraph.PointIndex.IndexEntry right) {
                return StaticSlot302.ddyq(ref left, right);
            }
            /// <summary>
            /// Same multiply-and-add hash as GridKey, over point, distance and order in that order.
            /// </summary>
            public override int GetHashCode() {
                return (System.Collections.Generic.EqualityComparer<Aura2.Geometry.ScaledPoint>.Default.GetHashCode(point) * -1521134295 + System.Collections.Generic.EqualityComparer<double>.Default.GetHashCode(distance)) * -1521134295 + System.Collections.Generic.EqualityComparer<long>.Default.GetHashCode(order);
            }
            /// <summary>
            /// Null or any non-IndexEntry value gives false. Otherwise the value is unboxed and
            /// passed to the equality helper.
            /// </summary>
            public override bool Equals(object a) {
                int b;
                if (a is SegmentGraph.PointIndex.IndexEntry) {
                    b = 0;
                } else {
                    b = 1;
                }
                if (b == 0) {
                    SegmentGraph.PointIndex.IndexEntry self = this;
                    return StaticSlot302.ddyq(ref self, (SegmentGraph.PointIndex.IndexEntry)a);
                }
                return false;
            }
            /// <summary>
            /// distance is compared with double.Equals, so two NaN distances count as equal.
            /// </summary>
            public bool Equals(SegmentGraph.PointIndex.IndexEntry a) {
                return System.Collections.Generic.EqualityComparer<Aura2.Geometry.ScaledPoint>.Default.Equals(point, a.point) && System.Collections.Generic.EqualityComparer<double>.Default.Equals(distance, a.distance) && System.Collections.Generic.EqualityComparer<long>.Default.Equals(order, a.order);
            }
        }
        /// <summary>
        /// Holds the shared instance and the lazily filled delegate fields used as sort selectors.
        /// The PointIndex constructor fills entryKeySelector with ??= on first use and then reuses
        /// it.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SortKeys {
            public static System.Func<SegmentGraph.PointIndex.IndexEntry, long> entryKeySelector;
            public static System.Func<Aura2.Geometry.ScaledPoint, long> pointXSelector;
            public static System.Func<Aura2.Geometry.ScaledPoint, long> pointXKeySelector;
            public static System.Func<Aura2.Geometry.ScaledPoint, long> pointYKeySelector;
            public static System.Func<Aura2.Geometry.ScaledPoint, long> pointYSelector;
            public static readonly SegmentGraph.PointIndex.SortKeys Instance = StaticSlot303.ddys();
            public SortKeys() { }
            /// <summary>
            /// The key for an IndexEntry comes from a helper that takes a by ref. The overload
            /// below keys a ScaledPoint by its X.
            /// </summary>
            internal long EntryKey(SegmentGraph.PointIndex.IndexEntry a) {
                return StaticSlot300.ddym(ref a);
            }
            internal long EntryKey(Aura2.Geometry.ScaledPoint a) {
                return a.X;
            }
            /// <summary>
            /// SortByX returns X, the same value as the ScaledPoint overload of EntryKey. SortByY
            /// and SortByYAlt both return Y.
            /// </summary>
            internal long SortByX(Aura2.Geometry.ScaledPoint a) {
                return a.X;
            }
            internal long SortByY(Aura2.Geometry.ScaledPoint a) {
                return a.Y;
            }
            internal long SortByYAlt(Aura2.Geometry.ScaledPoint a) {
                return a.Y;
            }
        }
    }
    /// <summary>
    /// Spatial hash of tree nodes keyed by cell tuple. Nodes are only added, and adding the same
    /// node twice stores it twice.
    /// </summary>
    internal sealed class BucketGrid {
        private readonly long cellSize;
        private readonly System.Collections.Generic.Dictionary<System.ValueTuple<long, long>, System.Collections.Generic.List<SegmentGraph.TreeNode2>> buckets = new System.Collections.Generic.Dictionary<System.ValueTuple<long, long>, System.Collections.Generic.List<SegmentGraph.TreeNode2>>();
        /// <summary>
        /// A zero or negative width is raised to 1.
        /// </summary>
        public BucketGrid(long a) {
            cellSize = System.Math.Max(1L, a);
        }
        /// <summary>
        /// The node's point is read through dduy and turned into a cell key by the same ddyw helper
        /// that BucketEnumerator uses for its corner cells.
        /// </summary>
        public void Add(SegmentGraph.TreeNode2 node) {
            System.ValueTuple<long, long> a = StaticSlot305.ddyw(this, StaticSlot254.dduy(node));
            System.Collections.Generic.List<SegmentGraph.TreeNode2> b;
            if (!buckets.TryGetValue(a, out b)) {
                b = new System.Collections.Generic.List<SegmentGraph.TreeNode2>();
                buckets.Add(a, b);
            }
            b.Add(node);
        }
        /// <summary>
        /// Lazy iterator over the nodes in every cell from the cell of origin-minus-reach to the
        /// cell of origin-plus-reach. It walks row by row, columns left to right, and each bucket
        /// in insertion order. No distance test is applied, so a node in a covered cell but outside
        /// the radius is still yielded.
        /// </summary>
        internal sealed class BucketEnumerator : System.Collections.Generic.IEnumerable<SegmentGraph.TreeNode2>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<SegmentGraph.TreeNode2>, System.Collections.IEnumerator, System.IDisposable {
            /// <summary>
            /// State values: -2 is a fresh enumerable, 0 is ready, -1 is running, 1 is paused after
            /// a yield, and -3 is inside a bucket.
            /// </summary>
            private int state;
            private SegmentGraph.TreeNode2 current;
            private int initialThreadId;
            private double radius;
            /// <summary>
            /// Radius and Origin are inputs copied into the private radius and origin when
            /// GetEnumerator is called. Setting them after that does not affect a running
            /// enumeration.
            /// </summary>
            public double Radius;
            public SegmentGraph.BucketGrid Owner;
            private Aura2.Geometry.ScaledPoint origin;
            public Aura2.Geometry.ScaledPoint Origin;
            private System.ValueTuple<long, long> first;
            private System.ValueTuple<long, long> last;
            private long row;
            private long column;
            /// <summary>
            /// The List enumerator is a struct kept in a field, so its position survives between
            /// MoveNext calls. Adding to that same list before the bucket is finished makes its
            /// next MoveNext throw InvalidOperationException.
            /// </summary>
            private System.Collections.Generic.List<SegmentGraph.TreeNode2>.Enumerator bucket;
            [System.Diagnostics.DebuggerHidden]
            public BucketEnumerator(int a) {
                state = a;
                initialThreadId = System.Environment.CurrentManagedThreadId;
            }
            [System.Diagnostics.DebuggerHidden]
            void System.IDisposable.Dispose() {
                int a = state;
                if (a == -3 || a == 1) {
                    StaticSlot308.ddzc(this);
                }
            }
            bool System.Collections.IEnumerator.MoveNext() {
                bool w = false;
                try {
                    SegmentGraph.BucketGrid c = Owner;
                    bool inBucket;
                    if (state == 0) {
                        state = -1;
                        // reach rounds the radius up and clamps it at 0. For example, origin
                        // (10,10) with radius 2.3 gives reach 3 and corner points (7,7) and
                        // (13,13); a negative radius gives reach 0, covering only the origin's
                        // cell.
                        long reach = System.Math.Max(0L, (long)System.Math.Ceiling(radius));
                        first = StaticSlot305.ddyw(c, new Aura2.Geometry.ScaledPoint(origin.X - reach, origin.Y - reach, 0L));
                        last = StaticSlot305.ddyw(c, new Aura2.Geometry.ScaledPoint(origin.X + reach, origin.Y + reach, 0L));
                        // Item1 of a cell key is the column and Item2 the row, so rows form the
                        // outer loop.
                        row = first.Item2;
                        column = first.Item1;
                        inBucket = false;
                    } else if (state == 1) {
                        state = -3;
                        inBucket = true;
                    } else {
                        w = true;
                        return false;
                    }
                    while (row <= last.Item2) {
                        while (column <= last.Item1) {
                            if (!inBucket) {
                                // Cells with no bucket are skipped without opening anything.
                                if (!c.buckets.TryGetValue(new System.ValueTuple<long, long>(column, row), out System.Collections.Generic.List<SegmentGraph.TreeNode2> e)) {
                                    column++;
                                    continue;
                                }
                                bucket = e.GetEnumerator();
                                state = -3;
                                inBucket = true;
                            }
                            if (bucket.MoveNext()) {
                                current = bucket.Current;
                                state = 1;
                                w = true;
                                return true;
                            }
                            // The bucket is exhausted: cleanup runs and the field is cleared
                            // before moving to the next column.
                            StaticSlot308.ddzc(this);
                            bucket = default;
                            inBucket = false;
                            column++;
                        }
                        row++;
                        // Each new row starts again from the first column of the square.
                        column = first.Item1;
                    }
                    w = true;
                    return false;
                } finally {
                    // w stays false only when an exception escapes, and then the failure helper
                    // runs.
                    if (!w) {
                        StaticSlot309.ddze(this);
                    }
                }
            }
            SegmentGraph.TreeNode2 System.Collections.Generic.IEnumerator<SegmentGraph.TreeNode2>.Current {
                [System.Diagnostics.DebuggerHidden]
                get {
                    return current;
                }
            }
            [System.Diagnostics.DebuggerHidden]
            void System.Collections.IEnumerator.Reset() {
                throw new System.NotSupportedException();
            }
            object System.Collections.IEnumerator.Current {
                [System.Diagnostics.DebuggerHidden]
                get {
                    return current;
                }
            }
            [System.Diagnostics.DebuggerHidden]
            System.Collections.Generic.IEnumerator<SegmentGraph.TreeNode2> System.Collections.Generic.IEnumerable<SegmentGraph.TreeNode2>.GetEnumerator() {
                SegmentGraph.BucketGrid.BucketEnumerator a;
                // The object is reused only on its first GetEnumerator call, and only on the
                // creating thread. Otherwise a fresh state-0 instance is made and Owner is copied
                // to it.
                if (state != -2 || initialThreadId != System.Environment.CurrentManagedThreadId) {
                    a = StaticSlot306.ddyy(0);
                    a.Owner = Owner;
                } else {
                    state = 0;
                    a = this;
                }
                a.origin = Origin;
                a.radius = Radius;
                return a;
            }
            [System.Diagnostics.DebuggerHidden]
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
                // The non-generic call is forwarded through a helper.
                return StaticSlot310.ddzg(this);
            }
        }
    }
    /// <summary>
    /// Shared instance plus delegate fields, each matching one helper method below, for use as
    /// selectors and predicates elsewhere.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ContourPipeline {
        public static System.Func<int, System.Collections.Generic.Dictionary<object, System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Aura.Engine.Util.GeometryBasics.Segment>>>> SegmentMapFactory;
        public static System.Func<System.Collections.Generic.IReadOnlyList<SliceCacheKey>, System.Collections.Generic.IEnumerable<SliceCacheKey>> ReadOnlyToEnumerable;
        public static System.Func<SliceCacheKey, System.Collections.Generic.IEnumerable<System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>>> RingsSelector;
        public static System.Func<SliceCacheKey, long> PolygonKeySelector;
        public static System.Func<SegmentGraph.TreeNode2, SegmentGraph.TreeNode2> NodeResolver;
        public static System.Func<SegmentGraph.TreeNode2, long> NodeKeySelector;
        public static System.Func<System.Collections.Generic.List<Aura2.Aura.Engine.Util.GeometryBasics.Segment>, bool> AnyTrueSegments;
        public static System.Func<System.Collections.Generic.List<Aura2.Aura.Engine.Util.GeometryBasics.Segment>, System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>> SegmentsToPoints;
        public static System.Func<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>, bool> ShortPathPredicate;
        public static System.Func<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>, bool> ShortPointListPredicate;
        public static System.Func<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>, System.Collections.Generic.List<Aura2.Aura.Engine.Util.GeometryBasics.Segment>> PointsToSegments;
        public static System.Func<System.Collections.Generic.List<Aura2.Aura.Engine.Util.GeometryBasics.Segment>, bool> TrueSegmentPredicate;
        public static System.Func<System.Collections.Generic.List<Aura2.Aura.Engine.Util.GeometryBasics.Segment>, System.Collections.Generic.IEnumerable<Aura2.Aura.Engine.Util.GeometryBasics.Segment>> SegmentSequence;
        public static System.Func<Aura2.Aura.Engine.Util.GeometryBasics.Segment, double> SegmentLengthSelector;
        public static System.Func<System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>, System.Collections.Generic.IEnumerable<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>> PointListsSelector;
        public static readonly SegmentGraph.ContourPipeline Instance = StaticSlot311.ddzi();
        public ContourPipeline() { }
        /// <summary>
        /// The argument does not affect the result. Keys are matched by reference identity, so two
        /// distinct objects that are Equal become separate entries, and each boxed value type is
        /// its own key.
        /// </summary>
        internal System.Collections.Generic.Dictionary<object, System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Aura.Engine.Util.GeometryBasics.Segment>>> CreateSegmentMap(int a) {
            return new System.Collections.Generic.Dictionary<object, System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Aura.Engine.Util.GeometryBasics.Segment>>>((System.Collections.Generic.IEqualityComparer<object>)System.Collections.Generic.ReferenceEqualityComparer.Instance);
        }
        /// <summary>
        /// Returns the same list typed as a sequence, without copying it.
        /// </summary>
        internal System.Collections.Generic.IEnumerable<SliceCacheKey> AsEnumerable(System.Collections.Generic.IReadOnlyList<SliceCacheKey> a) {
            return a;
        }
        internal System.Collections.Generic.IEnumerable<System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>> GetRings(SliceCacheKey a) {
            return StaticSlot240.ddtw(a);
        }
        internal long GetPolygonKey(SliceCacheKey a) {
            return StaticSlot312.ddzk(a);
        }
        internal SegmentGraph.TreeNode2 ResolveNode(SegmentGraph.TreeNode2 a) {
            return StaticSlot249.dduo(a);
        }
        internal long GetNodeKey(SegmentGraph.TreeNode2 a) {
            return StaticSlot284.ddxg(StaticSlot254.dduy(a));
        }
        internal bool AnyTrueSegment(System.Collections.Generic.List<Aura2.Aura.Engine.Util.GeometryBasics.Segment> a) {
            return Aura2.Aura.Util.Extensions.ListExtension.TrueAny<Aura2.Aura.Engine.Util.GeometryBasics.Segment>(a);
        }
        internal System.Collections.Generic.List<Aura2.Geometry.ScaledPoint> ToPoints(System.Collections.Generic.List<Aura2.Aura.Engine.Util.GeometryBasics.Segment> a) {
            return SingletonHolder1465.ChainPoints(a);
        }
        /// <summary>
        /// A null list gives false. For example, a count of 1 gives false and 2 gives true.
        /// </summary>
        internal bool HasEnoughPathPoints(System.Collections.Generic.List<Aura2.Geometry.ScaledPoint> a) {
            return a != null && a.Count >= 2;
        }
        /// <summary>
        /// Same count rule as HasEnoughPathPoints, but a null list throws NullReferenceException
        /// instead of giving false.
        /// </summary>
        internal bool HasEnoughPoints(System.Collections.Generic.List<Aura2.Geometry.ScaledPoint> a) {
            return a.Count >= 2;
        }
        /// <summary>
        /// Builds segments from the points with ToPolyline, passing false and a numeric constant.
        /// Both flag helpers are then set true on every segment, and the same list is returned.
        /// </summary>
        internal System.Collections.Generic.List<Aura2.Aura.Engine.Util.GeometryBasics.Segment> SplitSegments(System.Collections.Generic.List<Aura2.Geometry.ScaledPoint> a) {
            System.Collections.Generic.List<Aura2.Aura.Engine.Util.GeometryBasics.Segment> b = Holder0262.ToPolyline(a, false, ConstantProvider.NumericConstants(2));
            using (System.Collections.Generic.List<Aura2.Aura.Engine.Util.GeometryBasics.Segment>.Enumerator c = b.GetEnumerator()) {
                while (c.MoveNext()) {
                    Aura2.Aura.Engine.Util.GeometryBasics.Segment d = c.Current;
                    SelfInstanceHolder195.cbut(d, true);
                    SelfInstanceHolder197.cbux(d, true);
                }
            }
            return b;
        }
        internal bool HasAnyTrueSegments(System.Collections.Generic.List<Aura2.Aura.Engine.Util.GeometryBasics.Segment> a) {
            return Aura2.Aura.Util.Extensions.ListExtension.TrueAny<Aura2.Aura.Engine.Util.GeometryBasics.Segment>(a);
        }
        /// <summary>
        /// Identity conversion; no copy is made.
        /// </summary>
        internal System.Collections.Generic.IEnumerable<Aura2.Aura.Engine.Util.GeometryBasics.Segment> AsSegmentSequence(System.Collections.Generic.List<Aura2.Aura.Engine.Util.GeometryBasics.Segment> a) {
            return a;
        }
        internal double SegmentLength(Aura2.Aura.Engine.Util.GeometryBasics.Segment a) {
            return SingletonHolder1345.bygd(a);
        }
        /// <summary>
        /// Identity conversion; no copy is made.
        /// </summary>
        internal System.Collections.Generic.IEnumerable<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>> AsPointLists(System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>> a) {
            return a;
        }
    }
    /// <summary>
    /// Yields each source node, then straight after it every node of a sequence built from that
    /// node, before moving to the next source. For example, sources [A, B], where A gives [a1, a2]
    /// and B gives nothing, yield A, a1, a2, B. Derived nodes are not expanded further.
    /// </summary>
    internal sealed class FlatteningEnumerator : System.Collections.Generic.IEnumerable<SegmentGraph.TreeNode2>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<SegmentGraph.TreeNode2>, System.Collections.IEnumerator, System.IDisposable {
        /// <summary>
        /// States: 0 is start, 1 means a parent was just yielded, 2 means an inner node was just
        /// yielded, -3 means only the outer enumerator is open, and -4 means the inner one is open
        /// too.
        /// </summary>
        private int state;
        private SegmentGraph.TreeNode2 current;
        private int initialThreadId;
        private System.Collections.Generic.IEnumerable<SegmentGraph.TreeNode2> sourceNodes;
        public System.Collections.Generic.IEnumerable<SegmentGraph.TreeNode2> SourceNodes;
        private System.Collections.Generic.IEnumerator<SegmentGraph.TreeNode2> outer;
        private SegmentGraph.TreeNode2 parent;
        private System.Collections.Generic.IEnumerator<SegmentGraph.TreeNode2> inner;
        [System.Diagnostics.DebuggerHidden]
        public FlatteningEnumerator(int a) {
            state = a;
            initialThreadId = System.Environment.CurrentManagedThreadId;
        }
        [System.Diagnostics.DebuggerHidden]
        void System.IDisposable.Dispose() {
            int a = state;
            if (a == -4 || a == -3 || a == 1 || a == 2) {
                try {
                    if (a == -4 || a == 2) {
                        StaticSlot314.ddzo(this);
                    }
                } finally {
                    StaticSlot315.ddzq(this);
                }
            }
        }
        bool System.Collections.IEnumerator.MoveNext() {
            bool p = false;
            try {
                bool inInner;
                switch (state) {
                    case 0:
                        state = -1;
                        // sourceNodes is copied from SourceNodes in GetEnumerator. A null value
                        // makes this line throw NullReferenceException.
                        outer = sourceNodes.GetEnumerator();
                        state = -3;
                        inInner = false;
                        break;
                    case 1:
                        state = -3;
                        // The inner sequence is built only when the caller asks for the item after
                        // a parent. Stopping right after a parent never builds it.
                        inner = StaticSlot280.ddwy(StaticSlot253.dduw(parent)).GetEnumerator();
                        state = -4;
                        inInner = true;
                        break;
                    case 2:
                        state = -4;
                        inInner = true;
                        break;
                    default:
                        p = true;
                        return false;
                }
                while (true) {
                    if (inInner) {
                        if (inner.MoveNext()) {
                            current = inner.Current;
                            state = 2;
                            p = true;
                            return true;
                        }
                        // When the inner sequence is exhausted it is cleaned up, and inner and
                        // parent are cleared so the next outer node starts fresh.
                        StaticSlot314.ddzo(this);
                        inner = null;
                        parent = null;
                        inInner = false;
                    }
                    if (!outer.MoveNext()) {
                        break;
                    }
                    // The outer node is yielded itself first. It is also kept as parent so the
                    // next call can build its inner sequence.
                    parent = outer.Current;
                    current = parent;
                    state = 1;
                    p = true;
                    return true;
                }
                // When the outer sequence is exhausted, its cleanup runs and the field is cleared
                // before returning false.
                StaticSlot315.ddzq(this);
                outer = null;
                p = true;
                return false;
            } finally {
                // p stays false only when an exception escapes, and then the failure helper runs.
                if (!p) {
                    StaticSlot316.ddzs(this);
                }
            }
        }
        SegmentGraph.TreeNode2 System.Collections.Generic.IEnumerator<SegmentGraph.TreeNode2>.Current {
            [System.Diagnostics.DebuggerHidden]
            get {
                return current;
            }
        }
        [System.Diagnostics.DebuggerHidden]
        void System.Collections.IEnumerator.Reset() {
            throw new System.NotSupportedException();
        }
        object System.Collections.IEnumerator.Current {
            [System.Diagnostics.DebuggerHidden]
            get {
                return current;
            }
        }
        [System.Diagnostics.DebuggerHidden]
        System.Collections.Generic.IEnumerator<SegmentGraph.TreeNode2> System.Collections.Generic.IEnumerable<SegmentGraph.TreeNode2>.GetEnumerator() {
            SegmentGraph.FlatteningEnumerator a;
            // This object is reused only on its first GetEnumerator call and only on the creating
            // thread. Otherwise a fresh instance in state 0 is made, and either way SourceNodes is
            // copied in.
            if (state == -2 && initialThreadId == System.Environment.CurrentManagedThreadId) {
                state = 0;
                a = this;
            } else {
                a = StaticSlot281.ddxa(0);
            }
            a.sourceNodes = SourceNodes;
            return a;
        }
        [System.Diagnostics.DebuggerHidden]
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return StaticSlot317.ddzu(this);
        }
    }
}
