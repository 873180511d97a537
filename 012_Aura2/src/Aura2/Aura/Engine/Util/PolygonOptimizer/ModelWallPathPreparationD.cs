/*
 * Orders extrusion paths, grouped by nesting level, into chains that hop between nearby paths,
 * then tags each path in a chain as a closed or open wall. OptimizeWithNesting keeps a current pen
 * point and asks GetClosestPaths for the nearest path to it. ReverseAndConvertPath turns each hit
 * into a segment list that begins at the entry point, and the pen point moves to that list's end.
 * When a chain starts, closed loops take their seam from GetLoopPathStartIndexOfLeastDistance.
 * TrimPolygon separately shortens the tail of one loop.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;

namespace Aura2.Aura.Engine.Util.PolygonOptimizer;

public sealed partial class ModelWallPathPreparationD {
    /// <summary>
    /// lastPoint is read as the starting pen point and overwritten with the final one, so
    /// consecutive calls continue from where the previous call ended.
    /// </summary>
    public List<List<ModelPathSegmentD>> OptimizeWithNesting(IEnumerable<List<List<ModelPathSegmentD>>> levels, ref ModelPathPointD lastPoint, double widthMM) {
        int levelIndex = 0;
        bool justTookPath = false;
        ModelPathPointD p1 = lastPoint;
        List<List<ModelPathSegmentD>> pathsSequence = [];
        // Works on cloned segments in fresh lists, so removing taken paths and setting Mode below
        // leave the caller's lists untouched.
        List<List<List<ModelPathSegmentD>>> remainingLevels = levels.Select(_ => _.Select(__ => __.Select(___ => ___.Clone()).ToList()).ToList()).ToList();
        if (!remainingLevels.Any(_ => _.Count > 0))
            return [];

        List<List<ModelPathSegmentD>> modelPathSegmentDListList = [];
        while (remainingLevels.Count > 0) {
            // A new chain always restarts at level 0 and uses the corner-based seam choice for
            // loops.
            if (pathsSequence.Count == 0) {
                levelIndex = 0;
                PathHit pathHit = GetClosestPaths(remainingLevels[0], p1, true, 0.0);
                if (pathHit.Path == null) {
                    if (remainingLevels[0].Count == 0) {
                        remainingLevels.RemoveAt(0);
                        continue;
                    }
                    // Nothing lay within the search limit, so the first path of level 0 is taken
                    // forward from its first segment.
                    pathHit = new PathHit(remainingLevels[0][0], 0, remainingLevels[0][0][0].Start, false);
                }
                List<ModelPathSegmentD> allSegments = ReverseAndConvertPath(pathHit);
                pathsSequence.Add(allSegments);
                remainingLevels[0].Remove(pathHit.Path);
                p1 = allSegments.Last().End;
                justTookPath = true;
                continue;
            }
            if (levelIndex < remainingLevels.Count) {
                int index = levelIndex;
                // Right after a take, the next path must start within one width; otherwise the
                // allowance grows by a constant factor.
                double maxJump = justTookPath ? widthMM : widthMM * PolygonOptimizerConsts.SearchTipsTransitionDistMMTBM;
                // Threshold for stopping the scan early at a close-enough path rather than the
                // closest one.
                double acceptDistance = (justTookPath ? widthMM : widthMM * PolygonOptimizerConsts.SearchOuterHaloTransitionDistMMTBM) / PolygonOptimizerConsts.SearchTransitionDistMMSplit;
                PathHit closestPath2 = GetClosestPaths(remainingLevels[index], p1, false, acceptDistance);
                if (closestPath2.Path != null && p1.GetDistance(closestPath2.Point) <= maxJump) {
                    List<ModelPathSegmentD> allSegments = ReverseAndConvertPath(closestPath2);
                    pathsSequence.Add(allSegments);
                    remainingLevels[index].Remove(closestPath2.Path);
                    p1 = allSegments.Last().End;
                    justTookPath = true;
                    continue;
                }
                // A miss right after a take moves the search one level deeper with the wider
                // allowance. A second consecutive miss falls through and ends the chain.
                if (justTookPath) {
                    justTookPath = false;
                    levelIndex += 1;
                    continue;
                }
            }
            // Ends the chain and drops emptied levels. The loop stops only when every level is
            // empty.
            modelPathSegmentDListList.AddRange(pathsSequence);
            pathsSequence = [];
            remainingLevels.RemoveAll(_ => _.Count == 0);
        }
        modelPathSegmentDListList.AddRange(pathsSequence);
        foreach (List<ModelPathSegmentD> modelPathSegmentDList in modelPathSegmentDListList) {
            // A list whose first start equals its last end is a closed wall; any other list is an
            // open wall.
            ExtrusionSourceIdentity consideredWall = new(modelPathSegmentDList.First().Start == modelPathSegmentDList.Last().End ? ExtrusionSourceKind.Wall : ExtrusionSourceKind.OpenWall);
            foreach (ModelPathSegmentD modelPathSegmentD in modelPathSegmentDList)
                modelPathSegmentD.Mode = consideredWall;
        }
        lastPoint = p1;
        return modelPathSegmentDListList;
    }

    public ModelPathPointD GetClosestPoint(IReadOnlyList<List<ModelPathSegmentD>> paths, ModelPathPointD point) {
        return GetClosestPaths(paths, point, true, 0.0).Point;
    }

    /// <summary>
    /// Returns a default hit with a null Path when no candidate is nearer than the
    /// LayerJumpClosestPatchDistMMTBM constant. isLastLayer selects the seam rule for loops. The
    /// scan stops at the first hit whose distance is at most diffMax, so with a diffMax of 0 it
    /// stops only on an exact touch.
    /// </summary>
    private static PathHit GetClosestPaths(IReadOnlyList<List<ModelPathSegmentD>> pathList, ModelPathPointD point, bool isLastLayer, double diffMax) {
        PathHit closest = default;
        double bestDistance = PolygonOptimizerConsts.LayerJumpClosestPatchDistMMTBM;
        foreach (List<ModelPathSegmentD> modelPathSegmentDList in pathList) {
            int nearPathIndex;
            bool reversed;
            ModelPathPointD nearPoint;
            if (modelPathSegmentDList.Count == 1) {
                // A one-segment path is entered from whichever end is nearer; a tie counts as
                // reversed.
                reversed = DistanceSquared(modelPathSegmentDList[0].Start, point) >= DistanceSquared(modelPathSegmentDList[0].End, point);
                nearPathIndex = 0;
                nearPoint = reversed ? modelPathSegmentDList[0].End : modelPathSegmentDList[0].Start;
            } else if (modelPathSegmentDList[0].Start == modelPathSegmentDList.Last().End) {
                // A closed loop is never reversed. Instead, its list is rotated to start at the
                // chosen vertex.
                nearPathIndex = isLastLayer ? GetLoopPathStartIndexOfLeastDistance(modelPathSegmentDList, point) : Enumerable.Range(0, modelPathSegmentDList.Count).MinBy(_ => modelPathSegmentDList[_].Start.GetDistance(point));
                reversed = false;
                nearPoint = modelPathSegmentDList[nearPathIndex].Start;
            } else {
                ModelPathPointD start = modelPathSegmentDList[0].Start;
                ModelPathSegmentD modelPathSegmentD = modelPathSegmentDList.Last();
                ModelPathPointD end = modelPathSegmentD.End;
                // Open paths are reversed only when their end is strictly nearer, entering at the
                // last segment's end.
                reversed = start.GetDistance(point) > end.GetDistance(point);
                nearPathIndex = reversed ? modelPathSegmentDList.Count - 1 : 0;
                nearPoint = reversed ? modelPathSegmentDList.Last().End : modelPathSegmentDList[0].Start;
            }
            double distance = modelPathSegmentDList.Count == 1 ? DistanceSquared(nearPoint, point) : nearPoint.DistanceTo(point);
            if (distance < bestDistance) {
                bestDistance = distance;
                closest = new PathHit(modelPathSegmentDList, nearPathIndex, nearPoint, reversed);
                if (bestDistance <= diffMax)
                    break;
            }
        }
        return closest;
    }

    /// <summary>
    /// Picks a seam vertex for a closed loop by measuring the turn at each segment start. The
    /// outgoing direction is rotated by minus the incoming direction's angle. For example, incoming
    /// (1,0) with outgoing (0,-1) gives -π/2, and outgoing (0,1) gives +π/2.
    /// </summary>
    private static int GetLoopPathStartIndexOfLeastDistance(List<ModelPathSegmentD> path, ModelPathPointD point) {
        SortedDictionary<double, List<int>> pathsMapOfAngle = [];
        for (int index = 0; index < path.Count; ++index) {
            ModelPathPointD start1 = path[(index + path.Count - 1) % path.Count].Start;
            ModelPathPointD start2 = path[index].Start;
            ModelPathPointD start3 = path[(index + 1) % path.Count].Start;
            double radian;
            // Coincident neighbouring points make the turn undefined, so they count as 0.
            if (start2 != start1 && (start3 != start2 && start1 != start3)) {
                ModelPathPointD modelPathPointD1 = start2 - start1;
                ModelPathPointD modelPathPointD2 = start3 - start2;
                double num1 = -Math.Atan2(modelPathPointD1.y, modelPathPointD1.x);
                double num2 = modelPathPointD2.y, num3 = modelPathPointD2.x, cos = Math.Cos(num1), sin = Math.Sin(num1), y = num3 * cos - num2 * sin;
                double num4 = num3 * sin, num5 = num2 * cos;
                radian = Math.Atan2(num4 + num5, y);
            } else
                radian = 0.0;
            if (!pathsMapOfAngle.TryGetValue(radian, out List<int> intList)) {
                // Angles judged equal by IsSameAngle share one bucket under the first key stored.
                intList = pathsMapOfAngle.Where(_ => IsSameAngle(_.Key, radian)).Select(_ => _.Value).FirstOrDefault();
                if (intList == null)
                    pathsMapOfAngle.Add(radian, intList = []);
            }
            intList.Add(index);
        }
        KeyValuePair<double, List<int>> keyValuePair = pathsMapOfAngle.First();
        // Keys are sorted ascending, so this is the smallest turn. If it is below 5 degrees
        // (π/36), the nearest vertex in that bucket wins. Otherwise the fallback below takes the
        // vertex with the largest x, breaking ties by smallest y.
        if (keyValuePair.Key < Math.PI / 36.0) {
            KeyValuePair<double, List<int>> first = pathsMapOfAngle.First();
            return first.Value.MinBy(_ => path[_].Start.DistanceTo(point));
        }
        int startIndex = 0;
        for (int count = 1; count < path.Count; ++count) {
            ModelPathPointD start = path[count].Start;
            ModelPathPointD start1 = path[startIndex].Start;
            if (start.x > start1.x || (start.x == start1.x && start.y < start1.y))
                startIndex = count;
        }
        return startIndex;
    }

    private static List<ModelPathSegmentD> ReverseAndConvertPath(PathHit result) {
        // A reversed hit yields the whole path backward with each segment reversed. Otherwise the
        // list is rotated to start at Index; for example, 4 segments with Index 2 give the order
        // 2,3,0,1.
        return result.IsReversed ? result.Path.AsEnumerable().Reverse().Select(_ => _.ReverseInstance()).ToList() : result.Path.Skip(result.Index).Concat(result.Path.Take(result.Index)).ToList();
    }

    private static double DistanceSquared(ModelPathPointD a, ModelPathPointD b) => (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y);

    /// <summary>
    /// Marks every segment as Wall, then cuts widthMM × ratio from the path's end. For example,
    /// with width 0.4 and ratio 0.5 the cut is 0.2. A final 0.1-long segment is dropped, and the
    /// preceding 1.0-long segment is ended at PointAt(0.9). If every segment fits within the cut,
    /// the path is returned untrimmed.
    /// </summary>
    public static void TrimPolygon(ref List<ModelPathSegmentD> path, double widthMM, double ratio) {
        ExtrusionSourceIdentity modeCache = new(ExtrusionSourceKind.Wall);
        foreach (ModelPathSegmentD modelPathSegmentD in path) {
            modelPathSegmentD.Mode = modeCache;
        }
        if (path.Count <= 1 || ratio <= 0)
            return;

        double remainingTrim = widthMM * ratio;
        for (int index = path.Count - 1; index >= 0; --index) {
            if (path[index].ApproxLength <= remainingTrim) {
                remainingTrim -= path[index].ApproxLength;
            } else {
                // The shortened segment is a clone placed in the list, and the caller's reference
                // is replaced by a new truncated list.
                ModelPathSegmentD modelPathSegment = path[index].Clone();
                modelPathSegment.End = modelPathSegment.PointAt((modelPathSegment.ApproxLength - remainingTrim) / modelPathSegment.ApproxLength);
                path[index] = modelPathSegment;
                path = path.GetRange(0, index + 1);
                return;
            }
        }
    }

    /// <summary>
    /// Index is the segment the path is entered at, and Point is the entry point.
    /// </summary>
    internal readonly record struct PathHit(List<ModelPathSegmentD> Path, int Index, ModelPathPointD Point, bool IsReversed);
}
