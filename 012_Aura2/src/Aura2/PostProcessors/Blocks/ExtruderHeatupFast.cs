/*
 * Stores a slot and a target temperature for fast heating; this class does not override the time.
 */
namespace Aura2.PostProcessors.Blocks
{
  public class ExtruderHeatupFast : SlotIndexBlock
  {
    private readonly int _temperature;
    public int Temperature => _temperature;

    public ExtruderHeatupFast(int slotIndex, int temperature) : base(slotIndex)
    {
      _temperature = temperature;
    }
  }
}
