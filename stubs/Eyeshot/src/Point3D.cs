// Stand-in for devDept Eyeshot's devDept.Geometry.Point3D: a point in space with the sum and
// difference that Eyeshot.Utils uses to carry block translations down a hierarchy.
namespace devDept.Geometry;

public class Point3D
{
    public Point3D()
    {
    }

    public Point3D(double x, double y, double z)
    {
        X = x;
        Y = y;
        Z = z;
    }

    public double X { get; set; }
    public double Y { get; set; }
    public double Z { get; set; }

    public static Point3D operator +(Point3D a, Point3D b) => new(a.X + b.X, a.Y + b.Y, a.Z + b.Z);

    public static Point3D operator -(Point3D a, Point3D b) => new(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
}
