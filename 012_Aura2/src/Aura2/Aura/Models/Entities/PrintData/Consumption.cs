/*
 * Keeps running plastic and fiber usage. Each material has a pending extrusion amount that grows
 * through the Add methods, and a total. The reset methods add the pending amount into the total
 * and then set the pending amount to zero.
 */
namespace Aura2.Aura.Models.Entities.PrintData
{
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
            // The pending amount is added before zeroing, so none is lost. For example, a total of
            // 10 with 2.5 pending becomes a total of 12.5 with 0 pending.
            TotalAmountPlastic += ExtrusionAmountPlastic;
            ExtrusionAmountPlastic = 0;
        }   

        public virtual void ResetAmountFiber()
        {
            TotalAmountFiber += ExtrusionAmountFiber;
            ExtrusionAmountFiber = 0;
        }
    }
}
