/*
 * Describes a homing move as a segment from a given start point to the home position.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;

namespace Aura2.PostProcessors.Blocks
{
  public class Home : PPBlock
  {
    private Segment _toHome;

    public Segment ToHome { get => _toHome; private set => _toHome = value; }
    /// <summary>
    /// Axes and Position both return the segment's end, which is the scaled home point.
    /// </summary>
    public ScaledPoint Axes => ToHome.End;
    public ScaledPoint Position => ToHome.End;

    public Home(ScaledPoint pStart, double homeXPosition, double homeYPosition, double homeZPosition)
    {
      var segment = new Segment();
      segment.Start = pStart;
      // Scales each coordinate by 1,000,000 and rounds before casting to int. For example, 1.5
      // becomes 1500000. Inputs beyond about ±2147 exceed the int range.
      segment.End = new ScaledPoint(
        (int)System.Math.Round(homeXPosition * 1000000),
        (int)System.Math.Round(homeYPosition * 1000000),
        (int)System.Math.Round(homeZPosition * 1000000));
      _toHome = segment;
    }
  }
}
