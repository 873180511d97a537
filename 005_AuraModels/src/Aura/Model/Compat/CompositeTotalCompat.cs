/*
 * Projects a CompositeSettings into a CompositeTotal. It creates a fresh Composite entity, copies
 * the resolved Total of each plastic and fiber property onto it, and wraps the entity.
 */
using Aura.Models.DTO.Settings;
using Aura2.Aura.Models.Entities.Total;
using Aura2.SettingsDB.Settings;

namespace Aura.Model.Compat
{
    public static class CompositeTotalCompat
    {
        public static CompositeTotal Compat(this  CompositeSettings composite)
        {
            // Only the ten plastic and fiber material values below are copied. Temperatures,
            // speeds and other process settings are not carried over.
            var a = Aura2.Aura.Models.Entities.Composite.Create();
            a.PlasticName = composite.PlasticName.Total;
            a.PlasticDiameter = composite.PlasticDiameter.Total;
            a.PlasticDensity = composite.PlasticDensity.Total;
            a.PlasticSpoolWeight = composite.PlasticSpoolWeight.Total;
            a.PlasticCostPerSpool = composite.PlasticCostPerSpool.Total;
            a.FiberName = composite.FiberName.Total;
            a.FiberDiameter = composite.FiberDiameter.Total;
            a.LinearDensity = composite.LinearDensity.Total;
            a.FiberSpoolLength= composite.FiberSpoolLength.Total;
            a.CostPerSpool = composite.CostPerSpool.Total;


            return 
            new CompositeTotal(a);
        }
    }
}
