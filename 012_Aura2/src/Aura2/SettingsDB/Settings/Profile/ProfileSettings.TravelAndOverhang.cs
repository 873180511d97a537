/*
 * Declares part of the profile settings class as a set of properties, each wrapping a ValueSimple
 * or ValueMaxMin object held in a field of the class. Attributes on each property give its data
 * name, override data name, default, allowed range and the editions it is tagged for. Getters and
 * protected setters pass straight through to the backing field, so the property and its field
 * always refer to the same wrapper. Two wipe setters also hand the new wrapper to a configurer
 * after storing it. One read-only property derives an integer from a computed total and is
 * excluded from Newtonsoft.Json serialization, while the rest are marked for it.
 */
using System;

using Aura2.SettingsDB;
using Aura2.SettingsDB.ValueGeneric;
using Aura2.SettingsDB.Attributes;
using Aura2.SettingsDB.Enums;
using Aura2.LM.Enums;
using Newtonsoft.Json;

namespace Aura2.SettingsDB.Settings.Profile
{
    public partial class ProfileSettings : BaseSettings, IBelmetoApproved, IBaseSettingsWithName, ILicensedSettings
    {
        #region parameters

        /// <summary>
        /// Bounded integer from 1 to 10, default 2; the getter and protected setter go straight to
        /// ClassicInterfaceLayerCountMax, so replacing this property replaces that field's wrapper
        /// too.
        /// </summary>
        [DataName("InsetXPRatioToMacro")]
        [DataNameOver("InsetXPRatioToMacroOver")]
        [Default(2)]
        [MinValue(1)]
        [MaxValue(10)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InsetXPRatioToMacro { get { return ClassicInterfaceLayerCountMax; } protected set { ClassicInterfaceLayerCountMax = value; } }

        /// <summary>
        /// Same 1 to 10 range and default 2 as the ratio above, but a separate value backed by
        /// ClassicInterfaceBlockCountMin.
        /// </summary>
        [DataName("InfillRatioToMacro")]
        [DataNameOver("InfillRatioToMacroOver")]
        [Default(2)]
        [MinValue(1)]
        [MaxValue(10)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillRatioToMacro { get { return ClassicInterfaceBlockCountMin; } protected set { ClassicInterfaceBlockCountMin = value; } }
        
        /// <summary>
        /// Third ratio with the 1 to 10 range and default 2, stored in bofr.
        /// </summary>
        [DataName("SupportThickRatioToMacro")]
        [DataNameOver("SupportThickRatioToMacroOver")]
        [Default(2)]
        [MinValue(1)]
        [MaxValue(10)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> SupportThickRatioToMacro { get { return bofr; } protected set { bofr = value; } }
        
        /// <summary>
        /// The range attributes are numeric, 0 to 1, so they limit this enum setting to the
        /// MicroInfillType members whose underlying values are 0 and 1, with 0 as default.
        /// </summary>
        [DataName("InfillPMicroFillPattern")]
        [DataNameOver("InfillPMicroFillPatternOver")]
        [Default(0)]
        [MinValue(0)]
        [MaxValue(1)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<MicroInfillType> InfillPMicroFillPattern { get { return bofs; } protected set { bofs = value; } }
        
        /// <summary>
        /// Multiplier allowed from 0.1 to 2.0, default 1.0; zero is outside the declared range.
        /// </summary>
        [DataName("InfillPMicroExtrusionMultP")]
        [DataNameOver("InfillPMicroExtrusionMultPOver")]
        [Default(1.0)]
        [MinValue(0.1)]
        [MaxValue(2.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InfillPMicroExtrusionMultP { get { return boft; } protected set { boft = value; } }

        /// <summary>
        /// Shares the -360 to 360 range and default 45 with the fill angle below, but is a distinct
        /// value stored in bofu.
        /// </summary>
        [DataName("InfillPMicroEWMM")]
        [DataNameOver("InfillPMicroEWMMOver")]
        [Default(45.0)]
        [MinValue(-360.0)]
        [MaxValue(360.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InfillPMicroEWMM { get { return bofu; } protected set { bofu = value; } }

        /// <summary>
        /// Range -360 to 360 covers a full turn in either direction; default 45.
        /// </summary>
        [DataName("InfillPMicroFillAngle")]
        [DataNameOver("InfillPMicroFillAngleOver")]
        [Default(45.0)]
        [MinValue(-360.0)]
        [MaxValue(360.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InfillPMicroFillAngle { get { return MicroInfillFlowMin; } protected set { MicroInfillFlowMin = value; } }

        /// <summary>
        /// Default 0.0 within -360 to 360; backed by MicroInfillFlowMax.
        /// </summary>
        [DataName("InfillPMicroFillAngleStep")]
        [DataNameOver("InfillPMicroFillAngleStepOver")]
        [Default(0.0)]
        [MinValue(-360.0)]
        [MaxValue(360.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InfillPMicroFillAngleStep { get { return MicroInfillFlowMax; } protected set { MicroInfillFlowMax = value; } }

        /// <summary>
        /// The lower bound is -0.1 rather than 0, so a slightly negative ratio stays inside the
        /// declared range; the upper bound is 1.0.
        /// </summary>
        [DataName("InfillPMicroInfillExtendIntoPerimeterRatio")]
        [DataNameOver("InfillPMicroInfillExtendIntoPerimeterRatioOver")]
        [Default(0.0)]
        [MinValue(-0.1)]
        [MaxValue(1.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InfillPMicroInfillExtendIntoPerimeterRatio { get { return bofx; } protected set { bofx = value; } }

        /// <summary>
        /// Integer from 10 to 20000, default 100. The override name ends in SpeedPOver rather than
        /// SpeedOver, so any lookup by override name must use that exact string.
        /// </summary>
        [DataName("InfillPMicroSpeed")]
        [DataNameOver("InfillPMicroSpeedPOver")]
        [Default(100)]
        [MinValue(10)]
        [MaxValue(20000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> InfillPMicroSpeed { get { return bofy; } protected set { bofy = value; } }

        /// <summary>
        /// Boolean toggles carry no range attributes, only a default and editions; Edition flags
        /// combine with bitwise OR, so this one is tagged for both EXT and OPEN.
        /// </summary>
        [DataName("DoZHop")]
        [DataNameOver("DoZHopOver")]
        [Default(false)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> DoZHop { get { return MicroInfillEnabled; } protected set { MicroInfillEnabled = value; } }

        [DataName("DoAvoidCrossingPerimeters")]
        [DataNameOver("DoAvoidCrossingPerimetersOver")]
        [Default(false)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> DoAvoidCrossingPerimeters { get { return boga; } protected set { boga = value; } }

        /// <summary>
        /// Shares the 0.55 to 10.0 range with the outer coefficient below but defaults to 1.45
        /// instead of 2.5.
        /// </summary>
        [DataName("AvoidCrossingInnerOffsetCoeff")]
        [DataNameOver("AvoidCrossingInnerOffsetCoeffOver")]
        [Default(1.45)]
        [MinValue(0.55)]
        [MaxValue(10.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> AvoidCrossingInnerOffsetCoeff { get { return bogb; } protected set { bogb = value; } }

        /// <summary>
        /// Outer coefficient, default 2.5, backed by SupportSpeedMax.
        /// </summary>
        [DataName("AvoidCrossingOuterOffsetCoeff")]
        [DataNameOver("AvoidCrossingOuterOffsetCoeffOver")]
        [Default(2.5)]
        [MinValue(0.55)]
        [MaxValue(10.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> AvoidCrossingOuterOffsetCoeff { get { return SupportSpeedMax; } protected set { SupportSpeedMax = value; } }

        /// <summary>
        /// Defaults to false, like the other travel toggles that follow.
        /// </summary>
        [DataName("DoRetractOnlyWhenCrossingPerimeters")]
        [DataNameOver("DoRetractOnlyWhenCrossingPerimetersOver")]
        [Default(false)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> DoRetractOnlyWhenCrossingPerimeters { get { return bogd; } protected set { bogd = value; } }

        [DataName("DoRetractOnLayerChange")]
        [DataNameOver("DoRetractOnLayerChangeOver")]
        [Default(false)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> DoRetractOnLayerChange { get { return boge; } protected set { boge = value; } }

        [DataName("DoCoastAtEnd")]
        [DataNameOver("DoCoastAtEndOver")]
        [Default(false)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> DoCoastAtEnd { get { return bogf; } protected set { bogf = value; } }

        [DataName("DoWipeNozzle")]
        [DataNameOver("DoWipeNozzleOver")]
        [Default(false)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> DoWipeNozzle { get { return bogg; } protected set { bogg = value; } }

        /// <summary>
        /// Unlike its neighbours, this has no data names or range attributes. After storing the new
        /// wrapper, the setter passes it to DoubleValueConfigurer.edds with a flag that is true
        /// when ConstantProvider.GetConstant(0) is nonzero. The assignment comes first so the call
        /// receives the new wrapper. Code that writes bogh directly skips this call.
        /// </summary>
        [Default(80.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<double> WipeSpeedPercent { get { return bogh; } protected set { bogh = value; DoubleValueConfigurer.edds(bogh, ConstantProvider.GetConstant(0) != 0); } }

        /// <summary>
        /// Same pattern as the wipe speed: the new wrapper is stored in bogi, then passed to
        /// BoolValueConfigurer.eduv with the same constant-derived flag. The default is true.
        /// </summary>
        [Default(true)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> UseCurrentPrintSpeedForWipe { get { return bogi; } protected set { bogi = value; BoolValueConfigurer.eduv(bogi, ConstantProvider.GetConstant(0) != 0); } }

        /// <summary>
        /// Range -4.0 to 4.0, default 0.0, so negative values are allowed; the derived integer
        /// property below is computed from a total rather than read from this field directly.
        /// </summary>
        [DataName("InfillExtensionIntoPerimeters")]
        [DataNameOver("InfillExtensionIntoPerimetersOver")]
        [Default(0.0)]
        [MinValue(-4.0)]
        [MaxValue(4.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> InfillExtensionIntoPerimeters { get { return SupportFlowMin; } protected set { SupportFlowMin = value; } }

        /// <summary>
        /// Computed on every read and never stored or serialized. It multiplies Total from
        /// agde.edux(this) by ConstantProvider.NumericConstants(9) and casts to int, which
        /// truncates toward zero: a product of 12.7 gives 12, and -12.7 gives -12. In an unchecked
        /// context, a product outside the int range gives an unspecified result.
        /// </summary>
        [JsonIgnore]
        public int InfillExtendIntoPerimeterUM { get { return (int)(agde.edux(this).Total * ConstantProvider.NumericConstants(9)); } }

        /// <summary>
        /// Integer from 0 to 1000000, default 10; 0 is inside the range.
        /// </summary>
        [DataName("MinLayerTimeForSlowing")]
        [DataNameOver("MinLayerTimeForSlowingOver")]
        [Default(10)]
        [MinValue(0)]
        [MaxValue(1000000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> MinLayerTimeForSlowing { get { return SupportLayerCountMin; } protected set { SupportLayerCountMin = value; } }

        /// <summary>
        /// Default true, unlike most toggles here.
        /// </summary>
        [DataName("EnableSlowDownAtShortPrintTimeLayer")]
        [DataNameOver("EnableSlowDownAtShortPrintTimeLayerOver")]
        [Default(true)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> EnableSlowDownAtShortPrintTimeLayer { get { return bogl; } protected set { bogl = value; } }

        /// <summary>
        /// Bounded 0.0 to 200.0, default 10.0.
        /// </summary>
        [DataName("MinPrintSpeedForSlowDownAtShortPrintTimeLayer")]
        [DataNameOver("MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver")]
        [Default(10.0)]
        [MinValue(0.0)]
        [MaxValue(200.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> MinPrintSpeedForSlowDownAtShortPrintTimeLayer { get { return bogm; } protected set { bogm = value; } }

        /// <summary>
        /// Stored under the data name InsetTrimRatio while the property is named TrimGapRatio, so
        /// name-based lookups must use the data name; range 0.0 to 2.0.
        /// </summary>
        [DataName("InsetTrimRatio")]
        [DataNameOver("InsetTrimRatioOver")]
        [Default(0.0)]
        [MinValue(0.0)]
        [MaxValue(2.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> TrimGapRatio { get { return bogn; } protected set { bogn = value; } }

        /// <summary>
        /// Marked CantBeFilledFrom and given no Edition attribute, unlike the other persisted
        /// settings here; default false.
        /// </summary>
        [DataName("IsBelmetoApproved")]
        [DataNameOver("IsBelmetoApprovedOver")]
        [Default(false)]
        [CantBeFilledFrom]
        [JsonProperty]
        public ValueSimple<bool> IsBelmetoApproved { get { return bogo; } protected set { bogo = value; } }

        /// <summary>
        /// Empty-string default, tagged for EXT and OPEN; backed by SupportMaterialName.
        /// </summary>
        [DataName("StartGCode")]
        [DataNameOver("StartGCodeOver")]
        [Default("")]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> StartGCode { get { return SupportMaterialName; } protected set { SupportMaterialName = value; } }

        /// <summary>
        /// Same shape as the start code, backed by SupportMaterialProfile.
        /// </summary>
        [DataName("EndGCode")]
        [DataNameOver("EndGCodeOver")]
        [Default("")]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> EndGCode { get { return SupportMaterialProfile; } protected set { SupportMaterialProfile = value; } }

        /// <summary>
        /// Version and Description are the only settings here tagged for NEAT as well as EXT and
        /// OPEN; default 1, minimum 0.
        /// </summary>
        [DataName("Version")]
        [DataNameOver("VersionOver")]
        [Default(1)]
        [MinValue(0)]
        [MaxValue(214748364)]
        [Edition(Edition.NEAT|Edition.EXT|Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> Version { get { return bogr; } protected set { bogr = value; } }

        [DataName("Description")]
        [DataNameOver("DescriptionOver")]
        [Default("")]
        [Edition(Edition.NEAT | Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<string> Description { get { return bogs; } protected set { bogs = value; } }

        /// <summary>
        /// Default false, while the overhang infill toggle below defaults to true.
        /// </summary>
        [DataName("GenerateOverhangInsets")]
        [DataNameOver("GenerateOverhangInsetsOver")]
        [Default(false)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> GenerateOverhangInsets { get { return bogt; } protected set { bogt = value; } }

        /// <summary>
        /// Multiplier from 0.1 to 10.0, default 1.0.
        /// </summary>
        [DataName("OverhangInsetPFlowMultiplier")]
        [DataNameOver("OverhangInsetPFlowMultiplierOver")]
        [Default(1.0)]
        [MinValue(0.1)]
        [MaxValue(10.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> OverhangInsetPFlowMultiplier { get { return bogu; } protected set { bogu = value; } }
        
        /// <summary>
        /// Integer from 1 to 1000, default 30; backed by SupportTemperatureMax.
        /// </summary>
        [DataName("OverhangInsetPSpeed")]
        [DataNameOver("OverhangInsetPSpeedOver")]
        [Default(30)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> OverhangInsetPSpeed { get { return SupportTemperatureMax; } protected set { SupportTemperatureMax = value; } }

        /// <summary>
        /// Defaults to true; backed by SupportCoolingEnabled.
        /// </summary>
        [DataName("GenerateOverhangInfill")]
        [DataNameOver("GenerateOverhangInfillOver")]
        [Default(true)]
        [Edition(Edition.EXT | Edition.OPEN)]
        [JsonProperty]
        public ValueSimple<bool> GenerateOverhangInfill { get { return SupportCoolingEnabled; } protected set { SupportCoolingEnabled = value; } }
        
        /// <summary>
        /// Signed integer shift from -100 to 100, default 0.
        /// </summary>
        [DataName("OverhangInfillTemperatureShift")]
        [DataNameOver("OverhangInfillTemperatureShiftOver")]
        [Default(0)]
        [MinValue(-100)]
        [MaxValue(100)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> OverhangInfillTemperatureShift { get { return bogx; } protected set { bogx = value; } }
        
        /// <summary>
        /// Multiplier from 0.1 to 10.0, default 1.0, matching the overhang inset multiplier's
        /// range.
        /// </summary>
        [DataName("OverhangInfillPExtrusionMult")]
        [DataNameOver("OverhangInfillPExtrusionMultOver")]
        [Default(1.0)]
        [MinValue(0.1)]
        [MaxValue(10.0)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<double> OverhangInfillPExtrusionMult { get { return bogy; } protected set { bogy = value; } }
        
        /// <summary>
        /// Integer from 1 to 1000, default 30, matching the overhang inset speed; backed by
        /// SupportFanLayerMin.
        /// </summary>
        [DataName("OverhangInfillPSpeed")]
        [DataNameOver("OverhangInfillPSpeedOver")]
        [Default(30)]
        [MinValue(1)]
        [MaxValue(1000)]
        [Edition(Edition.OPEN)]
        [JsonProperty]
        public ValueMaxMin<int> OverhangInfillPSpeed { get { return SupportFanLayerMin; } protected set { SupportFanLayerMin = value; } }
        #endregion
    }    
}
