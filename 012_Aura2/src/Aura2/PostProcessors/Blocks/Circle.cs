/*
 * Fits circular arcs to runs of scaled points in the XY plane, keeping the Z of an input point.
 * The three-point fit finds the circumcentre and rejects degenerate, near-straight or oversized
 * circles. The list fit first tries the endpoints with one middle point. If that fails, it tries
 * every interior point as the middle and keeps the circle with the smallest sum of squared
 * deviations. Deviation is measured at each interior point and at the spot on each segment nearest
 * the centre, so chords that cut inside the arc are caught as well as vertices that stray from it.
 * Tolerance comparisons and a tangent helper round the class out.
 */
using System;
using System.Collections.Generic;
using Aura2.Geometry;

namespace Aura2.PostProcessors.Blocks
{
    public class Circle
    {
        /// <summary>
        /// Default band for the comparison helpers below; values closer than this count as equal.
        /// </summary>
        public const double ZERO_TOLERANCE = 0.000005;
        /// <summary>
        /// Below this, distances, squared lengths and determinants count as zero and the fit gives
        /// up rather than divide by them.
        /// </summary>
        public const double SCALED_EPSILON = 0.000000001;
        /// <summary>
        /// Ratio of the middle point's distance from the chord to the chord's length. For a chord
        /// of 10000 units, a middle point less than 1 unit off it is treated as a straight line.
        /// </summary>
        public const double Parallel_area_threshold = 0.0001;

        private ScaledPoint _center;
        private double _radius;

        public ScaledPoint Center
        {
            get => _center;
            set { _center = value; }
        }

        /// <summary>
        /// The name the arc emission planner reads the centre under.
        /// </summary>
        public ScaledPoint CenterPoint => Center;

        public double Radius
        {
            get => _radius;
            set { _radius = value; }
        }

        public Circle()
        {
            _center = new ScaledPoint(0, 0, 0);
            _radius = 0.0;
        }
        public Circle(ScaledPoint center, double radius)
        {
            _center = center;
            _radius = radius;
        }

        /// <summary>
        /// Pushes the input along the ray from the centre out to the radius. With centre (0,0),
        /// radius 5 and input (6,8), dx and dy scale to 3 and 4, giving (3,4). The long cast
        /// truncates toward zero. An input sitting on the centre has no direction, so the centre
        /// itself is returned.
        /// </summary>
        public ScaledPoint GetClosestPoint(ScaledPoint input)
        {
            double dx = input.X - Center.X, dy = input.Y - Center.Y;

            double distance = Math.Sqrt(dx * dx + dy * dy);

            if (distance < SCALED_EPSILON) return Center;

            dx = (dx / distance) * Radius;
            dy = (dy / distance) * Radius;
            return new ScaledPoint((long)(Center.X + dx), (long)(Center.Y + dy), input.Z);
        }
        /// <summary>
        /// Fits into a fresh Circle so a failed fit leaves the caller with null rather than a
        /// half-written circle.
        /// </summary>
        public static bool TryCreateCircle(ScaledPoint p1, ScaledPoint p2, ScaledPoint p3, double maxRadius, out Circle? newCircle)
        {
            Circle intermediary = new Circle();
            if (TryFitCircleToPoints(p1, p2, p3, maxRadius, intermediary))
            {
                newCircle = intermediary;
                return true;
            }
            newCircle = null;
            return false;
        }

