using Aura2.Aura.Models.Enums;
using System;

namespace Aura2.Aura.Models.Limits;

/// <summary>
/// All the information about a plastic, including printing temperatures and
/// more advanced settings – such as extrusion multiplier, and etc.
/// </summary>
public class PlasticLimits
{
    #region behavioral options

    /// <summary>
    /// The edition record keeps separate thresholds for basic and advanced variables. Both are
    /// Industrial here, so neither group is unlocked by a lower edition through this default.
    /// </summary>
    private ValueInfo<Edition> edition = new(
        minimumEditionForEditingBasicVars: Enums.Edition.Industrial,
        minimumEditionForEditingAdvancedVars: Enums.Edition.Industrial);

    #endregion /behavioral options

    #region required for export

    /// <summary>
    /// Each ValueInfo bundles the current value with the lowest edition allowed to change it.
    /// Fields marked Industrial stay at their defaults in lower editions, while Essential fields
    /// can be edited there.
    /// </summary>
    private ValueInfo<string> name = new(
            minimumEditionPossible: Enums.Edition.Industrial,
            value: Aura2.Localization.Resources.New_Plastic);

    private ValueInfo<string> plasticType = new(
            minimumEditionPossible: Enums.Edition.Industrial,
            value: Aura2.Localization.Resources.type);

    /// <summary>
    /// Manufacturer and description start as empty strings rather than a localized placeholder, so
    /// any code reading them must accept an empty value.
    /// </summary>
    private ValueInfo<string> manufacturer = new(
        minimumEditionPossible: Enums.Edition.Industrial,
        value: "");

    private ValueInfo<string> color = new(
        minimumEditionPossible: Enums.Edition.Industrial,
        value: Localization.Resources.none);

    /// <summary>
    /// 1.75 mm is the default within a 1–4 mm range. With this diameter and the default density of
    /// 1.24 g/cm3, one metre of filament is about π × 0.0875² cm² × 100 cm ≈ 2.41 cm3, which is
    /// about 2.98 g.
    /// </summary>
    private ValueInfoLimit<double> filamentDiameter = new(
            minimumEditionPossible: Enums.Edition.Industrial,
            value: 1.75d,
            minimum: 1d,
            maximum: 4d);

    private ValueInfoLimit<double> extrusionMultiplierP = new(
            minimumEditionPossible: Enums.Edition.Essential,
            value: 100d,
            minimum: 1d,
            maximum: 4d);

    /// <summary>
    /// Print and first-layer nozzle temperatures share the 80–350 range. The first-layer default of
    /// 228 is set higher than the regular 210.
    /// </summary>
    private ValueInfoLimit<int> temperaturePrint = new(
            minimumEditionPossible: Enums.Edition.Essential,
            value: 210,
            minimum: 80,
            maximum: 350);

    private ValueInfoLimit<int> temperatureOnFLs = new(
            minimumEditionPossible: Enums.Edition.Essential,
            value: 228,
            minimum: 80,
            maximum: 350);

    /// <summary>
    /// The wait temperature has its own narrower 50–135 range, well below the print range, so it
    /// cannot be set to a printing temperature.
    /// </summary>
    private ValueInfoLimit<int> temperatureWait = new(
            minimumEditionPossible: Enums.Edition.Essential,
            value: 120,
            minimum: 50,
            maximum: 135);

    private ValueInfo<bool> enablePreheat = new(
            minimumEditionPossible: Enums.Edition.Essential,
            value: false);

    /// <summary>
    /// The preheat temperature is only meaningful when EnablePreheat is true. Its 80–135 range
    /// overlaps the wait range but starts higher.
    /// </summary>
    private ValueInfoLimit<int> temperaturePreheat = new(
            minimumEditionPossible: Enums.Edition.Essential,
            value: 112,
            minimum: 80,
            maximum: 135);

    /// <summary>
    /// The bed limits start at 0, which leaves room for a setting of 0 alongside real temperatures
    /// up to 130.
    /// </summary>
    private ValueInfoLimit<int> bedTemperature = new(
            minimumEditionPossible: Enums.Edition.Essential,
            value: 50,
            minimum: 0,
            maximum: 130);

    /// <summary>
    /// The chamber defaults to 0, at the bottom of its 0–120 range, for machines with no enclosure
    /// to heat.
    /// </summary>
    private ValueInfoLimit<int> chamberTemperature = new(
            minimumEditionPossible: Enums.Edition.Essential,
            value: 0,
            minimum: 0,
            maximum: 120);

