/*
 * Static extension helpers for ScaledPoint contours and Segment paths: they copy nested lists,
 * measure lengths and shoelace areas, test closure, decide whether a polygon is large enough for
 * infill, flatten and reverse lists, and feed contours to a Voronoi builder as oriented segments.
 * The Clone overloads nest, each level calling the one below it. ShouldKeepAreaForInfill chains
 * IsValidContour, GetTotalSignedArea and GetBounds, and reaches GetBounds only after every contour
 * has at least three distinct points, so its Min and Max calls never see an empty sequence. No
 * state is shared between the methods.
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
        /// Builds a new list holding the same elements in the same order, so adding or removing
        /// points in the result leaves the source list unchanged; null stays null.
        /// </summary>
        public static List<ScaledPoint> Clone(this List<ScaledPoint> polygon)
        {
            if (polygon == null)
            {
                return null;
            }
            if (!polygon.Any())
            {
                return new List<ScaledPoint>();
            }
            return polygon.Select(x => x).ToList();
        }
        /// <summary>
        /// Each contour is copied through the single-level Clone, so both the outer list and every
        /// inner list are new instances; a null contour stays null.
        /// </summary>
        public static List<List<ScaledPoint>> Clone(this List<List<ScaledPoint>> island)
        {
            if (island == null)
            {
                return null;
            }
            if (!island.Any())
            {
                return new List<List<ScaledPoint>>();
            }
            return island.Select(x => x.Clone()).ToList();
        }
        /// <summary>
        /// Three-level copy: the outer list is new and each island goes through the two-level
        /// Clone.
        /// </summary>
        public static List<List<List<ScaledPoint>>> Clone(this List<List<List<ScaledPoint>>> islands)
        {
            if (islands == null)
            {
                return null;
            }
            if (!islands.Any())
            {
                return new List<List<List<ScaledPoint>>>();
            }
            return islands.Select(x => x.Clone()).ToList();
        }
        public static long GetLength(this List<Segment> polygon)
        {
            if ((polygon == null) || (!polygon.Any()))
            {
                return 0;
            }
            return polygon.Sum(x => x.GetLength());
        }
        /// <summary>
        /// The loop starts with previous set to the first point, so its first step measures the
        /// first point against itself, and each later step adds the edge from the prior point.
        /// </summary>
        public static long GetLength(this List<ScaledPoint> polygon, bool isClosed)
        {
            if ((polygon == null) || (!polygon.Any()))
            {
                return 0;
            }
            ScaledPoint previous = polygon.First();
            long length = 0;
            for (int i = 0; i < polygon.Count; i++)
            {
                length += previous.CalculateDistance(polygon[i]);
                previous = polygon[i];
            }
            // For a closed path, previous now holds the last point, so this adds the edge from the
            // last point back to the first.
            if (isClosed)
            {
                length += previous.CalculateDistance(polygon.First());
            }
            return length;
        }
        /// <summary>
        /// Needs at least two segments, so a single segment whose end returns to its start is
        /// reported as open; closure is judged by Equals on the first start and last end.
        /// </summary>
        public static bool IsClosed(this List<Segment> polygon)
        {
            if (polygon != null && polygon.Count >= 2)
            {
                ScaledPoint first = polygon.First().GetStart();
                return first.Equals(polygon.Last().GetEnd());
            }
            return false;
        }
        /// <summary>
        /// Unlike IsClosed on segments, this compares only X and Y and fails the whole polygon as
        /// soon as any one path is null, shorter than three points, or has a last point different
        /// from its first.
        /// </summary>
        public static bool IsClosedPolygon(List<List<ScaledPoint>> polygon)
        {
            if ((polygon == null) || (!polygon.Any()))
            {
                return false;
            }
            foreach (List<ScaledPoint> path in polygon)
            {
                // We can't detect if we don't have the points
                if (path == null || path.Count < 3)
                {
                    return false;
                }
                // A path is closed if the first and last points are the same
                ScaledPoint start = path[0];
                ScaledPoint end = path[path.Count - 1];
                bool pathClosed = start.X == end.X && start.Y == end.Y;
                if (pathClosed == false)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// All three tests must pass: every contour valid, absolute total signed area at least
        /// minArea, and bounding box width and height at least minWidth and minHeight.
        /// </summary>
        public static bool ShouldKeepAreaForInfill(List<List<ScaledPoint>> polygon, long minArea, long minWidth, long minHeight)
        {
            if ((polygon == null) || (!polygon.Any()))
            {
                return false;
            }
            foreach (List<ScaledPoint> path in polygon)
            {
                if (!IsValidContour(path))
                {
                    return false;
                }
            }
            // minimal area check
            if (Math.Abs(PolygonHelper.GetTotalSignedArea(polygon)) < minArea)
            {
                return false;
            }
            // minimal width and height checks
            (long minX, long minY, long maxX, long maxY) = GetBounds(polygon);
            if ((maxX - minX) < minWidth || (maxY - minY) < minHeight)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A contour is valid when it has at least three distinct coordinate pairs; for A, B, A
        /// only two remain, so it is rejected.
        /// </summary>
        public static bool IsValidContour(List<ScaledPoint> contour)
        {
            if (contour is null)
            {
                return false;
            }
            List<ScaledPoint> uniqueContour = RemoveConsecutiveDuplicates(contour);
            /* 3 points - simplest shape that produces infill toolpath */
            return uniqueContour.Select(p => (p.X, p.Y)).Distinct().Count() >= 3;
        }

        /// <summary>
        /// Gets the signed area of the polygon:
        /// Contain the area inside the polygon defined by the contour.
        /// </summary>
        /// <returns>
        /// If the contour is counter-clockwise, a positive value.
        /// If the contour is clockwise, a negative value.
        /// If the area is zero, The contour is not connected or self-colliding.
        /// </returns>
        public static long GetTotalSignedArea(List<List<ScaledPoint>> polygon)
        {
            long result = 0;
            // Throws on a null polygon, because only GetSignedArea guards against null.
            foreach (List<ScaledPoint> contour in polygon)
            {
                result += GetSignedArea(contour);
            }
            return result;
        }
        public static long GetSignedArea(List<ScaledPoint> contour)
        {
            if (contour == null || contour.Count < 3)
            {
                // No area (1 line) or line (2 points).
                return 0;
            }
            // Shoelace sum: the modulo wraps the last point to the first, so the closing edge is
            // always included. For the counter-clockwise square (0,0), (10,0), (10,10), (0,10) the
            // terms are 0, 100, 100 and 0, giving 200 / 2 = 100.
            long result = 0;
            for (int i = 0; i < contour.Count; i++)
            {
                ScaledPoint position = contour[i];
                ScaledPoint next = contour[(i + 1) % contour.Count];
                result += (position.X * next.Y) - (next.X * position.Y);
            }
            // Integer division truncates toward zero, so an odd doubled sum loses its half unit.
            return result / 2;
        }
        // minX, minY, maxX, maxY
        public static (long, long, long, long) GetBounds(List<List<ScaledPoint>> polygon)
        {
            // Throws on a null polygon or a null contour, and the Min and Max calls throw when
            // there are no points at all.
            List<ScaledPoint> allPoints = polygon.SelectMany(x => x).ToList();
            return (allPoints.Min(x => x.X), allPoints.Min(x => x.Y), allPoints.Max(x => x.X), allPoints.Max(x => x.Y));
        }
        /// <summary>
        /// Keeps the first point and then each point whose X or Y differs from the last point kept;
        /// a list of A, A, B, A becomes A, B, A.
        /// </summary>
        private static List<ScaledPoint> RemoveConsecutiveDuplicates(List<ScaledPoint> polygon)
        {
            List<ScaledPoint> newPolygon = new List<ScaledPoint>();
            if (polygon is null || polygon.Count == 0)
            {
                return newPolygon;
            }
            newPolygon.Add(polygon[0]);
            for (int i = 1; i < polygon.Count; i++)
            {
                ScaledPoint last = newPolygon[newPolygon.Count - 1];
                ScaledPoint next = polygon[i];
                if (next.X != last.X || next.Y != last.Y)
                {
                    newPolygon.Add(next);
                }
            }
            return newPolygon;
        }

        /// <summary>
        /// secondPortion must not be null: the single-argument overload would return null and
        /// AddRange would throw. The result lists every first-portion item before every
        /// second-portion item.
        /// </summary>
        public static List<T> MakeAHugeMess<T>(IEnumerable<IEnumerable<T>> firstPortion, IEnumerable<IEnumerable<T>> secondPortion)
        {
            if (firstPortion is null)
            {
                return null;
            }
            List<T> output = new List<T>();
            output.AddRange(firstPortion.MakeAHugeMess());
            output.AddRange(secondPortion.MakeAHugeMess());
            return output;
        }
        /// <summary>
        /// Concatenates the inner sequences in order into one new list; a null inner sequence makes
        /// AddRange throw.
        /// </summary>
        public static List<T> MakeAHugeMess<T>(this IEnumerable<IEnumerable<T>> firstPortion)
        {
            if (firstPortion is null)
            {
                return null;
            }
            List<T> output = new List<T>();
            foreach (IEnumerable<T> part in firstPortion)
            {
                output.AddRange(part);
            }
            return output;
        }
        /// <summary>
        /// Both the order and each segment are flipped, so the path is traversed backwards from its
        /// old end to its old start.
        /// </summary>
        public static List<Segment> GetFlipped(this List<Segment> segments)
        {
            List<Segment> newSegments = new List<Segment>();
            for (int i = segments.Count - 1; i >= 0; i--)
            {
                newSegments.Add(segments[i].GetFlipped());
            }
            return newSegments;
        }
        /// <summary>
        /// The order of the polygons is reversed as well as the direction of each polygon.
        /// </summary>
        public static List<List<Segment>> GetFlipped(this List<List<Segment>> polygons)
        {
            List<List<Segment>> newPolygons = new List<List<Segment>>();
            for (int i = polygons.Count - 1; i >= 0; i--)
            {
                newPolygons.Add(polygons[i].GetFlipped());
            }
            return newPolygons;
        }
        /// <summary>
        /// Polygon order is always reversed, but closed polygons are added as the same list
        /// instances, not flipped, while open ones are replaced by flipped copies.
        /// </summary>
        public static List<List<Segment>> GetFlippedIfOpen(this List<List<Segment>> polygons)
        {
            List<List<Segment>> newPolygons = new List<List<Segment>>();
            for (int i = polygons.Count - 1; i >= 0; i--)
            {
                if (polygons[i].IsClosed())
                {
                    newPolygons.Add(polygons[i]);
                    continue;
                }
                newPolygons.Add(polygons[i].GetFlipped());
            }
            return newPolygons;
        }
        /// <summary>
        /// True when every element of b occurs in a. Except works as a set, so duplicates in b need
        /// no matching count in a, and an empty b gives true.
        /// </summary>
        public static bool ContainsAllItems<T>(this List<T> a, List<T> b)
        {
            if (b == null)
            {
                return false;
            }
            return b.Except(a).Any() == false;
        }
        /// <summary>
        /// The first contour is treated as the outer boundary and all later ones as holes. Null
        /// contours and contours of fewer than two points are skipped.
        /// </summary>
        private static void AddVoronoiEdges(BoostVoronoiLib.BoostVoronoi vg, List<List<ScaledPoint>> path)
        {
            for (int contourIdx = 0; contourIdx < path.Count; ++contourIdx)
            {
                if (path[contourIdx] == null)
                {
                    continue;
                }
                int pointsIdxCount = path[contourIdx].Count;
                if (pointsIdxCount > 1)
                {
                    bool isHole = contourIdx > 0;
                    int sign = isHole ? -1 : 1;
                    // Edges are reversed when needed so the outer contour runs with positive
                    // signed area and holes with negative. For a hole whose area is +50, sign -1
                    // gives -50, so its edges are swapped. A two-point contour has zero area, is
                    // never reversed, and yields its edge in both directions.
                    bool reverseOrder = GetSignedArea(path[contourIdx]) * sign < 0;
                    for (int pointIdx = 0; pointIdx < pointsIdxCount; ++pointIdx)
                    {
                        ScaledPoint firstVertex = path[contourIdx][pointIdx];
                        ScaledPoint secondVertex = path[contourIdx][(pointIdx + 1) % pointsIdxCount];
                        // Zero-length edges, including the closing edge when the last point
                        // repeats the first, are left out of the diagram.
                        if (firstVertex.Distance(secondVertex) == 0)
                        {
                            continue;
                        }
                        if (reverseOrder)
                        {
                            ScaledPoint temporaryVertex = secondVertex;
                            secondVertex = firstVertex;
                            firstVertex = temporaryVertex;
                        }
                        vg.AddSegment(firstVertex.X, firstVertex.Y, secondVertex.X, secondVertex.Y);
                    }
                }
            }
        }
    }
}
