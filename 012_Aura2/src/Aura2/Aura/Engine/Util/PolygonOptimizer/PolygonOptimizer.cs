using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.Aura.Engine.Util.PolygonOptimizer
{
    /// <summary>
    /// Chooses, for an edge from start to end of a closed loop, the point at which the loop may be
    /// entered.
    /// </summary>
    public delegate ScaledPoint PointSelector(ScaledPoint start, ScaledPoint end);

    /// <summary>
    /// Orders print paths so that each one starts as close as possible to where the previous one
    /// ended. Closed loops are rotated to start at their nearest entry point (as the selector
    /// gives it); open paths are reversed when their end is the nearer one. The last point is
    /// handed on by ref, so consecutive elements of a layer chain their travel.
    /// </summary>
    public class PolygonOptimizer
    {
        /// <summary>
        /// Entry for the shortest travel: the middle of the edge, so a long edge is entered where
        /// it comes closest on average.
        /// </summary>
        public static ScaledPoint GetPointByClosestPoint(ScaledPoint start, ScaledPoint end)
            => new ScaledPoint((start.X + end.X) / 2, (start.Y + end.Y) / 2, (start.Z + end.Z) / 2);

        /// <summary>
        /// Entry that hides the seam: the edge's start vertex, so the seam falls on a corner.
        /// </summary>
        public static ScaledPoint GetPointBySeamHiding(ScaledPoint start, ScaledPoint end) => start;

        #region ordering
        public List<List<Segment>> OptimizeLoops(List<List<Segment>> paths, PointSelector selector, ref ScaledPoint lastPoint, int startCut = 0)
        {
            var ordered = Order(paths, selector, ref lastPoint, 0);
            if (startCut > 0)
            {
                for (int i = 0; i < ordered.Count; i++)
                {
                    var loop = ordered[i];
                    if (IsClosed(loop))
                        ordered[i] = CutEnd(loop, startCut);
                }
                if (ordered.Count > 0 && ordered[^1].Count > 0)
                    lastPoint = ordered[^1][^1].End;
            }
            return ordered;
        }

        public List<List<Segment>> Optimize(List<List<Segment>> paths, PointSelector selector, ref ScaledPoint lastPoint, int snapDistance)
            => Order(paths, selector, ref lastPoint, snapDistance);

        public List<List<Segment>> Optimize(List<List<Segment>> paths, PointSelector selector, ref ScaledPoint lastPoint, int snapDistance, double maxDistance, bool removeCollinear)
            => Order(paths, selector, ref lastPoint, snapDistance, removeCollinear);

        public List<List<Segment>> PolygonPointsClosestTime(List<List<Segment>> paths, PointSelector selector, ref ScaledPoint lastPoint, int snapDistance, double maxDistance, bool removeCollinear)
            => Order(paths, selector, ref lastPoint, snapDistance, removeCollinear);

        public List<List<Segment>> OptimizeClosestPath(List<List<Segment>> paths, PointSelector selector, ref ScaledPoint lastPoint, int snapDistance, double maxDistance, bool removeCollinear = false)
            => Order(paths, selector, ref lastPoint, snapDistance, removeCollinear);

        public List<List<Segment>> Search(List<List<Segment>> paths, PointSelector selector, ref ScaledPoint lastPoint, int snapDistance, double maxDistance, bool removeCollinear)
            => Order(paths, selector, ref lastPoint, snapDistance, removeCollinear);

        public List<List<Segment>> GetPrepareDone(List<List<Segment>> paths, PointSelector selector, ref ScaledPoint lastPoint, int snapDistance, double maxDistance)
            => Order(paths, selector, ref lastPoint, snapDistance);

        /// <summary>
        /// The order starts from the first path as given (there is no earlier point), and the
        /// end of the last path is handed out.
        /// </summary>
        public List<List<Segment>> OptimizePreparedPolygons(List<List<Segment>> paths, PointSelector selector, out ScaledPoint lastPoint, int snapDistance, double maxDistance, bool removeCollinear)
        {
            var first = paths?.FirstOrDefault(p => p != null && p.Count > 0);
            lastPoint = first != null ? first[0].Start : default;
            return Order(paths, selector, ref lastPoint, snapDistance, removeCollinear);
        }

        public List<List<Segment>> OrderByNearest(List<List<Segment>> paths, PointSelector selector, ref ScaledPoint lastPoint, int pressureAdvance, long printZ)
        {
            var ordered = Order(paths, selector, ref lastPoint, 0);
            foreach (var path in ordered)
                foreach (var segment in path)
                {
                    segment.Start.Z = printZ;
                    segment.End.Z = printZ;
                }
            return ordered;
        }

        /// <summary>
        /// Orders the loops of every group in turn, so groups keep their order, and returns them
        /// as one list.
        /// </summary>
        public List<List<Segment>> OptimizePolygons(List<List<List<Segment>>> groups, ref ScaledPoint lastPoint, int snapDistance)
        {
            var result = new List<List<Segment>>();
            if (groups == null) return result;
            foreach (var group in groups)
                result.AddRange(Order(group, GetPointBySeamHiding, ref lastPoint, snapDistance));
            return result;
        }

        /// <summary>
        /// Like <see cref="OptimizePolygons"/>, but the groups are kept apart.
        /// </summary>
        public List<List<List<Segment>>> TakeTrueRoles(List<List<List<Segment>>> groups, ref ScaledPoint lastPoint, int snapDistance)
        {
            var result = new List<List<List<Segment>>>();
            if (groups == null) return result;
            foreach (var group in groups)
                result.Add(Order(group, GetPointBySeamHiding, ref lastPoint, snapDistance));
            return result;
        }

        public void OptimizePolygonInPlace(ref List<Segment> polygon, long snapDistance)
        {
            var last = polygon != null && polygon.Count > 0 ? polygon[0].Start : default;
            polygon = Order(new List<List<Segment>> { polygon }, GetPointBySeamHiding, ref last, (int)snapDistance).FirstOrDefault() ?? polygon;
        }

        public List<PolygonFiber> Optimize(List<PolygonFiber> polygons, ref ScaledPoint lastPoint)
            => OrderFibers(polygons, ref lastPoint);

        public List<PolygonFiber> PrepareScalePolygonFibers(List<PolygonFiber> polygons, ref ScaledPoint lastPoint)
            => OrderFibers(polygons, ref lastPoint);
        #endregion

        #region start points
        public ScaledPoint GetClosestStartPoint(List<List<Segment>> paths, PointSelector selector, ScaledPoint lastPoint)
        {
            var best = FindBest(paths, selector, lastPoint, 0);
            return best.Path < 0 ? lastPoint : best.Point;
        }

        public ScaledPoint GetClosestStartPoint(List<Segment> polygon, PointSelector selector, ScaledPoint lastPoint)
            => GetClosestStartPoint(new List<List<Segment>> { polygon }, selector, lastPoint);

        public ScaledPoint GetClosestStartPoint(List<PolygonFiber> polygons, ScaledPoint lastPoint)
            => GetClosestStartPoint(polygons?.Select(p => p.Polygon).ToList(), GetPointBySeamHiding, lastPoint);

        public ScaledPoint GetClosestStartPointOptimized(List<List<Segment>> paths, PointSelector selector, ScaledPoint lastPoint)
            => GetClosestStartPoint(paths, selector, lastPoint);

        public ScaledPoint GetStartPoint(List<List<Segment>> paths, PointSelector selector, ScaledPoint lastPoint)
            => GetClosestStartPoint(paths, selector, lastPoint);

        public ScaledPoint GetClosedStartPointTo(List<List<Segment>> paths, PointSelector selector, ScaledPoint lastPoint)
            => GetClosestStartPoint(paths, selector, lastPoint);

        public ScaledPoint FindClosestClosedPolygonPoint(List<List<Segment>> paths, PointSelector selector, ScaledPoint lastPoint)
            => GetClosestStartPoint(paths, selector, lastPoint);

        public ScaledPoint RetrieveClosestStartPointOnPrinter(List<PolygonFiber> polygons, ScaledPoint lastPoint)
            => GetClosestStartPoint(polygons, lastPoint);
        #endregion

        #region path edits
        /// <summary>
        /// Drops the joined fiber paths that cannot be printed: those without loops and, when the
        /// minimum is evaluated on the joined path, those shorter than the extended cut length the
        /// fiber needs before it is cut. Each kept path's loops are started at the seam-hiding
        /// entry, one after the other.
        /// </summary>
        public void OptimizePolygonPath(ref List<TreeBuilder.PolygonPath> paths, int layerIndex, bool evaluateMinimumOnJoinedPath,
            long absoluteZUM, int lengthOfCutExtended, List<MarkerPartData> markerPartDatas, SettingsDB.Models.SessionSet sessionSet,
            bool isHole, List<List<ScaledPoint>> boundaryIsland)
        {
            if (paths == null)
            {
                paths = new List<TreeBuilder.PolygonPath>();
                return;
            }
            paths = paths.Where(p => p != null && p.Nodes.Count > 0
                                     && (!evaluateMinimumOnJoinedPath || p.Length >= lengthOfCutExtended)).ToList();
            foreach (var path in paths)
            {
                foreach (var node in path.Nodes)
                {
                    var area = node.InnerArea;
                    var polygon = area.Polygon;
                    if (polygon == null || polygon.Count == 0)
                        continue;
                    OptimizePolygonInPlace(ref polygon, 0);
                    area.Polygon = polygon;
                    node.InnerArea = area;
                }
            }
        }

        /// <summary>
        /// Drops the paths shorter than minLength.
        /// </summary>
        public List<List<Segment>> PolygonRemove(List<List<Segment>> paths, double minLength)
            => paths?.Where(p => p != null && p.Sum(s => s.Length) >= minLength).ToList() ?? new List<List<Segment>>();

        /// <summary>
        /// Shortens a closed loop at its end by width times offset, leaving that gap at the seam.
        /// </summary>
        public void TrimPolygon(ref List<Segment> polygon, double width, double offset)
        {
            if (polygon == null || !IsClosed(polygon)) return;
            polygon = CutEnd(polygon, width * offset);
        }

        /// <summary>
        /// Reverses each path whose first direction turns more than a right angle away from the
        /// direction the previous path ended with, so the head changes direction as little as
        /// possible. The multiplier is not used by the turn test.
        /// </summary>
        public List<List<Segment>> ReversePolygonsSegmentsByAngleMinimization(List<List<Segment>> paths, double timeMultiplier)
        {
            if (paths == null) return new List<List<Segment>>();
            var result = new List<List<Segment>>(paths.Count);
            Segment previous = null;
            foreach (var path in paths)
            {
                var current = path;
                if (previous != null && current != null && current.Count > 0 && !IsClosed(current))
                {
                    double turn = Math.Abs(NormalizeAngle(current[0].Angle - previous.Angle));
                    if (turn > Math.PI / 2)
                        current = Reverse(current);
                }
                result.Add(current);
                if (current != null && current.Count > 0) previous = current[^1];
            }
            return result;
        }
        #endregion

        #region core
        private readonly record struct Entry(int Path, int Edge, bool Reverse, ScaledPoint Point, double Distance);

        private static double NormalizeAngle(double angle)
        {
            while (angle > Math.PI) angle -= 2 * Math.PI;
            while (angle < -Math.PI) angle += 2 * Math.PI;
            return angle;
        }

        private static bool IsClosed(List<Segment> path)
            => path != null && path.Count > 1 && path[0].Start.X == path[^1].End.X && path[0].Start.Y == path[^1].End.Y;

        private static Entry FindBest(List<List<Segment>> paths, PointSelector selector, ScaledPoint lastPoint, int snapDistance)
        {
            var best = new Entry(-1, 0, false, lastPoint, double.MaxValue);
            if (paths == null) return best;
            for (int p = 0; p < paths.Count; p++)
            {
                var path = paths[p];
                if (path == null || path.Count == 0) continue;
                if (IsClosed(path))
                {
                    for (int e = 0; e < path.Count; e++)
                    {
                        var point = selector(path[e].Start, path[e].End);
                        var d = point.Distance(lastPoint);
                        if (d < best.Distance) best = new Entry(p, e, false, point, d);
                    }
                }
                else
                {
                    var ds = path[0].Start.Distance(lastPoint);
                    if (ds < best.Distance) best = new Entry(p, 0, false, path[0].Start, ds);
                    var de = path[^1].End.Distance(lastPoint);
                    if (de < best.Distance) best = new Entry(p, path.Count - 1, true, path[^1].End, de);
                }
                // A candidate within the snap distance is taken at once.
                if (best.Distance <= snapDistance) break;
            }
            return best;
        }

        private static List<List<Segment>> Order(List<List<Segment>> paths, PointSelector selector, ref ScaledPoint lastPoint, int snapDistance, bool removeCollinear = false)
        {
            var result = new List<List<Segment>>();
            if (paths == null) return result;
            var remaining = paths.Where(p => p != null && p.Count > 0).ToList();
            while (remaining.Count > 0)
            {
                var best = FindBest(remaining, selector, lastPoint, snapDistance);
                var path = remaining[best.Path];
                remaining.RemoveAt(best.Path);
                List<Segment> oriented;
                if (IsClosed(path))
                    oriented = Rotate(path, best.Edge, best.Point);
                else
                    oriented = best.Reverse ? Reverse(path) : path.Select(s => s.Clone()).ToList();
                if (removeCollinear)
                    oriented = RemoveCollinear(oriented);
                result.Add(oriented);
                lastPoint = oriented[^1].End;
            }
            return result;
        }

        private static List<PolygonFiber> OrderFibers(List<PolygonFiber> polygons, ref ScaledPoint lastPoint)
        {
            var result = new List<PolygonFiber>();
            if (polygons == null) return result;
            var remaining = polygons.Where(p => p?.Polygon != null && p.Polygon.Count > 0).ToList();
            while (remaining.Count > 0)
            {
                var best = FindBest(remaining.Select(p => p.Polygon).ToList(), GetPointBySeamHiding, lastPoint, 0);
                var fiber = remaining[best.Path];
                remaining.RemoveAt(best.Path);
                fiber.Polygon = IsClosed(fiber.Polygon)
                    ? Rotate(fiber.Polygon, best.Edge, best.Point)
                    : best.Reverse ? Reverse(fiber.Polygon) : fiber.Polygon;
                result.Add(fiber);
                lastPoint = fiber.Polygon[^1].End;
            }
            return result;
        }

        /// <summary>
        /// Starts a closed loop at the given point of edge index, splitting that edge when the
        /// point lies inside it.
        /// </summary>
        private static List<Segment> Rotate(List<Segment> loop, int edge, ScaledPoint entry)
        {
            var result = new List<Segment>(loop.Count + 1);
            var split = loop[edge];
            bool inside = entry != split.Start && entry != split.End;
            if (inside)
            {
                var (first, second) = split.Split(entry);
                result.Add(second);
                for (int i = 1; i < loop.Count; i++) result.Add(loop[(edge + i) % loop.Count].Clone());
                result.Add(first);
            }
            else
            {
                int start = entry == split.End ? (edge + 1) % loop.Count : edge;
                for (int i = 0; i < loop.Count; i++) result.Add(loop[(start + i) % loop.Count].Clone());
            }
            return result;
        }

        private static List<Segment> Reverse(List<Segment> path)
        {
            var result = new List<Segment>(path.Count);
            for (int i = path.Count - 1; i >= 0; i--)
                result.Add(new Segment(path[i].End, path[i].Start, path[i].ExtrusionWidthCorrection, path[i].Density));
            return result;
        }

        /// <summary>
        /// Joins consecutive segments that run in the same direction.
        /// </summary>
        private static List<Segment> RemoveCollinear(List<Segment> path)
        {
            var result = new List<Segment>(path.Count);
            foreach (var segment in path)
            {
                if (result.Count > 0)
                {
                    var last = result[^1];
                    long cross = (last.End.X - last.Start.X) * (segment.End.Y - segment.Start.Y) - (last.End.Y - last.Start.Y) * (segment.End.X - segment.Start.X);
                    long dot = (last.End.X - last.Start.X) * (segment.End.X - segment.Start.X) + (last.End.Y - last.Start.Y) * (segment.End.Y - segment.Start.Y);
                    if (cross == 0 && dot > 0 && last.ExtrusionWidthCorrection == segment.ExtrusionWidthCorrection && last.Density == segment.Density)
                    {
                        result[^1] = new Segment(last.Start, segment.End, last.ExtrusionWidthCorrection, last.Density);
                        continue;
                    }
                }
                result.Add(segment);
            }
            return result;
        }

        /// <summary>
        /// Removes length from the end of a path; the path keeps at least its first point.
        /// </summary>
        private static List<Segment> CutEnd(List<Segment> path, double length)
        {
            var result = path.Select(s => s.Clone()).ToList();
            while (length > 0 && result.Count > 0)
            {
                var last = result[^1];
                var l = last.Length;
                if (l <= length)
                {
                    if (result.Count == 1) break;
                    result.RemoveAt(result.Count - 1);
                    length -= l;
                }
                else
                {
                    result[^1] = new Segment(last.Start, last.GetPointFromEnd(length), last.ExtrusionWidthCorrection, last.Density);
                    length = 0;
                }
            }
            return result;
        }
        #endregion
    }
}
