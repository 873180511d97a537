/*
 * Declares the tree-support settings of the partial ProfileSettings class. Each one is a property
 * whose attributes give a storage name, a second name ending in "Over", a JSON converter, a
 * default and, for numbers, an allowed range. Numeric settings wrap their value in
 * ValueGeneric.ValueMaxMin<T> and pair it with ValueMaxMinJsonConverter<T> of the same type
 * argument. Enum and bool settings use ValueGeneric.ValueSimple<T>. Setters are protected, so
 * outside code only reads these values; Newtonsoft.Json can still assign them on deserialization
 * because [JsonProperty] lets it use a non-public setter. Every property in this block carries the
 * same edition mask, EXT | OPEN.
 */
using Aura2.LM.Enums;
using Aura2.SettingsDB.Attributes;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Helpers;
using Newtonsoft.Json;
using static System.Net.Mime.MediaTypeNames;
using Aura2.Aura.Models.Enums;
using Edition = Aura2.LM.Enums.Edition;


namespace Aura2.SettingsDB.Settings.Profile
{
    public partial class ProfileSettings : BaseSettings, IBelmetoApproved, IBaseSettingsWithName, ILicensedSettings
    {

        /// <summary>
        /// The edition flags are combined with a bitwise OR into one mask. The declared range is 10
        /// to 85 and the default is 25, which is 15 above the lower bound.
        /// </summary>
        [JsonProperty]
        [DataName("OrganicTreeSupportPreferredBranchAngle")]
        [DataNameOver("OrganicTreeSupportPreferredBranchAngleOver")]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        [Default(25.0)]
        [MinValue(10.0)]
        [MaxValue(85.0)]
        [Edition((Edition.EXT | Edition.OPEN))]
        public ValueGeneric.ValueMaxMin<double> OrganicTreeSupportPreferredBranchAngle { get; protected set; }


        /// <summary>
        /// Here the default of 1.0 equals the declared minimum, so a fresh profile starts at the
        /// bottom of the 1 to 10 range.
        /// </summary>
        [JsonProperty]
        [DataName("OrganicTreeSupportBranchDistance")]
        [DataNameOver("OrganicTreeSupportBranchDistanceOver")]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        [Default(1.0)]
        [MinValue(1.0)]
        [MaxValue(10.0)]
        [Edition((Edition.EXT | Edition.OPEN))]
        public ValueGeneric.ValueMaxMin<double> OrganicTreeSupportBranchDistance { get; protected set; }



        /// <summary>
        /// The default diameter of 2.0 is larger than the tip diameter default of 0.8 below. Both
        /// settings are stored under separate names, so nothing here ties one to the other.
        /// </summary>
        [JsonProperty]
        [DataName("OrganicTreeSupportBranchDiameter")]
        [DataNameOver("OrganicTreeSupportBranchDiameterOver")]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        [Default(2.0)]
        [MinValue(1.0)]
        [MaxValue(10.0)]
        [Edition((Edition.EXT | Edition.OPEN))]
        public ValueGeneric.ValueMaxMin<double> OrganicTreeSupportBranchDiameter { get; protected set; }


        /// <summary>
        /// The declared range, 0.1 to 100, is far wider than the 1 to 10 range of the branch
        /// diameter above. Values accepted here can therefore exceed any branch diameter that
        /// setting allows.
        /// </summary>
        [JsonProperty]
        [DataName("OrganicTreeSupportTipDiameter")]
        [DataNameOver("OrganicTreeSupportTipDiameterOver")]

        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        [Default(0.8)]
        [MinValue(0.1)]
        [MaxValue(100.0)]
        [Edition((Edition.EXT | Edition.OPEN))]
        public ValueGeneric.ValueMaxMin<double> OrganicTreeSupportTipDiameter { get; protected set; }



