/*
 * Holds three double coordinates; built from a ScaledPoint it copies raw integer units, not
 * millimetres.
 */
using Aura2.Geometry;

namespace MSClipper2Lib
{
  public struct PointD
  {
    public double X, Y, Z;

    public PointD(double x = 0.0, double y = 0.0, double z = 0.0)
    {
      X = x; Y = y; Z = z;
    }

    public PointD(ScaledPoint ip)
    {
      X = ip.X;
      Y = ip.Y;
      Z = ip.Z;
    }
  } // PointD struct
} // namespace
