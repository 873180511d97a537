using System;
using System.Drawing;

namespace Aura2.Aura.Models.Entities.Total;

/// <summary>
/// Fixed record of one fiber/plastic pairing where every setting is resolved to a concrete value,
/// so consumers never see a missing setting.
/// </summary>
public class CompositeTotal
{
    private readonly string _name;
    private readonly string _fiberName;
    private readonly string _fiberType;
    private readonly string _fiberManufacturer;
    private readonly string _plasticName;
    private readonly string _plasticType;
    private readonly string _plasticManufacturer;
    private readonly string _plasticColor;
    private readonly double _fiberDiameter;
    private readonly double _plasticDiameter;
    private readonly double _extrusionMultiplierP;
    private readonly int _temperaturePrint;
    private readonly bool _enablePreheat;
    private readonly int _temperaturePreheat;
    private readonly int _bedTemperature;
    private readonly int _chamberTemperature;
    private readonly int _temperatureWait;
    private readonly double _firstLayersHeight;
    private readonly int _temperatureOnFLs;
    private readonly int _bedTemperatureOnFLs;
    private readonly bool _enablePrintCooling;
    private readonly int _regularFanSpeed;
    private readonly double _firstLayersFanHeight;
    private readonly int _firstLayersFanSpeed;
    private readonly double _retractionLengthOnTravel;
    private readonly double _retractionLengthOnToolChange;
    private readonly int _extrusionSpeedP;
    private readonly double _extraLengthP;
    private readonly double _extraLengthPOnToolChange;
    private readonly int _retractionSpeed;
    private readonly int _extrusionSpeedF;
    private readonly double _zHopF;
    private readonly double _zHopFPauseAdhesion;
    private readonly double _finishIroningDistance;
    private readonly double _linearDensity;
    private readonly double _costPerSpool;
    private readonly double _fiberSpoolLength;
    private readonly double _primingLineHeight;
    private readonly double _plasticDensity;
    private readonly double _plasticCostPerSpool;
    private readonly double _plasticSpoolWeight;

    public string Name => _name;
    public string FiberName => _fiberName;
    public string FiberType => _fiberType;
    public string FiberManufacturer => _fiberManufacturer;
    public string PlasticName => _plasticName;
    public string PlasticType => _plasticType;
    public string PlasticManufacturer => _plasticManufacturer;
    public string Color => _plasticColor;
    public double FiberDiameter => _fiberDiameter;
    public double PlasticDiameter => _plasticDiameter;
    public double ExtrusionMultiplierP => _extrusionMultiplierP;
    public int TemperaturePrint => _temperaturePrint;
    public bool EnablePreheat => _enablePreheat;
    public int TemperaturePreheat => _temperaturePreheat;
    public int BedTemperature => _bedTemperature;
    /// <summary>
    /// Several getters are virtual so a derived record can override a resolved value without
    /// touching the merge in the constructor.
    /// </summary>
    public virtual int ChamberTemperature => _chamberTemperature;
    public int TemperatureWait => _temperatureWait;
    public virtual double FirstLayersHeight => _firstLayersHeight;
    public virtual int TemperatureOnFLs => _temperatureOnFLs;
    public virtual int BedTemperatureOnFLs => _bedTemperatureOnFLs;
    public bool EnablePrintCooling => _enablePrintCooling;
    public virtual int RegularFanSpeed => _regularFanSpeed;
    public double FirstLayersFanHeight => _firstLayersFanHeight;
    public int FirstLayersFanSpeed => _firstLayersFanSpeed;
    public virtual double RetractionLengthOnTravel => _retractionLengthOnTravel;
    public double RetractionLengthOnToolChange => _retractionLengthOnToolChange;
    public int ExtrusionSpeedP => _extrusionSpeedP;
    public double ExtraLengthP => _extraLengthP;
    public double ExtraLengthPOnToolChange => _extraLengthPOnToolChange;
    public virtual int RetractionSpeed => _retractionSpeed;
    public int ExtrusionSpeedF => _extrusionSpeedF;
    public double ZHopF => _zHopF;
    public double ZHopFPauseAdhesion => _zHopFPauseAdhesion;
    public double FinishIroningDistance => _finishIroningDistance;
    public double LinearDensity => _linearDensity;
    public double CostPerSpool => _costPerSpool;
    public double FiberSpoolLength => _fiberSpoolLength;
    public virtual double PrimingLineHeight => _primingLineHeight;
    public double PlasticDensity => _plasticDensity;
    public double PlasticCostPerSpool => _plasticCostPerSpool;
    public double PlasticSpoolWeight => _plasticSpoolWeight;

