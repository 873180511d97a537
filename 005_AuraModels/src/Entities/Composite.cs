/*
 * Holds one composite material profile, fiber plus plastic with print, cooling, retraction, cost
 * and density settings, as paired properties: each setting has a committed value and a nullable
 * Over value that holds a pending edit. Edits are staged in the Over properties. FixChanges then
 * copies every non-null Over into its committed partner and calls ResetChanges, which clears every
 * Over back to null; calling ResetChanges alone drops the pending edits instead. Create builds a
 * new profile with a fresh Guid and defaults read from CompositeLimits, and OverPropertyNames
 * lists the Over property names as strings for code that handles them by name.
 */
using Aura.Models.Limits;
using Aura2.Aura.Models.Enums;
using System.Diagnostics.CodeAnalysis;

namespace Aura.Models.Entities
{
    /// <summary>
    /// The constructor, FixChanges, ResetChanges, Create and OverPropertyNames each name the pairs
    /// one by one rather than finding them by reflection, so adding a setting means adding both
    /// properties and updating all five. A pair missing from FixChanges has its edit cleared by
    /// ResetChanges without being applied, and a pair missing from ResetChanges stays pending after
    /// a commit and is applied again on the next one.
    /// </summary>
    public class Composite : ISetting, IMaterial
    {
        /// <summary>
        /// Get-only, so only a constructor can set it; the protected parameterless constructor
        /// leaves it as Guid.Empty, and the other two take it as an argument.
        /// </summary>
        public virtual Guid Id { get; }
        /// <summary>
        /// The private init accessor lets only this class set it, in a constructor or in an object
        /// initializer such as the one in Create; other code can read it but not change it.
        /// </summary>
        public Edition Edition { get; private init; }
        /// <summary>
        /// Set only at construction, like Edition; Create starts it as false, and with no Over
        /// partner it is untouched by FixChanges and ResetChanges.
        /// </summary>
        public virtual bool IsBelmetoApproved { get; private init; }
        /// <summary>
        /// Unlike the settings below, it has a public setter and no Over partner, so a change takes
        /// effect at once and is never staged, committed or cleared.
        /// </summary>
        public virtual int Version { get; set; }

        /// <summary>
        /// Committed value, replaced by NameOver only when FixChanges runs and NameOver is not
        /// null; until then, reading Name returns the old value even if an edit is staged.
        /// </summary>
        public virtual string Name { get; set; }
        /// <summary>
        /// Pending edit for Name, where null means no edit. For string pairs only null counts as
        /// absent, so a staged empty string replaces Name on commit.
        /// </summary>
        public virtual string? NameOver { get; set; }

        /// <summary>
        /// The fiber and plastic identity strings follow the same rule as Name: each committed
        /// string is replaced only by a non-null Over string.
        /// </summary>
        public virtual string FiberName { get; set; }
        public virtual string? FiberNameOver { get; set; }
        public virtual string FiberType { get; set; }
        public virtual string? FiberTypeOver { get; set; }
        public virtual string FiberManufacturer { get; set; }
        public virtual string? FiberManufacturerOver { get; set; }

        public virtual string PlasticName { get; set; }
        public virtual string? PlasticNameOver { get; set; }
        public virtual string PlasticType { get; set; }
        public virtual string? PlasticTypeOver { get; set; }
        public virtual string PlasticManufacturer { get; set; }
        public virtual string? PlasticManufacturerOver { get; set; }


        public virtual string Color { get; set; }
        public virtual string? ColorOver { get; set; }

        /// <summary>
        /// Numeric pairs use Nullable&lt;T&gt; on the Over side and FixChanges tests HasValue, so a
        /// staged 0 or 0.0 is a real edit that replaces the committed value; only null means
        /// unchanged.
        /// </summary>
        public virtual double FiberDiameter { get; set; }
        public virtual double? FiberDiameterOver { get; set; }

        public virtual double PlasticDiameter { get; set; }
        public virtual double? PlasticDiameterOver { get; set; }

