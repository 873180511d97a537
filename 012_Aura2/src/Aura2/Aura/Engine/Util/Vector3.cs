/*
 * Mutable three-component double vector with arithmetic operators, exact equality, dot and cross
 * products, length, angle and normalisation. Constructors copy a ScaledPoint, or the difference
 * between two ScaledPoints, into the double fields. GetLineSide runs a planar orientation test
 * directly on ScaledPoint coordinates.
 */
using Aura2.Geometry;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Aura2.Aura.Engine.Util;

[ExcludeFromCodeCoverage]
public struct Vector3
{
    public double X;
    public double Y;
    public double Z;

    public Vector3(double x, double y, double z)
    {
        X = x;
        Y = y;
        Z = z;
    }

    public Vector3(ScaledPoint v0)
    {
        X = v0.X;
        Y = v0.Y;
        Z = v0.Z;
    }

    /// <summary>
    /// The vector points from start to end: start (1,2,3) and end (4,6,3) give (3,4,0) with Length
    /// 5.
    /// </summary>
    public Vector3(ScaledPoint start, ScaledPoint end)
    {
        X = end.X - start.X;
        Y = end.Y - start.Y;
        Z = end.Z - start.Z;
    }

    public static Vector3 operator +(Vector3 left, Vector3 right)
    {
        return new Vector3(left.X + right.X, left.Y + right.Y, left.Z + right.Z);
    }

    public static Vector3 operator -(Vector3 left, Vector3 right)
    {
        return new Vector3(left.X - right.X, left.Y - right.Y, left.Z - right.Z);
    }
    public static Vector3 operator *(Vector3 p, double d)
    {
        return new Vector3(p.X * d, p.Y * d, p.Z * d);
    }

    public static Vector3 operator /(Vector3 p, double d)
    {
        return new Vector3(p.X / d, p.Y / d, p.Z / d);
    }

    /// <summary>
    /// Exact component comparison with no tolerance, so values that differ only by rounding are
    /// unequal, and NaN components are never equal.
    /// </summary>
    public static bool operator ==(Vector3 p0, Vector3 p1)
    {
        return p0.X == p1.X && p0.Y == p1.Y && p0.Z == p1.Z;
    }

    public static bool operator !=(Vector3 p0, Vector3 p1)
    {
        return (p0.X != p1.X || p0.Y != p1.Y || p0.Z != p1.Z);
    }

    private double LargestAbsValue => X > Y && X > Z ? X : Y > Z ? Y : Z;

    public double LengthSquared()
    {
        return X * X + Y * Y + Z * Z;
    }
    public static double CalculateAngle(Vector3 first, Vector3 second)
    {
        // Result is in radians within [0, π]; the clamp keeps rounding slightly past ±1 from
        // making Acos return NaN. Example: (1,0,0) and (0,1,0) give dot 0, so the angle is π/2. A
        // zero-length vector still yields NaN.
        return Math.Acos(Math.Clamp(Dot(first, second) / (first.Length * second.Length), -1.0, 1.0));
    }
    public double Length
    {
        get
        {
            return Math.Sqrt(LengthSquared());
        }
    }
    public static readonly Vector3 Up = new(0, 0, 1);

    public static double Dot(Vector3 left, Vector3 right)
    {
        return left.X * right.X + left.Y * right.Y + left.Z * right.Z;
    }

    public static int GetLineSide(ScaledPoint pointToTest, ScaledPoint start, ScaledPoint end)
    {
        // Z-component of (end - start) × (point - start), with Z ignored. Example: start (0,0),
        // end (1,0) and point (0,1) give 1·1 - 0·0 = 1, so the point is to the left of the
        // direction of travel. The result is -1 for the right and 0 when collinear.
        var cross = (end.X - start.X) * (pointToTest.Y - start.Y) - (end.Y - start.Y) * (pointToTest.X - start.X);
        if (cross > 0)
        {
            return 1;
        }

        return cross < 0 ? -1 : 0;
    }

    public Vector3 Cross(Vector3 p)
    {
        // Right-handed: (1,0,0) crossed with (0,1,0) gives (0,0,1), which equals Up.
        return new Vector3(Y * p.Z - Z * p.Y, Z * p.X - X * p.Z, X * p.Y - Y * p.X);
    }

    public override bool Equals(object obj)
    {
        if (!(obj is Vector3))
        {
            return false;
        }
        return Equals((Vector3)obj);
    }

    public bool Equals(Vector3 other)
    {
        return X == other.X && Y == other.Y && Z == other.Z;
    }

    public override int GetHashCode()
    {
        // Hashes the same three fields that Equals compares, so equal vectors hash alike.
        return (X, Y, Z).GetHashCode();
    }

    private bool AlmostEqualsToZero(double error)
    {
        // Compares squared values, which avoids a square root.
        return SquaredLength() <= error * error;
    }

    private double SquaredLength()
    {
        return X * X + Y * Y + Z * Z;
    }

    private double Magnitude()
    {
        return Math.Sqrt(SquaredLength());
    }

    public Vector3 Normalize()
    {
        // Divides by Length, so a zero vector gives NaN components.
        return this / Length;
    }

    public static Vector3 Normalize(ScaledPoint pStart, ScaledPoint pEnd)
    {
        var vector = new Vector3(pStart, pEnd);
        // Unit vector pointing from pStart toward pEnd; identical points give NaN components.
        return vector / vector.Length;
    }
}
