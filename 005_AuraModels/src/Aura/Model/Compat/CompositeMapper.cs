/*
 * Builds a CompositeSettings object from a CompositeDTO by copying its id and edition and wrapping
 * each remaining DTO field in a settings value holder. Most fields pass the DTO value together
 * with its paired ...Over field into ValueSimple or ValueMaxMin. Numeric fields also carry a
 * minimum, a maximum and a default. All the work happens in the constructor, after the base
 * constructor has run with true, so the object is fully mapped as soon as it is created.
 */
using System;
using Aura.Models.DTO.Settings;
using Aura2.Aura.Models.Entities;
using Aura2.Aura.Models.Entities.Total;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.ValueGeneric;

namespace Aura.Model.Compat
{
    /// <summary>
    /// Derives from CompositeSettings, so a mapped DTO can be used wherever composite settings are
    /// expected without a separate conversion call.
    /// </summary>
    public class CompositeMapper : CompositeSettings
    {
        public CompositeMapper(CompositeDTO dto) :
            base(true)
        {
            GUID = dto.Id;
            // An explicit enum cast does no range check, so an edition number with no named
            // EditionPackage member is kept as is rather than rejected.
            EditionPackage = (Aura2.LM.Enums.EditionPackage)dto.Edition;
            // IsBelmetoApproved and Version take only the DTO value, with no ...Over pair, unlike
            // the material and process fields below.
            IsBelmetoApproved = new ValueSimple<bool>(dto.IsBelmetoApproved);

            // Version is bounded from 0 to 214748364 and has a default of 1.
            Version = new ValueMaxMin<int>(dto.Version, minValue: 0, maxValue: 214748364, defaultValue: 1);

            // Each string field is paired with its ...Over counterpart from the DTO, and strings
            // get no bounds or defaults here.
            Name = new ValueSimple<string>(dto.Name, dto.NameOver);
            FiberName = new ValueSimple<string>(dto.FiberName, dto.FiberNameOver);
            FiberType = new ValueSimple<string>(dto.FiberType, dto.FiberTypeOver);
            FiberManufacturer = new ValueSimple<string>(dto.FiberManufacturer, dto.FiberManufacturerOver);
            PlasticName = new ValueSimple<string>(dto.PlasticName, dto.PlasticNameOver);
            PlasticType = new ValueSimple<string>(dto.PlasticType, dto.PlasticTypeOver);
            PlasticManufacturer = new ValueSimple<string>(dto.PlasticManufacturer, dto.PlasticManufacturerOver);
            Color = new ValueSimple<string>(dto.Color, dto.ColorOver);

            // Named arguments let maxValue come before minValue, so the order in the call does not
            // matter. Here the fiber diameter is bounded from 0.1 to 2, with a default of 0.35.
            FiberDiameter = new ValueMaxMin<double>(dto.FiberDiameter, dto.FiberDiameterOver, maxValue: 2, minValue: .1, defaultValue: .35);
            PlasticDiameter = new ValueMaxMin<double>(dto.PlasticDiameter, dto.PlasticDiameterOver, maxValue: 10, minValue: .1, defaultValue: 1.75);
            ExtrusionMultiplierP = new ValueMaxMin<double>(dto.ExtrusionMultiplierP, dto.ExtrusionMultiplierPOver, maxValue: 10, minValue: .1, defaultValue: 1);
            // The temperatures share an upper bound of 500 but differ in their lower bounds: 50
            // for printing and first layers, 20 for preheat, bed and wait, and 0 for the chamber.
            TemperaturePrint = new ValueMaxMin<int>(dto.TemperaturePrint, dto.TemperaturePrintOver, maxValue: 500, minValue: 50, defaultValue: 200);
            EnablePreheat = new ValueSimple<bool>(dto.EnablePreheat, dto.EnablePreheatOver);
            TemperaturePreheat = new ValueMaxMin<int>(dto.TemperaturePreheat, dto.TemperaturePreheatOver, maxValue: 500, minValue: 20, defaultValue: 180);
            BedTemperature = new ValueMaxMin<int>(dto.BedTemperature, dto.BedTemperatureOver, maxValue: 500, minValue: 20, defaultValue: 40);
            ChamberTemperature = new ValueMaxMin<int>(dto.ChamberTemperature, dto.ChamberTemperatureOver, maxValue: 500, minValue: 0, defaultValue: 25);
            TemperatureWait = new ValueMaxMin<int>(dto.TemperatureWait, dto.TemperatureWaitOver, maxValue: 500, minValue: 20, defaultValue: 150);
            FirstLayersHeight = new ValueMaxMin<double>(dto.FirstLayersHeight, dto.FirstLayersHeightOver, maxValue: 10000, minValue: 0, defaultValue: .5);
            TemperatureOnFLs = new ValueMaxMin<int>(dto.TemperatureOnFLs, dto.TemperatureOnFLsOver, maxValue: 500, minValue: 50, defaultValue: 210);
            BedTemperatureOnFLs = new ValueMaxMin<int>(dto.BedTemperatureOnFLs, dto.BedTemperatureOnFLsOver, maxValue: 500, minValue: 20, defaultValue: 40);
            EnablePrintCooling = new ValueSimple<bool>(dto.EnablePrintCooling, dto.EnablePrintCoolingOver);
            // Fan speeds are bounded from 0 to 100, while the fan height below is a length with a
            // much wider upper bound of 1000000.
            RegularFanSpeed = new ValueMaxMin<int>(dto.RegularFanSpeed, dto.RegularFanSpeedOver, maxValue: 100, minValue: 0, defaultValue: 50);
            FirstLayersFanHeight = new ValueMaxMin<double>(dto.FirstLayersFanHeight, dto.FirstLayersFanHeightOver, maxValue: 1000000, minValue: 0, defaultValue: .5);
            FirstLayersFanSpeed = new ValueMaxMin<int>(dto.FirstLayersFanSpeed, dto.FirstLayersFanSpeedOver, maxValue: 100, minValue: 0, defaultValue: 25);
            RetractionLengthOnTravel = new ValueMaxMin<double>(dto.RetractionLengthOnTravel, dto.RetractionLengthOnTravelOver, maxValue: 1000, minValue: 0, defaultValue: 4.5);
            RetractionLengthOnToolChange = new ValueMaxMin<double>(dto.RetractionLengthOnToolChange, dto.RetractionLengthOnToolChangeOver, maxValue: 1000, minValue: 0, defaultValue: 15);
            ExtrusionSpeedP = new ValueMaxMin<int>(dto.ExtrusionSpeedP, dto.ExtrusionSpeedPOver, maxValue: 1000, minValue: 1, defaultValue: 6);
            // The two extra length settings are the only values in this mapper that accept
            // negatives, from -1000 to 1000, with a default of 0.
            ExtraLengthP = new ValueMaxMin<double>(dto.ExtraLengthP, dto.ExtraLengthPOver, maxValue: 1000, minValue: -1000, defaultValue: 0);
            ExtraLengthPOnToolChange = new ValueMaxMin<double>(dto.ExtraLengthPOnToolChange, dto.ExtraLengthPOnToolChangeOver, maxValue: 1000, minValue: -1000, defaultValue: 0);
            RetractionSpeed = new ValueMaxMin<int>(dto.RetractionSpeed, dto.RetractionSpeedOver, maxValue: 1000, minValue: 1, defaultValue: 10);
            ExtraSpeedF = new ValueMaxMin<int>(dto.ExtrusionSpeedF, dto.ExtrusionSpeedFOver, maxValue: 1000, minValue: 1, defaultValue: 10);
            ZHopF = new ValueMaxMin<double>(dto.ZHopF, dto.ZHopFOver, maxValue: 100, minValue: 0, defaultValue: .5);
            ZHopFPauseAdhesion = new ValueMaxMin<double>(dto.ZHopFPauseAdhesion, dto.ZHopFPauseAdhesionOver, maxValue: 1000, minValue: 0, defaultValue: 1);
            FinishIroningDistance = new ValueMaxMin<double>(dto.FinishIroningDistance, dto.FinishIroningDistanceOver, maxValue: 1000, minValue: 0, defaultValue: 2);
            LinearDensity = new ValueMaxMin<double>(dto.LinearDensity, dto.LinearDensityOver, maxValue: 1000, minValue: 1, defaultValue: 150);
            CostPerSpool = new ValueMaxMin<double>(dto.CostPerSpool, dto.CostPerSpoolOver, maxValue: 10000000, minValue: 0, defaultValue: 140);
            // The lower bound 1.0/10.0 evaluates to 0.1, so the fiber spool length ranges from 0.1
            // to 1e5, with a default of 1000.
            FiberSpoolLength = new ValueMaxMin<double>(dto.FiberSpoolLength, dto.FiberSpoolLengthOver, maxValue: 1e5, minValue: 1.0/10.0, defaultValue: 1000);
            PrimingLineHeight = new ValueMaxMin<double>(dto.PrimingLineHeight, dto.PrimingLineHeightOver, maxValue: 100, minValue: .05, defaultValue: .175);
            PlasticDensity = new ValueMaxMin<double>(dto.PlasticDensity, dto.PlasticDensityOver, maxValue: 10, minValue: .1, defaultValue: 1.23);
            PlasticCostPerSpool = new ValueMaxMin<double>(dto.PlasticCostPerSpool, dto.PlasticCostPerSpoolOver, maxValue: 10000000, minValue: 0, defaultValue: 20);
            PlasticSpoolWeight = new ValueMaxMin<double>(dto.PlasticSpoolWeight, dto.PlasticSpoolWeightOver, maxValue: 20000, minValue: 1, defaultValue: 1000);
            Description = new ValueSimple<string>(dto.Description, dto.DescriptionOver);
        }
    }
}
