/*
 * Extension method that reduces plastic settings to a totals entity: a new Plastic receives the
 * Total of name, filament diameter, density, spool weight and cost per spool, and is then wrapped
 * in a PlasticTotal.
 */
using Aura2.Aura.Models.Entities;
using Aura2.Aura.Models.Entities.Total;
using Aura2.SettingsDB.Settings;

namespace Aura.Model.Compat;

public static class PlasticTotalCompat
{
    public static PlasticTotal Compat(this PlasticSettings plastic)
    {
        var compat = Plastic.Create();

        compat.Name = plastic.Name.Total;
        compat.FilamentDiameter = plastic.FilamentDiameter.Total;
        compat.Density = plastic.Density.Total;
        compat.SpoolWeight = plastic.SpoolWeight.Total;
        compat.CostPerSpool = plastic.CostPerSpool.Total;

        return new PlasticTotal(compat);
    }
}
