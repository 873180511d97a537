/*
 * Chooses and merges outer wall paths for one layer and tidies inset segments. PlanAdaptiveWalls
 * splits the outer perimeters into a pair of path groups, using the previous and next layers'
 * perimeters. It plans each entry of the first group with WallPlanner, flattens the results and
 * unions the second group back in. PartitionWallPaths and SplitWallPaths build such pairs by
 * intersecting with a boundary or with previous perimeters. MergeCloseInsets passes each inset to
 * InsetProcessor2, MergeInsetSegments combines an inset's two segment lists index by index, and
 * FindBestContourMatch picks the previous-layer contour that best fits the current walls.
 */
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset;
using Aura2.SettingsDB.Models;
using Aura2.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Aura2.EntityFiller.MicroLayer
{
    public partial class MicroLayerMacro : MicroLayerBase
    {
        /// <summary>
        /// The result has three outcomes: null for empty input, the input list itself when the
        /// adaptive setting is off or the offset factor is zero, or a newly built union of planned
        /// and unplanned paths.
        /// </summary>
        private List<List<List<ScaledPoint>>> PlanAdaptiveWalls(SessionSet sessionSet, List<List<List<ScaledPoint>>> outerPerimeters, bool applyWallTransitionOffset, List<List<List<ScaledPoint>>> previousOuterPerimeters, List<List<List<ScaledPoint>>> nextOuterPerimeters, CancellationToken cancellationToken = default, Action<AdaptiveWallPlanningStage>? stageCallback = null)
        {
            cancellationToken.ThrowIfCancellationRequested();
            if (outerPerimeters.TrueAny() is false)
            {
                // Callers receive null rather than an empty list here, so they must check for it.
                return null;
            }

            // The `||` short-circuits, so the offset factor is read only when the adaptive setting
            // is on; a factor of exactly zero disables planning.
            if (Holder1723.ChangeAdaptiveBiggestShell(SingletonHolder2975.GetSettings(sessionSet)) is false || Holder3563.GetTransactOffsetFactor(SingletonHolder2975.GetSettings(sessionSet)) == 0)
            {
                return outerPerimeters;
            }

            // The next layer's perimeters take part in the split only when
            // applyWallTransitionOffset is set; the simple splitter sees only the previous layer.
            var adaptiveWallGeometry = applyWallTransitionOffset
                ? WallSplitter.Split(outerPerimeters, true, previousOuterPerimeters, nextOuterPerimeters)
                : SimpleWallSplitter.Split(this, outerPerimeters, previousOuterPerimeters);

            var finalOuterPolygons = new List<List<List<List<ScaledPoint>>>>();
            // Each entry of Item1 is planned on its own and receives its index. Cancellation is
            // checked before every entry, so a long run can stop between entries.
            for (var integer = 0; integer < adaptiveWallGeometry.Item1.Count; integer++)
            {
                cancellationToken.ThrowIfCancellationRequested();
                finalOuterPolygons.Add(WallPlanner.Plan(this, sessionSet, Holder3563.GetTransactOffsetFactor(SingletonHolder2975.GetSettings(sessionSet)), adaptiveWallGeometry.Item1[integer], StringTable.GetFormatString(61783), integer, cancellationToken, stageCallback).ToList());
            }

            // The per-entry results are one nesting level deeper than a path set. MakeAHugeMess
            // brings them down to a single path set, which is then cloned.
            var unionHugePolygons = SingletonHolder5622.ClonePaths(PolygonHelper.MakeAHugeMess(finalOuterPolygons));
            // Item2 paths skip planning. If planning produced paths, Item2 is unioned with them;
            // if planning produced nothing, a clone of Item2 alone is returned.
            if (adaptiveWallGeometry.Item2.TrueAny())
            {
                unionHugePolygons = unionHugePolygons.TrueAny()
                    ? Holder0132.UnionPaths(unionHugePolygons.Concat(adaptiveWallGeometry.Item2).ToList())
                    : SingletonHolder5622.ClonePaths(adaptiveWallGeometry.Item2);
            }

            return unionHugePolygons;
        }

        private (List<List<List<ScaledPoint>>> current, List<List<List<ScaledPoint>>> closeInside) PartitionWallPaths(List<List<List<ScaledPoint>>> currentOuterPerimeters, List<List<List<ScaledPoint>>> previousOuterPerimeters)
        {
            // The boundary is queried once for the check and again for the intersection. With no
            // boundary, the inside part is an empty list.
            var transitionInsidePolygons = OuterBoundaryProvider.GetOuterBoundary(this).TrueAny()
                ? Holder1972.IntersectArea(currentOuterPerimeters, OuterBoundaryProvider.GetOuterBoundary(this))
                : new List<List<List<ScaledPoint>>>();
            // When some of the current perimeters fall inside the boundary, the split input comes
            // from ApplyBooleanArea against that boundary; otherwise a clone of all current
            // perimeters is split. In both cases no next layer is given.
            var adaptiveWallGeometry = WallSplitter.Split(
                transitionInsidePolygons.TrueAny()
                    ? Holder1952.ApplyBooleanArea(currentOuterPerimeters, OuterBoundaryProvider.GetOuterBoundary(this), ConstantProvider.GetConstant(2), true, false)
                    : SingletonHolder5622.ClonePaths(currentOuterPerimeters),
                false,
                previousOuterPerimeters,
                null);
            if (transitionInsidePolygons.TrueAny())
            {
                // The inside parts are appended to the second list of the pair, next to whatever
                // the splitter placed there.
                adaptiveWallGeometry.Item2.AddRange(SingletonHolder5622.ClonePaths(transitionInsidePolygons));
            }

            // The splitter's tuple converts to the named return tuple by position, so Item2
            // becomes closeInside.
            return adaptiveWallGeometry;
        }

        internal static (List<List<List<ScaledPoint>>> current, List<List<List<ScaledPoint>>> next) SplitWallPaths(List<List<List<ScaledPoint>>> currentOuterPerimeters, bool wallCoMp, List<List<List<ScaledPoint>>> previousOuterPerimeters, List<List<List<ScaledPoint>>> nextOuterPerimeters = null)
        {
            // When next perimeters are supplied, the current perimeters and wallCoMp are ignored.
            // The pair becomes a clone of previous (or an empty list when previous is null) and a
            // clone of next.
            if (nextOuterPerimeters != null)
            {
                var cms = previousOuterPerimeters is null ? null : SingletonHolder5622.ClonePaths(previousOuterPerimeters);
                if (cms is null)
                {
                    cms = new List<List<List<ScaledPoint>>>();
                }

                return (cms, SingletonHolder5622.ClonePaths(nextOuterPerimeters));
            }

            // The remaining checks run in order, and the first one that matches decides the split.
            if (currentOuterPerimeters.TrueAny() is false)
            {
                return (new List<List<List<ScaledPoint>>>(), new List<List<List<ScaledPoint>>>());
            }

            if (wallCoMp is false)
            {
                // With wallCoMp off, all current paths go into the first list.
                return (SingletonHolder5622.ClonePaths(currentOuterPerimeters), new List<List<List<ScaledPoint>>>());
            }

            if (previousOuterPerimeters.TrueAny() is false)
            {
                // With no previous perimeters, all current paths go into the second list.
                return (new List<List<List<ScaledPoint>>>(), SingletonHolder5622.ClonePaths(currentOuterPerimeters));
            }

            // The first list is the area current shares with previous. The second comes from
            // ApplyBooleanArea of current against previous with offset 0.
            return (Holder1972.IntersectArea(currentOuterPerimeters, previousOuterPerimeters), Holder1952.ApplyBooleanArea(currentOuterPerimeters, previousOuterPerimeters, 0, true, true));
        }

        public void MergeCloseInsets(SessionSet sessionSet, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            // There is nothing to do when TrueAny reports no insets.
            if (_insetsXPlastic.TrueAny() is false)
            {
                return;
            }

            foreach (var inset in _insetsXPlastic)
            {
                cancellationToken.ThrowIfCancellationRequested();
                // Insets are handled in list order, and cancellation is checked before each one.
                InsetProcessor2.Process(this, inset, sessionSet, cancellationToken);
            }
        }

        private void MergeInsetSegments(IInsetXPlastic inset, SessionSet sessionSet, CancellationToken cancellationToken)
        {
            // Null insets and those flagged by ShouldSkipMerge return early, so they are not
            // finalized either.
            if (inset is null || InsetMergeCheck.ShouldSkipMerge(inset))
            {
                return;
            }

            // The group size and the squared distance limit are computed once and reused for every
            // index.
            int combineCloseInsetsGroupSize = DistanceCalculator2.GetGroupSize(SingletonHolder2975.GetSettings(sessionSet), Holder2493.GetIslandPathMode(this));
            long limitCombineDistanceSquared = MinimumGapCalculator.Calculate(combineCloseInsetsGroupSize).Item2;
            // The loop walks down from the larger of the two counts so that RemoveAt only shifts
            // indices that were already handled. For example, with 3 and 5 segments, x runs 4..0,
            // and bufferZone0 is null for x = 4 and 3.
            for (var x = Math.Max(InsetSegmentsA.GetSegments(inset).Count, InsetSecondarySource.GetSegments(inset).Count) - 1; x >= 0; x--)
            {
                cancellationToken.ThrowIfCancellationRequested();
                var bufferZone0 = x < InsetSegmentsA.GetSegments(inset).Count ? InsetSegmentsA.GetSegments(inset)[x] : null;
                var bufferZone1 = x < InsetSecondarySource.GetSegments(inset).Count ? InsetSecondarySource.GetSegments(inset)[x] : null;
                var (combineCloseInsetsGroup0, combineCloseInsetsGroup1) = Holder561.CombineCloseInsetParts(bufferZone0, bufferZone1, limitCombineDistanceSquared, combineCloseInsetsGroupSize, Holder2493.GetIslandPathMode(this), x);
                // A non-empty combined result replaces the entry at x. An empty result removes the
                // entry, but only if x lies within that list.
                if (combineCloseInsetsGroup0.TrueAny())
                {
                    InsetSegmentsA.GetSegments(inset)[x] = combineCloseInsetsGroup0;
                }
                else if (x < InsetSegmentsA.GetSegments(inset).Count)
                {
                    InsetSegmentsA.GetSegments(inset).RemoveAt(x);
                }

                if (combineCloseInsetsGroup1.TrueAny())
                {
                    InsetSecondarySource.GetSegments(inset)[x] = combineCloseInsetsGroup1;
                }
                else if (x < InsetSecondarySource.GetSegments(inset).Count)
                {
                    InsetSecondarySource.GetSegments(inset).RemoveAt(x);
                }
            }

            // Finalization runs once, after both lists have been rewritten.
            InsetPlasticFinalizer.Apply(inset, true);
        }

        private List<List<ScaledPoint>> FilterByMaskRules(List<List<ScaledPoint>> currentWalls, SessionSet sessionSet)
        {
            // When both mask rules are zero, the same list instance is returned unfiltered.
            if (SingletonHolder3415.GetPrimaryMaskRule(SingletonHolder2975.GetSettings(sessionSet)) == 0 && SingletonHolder3425.GetSecondaryMaskRule(SingletonHolder2975.GetSettings(sessionSet)) == 0)
            {
                return currentWalls;
            }

            return MaskFilter.Apply(currentWalls, IslandSourceProvider.GetIslands(this));
        }

        /// <summary>
        /// Returns a contour from previousWalls that matches currentWalls, or currentWalls itself
        /// when none qualifies.
        /// </summary>
        internal static List<List<ScaledPoint>> FindBestContourMatch(List<List<ScaledPoint>> currentWalls, List<List<List<ScaledPoint>>> previousWalls)
        {
            if (currentWalls.TrueAny() is false || previousWalls.TrueAny() is false)
            {
                return currentWalls;
            }

            // Only previous contours accepted by IsCandidateContour are considered.
            var validPolygons = previousWalls.Where(DelegateCache.DelegateHandlers.IsCandidateContour).ToList();
            if (validPolygons.Count == 0)
            {
                return currentWalls;
            }

            var testPoints = PointAreaCalculator.GetSamplePoints(currentWalls, ConstantProvider.GetConstant(36));
            var candidate = CandidateFactory.Create();
            // With a single candidate, it is returned if any sample point lies inside it or if it
            // intersects the current walls. The current walls are returned only when neither
            // holds.
            if (validPolygons.Count == 1)
            {
                candidate.Contour = validPolygons[0];
                if (testPoints.Any(candidate.ContainsPoint))
                {
                    return candidate.Contour;
                }

                if (Holder1312.Intersect(currentWalls, candidate.Contour).TrueAny() is false)
                {
                    return currentWalls;
                }

                return candidate.Contour;
            }

            // The first candidate for which any sample point has relation 1 wins at once.
            // Candidates where some point had relation -1, and none had relation 1, are collected.
            var wallInside = new List<List<List<ScaledPoint>>>();
            foreach (var currentPolygon in validPolygons)
            {
                var isOnBoundary = false;
                foreach (var point in testPoints)
                {
                    var relation = ContourRelation.GetRelation(point, currentPolygon);
                    if (relation == 1)
                    {
                        return currentPolygon;
                    }

                    if (relation == -1)
                    {
                        isOnBoundary = true;
                    }
                }

                if (isOnBoundary)
                {
                    wallInside.Add(currentPolygon);
                }
            }

            // A single collected candidate is returned without measuring.
            if (wallInside.Count == 1)
            {
                return wallInside[0];
            }

            // Otherwise the collected candidates are compared, or every valid one if none were
            // collected. Only a strictly larger intersection measure replaces the best, so on a
            // tie the earlier polygon stays.
            var comparePolygons = wallInside.TrueAny() ? wallInside : validPolygons;
            List<List<ScaledPoint>> bestPolygon = null;
            double bestOverlap = ConstantProvider.NumericConstants(7);
            foreach (var comparePolygon in comparePolygons.Where(DelegateCache.DelegateHandlers.IsMeasurableContour))
            {
                var overlap = ContourMeasure.Measure(Holder1312.Intersect(currentWalls, comparePolygon));
                if (overlap <= bestOverlap)
                {
                    continue;
                }

                bestOverlap = overlap;
                bestPolygon = comparePolygon;
            }

            // If no intersection measure exceeded the starting value, the current walls are
            // returned.
            return bestPolygon ?? currentWalls;
        }
    }
}
