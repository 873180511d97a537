/*
 * Holds one plastic material profile in which each setting is a pair: a committed value and a
 * nullable override of the same name with an "Over" suffix. Id, Edition, IsBelmetoApproved and
 * Version have no such pair. A non-null override is a pending edit. FixChanges copies every
 * non-null override onto its committed value and then calls ResetChanges, which sets all overrides
 * back to null, so pending edits are either all committed or all discarded. Create builds a fresh
 * profile from the DefaultValue of each entry returned by PlasticLimits.GetLimits(), while the
 * long public constructor rebuilds a profile from every committed value and override as given.
 */
using Aura2.Aura.Models.Enums;
using Aura2.Aura.Models.Limits;
using System;
using System.Collections.Generic;

namespace Aura2.Aura.Models.Entities
{
    public class Plastic : ISetting, IMaterial
    {
        /// <summary>
        /// Get-only, so only a constructor can assign it. Create passes Guid.NewGuid() through the
        /// private constructor, the public constructor takes it as an argument, and the protected
        /// constructor leaves it at Guid.Empty.
        /// </summary>
        public virtual Guid Id { get; }

        /// <summary>
        /// The private init setter means code outside this class can only read it. It has no
        /// override pair, so neither FixChanges nor ResetChanges touches it, and Create leaves it
        /// at the enum's default value.
        /// </summary>
        public Edition Edition { get; private init; }
        /// <summary>
        /// Like Edition, it is fixed once construction is done and is outside the override
        /// mechanism. Create leaves it false, so only the public constructor can produce a profile
        /// with this flag set.
        /// </summary>
        public virtual bool IsBelmetoApproved { get; private init; }

        /// <summary>
        /// Writable from outside but without an override. FixChanges neither reads nor changes it,
        /// so committing edits leaves the version number as it was unless the caller updates it
        /// separately.
        /// </summary>
        public virtual int Version { get; set; }

        /// <summary>
        /// From here on, each committed value is followed by its override. A null override means
        /// "no pending edit", and any non-null value is what FixChanges will write into the
        /// committed property. The committed value is what the profile holds until then.
        /// </summary>
        public virtual string Name { get; set; }
        public virtual string? NameOver { get; set; }
        public virtual string PlasticType { get; set; }
        public virtual string? PlasticTypeOver { get; set; }
        public virtual string Manufacturer { get; set; }
        public virtual string? ManufacturerOver { get; set; }
        public virtual string Color { get; set; }
        public virtual string? ColorOver { get; set; }

        public virtual double FilamentDiameter { get; set; }
        public virtual double? FilamentDiameterOver { get; set; }

        public virtual double ExtrusionMultiplierP { get; set; }
        public virtual double? ExtrusionMultiplierPOver { get; set; }

        public virtual int TemperaturePrint { get; set; }
        public virtual int? TemperaturePrintOver { get; set; }

        public virtual int TemperatureOnFLs { get; set; }
        public virtual int? TemperatureOnFLsOver { get; set; }

        public virtual int TemperatureWait { get; set; }
        public virtual int? TemperatureWaitOver { get; set; }

        public virtual bool EnablePreheat { get; set; }
        /// <summary>
        /// Because the override is a bool?, a pending false is a real edit distinct from null. With
        /// EnablePreheat true and EnablePreheatOver false, FixChanges turns preheat off. With the
        /// override null, preheat stays on.
        /// </summary>
        public virtual bool? EnablePreheatOver { get; set; }

        public virtual int TemperaturePreheat { get; set; }
        public virtual int? TemperaturePreheatOver { get; set; }

        public virtual int BedTemperature { get; set; }
        public virtual int? BedTemperatureOver { get; set; }

        public virtual int ChamberTemperature { get; set; }
        public virtual int? ChamberTemperatureOver { get; set; }

        public virtual int BedTemperatureOnFLs { get; set; }
        public virtual int? BedTemperatureOnFLsOver { get; set; }

        public virtual double FirstLayersHeight { get; set; }
        public virtual double? FirstLayersHeightOver { get; set; }

        public virtual int RetractionSpeed { get; set; }
        public virtual int? RetractionSpeedOver { get; set; }

        public virtual double RetractionLengthOnTravel { get; set; }
        public virtual double? RetractionLengthOnTravelOver { get; set; }

