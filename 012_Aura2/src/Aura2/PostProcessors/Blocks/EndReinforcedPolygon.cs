/*
 * Marks the end of a reinforced polygon; it carries no data.
 */
namespace Aura2.PostProcessors.Blocks
{
  public class EndReinforcedPolygon : PPBlock
  {
  }
}
