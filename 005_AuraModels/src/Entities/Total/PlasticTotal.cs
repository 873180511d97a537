
/*
 * Flattens a Plastic into a read-only settings snapshot. For each setting the constructor takes
 * the ...Over member when it is non-null and otherwise the base member. The snapshot covers naming
 * strings, filament diameter and volumetric limit, temperatures, first-layer height, retraction,
 * coasting and wipe lengths, extrusion speed and extra lengths, Z-hop, cooling and short-layer
 * slow-down settings, and density and spool cost. Properties are get-only and set once, so one
 * instance gives a fixed view of the plastic as resolved at construction.
 */
namespace Aura.Models.Entities.Total;

public class PlasticTotal : IMaterial
{
    public string Name { get; }
    public string PlasticType { get; }
    public string Manufacturer { get; }
    public string Color { get; }

    public double FilamentDiameter { get; }
    public double MaxVolumetricSpeed { get; }

    public double ExtrusionMultiplier { get; }

    public int TemperaturePrint { get; }
    /// <summary>
    /// Many properties here are virtual. Besides this one they include TemperatureWait,
    /// ChamberTemperature, BedTemperatureOnFLs, FirstLayersHeight, RetractionSpeed,
    /// RetractionLengthOnToolChange, CoastAtEndLength, WipeNozzleLength, ZHopP, the fan speeds and
    /// times, and the slow-down pair. A derived type may override them, and readers then see the
    /// override rather than the value resolved in the constructor.
    /// </summary>
    public virtual int TemperatureOnFLs { get; }
    public virtual int TemperatureWait { get; }
    public bool EnablePreheat { get; }
    public int TemperaturePreheat { get; }
    public int BedTemperature { get; }
    public virtual int ChamberTemperature { get; }
    public virtual int BedTemperatureOnFLs { get; }

    public virtual double FirstLayersHeight { get; }

    public virtual int RetractionSpeed { get; }
    public double RetractionLengthOnTravel { get; }
    public virtual double RetractionLengthOnToolChange { get; }
    public double RetractMinimumTravelNoCrossing { get; }
    public double RetractMinimumTravelOnCrossing { get; }
    public virtual double CoastAtEndLength { get; }
    public virtual double WipeNozzleLength { get; }


    public int ExtrusionSpeedP { get; }

    public double ExtraLengthP { get; }
    public double ExtraLengthPOnToolChange { get; }
    public virtual double ZHopP { get; }



    public bool EnablePrintCooling { get; }
    public virtual double FirstLayersFanHeight { get; }

    public virtual int FirstLayersFanSpeed { get; }
    public virtual int RegularFanSpeed { get; }
    public virtual int MaximumFanSpeed { get; }
    public virtual int LayerTimeForMaxCooling { get; }

    public virtual bool EnableSlowDownAtShortPrintTimeLayer { get; }
    public virtual double MinPrintSpeedForSlowDownAtShortPrintTimeLayer { get; }




    public double Density { get; }
    public double CostPerSpool { get; }
    public double SpoolWeight { get; }

    /// <summary>
    /// Leaves every property at its default (null, zero or false) for derived types. Non-virtual
    /// properties cannot be reassigned there and keep those defaults.
    /// </summary>
    protected PlasticTotal() { }

