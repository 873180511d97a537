/*
 * Holds the overhang, wall generation, inset, seam and priming-line settings of the partial
 * ProfileSettings class. Each public property is a thin accessor over a backing field whose name
 * often differs from the property, so a change must follow the field the accessor reads and
 * writes, not the property name. Newtonsoft serializes every property marked JsonProperty, and the
 * attributes on each one record its default, allowed range, editions and data names. Values are
 * wrapped in ValueSimple or ValueMaxMin, and InsetXPGenerate is the only plain bool, kept out of
 * JSON.
 */
using Aura2.SettingsDB.Attributes;
using Aura2.SettingsDB.ValueGeneric;
using Newtonsoft.Json;
using SDB_Enums = Aura2.SettingsDB.Enums;

namespace Aura2.SettingsDB.Settings.Profile;
using LM = Aura2.LM.Enums;

public partial class ProfileSettings : BaseSettings, IBelmetoApproved, IBaseSettingsWithName, ILicensedSettings
{
    /// <summary>
    /// Allowed range is 0 to 100 with default 100, stored in boha. The protected setter keeps
    /// outside code from replacing the wrapper, while JsonProperty still lets Newtonsoft assign it
    /// during deserialization.
    /// </summary>
    [JsonProperty, Default(100), MinValue(0), MaxValue(100), Edition(LM.Edition.OPEN), DataName("OverhangInfillPFanSpeed"), DataNameOver("OverhangInfillPFanSpeedOver")]
    public ValueMaxMin<int> OverhangInfillPFanSpeed { get => boha; protected set => boha = value; }
    
    /// <summary>
    /// Default false, stored in SupportHybridEnabled. Trace it through this accessor rather than by
    /// the field name.
    /// </summary>
    [JsonProperty, Default(false), Edition(LM.Edition.OPEN), DataName("OverhangInfillPOverrideFanSpeed"), DataNameOver("OverhangInfillPOverrideFanSpeedOver")]
    public ValueSimple<bool> OverhangInfillPOverrideFanSpeed { get => SupportHybridEnabled; protected set => SupportHybridEnabled = value; }
    
    /// <summary>
    /// The pattern is enum-typed, yet its range is given as the plain numbers 0 to 4 with default
    /// 0, so the bounds are underlying enum values rather than named members.
    /// </summary>
    [JsonProperty, Default(0), MinValue(0), MaxValue(4), Edition(LM.Edition.OPEN), DataName("OverhangInfillPattern"), DataNameOver("OverhangInfillPatternOver")]
    public ValueSimple<SDB_Enums.SolidInfillType> OverhangInfillPattern { get => SupportHybridPattern; protected set => SupportHybridPattern = value; }
    
    /// <summary>
    /// A multiplier from 0.1 to 2.0 with default 1.0, stored in SupportHybridSpeedMin. For example,
    /// 1.5 is in range and 0.05 falls below it.
    /// </summary>
    [JsonProperty, Default(1d), MinValue(0.1), MaxValue(2d), Edition(LM.Edition.OPEN), DataName("OverhangExtrusionMultP"), DataNameOver("OverhangExtrusionMultPOver")]
    public ValueMaxMin<double> OverhangExtrusionMultP { get => SupportHybridSpeedMin; protected set => SupportHybridSpeedMin = value; }
    
    /// <summary>
    /// Range is 0.01 to 2 with default 0.4, stored in bohe.
    /// </summary>
    [JsonProperty, Default(0.4), MinValue(0.01), MaxValue(2d), Edition(LM.Edition.OPEN), DataName("OverhangEWMM"), DataNameOver("OverhangEWMMOver")]
    public ValueMaxMin<double> OverhangEWMM { get => bohe; protected set => bohe = value; }
    
    /// <summary>
    /// Minimum is 1 here, while the five percentage speeds below allow 0. Stored in
    /// SupportHybridLayerMin.
    /// </summary>
    [JsonProperty, Default(50), MinValue(1), MaxValue(2000), Edition(LM.Edition.OPEN), DataName("OverhangSpeed"), DataNameOver("OverhangSpeedOver")]
    public ValueMaxMin<int> OverhangSpeed { get => SupportHybridLayerMin; protected set => SupportHybridLayerMin = value; }
    
    /// <summary>
    /// The five Percent10 to Percent100 speeds all allow 0 to 2000. Their defaults are 0, 60, 50,
    /// 20 and 10, and they are stored in SupportHybridLayerMax, CountMin, CountMax, BlockMin and
    /// BlockMax in that order.
    /// </summary>
    [JsonProperty, Default(0), MinValue(0), MaxValue(2000), Edition(LM.Edition.OPEN), DataName("Percent10OverhangSpeed"), DataNameOver("Percent10OverhangSpeedOver")]
    public ValueMaxMin<int> Percent10OverhangSpeed { get => SupportHybridLayerMax; protected set => SupportHybridLayerMax = value; }
    