        public virtual double RetractionLengthOnToolChange { get; set; }
        public virtual double? RetractionLengthOnToolChangeOver { get; set; }

        public virtual double RetractMinimumTravelNoCrossing { get; set; }
        public virtual double? RetractMinimumTravelNoCrossingOver { get; set; }

        public virtual double RetractMinimumTravelOnCrossing { get; set; }
        public virtual double? RetractMinimumTravelOnCrossingOver { get; set; }

        public virtual double CoastAtEndLength { get; set; }
        public virtual double? CoastAtEndLengthOver { get; set; }

        /// <summary>
        /// Unlike the other numeric settings, the committed value is itself nullable, so a profile
        /// can hold no value here. FixChanges can only ever write a non-null value into it, because
        /// a null override is read as "no edit" rather than "set to null".
        /// </summary>
        public virtual double? RetractBeforeWipePercent { get; set; }
        public virtual double? RetractBeforeWipePercentOver { get; set; }

        public virtual double WipeNozzleLength { get; set; }
        public virtual double? WipeNozzleLengthOver { get; set; }

        public virtual int ExtrusionSpeedP { get; set; }
        public virtual int? ExtrusionSpeedPOver { get; set; }

        public virtual double ExtraLengthP { get; set; }
        public virtual double? ExtraLengthPOver { get; set; }

        public virtual double ExtraLengthPOnToolChange { get; set; }
        public virtual double? ExtraLengthPOnToolChangeOver { get; set; }

        public virtual double ZhopP { get; set; }
        public virtual double? ZhopPOver { get; set; }

        public virtual bool EnablePrintCooling { get; set; }
        public virtual bool? EnablePrintCoolingOver { get; set; }

        public virtual double FirstLayersFanHeight { get; set; }
        public virtual double? FirstLayersFanHeightOver { get; set; }

        public virtual int FirstLayersFanSpeed { get; set; }
        public virtual int? FirstLayersFanSpeedOver { get; set; }

        public virtual int RegularFanSpeed { get; set; }
        public virtual int? RegularFanSpeedOver { get; set; }

        public virtual int MaximumFanSpeed { get; set; }
        public virtual int? MaximumFanSpeedOver { get; set; }

        public virtual int LayerTimeForMaxCooling { get; set; }
        public virtual int? LayerTimeForMaxCoolingOver { get; set; }

        public virtual bool EnableSlowDownAtShortPrintTimeLayer { get; set; }
        public virtual bool? EnableSlowDownAtShortPrintTimeLayerOver { get; set; }

        public virtual double MinPrintSpeedForSlowDownAtShortPrintTimeLayer { get; set; }
        public virtual double? MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver { get; set; }

        public virtual double Density { get; set; }
        public virtual double? DensityOver { get; set; }

        public virtual double CostPerSpool { get; set; }
        public virtual double? CostPerSpoolOver { get; set; }

        public virtual double SpoolWeight { get; set; }
        public virtual double? SpoolWeightOver { get; set; }

        public virtual string Description { get; set; }
        public virtual string? DescriptionOver { get; set; }

        /// <summary>
        /// String names of every override property declared above, the same set that FixChanges and
        /// ResetChanges handle. The compiler does not check these strings, so renaming or adding an
        /// override property also requires editing this list by hand, or anything looking
        /// properties up by these names will miss it.
        /// </summary>
        public static readonly List<string> OverPropertyNames = new List<string>() { "NameOver", "PlasticTypeOver", "ManufacturerOver", "ColorOver",
            "FilamentDiameterOver", "ExtrusionMultiplierPOver", "TemperaturePrintOver", "TemperatureOnFLsOver", "TemperatureWaitOver", "EnablePreheatOver", "TemperaturePreheatOver", "BedTemperatureOver",
            "ChamberTemperatureOver", "BedTemperatureOnFLsOver", "FirstLayersHeightOver", "RetractionSpeedOver", "RetractionLengthOnTravelOver", "RetractionLengthOnToolChangeOver", "RetractMinimumTravelNoCrossingOver",
            "RetractMinimumTravelOnCrossingOver", "CoastAtEndLengthOver", "RetractBeforeWipePercentOver", "WipeNozzleLengthOver", "ExtrusionSpeedPOver", "ExtraLengthPOver", "ExtraLengthPOnToolChangeOver",
            "ZhopPOver", "EnablePrintCoolingOver", "FirstLayersFanHeightOver", "FirstLayersFanSpeedOver", "RegularFanSpeedOver", "MaximumFanSpeedOver", "EnableSlowDownAtShortPrintTimeLayerOver",
            "LayerTimeForMaxCoolingOver", "MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver", "DensityOver", "CostPerSpoolOver", "SpoolWeightOver", "DescriptionOver"};