        public virtual double ExtrusionMultiplierP { get; set; }
        public virtual double? ExtrusionMultiplierPOver { get; set; }

        public virtual int TemperaturePrint { get; set; }
        public virtual int? TemperaturePrintOver { get; set; }

        /// <summary>
        /// For bool pairs the Over side has three states: null leaves EnablePreheat as it is, while
        /// true and false are both edits, so staging false sets EnablePreheat to false on commit
        /// even if it was true.
        /// </summary>
        public virtual bool EnablePreheat { get; set; }
        public virtual bool? EnablePreheatOver { get; set; }
        public virtual int TemperaturePreheat { get; set; }
        public virtual int? TemperaturePreheatOver { get; set; }
        public virtual int BedTemperature { get; set; }
        public virtual int? BedTemperatureOver { get; set; }
        public virtual int ChamberTemperature { get; set; }
        public virtual int? ChamberTemperatureOver { get; set; }
        public virtual int TemperatureWait { get; set; }
        public virtual int? TemperatureWaitOver { get; set; }

        public virtual double FirstLayersHeight { get; set; }
        public virtual double? FirstLayersHeightOver { get; set; }
        public virtual int TemperatureOnFLs { get; set; }
        public virtual int? TemperatureOnFLsOver { get; set; }
        public virtual int BedTemperatureOnFLs { get; set; }
        public virtual int? BedTemperatureOnFLsOver { get; set; }

        /// <summary>
        /// EnablePrintCoolingOver works like EnablePreheatOver: false is a staged edit, not the
        /// absence of one.
        /// </summary>
        public virtual bool EnablePrintCooling { get; set; }
        public virtual bool? EnablePrintCoolingOver { get; set; }
        public virtual int RegularFanSpeed { get; set; }
        public virtual int? RegularFanSpeedOver { get; set; }
        public virtual double FirstLayersFanHeight { get; set; }
        public virtual double? FirstLayersFanHeightOver { get; set; }
        public virtual int FirstLayersFanSpeed { get; set; }
        public virtual int? FirstLayersFanSpeedOver { get; set; }

        public virtual double RetractionLengthOnTravel { get; set; }
        public virtual double? RetractionLengthOnTravelOver { get; set; }
        public virtual double RetractionLengthOnToolChange { get; set; }
        public virtual double? RetractionLengthOnToolChangeOver { get; set; }
        public virtual int ExtrusionSpeedP { get; set; }
        public virtual int? ExtrusionSpeedPOver { get; set; }
        public virtual double ExtraLengthP { get; set; }
        public virtual double? ExtraLengthPOver { get; set; }
        public virtual double ExtraLengthPOnToolChange { get; set; }
        public virtual double? ExtraLengthPOnToolChangeOver { get; set; }
        public virtual int RetractionSpeed { get; set; }
        public virtual int? RetractionSpeedOver { get; set; }

        public virtual int ExtrusionSpeedF { get; set; }
        public virtual int? ExtrusionSpeedFOver { get; set; }
        public virtual double ZHopF { get; set; }
        public virtual double? ZHopFOver { get; set; }
        public virtual double ZHopFPauseAdhesion { get; set; }
        public virtual double? ZHopFPauseAdhesionOver { get; set; }
        public virtual double FinishIroningDistance { get; set; }
        public virtual double? FinishIroningDistanceOver { get; set; }

        /// <summary>
        /// Cost, length and density values are stored exactly as given; nothing in this class
        /// computes with them or checks their sign or range.
        /// </summary>
        public virtual double LinearDensity { get; set; }
        public virtual double? LinearDensityOver { get; set; }
        public virtual double CostPerSpool { get; set; }
        public virtual double? CostPerSpoolOver { get; set; }
        public virtual double FiberSpoolLength { get; set; }
        public virtual double? FiberSpoolLengthOver { get; set; }

        public virtual double PrimingLineHeight { get; set; }
        public virtual double? PrimingLineHeightOver { get; set; }

