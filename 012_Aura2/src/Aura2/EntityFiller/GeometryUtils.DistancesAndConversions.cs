/*
 * Geometry helpers for support generation that work on islands, where each island is a list of
 * contours of ScaledPoint. DoIslandsIntersect tests overlap by subtracting one island's polygons
 * from the other's and comparing the result, using IslandsToExPolygons and DiffEx. The remaining
 * methods sum areas, compute bounds and perimeters, measure point and point-to-segment distances,
 * run an even-odd point-in-polygon test, and convert points, contours and islands between
 * ScaledPoint and Point2D. The methods keep no shared state and need no call order.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Point = System.Drawing.Point;

namespace Aura2.EntityFiller
{
    public static partial class SupportHelper
    {
        public static partial class GeometryUtils
        {
            /// <summary>
            /// Subtracts island2 from island1: if any of island1 is removed, the islands overlap.
            /// Example: island1 is a square of area 100 and island2 covers half of it, so the
            /// difference has area 50 &lt; 100 and the result is true. Null or empty input, or any
            /// exception during conversion or clipping, gives false.
            /// </summary>
            public static bool DoIslandsIntersect(List<List<ScaledPoint>> island1, List<List<ScaledPoint>> island2)
            {
                try
                {
                    if (island1 == null || island2 == null)
                        return false;

                    if (!island1.Any() || !island2.Any())
                        return false;

                    ExPolygons polygons1 = IslandsToExPolygons(
                        new List<List<List<ScaledPoint>>> { island1 });
                    ExPolygons polygons2 = IslandsToExPolygons(
                        new List<List<List<ScaledPoint>>> { island2 });

                    // The difference is one-sided, so only area lost from island1 counts; the
                    // count and area checks below both compare against polygons1.
                    ExPolygons difference = DiffEx(polygons1, polygons2, ApplySafetyOffset.No);

                    // Fewer polygons means island2 swallowed at least one whole polygon of
                    // island1, which counts as overlap even before comparing areas.
                    if (difference.Count < polygons1.Count)
                        return true;

                    return difference.TotalArea < polygons1.TotalArea;
                }
                catch
                {
                    return false;
                }
            }

            /// <summary>
            /// Adds up CalculatePolygonArea of each outer contour only, so holes are not subtracted
            /// here. Null entries and null contours are skipped, and a null collection gives 0.
            /// </summary>
            public static double CalculateTotalAreaEx(ExPolygons exPolygons)
            {
                double totalArea = 0;

                if (exPolygons != null)
                {
                    foreach (ExPolygon expoly in exPolygons)
                    {
                        if (expoly != null && expoly.Contour != null)
                        {
                            totalArea += CalculatePolygonArea(expoly.Contour);
                        }
                    }
                }

                return totalArea;
            }

            /// <summary>
            /// Width and height are max minus min, so a single point gives a zero-size rectangle at
            /// that point. Coordinates are cast to int to fit System.Drawing.Rectangle.
            /// </summary>
            public static Rectangle GetBounds(List<ScaledPoint> polygon)
            {
                if (polygon == null || !polygon.Any())
                    return Rectangle.Empty;

                long minX = polygon.Min(p => p.X);
                long maxX = polygon.Max(p => p.X);
                long minY = polygon.Min(p => p.Y);
                long maxY = polygon.Max(p => p.Y);

                return new Rectangle((int)minX, (int)minY, (int)(maxX - minX), (int)(maxY - minY));
            }

            /// <summary>
            /// Sums DistanceToMM over every edge, including the closing edge from the last point
            /// back to the first, which the modulo index supplies. With exactly two points the
            /// segment is counted twice: two points 3 mm apart give 6.
            /// </summary>
            public static double CalculatePerimeterMM(List<Point2D> polygon)
            {
                if (polygon == null || polygon.Count < 2)
                    return 0;

                double perimeter = 0;

                for (int i = 0; i < polygon.Count; i++)
                {
                    int nextIndex = (i + 1) % polygon.Count;
                    perimeter += polygon[i].DistanceToMM(polygon[nextIndex]);
                }

                return perimeter;
            }

            /// <summary>
            /// Sums the Euclidean edge lengths of the closed contour in raw coordinate units, then
            /// divides once by ScaledPoint.MicronsPerMillimetre. It computes the same result as
            /// CalculatePerimeterMM(List&lt;ScaledPoint&gt;).
            /// </summary>
            public static double CalculatePerimeter(List<ScaledPoint> contour)
            {
                if (contour == null || contour.Count < 2)
                    return 0;

                double perimeter = 0;

                for (int i = 0; i < contour.Count; i++)
                {
                    int nextIndex = (i + 1) % contour.Count;

                    long dx = contour[nextIndex].X - contour[i].X;
                    long dy = contour[nextIndex].Y - contour[i].Y;

                    perimeter += System.Math.Sqrt(dx * dx + dy * dy);
                }

                return perimeter / ScaledPoint.MicronsPerMillimetre;
            }

            /// <summary>
            /// Same loop as CalculatePerimeter, including the closing edge: a square of side s
            /// gives 4s raw units before the division.
            /// </summary>
            public static double CalculatePerimeterMM(List<ScaledPoint> contour)
            {
                if (contour == null || contour.Count < 2)
                    return 0;

                double perimeter = 0;

                for (int i = 0; i < contour.Count; i++)
                {
                    int nextIndex = (i + 1) % contour.Count;

                    long dx = contour[nextIndex].X - contour[i].X;
                    long dy = contour[nextIndex].Y - contour[i].Y;

                    perimeter += System.Math.Sqrt(dx * dx + dy * dy);
                }

                return perimeter / ScaledPoint.MicronsPerMillimetre;
            }

            /// <summary>
            /// Same closed-contour sum, returned in raw coordinate units without the millimetre
            /// division.
            /// </summary>
            public static double CalculatePerimeterUM(List<ScaledPoint> contour)
            {
                if (contour == null || contour.Count < 2)
                    return 0;

                double perimeter = 0;

                for (int i = 0; i < contour.Count; i++)
                {
                    int nextIndex = (i + 1) % contour.Count;

                    long dx = contour[nextIndex].X - contour[i].X;
                    long dy = contour[nextIndex].Y - contour[i].Y;

                    perimeter += System.Math.Sqrt(dx * dx + dy * dy);
                }

                return perimeter;
            }

            public static double DistanceMM(Point2D p1, Point2D p2)
            {
                return p1.DistanceToMM(p2);
            }

            public static long DistanceMicrons(Point2D p1, Point2D p2)
            {
                return p1.DistanceToMicrons(p2);
            }

            /// <summary>
            /// Returns the distance in raw coordinate units, unlike DistanceMM, which converts
            /// through Point2D.DistanceToMM.
            /// </summary>
            public static double Distance(Point2D p1, Point2D p2)
            {
                long dx = p1.X - p2.X;
                long dy = p1.Y - p2.Y;
                return System.Math.Sqrt(dx * dx + dy * dy);
            }

            public static double Distance(ScaledPoint p1, ScaledPoint p2)
            {
                long dx = p1.X - p2.X;
                long dy = p1.Y - p2.Y;
                return System.Math.Sqrt(dx * dx + dy * dy);
            }

            /// <summary>
            /// Distance of the point from the origin (0,0), in raw units.
            /// </summary>
            public static double Distance(Point2D point)
            {
                return System.Math.Sqrt(point.X * point.X + point.Y * point.Y);
            }

            /// <summary>
            /// Projects the point onto the segment, clamps the projection to the segment, and
            /// measures the distance to that closest point in millimetres. Example: for the segment
            /// (0,0)-(10,0) and the point (5,3), dot = 50 and lenSq = 100, so param = 0.5 and the
            /// closest point is (5,0), 3 raw units away. For the point (-4,2), param &lt; 0, so
            /// segStart is used.
            /// </summary>
            public static double PointToSegmentDistanceMM(Point2D point, Point2D segStart, Point2D segEnd)
            {
                long dx = point.X - segStart.X;
                long dy = point.Y - segStart.Y;
                long segDx = segEnd.X - segStart.X;
                long segDy = segEnd.Y - segStart.Y;

                long dot = dx * segDx + dy * segDy;
                long lenSq = segDx * segDx + segDy * segDy;

                Point2D closestPoint;

                // A zero-length segment has no direction to project onto, so its start point
                // stands in as the closest point and division by zero is avoided.
                if (lenSq == 0)
                {
                    closestPoint = segStart;
                }
                else
                {
                    // param is the position along the segment, where 0 is segStart and 1 is
                    // segEnd; values outside [0,1] fall beyond an endpoint.
                    double param = (double)dot / lenSq;

                    if (param < 0)
                        closestPoint = segStart;
                    else if (param > 1)
                        closestPoint = segEnd;
                    else
                        closestPoint = new Point2D(
                            segStart.X + (long)(param * segDx),
                            segStart.Y + (long)(param * segDy));
                }

                return point.DistanceToMM(closestPoint);
            }

            /// <summary>
            /// Concatenates all contours of the island in order into one flat list, with no marker
            /// where one contour ends and the next begins.
            /// </summary>
            public static List<ScaledPoint> ConvertIslandToPolygon(List<List<ScaledPoint>> island)
            {
                List<ScaledPoint> result = new List<ScaledPoint>();

                foreach (List<ScaledPoint> contour in island)
                {
                    result.AddRange(contour);
                }

                return result;
            }

            /// <summary>
            /// Even-odd ray casting: counts the contour edges that cross a horizontal ray running
            /// right from the test point, and an odd count means inside. Example: for the square
            /// (0,0),(10,0),(10,10),(0,10) and the point (5,5), only the edge at x = 10 lies to the
            /// right, so there is one crossing and the point is inside.
            /// </summary>
            public static bool IsPointInPolygon(Point2D testPoint, List<ScaledPoint> contour)
            {
                if (contour == null || contour.Count < 3)
                    return false;

                int crossings = 0;
                long testX = testPoint.X;
                long testY = testPoint.Y;

                for (int i = 0; i < contour.Count; i++)
                {
                    ScaledPoint p1 = contour[i];
                    ScaledPoint p2 = contour[(i + 1) % contour.Count];

                    // Only edges whose endpoints lie on opposite sides of testY count, and the
                    // strict > puts a vertex lying on the ray on one side only. This also
                    // guarantees p2.Y differs from p1.Y, so the division below cannot be by zero.
                    if ((p1.Y > testY) != (p2.Y > testY))
                    {
                        // Integer arithmetic truncates the x where the edge meets the ray before
                        // comparing it with testX.
                        if (testX < (p2.X - p1.X) * (testY - p1.Y) / (p2.Y - p1.Y) + p1.X)
                            crossings++;
                    }
                }

                return crossings % 2 == 1;
            }

            /// <summary>
            /// Same even-odd test for a System.Drawing.Point against a Point2D contour; contours
            /// with fewer than three points are never inside.
            /// </summary>
            public static bool IsPointInPolygon(Point testPoint, List<Point2D> contour)
            {
                if (contour == null || contour.Count < 3)
                    return false;

                int crossings = 0;
                int testX = testPoint.X;
                int testY = testPoint.Y;

                for (int i = 0; i < contour.Count; i++)
                {
                    Point2D p1 = contour[i];
                    Point2D p2 = contour[(i + 1) % contour.Count];

                    if ((p1.Y > testY) != (p2.Y > testY))
                    {
                        if (testX < (p2.X - p1.X) * (testY - p1.Y) / (p2.Y - p1.Y) + p1.X)
                            crossings++;
                    }
                }

                return crossings % 2 == 1;
            }

            public static Point2D FromScaledPoint(ScaledPoint point)
            {
                return new Point2D(point);
            }

            /// <summary>
            /// Copies X and Y unchanged, so no scaling is applied in this direction.
            /// </summary>
            public static ScaledPoint ToScaledPoint(Point2D point)
            {
                return new ScaledPoint(point.X, point.Y);
            }

            /// <summary>
            /// A null list gives an empty list rather than null; the list helpers below follow the
            /// same rule.
            /// </summary>
            public static List<ScaledPoint> ToScaledPoints(List<Point2D> points)
            {
                if (points == null)
                    return new List<ScaledPoint>();

                return points.Select(p => ToScaledPoint(p)).ToList();
            }

            public static List<Point2D> FromScaledPoints(List<ScaledPoint> points)
            {
                if (points == null)
                    return new List<Point2D>();

                return points.Select(p => FromScaledPoint(p)).ToList();
            }

            /// <summary>
            /// A null inner contour maps to an empty list through FromScaledPoints, so the contour
            /// count matches the input.
            /// </summary>
            public static List<List<Point2D>> FromIsland(List<List<ScaledPoint>> island)
            {
                if (island == null)
                    return new List<List<Point2D>>();

                return island.Select(contour => FromScaledPoints(contour)).ToList();
            }

            public static List<List<ScaledPoint>> ToIsland(List<List<Point2D>> contours)
            {
                if (contours == null)
                    return new List<List<ScaledPoint>>();

                return contours.Select(contour => ToScaledPoints(contour)).ToList();
            }
        }
    }
}
