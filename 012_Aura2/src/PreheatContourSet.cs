/// <summary>
/// Holds one session's layer contours and a segment grid, with fields for a contour partition, an
/// outline builder and a layer index for each of them. Both layer indices start at -1. The nested
/// ContourPartition turns groups of contours into two parts: a list of cells, one for each group
/// that has points, holding the box of its vertices; and a tree root built over every edge of every
/// contour. Each edge is a ContourBounds that stores its endpoints and an axis-aligned box computed
/// once. WeightedPoint pairs a scaled point with a weight.
/// </summary>
internal sealed class PreheatContourSet {
    private const double Epsilon = 1e-06;
    private readonly Aura2.SettingsDB.Models.SessionSet session;
    private readonly System.Collections.Generic.List<Aura2.Aura.Engine.Util.GeometryBasics.MicroLayerContours> contours;
    private readonly SegmentGrid segmentIndex;
    private PreheatContourSet.ContourPartition partition;
    private SurfaceOutlineBuilder outlineBuilder;
    /// <summary>
    /// -1 is never a valid list index, so it cannot equal the index of any real layer.
    /// </summary>
    private int partitionLayerIndex = -1;
    private int outlineLayerIndex = -1;
    /// <summary>
    /// The three references are stored as given, with no null check or copy.
    /// </summary>
    internal PreheatContourSet(Aura2.SettingsDB.Models.SessionSet session, System.Collections.Generic.List<Aura2.Aura.Engine.Util.GeometryBasics.MicroLayerContours> contours, SegmentGrid segmentIndex) {
        this.session = session;
        this.contours = contours;
        this.segmentIndex = segmentIndex;
    }
    /// <summary>
    /// Immutable pair of a point and a weight. The weight is not range-checked.
    /// </summary>
    internal sealed class WeightedPoint {
        private readonly Aura2.Geometry.ScaledPoint point;
        private readonly double weight;
        internal WeightedPoint(Aura2.Geometry.ScaledPoint point, double weight) {
            this.point = point;
            this.weight = weight;
        }
        internal Aura2.Geometry.ScaledPoint Point {
            get {
                return point;
            }
        }
        internal double Weight {
            get {
                return weight;
            }
        }
    }
    /// <summary>
    /// One directed edge from Start to End, with its bounding box computed at construction so box
    /// reads cost nothing extra.
    /// </summary>
    internal readonly struct ContourBounds {
        private readonly Aura2.Geometry.ScaledPoint start;
        private readonly Aura2.Geometry.ScaledPoint end;
        private readonly long minX;
        private readonly long minY;
        private readonly long maxX;
        private readonly long maxY;
        internal ContourBounds(Aura2.Geometry.ScaledPoint start, Aura2.Geometry.ScaledPoint end) {
            this.start = start;
            this.end = end;
            // Endpoint order does not matter: start (5,2) and end (1,7) give min (1,2) and max
            // (5,7).
            minX = System.Math.Min(start.X, end.X);
            minY = System.Math.Min(start.Y, end.Y);
            maxX = System.Math.Max(start.X, end.X);
            maxY = System.Math.Max(start.Y, end.Y);
        }
        internal Aura2.Geometry.ScaledPoint Start {
            get {
                return start;
            }
        }
        internal Aura2.Geometry.ScaledPoint End {
            get {
                return end;
            }
        }
        internal long MinX {
            get {
                return minX;
            }
        }
        internal long MinY {
            get {
                return minY;
            }
        }
        internal long MaxX {
            get {
                return maxX;
            }
        }
        internal long MaxY {
            get {
                return maxY;
            }
        }
        internal double CenterX {
            get {
                // Recomputed as a double on every read by interpolating from start toward end with
                // a constant factor. The same factor is used for CenterY.
                return start.X + (end.X - start.X) * ConstantProvider.NumericConstants(16);
            }
        }
        internal double CenterY {
            get {
                return start.Y + (end.Y - start.Y) * ConstantProvider.NumericConstants(16);
            }
        }
    }
    internal sealed class ContourPartition {
        internal const int MaxLeafSize = 12;
        private readonly System.Collections.Generic.List<PreheatContourSet.ContourPartition.ContourCell> cells;
        /// <summary>
        /// Created empty and not filled during construction.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<System.ValueTuple<long, long>, double> distanceCache;
        private readonly PreheatContourSet.ContourPartition.ContourNode root;
        internal ContourPartition(System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>>> contourGroups) {
            cells = new System.Collections.Generic.List<PreheatContourSet.ContourPartition.ContourCell>();
            distanceCache = new System.Collections.Generic.Dictionary<System.ValueTuple<long, long>, double>();
            System.Collections.Generic.List<PreheatContourSet.ContourBounds> segments = new System.Collections.Generic.List<PreheatContourSet.ContourBounds>();
            // With null input no cells are added, and the factory receives an empty array with the
            // range 0..0.
            if (contourGroups != null) {
                foreach (System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>> group in contourGroups) {
                    if (group == null || group.Count == 0) {
                        continue;
                    }
                    // The bounds start inverted, so the first point seen sets all four.
                    long minX = long.MaxValue;
                    long minY = long.MaxValue;
                    long maxX = long.MinValue;
                    long maxY = long.MinValue;
                    foreach (System.Collections.Generic.List<Aura2.Geometry.ScaledPoint> contour in group) {
                        if (contour == null || contour.Count == 0) {
                            continue;
                        }
                        for (int index = 0; index < contour.Count; index++) {
                            Aura2.Geometry.ScaledPoint point = contour[index];
                            // The modulo wraps the last vertex back to the first, so a contour
                            // with n points adds n edges, including the closing one. A one-point
                            // contour adds a zero-length edge from the point to itself.
                            Aura2.Geometry.ScaledPoint next = contour[(index + 1) % contour.Count];
                            segments.Add(new PreheatContourSet.ContourBounds(point, next));
                            // Every vertex is the start of exactly one edge, so reading only start
                            // points is enough for the box to cover all vertices.
                            minX = System.Math.Min(minX, point.X);
                            minY = System.Math.Min(minY, point.Y);
                            maxX = System.Math.Max(maxX, point.X);
                            maxY = System.Math.Max(maxY, point.Y);
                        }
                    }
                    // minX stays at its sentinel when every contour in the group was null or
                    // empty, so such a group adds no cell.
                    if (minX != long.MaxValue) {
                        cells.Add(new PreheatContourSet.ContourPartition.ContourCell(group, minX, minY, maxX, maxY));
                    }
                }
            }
            // Edges from all groups are flattened into one array, and the factory is given the
            // full range from 0 to its length.
            PreheatContourSet.ContourBounds[] items = segments.ToArray();
            root = ContourNodeFactory.Create(items, 0, items.Length);
        }
        /// <summary>
        /// One contour group, with the box of all its vertices.
        /// </summary>
        internal sealed class ContourCell {
            private readonly System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>> contours;
            private readonly long minX;
            private readonly long minY;
            private readonly long maxX;
            private readonly long maxY;
            internal ContourCell(System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>> contours, long minX, long minY, long maxX, long maxY) {
                this.contours = contours;
                this.minX = minX;
                this.minY = minY;
                this.maxX = maxX;
                this.maxY = maxY;
            }
            internal System.Collections.Generic.List<System.Collections.Generic.List<Aura2.Geometry.ScaledPoint>> Contours {
                get {
                    return contours;
                }
            }
            internal long MinX {
                get {
                    return minX;
                }
            }
            internal long MinY {
                get {
                    return minY;
                }
            }
            internal long MaxX {
                get {
                    return maxX;
                }
            }
            internal long MaxY {
                get {
                    return maxY;
                }
            }
        }
        /// <summary>
        /// Tree node whose fields are internal and writable. The empty constructor leaves the box
        /// at zero and the children and items at null, so the code that builds a node must set
        /// them.
        /// </summary>
        internal sealed class ContourNode {
            internal long minX;
            internal long minY;
            internal long maxX;
            internal long maxY;
            internal PreheatContourSet.ContourPartition.ContourNode left;
            internal PreheatContourSet.ContourPartition.ContourNode right;
            internal PreheatContourSet.ContourBounds[] items;
            public ContourNode() {
            }
        }
    }
}
