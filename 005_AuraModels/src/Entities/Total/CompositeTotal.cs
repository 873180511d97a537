
/*
 * Flattens a Composite into a read-only settings snapshot that holds one resolved value per
 * setting, so readers never consult the override members themselves. For each setting the
 * constructor takes the ...Over member when it is non-null and otherwise the base member. The
 * settings cover naming strings, fiber and plastic diameters, temperatures, first-layer and
 * cooling settings, retraction and extrusion parameters, and spool cost data. Every property is
 * get-only, and nothing in this class changes it after construction.
 */
namespace Aura.Models.Entities.Total;

public class CompositeTotal
{
    public string Name { get; }
    public string FiberName { get; }
    public string FiberType { get; }
    public string FiberManufacturer { get; }
    public string PlasticName { get; }
    public string PlasticType { get; }
    public string PlasticManufacturer { get; }
    public string Color { get; }

    public double FiberDiameter { get; }
    public double PlasticDiameter { get; }

    public double ExtrusionMultiplierP { get; }

    public int TemperaturePrint { get; }
    public bool EnablePreheat { get; }
    public int TemperaturePreheat { get; }
    public int BedTemperature { get; }
    /// <summary>
    /// ChamberTemperature, FirstLayersHeight, TemperatureOnFLs, BedTemperatureOnFLs,
    /// RegularFanSpeed, RetractionLengthOnTravel, RetractionSpeed and PrimingLineHeight are
    /// virtual. A derived type can override their getters, and readers then see the overriding
    /// value instead of the one resolved in the constructor.
    /// </summary>
    public virtual int ChamberTemperature { get; }
    public int TemperatureWait { get; }


    public virtual double FirstLayersHeight { get; }
    public virtual int TemperatureOnFLs { get; }
    public virtual int BedTemperatureOnFLs { get; }


    public bool EnablePrintCooling { get; }
    public virtual int RegularFanSpeed { get; }
    public double FirstLayersFanHeight { get; }
    public int FirstLayersFanSpeed { get; }

    public virtual double RetractionLengthOnTravel { get; }
    public double RetractionLengthOnToolChange { get; }
    public int ExtrusionSpeedP { get; }
    public double ExtraLengthP { get; }
    public double ExtraLengthPOnToolChange { get; }

    public virtual int RetractionSpeed { get; }

    public int ExtrusionSpeedF { get; }
    public double ZHopF { get; }
    public double ZHopFPauseAdhesion { get; }
    public double FinishIroningDistance { get; }


    public double LinearDensity { get; }
    public double CostPerSpool { get; }
    public double FiberSpoolLength { get; }

    public virtual double PrimingLineHeight { get; }

    public double PlasticDensity { get; }
    public double PlasticCostPerSpool { get; }
    public double PlasticSpoolWeight { get; }

    /// <summary>
    /// Only derived types can call this constructor, and it leaves every property at its default:
    /// null strings, zero numbers and false flags. Derived types cannot assign the get-only
    /// properties, so non-virtual ones stay at these defaults, and only the virtual ones can report
    /// other values.
    /// </summary>
    protected CompositeTotal() { }

