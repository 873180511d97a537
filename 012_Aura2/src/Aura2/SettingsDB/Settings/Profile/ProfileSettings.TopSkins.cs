/*
 * Declares, within the partial ProfileSettings class, profile values for the top-most skin, the
 * intermediate top skin and the bottom skin, plus two further options tied to infill. Each value
 * is an auto-property whose attributes carry its storage key, default, allowed range, a companion
 * "Over" key and the editions it is tagged for. The properties hold no logic of their own, so
 * nothing in this file enforces the ranges when a value is assigned. A bare ValueMaxMin means
 * ValueMaxMin<double> through the alias among the usings, while speeds use ValueMaxMin<int> and
 * patterns and flags use ValueSimple. JsonProperty lets Newtonsoft.Json serialize these properties
 * and fill them through their protected setters.
 */
using Aura2.LM.Enums;
using Aura2.SettingsDB.Attributes;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.ValueGeneric;
using Newtonsoft.Json;
using ValueMaxMin = Aura2.SettingsDB.ValueGeneric.ValueMaxMin<double>;

namespace Aura2.SettingsDB.Settings.Profile {
    public partial class ProfileSettings : BaseSettings, IBelmetoApproved, IBaseSettingsWithName, ILicensedSettings {

        /// <summary>
        /// Bounded to -1..1 like the skin extend ratios further down, but with a default of 0.25
        /// instead of 0, and tagged for OPEN only.
        /// </summary>
        [DataName("InfillExtendIntoPerimeterRatioPlasticSolid"), Default(0.25), MinValue(-1d), MaxValue(1d), DataNameOver("InfillExtendIntoPerimeterRatioPlasticSolidOver")]
        [JsonProperty, Edition(Edition.OPEN)]
        public ValueMaxMin InfillExtendIntoPerimeterRatioPlasticSolid { get; protected set; }

        /// <summary>
        /// Boolean switch whose Edition value combines EXT and OPEN with bitwise OR, so it carries
        /// both flags.
        /// </summary>
        [DataName("TopUseMicroInfill"), Default(false), DataNameOver("TopUseMicroInfillOver")]
        [JsonProperty, Edition(Edition.EXT | Edition.OPEN)]
        public ValueSimple<bool> TopUseMicroInfill { get; protected set; }

        #region Povrch horni pevny
        /// <summary>
        /// Default and bounds are given as the integer values of SolidInfillType, cast from Line
        /// and Trihoneycomb. Any range check against them therefore compares the enum's underlying
        /// numbers and depends on the order of that enum's members.
        /// </summary>
        [DataName("TopMostSkinInfillPattern"), Default((int)SolidInfillType.Line), MinValue((int)SolidInfillType.Line), MaxValue((int)SolidInfillType.Trihoneycomb), DataNameOver("TopMostSkinInfillPatternOver")]
        [JsonProperty, Edition(Edition.OPEN)]
        public ValueSimple<SolidInfillType> TopMostSkinInfillPattern { get; protected set; }


        /// <summary>
        /// Multiplier with default 1 and range 0.1..2; its DataNameOver key is the DataName of the
        /// property declared right after it.
        /// </summary>
        [DataName("TopMostSkinExtrusionMultP"), Default(defValue: 1d), MinValue(minValue: 0.1), MaxValue(maxValue: 2d), DataNameOver("TopMostSkinExtrusionMultPOver")]
        [JsonProperty, Edition(Edition.OPEN)]
        public ValueMaxMin TopMostSkinExtrusionMultP { get; protected set; }

        /// <summary>
        /// Companion of TopMostSkinExtrusionMultP with the same default and range. It names a
        /// further "OverOver" key, as every Over property in this file does.
        /// </summary>
        [DataName("TopMostSkinExtrusionMultPOver"), Default(defValue: 1d), MinValue(minValue: 0.1), MaxValue(maxValue: 2d), DataNameOver("TopMostSkinExtrusionMultPOverOver")]
        [JsonProperty, Edition(Edition.OPEN)]
        public ValueMaxMin TopMostSkinExtrusionMultPOver { get; protected set; }

        /// <summary>
        /// Coefficient with the same default of 1 and range of 0.1..2 as the extrusion multiplier,
        /// paired with the Over property below.
        /// </summary>
        [DataName("TopMostSkinEWCoeff"), Default(1d), MinValue(0.1), MaxValue(2d), DataNameOver("TopMostSkinEWCoeffOver")]
        [JsonProperty, Edition(Edition.OPEN)]
        public ValueMaxMin TopMostSkinEWCoeff { get; protected set; }

