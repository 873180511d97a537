/*
 * Adds to the partial ProfileSettings class a group of support settings, each a public property
 * wrapping a ValueMaxMin or ValueSimple value whose getter and setter forward to a separate
 * storage member of the class. The attributes on each property supply a data name, a paired name
 * ending in Over, a default, bounds where the type is ValueMaxMin, and the editions it belongs to
 * as a combined Edition flag value. JsonProperty makes Newtonsoft.Json include each property and
 * lets it assign through the protected setter when reading JSON. No property here computes
 * anything; the rules live in the attribute values and the wrapper types.
 */
using Aura2.LM.Enums;
using Aura2.SettingsDB.Attributes;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Helpers;
using Aura2.SettingsDB.ValueGeneric;
using Newtonsoft.Json;

namespace Aura2.SettingsDB.Settings.Profile
{
    public partial class ProfileSettings : BaseSettings, IBelmetoApproved, IBaseSettingsWithName, ILicensedSettings
    {
        /// <summary>
        /// Bounded double stored in bops; the default 0.2 lies inside the 0 to 10 range, and the
        /// explicit ValueMaxMinJsonConverter&lt;double&gt; controls how the wrapper is written to
        /// and read from JSON.
        /// </summary>
        [DataName("ClassicSupportBottomZDistance")]
        [DataNameOver("ClassicSupportBottomZDistanceOver")]
        [Default(0.2d)]
        [MinValue(0d)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN | Edition.EXT)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> ClassicSupportBottomZDistance { get => bops; protected set => bops = value;  }
        /// <summary>
        /// Same 0.4 default and 0 to 10 range as SupportXYDistance and TreeSupportXYDistance, but
        /// each keeps its own storage member, so setting one leaves the others unchanged; this one
        /// declares no JsonConverter attribute.
        /// </summary>
        [DataName("ClassicSupportXYDistance")]
        [DataNameOver("ClassicSupportXYDistanceOver")]
        [Default(0.4d)]
        [MinValue(0d)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN | Edition.EXT)]
        [JsonProperty]
        public ValueMaxMin<double> ClassicSupportXYDistance { get => bopt; protected set => bopt = value;  }
        /// <summary>
        /// Stored in bopu with the same default and range as ClassicSupportBottomZDistance, and
        /// like it uses the double converter.
        /// </summary>
        [DataName("SupportObjectFirstLayerGap")]
        [DataNameOver("SupportObjectFirstLayerGapOver")]
        [Default(0.2d)]
        [MinValue(0d)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN | Edition.EXT)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> SupportObjectFirstLayerGap { get => bopu; protected set => bopu = value;  }
        /// <summary>
        /// The range is symmetric around zero, from -20 to 20, so negative values are allowed and
        /// the 0.0 default sits at the centre; storage is the member SupportBodyWidthMax.
        /// </summary>
        [DataName("ClassicSupportExpansion")]
        [DataNameOver("ClassicSupportExpansionOver")]
        [Default(0.0d)]
        [MinValue(-20d)]
        [MaxValue(20d)]
        [Edition(Edition.OPEN | Edition.EXT)]
        [JsonProperty]
        public ValueMaxMin<double> ClassicSupportExpansion { get => SupportBodyWidthMax; protected set => SupportBodyWidthMax = value;  }
        /// <summary>
        /// Boolean wrapper defaulting to true; like every ValueSimple property in this file it
        /// carries no MinValue or MaxValue attributes.
        /// </summary>
        [DataName("ClassicSupportUseIndependentLayerHeight")]
        [DataNameOver("ClassicSupportUseIndependentLayerHeightOver")]
        [Default(true)]
        [Edition(Edition.OPEN | Edition.EXT)]
        [JsonProperty]
        [JsonConverter(typeof(ValueSimpleJsonConverter<bool>))]
        public ValueSimple<bool> ClassicSupportUseIndependentLayerHeight { get => bopw; protected set => bopw = value;  }
        /// <summary>
        /// The lower limit of 0.01 rather than 0 puts a zero height outside the range; default
        /// 0.08.
        /// </summary>
        [DataName("ClassicSupportMinLayerHeight")]
        [DataNameOver("ClassicSupportMinLayerHeightOver")]
        [Default(0.08d)]
        [MinValue(0.01)]
        [MaxValue(2d)]
        [Edition(Edition.OPEN | Edition.EXT)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> ClassicSupportMinLayerHeight { get => bopx; protected set => bopx = value;  }
        /// <summary>
        /// Shares the 0.01 to 2 range with ClassicSupportMinLayerHeight; with defaults 0.08 and
        /// 0.28 the pair starts 0.2 apart, but each attribute set bounds only its own property, not
        /// one against the other.
        /// </summary>
        [DataName("ClassicSupportMaxLayerHeight")]
        [DataNameOver("ClassicSupportMaxLayerHeightOver")]
        [Default(0.28d)]
        [MinValue(0.01)]
        [MaxValue(2d)]
        [Edition(Edition.OPEN | Edition.EXT)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> ClassicSupportMaxLayerHeight { get => bopy; protected set => bopy = value;  }
        /// <summary>
        /// Boolean defaulting to true, stored in SupportBodyFanEnabled.
        /// </summary>
        [DataName("ClassicSupportRemoveSmallOverhang")]
        [DataNameOver("ClassicSupportRemoveSmallOverhangOver")]
        [Default(true)]
        [Edition(Edition.OPEN | Edition.EXT)]
        [JsonProperty]
        [JsonConverter(typeof(ValueSimpleJsonConverter<bool>))]
        public ValueSimple<bool> ClassicSupportRemoveSmallOverhang { get => SupportBodyFanEnabled; protected set => SupportBodyFanEnabled = value;  }
        /// <summary>
        /// Integer limited to 0, 1 or 2 with default 0; uses the int variant of the converter.
        /// </summary>
        [DataName("ClassicSupportWallCount")]
        [DataNameOver("ClassicSupportWallCountOver")]
        [Default(0)]
        [MinValue(0)]
        [MaxValue(2)]
        [Edition(Edition.OPEN | Edition.EXT)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<int>))]
        public ValueMaxMin<int> ClassicSupportWallCount { get => SupportBodyCountMin; protected set => SupportBodyCountMin = value;  }
        /// <summary>
        /// A MaxValue of double.MaxValue gives no practical upper bound, so only the lower limit of
        /// 0 constrains it; default 2.5.
        /// </summary>
        [DataName("SupportFillDensity")]
        [DataNameOver("SupportFillDensityOver")]
        [Default(2.5d)]
        [MinValue(0d)]
        [MaxValue(double.MaxValue)]
        [Edition(Edition.OPEN | Edition.EXT)]
        [JsonProperty]
        public ValueMaxMin<double> SupportFillDensity { get => SupportBodyDistanceMin; protected set => SupportBodyDistanceMin = value;  }
        /// <summary>
        /// Allowed values run from 0 through 359, so 360 lies outside the range; default 0.
        /// </summary>
        [DataName("SupportFillAngle")]
        [DataNameOver("SupportFillAngleOver")]
        [Default(0.0d)]
        [MinValue(0d)]
        [MaxValue(359d)]
        [Edition(Edition.OPEN | Edition.EXT)]
        [JsonProperty]
        public ValueMaxMin<double> SupportFillAngle { get => SupportBodyDistanceMax; protected set => SupportBodyDistanceMax = value;  }
        /// <summary>
        /// Same 0 to 2 integer range and 0 default as ClassicSupportWallCount, but stored
        /// separately in SupportBodyBlockMin and without an explicit converter attribute.
        /// </summary>
        [DataName("SupportShellLoopsCount")]
        [DataNameOver("SupportShellLoopsCountOver")]
        [Default(0)]
        [MinValue(0)]
        [MaxValue(2)]
        [Edition(Edition.OPEN | Edition.EXT)]
        [JsonProperty]
        public ValueMaxMin<int> SupportShellLoopsCount { get => SupportBodyBlockMin; protected set => SupportBodyBlockMin = value;  }
        /// <summary>
        /// The only property in this file whose Edition attribute lists OPEN alone, without EXT;
        /// the 1 to 200 range keeps zero out, default 40.
        /// </summary>
        [DataName("SupportSpeed")]
        [DataNameOver("SupportSpeedOver")]
        [Default(40)]
        [MinValue(1)]
        [MaxValue(200)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> SupportSpeed { get => SupportBodyBlockMax; protected set => SupportBodyBlockMax = value;  }
        /// <summary>
        /// Boolean defaulting to true, stored in SupportBodySkipEnabled; unlike
        /// ClassicSupportUseIndependentLayerHeight it declares no
        /// ValueSimpleJsonConverter&lt;bool&gt;.
        /// </summary>
        [DataName("SupportDoAirgaps")]
        [DataNameOver("SupportDoAirgapsOver")]
        [Default(true)]
        [Edition(Edition.OPEN | Edition.EXT)]
        [JsonProperty]
        public ValueSimple<bool> SupportDoAirgaps { get => SupportBodySkipEnabled; protected set => SupportBodySkipEnabled = value;  }
        /// <summary>
        /// Integer in 0 to 90 with default 30, while SupportAirGapBottom is a double with no real
        /// upper bound, so the two do not share a type or a range.
        /// </summary>
        [DataName("SupportAirGapTop")]
        [DataNameOver("SupportAirGapTopOver")]
        [Default(30)]
        [MinValue(0)]
        [MaxValue(90)]
        [Edition(Edition.OPEN | Edition.EXT)]
        [JsonProperty]
        public ValueMaxMin<int> SupportAirGapTop { get => SupportBodyRepeatMin; protected set => SupportBodyRepeatMin = value;  }
        /// <summary>
        /// Double bounded below by 0 and above by double.MaxValue; default 0.5.
        /// </summary>
        [DataName("SupportAirGapBottom")]
        [DataNameOver("SupportAirGapBottomOver")]
        [Default(0.5d)]
        [MinValue(0d)]
        [MaxValue(double.MaxValue)]
        [Edition(Edition.OPEN | Edition.EXT)]
        [JsonProperty]
        public ValueMaxMin<double> SupportAirGapBottom { get => SupportBodyOffsetMin; protected set => SupportBodyOffsetMin = value;  }
        /// <summary>
        /// The third property here defaulting to 0.4 within 0 to 10; stored in
        /// SupportBodyOffsetMax.
        /// </summary>
        [DataName("SupportXYDistance")]
        [DataNameOver("SupportXYDistanceOver")]
        [Default(0.4d)]
        [MinValue(0d)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN | Edition.EXT)]
        [JsonProperty]
        public ValueMaxMin<double> SupportXYDistance { get => SupportBodyOffsetMax; protected set => SupportBodyOffsetMax = value;  }
        /// <summary>
        /// Stored in SupportBodyHeightMin; same bounds and default as the other two XY distance
        /// properties.
        /// </summary>
        [DataName("TreeSupportXYDistance")]
        [DataNameOver("TreeSupportXYDistanceOver")]
        [Default(0.4d)]
        [MinValue(0d)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN | Edition.EXT)]
        [JsonProperty]
        public ValueMaxMin<double> TreeSupportXYDistance { get => SupportBodyHeightMin; protected set => SupportBodyHeightMin = value;  }
        /// <summary>
        /// Mirrors ClassicSupportExpansion's -20 to 20 range and zero default; 0d and 0.0d are the
        /// same double value. Stored in SupportBodyHeightMax.
        /// </summary>
        [DataName("SupportExpansion")]
        [DataNameOver("SupportExpansionOver")]
        [Default(0d)]
        [MinValue(-20d)]
        [MaxValue(20d)]
        [Edition(Edition.OPEN | Edition.EXT)]
        [JsonProperty]
        public ValueMaxMin<double> SupportExpansion { get => SupportBodyHeightMax; protected set => SupportBodyHeightMax = value;  }
        /// <summary>
        /// The default of 50 is the midpoint of the 0 to 100 range.
        /// </summary>
        [DataName("SelfSupportDistanceCoeff")]
        [DataNameOver("SelfSupportDistanceCoeffOver")]
        [Default(50d)]
        [MinValue(0d)]
        [MaxValue(100d)]
        [Edition(Edition.OPEN | Edition.EXT)]
        [JsonProperty]
        public ValueMaxMin<double> SelfSupportDistanceCoeff { get => SupportBodyGapMax; protected set => SupportBodyGapMax = value;  }
        /// <summary>
        /// Boolean defaulting to true, stored in TreeSupportEnabled.
        /// </summary>
        [DataName("GenerateInternalSupport")]
        [DataNameOver("GenerateInternalSupportOver")]
        [Default(true)]
        [Edition(Edition.OPEN | Edition.EXT)]
        [JsonProperty]
        public ValueSimple<bool> GenerateInternalSupport { get => TreeSupportEnabled; protected set => TreeSupportEnabled = value;  }
        /// <summary>
        /// Enum-typed ValueSimple defaulting to SLIM; Aura2.Aura.Models.Enums is not among the
        /// using directives, so the enum is written with its full name in both the Default
        /// attribute and the property type. The backing member TreeSupportStyle has the same simple
        /// name as the enum.
        /// </summary>
        [DataName("CurrentTreeSupportStyle")]
        [DataNameOver("CurrentTreeSupportStyleOver")]
        [Default(Aura2.Aura.Models.Enums.TreeSupportStyle.SLIM)]
        [Edition(Edition.OPEN | Edition.EXT)]
        [JsonProperty]
        public ValueSimple<Aura2.Aura.Models.Enums.TreeSupportStyle> CurrentTreeSupportStyle { get => TreeSupportStyle; protected set => TreeSupportStyle = value;  }
        /// <summary>
        /// Defaults to true, while ClassicSupportAutoBrim below defaults to false.
        /// </summary>
        [DataName("TreeSupportAutoBrim")]
        [DataNameOver("TreeSupportAutoBrimOver")]
        [Default(true)]
        [Edition(Edition.OPEN | Edition.EXT)]
        [JsonProperty]
        [JsonConverter(typeof(ValueSimpleJsonConverter<bool>))]
        public ValueSimple<bool> TreeSupportAutoBrim { get => TreeSupportBranchEnabled; protected set => TreeSupportBranchEnabled = value;  }
        /// <summary>
        /// Default false; stored in TreeSupportTipEnabled.
        /// </summary>
        [DataName("ClassicSupportAutoBrim")]
        [DataNameOver("ClassicSupportAutoBrimOver")]
        [Default(false)]
        [Edition(Edition.OPEN | Edition.EXT)]
        [JsonProperty]
        [JsonConverter(typeof(ValueSimpleJsonConverter<bool>))]
        public ValueSimple<bool> ClassicSupportAutoBrim { get => TreeSupportTipEnabled; protected set => TreeSupportTipEnabled = value;  }
        /// <summary>
        /// Default 3 within 0 to 10; stored in TreeSupportAngleMin.
        /// </summary>
        [DataName("TreeSupportBrimWidth")]
        [DataNameOver("TreeSupportBrimWidthOver")]
        [Default(3d)]
        [MinValue(0d)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN | Edition.EXT)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> TreeSupportBrimWidth { get => TreeSupportAngleMin; protected set => TreeSupportAngleMin = value;  }
        /// <summary>
        /// Default 2, one below TreeSupportBrimWidth's 3, with the same 0 to 10 bounds; stored in
        /// TreeSupportAngleMax.
        /// </summary>
        [DataName("ClassicSupportBrimWidth")]
        [DataNameOver("ClassicSupportBrimWidthOver")]
        [Default(2d)]
        [MinValue(0d)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN | Edition.EXT)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> ClassicSupportBrimWidth { get => TreeSupportAngleMax; protected set => TreeSupportAngleMax = value;  }
        /// <summary>
        /// Integer with a lower bound of 1, so 0 lies outside the range; upper bound 90, default
        /// 30.
        /// </summary>
        [DataName("TreeSupportThresholdAngle")]
        [DataNameOver("TreeSupportThresholdAngleOver")]
        [Default(30)]
        [MinValue(1)]
        [MaxValue(90)]
        [Edition(Edition.OPEN | Edition.EXT)]
        [JsonProperty]
        public ValueMaxMin<int> TreeSupportThresholdAngle { get => TreeSupportLayerCountMin; protected set => TreeSupportLayerCountMin = value;  }
        /// <summary>
        /// The range starts at 1 rather than 0; default 5 within 1 to 10.
        /// </summary>
        [DataName("TreeSupportBranchDistance")]
        [DataNameOver("TreeSupportBranchDistanceOver")]
        [Default(5d)]
        [MinValue(1d)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN | Edition.EXT)]
        [JsonProperty]
        public ValueMaxMin<double> TreeSupportBranchDistance { get => TreeSupportDiameterMin; protected set => TreeSupportDiameterMin = value;  }
        /// <summary>
        /// Default 2 within 1 to 10; stored in boqu.
        /// </summary>
        [DataName("TreeSupportBranchDiameter")]
        [DataNameOver("TreeSupportBranchDiameterOver")]
        [Default(2d)]
        [MinValue(1d)]
        [MaxValue(10d)]
        [Edition(Edition.OPEN | Edition.EXT)]
        [JsonProperty]
        public ValueMaxMin<double> TreeSupportBranchDiameter { get => boqu; protected set => boqu = value;  }
        /// <summary>
        /// Default 45 within 0 to 60; OrganicTreeSupportBranchAngle has the same bounds but
        /// defaults to 40.
        /// </summary>
        [DataName("TreeSupportBranchAngle")]
        [DataNameOver("TreeSupportBranchAngleOver")]
        [Default(45d)]
        [MinValue(0d)]
        [MaxValue(60d)]
        [Edition(Edition.OPEN | Edition.EXT)]
        [JsonProperty]
        public ValueMaxMin<double> TreeSupportBranchAngle { get => TreeSupportBranchDistanceMin; protected set => TreeSupportBranchDistanceMin = value;  }
        /// <summary>
        /// The 0 to 15 range is narrower than the other properties named with Angle; default 5.
        /// </summary>
        [DataName("TreeSupportBranchDiameterAngle")]
        [DataNameOver("TreeSupportBranchDiameterAngleOver")]
        [Default(5d)]
        [MinValue(0d)]
        [MaxValue(15d)]
        [Edition(Edition.OPEN | Edition.EXT)]
        [JsonProperty]
        public ValueMaxMin<double> TreeSupportBranchDiameterAngle { get => TreeSupportBranchDistanceMax; protected set => TreeSupportBranchDistanceMax = value;  }
        /// <summary>
        /// Among the properties named with Angle, the only one declaring
        /// ValueMaxMinJsonConverter&lt;double&gt;; default 40 within 0 to 60, stored in
        /// TreeSupportBranchDiameterMin.
        /// </summary>
        [DataName("OrganicTreeSupportBranchAngle")]
        [DataNameOver("OrganicTreeSupportBranchAngleOver")]
        [Default(40d)]
        [MinValue(0d)]
        [MaxValue(60d)]
        [Edition(Edition.OPEN | Edition.EXT)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> OrganicTreeSupportBranchAngle { get => TreeSupportBranchDiameterMin; protected set => TreeSupportBranchDiameterMin = value;  }
    }
}