    /// <summary>
    /// Every setting follows one rule: a non-null override wins, even when it is zero or equals the
    /// base value. Example: TemperaturePrintOver = 250 and TemperaturePrint = 230 gives 250, while
    /// TemperaturePrintOver = null gives 230. A null composite throws NullReferenceException on the
    /// first assignment.
    /// </summary>
    public CompositeTotal(Composite composite)
    {
        // For strings, ?? falls back only on null. An empty override string is kept, and if both
        // members are null the property stays null.
        Name = composite.NameOver ?? composite.Name;

        FiberName = composite.FiberNameOver ?? composite.FiberName;

        FiberType = composite.FiberTypeOver ?? composite.FiberType;

        FiberManufacturer = composite.FiberManufacturerOver ?? composite.FiberManufacturer;

        PlasticName = composite.PlasticNameOver ?? composite.PlasticName;

        PlasticType = composite.PlasticTypeOver ?? composite.PlasticType;

        PlasticManufacturer = composite.PlasticManufacturerOver ?? composite.PlasticManufacturer;

        Color = composite.ColorOver ?? composite.Color;

        // Numeric and boolean overrides are nullable, so ?? yields the plain base type. An
        // override of 0 or false counts as set.
        FiberDiameter = composite.FiberDiameterOver ?? composite.FiberDiameter;

        PlasticDiameter = composite.PlasticDiameterOver ?? composite.PlasticDiameter;


        ExtrusionMultiplierP = composite.ExtrusionMultiplierPOver ?? composite.ExtrusionMultiplierP;

        TemperaturePrint = composite.TemperaturePrintOver ?? composite.TemperaturePrint;

        EnablePreheat = composite.EnablePreheatOver ?? composite.EnablePreheat;

        TemperaturePreheat = composite.TemperaturePreheatOver ?? composite.TemperaturePreheat;

        BedTemperature = composite.BedTemperatureOver ?? composite.BedTemperature;

        ChamberTemperature = composite.ChamberTemperatureOver ?? composite.ChamberTemperature;

        TemperatureWait = composite.TemperatureWaitOver ?? composite.TemperatureWait;


        FirstLayersHeight = composite.FirstLayersHeightOver ?? composite.FirstLayersHeight;

        TemperatureOnFLs = composite.TemperatureOnFLsOver ?? composite.TemperatureOnFLs;

        BedTemperatureOnFLs = composite.BedTemperatureOnFLsOver ?? composite.BedTemperatureOnFLs;


        EnablePrintCooling = composite.EnablePrintCoolingOver ?? composite.EnablePrintCooling;

        RegularFanSpeed = composite.RegularFanSpeedOver ?? composite.RegularFanSpeed;
        
        FirstLayersFanHeight = composite.FirstLayersFanHeightOver ?? composite.FirstLayersFanHeight;
        
        FirstLayersFanSpeed = composite.FirstLayersFanSpeedOver ?? composite.FirstLayersFanSpeed;



        RetractionLengthOnTravel = composite.RetractionLengthOnTravelOver ?? composite.RetractionLengthOnTravel;

        RetractionLengthOnToolChange = composite.RetractionLengthOnToolChangeOver ?? composite.RetractionLengthOnToolChange;

        ExtrusionSpeedP = composite.ExtrusionSpeedPOver ?? composite.ExtrusionSpeedP;

        ExtraLengthP = composite.ExtraLengthPOver ?? composite.ExtraLengthP;

        ExtraLengthPOnToolChange = composite.ExtraLengthPOnToolChangeOver ?? composite.ExtraLengthPOnToolChange;


        RetractionSpeed = composite.RetractionSpeedOver ?? composite.RetractionSpeed;


        ExtrusionSpeedF = composite.ExtrusionSpeedFOver ?? composite.ExtrusionSpeedF;

        ZHopF = composite.ZHopFOver ?? composite.ZHopF;

        ZHopFPauseAdhesion = composite.ZHopFPauseAdhesionOver ?? composite.ZHopFPauseAdhesion;

        FinishIroningDistance = composite.FinishIroningDistanceOver ?? composite.FinishIroningDistance;



        LinearDensity = composite.LinearDensityOver ?? composite.LinearDensity;

        CostPerSpool = composite.CostPerSpoolOver ?? composite.CostPerSpool;

        FiberSpoolLength = composite.FiberSpoolLengthOver ?? composite.FiberSpoolLength;



        PrimingLineHeight = composite.PrimingLineHeightOver ?? composite.PrimingLineHeight;



        PlasticDensity = composite.PlasticDensityOver ?? composite.PlasticDensity;

        PlasticCostPerSpool = composite.PlasticCostPerSpoolOver ?? composite.PlasticCostPerSpool;

        PlasticSpoolWeight = composite.PlasticSpoolWeightOver ?? composite.PlasticSpoolWeight;
    }
}