        public virtual double PlasticDensity { get; set; }
        public virtual double? PlasticDensityOver { get; set; }
        public virtual double PlasticCostPerSpool { get; set; }
        public virtual double? PlasticCostPerSpoolOver { get; set; }
        public virtual double PlasticSpoolWeight { get; set; }
        public virtual double? PlasticSpoolWeightOver { get; set; }


        /// <summary>
        /// Description is the last pair handled by the constructor, FixChanges and ResetChanges,
        /// and the last entry in OverPropertyNames; each of those follows the declaration order
        /// used here.
        /// </summary>
        public virtual string Description { get; set; }
        public virtual string? DescriptionOver { get; set; }


        /// <summary>
        /// Leaves every property at its type default: Id is Guid.Empty, value types are 0 or false,
        /// every Over is null, and the non-nullable strings stay null until something assigns them.
        /// Being protected, it can be called only from this class or a derived one.
        /// </summary>
        protected Composite() { }

        /// <summary>
        /// Used only by Create, which needs a new Id but sets everything else through an object
        /// initializer; Id has no setter, so the initializer cannot assign it.
        /// </summary>
        private Composite(Guid id)
        {
            Id = id;
        }


        /// <summary>
        /// Rebuilds a complete profile from given values, including the Over values, so an instance
        /// can be created with edits still pending. Every argument is stored exactly as passed:
        /// nothing is checked against CompositeLimits and no null string is refused.
        /// </summary>
        public Composite(Guid id,
            Edition edition,
            bool isBelmetoApproved,
            int version,
            string name,
            string? nameOver,
            string fiberName,
            string? fiberNameOver,
            string fiberType,
            string? fiberTypeOver,
            string fiberManufacturer,
            string? fiberManufacturerOver,

            string plasticName,
            string? plasticNameOver,
            string plasticType,
            string? plasticTypeOver,
            string plasticManufacturer,
            string? plasticManufacturerOver,


            string color,
            string? colorOver,
            double fiberDiameter,
            double? fiberDiameterOver,
            double plasticDiameter,
            double? plasticDiameterOver,
            double extrusionMultiplierP,
            double? extrusionMultiplierPOver,

            int temperaturePrint,
            int? temperaturePrintOver,

            bool enablePreheat,
            bool? enablePreheatOver,
            int temperaturePreheat,
            int? temperaturePreheatOver,
            int bedTemperature,
            int? bedTemperatureOver,
            int chamberTemperature,
            int? chamberTemperatureOver,
            int temperatureWait,
            int? temperatureWaitOver,
            double firstLayersHeight,
            double? firstLayersHeightOver,
            int temperatureOnFLs,
            int? temperatureOnFLsOver,
            int bedTemperatureOnFLs,
            int? bedTemperatureOnFLsOver,
            bool enablePrintCooling,
            bool? enablePrintCoolingOver,
            int regularFanSpeed,

            int? regularFanSpeedOver,

            double firstLayersFanHeight,
            double? firstLayersFanHeightOver,
            int firstLayersFanSpeed,
            int? firstLayersFanSpeedOver,

            double retractionLengthOnTravel,
            double? retractionLengthOnTravelOver,
            double retractionLengthOnToolChange,
            double? retractionLengthOnToolChangeOver,
            int extrusionSpeedP,
            int? extrusionSpeedPOver,
            double extraLengthP,
            double? extraLengthPOver,
            double extraLengthPOnToolChange,
            double? extraLengthPOnToolChangeOver,
            int retractionSpeed,
            int? retractionSpeedOver,

            int extrusionSpeedF,
            int? extrusionSpeedFOver,
            double zHopF,
            double? zHopFOver,
            double zHopFPauseAdhesion,
            double? zHopFPauseAdhesionOver,
            double finishIroningDistance,
            double? finishIroningDistanceOver,

            double linearDensity,
            double? linearDensityOver,
            double costPerSpool,
            double? costPerSpoolOver,
            double fiberSpoolLength,
            double? fiberSpoolLengthOver,

            double primingLineHeight,
            double? primingLineHeightOver,

            double plasticDensity,
            double? plasticDensityOver,
            double plasticCostPerSpool,
            double? plasticCostPerSpoolOver,
            double plasticSpoolWeight,
            double? plasticSpoolWeightOver,

            string description,
            string? descriptionOver)
        {
            // Id is get-only and Edition and the approval flag are init-only, so this constructor
            // and Create are the only places that give them values.
            Id = id;
            Edition = edition;
            IsBelmetoApproved = isBelmetoApproved;
            Version = version;
            Name = name;
            NameOver = nameOver;

            FiberName = fiberName;
            FiberNameOver = fiberNameOver;
            FiberType = fiberType;
            FiberTypeOver = fiberTypeOver;
            FiberManufacturer = fiberManufacturer;
            FiberManufacturerOver = fiberManufacturerOver;

            PlasticName = plasticName;
            PlasticNameOver = plasticNameOver;
            PlasticType = plasticType;
            PlasticTypeOver = plasticTypeOver;
            PlasticManufacturer = plasticManufacturer;
            PlasticManufacturerOver = plasticManufacturerOver;


            Color = color;
            ColorOver = colorOver;
            FiberDiameter = fiberDiameter;
            FiberDiameterOver = fiberDiameterOver;
            PlasticDiameter = plasticDiameter;
            PlasticDiameterOver = plasticDiameterOver;
            ExtrusionMultiplierP = extrusionMultiplierP;
            ExtrusionMultiplierPOver = extrusionMultiplierPOver;

            TemperaturePrint = temperaturePrint;
            TemperaturePrintOver = temperaturePrintOver;

            EnablePreheat = enablePreheat;
            EnablePreheatOver = enablePreheatOver;
            TemperaturePreheat = temperaturePreheat;
            TemperaturePreheatOver = temperaturePreheatOver;
            BedTemperature = bedTemperature;
            BedTemperatureOver = bedTemperatureOver;
            ChamberTemperature = chamberTemperature;
            ChamberTemperatureOver = chamberTemperatureOver;
            TemperatureWait = temperatureWait;
            TemperatureWaitOver = temperatureWaitOver;
            FirstLayersHeight = firstLayersHeight;
            FirstLayersHeightOver = firstLayersHeightOver;
            TemperatureOnFLs = temperatureOnFLs;
            TemperatureOnFLsOver = temperatureOnFLsOver;
            BedTemperatureOnFLs = bedTemperatureOnFLs;
            BedTemperatureOnFLsOver = bedTemperatureOnFLsOver;
            EnablePrintCooling = enablePrintCooling;
            EnablePrintCoolingOver = enablePrintCoolingOver;
            RegularFanSpeed = regularFanSpeed;
            RegularFanSpeedOver = regularFanSpeedOver;
            FirstLayersFanHeight = firstLayersFanHeight;
            FirstLayersFanHeightOver = firstLayersFanHeightOver;
            FirstLayersFanSpeed = firstLayersFanSpeed;
            FirstLayersFanSpeedOver = firstLayersFanSpeedOver;

            RetractionLengthOnTravel = retractionLengthOnTravel;
            RetractionLengthOnTravelOver = retractionLengthOnTravelOver;
            RetractionLengthOnToolChange = retractionLengthOnToolChange;
            RetractionLengthOnToolChangeOver = retractionLengthOnToolChangeOver;
            ExtrusionSpeedP = extrusionSpeedP;
            ExtrusionSpeedPOver = extrusionSpeedPOver;
            ExtraLengthP = extraLengthP;
            ExtraLengthPOver = extraLengthPOver;
            ExtraLengthPOnToolChange = extraLengthPOnToolChange;
            ExtraLengthPOnToolChangeOver = extraLengthPOnToolChangeOver;
            RetractionSpeed = retractionSpeed;
            RetractionSpeedOver = retractionSpeedOver;

            ExtrusionSpeedF = extrusionSpeedF;
            ExtrusionSpeedFOver = extrusionSpeedFOver;
            ZHopF = zHopF;
            ZHopFOver = zHopFOver;
            ZHopFPauseAdhesion = zHopFPauseAdhesion;
            ZHopFPauseAdhesionOver = zHopFPauseAdhesionOver;
            FinishIroningDistance = finishIroningDistance;
            FinishIroningDistanceOver = finishIroningDistanceOver;

            LinearDensity = linearDensity;
            LinearDensityOver = linearDensityOver;
            CostPerSpool = costPerSpool;
            CostPerSpoolOver = costPerSpoolOver;
            FiberSpoolLength = fiberSpoolLength;
            FiberSpoolLengthOver = fiberSpoolLengthOver;

            PrimingLineHeight = primingLineHeight;
            PrimingLineHeightOver = primingLineHeightOver;

            PlasticDensity = plasticDensity;
            PlasticDensityOver = plasticDensityOver;
            PlasticCostPerSpool = plasticCostPerSpool;
            PlasticCostPerSpoolOver = plasticCostPerSpoolOver;
            PlasticSpoolWeight = plasticSpoolWeight;
            PlasticSpoolWeightOver = plasticSpoolWeightOver;


            Description = description;
            DescriptionOver = descriptionOver;
        }


