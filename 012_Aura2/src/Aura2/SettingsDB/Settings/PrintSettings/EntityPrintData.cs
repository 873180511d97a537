/*
 * Builds the per-entity print summary. The constructor records the extruder slot and name, then
 * turns the material settings and the consumption for the given entity type into one or two
 * MaterialPrintData entries. It keeps the entity size and time as given. Plastic settings give one
 * entry; composite settings give a plastic entry followed by a fiber entry.
 */
using System.Collections.Generic;
using Aura2.Aura.Models.Entities.PrintData;
using Aura2.SettingsDB.Enums;
using Aura2.Aura.Models.Enums;

namespace Aura2.SettingsDB.Settings.PrintSettings;

public class EntityPrintData
{
    private readonly List<MaterialPrintData> _materialDatas = new();

    public EntityPrintData(EntityType entityType, IMaterial material, EntityConsumption consumption, int slotIndex, string extruderName, EntityTypeSize entitySize,
        double time)
    {
        ExtruderData = new ExtruderPrintData(slotIndex, extruderName);
        // A material that is neither PlasticSettings nor CompositeSettings adds nothing, which
        // leaves MaterialDatas empty.
        if (material is PlasticSettings plastic)
        {
            var materialPrintData = new MaterialPrintData(plastic.PlasticName.Total, MaterialType.Plastic,
                consumption.GetEntityConsumptionByType((Aura2.Aura.Models.Enums.EntityType)entityType), plastic.Diameter.Total,
                plastic.Density.Total, plastic.SpoolWeight.Total, plastic.CostPerSpool.Total);
            _materialDatas.Add(materialPrintData);
        }
        else if (material is CompositeSettings composite)
        {
            // The composite's plastic part passes spool weight, so MaterialPrintData prices it by
            // mass. The fiber part below passes spool length, so it is priced by length.
            var materialPrintData = new MaterialPrintData(composite.PlasticName.Total, MaterialType.Plastic,
                consumption.GetEntityConsumptionByType((Aura2.Aura.Models.Enums.EntityType)entityType), composite.Diameter.Total,
                composite.PlasticDensity.Total, composite.PlasticSpoolWeight.Total, composite.PlasticCostPerSpool.Total);
            var materialCfPrintData = new MaterialPrintData(composite.FiberName.Total, MaterialType.CF,
                consumption.GetEntityFiberConsumptionByType((Aura2.Aura.Models.Enums.EntityType)entityType), composite.FiberDiameter.Total,
                composite.FiberDensity.Total, composite.FiberSpoolLength.Total, composite.FiberCostPerSpool.Total);
            _materialDatas.Add(materialPrintData);
            _materialDatas.Add(materialCfPrintData);
        }

        EntitySize = entitySize;
        Time = time;
    }

    public ExtruderPrintData ExtruderData { get; }

    /// <summary>
    /// Returns the live list rather than a copy, so callers can change its contents.
    /// </summary>
    public List<MaterialPrintData> MaterialDatas => _materialDatas;

    public EntityTypeSize EntitySize { get; }

    public double Time { get; }
}
