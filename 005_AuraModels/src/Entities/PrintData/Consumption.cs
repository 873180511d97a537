/*
 * Accumulates plastic and fiber use in two stages: Add methods grow a running extrusion amount,
 * and Reset methods fold it into the matching total and zero it.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Aura.Models.Entities.PrintData;

public abstract class Consumption
{
    public virtual double ExtrusionAmountPlastic { get; protected set; }
    public virtual double ExtrusionAmountFiber { get; protected set; }
    public virtual double TotalAmountPlastic { get; protected set; }
    public virtual double TotalAmountFiber { get; protected set; }

    public virtual void AddExtrusionAmountPlastic(double delta)
    {
        ExtrusionAmountPlastic += delta;
    }

    public virtual void AddExtrusionAmountFiber(double delta)
    {
        ExtrusionAmountFiber += delta;
    }


    public virtual void ResetAmountPlastic()
    {
        // Adding before zeroing keeps the amount: total 10, extrusion 3 gives total 13, extrusion
        // 0.
        TotalAmountPlastic += ExtrusionAmountPlastic;
        ExtrusionAmountPlastic = 0;
    }

    public virtual void ResetAmountFiber()
    {
        TotalAmountFiber += ExtrusionAmountFiber;
        ExtrusionAmountFiber = 0;
    }
}
