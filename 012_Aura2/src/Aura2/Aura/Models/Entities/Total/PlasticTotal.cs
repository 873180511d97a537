/*
 * Turns a plastic (filament) profile into a fixed record of its settings. The public constructor
 * copies each value of a Plastic into readonly fields once. If the profile leaves the name, type,
 * manufacturer, colour or retract-before-wipe percentage null, a per-field fallback class supplies
 * the value. The properties only return those fields, so later edits to the Plastic object never
 * change an instance that is already built. The virtual properties let a subclass return computed
 * values in place of stored ones.
 */
using Aura2.Aura.Models.Enums;

namespace Aura2.Aura.Models.Entities.Total;

public class PlasticTotal : IMaterial
{
    #region Fields

    /// <summary>
    /// The fields are only set in the public constructor, so an instance never changes after
    /// construction.
    /// </summary>
    private readonly string _name;
    private readonly string _plasticType;
    private readonly string _manufacturer;
    private readonly string _color;
    private readonly double _filamentDiameter;
    /// <summary>
    /// Filled from the profile member ExtrusionMultiplierP, which has a different name from this
    /// field.
    /// </summary>
    private readonly double _extrusionMultiplier;
    private readonly int _temperaturePrint;
    private readonly int _temperatureOnFLs;
    private readonly int _temperatureWait;
    private readonly bool _enablePreheat;
    private readonly int _temperaturePreheat;
    private readonly int _bedTemperature;
    private readonly int _chamberTemperature;
    private readonly int _bedTemperatureOnFLs;
    private readonly double _firstLayersHeight;
    private readonly int _retractionSpeed;
    private readonly double _retractionLengthOnTravel;
    private readonly double _retractionLengthOnToolChange;
    private readonly double _retractMinimumTravelNoCrossing;
    private readonly double _retractMinimumTravelOnCrossing;
    private readonly double _coastAtEndLength;
    /// <summary>
    /// Stays nullable here as well, so code that reads RetractBeforeWipePercent has to handle a
    /// missing value.
    /// </summary>
    private readonly double? _retractBeforeWipePercent;
    private readonly double _wipeNozzleLength;
    private readonly int _extrusionSpeedP;
    private readonly double _extraLengthP;
    private readonly double _extraLengthPOnToolChange;
    /// <summary>
    /// Filled from the profile member ZhopP, which has a different casing from this field.
    /// </summary>
    private readonly double _zHopP;
    private readonly bool _enablePrintCooling;
    private readonly double _firstLayersFanHeight;
    private readonly int _firstLayersFanSpeed;
    private readonly int _regularFanSpeed;
    private readonly int _maximumFanSpeed;
    private readonly bool _enableSlowDownAtShortPrintTimeLayer;
    private readonly int _layerTimeForMaxCooling;
    private readonly double _minPrintSpeedForSlowDownAtShortPrintTimeLayer;
    /// <summary>
    /// Density, spool cost and spool weight are copied unchanged, with no unit conversion and no
    /// cost computed here.
    /// </summary>
    private readonly double _density;
    private readonly double _costPerSpool;
    private readonly double _spoolWeight;

    #endregion

    #region Properties

    public string Name => _name;
    public string PlasticType => _plasticType;
    public string Manufacturer => _manufacturer;
    public string Color => _color;
    public double FilamentDiameter => _filamentDiameter;
    public double ExtrusionMultiplier => _extrusionMultiplier;
    public int TemperaturePrint => _temperaturePrint;

    /// <summary>
    /// This property is virtual and TemperaturePrint above is not, so only the virtual ones can be
    /// overridden by a subclass. The non-virtual ones always return the value captured at
    /// construction.
    /// </summary>
    public virtual int TemperatureOnFLs => _temperatureOnFLs;


    public virtual int TemperatureWait => _temperatureWait;


    public bool EnablePreheat => _enablePreheat;
    public int TemperaturePreheat => _temperaturePreheat;
    public int BedTemperature => _bedTemperature;


    public virtual int ChamberTemperature => _chamberTemperature;


    public virtual int BedTemperatureOnFLs => _bedTemperatureOnFLs;


    public virtual double FirstLayersHeight => _firstLayersHeight;


    public virtual int RetractionSpeed => _retractionSpeed;

    public double RetractionLengthOnTravel => _retractionLengthOnTravel;


    public virtual double RetractionLengthOnToolChange => _retractionLengthOnToolChange;

    public double RetractMinimumTravelNoCrossing => _retractMinimumTravelNoCrossing;
    public double RetractMinimumTravelOnCrossing => _retractMinimumTravelOnCrossing;

    public virtual double CoastAtEndLength => _coastAtEndLength;

    /// <summary>
    /// This property is not virtual, so a subclass cannot replace a null or fallback value that was
    /// stored here.
    /// </summary>
    public double? RetractBeforeWipePercent => _retractBeforeWipePercent;
    public virtual double WipeNozzleLength => _wipeNozzleLength;
    public int ExtrusionSpeedP => _extrusionSpeedP;
    public double ExtraLengthP => _extraLengthP;
    public double ExtraLengthPOnToolChange => _extraLengthPOnToolChange;
    /// <summary>
    /// This property is virtual, while ExtrusionSpeedP and the two ExtraLength properties above it
    /// are fixed to their stored fields.
    /// </summary>
    public virtual double ZHopP => _zHopP;