        /// <summary>
        /// This is an integer setting, so its converter is typed with int rather than double. The
        /// default of 30 lies near the top of the 5 to 35 range.
        /// </summary>
        [JsonProperty]
        [DataName("OrganicTreeSupportTopDensity")]
        [DataNameOver("OrganicTreeSupportTopDensityOver")]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<int>))]
        [Default(30)]
        [MinValue(5)]
        [MaxValue(35)]
        [Edition((Edition.EXT | Edition.OPEN))]
        public ValueGeneric.ValueMaxMin<int> OrganicTreeSupportTopDensity { get; protected set; }



        /// <summary>
        /// Enum settings carry no MinValue or MaxValue; the enum type alone limits their values.
        /// The default is the HOLLOW member of TreeSupportBodyInfillType.
        /// </summary>
        [JsonProperty]
        [DataName("OrganicTreeSupportBodyInfillType")]
        [DataNameOver("OrganicTreeSupportBodyInfillTypeOver")]
        [JsonConverter(typeof(ValueSimpleJsonConverter<TreeSupportBodyInfillType>))]
        [Default(Aura2.Aura.Models.Enums.TreeSupportBodyInfillType.HOLLOW)]
        [Edition((Edition.EXT | Edition.OPEN))]
        public ValueGeneric.ValueSimple<TreeSupportBodyInfillType> OrganicTreeSupportBodyInfillType { get; protected set; }

        /// <summary>
        /// This is an integer density from 1 to 100 with a default of 15. Zero lies outside the
        /// declared range.
        /// </summary>
        [JsonProperty]
        [DataName("OrganicTreeSupportBodyFillDensity")]
        [DataNameOver("OrganicTreeSupportBodyFillDensityOver")]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<int>))]
        [Default(15)]
        [MinValue(1)]
        [MaxValue(100)]
        [Edition((Edition.EXT | Edition.OPEN))]
        public ValueGeneric.ValueMaxMin<int> OrganicTreeSupportBodyFillDensity { get; protected set; }


        /// <summary>
        /// The declared range runs from 0 to 360 inclusive, so 0 and 360 are both accepted even
        /// though they describe the same direction.
        /// </summary>
        [JsonProperty]
        [DataName("OrganicTreeSupportBodyFillAngle")]
        [DataNameOver("OrganicTreeSupportBodyFillAngleOver")]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        [Default(45.0)]
        [MinValue(0.0)]
        [MaxValue(360.0)]
        [Edition((Edition.EXT | Edition.OPEN))]
        public ValueGeneric.ValueMaxMin<double> OrganicTreeSupportBodyFillAngle { get; protected set; }


        /// <summary>
        /// The lower bound of -360 allows a negative step such as -90 as well as the default of
        /// +90. Unlike the angle above, this value is not restricted to non-negative numbers.
        /// </summary>
        [JsonProperty]
        [DataName("OrganicTreeSupportBodyFillAngleStep")]
        [DataNameOver("OrganicTreeSupportBodyFillAngleStepOver")]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        [Default(90.0)]
        [MinValue(-360.0)]
        [MaxValue(360.0)]
        [Edition((Edition.EXT | Edition.OPEN))]
        public ValueGeneric.ValueMaxMin<double> OrganicTreeSupportBodyFillAngleStep { get; protected set; }



        /// <summary>
        /// Enum-valued, so no range attributes apply. The default is the HYBRID member of
        /// TreeSupportGenerationMode.
        /// </summary>
        [JsonProperty]
        [DataName("OrganicTreeSupportMode")]
        [DataNameOver("OrganicTreeSupportModeOver")]
        [JsonConverter(typeof(ValueSimpleJsonConverter<TreeSupportGenerationMode>))]
        [Default(Aura2.Aura.Models.Enums.TreeSupportGenerationMode.HYBRID)]
        [Edition((Edition.EXT | Edition.OPEN))]
        public ValueGeneric.ValueSimple<TreeSupportGenerationMode> OrganicTreeSupportMode { get; protected set; }




        /// <summary>
        /// The default of 0.0 equals the declared minimum, so no expansion is configured unless a
        /// profile sets one, up to 20.
        /// </summary>
        [JsonProperty]
        [DataName("OrganicTreeSupportExpansion")]
        [DataNameOver("OrganicTreeSupportExpansionOver")]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        [Default(0.0)]
        [MinValue(0.0)]
        [MaxValue(20.0)]
        [Edition((Edition.EXT | Edition.OPEN))]
        public ValueGeneric.ValueMaxMin<double> OrganicTreeSupportExpansion { get; protected set; }


        /// <summary>
        /// This is a boolean wrapped in ValueSimple with its own
        /// ValueSimpleJsonConverter&lt;bool&gt;, and it defaults to true.
        /// </summary>
        [JsonProperty]
        [DataName("OrganicTreeSupportAutoBrim")]
        [DataNameOver("OrganicTreeSupportAutoBrimOver")]
        [JsonConverter(typeof(ValueSimpleJsonConverter<bool>))]
        [Default(true)]
        [Edition((Edition.EXT | Edition.OPEN))]
        public ValueGeneric.ValueSimple<bool> OrganicTreeSupportAutoBrim { get; protected set; }

        /// <summary>
        /// The default width of 3.0 sits inside the 0 to 10 range, and 0 is an accepted value.
        /// </summary>
        [JsonProperty]
        [DataName("OrganicTreeSupportBrimWidth")]
        [DataNameOver("OrganicTreeSupportBrimWidthOver")]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        [Default(3.0)]
        [MinValue(0.0)]
        [MaxValue(10.0)]
        [Edition((Edition.EXT | Edition.OPEN))]
        public ValueGeneric.ValueMaxMin<double> OrganicTreeSupportBrimWidth { get; protected set; }


        /// <summary>
        /// The upper bound here is 359, not the 360 used by the body fill angle above, so 360
        /// itself is outside this setting's range.
        /// </summary>
        [JsonProperty]
        [DataName("OrganicTreeSupportInterfaceFillAngle")]
        [DataNameOver("OrganicTreeSupportInterfaceFillAngleOver")]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        [Default(45.0)]
        [MinValue(0.0)]
        [MaxValue(359.0)]
        [Edition((Edition.EXT | Edition.OPEN))]
        public ValueGeneric.ValueMaxMin<double> OrganicTreeSupportInterfaceFillAngle { get; protected set; }



        /// <summary>
        /// The same -360 to 360 range and default of 90 as the body fill angle step, but stored
        /// under its own name, so the two steps are independent.
        /// </summary>
        [JsonProperty]
        [DataName("OrganicTreeSupportInterfaceFillAngleStep")]
        [DataNameOver("OrganicTreeSupportInterfaceFillAngleStepOver")]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        [Default(90.0)]
        [MinValue(-360.0)]
        [MaxValue(360.0)]
        [Edition((Edition.EXT | Edition.OPEN))]
        public ValueGeneric.ValueMaxMin<double> OrganicTreeSupportInterfaceFillAngleStep { get; protected set; }



        /// <summary>
        /// This is a double from 0 to 15 with a default of 5.0.
        /// </summary>
        [JsonProperty]
        [DataName("OrganicTreeSupportBranchDiameterAngle")]
        [DataNameOver("OrganicTreeSupportBranchDiameterAngleOver")]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        [Default(5.0)]
        [MinValue(0.0)]
        [MaxValue(15.0)]
        [Edition((Edition.EXT | Edition.OPEN))]
        public ValueGeneric.ValueMaxMin<double> OrganicTreeSupportBranchDiameterAngle { get; protected set; }


        /// <summary>
        /// An integer setting whose default of 0 equals its minimum; the only accepted values are
        /// 0, 1 and 2.
        /// </summary>
        [JsonProperty]
        [DataName("OrganicTreeSupportWallCount")]
        [DataNameOver("OrganicTreeSupportWallCountOver")]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<int>))]
        [Default(0)]
        [MinValue(0)]
        [MaxValue(2)]
        [Edition((Edition.EXT | Edition.OPEN))]
        public ValueGeneric.ValueMaxMin<int> OrganicTreeSupportWallCount { get; protected set; }


        /// <summary>
        /// This is a distance from 0 to 10 with a default of 0.4.
        /// </summary>
        [JsonProperty]
        [DataName("OrganicTreeSupportXYDistance")]
        [DataNameOver("OrganicTreeSupportXYDistanceOver")]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        [Default(0.4)]
        [MinValue(0.0)]
        [MaxValue(10.0)]
        [Edition((Edition.EXT | Edition.OPEN))]
        public ValueGeneric.ValueMaxMin<double> OrganicTreeSupportXYDistance { get; protected set; }



        /// <summary>
        /// This shares its 0.2 default and 0 to 10 range with the bottom distance that follows and
        /// with the non-organic Z-distance settings at the end of this block.
        /// </summary>
        [JsonProperty]
        [DataName("OrganicTreeSupportTopZDistance")]
        [DataNameOver("OrganicTreeSupportTopZDistanceOver")]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        [Default(0.2)]
        [MinValue(0.0)]
        [MaxValue(10.0)]
        [Edition((Edition.EXT | Edition.OPEN))]
        public ValueGeneric.ValueMaxMin<double> OrganicTreeSupportTopZDistance { get; protected set; }




        [JsonProperty]
        [DataName("OrganicTreeSupportBottomZDistance")]
        [DataNameOver("OrganicTreeSupportBottomZDistanceOver")]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        [Default(0.2)]
        [MinValue(0.0)]
        [MaxValue(10.0)]
        [Edition((Edition.EXT | Edition.OPEN))]
        public ValueGeneric.ValueMaxMin<double> OrganicTreeSupportBottomZDistance { get; protected set; }


        /// <summary>
        /// The default is the ZIGZAG member of TreeInterfaceSupportInfillType, and the storage name
        /// begins with OrganicTreeInterface rather than OrganicTreeSupport.
        /// </summary>
        [JsonProperty]
        [DataName("OrganicTreeInterfaceSupportInfillType")]
        [DataNameOver("OrganicTreeInterfaceSupportInfillTypeOver")]

        [Default(Aura2.Aura.Models.Enums.TreeInterfaceSupportInfillType.ZIGZAG)]
        [Edition((Edition.EXT | Edition.OPEN))]
        public ValueGeneric.ValueSimple<TreeInterfaceSupportInfillType> OrganicTreeInterfaceSupportInfillType { get; protected set; }





        /// <summary>
        /// Top and bottom interface spacing have identical attributes, a 0.5 default within 0 to
        /// 20, but use separate names so they can differ per profile.
        /// </summary>
        [JsonProperty]
        [DataName("OrganicTreeSupportTopInterfaceSpacing")]
        [DataNameOver("OrganicTreeSupportTopInterfaceSpacingOver")]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        [Default(0.5)]
        [MinValue(0.0)]
        [MaxValue(20.0)]
        [Edition((Edition.EXT | Edition.OPEN))]
        public ValueGeneric.ValueMaxMin<double> OrganicTreeSupportTopInterfaceSpacing { get; protected set; }



        [JsonProperty]
        [DataName("OrganicTreeSupportBottomInterfaceSpacing")]
        [DataNameOver("OrganicTreeSupportBottomInterfaceSpacingOver")]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        [Default(0.5)]
        [MinValue(0.0)]
        [MaxValue(20.0)]
        [Edition((Edition.EXT | Edition.OPEN))]
        public ValueGeneric.ValueMaxMin<double> OrganicTreeSupportBottomInterfaceSpacing { get; protected set; }



        /// <summary>
        /// This is an integer layer count from 0 to 3 with a default of 2.
        /// </summary>
        [JsonProperty]
        [DataName("OrganicTreeSupportTopInterfaceLayerCount")]
        [DataNameOver("OrganicTreeSupportTopInterfaceLayerCountOver")]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<int>))]
        [Default(2)]
        [MinValue(0)]
        [MaxValue(3)]
        [Edition((Edition.EXT | Edition.OPEN))]
        public ValueGeneric.ValueMaxMin<int> OrganicTreeSupportTopInterfaceLayerCount { get; protected set; }

        /// <summary>
        /// The same default as the top count, but the minimum is -1 rather than 0, so this setting
        /// accepts one value the top count rejects.
        /// </summary>
        [JsonProperty]
        [DataName("OrganicTreeSupportBottomInterfaceLayerCount")]
        [DataNameOver("OrganicTreeSupportBottomInterfaceLayerCountOver")]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<int>))]
        [Default(2)]
        [MinValue(-1)]
        [MaxValue(3)]
        [Edition((Edition.EXT | Edition.OPEN))]
        public ValueGeneric.ValueMaxMin<int> OrganicTreeSupportBottomInterfaceLayerCount { get; protected set; }

        /// <summary>
        /// This name has no Organic prefix, so it is stored apart from
        /// OrganicTreeSupportTopZDistance even though the two share the same default and range.
        /// </summary>
        [JsonProperty]
        [DataName("SupportTopZDistance")]
        [DataNameOver("SupportTopZDistanceOver")]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        [Default(0.2)]
        [MinValue(0.0)]
        [MaxValue(10.0)]
        [Edition((Edition.EXT | Edition.OPEN))]
        public ValueGeneric.ValueMaxMin<double> SupportTopZDistance { get; protected set; }


        /// <summary>
        /// The bottom counterpart of the setting above, with an identical 0.2 default and 0 to 10
        /// range.
        /// </summary>
        [JsonProperty]
        [DataName("SupportBottomZDistance")]
        [DataNameOver("SupportBottomZDistanceOver")]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        [Default(0.2)]
        [MinValue(0.0)]
        [MaxValue(10.0)]
        [Edition((Edition.EXT | Edition.OPEN))]
        public ValueGeneric.ValueMaxMin<double> SupportBottomZDistance { get; protected set; }


        /// <summary>
        /// This is a third top Z-distance under the TreeSupport prefix, with the same attributes as
        /// the other two. Each of the three is read and written under its own name.
        /// </summary>
        [JsonProperty]
        [DataName("TreeSupportTopZDistance")]
        [DataNameOver("TreeSupportTopZDistanceOver")]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        [Default(0.2)]
        [MinValue(0.0)]
        [MaxValue(10.0)]
        [Edition((Edition.EXT | Edition.OPEN))]
        public ValueGeneric.ValueMaxMin<double> TreeSupportTopZDistance { get; protected set; }


    }
}
