/*
 * Provides a mutable three-component vector with norm, normalization, dot product and subtraction.
 * The operations return new vectors and leave the operands unchanged.
 */
namespace Aura2.PostProcessors.Blocks
{
  public class Vector3d
  {
    private double _x;
    private double _y;
    private double _z;

    public double X { get => _x; set => _x = value; }
    public double Y { get => _y; set => _y = value; }
    public double Z { get => _z; set => _z = value; }

    public Vector3d(double x, double y, double z)
    {
      X = x;
      Y = y;
      Z = z;
    }

    public double Norm()
    {
      return System.Math.Sqrt((this.X * this.X) + (this.Y * this.Y) + (this.Z * this.Z));
    }

    public Vector3d Normalize()
    {
      var norm = Norm();

      // Below a norm of 0.0001, returns the zero vector so that dividing by a tiny norm cannot
      // blow up the components. Otherwise, (3, 0, 4) with norm 5 becomes (0.6, 0, 0.8).
      if (norm < 0.0001) return new Vector3d(0, 0, 0);

      return new Vector3d(X / norm, Y / norm, Z / norm);
    }

    public double Dot(Vector3d other)
    {
      return this.X * other.X + this.Y * other.Y + this.Z * other.Z;
    }

    /// <summary>
    /// Computes this minus other, so the result points from other toward this.
    /// </summary>
    public Vector3d Subtract(Vector3d other)
    {
      return new Vector3d(this.X - other.X, this.Y - other.Y, this.Z - other.Z);
    }
  }
}