    private ValueInfoLimit<int> bedTemperatureOnFLs = new(
            minimumEditionPossible: Enums.Edition.Essential,
            value: 50,
            minimum: 0,
            maximum: 130);

    /// <summary>
    /// The first-layer height defaults to 0.20 mm but allows 0 as its minimum.
    /// </summary>
    private ValueInfoLimit<double> firstLayersHeight = new(
            minimumEditionPossible: Enums.Edition.Essential,
            value: 0.20d,
            minimum: 0d,
            maximum: 5d);

    /// <summary>
    /// Retraction speed and extrusion speed both span 1–175 mm/s. Their minimum of 1 keeps a speed
    /// from being 0.
    /// </summary>
    private ValueInfoLimit<int> retractionSpeed = new(
            minimumEditionPossible: Enums.Edition.Essential,
            value: 35,
            minimum: 1,
            maximum: 175);

    /// <summary>
    /// The travel and tool-change retraction lengths share the 0–250 mm range. The tool-change
    /// default of 14.5 mm is much longer than the 2.5 mm travel default.
    /// </summary>
    private ValueInfoLimit<double> retractionLengthOnTravel = new(
            minimumEditionPossible: Enums.Edition.Essential,
            value: 2.5d,
            minimum: 0d,
            maximum: 250d);


    private ValueInfoLimit<double> retractionLengthOnToolChange = new(
            minimumEditionPossible: Enums.Edition.Essential,
            value: 14.5d,
            minimum: 0d,
            maximum: 250d);

    /// <summary>
    /// The no-crossing and crossing thresholds are separate distances. The default for travel that
    /// crosses perimeters is 26.5 mm, against 3 mm for travel that does not.
    /// </summary>
    private ValueInfoLimit<double> retractMinimumTravelNoCrossing = new(
            minimumEditionPossible: Enums.Edition.Essential,
            value: 3d,
            minimum: 0d,
            maximum: 250d);

    private ValueInfoLimit<double> retractMinimumTravelOnCrossing = new(
            minimumEditionPossible: Enums.Edition.Essential,
            value: 26.5d,
            minimum: 0d,
            maximum: 250d);

    /// <summary>
    /// Coasting defaults to 0. Wiping defaults to 15 mm, and both are capped at 25 mm.
    /// </summary>
    private ValueInfoLimit<double> coastAtEndLength = new(
        minimumEditionPossible: Enums.Edition.Essential,
        value: 0d,
        minimum: 0d,
        maximum: 25d);

    private ValueInfoLimit<double> wipeNozzleLength = new(
        minimumEditionPossible: Enums.Edition.Essential,
        value: 15d,
        minimum: 0d,
        maximum: 25d);

    private ValueInfoLimit<int> extrusionSpeedP = new(
            minimumEditionPossible: Enums.Edition.Essential,
            value: 30,
            minimum: 1,
            maximum: 175);

    /// <summary>
    /// The extra extrusion lengths default to 0 and cannot go above 15 mm.
    /// </summary>
    private ValueInfoLimit<double> extraLengthP = new(
            minimumEditionPossible: Enums.Edition.Essential,
            value: 0d,
            minimum: 0d,
            maximum: 15d);

    private ValueInfoLimit<double> extraLengthPOnToolChange = new(
            minimumEditionPossible: Enums.Edition.Essential,
            value: 0d,
            minimum: 0d,
            maximum: 15d);

    /// <summary>
    /// The default Z hop is 0.25 mm. A value of 0 is allowed.
    /// </summary>
    private ValueInfoLimit<double> zHopP = new(
            minimumEditionPossible: Enums.Edition.Essential,
            value: 0.25d,
            minimum: 0d,
            maximum: 10d);

    /// <summary>
    /// The cooling fields below are all Industrial-only. This includes the fan speeds, which are
    /// bounded 0–100.
    /// </summary>
    private ValueInfo<bool> enablePrintCooling = new(
            minimumEditionPossible: Enums.Edition.Industrial,
            value: true);

    private ValueInfoLimit<double> firstLayersFanHeight = new(
            minimumEditionPossible: Enums.Edition.Industrial,
            value: 0.5d,
            minimum: 0d,
            maximum: 5d);

    /// <summary>
    /// The first-layer fan speed of 11 applies up to FirstLayersFanHeight, which defaults to 0.5
    /// mm. Regular and maximum speeds both default to 45.
    /// </summary>
    private ValueInfoLimit<int> firstLayersFanSpeed = new(
            minimumEditionPossible: Enums.Edition.Industrial,
            value: 11,
            minimum: 0,
            maximum: 100);

