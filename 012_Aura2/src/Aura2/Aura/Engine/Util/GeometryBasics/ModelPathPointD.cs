/*
 * An immutable 3D point in millimetres that also serves as a vector, with component-wise addition,
 * subtraction and scaling, plus length and distance helpers.
 */
using System;

namespace Aura2.Aura.Engine.Util.GeometryBasics;

public readonly record struct ModelPathPointD(double X, double Y, double Z)
{
    /// <summary>The coordinates in millimetres, under the names the legacy conversion reads.</summary>
    public double XMM => X;
    public double YMM => Y;
    public double ZMM => Z;

    public static ModelPathPointD operator +(ModelPathPointD left, ModelPathPointD right)
        => new(left.X + right.X, left.Y + right.Y, left.Z + right.Z);

    public static ModelPathPointD operator -(ModelPathPointD left, ModelPathPointD right)
        => new(left.X - right.X, left.Y - right.Y, left.Z - right.Z);

    public static ModelPathPointD operator *(ModelPathPointD point, double scale)
        => new(point.X * scale, point.Y * scale, point.Z * scale);

    /// <summary>
    /// The squared distance avoids a square root, so it suits comparisons. DistanceTo takes the
    /// root of this value.
    /// </summary>
    public double SquaredDistanceTo(ModelPathPointD other)
    {
        var d = this - other;
        return d.X * d.X + d.Y * d.Y + d.Z * d.Z;
    }

    public double DistanceTo(ModelPathPointD other)
        => Math.Sqrt(SquaredDistanceTo(other));

    /// <summary>
    /// This measures the point as a vector from the origin. For example, (3, 4, 0) has a squared
    /// length of 25 and a length of 5.
    /// </summary>
    public double LengthSquared()
        => X * X + Y * Y + Z * Z;

    public double Length()
        => Math.Sqrt(LengthSquared());
}
