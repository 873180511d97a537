/*
 * Holds a plastic material's settings as typed value wrappers and presents the same object as its
 * own IMaterial. Most properties pair a private ValueSimple or ValueMaxMin field with a protected
 * setter. Their data name, Over name, default, bounds and edition flags are declared in
 * attributes, not applied by code in this class. MaxVolumetricSpeed and RetractBeforeWipePercent
 * have no data-name attributes, so every constructor builds them itself and the copy constructor
 * copies them explicitly. A few read-only properties scale a double setting by 1000 into an int,
 * and GetVersion reports the Version setting's Total.
 */
using Aura2.LM.Enums;
using Aura2.SettingsDB.Attributes;
using Aura2.SettingsDB.ValueGeneric;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.CompilerServices;

namespace Aura2.SettingsDB.Settings
{
    [TableName("Plastic")]
    public class PlasticSettings :
        BaseSettings,
        IMaterial, IBelmetoApproved
    {
    /// <summary>
    /// Returns this instance itself, not a copy, so anything changed through Material changes these
    /// settings.
    /// </summary>
    [JsonIgnore] public IMaterial Material => this;

        #region Plastic Properties

        /// <summary>
        /// Protected backing field, so subclasses can write it directly and skip the change
        /// notification raised by the property setter.
        /// </summary>
        protected EditionPackage _editionPackage;
        [JsonIgnore]
        [DataName("EditionPackage")]
        [Default(Edition.OPEN)]
        public EditionPackage EditionPackage
        {
            get { return _editionPackage; }
            // Only this class and subclasses can change the package; outside code sees a read-only
            // property.
            protected set
            {
                // Returns early when == reports the same value, so OnPropertyChanged fires only on
                // an actual change and assigning one package twice notifies at most once.
                if (_editionPackage == value) return;
                _editionPackage = value;
                OnPropertyChanged(nameof(EditionPackage));
            }
        }

        /// <summary>
        /// Like the other wrapped settings below, the protected setter replaces the whole wrapper,
        /// with no change notification, no null check and no range check.
        /// </summary>
        private ValueSimple<string> _Name;
        [DataName("Name")]
        [DataNameOver("NameOver")]
        [Default("Plastic material")]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> Name {
            get { return _Name; }
            protected set { _Name = value; }
        }

        private ValueSimple<string> _PlasticType;
        [DataName("PlasticType")]
        [DataNameOver("PlasticTypeOver")]
        [Default("PLA")]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> PlasticType
        {
            get { return _PlasticType; }
            protected set { _PlasticType = value; }
        }

        /// <summary>
        /// Manufacturer and Color list only the OPEN edition, while Name, PlasticType, Description
        /// and Version list NEAT, EXT and OPEN.
        /// </summary>
        private ValueSimple<string> _Manufacturer;
        [DataName("Manufacturer")]
        [DataNameOver("ManufacturerOver")]
        [Default("")]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> Manufacturer
        {
            get { return _Manufacturer; }
            protected set { _Manufacturer = value; }
        }

        private ValueSimple<string> _Color;
        [DataName("Color")]
        [DataNameOver("ColorOver")]
        [Default("#FFFFFFFF")]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> Color
        {
            get { return _Color; }
            protected set { _Color = value; }
        }

        /// <summary>
        /// The 0.1 to 10 bounds and the 1.75 default exist only as attributes; the setter stores
        /// whatever wrapper it is given.
        /// </summary>
        private ValueMaxMin<double> _FilamentDiameter;
        [DataName("FilamentDiameter")]
        [DataNameOver("FilamentDiameterOver")]
        [Default(1.75)]
        [MinValue(0.1)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> FilamentDiameter
        {
            get { return _FilamentDiameter; }
            protected set { _FilamentDiameter = value; }
        }

        /// <summary>
        /// These constants feed both the attributes on MaxVolumetricSpeed and
        /// CreateMaxVolumetricSpeed, so the declared and the constructed bounds stay the same:
        /// default 25 in the range 0.5 to 200.
        /// </summary>
        private const double MaxVolumetricSpeed_Default = 25;
        private const double MaxVolumetricSpeed_Min = 0.5;
        private const double MaxVolumetricSpeed_Max = 200;
        /// <summary>
        /// Unlike its neighbours, the property has no DataName or DataNameOver attribute, and each
        /// constructor creates this field explicitly.
        /// </summary>
        private ValueMaxMin<double> _MaxVolumetricSpeed;
        [Default(MaxVolumetricSpeed_Default)]
        [MinValue(MaxVolumetricSpeed_Min)]
        [MaxValue(MaxVolumetricSpeed_Max)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> MaxVolumetricSpeed
        {
            get { return _MaxVolumetricSpeed; }
            protected set
            {
                // Builds a new wrapper instead of storing the incoming one. A null value gives a
                // wrapper at the default 25 with a null edition. Otherwise only BaseValue and
                // Edition are carried over, inside this property's fixed bounds, so other state on
                // the passed object is dropped and the caller's instance is not kept.
                _MaxVolumetricSpeed = CreateMaxVolumetricSpeed(value == null ? MaxVolumetricSpeed_Default : value.BaseValue, value?.Edition);
            }
        }

        /// <summary>
        /// Every MaxVolumetricSpeed wrapper in this class comes from here, from both the setter and
        /// each constructor, so its min, max and default always come from the constants above.
        /// </summary>
        private static ValueMaxMin<double> CreateMaxVolumetricSpeed(double baseValue, object edition)
        {
            ValueMaxMin<double> result = new ValueMaxMin<double>(baseValue, edition, MaxVolumetricSpeed_Min, MaxVolumetricSpeed_Max, MaxVolumetricSpeed_Default);
            // Clears CantBeFilledFrom on each wrapper it returns, the same flag the constructors
            // clear on RetractBeforeWipePercent.
            result.CantBeFilledFrom = false;
            return result;
        }

        /// <summary>
        /// From here on, settings list the EXT and OPEN editions, up to EnablePrintCooling, where
        /// the list narrows to OPEN alone.
        /// </summary>
        private ValueMaxMin<double> _ExtrusionMultiplierP;
        [DataName("ExtrusionMultiplierP")]
        [DataNameOver("ExtrusionMultiplierPOver")]
        [Default(1d)]
        [MinValue(0.1)]
        [MaxValue(10d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> ExtrusionMultiplierP
        {
            get { return _ExtrusionMultiplierP; }
            protected set { _ExtrusionMultiplierP = value; }
        }

        /// <summary>
        /// Defaults to 200 within 50 to 500; the first-layers value below defaults 10 higher, at
        /// 210, with the same bounds.
        /// </summary>
        private ValueMaxMin<int> _TemperaturePrint;
        [DataName("TemperaturePrint")]
        [DataNameOver("TemperaturePrintOver")]
        [Default(200)]
        [MinValue(50)]
        [MaxValue(500)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> TemperaturePrint
        {
            get { return _TemperaturePrint; }
            protected set { _TemperaturePrint = value; }
        }

        private ValueMaxMin<int> _TemperatureOnFLs;
        [DataName("TemperatureOnFLs")]
        [DataNameOver("TemperatureOnFLsOver")]
        [Default(210)]
        [MinValue(50)]
        [MaxValue(500)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> TemperatureOnFLs
        {
            get { return _TemperatureOnFLs; }
            protected set { _TemperatureOnFLs = value; }
        }

        /// <summary>
        /// The lower bound here is 20, not the 50 used for the two print temperatures above.
        /// </summary>
        private ValueMaxMin<int> _TemperatureWait;
        [DataName("TemperatureWait")]
        [DataNameOver("TemperatureWaitOver")]
        [Default(150)]
        [MinValue(20)]
        [MaxValue(500)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> TemperatureWait
        {
            get { return _TemperatureWait; }
            protected set { _TemperatureWait = value; }
        }

        private ValueSimple<bool> _EnablePreheat;
        [DataName("EnablePreheat")]
        [DataNameOver("EnablePreheatOver")]
        [Default(false)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> EnablePreheat
        {
            get { return _EnablePreheat; }
            protected set { _EnablePreheat = value; }
        }

        /// <summary>
        /// Stored separately from EnablePreheat; nothing in this class ties the temperature to the
        /// flag.
        /// </summary>
        private ValueMaxMin<int> _TemperaturePreheat;
        [DataName("TemperaturePreheat")]
        [DataNameOver("TemperaturePreheatOver")]
        [Default(180)]
        [MinValue(20)]
        [MaxValue(500)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> TemperaturePreheat
        {
            get { return _TemperaturePreheat; }
            protected set { _TemperaturePreheat = value; }
        }

        private ValueMaxMin<int> _BedTemperature;
        [DataName("BedTemperature")]
        [DataNameOver("BedTemperatureOver")]
        [Default(40)]
        [MinValue(20)]
        [MaxValue(500)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> BedTemperature
        {
            get { return _BedTemperature; }
            protected set { _BedTemperature = value; }
        }

        /// <summary>
        /// The lower bound is 0 here, while both bed temperatures have a lower bound of 20.
        /// </summary>
        private ValueMaxMin<int> _ChamberTemperature;
        [DataName("ChamberTemperature")]
        [DataNameOver("ChamberTemperatureOver")]
        [Default(25)]
        [MinValue(0)]
        [MaxValue(500)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> ChamberTemperature
        {
            get { return _ChamberTemperature; }
            protected set { _ChamberTemperature = value; }
        }

        private ValueMaxMin<int> _BedTemperatureOnFLs;
        [DataName("BedTemperatureOnFLs")]
        [DataNameOver("BedTemperatureOnFLsOver")]
        [Default(40)]
        [MinValue(20)]
        [MaxValue(500)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> BedTemperatureOnFLs
        {
            get { return _BedTemperatureOnFLs; }
            protected set { _BedTemperatureOnFLs = value; }
        }

        /// <summary>
        /// Declared range 0 to 10000 with default 0.5; FirstLayersHeightUM below derives its int
        /// value from this setting.
        /// </summary>
        private ValueMaxMin<double> _FirstLayersHeight;
        [DataName("FirstLayersHeight")]
        [DataNameOver("FirstLayersHeightOver")]
        [Default(0.5)]
        [MinValue(0d)]
        [MaxValue(10000d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> FirstLayersHeight
        {
            get { return _FirstLayersHeight; }
            protected set { _FirstLayersHeight = value; }
        }
        /// <summary>
        /// Multiplies FirstLayersHeight.Total by 1000, and the int cast truncates toward zero: the
        /// default 0.5 gives 500, and the upper bound 10000 gives 10000000, well inside int.
        /// </summary>
        public int FirstLayersHeightUM
        {
            get
            {
                return (int)(this.FirstLayersHeight.Total * 1000);
            }
        }

        private ValueMaxMin<int> _RetractionSpeed;
        [DataName("RetractionSpeed")]
        [DataNameOver("RetractionSpeedOver")]
        [Default(10)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> RetractionSpeed
        {
            get { return _RetractionSpeed; }
            protected set { _RetractionSpeed = value; }
        }

        /// <summary>
        /// The travel and tool-change retraction lengths share the 0 to 1000 range but default to
        /// 4.5 and 15.
        /// </summary>
        private ValueMaxMin<double> _RetractionLengthOnTravel;
        [DataName("RetractionLengthOnTravel")]
        [DataNameOver("RetractionLengthOnTravelOver")]
        [Default(4.5)]
        [MinValue(0d)]
        [MaxValue(1000d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> RetractionLengthOnTravel
        {
            get { return _RetractionLengthOnTravel; }
            protected set { _RetractionLengthOnTravel = value; }
        }

        private ValueMaxMin<double> _RetractionLengthOnToolChange;
        [DataName("RetractionLengthOnToolChange")]
        [DataNameOver("RetractionLengthOnToolChangeOver")]
        [Default(15d)]
        [MinValue(0d)]
        [MaxValue(1000d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> RetractionLengthOnToolChange
        {
            get { return _RetractionLengthOnToolChange; }
            protected set { _RetractionLengthOnToolChange = value; }
        }

        /// <summary>
        /// The two minimum-travel settings default to 20 without crossing and 3 on crossing, both
        /// within 0 to 1000.
        /// </summary>
        private ValueMaxMin<double> _RetractMinimumTravelNoCrossing;
        [DataName("RetractMinimumTravelNoCrossing")]
        [DataNameOver("RetractMinimumTravelNoCrossingOver")]
        [Default(20d)]
        [MinValue(0d)]
        [MaxValue(1000d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> RetractMinimumTravelNoCrossing
        {
            get { return _RetractMinimumTravelNoCrossing; }
            protected set { _RetractMinimumTravelNoCrossing = value; }
        }

        private ValueMaxMin<double> _RetractMinimumTravelOnCrossing;
        [DataName("RetractMinimumTravelOnCrossing")]
        [DataNameOver("RetractMinimumTravelOnCrossingOver")]
        [Default(3d)]
        [MinValue(0d)]
        [MaxValue(1000d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> RetractMinimumTravelOnCrossing
        {
            get { return _RetractMinimumTravelOnCrossing; }
            protected set { _RetractMinimumTravelOnCrossing = value; }
        }

        private ValueMaxMin<double> _CoastAtEndLength;
        [DataName("CoastAtEndLength")]
        [DataNameOver("CoastAtEndLengthOver")]
        [Default(0.2)]
        [MinValue(0d)]
        [MaxValue(1000d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> CoastAtEndLength
        {
            get { return _CoastAtEndLength; }
            protected set { _CoastAtEndLength = value; }
        }
        /// <summary>
        /// Same scaling as FirstLayersHeightUM: the default 0.2 gives 200. JsonIgnore keeps this
        /// derived value out of JSON, leaving only the source length there.
        /// </summary>
        [JsonIgnore]
        public int CoastAtEndLengthUM
        {
            get
            {
                return (int)(this.CoastAtEndLength.Total * 1000);
            }
        }

        private ValueMaxMin<double> _WipeNozzleLength;
        [DataName("WipeNozzleLength")]
        [DataNameOver("WipeNozzleLengthOver")]
        [Default(4d)]
        [MinValue(0d)]
        [MaxValue(20d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> WipeNozzleLength
        {
            get { return _WipeNozzleLength; }
            protected set { _WipeNozzleLength = value; }
        }
        /// <summary>
        /// Scales WipeNozzleLength.Total by 1000 and truncates: the default 4 gives 4000, and the
        /// upper bound 20 gives 20000.
        /// </summary>
        [JsonIgnore]
        public int WipeNozzleLengthUM
        {
            get
            {
                return (int)(this.WipeNozzleLength.Total * 1000);
            }
        }

        /// <summary>
        /// Has no DataName, Default or bound attributes; each constructor starts it as a wrapper
        /// holding a null double.
        /// </summary>
        private ValueSimple<double?> _RetractBeforeWipePercent;
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<double?> RetractBeforeWipePercent
        {
            get { return _RetractBeforeWipePercent; }
            // Stores the given wrapper itself, not a copy, then clears its CantBeFilledFrom flag,
            // so the flag ends up false whatever the caller passed; a null value throws on that
            // second statement.
            protected set { _RetractBeforeWipePercent = value; _RetractBeforeWipePercent.CantBeFilledFrom = false; }
        }

        private ValueMaxMin<int> _ExtrusionSpeedP;
        [DataName("ExtrusionSpeedP")]
        [DataNameOver("ExtrusionSpeedPOver")]
        [Default(6)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> ExtrusionSpeedP
        {
            get { return _ExtrusionSpeedP; }
            protected set { _ExtrusionSpeedP = value; }
        }

        /// <summary>
        /// Together with ExtraLengthPOnToolChange, the only setting here whose declared range goes
        /// below zero, from -1000 to 1000, with default 0.
        /// </summary>
        private ValueMaxMin<double> _ExtraLengthP;
        [DataName("ExtraLengthP")]
        [DataNameOver("ExtraLengthPOver")]
        [Default(0d)]
        [MinValue(-1000d)]
        [MaxValue(1000d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> ExtraLengthP
        {
            get { return _ExtraLengthP; }
            protected set { _ExtraLengthP = value; }
        }

        private ValueMaxMin<double> _ExtraLengthPOnToolChange;
        [DataName("ExtraLengthPOnToolChange")]
        [DataNameOver("ExtraLengthPOnToolChangeOver")]
        [Default(0d)]
        [MinValue(-1000d)]
        [MaxValue(1000d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> ExtraLengthPOnToolChange
        {
            get { return _ExtraLengthPOnToolChange; }
            protected set { _ExtraLengthPOnToolChange = value; }
        }

        private ValueMaxMin<double> _ZhopP;
        [DataName("ZhopP")]
        [DataNameOver("ZhopPOver")]
        [Default(0.5)]
        [MinValue(0d)]
        [MaxValue(100d)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> ZhopP
        {
            get { return _ZhopP; }
            protected set { _ZhopP = value; }
        }
        /// <summary>
        /// Scales ZhopP.Total by 1000 and truncates: the default 0.5 gives 500, and the upper bound
        /// 100 gives 100000.
        /// </summary>
        [JsonIgnore]
        public int ZHopPUM
        {
            get
            {
                return (int)(this.ZhopP.Total * 1000);
            }
        }

        /// <summary>
        /// From this setting on, every property lists only the OPEN edition, except
        /// IsBelmetoApproved, which lists none.
        /// </summary>
        private ValueSimple<bool> _EnablePrintCooling;
        [DataName("EnablePrintCooling")]
        [DataNameOver("EnablePrintCoolingOver")]
        [Default(true)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> EnablePrintCooling
        {
            get { return _EnablePrintCooling; }
            protected set { _EnablePrintCooling = value; }
        }

        private ValueMaxMin<double> _FirstLayersFanHeight;
        [DataName("FirstLayersFanHeight")]
        [DataNameOver("FirstLayersFanHeightOver")]
        [Default(0.5)]
        [MinValue(0d)]
        [MaxValue(1000000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> FirstLayersFanHeight
        {
            get { return _FirstLayersFanHeight; }
            protected set { _FirstLayersFanHeight = value; }
        }
        /// <summary>
        /// Scales FirstLayersFanHeight.Total by 1000 and truncates. At the declared upper bound
        /// 1000000, the product is 1000000000, which still fits below int.MaxValue of 2147483647.
        /// </summary>
        [JsonIgnore]
        public int FirstLayersFanHeightUM
        {
            get
            {
                return (int)(this.FirstLayersFanHeight.Total * 1000);
            }
        }

        /// <summary>
        /// The three fan-speed settings share the 0 to 100 range, defaulting to 25, 50 and 100.
        /// </summary>
        private ValueMaxMin<int> _FirstLayersFanSpeed;
        [DataName("FirstLayersFanSpeed")]
        [DataNameOver("FirstLayersFanSpeedOver")]
        [Default(25)]
        [MinValue(0)]
        [MaxValue(100)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> FirstLayersFanSpeed
        {
            get { return _FirstLayersFanSpeed; }
            protected set { _FirstLayersFanSpeed = value; }
        }

        private ValueMaxMin<int> _RegularFanSpeed;
        [DataName("RegularFanSpeed")]
        [DataNameOver("RegularFanSpeedOver")]
        [Default(50)]
        [MinValue(0)]
        [MaxValue(100)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> RegularFanSpeed
        {
            get { return _RegularFanSpeed; }
            protected set { _RegularFanSpeed = value; }
        }

        private ValueMaxMin<int> _MaximumFanSpeed;
        [DataName("MaximumFanSpeed")]
        [DataNameOver("MaximumFanSpeedOver")]
        [Default(100)]
        [MinValue(0)]
        [MaxValue(100)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> MaximumFanSpeed
        {
            get { return _MaximumFanSpeed; }
            protected set { _MaximumFanSpeed = value; }
        }

        private ValueMaxMin<int> _LayerTimeForMaxCooling;
        [DataName("LayerTimeForMaxCooling")]
        [DataNameOver("LayerTimeForMaxCoolingOver")]
        [Default(50)]
        [MinValue(0)]
        [MaxValue(1000000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> LayerTimeForMaxCooling
        {
            get { return _LayerTimeForMaxCooling; }
            protected set { _LayerTimeForMaxCooling = value; }
        }

        /// <summary>
        /// The minimum speed below is a separate setting; this class never checks it against this
        /// flag.
        /// </summary>
        private ValueSimple<bool> _EnableSlowDownAtShortPrintTimeLayer;
        [DataName("EnableSlowDownAtShortPrintTimeLayer")]
        [DataNameOver("EnableSlowDownAtShortPrintTimeLayerOver")]
        [Default(true)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> EnableSlowDownAtShortPrintTimeLayer
        {
            get { return _EnableSlowDownAtShortPrintTimeLayer; }
            protected set { _EnableSlowDownAtShortPrintTimeLayer = value; }
        }

        private ValueMaxMin<double> _MinPrintSpeedForSlowDownAtShortPrintTimeLayer;
        [DataName("MinPrintSpeedForSlowDownAtShortPrintTimeLayer")]
        [DataNameOver("MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver")]
        [Default(10d)]
        [MinValue(0d)]
        [MaxValue(1000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> MinPrintSpeedForSlowDownAtShortPrintTimeLayer
        {
            get { return _MinPrintSpeedForSlowDownAtShortPrintTimeLayer; }
            protected set { _MinPrintSpeedForSlowDownAtShortPrintTimeLayer = value; }
        }

        /// <summary>
        /// Declared range 0.1 to 10 with default 1.23.
        /// </summary>
        private ValueMaxMin<double> _Density;
        [DataName("Density")]
        [DataNameOver("DensityOver")]
        [Default(1.23)]
        [MinValue(0.1)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> Density
        {
            get { return _Density; }
            protected set { _Density = value; }
        }

        private ValueMaxMin<double> _CostPerSpool;
        [DataName("CostPerSpool")]
        [DataNameOver("CostPerSpoolOver")]
        [Default(20d)]
        [MinValue(0d)]
        [MaxValue(10000000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> CostPerSpool
        {
            get { return _CostPerSpool; }
            protected set { _CostPerSpool = value; }
        }

        /// <summary>
        /// The declared minimum is 1, while CostPerSpool above accepts 0; the default is 1000
        /// within a maximum of 20000.
        /// </summary>
        private ValueMaxMin<double> _SpoolWeight;
        [DataName("SpoolWeight")]
        [DataNameOver("SpoolWeightOver")]
        [Default(1000d)]
        [MinValue(1d)]
        [MaxValue(20000d)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> SpoolWeight
        {
            get { return _SpoolWeight; }
            protected set { _SpoolWeight = value; }
        }

        private ValueSimple<string> _Description;
        [DataName("Description")]
        [DataNameOver("DescriptionOver")]
        [Default("")]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> Description
        {
            get { return _Description; }
            protected set { _Description = value; }
        }

        /// <summary>
        /// GetVersion returns this setting's Total; declared range 0 to 214748364 with default 1.
        /// </summary>
        private ValueMaxMin<int> _Version;
        [DataName("Version")]
        [DataNameOver("VersionOver")]
        [Default(1)]
        [MinValue(0)]
        [MaxValue(214748364)]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> Version
        {
            get { return _Version; }
            protected set { _Version = value; }
        }

        /// <summary>
        /// Unlike every other wrapped setting here, it carries a CantBeFilledFrom attribute and no
        /// Edition attribute.
        /// </summary>
        private ValueSimple<bool> _IsBelmetoApproved;
        [DataName("IsBelmetoApproved")]
        [DataNameOver("IsBelmetoApprovedOver")]
        [Default(false)]
        [CantBeFilledFrom]
        [JsonProperty]
        public ValueSimple<bool> IsBelmetoApproved
        {
            get { return _IsBelmetoApproved; }
            protected set { _IsBelmetoApproved = value; }
        }

        #endregion

        /// <summary>
        /// Answers the base version hook with Version.Total rather than a value of its own, so
        /// changing the Version setting changes what this returns.
        /// </summary>
        public override int GetVersion()
        {
            return this.Version.Total;
        }

        /// <summary>
        /// Each constructor creates the two attribute-less settings in its body. MaxVolumetricSpeed
        /// is built at the default 25 through CreateMaxVolumetricSpeed, and
        /// RetractBeforeWipePercent holds null with CantBeFilledFrom cleared. Because the body runs
        /// after the base constructor, anything the base did to these two fields is overwritten.
        /// </summary>
        public PlasticSettings(bool isTemp) : base(isTemp)
        {
            _MaxVolumetricSpeed = CreateMaxVolumetricSpeed(MaxVolumetricSpeed_Default, null);
            _RetractBeforeWipePercent = new ValueSimple<double?>(null, null);
            _RetractBeforeWipePercent.CantBeFilledFrom = false;
        }

        /// <summary>
        /// Whatever the row holds, these two settings come out at their constructor defaults, since
        /// they are assigned after the base constructor has run.
        /// </summary>
        public PlasticSettings(DataRow row) : base(row)
        {
            _MaxVolumetricSpeed = CreateMaxVolumetricSpeed(MaxVolumetricSpeed_Default, null);
            _RetractBeforeWipePercent = new ValueSimple<double?>(null, null);
            _RetractBeforeWipePercent.CantBeFilledFrom = false;
        }

        /// <summary>
        /// After the base copy, the two fields are first reset and then replaced from the source.
        /// MaxVolumetricSpeed goes through its setter, which rebuilds a wrapper from the source's
        /// BaseValue and Edition, so the copy never shares that instance.
        /// </summary>
        public PlasticSettings(PlasticSettings settings) : base(settings)
        {
            _MaxVolumetricSpeed = CreateMaxVolumetricSpeed(MaxVolumetricSpeed_Default, null);
            _RetractBeforeWipePercent = new ValueSimple<double?>(null, null);
            _RetractBeforeWipePercent.CantBeFilledFrom = false;
            this.MaxVolumetricSpeed = settings.MaxVolumetricSpeed;
            // Cloned, so the copy does not share the source's wrapper. The setter then clears
            // CantBeFilledFrom on the clone even if the source had it set, and a source holding
            // null here throws at Clone.
            this.RetractBeforeWipePercent = (ValueSimple<double?>)settings.RetractBeforeWipePercent.Clone();
        }

        /// <summary>
        /// Guid is assigned last, after the base constructor and the two settings, so the caller's
        /// guid is the value that remains.
        /// </summary>
        public PlasticSettings(Guid guid, bool isTemp) : base(isTemp)
        {
            _MaxVolumetricSpeed = CreateMaxVolumetricSpeed(MaxVolumetricSpeed_Default, null);
            _RetractBeforeWipePercent = new ValueSimple<double?>(null, null);
            _RetractBeforeWipePercent.CantBeFilledFrom = false;
            Guid = guid;
        }

        /// <summary>
        /// Calls the base parameterless constructor implicitly, then initialises the same two
        /// settings as the other constructors.
        /// </summary>
        public PlasticSettings()
        {
            _MaxVolumetricSpeed = CreateMaxVolumetricSpeed(MaxVolumetricSpeed_Default, null);
            _RetractBeforeWipePercent = new ValueSimple<double?>(null, null);
            _RetractBeforeWipePercent.CantBeFilledFrom = false;
        }
    }
}