    public bool EnablePrintCooling => _enablePrintCooling;


    public virtual double FirstLayersFanHeight => _firstLayersFanHeight;


    public virtual int FirstLayersFanSpeed => _firstLayersFanSpeed;


    public virtual int RegularFanSpeed => _regularFanSpeed;


    public virtual int MaximumFanSpeed => _maximumFanSpeed;


    /// <summary>
    /// This flag and the two settings after it are all virtual, so a subclass can override the
    /// slowdown switch and its limits independently.
    /// </summary>
    public virtual bool EnableSlowDownAtShortPrintTimeLayer => _enableSlowDownAtShortPrintTimeLayer;


    public virtual int LayerTimeForMaxCooling => _layerTimeForMaxCooling;


    public virtual double MinPrintSpeedForSlowDownAtShortPrintTimeLayer => _minPrintSpeedForSlowDownAtShortPrintTimeLayer;


    public double Density => _density;
    public double CostPerSpool => _costPerSpool;
    public double SpoolWeight => _spoolWeight;
    

    #endregion

    /// <summary>
    /// Leaves every field at its default value. A subclass that uses this constructor must override
    /// each virtual property it relies on, because the non-virtual ones will return null, 0 or
    /// false.
    /// </summary>
    protected PlasticTotal()
    {
    }

    /// <summary>
    /// A field stored in the profile always wins. The fallback is consulted only when that field is
    /// null (the text fields and RetractBeforeWipePercent, the profile's only nullable ones), so a
    /// stored zero or false is kept and not replaced. Each fallback receives the whole
    /// profile, so its result may depend on the profile's other fields. Passing a null profile
    /// throws on the first access.
    /// </summary>
    public PlasticTotal(Plastic plastic)
    {
        // Each fallback receives the original plastic object, not values resolved in earlier
        // lines. So when the type fallback runs, plastic.Name is still null even though _name has
        // already been filled.
        _name = plastic.Name ?? PlasticNameFallback.Get(plastic);
        _plasticType = plastic.PlasticType ?? PlasticTypeFallback.Get(plastic);
        _manufacturer = plastic.Manufacturer ?? PlasticManufacturerFallback.Get(plastic);
        _color = plastic.Color ?? PlasticColorFallback.Get(plastic);
        _filamentDiameter = plastic.FilamentDiameter;
        // The value is read from ExtrusionMultiplierP and exposed as ExtrusionMultiplier. Keep
        // this pair together when renaming either side.
        _extrusionMultiplier = plastic.ExtrusionMultiplierP;
        _temperaturePrint = plastic.TemperaturePrint;
        _temperatureOnFLs = plastic.TemperatureOnFLs;
        _temperatureWait = plastic.TemperatureWait;
        _enablePreheat = plastic.EnablePreheat;
        _temperaturePreheat = plastic.TemperaturePreheat;
        _bedTemperature = plastic.BedTemperature;
        _chamberTemperature = plastic.ChamberTemperature;
        _bedTemperatureOnFLs = plastic.BedTemperatureOnFLs;
        _firstLayersHeight = plastic.FirstLayersHeight;
        _retractionSpeed = plastic.RetractionSpeed;
        _retractionLengthOnTravel = plastic.RetractionLengthOnTravel;
        _retractionLengthOnToolChange = plastic.RetractionLengthOnToolChange;
        _retractMinimumTravelNoCrossing = plastic.RetractMinimumTravelNoCrossing;
        _retractMinimumTravelOnCrossing = plastic.RetractMinimumTravelOnCrossing;
        _coastAtEndLength = plastic.CoastAtEndLength;
        // This is the only fallback among the numeric settings; every other number and flag is
        // copied directly, with no defaulting.
        _retractBeforeWipePercent = plastic.RetractBeforeWipePercent ?? PlasticRetractBeforeWipePercentFallback.Get(plastic);
        _wipeNozzleLength = plastic.WipeNozzleLength;
        _extrusionSpeedP = plastic.ExtrusionSpeedP;
        _extraLengthP = plastic.ExtraLengthP;
        _extraLengthPOnToolChange = plastic.ExtraLengthPOnToolChange;
        // The value is read from ZhopP and exposed as ZHopP.
        _zHopP = plastic.ZhopP;
        _enablePrintCooling = plastic.EnablePrintCooling;
        _firstLayersFanHeight = plastic.FirstLayersFanHeight;
        _firstLayersFanSpeed = plastic.FirstLayersFanSpeed;
        _regularFanSpeed = plastic.RegularFanSpeed;
        _maximumFanSpeed = plastic.MaximumFanSpeed;
        _enableSlowDownAtShortPrintTimeLayer = plastic.EnableSlowDownAtShortPrintTimeLayer;
        _layerTimeForMaxCooling = plastic.LayerTimeForMaxCooling;
        _minPrintSpeedForSlowDownAtShortPrintTimeLayer = plastic.MinPrintSpeedForSlowDownAtShortPrintTimeLayer;
        _density = plastic.Density;
        _costPerSpool = plastic.CostPerSpool;
        _spoolWeight = plastic.SpoolWeight;
    }
}