        [DataName("TopMostSkinEWCoeffOver"), Default(1d), MinValue(0.1), MaxValue(2d), DataNameOver("TopMostSkinEWCoeffOverOver")]
        [JsonProperty, Edition(Edition.OPEN)]
        public ValueMaxMin TopMostSkinEWCoeffOver { get; protected set; }

        /// <summary>
        /// Default 0.4 with a lower bound of 0.01, so zero lies outside the declared range.
        /// </summary>
        [DataName("TopMostSkinEWMM"), Default(0.4), MinValue(0.01), MaxValue(2d), DataNameOver("TopMostSkinEWMMOver")]
        [JsonProperty, Edition(Edition.OPEN)]
        public ValueMaxMin TopMostSkinEWMM { get; protected set; }

        /// <summary>
        /// Integer-valued, unlike the double settings around it: default 50, range 1 to 2000.
        /// </summary>
        [DataName("TopMostSkinSpeed"), Default(50), MinValue(1), MaxValue(2000), DataNameOver("TopMostSkinSpeedOver")]
        [JsonProperty, Edition(Edition.OPEN)]
        public ValueMaxMin<int> TopMostSkinSpeed { get; protected set; }

        /// <summary>
        /// Range 0..360 with default 0. It is tagged for OPEN and EXT, unlike the pattern,
        /// multipliers and speed of this group, which are tagged for OPEN only.
        /// </summary>
        [DataName("TopMostSkinInfillAngle"), Default(0d), MinValue(0.0d), MaxValue(360.0d), DataNameOver("TopMostSkinInfillAngleOver")]
        [JsonProperty, Edition(Edition.OPEN | Edition.EXT)]
        public ValueMaxMin TopMostSkinInfillAngle { get; protected set; }

        [DataName("TopMostSkinInfillAngleOver"), Default(0d), MinValue(0.0d), MaxValue(360.0d), DataNameOver("TopMostSkinInfillAngleOverOver")]
        [JsonProperty, Edition(Edition.OPEN | Edition.EXT)]
        public ValueMaxMin TopMostSkinInfillAngleOver { get; protected set; }

        /// <summary>
        /// Same -1..1 bounds as InfillExtendIntoPerimeterRatioPlasticSolid, but with a default of
        /// 0.
        /// </summary>
        [DataName("TopMostSkinInfillExtendIntoPerimeterRatio"), Default(0d), MinValue(-1d), MaxValue(1d), DataNameOver("TopMostSkinInfillExtendIntoPerimeterRatioOver")]
        [JsonProperty, Edition(Edition.OPEN | Edition.EXT)]
        public ValueMaxMin TopMostSkinInfillExtendIntoPerimeterRatio { get; protected set; }

        /// <summary>
        /// Lower bound 0 rather than the multipliers' 0.1, upper bound 100, default 1. The explicit
        /// double casts make the attribute arguments doubles, matching ValueMaxMin&lt;double&gt;.
        /// </summary>
        [DataName("TopMostSkinExtrusionFilamentPerMM"), Default((double)1), MinValue((double)0), MaxValue((double)100), DataNameOver("TopMostSkinExtrusionFilamentPerMMOver")]
        [JsonProperty, Edition(Edition.OPEN)]
        public ValueMaxMin TopMostSkinExtrusionFilamentPerMM { get; protected set; }
        #endregion

        #region Povrch horni pevnejsi
        /// <summary>
        /// Same integer-cast default and bounds as TopMostSkinInfillPattern.
        /// </summary>
        [DataName("TopIntermediateSkinInfillPattern"), Default((int)SolidInfillType.Line), MinValue((int)SolidInfillType.Line), MaxValue((int)SolidInfillType.Trihoneycomb), DataNameOver("TopIntermediateSkinInfillPatternOver")]
        [JsonProperty, Edition(Edition.OPEN)]
        public ValueSimple<SolidInfillType> TopIntermediateSkinInfillPattern { get; protected set; }
        /// <summary>
        /// This group mirrors the top-most group property for property, with identical defaults and
        /// ranges, and adds an angle step.
        /// </summary>
        [DataName("TopIntermediateSkinExtrusionMultP"), Default(defValue: 1d), MinValue(minValue: 0.1), MaxValue(maxValue: 2d), DataNameOver("TopIntermediateSkinExtrusionMultPOver")]
        [JsonProperty, Edition(Edition.OPEN)]
        public ValueMaxMin TopIntermediateSkinExtrusionMultP { get; protected set; }

