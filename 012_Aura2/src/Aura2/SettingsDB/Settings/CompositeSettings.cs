/*
 * Holds one composite material profile: a fixed set of fiber and plastic parameters, each wrapped
 * in a ValueSimple or ValueMaxMin holder and tagged with attributes giving its data names,
 * default, optional numeric bounds and editions. All construction goes through BaseSettings,
 * whether from defaults, a DataRow, another instance or JSON, and the Guid overload also assigns a
 * guid afterwards. Newtonsoft writes the members marked JsonProperty and skips the JsonIgnore
 * ones, which are the edition package, the Material alias and the derived integer views.
 * GetVersion reports a value taken from the settings hash, not from the Version member.
 */
using Aura2.SettingsDB.Attributes;
using Aura2.SettingsDB.ValueGeneric;
using g3;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using Aura2.LM.Enums;
using Aura2.SettingsDB.Settings;

namespace Aura2.SettingsDB.Settings
{
    /// <summary>
    /// Implements both material interfaces on the same instance, so callers reach the material data
    /// through Material without needing a separate object.
    /// </summary>
    [TableName("Composite")]
    public class CompositeSettings : BaseSettings, IMaterial, IBelmetoApproved
    {
    /// <summary>
    /// Returns the instance itself rather than a wrapper, so anything changed through Material
    /// changes these settings.
    /// </summary>
    [JsonIgnore] public IMaterial Material => this;

