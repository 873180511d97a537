/*
 * Clips an infill path against closing-surface polygons and rebuilds it as one chain whose points
 * inside those polygons are marked as non-extruding, with speeds carried over from the source
 * vertices. It also adjusts extrusion flags on short spans, picks an anchor vertex outside
 * exclusion polygons, and turns a path into model segments. ClipInfillPath emits two speeds per
 * segment, and BuildExtrusionSegments reads that layout as Speeds[2k] and Speeds[2k+1] for segment
 * k. MarkShortSpans edits only the Extrusion flags, in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;
using Clipper2ZLib;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public partial class InfillHelperPlastic
    {
        /// <summary>
        /// Returns either the same FillPath object (no surface, or no overlap) or a new FillPath
        /// whose Points, Extrusion and Speeds are rebuilt from the clipped pieces.
        /// </summary>
        private static FillPath ClipInfillPath(
            FillPath polygon,
            List<List<ScaledPoint>> closingSurface
        )
        {
            if (closingSurface.Count == 0)
            {
                return polygon;
            }

            int n = polygon.Points.Count;
            // The z value carries each source vertex's index so clipped pieces can be traced back
            // to it, while closing-surface vertices get -1.
            PathD path = new PathD(polygon.Points.Select((pt, index) => new PointD(pt.x, pt.y, index)));

            // This is the point count n, not the number of surface polygons, and it bounds which z
            // tags count as source vertices.
            int closingSurfaceCount = n;

            PathsD closingSurfacePs = new PathsD(closingSurface.Select(poly =>
                new PathD(poly.Select(pt => new PointD(pt.x, pt.y, -1)))
            ));

            PathsD solutionIn = Clipper.BooleanOp(ClipType.Intersection, new PathsD { path },
                closingSurfacePs,
                FillRule.Positive);
            // An empty intersection means the path never enters the surface, so the input is
            // returned as is.
            if (solutionIn.Count == 0)
            {
                return polygon;
            }

            PathsD solutionOut = Clipper.BooleanOp(ClipType.Difference, new PathsD { path },
                closingSurfacePs,
                FillRule.Positive);

            // Difference pieces come first, so pathExtrusion is true for them and false for the
            // intersection pieces. Travel inside the closing surface is therefore non-extruding.
            List<PathD> pathsToClip = solutionOut.Concat(solutionIn).ToList();
            bool[] pathsSkipped = new bool[pathsToClip.Count];
            List<bool> pathExtrusion = Enumerable.Range(0, pathsToClip.Count)
                .Select(index => index < solutionOut.Count)
                .ToList();

            // Pieces are indexed by the z tag of their first and last point. Several pieces can
            // share a tag, hence the sets.
            Dictionary<long, HashSet<int>> startPointToPath = new Dictionary<long, HashSet<int>>();
            Dictionary<long, HashSet<int>> endPointToPath = new Dictionary<long, HashSet<int>>();

            for (int p = 0; p < pathsToClip.Count; ++p)
            {
                PathD currentPath = pathsToClip[p];

                // Empty pieces are marked used up front, so MarkPathUsed never has to read their
                // endpoints.
                if (currentPath.Count == 0)
                {
                    pathsSkipped[p] = true;
                    continue;
                }

                if (!startPointToPath.TryGetValue(currentPath[0].z, out var startMap))
                {
                    startPointToPath[currentPath[0].z] = startMap = new HashSet<int>();
                }

                if (!endPointToPath.TryGetValue(currentPath[currentPath.Count - 1].z, out var endMap))
                {
                    endPointToPath[currentPath[currentPath.Count - 1].z] = endMap = new HashSet<int>();
                }

                startMap.Add(p);
                endMap.Add(p);
            }

            // Dropping a key once its set is empty keeps TryGetValue misses meaning "no unused
            // piece touches this tag".
            void Unlink(Dictionary<long, HashSet<int>> map, long key, int index)
            {
                if (map.TryGetValue(key, out var set) && set.Remove(index) && set.Count == 0)
                {
                    map.Remove(key);
                }
            }

            // Unlinking from both maps keeps a piece from being chained twice, whichever end would
            // have matched.
            void MarkPathUsed(int index)
            {
                pathsSkipped[index] = true;
                PathD usedPath = pathsToClip[index];
                Unlink(startPointToPath, usedPath[0].z, index);
                Unlink(endPointToPath, usedPath[usedPath.Count - 1].z, index);
            }

            List<(PointD p, bool extrusion)> linearPath = new List<(PointD p, bool extrusion)>();

            for (int p = 0; p < pathsToClip.Count; ++p)
            {
                if (pathsSkipped[p])
                {
                    continue;
                }

                // Every piece must join the first chain. Any piece left over after the chain stops
                // growing throws.
                if (linearPath.Count != 0)
                {
                    throw new InvalidOperationException("No path found");
                }

                int firstPath = p;
                linearPath.AddRange(pathsToClip[firstPath].Select(pt => (pt, pathExtrusion[firstPath])));
                MarkPathUsed(firstPath);
                while (true)
                {
                    bool append,
                        forward;
                    // The tail is tried first, against piece starts (kept forward) and then piece
                    // ends (reversed). The head is tried next, against piece ends (prepended
                    // forward) and then starts (prepended reversed).
                    if (startPointToPath.TryGetValue(linearPath[^1].Item1.z, out var map))
                    {
                        append = true;
                        forward = true;
                    }
                    else if (endPointToPath.TryGetValue(linearPath[^1].Item1.z, out map))
                    {
                        append = true;
                        forward = false;
                    }
                    else if (endPointToPath.TryGetValue(linearPath[0].Item1.z, out map))
                    {
                        append = false;
                        forward = true;
                    }
                    else if (startPointToPath.TryGetValue(linearPath[0].Item1.z, out map))
                    {
                        append = false;
                        forward = false;
                    }
                    else
                    {
                        break;
                    }

                    // When several unused pieces share the tag, the set's enumeration order
                    // decides which is taken.
                    int nextPath = map.First();
                    MarkPathUsed(nextPath);

                    // The matching endpoint of the new piece is added too, so each join leaves two
                    // consecutive points with the same tag.
                    IEnumerable<(PointD, bool)> toAdd = (forward
                            ? pathsToClip[nextPath].AsEnumerable()
                            : pathsToClip[nextPath].AsEnumerable().Reverse())
                        .Select(pt => (pt, pathExtrusion[nextPath]));
                    if (append)
                    {
                        linearPath.AddRange(toAdd);
                    }
                    else
                    {
                        linearPath.InsertRange(0, toAdd);
                    }
                }
            }

            FillPath newPath = new FillPath();
            for (var p = 0; p < linearPath.Count; ++p)
            {
                PointD pt = linearPath[p].Item1;
                // Coordinates are truncated to long, and z is reset to 0 once the tag has served
                // its purpose.
                newPath.Points.Add(new ScaledPoint((long)pt.x, (long)pt.y, 0));
                newPath.Extrusion.Add(linearPath[p].Item2);
                // A tag in [0, n) is a source vertex. It gets the GetSpeed values of the previous
                // index and of its own index.
                if (pt.z >= 0 && pt.z < closingSurfaceCount)
                {
                    int closingSurfaceIndex = (int)pt.z;
                    // With n = 5 and tag 0, the pair is GetSpeed(4), GetSpeed(0). After the trim
                    // below, the first value ends the segment arriving here and the second starts
                    // the segment leaving.
                    newPath.Speeds.Add(GetSpeed(polygon, (closingSurfaceIndex + closingSurfaceCount - 1) % closingSurfaceCount));
                    newPath.Speeds.Add(GetSpeed(polygon, closingSurfaceIndex));
                }
                else
                {
                    (int prev, int next) = (-1, 1);
                    // Points without a source tag look outward for the nearest tagged neighbours
                    // in the chain on each side.
                    while (prev + p >= 0 && (linearPath[prev + p].Item1.z < 0 || linearPath[prev + p].Item1.z >= closingSurfaceCount))
                    {
                        --prev;
                    }

                    while (p + next < linearPath.Count && (linearPath[p + next].Item1.z < 0 || linearPath[p + next].Item1.z >= closingSurfaceCount))
                    {
                        ++next;
                    }

                    // A point with no tagged point before or after it in the chain cannot be
                    // interpolated, and throws.
                    if (prev + p < 0 || p + next == linearPath.Count)
                    {
                        throw new InvalidOperationException();
                    }

                    PointD pPoint = linearPath[prev + p].Item1;
                    PointD nPoint = linearPath[p + next].Item1;
                    double dist = System.Math.Sqrt(
                        (pt.x - pPoint.x) * (pt.x - pPoint.x) +
                        (pt.y - pPoint.y) * (pt.y - pPoint.y));
                    double total = System.Math.Sqrt(
                        (nPoint.x - pPoint.x) * (nPoint.x - pPoint.x) +
                        (nPoint.y - pPoint.y) * (nPoint.y - pPoint.y));
                    // The speed is interpolated by straight-line distance from the previous tagged
                    // point. With prev (0,0) at 2000, next (100,0) at 4000 and pt (25,0), the
                    // result is 2000 + 2000·25/100 = 2500. Coincident neighbours fall back to the
                    // previous value.
                    double speed = total == 0
                        ? GetSpeed(polygon, (int)pPoint.z)
                        : GetSpeed(polygon, (int)pPoint.z) +
                        (GetSpeed(polygon, (int)nPoint.z) - GetSpeed(polygon, (int)pPoint.z)) * dist / total;

                    // Both slots get the same value, because an untagged point has no speed change
                    // across it.
                    newPath.Speeds.Add(speed);
                    newPath.Speeds.Add(speed);
                }
            }

            // Dropping the first and last entries leaves 2·(count−1) speeds: a start and an end
            // speed for each segment.
            newPath.Speeds.RemoveAt(newPath.Speeds.Count - 1);
            newPath.Speeds.RemoveAt(0);
            return newPath;
        }

        /// <summary>
        /// Two passes over extrusion runs from Segmentate, measured along the path with a 1000-unit
        /// threshold.
        /// </summary>
        private static void MarkShortSpans(FillPath path)
        {
            if (path.Points.Count == 0)
            {
                return;
            }

            // distFromStart[k] is the path length from point 0 to point k, with distFromStart[0] =
            // 0.
            double[] distFromStart = new double[path.Points.Count];
            for (int k = 1; k < distFromStart.Length; ++k)
            {
                distFromStart[k] = distFromStart[k - 1] +
                    path.Points[k - 1].GetDistanceTo(path.Points[k]);
            }

            var segments = Segmentate(path);
            // The first and last segments have no neighbour on both sides, so only interior gaps
            // can be bridged.
            for (int s = 1; s + 1 < segments.Count; ++s)
            {
                var segment = segments[s];
                if (!segment.extrude)
                {
                    // The gap runs from the end of the previous extruding run to the start of the
                    // next. If those lie 600 units apart along the path, the gap's points are set
                    // to extrude.
                    if (segments[s - 1].extrude && segments[s + 1].extrude &&
                        distFromStart[segments[s + 1].from] -
                        distFromStart[segments[s - 1].to] < 1000)
                    {
                        for (int k = segment.from; k <= segment.to; ++k)
                        {
                            path.Extrusion[k] = true;
                        }
                    }
                }
            }

            // Segments are rebuilt so bridged runs are measured as one. Any extruding run shorter
            // than 1000 units is then turned off.
            foreach (var segment in Segmentate(path))
            {
                if (segment.extrude && distFromStart[segment.to] - distFromStart[segment.from] < 1000)
                {
                    for (int k = segment.from; k <= segment.to; ++k)
                    {
                        path.Extrusion[k] = false;
                    }
                }
            }
        }

        private static Clipper2Lib.Path64 ToScaledPath64(List<ScaledPoint> points)
        {
            return new Clipper2Lib.Path64(points.Select(pt => new Clipper2Lib.Point64(pt.x, pt.y)));
        }

        /// <summary>
        /// Returns the Clipper bounding rectangle around every point of every given path.
        /// </summary>
        private static Clipper2Lib.Rect64 GetScaledBounds(List<List<ScaledPoint>> paths)
        {
            return Clipper2Lib.Clipper.GetBounds(new Clipper2Lib.Paths64(paths.Select(ToScaledPath64)));
        }

        /// <summary>
        /// Returns a vertex index chosen by its distance to the anchor, favouring runs of vertices
        /// outside all exclusion polygons.
        /// </summary>
        private static int FindSparseAnchor(
            FillPath path,
            List<List<ScaledPoint>> closingSurface,
            List<List<ScaledPoint>> exclusionSurface,
            ScaledPoint anchor,
            bool ignoreExtrusion
        )
        {
            int n = path.Points.Count;

            Clipper2Lib.Rect64 pathBoundingBox = GetScaledBounds(new List<List<ScaledPoint>> { path.Points });
            Clipper2Lib.Rect64 structureBoundingBox = GetScaledBounds(closingSurface);

            // The boxes do not overlap, so the closing surface cannot affect the choice. The
            // result is index 0, or the vertex nearest the anchor.
            if (pathBoundingBox.right < structureBoundingBox.left ||
                structureBoundingBox.right < pathBoundingBox.left ||
                pathBoundingBox.bottom < structureBoundingBox.top ||
                structureBoundingBox.bottom < pathBoundingBox.top)
            {
                if (ignoreExtrusion)
                {
                    return 0;
                }

                // MinBy returns the first of equally near vertices.
                return Enumerable.Range(0, n).MinBy(index => anchor.GetDistanceTo(path.Points[index]));
            }

            double[] dist = new double[n];
            int[] closestForSomePath = new int[n];

            for (int p = 0; p < n; ++p)
            {
                // A vertex counts as excluded if it is inside or on the boundary of any exclusion
                // polygon.
                if (!exclusionSurface.Any(possibleSurface => Clipper2Lib.Clipper.PointInPolygon(
                        new Clipper2Lib.Point64(path.Points[p].x, path.Points[p].y),
                        ToScaledPath64(possibleSurface)) != Clipper2Lib.PointInPolygonResult.IsOutside)
                   )
                {
                    // closestForSomePath holds the length of the current run of non-excluded
                    // vertices. dist accumulates path length within the run, so a run's first
                    // vertex keeps 0.
                    closestForSomePath[p] = p == 0 ? 1 : closestForSomePath[p - 1] + 1;
                    if (closestForSomePath[p] > 1)
                    {
                        dist[p] = dist[p - 1] + path.Points[p - 1].GetDistanceTo(path.Points[p]);
                    }
                }
            }

            // If the path ends inside a run, the run continues across the wrap into the leading
            // vertices, carrying its length and count forward.
            if (closestForSomePath[^1] > 0)
            {
                for (int p = 0; p < n && closestForSomePath[p] > 0; ++p)
                {
                    int prev = (p + n - 1) % n;
                    dist[p] = dist[prev] + path.Points[prev].GetDistanceTo(path.Points[p]);
                    closestForSomePath[p] = closestForSomePath[prev] + 1;
                }
            }

            // This picks the vertex deepest into its run, i.e. with the largest dist, and passes
            // it to ClosestToAnchor.
            if (ignoreExtrusion)
            {
                return ClosestToAnchor(path, Enumerable.Range(0, n).MaxBy(index => dist[index]));
            }

            int bestIndex = 0;
            double bestDist = double.MaxValue;

            // Only vertices with dist > 0 are candidates, so excluded vertices and run starts are
            // skipped. If none qualify, 0 is returned.
            for (int p = 0; p < n; ++p)
            {
                if (dist[p] > 0)
                {
                    int ind = ClosestToAnchor(path, p);
                    double curr = anchor.GetDistanceTo(path.Points[ind]);
                    // The strict comparison keeps the earliest index on ties.
                    if (!(curr < bestDist))
                    {
                        continue;
                    }

                    bestDist = curr;
                    bestIndex = ind;
                }
            }

            return bestIndex;
        }

        /// <summary>
        /// Splits the path into runs whose speeds stay within 1000 of each other and hands each run
        /// to the state's ProcessLine.
        /// </summary>
        private static List<ModelPathSegmentD> BuildExtrusionSegments(
            FillPath path,
            long constantSpeedWeight,
            long linearSpeedWeight,
            bool startsWithZMoveTo,
            double travelSpeed,
            double extrusionSpeed
        )
        {
            // The parameters are stored under the state's own field names. ProcessLine and
            // MakeSubdivision read them from there.
            InfillSegmentState exp = default;
            exp.StartKey = linearSpeedWeight;
            exp.EndKey = constantSpeedWeight;
            exp.IsClosed = startsWithZMoveTo;
            exp.EndWidth = travelSpeed;
            exp.StartWidth = extrusionSpeed;

            exp.Tuples =
                new List<(ScaledPoint from, ScaledPoint to, double fromSpeed, double toSpeed, bool extrude,
                    bool sqExtrude)>();

            // Tuple k spans points k and k+1, with the extrusion flags of both ends. This needs at
            // least 2·(count−1) speeds.
            for (int k = 0; k + 1 < path.Points.Count; ++k)
            {
                exp.Tuples.Add((path.Points[k], path.Points[k + 1], path.Speeds[k * 2], path.Speeds[k * 2 + 1],
                    path.Extrusion[k], path.Extrusion[k + 1]));
            }

            exp.Segments = new List<ModelPathSegmentD>();

            exp.Index = 0;
            double start = 0,
                fin = 0;

            for (int k = 0; k < exp.Tuples.Count; ++k)
            {
                (ScaledPoint from, ScaledPoint to, double fromSpeed, double toSpeed, bool extrude, bool sqExtrude)
                    current = exp.Tuples[k];
                // The speed range starts from the first tuple even when that tuple is skipped as
                // too short.
                if (k == 0)
                {
                    fin = start = current.fromSpeed;
                }

                // Segments under 1 unit stay in Tuples but never widen the range or break a run.
                if (current.from.GetDistanceTo(current.to) < 1)
                {
                    continue;
                }

                // The segment joins the current run while its end speed lies within 1000 of both
                // the run's highest (start) and lowest (fin) speed seen so far.
                if (!(System.Math.Max(System.Math.Abs(start - current.toSpeed),
                          System.Math.Abs(fin - current.toSpeed)) > 1000))
                {
                    fin = System.Math.Min(fin, System.Math.Min(current.fromSpeed, current.toSpeed));
                    start = System.Math.Max(start, System.Math.Max(current.fromSpeed, current.toSpeed));
                    continue;
                }

                // ProcessLine receives the index of the breaking segment before Index moves to it,
                // and the range restarts there.
                exp.ProcessLine(k);
                exp.Index = k;
                fin = start = current.fromSpeed;

                double difference = System.Math.Abs(current.fromSpeed - current.toSpeed);
                if (!(difference > 1000))
                {
                    continue;
                }

                // From 2000 to 4500, the difference is 2500, giving 3 pieces: 2000→2833.3,
                // 2833.3→3666.7 and 3666.7→4500.
                int speedSegments = Convert.ToInt32(System.Math.Ceiling(difference / 1000));

                List<(ScaledPoint from, ScaledPoint to, double fromSpeed, double toSpeed, bool extrude, bool
                        sqExtrude)>
                    toAdd = new List<(ScaledPoint from, ScaledPoint to, double fromSpeed, double toSpeed,
                        bool extrude, bool sqExtrude)>();

                for (int c = 0; c < speedSegments; ++c)
                {
                    toAdd.Add((exp.MakeSubdivision(c, ref current, ref speedSegments),
                        exp.MakeSubdivision(c + 1, ref current, ref speedSegments),
                        current.fromSpeed + (current.toSpeed - current.fromSpeed) * c / (speedSegments),
                        current.fromSpeed +
                        (current.toSpeed - current.fromSpeed) * (c + 1) / (speedSegments),
                        current.extrude,
                        current.sqExtrude
                    ));
                }

                // The pieces replace the tuple, and k steps back so the first piece is
                // re-examined. Each piece now differs by at most 1000, so it is never split again.
                exp.Tuples.RemoveAt(k);
                exp.Tuples.InsertRange(k, toAdd);
                k -= 1;
            }

            // This final call passes the end index so the last open run is processed.
            exp.ProcessLine(exp.Tuples.Count);

            // If the first segment starts where the last one ends, every segment is tagged as
            // belonging to a closed loop.
            if (exp.Segments.Count > 0)
            {
                var curr = exp.Segments[0].StartPoint();
                if (curr.Equals(exp.Segments[^1].EndPoint()))
                {
                    ExtrusionSourceIdentity closedOwner = new ExtrusionSourceIdentity(ExtrusionSourceKind.ClosedLoop);
                    foreach (var result in exp.Segments)
                    {
                        result.AddExtrusionSource(closedOwner);
                    }
                }
            }

            return exp.Segments;
        }
    }
}
