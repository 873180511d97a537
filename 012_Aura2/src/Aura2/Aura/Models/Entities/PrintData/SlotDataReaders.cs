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
// say. For the material figures the names and the argument places of MaterialPrintData disagree
// (a "weight" or "cost" reader sits in the diameter place, and so on), so those show no behaviour
// and stay labelled stand-ins that throw naming the reader.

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

internal static class PlasticWeightReader
{
    public static double cqpg(PlasticTotal plastic) => throw HiddenMember.Of("PlasticWeightReader.cqpg");
}

internal static class ConsumptionHelper
{
    public static double cteg(PlasticTotal plastic) => throw HiddenMember.Of("ConsumptionHelper.cteg");
}

internal static class MaterialDiameterReader
{
    public static double ctei(PlasticTotal plastic) => throw HiddenMember.Of("MaterialDiameterReader.ctei");
}

internal static class MaterialDensityReader
{
    public static double ctek(PlasticTotal plastic) => throw HiddenMember.Of("MaterialDensityReader.ctek");
}

internal static class CompositeMaterialNameReader
{
    public static string cteq(CompositeTotal composite) => throw HiddenMember.Of("CompositeMaterialNameReader.cteq");
}

internal static class CompositeCostReader
{
    public static double cqrs(CompositeTotal composite) => throw HiddenMember.Of("CompositeCostReader.cqrs");
}

internal static class CompositeMaterialDiameterReader
{
    public static double ctes(CompositeTotal composite) => throw HiddenMember.Of("CompositeMaterialDiameterReader.ctes");
}

internal static class CompositeMaterialDensityReader
{
    public static double cteu(CompositeTotal composite) => throw HiddenMember.Of("CompositeMaterialDensityReader.cteu");
}

internal static class CompositeMaterialSpoolReader
{
    public static double ctew(CompositeTotal composite) => throw HiddenMember.Of("CompositeMaterialSpoolReader.ctew");
}

internal static class CompositeTotalReader
{
    public static string ctey(CompositeTotal composite) => throw HiddenMember.Of("CompositeTotalReader.ctey");
}

internal static class CompositeWeightReader
{
    public static double cqrq(CompositeTotal composite) => throw HiddenMember.Of("CompositeWeightReader.cqrq");
}

internal static class CompositeDiameterReader
{
    public static double ctfc(CompositeTotal composite) => throw HiddenMember.Of("CompositeDiameterReader.ctfc");
}

internal static class CompositeDensityReader
{
    public static double ctfe(CompositeTotal composite) => throw HiddenMember.Of("CompositeDensityReader.ctfe");
}

internal static class CompositeSpoolReader
{
    public static double ctfg(CompositeTotal composite) => throw HiddenMember.Of("CompositeSpoolReader.ctfg");
}