        /// <summary>
        /// Commits staged edits: for each pair whose Over is set, the Over value overwrites the
        /// committed one, then every Over is cleared. For example, FiberDiameter 1.75 with
        /// FiberDiameterOver 1.8 ends as FiberDiameter 1.8 and FiberDiameterOver null, while
        /// TemperaturePrint 220 with TemperaturePrintOver null stays 220. With nothing staged, no
        /// committed value changes.
        /// </summary>
        public virtual void FixChanges()
        {
            // String pairs are tested for null, not for empty or whitespace, so a staged empty
            // string is copied.
            if (NameOver is not null)
            {
                Name = NameOver;
            }

            if (FiberNameOver is not null)
            {
                FiberName = FiberNameOver;
            }

            if (FiberTypeOver is not null)
            {
                FiberType = FiberTypeOver;
            }

            if (FiberManufacturerOver is not null)
            {
                FiberManufacturer = FiberManufacturerOver;
            }

            if (PlasticNameOver is not null)
            {
                PlasticName = PlasticNameOver;
            }

            if (PlasticTypeOver is not null)
            {
                PlasticType = PlasticTypeOver;
            }

            if (PlasticManufacturerOver is not null)
            {
                PlasticManufacturer = PlasticManufacturerOver;
            }

            if (ColorOver is not null)
            {
                Color = ColorOver;
            }

            // From here on the nullable value types are tested with HasValue, so a staged 0 is
            // copied like any other value.
            if (FiberDiameterOver.HasValue)
            {
                FiberDiameter = FiberDiameterOver.Value;
            }

            if (PlasticDiameterOver.HasValue)
            {
                PlasticDiameter = PlasticDiameterOver.Value;
            }

            if (ExtrusionMultiplierPOver.HasValue)
            {
                ExtrusionMultiplierP = ExtrusionMultiplierPOver.Value;
            }

            if (TemperaturePrintOver.HasValue)
            {
                TemperaturePrint = TemperaturePrintOver.Value;
            }

            // EnablePreheatOver set to false passes HasValue, so EnablePreheat becomes false.
            if (EnablePreheatOver.HasValue)
            {
                EnablePreheat = EnablePreheatOver.Value;
            }

            if (TemperaturePreheatOver.HasValue)
            {
                TemperaturePreheat = TemperaturePreheatOver.Value;
            }

            if (BedTemperatureOver.HasValue)
            {
                BedTemperature = BedTemperatureOver.Value;
            }

            if (ChamberTemperatureOver.HasValue)
            {
                ChamberTemperature = ChamberTemperatureOver.Value;
            }

            if (TemperatureWaitOver.HasValue)
            {
                TemperatureWait = TemperatureWaitOver.Value;
            }

            if (FirstLayersHeightOver.HasValue)
            {
                FirstLayersHeight = FirstLayersHeightOver.Value;
            }

            if (TemperatureOnFLsOver.HasValue)
            {
                TemperatureOnFLs = TemperatureOnFLsOver.Value;
            }

            if (BedTemperatureOnFLsOver.HasValue)
            {
                BedTemperatureOnFLs = BedTemperatureOnFLsOver.Value;
            }

            if (EnablePrintCoolingOver.HasValue)
            {
                EnablePrintCooling = EnablePrintCoolingOver.Value;
            }

            if (RegularFanSpeedOver.HasValue)
            {
                RegularFanSpeed = RegularFanSpeedOver.Value;
            }

            if (FirstLayersFanHeightOver.HasValue)
            {
                FirstLayersFanHeight = FirstLayersFanHeightOver.Value;
            }

            if (FirstLayersFanSpeedOver.HasValue)
            {
                FirstLayersFanSpeed = FirstLayersFanSpeedOver.Value;
            }

            if (RetractionLengthOnTravelOver.HasValue)
            {
                RetractionLengthOnTravel = RetractionLengthOnTravelOver.Value;
            }

            if (RetractionLengthOnToolChangeOver.HasValue)
            {
                RetractionLengthOnToolChange = RetractionLengthOnToolChangeOver.Value;
            }

            if (ExtrusionSpeedPOver.HasValue)
            {
                ExtrusionSpeedP = ExtrusionSpeedPOver.Value;
            }

            if (ExtraLengthPOver.HasValue)
            {
                ExtraLengthP = ExtraLengthPOver.Value;
            }

            if (ExtraLengthPOnToolChangeOver.HasValue)
            {
                ExtraLengthPOnToolChange = ExtraLengthPOnToolChangeOver.Value;
            }

            if (RetractionSpeedOver.HasValue)
            {
                RetractionSpeed = RetractionSpeedOver.Value;
            }

            if (ExtrusionSpeedFOver.HasValue)
            {
                ExtrusionSpeedF = ExtrusionSpeedFOver.Value;
            }

            if (ZHopFOver.HasValue)
            {
                ZHopF = ZHopFOver.Value;
            }

            if (ZHopFPauseAdhesionOver.HasValue)
            {
                ZHopFPauseAdhesion = ZHopFPauseAdhesionOver.Value;
            }

            if (FinishIroningDistanceOver.HasValue)
            {
                FinishIroningDistance = FinishIroningDistanceOver.Value;
            }

            if (LinearDensityOver.HasValue)
            {
                LinearDensity = LinearDensityOver.Value;
            }

            if (CostPerSpoolOver.HasValue)
            {
                CostPerSpool = CostPerSpoolOver.Value;
            }

            if (FiberSpoolLengthOver.HasValue)
            {
                FiberSpoolLength = FiberSpoolLengthOver.Value;
            }

            if (PrimingLineHeightOver.HasValue)
            {
                PrimingLineHeight = PrimingLineHeightOver.Value;
            }

            if (PlasticDensityOver.HasValue)
            {
                PlasticDensity = PlasticDensityOver.Value;
            }

            if (PlasticCostPerSpoolOver.HasValue)
            {
                PlasticCostPerSpool = PlasticCostPerSpoolOver.Value;
            }

            if (PlasticSpoolWeightOver.HasValue)
            {
                PlasticSpoolWeight = PlasticSpoolWeightOver.Value;
            }

            // DescriptionOver is a string pair, so this last check goes back to the null test used
            // for the strings at the top.
            if (DescriptionOver is not null)
            {
                Description = DescriptionOver;
            }

            // This call must come after the copies: clearing first would set every Over to null
            // and the commit would copy nothing. Because every Over is null afterwards, a second
            // FixChanges called right away changes nothing.
            ResetChanges();
        }

