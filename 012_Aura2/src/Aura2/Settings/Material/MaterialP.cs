/*
 * Turns a memento of material settings into a read-only object that print code can query. The
 * constructor copies each memento value once, and also stores millimetre-to-micrometre conversions
 * for the first-layer heights. The other micrometre values are computed from their millimetre
 * doubles each time they are read. Equals and GetHashCode give the class value semantics, so two
 * instances built from identical mementos compare equal and hash alike.
 */
using Aura2.Settings.Memento;
using System;
using System.Drawing;

namespace Aura2.Settings.Material
{
    /// <summary>
    /// No method of this class changes a property after construction, so an instance can be shared
    /// freely once built.
    /// </summary>
    public sealed class MaterialP : IMaterialP
    {
        public string Name { get; private set; }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public string PlasticType { get; private set; }
        public Color Color { get; private set; }
        public double FilamentDiameter { get; private set; }
        /// <summary>
        /// Micrometres come from multiplying by 1000.0 and casting to int, which truncates toward
        /// zero: 1.75 mm gives 1750, while 0.0005 mm gives 0.5 and ends up as 0.
        /// </summary>
        public int FilamentDiameterUM => (int)(FilamentDiameter * 1000.0);
        public double ExtrusionMultiplierP { get; private set; }

        public int TemperaturePrint { get; private set; }
        public int TemperatureOnFLs { get; private set; }
        public double FirstLayersHeightMM { get; private set; }
        /// <summary>
        /// Unlike the expression-bodied micrometre properties, this value is stored: it is computed
        /// once in the constructor from FirstLayersHeightMM.
        /// </summary>
        public int FirstLayersHeightUM { get; private set; }
        /// <summary>
        /// These two properties are get-only, so only the constructor can assign them.
        /// </summary>
        public bool EnablePreheat { get; }
        public int TemperaturePreheat { get; }
        public int TemperatureWait { get; private set; }

        public int BedHeatupTemperature { get; private set; }
        public int BedHeatupOnFLs { get; private set; }
        public int RetractionSpeed { get; private set; }
        public double RetractionLengthOnTravel { get; private set; }
        public double RetractionLengthOnChangingExtruder { get; private set; }
        public double RetractMinimumTravelOnCrossing { get; private set; }

        public double RetractMinimumTravelNoCrossing { get; private set; }
        public double CoastBeforeRetractLength { get; private set; }
        public int CoastBeforeRetractLengthUM => (int)(CoastBeforeRetractLength * 1000.0);
        public double WipeNozzleLength { get; private set; }
        public int WipeNozzleLengthUM => (int)(WipeNozzleLength * 1000.0);
        public int ExtraSpeedP { get; private set; }
        public double ExtraLengthP { get; private set; }
        public double ExtraLengthPOnToolChange { get; private set; }
        public double ZHopP { get; private set; }
        public int ZHopPUM => (int)(ZHopP * 1000.0);

        public bool EnablePrintCooling { get; private set; }
        public double FirstLayersFanHeightMM { get; private set; }
        public int FirstLayersFanHeightUM { get; private set; }
        public int FirstLayersFanSpeed { get; private set; }
        public int MinimumFanSpeed { get; private set; }
        public int MaximumFanSpeed { get; private set; }
        public double MinLayerTimeForCooling { get; private set; }

        public double Density { get; private set; }
        public double CostPerSpool { get; private set; }
        public double SpoolWeight { get; private set; }
        public string Description { get; private set; }
        public int Version { get; private set; }

        /// <summary>
        /// The memento must not be null, since its members are read without a check. Values are
        /// taken as they are, with no range validation, so a zero or negative diameter or
        /// temperature passes straight through.
        /// </summary>
        public MaterialP(IMaterialPMemento material)
        {
            Name = material.Name;
            PlasticType = material.PlasticType;
            Color = material.Color;
            FilamentDiameter = material.FilamentDiameter;
            ExtrusionMultiplierP = material.ExtruderMultiplierPercentage;

            TemperaturePrint = material.TemperaturePrint;
            TemperatureOnFLs = material.TemperatureOnFLs;
            FirstLayersHeightMM = material.FirstLayerHeightMM;
            // Same truncating conversion as the other micrometre values, done here so the result
            // is fixed at construction; FirstLayersFanHeightUM below is derived the same way.
            FirstLayersHeightUM = (int)(FirstLayersHeightMM * 1000.0);
            EnablePreheat = material.EnablePreheat;
            TemperaturePreheat = material.TemperaturePreheat;
            TemperatureWait = material.TemperatureWait;

            BedHeatupTemperature = material.BedHeatupTemperature;
            BedHeatupOnFLs = material.BedHeatupOnFLs;
            RetractionSpeed = material.RetractionSpeed;
            RetractionLengthOnTravel = material.RetractionLengthMMOnTravel;

            RetractionLengthOnChangingExtruder = material.RetractionLengthMMOnChangingExtruder;
            RetractMinimumTravelOnCrossing = material.RetractMinimumTravelMMOnCrossing;
            RetractMinimumTravelNoCrossing = material.RetractMinimumTravelMMNoCrossing;
            CoastBeforeRetractLength = material.CoastBeforeRetractLengthMM;

            WipeNozzleLength = material.WipeNozzleLengthMM;
            ExtraSpeedP = material.ExtraSpeedPercentage;
            ExtraLengthP = material.ExtraLengthPercentage;
            ExtraLengthPOnToolChange = material.ExtraLengthPercentageOnToolChange;
            ZHopP = material.ZHop;

            EnablePrintCooling = material.EnablePrintCooling;
            FirstLayersFanHeightMM = material.FirstLayersFanHeightMM;
            FirstLayersFanHeightUM = (int)(FirstLayersFanHeightMM * 1000.0);
            FirstLayersFanSpeed = material.FirstLayersFanSpeed;
            MinimumFanSpeed = material.MinimumFanSpeed;
            MaximumFanSpeed = material.MaximumFanSpeed;
            MinLayerTimeForCooling = material.MinLayerTimeForCooling;

            Density = material.Density;
            CostPerSpool = material.CostPerSpool;
            SpoolWeight = material.SpoolWeight;
            Description = material.Description;
            Version = material.Version;
        }

