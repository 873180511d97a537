/*
 * Freezes a Composite's fiber, plastic, temperature, cooling, retraction and cost settings into an
 * immutable object. The public constructor reads each setting from the composite once. The eight
 * text settings fall back to a per-field reflection getter when null, and the numeric and flag
 * settings are copied unchanged. The properties only return the stored fields, so later edits to
 * the source composite are not seen. A subclass built through the protected constructor starts
 * with null texts and zero values, and it can replace the virtual properties.
 */
using System;
using System.Drawing;

namespace Aura2.Aura.Models.Entities.Total;

public class CompositeTotal
{
    /// <summary>
    /// These readonly fields are assigned only in the public constructor, which fixes every value
    /// when the object is created.
    /// </summary>
    private readonly string _name;
    private readonly string _fiberName;
    private readonly string _fiberType;
    private readonly string _fiberManufacturer;
    private readonly string _plasticName;
    private readonly string _plasticType;
    private readonly string _plasticManufacturer;
    private readonly string _plasticColor;
    /// <summary>
    /// Numeric fields get no unit or range checks here. Whatever the composite holds, including
    /// zero or negative numbers, is stored as it is.
    /// </summary>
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
    /// <summary>
    /// Color exposes the plastic colour field. The constructor fills that field from the
    /// composite's own Color property.
    /// </summary>
    public string Color => _plasticColor;
    public double FiberDiameter => _fiberDiameter;
    public double PlasticDiameter => _plasticDiameter;
    public double ExtrusionMultiplierP => _extrusionMultiplierP;
    public int TemperaturePrint => _temperaturePrint;
    public bool EnablePreheat => _enablePreheat;
    public int TemperaturePreheat => _temperaturePreheat;
    public int BedTemperature => _bedTemperature;
    /// <summary>
    /// Eight properties are virtual: ChamberTemperature, FirstLayersHeight, TemperatureOnFLs,
    /// BedTemperatureOnFLs, RegularFanSpeed, RetractionLengthOnTravel, RetractionSpeed and
    /// PrimingLineHeight. A subclass can override these, while the rest always return their stored
    /// field.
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
    /// Leaves every field at its default (null strings, zero numbers, false flags) and runs no
    /// fallback getters. Non-virtual properties of an object built this way stay at those defaults.
    /// </summary>
    protected CompositeTotal()
    {
    }

    /// <summary>
    /// Each field takes the composite's own value when set and otherwise the default supplied by
    /// the matching reflection getter, so a null text setting is filled rather than propagated. The
    /// composite must be non-null or construction throws.
    /// </summary>
    public CompositeTotal(Composite composite)
    {
        // The ?? operator evaluates its right side only when the left is null, so a getter is
        // created and invoked only for a missing value. A fresh getter instance is made for each
        // field and is not kept. If the getter itself returns null, the field stays null.
        _name = composite.Name ?? new CompositeReflectionNameGetter().Invoke(composite);
        _fiberName = composite.FiberName ?? new FiberReflectionNameGetter().Invoke(composite);
        _fiberType = composite.FiberType ?? new FiberReflectionTypeGetter().Invoke(composite);
        _fiberManufacturer = composite.FiberManufacturer ?? new FiberReflectionManufacturerGetter().Invoke(composite);
        _plasticName = composite.PlasticName ?? new PlasticReflectionNameGetter().Invoke(composite);
        _plasticType = composite.PlasticType ?? new PlasticReflectionTypeGetter().Invoke(composite);
        _plasticManufacturer = composite.PlasticManufacturer ?? new PlasticReflectionManufacturerGetter().Invoke(composite);
        _plasticColor = composite.Color ?? new PlasticReflectionColorGetter().Invoke(composite);
        // From here on, values are copied with no fallback, so a zero in the composite stays zero
        // in the total.
        _fiberDiameter = composite.FiberDiameter;
        _plasticDiameter = composite.PlasticDiameter;
        _extrusionMultiplierP = composite.ExtrusionMultiplierP;
        _temperaturePrint = composite.TemperaturePrint;
        _enablePreheat = composite.EnablePreheat;
        _temperaturePreheat = composite.TemperaturePreheat;
        _bedTemperature = composite.BedTemperature;
        _chamberTemperature = composite.ChamberTemperature;
        _temperatureWait = composite.TemperatureWait;
        _firstLayersHeight = composite.FirstLayersHeight;
        _temperatureOnFLs = composite.TemperatureOnFLs;
        _bedTemperatureOnFLs = composite.BedTemperatureOnFLs;
        _enablePrintCooling = composite.EnablePrintCooling;
        _regularFanSpeed = composite.RegularFanSpeed;
        _firstLayersFanHeight = composite.FirstLayersFanHeight;
        _firstLayersFanSpeed = composite.FirstLayersFanSpeed;
        _retractionLengthOnTravel = composite.RetractionLengthOnTravel;
        _retractionLengthOnToolChange = composite.RetractionLengthOnToolChange;
        _extrusionSpeedP = composite.ExtrusionSpeedP;
        _extraLengthP = composite.ExtraLengthP;
        _extraLengthPOnToolChange = composite.ExtraLengthPOnToolChange;
        _retractionSpeed = composite.RetractionSpeed;
        _extrusionSpeedF = composite.ExtrusionSpeedF;
        _zHopF = composite.ZHopF;
        _zHopFPauseAdhesion = composite.ZHopFPauseAdhesion;
        _finishIroningDistance = composite.FinishIroningDistance;
        _linearDensity = composite.LinearDensity;
        _costPerSpool = composite.CostPerSpool;
        _fiberSpoolLength = composite.FiberSpoolLength;
        _primingLineHeight = composite.PrimingLineHeight;
        _plasticDensity = composite.PlasticDensity;
        _plasticCostPerSpool = composite.PlasticCostPerSpool;
        _plasticSpoolWeight = composite.PlasticSpoolWeight;
    }
}
