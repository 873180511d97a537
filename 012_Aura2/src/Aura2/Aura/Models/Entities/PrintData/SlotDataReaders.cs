using Aura2.Aura.Models.Entities.Total;
using Aura2.Aura.Models.Enums;

namespace Aura2.Aura.Models.Entities.PrintData;

// The small readers and updaters SlotData and EntityPrintData call, each written from its name and the member of
// SlotData it fills: a SEM total's slot and extruder, the slot's index, the extruder offsets, and
// the consumption's add/reset steps.

internal static class PlasticFeederSource
{
    public static Slot csmy(SEMPlasticTotal sem) => sem.Slot;
}

internal static class CompositeFeederSource
{
    public static Slot csne(SEMCompositeTotal sem) => sem.Slot;
}

internal static class FeederIndexResolver
{
    public static int csna(Slot slot) => slot.Index;
}

internal static class SingletonHolder1724
{
    public static ExtruderPTotal bwsx(SEMPlasticTotal sem) => sem.Extruder;
}

internal static class SingletonHolder1764
{
    public static ExtruderCTotal bwtf(SEMCompositeTotal sem) => sem.Extruder;
}

internal static class OffsetXReader
{
    public static double ctfs(ExtruderPTotal extruder) => extruder.OffsetX;
}

/// <summary>
/// Fills SlotData's OffsetY.
/// </summary>
internal static class FiberOffsetReader
{
    public static double ctfu(ExtruderPTotal extruder) => extruder.OffsetY;
}

/// <summary>
/// Fills SlotData's OffsetZ.
/// </summary>
internal static class PlasticOffsetReader
{
    public static double ctfw(ExtruderPTotal extruder) => extruder.OffsetZ;
}

internal static class CompositeOffsetXReader
{
    public static double ctfy(ExtruderCTotal extruder) => extruder.OffsetX;
}

internal static class CompositeOffsetYReader
{
    public static double ctga(ExtruderCTotal extruder) => extruder.OffsetY;
}

internal static class CompositeOffsetZReader
{
    public static double ctgc(ExtruderCTotal extruder) => extruder.OffsetZ;
}

internal static class PlasticExtrusionUpdater
{
    public static void csyq(EntityConsumption consumption, double delta) => consumption.AddExtrusionAmountPlastic(delta);
}

internal static class FiberExtrusionUpdater
{
    public static void csyy(EntityConsumption consumption, double delta) => consumption.AddExtrusionAmountFiber(delta);
}

internal static class PlasticExtrusionTypeUpdater
{
    public static void ctgi(EntityConsumption consumption, double delta, EntityType entityType) => consumption.AddExtrusionAmountPlastic(delta, entityType);
}

internal static class FiberExtrusionTypeUpdater
{
    public static void ctgk(EntityConsumption consumption, double delta, EntityType entityType) => consumption.AddExtrusionAmountFiber(delta, entityType);
}

/// <summary>
/// SlotData.ResetPlasticExtrusion: the current plastic amount goes into its total.
/// </summary>
internal static class SingletonHolder1684
{
    public static void bwsp(EntityConsumption consumption) => consumption.ResetAmountPlastic();
}

/// <summary>
/// SlotData.ResetFiberExtrusion: the current fibre amount goes into its total.
/// </summary>
internal static class SingletonHolder1694
{
    public static void bwsr(EntityConsumption consumption) => consumption.ResetAmountFiber();
}

// EntityPrintData's readers. The consumption readers and the plastic's name read what their names
// say. For the material figures the reader names do not match the places they fill (a "weight" or
// "cost" reader sits in the diameter place, and so on); the MaterialPrintData parameter each fills,
// and the field of that meaning on the total, show what it reads, so each reads that field. The
// composite strand's name (Name or FiberName) is not shown: a labelled stand-in.

internal static class ConsumptionReader
{
    public static double ctee(EntityConsumption consumption, EntityType entityType) => consumption.GetPlasticConsumptionByEntity(entityType);
}

internal static class CompositeConsumptionFactory
{
    public static double ctfa(EntityConsumption consumption, EntityType entityType) => consumption.GetFiberConsumptionByEntity(entityType);
}

internal static class PlasticMaterialReader
{
    public static string ctec(PlasticTotal plastic) => plastic.Name;
}

/// <summary>Passed in the diameter place of MaterialPrintData (its cross-section): FilamentDiameter.</summary>
internal static class PlasticWeightReader
{
    public static double cqpg(PlasticTotal plastic) => plastic.FilamentDiameter;
}

/// <summary>Passed in the density place of MaterialPrintData (mass = density × volume): Density.</summary>
internal static class ConsumptionHelper
{
    public static double cteg(PlasticTotal plastic) => plastic.Density;
}

/// <summary>Passed in the spoolWeightOrLength place of MaterialPrintData (cost = mass / spool weight × price): SpoolWeight.</summary>
internal static class MaterialDiameterReader
{
    public static double ctei(PlasticTotal plastic) => plastic.SpoolWeight;
}

/// <summary>Passed in the costPerSpool place of MaterialPrintData: CostPerSpool.</summary>
internal static class MaterialDensityReader
{
    public static double ctek(PlasticTotal plastic) => plastic.CostPerSpool;
}

/// <summary>Passed in the name place of the plastic-matrix entry (typed Plastic): PlasticName.</summary>
internal static class CompositeMaterialNameReader
{
    public static string cteq(CompositeTotal composite) => composite.PlasticName;
}

/// <summary>Passed in the diameter place of the plastic-matrix entry: PlasticDiameter.</summary>
internal static class CompositeCostReader
{
    public static double cqrs(CompositeTotal composite) => composite.PlasticDiameter;
}

/// <summary>Passed in the density place of the plastic-matrix entry: PlasticDensity.</summary>
internal static class CompositeMaterialDiameterReader
{
    public static double ctes(CompositeTotal composite) => composite.PlasticDensity;
}

/// <summary>Passed in the spoolWeightOrLength place of the plastic-matrix entry: PlasticSpoolWeight.</summary>
internal static class CompositeMaterialDensityReader
{
    public static double cteu(CompositeTotal composite) => composite.PlasticSpoolWeight;
}

/// <summary>Passed in the costPerSpool place of the plastic-matrix entry: PlasticCostPerSpool.</summary>
internal static class CompositeMaterialSpoolReader
{
    public static double ctew(CompositeTotal composite) => composite.PlasticCostPerSpool;
}

internal static class CompositeTotalReader
{
    public static string ctey(CompositeTotal composite) => throw HiddenMember.Of("CompositeTotalReader.ctey");
}

/// <summary>Passed in the diameter place of the composite-strand entry (typed Composite): FiberDiameter.</summary>
internal static class CompositeWeightReader
{
    public static double cqrq(CompositeTotal composite) => composite.FiberDiameter;
}

/// <summary>Passed in the density place of the composite-strand entry ("density is per unit length"): LinearDensity.</summary>
internal static class CompositeDiameterReader
{
    public static double ctfc(CompositeTotal composite) => composite.LinearDensity;
}

/// <summary>Passed in the spoolWeightOrLength place of the composite-strand entry ("length against the spool length"): FiberSpoolLength.</summary>
internal static class CompositeDensityReader
{
    public static double ctfe(CompositeTotal composite) => composite.FiberSpoolLength;
}

/// <summary>Passed in the costPerSpool place of the composite-strand entry: CostPerSpool.</summary>
internal static class CompositeSpoolReader
{
    public static double ctfg(CompositeTotal composite) => composite.CostPerSpool;
}
