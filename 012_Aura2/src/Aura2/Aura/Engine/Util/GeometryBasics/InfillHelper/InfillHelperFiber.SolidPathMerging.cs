/*
 * Joins fiber solid infill segments into longer continuous paths. MergeConnectableSolidPaths
 * merges paths greedily, and FindBestConnection tries each orientation pair and scores it by the
 * transition segment that links the two paths. FindNextConnectedSegments orders a set of segments
 * along a direction and chains them through short transitions that stay inside the area. Small
 * static predicates test whether endpoints are aligned, whether a segment or point lies inside the
 * area, and even-odd polygon containment. Solid angles are chosen per macro layer, and rhombic
 * grid infill is gathered island by island; every loop checks arbf for cancellation.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.PostProcessors;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.Slicer;
using Aura2.SettingsDB.Factory;

#endregion

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public partial class InfillHelperFiber
    {
        /// <summary>
        /// Returns null in several cases: either path list has at most one entry, any target path
        /// is empty, fewer than two candidates remain, the projections are equal, or any segment
        /// cannot be linked. Candidates come from the source path ranked first by SumSegmentLengths
        /// and are then filtered by state.ardj.
        /// </summary>
        private List<Segment> FindNextConnectedSegments(List<List<Segment>> sourcePaths, List<List<Segment>> targetPaths, List<List<ScaledPoint>> area, List<Segment> segments, int maxTransitionLength)
        {
            FillState state = FillStateFactory.cfls();
            if (targetPaths.Count <= 1)
            {
                return null;
            }
            arbf.ThrowIfCancellationRequested();
            state.ardf = segments;
            if (sourcePaths.Count <= 1)
            {
                return null;
            }
            if (targetPaths.Any(DelegateCache.ComparisonDelegates.IsEmptySegmentList))
            {
                return null;
            }
            var candidates = sourcePaths.OrderByDescending(DelegateCache.ComparisonDelegates.SumSegmentLengths).First().Where(state.ardj).ToList();
            if (candidates.Count < 2)
            {
                return null;
            }
            var firstSegment = state.ardf.First();
            // The reference vector is built by bygj from the first segment's two endpoints.
            // Projecting the first and last candidates onto it decides which way the sorted
            // segments run.
            state.ardg = SingletonHolder1375.bygj(ScaledPointConverter2.CreateScaledPoint(firstSegment), SegmentStartPoint.bwcf(firstSegment));
            var startProjection = ProjectionCalculator.cflu(candidates.First(), state.ardg);
            var endProjection = ProjectionCalculator.cflu(candidates.Last(), state.ardg);
            // Equal projections give no direction to order the segments along, so no chain is
            // built.
            if (startProjection == endProjection)
            {
                return null;
            }
            var orderedSegments = state.ardf.OrderBy(state.euxg).ToList();
            // The segments are reversed so that the chain starts at the end nearest the first
            // candidate, which is the one used for the joint.
            if (startProjection > endProjection)
            {
                orderedSegments.Reverse();
            }
            var joint = SegmentJoiner.cflw(orderedSegments.First(), candidates.First());
            var result = new List<Segment> { joint };
            // state.ardh always holds the last segment accepted before the next pairs are built
            // through state.euxh.
            state.ardh = joint;
            foreach (var segment in orderedSegments.Skip(1))
            {
                arbf.ThrowIfCancellationRequested();
                // Each segment is offered both as is and in its bypl form, and each form is mapped
                // to a (segment, transition) pair. The pairs are tried in ExtractSegment order.
                var pairs = new Segment[] { segment, SingletonHolder2555.bypl(segment) }
                    .Select(state.euxh)
                    .OrderBy(DelegateCache.ComparisonDelegates.ExtractSegment)
                    .ToList();
                var found = false;
                foreach (var pair in pairs)
                {
                    arbf.ThrowIfCancellationRequested();
                    // The first pair whose transition is no longer than maxTransitionLength and
                    // passes cfly against the area is taken. If no pair passes for a segment, the
                    // whole chain fails.
                    if (SingletonHolder1345.bygd(pair.Item2) <= maxTransitionLength && PointInAreaChecker.cfly(pair.Item2, area))
                    {
                        // A zero-length transition is not stored, so the segment follows the
                        // previous one directly.
                        if (SingletonHolder1345.bygd(pair.Item2) > 0)
                        {
                            result.Add(pair.Item2);
                        }
                        result.Add(pair.Item1);
                        state.ardh = pair.Item1;
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    return null;
                }
            }
            return result;
        }
        /// <summary>
        /// Takes the sum of the two endpoints' coordinates, divided by a constant, and takes its
        /// dot product with the perpendicular (-direction.Y, direction.X). With direction (1,0) the
        /// key is midY, and with direction (0,1) it is -midX. Segments therefore sort by their
        /// offset across the direction.
        /// </summary>
        private static double ComputeSegmentSortKey(Segment segment, ScaledPoint direction)
        {
            var midX = ((double)SegmentStartPoint.bwcf(segment).X + (double)ScaledPointConverter2.CreateScaledPoint(segment).X) / ConstantProvider.NumericConstants(3);
            var midY = ((double)SegmentStartPoint.bwcf(segment).Y + (double)ScaledPointConverter2.CreateScaledPoint(segment).Y) / ConstantProvider.NumericConstants(3);
            return midX * -direction.Y + midY * direction.X;
        }
        /// <summary>
        /// Compares the bypp sums of start-to-start plus end-to-end distances with the crossed
        /// pairing. Only when the same-order sum is strictly larger is the bypl form returned; a
        /// tie returns the segment unchanged.
        /// </summary>
        private static Segment PickNearerEndpoint(Segment segment, Segment reference)
        {
            var sameDirection = SingletonHolder2575.bypp(SingletonHolder1375.bygj(SegmentStartPoint.bwcf(segment), SegmentStartPoint.bwcf(reference))) + SingletonHolder2575.bypp(SingletonHolder1375.bygj(ScaledPointConverter2.CreateScaledPoint(segment), ScaledPointConverter2.CreateScaledPoint(reference)));
            var reversedDirection = SingletonHolder2575.bypp(SingletonHolder1375.bygj(ScaledPointConverter2.CreateScaledPoint(segment), SegmentStartPoint.bwcf(reference))) + SingletonHolder2575.bypp(SingletonHolder1375.bygj(SegmentStartPoint.bwcf(segment), ScaledPointConverter2.CreateScaledPoint(reference)));
            if (sameDirection > reversedDirection)
            {
                return SingletonHolder2555.bypl(segment);
            }
            else
            {
                return segment;
            }
        }
        /// <summary>Tries to merge the specified circular solid segments. If the area is too wide to be filled, they are left separated.</summary>
        /// <returns>The joined path lists.</returns>
        public List<List<Segment>> MergeConnectableSolidPaths(List<List<Segment>> paths, List<List<ScaledPoint>> area, List<Segment> scanLines, int maxTransitionLength)
        {
            arbf.ThrowIfCancellationRequested();
            // Each round merges the single best pair and removes one path, so there are at most
            // Count-1 rounds of O(n²) FindBestConnection calls. The loop stops early once no pair
            // connects, and the list passed in is mutated and returned.
            while (paths.Count > 1)
            {
                arbf.ThrowIfCancellationRequested();
                List<Segment> bestPath = null;
                long bestLength = ConstantProvider.evqn(0);
                var bestFirst = -1;
                var bestSecond = -1;
                for (var first = 0; first < paths.Count - 1; first += 1)
                {
                    arbf.ThrowIfCancellationRequested();
                    for (var second = first + 1; second < paths.Count; second += 1)
                    {
                        arbf.ThrowIfCancellationRequested();
                        var connection = FindBestConnection(paths[first], paths[second], area, scanLines, maxTransitionLength);
                        var merged = connection.Item1;
                        var length = connection.Item2;
                        // Only a strictly shorter transition replaces the best one, so on ties the
                        // earliest (first, second) pair wins.
                        if (merged != null && length < bestLength)
                        {
                            bestFirst = first;
                            bestSecond = second;
                            bestLength = length;
                            bestPath = merged;
                        }
                    }
                }
                if (bestPath == null)
                {
                    break;
                }
                // bestSecond is always greater than bestFirst, so removing it leaves the merged
                // path at bestFirst in place.
                paths[bestFirst] = bestPath;
                paths.RemoveAt(bestSecond);
            }
            return paths;
        }
        /// <summary>
        /// Tries four joins: firstPath or its byfz form, followed by secondPath or its byfz form.
        /// The transition runs from the last segment of the first variant to the start of the
        /// second. It returns the join with the shortest accepted transition, or null with the
        /// initial bestLength when none passes.
        /// </summary>
        private (List<Segment>, long ) FindBestConnection(List<Segment> firstPath, List<Segment> secondPath, List<List<ScaledPoint>> area, List<Segment> scanLines, int maxTransitionLength)
        {
            arbf.ThrowIfCancellationRequested();
            List<Segment> best = null;
            var secondVariants = new[] { secondPath, SingletonHolder1325.byfz(secondPath) };
            long bestLength = ConstantProvider.evqn(0);
            var firstVariants = new[] { firstPath, SingletonHolder1325.byfz(firstPath) };
            for (var j = 0; j < firstVariants.Length; j += 1)
            {
                var candidate = ChainCandidateFactory.cfmc();
                candidate.ardm = firstVariants[j];
                arbf.ThrowIfCancellationRequested();
                for (var m = 0; m < secondVariants.Length; m += 1)
                {
                    var link = ChainLinkFactory.cfme();
                    link.ardo = candidate;
                    link.ardn = secondVariants[m];
                    arbf.ThrowIfCancellationRequested();
                    var transition = SingletonHolder1305.byfv(ScaledPointConverter2.CreateScaledPoint(link.ardo.ardm.Last()), SegmentStartPoint.bwcf(link.ardn.First()));
                    // A transition is rejected when it is not shorter than the best so far or
                    // longer than the limit. These cheap length checks run before the area and
                    // collision tests.
                    if (SingletonHolder1345.bygd(transition) >= bestLength)
                    {
                        continue;
                    }
                    if (SingletonHolder1345.bygd(transition) > maxTransitionLength)
                    {
                        continue;
                    }
                    if (!PointInAreaChecker.cfly(transition, area))
                    {
                        continue;
                    }
                    // Only the scan lines selected by link.ardp for this combination are tested
                    // for collision, and a zero-length transition skips the test.
                    var nearbyLines = scanLines.Where(link.ardp).ToList();
                    if (SingletonHolder1345.bygd(transition) > 0 && CollisionChecker.cfmg(this, new List<Segment> { transition }, nearbyLines))
                    {
                        continue;
                    }
                    // The combined path is a new list, so firstPath and secondPath themselves are
                    // not changed here.
                    best = new List<Segment>(link.ardo.ardm);
                    if (SingletonHolder1345.bygd(transition) > 0)
                    {
                        best.Add(transition);
                    }
                    best.AddRange(link.ardn);
                    bestLength = SingletonHolder1345.bygd(transition);
                }
            }
            return (best, bestLength);
        }
        /// <summary>
        /// True when both endpoint pairs lie within the GetConstant(89) tolerance, matched in the
        /// same order or crossed (start to end and end to start).
        /// </summary>
        private static bool AreSegmentEndpointsAligned(Segment first, Segment second)
        {
            if (PointNearnessChecker.cfmi(SegmentStartPoint.bwcf(first), SegmentStartPoint.bwcf(second), ConstantProvider.GetConstant(89)) && PointNearnessChecker.cfmi(ScaledPointConverter2.CreateScaledPoint(first), ScaledPointConverter2.CreateScaledPoint(second), ConstantProvider.GetConstant(89)))
            {
                return true;
            }
            else
            {
                if (PointNearnessChecker.cfmi(SegmentStartPoint.bwcf(first), ScaledPointConverter2.CreateScaledPoint(second), ConstantProvider.GetConstant(89)))
                {
                    return PointNearnessChecker.cfmi(ScaledPointConverter2.CreateScaledPoint(first), SegmentStartPoint.bwcf(second), ConstantProvider.GetConstant(89));
                }
                else
                {
                    return false;
                }
            }
        }
        private static bool IsDistanceGreaterThan(ScaledPoint first, ScaledPoint second, long limit)
        {
            return SingletonHolder2575.bypp(SingletonHolder1375.bygj(first, second)) <= limit;
        }
        /// <summary>
        /// A zero-length segment always counts as inside. Otherwise, points at
        /// length*c/GetConstant(12) for c from 1 to GetConstant(8) are sampled, and the method
        /// returns false at the first sample that cfmm reports outside the area.
        /// </summary>
        private static bool IsSegmentInsideArea(Segment segment, List<List<ScaledPoint>> area)
        {
            if (SingletonHolder1345.bygd(segment) == 0)
            {
                return true;
            }
            else
            {
                for (var c = 1; c <= ConstantProvider.GetConstant(8); c += 1)
                {
                    if (!PointInsideChecker2.cfmm(SegmentPointSampler.cfmk(segment, SingletonHolder1345.bygd(segment) * c / ConstantProvider.GetConstant(12)), area))
                    {
                        return false;
                    }
                }
                return true;
            }
        }
        /// <summary>
        /// Even-odd rule: polygons where byhd returns 1 are counted, and an odd count means inside.
        /// For example, a point inside an outer boundary and inside one hole gives a count of 2, so
        /// it is outside. A result of -1 for any polygon returns true at once.
        /// </summary>
        private static bool IsPointInsidePolygons(ScaledPoint point, List<List<ScaledPoint>> polygons)
        {
            var insideCount = 0;
            foreach (var polygon in polygons)
            {
                int location = SingletonHolder1475.byhd(point, polygon);
                if (location == -1)
                {
                    return true;
                }
                if (location == 1)
                {
                    insideCount += 1;
                }
            }
            return insideCount % 2 == 1;
        }
        /// <summary>Gets the current angle for solid.</summary>
        /// <param name="solidFiberData">settings.</param>
        /// <param name="macroLayerNumber">The macro layer number.</param>
        public int GetCurrentAngleForSolid(in SolidFiberInfillData solidFiberData, int macroLayerNumber)
        {
            // The angle list is cycled by layer number. With angles [0, 90], layer 5 gives 5 % 2 =
            // 1, so the angle is 90. A null or empty list gives 0, and so does a negative layer
            // number, because its remainder matches no index.
            if (SolidFiberDataAccessor.cfmo(solidFiberData) != null && SolidFiberDataAccessor.cfmo(solidFiberData).Count > 0)
            {
                var b = macroLayerNumber % SolidFiberDataAccessor.cfmo(solidFiberData).Count;
                for (var d = 0; d < SolidFiberDataAccessor.cfmo(solidFiberData).Count; d += 1)
                {
                    if (b == d)
                    {
                        return SolidFiberDataAccessor.cfmo(solidFiberData)[d];
                    }
                }
                return 0;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>Gets the rombic infill.</summary>
        /// <param name="islands">The islands.</param>
        /// <param name="partBoundingBox">The part bounding box.</param>
        /// <param name="rombicGridInfillData">The settings.</param>
        public virtual (List<PolygonFiber>, List<Segment>) GetRombicInfill(List<List<List<ScaledPoint>>> islands, BoundingBox partBoundingBox, in RombicGridInfillData rombicGridInfillData, List<List<List<ScaledPoint>>> plasticCenterlineSurface = null)
        {
            // Each island is filled separately by cfmq, using the centerline surface that cfju
            // selects for that island. Results are appended in island order, and null or empty
            // results are skipped, so both returned lists are non-null even when nothing is
            // produced.
            arbf.ThrowIfCancellationRequested();
            var polygons = new List<PolygonFiber>();
            var segments = new List<Segment>();
            foreach (var island in islands)
            {
                arbf.ThrowIfCancellationRequested();
                var result = GridInfillGenerator.cfmq(this, island, partBoundingBox, rombicGridInfillData, CenterlineSelector.cfju(plasticCenterlineSurface, island));
                if (result.Item1 != null && result.Item1.Any())
                {
                    polygons.AddRange(result.Item1);
                }
                if (result.Item2 != null && result.Item2.Any())
                {
                    segments.AddRange(result.Item2);
                }
            }
            return (polygons, segments);
        }
    }
} // Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
