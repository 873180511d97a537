/*
 * Collects the print summary for one entity: the extruder slot it used, a list of material
 * records, its layer sizes and a time value. The JSON constructor restores all four as given. The
 * other two constructors build an ExtruderPrintData from the slot index and name. They then add
 * MaterialPrintData entries computed from a plastic or composite total and the entity's
 * consumption.
 */
using System.Collections.Generic;
using Aura2.Aura.Models.Entities.Total;
using Aura2.Aura.Models.Enums;
using Newtonsoft.Json;


namespace Aura2.Aura.Models.Entities.PrintData;

public class EntityPrintData
{
    private readonly ExtruderPrintData axqw;
    /// <summary>
    /// Created here so the two building constructors can Add to it; the JSON constructor replaces
    /// it with the list passed in, kept by reference.
    /// </summary>
    private readonly List<MaterialPrintData> axqx = new List<MaterialPrintData>();
    private readonly EntityTypeSize axqy;
    private readonly double axqz;

    public ExtruderPrintData ExtruderData
    {
        get { return axqw; }
    }

    public List<MaterialPrintData> MaterialDatas
    {
        get { return axqx; }
    }

    public EntityTypeSize EntitySize
    {
        get { return axqy; }
    }

    public double Time
    {
        get { return axqz; }
    }

    [JsonConstructor]
    public EntityPrintData(ExtruderPrintData extruderData, List<MaterialPrintData> materialDatas,
        EntityTypeSize entitySize, double time)
    {
        axqw = extruderData;
        axqx = materialDatas;
        axqy = entitySize;
        axqz = time;
    }

    public EntityPrintData(EntityType entityType, PlasticTotal plastic, EntityConsumption consumption, int slotIndex,
        string extruderName,
        EntityTypeSize entitySize, double time)
    {
        axqw = new ExtruderPrintData(slotIndex, extruderName);
        // The seven values fill, in order, the name, type, consumption, diameter, density, spool
        // and cost-per-spool parameters of MaterialPrintData, so that constructor's formulas
        // decide length, volume, mass and cost.
        var materialDatum = new MaterialPrintData(PlasticMaterialReader.ctec(plastic),
            MaterialType.Plastic, ConsumptionReader.ctee(consumption, entityType), PlasticWeightReader.cqpg(plastic),
            ConsumptionHelper.cteg(plastic), MaterialDiameterReader.ctei(plastic), MaterialDensityReader.ctek(plastic));
        MaterialDatas.Add(materialDatum);
        axqy = entitySize;
        axqz = time;
    }

    public EntityPrintData(EntityType entityType, CompositeTotal composite, EntityConsumption consumption,
        int slotIndex,
        string extruderName, EntityTypeSize entitySize, double time)
    {
        axqw = new ExtruderPrintData(slotIndex, extruderName);
        // Composite entities get two entries: this one typed Plastic, the next typed Composite
        // with its consumption from ctfa, so the list holds two records after this constructor.
        MaterialDatas.Add(new MaterialPrintData(CompositeMaterialNameReader.cteq(composite), MaterialType.Plastic,
            ConsumptionReader.ctee(consumption, entityType), CompositeCostReader.cqrs(composite),
            CompositeMaterialDiameterReader.ctes(composite), CompositeMaterialDensityReader.cteu(composite),
            CompositeMaterialSpoolReader.ctew(composite)));
        MaterialDatas.Add(new MaterialPrintData(CompositeTotalReader.ctey(composite), MaterialType.Composite,
            CompositeConsumptionFactory.ctfa(consumption, entityType), CompositeWeightReader.cqrq(composite),
            CompositeDiameterReader.ctfc(composite), CompositeDensityReader.ctfe(composite),
            CompositeSpoolReader.ctfg(composite)));
        axqy = entitySize;
        axqz = time;
    }
}