        /// <summary>
        /// Assigns nothing, so an object built this way starts with Id as Guid.Empty,
        /// reference-type settings as null, numbers at zero and every override null until its
        /// properties are set.
        /// </summary>
        protected Plastic() { }

        /// <summary>
        /// Used only by Create, which then fills in every committed value itself. All overrides
        /// stay null and Edition and IsBelmetoApproved stay at their defaults.
        /// </summary>
        private Plastic(Guid id)
        {
            Id = id;
        }

        /// <summary>
        /// Copies each argument straight into its property with no range check against
        /// PlasticLimits and no defaulting. A profile rebuilt here therefore keeps whatever
        /// overrides were passed, including pending edits, and invalid values are stored as they
        /// come. Parameters alternate committed value then override, in the same order as the
        /// property declarations. A new setting needs a pair added here, in FixChanges,
        /// ResetChanges, OverPropertyNames and Create.
        /// </summary>
        public Plastic(Guid id, Edition edition, bool isBelmetoApproved, int version, string name, string? nameOver, string plasticType, string? plasticTypeOver, string manufacturer, string? manufacturerOver,
            string color, string? colorOver, double filamentDiameter, double? filamentDiameterOver, double extrusionMultiplierP, double? extrusionMultiplierPOver, int temperaturePrint, int? temperaturePrintOver,
            int temperatureOnFLs, int? temperatureOnFLsOver, int temperatureWait, int? temperatureWaitOver, bool enablePreheat, bool? enablePreheatOver, int temperaturePreheat, int? temperaturePreheatOver, 
            int bedTemperature, int? bedTemperatureOver, int chamberTemperature, int? chamberTemperatureOver, int bedTemperatureOnFLs, int? bedTemperatureOnFLsOver, double firstLayersHeight, double? firstLayersHeightOver,
            int retractionSpeed, int? retractionSpeedOver, double retractionLengthOnTravel, double? retractionLengthOnTravelOver, double retractionLengthOnToolChange, double? retractionLengthOnToolChangeOver, double retractMinimumTravelNoCrossing,
            double? retractMinimumTravelNoCrossingOver, double retractMinimumTravelOnCrossing, double? retractMinimumTravelOnCrossingOver, double coastAtEndLength, double? coastAtEndLengthOver, double? retractBeforeWipePercent, double? retractBeforeWipePercentOver, double wipeNozzleLength, double? wipeNozzleLengthOver,
            int extrusionSpeedP, int? extrusionSpeedPOver, double extraLengthP, double? extraLengthPOver, double extraLengthPOnToolChange, double? extraLengthPOnToolChangeOver, double zhopP, double? zhopPOver, bool enablePrintCooling, bool? enablePrintCoolingOver,
            double firstLayersFanHeight, double? firstLayersFanHeightOver, int firstLayersFanSpeed, int? firstLayersFanSpeedOver, int regularFanSpeed, int? regularFanSpeedOver, int maximumFanSpeed, int? maximumFanSpeedOver,
            bool enableSlowDownAtShortPrintTimeLayer, bool? enableSlowDownAtShortPrintTimeLayerOver, int layerTimeForMaxCooling, int? layerTimeForMaxCoolingOver, double minPrintSpeedForSlowDownAtShortPrintTimeLayer, double? minPrintSpeedForSlowDownAtShortPrintTimeLayerOver,
            double density, double? densityOver, double costPerSpool, double? costPerSpoolOver, double spoolWeight, double? spoolWeightOver, string description, string? descriptionOver)
        {
            // Edition and IsBelmetoApproved have private init setters, so they can be set only
            // here and through this constructor.
            Id = id;

            Edition = edition;
            IsBelmetoApproved = isBelmetoApproved;

            // The version is stored as given, with no increment or comparison against any other
            // value.
            Version = version;
            Name = name;
            NameOver = nameOver;
            PlasticType = plasticType;
            PlasticTypeOver = plasticTypeOver;

            Manufacturer = manufacturer;
            ManufacturerOver = manufacturerOver;

            Color = color;
            ColorOver = colorOver;

            FilamentDiameter = filamentDiameter;
            FilamentDiameterOver = filamentDiameterOver;

            ExtrusionMultiplierP = extrusionMultiplierP;
            ExtrusionMultiplierPOver = extrusionMultiplierPOver;

            TemperaturePrint = temperaturePrint;
            TemperaturePrintOver = temperaturePrintOver;

            TemperatureOnFLs = temperatureOnFLs;
            TemperatureOnFLsOver = temperatureOnFLsOver;

            TemperatureWait = temperatureWait;
            TemperatureWaitOver = temperatureWaitOver;

            EnablePreheat = enablePreheat;
            EnablePreheatOver = enablePreheatOver;

            TemperaturePreheat = temperaturePreheat;
            TemperaturePreheatOver = temperaturePreheatOver;

            BedTemperature = bedTemperature;
            BedTemperatureOver = bedTemperatureOver;

            ChamberTemperature = chamberTemperature;
            ChamberTemperatureOver = chamberTemperatureOver;

            BedTemperatureOnFLs = bedTemperatureOnFLs;
            BedTemperatureOnFLsOver = bedTemperatureOnFLsOver;

            FirstLayersHeight = firstLayersHeight;
            FirstLayersHeightOver = firstLayersHeightOver;

            RetractionSpeed = retractionSpeed;
            RetractionSpeedOver = retractionSpeedOver;

            RetractionLengthOnTravel = retractionLengthOnTravel;
            RetractionLengthOnTravelOver = retractionLengthOnTravelOver;

            RetractionLengthOnToolChange = retractionLengthOnToolChange;
            RetractionLengthOnToolChangeOver = retractionLengthOnToolChangeOver;

            RetractMinimumTravelNoCrossing = retractMinimumTravelNoCrossing;
            RetractMinimumTravelNoCrossingOver = retractMinimumTravelNoCrossingOver;

            RetractMinimumTravelOnCrossing = retractMinimumTravelOnCrossing;
            RetractMinimumTravelOnCrossingOver = retractMinimumTravelOnCrossingOver;

            CoastAtEndLength = coastAtEndLength;
            CoastAtEndLengthOver = coastAtEndLengthOver;

            // The committed value's parameter is nullable too, so null may be passed and stored
            // for it, matching the property's type.
            RetractBeforeWipePercent = retractBeforeWipePercent;
            RetractBeforeWipePercentOver = retractBeforeWipePercentOver;

            WipeNozzleLength = wipeNozzleLength;
            WipeNozzleLengthOver = wipeNozzleLengthOver;

            ExtrusionSpeedP = extrusionSpeedP;
            ExtrusionSpeedPOver = extrusionSpeedPOver;

            ExtraLengthP = extraLengthP;
            ExtraLengthPOver = extraLengthPOver;

            ExtraLengthPOnToolChange = extraLengthPOnToolChange;
            ExtraLengthPOnToolChangeOver = extraLengthPOnToolChangeOver;

            ZhopP = zhopP;
            ZhopPOver = zhopPOver;

            EnablePrintCooling = enablePrintCooling;
            EnablePrintCoolingOver = enablePrintCoolingOver;

            FirstLayersFanHeight = firstLayersFanHeight;
            FirstLayersFanHeightOver = firstLayersFanHeightOver;

            FirstLayersFanSpeed = firstLayersFanSpeed;
            FirstLayersFanSpeedOver = firstLayersFanSpeedOver;

            RegularFanSpeed = regularFanSpeed;
            RegularFanSpeedOver = regularFanSpeedOver;

            MaximumFanSpeed = maximumFanSpeed;
            MaximumFanSpeedOver = maximumFanSpeedOver;

            EnableSlowDownAtShortPrintTimeLayer = enableSlowDownAtShortPrintTimeLayer;
            EnableSlowDownAtShortPrintTimeLayerOver = enableSlowDownAtShortPrintTimeLayerOver;

            LayerTimeForMaxCooling = layerTimeForMaxCooling;
            LayerTimeForMaxCoolingOver = layerTimeForMaxCoolingOver;

            MinPrintSpeedForSlowDownAtShortPrintTimeLayer = minPrintSpeedForSlowDownAtShortPrintTimeLayer;
            MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver = minPrintSpeedForSlowDownAtShortPrintTimeLayerOver;

            Density = density;
            DensityOver = densityOver;

            CostPerSpool = costPerSpool;
            CostPerSpoolOver = costPerSpoolOver;

            SpoolWeight = spoolWeight;
            SpoolWeightOver = spoolWeightOver;

            Description = description;
            DescriptionOver = descriptionOver;
        }