    /// <summary>
    /// A non-null override always wins, including 0 or false. Example: RetractionSpeedOver = null
    /// with RetractionSpeed = 35 gives 35, while an override of 0 gives 0. A null plastic throws
    /// NullReferenceException at the first assignment.
    /// </summary>
    public PlasticTotal(Plastic plastic)
    {
        // For these strings ?? falls back only on null, so an empty override is kept, and two
        // nulls leave the property null.
        Name = plastic.NameOver ?? plastic.Name;
        PlasticType = plastic.PlasticTypeOver ?? plastic.PlasticType;
        Manufacturer = plastic.ManufacturerOver ?? plastic.Manufacturer;
        Color = plastic.ColorOver ?? plastic.Color;

        FilamentDiameter = plastic.FilamentDiameterOver ?? plastic.FilamentDiameter;
        MaxVolumetricSpeed = plastic.MaxVolumetricSpeedOver ?? plastic.MaxVolumetricSpeed;

        // The source pair is ExtrusionMultiplierP, but this class exposes it as
        // ExtrusionMultiplier.
        ExtrusionMultiplier = plastic.ExtrusionMultiplierPOver ?? plastic.ExtrusionMultiplierP;


        TemperaturePrint = plastic.TemperaturePrintOver ?? plastic.TemperaturePrint;
        TemperatureOnFLs = plastic.TemperatureOnFLsOver ?? plastic.TemperatureOnFLs;
        TemperatureWait = plastic.TemperatureWaitOver ?? plastic.TemperatureWait;
        EnablePreheat = plastic.EnablePreheatOver ?? plastic.EnablePreheat;
        TemperaturePreheat = plastic.TemperaturePreheatOver ?? plastic.TemperaturePreheat;
        BedTemperature = plastic.BedTemperatureOver ?? plastic.BedTemperature;
        ChamberTemperature = plastic.ChamberTemperatureOver ?? plastic.ChamberTemperature;
        BedTemperatureOnFLs = plastic.BedTemperatureOnFLsOver ?? plastic.BedTemperatureOnFLs;


        FirstLayersHeight = plastic.FirstLayersHeightOver ?? plastic.FirstLayersHeight;

        RetractionSpeed = plastic.RetractionSpeedOver ?? plastic.RetractionSpeed;
        RetractionLengthOnTravel = plastic.RetractionLengthOnTravelOver ?? plastic.RetractionLengthOnTravel;
        RetractionLengthOnToolChange = plastic.RetractionLengthOnToolChangeOver ?? plastic.RetractionLengthOnToolChange;
        RetractMinimumTravelNoCrossing = plastic.RetractMinimumTravelNoCrossingOver ?? plastic.RetractMinimumTravelNoCrossing;
        RetractMinimumTravelOnCrossing = plastic.RetractMinimumTravelOnCrossingOver ?? plastic.RetractMinimumTravelOnCrossing;
        CoastAtEndLength = plastic.CoastAtEndLengthOver ?? plastic.CoastAtEndLength;
        WipeNozzleLength = plastic.WipeNozzleLengthOver ?? plastic.WipeNozzleLength;

        ExtrusionSpeedP = plastic.ExtrusionSpeedPOver ?? plastic.ExtrusionSpeedP;

        ExtraLengthP = plastic.ExtraLengthPOver ?? plastic.ExtraLengthP;
        ExtraLengthPOnToolChange = plastic.ExtraLengthPOnToolChangeOver ?? plastic.ExtraLengthPOnToolChange;
        // The source members are spelled ZhopP, while the property here is ZHopP.
        ZHopP = plastic.ZhopPOver ?? plastic.ZhopP;

        EnablePrintCooling = plastic.EnablePrintCoolingOver ?? plastic.EnablePrintCooling;
        FirstLayersFanHeight = plastic.FirstLayersFanHeightOver ?? plastic.FirstLayersFanHeight;
        FirstLayersFanSpeed = plastic.FirstLayersFanSpeedOver ?? plastic.FirstLayersFanSpeed;
        RegularFanSpeed = plastic.RegularFanSpeedOver ?? plastic.RegularFanSpeed;
        MaximumFanSpeed = plastic.MaximumFanSpeedOver ?? plastic.MaximumFanSpeed;
        LayerTimeForMaxCooling = plastic.LayerTimeForMaxCoolingOver ?? plastic.LayerTimeForMaxCooling;
        EnableSlowDownAtShortPrintTimeLayer = plastic.EnableSlowDownAtShortPrintTimeLayerOver ?? plastic.EnableSlowDownAtShortPrintTimeLayer;
        MinPrintSpeedForSlowDownAtShortPrintTimeLayer = plastic.MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver ?? plastic.MinPrintSpeedForSlowDownAtShortPrintTimeLayer;


        // Density, CostPerSpool and SpoolWeight follow the same override rule. The class does no
        // cost arithmetic of its own.
        Density = plastic.DensityOver ?? plastic.Density;
        CostPerSpool = plastic.CostPerSpoolOver ?? plastic.CostPerSpool;
        SpoolWeight = plastic.SpoolWeightOver ?? plastic.SpoolWeight;
    }
}
