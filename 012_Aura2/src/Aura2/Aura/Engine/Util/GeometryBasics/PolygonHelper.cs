/*
 * Simplifies and filters polygons of ScaledPoint and segment chains, and intersects polygons,
 * islands and segments. CleanPolygon clips corners with CornersClipper at a third of the clear
 * distance, then CleanPolygonInPlace empties short two-point paths and, unless told not to,
 * polygons whose summed squared edge lengths and shoelace area both fall under thresholds. The
 * CleanPolygons overloads apply this to each polygon or island and drop what comes back empty. The
 * segment-based ClearPolygon turns segments into points, clips corners and rebuilds segments in
 * place. Each Intersect runs a PolygonClipper, reads results from a PolygonTree, then cleans them
 * with distance 2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    public static partial class PolygonHelper
    {
        /// <summary>
        /// Default clear distance for CleanPolygons and ClearPolygon(s) when the caller passes
        /// none.
        /// </summary>
        public const int CLEAR_DISTANCE = 10;
        public const int CLEAR_DISTANCE_SUPPORT = 100;
        public const int CLEAR_DISTANCE_INSET_XP = 10;
        public const int CLEAR_DISTANCE_INSET_XF = 5;
        public const int CLEAR_DISTANCE_INFILL = 50;
        private const double DefaultScaleFactor = 2.0;
        public const double DEFAULT_POLYGON_MITER_LIMIT = 3.0;

        private const int MIN_CLIPPED_POLYGON_SIZE = 5;
        private const int MIN_CLEANED_POLYGON_SIZE = 15;

        private const double ERROR_TOLERANCE = 0.000000001;

        private const double EpsilonLarge = 0.000001;

        /// <summary>
        /// Runs after corner clipping and edits the list in place. A one-point path passes through
        /// unchanged, a two-point path only meets the length test, and longer paths only meet the
        /// small-area filter.
        /// </summary>
        private static void CleanPolygonInPlace(this List<ScaledPoint> polygon, int distanceUM, bool doNotDeleteSmallArea = false, int thresholdPerimeter = 8000, int thresholdArea = 150000)
        {
            if (polygon.Count == 2)
            {
                // Example: (0,0) and (5,0) with distanceUM 10 gives distance 5 < 10, so the path
                // is emptied.
                if (polygon[0].Distance(polygon[1]) < distanceUM)
                {
                    polygon.Clear();
                }
            }

            if (!doNotDeleteSmallArea
                && polygon.Count > 2)
            {
                polygon.ClearPolygonsDeleteSmallAreas(thresholdPerimeter, thresholdArea);
            }

            if (polygon.Count == 0)
            {
                polygon.Clear();
            }
        }

        /// <summary>
        /// Returns the same reference only for null or empty input. In every other case it returns
        /// a new list, either a copy or the clipper result, so the caller's list is not modified.
        /// </summary>
        public static List<ScaledPoint> CleanPolygon(List<ScaledPoint> polygon, int distanceUM, bool doNotDeleteSmallArea = false, int thresholdPerimeter = 8000, int thresholdArea = 150000)
        {
            if (null == polygon || !polygon.Any())
            {
                return polygon;
            }

            // Zero distance skips both the corner clipping and the small-area filter and only
            // copies.
            if (distanceUM == 0)
            {
                return polygon.Copy();
            }

            var offsetPolygons = polygon;

            // Paths with more than two points are clipped as closed with corner distance
            // distanceUM/3. For example, CLEAR_DISTANCE 10 gives 3.333…. Shorter paths are copied
            // so the in-place cleaning below never touches the input.
            offsetPolygons = offsetPolygons.Count > 2
                                 ? offsetPolygons.CornersClipper(distanceUM / (double)3.0, true)
                                 : polygon.Copy();

            offsetPolygons.CleanPolygonInPlace(distanceUM, doNotDeleteSmallArea, thresholdPerimeter, thresholdArea);

            return offsetPolygons;
        }

        /// <summary>
        /// Unlike CleanPolygon, a zero distance returns the input list itself, not copies. Polygons
        /// emptied by cleaning are removed from the result.
        /// </summary>
        public static List<List<ScaledPoint>> CleanPolygons(List<List<ScaledPoint>> polygons, int distanceUM = CLEAR_DISTANCE, bool doNotDeleteSmalls = false, int thresholdPerimeter = 8000, int thresholdArea = 150000)
        {
            if (null == polygons || polygons.Count == 0)
            {
                return [];
            }

            if (distanceUM == 0)
            {
                return polygons;
            }

            // clean polygons which include too small
            return polygons
                .Select(polygon => CleanPolygon(polygon, distanceUM, doNotDeleteSmalls, thresholdPerimeter, thresholdArea))
                .Where(cleanedPolygon => cleanedPolygon.Count > 0)
                .ToList();
        }

        public static List<List<List<ScaledPoint>>> CleanPolygons(List<List<List<ScaledPoint>>> islands, int distanceUM = CLEAR_DISTANCE, bool doNotDeleteSmalls = false, int thresholdPerimeter = 8000, int thresholdArea = 150000)
        {
            if (distanceUM == 0)
            {
                return islands;
            }

            // clean islands which include too small
            var cleanedIslands = new List<List<List<ScaledPoint>>>();
            // Walks from the last island to the first, so cleanedIslands holds the kept islands in
            // reverse input order.
            for (int i = islands.Count - 1; i >= 0; i--)
            {
                var cleanedIsland = CleanPolygons(islands[i], distanceUM, doNotDeleteSmalls, thresholdPerimeter, thresholdArea);
                // An island is kept only when TrueAny accepts its cleaned polygon list.
                if (cleanedIsland.TrueAny())
                {
                    cleanedIslands.Add(cleanedIsland);
                }
            }

            return cleanedIslands;
        }

        /// <summary>
        /// Rewrites the segment list in place. It returns untouched when TrueAny rejects the list
        /// or when distance is zero.
        /// </summary>
        public static void ClearPolygon(this List<Segment> polygon, long distance = CLEAR_DISTANCE)
        {
            if (!polygon.TrueAny()
                || distance == 0)
            {
                return;
            }

            // A lone segment shorter than distance is removed. Example: length 4 against 10
            // empties the list.
            if (polygon.Count == 1)
            {
                if (polygon[0].Distance() < distance)
                {
                    polygon.Clear();
                    return;
                }
            }

            // The chain counts as closed when the first segment starts where the last one ends.
            // The same flag goes to CornersClipper and to the rebuild, so an open chain is not
            // joined end to start.
            bool isClosed = polygon[0].A.IsEqual(polygon[polygon.Count - 1].B);
            List<ScaledPoint> points = polygon.ToScaledPoints().CornersClipper(distance / (double)3.0, isClosed);
            polygon.Clear();
            // The corner-clipped points replace the old segments. The 2.0 argument is passed
            // through as is.
            polygon.AddRange(points.SaveCornersClipperToSegmentPolygon(isClosed, 2.0));
        }

        /// <summary>
        /// Iterates backwards so RemoveAt does not shift the indices still to be visited. Chains
        /// emptied by ClearPolygon are dropped.
        /// </summary>
        public static void ClearPolygons(this List<List<Segment>> polygons, long distanceUM = CLEAR_DISTANCE)
        {
            if (distanceUM == 0)
            {
                return;
            }

            for (int i = polygons.Count - 1; i >= 0; i--)
            {
                var item = polygons[i];
                item.ClearPolygon(distanceUM);
                if (item.Count <= 0)
                {
                    polygons.RemoveAt(i);
                    continue;
                }

                polygons[i] = item;
            }
        }

        /// <summary>
        /// Takes an already squared distance and compares squared distances, so no square root is
        /// needed. It reports true when firstPoint and thirdScaledPoint lie within the distance of
        /// each other. It also reports true when the point from MiddlePointBetweenSegments falls on
        /// the opposite segment, as judged by IsSegmentPoint, and lies within the distance of the
        /// remaining point.
        /// </summary>
        public static bool CheckForSpikes(ScaledPoint firstPoint, ScaledPoint secondPoint, ScaledPoint thirdScaledPoint, long distanceSquared)
        {
            if (firstPoint.DistanceSquare(thirdScaledPoint) < distanceSquared)
            {
                return true;
            }

            ScaledPoint temp = firstPoint.MiddlePointBetweenSegments(secondPoint, thirdScaledPoint);
            if (temp.IsSegmentPoint(secondPoint, thirdScaledPoint)
                && firstPoint.DistanceSquare(temp) < distanceSquared)
            {
                return true;
            }

            temp = thirdScaledPoint.MiddlePointBetweenSegments(firstPoint, secondPoint);
            return temp.IsSegmentPoint(firstPoint, secondPoint)
                   && thirdScaledPoint.DistanceSquare(temp) < distanceSquared;
        }

        public static void ClearPolygonDeleteSpikes(this List<ScaledPoint> polygon, long distance = 100)
        {
            if (polygon == null
                || (!polygon.Any()))
            {
                return;
            }

            long distanceSquared = distance * distance;

            // i advances only when nothing is removed, so after dropping a middle point the same
            // p1 is tested against the next two. Example: if A and C are 50 apart with distance
            // 100, B is removed and A is then checked with C and D.
            for (var i = 0; i < polygon.Count - 2;)
            {
                var p1 = polygon[i];
                var p2 = polygon[i + 1];
                var p3 = polygon[i + 2];
                if (CheckForSpikes(p1, p2, p3, distanceSquared))
                {
                    polygon.RemoveAt(i + 1);
                }
                else
                {
                    i += 1;
                }
            }

            // The linear pass never tests across the wraparound. The triples (n-2, n-1, 0) and
            // (n-1, 0, 1) are checked here, with a size guard before each.
            if (polygon.Count < 2)
            {
                return;
            }
            var lastP = polygon[polygon.Count - 2];
            ScaledPoint firstP = polygon[polygon.Count - 1];
            ScaledPoint secondP = polygon[0];
            if (CheckForSpikes(lastP, firstP, secondP, distanceSquared))
            {
                polygon.RemoveAt(polygon.Count - 1);
            }
            if (polygon.Count < 2)
            {
                return;
            }

            ScaledPoint firstP2 = polygon[polygon.Count - 1];
            ScaledPoint secondP2 = polygon[0];
            ScaledPoint thirdScaledPoint = polygon[1];
            if (CheckForSpikes(firstP2, secondP2, thirdScaledPoint, distanceSquared))
            {
                polygon.RemoveAt(0);
            }
        }

        /// <summary>
        /// Replaces the contents in place, so callers that hold this list see the result of
        /// RemoveCoLinears.
        /// </summary>
        public static void ClearPolygonDeleteColinears(this List<ScaledPoint> polygon, long distance = CLEAR_DISTANCE)
        {
            if (polygon == null
                || (!polygon.Any()))
            {
                return;
            }

            var cleanPolygon = polygon.RemoveCoLinears(distance);

            polygon.Clear();
            polygon.AddRange(cleanPolygon);
        }

        /// <summary>
        /// Empties the polygon only when it is both short and small. It returns as soon as either
        /// threshold is exceeded.
        /// </summary>
        public static void ClearPolygonsDeleteSmallAreas(this List<ScaledPoint> polygon, int thresholdPerimeter = 8000, int thresholdArea = 150000)
        {
            if (polygon == null
                || (!polygon.Any()))
            {
                return;
            }

            // The threshold is squared because it is compared against a sum of squared edge
            // lengths, not against the squared perimeter. For example, 8000 becomes 64,000,000.
            thresholdPerimeter *= thresholdPerimeter;

            var previousPoint = polygon[0];
            var path = (long)0;

            // The first iteration measures polygon[0] against itself and adds 0.
            foreach (var point in polygon)
            {
                var dist1 = point.DistanceSquare(previousPoint);
                path += dist1;
                if (path > thresholdPerimeter)
                {
                    return;
                }

                previousPoint = point;
            }

            // Adds the closing edge from the last point back to the first.
            var dist2 = polygon[polygon.Count - 1].DistanceSquare(polygon[0]);

            path += dist2;
            if (path > thresholdPerimeter)
            {
                return;
            }

            // Shoelace sum of trapezoids, with each term integer-divided by 2. Its sign follows
            // orientation, hence Math.Abs below. Example: square
            // (0,0),(1000,0),(1000,1000),(0,1000) has squared edges summing to 4,000,000 <
            // 64,000,000, and its terms sum to -1,000,000. Since |−1,000,000| > 150000, the square
            // is kept.
            previousPoint = polygon[0];
            long area = 0;
            for (var index = 1; index < polygon.Count; index++)
            {
                long triangleArea = ((previousPoint.Y + polygon[index].Y) * (polygon[index].X - previousPoint.X)) / 2;
                area += triangleArea;
                previousPoint = polygon[index];
            }

            long dist3 = ((polygon[polygon.Count - 1].Y + polygon[0].Y) * (polygon[0].X - polygon[polygon.Count - 1].X)) / 2;
            area += dist3;
            if (Math.Abs(area) > thresholdArea)
            {
                return;
            }

            polygon.Clear();
        }

        /// <summary>
        /// Intersects every first island with every second island and drops empty results. Each
        /// result then goes through SplitPolygonSet, which may yield several islands, and all of
        /// them are flattened into one list.
        /// </summary>
        public static List<List<List<ScaledPoint>>> Intersect(this List<List<List<ScaledPoint>>> firstIslands, List<List<List<ScaledPoint>>> secondIslands)
        {
            if (null == firstIslands
                || firstIslands.Count == 0)
            {
                return [];
            }

            if (null == secondIslands
                || secondIslands.Count == 0)
            {
                return [];
            }

            var result = new List<List<List<ScaledPoint>>>();

            foreach (var firstIsland in firstIslands)
            {
                foreach (var secondIsland in secondIslands)
                {
                    var intersectedPolygons = firstIsland.Intersect(secondIsland);
                    if (intersectedPolygons.Count != 0)
                    {
                        result.Add(intersectedPolygons);
                    }
                }
            }
            var intersectedIslands = result.SelectMany(DelegateCache.DelegateHost.SplitPolygonSet);
            return intersectedIslands.ToList();
        }


        /// <summary>
        /// Treats subject and clip as closed paths under the even-odd rule and takes every polygon
        /// from the tree. The output is cleaned with distance 2 and small-area removal enabled, so
        /// tiny pieces disappear.
        /// </summary>
        public static List<List<ScaledPoint>> Intersect(this List<ScaledPoint> subject, List<List<ScaledPoint>> clip)
        {
            var polygonClipper = new PolygonClipper();
            polygonClipper.AddPath(subject, GeometryPathRole.Subject, true);
            polygonClipper.AddPath(clip, GeometryPathRole.Clip, true);

            var solutionPolyTree = new PolygonTree();
            polygonClipper.Execute(GeometryClipType.Intersection, solutionPolyTree, GeometryFillRule.EvenOdd);
            return PolygonHelper.CleanPolygons(solutionPolyTree.GetAllPolygons(), 2, false);
        }


        /// <summary>
        /// Same pipeline as the single-polygon overload, with every subject polygon added together.
        /// </summary>
        public static List<List<ScaledPoint>> Intersect(this List<List<ScaledPoint>> subject, List<List<ScaledPoint>> clip)
        {
            var polygonClipper = new PolygonClipper();
            polygonClipper.AddPath(subject, GeometryPathRole.Subject, true);
            polygonClipper.AddPath(clip, GeometryPathRole.Clip, true);

            var solutionPolyTree = new PolygonTree();
            polygonClipper.Execute(GeometryClipType.Intersection, solutionPolyTree, GeometryFillRule.EvenOdd);
            return PolygonHelper.CleanPolygons(solutionPolyTree.GetAllPolygons(), 2, false);
        }

        /// <summary>
        /// Each segment becomes a two-point open path, so the clipper returns the parts of segments
        /// that lie inside the clip region.
        /// </summary>
        public static List<Segment> Intersect(this List<Segment> segments, List<List<ScaledPoint>> clip)
        {
            var solutionPolyTree = new PolygonTree();
            var polygonClipper = new PolygonClipper();
            var segmentPolygon = new List<List<ScaledPoint>>();
            foreach (var segment in segments)
            {
                segmentPolygon.Add(new List<ScaledPoint>()
                {
                    segment.A,
                    segment.B
                });
            }

            polygonClipper.AddPath(segmentPolygon, GeometryPathRole.Subject, false);

            polygonClipper.AddPath(clip, GeometryPathRole.Clip, true);

            // The Positive and EvenOdd fill rules are both passed to Execute, and EvenOdd is also
            // used for the closed clip in the other overloads.
            polygonClipper.Execute(GeometryClipType.Intersection, solutionPolyTree, GeometryFillRule.Positive, GeometryFillRule.EvenOdd);
            // Only open paths are read back. Cleaning with distance 2 drops two-point pieces
            // shorter than 2.
            var intersectResult = PolygonHelper.CleanPolygons(solutionPolyTree.GetOpenPolygons(), 2, false);
            var intersectSegments = new List<Segment>();
            foreach (var polygon in intersectResult)
            {
                // Builds a segment from the first two points of each remaining path. Any further
                // points in that path are not used.
                intersectSegments.Add(polygon[0].SegmentToScaledPoint(polygon[1]));
            }
            return intersectSegments;
        }
    }
}
