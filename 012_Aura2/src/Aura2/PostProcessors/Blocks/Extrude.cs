/*
 * Represents extrusion on one slot with no head movement. It stores a plastic delta, a fiber delta
 * and an integer speed, and exposes them under several names. As an IPlannerBlock it reports a
 * zero move delta, the two extrusion deltas and the speed. Its time is the combined delta length
 * divided by the speed.
 */
using Aura2.PostProcessors.Time;
using System;

namespace Aura2.PostProcessors.Blocks
{
  public class Extrude : SlotIndexBlock, IPlannerBlock
  {
    private readonly double _extrusionDeltaPlastic;
    private readonly double _extrusionDeltaFiber;
    private readonly int _speed;

    public virtual double ExtrusionDeltaPlastic => _extrusionDeltaPlastic;

    public virtual double ExtrusionDeltaFiber => _extrusionDeltaFiber;

    public virtual int Speed => _speed;
    /// <summary>
    /// Divides by 1000, so a speed of 1500 gives 1.5.
    /// </summary>
    public double CurrentSlotSpeedMM_ms => Speed / 1000.0;
    public double FirstSlotExtrusionMM => ExtrusionDeltaPlastic;
    public double SecondSlotExtrusionMM => ExtrusionDeltaFiber;
    public double E1 => ExtrusionDeltaPlastic;
    public double E2 => ExtrusionDeltaFiber;

    protected Extrude() { }

    public Extrude(int slotIndex, int speed, double extrusionDeltaPlastic, double extrusionDeltaFiber) : base(slotIndex)
    {
      _extrusionDeltaPlastic = extrusionDeltaPlastic;
      _extrusionDeltaFiber = extrusionDeltaFiber;
      _speed = speed;
    }

    /// <summary>
    /// Treats the two deltas as the sides of a right triangle and divides the hypotenuse by Speed.
    /// For example, deltas of 3 and 4 at speed 10 give 5 / 10 = 0.5. The result is rounded to five
    /// decimals.
    /// </summary>
    public override double GetSeconds()
    {
      return Math.Round(Math.Sqrt(Math.Pow(ExtrusionDeltaPlastic, 2) + Math.Pow(ExtrusionDeltaFiber, 2)) / Speed, 5);
    }

    /// <summary>
    /// Always zero: this block extrudes in place, so a planner sees no change in position.
    /// </summary>
    public (double deltaX, double deltaY, double deltaZ) GetMoveDelta()
    {
      return (0, 0, 0);
    }

    public (double deltaPlasticMM3, double deltaFiberMM3) GetExtrusionDelta()
    {
      return (ExtrusionDeltaPlastic, ExtrusionDeltaFiber);
    }    

    public double GetSpeed()
    {
      return Speed;
    }
  }
}
