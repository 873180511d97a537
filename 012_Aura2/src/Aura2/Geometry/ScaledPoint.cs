/*
 * Stores a point as whole-number X, Y and Z coordinates that the millimetre getters divide by
 * 1000, so one unit is a micron. Points convert to and from clipper points, where X and Y travel
 * in millimetres and Z passes through unscaled. They also convert to and from PlanarPoint, which
 * copies the raw units. Equality and hashing look at X and Y only, while arithmetic acts on all
 * three axes.
 */
using Aura2.Geometry;
using System;
using System.Linq;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Text;

namespace Aura2.Geometry
{
    public struct ScaledPoint : IEquatable<ScaledPoint>
    {
        public const double MicronsPerMillimetre = 1000;
        public const int ClipperPrecision = 5;

        public long X;
        public long Y;
        public long Z;

        public readonly double xMM
        {
            get => X / MicronsPerMillimetre;
        }

        public readonly double yMM
        {
            get => Y / MicronsPerMillimetre;
        }

        public readonly double zMM
        {
            get => Z / MicronsPerMillimetre;
        }

        public ScaledPoint(long x, long y, long z = 0)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public ScaledPoint(double x, double y, double z = 0.0)
        {
            // Checked conversion truncates toward zero, e.g. 2.9 becomes 2 and -2.9 becomes -2,
            // and throws OverflowException for NaN or values outside the long range.
            X = checked((long)x);
            Y = checked((long)y);
            Z = checked((long)z);
        }

        public ScaledPoint(ScaledPoint point) : this(point.X, point.Y, point.Z) { }

        /// <summary>Takes over the coordinates of the given point.</summary>
        public void ToScaledPoint(ScaledPoint point)
        {
            X = point.X;
            Y = point.Y;
            Z = point.Z;
        }

        /// <summary>
        /// Back from a clipper point: X and Y from millimetres to the nearest micron, Z raw, as
        /// <see cref="ToClipperPoint"/> wrote it.
        /// </summary>
        public ScaledPoint(Clipper2ZLib.PointD point)
            : this((long)Math.Round(point.x * MicronsPerMillimetre), (long)Math.Round(point.y * MicronsPerMillimetre), point.z) { }

        public static explicit operator Clipper2ZLib.PointD(ScaledPoint point) => point.ToClipperPoint();

        public ScaledPoint(PlanarPoint point) : this(point.X, point.Y, 0.0) { }

        /// <summary>
        /// Z is ignored, so (1, 2, 5) equals (1, 2, 9); GetHashCode stays consistent with this by
        /// combining only X and Y.
        /// </summary>
        public readonly bool Equals(ScaledPoint other)
        {
            return X == other.X && Y == other.Y;
        }

        public override readonly bool Equals(object obj)
        {
            return obj is ScaledPoint a && this.Equals(a);
        }

        public override readonly int GetHashCode()
        {
            return HashCode.Combine(X, Y);
        }

        public static bool operator ==(ScaledPoint a, ScaledPoint b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(ScaledPoint a, ScaledPoint b)
        {
            return !(a.Equals(b));
        }

        public static ScaledPoint operator +(ScaledPoint a, ScaledPoint b)
        {
            return new ScaledPoint(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static ScaledPoint operator -(ScaledPoint a, ScaledPoint b)
        {
            return new ScaledPoint(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static ScaledPoint operator *(ScaledPoint p, long scale)
        {
            return new ScaledPoint(p.X * scale, p.Y * scale, p.Z * scale);
        }

        public static ScaledPoint operator /(ScaledPoint p, long scale)
        {
            // Integer division truncates toward zero on each axis, e.g. (7, -7) / 2 gives (3, -3);
            // a zero scale throws DivideByZeroException.
            return new ScaledPoint(p.X / scale, p.Y / scale, p.Z / scale);
        }

        internal readonly Clipper2ZLib.PointD ToClipperPoint()
        {
            // X and Y leave in millimetres, e.g. X = 1500 gives 1.5, while Z is passed as its raw
            // value; the PointD constructor reverses this by multiplying by 1000 and rounding.
            return new Clipper2ZLib.PointD(xMM, yMM, Z);
        }

        public override readonly string ToString()
        {
            var sb = new StringBuilder("(");
            sb.Append(X);
            sb.Append(", ");
            sb.Append(Y);
            // Yields text such as "(1500, -20; Z=3)".
            sb.Append($"; Z={Z}");
            sb.Append(")");
            return sb.ToString();
        }
    }

    public struct PlanarPoint
    {
        public double X;
        public double Y;

        public PlanarPoint(double x, double y) { X = x; Y = y; }

        public PlanarPoint(PlanarPoint point) : this(point.X, point.Y) { }

        /// <summary>
        /// Copies raw micron counts as doubles, not millimetres, so passing the result to
        /// ScaledPoint(PlanarPoint) gives back the same X and Y with Z reset to 0.
        /// </summary>
        public PlanarPoint(ScaledPoint point) : this(point.X, point.Y) { }
    }
}
