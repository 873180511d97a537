/*
 * Wraps the Clipper2 polygon library for closed paths: boolean operations, unions, offsets,
 * simplification, area and point-in-polygon tests, plus a legacy-style vertex cleaner. The
 * clipping and offset entry points check that inputs are closed PathsD with finite X/Y and a
 * precision of 0 to 18. They convert to the library's path types without Z, run the library, and
 * convert back, giving result points the caller's output Z. BooleanClosedPreserveMetadata uses the
 * Z-carrying library variant instead, so per-vertex Z survives. BuildGroup prepares a clip set
 * once, and ClipGroup then intersects many subjects with it, and the cleaner works on
 * integer-scaled points held in a circular linked list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.EntityFiller.TreeGeometry {
    public static class TreeClipper2D {
        /// <summary>
        /// Decimal places handed to ClipperD, which scales coordinates by 10^precision into
        /// integers before clipping.
        /// </summary>
        public const int DefaultPrecision = 8;

        public static PathsD BooleanClosed(
            PathsD subject,
            PathsD clip,
            TreeClipOperation operation,
            TreeFillRule fillRule = TreeFillRule.NonZero,
            double outputZ = 0,
            int precision = DefaultPrecision) {
            // Both inputs are validated before the empty shortcuts, so a null or open input throws
            // even when the result would be empty.
            EnsureClosed(subject, nameof(subject));
            EnsureFinite(subject, nameof(subject));
            EnsureClosed(clip, nameof(clip));
            EnsureFinite(clip, nameof(clip));
            ValidatePrecision(precision);
            // An empty subject yields an empty result for every operation, including Union and Xor
            // with a non-empty clip.
            if (subject.Count is 0) {
                return new PathsD(PathKind.Closed, 0);
            }

            // Subtracting nothing returns a copy of the subject as-is, keeping its input Z values
            // and leaving overlaps unmerged; other operations with an empty clip still run through
            // the library, so a Union without clip paths merges the subject under fillRule.
            if (clip.Count is 0 && operation is TreeClipOperation.Difference) {
                return subject.Clone();
            }

            // With the default precision of 8, a coordinate of 1.234567891 becomes 123456789
            // integer units inside the clipper.
            var clipper = new Clipper2Lib.ClipperD(precision);
            clipper.AddSubject(ToNative(subject));
            if (clip.Count > 0) {
                clipper.AddClip(ToNative(clip));
            }

            var solution = new Clipper2Lib.PathsD();
            // A failed Execute is reported as an empty result rather than an exception.
            if (!clipper.Execute(ToNative(operation), ToNative(fillRule), solution)) {
                return new PathsD(PathKind.Closed, 0);
            }

            // Result paths with fewer than two points are dropped and every remaining point gets
            // outputZ.
            return ToManaged(solution, PathKind.Closed, outputZ);
        }

        /// <summary>
        /// Prepares a clip set once so it can be reused by many ClipGroup calls; it applies the
        /// same closed, finite and precision checks as BooleanClosed.
        /// </summary>
        internal static PathGroup BuildGroup(PathsD paths, int precision = DefaultPrecision) {
            EnsureClosed(paths, nameof(paths));
            EnsureFinite(paths, nameof(paths));
            ValidatePrecision(precision);
            return new PathGroup(ToNative(paths), precision);
        }

        internal static PathsD ClipGroup(
            PathsD subject,
            PathGroup group,
            TreeFillRule fillRule = TreeFillRule.NonZero,
            double outputZ = 0) {
            EnsureClosed(subject, nameof(subject));
            ArgumentNullException.ThrowIfNull(group, nameof(group));
            EnsureFinite(subject, nameof(subject));

            // With no subject or no clip paths the intersection is empty, so no clipper is built.
            if (subject.Count is 0 || group.IsEmpty) {
                return new PathsD(PathKind.Closed, 0);
            }

            // The clipper must use the group's precision because the reusable clip data was scaled
            // by 10^group.Precision when the group was built; any other scale would misplace the
            // clip against the subject.
            var clipper = new PrecisionClipper(group.Precision);
            Clipper2Lib.PathsD scaledSubject = ToNative(subject);
            clipper.AddSubject(scaledSubject);
            // Subject bounds are computed in the same integer scale as each item's Bounds, so the
            // overlap test below compares like with like.
            Clipper2Lib.Rect64 subjectBounds = Clipper2Lib.Clipper.GetBounds(
                Clipper2Lib.Clipper.ScalePaths64(scaledSubject, Math.Pow(10.0, group.Precision)));

            // Only clip paths whose bounding box overlaps the subject's are added; a closed path
            // whose box does not reach a point adds no winding there under either fill rule, so
            // skipping it leaves the intersection unchanged. The comparisons are inclusive, so
            // boxes that only touch are kept.
            foreach (BoundedPath item in group.Items) {
                if (item.Bounds.right >= subjectBounds.left
                    && item.Bounds.left <= subjectBounds.right
                    && item.Bounds.bottom >= subjectBounds.top
                    && item.Bounds.top <= subjectBounds.bottom) {
                    clipper.AddReuseableData(item.Data);
                }
            }

            var solution = new Clipper2Lib.PathsD();
            // If no item overlapped, only the subject was added and the intersection comes out
            // empty.
            if (!clipper.Execute(Clipper2Lib.ClipType.Intersection, ToNative(fillRule), solution)) {
                return new PathsD(PathKind.Closed, 0);
            }

            return ToManaged(solution, PathKind.Closed, outputZ);
        }

        public static PathsD UnionClosed(
            PathsD paths,
            TreeFillRule fillRule = TreeFillRule.NonZero,
            double outputZ = 0,
            int precision = DefaultPrecision) {
            EnsureClosed(paths, nameof(paths));
            EnsureFinite(paths, nameof(paths));
            ValidatePrecision(precision);
            if (paths.Count is 0) {
                return new PathsD(PathKind.Closed, 0);
            }

            var clipper = new Clipper2Lib.ClipperD(precision);
            clipper.AddSubject(ToNative(paths));
            var solution = new Clipper2Lib.PathsD();
            // Running Union on the subject alone merges overlapping paths and resolves
            // self-intersections under fillRule.
            return clipper.Execute(Clipper2Lib.ClipType.Union, ToNative(fillRule), solution)
                ? ToManaged(solution, PathKind.Closed, outputZ)
                : new PathsD(PathKind.Closed, 0);
        }

        public static PathsD BooleanClosedPreserveMetadata(
            PathsD subject,
            PathsD clip,
            TreeClipOperation operation,
            long intersectionZ,
            TreeFillRule fillRule = TreeFillRule.NonZero,
            int precision = DefaultPrecision) {
            EnsureClosed(subject, nameof(subject));
            EnsureFinite(subject, nameof(subject));
            EnsureClosed(clip, nameof(clip));
            EnsureFinite(clip, nameof(clip));
            ValidatePrecision(precision);
            if (subject.Count is 0) {
                return new PathsD(PathKind.Closed, 0);
            }

            if (clip.Count is 0 && operation is TreeClipOperation.Difference) {
                return subject.Clone();
            }

            // Input Z values reach this clipper rounded to long by ToZNative.
            var clipper = new Clipper2ZLib.ClipperD(precision);
            clipper.DefaultZ = intersectionZ;
            // The callback sets intersectionZ on each point the library creates where edges cross,
            // while original vertices keep their own rounded input Z.
            clipper.ZCallback = (Clipper2ZLib.PointD bot1, Clipper2ZLib.PointD top1, Clipper2ZLib.PointD bot2, Clipper2ZLib.PointD top2, ref Clipper2ZLib.PointD intersectPt) => {
                intersectPt.z = intersectionZ;
            };
            clipper.AddSubject(ToNativeZ(subject));
            if (clip.Count > 0) {
                clipper.AddClip(ToNativeZ(clip));
            }

            var solution = new Clipper2ZLib.PathsD();
            // Output Z comes from the library points, widened from long back to double; no single
            // output Z is applied here.
            return clipper.Execute(ToNativeZ(operation), ToNativeZ(fillRule), solution)
                ? ToManaged(solution, PathKind.Closed)
                : new PathsD(PathKind.Closed, 0);
        }

        public static ClosedRegionsD BooleanRegions(
            PathsD subject,
            PathsD clip,
            TreeClipOperation operation,
            TreeFillRule fillRule = TreeFillRule.NonZero,
            double outputZ = 0,
            int precision = DefaultPrecision) {
            EnsureClosed(subject, nameof(subject));
            EnsureFinite(subject, nameof(subject));
            EnsureClosed(clip, nameof(clip));
            EnsureFinite(clip, nameof(clip));
            ValidatePrecision(precision);
            // outputZ is checked up front because the region conversion does not check it itself.
            if (!double.IsFinite(outputZ)) {
                throw new ArgumentOutOfRangeException(nameof(outputZ));
            }

            // There is no empty-input shortcut here: empty sides are simply not added and Execute
            // still runs, so a Difference with an empty clip also comes back normalized by the
            // library.
            var clipper = new Clipper2Lib.ClipperD(precision);
            if (subject.Count > 0) {
                clipper.AddSubject(ToNative(subject));
            }

            if (clip.Count > 0) {
                clipper.AddClip(ToNative(clip));
            }

            // A PolyTreeD keeps the outer/hole nesting that a flat PathsD loses, and
            // ToManagedRegions needs that nesting to pair holes with their outer boundary.
            var tree = new Clipper2Lib.PolyTreeD();
            return clipper.Execute(ToNative(operation), ToNative(fillRule), tree)
                ? ToManagedRegions(tree, outputZ)
                : new ClosedRegionsD();
        }

        public static ClosedRegionsD UnionRegions(
            PathsD paths,
            TreeFillRule fillRule = TreeFillRule.NonZero,
            double outputZ = 0,
            int precision = DefaultPrecision) {
            // Passes an empty clip set; since BooleanRegions skips empty sides, this is a plain
            // self-union returned as regions.
            return BooleanRegions(paths, new PathsD(PathKind.Closed, 0), TreeClipOperation.Union, fillRule, outputZ, precision);
        }

        public static PathsD OffsetClosed(
            PathsD paths,
            double deltaMM,
            TreeJoinType joinType,
            double outputZ = 0,
            double miterLimit = 2,
            double arcToleranceMM = 0,
            int precision = DefaultPrecision) {
            EnsureClosed(paths, nameof(paths));
            EnsureFinite(paths, nameof(paths));
            ValidatePrecision(precision);
            if (!double.IsFinite(deltaMM)) {
                throw new ArgumentOutOfRangeException(nameof(deltaMM));
            }

            // miterLimit must be finite and positive, while arcToleranceMM may be 0.
            if (!double.IsFinite(miterLimit) || miterLimit <= 0) {
                throw new ArgumentOutOfRangeException(nameof(miterLimit));
            }

            if (!double.IsFinite(arcToleranceMM) || arcToleranceMM < 0) {
                throw new ArgumentOutOfRangeException(nameof(arcToleranceMM));
            }

            if (paths.Count is 0) {
                return new PathsD(PathKind.Closed, 0);
            }

            // EndType.Polygon offsets each path as a closed outline; deltaMM is in the same units
            // as the coordinates, with positive values growing filled areas and negative values
            // shrinking them.
            var offset = Clipper2Lib.Clipper.InflatePaths(ToNative(paths), deltaMM, ToNative(joinType), Clipper2Lib.EndType.Polygon, miterLimit, precision, arcToleranceMM);
            // All offset points receive outputZ, since the library paths carry no Z.
            return ToManaged(offset, PathKind.Closed, outputZ);
        }

        public static PathsD SimplifyClosed(
            PathsD paths,
            double epsilonMM,
            bool preserveCollinear = false,
            double outputZ = 0) {
            EnsureClosed(paths, nameof(paths));
            EnsureFinite(paths, nameof(paths));
            if (!double.IsFinite(epsilonMM) || epsilonMM < 0) {
                throw new ArgumentOutOfRangeException(nameof(epsilonMM));
            }

            if (!double.IsFinite(outputZ)) {
                throw new ArgumentOutOfRangeException(nameof(outputZ));
            }

            // With no paths or an epsilon of 0 the input is cloned unchanged, so its original Z
            // values are kept and outputZ is not applied.
            if (paths.Count is 0 || epsilonMM == 0) {
                return paths.Clone();
            }

            // The library thins vertices using epsilonMM as its distance tolerance; the result
            // points then all get outputZ.
            Clipper2Lib.PathsD simplified = Clipper2Lib.Clipper.SimplifyPaths(ToNative(paths), epsilonMM, preserveCollinear);
            return ToManaged(simplified, PathKind.Closed, outputZ);
        }

        public static PathsD CleanClosedLegacyCompatible(
            PathsD paths,
            int distanceUM = 10,
            bool doNotDeleteSmallArea = false,
            int thresholdPerimeterUM = 8000,
            int thresholdAreaUM2 = 150000) {
            EnsureClosed(paths, nameof(paths));
            // A negative distance throws, and zero selects the pass-through branch below.
            if (distanceUM < 0) {
                throw new ArgumentOutOfRangeException(nameof(distanceUM));
            }

            // A zero distance skips all filtering: each X and Y only goes through urs.dgyc, Z is
            // kept, and every path is returned, including empty ones.
            if (distanceUM == 0) {
                return new PathsD(
                    paths.Select(path => new PathD(
                        path.Select(point => new PointD(urs.dgyc(point.X), urs.dgyc(point.Y), point.Z)),
                        PathKind.Closed)),
                    PathKind.Closed);
            }

            var cleaned = new PathsD(PathKind.Closed, 0);
            // Each path is filtered independently, and paths that filter down to nothing are left
            // out of the result.
            foreach (PathD path in paths) {
                PathD cleanedPath = ToFilteredPath(
                    path,
                    distanceUM,
                    doNotDeleteSmallArea,
                    thresholdPerimeterUM,
                    thresholdAreaUM2);
                if (cleanedPath.Count > 0) {
                    cleaned.Add(cleanedPath);
                }
            }

            return cleaned;
        }

        public static PathsD OffsetClosedLegacyCompatible(
            PathsD paths,
            double deltaMM,
            TreeJoinType joinType,
            int distanceUM = 10,
            bool doNotDeleteSmallArea = false,
            int thresholdPerimeterUM = 8000,
            int thresholdAreaUM2 = 150000,
            double outputZ = 0,
            double miterLimit = 2,
            double arcToleranceMM = 0,
            int precision = DefaultPrecision) {
            // Offsets first and then cleans; the cleaner carries Z through its scaled points, so
            // offset points keep outputZ.
            PathsD offset = OffsetClosed(paths, deltaMM, joinType, outputZ, miterLimit, arcToleranceMM, precision);
            return CleanClosedLegacyCompatible(
                offset,
                distanceUM,
                doNotDeleteSmallArea,
                thresholdPerimeterUM,
                thresholdAreaUM2);
        }

        /// <summary>
        /// The PathD overload of EnsureClosed only checks for finite X/Y. The sign follows the
        /// path's orientation, so reversing a path negates its area.
        /// </summary>
        public static double SignedArea(PathD path) {
            ArgumentNullException.ThrowIfNull(path, nameof(path));
            EnsureClosed(path, nameof(path));
            return Clipper2Lib.Clipper.Area(ToNative(path));
        }

        /// <summary>
        /// Signed areas are summed before taking the absolute value, so a hole wound opposite to
        /// its outer path subtracts: areas of 100 and -30 give 70. Paths are not unioned first, so
        /// two overlapping paths with the same orientation are counted twice.
        /// </summary>
        public static double FilledArea(PathsD paths) {
            return Math.Abs(paths.Sum(SignedArea));
        }

        public static bool ContainsPoint(PathD polygon, PointD point) {
            ArgumentNullException.ThrowIfNull(polygon, nameof(polygon));
            if (!double.IsFinite(point.X) || !double.IsFinite(point.Y)) {
                throw new ArgumentOutOfRangeException(nameof(point));
            }

            // The final 2 is the number of decimal places the library uses for this test; a point
            // lying on an edge counts as contained.
            return Clipper2Lib.Clipper.PointInPolygon(new Clipper2Lib.PointD(point.X, point.Y), ToNative(polygon), 2) is Clipper2Lib.PointInPolygonResult.IsOn or Clipper2Lib.PointInPolygonResult.IsInside;
        }

        public static bool ContainsPoint(PathsD polygons, PointD point, TreeFillRule fillRule = TreeFillRule.NonZero) {
            EnsureClosed(polygons, nameof(polygons));
            EnsureFinite(polygons, nameof(polygons));
            if (!double.IsFinite(point.X) || !double.IsFinite(point.Y)) {
                throw new ArgumentOutOfRangeException(nameof(point));
            }

            // windingNumber serves NonZero and parity serves EvenOdd; only the one matching
            // fillRule is read at the end.
            int windingNumber = 0;
            var parity = false;
            foreach (PathD polygon in polygons) {
                Clipper2Lib.PointInPolygonResult result = Clipper2Lib.Clipper.PointInPolygon(new Clipper2Lib.PointD(point.X, point.Y), ToNative(polygon), 2);
                // Lying on the edge of any path counts as inside under either fill rule and ends
                // the scan early.
                if (result is Clipper2Lib.PointInPolygonResult.IsOn) {
                    return true;
                }

                if (result is not Clipper2Lib.PointInPolygonResult.IsInside) {
                    continue;
                }

                if (fillRule is TreeFillRule.EvenOdd) {
                    parity = !parity;
                } else {
                    // Each path containing the point adds +1 if its signed area is zero or
                    // positive and -1 otherwise; an outer path of area 100 and a hole of area -30
                    // that both contain the point sum to 0, so the point is outside.
                    windingNumber += SignedArea(polygon) >= 0 ? 1 : -1;
                }
            }

            return fillRule is TreeFillRule.EvenOdd
                ? parity
                : windingNumber is not 0;
        }

        /// <summary>
        /// Only X and Y reach the library; Z is dropped here and set again when results are
        /// converted back.
        /// </summary>
        private static Clipper2Lib.PathD ToNative(PathD path) {
            return new Clipper2Lib.PathD(path.Select(p => new Clipper2Lib.PointD(p.X, p.Y)));
        }

        private static Clipper2Lib.PathsD ToNative(PathsD paths) {
            return new Clipper2Lib.PathsD(paths.Select(ToNative));
        }

        /// <summary>
        /// Z is rounded half to even (2.5 becomes 2, 3.5 becomes 4) and converted in a checked
        /// context, so a NaN, infinite or out-of-range Z throws OverflowException.
        /// </summary>
        private static Clipper2ZLib.PathD ToZNative(PathD path) {
            return new Clipper2ZLib.PathD(path.Select(p =>
                new Clipper2ZLib.PointD(p.X, p.Y, checked((long)Math.Round(p.Z, MidpointRounding.ToEven)))));
        }

        private static Clipper2ZLib.PathsD ToNativeZ(PathsD paths) {
            return new Clipper2ZLib.PathsD(paths.Select(ToZNative));
        }

        /// <summary>
        /// Paths of fewer than two points are discarded, and every kept point receives the same z.
        /// </summary>
        private static PathsD ToManaged(Clipper2Lib.PathsD paths, PathKind kind, double z) {
            if (!double.IsFinite(z)) {
                throw new ArgumentOutOfRangeException(nameof(z));
            }

            return new PathsD(paths.Where(path => path.Count >= 2)
                .Select(path => new PathD(path.Select(p => new PointD(p.x, p.y, z)), kind)), kind);
        }

        /// <summary>
        /// Keeps each point's own Z from the library, widened from long to double.
        /// </summary>
        private static PathsD ToManaged(Clipper2ZLib.PathsD paths, PathKind kind) {
            return new PathsD(paths.Where(path => path.Count >= 2)
                .Select(path => new PathD(path.Select(p => new PointD(p.x, p.y, p.z)), kind)), kind);
        }

        private static ClosedRegionsD ToManagedRegions(Clipper2Lib.PolyTreeD tree, double outputZ) {
            var result = new ClosedRegionsD();
            foreach (Clipper2Lib.PolyPathD child in tree) {
                AddRegions(child, result, outputZ);
            }

            return result;
        }

        /// <summary>
        /// A non-hole node with at least three points becomes a region, and its holes are its
        /// direct hole children that also have at least three points. Recursion then visits every
        /// child, so an island inside a hole becomes a region of its own. Hole nodes add nothing
        /// themselves.
        /// </summary>
        private static void AddRegions(Clipper2Lib.PolyPathD node, ClosedRegionsD result, double outputZ) {
            if (node.Polygon is not null && node.Polygon.Count >= 3) {
                if (!node.IsHole) {
                    var holes = new List<PathD>();
                    foreach (Clipper2Lib.PolyPathD child in node) {
                        Clipper2Lib.PathD hole = child.Polygon;
                        if (child.IsHole && hole is not null && hole.Count >= 3) {
                            holes.Add(ToManaged(hole, PathKind.Closed, outputZ));
                        }
                    }

                    result.Add(new ClosedRegionD(ToManaged(node.Polygon, PathKind.Closed, outputZ), holes));
                }
            }

            foreach (Clipper2Lib.PolyPathD child in node) {
                AddRegions(child, result, outputZ);
            }
        }

        /// <summary>
        /// Unlike the PathsD overload, this overload neither drops short paths nor checks z; its
        /// callers check the point count and outputZ beforehand.
        /// </summary>
        private static PathD ToManaged(Clipper2Lib.PathD path, PathKind kind, double z) {
            return new PathD(path.Select(point => new PointD(point.x, point.y, z)), kind);
        }

        /// <summary>
        /// Each coordinate goes through SingletonHolder2147.cvmy and is cast in a checked context,
        /// so a value beyond the long range throws OverflowException; Z passes through unchanged.
        /// </summary>
        private static ScaledPoint2 ToScaledPoint(PointD point) {
            return new ScaledPoint2(
                checked((long)SingletonHolder2147.cvmy(point.X)),
                checked((long)SingletonHolder2147.cvmy(point.Y)),
                point.Z);
        }

        /// <summary>
        /// Converts cleaner output back to PointD by multiplying each integer coordinate by
        /// ConstantProvider.NumericConstants(15), keeping Z.
        /// </summary>
        private static PointD FromScaledPoint(ScaledPoint2 point) {
            return new PointD(
                point.X * ConstantProvider.NumericConstants(15),
                point.Y * ConstantProvider.NumericConstants(15),
                point.Z);
        }

        private static PathD ToFilteredPath(PathD path, int distanceUM, bool preserveSmallArea, int perimeterThresholdUM, int areaThresholdUM2) {
            ScaledPoint2[] points = path.Select(ToScaledPoint).ToArray();
            int count = points.Length;
            if (count is 0) {
                return new PathD(PathKind.Closed, 0);
            }

            // Vertices form a circular doubly linked list over array indexes, so removing one
            // never shifts the array.
            Vertex2[] nodes = new Vertex2[count];
            for (int index = 0; index < count; index++) {
                nodes[index] = new Vertex2 {
                    Point = points[index],
                    Prev = (index + count - 1) % count,
                    Next = (index + 1) % count,
                };
            }

            // The distance is scaled by 1e-3 and squared, so later tests compare squared distances
            // and take no square roots.
            double threshold = distanceUM * 1e-3;
            double thresholdSq = threshold * threshold;
            int current = 0;
            // The walk stops when it reaches a vertex already marked checked, or when two or fewer
            // vertices remain (Next equals Prev). Each removal clears Checked on the surviving
            // neighbour, so that vertex is tested again against its new neighbours.
            while (nodes[current].Checked == 0 && nodes[current].Next != nodes[current].Prev) {
                int previous = nodes[current].Prev;
                int next = nodes[current].Next;

                // Current duplicates its predecessor, so current is dropped and the walk resumes
                // at the predecessor.
                if (PointsAreClose(nodes[current].Point, nodes[previous].Point, thresholdSq)) {
                    current = RemoveLegacyPolygonPoint(nodes, current);
                    count--;
                    continue;
                }

                // Predecessor and successor coincide, so current is the tip of a spike that
                // doubles back and both current and next are removed; removing next first keeps
                // current's links valid for the second removal.
                if (PointsAreClose(nodes[previous].Point, nodes[next].Point, thresholdSq)) {
                    RemoveLegacyPolygonPoint(nodes, next);
                    current = RemoveLegacyPolygonPoint(nodes, current);
                    count -= 2;
                    continue;
                }

                // A vertex lying almost on the line through its neighbours adds no shape and is
                // removed.
                if (IsNearlyCollinear(nodes[previous].Point, nodes[current].Point, nodes[next].Point, thresholdSq)) {
                    current = RemoveLegacyPolygonPoint(nodes, current);
                    count--;
                } else {
                    // The vertex passed all three tests and is kept, unless a later removal next
                    // to it clears the mark.
                    nodes[current].Checked = 1;
                    current = nodes[current].Next;
                }
            }

            // After the loop, current is a surviving vertex, so following count links collects
            // each remaining vertex exactly once.
            var result = new List<ScaledPoint2>(Math.Max(0, count));
            for (int index = 0; index < count; index++) {
                result.Add(nodes[current].Point);
                current = nodes[current].Next;
            }

            // A two-point remnant shorter than distanceUM, compared as squared scaled distances,
            // is dropped.
            if (result.Count is 2 && DistanceSquared(result[0], result[1]) < (long)distanceUM * distanceUM) {
                result.Clear();
            }

            // Unless preserveSmallArea is set, polygons that IsSmallArea judges small are dropped.
            if (!preserveSmallArea && result.Count > 2 &&
                IsSmallArea(result, perimeterThresholdUM, areaThresholdUM2)) {
                result.Clear();
            }

            // A lone remaining point cannot form a path and is dropped.
            if (result.Count is 1) {
                result.Clear();
            }

            return new PathD(result.Select(FromScaledPoint), PathKind.Closed);
        }

        /// <summary>
        /// Unlinks the vertex and returns its predecessor, where the caller resumes; the
        /// predecessor's Checked is reset because its neighbour changed, and the removed node's own
        /// links are left untouched.
        /// </summary>
        private static int RemoveLegacyPolygonPoint(Vertex2[] nodes, int index) {
            int previous = nodes[index].Prev;
            nodes[previous].Next = nodes[index].Next;
            nodes[previous].Checked = 0;
            nodes[nodes[index].Next].Prev = previous;
            return previous;
        }

        private static bool PointsAreClose(ScaledPoint2 a, ScaledPoint2 b, double thresholdSq) {
            return DistanceSquared(a, b) <= thresholdSq;
        }

        /// <summary>
        /// Squared Euclidean distance in scaled integer units.
        /// </summary>
        private static long DistanceSquared(ScaledPoint2 a, ScaledPoint2 b) {
            long dx = a.X - b.X;
            long dy = a.Y - b.Y;
            return dx * dx + dy * dy;
        }

        /// <summary>
        /// Returns the squared perpendicular distance to the infinite line through the two ends,
        /// not to the segment itself. For point (5,1) and ends (0,0) and (10,0): a = 0, b = 10, c =
        /// 10, denominator 100, result 1. Coinciding ends give 0, so such a triple counts as
        /// collinear.
        /// </summary>
        private static double PointToSegmentDistance(ScaledPoint2 point, ScaledPoint2 segmentStart, ScaledPoint2 segmentEnd) {
            double a = segmentStart.Y - segmentEnd.Y;
            double b = segmentEnd.X - segmentStart.X;
            double c = a * point.X + b * point.Y - (a * segmentStart.X + b * segmentStart.Y);
            double denominator = a * a + b * b;
            if (denominator == 0) {
                return 0.0;
            }

            return c * c / denominator;
        }

        /// <summary>
        /// Picks the dominant axis of a to b, finds which of the three points lies between the
        /// other two along it, and measures that point against the line through the outer two. For
        /// a=(0,0), b=(5,1), c=(10,0), X dominates, a is not between, b is, so
        /// PointToSegmentDistance(b, a, c) = 1 is compared with thresholdSq.
        /// </summary>
        private static bool IsNearlyCollinear(ScaledPoint2 a, ScaledPoint2 b, ScaledPoint2 c, double thresholdSq) {
            if (Math.Abs(a.X - b.X) > Math.Abs(a.Y - b.Y)) {
                // True when a lies between b and c along X in either order; some ties also match.
                if ((a.X > b.X) == (a.X < c.X)) {
                    return PointToSegmentDistance(a, b, c) < thresholdSq;
                }

                if ((b.X > a.X) == (b.X < c.X)) {
                    return PointToSegmentDistance(b, a, c) < thresholdSq;
                }

                // Neither a nor b lies between the others, so c is treated as the middle point.
                return PointToSegmentDistance(c, a, b) < thresholdSq;
            }

            // The same selection along Y, used when a to b is mostly vertical or exactly diagonal.
            if ((a.Y > b.Y) == (a.Y < c.Y)) {
                return PointToSegmentDistance(a, b, c) < thresholdSq;
            }

            if ((b.Y > a.Y) == (b.Y < c.Y)) {
                return PointToSegmentDistance(b, a, c) < thresholdSq;
            }

            return PointToSegmentDistance(c, a, b) < thresholdSq;
        }

        /// <summary>
        /// Sums squared edge lengths and returns false once the sum passes perimeterThresholdUM
        /// squared; only then is the area computed. For a square of side 1000, the squared edges
        /// sum to 4,000,000, under 8000² = 64,000,000, and the area comes to 1,000,000, which
        /// exceeds 150,000, so the square is not small.
        /// </summary>
        private static bool IsSmallArea(IReadOnlyList<ScaledPoint2> points, int perimeterThresholdUM, int areaThresholdUM2) {
            long perimeterThresholdSq = (long)perimeterThresholdUM * perimeterThresholdUM;
            long perimeterSquared = 0;
            for (int index = 0; index < points.Count; index++) {
                perimeterSquared += DistanceSquared(points[index], points[(index + 1) % points.Count]);
                if (perimeterSquared > perimeterThresholdSq) {
                    return false;
                }
            }

            long area = 0;
            for (int index = 0; index < points.Count; index++) {
                ScaledPoint2 current = points[index];
                ScaledPoint2 next = points[(index + 1) % points.Count];
                // Trapezoid (shoelace) form in long arithmetic, with each term halved by integer
                // division, so the sign depends on orientation and is discarded below.
                area += (current.Y + next.Y) * (next.X - current.X) / 2;
            }

            return Math.Abs(area) <= areaThresholdUM2;
        }

        /// <summary>
        /// Each enum mapper throws ArgumentOutOfRangeException for a value it does not list, so an
        /// undefined cast value fails before the library sees it.
        /// </summary>
        private static Clipper2Lib.ClipType ToNative(TreeClipOperation operation) => operation switch {
            TreeClipOperation.Intersection => Clipper2Lib.ClipType.Intersection,
            TreeClipOperation.Union => Clipper2Lib.ClipType.Union,
            TreeClipOperation.Difference => Clipper2Lib.ClipType.Difference,
            TreeClipOperation.Xor => Clipper2Lib.ClipType.Xor,
            _ => throw new ArgumentOutOfRangeException(nameof(operation)),
        };

        private static Clipper2Lib.FillRule ToNative(TreeFillRule fillRule) => fillRule switch {
            TreeFillRule.NonZero => Clipper2Lib.FillRule.NonZero,
            TreeFillRule.EvenOdd => Clipper2Lib.FillRule.EvenOdd,
            _ => throw new ArgumentOutOfRangeException(nameof(fillRule)),
        };

        /// <summary>
        /// Same mapping for the Z-carrying library's own enum types, which are separate from
        /// Clipper2Lib's.
        /// </summary>
        private static Clipper2ZLib.ClipType ToNativeZ(TreeClipOperation operation) => operation switch {
            TreeClipOperation.Intersection => Clipper2ZLib.ClipType.Intersection,
            TreeClipOperation.Union => Clipper2ZLib.ClipType.Union,
            TreeClipOperation.Difference => Clipper2ZLib.ClipType.Difference,
            TreeClipOperation.Xor => Clipper2ZLib.ClipType.Xor,
            _ => throw new ArgumentOutOfRangeException(nameof(operation)),
        };

        private static Clipper2ZLib.FillRule ToNativeZ(TreeFillRule fillRule) => fillRule switch {
            TreeFillRule.NonZero => Clipper2ZLib.FillRule.NonZero,
            TreeFillRule.EvenOdd => Clipper2ZLib.FillRule.EvenOdd,
            _ => throw new ArgumentOutOfRangeException(nameof(fillRule)),
        };

        private static Clipper2Lib.JoinType ToNative(TreeJoinType joinType) => joinType switch {
            TreeJoinType.Square => Clipper2Lib.JoinType.Square,
            TreeJoinType.Round => Clipper2Lib.JoinType.Round,
            TreeJoinType.Miter => Clipper2Lib.JoinType.Miter,
            _ => throw new ArgumentOutOfRangeException(nameof(joinType)),
        };

        /// <summary>
        /// Checks only that the collection is non-null and marked Closed; the points are not
        /// examined.
        /// </summary>
        private static void EnsureClosed(PathsD paths, string argumentName) {
            ArgumentNullException.ThrowIfNull(paths, argumentName);
            if (paths.Kind is not PathKind.Closed) {
                throw new ArgumentException("Boolean operations require a closed PathsD.", argumentName);
            }
        }

        /// <summary>
        /// Checks every point of every path for finite X and Y through the PathD overload of
        /// EnsureClosed; Z is not checked.
        /// </summary>
        private static void EnsureFinite(PathsD paths, string argumentName) {
            foreach (PathD path in paths) {
                EnsureClosed(path, argumentName);
            }
        }

        private static void EnsureClosed(PathD path, string argumentName) {
            foreach (PointD point in path) {
                if (!double.IsFinite(point.X) || !double.IsFinite(point.Y)) {
                    throw new ArgumentOutOfRangeException(argumentName, "Closed polygons require finite X/Y coordinates.");
                }
            }
        }

        /// <summary>
        /// Allows 0 to 18 decimal places; 10^18 is the largest power of ten below long.MaxValue.
        /// </summary>
        private static void ValidatePrecision(int precision) {
            if (precision is < 0 or > 18) {
                throw new ArgumentOutOfRangeException(nameof(precision));
            }
        }

        /// <summary>
        /// Each clip path is scaled once and stored in its own reusable container together with its
        /// integer bounding box, so ClipGroup can add only the paths near a subject without
        /// rescaling anything.
        /// </summary>
        internal sealed class PathGroup {
            internal PathGroup(Clipper2Lib.PathsD paths, int precision) {
                Precision = precision;
                IsEmpty = paths.Count == 0;
                Clipper2Lib.Paths64 scaledPaths = Clipper2Lib.Clipper.ScalePaths64(paths, Math.Pow(10.0, precision));
                Items = new List<BoundedPath>(scaledPaths.Count);
                foreach (Clipper2Lib.Path64 path in scaledPaths) {
                    var data = new Clipper2Lib.ReuseableDataContainer64();
                    var singlePath = new Clipper2Lib.Paths64();
                    singlePath.Add(path);
                    // Registered as clip geometry, with false marking the path as closed rather
                    // than open.
                    data.AddPaths(singlePath, Clipper2Lib.PathType.Clip, false);
                    Items.Add(new BoundedPath(Clipper2Lib.Clipper.GetBounds(path), data));
                }
            }

            internal int Precision { get; }

            internal bool IsEmpty { get; }

            internal List<BoundedPath> Items { get; }
        }

        internal sealed record BoundedPath(
            Clipper2Lib.Rect64 Bounds,
            Clipper2Lib.ReuseableDataContainer64 Data);

        /// <summary>
        /// Re-exposes the base class's AddReuseableData through a hiding member, so ClipGroup can
        /// feed prepared clip data to a ClipperD.
        /// </summary>
        internal sealed class PrecisionClipper : Clipper2Lib.ClipperD {
            internal PrecisionClipper(int precision) : base(precision) {
            }

            internal new void AddReuseableData(Clipper2Lib.ReuseableDataContainer64 data) => base.AddReuseableData(data);
        }

        /// <summary>
        /// Integer X/Y give the cleaner exact comparisons, while Z is carried alongside untouched.
        /// </summary>
        internal readonly struct ScaledPoint2 {
            public ScaledPoint2(long x, long y, double z) {
                X = x;
                Y = y;
                Z = z;
            }

            public long X { get; }

            public long Y { get; }

            public double Z { get; }
        }

        /// <summary>
        /// Prev and Next are indexes into the node array; Checked is 1 once the vertex has passed
        /// all tests since its neighbours last changed, and 0 otherwise.
        /// </summary>
        internal sealed class Vertex2 {
            public ScaledPoint2 Point;
            public int Prev;
            public int Next;
            public int Checked;
        }
    }
}