    private ValueInfoLimit<int> regularFanSpeed = new(
            minimumEditionPossible: Enums.Edition.Industrial,
            value: 45,
            minimum: 0,
            maximum: 100);

    private ValueInfoLimit<int> maximumFanSpeed = new(
            minimumEditionPossible: Enums.Edition.Industrial,
            value: 45,
            minimum: 0,
            maximum: 100);

    private ValueInfo<bool> enableSlowDownAtShortPrintTimeLayer = new(
            minimumEditionPossible: Enums.Edition.Industrial,
            value: false);

    /// <summary>
    /// The layer time must be between 10 and 400. Layers printed faster than this receive maximum
    /// cooling.
    /// </summary>
    private ValueInfoLimit<int> layerTimeForMaxCooling = new(
            minimumEditionPossible: Enums.Edition.Industrial,
            value: 50,
            minimum: 10,
            maximum: 400);

    /// <summary>
    /// The minimum slowed-down print speed is at least 1, so slowing down a short layer can never
    /// bring the speed to zero.
    /// </summary>
    private ValueInfoLimit<double> minPrintSpeedForSlowDownAtShortPrintTimeLayer = new(
            minimumEditionPossible: Enums.Edition.Industrial,
            value: 1d,
            minimum: 1d,
            maximum: 175d);

    /// <summary>
    /// The density converts extruded volume to mass for weight and cost figures. At 1.24 g/cm3, the
    /// 2.41 cm3 in one metre of 1.75 mm filament weighs about 2.98 g.
    /// </summary>
    private ValueInfoLimit<double> density = new(
            minimumEditionPossible: Enums.Edition.Industrial,
            value: 1.24d,
            minimum: 0.8d,
            maximum: 24d);

    /// <summary>
    /// Cost is per whole spool, not per gram. The defaults of 30 per 1000 g spool give 0.03 per
    /// gram, which is roughly 0.09 per metre of 1.75 mm filament at 1.24 g/cm3.
    /// </summary>
    private ValueInfoLimit<double> costPerSpool = new(
        minimumEditionPossible: Enums.Edition.Industrial,
        value: 30d,
        minimum: 0d,
        maximum: 2500d);

    /// <summary>
    /// The spool weight has a minimum of 1 rather than 0. Cost per spool divided by this weight
    /// therefore never divides by zero while the value stays in range.
    /// </summary>
    private ValueInfoLimit<double> spoolWeight = new(
        minimumEditionPossible: Enums.Edition.Industrial,
        value: 1000d,
        minimum: 1d,
        maximum: 5000d);

    private ValueInfo<string> description = new(
        minimumEditionPossible: Enums.Edition.Industrial,
        value: "");

    /// <summary>
    /// The version is an integer between 0 and 350 and starts at 0 for a new plastic.
    /// </summary>
    private ValueInfoLimit<int> version = new(
        minimumEditionPossible: Enums.Edition.Industrial,
        value: 0,
        minimum: 0,
        maximum: 350);
    #endregion /required for export

    #region properties

    #region behavioral options

    /// <summary>
    /// The <see cref="Models.Enums.Edition"/> this export was performed in.
    /// </summary>
    public ValueInfo<Edition> Edition
    {
        // The getter returns the live ValueInfo object, so changes made through it alter this
        // plastic directly.
        get => edition;
        // The setter replaces the whole object, including its edition threshold, not just the
        // value.
        set => edition = value;
    }

    #endregion /behavioral options

    #region required for export

    /// <summary>
    /// The name of this plastic, may include any and all variants of indexing
    /// structure.
    /// </summary>
    public ValueInfo<string> Name
    {
        get => name;
        set => name = value;
    }

    /// <summary>
    /// The type of this plastic
    /// </summary>
    public ValueInfo<string> PlasticType
    {
        get => plasticType;
        set => plasticType = value;
    }

    /// <summary>
    /// The manufacturer of this plastic.
    /// </summary>
    public ValueInfo<string> Manufacturer
    {
        get => manufacturer;
        set => manufacturer = value;
    }

    /// <summary>
    /// The color of this plastic.
    /// </summary>
    public ValueInfo<string> Color
    {
        get => color;
        set => color = value;
    }

