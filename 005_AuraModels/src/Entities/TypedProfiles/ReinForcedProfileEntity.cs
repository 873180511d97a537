/*
 * Holds the settings of one printing profile for the reinforced print mode. The settings are plain
 * properties that travel through the base profile entity's storage and through JSON. Almost every
 * setting comes as a pair: a base value, usually with a default, and a nullable companion of the
 * same name ending in Over, where null means that companion holds no value. The region at the top
 * holds aliases for older JSON key names. They are never written out, and when read they copy
 * their value into the current ExtendIntoPerimeterRatio properties. Apart from the constructor
 * setting PrintMode, the class has no logic that reads or combines its values.
 */
using Aura2.Aura.Models.Enums;
using Aura2.SettingsDB.Enums;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Aura.Models.Entities.TypedProfiles;

/// <summary>
/// Every member is an auto-property or a forwarding alias. A new setting is added by declaring its
/// properties, and any property without NotMapped joins the same database mapping as its
/// neighbours.
/// </summary>
public class ReinForcedProfileEntity : ProfileBaseEntity
{
    #region Property(NotMapped)

    /// <summary>
    /// Alias for an old JSON key. NotMapped keeps it out of the database model, and
    /// JsonPropertyName binds it to the old name. Because the getter always yields null,
    /// WhenWritingNull drops it from every serialized document, so output only ever carries the
    /// current name. The old key must stay distinct from every other JSON name in the class,
    /// because System.Text.Json rejects two properties that resolve to the same name.
    /// </summary>
    [NotMapped, JsonPropertyName("InfillPMicroInfillExtension"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyInfillPMicroInfillExtension
    {
        // Returning null makes the alias write-only. If it returned the forwarded ratio, the same
        // number would be written twice, under the old name and the new one.
        get => null;
        // Only a present number is forwarded, so a JSON null or an absent key leaves the target
        // untouched. System.Text.Json calls setters in the order the keys appear. A document with
        // the old key at 0.3 followed by the new key at 0.5 therefore ends at 0.5, and with the
        // keys reversed it ends at 0.3.
        set { if (value.HasValue) InfillPMicroInfillExtendIntoPerimeterRatio = value.Value; }
    }

    /// <summary>
    /// Same scheme for the nullable companion. Since a JSON null is skipped here, the old key can
    /// set InfillPMicroInfillExtendIntoPerimeterRatioOver but can never clear it back to null.
    /// </summary>
    [NotMapped, JsonPropertyName("InfillPMicroInfillExtensionOver"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyInfillPMicroInfillExtensionOver
    {
        get => null;
        set { if (value.HasValue) InfillPMicroInfillExtendIntoPerimeterRatioOver = value.Value; }
    }

    /// <summary>
    /// The old BottomSkin key feeds BottomSkinInfillExtendIntoPerimeterRatio. That is a separate
    /// setting from the BottomMostSkin and BottomIntermediateSkin ratios aliased further down, so
    /// keep the three targets apart when editing.
    /// </summary>
    [NotMapped, JsonPropertyName("BottomSkinInfillExtension"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyBottomSkinInfillExtension
    {
        get => null;
        set { if (value.HasValue) BottomSkinInfillExtendIntoPerimeterRatio = value.Value; }
    }

    [NotMapped, JsonPropertyName("BottomSkinInfillExtensionOver"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyBottomSkinInfillExtensionOver
    {
        get => null;
        set { if (value.HasValue) BottomSkinInfillExtendIntoPerimeterRatioOver = value.Value; }
    }

    /// <summary>
    /// The top side has only TopMost and TopIntermediate targets. No plain TopSkin ratio exists to
    /// alias.
    /// </summary>
    [NotMapped, JsonPropertyName("TopMostSkinInfillExtension"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyTopMostSkinInfillExtension
    {
        get => null;
        set { if (value.HasValue) TopMostSkinInfillExtendIntoPerimeterRatio = value.Value; }
    }

    [NotMapped, JsonPropertyName("TopMostSkinInfillExtensionOver"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyTopMostSkinInfillExtensionOver
    {
        get => null;
        set { if (value.HasValue) TopMostSkinInfillExtendIntoPerimeterRatioOver = value.Value; }
    }

    [NotMapped, JsonPropertyName("TopIntermediateSkinInfillExtension"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyTopIntermediateSkinInfillExtension
    {
        get => null;
        set { if (value.HasValue) TopIntermediateSkinInfillExtendIntoPerimeterRatio = value.Value; }
    }

    [NotMapped, JsonPropertyName("TopIntermediateSkinInfillExtensionOver"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyTopIntermediateSkinInfillExtensionOver
    {
        get => null;
        set { if (value.HasValue) TopIntermediateSkinInfillExtendIntoPerimeterRatioOver = value.Value; }
    }

    /// <summary>
    /// The BottomMostSkin target is declared in the later BottomMostSkin group, not next to the
    /// BottomSkin group.
    /// </summary>
    [NotMapped, JsonPropertyName("BottomMostSkinInfillExtension"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyBottomMostSkinInfillExtension
    {
        get => null;
        set { if (value.HasValue) BottomMostSkinInfillExtendIntoPerimeterRatio = value.Value; }
    }

    [NotMapped, JsonPropertyName("BottomMostSkinInfillExtensionOver"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyBottomMostSkinInfillExtensionOver
    {
        get => null;
        set { if (value.HasValue) BottomMostSkinInfillExtendIntoPerimeterRatioOver = value.Value; }
    }

    [NotMapped, JsonPropertyName("BottomIntermediateSkinInfillExtension"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyBottomIntermediateSkinInfillExtension
    {
        get => null;
        set { if (value.HasValue) BottomIntermediateSkinInfillExtendIntoPerimeterRatio = value.Value; }
    }

    [NotMapped, JsonPropertyName("BottomIntermediateSkinInfillExtensionOver"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyBottomIntermediateSkinInfillExtensionOver
    {
        get => null;
        set { if (value.HasValue) BottomIntermediateSkinInfillExtendIntoPerimeterRatioOver = value.Value; }
    }

    /// <summary>
    /// The Bridge and Overhang aliases forward to BridgeInfillExtendIntoPerimeterRatio and
    /// OverhangInfillExtendIntoPerimeterRatio, both declared near the end of the class.
    /// </summary>
    [NotMapped, JsonPropertyName("BridgeInfillExtension"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyBridgeInfillExtension
    {
        get => null;
        set { if (value.HasValue) BridgeInfillExtendIntoPerimeterRatio = value.Value; }
    }

    [NotMapped, JsonPropertyName("BridgeInfillExtensionOver"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyBridgeInfillExtensionOver
    {
        get => null;
        set { if (value.HasValue) BridgeInfillExtendIntoPerimeterRatioOver = value.Value; }
    }

    [NotMapped, JsonPropertyName("OverhangInfillExtension"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyOverhangInfillExtension
    {
        get => null;
        set { if (value.HasValue) OverhangInfillExtendIntoPerimeterRatio = value.Value; }
    }

    [NotMapped, JsonPropertyName("OverhangInfillExtensionOver"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyOverhangInfillExtensionOver
    {
        get => null;
        set { if (value.HasValue) OverhangInfillExtendIntoPerimeterRatioOver = value.Value; }
    }

    /// <summary>
    /// Last alias pair, which brings the total to eighteen: nine base and nine Over. Each forwards
    /// one way and is never read back.
    /// </summary>
    [NotMapped, JsonPropertyName("ReplaceFiberPlasticSolidInfillExtension"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyReplaceFiberPlasticSolidInfillExtension
    {
        get => null;
        set { if (value.HasValue) ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatio = value.Value; }
    }

    [NotMapped, JsonPropertyName("ReplaceFiberPlasticSolidInfillExtensionOver"), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public double? LegacyReplaceFiberPlasticSolidInfillExtensionOver
    {
        get => null;
        set { if (value.HasValue) ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatioOver = value.Value; }
    }

    #endregion
    /// <summary>
    /// constructor
    /// </summary>
    public ReinForcedProfileEntity() : base()
    {
        // The property initializers of this class run before base() is entered, so every default
        // below is already in place when this line runs. This assignment replaces whatever the
        // base sets, but anything that writes PrintMode after construction can still change it.
        PrintMode = "ReinForced";
    }

    /// <summary>
    /// Gap fill starts enabled with a flow ratio of 1.0, and every Over companion in the class
    /// starts null.
    /// </summary>
    public bool GapFillEnabled { get; set; } = true;
    public bool? GapFillEnabledOver { get; set; }
    public double GapFillFlowRatio { get; set; } = 1.0;
    public double? GapFillFlowRatioOver { get; set; }
    /// <summary>
    /// A property without an initializer takes its type's default. GapFillMinLength starts at 0,
    /// while the transition tolerance starts at 0.05 and GapFillSpeed at 30.
    /// </summary>
    public double GapFillWidthTransitionTolerance { get; set; } = 0.05;
    public double? GapFillWidthTransitionToleranceOver { get; set; }
    public double GapFillMinLength { get; set; }
    public double? GapFillMinLengthOver { get; set; }
    public int GapFillSpeed { get; set; } = 30;
    public int? GapFillSpeedOver { get; set; }
    /// <summary>
    /// Wall transitioning starts at 10 for the threshold angle, 0.25 for the filter margin and 1.0
    /// for the transition length.
    /// </summary>
    public double WallTransitioningThresholdAngle { get; set; } = 10;
    public double? WallTransitioningThresholdAngleOver { get; set; }
    public double WallTransitioningFilterMargin { get; set; } = 0.25;
    public double? WallTransitioningFilterMarginOver { get; set; }
    public double WallTransitionLength { get; set; } = 1.0;
    public double? WallTransitionLengthOver { get; set; }
    /// <summary>
    /// WallDistributionCount is an int starting at 1.
    /// </summary>
    public int WallDistributionCount { get; set; } = 1;
    public int? WallDistributionCountOver { get; set; }
    /// <summary>
    /// MinimumWallWidth starts at 0.85 and MinimumFeatureSize at 0.25. Nothing here enforces a
    /// range or any relation between them.
    /// </summary>
    public double MinimumWallWidth { get; set; } = 0.85;
    public double? MinimumWallWidthOver { get; set; }
    public double MinimumFeatureSize { get; set; } = 0.25;
    public double? MinimumFeatureSizeOver { get; set; }
    /// <summary>
    /// UseClassicWallGenerator defaults to true.
    /// </summary>
    public bool UseClassicWallGenerator { get; set; } = true;
    public bool? UseClassicWallGeneratorOver { get; set; }

    // ブリム 接着力向上
    public bool GenerateBrim { get; set; } = false;
    public bool? GenerateBrimOver { get; set; }
    public bool GenerateBrimInHoles { get; set; } = false;
    public bool? GenerateBrimInHolesOver { get; set; }
    /// <summary>
    /// The brim coefficients, loop count and distance have no initializer, so a new profile has 0
    /// for each. GenerateBrim and GenerateBrimInHoles are explicitly false.
    /// </summary>
    public double BrimEWCoeff { get; set; }
    public double? BrimEWCoeffOver { get; set; }
    public double BrimExtrusionMultP { get; set; }
    public double? BrimExtrusionMultPOver { get; set; }
    public int BrimLoops { get; set; }
    public int? BrimLoopsOver { get; set; }
    public double BrimDistanceToPart { get; set; }
    public double? BrimDistanceToPartOver { get; set; }

    /// <summary>
    /// These three cellular settings carry NotMapped without JsonIgnore, so they round-trip through
    /// JSON but stay out of the database model. Unlike their neighbours, they have no Over
    /// companion.
    /// </summary>
    [NotMapped]
    public int InfillPCellularMultiLineCount { get; set; } = 1;
    [NotMapped]
    public double InfillPCellularAnchorLengthMM { get; set; } = 2;
    [NotMapped]
    public double InfillPCellularAnchorMaximumLengthMM { get; set; } = 20;
    /// <summary>
    /// The InfillFCellular settings are width, extrusion percent, speed coefficient, minimum
    /// segment length and extension into perimeters, each paired with Over and starting at 0.
    /// </summary>
    public double InfillFCellularEW { get; set; }
    public double? InfillFCellularEWOver { get; set; }
    public double InfillFCellularExtrusionFPercent { get; set; }
    public double? InfillFCellularExtrusionFPercentOver { get; set; }
    public double InfillFCellularSpeedCoeff { get; set; }
    public double? InfillFCellularSpeedCoeffOver { get; set; }
    public double InfillFCellularMinSegmentLength { get; set; }
    public double? InfillFCellularMinSegmentLengthOver { get; set; }
    public double InfillFCellularExtendIntoPerimeters { get; set; } = 0;
    public double? InfillFCellularExtendIntoPerimetersOver { get; set; }
    public double InfillPCellularExtrusionMultP { get; set; }
    public double? InfillPCellularExtrusionMultPOver { get; set; }
    public double InfillPCellularEWCoeff { get; set; }
    public double? InfillPCellularEWCoeffOver { get; set; }
    /// <summary>
    /// With no initializer, InfillPCellularFillType starts at the zero value of InfillType. The
    /// same holds for every enum-typed setting here that has no initializer.
    /// </summary>
    public InfillType InfillPCellularFillType { get; set; }
    public InfillType? InfillPCellularFillTypeOver { get; set; }
    public int InfillPCellularFillDensity { get; set; }
    public int? InfillPCellularFillDensityOver { get; set; }
    public double InfillPCellularFillAngle { get; set; }
    public double? InfillPCellularFillAngleOver { get; set; }
    public double InfillPCellularFillAngleStep { get; set; }
    public double? InfillPCellularFillAngleStepOver { get; set; }
    /// <summary>
    /// The two lateral grid angles default to -45 and 45, which puts them 90 apart. The triangle
    /// side angle defaults to 30 and the honeycomb overhang angle to 60.
    /// </summary>
    public double InfillPLateralGridAngle1Degree { get; set; } = -45;
    public double? InfillPLateralGridAngle1DegreeOver { get; set; }
    public double InfillPLateralGridAngle2Degree { get; set; } = 45;
    public double? InfillPLateralGridAngle2DegreeOver { get; set; }
    public double InfillPLateralTrianglesSideAngleDegree { get; set; } = 30;
    public double? InfillPLateralTrianglesSideAngleDegreeOver { get; set; }
    public double InfillPLateralHoneycombOverhangAngleDegree { get; set; } = 60;
    public double? InfillPLateralHoneycombOverhangAngleDegreeOver { get; set; }
    /// <summary>
    /// The octahedral side angle default is a non-round value kept to eight decimals. The minimum
    /// layer overlap starts at 60 and the cuboidal height ratio at 1.0.
    /// </summary>
    public double InfillPOctahedralCellsSideAngleDegree { get; set; } = 35.26438968;
    public double? InfillPOctahedralCellsSideAngleDegreeOver { get; set; }
    public double InfillPOctahedralCellsMinLayerOverlapPercent { get; set; } = 60;
    public double? InfillPOctahedralCellsMinLayerOverlapPercentOver { get; set; }
    public double InfillPCuboidalCellsHeightRatio { get; set; } = 1.0;
    public double? InfillPCuboidalCellsHeightRatioOver { get; set; }

    /// <summary>
    /// Speeds in this class are mostly int, while coefficients and lengths are double. A JSON
    /// number with a fraction, such as 2.5, is rejected by System.Text.Json for the int ones rather
    /// than rounded.
    /// </summary>
    public int InfillPCellularSpeed { get; set; }
    public int? InfillPCellularSpeedOver { get; set; }

    /// <summary>
    /// Inset0PrintOrder is a plain int starting at 0 with no Over companion, unlike the Inset0
    /// settings that follow it.
    /// </summary>
    public int Inset0PrintOrder { get; set; } = 0;
    public double Inset0ExtrusionMultP { get; set; }
    public double? Inset0ExtrusionMultPOver { get; set; }
    public double Inset0EWCoeff { get; set; }
    public double? Inset0EWCoeffOver { get; set; }
    /// <summary>
    /// Inset0Count and Inset0Speed start at 0 when no value is supplied.
    /// </summary>
    public int Inset0Count { get; set; }
    public int? Inset0CountOver { get; set; }
    public int Inset0Speed { get; set; }
    public int? Inset0SpeedOver { get; set; }

    // 外径・内径膨張
    public double OuterContourExpansion { get; set; } = 0;
    /// <summary>
    /// Outer contour expansion, just above, and hole expansion both start at 0, and each has its
    /// own Over companion.
    /// </summary>
    public double? OuterContourExpansionOver { get; set; }
    public double HolesExpansion { get; set; } = 0;
    public double? HolesExpansionOver { get; set; }

    /// <summary>
    /// These FL settings are extrusion multiplier, width coefficient, thickness and speed, each
    /// with Over. The fiber FL values at the end of the class are a separate set and have no Over
    /// companions.
    /// </summary>
    public double FLExtrusionMultP { get; set; }
    public double? FLExtrusionMultPOver { get; set; }
    public double FlewCoeff { get; set; }
    public double? FlewCoeffOver { get; set; }
    public double FLThickness { get; set; }
    public double? FLThicknessOver { get; set; }
    public int FLSpeed { get; set; }
    public int? FLSpeedOver { get; set; }

    // サポート
    public bool GenerateSupportTopInterface { get; set; } = false;
    /// <summary>
    /// The top and bottom interface switches, which start false, are separate. Each has a layer
    /// count starting at 0.
    /// </summary>
    public bool? GenerateSupportTopInterfaceOver { get; set; }
    public bool GenerateSupportBottomInterface { get; set; } = false;
    public bool? GenerateSupportBottomInterfaceOver { get; set; }
    public int SupportTopInterfaceLayerCount { get; set; } = 0;
    public int? SupportTopInterfaceLayerCountOver { get; set; }
    public int SupportBottomInterfaceLayerCount { get; set; } = 0;
    public int? SupportBottomInterfaceLayerCountOver { get; set; }
    /// <summary>
    /// Interface multiplier, shell loops, width coefficient, density and speed follow the
    /// base-plus-Over pattern and have no initializers.
    /// </summary>
    public double SupportInterfaceExtrusionMultrP { get; set; }
    public double? SupportInterfaceExtrusionMultrPOver { get; set; }
    public int SupportInterfaceShellLoopsCount { get; set; }
    public int? SupportInterfaceShellLoopsCountOver { get; set; }
    public double SupportInterfaceEWCoeff { get; set; }
    public double? SupportInterfaceEWCoeffOver { get; set; }
    public int SupportInterfaceFillDensity { get; set; }
    public int? SupportInterfaceFillDensityOver { get; set; }
    public int SupportInterfaceSpeed { get; set; }
    public int? SupportInterfaceSpeedOver { get; set; }
    /// <summary>
    /// The interface infill type uses its own enum. The tree body infill type further down is
    /// stored as a plain int instead.
    /// </summary>
    public TreeInterfaceSupportInfillType TreeInterfaceSupportInfillType { get; set; }
    public TreeInterfaceSupportInfillType? TreeInterfaceSupportInfillTypeOver { get; set; }

    /// <summary>
    /// All the travel and retraction switches start false, and each has an Over companion.
    /// </summary>
    public bool DoZHop { get; set; } = false;
    public bool? DoZHopOver { get; set; }
    public bool DoAvoidCrossingPerimeters { get; set; } = false;
    public bool? DoAvoidCrossingPerimetersOver { get; set; }
    /// <summary>
    /// The avoid-crossing offset coefficients start at 0. They are kept whatever
    /// DoAvoidCrossingPerimeters holds, because nothing here ties them to the switch.
    /// </summary>
    public double AvoidCrossingInnerOffsetCoeff { get; set; }
    public double? AvoidCrossingInnerOffsetCoeffOver { get; set; }
    public double AvoidCrossingOuterOffsetCoeff { get; set; }
    public double? AvoidCrossingOuterOffsetCoeffOver { get; set; }
    public bool DoRetractOnlyWhenCrossingPerimeters { get; set; } = false;
    public bool? DoRetractOnlyWhenCrossingPerimetersOver { get; set; }
    public bool DoRetractOnLayerChange { get; set; } = false;
    public bool? DoRetractOnLayerChangeOver { get; set; }
    public bool DoCoastAtEnd { get; set; } = false;
    public bool? DoCoastAtEndOver { get; set; }
    public bool DoWipeNozzle { get; set; } = false;
    public bool? DoWipeNozzleOver { get; set; }
    /// <summary>
    /// InfillExtensionIntoPerimeters is one general value. It is distinct from the per-region
    /// ExtendIntoPerimeterRatio settings that the legacy aliases feed.
    /// </summary>
    public double InfillExtensionIntoPerimeters { get; set; } = 0;
    public double? InfillExtensionIntoPerimetersOver { get; set; }
    /// <summary>
    /// A new profile has MinLayerTimeForSlowing at 0, EnableSlowDownAtShortPrintTimeLayer at true
    /// and the minimum speed at 10, so the slowdown switch is on while the layer time is zero.
    /// </summary>
    public int MinLayerTimeForSlowing { get; set; } = 0;
    public int? MinLayerTimeForSlowingOver { get; set; }
    public bool EnableSlowDownAtShortPrintTimeLayer { get; set; } = true;
    public bool? EnableSlowDownAtShortPrintTimeLayerOver { get; set; }
    public double MinPrintSpeedForSlowDownAtShortPrintTimeLayer { get; set; } = 10;
    public double? MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver { get; set; }
    /// <summary>
    /// TrimGapRatio has no initializer and starts at 0.
    /// </summary>
    public double TrimGapRatio { get; set; }
    public double? TrimGapRatioOver { get; set; }


    // オーバーハングインセット
    public bool GenerateOverhangInsets { get; set; } = false;
    /// <summary>
    /// Overhang insets, just above, start disabled, and their flow multiplier and speed start at 0.
    /// </summary>
    public bool? GenerateOverhangInsetsOver { get; set; }
    public double OverhangInsetPFlowMultiplier { get; set; }
    public double? OverhangInsetPFlowMultiplierOver { get; set; }
    public int OverhangInsetPSpeed { get; set; }
    public int? OverhangInsetPSpeedOver { get; set; }

    // オーバーハング区間 強度補強充填
    public bool GenerateOverhangInfill { get; set; } = false;
    /// <summary>
    /// OverhangInfillTemperatureShift is a signed int starting at 0, so the type allows negative
    /// shifts.
    /// </summary>
    public bool? GenerateOverhangInfillOver { get; set; }
    public int OverhangInfillTemperatureShift { get; set; } = 0;
    public int? OverhangInfillTemperatureShiftOver { get; set; }
    public double OverhangInfillPExtrusionMult { get; set; }
    public double? OverhangInfillPExtrusionMultOver { get; set; }
    public int OverhangInfillPSpeed { get; set; }
    public int? OverhangInfillPSpeedOver { get; set; }
    /// <summary>
    /// Overhang infill fan speed starts at 0 and its override switch at false, and both have Over
    /// companions.
    /// </summary>
    public int OverhangInfillPFanSpeed { get; set; } = 0;
    public int? OverhangInfillPFanSpeedOver { get; set; }
    public bool OverhangInfillPOverrideFanSpeed { get; set; } = false;
    public bool? OverhangInfillPOverrideFanSpeedOver { get; set; }
    /// <summary>
    /// The InsetX settings are extrusion multiplier, width coefficient, count and speed, all
    /// starting at 0.
    /// </summary>
    public double InsetXPExtrusionMultP { get; set; }
    public double? InsetXPExtrusionMultPOver { get; set; }
    public double InsetXPEWCoeff { get; set; }
    public double? InsetXPEWCoeffOver { get; set; }
    public int InsetXPCount { get; set; }
    public int? InsetXPCountOver { get; set; }
    public int InsetXPSpeed { get; set; }
    public int? InsetXPSpeedOver { get; set; }

    // 繊維オンデマンド
    public bool AllowGenerateFiber { get; set; } = false;
    /// <summary>
    /// AllowGenerateFiber, just above, is the only switch in this fiber group without an Over
    /// companion. FiberDoZHopAfterCut starts false.
    /// </summary>
    public bool FiberDoZHopAfterCut { get; set; } = false;
    public bool? FiberDoZHopAfterCutOver { get; set; }
    /// <summary>
    /// FiberPrintOrder starts at the zero value of its enum.
    /// </summary>
    public FiberPrintOrder FiberPrintOrder { get; set; }
    public FiberPrintOrder? FiberPrintOrderOver { get; set; }
    /// <summary>
    /// Fiber speeds come in three phases, start, normal and finish, each with max, min and
    /// min-limit: nine int settings in all. Nothing here checks that a min stays below its max.
    /// </summary>
    public int FiberStartMaxSpeed { get; set; }
    public int? FiberStartMaxSpeedOver { get; set; }
    public int FiberStartMinSpeed { get; set; }
    public int? FiberStartMinSpeedOver { get; set; }
    public int FiberStartMinLimitSpeed { get; set; }
    public int? FiberStartMinLimitSpeedOver { get; set; }
    public int FiberNormalMaxSpeed { get; set; }
    public int? FiberNormalMaxSpeedOver { get; set; }
    public int FiberNormalMinSpeed { get; set; }
    public int? FiberNormalMinSpeedOver { get; set; }
    public int FiberNormalMinLimitSpeed { get; set; }
    public int? FiberNormalMinLimitSpeedOver { get; set; }
    public int FiberFinishMaxSpeed { get; set; }
    public int? FiberFinishMaxSpeedOver { get; set; }
    public int FiberFinishMinSpeed { get; set; }
    public int? FiberFinishMinSpeedOver { get; set; }
    public int FiberFinishMinLimitSpeed { get; set; }
    public int? FiberFinishMinLimitSpeedOver { get; set; }
    /// <summary>
    /// The correction segment speed override starts false. Correction move speed and fiber feed
    /// rate are doubles starting at 0.
    /// </summary>
    public bool OverrideCorrectionSegmentSpeed { get; set; } = false;
    public bool? OverrideCorrectionSegmentSpeedOver { get; set; }
    public double CorrectionMoveSpeed { get; set; }
    public double? CorrectionMoveSpeedOver { get; set; }
    public double CorrectionMoveFiberFeedrate { get; set; }
    public double? CorrectionMoveFiberFeedrateOver { get; set; }
    /// <summary>
    /// Minimum radius and maximum arc segment length start at 0.
    /// </summary>
    public double FiberMinRadius { get; set; }
    public double? FiberMinRadiusOver { get; set; }
    public double FiberMaxArcSegmentLength { get; set; }
    public double? FiberMaxArcSegmentLengthOver { get; set; }
    /// <summary>
    /// The start, slow and tension lengths and the tension feed rate are doubles starting at 0.
    /// </summary>
    public double FiberStartLength { get; set; }
    public double? FiberStartLengthOver { get; set; }
    public double FiberSlowLength { get; set; }
    public double? FiberSlowLengthOver { get; set; }
    public double FiberTensionLength { get; set; }
    public double? FiberTensionLengthOver { get; set; }
    public double FiberTensionFeedrate { get; set; }
    public double? FiberTensionFeedrateOver { get; set; }
    /// <summary>
    /// FiberTensionReleaseFraction starts at 0, and its type puts no bound on it.
    /// </summary>
    public double FiberTensionReleaseFraction { get; set; }
    public double? FiberTensionReleaseFractionOver { get; set; }
    /// <summary>
    /// The after-cut extrusion multiplier closes the fiber group.
    /// </summary>
    public double FiberAfterCutExtrusionMultP { get; set; }
    public double? FiberAfterCutExtrusionMultPOver { get; set; }

    // 強化繊維方式 
    public bool GenerateFiberInfill { get; set; } = false;
    /// <summary>
    /// Fiber infill, just above, starts disabled. InfillFType starts at the zero value of
    /// FiberInfillType.
    /// </summary>
    public bool? GenerateFiberInfillOver { get; set; }
    public FiberInfillType InfillFType { get; set; }
    public FiberInfillType? InfillFTypeOver { get; set; }
    // ロンビックグリッド
    public int InfillFRhombicFillDensity { get; set; }
    /// <summary>
    /// Rhombic density, just above, and both rib angles are ints, so they hold whole numbers only.
    /// </summary>
    public int? InfillFRhombicFillDensityOver { get; set; }
    public int InfillFRhombicFirstRibAngle { get; set; }
    public int? InfillFRhombicFirstRibAngleOver { get; set; }
    public int InfillFRhombicSecondRibAngle { get; set; }
    public int? InfillFRhombicSecondRibAngleOver { get; set; }

    // アニソグリッド
    public int InfillFAnisogridFillDensity { get; set; }
    /// <summary>
    /// Anisogrid density, fill angle and ribs angle are ints starting at 0.
    /// </summary>
    public int? InfillFAnisogridFillDensityOver { get; set; }
    public int InfillFAnisogridFillAngle { get; set; }
    public int? InfillFAnisogridFillAngleOver { get; set; }
    public int InfillFAnisogridRibsAngle { get; set; }
    public int? InfillFAnisogridRibsAngleOver { get; set; }

    // アイソグリッド
    public int InfillFIsogridFillDensity { get; set; }
    /// <summary>
    /// The isogrid group has density and fill angle only, with no rib angle.
    /// </summary>
    public int? InfillFIsogridFillDensityOver { get; set; }
    public int InfillFIsogridFillAngle { get; set; }
    public int? InfillFIsogridFillAngleOver { get; set; }

    // テトラグリッド
    public int InfillFTetragridFillDensity { get; set; }
    /// <summary>
    /// Tetragrid is the largest grid group: it adds a side angle to density, fill angle and ribs
    /// angle.
    /// </summary>
    public int? InfillFTetragridFillDensityOver { get; set; }
    public int InfillFTetragridFillAngle { get; set; }
    public int? InfillFTetragridFillAngleOver { get; set; }
    public int InfillFTetragridRibsAngle { get; set; }
    public int? InfillFTetragridRibsAngleOver { get; set; }
    public int InfillFTetragridSideAngle { get; set; }
    public int? InfillFTetragridSideAngleOver { get; set; }

    // E. 填充-繊維-プリセット「任意角度ソリッド」
    public string InfillFSolidAngleList { get; set; }
    /// <summary>
    /// The angle list, just above, is kept as one string, so the whole list is a single stored and
    /// serialized value. Its Over companion is a nullable string.
    /// </summary>
    public string? InfillFSolidAngleListOver { get; set; }
    // F. 填充-繊維-アニソグリッド：リブ分布
    public AnisogridRibPlacement InfillFAnisogridRibPlacement { get; set; }
    /// <summary>
    /// Rib placement is an enum starting at its zero value.
    /// </summary>
    public AnisogridRibPlacement? InfillFAnisogridRibPlacementOver { get; set; }

    // 輪郭生成-繊維
    public bool GenerateFiberPerimeters { get; set; } = false;
    /// <summary>
    /// Fiber perimeters, just above, start disabled. The outer count has no initializer and the
    /// inner count is set to 0 explicitly, so both start at 0.
    /// </summary>
    public bool? GenerateFiberPerimetersOver { get; set; }
    public int InsetFOuterCount { get; set; }
    public int? InsetFOuterCountOver { get; set; }
    public int InsetFInnerCount { get; set; } = 0;
    public int? InsetFInnerCountOver { get; set; }
    /// <summary>
    /// The plastic inset counts used together with fiber are split into outer and inner, both ints
    /// starting at 0.
    /// </summary>
    public int InsetXPOuterWithFiberCount { get; set; }
    public int? InsetXPOuterWithFiberCountOver { get; set; }
    public int InsetXPInnerWithFiberCount { get; set; }
    public int? InsetXPInnerWithFiberCountOver { get; set; }
    // 連続繊維オフセット
    public double InsetXFEW { get; set; }
    /// <summary>
    /// Fiber inset width, just above, extrusion percent and speed coefficient are doubles starting
    /// at 0.
    /// </summary>
    public double? InsetXFEWOver { get; set; }
    public double InsetXFExtrusionFPercent { get; set; }
    public double? InsetXFExtrusionFPercentOver { get; set; }
    public double InsetXFSpeedCoeff { get; set; }
    public double? InsetXFSpeedCoeffOver { get; set; }
    /// <summary>
    /// MinimumPerimeterLength starts at 0.
    /// </summary>
    public double MinimumPerimeterLength { get; set; } = 0;
    public double? MinimumPerimeterLengthOver { get; set; }

    // 輪郭処理-その他
    public bool GenerateSkirt { get; set; } = false;
    /// <summary>
    /// The skirt, just above, starts disabled with distance 0. Its extrusion multiplier and loops
    /// have no initializer.
    /// </summary>
    public bool? GenerateSkirtOver { get; set; }
    public double SkirtExtrusionMultP { get; set; }
    public double? SkirtExtrusionMultPOver { get; set; }
    public double SkirtDistance { get; set; } = 0;
    public double? SkirtDistanceOver { get; set; }
    public int SkirtLoops { get; set; }
    public int? SkirtLoopsOver { get; set; }
    /// <summary>
    /// The InfillFSolid settings mirror the InfillFCellular set one for one: width, extrusion
    /// percent, speed coefficient, minimum segment length and extension into perimeters.
    /// </summary>
    public double InfillFSolidEW { get; set; }
    public double? InfillFSolidEWOver { get; set; }
    public double InfillFSolidExtrusionFPercent { get; set; }
    public double? InfillFSolidExtrusionFPercentOver { get; set; }
    public double InfillFSolidSpeedCoeff { get; set; }
    public double? InfillFSolidSpeedCoeffOver { get; set; }
    public double InfillFSolidMinSegmentLength { get; set; }
    public double? InfillFSolidMinSegmentLengthOver { get; set; }
    public double InfillFSolidExtendIntoPerimeters { get; set; } = 0;
    public double? InfillFSolidExtendIntoPerimetersOver { get; set; }

    // 填充-プラスチック-表面
    public int InfillPSolidBottomTopLayerCount { get; set; }
    /// <summary>
    /// The bottom-top layer count, just above, is an int starting at 0, and thin layers on top
    /// starts false.
    /// </summary>
    public int? InfillPSolidBottomTopLayerCountOver { get; set; }
    public bool InfillPSolidDoThinLayersOnTop { get; set; } = false;
    public bool? InfillPSolidDoThinLayersOnTopOver { get; set; }
    /// <summary>
    /// Each skin group from here starts from the same six settings: pattern, extrusion multiplier,
    /// width coefficient, speed, angle and extension ratio, each with Over. Later groups add to
    /// that set.
    /// </summary>
    public SolidInfillType TopMostSkinInfillPattern { get; set; }
    public SolidInfillType? TopMostSkinInfillPatternOver { get; set; }
    public double TopMostSkinExtrusionMultP { get; set; }
    public double? TopMostSkinExtrusionMultPOver { get; set; }
    public double TopMostSkinEWCoeff { get; set; }
    public double? TopMostSkinEWCoeffOver { get; set; }
    public int TopMostSkinSpeed { get; set; }
    public int? TopMostSkinSpeedOver { get; set; }

    public double TopMostSkinInfillAngle { get; set; }
    public double? TopMostSkinInfillAngleOver { get; set; }
    /// <summary>
    /// Target of the TopMostSkin legacy aliases, so old JSON lands here through them.
    /// </summary>
    public double TopMostSkinInfillExtendIntoPerimeterRatio { get; set; }
    public double? TopMostSkinInfillExtendIntoPerimeterRatioOver { get; set; }
    

    /// <summary>
    /// TopIntermediateSkin has the same six settings. Its angle step is declared further down
    /// without an Over companion.
    /// </summary>
    public SolidInfillType TopIntermediateSkinInfillPattern { get; set; }
    public SolidInfillType? TopIntermediateSkinInfillPatternOver { get; set; }
    public double TopIntermediateSkinExtrusionMultP { get; set; }
    public double? TopIntermediateSkinExtrusionMultPOver { get; set; }
    public double TopIntermediateSkinEWCoeff { get; set; }
    public double? TopIntermediateSkinEWCoeffOver { get; set; }
    public int TopIntermediateSkinSpeed { get; set; }
    public int? TopIntermediateSkinSpeedOver { get; set; }
    public double TopIntermediateSkinInfillAngle { get; set; }
    public double? TopIntermediateSkinInfillAngleOver { get; set; }
    /// <summary>
    /// Target of the TopIntermediateSkin aliases.
    /// </summary>
    public double TopIntermediateSkinInfillExtendIntoPerimeterRatio { get; set; }
    public double? TopIntermediateSkinInfillExtendIntoPerimeterRatioOver { get; set; }

    /// <summary>
    /// BottomSkin is a group of its own, separate from BottomMostSkin and BottomIntermediateSkin
    /// further down.
    /// </summary>
    public SolidInfillType BottomSkinInfillPattern { get; set; }
    public SolidInfillType? BottomSkinInfillPatternOver { get; set; }
    public double BottomSkinExtrusionMultP { get; set; }
    public double? BottomSkinExtrusionMultPOver { get; set; }
    public double BottomSkinEWCoeff { get; set; }
    public double? BottomSkinEWCoeffOver { get; set; }
    public int BottomSkinSpeed { get; set; }
    public int? BottomSkinSpeedOver { get; set; }
    public double BottomSkinInfillAngle { get; set; }
    public double? BottomSkinInfillAngleOver { get; set; }
    /// <summary>
    /// Target of the BottomSkin aliases. BottomSkinInfillAngleStep is declared later, with no Over.
    /// </summary>
    public double BottomSkinInfillExtendIntoPerimeterRatio { get; set; }
    public double? BottomSkinInfillExtendIntoPerimeterRatioOver { get; set; }

    /// <summary>
    /// Micro infill uses MicroInfillType. It has no width coefficient but adds an angle step, and
    /// its EWMM sits later without Over.
    /// </summary>
    public MicroInfillType InfillPMicroFillPattern { get; set; }
    public MicroInfillType? InfillPMicroFillPatternOver { get; set; }
    public double InfillPMicroExtrusionMultP { get; set; }
    public double? InfillPMicroExtrusionMultPOver { get; set; }
    public int InfillPMicroSpeed { get; set; }
    public int? InfillPMicroSpeedOver { get; set; }
    public double InfillPMicroFillAngle { get; set; }
    public double? InfillPMicroFillAngleOver { get; set; }
    public double InfillPMicroFillAngleStep { get; set; }
    public double? InfillPMicroFillAngleStepOver { get; set; }
    /// <summary>
    /// Target of the InfillPMicroInfillExtension aliases.
    /// </summary>
    public double InfillPMicroInfillExtendIntoPerimeterRatio { get; set; }
    public double? InfillPMicroInfillExtendIntoPerimeterRatioOver { get; set; }

    // サポート
    public bool GenerateSupport { get; set; } = false;
    /// <summary>
    /// Support, just above, starts disabled. SupportFillDensity is a double, while the interface
    /// and tree body densities are ints.
    /// </summary>
    public bool? GenerateSupportOver { get; set; }
    public double SupportExtrusionMultP { get; set; }
    public double? SupportExtrusionMultPOver { get; set; }
    public double SupportEWCoeff { get; set; }
    public double? SupportEWCoeffOver { get; set; }
    /// <summary>
    /// The support fill type starts at its enum's zero value, and the classic base fill angle is
    /// set to 0 explicitly.
    /// </summary>
    public SupportInfillType SupportFillType { get; set; }
    public SupportInfillType? SupportFillTypeOver { get; set; }
    public double SupportFillDensity { get; set; }
    public double? SupportFillDensityOver { get; set; }
    public double ClassicSupportBaseFillAngle { get; set; } = 0;
    public double? ClassicSupportBaseFillAngleOver { get; set; }
    public int SupportShellLoopsCount { get; set; }
    public int? SupportShellLoopsCountOver { get; set; }
    public int SupportSpeed { get; set; }
    public int? SupportSpeedOver { get; set; }
    /// <summary>
    /// Air gaps start disabled.
    /// </summary>
    public bool SupportDoAirgaps { get; set; } = false;
    public bool? SupportDoAirgapsOver { get; set; }
    /// <summary>
    /// The top air gap is an int and the bottom one a double, so only the bottom can hold a
    /// fraction.
    /// </summary>
    public int SupportAirGapTop { get; set; }
    public int? SupportAirGapTopOver { get; set; }
    public double SupportAirGapBottom { get; set; }
    public double? SupportAirGapBottomOver { get; set; }
    /// <summary>
    /// Classic and tree supports keep separate XY distance, expansion, auto-brim and brim width
    /// settings, each with its own Over.
    /// </summary>
    public double ClassicSupportXYDistance { get; set; }
    public double? ClassicSupportXYDistanceOver { get; set; }
    public double ClassicSupportExpansion { get; set; } = 0;
    public double? ClassicSupportExpansionOver { get; set; }
    public double TreeSupportExpansion { get; set; } = 0;
    public double? TreeSupportExpansionOver { get; set; }
    public double SelfSupportDistanceCoeff { get; set; }
    public double? SelfSupportDistanceCoeffOver { get; set; }

    /// <summary>
    /// Internal support and the wipe tower both start disabled.
    /// </summary>
    public bool GenerateInternalSupport { get; set; } = false;
    public bool? GenerateInternalSupportOver { get; set; }
    public bool GenerateWipeTower { get; set; } = false;
    public bool? GenerateWipeTowerOver { get; set; }
    /// <summary>
    /// Wipe tower position, width and length are doubles starting at 0, and its loop and brim loop
    /// counts are ints.
    /// </summary>
    public double WipeTowerPosX { get; set; }
    public double? WipeTowerPosXOver { get; set; }
    public double WipeTowerPosY { get; set; }
    public double? WipeTowerPosYOver { get; set; }
    public double WipeTowerWidth { get; set; }
    public double? WipeTowerWidthOver { get; set; }
    public double WipeTowerLength { get; set; }
    public double? WipeTowerLengthOver { get; set; }
    public int WipeTowerLoopsCount { get; set; }
    public int? WipeTowerLoopsCountOver { get; set; }
    public int WipeTowerBrimLoopsCount { get; set; }
    public int? WipeTowerBrimLoopsCountOver { get; set; }
    /// <summary>
    /// The InfillS top and bottom layer counts are ints starting at 0.
    /// </summary>
    public int InfillSTopLayerCount { get; set; }
    public int? InfillSTopLayerCountOver { get; set; }
    public int InfillSBottomLayerCount { get; set; }
    public int? InfillSBottomLayerCountOver { get; set; }
    /// <summary>
    /// These support style settings are nullable in their base form as well, so both the base and
    /// the Over start null and can stay null.
    /// </summary>
    public int? CurrentTreeSupportStyle { get; set; }
    public int? CurrentTreeSupportStyleOver { get; set; }
    public int? CurrentSupportType { get; set; }
    public int? CurrentSupportTypeOver { get; set; }
    public int? CurrentNormalSupportStyle { get; set; }
    public int? CurrentNormalSupportStyleOver { get; set; }
    /// <summary>
    /// The tree threshold angle and branch geometry are also nullable in base form, unlike the
    /// organic tree values below, which start at 0.
    /// </summary>
    public int? TreeSupportThresholdAngle { get; set; }
    public int? TreeSupportThresholdAngleOver { get; set; }
    public double? TreeSupportBranchDistance { get; set; }
    public double? TreeSupportBranchDistanceOver { get; set; }
    public double? TreeSupportBranchDiameter { get; set; }
    public double? TreeSupportBranchDiameterOver { get; set; }
    public double? TreeSupportBranchAngle { get; set; }
    public double? TreeSupportBranchAngleOver { get; set; }
    public double? TreeSupportBranchDiameterAngle { get; set; }
    public double? TreeSupportBranchDiameterAngleOver { get; set; }
    /// <summary>
    /// The tree XY distance is a plain double again, starting at 0.
    /// </summary>
    public double TreeSupportXYDistance { get; set; }
    public double? TreeSupportXYDistanceOver { get; set; }
    public bool TreeSupportAutoBrim { get; set; } = false;
    public bool? TreeSupportAutoBrimOver { get; set; }
    public bool ClassicSupportAutoBrim { get; set; } = false;
    public bool? ClassicSupportAutoBrimOver { get; set; }
    /// <summary>
    /// The two brim widths are declared before their Over companions and start at 0.
    /// </summary>
    public double TreeSupportBrimWidth { get; set; }
    public double ClassicSupportBrimWidth { get; set; }
    public double? TreeSupportBrimWidthOver { get; set; }
    public double? ClassicSupportBrimWidthOver { get; set; }
    /// <summary>
    /// The top and bottom Z distances start at 0.
    /// </summary>
    public double TreeSupportTopZDistance { get; set; }
    public double? TreeSupportTopZDistanceOver { get; set; }
    public double TreeSupportBottomZDistance { get; set; }
    public double? TreeSupportBottomZDistanceOver { get; set; }
    /// <summary>
    /// The independent layer height switch starts false. The min and max heights are kept while it
    /// is off, and nothing checks min against max.
    /// </summary>
    public bool TreeSupportUseIndependentLayerHeight { get; set; } = false;
    public bool? TreeSupportUseIndependentLayerHeightOver { get; set; }
    public double TreeSupportMinLayerHeight { get; set; }
    public double? TreeSupportMinLayerHeightOver { get; set; }
    public double TreeSupportMaxLayerHeight { get; set; }
    public double? TreeSupportMaxLayerHeightOver { get; set; }
    /// <summary>
    /// The interface fill angle is set to 0 explicitly, and its step has no initializer.
    /// </summary>
    public double TreeSupportInterfaceFillAngle { get; set; } = 0;
    public double? TreeSupportInterfaceFillAngleOver { get; set; }
    public double TreeSupportInterfaceFillAngleStep { get; set; }
    public double? TreeSupportInterfaceFillAngleStepOver { get; set; }
    /// <summary>
    /// The body infill type and hybrid normal fill type are plain ints, not enums, so any integer
    /// binds from JSON.
    /// </summary>
    public int TreeSupportBodyInfillType { get; set; }
    public int? TreeSupportBodyInfillTypeOver { get; set; }
    public int TreeSupportHybridNormalFillType { get; set; }
    public int? TreeSupportHybridNormalFillTypeOver { get; set; }
    /// <summary>
    /// The body density is an int. The body angle is set to 0 and its step has no initializer.
    /// </summary>
    public int TreeSupportBodyFillDensity { get; set; }
    public int? TreeSupportBodyFillDensityOver { get; set; }
    public double TreeSupportBodyFillAngle { get; set; } = 0;
    public double? TreeSupportBodyFillAngleOver { get; set; }
    public double TreeSupportBodyFillAngleStep { get; set; }
    public double? TreeSupportBodyFillAngleStepOver { get; set; }
    /// <summary>
    /// Wall count and TreeSupportMode are ints starting at 0.
    /// </summary>
    public int TreeSupportWallCount { get; set; }
    public int? TreeSupportWallCountOver { get; set; }
    public int TreeSupportMode { get; set; }
    public int? TreeSupportModeOver { get; set; }
    /// <summary>
    /// Critical-regions-only and remove-small-overhangs both start false.
    /// </summary>
    public bool TreeSupportCriticalRegionsOnly { get; set; } = false;
    public bool? TreeSupportCriticalRegionsOnlyOver { get; set; }
    public bool TreeSupportRemoveSmallOverhangs { get; set; } = false;
    public bool? TreeSupportRemoveSmallOverhangsOver { get; set; }
    /// <summary>
    /// The organic tree settings are two branch angles, distance, two diameters and a top density,
    /// all starting at 0.
    /// </summary>
    public double OrganicTreeSupportBranchAngle { get; set; }
    public double? OrganicTreeSupportBranchAngleOver { get; set; }
    public double OrganicTreeSupportPreferredBranchAngle { get; set; }
    public double? OrganicTreeSupportPreferredBranchAngleOver { get; set; }
    public double OrganicTreeSupportBranchDistance { get; set; }
    public double? OrganicTreeSupportBranchDistanceOver { get; set; }
    public double OrganicTreeSupportBranchDiameter { get; set; }
    public double? OrganicTreeSupportBranchDiameterOver { get; set; }
    public double OrganicTreeSupportTipDiameter { get; set; }
    public double? OrganicTreeSupportTipDiameterOver { get; set; }
    public int OrganicTreeSupportTopDensity { get; set; }
    public int? OrganicTreeSupportTopDensityOver { get; set; }
    /// <summary>
    /// The wipe tower print speed is nullable in its base form, unlike the other wipe tower values
    /// above.
    /// </summary>
    public int? WipeTowerPrintSpeed { get; set; }
    public int? WipeTowerPrintSpeedOver { get; set; }
    /// <summary>
    /// InsetXFCalcOrder is an int starting at 0.
    /// </summary>
    public int InsetXFCalcOrder { get; set; } = 0;
    public int? InsetXFCalcOrderOver { get; set; }
    /// <summary>
    /// MustGenerateFiberPerimeters is a separate property from GenerateFiberPerimeters, and both
    /// start false.
    /// </summary>
    public bool MustGenerateFiberPerimeters { get; set; } = false;
    public bool? MustGenerateFiberPerimetersOver { get; set; }
    /// <summary>
    /// Arc fitting and spiral vase start disabled.
    /// </summary>
    public bool EnableArcFitting { get; set; } = false;
    public bool? EnableArcFittingOver { get; set; }
    public bool IsSpiralVase { get; set; } = false;
    public bool? IsSpiralVaseOver { get; set; }
    /// <summary>
    /// Priming line length, center position, width and height are doubles starting at 0.
    /// </summary>
    public double PrimingLineLength { get; set; }
    public double? PrimingLineLengthOver { get; set; }
    public double PrimingLineCenterPosX { get; set; }
    public double? PrimingLineCenterPosXOver { get; set; }
    public double PrimingLineCenterPosY { get; set; }
    public double? PrimingLineCenterPosYOver { get; set; }
    public double PrimingLineWidth { get; set; }
    public double? PrimingLineWidthOver { get; set; }
    public double PrimingLineHeight { get; set; }
    public double? PrimingLineHeightOver { get; set; }
    /// <summary>
    /// The plastic solid and cellular extension ratios both start at 0. They are distinct from the
    /// per-region ratios fed by the aliases.
    /// </summary>
    public double InfillExtendIntoPerimeterRatioPlasticSolid { get; set; } = 0;
    public double? InfillExtendIntoPerimeterRatioPlasticSolidOver { get; set; }
    public double InfillExtendIntoPerimeterRatioPlasticCellular { get; set; } = 0;
    public double? InfillExtendIntoPerimeterRatioPlasticCellularOver { get; set; }
    /// <summary>
    /// The plastic and fiber compensation ratios are separate doubles starting at 0.
    /// </summary>
    public double PlasticExtrusionCompensationRatio { get; set; }
    public double? PlasticExtrusionCompensationRatioOver { get; set; }
    public double FiberExtrusionCompensationRatio { get; set; }
    public double? FiberExtrusionCompensationRatioOver { get; set; }
    /// <summary>
    /// Seam settings: plastic and fiber each get a start group and a distribution group of enable
    /// flag, type and offset. That makes twelve nullable properties, all starting null and with no
    /// Over companions.
    /// </summary>
    public bool? EnableAdjustSeamStartPositionPlastic { get; set; }
    public int? SeamStartPositionTypePlastic { get; set; }
    public double? SeamStartPositionOffsetPlastic { get; set; }
    public bool? EnableAdjustSeamDistributionPositionPlastic { get; set; }
    public int? SeamDistributionPositionTypePlastic { get; set; }
    public double? SeamDistributionPositionOffsetPlastic { get; set; }
    public bool? EnableAdjustSeamStartPositionFiber { get; set; }
    public int? SeamStartPositionTypeFiber { get; set; }
    public double? SeamStartPositionOffsetFiber { get; set; }
    public bool? EnableAdjustSeamDistributionPositionFiber { get; set; }
    public int? SeamDistributionPositionTypeFiber { get; set; }
    public double? SeamDistributionPositionOffsetFiber { get; set; }
    /// <summary>
    /// These EWMM values have no Over companion, while the BottomMostSkin, BottomIntermediateSkin,
    /// Bridge, Overhang and ReplaceFiberPlasticSolid EWMM values each have one.
    /// </summary>
    public double BrimEWMM { get; set; }
    public double InfillPCellularEWMM { get; set; }
    public double Inset0EWMM { get; set; }
    public double SupportInterfaceEWMM { get; set; }
    public double InsetXPEWMM { get; set; }
    public double SupportEWMM { get; set; }
    public double InfillPSolidEWMM { get; set; }
    public double TopMostSkinEWMM { get; set; }
    public double TopIntermediateSkinEWMM { get; set; }
    /// <summary>
    /// The angle steps for TopIntermediateSkin and BottomSkin lack an Over, while the
    /// BottomIntermediateSkin and ReplaceFiberPlasticSolid angle steps have one.
    /// </summary>
    public double TopIntermediateSkinInfillAngleStep { get; set; }
    public double BottomSkinInfillAngleStep { get; set; }
    public double BottomSkinEWMM { get; set; }
    public double InfillPMicroEWMM { get; set; }
    /// <summary>
    /// The nozzle contact radius and its extended form are doubles starting at 0, each with Over.
    /// </summary>
    public double NozzleContactRadius { get; set; }
    public double? NozzleContactRadiusOver { get; set; }
    public double NozzleContactRadiusExtended { get; set; }
    public double? NozzleContactRadiusExtendedOver { get; set; }
    /// <summary>
    /// BottomMostSkin adds its own EWMM with Over to the six skin settings.
    /// </summary>
    public SolidInfillType BottomMostSkinInfillPattern { get; set; }
    public SolidInfillType? BottomMostSkinInfillPatternOver { get; set; }
    public double BottomMostSkinExtrusionMultP { get; set; }
    public double? BottomMostSkinExtrusionMultPOver { get; set; }
    public double BottomMostSkinEWCoeff { get; set; }
    public double? BottomMostSkinEWCoeffOver { get; set; }
    public double BottomMostSkinEWMM { get; set; }
    public double? BottomMostSkinEWMMOver { get; set; }
    public int BottomMostSkinSpeed { get; set; }
    public int? BottomMostSkinSpeedOver { get; set; }
    public double BottomMostSkinInfillAngle { get; set; }
    public double? BottomMostSkinInfillAngleOver { get; set; }
    /// <summary>
    /// Target of the BottomMostSkin aliases.
    /// </summary>
    public double BottomMostSkinInfillExtendIntoPerimeterRatio { get; set; }
    public double? BottomMostSkinInfillExtendIntoPerimeterRatioOver { get; set; }

    /// <summary>
    /// BottomIntermediateSkin is the fullest skin group, since it also carries an angle step with
    /// Over.
    /// </summary>
    public SolidInfillType BottomIntermediateSkinInfillPattern { get; set; }
    public SolidInfillType? BottomIntermediateSkinInfillPatternOver { get; set; }
    public double BottomIntermediateSkinExtrusionMultP { get; set; }
    public double? BottomIntermediateSkinExtrusionMultPOver { get; set; }
    public double BottomIntermediateSkinEWCoeff { get; set; }
    public double? BottomIntermediateSkinEWCoeffOver { get; set; }
    public double BottomIntermediateSkinEWMM { get; set; }
    public double? BottomIntermediateSkinEWMMOver { get; set; }
    public int BottomIntermediateSkinSpeed { get; set; }
    public int? BottomIntermediateSkinSpeedOver { get; set; }
    public double BottomIntermediateSkinInfillAngle { get; set; }
    public double? BottomIntermediateSkinInfillAngleOver { get; set; }
    public double BottomIntermediateSkinInfillAngleStep { get; set; }
    public double? BottomIntermediateSkinInfillAngleStepOver { get; set; }
    /// <summary>
    /// Target of the BottomIntermediateSkin aliases.
    /// </summary>
    public double BottomIntermediateSkinInfillExtendIntoPerimeterRatio { get; set; }
    public double? BottomIntermediateSkinInfillExtendIntoPerimeterRatioOver { get; set; }

    /// <summary>
    /// Bridge infill has the same settings as BottomMostSkin, including EWMM with Over.
    /// </summary>
    public SolidInfillType BridgeInfillPattern { get; set; }
    public SolidInfillType? BridgeInfillPatternOver { get; set; }
    public double BridgeExtrusionMultP { get; set; }
    public double? BridgeExtrusionMultPOver { get; set; }
    public double BridgeEWCoeff { get; set; }
    public double? BridgeEWCoeffOver { get; set; }
    public double BridgeEWMM { get; set; }
    public double? BridgeEWMMOver { get; set; }
    public int BridgeSpeed { get; set; }
    public int? BridgeSpeedOver { get; set; }
    public double BridgeInfillAngle { get; set; }
    public double? BridgeInfillAngleOver { get; set; }
    /// <summary>
    /// Target of the Bridge aliases.
    /// </summary>
    public double BridgeInfillExtendIntoPerimeterRatio { get; set; }
    public double? BridgeInfillExtendIntoPerimeterRatioOver { get; set; }

    /// <summary>
    /// The overhang group declares pattern, multiplier, width coefficient, EWMM and speed here. Its
    /// angle and extension ratio come further down.
    /// </summary>
    public SolidInfillType OverhangInfillPattern { get; set; }
    public SolidInfillType? OverhangInfillPatternOver { get; set; }
    public double OverhangExtrusionMultP { get; set; }
    public double? OverhangExtrusionMultPOver { get; set; }
    public double OverhangEWCoeff { get; set; }
    public double? OverhangEWCoeffOver { get; set; }
    public double OverhangEWMM { get; set; }
    public double? OverhangEWMMOver { get; set; }
    public int OverhangSpeed { get; set; }
    public int? OverhangSpeedOver { get; set; }
    /// <summary>
    /// Five tiered speeds, marked 10, 25, 50, 75 and 100 in their names. Each is an int with Over,
    /// and all start at 0.
    /// </summary>
    public int Percent10OverhangSpeed { get; set; }
    public int? Percent10OverhangSpeedOver { get; set; }
    public int Percent25OverhangSpeed { get; set; }
    public int? Percent25OverhangSpeedOver { get; set; }
    public int Percent50OverhangSpeed { get; set; }
    public int? Percent50OverhangSpeedOver { get; set; }
    public int Percent75OverhangSpeed { get; set; }
    public int? Percent75OverhangSpeedOver { get; set; }
    public int Percent100OverhangSpeed { get; set; }
    public int? Percent100OverhangSpeedOver { get; set; }
    /// <summary>
    /// The overhang and predicted wall curl slowdowns start false.
    /// </summary>
    public bool EnableSlowDownAtOverhang { get; set; } = false;
    public bool? EnableSlowDownAtOverhangOver { get; set; }
    public bool EnableSlowDownAtPredictedWallCurl { get; set; } = false;
    public bool? EnableSlowDownAtPredictedWallCurlOver { get; set; }
    /// <summary>
    /// Wall speed smoothing has no initializer, so it starts false and its coefficient starts at 0.
    /// </summary>
    public bool EnableWallSpeedSmoothing { get; set; }
    public bool? EnableWallSpeedSmoothingOver { get; set; }
    public double WallSpeedSmoothingCoefficient { get; set; }
    public double? WallSpeedSmoothingCoefficientOver { get; set; }

    /// <summary>
    /// Height slowdown starts off, with start height 0, start speed 1000, end height 400 and end
    /// speed 1000, so the default start and end speeds are equal.
    /// </summary>
    public bool EnableHeightSlowdown { get; set; }
    public bool? EnableHeightSlowdownOver { get; set; }
    public double SlowdownStartHeight { get; set; }
    public double? SlowdownStartHeightOver { get; set; }
    public double SlowdownStartSpeed { get; set; } = 1000;
    public double? SlowdownStartSpeedOver { get; set; }
    public double SlowdownEndHeight { get; set; } = 400;
    public double? SlowdownEndHeightOver { get; set; }
    public double SlowdownEndSpeed { get; set; } = 1000;
    public double? SlowdownEndSpeedOver { get; set; }

    /// <summary>
    /// The overhang angle and extension ratio finish the overhang group begun above.
    /// </summary>
    public double OverhangInfillAngle { get; set; }
    public double? OverhangInfillAngleOver { get; set; }
    /// <summary>
    /// Target of the Overhang aliases.
    /// </summary>
    public double OverhangInfillExtendIntoPerimeterRatio { get; set; }
    public double? OverhangInfillExtendIntoPerimeterRatioOver { get; set; }

    // E. 填充-繊維-プリセット「任意角度ソリッド」
    public SolidInfillType ReplaceFiberPlasticSolidInfillPattern { get; set; }
    /// <summary>
    /// The ReplaceFiberPlasticSolid group, starting just above, has every skin setting including
    /// EWMM and angle step, each with Over.
    /// </summary>
    public SolidInfillType? ReplaceFiberPlasticSolidInfillPatternOver { get; set; }
    public double ReplaceFiberPlasticSolidExtrusionMultP { get; set; }
    public double? ReplaceFiberPlasticSolidExtrusionMultPOver { get; set; }
    public double ReplaceFiberPlasticSolidEWCoeff { get; set; }
    public double? ReplaceFiberPlasticSolidEWCoeffOver { get; set; }
    public double ReplaceFiberPlasticSolidEWMM { get; set; }
    public double? ReplaceFiberPlasticSolidEWMMOver { get; set; }
    public int ReplaceFiberPlasticSolidSpeed { get; set; }
    public int? ReplaceFiberPlasticSolidSpeedOver { get; set; }
    public double ReplaceFiberPlasticSolidInfillAngle { get; set; }
    public double? ReplaceFiberPlasticSolidInfillAngleOver { get; set; }
    public double ReplaceFiberPlasticSolidInfillAngleStep { get; set; }
    public double? ReplaceFiberPlasticSolidInfillAngleStepOver { get; set; }
    /// <summary>
    /// Target of the ReplaceFiberPlasticSolid aliases.
    /// </summary>
    public double ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatio { get; set; }
    public double? ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatioOver { get; set; }

    /// <summary>
    /// TopUseMicroInfill starts false and has no Over companion.
    /// </summary>
    public bool TopUseMicroInfill { get; set; } = false;

    /// <summary>
    /// From here to the end, no property has an Over companion, and each starts at false or 0.
    /// </summary>
    public bool PutFiberSeamOnLongestEdgeEnd { get; set; }
    public double PlasticFLEWMM { get; set; }
    public double InfillFCellularEWMM { get; set; }
    public double InsetXFEWMM { get; set; }

    /// <summary>
    /// These fiber FL values are separate from the FL group near the top of the class, which does
    /// have Over companions.
    /// </summary>
    public double FiberFLExtrusionMultP { get; set; }
    public double FiberFLEWMM { get; set; }
    public double FiberFLThicknessMM { get; set; }
    public double FiberFLSpeedCoeff { get; set; }
}
