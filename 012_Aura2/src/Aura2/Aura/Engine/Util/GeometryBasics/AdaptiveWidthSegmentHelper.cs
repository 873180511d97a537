/*
 * Turns an island, given as one or more closed contours of scaled integer points, into segments
 * whose flow multiplier follows the local width of the shape. Generate finds the island's
 * principal axis from the spread of its points, cuts the island with evenly spaced slices across
 * that axis, and links the intervals of neighbouring slices into strands. GenerateAlongCenterline
 * instead measures the width perpendicular to a given polyline, and GenerateFromWidthSpans takes
 * widths that are already known. Each path validates its options first and ends in EmitSpan, which
 * splits every span into parts by width change and by length. Contours are read with the even-odd
 * rule, so nested contours act as holes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics {
    public static partial class AdaptiveWidthSegmentHelper {
        /// <summary>
        /// Tolerance for treating a length, projected span, denominator or interval width as zero;
        /// it is in the same units as the point coordinates.
        /// </summary>
        private const double Epsilon = 1e-9;

        /// <summary>
        /// Slices the island along its principal axis and emits every strand of at least two
        /// samples. Returns an empty list when the points have no extent along that axis. Throws
        /// when the island is null or has no contour of three or more points.
        /// </summary>
        public static List<Segment> Generate(List<List<ScaledPoint>> island, AdaptiveWidthSegmentOptions options = null) {
            var validatedOptions = options ?? new AdaptiveWidthSegmentOptions();
            validatedOptions.ValidateOptions();
            ValidateIsland(island);

            // ComputeMoments needs at least one point. ValidateIsland has just guaranteed that, so
            // the averages cannot run on an empty sequence.
            PointMoments bounds = ComputeMoments(island);
            List<List<WidthSample>> contours = BuildContours(island, bounds, validatedOptions);
            List<Segment> segments = new List<Segment>();

            foreach (List<WidthSample> contour in contours) {
                EmitSegments(contour, validatedOptions, segments);
            }

            return segments;
        }

        /// <summary>
        /// Walks the centerline and measures the island's width at each point along the left-hand
        /// normal of the local tangent. Runs of consecutive usable points become strands. A point
        /// whose tangent has zero length, that lies outside the island, or whose width is out of
        /// range ends the current strand. A centerline with fewer than two points yields no
        /// segments.
        /// </summary>
        public static List<Segment> GenerateAlongCenterline(List<List<ScaledPoint>> island, IReadOnlyList<ScaledPoint> centerline, AdaptiveWidthSegmentOptions options = null) {
            var validatedOptions = options ?? new AdaptiveWidthSegmentOptions();
            validatedOptions.ValidateOptions();
            ValidateIsland(island);

            if (centerline == null) {
                throw new ArgumentNullException(nameof(centerline));
            }

            if (centerline.Count < 2) {
                return new List<Segment>();
            }

            List<Segment> segments = new List<Segment>();
            List<WidthSample> current = new List<WidthSample>();
            for (int i = 0; i < centerline.Count; i++) {
                // GetTangent reads the neighbours of i, which is why fewer than two points
                // returned early above.
                var prev = GetTangent(centerline, i);
                double length = System.Math.Sqrt(prev.DeltaX * prev.DeltaX + prev.DeltaY * prev.DeltaY);

                // Coincident neighbours give no direction, so no normal can be formed. The point
                // breaks the strand rather than being skipped silently.
                switch (length <= Epsilon) {
                    case true:
                        FlushSamples(current, validatedOptions, segments);
                        continue;
                    case false:
                        break;
                }

                // Rotating the unit tangent (dx, dy) by 90° gives (-dy, dx). For example, tangent
                // (3, 4) with length 5 gives normal (-0.8, 0.6). The normal must be unit length,
                // so that ray parameters equal distances.
                double normalX = -prev.DeltaY / length;
                double normalY = prev.DeltaX / length;
                if (!IsInsideIsland(island, centerline[i])) {
                    FlushSamples(current, validatedOptions, segments);
                    continue;
                }

                // Boundaries on both sides of the point are used, so the result is the full width
                // across the island, not a half-width.
                double extrusion = MeasureWidthAlongRay(island, centerline[i], normalX, normalY);
                switch (IsWidthInRange(extrusion, validatedOptions)) {
                    case false:
                        FlushSamples(current, validatedOptions, segments);
                        continue;
                    case true:
                        break;
                }

                ScaledPoint anchor = new ScaledPoint(centerline[i]);
                current.Add(new WidthSample(anchor, extrusion));
            }

            // Emits the strand still open when the centerline ends.
            FlushSamples(current, validatedOptions, segments);
            return segments;
        }

        /// <summary>
        /// Emits each span on its own, with its start and end widths and the extra correction added
        /// to every part's multiplier. Options are validated even when spans is null or empty;
        /// either case returns an empty list.
        /// </summary>
        public static List<Segment> GenerateFromWidthSpans(IReadOnlyList<AdaptiveWidthSpan> spans, AdaptiveWidthSegmentOptions options = null, double additionalExtrusionCorrection = 0.0) {
            switch (options == null) {
                case false:
                    break;
                case true:
                    options = new AdaptiveWidthSegmentOptions();
                    break;
            }
            options.ValidateOptions();

            List<Segment> segments = new List<Segment>();
            switch (spans != null) {
                case false:
                    return segments;
                case true:
                    switch (spans.Count == 0) {
                        case true:
                            return segments;
                        case false:
                            break;
                    }
                    break;
            }

            foreach (AdaptiveWidthSpan span in spans) {
                EmitSpan(span.StartPoint, span.EndPoint, span.StartWidthUM, span.EndWidthUM, options, segments, additionalExtrusionCorrection);
            }
            return segments;
        }

        /// <summary>
        /// A strand needs two samples to form a span, so a lone sample is discarded. The list is
        /// always cleared, so the next strand starts empty.
        /// </summary>
        private static void FlushSamples(List<WidthSample> samples, AdaptiveWidthSegmentOptions options, List<Segment> segments) {
            switch (samples.Count >= 2) {
                case true:
                    EmitSegments(samples, options, segments);
                    break;
                case false:
                    break;
            }
            samples.Clear();
        }

        /// <summary>
        /// Accepts the island if at least one contour is non-null with three or more points. Other
        /// contours may still be null or short; later steps skip them in crossing tests.
        /// </summary>
        private static void ValidateIsland(List<List<ScaledPoint>> island) {
            switch (island == null) {
                case true:
                    throw new ArgumentNullException(nameof(island));
                case false:
                    break;
            }
            switch (island.Count == 0) {
                case true:
                    break;
                case false:
                    // All returns true for an empty sequence, but the empty case has already been
                    // routed to the throw above.
                    switch (island.All(i => i == null || i.Count < 3)) {
                        case false:
                            return;
                        case true:
                            break;
                    }
                    break;
            }
            throw new ArgumentException("Island is empty or contains contours with fewer than 3 points.", nameof(island));
        }

        /// <summary>
        /// Finds the centroid and the orientation of the principal axis from the second central
        /// moments. The angle 0.5·atan2(2Σxy, Σxx−Σyy) gives the direction of greatest spread.
        /// Points of short, non-null contours are included here.
        /// </summary>
        private static PointMoments ComputeMoments(List<List<ScaledPoint>> island) {
            var points = island.Where(i => i != null).SelectMany(i => i).ToList();
            double averageX = points.Average(i => i.X);
            double averageY = points.Average(i => i.Y);

            double xx = 0.0, xy = 0.0, yy = 0.0;
            foreach (ScaledPoint point in points) {
                double dx = point.X - averageX;
                double dy = point.Y - averageY;
                xx += dx * dx;
                xy += dx * dy;
                yy += dy * dy;
            }

            double angle = 0.5 * System.Math.Atan2(2.0 * xy, xx - yy);
            double cos = System.Math.Cos(angle);
            double sin = System.Math.Sin(angle);

            // The axis along the spread is (cos, sin), and the axis across it is that vector
            // turned 90°, (-sin, cos).
            return new PointMoments(averageX, averageY, cos, sin, -sin, cos);
        }

        /// <summary>
        /// Cuts the island at slice positions along the principal axis and joins the in-range
        /// crossing intervals of successive slices into strands. Each interval is matched greedily
        /// to the nearest unmatched strand from the previous slice. A strand stops when no interval
        /// continues it and is kept only if it holds two or more samples.
        /// </summary>
        private static List<List<WidthSample>> BuildContours(List<List<ScaledPoint>> island, PointMoments moments, AdaptiveWidthSegmentOptions options) {
            var points = island.Where(i => i != null).SelectMany(i => i).ToList();
            List<double> xs = points.Select(i => moments.ProjectAlong(i)).ToList();
            double minX = xs.Min();
            double maxX = xs.Max();
            double span = maxX - minX;

            switch (span <= Epsilon) {
                case true:
                    return new List<List<WidthSample>>();
                case false:
                    break;
            }

            // At least two slices are always taken, so even a shape narrower than SamplingStepUM
            // can produce a two-sample strand. For example, span 10 with spacing 3 gives
            // ceil(3.33) = 4 slices with step 2.5.
            int sliceCount = System.Math.Max(2, (int)System.Math.Ceiling(span / options.SamplingStepUM));
            double step = span / sliceCount;

            List<List<WidthSample>> completed = new List<List<WidthSample>>();
            List<List<WidthSample>> active = new List<List<WidthSample>>();

            for (int i = 0; i < sliceCount; i++) {
                // Slices sit at the middle of each step, never on minX or maxX. At the extremes
                // the half-open crossing test could miss an edge or find none.
                double sliceX = minX + (i + 0.5) * step;
                // Sorting by center makes the greedy matching run from one side of the axis to the
                // other. An interval earlier in that order can claim a strand that a later one is
                // closer to.
                List<CrossingInterval> intersections = FindCrossings(island, moments, sliceX).Where(j => IsWidthInRange(j.Width, options)).OrderBy(j => j.Center).ToList();
                // Marks strands already claimed in this slice, so two intervals never extend the
                // same strand.
                bool[] assigned = new bool[active.Count];
                List<List<WidthSample>> next = new List<List<WidthSample>>();

                foreach (CrossingInterval intersection in intersections) {
                    int bestIndex = -1;
                    double bestDistance = double.MaxValue;

                    for (int j = 0; j < active.Count; j++) {
                        switch (assigned[j]) {
                            case false:
                                WidthSample last = active[j][active[j].Count - 1];
                                double previousY = moments.ProjectAcross(last.Point);
                                double distance = System.Math.Abs(intersection.Center - previousY);
                                // When MaximumTrackJumpUM is not positive, the allowed jump is the
                                // larger of the two widths. For example, widths 0.4 and 0.6 allow
                                // an offset across the axis of up to 0.6.
                                double threshold = options.MaximumTrackJumpUM > 0
                                    ? options.MaximumTrackJumpUM
                                    : System.Math.Max(intersection.Width, last.Width);

                                // The strict comparison keeps the first of equally distant
                                // strands, the one with the lower index.
                                switch (distance <= threshold && distance < bestDistance) {
                                    case true:
                                        bestIndex = j;
                                        bestDistance = distance;
                                        break;
                                }
                                break;
                        }
                    }

                    List<WidthSample> contour;
                    switch (bestIndex >= 0) {
                        case true:
                            assigned[bestIndex] = true;
                            contour = active[bestIndex];
                            break;
                        // An interval with no strand in reach starts a new one.
                        default:
                            contour = new List<WidthSample>();
                            break;
                    }
                    // The sample goes back to plane coordinates at this slice. Every sample takes
                    // the Z of the first point of the island's first non-empty contour.
                    contour.Add(new WidthSample(moments.Unproject(sliceX, intersection.Center, GetLayerZ(island)), intersection.Width));
                    next.Add(contour);
                }

                // Strands not continued in this slice are finished. Those with a single sample are
                // dropped, since they cannot form a span.
                for (int j = 0; j < active.Count; j++) {
                    switch (assigned[j]) {
                        case false:
                            switch (active[j].Count >= 2) {
                                case true:
                                    completed.Add(active[j]);
                                    break;
                            }
                            break;
                    }
                }
                active = next;
            }

            // Strands still open after the last slice are finished the same way.
            completed.AddRange(active.Where(i => i.Count >= 2));
            return completed;
        }

        /// <summary>
        /// Intersects every edge with the slice line at along and pairs the sorted crossing
        /// positions into inside intervals. Pairs are (0,1), (2,3) and so on. For example, a square
        /// with a square hole might give 0, 2, 8, 10, which yields intervals centred at 1 and at 9,
        /// each 2 wide. With an odd count, the last crossing has no partner and is ignored.
        /// </summary>
        private static List<CrossingInterval> FindCrossings(List<List<ScaledPoint>> island, PointMoments moments, double along) {
            List<double> yValues = new List<double>();
            foreach (List<ScaledPoint> contour in island) {
                switch (contour != null && contour.Count >= 3) {
                    case true:
                        for (int i = 0; i < contour.Count; i++) {
                            ScaledPoint first = contour[i];
                            ScaledPoint second = contour[(i + 1) % contour.Count];
                            double firstU = moments.ProjectAlong(first);
                            double secondU = moments.ProjectAlong(second);
                            // The half-open test takes an edge's lower end and excludes its upper
                            // end. A vertex lying on the slice is therefore counted once by the
                            // two edges that meet there.
                            bool crosses = (firstU <= along && along < secondU) || (secondU <= along && along < firstU);

                            switch (crosses && !(System.Math.Abs(secondU - firstU) <= Epsilon)) {
                                case true: {
                                    // t is the fraction along the edge where it reaches the slice.
                                    // It lies in [0, 1) because of the crossing test.
                                    double t = (along - firstU) / (secondU - firstU);
                                    double firstV = moments.ProjectAcross(first);
                                    double secondV = moments.ProjectAcross(second);
                                    yValues.Add(firstV + t * (secondV - firstV));
                                    break;
                                }
                            }
                        }
                        break;
                }
            }

            yValues.Sort();
            // Equal crossings are kept: the half-open test above already counts a vertex the slice
            // passes through once, and a vertex whose two edges lie on the same side of the slice
            // gives two crossings, which keeps the in/out pairing below aligned.

            List<CrossingInterval> ranges = new List<CrossingInterval>();
            for (int i = 0; i + 1 < yValues.Count; i += 2) {
                double start = yValues[i];
                double end = yValues[i + 1];
                // Pairs that are effectively zero wide are dropped.
                switch (end - start > Epsilon) {
                    case true:
                        ranges.Add(new CrossingInterval((start + end) / 2.0, end - start));
                        break;
                }
            }
            return ranges;
        }

        /// <summary>
        /// Casts a line through origin along a unit direction and returns the distance between the
        /// nearest boundary behind or at the origin and the nearest boundary ahead of it. For
        /// example, hits at -3, -1, 2 and 5 give inner -1, outer 2 and width 3.
        /// </summary>
        private static double MeasureWidthAlongRay(List<List<ScaledPoint>> island, ScaledPoint origin, double directionX, double directionY) {
            List<double> parameters = new List<double>();
            foreach (List<ScaledPoint> contour in island) {
                switch (contour != null && contour.Count >= 3) {
                    case true:
                        for (int i = 0; i < contour.Count; i++) {
                            ScaledPoint first = contour[i];
                            ScaledPoint second = contour[(i + 1) % contour.Count];

                            double edgeX = (double)second.X - first.X;
                            double edgeY = (double)second.Y - first.Y;
                            // A zero cross product means the edge is parallel to the line, so it
                            // has no single hit.
                            double denominator = Cross(directionX, directionY, edgeX, edgeY);

                            switch (System.Math.Abs(denominator) <= Epsilon) {
                                case true:
                                    continue;
                                case false:
                                    break;
                            }

                            double originX = (double)first.X - origin.X;
                            double originY = (double)first.Y - origin.Y;
                            // Solving origin + s·direction = first + t·edge gives s =
                            // cross(first−origin, edge) / cross(direction, edge). The value stored
                            // as edgeParameter is that s, the signed distance along the direction.
                            double edgeParameter = Cross(originX, originY, edgeX, edgeY) / denominator;
                            // The value stored as rayParameter is t = cross(first−origin,
                            // direction) / cross(direction, edge), the position along the edge. It
                            // is kept for the range test below.
                            double rayParameter = Cross(originX, originY, directionX, directionY) / denominator;

                            // The hit is kept when the position along the edge is within [0, 1),
                            // widened by 1e-6 on each side. A hit at a shared vertex may therefore
                            // be reported by both edges.
                            switch (!(rayParameter < -0.000001 || rayParameter >= 1.000001)) {
                                case true:
                                    parameters.Add(edgeParameter);
                                    break;
                            }
                        }
                        break;
                }
            }

            parameters.Sort();
            // Hits closer together than 0.5 merge into one, removing the duplicate reported at a
            // shared vertex.
            parameters = Deduplicate(parameters, 0.5);

            double? inner = null;
            double? outer = null;
            // The parameters are sorted, so inner ends as the largest value ≤ 0 and outer as the
            // smallest value > 0. A boundary exactly at the origin counts as inner.
            foreach (double parameter in parameters) {
                switch (parameter <= 0.0) {
                    case true:
                        inner = parameter;
                        break;
                    case false when outer == null:
                        outer = parameter;
                        break;
                }
            }

            // If the ray finds no boundary on one side, the width is 0. That falls below any
            // positive MinimumWidthUM, so the caller ends the current strand there.
            switch (inner == null || outer == null) {
                case true:
                    return 0.0;
                default:
                    return outer.Value - inner.Value;
            }
        }

        /// <summary>
        /// Even-odd point-in-polygon test across all contours, so a point inside a hole toggles
        /// back to outside. A point lying on any edge counts as inside at once.
        /// </summary>
        private static bool IsInsideIsland(List<List<ScaledPoint>> island, ScaledPoint point) {
            bool inside = false;
            foreach (List<ScaledPoint> contour in island) {
                switch (contour == null || contour.Count < 3) {
                    case false:
                        for (int i = 0; i < contour.Count; i++) {
                            ScaledPoint first = contour[i];
                            ScaledPoint second = contour[(i + 1) % contour.Count];
                            switch (IsOnSegment(point, first, second)) {
                                case true:
                                    return true;
                            }

                            // Only edges that straddle the horizontal line through the point are
                            // tested. Horizontal edges never pass, so the division below never has
                            // a zero denominator.
                            switch (first.Y > point.Y == second.Y > point.Y) {
                                case false: {
                                    double intersectionX = first.X + ((double)point.Y - first.Y) * ((double)second.X - first.X) / ((double)second.Y - first.Y);
                                    // Counts crossings of a ray running toward +X from the point.
                                    // Each crossing flips the inside state.
                                    switch (point.X < intersectionX) {
                                        case true:
                                            inside = !inside;
                                            break;
                                    }
                                    break;
                                }
                            }
                        }
                        break;
                }
            }
            return inside;
        }

        /// <summary>
        /// Accepts the point when it is nearly collinear with the edge and inside the edge's
        /// bounding box, with inclusive bounds. The cross product equals edge length times the
        /// distance from the line. The fixed 0.5 limit therefore allows a smaller offset on longer
        /// edges.
        /// </summary>
        private static bool IsOnSegment(ScaledPoint point, ScaledPoint start, ScaledPoint end) {
            double cross = Cross((double)end.X - start.X, (double)end.Y - start.Y, (double)point.X - start.X, (double)point.Y - start.Y);
            switch (System.Math.Abs(cross) > 0.5) {
                case true:
                    return false;
            }

            switch (point.X >= System.Math.Min(start.X, end.X)) {
                case true:
                    break;
                default:
                    return false;
            }

            switch (point.X <= System.Math.Max(start.X, end.X)) {
                case true:
                    break;
                default:
                    return false;
            }

            switch (point.Y < System.Math.Min(start.Y, end.Y)) {
                case true:
                    return false;
                case false:
                    break;
            }

            return point.Y <= System.Math.Max(start.Y, end.Y);
        }

        /// <summary>
        /// Uses a one-sided difference at either end of the polyline and a central difference,
        /// index−1 to index+1, between them. The polyline must have at least two points. The vector
        /// is not normalized.
        /// </summary>
        private static Vector2D GetTangent(IReadOnlyList<ScaledPoint> points, int index) {
            ScaledPoint first;
            ScaledPoint second;
            switch (index == 0) {
                case true:
                    first = points[0];
                    second = points[1];
                    break;
                default:
                    switch (index == points.Count - 1) {
                        case true:
                            first = points[index - 1];
                            second = points[index];
                            break;
                        default:
                            first = points[index - 1];
                            second = points[index + 1];
                            break;
                    }
                    break;
            }
            return new Vector2D(second.X - first.X, second.Y - first.Y);
        }

        /// <summary>
        /// Emits one span for each pair of consecutive samples, with no extra correction. A list
        /// with fewer than two samples emits nothing.
        /// </summary>
        private static void EmitSegments(IReadOnlyList<WidthSample> samples, AdaptiveWidthSegmentOptions options, List<Segment> segments) {
            WidthSample previous = default;
            bool hasPrevious = false;
            for (int i = 0; i < samples.Count; i++) {
                WidthSample current = samples[i];
                switch (hasPrevious) {
                    case true:
                        EmitSpan(previous.Point, current.Point, previous.Width, current.Width, options, segments, 0.0);
                        break;
                }
                previous = samples[i];
                hasPrevious = true;
            }
        }

        /// <summary>
        /// Splits the span from from to to into equal parts, with the width interpolated linearly.
        /// Each part becomes a segment with its own flow multiplier. A span whose Length is zero is
        /// skipped.
        /// </summary>
        private static void EmitSpan(ScaledPoint from, ScaledPoint to, double startWidth, double endWidth, AdaptiveWidthSegmentOptions options, List<Segment> segments, double extrusionCorrection) {
            Segment first = new Segment(from, to);
            switch (first.Length == 0) {
                case true:
                    return;
                case false:
                    break;
            }
            // The number of parts is the larger of the count needed to keep each width change
            // within WidthTransitionToleranceUM and the count needed to keep each part within MaximumSegmentLengthUM. For
            // example, widths 0.4→1.0 with WidthTransitionToleranceUM 0.2 give 3 parts.
            double width = System.Math.Abs(endWidth - startWidth);
            int widthSegments = System.Math.Max(1, (int)System.Math.Ceiling(width / options.WidthTransitionToleranceUM));
            // With MaximumSegmentLengthUM positive, a span of length 10 and a limit of 3 need
            // ceil(3.33) = 4 parts. A limit of zero or less imposes no length split.
            int spacingSegments = options.MaximumSegmentLengthUM > 0 ? System.Math.Max(1, (int)System.Math.Ceiling((double)first.Length / (double)options.MaximumSegmentLengthUM)) : 1;
            int parts = System.Math.Max(widthSegments, spacingSegments);

            for (int index = 0; index < parts; index++) {
                // For 3 parts the fractions are 0, 1/3, 2/3 and 1. Neighbouring parts share end
                // points, so the split leaves no gaps before filtering.
                double startFraction = (double)index / parts;
                double endFraction = (double)(index + 1) / parts;
                ScaledPoint start = InterpolatePoint(from, to, startFraction);
                ScaledPoint end = InterpolatePoint(from, to, endFraction);

                double startExtrusion = Interpolate(startWidth, endWidth, startFraction);
                double endExtrusion = Interpolate(startWidth, endWidth, endFraction);
                // Each part uses the mean of the widths at its two ends. It is divided by
                // NominalWidthUM to get a flow multiplier, and the correction is then added.
                double extrusion = (startExtrusion + endExtrusion) * 0.5;

                // Continuing the 0.4→1.0 example, the widths at the ends of the parts are 0.4,
                // 0.6, 0.8 and 1.0. The means are 0.5, 0.7 and 0.9, which with a NominalWidthUM of
                // 0.5 give multipliers 1.0, 1.4 and 1.8. The layer height is passed divided by
                // 1000.
                Segment generated = new Segment(start, end, extrusion / options.NominalWidthUM + extrusionCorrection, options.LayerHeightUM / 1000d, options.Speed, null, SegmentOverhangLevel.None);
                // Parts shorter than MinimumSegmentLengthUM are dropped, which leaves gaps instead of
                // shifting their length onto neighbouring parts.
                switch (generated.Length >= options.MinimumSegmentLengthUM) {
                    case true:
                        segments.Add(generated);
                        break;
                }
            }
        }

        /// <summary>
        /// Both bounds are inclusive, so a width equal to MinimumWidthUM or MaximumWidthUM passes.
        /// </summary>
        private static bool IsWidthInRange(double width, AdaptiveWidthSegmentOptions options) {
            switch (width >= options.MinimumWidthUM) {
                case true:
                    // A MaximumWidthUM of zero or less means there is no upper bound.
                    switch (options.MaximumWidthUM > 0.0) {
                        case true:
                            return width <= options.MaximumWidthUM;
                        default:
                            return true;
                    }
                default:
                    return false;
            }
        }

        private static ScaledPoint InterpolatePoint(ScaledPoint from, ScaledPoint to, double fraction) {
            // X, Y and Z are each interpolated and rounded to the nearest integer coordinate. Z is
            // set after construction, replacing the 0 passed to the constructor.
            return new ScaledPoint((long)System.Math.Round(from.X + (to.X - from.X) * fraction), (long)System.Math.Round(from.Y + (to.Y - from.Y) * fraction), 0L) {
                Z = (long)System.Math.Round(from.Z + (to.Z - from.Z) * fraction)
            };
        }

        private static double Interpolate(double from, double to, double fraction) {
            return from + (to - from) * fraction;
        }

        /// <summary>
        /// The Z component of the 2D cross product. Its sign tells which side of a the vector b
        /// lies on, and zero means they are parallel.
        /// </summary>
        private static double Cross(double ax, double ay, double bx, double by) {
            return ax * by - ay * bx;
        }

        /// <summary>
        /// Expects ascending input. Each value is compared with the last kept value, not the last
        /// input. For example, 0, 0.4 and 0.8 with tolerance 0.5 keep 0 and 0.8.
        /// </summary>
        private static List<double> Deduplicate(List<double> values, double tolerance) {
            switch (values.Count >= 2) {
                case false:
                    return values;
                case true:
                    break;
            }

            List<double> result = new List<double> { values[0] };
            for (int i = 1; i < values.Count; i++) {
                switch (System.Math.Abs(values[i] - result[result.Count - 1]) > tolerance) {
                    case true:
                        result.Add(values[i]);
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the Z of the first point of the first non-null, non-empty contour, including
        /// contours too short for crossing tests. Returns 0 when there is none.
        /// </summary>
        private static long GetLayerZ(List<List<ScaledPoint>> island) {
            foreach (List<ScaledPoint> contour in island) {
                switch (contour == null) {
                    case false:
                        switch (contour.Count) {
                            case > 0:
                                return contour[0].Z;
                        }
                        break;
                }
            }
            return 0L;
        }

        internal sealed partial class PointMoments {
            /// <summary>
            /// Holds the island centroid and two perpendicular unit axes. ComputeMoments passes the
            /// axis along the principal direction and the axis across it.
            /// </summary>
            private readonly double centerX;
            private readonly double centerY;
            private readonly double alongX;
            private readonly double alongY;
            private readonly double acrossX;
            private readonly double acrossY;

            public PointMoments(double centerX, double centerY, double alongX, double alongY, double acrossX, double acrossY) {
                this.centerX = centerX;
                this.centerY = centerY;
                this.alongX = alongX;
                this.alongY = alongY;
                this.acrossX = acrossX;
                this.acrossY = acrossY;
            }
        }

        /// <summary>
        /// One point of a strand and the island width measured there.
        /// </summary>
        internal sealed class WidthSample {
            private readonly ScaledPoint point;
            private readonly double width;

            public WidthSample(ScaledPoint point, double width) {
                this.point = point;
                this.width = width;
            }

            public ScaledPoint Point => point;
            public double Width => width;
        }

        /// <summary>
        /// An inside interval on a slice, given by its midpoint across the principal axis and its
        /// width.
        /// </summary>
        internal sealed class CrossingInterval {
            private readonly double center;
            private readonly double width;

            public CrossingInterval(double center, double width) {
                this.center = center;
                this.width = width;
            }

            public double Center => center;
            public double Width => width;
        }

        /// <summary>
        /// An unnormalized direction between two points, used to find a normal to the centerline.
        /// </summary>
        internal struct Vector2D {
            private readonly double deltaX;
            private readonly double deltaY;

            public Vector2D(double deltaX, double deltaY) {
                this.deltaX = deltaX;
                this.deltaY = deltaY;
            }

            public readonly double DeltaX => deltaX;
            public readonly double DeltaY => deltaY;
        }
    }
}
