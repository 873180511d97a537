/*
 * Builds temporary plastic settings from a plastic DTO. Identity fields are copied directly, and
 * each material, print, retraction, cooling and cost setting is wrapped in a settings value. Most
 * values are passed together with their matching Over field from the DTO. Numeric values also get
 * an upper limit, a lower limit and a default through ValueMaxMin. Version, the approval flag and
 * RetractBeforeWipePercent carry no Over field.
 */
using Aura.Models.DTO.Settings;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.ValueGeneric;

namespace Aura.Model.Compat;

public class PlasticMapper : PlasticSettings
{
    /// <summary>
    /// isTemp is set to true on the base for every plastic built this way.
    /// </summary>
    public PlasticMapper(PlasticDTO dto)
        : base(isTemp: true)
    {
        GUID = dto.Id;
        // Edition is converted by an explicit cast, so the DTO's value becomes the EditionPackage
        // member with the same underlying number.
        EditionPackage = (Aura2.LM.Enums.EditionPackage)dto.Edition; 
        IsBelmetoApproved = new ValueSimple<bool>(dto.IsBelmetoApproved);
        // Version has a lower limit of 0 and a default of 1.
        Version = new ValueMaxMin<int>(dto.Version, minValue: 0, maxValue: 214748364, defaultValue: 1);

        //Plastic
        Name = new ValueSimple<string>(dto.Name, dto.NameOver);
        PlasticType = new ValueSimple<string>(dto.PlasticType, dto.PlasticTypeOver);
        Manufacturer = new ValueSimple<string>(dto.Manufacturer, dto.ManufacturerOver);
        Color = new ValueSimple<string>(dto.Color, dto.ColorOver);

        // As in the calls that name their limits, the third argument is the upper limit (10 here)
        // and the fourth is the lower limit (0.1), with default 1.75.
        FilamentDiameter = new ValueMaxMin<double>(dto.FilamentDiameter, dto.FilamentDiameterOver, 10, 0.1, defaultValue: 1.75);


        //Print
        MaxVolumetricSpeed = new ValueMaxMin<double>(dto.MaxVolumetricSpeed, dto.MaxVolumetricSpeedOver, 200, 0.5, defaultValue: 25);
        ExtrusionMultiplierP = new ValueMaxMin<double>(dto.ExtrusionMultiplierP, dto.ExtrusionMultiplierPOver, 10, 0.1, defaultValue: 1);
        TemperaturePrint = new ValueMaxMin<int>(dto.TemperaturePrint, dto.TemperaturePrintOver, 500, 50, defaultValue: 200);
        // When the default is also passed positionally it is the fifth argument, so
        // TemperatureOnFLs allows 50 to 500 and defaults to 210.
        TemperatureOnFLs = new ValueMaxMin<int>(dto.TemperatureOnFLs, dto.TemperatureOnFLsOver, 500, 50, 210);
        TemperatureWait = new ValueMaxMin<int>(dto.TemperatureWait, dto.TemperatureWaitOver, 500, 20, 150);
        EnablePreheat = new ValueSimple<bool>(dto.EnablePreheat, dto.EnablePreheatOver);
        TemperaturePreheat = new ValueMaxMin<int>(dto.TemperaturePreheat, dto.TemperaturePreheatOver, 500, 20, 180);

        //Advance
        BedTemperature = new ValueMaxMin<int>(dto.BedTemperature, dto.BedTemperatureOver, 500, 20, 40);
        BedTemperatureOnFLs = new ValueMaxMin<int>(dto.BedTemperatureOnFLs, dto.BedTemperatureOnFLsOver, 500, 20, 40);
        ChamberTemperature = new ValueMaxMin<int>(dto.ChamberTemperature, dto.ChamberTemperatureOver, 500, 0, 25);
        FirstLayersHeight = new ValueMaxMin<double>(dto.FirstLayersHeight, dto.FirstLayersHeightOver, 10000, 0.0, 0.5);
        // Stored as a nullable double with no Over field or limits, so a null from the DTO is
        // passed on as it is rather than being replaced by a default here.
        RetractBeforeWipePercent = new ValueSimple<double?>(dto.RetractBeforeWipePercent);  
        RetractionSpeed = new ValueMaxMin<int>(dto.RetractionSpeed, dto.RetractionSpeedOver, 1000, 1, 10);
        RetractionLengthOnTravel = new ValueMaxMin<double>(dto.RetractionLengthOnTravel, dto.RetractionLengthOnTravelOver, 1000, minValue: 0, defaultValue: 4.5);
        RetractionLengthOnToolChange = new ValueMaxMin<double>(dto.RetractionLengthOnToolChange, dto.RetractionLengthOnToolChangeOver, 1000, minValue: 0, defaultValue: 15);
        RetractMinimumTravelNoCrossing = new ValueMaxMin<double>(dto.RetractMinimumTravelNoCrossing, dto.RetractMinimumTravelNoCrossingOver, 1000, minValue: 0, defaultValue: 20);
        RetractMinimumTravelOnCrossing = new ValueMaxMin<double>(dto.RetractMinimumTravelOnCrossing, dto.RetractMinimumTravelOnCrossingOver, 1000, minValue: 0, defaultValue: 3);
        CoastAtEndLength = new ValueMaxMin<double>(dto.CoastAtEndLength, dto.CoastAtEndLengthOver, 1000, minValue: 0, defaultValue: 0.2);
        WipeNozzleLength = new ValueMaxMin<double>(dto.WipeNozzleLength, dto.WipeNozzleLengthOver, 20, minValue: 0, defaultValue: 4);
        ExtrusionSpeedP = new ValueMaxMin<int>(dto.ExtrusionSpeedP, dto.ExtrusionSpeedPOver, maxValue: 1000, minValue: 1, defaultValue: 6);
        // Extra lengths may be negative, from -1000 to 1000, unlike the retraction lengths above,
        // which start at 0.
        ExtraLengthP = new ValueMaxMin<double>(dto.ExtraLengthP, dto.ExtraLengthPOver, maxValue: 1000, minValue: -1000, defaultValue: 0);
        ExtraLengthPOnToolChange = new ValueMaxMin<double>(dto.ExtraLengthPOnToolChange, dto.ExtraLengthPOnToolChangeOver, maxValue: 1000, minValue: -1000, defaultValue: 0);
        ZhopP = new ValueMaxMin<double>(dto.ZHopP, dto.ZHopPOver, maxValue: 100, minValue: 0, defaultValue: 0.5);

        //Cooling
        EnablePrintCooling = new ValueSimple<bool>(dto.EnablePrintCooling, dto.EnablePrintCoolingOver);
        // Fan speeds are limited to 0 to 100, while the fan height and layer time settings allow
        // up to 1000000.
        FirstLayersFanHeight = new ValueMaxMin<double>(dto.FirstLayersFanHeight, dto.FirstLayersFanHeightOver, maxValue: 1000000, minValue: 0.0, defaultValue: 0.5);
        FirstLayersFanSpeed = new ValueMaxMin<int>(dto.FirstLayersFanSpeed, dto.FirstLayersFanSpeedOver, maxValue: 100, minValue: 0, defaultValue: 25);
        RegularFanSpeed = new ValueMaxMin<int>(dto.RegularFanSpeed, dto.RegularFanSpeedOver, maxValue: 100, minValue: 0, defaultValue: 50);
        MaximumFanSpeed = new ValueMaxMin<int>(dto.MaximumFanSpeed, dto.MaximumFanSpeedOver, maxValue: 100, minValue: 0, defaultValue: 100);
        LayerTimeForMaxCooling = new ValueMaxMin<int>(dto.LayerTimeForMaxCooling, dto.LayerTimeForMaxCoolingOver, maxValue: 1000000, minValue: 0, defaultValue: 50);
        EnableSlowDownAtShortPrintTimeLayer = new ValueSimple<bool>(dto.EnableSlowDownAtShortPrintTimeLayer, dto.EnableSlowDownAtShortPrintTimeLayerOver);
        MinPrintSpeedForSlowDownAtShortPrintTimeLayer = new ValueMaxMin<double>(dto.MinPrintSpeedForSlowDownAtShortPrintTimeLayer, dto.MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver, maxValue: 1000, minValue: 0, defaultValue: 10);

        //Others
        Density = new ValueMaxMin<double>(dto.Density, dto.DensityOver, maxValue: 10, minValue: 0.1, defaultValue: 1.23);
        CostPerSpool = new ValueMaxMin<double>(dto.CostPerSpool, dto.CostPerSpoolOver, maxValue: 10000000, minValue: 0, defaultValue: 20);
        SpoolWeight = new ValueMaxMin<double>(dto.SpoolWeight, dto.SpoolWeightOver, maxValue: 20000, minValue: 1, defaultValue: 1000);
        // Description is free text with its Over field and no limits.
        Description = new ValueSimple<string>(dto.Description, dto.DescriptionOver);
    }
}