        /// <summary>
        /// Commits pending edits. Each override that is not null replaces its committed value, and
        /// committed values whose override is null are left alone. If an override is missing from
        /// this method but present in ResetChanges, its pending edit is silently discarded instead
        /// of committed.
        /// </summary>
        public virtual void FixChanges()
        {
            // String overrides are copied as they are after the null check. Any non-null string,
            // whatever its content, counts as an edit and replaces the committed text.
            if (NameOver != null) Name = NameOver;
            if (PlasticTypeOver != null) PlasticType = PlasticTypeOver;
            if (ManufacturerOver != null) Manufacturer = ManufacturerOver;
            if (ColorOver != null) Color = ColorOver;

            // Reading .Value is guarded by the null check on the same line, so it cannot throw
            // InvalidOperationException for an empty nullable.
            if (FilamentDiameterOver != null) FilamentDiameter = FilamentDiameterOver.Value;
            if (ExtrusionMultiplierPOver != null) ExtrusionMultiplierP = ExtrusionMultiplierPOver.Value;

            // Worked case: TemperaturePrint 200 with TemperaturePrintOver 215 ends as 215, and
            // ResetChanges below then sets the override to null. With TemperaturePrintOver null,
            // 200 is kept.
            if (TemperaturePrintOver != null) TemperaturePrint = TemperaturePrintOver.Value;
            if (TemperatureOnFLsOver != null) TemperatureOnFLs = TemperatureOnFLsOver.Value;
            if (TemperatureWaitOver != null) TemperatureWait = TemperatureWaitOver.Value;
            if (EnablePreheatOver != null) EnablePreheat = EnablePreheatOver.Value;
            if (TemperaturePreheatOver != null) TemperaturePreheat = TemperaturePreheatOver.Value;

            if (BedTemperatureOver != null) BedTemperature = BedTemperatureOver.Value;
            if (ChamberTemperatureOver != null) ChamberTemperature = ChamberTemperatureOver.Value;
            if (BedTemperatureOnFLsOver != null) BedTemperatureOnFLs = BedTemperatureOnFLsOver.Value; 

            if (FirstLayersHeightOver != null) FirstLayersHeight = FirstLayersHeightOver.Value;

            if (RetractionSpeedOver != null) RetractionSpeed = RetractionSpeedOver.Value;
            if (RetractionLengthOnTravelOver != null) RetractionLengthOnTravel = RetractionLengthOnTravelOver.Value;
            if (RetractionLengthOnToolChangeOver != null) RetractionLengthOnToolChange = RetractionLengthOnToolChangeOver.Value;
            if (RetractMinimumTravelNoCrossingOver != null) RetractMinimumTravelNoCrossing = RetractMinimumTravelNoCrossingOver.Value;
            if (RetractMinimumTravelOnCrossingOver != null) RetractMinimumTravelOnCrossing = RetractMinimumTravelOnCrossingOver.Value;
            if (CoastAtEndLengthOver != null) CoastAtEndLength = CoastAtEndLengthOver.Value;
            // The committed property is a double?, so .Value unwraps the override and the result
            // is then widened back to a nullable value. The committed value can only move from
            // null to a number here, never back.
            if (RetractBeforeWipePercentOver != null) RetractBeforeWipePercent = RetractBeforeWipePercentOver.Value;
            if (WipeNozzleLengthOver != null) WipeNozzleLength = WipeNozzleLengthOver.Value;
            if (ExtrusionSpeedPOver != null) ExtrusionSpeedP = ExtrusionSpeedPOver.Value;
            if (ExtraLengthPOver != null) ExtraLengthP = ExtraLengthPOver.Value;
            if (ExtraLengthPOnToolChangeOver != null) ExtraLengthPOnToolChange = ExtraLengthPOnToolChangeOver.Value;
            if (ZhopPOver != null) ZhopP = ZhopPOver.Value;

            if (EnablePrintCoolingOver != null) EnablePrintCooling = EnablePrintCoolingOver.Value;
            if (FirstLayersFanHeightOver != null) FirstLayersFanHeight = FirstLayersFanHeightOver.Value;
            if (FirstLayersFanSpeedOver != null) FirstLayersFanSpeed = FirstLayersFanSpeedOver.Value;
            if (RegularFanSpeedOver != null) RegularFanSpeed = RegularFanSpeedOver.Value;
            if (MaximumFanSpeedOver != null) MaximumFanSpeed = MaximumFanSpeedOver.Value;
            if (EnableSlowDownAtShortPrintTimeLayerOver != null) EnableSlowDownAtShortPrintTimeLayer = EnableSlowDownAtShortPrintTimeLayerOver.Value;
            if (LayerTimeForMaxCoolingOver != null) LayerTimeForMaxCooling = LayerTimeForMaxCoolingOver.Value;
            if (MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver != null) MinPrintSpeedForSlowDownAtShortPrintTimeLayer = MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver.Value;

            if (DensityOver != null) Density = DensityOver.Value;
            if (CostPerSpoolOver != null) CostPerSpool = CostPerSpoolOver.Value;
            if (SpoolWeightOver != null) SpoolWeight = SpoolWeightOver.Value;
            if (DescriptionOver != null) Description = DescriptionOver;

            // Must come after every copy above. Clearing first would leave all overrides null, so
            // no edit would be committed and every pending change would be lost.
            ResetChanges();
        }

