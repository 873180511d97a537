namespace Aura2.Aura.Models.Entities;

/// <summary>
/// A point or vector in model space, in millimetres: vertices, scale, translation and rotation
/// axis of a model.
/// </summary>
public class Point3D
{
    public double X { get; set; }
    public double Y { get; set; }
    public double Z { get; set; }

    public Point3D(double x = 0, double y = 0, double z = 0)
    {
        X = x;
        Y = y;
        Z = z;
    }

    public Point3D Copy() => new Point3D(X, Y, Z);

    /// <summary>Orders by X, then Y, then Z.</summary>
    public int CompareTo(Point3D other)
    {
        var byX = X.CompareTo(other.X);
        if (byX != 0)
            return byX;
        var byY = Y.CompareTo(other.Y);
        return byY != 0 ? byY : Z.CompareTo(other.Z);
    }
}
