/*
 * Holds a mutable two-component vector of doubles, set at construction.
 */
namespace Aura2.PostProcessors.Blocks
{
  public class Vector2d
  {
    private double _x;
    private double _y;

    public double X { get => _x; set => _x = value; }
    public double Y { get => _y; set => _y = value; }

    public Vector2d(double x, double y)
    {
      X = x;
      Y = y;
    }
  }
}