    /// <summary>
    /// The diameter of the filament in mm.
    /// </summary>
    public ValueInfoLimit<double> FilamentDiameter
    {
        // Assigning a new instance replaces the minimum and maximum set in the field initializer
        // along with the value.
        get => filamentDiameter;
        set => filamentDiameter = value;
    }

    /// <summary>
    /// A multiplier applied to the amount of filament that is extruded.
    /// </summary>
    public ValueInfoLimit<double> ExtrusionMultiplierP
    {
        get => extrusionMultiplierP;
        set => extrusionMultiplierP = value;
    }

    /// <summary>
    /// The temperature in °C that the nozzle heater will heat to when the
    /// printing temperature is wanted.
    /// </summary>
    public ValueInfoLimit<int> TemperaturePrint
    {
        get => temperaturePrint;
        set => temperaturePrint = value;
    }

    /// <summary>
    /// The temperature in °C that the nozzle heater will heat to when
    /// preparing to print the first layers.
    /// </summary>
    public ValueInfoLimit<int> TemperatureOnFLs
    {
        get => temperatureOnFLs;
        set => temperatureOnFLs = value;
    }

    /// <summary>
    /// The temperature in °C that the nozzle heater will hold while waiting.
    /// </summary>
    public ValueInfoLimit<int> TemperatureWait
    {
        get => temperatureWait;
        set => temperatureWait = value;
    }

    /// <summary>
    /// Whether to preheat the nozzle heater to
    /// <see cref="TemperaturePreheat"/>.
    /// </summary>
    public ValueInfo<bool> EnablePreheat
    {
        get => enablePreheat;
        set => enablePreheat = value;
    }

    /// <summary>
    /// The temperature in °C that the nozzle heater will preheat the nozzle to.
    /// </summary>
    public ValueInfoLimit<int> TemperaturePreheat
    {
        get => temperaturePreheat;
        set => temperaturePreheat = value;
    }

    /// <summary>
    /// The temperature in °C that the heatbed heater
    /// will heat to when printing.
    /// </summary>
    public ValueInfoLimit<int> BedTemperature
    {
        get => bedTemperature;
        set => bedTemperature = value;
    }

    /// <summary>
    /// The temperature in °C that the printing area enclosure
    /// will be heated to should the printing machine have one.
    /// </summary>
    public ValueInfoLimit<int> ChamberTemperature
    {
        get => chamberTemperature;
        set => chamberTemperature = value;
    }

    /// <summary>
    /// The temperature in °C that the heatbed heater will heat to when
    /// preparing to print the first layers.
    /// </summary>
    public ValueInfoLimit<int> BedTemperatureOnFLs
    {
        get => bedTemperatureOnFLs;
        set => bedTemperatureOnFLs = value;
    }

    /// <summary>
    /// The height of the first layers in mm.
    /// </summary>
    public ValueInfoLimit<double> FirstLayersHeight
    {
        get => firstLayersHeight;
        set => firstLayersHeight = value;
    }

    /// <summary>
    /// The speed of the filament retraction in mm/s.
    /// </summary>
    public ValueInfoLimit<int> RetractionSpeed
    {
        get => retractionSpeed;
        set => retractionSpeed = value;
    }

    /// <summary>
    /// The amount to retract in mm on travel moves.
    /// </summary>
    public ValueInfoLimit<double> RetractionLengthOnTravel
    {
        get => retractionLengthOnTravel;
        set => retractionLengthOnTravel = value;
    }

    /// <summary>
    /// The amount to retract in mm on tool changes.
    /// </summary>
    public ValueInfoLimit<double> RetractionLengthOnToolChange
    {
        get => retractionLengthOnToolChange;
        set => retractionLengthOnToolChange = value;
    }

    /// <summary>
    /// The minimum travel distance in mm that requires a travel retraction
    /// when the travel doesn't cross perimeters.
    /// </summary>
    public ValueInfoLimit<double> RetractMinimumTravelNoCrossing
    {
        get => retractMinimumTravelNoCrossing;
        set => retractMinimumTravelNoCrossing = value;
    }

    /// <summary>
    /// The minimum travel distance in mm that requires a travel retraction
    /// when the travel crosses perimeters.
    /// </summary>
    public ValueInfoLimit<double> RetractMinimumTravelOnCrossing
    {
        get => retractMinimumTravelOnCrossing;
        set => retractMinimumTravelOnCrossing = value;
    }

    /// <summary>
    /// The coasting length in mm at the end of an extrusion.
    /// </summary>
    public ValueInfoLimit<double> CoastAtEndLength
    {
        get => coastAtEndLength;
        set => coastAtEndLength = value;
    }