    [JsonProperty, Default(60), MinValue(0), MaxValue(2000), Edition(LM.Edition.OPEN), DataName("Percent25OverhangSpeed"), DataNameOver("Percent25OverhangSpeedOver")]
    public ValueMaxMin<int> Percent25OverhangSpeed { get => SupportHybridCountMin; protected set => SupportHybridCountMin = value; }
    
    [JsonProperty, Default(50), MinValue(0), MaxValue(2000), Edition(LM.Edition.OPEN), DataName("Percent50OverhangSpeed"), DataNameOver("Percent50OverhangSpeedOver")]
    public ValueMaxMin<int> Percent50OverhangSpeed { get => SupportHybridCountMax; protected set => SupportHybridCountMax = value; }
    
    [JsonProperty, Default(20), MinValue(0), MaxValue(2000), Edition(LM.Edition.OPEN), DataName("Percent75OverhangSpeed"), DataNameOver("Percent75OverhangSpeedOver")]
    public ValueMaxMin<int> Percent75OverhangSpeed { get => SupportHybridBlockMin; protected set => SupportHybridBlockMin = value; }
    
    [JsonProperty, Default(10), MinValue(0), MaxValue(2000), Edition(LM.Edition.OPEN), DataName("Percent100OverhangSpeed"), DataNameOver("Percent100OverhangSpeedOver")]
    public ValueMaxMin<int> Percent100OverhangSpeed { get => SupportHybridBlockMax; protected set => SupportHybridBlockMax = value; }
    
    /// <summary>
    /// The three slow-down and smoothing switches all default to true and are stored in
    /// SupportHybridSkipEnabled, RetractEnabled and CoolEnabled in that order.
    /// </summary>
    [JsonProperty, Default(true), Edition(LM.Edition.OPEN), DataName("EnableSlowDownAtOverhang"), DataNameOver("EnableSlowDownAtOverhangOver")]
    public ValueSimple<bool> EnableSlowDownAtOverhang { get => SupportHybridSkipEnabled; protected set => SupportHybridSkipEnabled = value; }
    
    [JsonProperty, Default(true), Edition(LM.Edition.OPEN), DataName("EnableSlowDownAtPredictedWallCurl"), DataNameOver("EnableSlowDownAtPredictedWallCurlOver")]
    public ValueSimple<bool> EnableSlowDownAtPredictedWallCurl { get => SupportHybridRetractEnabled; protected set => SupportHybridRetractEnabled = value; }
    
    [JsonProperty, Default(true), Edition(LM.Edition.OPEN), DataName("EnableWallSpeedSmoothing"), DataNameOver("EnableWallSpeedSmoothingOver")]
    public ValueSimple<bool> EnableWallSpeedSmoothing { get => SupportHybridCoolEnabled; protected set => SupportHybridCoolEnabled = value; }
    
    /// <summary>
    /// Coefficient range is 0 to 1000 with default 80, stored in boho.
    /// </summary>
    [JsonProperty, Default(80d), MinValue(0d), MaxValue(1000d), Edition(LM.Edition.OPEN), DataName("WallSpeedSmoothingCoefficient"), DataNameOver("WallSpeedSmoothingCoefficientOver")]
    public ValueMaxMin<double> WallSpeedSmoothingCoefficient { get => boho; protected set => boho = value; }
    
    /// <summary>
    /// Combining OPEN and EXT with | tags this setting for both editions. The angle runs from 0 to
    /// 360 with default 0.
    /// </summary>
    [JsonProperty, Default(0d), MinValue(0d), MaxValue(360d), Edition(LM.Edition.OPEN | LM.Edition.EXT), DataName("OverhangInfillAngle"), DataNameOver("OverhangInfillAngleOver")]
    public ValueMaxMin<double> OverhangInfillAngle { get => SupportHybridTempMax; protected set => SupportHybridTempMax = value; }
    
    /// <summary>
    /// The range is -1 to 1 with default 0, making this the only signed overhang value in this
    /// group.
    /// </summary>
    [JsonProperty, Default(0d), MinValue(-1d), MaxValue(1d), Edition(LM.Edition.OPEN | LM.Edition.EXT), DataName("OverhangInfillExtendIntoPerimeterRatio"), DataNameOver("OverhangInfillExtendIntoPerimeterRatioOver")]
    public ValueMaxMin<double> OverhangInfillExtendIntoPerimeterRatio { get => SupportHybridFlowMin; protected set => SupportHybridFlowMin = value; }
    
