namespace Aura2.Aura.Models.Entities.Total;

/// <summary>
/// The Get... form in which the SEM totals read their extruder and material totals; each one
/// forwards to the property of the same name.
/// </summary>
public static class SEMTotalReaders
{
    public static double GetHeatupSpeed(this ExtruderPTotal total) => total.HeatupSpeed;
    public static bool GetHasFan(this ExtruderPTotal total) => total.HasFan;
    public static int GetFanIndex(this ExtruderPTotal total) => total.FanIndex;

    public static double GetHeatupSpeed(this ExtruderCTotal total) => total.HeatupSpeed;
    public static bool GetHasFan(this ExtruderCTotal total) => total.HasFan;
    public static int GetFanIndex(this ExtruderCTotal total) => total.FanIndex;

    public static double GetFirstLayersHeight(this PlasticTotal total) => total.FirstLayersHeight;
    public static int GetTemperatureOnFLs(this PlasticTotal total) => total.TemperatureOnFLs;
    public static int GetTemperaturePrint(this PlasticTotal total) => total.TemperaturePrint;
    public static bool GetEnablePreheat(this PlasticTotal total) => total.EnablePreheat;
    public static int GetTemperaturePreheat(this PlasticTotal total) => total.TemperaturePreheat;
    public static int GetTemperatureWait(this PlasticTotal total) => total.TemperatureWait;
    public static double GetExtraLengthPOnToolChange(this PlasticTotal total) => total.ExtraLengthPOnToolChange;
    public static double GetRetractionLengthOnTravel(this PlasticTotal total) => total.RetractionLengthOnTravel;
    public static bool GetEnablePrintCooling(this PlasticTotal total) => total.EnablePrintCooling;
    public static int GetChamberTemperature(this PlasticTotal total) => total.ChamberTemperature;

    public static double GetFirstLayersHeight(this CompositeTotal total) => total.FirstLayersHeight;
    public static int GetTemperatureOnFLs(this CompositeTotal total) => total.TemperatureOnFLs;
    public static int GetTemperaturePrint(this CompositeTotal total) => total.TemperaturePrint;
    public static bool GetEnablePreheat(this CompositeTotal total) => total.EnablePreheat;
    public static int GetTemperaturePreheat(this CompositeTotal total) => total.TemperaturePreheat;
    public static int GetTemperatureWait(this CompositeTotal total) => total.TemperatureWait;
    public static double GetExtraLengthPOnToolChange(this CompositeTotal total) => total.ExtraLengthPOnToolChange;
    public static double GetRetractionLengthOnTravel(this CompositeTotal total) => total.RetractionLengthOnTravel;
    public static bool GetEnablePrintCooling(this CompositeTotal total) => total.EnablePrintCooling;
    public static int GetChamberTemperature(this CompositeTotal total) => total.ChamberTemperature;
}