    /// <summary>
    /// The length in mm to wipe the nozzle.
    /// </summary>
    public ValueInfoLimit<double> WipeNozzleLength
    {
        get => wipeNozzleLength;
        set => wipeNozzleLength = value;
    }

    /// <summary>
    /// The speed of filament extrusion in mm/s.
    /// </summary>
    public ValueInfoLimit<int> ExtrusionSpeedP
    {
        get => extrusionSpeedP;
        set => extrusionSpeedP = value;
    }

    /// <summary>
    /// The extra amount of filament in mm to extrude.
    /// </summary>
    public ValueInfoLimit<double> ExtraLengthP
    {
        get => extraLengthP;
        set => extraLengthP = value;
    }

    /// <summary>
    /// The extra amount of filament in mm to extrude on tool changes.
    /// </summary>
    public ValueInfoLimit<double> ExtraLengthPOnToolChange
    {
        get => extraLengthPOnToolChange;
        set => extraLengthPOnToolChange = value;
    }

    /// <summary>
    /// The height in mm the Z axis is lifted on retraction.
    /// </summary>
    public ValueInfoLimit<double> ZHopP
    {
        get => zHopP;
        set => zHopP = value;
    }

    /// <summary>
    /// Whether the fan should cool the print.
    /// </summary>
    public ValueInfo<bool> EnablePrintCooling
    {
        get => enablePrintCooling;
        set => enablePrintCooling = value;
    }

    /// <summary>
    /// The height in mm up to which the first layers fan speed applies.
    /// </summary>
    public ValueInfoLimit<double> FirstLayersFanHeight
    {
        get => firstLayersFanHeight;
        set => firstLayersFanHeight = value;
    }

    /// <summary>
    /// The speed of the fan while printing the first layers.
    /// </summary>
    public ValueInfoLimit<int> FirstLayersFanSpeed
    {
        get => firstLayersFanSpeed;
        set => firstLayersFanSpeed = value;
    }

    /// <summary>
    /// The regular speed of the fan.
    /// </summary>
    public ValueInfoLimit<int> RegularFanSpeed
    {
        get => regularFanSpeed;
        set => regularFanSpeed = value;
    }

    /// <summary>
    /// The maximum speed of the fan.
    /// </summary>
    public ValueInfoLimit<int> MaximumFanSpeed
    {
        get => maximumFanSpeed;
        set => maximumFanSpeed = value;
    }

    /// <summary>
    /// Whether to slow down printing on layers with a short print time.
    /// </summary>
    public ValueInfo<bool> EnableSlowDownAtShortPrintTimeLayer
    {
        get => enableSlowDownAtShortPrintTimeLayer;
        set => enableSlowDownAtShortPrintTimeLayer = value;
    }

    /// <summary>
    /// The layer time below which the maximum cooling is used.
    /// </summary>
    public ValueInfoLimit<int> LayerTimeForMaxCooling
    {
        get => layerTimeForMaxCooling;
        set => layerTimeForMaxCooling = value;
    }

    /// <summary>
    /// The minimum print speed when slowing down on layers with a short
    /// print time.
    /// </summary>
    public ValueInfoLimit<double> MinPrintSpeedForSlowDownAtShortPrintTimeLayer
    {
        get => minPrintSpeedForSlowDownAtShortPrintTimeLayer;
        set => minPrintSpeedForSlowDownAtShortPrintTimeLayer = value;
    }

    /// <summary>
    /// The density in g/cm3.
    /// </summary>
    public ValueInfoLimit<double> Density
    {
        get => density;
        set => density = value;
    }

    /// <summary>
    /// The cost of the plastic per spool.
    /// </summary>
    public ValueInfoLimit<double> CostPerSpool
    {
        get => costPerSpool;
        set => costPerSpool = value;
    }

    /// <summary>
    /// The weight of the spool in g.
    /// </summary>
    public ValueInfoLimit<double> SpoolWeight
    {
        get => spoolWeight;
        set => spoolWeight = value;
    }

    /// <summary>
    /// A short note or description of the plastic.
    /// </summary>
    public ValueInfo<string> Description
    {
        get => description;
        set => description = value;
    }

    /// <summary>
    /// The version of the plastic.
    /// </summary>
    public ValueInfoLimit<int> Version
    {
        get => version;
        set => version = value;
    }

    #endregion /required for export
    #endregion /properties

