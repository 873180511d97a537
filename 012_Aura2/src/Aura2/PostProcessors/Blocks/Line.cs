/*
 * Pairs a settable start point with a settable end point.
 */
using Aura2.Geometry;

namespace Aura2.PostProcessors.Blocks
{
  public class Line
  {
    public ScaledPoint Start { get; set; }

    public ScaledPoint End { get; set; }
  }
}