        /// <summary>
        /// Discards every pending edit by setting each override to null, without touching any
        /// committed value, Id, Edition, IsBelmetoApproved or Version. Calling it again when
        /// nothing is pending changes nothing. FixChanges relies on it to finish a commit.
        /// </summary>
        public virtual void ResetChanges()
        {
            NameOver = null;
            PlasticTypeOver = null;
            ManufacturerOver = null;
            ColorOver = null;

            FilamentDiameterOver = null;
            ExtrusionMultiplierPOver = null;

            TemperaturePrintOver = null;
            TemperatureOnFLsOver = null;
            TemperatureWaitOver = null;
            EnablePreheatOver = null;
            TemperaturePreheatOver = null;

            BedTemperatureOver = null;
            ChamberTemperatureOver = null;
            BedTemperatureOnFLsOver = null;

            FirstLayersHeightOver = null;

            RetractionSpeedOver = null;
            RetractionLengthOnTravelOver = null;
            RetractionLengthOnToolChangeOver = null;
            RetractMinimumTravelNoCrossingOver = null;
            RetractMinimumTravelOnCrossingOver = null;
            CoastAtEndLengthOver = null;
            RetractBeforeWipePercentOver = null;
            WipeNozzleLengthOver = null;
            ExtrusionSpeedPOver = null;
            ExtraLengthPOver = null;
            ExtraLengthPOnToolChangeOver = null;
            ZhopPOver = null;

            EnablePrintCoolingOver = null;
            FirstLayersFanHeightOver = null;
            FirstLayersFanSpeedOver = null;
            RegularFanSpeedOver = null;
            MaximumFanSpeedOver = null;
            EnableSlowDownAtShortPrintTimeLayerOver = null;
            LayerTimeForMaxCoolingOver = null;
            MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver = null;

            DensityOver = null;
            CostPerSpoolOver = null;
            SpoolWeightOver = null;
            DescriptionOver = null;
        }

