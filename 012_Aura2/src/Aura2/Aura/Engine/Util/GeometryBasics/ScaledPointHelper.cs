/*
 * Vector helpers for integer ScaledPoint values: dot products, perpendiculars, rotation, lengths,
 * distances, turn angles and projection onto a line. Most lengths are square roots taken in double
 * and truncated to long. GetClosestPointBounded chains ProjectPointOnLine and
 * IsPointInBoundingBox, and falls back to the nearer endpoint when the projection leaves the
 * segment.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Aura2.Geometry;

namespace Aura2.Aura.Engine.Util.GeometryBasics
{
    [ExcludeFromCodeCoverage]
    public static class ScaledPointHelper
    {
        /// <summary>The difference thisPoint - other.</summary>
        public static ScaledPoint Sub(this ScaledPoint thisPoint, ScaledPoint other) => thisPoint - other;

        public static long Dot(this ScaledPoint thisPoint, ScaledPoint p1) {
            return thisPoint.X * p1.X + thisPoint.Y * p1.Y + thisPoint.Z * p1.Z;
        }

        /// <summary>
        /// Turns the XY part 90 degrees clockwise and drops Z, so (1,0,5) becomes (0,-1,0).
        /// </summary>
        public static ScaledPoint GetPerpendicularRight(this ScaledPoint vector) {
            return new ScaledPoint(vector.Y, -vector.X, 0L);
        }

        /// <summary>
        /// Turns the XY part 90 degrees counterclockwise and drops Z, so (1,0,5) becomes (0,1,0).
        /// </summary>
        public static ScaledPoint GetPerpendicularLeft(this ScaledPoint vector) {
            return new ScaledPoint(-vector.Y, vector.X, 0L);
        }

        /// <summary>
        /// Positive radians turn counterclockwise about the Z axis, and Z is kept. Each new
        /// coordinate is rounded to the nearest long, so (10,0) turned by pi/2 gives (0,10) even
        /// though cos is not exactly zero.
        /// </summary>
        public static ScaledPoint GetRotated(this ScaledPoint vector, double radians) {
            double sin, cos = Math.Cos(radians);
            ScaledPoint rotatedVector = new ScaledPoint();
            // sin is assigned inside this expression, so it must run before the next line reads
            // it.
            rotatedVector.X = (long)Math.Round(vector.X * cos - vector.Y * (sin = Math.Sin(radians)));
            rotatedVector.Y = (long)Math.Round(vector.Y * cos + vector.X * sin);
            rotatedVector.Z = vector.Z;
            return rotatedVector;
        }

        /// <summary>
        /// The sum of squares is formed in double, and the root is truncated toward zero, so
        /// (1,1,0) gives 1.
        /// </summary>
        public static long Length(this ScaledPoint vector) {
            return (long)Math.Sqrt(vector.LengthSquaredDouble());
        }

        public static long LengthXY(this ScaledPoint vector) {
            return (long)Math.Sqrt(vector.LengthSquaredXY());
        }

        public static long LengthSquared(this ScaledPoint vector) {
            return vector.X * vector.X + vector.Y * vector.Y + vector.Z * vector.Z;
        }
        
        public static double LengthSquaredDouble(this ScaledPoint vector) {
            return vector.X * (double)vector.X + vector.Y * (double)vector.Y + vector.Z * (double)vector.Z;
        }

        public static long LengthSquaredXY(this ScaledPoint vector) {
            return vector.X * vector.X + vector.Y * vector.Y;
        }

        /// <summary>
        /// Squares are summed in long before the root and then truncated, so (0,0,0) to (3,4,0)
        /// gives 5.
        /// </summary>
        public static long DistanceTo(this ScaledPoint p1, ScaledPoint p2) {
            return (long)Math.Sqrt((p1.X - p2.X) * (p1.X - p2.X) + (p1.Y - p2.Y) * (p1.Y - p2.Y) + (p1.Z - p2.Z) * (p1.Z - p2.Z));
        }

        public static long CalculateDistance(this ScaledPoint p1, ScaledPoint p2) => p1.DistanceTo(p2);

        /// <summary>Planar distance between two points, in their units.</summary>
        public static double Distance(this ScaledPoint p1, ScaledPoint p2) {
            double dx = p1.X - p2.X, dy = p1.Y - p2.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// If any coordinate lies outside plus or minus len, the length must exceed len, so the
        /// squared comparison is skipped. The final test is inclusive, so a length exactly equal to
        /// len returns true.
        /// </summary>
        public static bool ShorterThen(this ScaledPoint vector, long len) {
            if (vector.X > len || vector.X < -len) {
                return false;
            }
            if (vector.Y > len || vector.Y < -len) {
                return false;
            }
            if (vector.Z > len || vector.Z < -len) {
                return false;
            }
            return vector.LengthSquaredDouble() <= len * (double)len;
        }

        /// <summary>
        /// Returns the signed turn at currentPoint in radians, from -pi to pi, with positive
        /// meaning a counterclockwise turn. The outgoing direction is rotated so the incoming one
        /// lies on +X. For (0,0), (10,0), (10,10) it gives pi/2. If any two points are equal, it
        /// returns 0.
        /// </summary>
        public static double GetTurnAmount(ScaledPoint prevPoint, ScaledPoint currentPoint, ScaledPoint nextPoint) {
            if (prevPoint != currentPoint && currentPoint != nextPoint && nextPoint != prevPoint) {
                prevPoint = currentPoint.Sub(prevPoint);
                double angleToRotate = Math.Atan2(prevPoint.Y, prevPoint.X);
                nextPoint = nextPoint.Sub(currentPoint);
                nextPoint = nextPoint.GetRotated(-angleToRotate);
                return Math.Atan2(nextPoint.Y, nextPoint.X);
            }
            return 0.0;
        }

        public static ScaledPoint ProjectPointOnLine(ScaledPoint point, ScaledPoint lineStartPoint, ScaledPoint lineEndPoint) {
            long lineSX = lineStartPoint.X, lineSY = lineStartPoint.Y, lineEX = lineEndPoint.X, lineEY = lineEndPoint.Y;
            long pointX = point.X, pointY = point.Y;
            long vectSpointX = pointX - lineSX, vectSpointY = pointY - lineSY, vectSEX = lineEX - lineSX, vectSEY = lineEY - lineSY;
            // Uses the factor t = (AP·AB)/|AB|² on the infinite line in XY. For start (0,0), end
            // (10,0) and point (4,7), t is 0.4 and the result is (4,0). Z comes from the start
            // point.
            if (vectSEX != 0L || vectSEY != 0L) {
                double dotProd = vectSEX * (double)vectSEX + vectSEY * (double)vectSEY, multiplier = (vectSpointX * vectSEX + vectSpointY * vectSEY) / dotProd;
                double projectedX = vectSEX * multiplier, projectedY = vectSEY * multiplier;
                return new ScaledPoint(projectedX + lineSX, projectedY + lineSY, (double)lineStartPoint.Z);
            }
            // A zero-length line projects every point onto its start.
            return lineStartPoint;
        }

        public static bool IsPointInBoundingBox(ScaledPoint point, ScaledPoint boxFirstPoint, ScaledPoint boxSecondPoint) {
            // Each axis test is inclusive and accepts the corners in either order.
            bool x = point.X >= boxFirstPoint.X && point.X <= boxSecondPoint.X || point.X <= boxFirstPoint.X && point.X >= boxSecondPoint.X;
            bool y = point.Y >= boxFirstPoint.Y && point.Y <= boxSecondPoint.Y || point.Y <= boxFirstPoint.Y && point.Y >= boxSecondPoint.Y;
            bool z = point.Z >= boxFirstPoint.Z && point.Z <= boxSecondPoint.Z || point.Z <= boxFirstPoint.Z && point.Z >= boxSecondPoint.Z;
            return x && y && z;
        }

        public static (ScaledPoint, long) GetClosestPointBounded(ScaledPoint point, ScaledPoint lineStartPoint, ScaledPoint lineEndPoint) {
            ScaledPoint closestPoint = ProjectPointOnLine(point, lineStartPoint, lineEndPoint);
            long distance;
            // A projected point inside the endpoints' box lies on the segment itself.
            if (IsPointInBoundingBox(closestPoint, lineStartPoint, lineEndPoint)) {
                distance = closestPoint.Sub(point).Length();
                return (closestPoint, distance);
            }
            long dist1 = lineStartPoint.Sub(point).Length(), dist2;
            // On a tie, the end point wins. For segment (0,0)-(10,0) and point (15,3), the
            // projection (15,0) is outside the box, and the result is the end point with distance
            // 5.
            if (dist1 < (dist2 = lineEndPoint.Sub(point).Length())) {
                return (lineStartPoint, dist1);
            }
            return (lineEndPoint, dist2);
        }
    }
}