        /// <summary>
        /// Excluded from JSON, so deserializing never sets this package; it keeps whatever value
        /// construction leaves in the backing field.
        /// </summary>
        [JsonIgnore]
        [DataName("EditionPackage")]
        [Default(Edition.OPEN)]
        public EditionPackage EditionPackage
        {
            get => _editionPackage;
            protected set
            {
                // Returning on an equal value means OnPropertyChanged fires only on a real change,
                // so assigning the same package twice raises no notification.
                if (_editionPackage == value) return;

                _editionPackage = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Protected so subclasses can write it directly, but a direct write skips the equality
        /// check and the change notification in the setter.
        /// </summary>
        protected EditionPackage _editionPackage;

        /// <summary>
        /// Name, Description and Version are the only members tagged for the NEAT, EXT and OPEN
        /// editions together; every other value member is tagged OPEN only, and IsBelmetoApproved
        /// has no Edition tag at all.
        /// </summary>
        [DataName("Name")]
        [DataNameOver("NameOver")]
        [Default("Composite material")]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> Name { get; protected set; }
        [DataName("FiberName")]
        [DataNameOver("FiberNameOver")]
        [Default("Fiber name")]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> FiberName { get; protected set; }
        [DataName("FiberType")]
        [DataNameOver("FiberTypeOver")]
        [Default("Carbon")]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> FiberType { get; protected set; }
        [DataName("FiberManufacturer")]
        [DataNameOver("FiberManufacturerOver")]
        [Default("Belmeto")]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> FiberManufacturer { get; protected set; }
        [DataName("PlasticName")]
        [DataNameOver("PlasticNameOver")]
        [Default("Plastic name")]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> PlasticName { get; protected set; }
        [DataName("PlasticType")]
        [DataNameOver("PlasticTypeOver")]
        [Default("PLA")]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> PlasticType { get; protected set; }
        [DataName("PlasticManufacturer")]
        [DataNameOver("PlasticManufacturerOver")]
        [Default("")]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> PlasticManufacturer { get; protected set; }
        [DataName("Color")]
        [DataNameOver("ColorOver")]
        [Default("#FFFFFFFF")]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> Color { get; protected set; }
        /// <summary>
        /// Bounds run from 0.1 to 2 with a default of 0.35; in every MinValue and MaxValue pair in
        /// this class the default lies inside its range.
        /// </summary>
        [DataName("FiberDiameter")]
        [DataNameOver("FiberDiameterOver")]
        [Default(0.35d)]
        [MinValue(0.1)]
        [MaxValue(2d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> FiberDiameter { get; protected set; }
        /// <summary>
        /// Multiplies FiberDiameter.Total by the factor from ConstantProvider.NumericConstants(9)
        /// and casts to int, which truncates toward zero, so a product of 349.9 becomes 349, not
        /// 350. Small floating error in Total can therefore cost one unit.
        /// </summary>
        [JsonIgnore]
        public int FiberDiameterUM => (int)(FiberDiameter.Total * ConstantProvider.NumericConstants(9));
        [DataName("PlasticDiameter")]
        [DataNameOver("PlasticDiameterOver")]
        [Default(1.75d)]
        [MinValue(0.1)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> PlasticDiameter { get; protected set; }
        [DataName("ExtrusionMultiplierP")]
        [DataNameOver("ExtrusionMultiplierPOver")]
        [Default(1.0d)]
        [MinValue(0.1)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> ExtrusionMultiplierP { get; protected set; }
        [DataName("TemperaturePrint")]
        [DataNameOver("TemperaturePrintOver")]
        [Default(200)]
        [MinValue(50)]
        [MaxValue(500)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> TemperaturePrint { get; protected set; }
        /// <summary>
        /// This flag and TemperaturePreheat are independent values; nothing in this class links the
        /// preheat temperature to whether preheat is enabled.
        /// </summary>
        [DataName("EnablePreheat")]
        [DataNameOver("EnablePreheatOver")]
        [Default(false)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> EnablePreheat { get; protected set; }
        [DataName("TemperaturePreheat")]
        [DataNameOver("TemperaturePreheatOver")]
        [Default(180)]
        [MinValue(20)]
        [MaxValue(500)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> TemperaturePreheat { get; protected set; }
        [DataName("BedTemperature")]
        [DataNameOver("BedTemperatureOver")]
        [Default(40)]
        [MinValue(20)]
        [MaxValue(500)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> BedTemperature { get; protected set; }
        /// <summary>
        /// Chamber temperature is the only temperature allowed down to 0; the bed, preheat and wait
        /// temperatures stop at 20, and the print and first-layer temperatures stop at 50.
        /// </summary>
        [DataName("ChamberTemperature")]
        [DataNameOver("ChamberTemperatureOver")]
        [Default(25)]
        [MinValue(0)]
        [MaxValue(500)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> ChamberTemperature { get; protected set; }
        [DataName("TemperatureWait")]
        [DataNameOver("TemperatureWaitOver")]
        [Default(150)]
        [MinValue(20)]
        [MaxValue(500)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> TemperatureWait { get; protected set; }
        /// <summary>
        /// The first-layer height and its temperatures below are separate members from the regular
        /// values, with their own defaults of 210 for the print temperature and 40 for the bed.
        /// </summary>
        [DataName("FirstLayersHeight")]
        [DataNameOver("FirstLayersHeightOver")]
        [Default(0.5d)]
        [MinValue(0d)]
        [MaxValue(10000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> FirstLayersHeight { get; protected set; }
        /// <summary>
        /// Same truncating conversion as FiberDiameterUM, applied to FirstLayersHeight.Total; with
        /// the 0.5 default the result is half the factor, minus any fraction dropped by the cast.
        /// </summary>
        [JsonIgnore]
        public int FirstLayersHeightUM => (int)(FirstLayersHeight.Total * ConstantProvider.NumericConstants(9));
        [DataName("TemperatureOnFLs")]
        [DataNameOver("TemperatureOnFLsOver")]
        [Default(210)]
        [MinValue(50)]
        [MaxValue(500)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> TemperatureOnFLs { get; protected set; }
        [DataName("BedTemperatureOnFLs")]
        [DataNameOver("BedTemperatureOnFLsOver")]
        [Default(40)]
        [MinValue(20)]
        [MaxValue(500)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> BedTemperatureOnFLs { get; protected set; }
        /// <summary>
        /// Only the on/off state lives here; RegularFanSpeed and the first-layer fan values are
        /// kept as separate members whether or not this flag is set.
        /// </summary>
        [DataName("EnablePrintCooling")]
        [DataNameOver("EnablePrintCoolingOver")]
        [Default(false)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> EnablePrintCooling { get; protected set; }
        /// <summary>
        /// Fan speeds are bounded to 0 through 100, with default 50 for regular printing and 25 for
        /// the first layers.
        /// </summary>
        [DataName("RegularFanSpeed")]
        [DataNameOver("RegularFanSpeedOver")]
        [Default(50)]
        [MinValue(0)]
        [MaxValue(100)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> RegularFanSpeed { get; protected set; }
        [DataName("FirstLayersFanHeight")]
        [DataNameOver("FirstLayersFanHeightOver")]
        [Default(0.5d)]
        [MinValue(0d)]
        [MaxValue(1000000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> FirstLayersFanHeight { get; protected set; }
        [DataName("FirstLayersFanSpeed")]
        [DataNameOver("FirstLayersFanSpeedOver")]
        [Default(25)]
        [MinValue(0)]
        [MaxValue(100)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> FirstLayersFanSpeed { get; protected set; }
        /// <summary>
        /// Travel and tool-change retraction share the range 0 to 1000 but default differently, 4.5
        /// and 15.
        /// </summary>
        [DataName("RetractionLengthOnTravel")]
        [DataNameOver("RetractionLengthOnTravelOver")]
        [Default(4.5d)]
        [MinValue(0d)]
        [MaxValue(1000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> RetractionLengthOnTravel { get; protected set; }
        [DataName("RetractionLengthOnToolChange")]
        [DataNameOver("RetractionLengthOnToolChangeOver")]
        [Default(15d)]
        [MinValue(0d)]
        [MaxValue(1000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> RetractionLengthOnToolChange { get; protected set; }
        [DataName("ExtrusionSpeedP")]
        [DataNameOver("ExtrusionSpeedPOver")]
        [Default(6)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> ExtrusionSpeedP { get; protected set; }
        /// <summary>
        /// ExtraLengthP and ExtraLengthPOnToolChange are the only members whose range goes below
        /// zero, from -1000 to 1000, so a negative value is valid input here.
        /// </summary>
        [DataName("ExtraLengthP")]
        [DataNameOver("ExtraLengthPOver")]
        [Default(0d)]
        [MinValue(-1000d)]
        [MaxValue(1000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> ExtraLengthP { get; protected set; }
        [DataName("ExtraLengthPOnToolChange")]
        [DataNameOver("ExtraLengthPOnToolChangeOver")]
        [Default(0d)]
        [MinValue(-1000d)]
        [MaxValue(1000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> ExtraLengthPOnToolChange { get; protected set; }
        [DataName("RetractionSpeed")]
        [DataNameOver("RetractionSpeedOver")]
        [Default(10)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> RetractionSpeed { get; protected set; }
        /// <summary>
        /// Tagged with the data names ExtrusionSpeedF and ExtrusionSpeedFOver while the property is
        /// ExtraSpeedF, so the attribute strings, not the property name, must be kept when renaming
        /// either.
        /// </summary>
        [DataName("ExtrusionSpeedF")]
        [DataNameOver("ExtrusionSpeedFOver")]
        [Default(10)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> ExtraSpeedF { get; protected set; }
        [DataName("ZHopF")]
        [DataNameOver("ZHopFOver")]
        [Default(0.5)]
        [MinValue(0d)]
        [MaxValue(100d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> ZHopF { get; protected set; }
        /// <summary>
        /// Same truncating conversion as FiberDiameterUM, applied to ZHopF.Total.
        /// </summary>
        [JsonIgnore]
        public int ZHopFUM => (int)(ZHopF.Total * ConstantProvider.NumericConstants(9));
        [DataName("ZHopFPauseAdhesion")]
        [DataNameOver("ZHopFPauseAdhesionOver")]
        [Default(1.0)]
        [MinValue(0d)]
        [MaxValue(1000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> ZHopFPauseAdhesion { get; protected set; }
        [DataName("FinishIroningDistance")]
        [DataNameOver("FinishIroningDistanceOver")]
        [Default(2d)]
        [MinValue(0d)]
        [MaxValue(1000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> FinishIroningDistance { get; protected set; }
        /// <summary>
        /// Same truncating conversion as FiberDiameterUM, applied to FinishIroningDistance.Total.
        /// </summary>
        [JsonIgnore]
        public int FinishIroningDistanceUM => (int)(FinishIroningDistance.Total * ConstantProvider.NumericConstants(9));
        /// <summary>
        /// LinearDensity, CostPerSpool and FiberSpoolLength describe the fiber supply;
        /// LinearDensity and FiberSpoolLength have positive minimums of 1 and 0.1, while cost may
        /// be 0.
        /// </summary>
        [DataName("LinearDensity")]
        [DataNameOver("LinearDensityOver")]
        [Default(150d)]
        [MinValue(1d)]
        [MaxValue(1000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> LinearDensity { get; protected set; }
        [DataName("CostPerSpool")]
        [DataNameOver("CostPerSpoolOver")]
        [Default(140d)]
        [MinValue(0d)]
        [MaxValue(10000000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> CostPerSpool { get; protected set; }
        [DataName("FiberSpoolLength")]
        [DataNameOver("FiberSpoolLengthOver")]
        [Default(1000d)]
        [MinValue(0.1)]
        [MaxValue(100000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> FiberSpoolLength { get; protected set; }
        [DataName("PrimingLineHeight")]
        [DataNameOver("PrimingLineHeightOver")]
        [Default(0.175d)]
        [MinValue(0.05)]
        [MaxValue(100d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> PrimingLineHeight { get; protected set; }
        /// <summary>
        /// PlasticDensity, PlasticCostPerSpool and PlasticSpoolWeight describe the plastic supply;
        /// density and weight have positive minimums of 0.1 and 1, while cost may be 0.
        /// </summary>
        [DataName("PlasticDensity")]
        [DataNameOver("PlasticDensityOver")]
        [Default(1.23d)]
        [MinValue(0.1)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> PlasticDensity { get; protected set; }
        [DataName("PlasticCostPerSpool")]
        [DataNameOver("PlasticCostPerSpoolOver")]
        [Default(20d)]
        [MinValue(0d)]
        [MaxValue(10000000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> PlasticCostPerSpool { get; protected set; }
        [DataName("PlasticSpoolWeight")]
        [DataNameOver("PlasticSpoolWeightOver")]
        [Default(1000d)]
        [MinValue(1d)]
        [MaxValue(20000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> PlasticSpoolWeight { get; protected set; } //in g
        [DataName("Description")]
        [DataNameOver("DescriptionOver")]
        [Default("")]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> Description { get; protected set; }
        /// <summary>
        /// This member is separate from GetVersion, which reads the settings hash instead, so
        /// changing one does not set the other.
        /// </summary>
        [DataName("Version")]
        [DataNameOver("VersionOver")]
        [Default(1)]
        [MinValue(0)]
        [MaxValue(214748364)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> Version { get; protected set; }
        /// <summary>
        /// Carries CantBeFilledFrom and, unlike every other value member here, no Edition tag.
        /// </summary>
        [DataName("IsBelmetoApproved")]
        [DataNameOver("IsBelmetoApprovedOver")]
        [Default(false)]
        [CantBeFilledFrom()]
        [JsonProperty]
        public ValueSimple<bool> IsBelmetoApproved { get; protected set; }

        /// <summary>
        /// Returns the Total of the object from GetSettingsHash, so the reported version follows
        /// whatever that hash covers and never reads the Version member.
        /// </summary>
        public override int GetVersion() => this.GetSettingsHash().Total;

        #region -------------------- Constructors --------------------
        /// <summary>
        /// Create default settings
        /// </summary>
        /// <param name="isTemp"></param>
        public CompositeSettings(bool isTemp) : base(isTemp) { }

        /// <summary>
        /// Create settings from BD
        /// </summary> 
        /// <param name="row"></param>
        public CompositeSettings(DataRow row) : base(row) { }

        /// <summary>
        /// Create settings from other
        /// </summary> 
        /// <param name="settings"></param>
        public CompositeSettings(CompositeSettings settings) : base(settings) { }

        /// <summary>
        /// Create settings from BD search
        /// </summary>
        /// <param name="guid"></param>
        public CompositeSettings(Guid guid, bool isTemp) : base(isTemp)
        {
            // Runs only after base(isTemp) has finished, so the guid is applied on top of all base
            // initialization for the temporary or stored case.
            this.SetBaseGuid(guid);
        }

        /// <summary>
        /// Create settings for json
        /// </summary>  
        [JsonConstructor]
        public CompositeSettings() { }
        #endregion
    }
}
