/*
 * Declares the bottom-skin part of the profile settings as annotated properties of one partial
 * class, in three groups: general bottom skin, bottom-most skin and intermediate bottom skin. Each
 * property wraps its value in a typed holder and carries attributes for its data key, usually a
 * second key through DataNameOver, a default, lower and upper bounds, and its edition flags. Most
 * settings come as a base and an "Over" twin with the same default and bounds, and the twin's
 * DataNameOver key adds one more "Over" suffix. JsonProperty lets Newtonsoft.Json read and write
 * each property even though its setter is protected.
 */
using Aura2.SettingsDB.Attributes;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.ValueGeneric;
using Aura2.LM.Enums;
using Newtonsoft.Json;

namespace Aura2.SettingsDB.Settings.Profile;

public partial class ProfileSettings
{
    /// <summary>
    /// This setting has no DataNameOver key, unlike most of its neighbours. The range of -360 to
    /// 360 allows a negative step, and the default step is 45.
    /// </summary>
    [DataName("BottomSkinInfillAngleStep")]
    [Default(45d)]
    [MinValue(-360d)]
    [MaxValue(360d)]
    [Edition(Edition.EXT | Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> BottomSkinInfillAngleStep { get; protected set; }

    /// <summary>
    /// The ratio is bounded from -1 to 1 with a default of 0, so both negative and positive ratios
    /// fall inside the declared range.
    /// </summary>
    [DataName("BottomSkinInfillExtendIntoPerimeterRatio")]
    [DataNameOver("BottomSkinInfillExtendIntoPerimeterRatioOver")]
    [Default(0d)]
    [MinValue(-1d)]
    [MaxValue(1d)]
    [Edition(Edition.EXT | Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> BottomSkinInfillExtendIntoPerimeterRatio { get; protected set; }

    /// <summary>
    /// This setting carries only the OPEN edition flag, while the angle and ratio settings combine
    /// EXT | OPEN. The range of 0 to 100 includes zero, and the default is 1.
    /// </summary>
    [DataName("BottomSkinExtrusionFilamentPerMM")]
    [DataNameOver("BottomSkinExtrusionFilamentPerMMOver")]
    [Default(1d)]
    [MinValue(0d)]
    [MaxValue(100d)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> BottomSkinExtrusionFilamentPerMM { get; protected set; }

    /// <summary>
    /// This enum setting uses ValueSimple instead of ValueMaxMin but still declares bounds. Those
    /// bounds name SolidInfillType members, running from Rectilinear to TriangularVertInterleaved.
    /// </summary>
    [DataName("BottomMostSkinInfillPattern")]
    [DataNameOver("BottomMostSkinInfillPatternOver")]
    [Default(SolidInfillType.Rectilinear)]
    [MinValue(SolidInfillType.Rectilinear)]
    [MaxValue(SolidInfillType.TriangularVertInterleaved)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueSimple<SolidInfillType> BottomMostSkinInfillPattern { get; protected set; }

    /// <summary>
    /// This is the Over twin of the bottom-most pattern. Its default and bounds match the base
    /// setting, so both start as Rectilinear.
    /// </summary>
    [DataName("BottomMostSkinInfillPatternOver")]
    [DataNameOver("BottomMostSkinInfillPatternOverOver")]
    [Default(SolidInfillType.Rectilinear)]
    [MinValue(SolidInfillType.Rectilinear)]
    [MaxValue(SolidInfillType.TriangularVertInterleaved)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueSimple<SolidInfillType> BottomMostSkinInfillPatternOver { get; protected set; }

    /// <summary>
    /// The multiplier is bounded from 0.1 to 2, so a value of 0 lies outside its declared range.
    /// The default of 1 sits inside that range.
    /// </summary>
    [DataName("BottomMostSkinExtrusionMultP")]
    [DataNameOver("BottomMostSkinExtrusionMultPOver")]
    [Default(1d)]
    [MinValue(0.1)]
    [MaxValue(2d)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> BottomMostSkinExtrusionMultP { get; protected set; }

    /// <summary>
    /// This twin repeats the multiplier's default and range. If one range is edited without the
    /// other, the pair will declare different limits.
    /// </summary>
    [DataName("BottomMostSkinExtrusionMultPOver")]
    [DataNameOver("BottomMostSkinExtrusionMultPOverOver")]
    [Default(1d)]
    [MinValue(0.1)]
    [MaxValue(2d)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> BottomMostSkinExtrusionMultPOver { get; protected set; }

    /// <summary>
    /// The default of 0.4 lies within 0.01 to 2. The double literals match
    /// ValueMaxMin&lt;double&gt;.
    /// </summary>
    [DataName("BottomMostSkinEWMM")]
    [DataNameOver("BottomMostSkinEWMMOver")]
    [Default(0.4)]
    [MinValue(0.01)]
    [MaxValue(2d)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> BottomMostSkinEWMM { get; protected set; }

    /// <summary>
    /// This is the Over twin of the bottom-most EWMM, with the same 0.4 default and 0.01 to 2
    /// bounds.
    /// </summary>
    [DataName("BottomMostSkinEWMMOver")]
    [DataNameOver("BottomMostSkinEWMMOverOver")]
    [Default(0.4)]
    [MinValue(0.01)]
    [MaxValue(2d)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> BottomMostSkinEWMMOver { get; protected set; }

    /// <summary>
    /// The coefficient is declared from 0.1 to 2 with a neutral-looking default of 1, the same
    /// shape as the extrusion multiplier.
    /// </summary>
    [DataName("BottomMostSkinEWCoeff")]
    [DataNameOver("BottomMostSkinEWCoeffOver")]
    [Default(1d)]
    [MinValue(0.1)]
    [MaxValue(2d)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> BottomMostSkinEWCoeff { get; protected set; }

    /// <summary>
    /// This twin of the coefficient keeps identical bounds, so both members of the pair accept the
    /// same values.
    /// </summary>
    [DataName("BottomMostSkinEWCoeffOver")]
    [DataNameOver("BottomMostSkinEWCoeffOverOver")]
    [Default(1d)]
    [MinValue(0.1)]
    [MaxValue(2d)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> BottomMostSkinEWCoeffOver { get; protected set; }

    /// <summary>
    /// Speed is stored as ValueMaxMin&lt;int&gt; with the int literals 50, 1 and 2000, so a
    /// fractional speed such as 49.5 cannot be held.
    /// </summary>
    [DataName("BottomMostSkinSpeed")]
    [DataNameOver("BottomMostSkinSpeedOver")]
    [Default(50)]
    [MinValue(1)]
    [MaxValue(2000)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<int> BottomMostSkinSpeed { get; protected set; }

    /// <summary>
    /// This is the integer twin of the bottom-most speed, with the same 1 to 2000 range and a
    /// default of 50.
    /// </summary>
    [DataName("BottomMostSkinSpeedOver")]
    [DataNameOver("BottomMostSkinSpeedOverOver")]
    [Default(50)]
    [MinValue(1)]
    [MaxValue(2000)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<int> BottomMostSkinSpeedOver { get; protected set; }

    /// <summary>
    /// The angle range of 0 to 360 is narrower than the -360 to 360 range of the step settings. Its
    /// default is 0, and it carries EXT | OPEN.
    /// </summary>
    [DataName("BottomMostSkinInfillAngle")]
    [DataNameOver("BottomMostSkinInfillAngleOver")]
    [Default(0d)]
    [MinValue(0d)]
    [MaxValue(360d)]
    [Edition(Edition.EXT | Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> BottomMostSkinInfillAngle { get; protected set; }

    /// <summary>
    /// This twin of the bottom-most angle uses the same 0 to 360 range and edition flags.
    /// </summary>
    [DataName("BottomMostSkinInfillAngleOver")]
    [DataNameOver("BottomMostSkinInfillAngleOverOver")]
    [Default(0d)]
    [MinValue(0d)]
    [MaxValue(360d)]
    [Edition(Edition.EXT | Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> BottomMostSkinInfillAngleOver { get; protected set; }

    /// <summary>
    /// Like the general bottom-skin ratio, this one is bounded from -1 to 1 with a default of 0 and
    /// is flagged EXT | OPEN.
    /// </summary>
    [DataName("BottomMostSkinInfillExtendIntoPerimeterRatio")]
    [DataNameOver("BottomMostSkinInfillExtendIntoPerimeterRatioOver")]
    [Default(0d)]
    [MinValue(-1d)]
    [MaxValue(1d)]
    [Edition(Edition.EXT | Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> BottomMostSkinInfillExtendIntoPerimeterRatio { get; protected set; }

    /// <summary>
    /// This twin's DataNameOver key ends in "OverOver", following the suffix pattern of every other
    /// twin.
    /// </summary>
    [DataName("BottomMostSkinInfillExtendIntoPerimeterRatioOver")]
    [DataNameOver("BottomMostSkinInfillExtendIntoPerimeterRatioOverOver")]
    [Default(0d)]
    [MinValue(-1d)]
    [MaxValue(1d)]
    [Edition(Edition.EXT | Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> BottomMostSkinInfillExtendIntoPerimeterRatioOver { get; protected set; }


    /// <summary>
    /// This setting has the same default and bounds as BottomSkinExtrusionFilamentPerMM: default 1,
    /// range 0 to 100, OPEN only.
    /// </summary>
    [DataName("BottomMostSkinExtrusionFilamentPerMM")]
    [DataNameOver("BottomMostSkinExtrusionFilamentPerMMOver")]
    [Default(1d)]
    [MinValue(0d)]
    [MaxValue(100d)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> BottomMostSkinExtrusionFilamentPerMM { get; protected set; }

    /// <summary>
    /// The intermediate pattern uses the same enum bounds and Rectilinear default as the
    /// bottom-most pattern.
    /// </summary>
    [DataName("BottomIntermediateSkinInfillPattern")]
    [DataNameOver("BottomIntermediateSkinInfillPatternOver")]
    [Default(SolidInfillType.Rectilinear)]
    [MinValue(SolidInfillType.Rectilinear)]
    [MaxValue(SolidInfillType.TriangularVertInterleaved)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueSimple<SolidInfillType> BottomIntermediateSkinInfillPattern { get; protected set; }

    /// <summary>
    /// This Over twin of the intermediate pattern matches its base in default and bounds.
    /// </summary>
    [DataName("BottomIntermediateSkinInfillPatternOver")]
    [DataNameOver("BottomIntermediateSkinInfillPatternOverOver")]
    [Default(SolidInfillType.Rectilinear)]
    [MinValue(SolidInfillType.Rectilinear)]
    [MaxValue(SolidInfillType.TriangularVertInterleaved)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueSimple<SolidInfillType> BottomIntermediateSkinInfillPatternOver { get; protected set; }

    /// <summary>
    /// The intermediate multiplier mirrors the bottom-most one: default 1 and range 0.1 to 2.
    /// </summary>
    [DataName("BottomIntermediateSkinExtrusionMultP")]
    [DataNameOver("BottomIntermediateSkinExtrusionMultPOver")]
    [Default(1d)]
    [MinValue(0.1)]
    [MaxValue(2d)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> BottomIntermediateSkinExtrusionMultP { get; protected set; }

    /// <summary>
    /// This twin keeps the 0.1 to 2 range of its base.
    /// </summary>
    [DataName("BottomIntermediateSkinExtrusionMultPOver")]
    [DataNameOver("BottomIntermediateSkinExtrusionMultPOverOver")]
    [Default(1d)]
    [MinValue(0.1)]
    [MaxValue(2d)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> BottomIntermediateSkinExtrusionMultPOver { get; protected set; }

    /// <summary>
    /// The intermediate coefficient is declared from 0.1 to 2 with a default of 1.
    /// </summary>
    [DataName("BottomIntermediateSkinEWCoeff")]
    [DataNameOver("BottomIntermediateSkinEWCoeffOver")]
    [Default(1d)]
    [MinValue(0.1)]
    [MaxValue(2d)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> BottomIntermediateSkinEWCoeff { get; protected set; }

    /// <summary>
    /// This twin of the intermediate coefficient has identical bounds.
    /// </summary>
    [DataName("BottomIntermediateSkinEWCoeffOver")]
    [DataNameOver("BottomIntermediateSkinEWCoeffOverOver")]
    [Default(1d)]
    [MinValue(0.1)]
    [MaxValue(2d)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> BottomIntermediateSkinEWCoeffOver { get; protected set; }

    /// <summary>
    /// The intermediate EWMM has a default of 0.4 and a range of 0.01 to 2, the same as the
    /// bottom-most EWMM.
    /// </summary>
    [DataName("BottomIntermediateSkinEWMM")]
    [DataNameOver("BottomIntermediateSkinEWMMOver")]
    [Default(0.4)]
    [MinValue(0.01)]
    [MaxValue(2d)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> BottomIntermediateSkinEWMM { get; protected set; }

    /// <summary>
    /// This twin repeats the 0.4 default.
    /// </summary>
    [DataName("BottomIntermediateSkinEWMMOver")]
    [DataNameOver("BottomIntermediateSkinEWMMOverOver")]
    [Default(0.4)]
    [MinValue(0.01)]
    [MaxValue(2d)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> BottomIntermediateSkinEWMMOver { get; protected set; }

    /// <summary>
    /// The intermediate speed is an integer setting: default 50 and range 1 to 2000.
    /// </summary>
    [DataName("BottomIntermediateSkinSpeed")]
    [DataNameOver("BottomIntermediateSkinSpeedOver")]
    [Default(50)]
    [MinValue(1)]
    [MaxValue(2000)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<int> BottomIntermediateSkinSpeed { get; protected set; }

    /// <summary>
    /// This integer twin has the same bounds as its base.
    /// </summary>
    [DataName("BottomIntermediateSkinSpeedOver")]
    [DataNameOver("BottomIntermediateSkinSpeedOverOver")]
    [Default(50)]
    [MinValue(1)]
    [MaxValue(2000)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<int> BottomIntermediateSkinSpeedOver { get; protected set; }

    /// <summary>
    /// The intermediate angle has a range of 0 to 360, a default of 0, and the EXT | OPEN flags.
    /// </summary>
    [DataName("BottomIntermediateSkinInfillAngle")]
    [DataNameOver("BottomIntermediateSkinInfillAngleOver")]
    [Default(0d)]
    [MinValue(0d)]
    [MaxValue(360d)]
    [Edition(Edition.EXT | Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> BottomIntermediateSkinInfillAngle { get; protected set; }

    /// <summary>
    /// This twin of the intermediate angle shares that range.
    /// </summary>
    [DataName("BottomIntermediateSkinInfillAngleOver")]
    [DataNameOver("BottomIntermediateSkinInfillAngleOverOver")]
    [Default(0d)]
    [MinValue(0d)]
    [MaxValue(360d)]
    [Edition(Edition.EXT | Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> BottomIntermediateSkinInfillAngleOver { get; protected set; }

    /// <summary>
    /// Like BottomSkinInfillAngleStep, this step has no DataNameOver key. It has a default of 45
    /// within -360 to 360.
    /// </summary>
    [DataName("BottomIntermediateSkinInfillAngleStep")]
    [Default(45d)]
    [MinValue(-360d)]
    [MaxValue(360d)]
    [Edition(Edition.EXT | Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> BottomIntermediateSkinInfillAngleStep { get; protected set; }

    /// <summary>
    /// Unlike its base, this Over twin of the step declares a DataNameOver key, so it has a second
    /// key where the base has only one.
    /// </summary>
    [DataName("BottomIntermediateSkinInfillAngleStepOver")]
    [DataNameOver("BottomIntermediateSkinInfillAngleStepOverOver")]
    [Default(45d)]
    [MinValue(-360d)]
    [MaxValue(360d)]
    [Edition(Edition.EXT | Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> BottomIntermediateSkinInfillAngleStepOver { get; protected set; }

    /// <summary>
    /// The intermediate ratio is bounded from -1 to 1 with a default of 0 and is flagged EXT |
    /// OPEN.
    /// </summary>
    [DataName("BottomIntermediateSkinInfillExtendIntoPerimeterRatio")]
    [DataNameOver("BottomIntermediateSkinInfillExtendIntoPerimeterRatioOver")]
    [Default(0d)]
    [MinValue(-1d)]
    [MaxValue(1d)]
    [Edition(Edition.EXT | Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> BottomIntermediateSkinInfillExtendIntoPerimeterRatio { get; protected set; }
}
