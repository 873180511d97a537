/*
 * Represents heating a slot from a previous temperature to a new one at a given rate. The time is
 * derived from these three values.
 */
namespace Aura2.PostProcessors.Blocks
{
  public class ExtruderHeatupSlow : SlotIndexBlock
  {
    private readonly int _temperature;
    private readonly int _previousTemperature;
    private readonly double _heatupSpeed;

    public virtual int Temperature => _temperature;

    public virtual int PreviousTemperature => _previousTemperature;

    public virtual double HeatupSpeed => _heatupSpeed;

    protected ExtruderHeatupSlow() { }

    public ExtruderHeatupSlow(int slotIndex, int temperature, int previousTemperature, double heatupSpeed) : base(slotIndex)
    {
      _temperature = temperature;
      _previousTemperature = previousTemperature;
      _heatupSpeed = heatupSpeed;
    }

    /// <summary>
    /// Divides the rise by the rate, for example (200 - 20) / 2 = 90. A drop in temperature gives a
    /// negative value, so the result is clamped to 0.
    /// </summary>
    public override double GetSeconds()
    {
      var diff = (Temperature - PreviousTemperature) / HeatupSpeed;
      return diff > 0 ? diff : 0;
    }
  }
}
