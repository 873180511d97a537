/*
 * Represents a pause whose time amount is also reported as its duration in seconds.
 */
using System;

namespace Aura2.PostProcessors.Blocks
{
  public class Delay : PPBlock
  {
    private readonly double _timeAmount;

    public virtual double TimeAmount => _timeAmount;
    public double DelayTime => TimeAmount;
    public double Period => TimeAmount;

    protected Delay() { }

    public Delay(double timeAmount)
    {
      _timeAmount = timeAmount;
    }

    /// <summary>
    /// Rounds to four decimals, for example 0.123456 becomes 0.1235. TimeAmount is virtual, so an
    /// override also changes this result.
    /// </summary>
    public override double GetSeconds()
    {
      return Math.Round(TimeAmount, 4);
    }
  }
}