        /// <summary>
        /// Discards all staged edits without touching the committed values, and also serves as the
        /// last step of FixChanges. Every Over, whether a string or a nullable value type, is set
        /// to null, so calling it twice has the same result as calling it once.
        /// </summary>
        public virtual void ResetChanges()
        {
            NameOver = null;

            FiberNameOver = null;
            FiberTypeOver = null;
            FiberManufacturerOver = null;

            PlasticNameOver = null;
            PlasticTypeOver = null;
            PlasticManufacturerOver = null;


            ColorOver = null;
            FiberDiameterOver = null;
            PlasticDiameterOver = null;
            ExtrusionMultiplierPOver = null;

            TemperaturePrintOver = null;

            EnablePreheatOver = null;
            TemperaturePreheatOver = null;
            BedTemperatureOver = null;
            ChamberTemperatureOver = null;
            TemperatureWaitOver = null;
            FirstLayersHeightOver = null;
            TemperatureOnFLsOver = null;
            BedTemperatureOnFLsOver = null;
            EnablePrintCoolingOver = null;
            RegularFanSpeedOver = null;
            FirstLayersFanHeightOver = null;
            FirstLayersFanSpeedOver = null;

            RetractionLengthOnTravelOver = null;
            RetractionLengthOnToolChangeOver = null;
            ExtrusionSpeedPOver = null;
            ExtraLengthPOver = null;
            ExtraLengthPOnToolChangeOver = null;
            RetractionSpeedOver = null;

            ExtrusionSpeedFOver = null;
            ZHopFOver = null;
            ZHopFPauseAdhesionOver = null;
            FinishIroningDistanceOver = null;

            LinearDensityOver = null;
            CostPerSpoolOver = null;
            FiberSpoolLengthOver = null;

            PrimingLineHeightOver = null;

            PlasticDensityOver = null;
            PlasticCostPerSpoolOver = null;
            PlasticSpoolWeightOver = null;

            DescriptionOver = null;
        }


