/*
 * Holds three double coordinates in a mutable value type, with component-wise arithmetic, 2D and
 * 3D Euclidean distance, and equality within a tolerance. The == operator treats two points as
 * equal when every component differs by less than 1e-12, and both != and Equals route through it.
 */
using System;

namespace Aura2.Aura.Engine.Util.Conversion
{
    /// <summary>
    /// Value-type для координат с плавающей точкой
    /// Оптимизирует производительность (нет аллокаций в куче)
    /// </summary>
    public struct PointD
    {
        public double X;
        public double Y;
        public double Z;

        public PointD(double x = 0.0, double y = 0.0, double z = 0.0)
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>
        /// Конструктор копирования
        /// </summary>
        public PointD(PointD p)
        {
            X = p.X;
            Y = p.Y;
            Z = p.Z;
        }

        // ==================== Equality ====================

        public static bool operator ==(PointD a, PointD b)
        {
            // A NaN component makes its comparison false, so a point containing NaN equals
            // nothing, not even itself.
            return Math.Abs(a.X - b.X) < 1e-12 &&
                   Math.Abs(a.Y - b.Y) < 1e-12 &&
                   Math.Abs(a.Z - b.Z) < 1e-12;
        }

        public static bool operator !=(PointD a, PointD b)
        {
            return !(a == b);
        }

        // ==================== Arithmetic Operations ====================

        public static PointD operator +(PointD a, PointD b)
        {
            return new PointD(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static PointD operator -(PointD a, PointD b)
        {
            return new PointD(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static PointD operator *(PointD a, double s)
        {
            return new PointD(a.X * s, a.Y * s, a.Z * s);
        }

        public static PointD operator /(PointD a, double s)
        {
            // Dividing by zero gives infinities or NaN under double arithmetic rather than
            // throwing.
            return new PointD(a.X / s, a.Y / s, a.Z / s);
        }

        // ==================== Distance ====================

        /// <summary>
        /// Евклидово расстояние в 2D
        /// </summary>
        public double Distance2D(PointD other)
        {
            // Z is ignored here; for example, (0,0,5) to (3,4,0) gives 5.
            double dx = X - other.X;
            double dy = Y - other.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// Евклидово расстояние в 3D
        /// </summary>
        public double Distance3D(PointD other)
        {
            double dx = X - other.X;
            double dy = Y - other.Y;
            double dz = Z - other.Z;
            // For example, (0,0,0) to (1,2,2) gives the square root of 9, which is 3.
            return Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        // ==================== Utility ====================

        public override bool Equals(object? obj)
        {
            // Null or any other type gives false, so boxed comparisons keep the same tolerance as
            // ==.
            if (obj is not PointD other)
                return false;
            return this == other;
        }

        public override int GetHashCode()
        {
            return X.GetHashCode() ^ Y.GetHashCode() ^ Z.GetHashCode();
        }

        public override string ToString()
        {
            // Each component is printed with six decimals; (1.5,0,0) prints as
            // (1.500000,0.000000,0.000000) under the current culture's decimal separator.
            return $"({X:F6},{Y:F6},{Z:F6})";
        }
    }
}
