/*
 * Declares the bridge, brim and cellular-infill settings of a profile as JSON-serialized
 * properties, each a thin get/set wrapper over a backing member of the partial class. Every
 * property marked JsonProperty carries attributes giving its data name, a default and its
 * editions, and numeric ones also give a minimum and maximum; attributes do nothing by themselves,
 * so these take effect only through whatever reads them by reflection. Most settings come as a
 * base and an "Over" pair with matching defaults and bounds. Two computed integer properties scale
 * stored values by a provider constant, and one runtime flag stays out of serialization.
 */
using Newtonsoft.Json;
using Aura2.LM.Enums;
using Aura2.SettingsDB.Attributes;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.ValueGeneric;
using System.Diagnostics.CodeAnalysis;
using Aura2.Aura.Models.Enums;
using Edition = Aura2.LM.Enums.Edition;

namespace Aura2.SettingsDB.Settings.Profile
{
  public partial class ProfileSettings : BaseSettings, IBelmetoApproved, IBaseSettingsWithName, ILicensedSettings
  {

    /// <summary>
    /// The pattern is an enum, yet its bounds and default are plain integers, so they are compared
    /// against the enum's underlying values 0 to 4 and the default is whichever member has value 0.
    /// The protected setter still works for JSON loading because Json.NET will use a non-public
    /// setter on a property marked JsonProperty.
    /// </summary>
    [DataName("BridgeInfillPattern")]
    [DataNameOver("BridgeInfillPatternOver")]
    [Default(0)]
    [MinValue(0)]
    [MaxValue(4)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueSimple<SolidInfillType> BridgeInfillPattern
    {
      get
      {
        return bobn;
      }
      protected set
      {
        bobn = value;
      }
    }

    /// <summary>
    /// The "Over" twin repeats the base setting's default and bounds exactly, and its own
    /// DataNameOver continues the suffix chain to "OverOver"; a change to the base range needs
    /// mirroring here to keep the pair consistent.
    /// </summary>
    [DataName("BridgeInfillPatternOver")]
    [DataNameOver("BridgeInfillPatternOverOver")]
    [Default(0)]
    [MinValue(0)]
    [MaxValue(4)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueSimple<SolidInfillType> BridgeInfillPatternOver
    {
      get
      {
        return bobo;
      }
      protected set
      {
        bobo = value;
      }
    }

    /// <summary>
    /// Multiplier accepted between 0.1 and 2 with a neutral default of 1, so a fresh profile leaves
    /// bridge extrusion unscaled.
    /// </summary>
    [DataName("BridgeExtrusionMultP")]
    [DataNameOver("BridgeExtrusionMultPOver")]
    [Default(1d)]
    [MinValue(0.1d)]
    [MaxValue(2d)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> BridgeExtrusionMultP
    {
      get
      {
        return bobp;
      }
      protected set
      {
        bobp = value;
      }
    }

    /// <summary>
    /// This setting reads and writes the member named SolidInfillWidthMax rather than a field of
    /// its own, so any other code in the class that assigns that member also changes what this
    /// property returns.
    /// </summary>
    [DataName("BridgeExtrusionMultPOver")]
    [DataNameOver("BridgeExtrusionMultPOverOver")]
    [Default(1d)]
    [MinValue(0.1d)]
    [MaxValue(2d)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> BridgeExtrusionMultPOver
    {
      get
      {
        return SolidInfillWidthMax;
      }
      protected set
      {
        SolidInfillWidthMax = value;
      }
    }

    /// <summary>
    /// Coefficient with the same 0.1 to 2 window and neutral default of 1 as the bridge extrusion
    /// multiplier.
    /// </summary>
    [DataName("BridgeEWCoeff")]
    [DataNameOver("BridgeEWCoeffOver")]
    [Default(1d)]
    [MinValue(0.1d)]
    [MaxValue(2d)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> BridgeEWCoeff
    {
      get
      {
        return bobr;
      }
      protected set
      {
        bobr = value;
      }
    }

    [DataName("BridgeEWCoeffOver")]
    [DataNameOver("BridgeEWCoeffOverOver")]
    [Default(1d)]
    [MinValue(0.1d)]
    [MaxValue(2d)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> BridgeEWCoeffOver
    {
      get
      {
        return bobs;
      }
      protected set
      {
        bobs = value;
      }
    }

    /// <summary>
    /// Absolute width value: the minimum is 0.01 rather than 0, so a zero width is outside the
    /// declared range.
    /// </summary>
    [DataName("BridgeEWMM")]
    [DataNameOver("BridgeEWMMOver")]
    [Default(0.4d)]
    [MinValue(0.01d)]
    [MaxValue(2d)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> BridgeEWMM
    {
      get
      {
        return bobt;
      }
      protected set
      {
        bobt = value;
      }
    }

    [DataName("BridgeEWMMOver")]
    [DataNameOver("BridgeEWMMOverOver")]
    [Default(0.4d)]
    [MinValue(0.01d)]
    [MaxValue(2d)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> BridgeEWMMOver
    {
      get
      {
        return bobu;
      }
      protected set
      {
        bobu = value;
      }
    }

    /// <summary>
    /// Integer setting from 1 to 2000, default 50; its storage is the member
    /// SolidInfillLayerCountMin, and the Over twin below uses SolidInfillLayerCountMax, so the pair
    /// shares state with whatever else uses those two members.
    /// </summary>
    [DataName("BridgeSpeed")]
    [DataNameOver("BridgeSpeedOver")]
    [Default(50)]
    [MinValue(1)]
    [MaxValue(2000)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<int> BridgeSpeed
    {
      get
      {
        return SolidInfillLayerCountMin;
      }
      protected set
      {
        SolidInfillLayerCountMin = value;
      }
    }

    [DataName("BridgeSpeedOver")]
    [DataNameOver("BridgeSpeedOverOver")]
    [Default(50)]
    [MinValue(1)]
    [MaxValue(2000)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<int> BridgeSpeedOver
    {
      get
      {
        return SolidInfillLayerCountMax;
      }
      protected set
      {
        SolidInfillLayerCountMax = value;
      }
    }

    /// <summary>
    /// Angle range covers 0 through 360, with both ends listed as bounds, and the setting is
    /// flagged for two editions combined as flags. Storage is the member WallSpeedMin.
    /// </summary>
    [DataName("BridgeInfillAngle")]
    [DataNameOver("BridgeInfillAngleOver")]
    [Default(0d)]
    [MinValue(0d)]
    [MaxValue(360d)]
    [Edition(Edition.OPEN | Edition.EXT)]
    [JsonProperty]
    public ValueMaxMin<double> BridgeInfillAngle
    {
      get
      {
        return WallSpeedMin;
      }
      protected set
      {
        WallSpeedMin = value;
      }
    }

    [DataName("BridgeInfillAngleOver")]
    [DataNameOver("BridgeInfillAngleOverOver")]
    [Default(0d)]
    [MinValue(0d)]
    [MaxValue(360d)]
    [Edition(Edition.OPEN | Edition.EXT)]
    [JsonProperty]
    public ValueMaxMin<double> BridgeInfillAngleOver
    {
      get
      {
        return boby;
      }
      protected set
      {
        boby = value;
      }
    }

    /// <summary>
    /// Ratio may be negative, from -1 to 1, with 0 as the default; storage is the member
    /// WallFlowMin, while the Over twin has its own field.
    /// </summary>
    [DataName("BridgeInfillExtendIntoPerimeterRatio")]
    [DataNameOver("BridgeInfillExtendIntoPerimeterRatioOver")]
    [Default(0d)]
    [MinValue(-1d)]
    [MaxValue(1d)]
    [Edition(Edition.OPEN | Edition.EXT)]
    [JsonProperty]
    public ValueMaxMin<double> BridgeInfillExtendIntoPerimeterRatio
    {
      get
      {
        return WallFlowMin;
      }
      protected set
      {
        WallFlowMin = value;
      }
    }

    [DataName("BridgeInfillExtendIntoPerimeterRatioOver")]
    [DataNameOver("BridgeInfillExtendIntoPerimeterRatioOverOver")]
    [Default(0d)]
    [MinValue(-1d)]
    [MaxValue(1d)]
    [Edition(Edition.OPEN | Edition.EXT)]
    [JsonProperty]
    public ValueMaxMin<double> BridgeInfillExtendIntoPerimeterRatioOver
    {
      get
      {
        return boca;
      }
      protected set
      {
        boca = value;
      }
    }

    /// <summary>
    /// Allowed from 0 up to 100 with default 1, so unlike the multipliers above a zero value passes
    /// the declared bounds.
    /// </summary>
    [DataName("BridgeExtrusionFilamentPerMM")]
    [DataNameOver("BridgeExtrusionFilamentPerMMOver")]
    [Default(1d)]
    [MinValue(0d)]
    [MaxValue(100d)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> BridgeExtrusionFilamentPerMM
    {
      get
      {
        return bocb;
      }
      protected set
      {
        bocb = value;
      }
    }

    /// <summary>
    /// Boolean settings carry no Min or Max attributes since bounds do not apply; this one defaults
    /// to on and is listed for all three editions named in this file.
    /// </summary>
    [DataName("GenerateBrim")]
    [DataNameOver("GenerateBrimOver")]
    [Default(true)]
    [Edition(Edition.OPEN | Edition.EXT | Edition.NEAT)]
    [JsonProperty]
    public ValueSimple<bool> GenerateBrim
    {
      get
      {
        return bocc;
      }
      protected set
      {
        bocc = value;
      }
    }

    /// <summary>
    /// Defaults to off, so holes get no brim unless a profile turns this on.
    /// </summary>
    [DataName("GenerateBrimInHoles")]
    [DataNameOver("GenerateBrimInHolesOver")]
    [Default(false)]
    [Edition(Edition.OPEN | Edition.EXT | Edition.NEAT)]
    [JsonProperty]
    public ValueSimple<bool> GenerateBrimInHoles
    {
      get
      {
        return bocd;
      }
      protected set
      {
        bocd = value;
      }
    }

    [DataName("BrimEWCoeff")]
    [DataNameOver("BrimEWCoeffOver")]
    [Default(1.3d)]
    [MinValue(0.1d)]
    [MaxValue(10d)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> BrimEWCoeff
    {
      get
      {
        return boce;
      }
      protected set
      {
        boce = value;
      }
    }

    /// <summary>
    /// No DataNameOver attribute here, unlike its neighbours, so this width has no override name
    /// declared.
    /// </summary>
    [DataName("BrimEWMM")]
    [Default(0.4d)]
    [MinValue(0.01d)]
    [MaxValue(2d)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> BrimEWMM
    {
      get
      {
        return bocf;
      }
      protected set
      {
        bocf = value;
      }
    }

    [DataName("BrimExtrusionMultP")]
    [DataNameOver("BrimExtrusionMultPOver")]
    [Default(1d)]
    [MinValue(0.1d)]
    [MaxValue(10d)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> BrimExtrusionMultP
    {
      get
      {
        return bocg;
      }
      protected set
      {
        bocg = value;
      }
    }

    /// <summary>
    /// Zero loops is within range, so a profile can keep GenerateBrim on while asking for no brim
    /// loops.
    /// </summary>
    [DataName("BrimLoops")]
    [DataNameOver("BrimLoopsOver")]
    [Default(10)]
    [MinValue(0)]
    [MaxValue(1000)]
    [Edition(Edition.OPEN | Edition.EXT)]
    [JsonProperty]
    public ValueMaxMin<int> BrimLoops
    {
      get
      {
        return boch;
      }
      protected set
      {
        boch = value;
      }
    }

    /// <summary>
    /// Distance bounded only loosely, 0 to 100000, with default 0.
    /// </summary>
    [DataName("BrimDistanceToPart")]
    [DataNameOver("BrimDistanceToPartOver")]
    [Default(0d)]
    [MinValue(0d)]
    [MaxValue(100000d)]
    [Edition(Edition.OPEN | Edition.EXT)]
    [JsonProperty]
    public ValueMaxMin<double> BrimDistanceToPart
    {
      get
      {
        return boci;
      }
      protected set
      {
        boci = value;
      }
    }
    /// <summary>
    /// Storage is the member IronLineSpacingMax, so this cellular setting and anything else using
    /// that member read and write the same value.
    /// </summary>
    [DataName("InfillFCellularEW")]
    [DataNameOver("InfillFCellularEWOver")]
    [Default(0.78)]
    [MinValue(0.1)]
    [MaxValue(100d)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> InfillFCellularEW
    {
      get
      {
        return IronLineSpacingMax;
      }
      protected set
      {
        IronLineSpacingMax = value;
      }
    }

    /// <summary>
    /// Declared without a DataNameOver name; default 0.68 sits inside the 0.01 to 2 range.
    /// </summary>
    [DataName("InfillFCellularEWMM")]
    [Default(0.68)]
    [MinValue(0.01)]
    [MaxValue(2d)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> InfillFCellularEWMM
    {
      get
      {
        return bock;
      }
      protected set
      {
        bock = value;
      }
    }

    /// <summary>
    /// Percentage from 1 to 200 with default 80, so by default this extrusion is reduced rather
    /// than neutral.
    /// </summary>
    [DataName("InfillFCellularExtrusionFPercent")]
    [DataNameOver("InfillFCellularExtrusionFPercentOver")]
    [Default(80d)]
    [MinValue(1d)]
    [MaxValue(200d)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> InfillFCellularExtrusionFPercent
    {
      get
      {
        return bocl;
      }
      protected set
      {
        bocl = value;
      }
    }

    [DataName("InfillFCellularSpeedCoeff")]
    [DataNameOver("InfillFCellularSpeedCoeffOver")]
    [Default(1d)]
    [MinValue(0.1)]
    [MaxValue(10d)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> InfillFCellularSpeedCoeff
    {
      get
      {
        return bocm;
      }
      protected set
      {
        bocm = value;
      }
    }

    /// <summary>
    /// Minimum 0.1, so a zero segment length is rejected by the declared bounds; the UM property
    /// below converts this value.
    /// </summary>
    [DataName("InfillFCellularMinSegmentLength")]
    [DataNameOver("InfillFCellularMinSegmentLengthOver")]
    [Default(10d)]
    [MinValue(0.1)]
    [MaxValue(100000d)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> InfillFCellularMinSegmentLength
    {
      get
      {
        return bocn;
      }
      protected set
      {
        bocn = value;
      }
    }

    [JsonIgnore]
    public int InfillFCellularMinSegmentLengthUM
    {
      get
      {
        // Multiplies the setting's Total by the provider constant and casts to int, which
        // truncates toward zero: a product of 12.7 gives 12. Nothing is cached, so each read
        // recomputes from the current Total.
        return (int)(InfillFCellularMinSegmentLength.Total * ConstantProvider.NumericConstants(9));
      }
    }

    /// <summary>
    /// Range is symmetric, -4 to 4, so negative values are accepted and carry through the
    /// conversion below.
    /// </summary>
    [DataName("InfillFCellularExtendIntoPerimeters")]
    [DataNameOver("InfillFCellularExtendIntoPerimetersOver")]
    [Default(0d)]
    [MinValue(-4d)]
    [MaxValue(4d)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> InfillFCellularExtendIntoPerimeters
    {
      get
      {
        return boco;
      }
      protected set
      {
        boco = value;
      }
    }

    [JsonIgnore]
    public int InfillFCellularExtendIntoPerimetersUM
    {
      get
      {
        // Same scaling as the segment-length conversion; for a negative setting the cast also
        // truncates toward zero, so a product of -12.7 yields -12, not -13.
        return (int)(InfillFCellularExtendIntoPerimeters.Total * ConstantProvider.NumericConstants(9));
      }
    }

    /// <summary>
    /// Plain runtime flag: it has no data-name or default attributes, is excluded from JSON, and
    /// unlike the settings above has a public setter, so callers set it directly.
    /// </summary>
    [JsonIgnore]
    [ExcludeFromCodeCoverage]
    public bool InfillGenerate
    {
      get
      {
        return bocp;
      }
      set
      {
        bocp = value;
      }
    }

    /// <summary>
    /// Storage is the member BridgeSpeedMin, so this cellular multiplier and anything else using
    /// that member share one value.
    /// </summary>
    [DataName("InfillPCellularExtrusionMultP")]
    [DataNameOver("InfillPCellularExtrusionMultPOver")]
    [Default(1d)]
    [MinValue(0.1d)]
    [MaxValue(10d)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> InfillPCellularExtrusionMultP
    {
      get
      {
        return BridgeSpeedMin;
      }
      protected set
      {
        BridgeSpeedMin = value;
      }
    }

    /// <summary>
    /// Coefficient defaulting to 1.2 within 0.1 to 10.
    /// </summary>
    [DataName("InfillPCellularEWCoeff")]
    [DataNameOver("InfillPCellularEWCoeffOver")]
    [Default(1.2d)]
    [MinValue(0.1d)]
    [MaxValue(10d)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> InfillPCellularEWCoeff
    {
      get
      {
        return bocr;
      }
      protected set
      {
        bocr = value;
      }
    }

    [DataName("InfillPCellularEWMM")]
    [Default(0.4d)]
    [MinValue(0.01d)]
    [MaxValue(2d)]
    [Edition(Edition.OPEN)]
    [JsonProperty]
    public ValueMaxMin<double> InfillPCellularEWMM
    {
      get
      {
        return bocs;
      }
      protected set
      {
        bocs = value;
      }
    }

    /// <summary>
    /// The default is given as the enum member GRID rather than a number, and with no Min or Max
    /// attributes this enum setting has no declared range.
    /// </summary>
    [DataName("InfillPCellularFillType")]
    [DataNameOver("InfillPCellularFillTypeOver")]
    [Default(InfillType.GRID)]
    [Edition(Edition.OPEN | Edition.EXT)]
    [JsonProperty]
    public ValueSimple<InfillType> InfillPCellularFillType
    {
      get
      {
        return boct;
      }
      protected set
      {
        boct = value;
      }
    }

    /// <summary>
    /// Density percentage from 0 to 100, default 50, available in all three editions.
    /// </summary>
    [DataName("InfillPCellularFillDensity")]
    [DataNameOver("InfillPCellularFillDensityOver")]
    [Default(50)]
    [MinValue(0)]
    [MaxValue(100)]
    [Edition(Edition.OPEN | Edition.EXT | Edition.NEAT)]
    [JsonProperty]
    public ValueMaxMin<int> InfillPCellularFillDensity
    {
      get
      {
        return bocu;
      }
      protected set
      {
        bocu = value;
      }
    }

    /// <summary>
    /// At least one line is required, up to 10; there is no DataNameOver name. Storage is the
    /// member InfillLayerCountMax.
    /// </summary>
    [DataName("InfillPCellularMultiLineCount")]
    [Default(1)]
    [MinValue(1)]
    [MaxValue(10)]
    [Edition(Edition.OPEN | Edition.EXT | Edition.NEAT)]
    [JsonProperty]
    public ValueMaxMin<int> InfillPCellularMultiLineCount
    {
      get
      {
        return InfillLayerCountMax;
      }
      protected set
      {
        InfillLayerCountMax = value;
      }
    }
  }
}