    /// <summary>
    /// JsonIgnore keeps this flag out of saved profile JSON. As a plain bool with a public setter,
    /// it carries no default, range or edition attributes and is used only at runtime.
    /// </summary>
    [JsonIgnore]
    public bool InsetXPGenerate { get => bohr; set => bohr = value; }

    /// <summary>
    /// Default true, stored in bohs.
    /// </summary>
    [JsonProperty, Default(true), Edition(LM.Edition.OPEN), DataName("UseClassicWallGenerator"), DataNameOver("UseClassicWallGeneratorOver")]
    public ValueSimple<bool> UseClassicWallGenerator { get => bohs; protected set => bohs = value; }
    
    /// <summary>
    /// The lower bound is 0 and the upper bound is double.MaxValue, so only negative values fall
    /// outside the range. Default is 0.01.
    /// </summary>
    [JsonProperty, Default(0.01), MinValue(0d), MaxValue(double.MaxValue), Edition(LM.Edition.OPEN), DataName("Resolution"), DataNameOver("ResolutionOver")]
    public ValueMaxMin<double> Resolution { get => boht; protected set => boht = value; }
    
    /// <summary>
    /// Stored as text with default "300%" and no MinValue or MaxValue, so no numeric range is
    /// declared. Its DataName values are snake_case, unlike the other settings here.
    /// </summary>
    [JsonProperty, Default(@"300%"), Edition(LM.Edition.OPEN), DataName("min_width_top_surface"), DataNameOver("min_width_top_surface_over")]
    public ValueSimple<string> MinWidthTopSurface { get => SupportHybridNote; protected set => SupportHybridNote = value; }

    /// <summary>
    /// Multiplier range is 0.1 to 10 with default 1, stored in SupportHybridWidthMin.
    /// </summary>
    [JsonProperty, Default(1d), MinValue(0.1), MaxValue(10d), Edition(LM.Edition.OPEN), DataName("InsetXPExtrusionMultP"), DataNameOver("InsetXPExtrusionMultPOver")]
    public ValueMaxMin<double> InsetXPExtrusionMultP { get => SupportHybridWidthMin; protected set => SupportHybridWidthMin = value; }
    
    /// <summary>
    /// Same 0.1 to 10 range as the multiplier above, but with default 1.2, stored in
    /// SupportHybridWidthMax.
    /// </summary>
    [JsonProperty, Default(1.2), MinValue(0.1), MaxValue(10d), Edition(LM.Edition.OPEN), DataName("InsetXPEWCoeff"), DataNameOver("InsetXPEWCoeffOver")]
    public ValueMaxMin<double> InsetXPEWCoeff { get => SupportHybridWidthMax; protected set => SupportHybridWidthMax = value; }
    
    /// <summary>
    /// Range is 0.01 to 2 with default 0.40, stored in SupportHybridOffsetMax.
    /// </summary>
    [JsonProperty, Default(0.40), MinValue(0.01), MaxValue(2d), Edition(LM.Edition.OPEN), DataName("InsetXPEWMM")]
    public ValueMaxMin<double> InsetXPEWMM { get => SupportHybridOffsetMax; protected set => SupportHybridOffsetMax = value; }
    
    /// <summary>
    /// Tagged for NEAT, EXT and OPEN. The count runs from 0 to 10000 with default 2, stored in
    /// bohy.
    /// </summary>
    [JsonProperty, Default(2), MinValue(0), MaxValue(10000), Edition(LM.Edition.NEAT | LM.Edition.EXT | LM.Edition.OPEN), DataName("InsetXPCount"), DataNameOver("InsetXPCountOver")]
    public ValueMaxMin<int> InsetXPCount { get => bohy; protected set => bohy = value; }
    
    /// <summary>
    /// Speed range is 1 to 1000 with default 50, stored in SupportHybridRepeatMax.
    /// </summary>
    [JsonProperty, Default(50), MinValue(1), MaxValue(1000), Edition(LM.Edition.OPEN), DataName("InsetXPSpeed"), DataNameOver("InsetXPSpeedOver")]
    public ValueMaxMin<int> InsetXPSpeed { get => SupportHybridRepeatMax; protected set => SupportHybridRepeatMax = value; }

    /// <summary>
    /// Begins the seam-start trio, which is a switch defaulting to false, a type and an offset, all
    /// tagged for NEAT, EXT and OPEN. They are stored in boia, boib and boic.
    /// </summary>
    [JsonProperty, Default(false), Edition(LM.Edition.NEAT | LM.Edition.EXT | LM.Edition.OPEN), DataName("EnableAdjustSeamStartPositionPlastic"), DataNameOver("EnableAdjustSeamStartPositionPlasticOver")]
    public ValueSimple<bool> EnableAdjustSeamStartPositionPlastic { get => boia; protected set => boia = value; }
    