        /// <summary>
        /// Checks run in this order: coincident endpoints, a near-straight middle point, a zero
        /// determinant, a non-finite radius, and a radius over maxRadius. The first check that
        /// fails returns false before newCircle is touched.
        /// </summary>
        private static bool TryFitCircleToPoints(ScaledPoint p1, ScaledPoint p2, ScaledPoint p3, double maxRadius, Circle newCircle)
        {

            double A = CalcDistance(p1, p3);
            if (Math.Abs(A) < SCALED_EPSILON)
            {
                return false;
            }

            double D = CalcDistanceToLine(p2, p1, p3);

            if (D / A < Parallel_area_threshold)
            {
                return false;
            }

            double p1X = p1.X, p2X = p2.X, p3X = p3.X, p1Y = p1.Y, p2Y = p2.Y, p3Y = p3.Y;
            // The determinant of the three points equals twice their signed triangle area, so it
            // is zero when the points are collinear.
            double denom = (p1X * (p2Y - p3Y) - p1Y * (p2X - p3X) + p2X * p3Y - p3X * p2Y);
            if (Math.Abs(denom) < SCALED_EPSILON)
            {
                return false;
            }
            // Circumcentre numerators. For (0,0), (1,1) and (2,0): denom is -2, xd is 4 and yd is
            // 0, so the centre is (1,0) and the radius is 1.
            double xd = ((p1X * p1X + p1Y * p1Y) * (p3Y - p2Y) + (p2X * p2X + p2Y * p2Y) * (p1Y - p3Y) + (p3X * p3X + p3Y * p3Y) * (p2Y - p1Y));
            double yd = ((p1X * p1X + p1Y * p1Y) * (p2X - p3X) + (p2X * p2X + p2Y * p2Y) * (p3X - p1X) + (p3X * p3X + p3Y * p3Y) * (p1X - p2X));
            //Try creating circle
            double x = -xd / (2.0 * denom);
            double y = -yd / (2.0 * denom);
            double calcRadius = Math.Sqrt((x - p1X) * (x - p1X) + (y - p1Y) * (y - p1Y));

            //Values cannot be NaN nor Inf.
            if (double.IsNaN(calcRadius) || double.IsInfinity(calcRadius))
            {
                return false;
            }

            if (calcRadius > maxRadius)
            {
                //Exceeding max radius
                return false;
            }

            //It's a good circle!
            newCircle.Center = new ScaledPoint((long)Math.Round(x), (long)Math.Round(y), p1.Z);
            // The centre is rounded to whole scaled units, but the radius stays the exact distance
            // from the unrounded centre to p1.
            newCircle.Radius = calcRadius;
            return true;
        }

        /// <summary>
        /// Plain XY distance; Z is ignored.
        /// </summary>
        private static double CalcDistance(ScaledPoint p1, ScaledPoint p2)
        {
            double dx = p1.X - p2.X;
            double dy = p1.Y - p2.Y;

            return Math.Sqrt((dx * dx) + (dy * dy));
        }

        /// <summary>
        /// Perpendicular distance from the point to the infinite line through both ends: the cross
        /// product's magnitude divided by the line's length.
        /// </summary>
        private static double CalcDistanceToLine(ScaledPoint point, ScaledPoint lineStart, ScaledPoint lineEnd)
        {
            double pX = point.X;
            double pY = point.Y;
            double sX = lineStart.X;
            double sY = lineStart.Y;
            double eX = lineEnd.X;
            double eY = lineEnd.Y;
            double dX = eX - sX;
            double dY = eY - sY;
            double length = Math.Sqrt(dX * dX + dY * dY);
            if (length == 0.0)
            {
                //Since our endpoints have the same XY pos, treat this as a straight line
                return 0.0;
            }
            return Math.Abs((pX - sX) * dY - (pY - sY) * dX) / length;
        }

        public static bool TryCreateCircle(List<ScaledPoint> points, double maxRadius, double tolerance, out Circle? newCircle)
        {
                        Circle circy = new Circle();
            if (TryFitCircleToPoints(points, maxRadius, tolerance, circy))
            {
                newCircle = circy;
                return true;
            }
            newCircle = null;
            return false;
        }