    /// <summary>
    /// Parameterless constructor leaves every field at its type default; only derived classes can
    /// use it, and they are expected to override what they read.
    /// </summary>
    protected CompositeTotal()
    {
    }

    /// <summary>
    /// Each field takes the composite's own value when set and otherwise the default supplied by
    /// the matching reflection getter, so a null setting is filled rather than propagated. The
    /// composite, its Fiber and its Plastic must be non-null or construction throws.
    /// </summary>
    public CompositeTotal(Composite composite)
    {
        _name = composite.Name ?? new CompositeReflectionNameGetter().Invoke(composite);
        _fiberName = composite.Fiber.Name ?? new FiberReflectionNameGetter().Invoke(composite.Fiber);
        _fiberType = composite.Fiber.Type ?? new FiberReflectionTypeGetter().Invoke(composite.Fiber);
        _fiberManufacturer = composite.Fiber.Manufacturer ?? new FiberReflectionManufacturerGetter().Invoke(composite.Fiber);
        _plasticName = composite.Plastic.Name ?? new PlasticReflectionNameGetter().Invoke(composite.Plastic);
        _plasticType = composite.Plastic.Type ?? new PlasticReflectionTypeGetter().Invoke(composite.Plastic);
        _plasticManufacturer = composite.Plastic.Manufacturer ?? new PlasticReflectionManufacturerGetter().Invoke(composite.Plastic);
        // The plastic color becomes the record's Color property; the composite itself carries no
        // color.
        _plasticColor = composite.Plastic.Color ?? new PlasticReflectionColorGetter().Invoke(composite.Plastic);
        _fiberDiameter = composite.Fiber.Diameter ?? new FiberReflectionDiameterGetter().Invoke(composite.Fiber);
        _plasticDiameter = composite.Plastic.Diameter ?? new PlasticReflectionDiameterGetter().Invoke(composite.Plastic);
        // Plastic settings fill the members suffixed P and fiber settings those suffixed F, so
        // ExtrusionSpeedP and ExtrusionSpeedF come from different materials.
        _extrusionMultiplierP = composite.Plastic.ExtrusionMultiplier ?? new PlasticReflectionExtrusionMultiplierGetter().Invoke(composite.Plastic);
        _temperaturePrint = composite.Plastic.TemperaturePrint ?? new PlasticReflectionTemperaturePrintGetter().Invoke(composite.Plastic);
        _enablePreheat = composite.Plastic.EnablePreheat ?? new PlasticReflectionEnablePreheatGetter().Invoke(composite.Plastic);
        _temperaturePreheat = composite.Plastic.TemperaturePreheat ?? new PlasticReflectionTemperaturePreheatGetter().Invoke(composite.Plastic);
        _bedTemperature = composite.Plastic.BedTemperature ?? new PlasticReflectionBedTemperatureGetter().Invoke(composite.Plastic);
        _chamberTemperature = composite.Plastic.ChamberTemperature ?? new PlasticReflectionChamberTemperatureGetter().Invoke(composite.Plastic);
        _temperatureWait = composite.Plastic.TemperatureWait ?? new PlasticReflectionTemperatureWaitGetter().Invoke(composite.Plastic);
        _firstLayersHeight = composite.Plastic.FirstLayersHeight ?? new PlasticReflectionFirstLayersHeightGetter().Invoke(composite.Plastic);
        _temperatureOnFLs = composite.Plastic.TemperatureOnFLs ?? new PlasticReflectionTemperatureOnFLsGetter().Invoke(composite.Plastic);
        _bedTemperatureOnFLs = composite.Plastic.BedTemperatureOnFLs ?? new PlasticReflectionBedTemperatureOnFLsGetter().Invoke(composite.Plastic);
        _enablePrintCooling = composite.Plastic.EnablePrintCooling ?? new PlasticReflectionEnablePrintCoolingGetter().Invoke(composite.Plastic);
        _regularFanSpeed = composite.Plastic.RegularFanSpeed ?? new PlasticReflectionRegularFanSpeedGetter().Invoke(composite.Plastic);
        _firstLayersFanHeight = composite.Plastic.FirstLayersFanHeight ?? new PlasticReflectionFirstLayersFanHeightGetter().Invoke(composite.Plastic);
        _firstLayersFanSpeed = composite.Plastic.FirstLayersFanSpeed ?? new PlasticReflectionFirstLayersFanSpeedGetter().Invoke(composite.Plastic);
        _retractionLengthOnTravel = composite.Plastic.RetractionLengthOnTravel ?? new PlasticReflectionRetractionLengthOnTravelGetter().Invoke(composite.Plastic);
        _retractionLengthOnToolChange = composite.Plastic.RetractionLengthOnToolChange ?? new PlasticReflectionRetractionLengthOnToolChangeGetter().Invoke(composite.Plastic);
        _extrusionSpeedP = composite.Plastic.ExtrusionSpeed ?? new PlasticReflectionExtrusionSpeedGetter().Invoke(composite.Plastic);
        _extraLengthP = composite.Plastic.ExtraLength ?? new PlasticReflectionExtraLengthGetter().Invoke(composite.Plastic);
        _extraLengthPOnToolChange = composite.Plastic.ExtraLengthOnToolChange ?? new PlasticReflectionExtraLengthOnToolChangeGetter().Invoke(composite.Plastic);
        _retractionSpeed = composite.Plastic.RetractionSpeed ?? new PlasticReflectionRetractionSpeedGetter().Invoke(composite.Plastic);
        _extrusionSpeedF = composite.Fiber.ExtrusionSpeed ?? new FiberReflectionExtrusionSpeedGetter().Invoke(composite.Fiber);
        _zHopF = composite.Fiber.ZHop ?? new FiberReflectionZHopGetter().Invoke(composite.Fiber);
        _zHopFPauseAdhesion = composite.Fiber.ZHopPauseAdhesion ?? new FiberReflectionZHopPauseAdhesionGetter().Invoke(composite.Fiber);
        _finishIroningDistance = composite.Fiber.FinishIroningDistance ?? new FiberReflectionFinishIroningDistanceGetter().Invoke(composite.Fiber);
        _linearDensity = composite.Fiber.LinearDensity ?? new FiberReflectionLinearDensityGetter().Invoke(composite.Fiber);
        _costPerSpool = composite.Fiber.CostPerSpool ?? new FiberReflectionCostPerSpoolGetter().Invoke(composite.Fiber);
        _fiberSpoolLength = composite.Fiber.SpoolLength ?? new FiberReflectionSpoolLengthGetter().Invoke(composite.Fiber);
        _primingLineHeight = composite.Fiber.PrimingLineHeight ?? new FiberReflectionPrimingLineHeightGetter().Invoke(composite.Fiber);
        // Plastic density, cost and spool weight sit apart from fiber cost and spool length, so
        // both materials keep their own cost basis.
        _plasticDensity = composite.Plastic.Density ?? new PlasticReflectionDensityGetter().Invoke(composite.Plastic);
        _plasticCostPerSpool = composite.Plastic.CostPerSpool ?? new PlasticReflectionCostPerSpoolGetter().Invoke(composite.Plastic);
        _plasticSpoolWeight = composite.Plastic.SpoolWeight ?? new PlasticReflectionSpoolWeightGetter().Invoke(composite.Plastic);
    }
}
