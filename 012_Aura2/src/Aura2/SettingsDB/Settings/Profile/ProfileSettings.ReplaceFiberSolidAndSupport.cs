/*
 * Declares part of the profile settings: replacement fiber-plastic solid infill, one bottom
 * intermediate skin group, and support generation. Each setting is an auto-property wrapped in
 * ValueMaxMin or ValueSimple. Attributes on each property give its data name, a companion
 * DataNameOver name, a default, optional numeric bounds, and Edition flags combined with bitwise
 * OR. Most settings come in pairs: a base property, and a property suffixed Over whose DataName
 * equals the base property's DataNameOver key. Setters are protected, and [JsonProperty] lets
 * Json.NET use those non-public setters when deserializing.
 */
using Newtonsoft.Json;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Attributes;
using Aura2.SettingsDB.ValueGeneric;
using Aura2.SettingsDB.Helpers;

using System.Security.AccessControl;
using Aura2.Aura.Models.Enums;

namespace Aura2.SettingsDB.Settings.Profile
{
    public partial class ProfileSettings : BaseSettings, IBelmetoApproved, IBaseSettingsWithName, ILicensedSettings
    {

        /// <summary>
        /// The bounds run from -1.0 to 1.0, so negative ratios are accepted as well as positive
        /// ones, and the default of 0 sits at the midpoint. This setting is flagged for both OPEN
        /// and EXT editions, while the next one is OPEN only. Its DataNameOver ends in OverOver,
        /// following the naming rule used throughout the file.
        /// </summary>
        [DataName("BottomIntermediateSkinInfillExtendIntoPerimeterRatioOver")]
        [DataNameOver("BottomIntermediateSkinInfillExtendIntoPerimeterRatioOverOver")]
        [Default(0d)]
        [MinValue(-1.0)]
        [MaxValue(1.0)]
        [Edition(LM.Enums.Edition.OPEN | LM.Enums.Edition.EXT)]
        [JsonProperty]
        public ValueMaxMin<double> BottomIntermediateSkinInfillExtendIntoPerimeterRatioOver { get; protected set; }

