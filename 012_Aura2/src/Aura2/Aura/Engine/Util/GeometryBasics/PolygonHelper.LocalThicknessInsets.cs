/*
 * Turns per-wall inset segments and hole contours into adapted open paths and polygons.
 * AdaptInsetsToLocalThickness passes each wall, from the highest index down to zero, through
 * ThicknessAdapter and then builds polygons from the outer walls. The gap-ownership variant also
 * splits every wall into runs by ExtrusionWidthCorrection, moving flagged runs to a separate list.
 * DifferenceForContour clips each contour edge against hole groups in ClipEdgeToContours, chains
 * the surviving pieces in CollectPolygonEdgeSegments and post-processes the resulting open paths,
 * while ClipSweepsToContours unions sweep polygons before winding processing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;
using Aura2.PostProcessors.Blocks;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    public static partial class PolygonHelper
    {
        /// <summary>
        /// Gathers the non-intersecting polygons of every usable sweep, unions them and passes the
        /// union through winding-direction processing; null or empty input, or sweeps with no
        /// polygons, give an empty result.
        /// </summary>
        private static List<List<List<ScaledPoint>>> ClipSweepsToContours(IReadOnlyList<VariableWidthPathRawSweep> vwpRawSweeps, bool offsetClosed) {
            if (vwpRawSweeps == null || vwpRawSweeps.Count == 0)
            {
                return new List<List<List<ScaledPoint>>>();
            }

            var allVariableWidthPaths = new List<List<ScaledPoint>>();
            foreach (var vwp in vwpRawSweeps)
            {
                // A sweep contributes only when its edgeAll collection holds something, so null
                // sweeps and sweeps without edges are skipped.
                if (vwp != null && vwp.edgeAll.TrueAny())
                {
                    allVariableWidthPaths.AddRange(vwp.nonIntersectingPolysAll);
                }
            }

            if (!allVariableWidthPaths.TrueAny())
            {
                return new List<List<List<ScaledPoint>>>();
            }

            var clipper = new PolygonClipper();
            clipper.AddPaths(allVariableWidthPaths, GeometryPathRole.Subject, true);
            var performUnion = new List<List<ScaledPoint>>();
            // The Positive fill rule keeps areas whose winding count is above zero, so overlapping
            // sweep polygons merge into one region.
            clipper.Execute(GeometryClipType.Union, performUnion, GeometryFillRule.Positive, GeometryFillRule.Positive);
            
            var processedPolys = AssignWindingNumberDirection.ProcessPolygonsV8(performUnion, is3D: false, offsetClosed); 
            
            return processedPolys.ToListListList();
        }
        
        /// <summary>
        /// Rewrites outers and inners in place, wall by wall, and returns polygons built only from
        /// the adapted outer walls. Callers that reuse those lists afterwards see the adapted
        /// segments.
        /// </summary>
        public static List<List<List<ScaledPoint>>> AdaptInsetsToLocalThickness(
            List<List<List<Segment>>> outers,
            List<List<List<Segment>>> inners,
            long maxProximityDistance,
            long nominalExtrusionWidth,
            int layerIndex)
        {
            // A null or empty outer list, or a non-positive distance or width, returns an empty
            // result before either list is touched.
            if (!outers.TrueAny() || maxProximityDistance <= 0 || nominalExtrusionWidth <= 0)
            {
                return new List<List<List<ScaledPoint>>>();
            }
            // Either list may have more walls than the other, so the loop covers the longer one
            // and passes null for the wall the shorter list lacks.
            int maxWalls = Math.Max((outers?.Count ?? 0), (inners?.Count ?? 0));

            // Walls are visited from the highest index down to zero, and each one is adapted
            // together with the inner wall of the same index.
            for (int wall = maxWalls - 1; wall >= 0; wall--)
            {
                var prevOuterWall = wall < (outers?.Count ?? 0) ? outers[wall] : null;
                var prevInnerWall = wall < (inners?.Count ?? 0) ? inners[wall] : null;

                var (adaptedOuter, adaptedInner) = ThicknessAdapter.AdaptWallSegments(
                    prevOuterWall,
                    prevInnerWall,
                    maxProximityDistance,
                    nominalExtrusionWidth,
                    layerIndex,
                    wall
                );

                // A null result from the adapter leaves the original wall in place instead of
                // clearing it.
                if (adaptedOuter != null) outers[wall] = adaptedOuter;
                if (adaptedInner != null) inners[wall] = adaptedInner;
            }
            // Inner walls are adapted above, but only outer paths with at least one segment feed
            // the polygon conversion.
            var syntheticFillrePath = outers
                .Where(w => w != null)
                .SelectMany(w => w)
                .Where(path => path != null && path.Count > 0)
                .ToList();

            return syntheticFillrePath
                .ToPolygons(nominalExtrusionWidth, preserveWinding: true, useEngineGeometry: true);
        }

        /// <summary>
        /// Returns the adapted outer polygons plus the segment runs flagged by
        /// ExtrusionWidthCorrection, gathered from both outer and inner walls.
        /// </summary>
        public static (List<List<List<ScaledPoint>>>, List<List<Segment>> tagretGapsSynthetic)
            AdaptInsetsToLocalThicknessWithGapOwnership(
            List<List<List<Segment>>> outers,
            List<List<List<Segment>>> inners,
            long maxProximityDistance,
            long nominalExtrusionWidth,
            int layerIndex)
        {
            // This must run first, because MergeSegmentsByExtrusion below replaces each wall list
            // and removes the flagged runs from it.
            var syntheticFillrePath = AdaptInsetsToLocalThickness(outers, inners, maxProximityDistance, nominalExtrusionWidth, layerIndex);
            var synthetic = new List<List<Segment>>();
            MergeSegmentsByExtrusion(outers, synthetic);
            MergeSegmentsByExtrusion(inners, synthetic);
            return (syntheticFillrePath, synthetic);
        }

        /// <summary>
        /// Splits every path of every wall into runs of consecutive segments that share the same
        /// correction flag. Flagged runs are appended to adoptedPaths, and the remaining runs
        /// become the wall's new content.
        /// </summary>
        private static void MergeSegmentsByExtrusion(List<List<List<Segment>>> walls, List<List<Segment>> adoptedPaths)
        {
            if (walls == null)
            {
                return;
            }
            for (int wall = 0; wall < walls.Count; wall++)
            {
                var newOuterWall = new List<List<Segment>>();
                // A null wall is treated as empty, so it ends up replaced by an empty list.
                var listA = walls[wall] ?? new List<List<Segment>>();
                foreach (var path in listA)
                {
                    if (path.TrueAny())
                    {

                        List<(bool adopted, List<Segment> segs)> localPaths = new List<(bool adopted, List<Segment> segs)>();

                        foreach (var line in path)
                        {
                            // A segment is flagged when its ExtrusionWidthCorrection exceeds
                            // 91.Divide(100), and a new run starts whenever the flag changes from
                            // the previous segment.
                            bool refreshed = line.ExtrusionWidthCorrection > 91.Divide(100);
                            if (localPaths.Count == 0 || localPaths[localPaths.Count - 1].adopted != refreshed)
                            {
                                localPaths.Add((refreshed, new List<Segment>()));
                            }
                            localPaths[localPaths.Count - 1].segs.Add(line);
                        }

                        // On a closed path, the last and first runs are joined when their flags
                        // match, with the last run's segments first. For example, flags T,T,F,F,T
                        // give runs [T2][F2][T1], which become [T3][F2].
                        if (path.IsClosed() 
                            && localPaths.Count > 1 
                            && localPaths[0].adopted == localPaths[localPaths.Count - 1].adopted
                            )
                        {
                            var tmpLastGroup = new List<Segment>(localPaths[localPaths.Count - 1].segs);
                            tmpLastGroup.AddRange(localPaths[0].segs);
                            localPaths[0] = (localPaths[0].adopted, tmpLastGroup);
                            localPaths.RemoveAt(localPaths.Count - 1);
                        }

                        // Runs with a single segment are dropped from both outputs.
                        foreach (var pathSection in localPaths.Where(w => w.segs.Count > 1))
                        {
                            if (pathSection.adopted)
                            {
                                adoptedPaths.Add(pathSection.segs);
                            }
                            else
                            {
                                newOuterWall.Add(pathSection.segs);
                            }
                        }
                    }
                }
                // The wall is always replaced, even when nothing was kept, which leaves an empty
                // list.
                walls[wall] = newOuterWall;
            }
        }

        /// <summary>
        /// Cuts each subject contour by the hole groups and returns the remaining open paths.
        /// </summary>
        public static List<List<Segment>> DifferenceForContour(
            this List<List<ScaledPoint>> subject,
            List<List<List<ScaledPoint>>> diff,
            int minSegmentLengthForMerge = 5)
        {
            // Only contours with at least five points are processed; shorter or null ones are
            // skipped silently.
            var finalResultSegments = new List<List<Segment>>();
            if (subject == null || subject.Count == 0)
            {
                return finalResultSegments;
            }

            foreach (var spot in subject)
            {
                if (spot == null || spot.Count < 5) continue;

                // With no holes, each contour is converted whole into one segment path.
                if (diff == null || diff.Count == 0)
                {
                    finalResultSegments.Add(spot.ToSegment());
                    continue;
                }

                var combinedIntersectedGeometry = CollectPolygonEdgeSegments(spot, diff);

                finalResultSegments.AddRange(combinedIntersectedGeometry);
            }

            // The gathered paths from all contours then go through ApplySplitPathLogic,
            // ConnectSegmentedPath and MergeMicroSegments, in that order.
            ApplySplitPathLogic(finalResultSegments, 0);

            finalResultSegments.ConnectSegmentedPath();
            finalResultSegments.MergeMicroSegments(minSegmentLengthForMerge);

            return finalResultSegments;
        }

        /// <summary>
        /// Clips every edge of the contour, including the closing edge from the last point back to
        /// the first, and chains the surviving pieces into paths. A new path starts wherever one
        /// piece does not begin at the previous piece's end.
        /// </summary>
        private static List<List<Segment>> CollectPolygonEdgeSegments(List<ScaledPoint> targetDenseContourLoop,
            List<List<List<ScaledPoint>>> subtractionHoleGroup)
        {
            var path = new List<Segment>();
            var tmpPreviousAndCurrentPositionss = new List<List<Segment>>();

            var totalPointsCount = targetDenseContourLoop.Count;
            for (int i = 0; i < totalPointsCount; ++i)
            {
                var previous = targetDenseContourLoop[i];
                var current = targetDenseContourLoop[(i + 1) % totalPointsCount];

                var cutIntercetions = ClipEdgeToContours(previous, current, subtractionHoleGroup);
                foreach (var line in cutIntercetions)
                {
                    // Zero-length pieces are skipped, so they never break or extend a chain.
                    if (line.StartPoint.AreEquals(line.EndPoint)) continue;

                    if (path.Count == 0)
                    {
                        path.Add(line);
                    }
                    else if (path[path.Count - 1].EndPoint.AreEquals(line.StartPoint))
                    {
                        path.Add(line);
                    }
                    else
                    {
                        // A gap between pieces ends the current path, for example where an edge
                        // enters a hole.
                        tmpPreviousAndCurrentPositionss.Add(path);
                        path = new List<Segment>() { line };
                    }
                }
            }

            if (path.Count > 0)
            {
                tmpPreviousAndCurrentPositionss.Add(path);
            }

            // Because the walk starts at an arbitrary point, StitchClosingPaths receives the
            // chains after the loop has finished.
            StitchClosingPaths(tmpPreviousAndCurrentPositionss);

            return tmpPreviousAndCurrentPositionss;
        }

        /// <summary>
        /// Returns the parts of one edge lying outside every hole. The edge is cut at each crossing
        /// with a hole edge, and each piece is tested at its midpoint.
        /// </summary>
        private static List<Segment> ClipEdgeToContours(ScaledPoint lineStartInt, ScaledPoint lineEndInt, List<List<List<ScaledPoint>>> holeGroup)
        {
            var intersectionSegmentsCollections = new List<Segment>();
            if (lineStartInt.AreEquals(lineEndInt))
            {
                return intersectionSegmentsCollections;
            }

            var edgeStart = new EdgeVertex(lineStartInt);
            var edgeEnd = new EdgeVertex(lineEndInt);
            // The parameters 0 and 1 are always present, so an edge that crosses nothing is tested
            // as a single piece.
            var intersectionParameters = new List<double>() { 0.0, 1.0 };

            foreach (var holeSegment in holeGroup)
            {
                if (holeSegment == null || holeSegment.Count == 0)
                {
                    continue;
                }
                foreach (var hole in holeSegment)
                {
                    // Holes with fewer than five points are ignored here, which matches the
                    // minimum size applied to subject contours.
                    if (hole == null || hole.Count < 5)
                    {
                        continue;
                    }

                    for (int i = 0; i < hole.Count; i++)
                    {
                        var holeStart = new EdgeVertex(hole[i]);
                        var holeEnd = new EdgeVertex(hole[(i + 1) % hole.Count]);

                        AddEdgeIntersections(edgeStart, edgeEnd, holeStart, holeEnd, intersectionParameters);
                    }
                }
            }

            intersectionParameters = SortAndDeduplicate(intersectionParameters);

            for (int i = 0; i < intersectionParameters.Count - 1; i++)
            {
                var from = intersectionParameters[i];
                var to = intersectionParameters[i + 1];

                // Intervals no longer than 1e-9 in parameter space are too short to test and are
                // skipped.
                if (to - from <= 1e-9)
                {
                    continue;
                }

                // For example, crossings at 0.3 and 0.6 give the parameters [0, 0.3, 0.6, 1]. The
                // midpoint 0.45 falls inside the hole, so only [0, 0.3] and [0.6, 1] are kept.
                if (IsInsideHoleGroup(PointAlongEdge(edgeStart, edgeEnd, 0.5 * (from + to)), holeGroup))
                {
                    continue;
                }

                var p1Point = ToScaledPoint(PointAlongEdge(edgeStart, edgeEnd, from));
                var p2Point = ToScaledPoint(PointAlongEdge(edgeStart, edgeEnd, to));

                // A piece whose endpoints round to the same scaled point is dropped.
                if (!p1Point.AreEquals(p2Point))
                {
                    intersectionSegmentsCollections.Add(new Segment(p1Point, p2Point));
                }
            }
            return intersectionSegmentsCollections;
        }

        /// <summary>
        /// Splits the path into the groups inside the area and the groups outside it.
        /// </summary>
        public static (List<List<Segment>> path, List<List<Segment>> ignoredSegments) SplitPathByArea(
            this List<Segment> path, List<List<ScaledPoint>> area)
        {
            var pathContour = new List<List<Segment>>();
            var ignoredPath = new List<List<Segment>>();

            // FilterPath supplies each group along with an IsInside flag, and this method only
            // sorts the groups into the two output lists.
            var filteredSegsData = path.FilterPath(area);
            foreach (var data in filteredSegsData)
            {
                if (data.IsInside)
                {
                    pathContour.Add(data.Segment);
                }
                else
                {
                    ignoredPath.Add(data.Segment);
                }
            }

            return (pathContour, ignoredPath);
        }

        /// <summary>
        /// Appends a segment to the last group when that group has the same inside status and ends
        /// where the segment starts; otherwise it opens a new group first.
        /// </summary>
        private static void AppendSegmentGroup(List<(List<Segment> path, bool isInside)> outputSplitArea,
            Segment currentValueTransition, bool currentHoleEvaluationStatus)
        {
            if (outputSplitArea.Count == 0 || outputSplitArea[(outputSplitArea.Count - 1)].Item2 != currentHoleEvaluationStatus)
            {
                outputSplitArea.Add((new List<Segment>(), currentHoleEvaluationStatus));
            }
            else if (outputSplitArea[outputSplitArea.Count - 1].Item1.Count > 0 && outputSplitArea[outputSplitArea.Count - 1].Item1[(outputSplitArea[outputSplitArea.Count - 1].Item1.Count - 1)].EndPoint.AreEquals(currentValueTransition.StartPoint))
            {
                // Continuous with the previous segment: extend the current group.
            }
            else
            {
                // Gap to the previous segment: start a new group.
                outputSplitArea.Add((new List<Segment>(), currentHoleEvaluationStatus));
            }

            outputSplitArea[outputSplitArea.Count - 1].Item1.Add(currentValueTransition);
        }
    }
}
