/*
 * Plans adaptive wall tracks for one island and packages them with the areas derived from them.
 * Generate passes the same island as both outline and area into PlanIsland, which runs a fixed
 * sequence of stages: build a plan context from the outline, generate tracks, index them against
 * the island, stitch, drop short tracks, and split some tracks off into unioned outline polygons.
 * It then optionally refines the rest, unions per-track areas clipped to the island, and takes the
 * island minus that area as the gap. Cancellation is checked between stages and before every stage
 * notification. The private helpers compute offset-track feasibility, convex-hull plausibility and
 * graph or cell consistency.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Clipper2Lib;

namespace Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall {
    public static class AdaptiveWallIslandPlanner {
        private const int defaultVariableWidthAmplitude = 16;
        private const double defaultOpeningRatio = 0.03;

        /// <summary>
        /// The island is used both as the outline the plan is built from and as the area that
        /// tracks are indexed and clipped against.
        /// </summary>
        public static AdaptiveWallGenerationResult Generate(
            List<List<Aura2.Geometry.ScaledPoint>> island,
            AdaptiveWallPlannerOptions options,
            bool useProductionComplexityPolicy = false,
            bool useReferenceStitching = false,
            CancellationToken cancellationToken = default,
            Action<AdaptiveWallPlanningStage> planningStageChanged = null) {
            return PlanIsland(island, island, options, useProductionComplexityPolicy, useReferenceStitching,
                cancellationToken, planningStageChanged);
        }

        internal static AdaptiveWallGenerationResult PlanIsland(
            List<List<Aura2.Geometry.ScaledPoint>> outline,
            List<List<Aura2.Geometry.ScaledPoint>> islandArea, AdaptiveWallPlannerOptions options,
            bool useProductionComplexityPolicy = false, bool useReferenceStitching = false,
            CancellationToken cancellationToken = default,
            Action<AdaptiveWallPlanningStage> planningStageChanged = null) {
            // Runs before argument validation, so a cancelled token throws
            // OperationCanceledException even when the arguments are null or empty.
            cancellationToken.ThrowIfCancellationRequested();

            // Null and empty are rejected separately, so callers get ArgumentNullException or
            // ArgumentException with the offending parameter name.
            if (null == outline)
                throw new ArgumentNullException(nameof(outline));
            if (false == outline.TrueAny())
                throw new ArgumentException("Outline is empty.", nameof(outline));
            if (null == islandArea)
                throw new ArgumentNullException(nameof(islandArea));
            if (false == islandArea.TrueAny())
                throw new ArgumentException("Island area is empty.", nameof(islandArea));
            if (null == options)
                throw new ArgumentNullException(nameof(options));

            PlannerOptionsValidator.cjfn(options);
            // Starts null and is filled by the ref call below; track generation reads it
            // afterwards, so the skeleton stage must run first.
            TrackPlanContext planContext = null;
            // Nothing below reassigns this, so every result from this method is stamped Preview.
            AdaptiveWallPlanningMode planningMode = AdaptiveWallPlanningMode.Preview;
            NotifyStage(AdaptiveWallPlanningStage.SkeletonConstruction);
            AdaptiveWallTrackLayoutStrategy layoutStrategy = iur.cjgb(options);
            // The fourth argument uses the options value when it is positive and otherwise falls
            // back to a constant; for example, a value of 0 or -5 takes the fallback.
            ius.cjgd(outline, layoutStrategy, ref planContext,
                hil.cghu(options) > 0 ? hil.cghu(options) : ConstantProvider.GetConstant(191),
                cancellationToken, true);
            cancellationToken.ThrowIfCancellationRequested();

            NotifyStage(AdaptiveWallPlanningStage.TrackGeneration);
            List<AdaptiveWallTrack> tracks = iut.cjgf(planContext, layoutStrategy, false);
            cancellationToken.ThrowIfCancellationRequested();
            // Indices are taken from the island area, not the outline; they only differ when
            // PlanIsland is called directly with two different inputs.
            AssignTrackIndices(tracks, islandArea);

            NotifyStage(AdaptiveWallPlanningStage.TrackStitching);
            // Stitching returns a new list that replaces the generated one, so the indices above
            // must already be on the tracks it receives.
            tracks = TrackStitcher.cjgl(tracks, iuv.cjgj(layoutStrategy), islandArea,
                ConstantProvider.GetConstant(2), ConstantProvider.GetConstant(2));
            cancellationToken.ThrowIfCancellationRequested();
            // Filtering sees the stitched tracks, so only the length after stitching decides
            // whether a track survives.
            tracks = FilterShortTracks(tracks);
            // Passed by ref because BuildTrackOutlines removes the tracks it claims; refinement
            // and area construction only see the remainder.
            List<List<List<Aura2.Geometry.ScaledPoint>>> trackOutlines = BuildTrackOutlines(ref tracks);

            NotifyStage(AdaptiveWallPlanningStage.TrackRefinement);
            List<AdaptiveWallTrack> refinedTracks = null;
            // The refined list replaces the current one only when the call returns true; otherwise
            // the stitched and filtered tracks are kept.
            if (iuz.cjgr(tracks, islandArea, ref refinedTracks, 1, default(long?)))
                tracks = refinedTracks;
            cancellationToken.ThrowIfCancellationRequested();

            NotifyStage(AdaptiveWallPlanningStage.AreaConstruction);
            ExPolygonsD outerAreas = BuildOuterIslandArea(tracks, islandArea, options);
            cancellationToken.ThrowIfCancellationRequested();
            // The gap is the island minus the outer areas under NonZero fill, so together the two
            // cover the island without overlap.
            ExPolygonsD gapAreas = Clip(ClipType.Difference, SingletonHolder0666.cdbj(new[] { islandArea }),
                Paths(outerAreas), FillRule.NonZero);
            List<List<List<Aura2.Geometry.ScaledPoint>>> outerPolygons = SingletonHolder1256.cdfx(outerAreas);
            List<List<List<Aura2.Geometry.ScaledPoint>>> gapPolygons = SingletonHolder1256.cdfx(gapAreas);

            // The result is filled through separate setter calls; each stage output above is
            // stored once and not recomputed.
            AdaptiveWallGenerationResult result = SingletonHolder3776.cdzh();
            SingletonHolder3796.cdzl(result, tracks);
            SingletonHolder3836.cdzt(result, outerAreas);
            SingletonHolder3856.cdzx(result, gapAreas);
            SingletonHolder3866.cdzz(result, outerPolygons);
            SingletonHolder3816.cdzp(result, trackOutlines);
            SingletonHolder3876.ceab(result, gapPolygons);
            SingletonHolder3896.ceaf(result, planningMode);
            return result;

            // Throws before invoking the callback, so a cancelled run never reports the stage it
            // was about to start; a null callback only skips the report.
            void NotifyStage(AdaptiveWallPlanningStage planningStage) {
                cancellationToken.ThrowIfCancellationRequested();
                if (null == planningStageChanged)
                    return;

                planningStageChanged(planningStage);
            }
        }

        /// <summary>
        /// Partitions tracks with iwf.cjjd: every matching track is removed from the caller's list,
        /// even one that yields no segment. Of the matching tracks, only those where cdhx is false,
        /// cdib is true and there are at least three points become point paths. These paths are
        /// added to a PolygonClipper and unioned with the default fill rule, and the union is
        /// converted with byrv. When no track qualifies, an empty list is returned without running
        /// the clipper.
        /// </summary>
        internal static List<List<List<Aura2.Geometry.ScaledPoint>>> BuildTrackOutlines(
            ref List<AdaptiveWallTrack> tracks) {
            List<AdaptiveWallTrack> outlineTracks = tracks.Where(track => iwf.cjjd(track)).ToList();
            tracks = tracks.Where(track => false == iwf.cjjd(track)).ToList();
            List<List<Aura2.Geometry.ScaledPoint>> segments = outlineTracks.Where(track =>
                    false == SingletonHolder1516.cdhx(track) && SingletonHolder1536.cdib(track) &&
                    SingletonHolder1756.cdjt(track).Count >= 3)
                .Select(track => new List<Aura2.Geometry.ScaledPoint>(SingletonHolder1756.cdjt(track)
                    .Select(point => SingletonHolder2106.cdml(ref point))))
                .ToList();
            if (segments.Count == 0)
                return new List<List<List<Aura2.Geometry.ScaledPoint>>>();

            Aura2.Geometry.PolygonClipper dilation = Holder3592.caos();
            Holder3602.caou(dilation, segments, Aura2.Geometry.GeometryPathRole.Outer, true);
            List<List<Aura2.Geometry.ScaledPoint>> routePolygons = new List<List<Aura2.Geometry.ScaledPoint>>();
            Holder3612.caow(dilation, Aura2.Geometry.GeometryClipType.Union, routePolygons,
                Aura2.Geometry.GeometryFillRule.Default, Aura2.Geometry.GeometryFillRule.Default);
            return SingletonHolder2865.byrv(routePolygons);
        }

        /// <summary>
        /// Counts connected components by breadth-first search over node ids. Dequeued ids index
        /// the node list directly, so each node's id must equal its position in that list. For
        /// example, nodes 0 and 1 joined by an edge plus an isolated node 2 give 2. A null or
        /// node-less graph gives 0.
        /// </summary>
        private static int ConnectedComponentCount(AdaptiveWallSkeletalGraph outlineSkeleton) {
            if (null == outlineSkeleton || GraphNodes.cjgz(outlineSkeleton).Count == 0)
                return 0;

            HashSet<int> visited = new HashSet<int>();
            int components = 0;
            foreach (AdaptiveWallSkeletalNode node in GraphNodes.cjgz(outlineSkeleton)) {
                // A false return means an earlier search already reached this node, so it belongs
                // to an existing component.
                if (false == visited.Add(NodeIdReader.cjhb(node)))
                    continue;

                ++components;
                Queue<int> pending = new Queue<int>();
                pending.Enqueue(NodeIdReader.cjhb(node));

                while (pending.Count > 0) {
                    AdaptiveWallSkeletalNode current = GraphNodes.cjgz(outlineSkeleton)[pending.Dequeue()];
                    foreach (int edgeId in NodeAdjacency.cjhd(current)) {
                        AdaptiveWallSkeletalEdge edge = EdgeLookup.cjhf(outlineSkeleton)[edgeId];
                        // Takes the far endpoint of the edge; a self-loop yields the current node,
                        // which is already visited and is not queued again.
                        int next = EdgeEndpointA.cjhh(edge) == NodeIdReader.cjhb(current)
                            ? EdgeEndpointB.cjhj(edge)
                            : EdgeEndpointA.cjhh(edge);
                        if (visited.Add(next))
                            pending.Enqueue(next);
                    }
                }
            }

            return components;
        }

        /// <summary>
        /// Counts nodes whose degree, as evaluated at the given merge angle, exceeds two; a null
        /// graph counts as 0.
        /// </summary>
        private static int DegreeGreaterThanTwoCount(AdaptiveWallSkeletalGraph outlineSkeleton,
            int mergeAngleDegrees) {
            if (null == outlineSkeleton)
                return 0;

            return outlineSkeleton.Nodes.Count(node => node.Degree(mergeAngleDegrees) > 2);
        }

        /// <summary>
        /// Tries to build one closed track per layer per contour by offsetting the contours inward
        /// layer by layer. It returns false with an empty list if any contour is missing, has fewer
        /// than three points or fails the hull test. It also returns false if the round-trip offset
        /// loses too much area or if any layer changes the contour count.
        /// </summary>
        private static bool TryGenerateOffsetTracks(List<List<Aura2.Geometry.ScaledPoint>> contours,
            AdaptiveWallPlannerOptions options, out List<AdaptiveWallTrack> tracks) {
            tracks = new List<AdaptiveWallTrack>();
            if (contours.Count == 0 ||
                contours.Any(contour => null == contour || contour.Count < 3 ||
                                        false == IsPlausibleGeometricMedialBranch(contour)))
                return false;

            long totalWidth = 0L;
            long centerOffset = 0L;
            // The first pass only finds the centre of the last layer: earlier widths plus half the
            // last one. Widths 400 and 400 give centerOffset 600. Checked arithmetic throws
            // OverflowException instead of wrapping.
            for (int layer = 0; layer < OptionsCopier.cjeb(options); ++layer) {
                long layerWidth = ivn.cjht(options, layer);
                centerOffset = checked(totalWidth + layerWidth / 2);
                totalWidth = checked(totalWidth + layerWidth);
            }

            // Round trip: apply -centerOffset, then +centerOffset, and intersect the result with
            // the contours; the remaining difference is area the deepest layer cannot reach.
            List<List<Aura2.Geometry.ScaledPoint>> innerContours = Holder0302.bzpk(ivo.cjhv(contours, -centerOffset));
            if (false == innerContours.TrueAny())
                return false;

            List<List<List<Aura2.Geometry.ScaledPoint>>> restoredAreas = Holder1972.IntersectArea(
                new List<List<List<Aura2.Geometry.ScaledPoint>>> {
                    Holder1982.caci(innerContours, centerOffset, ConstantProvider.GetConstant(2), true)
                },
                new List<List<List<Aura2.Geometry.ScaledPoint>>> { contours });
            List<List<List<Aura2.Geometry.ScaledPoint>>> uncoveredAreas = Holder1952.ApplyBooleanArea(
                new List<List<List<Aura2.Geometry.ScaledPoint>>> { SingletonHolder5336.bzkw(contours) },
                restoredAreas, ConstantProvider.GetConstant(2), true, false);
            double contourPerimeter = contours.Sum(contour => Perimeter(contour));
            // The tolerance grows with the total perimeter plus a fixed term, so long thin
            // contours may lose proportionally more area before being rejected.
            double allowedUncoveredArea = ConstantProvider.NumericConstants(3) * contourPerimeter +
                                          ConstantProvider.NumericConstants(2);
            if (uncoveredAreas.Sum(PolygonArea) > allowedUncoveredArea)
                return false;

            // The second pass restarts the running width and places each layer at its own centre.
            // With widths 400 and 400, layer 0 sits at 200 plus the cjev extra and layer 1 at 600.
            totalWidth = 0L;
            for (int layer = 0; layer < OptionsCopier.cjeb(options); ++layer) {
                long layerWidth = ivn.cjht(options, layer);
                long layerCenter = checked(totalWidth + layerWidth / 2);
                long layerOffset = checked(layerCenter + (layer == 0 ? iub.cjev(options) : 0));
                List<List<Aura2.Geometry.ScaledPoint>> layerContours =
                    Holder0302.bzpk(ivo.cjhv(contours, -layerOffset));
                // A changed contour count means the offset split or lost a contour; partial tracks
                // are cleared so the caller never sees a half-built set.
                if (false == layerContours.TrueAny() || layerContours.Count != contours.Count) {
                    tracks.Clear();
                    return false;
                }

                foreach (List<Aura2.Geometry.ScaledPoint> contour in layerContours) {
                    // A degenerate contour is skipped instead of failing here, but the count check
                    // at the end then returns false.
                    if (null == contour || contour.Count < 3)
                        continue;

                    AdaptiveWallTrack track = SingletonHolder1776.cdjx();
                    SingletonHolder1796.cdkb(track, layer);
                    SingletonHolder1876.cdkr(track, true);
                    SingletonHolder1856.cdkn(track, false);
                    SingletonHolder1896.cdkv(track, layerWidth);
                    SingletonHolder1916.cdkz(track, iud.cjez(options));

                    // Every point carries the layer's full width, so the track has a constant
                    // width.
                    foreach (Aura2.Geometry.ScaledPoint point in contour)
                        SingletonHolder1756.cdjt(track).Add(new AdaptiveWallVariableWidthPoint(point, layerWidth));

                    tracks.Add(track);
                }

                totalWidth = checked(totalWidth + layerWidth);
            }

            // Succeeds only with exactly layers × contours tracks; for example, 2 layers and 3
            // contours need 6.
            return tracks.Count == OptionsCopier.cjeb(options) * contours.Count;
        }

        /// <summary>
        /// Builds the convex hull with a monotone chain over the distinct points sorted by X then
        /// Y. It accepts the contour when the hull exceeds the contour area by no more than the
        /// perimeter-based tolerance used above, so only nearly convex contours pass. Fewer than
        /// three distinct points, or points that are all collinear (popped because Cross &lt;= 0),
        /// give false.
        /// </summary>
        private static bool IsPlausibleGeometricMedialBranch(List<Aura2.Geometry.ScaledPoint> contour) {
            List<Aura2.Geometry.ScaledPoint> normalized = contour.Distinct()
                .OrderBy(point => point.X).ThenBy(point => point.Y).ToList();
            if (normalized.Count < 3)
                return false;

            List<Aura2.Geometry.ScaledPoint> lower = new List<Aura2.Geometry.ScaledPoint>();
            foreach (Aura2.Geometry.ScaledPoint point in normalized) {
                while (lower.Count >= 2 && Cross(lower[lower.Count - 2], lower[lower.Count - 1], point) <= 0.0)
                    lower.RemoveAt(lower.Count - 1);
                lower.Add(point);
            }

            List<Aura2.Geometry.ScaledPoint> upper = new List<Aura2.Geometry.ScaledPoint>();
            for (int index = normalized.Count - 1; index >= 0; --index) {
                Aura2.Geometry.ScaledPoint point = normalized[index];
                while (upper.Count >= 2 && Cross(upper[upper.Count - 2], upper[upper.Count - 1], point) <= 0.0)
                    upper.RemoveAt(upper.Count - 1);
                upper.Add(point);
            }

            // Each chain ends on the point where the other begins, so one endpoint is dropped from
            // each before joining them.
            lower.RemoveAt(lower.Count - 1);
            upper.RemoveAt(upper.Count - 1);
            List<Aura2.Geometry.ScaledPoint> hull = lower;
            hull.AddRange(upper);
            if (hull.Count < 3)
                return false;

            // The contour area uses its own point order, duplicates included, while the hull uses
            // the deduplicated points.
            double contourArea = Math.Abs(DoubleSignedArea(contour));
            double hullArea = Math.Abs(DoubleSignedArea(hull));
            double contourPerimeter = 0.0;
            for (int index = 0; index < contour.Count; ++index)
                contourPerimeter += Holder5182.cbbd(contour[index], contour[(index + 1) % contour.Count]);

            return hullArea - contourArea <=
                   ConstantProvider.NumericConstants(3) * contourPerimeter + ConstantProvider.NumericConstants(2);
        }

        private static double PolygonArea(List<List<Aura2.Geometry.ScaledPoint>> polygon) {
            return Math.Abs(Holder0212.bzos(polygon));
        }

        /// <summary>
        /// The z component of (b - a) × (c - a): positive for a counter-clockwise turn, zero for
        /// collinear points, negative for a clockwise turn.
        /// </summary>
        private static double Cross(Aura2.Geometry.ScaledPoint a, Aura2.Geometry.ScaledPoint b, Aura2.Geometry.ScaledPoint c) {
            return ((double)b.X - (double)a.X) * (c.Y - a.Y) - ((double)b.Y - (double)a.Y) * (c.X - a.X);
        }

        /// <summary>
        /// Shoelace sum over the closed ring, giving twice the signed area. The square (0,0),
        /// (1,0), (1,1), (0,1) gives 2, and an empty list gives 0.
        /// </summary>
        private static double DoubleSignedArea(IReadOnlyList<Aura2.Geometry.ScaledPoint> points) {
            double result = 0.0;
            for (int index = 0; index < points.Count; ++index) {
                Aura2.Geometry.ScaledPoint current = points[index];
                Aura2.Geometry.ScaledPoint next = points[(index + 1) % points.Count];
                result += (double)current.X * (double)next.Y - (double)current.Y * (double)next.X;
            }

            return result;
        }

        /// <summary>
        /// Includes the closing edge from the last point back to the first; an empty list gives 0.
        /// </summary>
        private static double Perimeter(IReadOnlyList<Aura2.Geometry.ScaledPoint> points) {
            double result = 0.0;
            for (int index = 0; index < points.Count; ++index) {
                result += Holder5182.cbbd(points[index],
                    points[(index + 1) % points.Count]);
            }

            return result;
        }

        /// <summary>
        /// Every track is kept unless cdhx is true, cdib is false and it has at least two points.
        /// Such a track is dropped only if the chord from last to first plus its summed segment
        /// lengths stays below half its smallest point width. For example, a minimum width of 400
        /// gives a threshold of 200, and a chord of 50 plus segments of 60 and 60 totals 170, so
        /// the track is dropped.
        /// </summary>
        internal static List<AdaptiveWallTrack> FilterShortTracks(List<AdaptiveWallTrack> tracks) {
            return tracks.Where(track => {
                List<AdaptiveWallVariableWidthPoint> points = SingletonHolder1756.cdjt(track);
                if (false == SingletonHolder1516.cdhx(track) || SingletonHolder1536.cdib(track) || points.Count < 2)
                    return true;

                // Integer division, so an odd minimum width rounds down; 401 gives 200.
                long halfMinimumWidth = points.Min(point => SingletonHolder2116.cdmn(ref point)) / 2;
                AdaptiveWallVariableWidthPoint last = points[points.Count - 1];
                AdaptiveWallVariableWidthPoint first = points[0];
                long length = Holder5182.cbbd(SingletonHolder2106.cdml(ref last), SingletonHolder2106.cdml(ref first));
                if (length >= halfMinimumWidth)
                    return true;

                for (int index = 0; index + 1 < points.Count; ++index) {
                    AdaptiveWallVariableWidthPoint current = points[index];
                    AdaptiveWallVariableWidthPoint next = points[index + 1];
                    length += Holder5182.cbbd(SingletonHolder2106.cdml(ref current), SingletonHolder2106.cdml(ref next));
                    if (length >= halfMinimumWidth)
                        return true;
                }

                return false;
            }).ToList();
        }

        /// <summary>
        /// Uses the index the lookup returns for the track's cdht value. If that is negative, it
        /// uses the first point that looks up to a non-negative index, and if none does, it stores
        /// -1.
        /// </summary>
        private static void AssignTrackIndices(IEnumerable<AdaptiveWallTrack> tracks,
            List<List<Aura2.Geometry.ScaledPoint>> island) {
            SegmentGroup trackLookup = iul.cjfp(island);
            foreach (AdaptiveWallTrack track in tracks) {
                int index = ivs.cjid(trackLookup, SingletonHolder1496.cdht(track));
                if (index < 0) {
                    index = SingletonHolder1756.cdjt(track)
                        .Select(point => ivs.cjid(trackLookup, SingletonHolder2106.cdml(ref point)))
                        .FirstOrDefault(pointIndex => pointIndex >= 0, -1);
                }

                SingletonHolder1816.cdkf(track, index);
            }
        }

        /// <summary>
        /// Converts each track into a polyline from the options and, when that polyline is
        /// non-empty, into polygons using the track's cdif value. The polygons are unioned under
        /// NonZero and then intersected with the island under EvenOdd, which applies to both
        /// inputs, so nested island contours act as holes. With no polygons, the empty result from
        /// cdch is returned without clipping.
        /// </summary>
        private static ExPolygonsD BuildOuterIslandArea(IEnumerable<AdaptiveWallTrack> tracks,
            List<List<Aura2.Geometry.ScaledPoint>> island, AdaptiveWallPlannerOptions options) {
            List<List<List<Aura2.Geometry.ScaledPoint>>> areaPolygons = new List<List<List<Aura2.Geometry.ScaledPoint>>>();
            foreach (AdaptiveWallTrack track in tracks) {
                List<Segment> polyline = hin.cghy(track, hik.cghs(options), hil.cghu(options), him.cghw(options));
                if (polyline.TrueAny()) {
                    areaPolygons.AddRange(Holder1532.bzyw(new List<List<Segment>> { polyline },
                        SingletonHolder1556.cdif(track), true, true, "outer treatment area",
                        ConstantProvider.NumericConstants(2)));
                }
            }

            if (false == areaPolygons.TrueAny())
                return SingletonHolder0786.cdch();

            ExPolygonsD unionResult = Clip(ClipType.Union, SingletonHolder0666.cdbj(areaPolygons),
                Holder3732.capu(), FillRule.NonZero);
            return Clip(ClipType.Intersection, Paths(unionResult),
                SingletonHolder0666.cdbj(new[] { island }), FillRule.EvenOdd);
        }

        /// <summary>
        /// Flattens every polygon's paths from iwh.cjjh into one PathsD, as the subject or clip
        /// input for Clip.
        /// </summary>
        private static PathsD Paths(ExPolygonsD polygons) {
            return Holder3512.caoc(polygons.SelectMany(polygon => iwh.cjjh(polygon)));
        }

        /// <summary>
        /// Adds the subject paths, then the clip paths, and executes into a PolyTreeD. An execution
        /// that reports failure raises InvalidOperationException instead of returning a partial
        /// tree.
        /// </summary>
        private static ExPolygonsD Clip(ClipType clipType, PathsD subject, PathsD clip, FillRule fillRule) {
            ClipperD clipper = Holder3792.caqg(6);
            ivt.cjif(clipper, false);
            Holder3802.caqi(clipper, subject);
            SelfInstanceHolder299.ccct(clipper, clip);
            PolyTreeD solution = SelfInstanceHolder292.cccf();
            if (false == SelfInstanceHolder293.ccch(clipper, clipType, fillRule, solution))
                throw new InvalidOperationException(StringTable.GetFormatString(16573));

            return SingletonHolder0776.cdcf(solution);
        }

        /// <summary>
        /// Returns true without checking when the context is null or cjih is non-zero. Otherwise
        /// every selected cell must have both ivw and ivx links and a valid linked cell whose own
        /// link leads back to it. Those two links must appear swapped on the linked cell, and each
        /// site relation must point back both ways. Every selected region's cell must be valid and
        /// refer back to that region. The first violation returns false.
        /// </summary>
        private static bool IsWallTopologyConsistent(TrackPlanContext planContext) {
            if (null == planContext || ivu.cjih(planContext) != 0)
                return true;

            foreach (WallCell cell in ivv.cjij(planContext).Where(cell => CellChecker.cjjj(cell))) {
                if (null == ivw.cjil(cell) || null == ivx.cjin(cell))
                    return false;

                WallCell linkedCell = CellLinkResolver.cjip(cell);
                if (null == linkedCell || false == ivz.cjir(linkedCell) ||
                    false == ReferenceEquals(CellLinkResolver.cjip(CellLinkResolver.cjip(cell)), cell))
                    return false;

                if (false == ReferenceEquals(ivw.cjil(CellLinkResolver.cjip(cell)), ivx.cjin(cell)) ||
                    false == ReferenceEquals(ivx.cjin(CellLinkResolver.cjip(cell)), ivw.cjil(cell)))
                    return false;

                if (null != iwa.cjit(cell) && false == ReferenceEquals(SiteLookup.cjiv(iwa.cjit(cell)), cell))
                    return false;

                if (null != SiteLookup.cjiv(cell) && false == ReferenceEquals(iwa.cjit(SiteLookup.cjiv(cell)), cell))
                    return false;
            }

            foreach (WallTrack2 region in iwc.cjix(planContext).Where(region => TrackChecker.cjjl(region))) {
                WallCell regionCell = iwd.cjiz(region);
                if (null == regionCell || false == ivz.cjir(regionCell) ||
                    false == ReferenceEquals(ivw.cjil(iwd.cjiz(region)), region))
                    return false;
            }

            return true;
        }
    }
}