        /// <summary>
        /// Companion of TopIntermediateSkinExtrusionMultP with the same default and range.
        /// </summary>
        [DataName("TopIntermediateSkinExtrusionMultPOver"), Default(defValue: 1d), MinValue(minValue: 0.1), MaxValue(maxValue: 2d), DataNameOver("TopIntermediateSkinExtrusionMultPOverOver")]
        [JsonProperty, Edition(Edition.OPEN)]
        public ValueMaxMin TopIntermediateSkinExtrusionMultPOver { get; protected set; }

        [DataName("TopIntermediateSkinEWCoeff"), Default(1d), MinValue(0.1), MaxValue(2d), DataNameOver("TopIntermediateSkinEWCoeffOver")]
        [JsonProperty, Edition(Edition.OPEN)]
        public ValueMaxMin TopIntermediateSkinEWCoeff { get; protected set; }

        [DataName("TopIntermediateSkinEWCoeffOver"), Default(1d), MinValue(0.1), MaxValue(2d), DataNameOver("TopIntermediateSkinEWCoeffOverOver")]
        [JsonProperty, Edition(Edition.OPEN)]
        public ValueMaxMin TopIntermediateSkinEWCoeffOver { get; protected set; }

        /// <summary>
        /// Default written as 0.4d here, the same double value as TopMostSkinEWMM's 0.4.
        /// </summary>
        [DataName("TopIntermediateSkinEWMM"), Default(0.4d), MinValue(0.01), MaxValue(2d), DataNameOver("TopIntermediateSkinEWMMOver")]
        [JsonProperty, Edition(Edition.OPEN)]
        public ValueMaxMin TopIntermediateSkinEWMM { get; protected set; }

        /// <summary>
        /// Integer speed with the same 1..2000 range and default of 50 as TopMostSkinSpeed.
        /// </summary>
        [DataName("TopIntermediateSkinSpeed"), Default(50), MinValue(1), MaxValue(2000), DataNameOver("TopIntermediateSkinSpeedOver")]
        [JsonProperty, Edition(Edition.OPEN)]
        public ValueMaxMin<int> TopIntermediateSkinSpeed { get; protected set; }

        [DataName("TopIntermediateSkinInfillAngle"), Default(0d), MinValue(0.0d), MaxValue(360.0d), DataNameOver("TopIntermediateSkinInfillAngleOver")]
        [JsonProperty, Edition(Edition.OPEN | Edition.EXT)]
        public ValueMaxMin TopIntermediateSkinInfillAngle { get; protected set; }

        /// <summary>
        /// Companion of TopIntermediateSkinInfillAngle with the same 0..360 range and default.
        /// </summary>
        [DataName("TopIntermediateSkinInfillAngleOver"), Default(0d), MinValue(0.0d), MaxValue(360.0d), DataNameOver("TopIntermediateSkinInfillAngleOverOver")]
        [JsonProperty, Edition(Edition.OPEN | Edition.EXT)]
        public ValueMaxMin TopIntermediateSkinInfillAngleOver { get; protected set; }

        /// <summary>
        /// The only property in this file without a DataNameOver key. Its range of -360..360 allows
        /// negative steps, and the default is 45.
        /// </summary>
        [DataName("TopIntermediateSkinInfillAngleStep"), Default(45.0d), MinValue(-360d), MaxValue(360d)]
        [JsonProperty, Edition(Edition.OPEN | Edition.EXT)]
        public ValueMaxMin TopIntermediateSkinInfillAngleStep { get; protected set; }

        /// <summary>
        /// Default 0 within -1..1, the same as the top-most skin ratio.
        /// </summary>
        [DataName("TopIntermediateSkinInfillExtendIntoPerimeterRatio"), Default(0d), MinValue(-1d), MaxValue(1d), DataNameOver("TopIntermediateSkinInfillExtendIntoPerimeterRatioOver")]
        [JsonProperty, Edition(Edition.OPEN | Edition.EXT)]
        public ValueMaxMin TopIntermediateSkinInfillExtendIntoPerimeterRatio { get; protected set; }

        /// <summary>
        /// Same 0..100 range and default of 1 as TopMostSkinExtrusionFilamentPerMM.
        /// </summary>
        [DataName("TopIntermediateSkinExtrusionFilamentPerMM"), Default((double)1), MinValue((double)0), MaxValue((double)100), DataNameOver("TopIntermediateSkinExtrusionFilamentPerMMOver")]
        [JsonProperty, Edition(Edition.OPEN)]
        public ValueMaxMin TopIntermediateSkinExtrusionFilamentPerMM { get; protected set; }
        #endregion

