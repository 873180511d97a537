/*
 * Static helpers for polygons of scaled integer points. These helpers trim contours against a
 * bounding box, run boolean operations through PolygonClipper, carve avoid regions out of a
 * region, project a point onto the nearest contour and test a point against avoid areas. Boolean
 * work runs from ClipperEx through the optional SafetyOffset and ClipPolytree into ClipPoly, which
 * feeds both path sets to a fresh clipper. All bounding-box trimmers share the GetSides outcodes
 * and keep no state between calls.
 */
#region Using Directives

using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

#endregion

namespace Aura2.EntityFiller;

public static partial class SupportHelper
{
    #region Nested Classes

    public static partial class GeometryUtils
    {
        #region Static Methods

        /// <summary>
        /// Drops the vertices that, together with the last kept vertex and the next vertex, all lie
        /// beyond one same edge of the box. A half-plane is convex, so joining the two neighbours
        /// directly leaves the part inside the box unchanged. Paths under 8 points give an empty
        /// list.
        /// </summary>
        public static List<ScaledPoint> ClipPathWithBBox(List<ScaledPoint> path, BoundingBox2D bbox)
        {
            if (path is null || path.Count < 8)
                return [];

            var result = new List<ScaledPoint>();

            var total = path.Count;
            var last = path[total - 1];
            // prevSide starts as the code of the closing vertex and afterwards always holds the
            // code of the last kept vertex.
            var prevSide = GetSides(last, bbox);
            var currSide = GetSides(path[0], bbox);

            for (var i = 0; i < total - 1; i++)
            {
                var nextSide = GetSides(path[i + 1], bbox);

                // Example with box (0,0)-(10,10): prev (-5,5) is code 1, curr (-3,20) is code 9
                // and next (-1,15) is code 9. 1&9&9 is 1, so curr is dropped. If next were (5,5),
                // which is code 0, curr would be kept.
                if (currSide == 0 || (prevSide & currSide & nextSide) == 0)
                {
                    result.Add(path[i]);
                    prevSide = currSide;
                }

                currSide = nextSide;
            }

            if (result.Count <= 0)
                return result;
            // The last vertex wraps around, so its next neighbour is the first kept vertex, not
            // path[0].
            var firstSide = GetSides(result[0], bbox);

            if (currSide == 0 || (prevSide & currSide & firstSide) == 0)
                result.Add(path[total - 1]);

            return result;
        }

        public static void AddPathsToClipper(PolygonClipper clipper, IEnumerable<List<ScaledPoint>> paths,
            GeometryPathRole polyType)
        {
            foreach (var pth in paths)
                clipper.AddPath(pth, polyType, true);
        }

        /// <summary>
        /// Uses the trapezoid form of the shoelace sum. For the unit square (0,0),(1,0),(1,1),(0,1)
        /// the only nonzero term is (0-1)*(1+1) = -2, which gives |-2|/2 = 1. An empty list returns
        /// 0.
        /// </summary>
        public static double AbsArea(List<ScaledPoint> poly)
        {
            var area = 0.0d;
            var total = poly.Count;

            for (var i = 0; i < total; i++)
            {
                var j = (i + 1) % total;

                area += (poly[j].X - poly[i].X) * (poly[j].Y + poly[i].Y);
            }

            return Math.Abs(area) / 2.0;
        }

        /// <summary>
        /// When doSafetyOffset is Yes, only the clip paths go through SafetyOffset before clipping.
        /// The result tree is then handed to PolyTreeToExPolygons.
        /// </summary>
        public static ExPolygons ClipperEx<TSubject, TClip>(GeometryClipType clipType,
            IEnumerable<List<ScaledPoint>> subject, IEnumerable<List<ScaledPoint>> clip,
            ApplySafetyOffset doSafetyOffset,
            GeometryFillRule fillType = GeometryFillRule.NonZero)
        {
            return PolyTreeToExPolygons(ClipPolytree(clipType, subject,
                doSafetyOffset == ApplySafetyOffset.Yes ? SafetyOffset(clip) : clip, fillType));
        }

