/*
 * Orders infill paths for travel by repeatedly choosing the path whose entry point lies nearest
 * the current position. Open paths may be reversed and closed loops rotated so they begin at their
 * nearest segment start, and the next search starts from the chosen path's end.
 * FindMinimumIndexPath does the scoring by squared distance, and GetClosestStartPoint exposes the
 * point it picks. A separate pair of merge methods groups runs of consecutive single-segment paths
 * and rebuilds each run as one continuous chain. The current position is threaded through a ref
 * parameter rather than held in shared state.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.Aura.Engine.Util.PolygonOptimizer;
using GeometryBasics;

public sealed class ModelPathPreparationD {
    /// <summary>
    /// Optimizes generated infill paths by finding the closest path starts iteratively.
    /// This is to be used for infill paths only, because the first/last point of the infill paths only depends on nearby paths.
    /// This will reverse the paths if necessary.
    /// </summary>
    public List<List<ModelPathSegmentD>> PrepareGeneratedInfillPaths(
        IReadOnlyList<List<ModelPathSegmentD>> paths,
        ref ModelPathPointD lastPoint,
        double closeDistanceMM,
        double extrusionWidthMM,
        bool canReverse = true
    ) {
        // Null or empty input returns a new empty list and leaves lastPoint unchanged.
        if (paths == null || paths.Count == 0)
            return new List<List<ModelPathSegmentD>>();

        // SingletonHolder2025.bylj receives the paths, lastPoint by ref and canReverse.
        return SingletonHolder2025.bylj(paths, ref lastPoint, canReverse);
    }

    public ModelPathPointD GetClosestStartPoint(
        IReadOnlyList<List<ModelPathSegmentD>> paths,
        ModelPathPointD lastPoint
    ) {
        // Throws InvalidOperationException when no path scores below the starting bound, for
        // example when paths is empty.
        var result = FindMinimumIndexPath(paths, lastPoint, ConstantProvider.NumericConstants(7));
        return result.Point;
    }

    private static List<List<ModelPathSegmentD>> CopyPaths(
        IEnumerable<List<ModelPathSegmentD>> paths
    ) {
        // Builds new outer and inner lists, passing each segment through SegmentConvert.Clone.
        return paths.Select(path => path.Select(SegmentConvert.Clone).ToList()).ToList();
    }

    private static List<List<ModelPathSegmentD>> PrepareGeneratedInfillPaths(
        IReadOnlyList<List<ModelPathSegmentD>> paths,
        ref ModelPathPointD lastPoint,
        double maxDistSq
    ) {
        // Paths are removed from this copy as they are placed, so the caller's list is never
        // modified.
        var unsortedList = paths.ToList();
        var result = new List<List<ModelPathSegmentD>>(unsortedList.Count);

        // Each pass places and removes exactly one path, so the result has as many paths as the
        // input.
        while (unsortedList.Count > 0) {
            var computeResult = FindMinimumIndexPath(unsortedList, lastPoint, maxDistSq);
            var target = unsortedList[computeResult.StartIndex];

            List<ModelPathSegmentD> newTarget;
            // Three cases follow: a single segment is flipped if the candidate says so, a closed
            // loop is rotated to begin at EndIndex, and an open path is kept or fully reversed.
            if (target.Count == 1) {
                newTarget = [computeResult.Reversed ? SegmentConvert.Reverse(target[0]) : target[0]];
            } else if (SegmentExtensions.GetStart(target[0]) == SegmentExtensions.GetEnd(target[^1]))
            {
                // This is a closed loop
                newTarget = target.Skip(computeResult.EndIndex).Concat(target.Take(computeResult.EndIndex))
                    .ToList();
            }
            else
            {
                if (!computeResult.Reversed) {
                    newTarget = target;
                }
                else {
                    // Both segment order and each segment's direction are flipped, so the old end
                    // of the path becomes its first start.
                    newTarget = target.AsEnumerable().Reverse().Select(SegmentConvert.Reverse).ToList();
                }
            }

            result.Add(newTarget);
            unsortedList.RemoveAt(computeResult.StartIndex);
            // The next search begins here; for a rotated loop this is the end of the segment
            // before EndIndex.
            lastPoint = SegmentExtensions.GetEnd(newTarget[^1]);
        }

        return result;
    }

    private static PathCandidate FindMinimumIndexPath(
        IReadOnlyList<List<ModelPathSegmentD>> paths, ModelPathPointD lastPoint, double maxDistance
    ) {
        // Only candidates strictly closer than this starting bound are accepted.
        double minDist = ConstantProvider.NumericConstants(52);

        // StartIndex -1 marks that nothing has been chosen yet.
        var result = new PathCandidate(-1, 0, lastPoint, false);

        for (int i = 0; i < paths.Count; i++) {
            var path = paths[i];
            bool reversed = false;
            int closestIndex = 0;
            ModelPathPointD closestPoint;
            double closestDistance;
            if (path.Count == 1) {
                double distToStart = PointDistanceSquared(SegmentExtensions.GetStart(path[0]), lastPoint);
                double distToEnd = PointDistanceSquared(SegmentExtensions.GetEnd(path[0]), lastPoint);
                // Ties favour reversing: with start and end both at squared distance 4, the path
                // is entered at its end.
                reversed = distToStart >= distToEnd;
                closestPoint = reversed ? SegmentExtensions.GetEnd(path[0]) : SegmentExtensions.GetStart(path[0]);
                closestDistance = reversed ? distToEnd : distToStart;
            } else {
                // A path counts as closed only when its first start equals its last end exactly.
                if (SegmentExtensions.GetStart(path[0]) == SegmentExtensions.GetEnd(path[^1])) {
                    // A closed loop may start at any of its segments
                    double bestDist = ConstantProvider.NumericConstants(52);
                    // Strict comparison keeps the earliest segment on ties; reversed stays false,
                    // so a loop is only ever rotated.
                    for (int j = 0; j < path.Count; j++) {
                        double dist = PointDistanceSquared(SegmentExtensions.GetStart(path[j]), lastPoint);
                        if (dist < bestDist) {
                            bestDist = dist;
                            closestIndex = j;
                        }
                    }

                    closestPoint = SegmentExtensions.GetStart(path[closestIndex]);
                } else {
                    // Unlike the single-segment case, ties here keep the forward direction because
                    // the comparison is strict.
                    reversed = (SegmentExtensions.GetStart(path[0]) - lastPoint).Magnitude() > (SegmentExtensions.GetEnd(path[^1]) - lastPoint).Magnitude();
                    closestIndex = reversed ? path.Count - 1 : 0;
                    closestPoint = reversed ? SegmentExtensions.GetEnd(path[^1]) : SegmentExtensions.GetStart(path[0]);
                }

                // Squared distance, so the value is comparable with the single-segment branch.
                closestDistance = lastPoint.DistanceSquared(closestPoint);
            }

            // Strict comparison means the earliest path wins among equal distances.
            if (closestDistance >= minDist) {
                continue;
            }

            minDist = closestDistance;
            result = new PathCandidate(i, closestIndex, closestPoint, reversed);

            // We will not find a better point
            if (closestDistance <= maxDistance / ConstantProvider.NumericConstants(9)) {
                break;
            }
        }

        if (result.StartIndex < 0) {
            throw new InvalidOperationException("No paths left to process");
        }

        return result;
    }

    /// <summary>
    /// Planar squared distance using only X and Y, with no square root.
    /// </summary>
    private static double PointDistanceSquared(ModelPathPointD p1, ModelPathPointD p2) {
        return (p1.X - p2.X) * (p1.X - p2.X) + (p1.Y - p2.Y) * (p1.Y - p2.Y);
    }

    private static List<List<ModelPathSegmentD>> MergeClosePaths(
        List<List<ModelPathSegmentD>> paths,
        double maxDistMm
    ) {
        double maxDist = ConstantProvider.NumericConstants(3) * maxDistMm;
        // Each entry pairs a flag marking a mergeable run with the list it holds.
        var distMerging = new List<(bool merge, List<ModelPathSegmentD> curPath)>();

        var curPath = new List<ModelPathSegmentD>();
        for (var i = 0; i < paths.Count; i++) {
            // A multi-segment path ends the current run and is passed through unflagged.
            if (paths[i].Count != 1) {
                if (curPath.Count > 0) {
                    distMerging.Add((true, curPath));
                }

                curPath = new List<ModelPathSegmentD>();
                distMerging.Add((false, paths[i]));
                continue;
            }

            var path = paths[i][0];
            ModelPathSegmentD? nextPath = i < paths.Count - 1 ? paths[i + 1][0] : null;

            // The over-long segment is emitted alone; its count of 1 keeps it from being rebuilt
            // later.
            if (path.Distance() > maxDist) {
                // The segment is too long, we need to split here
                if (curPath.Count > 0) {
                    distMerging.Add((true, curPath));
                }

                curPath = new List<ModelPathSegmentD>();
                distMerging.Add((true, paths[i]));
                continue;
            }

            curPath.Add(path);
            // The final path always closes the run in progress.
            if (nextPath == null) {
                distMerging.Add((true, curPath));
                curPath = new List<ModelPathSegmentD>();
                continue;
            }

            var end = SegmentExtensions.GetStart(path);

            // A gap larger than maxDist between this segment's start and the next segment's end
            // ends the run.
            if (end.DistanceSquared(SegmentExtensions.GetEnd(nextPath)) > maxDist * maxDist) {
                distMerging.Add((true, curPath));
                curPath = new List<ModelPathSegmentD>();
            }
        }

        // Only flagged runs with more than one segment are rebuilt, so the output can have fewer
        // paths than the input.
        return distMerging.Select(x => x.merge && x.curPath.Count > 1 ? MergeClosePaths(x.curPath) : x.curPath)
            .ToList();
    }

    /// <summary>
    /// Each new segment begins where the previous one ended, which keeps the chain continuous, and
    /// the last one ends at the run's final end point.
    /// </summary>
    private static List<ModelPathSegmentD> MergeClosePaths(List<ModelPathSegmentD> path) {
        var curPoint = SegmentExtensions.GetStart(path[0]);
        var newPath = new List<ModelPathSegmentD>(path.Count);
        for (var i = 0; i < path.Count; i++) {
            // Joins segment i's end and segment i+1's start, scaled by constant 16.
            var nextPoint = i == path.Count - 1 ? SegmentExtensions.GetEnd(path[i]) : (SegmentExtensions.GetStart(path[i + 1]) + SegmentExtensions.GetEnd(path[i])) * ConstantProvider.NumericConstants(16);

            var delta = new ModelPathSegmentD(curPoint, nextPoint);
            // Rescaling is skipped when the new length equals constant 7, which avoids dividing by
            // that length.
            if (delta.Distance() != ConstantProvider.NumericConstants(7))
            {
                // Scales by the original length times its feed rate, divided by the new length.
                delta.Multiply(path[i].Distance() * SegmentExtensions.FeedRate(path[i]) / delta.Distance());
            }

            if (path[i].ExtrusionLength().HasValue)
            {
                delta.SetExtrusionLength(path[i].ExtrusionLength().Value);
            }
            
            newPath.Add(delta);
            curPoint = nextPoint;
        }

        return newPath;
    }

    /// <summary>
    /// EndIndex is the segment a loop starts at, or the last index for a reversed open path; Point
    /// is the entry point.
    /// </summary>
    internal readonly record struct PathCandidate(int StartIndex, int EndIndex, ModelPathPointD Point, bool Reversed);
}
