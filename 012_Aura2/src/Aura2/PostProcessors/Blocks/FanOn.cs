/*
 * Sets a fan by index to a speed percent. Both values are also exposed as SlotIndex, FanId,
 * LaserIntensityPercentage and Value.
 */
namespace Aura2.PostProcessors.Blocks
{
  public class FanOn : PPBlock
  {
    private readonly int _fanSpeedPercent;
    private int _fanIndex;

    public int FanSpeedPercent => _fanSpeedPercent;
    public int LaserIntensityPercentage => FanSpeedPercent;
    public int SlotIndex => FanIndex;
    public int FanId => FanIndex;
    public int Value => FanSpeedPercent;

    public int FanIndex { get => _fanIndex; protected set => _fanIndex = value; }

    protected FanOn() { }

    public FanOn(int fanIndex, int fanSpeedPercent)
    {
      FanIndex = fanIndex;
      _fanSpeedPercent = fanSpeedPercent;
    }
  }
}