        /// <summary>
        /// Forwards the paths to Offset as closed polygons, with ClipperSafetyOffset, ayuz and 2.0
        /// as the remaining arguments.
        /// </summary>
        public static List<List<ScaledPoint>> SafetyOffset(IEnumerable<List<ScaledPoint>> paths)
        {
            return Offset(paths, ClipperSafetyOffset, ayuz, 2.0, GeometryEndType.ClosedPolygon);
        }

        /// <summary>
        /// Returns null when there is no outer contour. Only the outer contour is scanned, since an
        /// ExPolygon's holes lie inside it.
        /// </summary>
        public static BoundingBox2D CalculateExPolygonBBox(ExPolygon expoly)
        {
            if (expoly is null || expoly.outer_contour is null || expoly.outer_contour.Count == 0)
                return null;

            var minX = long.MaxValue;
            var minY = long.MaxValue;
            var maxX = long.MinValue;
            var maxY = long.MinValue;

            foreach (var point in expoly.outer_contour)
            {
                minX = Math.Min(minX, point.X);
                minY = Math.Min(minY, point.Y);
                maxX = Math.Max(maxX, point.X);
                maxY = Math.Max(maxY, point.Y);
            }

            return new BoundingBox2D(new ScaledPoint(minX, minY), new ScaledPoint(maxX, maxY));
        }

        /// <summary>
        /// Subtracts the avoid region from subject and keeps only the largest remaining piece,
        /// measured by its outer contour area. With no avoid region the subject is returned alone.
        /// Any exception yields an empty result.
        /// </summary>
        public static ExPolygons AvoidObjectRemoveSmallParts(ExPolygon subject, ExPolygons avoidRegion)
        {
            if (subject is null || subject.Count <= 0)
                return [];

            if (avoidRegion is null || avoidRegion.Count <= 0)
            {
                var result = new ExPolygons();
                result.inplace_append(subject);

                return result;
            }

            try
            {
                var subjectBBox = CalculateExPolygonBBox(subject);

                // Avoid polygons are first trimmed to the subject's box, so the difference only
                // handles geometry near the subject.
                var avoidRegionClipped = ClipExPolygonsWithSubjectBBox(avoidRegion, subjectBBox);

                ExPolygons avoidRegionSafe;

                {
                    var subjectExpoly = new ExPolygons();
                    subjectExpoly.inplace_append(subject);
                    avoidRegionSafe = subjectExpoly.diff(avoidRegionClipped, ApplySafetyOffset.Yes);
                }

                if (avoidRegionSafe.Count == 0)
                    return [];

                var sizeIndex = -1;
                var maxArea = 0.0d;

                for (var i = 0; i < avoidRegionSafe.Count; i++)
                {
                    var area = Math.Abs(AbsArea(avoidRegionSafe[i].outer_contour));
                    // The comparison is strict, so the first piece of equal largest area wins.
                    // Pieces of zero area are never chosen, so if every piece has zero area the
                    // result is empty.
                    if (area <= maxArea)
                        continue;

                    maxArea = area;
                    sizeIndex = i;
                }

                if (sizeIndex >= 0)
                {
                    var expolys = new ExPolygons();
                    expolys.inplace_append(avoidRegionSafe[sizeIndex]);

                    return expolys;
                }

                return [];
            }
            catch (Exception)
            {
                return [];
            }
        }

        /// <summary>
        /// Returns point unchanged when no polygon has at least 3 vertices. Otherwise it returns
        /// the candidate from ProjectPointToLineDefPoint that is closest, over every edge including
        /// the closing one.
        /// </summary>
        public static Point2D ProjectionOnto(List<List<ScaledPoint>> polygons, Point2D point)
        {
            if (polygons is null || polygons.Count == 0)
                return point;

            var nearPoint = point;
            var prevDist = double.MaxValue;

            foreach (var polygon in polygons)
            {
                if (polygon is null || polygon.Count < 3)
                    continue;

                for (var j = 0; j < polygon.Count; j++)
                {
                    var start = polygon[j];

                    var lp = polygon[(j + 1) % polygon.Count];
                    var p = ProjectPointToLineDefPoint(point, start, lp);

                    // Squared distances are computed in double and compared without a square root.
                    var dx = (double)p.X - point.X;
                    var dy = (double)p.Y - point.Y;

                    var d = dx * dx + dy * dy;

                    if (d < prevDist)
                    {
                        prevDist = d;
                        nearPoint = p;
                    }
                }
            }

            return nearPoint;
        }