        #region Dolni Povrch

        /// <summary>
        /// The bottom group repeats the pattern, multiplier, coefficient, EWMM, speed and angle
        /// settings of the top groups with the same defaults and ranges. It declares no angle step,
        /// extend ratio or filament-per-mm value.
        /// </summary>
        [DataName("BottomSkinInfillPattern"), Default((int)SolidInfillType.Line), MinValue((int)SolidInfillType.Line), MaxValue((int)SolidInfillType.Trihoneycomb), DataNameOver("BottomSkinInfillPatternOver")]
        [JsonProperty, Edition(Edition.OPEN)]
        public ValueSimple<SolidInfillType> BottomSkinInfillPattern { get; protected set; }

        /// <summary>
        /// Multiplier with default 1 and range 0.1..2, paired with BottomSkinExtrusionMultPOver
        /// below.
        /// </summary>
        [DataName("BottomSkinExtrusionMultP"), Default(defValue: 1d), MinValue(minValue: 0.1), MaxValue(maxValue: 2d), DataNameOver("BottomSkinExtrusionMultPOver")]
        [JsonProperty, Edition(Edition.OPEN)]
        public ValueMaxMin BottomSkinExtrusionMultP { get; protected set; }

        [DataName("BottomSkinExtrusionMultPOver"), Default(defValue: 1d), MinValue(minValue: 0.1), MaxValue(maxValue: 2d), DataNameOver("BottomSkinExtrusionMultPOverOver")]
        [JsonProperty, Edition(Edition.OPEN)]
        public ValueMaxMin BottomSkinExtrusionMultPOver { get; protected set; }

        /// <summary>
        /// Coefficient with default 1 and range 0.1..2, paired with BottomSkinEWCoeffOver below.
        /// </summary>
        [DataName("BottomSkinEWCoeff"), Default(1d), MinValue(0.1), MaxValue(2d), DataNameOver("BottomSkinEWCoeffOver")]
        [JsonProperty, Edition(Edition.OPEN)]
        public ValueMaxMin BottomSkinEWCoeff { get; protected set; }

        [DataName("BottomSkinEWCoeffOver"), Default(1d), MinValue(0.1), MaxValue(2d), DataNameOver("BottomSkinEWCoeffOverOver")]
        [JsonProperty, Edition(Edition.OPEN)]
        public ValueMaxMin BottomSkinEWCoeffOver { get; protected set; }

        /// <summary>
        /// Default 0.4, lower bound 0.01, upper bound 2, as in both top groups.
        /// </summary>
        [DataName("BottomSkinEWMM"), Default(0.4), MinValue(0.01), MaxValue(2d), DataNameOver("BottomSkinEWMMOver")]
        [JsonProperty, Edition(Edition.OPEN)]
        public ValueMaxMin BottomSkinEWMM { get; protected set; }

        /// <summary>
        /// Integer speed, default 50, range 1..2000.
        /// </summary>
        [DataName("BottomSkinSpeed"), Default(50), MinValue(1), MaxValue(2000), DataNameOver("BottomSkinSpeedOver")]
        [JsonProperty, Edition(Edition.OPEN)]
        public ValueMaxMin<int> BottomSkinSpeed { get; protected set; }

        /// <summary>
        /// Range 0..360 with default 0, tagged for OPEN and EXT.
        /// </summary>
        [DataName("BottomSkinInfillAngle"), Default(0d), MinValue(0.0d), MaxValue(360.0d), DataNameOver("BottomSkinInfillAngleOver")]
        [JsonProperty, Edition(Edition.OPEN | Edition.EXT)]
        public ValueMaxMin BottomSkinInfillAngle { get; protected set; }

        /// <summary>
        /// Companion of BottomSkinInfillAngle with the same range and default, pointing on to its
        /// own "OverOver" key.
        /// </summary>
        [DataName("BottomSkinInfillAngleOver"), Default(0d), MinValue(0.0d), MaxValue(360.0d), DataNameOver("BottomSkinInfillAngleOverOver")]
        [JsonProperty, Edition(Edition.OPEN | Edition.EXT)]
        public ValueMaxMin BottomSkinInfillAngleOver { get; protected set; }


        #endregion
    }
}