        /// <summary>
        /// The default of 1 lies in the 0 to 100 range. A value of 0 is allowed here, unlike the
        /// 0.1 floor on the extrusion multipliers below.
        /// </summary>
        [DataName("BottomIntermediateSkinExtrusionFilamentPerMM")]
        [DataNameOver("BottomIntermediateSkinExtrusionFilamentPerMMOver")]
        [Default(1d)]
        [MinValue(0d)]
        [MaxValue(100d)]
        [Edition(LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> BottomIntermediateSkinExtrusionFilamentPerMM { get; protected set; }

        /// <summary>
        /// This is a ValueSimple over the SolidInfillType enum, yet it carries MinValue 0 and
        /// MaxValue 4. Both the bounds and the default are written as integers rather than as named
        /// enum members.
        /// </summary>
        [DataName("ReplaceFiberPlasticSolidInfillPattern")]
        [DataNameOver("ReplaceFiberPlasticSolidInfillPatternOver")]
        [Default(0)]
        [MinValue(0)]
        [MaxValue(4)]
        [Edition(LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<SolidInfillType> ReplaceFiberPlasticSolidInfillPattern { get; protected set; }

        /// <summary>
        /// The DataName ReplaceFiberPlasticSolidInfillPatternOver is exactly the DataNameOver key
        /// of the preceding property, and its own DataNameOver appends one more Over. Type, default
        /// and bounds match the base property, so the two differ only in their names.
        /// </summary>
        [DataName("ReplaceFiberPlasticSolidInfillPatternOver")]
        [DataNameOver("ReplaceFiberPlasticSolidInfillPatternOverOver")]
        [Default(0)]
        [MinValue(0)]
        [MaxValue(4)]
        [Edition(LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<SolidInfillType> ReplaceFiberPlasticSolidInfillPatternOver { get; protected set; }

        /// <summary>
        /// The multiplier is bounded to 0.1 through 2 with a default of 1. The nonzero floor
        /// excludes 0.
        /// </summary>
        [DataName("ReplaceFiberPlasticSolidExtrusionMultP")]
        [DataNameOver("ReplaceFiberPlasticSolidExtrusionMultPOver")]
        [Default(1d)]
        [MinValue(0.1)]
        [MaxValue(2d)]
        [Edition(LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> ReplaceFiberPlasticSolidExtrusionMultP { get; protected set; }

        /// <summary>
        /// The bounds and default are identical to ReplaceFiberPlasticSolidExtrusionMultP. Changing
        /// the range or default of either one means editing both properties to keep the pair in
        /// step.
        /// </summary>
        [DataName("ReplaceFiberPlasticSolidExtrusionMultPOver")]
        [DataNameOver("ReplaceFiberPlasticSolidExtrusionMultPOverOver")]
        [Default(1d)]
        [MinValue(0.1)]
        [MaxValue(2d)]
        [Edition(LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> ReplaceFiberPlasticSolidExtrusionMultPOver { get; protected set; }

        /// <summary>
        /// This coefficient shares the 0.1 to 2 range and the default of 1 with the extrusion
        /// multiplier pair above.
        /// </summary>
        [DataName("ReplaceFiberPlasticSolidEWCoeff")]
        [DataNameOver("ReplaceFiberPlasticSolidEWCoeffOver")]
        [Default(1d)]
        [MinValue(0.1)]
        [MaxValue(2d)]
        [Edition(LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> ReplaceFiberPlasticSolidEWCoeff { get; protected set; }

        /// <summary>
        /// This is the Over partner of ReplaceFiberPlasticSolidEWCoeff and copies its bounds and
        /// default.
        /// </summary>
        [DataName("ReplaceFiberPlasticSolidEWCoeffOver")]
        [DataNameOver("ReplaceFiberPlasticSolidEWCoeffOverOver")]
        [Default(1d)]
        [MinValue(0.1)]
        [MaxValue(2d)]
        [Edition(LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> ReplaceFiberPlasticSolidEWCoeffOver { get; protected set; }

        /// <summary>
        /// The default is 0.4 within a range of 0.01 to 2, the same default and bounds as
        /// SupportEWMM further down.
        /// </summary>
        [DataName("ReplaceFiberPlasticSolidEWMM")]
        [DataNameOver("ReplaceFiberPlasticSolidEWMMOver")]
        [Default(0.4)]
        [MinValue(0.01)]
        [MaxValue(2d)]
        [Edition(LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> ReplaceFiberPlasticSolidEWMM { get; protected set; }

        /// <summary>
        /// This is the Over partner of ReplaceFiberPlasticSolidEWMM, with the same 0.01 floor so
        /// the value stays above zero.
        /// </summary>
        [DataName("ReplaceFiberPlasticSolidEWMMOver")]
        [DataNameOver("ReplaceFiberPlasticSolidEWMMOverOver")]
        [Default(0.4)]
        [MinValue(0.01)]
        [MaxValue(2d)]
        [Edition(LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> ReplaceFiberPlasticSolidEWMMOver { get; protected set; }

        /// <summary>
        /// As a ValueMaxMin&lt;int&gt;, this speed takes whole numbers only, from 1 to 2000 with a
        /// default of 50. The attribute arguments are int literals to match.
        /// </summary>
        [DataName("ReplaceFiberPlasticSolidSpeed")]
        [DataNameOver("ReplaceFiberPlasticSolidSpeedOver")]
        [Default(50)]
        [MinValue(1)]
        [MaxValue(2000)]
        [Edition(LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> ReplaceFiberPlasticSolidSpeed { get; protected set; }

        /// <summary>
        /// This is the Over partner of the speed above, with the same integer range and default.
        /// </summary>
        [DataName("ReplaceFiberPlasticSolidSpeedOver")]
        [DataNameOver("ReplaceFiberPlasticSolidSpeedOverOver")]
        [Default(50)]
        [MinValue(1)]
        [MaxValue(2000)]
        [Edition(LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> ReplaceFiberPlasticSolidSpeedOver { get; protected set; }


        /// <summary>
        /// The range 0 to 360 includes both ends. In contrast, ClassicSupportBaseFillAngle tops out
        /// at 359.
        /// </summary>
        [DataName("ReplaceFiberPlasticSolidInfillAngle")]
        [DataNameOver("ReplaceFiberPlasticSolidInfillAngleOver")]
        [Default(0d)]
        [MinValue(0d)]
        [MaxValue(360d)]
        [Edition(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> ReplaceFiberPlasticSolidInfillAngle { get; protected set; }

        /// <summary>
        /// This is the Over partner of ReplaceFiberPlasticSolidInfillAngle, with the same 0 to 360
        /// bounds.
        /// </summary>
        [DataName("ReplaceFiberPlasticSolidInfillAngleOver")]
        [DataNameOver("ReplaceFiberPlasticSolidInfillAngleOverOver")]
        [Default(0d)]
        [MinValue(0d)]
        [MaxValue(360d)]
        [Edition(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> ReplaceFiberPlasticSolidInfillAngleOver { get; protected set; }

        /// <summary>
        /// The step ranges from -360 to 360 with a default of 45. Negative steps and a step of 0
        /// both fall within the bounds.
        /// </summary>
        [DataName("ReplaceFiberPlasticSolidInfillAngleStep")]
        [DataNameOver("ReplaceFiberPlasticSolidInfillAngleStepOver")]
        [Default(45d)]
        [MinValue(-360d)]
        [MaxValue(360d)]
        [Edition(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> ReplaceFiberPlasticSolidInfillAngleStep { get; protected set; }

        /// <summary>
        /// This is the Over partner of the angle step, keeping the signed -360 to 360 range.
        /// </summary>
        [DataName("ReplaceFiberPlasticSolidInfillAngleStepOver")]
        [DataNameOver("ReplaceFiberPlasticSolidInfillAngleStepOverOver")]
        [Default(45d)]
        [MinValue(-360d)]
        [MaxValue(360d)]
        [Edition(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> ReplaceFiberPlasticSolidInfillAngleStepOver { get; protected set; }


        /// <summary>
        /// It uses the same symmetric -1 to 1 range and 0 default as the bottom intermediate skin
        /// ratio at the top of the class.
        /// </summary>
        [DataName("ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatio")]
        [DataNameOver("ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatioOver")]
        [Default(0d)]
        [MinValue(-1d)]
        [MaxValue(1d)]
        [Edition(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatio { get; protected set; }

        /// <summary>
        /// This is the Over partner of the ratio above. Both are flagged for EXT and OPEN.
        /// </summary>
        [DataName("ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatioOver")]
        [DataNameOver("ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatioOverOver")]
        [Default(0d)]
        [MinValue(-1d)]
        [MaxValue(1d)]
        [Edition(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatioOver { get; protected set; }





        // supports

        [DataName("GenerateSupport")]
        [DataNameOver("GenerateSupportOver")]
        [Default(false)]
        [Edition(LM.Enums.Edition.NEAT| LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> GenerateSupport { get; protected set; }


        /// <summary>
        /// Support multipliers can go up to 10, five times the cap of 2 on the replace-fiber
        /// multipliers. The 0.1 floor and the default of 1 are the same.
        /// </summary>
        [DataName("SupportExtrusionMultP")]
        [DataNameOver("SupportExtrusionMultPOver")]
        [Default(1d)]
        [MinValue(0.1)]
        [MaxValue(10d)]
        [Edition(LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> SupportExtrusionMultP { get; protected set; }

        /// <summary>
        /// This coefficient mirrors SupportExtrusionMultP: 0.1 to 10, default 1, OPEN only.
        /// </summary>
        [DataName("SupportEWCoeff")]
        [DataNameOver("SupportEWCoeffOver")]
        [Default(1d)]
        [MinValue(0.1)]
        [MaxValue(10d)]
        [Edition(LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> SupportEWCoeff { get; protected set; }

        /// <summary>
        /// This is the only setting in this block with no DataNameOver attribute, and no Over
        /// partner follows it.
        /// </summary>
        [DataName("SupportEWMM")]
        [Default(0.4)]
        [MinValue(0.01)]
        [MaxValue(2d)]
        [Edition(LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> SupportEWMM { get; protected set; }

        /// <summary>
        /// The default is the enum member SupportInfillType.GRID, and no Min or Max bounds are
        /// declared, since the value is an enum choice.
        /// </summary>
        [DataName("SupportFillType")]
        [DataNameOver("SupportFillTypeOver")]
        [Default(SupportInfillType.GRID)]
        [Edition(LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<SupportInfillType> SupportFillType { get; protected set; }


        /// <summary>
        /// A ValueSimpleJsonConverter for SupportType is attached, so Json.NET uses that converter
        /// for this property instead of its default handling.
        /// </summary>
        [DataName("CurrentSupportType")]
        [DataNameOver("CurrentSupportTypeOver")]
        [Default(Aura2.Aura.Models.Enums.SupportType.TREE)]
        [Edition(LM.Enums.Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueSimpleJsonConverter<SupportType>))]
        public ValueSimple<SupportType> CurrentSupportType { get; protected set; }


        /// <summary>
        /// Like CurrentSupportType, this has its own ValueSimpleJsonConverter over the
        /// NormalSupportStyle enum and a GRID default.
        /// </summary>
        [DataName("CurrentNormalSupportStyle")]
        [DataNameOver("CurrentNormalSupportStyleOver")]
        [Default(Aura2.Aura.Models.Enums.NormalSupportStyle.GRID)]
        [Edition(LM.Enums.Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueSimpleJsonConverter<NormalSupportStyle>))]
        public ValueSimple<NormalSupportStyle> CurrentNormalSupportStyle { get; protected set; }


        /// <summary>
        /// The property has the same name as its enum type. The default is written with the full
        /// namespace so it plainly names the enum member.
        /// </summary>
        [DataName("ClassicSupportBodyInfillType")]
        [DataNameOver("ClassicSupportBodyInfillTypeOver")]
        [Default(Aura2.Aura.Models.Enums.ClassicSupportBodyInfillType.LINE)]
        [Edition(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueSimpleJsonConverter<ClassicSupportBodyInfillType>))]
        public ValueSimple<ClassicSupportBodyInfillType> ClassicSupportBodyInfillType { get; protected set; }





        /// <summary>
        /// This and ClassicSupportBasePatternSpacing share a default of 2.5 and a range of 0 to 20
        /// but are separate keys. The value 0 is within range, and
        /// ValueMaxMinJsonConverter&lt;double&gt; handles its JSON.
        /// </summary>
        [DataName("SupportBasePatternSpacing")]
        [DataNameOver("SupportBasePatternSpacingOver")]
        [Default(2.5)]
        [MinValue(0d)]
        [MaxValue(20d)]
        [Edition(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> SupportBasePatternSpacing { get; protected set; }

        /// <summary>
        /// The classic spacing uses the same numbers and converter as SupportBasePatternSpacing, so
        /// the two can be set independently.
        /// </summary>
        [DataName("ClassicSupportBasePatternSpacing")]
        [DataNameOver("ClassicSupportBasePatternSpacingOver")]
        [Default(2.5)]
        [MinValue(0d)]
        [MaxValue(20d)]
        [Edition(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> ClassicSupportBasePatternSpacing { get; protected set; }

        /// <summary>
        /// The top bound is 359, not 360, so a value of 360 falls outside the declared range.
        /// </summary>
        [DataName("ClassicSupportBaseFillAngle")]
        [DataNameOver("ClassicSupportBaseFillAngleOver")]
        [Default(0d)]
        [MinValue(0d)]
        [MaxValue(359d)]
        [Edition(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> ClassicSupportBaseFillAngle { get; protected set; }


        /// <summary>
        /// This is an integer angle from 0 to 90 with a default of 30, serialized through
        /// ValueMaxMinJsonConverter&lt;int&gt;.
        /// </summary>
        [DataName("SupportThresholdAngleDegree")]
        [DataNameOver("SupportThresholdAngleDegreeOver")]
        [Default(30)]
        [MinValue(0)]
        [MaxValue(90)]
        [Edition(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<int>))]
        public ValueMaxMin<int> SupportThresholdAngleDegree { get; protected set; }



        /// <summary>
        /// The distance defaults to 0.2 within 0 to 10, and 0 itself is allowed.
        /// </summary>
        [DataName("ClassicSupportTopZDistance")]
        [DataNameOver("ClassicSupportTopZDistanceOver")]
        [Default(0.2)]
        [MinValue(0d)]
        [MaxValue(10d)]
        [Edition(LM.Enums.Edition.EXT | LM.Enums.Edition.OPEN)]
        [JsonProperty]
        [JsonConverter(typeof(ValueMaxMinJsonConverter<double>))]
        public ValueMaxMin<double> ClassicSupportTopZDistance { get; protected set; }
    }
}