        /// <summary>
        /// Areas with fewer than 8 points are skipped. Any nonzero PointInPolygon result counts as
        /// inside and ends the search.
        /// </summary>
        public static bool IsInsideAvoidance(Point2D point, List<List<ScaledPoint>> avoidanceAreas)
        {
            if (avoidanceAreas is null || avoidanceAreas.Count == 0)
                return false;

            foreach (var avoid in avoidanceAreas)
            {
                if (avoid.Count < 8)
                    continue;

                var p = new ScaledPoint(point.X, point.Y);

                if (avoid.PointInPolygon(p) != 0)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Checks both outer and inner contours through GetPointOnLine and keeps the closest point
        /// by DistanceSquared. An empty collection returns point. Unlike the list overload, short
        /// contours are not skipped here.
        /// </summary>
        public static Point2D ProjectionOnto(ExPolygons polygons, Point2D point)
        {
            Point2D near_point;
            Point2D result = point;

            double prev_dist = double.MaxValue;


            foreach (var poly in polygons)
            {
                near_point = GetPointOnLine(poly.outer_contour, point);

                double dist = DistanceSquared(point, near_point);
                if (dist < prev_dist)
                {
                    prev_dist = dist;
                    result = near_point;
                }

                // A null hole list is allowed here and simply skipped.
                if (poly.inner_contours != null)
                    foreach (var inner_contour in poly.inner_contours)
                    {
                        near_point = GetPointOnLine(inner_contour, point);

                        dist = DistanceSquared(point, near_point);
                        if (dist < prev_dist)
                        {
                            prev_dist = dist;
                            result = near_point;
                        }
                    }
            }

            return result;
        }

        /// <summary>
        /// Flattens the trimmed outer and inner contours of every ExPolygon into one list and
        /// discards any contour left with fewer than 8 points.
        /// </summary>
        public static List<List<ScaledPoint>> ClipClipperPolygonsWithSubjectBBox(ExPolygons src, BoundingBox2D bbox)
        {
            var expolys_clipped = new List<List<ScaledPoint>>();
            expolys_clipped.Capacity = src.Count;

            foreach (var it in src)
            {
                var expoly_clipped = ClipClipperPolygonsWithSubjectBBox2(it, bbox);

                expolys_clipped.AddRange(expoly_clipped);
            }

            expolys_clipped.RemoveAll(it => it.Count < 8);

            return expolys_clipped;
        }

        /// <summary>
        /// Subject and clip are added as closed paths, and the same fill rule is used for both
        /// sets. ClipPolytree instantiates TResult as List&lt;List&lt;ScaledPoint&gt;&gt;, which is
        /// the solution's own type.
        /// </summary>
        public static TResult ClipPoly<TResult>(GeometryClipType clipType, IEnumerable<List<ScaledPoint>> subject,
            IEnumerable<List<ScaledPoint>> clip,
            GeometryFillRule fillType)
        {
            var clipper = new PolygonClipper();
            AddPathsToClipper(clipper, subject, GeometryPathRole.Subject);
            AddPathsToClipper(clipper, clip, GeometryPathRole.Clip);

            var solution = new List<List<ScaledPoint>>();

            clipper.Execute(clipType, solution, fillType, fillType);

            return (TResult)Convert.ChangeType(solution, typeof(TResult));
        }

        /// <summary>
        /// Returns a bitmask: 1 is left of Min.X, 2 right of Max.X, 4 below Min.Y and 8 above
        /// Max.Y. Points on an edge give 0. For box (0,0)-(10,10), the point (-2,15) gives 1|8 = 9.
        /// </summary>
        public static int GetSides(ScaledPoint p, BoundingBox2D bbox)
        {
            return (p.X < bbox.Min.X ? 1 : 0) |
                   (p.X > bbox.Max.X ? 2 : 0) |
                   (p.Y < bbox.Min.Y ? 4 : 0) |
                   (p.Y > bbox.Max.Y ? 8 : 0);
        }

        /// <summary>
        /// Runs the same vertex filter as ClipPathWithBBox, writing into a caller-supplied list
        /// that is cleared first. Here crossProd is the last kept code, origCrossProd the current
        /// code and tmpCrossProd the next code.
        /// </summary>
        public static void
            ClipClipperPolygonWithSubjectBBoxTempl(List<ScaledPoint> src, BoundingBox2D bbox,
                List<ScaledPoint> outPolygons)
        {
            outPolygons.Clear();

            if (src.Count < 8)
                return;

            var total_points_count = src.Count;
            var crossProd = GetSides(src[total_points_count - 1], bbox);
            var origCrossProd = GetSides(src[0], bbox);

            var lastIdx = total_points_count - 1;

            for (var i = 0; i < lastIdx; i++)
            {
                var tmpCrossProd = GetSides(src[i + 1], bbox);

                if (origCrossProd == 0 || (crossProd & origCrossProd & tmpCrossProd) == 0)
                {
                    outPolygons.Add(src[i]);
                    crossProd = origCrossProd;
                }

                origCrossProd = tmpCrossProd;
            }

            if (outPolygons.Count <= 0)
                return;
            var tmpCrossProd2 = GetSides(outPolygons[0], bbox);

            if (origCrossProd == 0 ||
                (crossProd & origCrossProd & tmpCrossProd2) == 0)
                outPolygons.Add(src[total_points_count - 1]);
        }


        public static PolygonTree ClipPolytree(GeometryClipType clipType, IEnumerable<List<ScaledPoint>> subject,
            IEnumerable<List<ScaledPoint>> clip,
            GeometryFillRule fillType)
        {
            var solution = ClipPoly<List<List<ScaledPoint>>>(clipType, subject, clip, fillType);

            // An empty solution gives a new empty PolygonTree without calling FromPaths.
            return solution.Count > 0 ? QPolygonTree.FromPaths(solution, fillType) : new PolygonTree();
        }

        /// <summary>
        /// Trims the outer contour and each hole separately. Any result under 8 points is removed,
        /// the outer contour included. inner_contours must be non-null here.
        /// </summary>
        public static Polygons ClipClipperPolygonsWithSubjectBBox2(ExPolygon src, BoundingBox2D bbox)
        {
            var expolys_clipped = new Polygons();

            expolys_clipped.Add(ClipClipperPolygonWithSubjectBBox(src.outer_contour, bbox));

            foreach (var it in src.inner_contours)
                expolys_clipped.Add(ClipClipperPolygonWithSubjectBBox(it, bbox));

            expolys_clipped.RemoveAll(it => it.Count < 8);

            return expolys_clipped;
        }

        /// <summary>
        /// Allocates a new list for the result.
        /// </summary>
        public static List<ScaledPoint> ClipClipperPolygonWithSubjectBBox(List<ScaledPoint> src, BoundingBox2D bbox)
        {
            var outPolygons = new List<ScaledPoint>();
            ClipClipperPolygonWithSubjectBBoxTempl(src, bbox, outPolygons);
            return outPolygons;
        }

        /// <summary>
        /// Reuses the caller's list, which the shared routine clears before filling.
        /// </summary>
        public static void ClipClipperPolygonWithSubjectBBox(List<ScaledPoint> src, BoundingBox2D bbox,
            List<ScaledPoint> outPolygons)
        {
            ClipClipperPolygonWithSubjectBBoxTempl(src, bbox, outPolygons);
        }

        #endregion
    }

    #endregion
}