    /// <summary>
    /// Here the bounds are named enum members, RANDOM to SPECIFIED, and the default is RANDOM, so
    /// any reordering of that enum shifts what the range admits.
    /// </summary>
    [JsonProperty, Default(SDB_Enums.SeamStartPositionType.RANDOM), MinValue(SDB_Enums.SeamStartPositionType.RANDOM), MaxValue(SDB_Enums.SeamStartPositionType.SPECIFIED), Edition(LM.Edition.NEAT | LM.Edition.EXT | LM.Edition.OPEN), DataName("SeamStartPositionTypePlastic"), DataNameOver("SeamStartPositionTypePlasticOver")]
    public ValueSimple<SDB_Enums.SeamStartPositionType> SeamStartPositionTypePlastic { get => boib; protected set => boib = value; }
    
    /// <summary>
    /// The offset runs from -1 to 1 with default 0. For example, 0.5 is accepted and 1.5 lies above
    /// the maximum.
    /// </summary>
    [JsonProperty, Default(0d), MinValue(-1d), MaxValue(1d), Edition(LM.Edition.NEAT | LM.Edition.EXT | LM.Edition.OPEN), DataName("SeamStartPositionOffsetPlastic"), DataNameOver("SeamStartPositionOffsetPlasticOver")]
    public ValueMaxMin<double> SeamStartPositionOffsetPlastic { get => boic; protected set => boic = value; }
    
    /// <summary>
    /// The seam-distribution trio mirrors the seam-start trio above, with the same defaults, ranges
    /// and editions, but is stored in boid, boie and boif.
    /// </summary>
    [JsonProperty, Default(false), Edition(LM.Edition.NEAT | LM.Edition.EXT | LM.Edition.OPEN), DataName("EnableAdjustSeamDistributionPositionPlastic"), DataNameOver("EnableAdjustSeamDistributionPositionPlasticOver")]
    public ValueSimple<bool> EnableAdjustSeamDistributionPositionPlastic { get => boid; protected set => boid = value; }
    
    [JsonProperty, Default(SDB_Enums.SeamDistributionPositionType.RANDOM), MinValue(SDB_Enums.SeamDistributionPositionType.RANDOM), MaxValue(SDB_Enums.SeamDistributionPositionType.SPECIFIED), Edition(LM.Edition.NEAT | LM.Edition.EXT | LM.Edition.OPEN), DataName("SeamDistributionPositionTypePlastic"), DataNameOver("SeamDistributionPositionTypePlasticOver")]
    public ValueSimple<SDB_Enums.SeamDistributionPositionType> SeamDistributionPositionTypePlastic { get => boie; protected set => boie = value; }
    
    /// <summary>
    /// Same -1 to 1 range and default 0 as the start offset, stored in boif.
    /// </summary>
    [JsonProperty, Default(0d), MinValue(-1d), MaxValue(1d), Edition(LM.Edition.NEAT | LM.Edition.EXT | LM.Edition.OPEN), DataName("SeamDistributionPositionOffsetPlastic"), DataNameOver("SeamDistributionPositionOffsetPlasticOver")]
    public ValueMaxMin<double> SeamDistributionPositionOffsetPlastic { get => boif; protected set => boif = value; }
    
    /// <summary> prime pillar/line length </summary>
    [JsonProperty, Default(-1d), MinValue(0d), MaxValue(1000d), Edition(LM.Edition.OPEN), DataName("PrimingLineLength"), DataNameOver("PrimingLineLengthOver")]
    public ValueMaxMin<double> PrimingLineLength { get => boig; protected set => boig = value; }
    
    /// <summary> prime pillar/line position in bed </summary>
    [JsonProperty, Default(-1d), MinValue(0d), MaxValue(1000d), Edition(LM.Edition.OPEN), DataName("PrimingLineCenterPosX"), DataNameOver("PrimingLineCenterPosXOver")]
    public ValueMaxMin<double> PrimingLineCenterPosX { get => SeamSpacingMin; protected set => SeamSpacingMin = value; }
    
    /// <summary> prime pillar/line position in bed </summary>
    [JsonProperty, Default(-1d), MinValue(0d), MaxValue(1000d), Edition(LM.Edition.OPEN), DataName("PrimingLineCenterPosY"), DataNameOver("PrimingLineCenterPosYOver")]
    public ValueMaxMin<double> PrimingLineCenterPosY { get => SeamSpacingMax; protected set => SeamSpacingMax = value; }
}