        /// <summary>
        /// Builds a new profile from the default value of each setting's limits. Every override
        /// stays null, Edition stays at its default and IsBelmetoApproved stays false.
        /// </summary>
        public static Plastic Create()
        {
            // Fetched once and reused for every default below, so all values in the new profile
            // come from the same limits object.
            var limits = PlasticLimits.GetLimits();
            // Each call produces a distinct Id. Because the private constructor sets nothing else,
            // every setting read later depends on the assignments that follow here.
            var plastic = new Plastic(Guid.NewGuid());

            plastic.RetractBeforeWipePercent = limits.RetractBeforeWipePercentLimits.DefaultValue;
            plastic.EnablePreheat = true;
            // The starting version comes from the limits default, like the other committed values,
            // rather than from a fixed number.
            plastic.Version = limits.VersionLimits.DefaultValue;
            // Text settings also take their starting content from the limits, so changing a
            // DefaultValue in PlasticLimits changes what new profiles are created with.
            plastic.Name = limits.NameLimits.DefaultValue;
            plastic.PlasticType = limits.PlasticTypeLimits.DefaultValue;
            plastic.Manufacturer = limits.ManufacturerLimits.DefaultValue;
            plastic.Color = limits.ColorLimits.DefaultValue;
            plastic.FilamentDiameter = limits.FilamentDiameterLimits.DefaultValue;
            plastic.ExtrusionMultiplierP = limits.ExtrusionMultiplierPLimits.DefaultValue;
            plastic.TemperaturePrint = limits.TemperaturePrintLimits.DefaultValue;
            plastic.TemperatureOnFLs = limits.TemperatureOnFLsLimits.DefaultValue;
            plastic.TemperatureWait = limits.TemperatureWaitLimits.DefaultValue;
            plastic.EnablePreheat = limits.EnablePreheatLimits.DefaultValue;
            plastic.TemperaturePreheat = limits.TemperaturePreheatLimits.DefaultValue;
            plastic.BedTemperature = limits.BedTemperatureLimits.DefaultValue;
            plastic.ChamberTemperature = limits.ChamberTemperatureLimits.DefaultValue;
            plastic.BedTemperatureOnFLs = limits.BedTemperatureOnFLsLimits.DefaultValue;
            plastic.FirstLayersHeight = limits.FirstLayersHeightLimits.DefaultValue;
            plastic.RetractionSpeed = limits.RetractionSpeedLimits.DefaultValue;
            plastic.RetractionLengthOnTravel = limits.RetractionLengthOnTravelLimits.DefaultValue;
            plastic.RetractionLengthOnToolChange = limits.RetractionLengthOnToolChangeLimits.DefaultValue;
            plastic.RetractMinimumTravelNoCrossing = limits.RetractMinimumTravelNoCrossingLimits.DefaultValue;
            plastic.RetractMinimumTravelOnCrossing = limits.RetractMinimumTravelOnCrossingLimits.DefaultValue;
            plastic.CoastAtEndLength = limits.CoastAtEndLengthLimits.DefaultValue;
            plastic.WipeNozzleLength = limits.WipeNozzleLengthLimits.DefaultValue;
            plastic.ExtrusionSpeedP = limits.ExtrusionSpeedPLimits.DefaultValue;
            plastic.ExtraLengthP = limits.ExtraLengthPLimits.DefaultValue;
            plastic.ExtraLengthPOnToolChange = limits.ExtraLengthPOnToolChangeLimits.DefaultValue;
            plastic.ZhopP = limits.ZhopPLimits.DefaultValue;
            plastic.EnablePrintCooling = limits.EnablePrintCoolingLimits.DefaultValue;
            plastic.FirstLayersFanHeight = limits.FirstLayersFanHeightLimits.DefaultValue;
            plastic.FirstLayersFanSpeed = limits.FirstLayersFanSpeedLimits.DefaultValue;
            plastic.RegularFanSpeed = limits.RegularFanSpeedLimits.DefaultValue;
            plastic.MaximumFanSpeed = limits.MaximumFanSpeedLimits.DefaultValue;
            plastic.EnableSlowDownAtShortPrintTimeLayer = limits.EnableSlowDownAtShortPrintTimeLayerLimits.DefaultValue;
            plastic.LayerTimeForMaxCooling = limits.LayerTimeForMaxCoolingLimits.DefaultValue;
            plastic.MinPrintSpeedForSlowDownAtShortPrintTimeLayer = limits.MinPrintSpeedForSlowDownAtShortPrintTimeLayerLimits.DefaultValue;
            plastic.Density = limits.DensityLimits.DefaultValue;
            plastic.CostPerSpool = limits.CostPerSpoolLimits.DefaultValue;
            plastic.SpoolWeight = limits.SpoolWeightLimits.DefaultValue;
            plastic.Description = limits.DescriptionLimits.DefaultValue;

            // No override was set, so calling FixChanges on this profile right away would leave
            // every committed value unchanged.
            return plastic;
        }
    }
}
