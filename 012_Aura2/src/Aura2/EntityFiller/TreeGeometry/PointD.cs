using System;
using Clipper2Lib;

namespace Aura2.EntityFiller.TreeGeometry;

/// <summary>
/// Represents a managed 2D point compatible with <see cref="PathD"/>.
/// </summary>
public struct PointD : IEquatable<PointD>
{
    /// <summary>
    /// X coordinate.
    /// </summary>
    public double X
    {
        // X and Y live in a Clipper2 point so that ToClipperPoint can pass them on without
        // rearranging fields.
        readonly get => _value.x;
        set => _value.x = value;
    }

    /// <summary>
    /// Y coordinate.
    /// </summary>
    public double Y
    {
        readonly get => _value.y;
        set => _value.y = value;
    }

    /// <summary>
    /// Z is stored beside the Clipper2 point, because the Clipper2 point carries only X and Y.
    /// </summary>
    public double Z
    {
        readonly get => _z;
        set => _z = value;
    }

    #region backing variable

    private Clipper2Lib.PointD _value;
    private double _z;
    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new <see cref="PointD"/>.
    /// </summary>
    public PointD(double x, double y, double z = 0)
    {
        _value = new Clipper2Lib.PointD(x, y);
        Z = z;
    }
    #endregion

    #region Members

    /// <summary>
    /// Drops Z; a round trip through Clipper2 must restore it with FromPlanar.
    /// </summary>
    internal readonly Clipper2Lib.PointD ToClipperPoint()
    {
        return new Clipper2Lib.PointD(this.X, this.Y);
    }

    /// <summary>
    /// The height must be supplied again, because the planar point carries no Z.
    /// </summary>
    internal static PointD FromPlanar(Clipper2Lib.PointD expoint, double z)
    {
        return new PointD(expoint.x, expoint.y, z);
    }

    /// <summary>
    /// Calculates the Euclidean distance between two points.
    /// </summary>
    /// <remarks>
    /// The distance is computed using the standard 2D distance formula, 
    /// based on the differences in the X and Y coordinates of the two points.
    /// </remarks>
    public readonly double DistanceTo(PointD other)
    {
        // Z is ignored, so points at different heights but the same X and Y are at distance zero.
        var dx = X - other.X;
        var dy = Y - other.Y;
        return Math.Sqrt(dx * dx + dy * dy);
    }

    /// <inheritdoc/>
    public readonly bool Equals(PointD other) => X.Equals(other.X) && Y.Equals(other.Y) && Z.Equals(other.Z);

    /// <inheritdoc/>
    public override readonly bool Equals(object? obj) => obj is PointD point && Equals(point);

    /// <inheritdoc/>
    public override readonly int GetHashCode() => System.HashCode.Combine(X, Y, Z);

    /// <summary>
    /// Adds two points.
    /// </summary>
    public static PointD operator +(PointD left, PointD right)
        => new(left.X + right.X, left.Y + right.Y, left.Z + right.Z);

    /// <summary>
    /// Subtracts two points.
    /// </summary>
    public static PointD operator -(PointD left, PointD right)
        => new(left.X - right.X, left.Y - right.Y, left.Z - right.Z);

    /// <summary>
    /// Scales a point.
    /// </summary>
    public static PointD operator *(PointD point, double scale)
        => new(point.X * scale, point.Y * scale, point.Z * scale);

    /// <summary>
    /// Scales a point.
    /// </summary>
    public static PointD operator /(PointD point, double scale)
        => new(point.X / scale, point.Y / scale, point.Z / scale);

    #endregion

}