    #region the names Plastic.Create reads them by

    /// <summary>
    /// The limits a new plastic (Plastic.Create) starts from.
    /// </summary>
    public static PlasticLimits GetLimits() => new PlasticLimits();

    /// <summary>
    /// No default: a new plastic leaves it unset, so the extruder's value applies (as the
    /// settings-side PlasticLimits of Aura.Models holds it).
    /// </summary>
    public ValueInfoLimit<double?> RetractBeforeWipePercentLimits { get; set; } = new(Enums.Edition.Experimental, null, 0, 100d);

    public ValueInfo<string> NameLimits => Name;
    public ValueInfo<string> PlasticTypeLimits => PlasticType;
    public ValueInfo<string> ManufacturerLimits => Manufacturer;
    public ValueInfo<string> ColorLimits => Color;
    public ValueInfoLimit<double> FilamentDiameterLimits => FilamentDiameter;
    public ValueInfoLimit<double> ExtrusionMultiplierPLimits => ExtrusionMultiplierP;
    public ValueInfoLimit<int> TemperaturePrintLimits => TemperaturePrint;
    public ValueInfoLimit<int> TemperatureOnFLsLimits => TemperatureOnFLs;
    public ValueInfoLimit<int> TemperatureWaitLimits => TemperatureWait;
    public ValueInfo<bool> EnablePreheatLimits => EnablePreheat;
    public ValueInfoLimit<int> TemperaturePreheatLimits => TemperaturePreheat;
    public ValueInfoLimit<int> BedTemperatureLimits => BedTemperature;
    public ValueInfoLimit<int> ChamberTemperatureLimits => ChamberTemperature;
    public ValueInfoLimit<int> BedTemperatureOnFLsLimits => BedTemperatureOnFLs;
    public ValueInfoLimit<double> FirstLayersHeightLimits => FirstLayersHeight;
    public ValueInfoLimit<int> RetractionSpeedLimits => RetractionSpeed;
    public ValueInfoLimit<double> RetractionLengthOnTravelLimits => RetractionLengthOnTravel;
    public ValueInfoLimit<double> RetractionLengthOnToolChangeLimits => RetractionLengthOnToolChange;
    public ValueInfoLimit<double> RetractMinimumTravelNoCrossingLimits => RetractMinimumTravelNoCrossing;
    public ValueInfoLimit<double> RetractMinimumTravelOnCrossingLimits => RetractMinimumTravelOnCrossing;
    public ValueInfoLimit<double> CoastAtEndLengthLimits => CoastAtEndLength;
    public ValueInfoLimit<double> WipeNozzleLengthLimits => WipeNozzleLength;
    public ValueInfoLimit<int> ExtrusionSpeedPLimits => ExtrusionSpeedP;
    public ValueInfoLimit<double> ExtraLengthPLimits => ExtraLengthP;
    public ValueInfoLimit<double> ExtraLengthPOnToolChangeLimits => ExtraLengthPOnToolChange;
    public ValueInfoLimit<double> ZHopPLimits => ZHopP;
    public ValueInfo<bool> EnablePrintCoolingLimits => EnablePrintCooling;
    public ValueInfoLimit<double> FirstLayersFanHeightLimits => FirstLayersFanHeight;
    public ValueInfoLimit<int> FirstLayersFanSpeedLimits => FirstLayersFanSpeed;
    public ValueInfoLimit<int> RegularFanSpeedLimits => RegularFanSpeed;
    public ValueInfoLimit<int> MaximumFanSpeedLimits => MaximumFanSpeed;
    public ValueInfo<bool> EnableSlowDownAtShortPrintTimeLayerLimits => EnableSlowDownAtShortPrintTimeLayer;
    public ValueInfoLimit<int> LayerTimeForMaxCoolingLimits => LayerTimeForMaxCooling;
    public ValueInfoLimit<double> MinPrintSpeedForSlowDownAtShortPrintTimeLayerLimits => MinPrintSpeedForSlowDownAtShortPrintTimeLayer;
    public ValueInfoLimit<double> DensityLimits => Density;
    public ValueInfoLimit<double> CostPerSpoolLimits => CostPerSpool;
    public ValueInfoLimit<double> SpoolWeightLimits => SpoolWeight;
    public ValueInfo<string> DescriptionLimits => Description;
    public ValueInfoLimit<int> VersionLimits => Version;
    public ValueInfoLimit<double> ZhopPLimits => ZHopP;

    #endregion
}
