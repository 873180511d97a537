/*
 * Orders variable-width wall tracks for output and checks fill paths for self-crossings.
 * OrderTracksByProximity buckets every track point into a square grid and links tracks on
 * neighbouring layers whose points come close. It turns those links into "must print before"
 * constraints, then does a topological sort that always picks, among the ready tracks, the one
 * starting nearest to where the previous track ended. PathCrossesItself walks each segment of a
 * path through a fixed grid and tests it only against earlier segments in the same cells, using
 * SegmentsIntersect for the exact test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;
using Aura2.Aura.Engine.Util.GeometryBasics.AdaptiveWall;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public partial class InfillHelperPlastic
    {
        /// <summary>
        /// Returns the same track objects in a new order; the input list is not modified.
        /// </summary>
        private static List<AdaptiveWallTrack> OrderTracksByProximity(List<AdaptiveWallTrack> tempTracks)
        {
            var ret = new List<AdaptiveWallTrack>();
            HashSet<(int index, int dependedIndex)> deps = new HashSet<(int, int)>();
            // With no points at all, DefaultIfEmpty makes this zero, so no dependencies are built
            // and ordering is purely by distance.
            var maxWidth = tempTracks.SelectMany(track => track).Select(point => point.width).DefaultIfEmpty().Max();
            if (maxWidth > 0)
            {
                // The cell side is four times the widest point. The closeness limit below is at
                // most four times the larger width, so any close partner lies in the same or an
                // adjacent cell. Example: maxWidth 400 gives cells 1600 wide.
                var localSize = (long)(maxWidth * 4.0);
                Dictionary<(long, long), List<(int index, AdaptiveWallVariableWidthPoint point)>> hash
                    = new Dictionary<(long, long), List<(int index, AdaptiveWallVariableWidthPoint point)>>();
                for (int trackIndex = 0; trackIndex < tempTracks.Count; trackIndex++)
                {
                    foreach (var point in tempTracks[trackIndex])
                    {
                        // Integer division picks the cell, e.g. (3300, -100) with cell size 1600
                        // maps to (2, 0).
                        var index = (point.X / localSize, point.Y / localSize);
                        if (!hash.TryGetValue(index, out var lst))
                        {
                            lst = new List<(int index, AdaptiveWallVariableWidthPoint point)>();
                            hash[index] = lst;
                        }

                        lst.Add((trackIndex, point));
                    }
                }

                for (int trackIndex = 0; trackIndex < tempTracks.Count; trackIndex++)
                {
                    foreach (var currentPoint in tempTracks[trackIndex])
                    {
                        var currentCellIndex = (currentPoint.X / localSize, currentPoint.Y / localSize);
                        // Scans the 3x3 block of cells around the point, which the cell size
                        // guarantees is enough.
                        for (var x = currentCellIndex.Item1 - 1; x <= currentCellIndex.Item1 + 1; x++)
                        for (var y = currentCellIndex.Item2 - 1; y <= currentCellIndex.Item2 + 1; y++)
                        {
                            if (!hash.TryGetValue((x, y), out var cellPoints))
                                continue;
                            foreach (var nearby in cellPoints)
                            {
                                //checks nearby cell points that are on another track
                                if (trackIndex == nearby.index)
                                    continue;

                                //the difference on their layers should only be 1
                                if (Math.Abs(tempTracks[trackIndex].layerIndex - tempTracks[nearby.index].layerIndex) != 1)
                                    continue;

                                //ignores nearby points that are not really close to the examining point
                                if (ScaledPoint.DistanceBetween(currentPoint, nearby.point) >=
                                    (currentPoint.width + nearby.point.width) / 2 * 4.0)
                                    continue;

                                //puts the outer track at the left, the inner one at the right
                                var l = tempTracks[trackIndex].layerIndex < tempTracks[nearby.index].layerIndex ? trackIndex : nearby.index;
                                // Each pair is seen from both tracks' points, but the HashSet
                                // keeps a single edge.
                                var r = l == trackIndex ? nearby.index : trackIndex;
                                if (!tempTracks[l].isOpen)
                                {
                                    // The edge means the lower-layer track must be emitted before
                                    // the higher-layer one. It is only added when the lower-layer
                                    // track is not open.
                                    deps.Add((l, r));
                                }
                            }
                        }
                    }
                }
            }

            // remains counts unmet prerequisites per track and topological lists the tracks each
            // one unblocks, as in Kahn's algorithm.
            var remains = new int[tempTracks.Count];
            var topological = Enumerable.Range(0, tempTracks.Count).Select(_ => new List<int>()).ToArray();
            foreach (var (l, r) in deps)
            {
                remains[r]++;
                topological[l].Add(r);
            }

            var processed = new bool[tempTracks.Count];
            // Distance is measured from the first point of the first track, or the origin when
            // there is none.
            ScaledPoint lastPt = tempTracks.Count > 0 && tempTracks[0].Count > 0 ? tempTracks[0][0] : new ScaledPoint(0, 0, 0);
            while (ret.Count < tempTracks.Count)
            {
                // OrderBy is stable and false sorts first, so closed tracks (and empty ones) come
                // ahead of the rest in index order.
                var available = Enumerable.Range(0, tempTracks.Count)
                    .Where(ind => !processed[ind] && remains[ind] == 0)
                    .OrderBy(ind => tempTracks[ind] == null || tempTracks[ind].Count == 0 ? false : !tempTracks[ind].isClosed);
                var toProcess = available.ToList();
                if (toProcess.Count == 0)
                {
                    // Thrown when unprocessed tracks remain but none has all its prerequisites
                    // emitted.
                    throw new InvalidOperationException("Circular dependency");
                }

                //Find the nearest
                var nearestIndex = toProcess[0];
                var minDist = double.MaxValue;
                var nearestIsClosed = false;

                // Picks the ready track whose first point is nearest lastPt. A strict less-than
                // keeps the earlier candidate on ties, which favours closed tracks. If every ready
                // track is empty, the first ready index is used.
                foreach (var idx in toProcess)
                {
                    var track = tempTracks[idx];
                    if (track.Count == 0)
                        continue;

                    var dist = ScaledPoint.DistanceBetween(lastPt, track[0]);
                    if (dist < minDist)
                    {
                        if(track.isClosed || minDist != double.MaxValue || !nearestIsClosed)
                        {
                            nearestIndex = idx;
                            minDist = dist;
                            nearestIsClosed = track.isClosed;
                        }
                    }
                }

                var toOutput = tempTracks[nearestIndex];
                processed[nearestIndex] = true;
                // Emitting this track satisfies one prerequisite of each track it was linked to.
                foreach (var to in topological[nearestIndex])
                {
                    remains[to]--;
                }

                ret.Add(toOutput);
                // The next search starts from the end of an open track, but from the start point
                // of a closed one, where its loop returns.
                if (toOutput.Count > 0 && !toOutput.isClosed)
                {
                    lastPt = toOutput[toOutput.Count - 1];
                }
                else if(toOutput.Count > 0)
                {
                    lastPt = toOutput[0];
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns true if any two non-adjacent segments of the path intersect.
        /// </summary>
        private static bool PathCrossesItself(FillPath path)
        {
            // Shifting by the minimum makes all offsets non-negative, so integer division by the
            // cell size floors consistently.
            var minx = path.Points.Min(pt => pt.X);
            var miny = path.Points.Min(pt => pt.Y);

            var hash = new Dictionary<(long, long), List<int>>();
            for (var i = 0; i + 1 < path.Points.Count; i++)
            {
                var pt = path.Points[i];
                var next = path.Points[i + 1];

                long ox = pt.X - minx, oy = pt.Y - miny;
                long nx = next.X - minx, ny = next.Y - miny;
                // Cells are 208 units square. (tx, ty) is the segment's start cell and (endX,
                // endY) its end cell.
                long tx = ox / 208, ty = oy / 208;
                long endX = nx / 208, endY = ny / 208;
                bool qx = ox < nx, qy = oy < ny;
                long dx = Math.Abs(nx - ox), dy = Math.Abs(ny - oy);
                // fx and fy are the distances to the next vertical and horizontal cell border,
                // cross-multiplied by dy and dx. Comparing them compares the fraction of the
                // segment needed to reach each border without division.
                long fx = (qx ? (tx + 1) * 208 - ox : ox - tx * 208) * dy;
                long fy = (qy ? (ty + 1) * 208 - oy : oy - ty * 208) * dx;

                while (true)
                {
                    if (!hash.TryGetValue((tx, ty), out var arr))
                        hash[(tx, ty)] = arr = new List<int>();

                    foreach (var ind in arr)
                    {
                        // Skips the directly preceding segment, which shares a vertex with this
                        // one.
                        if (ind + 1 == i) continue;
                        // For a closed path, the last segment is not tested against the first.
                        if (!path.IsClosed || ind != 0 || i != path.Points.Count - 2)
                        {
                            if (SegmentsIntersect(path.Points[ind], path.Points[ind + 1], pt, next))
                                return true;
                        }
                    }
                    arr.Add(i);

                    if (tx == endX && ty == endY) break;

                    // Equal costs with x and y stepping the same way mean the segment passes
                    // through a cell corner, so both coordinates advance together.
                    if ((qx && qy && fx == fy) || (!qx && !qy && fx == fy))
                    {
                        // The guards stop an axis with no movement from stepping on a zero tie.
                        if (dx > 0)
                        {
                            fx = dy * 208;
                            tx = tx + (qx ? 1 : -1);
                        }

                        if (dy > 0)
                        {
                            fy = dx * 208;
                            ty = ty + (qy ? 1 : -1);
                        }
                    }
                    else if (fx < fy || (qx && !qy && fx == fy))
                    {
                        // Crossing an x border consumes fx of the remaining y cost. The next x
                        // border is then a full cell away, costing 208 * dy.
                        fy -= fx;
                        fx = dy * 208;
                        tx = tx + (qx ? 1 : -1);
                    }
                    else
                    {
                        fx -= fy;
                        fy = dx * 208;
                        ty = ty + (qy ? 1 : -1);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true when segments ab and cd share any point, including touching endpoints or
        /// collinear overlap.
        /// </summary>
        private static bool SegmentsIntersect(Aura2.Geometry.ScaledPoint a, Aura2.Geometry.ScaledPoint b, Aura2.Geometry.ScaledPoint c, Aura2.Geometry.ScaledPoint d)
        {
            // Rejects early when the bounding boxes do not overlap.
            if (Math.Max(a.X, b.X) < Math.Min(c.X, d.X)) return false;
            if (Math.Max(a.Y, b.Y) < Math.Min(c.Y, d.Y)) return false;
            if (Math.Max(c.X, d.X) < Math.Min(a.X, b.X)) return false;
            if (Math.Max(c.Y, d.Y) < Math.Min(a.Y, b.Y)) return false;
            // Using the signs GetTriangleArea returns, rejects when c and d lie strictly on the
            // same side of ab, or a and b on the same side of cd. A zero sign is not rejected, so
            // touching counts.
            if (Math.Sign(AdaptiveWallConverter.GetTriangleArea(a, b, c)) *
                Math.Sign(AdaptiveWallConverter.GetTriangleArea(a, b, d)) > 0) return false;
            if (Math.Sign(AdaptiveWallConverter.GetTriangleArea(c, d, a)) *
                Math.Sign(AdaptiveWallConverter.GetTriangleArea(c, d, b)) > 0) return false;
            return true;
        }
    }
}
