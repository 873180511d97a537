/*
 * Plans concentric wall loops inside a set of polygon rings and works out the infill region left
 * inside them. Generate simplifies and unions the source rings, then expands each wall-family
 * request into one key per wall. Each wall center area is an inward offset of the previous one:
 * either the normalized source for the first wall, or the wall center area just emitted. Along the
 * way it records gap-fill and uncovered regions and emits closed segment passes into per-family
 * plans. The last wall center area is then reduced to the infill residual.
 * SimplifyEmittedWallPaths can afterwards shrink the emitted passes in place with a
 * Ramer-Douglas-Peucker pass that keeps runs of differing extrusion properties apart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    public static class ClassicWallPlanner
    {
        const double gapToleranceRatio = 0.40;
        const double minimumExtrusionGapToleranceRatio = 0.22;
        const long invisibleHoleAreaUM2 = 10L;
        const long classicSurfaceSimplifyBaseValueUM = 10000L;
        /// <summary>
        /// Base resolution used by the wall-path and infill resolution methods, and by the surface
        /// overload that takes no configured value.
        /// </summary>
        const long classicWallPathSimplifyBaseValueUM = 10L;
        const double discRadiusRatio = 0.20;

        /// <summary>
        /// Index is the request's position in Generate's filtered request list, so it also indexes
        /// plan.Families; one key exists per wall, so a request with WallCount 3 yields three equal
        /// keys.
        /// </summary>
        internal readonly record struct WallLayerKey(int Index, long WidthUM, long SpacingUM);

        public static long CalculateSurfaceSimplifyResolutionUM(bool enableArcFitting)
        {
            return CalculateSurfaceSimplifyResolutionUM(classicWallPathSimplifyBaseValueUM, enableArcFitting);
        }


        /// <summary>
        /// A negative value throws; zero passes through unchanged even with arc fitting on, so zero
        /// keeps meaning no simplification.
        /// </summary>
        public static long CalculateSurfaceSimplifyResolutionUM(long configuredResolutionUM, bool enableArcFitting)
        {
            if (configuredResolutionUM < 0L) throw new ArgumentOutOfRangeException(nameof(configuredResolutionUM));

            if (enableArcFitting && configuredResolutionUM > 0L)
            {

                // Scales the configured value by NumericConstants(29), rounds half away from zero,
                // and floors at 1, so a positive configuration never collapses to zero.
                return Math.Max(1L, (long)Math.Round(configuredResolutionUM * ConstantProvider.NumericConstants(29), MidpointRounding.AwayFromZero));
            }

            return configuredResolutionUM;
        }


        public static long CalculateInfillSimplifyResolutionUM()
        {

            return classicWallPathSimplifyBaseValueUM;
        }


        public static long CalculateWallPathSimplifyResolutionUM()
        {
            return CalculateWallPathSimplifyResolutionUM(classicWallPathSimplifyBaseValueUM);
        }


        /// <summary>
        /// Only validates; a non-negative configured value is returned as is.
        /// </summary>
        public static long CalculateWallPathSimplifyResolutionUM(long configuredResolutionUM)
        {
            if (configuredResolutionUM < 0L) throw new ArgumentOutOfRangeException(nameof(configuredResolutionUM));

            return configuredResolutionUM;
        }


        /// <summary>
        /// Mutates the family in place: every path in both WallPasses and ResidualInfillPasses may
        /// be replaced by a shorter rebuilt list.
        /// </summary>
        public static void SimplifyEmittedWallPaths(ClassicWallFamilyPlan family, long toleranceUM)
        {
            if (family == null) throw new ArgumentNullException(nameof(family));
            if (toleranceUM < 0L) throw new ArgumentOutOfRangeException(nameof(toleranceUM));

            SimplifySegmentBatches(family.WallPasses, toleranceUM);
            SimplifySegmentBatches(family.ResidualInfillPasses, toleranceUM);

        }

        /// <summary>
        /// Each path is replaced by index inside its batch, so the batch and pass counts never
        /// change; only the segment counts inside paths can shrink.
        /// </summary>
        static void SimplifySegmentBatches(List<List<List<Segment>>> batches, long toleranceUM)
        {
            foreach (List<List<Segment>> batch in batches)
            {
                if (batch.TrueAny() == false) continue;

                for (int i = 0; i < batch.Count; i++) batch[i] = SimplifySegmentPath(batch[i], toleranceUM);
            }
        }

        static List<Segment> SimplifySegmentPath(List<Segment> segments, long toleranceUM)
        {
            // Empty or disconnected paths are returned untouched, because rebuilding from end
            // points assumes each segment starts where the previous one ended.
            if (segments.TrueAny() == false || SegmentsAreConnected(segments) == false) return segments;

            // A path counts as closed when its last end point equals its first start point; only
            // then can the closing edge be rebuilt.
            bool isClosed = segments[segments.Count - 1].ToPoint() == segments[0].FromPoint();
            List<List<Segment>> runs = CollectCompatibleRuns(segments);
            // With one run the whole path shares extrusion properties, so it can be simplified as
            // one polyline and closure is kept.
            if (runs.Count == 1)
            {
                return SimplifySegmentRun(runs[0], toleranceUM, isClosed);
            }
            // With several runs, each run is simplified as an open polyline so the boundaries
            // between differing extrusion properties stay fixed; the run ends never move.
            List<Segment> arcFeatureSimplifiedSegments = new List<Segment>(segments.Count);
            foreach (List<Segment> run in runs)
            {
                arcFeatureSimplifiedSegments.AddRange(SimplifySegmentRun(run, toleranceUM, false));
            }
            // The split result is kept only when it has strictly fewer segments; otherwise the
            // original list is returned.
            if (arcFeatureSimplifiedSegments.Count >= segments.Count)
            {
                return segments;
            }
            return arcFeatureSimplifiedSegments;
        }

        /// <summary>
        /// Splits the path into maximal consecutive groups that pass CompatibleExtrusion pairwise;
        /// for roles A, A, B, A it gives [A, A], [B], [A], since the last run is not merged with
        /// the first even on a closed path. The source must hold at least one segment.
        /// </summary>
        static List<List<Segment>> CollectCompatibleRuns(List<Segment> source)
        {
            List<List<Segment>> runs = new List<List<Segment>>();
            List<Segment> current = new List<Segment>() { source[0] };
            for (int i = 1; i < source.Count; i++)
            {
                Segment segment = source[i];
                if (CompatibleExtrusion(current[current.Count - 1], segment) == false)
                {
                    runs.Add(current);
                    current = new List<Segment>();
                }
                current.Add(segment);
            }
            runs.Add(current);
            return runs;
        }

        static List<Segment> SimplifySegmentRun(List<Segment> source, long toleranceUM, bool isClosed)
        {
            // A single segment has nothing to remove.
            if (source.Count <= 1) return source;

            // Builds Count + 1 points: the first segment's start, then every segment's end. For a
            // closed path the last point equals the first.
            List<ScaledPoint> points = new List<ScaledPoint>(source.Count + 1) { source[0].FromPoint() };
            foreach (Segment current in source) points.Add(current.ToPoint());

            List<ScaledPoint> simplifiedPoints = SimplifyPolylinePoints(points, toleranceUM);
            // On a closed path the kept endpoints are the same point, so the duplicate is dropped;
            // the closing edge is re-added below.
            if (isClosed && simplifiedPoints.Count > 1 && simplifiedPoints[simplifiedPoints.Count - 1] == simplifiedPoints[0]) simplifiedPoints.RemoveAt(simplifiedPoints.Count - 1);

            // For example, a closed square drawn as 8 edge segments gives 9 points. RDP keeps the
            // 4 corners plus the repeated start, the duplicate is dropped, and 4 rebuilt segments
            // replace the 8. If the count would not drop, or too few points remain for a line (2)
            // or a loop (3), the source is kept.
            int minimumPointCount = isClosed ? 3 : 2;
            int rebuiltSegmentCount = isClosed ? simplifiedPoints.Count : simplifiedPoints.Count - 1;
            if (simplifiedPoints.Count < minimumPointCount || rebuiltSegmentCount >= source.Count) return source;

            List<Segment> rebuilt = new List<Segment>(rebuiltSegmentCount);
            // Every rebuilt segment is cloned from the run's first segment. This is consistent
            // because CompatibleExtrusion has matched the fields it compares across the run.
            for (int i = 0; i < simplifiedPoints.Count - 1; i++) rebuilt.Add(CreateSegment(source[0], simplifiedPoints[i], simplifiedPoints[i + 1]));

            if (isClosed) rebuilt.Add(CreateSegment(source[0], simplifiedPoints[simplifiedPoints.Count - 1], simplifiedPoints[0]));
            return rebuilt;
        }

        static bool SegmentsAreConnected(List<Segment> segments)
        {
            for (int i = 1; i < segments.Count; i++)
            {
                if (segments[i - 1].ToPoint() != segments[i].FromPoint()) return false;
            }
            return true;
        }

        /// <summary>
        /// Two segments may share a simplified run only if every compared extrusion field matches;
        /// Nullable.Equals treats two nulls as equal and a null against a value as different.
        /// </summary>
        static bool CompatibleExtrusion(Segment first, Segment second)
        {
            if (first.ExtrusionWidthCorrection.Equals(second.ExtrusionWidthCorrection) == false) return false;
            if (Nullable.Equals(second.FlowRatio, first.FlowRatio) == false) return false;
            if (Nullable.Equals(second.MinimumLayerTimeHoldSeconds, first.MinimumLayerTimeHoldSeconds) == false) return false;
            if (Nullable.Equals(second.DynamicCoolingMinimumSpeedMMPS, first.DynamicCoolingMinimumSpeedMMPS) == false) return false;
            if (second.DynamicCoolingForbidden != first.DynamicCoolingForbidden) return false;
            if (second.ExtrusionRole != first.ExtrusionRole) return false;
            if (second.ExtrusionStrandingRoleIsExternalPerimeter != first.ExtrusionStrandingRoleIsExternalPerimeter) return false;

            return second.ExtrusionStrandingRoleIsSolidInfill == first.ExtrusionStrandingRoleIsSolidInfill;
        }

        /// <summary>
        /// Keeps the source's other properties by starting from its Clone and then overwriting only
        /// the two end points.
        /// </summary>
        static Segment CreateSegment(Segment source, ScaledPoint fromPoint, ScaledPoint toPoint)
        {
            Segment copy = (Segment)source.Clone();
            copy.SetFromPoint(fromPoint);
            copy.SetToPoint(toPoint);
            return copy;
        }

        /// <summary>
        /// Both inputs must be positive. Spacing is the width minus the layer height times
        /// NumericConstants(67); a non-positive result throws.
        /// </summary>
        public static long CalculateRoundedRectangleSpacing(long widthUM, long layerHeightUM)
        {
            if (widthUM <= 0L) throw new ArgumentOutOfRangeException(nameof(widthUM));
            if (layerHeightUM <= 0L) throw new ArgumentOutOfRangeException(nameof(layerHeightUM));

            double spacing = widthUM - layerHeightUM * ConstantProvider.NumericConstants(67);
            if (spacing <= 0.0) throw new ArgumentException("Rounded rectangle extrusion cross-section is too small to create a clipper offset.");

            // Rounded half away from zero and floored at 1.
            return Math.Max(1L, (long)Math.Round(spacing, MidpointRounding.AwayFromZero));
        }



        #region FAMILY_PLAN

        /// <summary>
        /// Returns an empty plan for an empty source before familyRequests is checked, so a null
        /// request list only throws when there is geometry.
        /// </summary>
        public static ClassicWallPlan Generate(
            List<List<ScaledPoint>> source,
            IReadOnlyList<ClassicWallFamilyRequest> familyRequests,
            bool sourceStartsAtExternalBoundary,
            bool collectTrailingGap,
            long surfaceSimplifyResolutionUM = 10L,
            ClassicWallOptions options = null,
            CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            if (source.TrueAny() == false) return new ClassicWallPlan();
            if (familyRequests == null) throw new ArgumentNullException(nameof(familyRequests));

            // Null requests and requests with no walls are dropped. The remaining order fixes the
            // family indices used by WallLayerKey.Index.
            List<ClassicWallFamilyRequest> requests = familyRequests
                .Where(request => request != null && request.WallCount > 0)
                .ToList();
            if (requests.Count == 0)
            {
                // With no usable request, the unsimplified source becomes the single infill
                // surface and no family is created.
                return new ClassicWallPlan { InfillAreas = [source.Clone()] };
            }

            foreach (ClassicWallFamilyRequest request in requests)
            {
                cancellationToken.ThrowIfCancellationRequested();
                if (request.WidthUM <= 0L) throw new ArgumentOutOfRangeException(nameof(familyRequests));
                if (request.SpacingUM <= 0L) throw new ArgumentOutOfRangeException(nameof(familyRequests));
            }

            options ??= new ClassicWallOptions();
            ValidateOptions(options);

            ClassicWallPlan plan = new ClassicWallPlan();
            foreach (ClassicWallFamilyRequest request in requests)
            {
                // One family per surviving request, in the same order, so plan.Families[key.Index]
                // addresses the request a key came from.
                plan.Families.Add(new ClassicWallFamilyPlan { Kind = request.Kind });
            }

            // For example, request A with 2 walls and request B with 1 wall gives keys A0, A0, B1;
            // a family ends at wallIndex 1 and at wallIndex 2.
            List<WallLayerKey> keys = requests
                .SelectMany((request, requestIndex) => Enumerable.Range(0, request.WallCount).Select(_ => new WallLayerKey(requestIndex, request.WidthUM, request.SpacingUM)))
                .ToList();

            List<List<List<ScaledPoint>>> currentArea = PrepareSourceSurfaces(source, surfaceSimplifyResolutionUM);
            cancellationToken.ThrowIfCancellationRequested();
            // If simplification and union leave nothing, the plan keeps its empty families and no
            // infill.
            if (currentArea.TrueAny() == false) return plan;

            // previousSpacingUM stays 0 until a wall is emitted. CalculateWallCenterInset relies
            // on that to skip averaging for the first wall.
            long previousSpacingUM = 0L;
            long lastWidthUM = keys[0].WidthUM;
            long lastSpacingUM = keys[0].SpacingUM;

            // Runs one extra time past the last key when collectTrailingGap is set. That pass
            // computes only the gap fill beyond the last wall and never emits walls.
            for (int wallIndex = 0; wallIndex <= keys.Count; wallIndex++)
            {
                cancellationToken.ThrowIfCancellationRequested();
                bool isTrailingGap = wallIndex == keys.Count;
                if (isTrailingGap && collectTrailingGap == false) break;

                // The trailing-gap pass reuses the last key, so its inset and gap fill are
                // measured as if one more wall of the same kind followed.
                WallLayerKey key = isTrailingGap ? keys[keys.Count - 1] : keys[wallIndex];
                bool isExternalWall = sourceStartsAtExternalBoundary && wallIndex == 0;

                List<List<List<ScaledPoint>>> thinWallAreas = new List<List<List<ScaledPoint>>>();
                List<PolygonHelper.PolylineWithWidth> thinWalls = new List<PolygonHelper.PolylineWithWidth>();
                // The external wall uses the next key, when there is one, to size its medial-axis
                // thin walls. Inner walls offset from currentArea, which after each emitted wall
                // is that wall's center area.
                List<List<List<ScaledPoint>>> wallCenterArea = isExternalWall
                    ? BuildExternalWallCenterArea(currentArea, key, keys.Count > 1 ? keys[1] : key, options, out thinWallAreas, out thinWalls)
                    : BuildInnerWallCenterArea(currentArea, key, wallIndex, sourceStartsAtExternalBoundary, previousSpacingUM, keys[0], options);
                cancellationToken.ThrowIfCancellationRequested();

                if (isExternalWall == false)
                {
                    // The first wall of a source that does not start at an external boundary has
                    // no previous wall to leave a gap against. Instead, the source not reached by
                    // this wall is recorded as uncovered.
                    bool isFirstWall = sourceStartsAtExternalBoundary == false && wallIndex == 0;
                    List<List<List<ScaledPoint>>> gapFillArea = isFirstWall
                        ? new List<List<List<ScaledPoint>>>()
                        : BuildGapFillArea(currentArea, wallCenterArea, key, wallIndex, sourceStartsAtExternalBoundary, previousSpacingUM, keys[0], options);
                    if (isFirstWall)
                    {
                        List<List<List<ScaledPoint>>> uncoveredArea = BuildUncoveredArea(currentArea, wallCenterArea, key.WidthUM);
                        if (uncoveredArea.TrueAny()) plan.UncoveredAreas.AddRange(uncoveredArea);
                    }
                    if (gapFillArea.TrueAny()) plan.GapFillAreas.AddRange(gapFillArea);
                    cancellationToken.ThrowIfCancellationRequested();
                }

                // When nothing at all remains at this depth, the area is cleared so the final
                // infill is empty, and the loop stops without emitting.
                if (wallCenterArea.TrueAny() == false && thinWallAreas.TrueAny() == false && thinWalls.TrueAny() == false)
                {
                    currentArea = new List<List<List<ScaledPoint>>>();
                    break;
                }
                // Reached only when the trailing gap still has a wall center area; its gap fill is
                // already stored above.
                if (isTrailingGap) break;

                // Full-width loops become a new pass. The thin-wall loops are added to that same
                // last pass with a width correction of thin-wall minimum width over wall width.
                EmitWallLayerPasses(wallCenterArea, plan.Families[key.Index], 1.0, false);
                EmitWallLayerPasses(thinWallAreas, plan.Families[key.Index], (double)CalculateThinWallMinimumWidth(key) / (double)key.WidthUM, true);
                AppendResidualInfillPasses(thinWalls, plan.Families[key.Index]);
                // The next wall is offset from this wall's center area, and the spacing and width
                // are kept for inset averaging and for the plan's summary fields.
                currentArea = wallCenterArea;
                previousSpacingUM = key.SpacingUM;
                lastWidthUM = key.WidthUM;
                lastSpacingUM = key.SpacingUM;
                plan.GeneratedWallCount++;

                // A family ends at the last key or where the next key belongs to another request.
                bool familyEnds = wallIndex + 1 == keys.Count || keys[wallIndex + 1].Index != key.Index;
                if (familyEnds)
                {
                    // InnerArea is the center area moved inward by half the wall width, i.e. the
                    // inner edge of the family's last wall.
                    plan.Families[key.Index].InnerArea = ClipperOffsetSimplifiedWallPolygons(currentArea, key.WidthUM);
                    cancellationToken.ThrowIfCancellationRequested();
                }
            }

            cancellationToken.ThrowIfCancellationRequested();
            plan.LastWallCenterArea = currentArea.Clone();
            // The external key's spacing and the last emitted spacing feed the residual's inset
            // choice, which depends on how many walls were generated.
            plan.InfillAreas = BuildFinalInfillResidual(currentArea, plan.GeneratedWallCount, keys[0].SpacingUM, lastSpacingUM, options.SolidInfillSpacingUM, options.InfillWallOverlapRatio, CalculateInfillSimplifyResolutionUM());
            cancellationToken.ThrowIfCancellationRequested();
            // Uncovered regions from a first inner wall are added to the infill so they are still
            // filled.
            plan.InfillAreas = UnionSurfaces(plan.InfillAreas, plan.UncoveredAreas);
            // The last family's InnerArea, including one set at its family end, is overwritten
            // with the final infill areas.
            plan.Families[plan.Families.Count - 1].InnerArea = plan.InfillAreas.Clone();
            plan.LastWallWidthUM = lastWidthUM;
            plan.LastWallSpacingUM = lastSpacingUM;
            plan.ExternalWallSpacingUM = keys[0].SpacingUM;
            return plan;
        }

        static void ValidateOptions(ClassicWallOptions options)
        {
            if (options.NozzleDiameterUM <= 0L)
                throw new ArgumentOutOfRangeException(nameof(options.NozzleDiameterUM));
            if (options.SolidInfillSpacingUM <= 0L)
                throw new ArgumentOutOfRangeException(nameof(options.SolidInfillSpacingUM));
        }

        /// <summary>
        /// Rings with fewer than 3 points are skipped. Each ring is closed by repeating its first
        /// point, so the closing edge takes part in simplification; the repeat is then removed.
        /// </summary>
        internal static List<List<List<ScaledPoint>>> PrepareSourceSurfaces(List<List<ScaledPoint>> source, long simplifyResolutionUM)
        {
            if (source.TrueAny() == false) return new List<List<List<ScaledPoint>>>();
            if (simplifyResolutionUM < 0L) throw new ArgumentOutOfRangeException(nameof(simplifyResolutionUM));

            List<List<ScaledPoint>> contours = new List<List<ScaledPoint>>();
            foreach (List<ScaledPoint> ring in source)
            {
                if (ring == null || ring.Count < 3) continue;

                List<ScaledPoint> closedRing = ring.Clone();
                closedRing.Add(closedRing[0]);
                List<ScaledPoint> simplified = SimplifyPolylinePoints(closedRing, simplifyResolutionUM);
                if (simplified.Count > 1 && simplified[0] == simplified[simplified.Count - 1]) simplified.RemoveAt(simplified.Count - 1);
                if (simplified.Count >= 3) contours.Add(simplified);
            }

            if (contours.TrueAny() == false) return new List<List<List<ScaledPoint>>>();

            // Overlapping rings are merged under the non-zero fill rule, then split into
            // normalized surfaces.
            List<List<ScaledPoint>> merged = PolygonHelper.UnionContours(contours, GeometryFillRule.NonZero);
            if (merged.TrueAny() == false) return new List<List<List<ScaledPoint>>>();

            return PolygonHelper.NormalizeSurfaces(new List<List<List<ScaledPoint>>>() { merged });
        }

        #endregion


        #region SIMPLICITY

        /// <summary>
        /// Same per-ring close, simplify and reopen as PrepareSourceSurfaces, but without union.
        /// Rings left with fewer than 3 points are dropped.
        /// </summary>
        internal static List<List<ScaledPoint>> SimplifyPolylinePolygon(List<List<ScaledPoint>> contours, double toleranceUM)
        {
            if (contours.TrueAny() == false) return new List<List<ScaledPoint>>();
            if (toleranceUM < 0.0) throw new ArgumentOutOfRangeException(nameof(toleranceUM));

            List<List<ScaledPoint>> result = new List<List<ScaledPoint>>();
            foreach (List<ScaledPoint> ring in contours)
            {
                if (ring == null || ring.Count < 3) continue;

                List<ScaledPoint> closedRing = ring.Clone();
                closedRing.Add(closedRing[0]);
                List<ScaledPoint> simplified = SimplifyPolylinePoints(closedRing, toleranceUM);
                if (simplified.Count > 1 && simplified[simplified.Count - 1] == simplified[0]) simplified.RemoveAt(simplified.Count - 1);
                if (simplified.Count >= 3) result.Add(simplified);
            }

            return result;
        }

        /// <summary>
        /// Ramer-Douglas-Peucker
        /// </summary>
        static List<ScaledPoint> SimplifyPolylinePoints(List<ScaledPoint> points, double toleranceUM)
        {

            // A null or empty input gives an empty list, and one point gives that point.
            List<ScaledPoint> approxPolyline = new List<ScaledPoint>(points != null ? points.Count : 0);

            if (points == null || points.Count == 0)
            {
                return approxPolyline;
            }


            // Distances are compared squared to avoid square roots.
            double toleranceSq = toleranceUM * toleranceUM;

            int first = 0;
            int last = points.Count - 1;
            approxPolyline.Add(points[first]);
            if (first == last)
            {
                return approxPolyline;
            }

            Stack<int> stack = new Stack<int>(points.Count);
            stack.Push(last);

            while (true)
            {
                double maxSqDist = 0.0;
                int index = first;
                for (int i = first + 1; i < last; i++)
                {
                    double sqDist = GetSquareSegmentDistance(points[i], points[first], points[last]);
                    if (!(sqDist > maxSqDist)) continue;
                    maxSqDist = sqDist;
                    index = i;
                }

                // The span first..last fits the tolerance, so last is kept and becomes the new
                // first. The next pending end index on the stack becomes the new last; an empty
                // stack means the whole polyline is done.
                if (maxSqDist <= toleranceSq)
                {
                    approxPolyline.Add(points[last]);
                    first = last;
                    stack.Pop();

                    if (stack.Count == 0) break;

                    last = stack.Peek();
                }
                else
                {
                    // Otherwise the farthest point splits the span and becomes the new last. The
                    // old last stays on the stack to be resumed afterwards.
                    last = index;
                    stack.Push(last);
                }
            }

            return approxPolyline;
        }

        /// <summary>
        /// Measures the squared distance to the segment, not the infinite line, by clamping the
        /// projection to the segment's ends.
        /// </summary>
        static double GetSquareSegmentDistance(ScaledPoint p, ScaledPoint p1, ScaledPoint p2)
        {
            double dx = (double)p2.X - (double)p1.X;
            double dy = (double)p2.Y - (double)p1.Y;
            double lengthSq = dx * dx + dy * dy;

            // When the segment's ends coincide, which happens on a closed ring where first and
            // last are the same point, the distance to that point is used.
            if (lengthSq <= 0.0)
            {
                double px = (double)p.X - (double)p1.X;
                double py = (double)p.Y - (double)p1.Y;
                return px * px + py * py;
            }

            double t = (((double)p.X - (double)p1.X) * dx + ((double)p.Y - (double)p1.Y) * dy) / lengthSq;
            // For example, p (15,0) against (0,0)-(10,0) gives t = 1.5, clamped to 1, so the
            // nearest point is (10,0) and the result is 25.
            t = Math.Max(0.0, Math.Min(1.0, t));
            double x = p1.X + t * dx;
            double y = p1.Y + t * dy;

            double Dx = p.X - x;
            double Dy = p.Y - y;

            return Dx * Dx + Dy * Dy;
        }

        #endregion


        #region WALLS

        static List<List<List<ScaledPoint>>> BuildExternalWallCenterArea(
            List<List<List<ScaledPoint>>> source,
            WallLayerKey key,
            WallLayerKey nextKey,
            ClassicWallOptions options,
            out List<List<List<ScaledPoint>>> thinWallAreas,
            out List<PolygonHelper.PolylineWithWidth> thinWalls)
        {
            thinWallAreas = new List<List<List<ScaledPoint>>>();
            thinWalls = new List<PolygonHelper.PolylineWithWidth>();

            if (source.TrueAny() == false)
                return new List<List<List<ScaledPoint>>>();

            // Thin-wall detection mode: the wall center area is the source inset by half the
            // width. It is opened with half the minimum spacing, which removes necks too narrow
            // for a full wall.
            if (options.DetectThinWalls)
            {
                double halfMinimumSpacing = Math.Max(1L, (long)(key.SpacingUM * ConstantProvider.NumericConstants(55))) / 2.0;
                List<List<List<ScaledPoint>>> wallCenterArea = OffsetLayersBetween(source, -(key.WidthUM / 2.0 + halfMinimumSpacing - 1.0), halfMinimumSpacing - 1.0);
                // The area the external wall would cover is its center area grown back by half the
                // width plus NumericConstants(18). What is left of the source outside it becomes a
                // thin-wall candidate.
                List<List<List<ScaledPoint>>> coveredArea = wallCenterArea.TrueAny()
                    ? OffsetLayers(wallCenterArea, key.WidthUM / 2.0 + ConstantProvider.NumericConstants(18))
                    : new List<List<List<ScaledPoint>>>();
                List<List<List<ScaledPoint>>> uncoveredArea = coveredArea.TrueAny()
                    ? PolygonHelper.DifferenceSurfaces(source, coveredArea)
                    : source.Clone();

                // Slivers narrower than a third of the nozzle diameter (at least 1) are removed by
                // opening before their medial axes become variable-width thin walls. For example,
                // a 400 nozzle gives 133, offset by -66.5 then +66.5.
                long minimumWidth = Math.Max(1L, options.NozzleDiameterUM / 3);
                foreach (List<List<ScaledPoint>> thinArea in OffsetLayersBetween(uncoveredArea, -minimumWidth / 2.0, minimumWidth / 2.0))
                {
                    thinWalls.AddRange(PolygonHelper.MedialAxis(thinArea, minimumWidth, key.WidthUM + CalculateFamilySpacing(key, nextKey, options), key.WidthUM));
                }
                // In this mode thinWallAreas stays empty, and thin walls are returned only as
                // medial-axis polylines.
                return wallCenterArea;
            }

            List<List<List<ScaledPoint>>> wallCenterAreas = new List<List<List<ScaledPoint>>>();
            long thinWallWidth = CalculateThinWallMinimumWidth(key);
            // Without detection, each surface is classified on its own: it is treated as thin when
            // opening with this smaller spacing removes it entirely and the absolute value of
            // MakeAnUntidyMess on it is below the threshold.
            long smallerMinimumSpacing = Math.Max(1L, (long)(key.SpacingUM * ConstantProvider.NumericConstants(68)));

            foreach (List<List<ScaledPoint>> surface in source)
            {
                List<List<List<ScaledPoint>>> single = new List<List<List<ScaledPoint>>>() { surface };
                List<List<List<ScaledPoint>>> opened = OffsetLayersBetween(single, -(key.WidthUM / 2.0 + smallerMinimumSpacing / 2.0), smallerMinimumSpacing / 2.0);
                double areaUM2 = Math.Abs(PolygonHelper.MakeAnUntidyMess(surface));
                if (opened.TrueAny() == false && areaUM2 < (key.WidthUM + smallerMinimumSpacing) * ConstantProvider.NumericConstants(22))
                {
                    // Thin surfaces are inset by the thin-wall minimum width instead of the full
                    // width, so a narrower loop still fits.
                    List<List<List<ScaledPoint>>> thinArea = OffsetLayers(single, -thinWallWidth / 2.0);
                    if (thinArea.TrueAny())
                        thinWallAreas.AddRange(thinArea);
                }
                else
                {
                    // Other surfaces use a plain half-width inset, not the opened result used for
                    // the test.
                    List<List<List<ScaledPoint>>> wallArea = OffsetLayers(single, -key.WidthUM / 2.0);
                    if (wallArea.TrueAny())
                        wallCenterAreas.AddRange(wallArea);
                }
            }

            return wallCenterAreas;
        }

        /// <summary>
        /// The wall width minus NumericConstants(69) times the spacing, rounded half away from zero
        /// and floored at 1.
        /// </summary>
        static long CalculateThinWallMinimumWidth(WallLayerKey key)
        {
            return Math.Max(1L, (long)Math.Round(key.WidthUM - ConstantProvider.NumericConstants(69) * key.SpacingUM, MidpointRounding.AwayFromZero));
        }

        /// <summary>
        /// Same formula as CalculateWallCenterInset uses for the second wall after an external one:
        /// either width-based or spacing-based, depending on PreciseOuterWall.
        /// </summary>
        static long CalculateFamilySpacing(WallLayerKey key, WallLayerKey nextKey, ClassicWallOptions options)
        {
            return Math.Max(1L, (long)Math.Round(options.PreciseOuterWall
                ? ConstantProvider.NumericConstants(16) * (key.WidthUM + nextKey.WidthUM)
                : ConstantProvider.NumericConstants(16) * (key.SpacingUM + nextKey.SpacingUM), MidpointRounding.AwayFromZero));
        }

        static List<List<List<ScaledPoint>>> BuildInnerWallCenterArea(
            List<List<List<ScaledPoint>>> source,
            WallLayerKey key,
            int wallIndex,
            bool sourceStartsAtExternalBoundary,
            long previousSpacingUM,
            WallLayerKey firstKey,
            ClassicWallOptions options)
        {
            // The net inward move is shrink minus grow, which equals the inset. For example, an
            // inset of 400 with halfMinimumSpacing 100 offsets by -499 then +99: a net 400, while
            // features about 198 wide or narrower vanish.
            long inset = CalculateWallCenterInset(key, wallIndex, sourceStartsAtExternalBoundary, previousSpacingUM, firstKey, options);
            double halfMinimumSpacing = Math.Max(1L, (long)(key.SpacingUM * ConstantProvider.NumericConstants(55))) / 2.0;
            // The first wall of a source without an external boundary moves by half its width,
            // unrounded, rather than by the rounded inset.
            double shrink = sourceStartsAtExternalBoundary || wallIndex > 0
                ? inset + halfMinimumSpacing - 1.0
                : key.WidthUM / 2.0 + halfMinimumSpacing - 1.0;
            double grow = halfMinimumSpacing - 1.0;
            return OffsetAndNormalizeLayers(source, -shrink, grow);
        }

        static List<List<List<ScaledPoint>>> BuildGapFillArea(
            List<List<List<ScaledPoint>>> source,
            List<List<List<ScaledPoint>>> wallCenterArea,
            WallLayerKey key,
            int wallIndex,
            bool sourceStartsAtExternalBoundary,
            long previousSpacingUM,
            WallLayerKey firstKey,
            ClassicWallOptions options)
        {
            if (source.TrueAny() == false) return new List<List<List<ScaledPoint>>>();

            // Covers the band between the previous center line and this one. The source is inset
            // halfway, and the new wall's reach (half the inset plus NumericConstants(18)) is
            // subtracted from it.
            long inset = CalculateWallCenterInset(key, wallIndex, sourceStartsAtExternalBoundary, previousSpacingUM, firstKey, options);
            List<List<List<ScaledPoint>>> insetArea = OffsetLayers(source, -inset / 2.0);
            List<List<List<ScaledPoint>>> coveredArea = wallCenterArea.TrueAny()
                ? OffsetLayers(wallCenterArea, inset / 2.0 + ConstantProvider.NumericConstants(18))
                : new List<List<List<ScaledPoint>>>();
            // Without a new wall center area, the whole halfway-inset band is gap fill.
            if (coveredArea.TrueAny() == false) return insetArea;

            return PolygonHelper.DifferenceSurfaces(insetArea, coveredArea);
        }

        static List<List<List<ScaledPoint>>> BuildUncoveredArea(
            List<List<List<ScaledPoint>>> source,
            List<List<List<ScaledPoint>>> wallCenterArea,
            long widthUM)
        {
            // The source minus the wall's reach: the center area grown by half the width plus
            // NumericConstants(18). With no wall center area the whole source is uncovered.
            if (source.TrueAny() == false) return new List<List<List<ScaledPoint>>>();

            List<List<List<ScaledPoint>>> coveredArea = wallCenterArea.TrueAny()
                ? OffsetLayers(wallCenterArea, widthUM / 2.0 + ConstantProvider.NumericConstants(18))
                : new List<List<List<ScaledPoint>>>();
            if (coveredArea.TrueAny() == false) return source.Clone();

            return PolygonHelper.DifferenceSurfaces(source, coveredArea);
        }

        static List<List<List<ScaledPoint>>> UnionSurfaces(List<List<List<ScaledPoint>>> first, List<List<List<ScaledPoint>>> second)
        {
            // Empty inputs short-circuit to an empty list or to a Clone of the non-empty side, so
            // PolygonHelper.UnionSurfaces only runs when both sides have geometry.
            if (first.TrueAny() == false)
            {
                if (second.TrueAny() == false) return new List<List<List<ScaledPoint>>>();
                return second.Clone();
            }
            if (second.TrueAny() == false) return first.Clone();

            return PolygonHelper.UnionSurfaces(first.Concat(second), false);
        }

        static long CalculateWallCenterInset(
            WallLayerKey key,
            int wallIndex,
            bool sourceStartsAtExternalBoundary,
            long previousSpacingUM,
            WallLayerKey firstKey,
            ClassicWallOptions options)
        {
            // The first wall without an external boundary sits half its width in: 451 gives 225.5,
            // rounded to 226.
            if (sourceStartsAtExternalBoundary == false && wallIndex == 0)
                return CalculateHalfWidthUM(key.WidthUM);

            // The second wall after an external one uses the family spacing from the first key and
            // this key.
            if (wallIndex == 1 && sourceStartsAtExternalBoundary)
            {
                return Math.Max(1L, (long)Math.Round(options.PreciseOuterWall
                    ? ConstantProvider.NumericConstants(16) * (firstKey.WidthUM + key.WidthUM)
                    : ConstantProvider.NumericConstants(16) * (firstKey.SpacingUM + key.SpacingUM), MidpointRounding.AwayFromZero));
            }

            // When the spacing changes between walls, the rounded average is used: 400 then 460
            // gives 430. Equal spacing, or no previous wall, uses this key's spacing.
            if (previousSpacingUM > 0L && previousSpacingUM != key.SpacingUM)
                return Math.Max(1L, (long)Math.Round((previousSpacingUM + key.SpacingUM) / 2.0, MidpointRounding.AwayFromZero));

            return key.SpacingUM;
        }

        /// <summary>
        /// Each polygon loop's first contour becomes a wall pass, and its remaining contours go to
        /// ResidualInfillPasses. Both lists grow together, so pass i in one matches pass i in the
        /// other.
        /// </summary>
        static void EmitWallLayerPasses(
            List<List<List<ScaledPoint>>> batch,
            ClassicWallFamilyPlan family,
            double extrusionWidthCorrection = 1d,
            bool appendToLastPass = false)
        {
            if (batch.TrueAny() == false) return;

            List<List<Segment>> wallPasses = new List<List<Segment>>();
            List<List<Segment>> infillWallPasses = new List<List<Segment>>();

            foreach (List<List<ScaledPoint>> batchWall in batch)
            {
                foreach (List<List<ScaledPoint>> batchLoop in SegmentEmit.EnumeratePolygonLoops(batchWall))
                {
                    if (batchLoop.TrueAny() == false) continue;

                    wallPasses.Add(SetExtrusionWidthCorrection(SegmentEmit.ClosePointsToSegments(batchLoop[0], true, 1.0), extrusionWidthCorrection));

                    for (int i = 1; i < batchLoop.Count; i++)
                    {
                        infillWallPasses.Add(SetExtrusionWidthCorrection(SegmentEmit.ClosePointsToSegments(batchLoop[i], true, 1.0), extrusionWidthCorrection));
                    }
                }
            }

            // Appending merges into the last pass of both lists. Every method in this class that
            // adds to WallPasses also adds to ResidualInfillPasses, so that last entry exists.
            if (appendToLastPass && family.WallPasses.Count > 0)
            {
                family.WallPasses[family.WallPasses.Count - 1].AddRange(wallPasses);
                family.ResidualInfillPasses[family.ResidualInfillPasses.Count - 1].AddRange(infillWallPasses);
                return;
            }

            family.WallPasses.Add(wallPasses);
            family.ResidualInfillPasses.Add(infillWallPasses);
        }


        /// <summary>
        /// Sets the correction on the segments in place and returns the same list for chaining.
        /// </summary>
        static List<Segment> SetExtrusionWidthCorrection(List<Segment> pass, double value)
        {
            foreach (Segment segment in pass) segment.ExtrusionWidthCorrection = value;

            return pass;
        }

        /// <summary>
        /// Medial-axis polylines join the family's last wall pass. If the family has none yet, a
        /// new pass is opened with an empty residual entry so the two lists stay parallel.
        /// </summary>
        static void AppendResidualInfillPasses(List<PolygonHelper.PolylineWithWidth> residualInfillPasses, ClassicWallFamilyPlan family)
        {
            if (residualInfillPasses.TrueAny() == false) return;

            List<List<Segment>> target = residualInfillPasses
                .Select(pl => SegmentEmit.EmitResidualInfillPolylinePath(pl, 0.0))
                .Where(cb => cb.TrueAny())
                .ToList();

            if (target.TrueAny() == false) return;

            if (family.WallPasses.Count > 0)
                family.WallPasses[family.WallPasses.Count - 1].AddRange(target);
            else
            {
                family.WallPasses.Add(target);
                family.ResidualInfillPasses.Add(new List<List<Segment>>());
            }
        }

        /// <summary>
        /// Rounded half away from zero and floored at 1, so a width of 1 still gives 1.
        /// </summary>
        static long CalculateHalfWidthUM(long widthUM)
        {
            return Math.Max(1L, (long)Math.Round(widthUM / 2.0, MidpointRounding.AwayFromZero));
        }

        #endregion



        #region INFILL

        public static List<List<List<ScaledPoint>>> BuildFinalInfillResidual(
            List<List<List<ScaledPoint>>> lastWallCenterArea,
            int generatedWallCount,
            long externalSpacingUM,
            long perimeterSpacingUM,
            long solidInfillSpacingUM,
            double infillWallOverlapRatio,
            long simplifyResolutionUM)
        {
            if (lastWallCenterArea.TrueAny() == false) return new List<List<List<ScaledPoint>>>();

            // The final wall center inset is 0 with no walls, half the external spacing with one
            // wall, and half the last wall's spacing otherwise.
            double finalWallCenterInset = generatedWallCount <= 0
                ? 0.0
                : generatedWallCount == 1
                    ? externalSpacingUM / 2.0
                    : perimeterSpacingUM / 2.0;

            // The overlap is taken off the inset only when walls exist. For example, two walls
            // with spacing 400, solid spacing 400 and ratio 0.15 give 200 - 0.15 * 400 = 140.
            double terrainInset = infillWallOverlapRatio * (finalWallCenterInset + (solidInfillSpacingUM / 2.0));
            if (finalWallCenterInset > 0.0) finalWallCenterInset -= terrainInset;

            List<List<List<ScaledPoint>>> simplifiedWallCenterArea = new List<List<List<ScaledPoint>>>();
            foreach (List<List<ScaledPoint>> contours in lastWallCenterArea)
            {
                List<List<ScaledPoint>> simplifiedContours = SimplifyPolylinePolygon(contours, simplifyResolutionUM);
                if (simplifiedContours.TrueAny()) simplifiedWallCenterArea.Add(simplifiedContours);
            }
            // Surfaces are simplified one by one, then unioned again, since simplified rings of
            // different surfaces may now overlap.
            simplifiedWallCenterArea = simplifiedWallCenterArea.TrueAny() == false
                ? new List<List<List<ScaledPoint>>>()
                : PolygonHelper.UnionSurfaces(simplifiedWallCenterArea, false);
            if (simplifiedWallCenterArea.TrueAny() == false) return new List<List<List<ScaledPoint>>>();

            double residueInset = Math.Max(1L, (long)(solidInfillSpacingUM * ConstantProvider.NumericConstants(55))) / 2.0;
            // Shrinks by the inset plus the residue margin, then grows by the margin. The net
            // inset is kept, and necks narrower than twice the margin are dropped.
            return OffsetLayersBetween(simplifiedWallCenterArea, -finalWallCenterInset - residueInset, residueInset);
        }

        /// <summary>
        /// Unlike BuildFinalInfillResidual, the net offset here is outward by wallSpacingUM times
        /// the overlap ratio: with 400 and 0.15, the infill reaches 60 into the walls. Narrow parts
        /// are removed first by the shrink.
        /// </summary>
        public static List<List<List<ScaledPoint>>> BuildAdaptiveFinalInfillResidual(
            List<List<List<ScaledPoint>>> innerContour,
            long wallSpacingUM,
            long solidInfillSpacingUM,
            double infillWallOverlapRatio,
            long simplifyResolutionUM)
        {
            if (innerContour.TrueAny() == false) return new List<List<List<ScaledPoint>>>();
            if (wallSpacingUM <= 0L) throw new ArgumentOutOfRangeException(nameof(wallSpacingUM));
            if (solidInfillSpacingUM <= 0L) throw new ArgumentOutOfRangeException(nameof(solidInfillSpacingUM));

            List<List<List<ScaledPoint>>> simplifiedWallCenterArea = new List<List<List<ScaledPoint>>>();
            foreach (List<List<ScaledPoint>> contours in innerContour)
            {
                List<List<ScaledPoint>> simplifiedContours = SimplifyPolylinePolygon(contours, simplifyResolutionUM);
                if (simplifiedContours.TrueAny()) simplifiedWallCenterArea.Add(simplifiedContours);
            }
            simplifiedWallCenterArea = simplifiedWallCenterArea.TrueAny() == false
                ? new List<List<List<ScaledPoint>>>()
                : PolygonHelper.UnionSurfaces(simplifiedWallCenterArea, false);
            if (simplifiedWallCenterArea.TrueAny() == false) return new List<List<List<ScaledPoint>>>();

            double residueInset = Math.Max(1L, (long)(solidInfillSpacingUM * ConstantProvider.NumericConstants(55))) / 2.0;
            double terrainInset = wallSpacingUM * infillWallOverlapRatio;

            return OffsetLayersBetween(simplifiedWallCenterArea, -residueInset, terrainInset + residueInset);
        }

        /// <summary>
        /// Moves a wall center area inward by half the given width, for example 225 for a width of
        /// 450.
        /// </summary>
        static List<List<List<ScaledPoint>>> ClipperOffsetSimplifiedWallPolygons(List<List<List<ScaledPoint>>> surface, long offsetUM)
        {
            if (surface.TrueAny() == false) return new List<List<List<ScaledPoint>>>();
            return OffsetLayers(surface, -offsetUM / 2.0);
        }

        #endregion



        #region OFFSETS

        /// <summary>
        /// Wraps a single surface so the surface-level offset can be reused, then passes the result
        /// through PolygonHelper.MakeAHugeMess.
        /// </summary>
        internal static List<List<ScaledPoint>> OffsetContoursOutward(List<List<ScaledPoint>> group, double grow)
        {
            return PolygonHelper.MakeAHugeMess(OffsetLayers(new List<List<List<ScaledPoint>>>() { group }, grow));
        }

        internal static List<List<List<ScaledPoint>>> OffsetLayers(IReadOnlyList<List<List<ScaledPoint>>> source, double delta)
        {
            if (source.TrueAny() == false) return new List<List<List<ScaledPoint>>>();
            return PolygonHelper.OffsetSurfaces(source, delta);
        }

        internal static List<List<ScaledPoint>> OffsetContoursBetween(List<List<ScaledPoint>> group, double firstDelta, double secondDelta)
        {
            return PolygonHelper.MakeAHugeMess(OffsetLayersBetween(new List<List<List<ScaledPoint>>>() { group }, firstDelta, secondDelta));
        }

        internal static List<List<List<ScaledPoint>>> OffsetLayersBetween(IReadOnlyList<List<List<ScaledPoint>>> source, double firstDelta, double secondDelta)
        {
            return OffsetAndNormalizeLayers(source, firstDelta, secondDelta);
        }

        /// <summary>
        /// A negative first delta followed by a positive second one acts as a morphological
        /// opening; swapping them would close gaps instead. Empty input, or an empty first result,
        /// returns an empty list.
        /// </summary>
        static List<List<List<ScaledPoint>>> OffsetAndNormalizeLayers(IReadOnlyList<List<List<ScaledPoint>>> source, double firstDelta, double secondDelta)
        {
            if (source.TrueAny() == false) return new List<List<List<ScaledPoint>>>();

            List<List<List<ScaledPoint>>> expanded = PolygonHelper.OffsetSurfaces(source, firstDelta);
            if (expanded.TrueAny() == false) return new List<List<List<ScaledPoint>>>();

            // CleanSurfaces runs on the intermediate result before the second offset, and the
            // second delta is narrowed to float precision before use.
            PolygonHelper.CleanSurfaces(expanded);
            double roundabout = (float)secondDelta;
            return PolygonHelper.OffsetSurfaces(expanded, roundabout);
        }

        #endregion
    }
}
