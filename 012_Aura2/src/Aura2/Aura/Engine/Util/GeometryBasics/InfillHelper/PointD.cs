/*
 * Adds a Z value to a Clipper2Lib.PointD that holds X and Y, and gives the point arithmetic, two
 * equality rules and conversion to a scaled integer point. The operators +, - and * carry Z along,
 * while both equalities and the hash look only at X and Y. == and Equals(object) allow a small
 * tolerance, but Equals(PointD) and GetHashCode use the exact values.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    /// <summary>
    /// Represents a point whose <see cref="X"/> and <see cref="Y"/> values are backed
    /// by the <see cref="Clipper2Lib.PointD"/> structure, with an additional <see cref="Z"/> value.
    /// </summary>
    public struct PointD : IEquatable<PointD>
    {
        /// <summary>
        /// The X and Y properties read and write through this wrapped struct; Z is a separate
        /// public field.
        /// </summary>
        Clipper2Lib.PointD point;
        public double X { readonly get => point.x; set => point.x = value; }
        public double Y { readonly get => point.y; set => point.y = value; }
        public double Z;

        public PointD(double x = 0, double y = 0, double z = 0)
        {
            point = new Clipper2Lib.PointD(x, y);

            Z = z;
        }

        public static bool operator ==(PointD a, PointD b)
        {
            // The tolerance is the float literal 1e-6f widened to double, so (1.0, 2.0) ==
            // (1.0000005, 2.0) is true, and Z never counts.
            return Math.Abs(a.X - b.X) < 1e-6f && Math.Abs(a.Y - b.Y) < 1e-6f;
        }
        public static bool operator !=(PointD a, PointD b)
        {
            return !(a == b);
        }
        public static PointD operator +(PointD a, PointD b)
        {
            return new PointD(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }
        public static PointD operator -(PointD a, PointD b)
        {
            return new PointD(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }
        public static PointD operator *(PointD a, double scale)
        {
            return new PointD(a.X * scale, a.Y * scale, a.Z * scale);
        }
        public readonly bool Equals(PointD other)
        {
            // Exact comparison, unlike ==. List lookups such as PathD.Contains use this overload,
            // while Equals(object) uses the tolerance of ==.
            return X == other.X && Y == other.Y;
        }
        public override readonly bool Equals(object obj)
        {
            if (obj is PointD) {
                PointD other = (PointD)obj;
                return this == other;
            }
            return false;
        }
        public override readonly int GetHashCode()
        {
            return X.GetHashCode() ^ Y.GetHashCode();
        }
        /// <summary>
        /// The point rounded to whole micrometres (banker's rounding), shifted by the origin.
        /// </summary>
        public readonly Aura2.Geometry.ScaledPoint ToScaledPoint(long originXUM = 0, long originYUM = 0)
        {
            // Math.Round rounds halves to even by default. With originXUM = 100, X = 2.5 gives 102
            // and X = 3.5 gives 104. Z is rounded too but never shifted by an origin.
            return new Aura2.Geometry.ScaledPoint((long)Math.Round(X) + originXUM, (long)Math.Round(Y) + originYUM, (long)Math.Round(Z));
        }

        public override readonly string ToString()
        {
            return $"X:{X},Y:{Y},Z:{Z}";
        }
    }
}