        /// <summary>
        /// Fewer than 8 points never fit. firstBPos is a third of the way along. With exactly 8
        /// points, only points 0, 2 and 7 are tried. newCircle is reused as scratch by every trial.
        /// </summary>
        internal static bool TryFitCircleToPoints(List<ScaledPoint> points, double maxRadius, double tolerance, Circle newCircle)
        {
            int slicesCount = points.Count;

            //So don't bother
            if (slicesCount < 8)
                return false;

            int firstBPos = (slicesCount / 3);

            if (slicesCount == 8)
            {
                if (TryFitCircleToPoints(points[0], points[firstBPos], points[slicesCount - 1], maxRadius, newCircle))
                {
                    if (!newCircle.IsOverDeviation(points, tolerance))
                    {
                        return true;
                    }

                }
                return false;


            }

            // The neighbours used depend on the count: for 9 points (firstBPos 3) it combines
            // points 3 and 2; for 10 points it combines points 2 and 4.
            ScaledPoint endpointB = ((slicesCount % 3) == 0) ? new ScaledPoint((points[firstBPos].X + points[firstBPos - 1].X) / 3, (points[firstBPos].Y + points[firstBPos - 1].Y) / 3, points[firstBPos].Z) : new ScaledPoint((points[firstBPos - 1].X + points[firstBPos + 1].X) / 3, (points[firstBPos - 1].Y + points[firstBPos + 1].Y) / 3, points[firstBPos].Z);
            if (TryFitCircleToPoints(points[0], endpointB, points[slicesCount - 1], maxRadius, newCircle))
            {
                if (!newCircle.IsOverDeviation(points, tolerance))
                {
                    return true;
                }
            }

            // Fallback search. Because a failed first pass is always accepted through !success,
            // the starting value of 50.0 only matters after the first success.
            double bestTriangle = 50.0;
            ScaledPoint bestCenterPosition = default(ScaledPoint);
            bool success = false;
            double bestRadius = 0.0;
            double deviationSum = 0.0;
            for (int upperPointsIndex = 1; upperPointsIndex < slicesCount - 1; upperPointsIndex++)
            {
                if (upperPointsIndex == firstBPos) continue;
                // Each trial overwrites newCircle, so the best centre and radius are saved aside
                // and written back afterwards.
                if (!TryFitCircleToPoints(points[0], points[upperPointsIndex], points[slicesCount - 1], maxRadius, newCircle)) continue;

                if (!newCircle.GetDeviationSumSquared(points, tolerance, out deviationSum)) continue;

                bool isBetter = !success || deviationSum < bestTriangle;

                if (isBetter)
                {
                    success = true;
                    bestTriangle = deviationSum;
                    bestCenterPosition = newCircle.Center;
                    bestRadius = newCircle.Radius;
                }
            }

            if (success)
            {
                newCircle.Center = bestCenterPosition;
                newCircle.Radius = bestRadius;
            }

            return success;
        }

        /// <summary>
        /// Angle from the centre, counterclockwise from +X, moved into the range 0 to 2π. A point
        /// straight below the centre gives -π/2 from Atan2, which becomes 3π/2.
        /// </summary>
        public double GetPolarRadians(ScaledPoint p)
        {
            double radians = Math.Atan2(p.Y - Center.Y, p.X - Center.X);
            if (radians < 0.0) radians = 2.0 * Math.PI + radians;
            return radians;
        }