        /// <summary>
        /// The attribute only excludes this method from code coverage measurement; it has no effect
        /// at run time.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Composite Create()
        {
            // A new CompositeLimits is created on every call and read only for the DefaultValue of
            // each entry.
            var limits = new CompositeLimits();
            // The private constructor supplies a new random Guid for Id. The initializer then sets
            // Edition and the approval flag through their private init accessors, and sets each
            // committed setting to its default.
            var composite = new Composite(Guid.NewGuid())
            {
                IsBelmetoApproved = false,
                Version = limits.Version.DefaultValue,
                Edition = limits.Edition.DefaultValue,
                Name = limits.Name.DefaultValue,

                FiberName = limits.FiberName.DefaultValue,
                FiberType = limits.FiberType.DefaultValue,
                FiberManufacturer = limits.FiberManufacturer.DefaultValue,

                PlasticName = limits.PlasticName.DefaultValue,
                PlasticType = limits.PlasticType.DefaultValue,
                PlasticManufacturer = limits.PlasticManufacturer.DefaultValue,

                Color = limits.Color.DefaultValue,
                FiberDiameter = limits.FiberDiameter.DefaultValue,
                PlasticDiameter = limits.PlasticDiameter.DefaultValue,
                ExtrusionMultiplierP = limits.ExtrusionMultiplierP.DefaultValue,
                TemperaturePrint = limits.TemperaturePrint.DefaultValue,
                EnablePreheat = limits.EnablePreheat.DefaultValue,
                TemperaturePreheat = limits.TemperaturePreheat.DefaultValue,
                BedTemperature = limits.BedTemperature.DefaultValue,
                ChamberTemperature = limits.ChamberTemperature.DefaultValue,
                TemperatureWait = limits.TemperatureWait.DefaultValue,
                FirstLayersHeight = limits.FirstLayersHeight.DefaultValue,
                TemperatureOnFLs = limits.TemperatureOnFLs.DefaultValue,
                BedTemperatureOnFLs = limits.BedTemperatureOnFLs.DefaultValue,
                EnablePrintCooling = limits.EnablePrintCooling.DefaultValue,
                RegularFanSpeed = limits.RegularFanSpeed.DefaultValue,
                FirstLayersFanHeight = limits.FirstLayersFanHeight.DefaultValue,
                FirstLayersFanSpeed = limits.FirstLayersFanSpeed.DefaultValue,

                RetractionLengthOnTravel = limits.RetractionLengthOnTravel.DefaultValue,
                RetractionLengthOnToolChange = limits.RetractionLengthOnToolChange.DefaultValue,
                ExtrusionSpeedP = limits.ExtrusionSpeedP.DefaultValue,
                ExtraLengthP = limits.ExtraLengthP.DefaultValue,
                ExtraLengthPOnToolChange = limits.ExtraLengthPOnToolChange.DefaultValue,
                RetractionSpeed = limits.RetractionSpeed.DefaultValue,

                ExtrusionSpeedF = limits.ExtrusionSpeedF.DefaultValue,
                ZHopF = limits.ZHopF.DefaultValue,
                ZHopFPauseAdhesion = limits.ZHopFPauseAdhesion.DefaultValue,
                FinishIroningDistance = limits.FinishIroningDistance.DefaultValue,

                LinearDensity = limits.LinearDensity.DefaultValue,
                CostPerSpool = limits.CostPerSpool.DefaultValue,
                FiberSpoolLength = limits.FiberSpoolLength.DefaultValue,

                PrimingLineHeight = limits.PrimingLineHeight.DefaultValue,

                PlasticDensity = limits.PlasticDensity.DefaultValue,
                PlasticCostPerSpool = limits.PlasticCostPerSpool.DefaultValue,
                PlasticSpoolWeight = limits.PlasticSpoolWeight.DefaultValue,

                Description = limits.Description.DefaultValue,
            };
            // No Over property is set, so the new profile has no staged edits and FixChanges on it
            // changes nothing.
            return composite;
        }