        /// <summary>
        /// Called only from Equals(object) after the type test, so other is never null here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private bool Equals(MaterialP other)
        {
            // Every stored value is compared except the two micrometre fields, which follow from
            // their millimetre values. string.Equals is ordinal and treats two nulls as equal.
            // Double.Equals treats NaN as equal to NaN, unlike the == operator. Color.Equals also
            // compares how the color was created, so a named color and an ARGB-built color with
            // the same channels are unequal.
            return string.Equals(Name, other.Name) && string.Equals(PlasticType, other.PlasticType) && Color.Equals(other.Color) &&
                   FilamentDiameter.Equals(other.FilamentDiameter) && ExtrusionMultiplierP.Equals(other.ExtrusionMultiplierP) &&
                   TemperaturePrint == other.TemperaturePrint && TemperatureOnFLs == other.TemperatureOnFLs && FirstLayersHeightMM.Equals(other.FirstLayersHeightMM) &&
                   EnablePreheat == other.EnablePreheat && TemperaturePreheat == other.TemperaturePreheat && TemperatureWait == other.TemperatureWait &&
                   BedHeatupTemperature == other.BedHeatupTemperature && BedHeatupOnFLs == other.BedHeatupOnFLs && RetractionSpeed == other.RetractionSpeed &&
                   RetractionLengthOnTravel.Equals(other.RetractionLengthOnTravel) && RetractionLengthOnChangingExtruder.Equals(other.RetractionLengthOnChangingExtruder) &&
                   RetractMinimumTravelOnCrossing.Equals(other.RetractMinimumTravelOnCrossing) && RetractMinimumTravelNoCrossing.Equals(other.RetractMinimumTravelNoCrossing) &&
                   CoastBeforeRetractLength.Equals(other.CoastBeforeRetractLength) && WipeNozzleLength.Equals(other.WipeNozzleLength) && ExtraSpeedP == other.ExtraSpeedP &&
                   ExtraLengthP.Equals(other.ExtraLengthP) && ExtraLengthPOnToolChange.Equals(other.ExtraLengthPOnToolChange) && ZHopP.Equals(other.ZHopP) &&
                   EnablePrintCooling == other.EnablePrintCooling && FirstLayersFanHeightMM.Equals(other.FirstLayersFanHeightMM) &&
                   FirstLayersFanSpeed == other.FirstLayersFanSpeed && MinimumFanSpeed == other.MinimumFanSpeed && MaximumFanSpeed == other.MaximumFanSpeed &&
                   MinLayerTimeForCooling.Equals(other.MinLayerTimeForCooling) && Density.Equals(other.Density) && CostPerSpool.Equals(other.CostPerSpool) &&
                   SpoolWeight.Equals(other.SpoolWeight) && string.Equals(Description, other.Description) && Version == other.Version;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override bool Equals(object? obj)
        {
            // Handles null before the type test, so a null argument returns false.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The pattern match excludes every other type; since the class is sealed, no subclass
            // can be involved.
            return obj is MaterialP p && Equals(p);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override int GetHashCode()
        {
            // Each step multiplies the running hash by 397 and XORs in the next field. Any
            // overflow wraps in the default unchecked context. Null strings contribute 0, and ints
            // and the derived FirstLayersHeightUM are mixed in directly. Some compared fields,
            // such as the cooling and fan settings, are not hashed. Equal objects still get equal
            // hashes, because every hashed value is either compared in Equals or derived from a
            // compared value.
            return (((((((((((((((((((((((((((((
                (Name != null ? Name.GetHashCode() : 0) * 397 ^ (PlasticType != null ? PlasticType.GetHashCode() : 0)) * 397 ^
                Color.GetHashCode()) * 397 ^ FilamentDiameter.GetHashCode()) * 397 ^ ExtrusionMultiplierP.GetHashCode()) * 397 ^
                TemperaturePrint) * 397 ^ TemperatureOnFLs) * 397 ^ EnablePreheat.GetHashCode()) * 397 ^ TemperaturePreheat) * 397 ^
                FirstLayersHeightMM.GetHashCode()) * 397 ^ FirstLayersHeightUM) * 397 ^ TemperatureWait) * 397 ^ BedHeatupTemperature) * 397 ^
                BedHeatupOnFLs) * 397 ^ RetractionSpeed) * 397 ^ RetractionLengthOnTravel.GetHashCode()) * 397 ^
                RetractionLengthOnChangingExtruder.GetHashCode()) * 397 ^ RetractMinimumTravelOnCrossing.GetHashCode()) * 397 ^
                RetractMinimumTravelNoCrossing.GetHashCode()) * 397 ^ CoastBeforeRetractLength.GetHashCode()) * 397 ^
                WipeNozzleLength.GetHashCode()) * 397 ^ ExtraSpeedP) * 397 ^ ExtraLengthP.GetHashCode()) * 397 ^
                ExtraLengthPOnToolChange.GetHashCode()) * 397 ^ ZHopP.GetHashCode()) * 397 ^ Density.GetHashCode()) * 397 ^
                CostPerSpool.GetHashCode()) * 397 ^ SpoolWeight.GetHashCode()) * 397 ^
                (Description != null ? Description.GetHashCode() : 0)) * 397 ^ Version);
        }
    }
}