        /// <summary>
        /// The vertex test skips the first and last points, since the arc passes through them. Each
        /// segment is also tested at the foot of the perpendicular from the centre, where a chord
        /// sags furthest inside the arc. It returns true at the first excess.
        /// </summary>
        public bool IsOverDeviation(List<ScaledPoint> points, double tolerance)
        {
            for (int i = 0; i < points.Count - 1; i++)
            {
                if (i != 0)
                {
                    double dx = points[i].X - Center.X;
                    double dy = points[i].Y - Center.Y;
                    if (Math.Abs(Math.Sqrt(dx * dx + dy * dy) - Radius) > tolerance)
                    {
                        return true;
                    }
                }

                if (GetClosestPerpendicularPoint(points[i], points[i + 1], Center, out ScaledPoint result))
                {
                    double dx = result.X - Center.X;
                    double dy = result.Y - Center.Y;
                    if (Math.Abs(Math.Sqrt(dx * dx + dy * dy) - Radius) > tolerance)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// t is where the centre projects onto p1→p2. For p1 (0,0), p2 (10,0) and c (4,5), t is 0.4
        /// and the result is (4,0). It returns false for a zero-length segment or a foot outside
        /// the segment; result is still assigned so the out parameter is always set.
        /// </summary>
        public static bool GetClosestPerpendicularPoint(ScaledPoint p1, ScaledPoint p2, ScaledPoint c, out ScaledPoint result)
        {
            double A = p1.X;
            double B = p1.Y;
            double gradX = p2.X - A;
            double gradY = p2.Y - B;
            double projection = (c.X - A) * gradX + (c.Y - B) * gradY;
            double lengthSquared = gradX * gradX + gradY * gradY;

            result = new ScaledPoint();
            if (Math.Abs(lengthSquared) < SCALED_EPSILON) return false;

            double t = projection / lengthSquared;
            if (!Constants.IS_BETWEEN(t, 0.0, 1.0)) return false;

            result = new ScaledPoint((long)(A + t * (p2.X - A)), (long)(B + t * (p2.Y - B)), p1.Z);
            return true;
        }

        /// <summary>
        /// Same checks as IsOverDeviation, but it sums the squared deviations as a score. Each
        /// square is added before the tolerance test, so on failure the total is partial and must
        /// not be used.
        /// </summary>
        public bool GetDeviationSumSquared(List<ScaledPoint> points, double tolerance, out double totalDeviation)
        {
            totalDeviation = 0.0;
            for (int i = 1; i < points.Count - 1; i++)
            {
                double dx = points[i].X - Center.X;
                double dy = points[i].Y - Center.Y;
                double dev = Math.Abs(Math.Sqrt(dx * dx + dy * dy) - Radius);
                totalDeviation += dev * dev;
                if (dev > tolerance)
                {
                    return false;
                }
            }
            for (int i = 0; i < points.Count - 1; i++)
            {
                if (GetClosestPerpendicularPoint(points[i], points[i + 1], Center, out ScaledPoint result))
                {
                    double dx = result.X - Center.X;
                    double dy = result.Y - Center.Y;
                    double dev = Math.Abs(Math.Sqrt(dx * dx + dy * dy) - Radius);
                    totalDeviation += dev * dev;
                    if (dev > tolerance)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// For x = 1.000001 and y = 1: IsEqual is true, GreaterThan is false, and
        /// GreaterThanOrEqual is true.
        /// </summary>
        public static bool IsEqual(double x, double y, double tolerance = ZERO_TOLERANCE)
        {
            return Math.Abs(x - y) < tolerance;
        }

        public static bool GreaterThan(double x, double y, double tolerance = ZERO_TOLERANCE)
        {
            return x > y && !IsEqual(x, y, tolerance);
        }

        public static bool GreaterThanOrEqual(double x, double y, double tolerance = ZERO_TOLERANCE)
        {
            return x > y || IsEqual(x, y, tolerance);
        }

        public static bool LessThan(double x, double y, double tolerance = ZERO_TOLERANCE)
        {
            return x < y && !IsEqual(x, y, tolerance);
        }

        public static bool LessThanOrEqual(double x, double y, double tolerance = ZERO_TOLERANCE)
        {
            return x < y || IsEqual(x, y, tolerance);
        }

        /// <summary>
        /// v is the unit vector in XY from pos toward the centre, turned by a quarter turn. At pos
        /// (1,0) with the centre at (0,0), v is (-1,0) and isCcw gives (0,1), the direction of
        /// counterclockwise travel. Z is always 0.
        /// </summary>
        public static Vector3d CalcTangentialVector(Vector3d pos, Vector3d centerPos, bool isCcw)
        {
            Vector3d v = new Vector3d(centerPos.X - pos.X, centerPos.Y - pos.Y, 0.0);
            v = v.Normalize();

            return isCcw ? new Vector3d(v.Y, -v.X, 0.0) : new Vector3d(-v.Y, v.X, 0.0);
        }
    }
}