        /// <summary>
        /// Names of the Over properties as plain strings, in declaration order, one per pair. The
        /// compiler does not check these names, so renaming or adding an Over property needs a
        /// matching change here. The field is readonly but the List is not, so code holding it can
        /// still add or remove entries, and because the field is static every user sees that
        /// change.
        /// </summary>
        public static readonly List<string> OverPropertyNames = new()
        {
            "NameOver",

            "FiberNameOver",
            "FiberTypeOver",
            "FiberManufacturerOver",

            "PlasticNameOver",
            "PlasticTypeOver",
            "PlasticManufacturerOver",


            "ColorOver",
            "FiberDiameterOver",
            "PlasticDiameterOver",
            "ExtrusionMultiplierPOver",

            "TemperaturePrintOver",

            "EnablePreheatOver",
            "TemperaturePreheatOver",
            "BedTemperatureOver",
            "ChamberTemperatureOver",
            "TemperatureWaitOver",
            "FirstLayersHeightOver",
            "TemperatureOnFLsOver",
            "BedTemperatureOnFLsOver",
            "EnablePrintCoolingOver",
            "RegularFanSpeedOver",
            "FirstLayersFanHeightOver",
            "FirstLayersFanSpeedOver",

            "RetractionLengthOnTravelOver",
            "RetractionLengthOnToolChangeOver",
            "ExtrusionSpeedPOver",
            "ExtraLengthPOver",
            "ExtraLengthPOnToolChangeOver",
            "RetractionSpeedOver",

            "ExtrusionSpeedFOver",
            "ZHopFOver",
            "ZHopFPauseAdhesionOver",
            "FinishIroningDistanceOver",

            "LinearDensityOver",
            "CostPerSpoolOver",
            "FiberSpoolLengthOver",

            "PrimingLineHeightOver",

            "PlasticDensityOver",
            "PlasticCostPerSpoolOver",
            "PlasticSpoolWeightOver",

            "DescriptionOver"
        };
    }
}
