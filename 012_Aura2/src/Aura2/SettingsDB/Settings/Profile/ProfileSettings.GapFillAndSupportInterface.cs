/*
 * Adds a group of profile settings to the partial profile settings class, covering gap fill,
 * height-based slowdown, support interfaces, the macro layer height and an inset ratio. Most
 * settings are ValueMaxMin (bounded) or ValueSimple wrappers. Their public getters and protected
 * setters only forward to a backing member of the class, so a wrapper reached through either name
 * is the same object. Attributes on each property carry its storage name, override name, default,
 * bounds and edition for the settings infrastructure to read. Json.NET serializes the members
 * marked JsonProperty. The one computed property is JsonIgnore'd and derives its value through
 * LayerSettingsProvider on every read.
 */
using Aura2.LM.Enums;
using Aura2.SettingsDB.Attributes;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.ValueGeneric;
using Aura2.SettingsDB.Helpers;
using JsonProperty = Newtonsoft.Json.JsonPropertyAttribute;
using JsonConverter = Newtonsoft.Json.JsonConverterAttribute;
using JsonIgnore = Newtonsoft.Json.JsonIgnoreAttribute;

namespace Aura2.SettingsDB.Settings.Profile
{
    public partial class ProfileSettings : BaseSettings, IBelmetoApproved, IBaseSettingsWithName, ILicensedSettings
    {
        /// <summary>
        /// Template for the wrapped settings below. The attributes pair a storage name with an
        /// "...Over" name, a default (here 1.0) and bounds (0.1 to 10.0), and tag the setting with
        /// an edition. The setter is protected, so outside code can read the wrapper and change its
        /// contents but cannot swap it. Json.NET can still assign it during deserialization because
        /// the property carries JsonProperty.
        /// </summary>
        [DataName("FiberFLSpeedCoeff")]
        [DataNameOver("FiberFLSpeedCoeffOver")]
        [Default(1.0)]
        [MinValue(0.1)]
        [MaxValue(10.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> FiberFLSpeedCoeff
        {
            get => this.boef;
            protected set => this.boef = value;
        }

        /// <summary>
        /// A bool wrapped in ValueSimple, so no MinValue or MaxValue is declared, only a default of
        /// true.
        /// </summary>
        [DataName("GapFillEnabled")]
        [DataNameOver("GapFillEnabledOver")]
        [Default(true)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> GapFillEnabled
        {
            get => this.boeg;
            protected set => this.boeg = value;
        }

        /// <summary>
        /// Reads and writes go through IroningSpeedMin, so any code that replaces that member also
        /// replaces this setting, and the reverse. The default of 1.0 sits midway in the 0.5 to 1.5
        /// range.
        /// </summary>
        [DataName("GapFillFlowRatio")]
        [DataNameOver("GapFillFlowRatioOver")]
        [Default(1.0)]
        [MinValue(0.5)]
        [MaxValue(1.5)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> GapFillFlowRatio
        {
            get => this.IroningSpeedMin;
            protected set => this.IroningSpeedMin = value;
        }

        /// <summary>
        /// Backed by IroningSpeedMax. The default of 0.05 lies inside the declared 0.01 to 0.2
        /// bounds.
        /// </summary>
        [DataName("GapFillWidthTransitionTolerance")]
        [DataNameOver("GapFillWidthTransitionToleranceOver")]
        [Default(0.05)]
        [MinValue(0.01)]
        [MaxValue(0.2)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> GapFillWidthTransitionTolerance
        {
            get => this.IroningSpeedMax;
            protected set => this.IroningSpeedMax = value;
        }

        /// <summary>
        /// The default of 0.0 equals the lower bound, so an untouched profile starts at the
        /// minimum.
        /// </summary>
        [DataName("GapFillMinLength")]
        [DataNameOver("GapFillMinLengthOver")]
        [Default(0.0)]
        [MinValue(0.0)]
        [MaxValue(20.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> GapFillMinLength
        {
            get => this.IroningFlowMax;
            protected set => this.IroningFlowMax = value;
        }

        /// <summary>
        /// An int setting from 0 to 2000 with a default of 30, stored through IroningPassCount.
        /// </summary>
        [DataName("GapFillSpeed")]
        [DataNameOver("GapFillSpeedOver")]
        [Default(30)]
        [MinValue(0)]
        [MaxValue(2000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> GapFillSpeed
        {
            get => this.IroningPassCount;
            protected set => this.IroningPassCount = value;
        }

        /// <summary>
        /// These slowdown members are plain bool and double auto-forwarding properties. They have
        /// public setters and no DataName, Default or bound attributes, so nothing here limits or
        /// defaults their values beyond the CLR defaults (false and 0.0).
        /// </summary>
        [JsonProperty]
        public bool EnableHeightSlowdown { get => this.boel; set => this.boel = value; }

        [JsonProperty]
        public double SlowdownStartHeight { get => this.boem; set => this.boem = value; }

        [JsonProperty]
        public double SlowdownStartSpeed { get => this.boen; set => this.boen = value; }

        /// <summary>
        /// Stored through RetractionSpeedA, so writing this value changes that member too.
        /// </summary>
        [JsonProperty]
        public double SlowdownEndHeight { get => this.RetractionSpeedA; set => this.RetractionSpeedA = value; }

        [JsonProperty]
        public double SlowdownEndSpeed { get => this.boep; set => this.boep = value; }

        /// <summary>
        /// This spacing and the five that follow are the only settings in this group that name
        /// ValueMaxMinJsonConverter&lt;double&gt; for serialization. Each of them is also tagged
        /// EXT | OPEN, with the edition flags combined by bitwise OR, where the gap-fill settings
        /// carry OPEN alone.
        /// </summary>
        [DataName("SupportTopInterfaceSpacing")]
        [DataNameOver("SupportTopInterfaceSpacingOver")]
        [Default(0.5)]
        [MinValue(0.0)]
        [MaxValue(20.0)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> SupportTopInterfaceSpacing
        {
            get => this.RetractionMinTravelMin;
            protected set => this.RetractionMinTravelMin = value;
        }

        [DataName("SupportBottomInterfaceSpacing")]
        [DataNameOver("SupportBottomInterfaceSpacingOver")]
        [Default(0.5)]
        [MinValue(0.0)]
        [MaxValue(20.0)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> SupportBottomInterfaceSpacing
        {
            get => this.boer;
            protected set => this.boer = value;
        }

        [DataName("TreeSupportTopInterfaceSpacing")]
        [DataNameOver("TreeSupportTopInterfaceSpacingOver")]
        [Default(0.5)]
        [MinValue(0.0)]
        [MaxValue(20.0)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> TreeSupportTopInterfaceSpacing
        {
            get => this.boes;
            protected set => this.boes = value;
        }

        [DataName("TreeSupportBottomInterfaceSpacing")]
        [DataNameOver("TreeSupportBottomInterfaceSpacingOver")]
        [Default(0.5)]
        [MinValue(0.0)]
        [MaxValue(20.0)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> TreeSupportBottomInterfaceSpacing
        {
            get => this.boet;
            protected set => this.boet = value;
        }

        /// <summary>
        /// Classic top spacing is stored through WipeDistanceMin, and the bottom spacing below
        /// through WipeDistanceMax.
        /// </summary>
        [DataName("ClassicSupportTopInterfaceSpacing")]
        [DataNameOver("ClassicSupportTopInterfaceSpacingOver")]
        [Default(0.5)]
        [MinValue(0.0)]
        [MaxValue(20.0)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> ClassicSupportTopInterfaceSpacing
        {
            get => this.WipeDistanceMin;
            protected set => this.WipeDistanceMin = value;
        }

        [DataName("ClassicSupportBottomInterfaceSpacing")]
        [DataNameOver("ClassicSupportBottomInterfaceSpacingOver")]
        [Default(0.5)]
        [MinValue(0.0)]
        [MaxValue(20.0)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> ClassicSupportBottomInterfaceSpacing
        {
            get => this.WipeDistanceMax;
            protected set => this.WipeDistanceMax = value;
        }

        /// <summary>
        /// Enabled by default. Stored through CoastingEnabled, so the two names share one
        /// ValueSimple&lt;bool&gt;.
        /// </summary>
        [DataName("GenerateSupportTopInterface")]
        [DataNameOver("GenerateSupportTopInterfaceOver")]
        [Default(true)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> GenerateSupportTopInterface
        {
            get => this.CoastingEnabled;
            protected set => this.CoastingEnabled = value;
        }

        [DataName("GenerateSupportBottomInterface")]
        [DataNameOver("GenerateSupportBottomInterfaceOver")]
        [Default(true)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> GenerateSupportBottomInterface
        {
            get => this.boex;
            protected set => this.boex = value;
        }

        /// <summary>
        /// Bounded from 0 to 3 with a default of 2.
        /// </summary>
        [DataName("SupportTopInterfaceLayerCount")]
        [DataNameOver("SupportTopInterfaceLayerCountOver")]
        [Default(2)]
        [MinValue(0)]
        [MaxValue(3)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> SupportTopInterfaceLayerCount
        {
            get => this.boey;
            protected set => this.boey = value;
        }

        /// <summary>
        /// Unlike the top count, the lower bound here is -1, so -1 passes the declared range. The
        /// backing member is SkirtLoopCountMax.
        /// </summary>
        [DataName("SupportBottomInterfaceLayerCount")]
        [DataNameOver("SupportBottomInterfaceLayerCountOver")]
        [Default(2)]
        [MinValue(-1)]
        [MaxValue(3)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> SupportBottomInterfaceLayerCount
        {
            get => this.SkirtLoopCountMax;
            protected set => this.SkirtLoopCountMax = value;
        }

        /// <summary>
        /// An OPEN-only multiplier with the same 0.1 to 10.0 bounds and 1.0 default as
        /// FiberFLSpeedCoeff, kept in its own member.
        /// </summary>
        [DataName("SupportInterfaceExtrusionMultrP")]
        [DataNameOver("SupportInterfaceExtrusionMultrPOver")]
        [Default(1.0)]
        [MinValue(0.1)]
        [MaxValue(10.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> SupportInterfaceExtrusionMultrP
        {
            get => this.bofa;
            protected set => this.bofa = value;
        }

        /// <summary>
        /// An int count with a default of 3 and a very wide upper bound of 10000, stored through
        /// SkirtLayerCountMin.
        /// </summary>
        [DataName("SupportInterfaceShellLoopsCount")]
        [DataNameOver("SupportInterfaceShellLoopsCountOver")]
        [Default(3)]
        [MinValue(0)]
        [MaxValue(10000)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> SupportInterfaceShellLoopsCount
        {
            get => this.SkirtLayerCountMin;
            protected set => this.SkirtLayerCountMin = value;
        }

        /// <summary>
        /// Backed by SkirtSpeedMin. It has the same 0.1 to 10.0 coefficient bounds as the other
        /// multipliers in this group.
        /// </summary>
        [DataName("SupportInterfaceEWCoeff")]
        [DataNameOver("SupportInterfaceEWCoeffOver")]
        [Default(1.0)]
        [MinValue(0.1)]
        [MaxValue(10.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> SupportInterfaceEWCoeff
        {
            get => this.SkirtSpeedMin;
            protected set => this.SkirtSpeedMin = value;
        }

        /// <summary>
        /// This is the only wrapped setting in the group with no DataNameOver attribute, so it
        /// declares a storage name but no override name.
        /// </summary>
        [DataName("SupportInterfaceEWMM")]
        [Default(0.4)]
        [MinValue(0.01)]
        [MaxValue(2.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> SupportInterfaceEWMM
        {
            get => this.bofd;
            protected set => this.bofd = value;
        }

        /// <summary>
        /// An integer from 1 to 100 with a default of 40. Zero lies outside the declared range.
        /// </summary>
        [DataName("SupportInterfaceFillDensity")]
        [DataNameOver("SupportInterfaceFillDensityOver")]
        [Default(40)]
        [MinValue(1)]
        [MaxValue(100)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> SupportInterfaceFillDensity
        {
            get => this.bofe;
            protected set => this.bofe = value;
        }

        /// <summary>
        /// An int from 1 to 200 with a default of 40, and tagged OPEN only, unlike the EXT | OPEN
        /// density above.
        /// </summary>
        [DataName("SupportInterfaceSpeed")]
        [DataNameOver("SupportInterfaceSpeedOver")]
        [Default(40)]
        [MinValue(1)]
        [MaxValue(200)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> SupportInterfaceSpeed
        {
            get => this.boff;
            protected set => this.boff = value;
        }

        /// <summary>
        /// Uses the same enum type as TreeInterfaceSupportInfillType below, and both default to
        /// ZIGZAG. They still have separate backing members, so changing one does not change the
        /// other.
        /// </summary>
        [DataName("SupportInterfaceFillType")]
        [DataNameOver("SupportInterfaceFillTypeOver")]
        [Default(Aura2.Aura.Models.Enums.TreeInterfaceSupportInfillType.ZIGZAG)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<Aura2.Aura.Models.Enums.TreeInterfaceSupportInfillType> SupportInterfaceFillType
        {
            get => this.bofg;
            protected set => this.bofg = value;
        }

        /// <summary>
        /// The property has the same name as its enum type, so the type is written fully qualified
        /// to avoid the clash. The value is stored through TreeInterfaceInfillPatternSecondary.
        /// </summary>
        [DataName("TreeInterfaceSupportInfillType")]
        [DataNameOver("TreeInterfaceSupportInfillTypeOver")]
        [Default(Aura2.Aura.Models.Enums.TreeInterfaceSupportInfillType.ZIGZAG)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<Aura2.Aura.Models.Enums.TreeInterfaceSupportInfillType> TreeInterfaceSupportInfillType
        {
            get => this.TreeInterfaceInfillPatternSecondary;
            protected set => this.TreeInterfaceInfillPatternSecondary = value;
        }

        /// <summary>
        /// The angle range is 0.0 to 359.0 with a default of 45.0.
        /// </summary>
        [DataName("TreeSupportInterfaceFillAngle")]
        [DataNameOver("TreeSupportInterfaceFillAngleOver")]
        [Default(45.0)]
        [MinValue(0.0)]
        [MaxValue(359.0)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> TreeSupportInterfaceFillAngle
        {
            get => this.bofi;
            protected set => this.bofi = value;
        }

        /// <summary>
        /// The step may be negative. Its bounds of -360 to 360 are wider than the angle's 0 to 359,
        /// and the default is 90.0. The backing member is TreeInterfaceSpeedMax.
        /// </summary>
        [DataName("TreeSupportInterfaceFillAngleStep")]
        [DataNameOver("TreeSupportInterfaceFillAngleStepOver")]
        [Default(90.0)]
        [MinValue(-360.0)]
        [MaxValue(360.0)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> TreeSupportInterfaceFillAngleStep
        {
            get => this.TreeInterfaceSpeedMax;
            protected set => this.TreeInterfaceSpeedMax = value;
        }

        /// <summary>
        /// Uses a separate enum type from the tree variant, with a default of CROSS_LINE, stored
        /// through ClassicInterfaceInfillPattern.
        /// </summary>
        [DataName("ClassicInterfaceSupportInfillType")]
        [DataNameOver("ClassicInterfaceSupportInfillTypeOver")]
        [Default(Aura2.Aura.Models.Enums.ClassicInterfaceSupportInfillType.CROSS_LINE)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<Aura2.Aura.Models.Enums.ClassicInterfaceSupportInfillType> ClassicInterfaceSupportInfillType
        {
            get => this.ClassicInterfaceInfillPattern;
            protected set => this.ClassicInterfaceInfillPattern = value;
        }

        /// <summary>
        /// Has the same bounds and default as the tree angle (45.0 within 0.0 to 359.0) but its own
        /// backing member.
        /// </summary>
        [DataName("ClassicSupportInterfaceFillAngle")]
        [DataNameOver("ClassicSupportInterfaceFillAngleOver")]
        [Default(45.0)]
        [MinValue(0.0)]
        [MaxValue(359.0)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> ClassicSupportInterfaceFillAngle
        {
            get => this.bofl;
            protected set => this.bofl = value;
        }

        [DataName("ClassicSupportInterfaceFillAngleStep")]
        [DataNameOver("ClassicSupportInterfaceFillAngleStepOver")]
        [Default(90.0)]
        [MinValue(-360.0)]
        [MaxValue(360.0)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> ClassicSupportInterfaceFillAngleStep
        {
            get => this.bofm;
            protected set => this.bofm = value;
        }

        /// <summary>
        /// A double from 0.1 to 100.0 with a default of 0.3, stored through
        /// ClassicInterfaceFlowMax.
        /// </summary>
        [DataName("MacroLayerHeight")]
        [DataNameOver("MacroLayerHeightOver")]
        [Default(0.3)]
        [MinValue(0.1)]
        [MaxValue(100.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> MacroLayerHeight
        {
            get => this.ClassicInterfaceFlowMax;
            protected set => this.ClassicInterfaceFlowMax = value;
        }
        /// <summary>
        /// Derived on every read and excluded from JSON by JsonIgnore, so it is never persisted. It
        /// reads Total from LayerSettingsProvider.GetLayerHeight(this) rather than MacroLayerHeight
        /// directly. It then multiplies by ConstantProvider.NumericConstants(9) and casts to int,
        /// which truncates toward zero, so a product of 299.99 yields 299.
        /// </summary>
        [JsonIgnore]
        public int MacroLayerHeightUM
        {
            get => (int)(LayerSettingsProvider.GetLayerHeight(this).Total * ConstantProvider.NumericConstants(9));
        }

        /// <summary>
        /// An integer ratio from 1 to 10 with a default of 4.
        /// </summary>
        [DataName("Inset0RatioToMacro")]
        [DataNameOver("Inset0RatioToMacroOver")]
        [Default(4)]
        [MinValue(1)]
        [MaxValue(10)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> Inset0RatioToMacro
        {
            get => this.bofo;
            protected set => this.bofo = value;
        }
    }
}
