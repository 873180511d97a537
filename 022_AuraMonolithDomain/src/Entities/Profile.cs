/*
 * Represents a print profile scoped to a company, an optional user and an optional project, and
 * converts it to and from the shared model profile. FromAuraModel is the main entry point. It can
 * first fill or clamp zero, non-finite or null settings on the incoming model in place. It then
 * passes every setting through the large constructor and copies the properties the constructor
 * does not take through a chain of Copy helpers. ToAuraModel runs the same copies in the other
 * direction with no defaulting, and DeepCopy and Create both go through FromAuraModel. JSON reads
 * get a lighter pass through OnDeserialized, and the JsonElement overload of
 * NormalizeAfterJsonRead also defaults gap fill settings the JSON left out. The Apply helpers are
 * static, mutate the profile passed to them and share no state; those that need limits build a
 * fresh ProfileLimits on each call.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using Aura.API.Contract;
using Aura.API.Contract.Internal;
using Aura.DB;
using Aura2.Aura.Models.Enums;
using Aura2.SettingsDB.Enums;
using System.Text.Json;
using System.Text.Json.Serialization;
using Aura.Models.Limits;
using AuraModel = Aura.Models.Entities;

namespace Aura.Monolith.Domain.Entities {
  /// <summary>
  /// Derives from the shared model profile, so every model setting is inherited. Helpers typed on
  /// AuraModel.Profile accept either class, which is why the overhang, sparse infill, classic
  /// support and gap fill copy helpers serve both conversion directions. As data, this class adds
  /// the three scope ids, Key, ProfileGroupKey and ProfileMaterials. Implementing
  /// IJsonOnDeserialized makes System.Text.Json call OnDeserialized once it has finished setting
  /// the properties of a deserialized instance.
  /// </summary>
  public class Profile : Aura.Models.Entities.Profile, IScopedEntity, IJsonOnDeserialized {
    /// <summary>
    /// Written only by the public constructor or the CompanyId init accessor, and readonly, so it
    /// cannot change once initialization is over. The protected constructor leaves it as
    /// Guid.Empty.
    /// </summary>
    private readonly Guid _companyId;
    /// <summary>
    /// The only scope field without readonly, because UserId has a full setter. The user scope of a
    /// live entity can be changed after construction, including to null.
    /// </summary>
    private Guid? _userId;
    /// <summary>
    /// Readonly like _companyId, but nullable; null is what the protected constructor leaves here
    /// and what FromAuraModel passes on when the ScopedId carries no project.
    /// </summary>
    private readonly Guid? _projectId;

    /// <summary>
    /// Runs the three model-level default steps after the serializer has populated this instance.
    /// Solid skin defaults and gap fill defaults are not part of it; those need FromAuraModel or
    /// the JsonElement overload of NormalizeAfterJsonRead. Each step only replaces zero, non-finite
    /// or null values, or clamps into a fixed range. Running it again on a profile that has already
    /// been normalized therefore leaves every value as it was.
    /// </summary>
    void IJsonOnDeserialized.OnDeserialized () => ApplyProfileDefaultsIfMissing (this);

    /// <summary>
    /// Applies ApplyProfileDefaultsIfMissing to each profile in turn, mutating them in place.
    /// Because the steps are idempotent, profiles that OnDeserialized already handled come out
    /// unchanged. A null sequence throws when enumerated. A null element throws
    /// NullReferenceException as soon as the micro infill step reads its first property.
    /// </summary>
    public static void NormalizeAfterJsonRead(System.Collections.Generic.IEnumerable<Profile> profiles) {
      foreach (var profile in profiles)
        ApplyProfileDefaultsIfMissing(profile);
    }

    /// <summary>
    /// Single-profile form that also receives the raw JSON element the profile was read from. Gap
    /// fill defaults are applied only to properties the JSON did not contain. An explicit false or
    /// 0 written in the JSON therefore survives, whereas a deserialized object alone cannot tell an
    /// absent property from one that holds its type's default.
    /// </summary>
    public static void NormalizeAfterJsonRead (Profile profile, JsonElement json) {
      // Runs whatever the JSON looks like. When json is not an object, the following gap fill step
      // finds no properties and overwrites all five gap fill settings with their defaults.
      ApplyProfileDefaultsIfMissing (profile);
      // The order of these two calls does not matter. The gap fill step writes only the five
      // GapFill base properties, and ApplyProfileDefaultsIfMissing touches none of them.
      ApplyMissingGapFillDefaults(profile, json);
    }

    private static void ApplyMissingGapFillDefaults (Profile profile, JsonElement json) {
      // A fresh ProfileLimits supplies the fill values through its DefaultValue members. Only the
      // base values are written here, never the matching Over properties, which keep whatever the
      // JSON provided or their initial values.
      var limits = new ProfileLimits ();
      // GapFillEnabled's limit is a plain ValueInfo, unlike the numeric limits below. Its limit exposes
      // DefaultValue directly.
      if (! HasPropertyIgnoreCase (json, nameof (Profile.GapFillEnabled))) profile.GapFillEnabled = limits.GapFillEnabled.DefaultValue;
      // Same pattern through each numeric limit's DefaultValue. Worked case: for the JSON
      // {"gapFillSpeed": 30}, GapFillSpeed keeps the 30 that was read, while GapFillEnabled,
      // GapFillFlowRatio, GapFillWidthTransitionTolerance and GapFillMinLength receive their
      // defaults. A property present with a null value still counts as present and is not
      // defaulted.
      if (! HasPropertyIgnoreCase (json, nameof (Profile.GapFillFlowRatio))) profile.GapFillFlowRatio = limits.GapFillFlowRatio.DefaultValue;
      // Only the base property name is searched. A JSON object that carries
      // GapFillWidthTransitionToleranceOver but not GapFillWidthTransitionTolerance still gets the
      // base default written, because the Over name does not compare equal.
      if (! HasPropertyIgnoreCase (json, nameof (Profile.GapFillWidthTransitionTolerance))) profile.GapFillWidthTransitionTolerance = limits.GapFillWidthTransitionTolerance.DefaultValue;
      if (! HasPropertyIgnoreCase (json, nameof (Profile.GapFillMinLength))) profile.GapFillMinLength = limits.GapFillMinLength.DefaultValue;
      if (! HasPropertyIgnoreCase (json, nameof (Profile.GapFillSpeed))) profile.GapFillSpeed = limits.GapFillSpeed.DefaultValue;
    }

    /// <summary>
    /// Scans only the top-level properties of an object, linearly, comparing names with
    /// OrdinalIgnoreCase, so "gapfillspeed" and "GAPFILLSPEED" both match GapFillSpeed. Any
    /// non-object element gives false for every name, so all gap fill defaults are applied. That
    /// covers an array, a JSON null and a default JsonElement whose ValueKind is Undefined. Nested
    /// objects are never searched, and the value of a matching property is never inspected.
    /// </summary>
    private static bool HasPropertyIgnoreCase (JsonElement json, string propertyName) {
      // EnumerateObject throws InvalidOperationException for any ValueKind other than Object, so
      // this guard has to come before the loop.
      if (json.ValueKind != JsonValueKind.Object) return false;
      // Duplicate or differently cased names are harmless: the first case-insensitive match ends
      // the scan with true.
      foreach (var property in json.EnumerateObject())
        if (string.Equals (property.Name, propertyName, StringComparison.OrdinalIgnoreCase)) return true;
      // Also reached for an empty object, so {} leads ApplyMissingGapFillDefaults to default all
      // five gap fill properties.
      return false;
    }

    /// <summary>
    /// Not a constructor parameter, and no conversion in this class assigns it. Instances built by
    /// Create, FromAuraModel or DeepCopy hold 0 until the caller sets it.
    /// </summary>
    public int Key { get; set; }

    /// <summary>
    /// Nullable, and likewise never set by the conversions, so copies start with null even when the
    /// source profile had a value.
    /// </summary>
    public int? ProfileGroupKey { get; set; }

    /// <summary>
    /// The init accessor lets an object initializer set the scope even after the protected
    /// constructor, which leaves the field Guid.Empty. Because the property is virtual, a derived
    /// type may return something other than the field.
    /// </summary>
    public virtual Guid CompanyId { get => _companyId; init => _companyId = value; }

    /// <summary>
    /// Unlike CompanyId and ProjectId, this has an ordinary setter backed by the non-readonly
    /// field, so the user scope can change on an entity that is already in use.
    /// </summary>
    public virtual Guid? UserId { get => _userId; set => _userId = value; }

    /// <summary>
    /// Init-only. It is null unless the public constructor or an object initializer supplies a
    /// value.
    /// </summary>
    public virtual Guid? ProjectId { get => _projectId; init => _projectId = value; }

    /// <summary>
    /// Null on every instance the conversions create. DeepCopy fills it only when
    /// copyProfileMaterials is true, and ToAuraModel does not carry it to the model.
    /// </summary>
    public IEnumerable<ProfileMaterial>? ProfileMaterials { get; set; }

    /// <summary>
    /// Calls the base parameterless constructor and assigns no scope field, so CompanyId is
    /// Guid.Empty and UserId and ProjectId are null until init accessors or the UserId setter
    /// assign them. Because it is protected, code outside this class and its derived types cannot
    /// call it directly.
    /// </summary>
    protected Profile ()
      : base () { }

    /// <summary>
    /// Takes every model setting as a base value, usually followed by a nullable Over value, and
    /// forwards them by position to the base constructor. companyId, userId and projectId never
    /// reach the base; they go to the scope fields, and allowGenerateFiber is assigned after the
    /// base has run. The base receives isUniversal and isUniversalOver for two consecutive
    /// parameter pairs. Its auto brim order is tree, classic, tree Over, classic Over, while this
    /// signature takes tree, tree Over, classic, classic Over. Many adjacent parameters share a
    /// type, so a shifted argument can still compile.
    /// </summary>
    public Profile (
      Guid id, Guid companyId, Guid? userId, Guid? projectId,
      Edition edition, bool isBelmetoApproved, int version,
      string name, string nameOver, bool isUniversal, bool? isUniversalOver, bool generateBrim, bool? generateBrimOver,
      bool generateBrimInHoles, bool? generateBrimInHolesOver, double brimEWCoeff, double? brimEWCoeffOver,
      double brimExtrusionMultP, double? brimExtrusionMultPOver, int brimLoops, int? brimLoopsOver,
      double brimDistanceToPart, double? brimDistanceToPartOver, double infillFCellularEW, double? infillFCellularEWOver,
      double infillFCellularExtrusionFPercent, double? infillFCellularExtrusionFPercentOver,
      double infillFCellularSpeedCoeff, double? infillFCellularSpeedCoeffOver,
      double infillFCellularMinSegmentLength, double? infillFCellularMinSegmentLengthOver,
      double infillFCellularExtendIntoPerimeters, double? infillFCellularExtendIntoPerimetersOver,
      double infillPCellularExtrusionMultP, double? infillPCellularExtrusionMultPOver, double infillPCellularEWCoeff, double? infillPCellularEWCoeffOver,
      InfillType infillPCellularFillType, InfillType? infillPCellularFillTypeOver,
      int infillPCellularFillDensity, int? infillPCellularFillDensityOver,
      double infillPCellularFillAngle, double? infillPCellularFillAngleOver,
      double infillPCellularFillAngleStep, double? infillPCellularFillAngleStepOver,
      int infillPCellularSpeed, int? infillPCellularSpeedOver,
      int inset0PrintOrder, double inset0ExtrusionMultP, double? inset0ExtrusionMultPOver, double inset0EWCoeff, double? inset0EWCoeffOver,
      int inset0Count, int? inset0CountOver, int inset0Speed, int? inset0SpeedOver,
      double outerContourExpansion, double? outerContourExpansionOver, double holesExpansion, double? holesExpansionOver,
      double flExtrusionMultP, double? flExtrusionMultPOver, double flewCoeff, double? flewCoeffOver,
      double flThickness, double? flThicknessOver, int flSpeed, int? flSpeedOver,
      bool generateSupportTopInterface, bool? generateSupportTopInterfaceOver, bool generateSupportBottomInterface, bool? generateSupportBottomInterfaceOver,
      int supportTopInterfaceLayerCount, int? supportTopInterfaceLayerCountOver, int supportBottomInterfaceLayerCount, int? supportBottomInterfaceLayerCountOver,
      double supportInterfaceExtrusionMultrP, double? supportInterfaceExtrusionMultrPOver,
      int supportInterfaceShellLoopsCount, int? supportInterfaceShellLoopsCountOver,
      double supportInterfaceEWCoeff, double? supportInterfaceEWCoeffOver,
      int supportInterfaceFillDensity, int? supportInterfaceFillDensityOver,
      int supportInterfaceSpeed, int? supportInterfaceSpeedOver,
      TreeInterfaceSupportInfillType treeInterfaceSupportInfillType, TreeInterfaceSupportInfillType? treeInterfaceSupportInfillTypeOver,
      double macroLayerHeight, double? macroLayerHeightOver, int inset0RatioToMacro, int? inset0RatioToMacroOver,
      int insetXPRatioToMacro, int? insetXPRatioToMacroOver, int infillRatioToMacro, int? infillRatioToMacroOver,
      int supportThickRatioToMacro, int? supportThickRatioToMacroOver, bool doZHop, bool? doZHopOver,
      bool doAvoidCrossingPerimeters, bool? doAvoidCrossingPerimetersOver, double avoidCrossingInnerOffsetCoeff, double? avoidCrossingInnerOffsetCoeffOver,
      double avoidCrossingOuterOffsetCoeff, double? avoidCrossingOuterOffsetCoeffOver,
      bool doRetractOnlyWhenCrossingPerimeters, bool? doRetractOnlyWhenCrossingPerimetersOver,
      bool doRetractOnLayerChange, bool? doRetractOnLayerChangeOver,
      bool doCoastAtEnd, bool? doCoastAtEndOver,
      bool doWipeNozzle, bool? doWipeNozzleOver,
      double infillExtensionIntoPerimeters, double? infillExtensionIntoPerimetersOver,
      int minLayerTimeForSlowing, int? minLayerTimeForSlowingOver,
      double trimGapRatio, double? trimGapRatioOver, string startGCode, string startGCodeOver, string endGCode, string endGCodeOver,
      string description, string descriptionOver, bool generateOverhangInsets, bool? generateOverhangInsetsOver,
      double overhangInsetPFlowMultiplier, double? overhangInsetPFlowMultiplierOver,
      int overhangInsetPSpeed, int? overhangInsetPSpeedOver,
      bool generateOverhangInfill, bool? generateOverhangInfillOver,
      int overhangInfillTemperatureShift, int? overhangInfillTemperatureShiftOver,
      double overhangInfillPExtrusionMult, double? overhangInfillPExtrusionMultOver,
      int overhangInfillPSpeed, int? overhangInfillPSpeedOver,
      int overhangInfillPFanSpeed, int? overhangInfillPFanSpeedOver,
      bool overhangInfillPOverrideFanSpeed, bool? overhangInfillPOverrideFanSpeedOver,
      double insetXPExtrusionMultP, double? insetXPExtrusionMultPOver, double insetXpewCoeff, double? insetXpewCoeffOver,
      int insetXPCount, int? insetXPCountOver, int insetXPSpeed, int? insetXPSpeedOver,
      bool allowGenerateFiber, bool fiberDoZHopAfterCut, bool? fiberDoZHopAfterCutOver,
      FiberPrintOrder fiberPrintOrder, FiberPrintOrder? fiberPrintOrderOver,
      int fiberStartMaxSpeed, int? fiberStartMaxSpeedOver, int fiberStartMinSpeed, int? fiberStartMinSpeedOver,
      int fiberStartMinLimitSpeed, int? fiberStartMinLimitSpeedOver,
      int fiberNormalMaxSpeed, int? fiberNormalMaxSpeedOver, int fiberNormalMinSpeed, int? fiberNormalMinSpeedOver,
      int fiberNormalMinLimitSpeed, int? fiberNormalMinLimitSpeedOver,
      int fiberFinishMaxSpeed, int? fiberFinishMaxSpeedOver, int fiberFinishMinSpeed, int? fiberFinishMinSpeedOver,
      int fiberFinishMinLimitSpeed, int? fiberFinishMinLimitSpeedOver,
      bool overrideCorrectionSegmentSpeed, bool? overrideCorrectionSegmentSpeedOver, double correctionMoveSpeed, double? correctionMoveSpeedOver,
      double correctionMoveFiberFeedrate, double? correctionMoveFiberFeedrateOver, double fiberMinRadius, double? fiberMinRadiusOver,
      double fiberMaxArcSegmentLength, double? fiberMaxArcSegmentLengthOver, double fiberStartLength, double? fiberStartLengthOver,
      double fiberSlowLength, double? fiberSlowLengthOver, double fiberTensionLength, double? fiberTensionLengthOver,
      double fiberTensionFeedrate, double? fiberTensionFeedrateOver, double fiberTensionReleaseFraction, double? fiberTensionReleaseFractionOver,
      double fiberAfterCutExtrusionMultP, double? fiberAfterCutExtrusionMultPOver,
      bool generateFiberInfill, bool? generateFiberInfillOver,
      FiberInfillType infillFType, FiberInfillType? infillFTypeOver,
      int infillFRhombicFillDensity, int? infillFRhombicFillDensityOver, int infillFRhombicFirstRibAngle, int? infillFRhombicFirstRibAngleOver,
      int infillFRhombicSecondRibAngle, int? infillFRhombicSecondRibAngleOver,
      int infillFAnisogridFillDensity, int? infillFAnisogridFillDensityOver, int infillFAnisogridFillAngle, int? infillFAnisogridFillAngleOver,
      int infillFAnisogridRibsAngle, int? infillFAnisogridRibsAngleOver,
      int infillFIsogridFillDensity, int? infillFIsogridFillDensityOver, int infillFIsogridFillAngle, int? infillFIsogridFillAngleOver,
      int infillFTetragridFillDensity, int? infillFTetragridFillDensityOver, int infillFTetragridFillAngle, int? infillFTetragridFillAngleOver,
      int infillFTetragridRibsAngle, int? infillFTetragridRibsAngleOver, int infillFTetragridSideAngle, int? infillFTetragridSideAngleOver,
      string infillFSolidAngleList, string infillFSolidAngleListOver,
      AnisogridRibPlacement infillFAnisogridRibPlacement, AnisogridRibPlacement? infillFAnisogridRibPlacementOver,
      bool generateFiberPerimeters, bool? generateFiberPerimetersOver, int insetFOuterCount, int? insetFOuterCountOver,
      int insetFInnerCount, int? insetFInnerCountOver, int insetXPOuterWithFiberCount, int? insetXPOuterWithFiberCountOver,
      int insetXPInnerWithFiberCount, int? insetXPInnerWithFiberCountOver, double insetXfew, double? insetXfewOver,
      double insetXFExtrusionFPercent, double? insetXFExtrusionFPercentOver, double insetXFSpeedCoeff, double? insetXFSpeedCoeffOver,
      double minimumPerimeterLength, double? minimumPerimeterLengthOver, int insetXFCalcOrder, int? insetXFCalcOrderOver,
      bool mustGenerateFiberPerimeters, bool? mustGenerateFiberPerimetersOver, bool enableArcFitting, bool? enableArcFittingOver,
      bool isSpiralVase, bool? isSpiralVaseOver, bool generateSkirt, bool? generateSkirtOver,
      double skirtExtrusionMultP, double? skirtExtrusionMultPOver, double skirtDistance, double? skirtDistanceOver,
      int skirtLoops, int? skirtLoopsOver, double infillFSolidEW, double? infillFSolidEWOver,
      double infillFSolidExtrusionFPercent, double? infillFSolidExtrusionFPercentOver,
      double infillFSolidSpeedCoeff, double? infillFSolidSpeedCoeffOver,
      double infillFSolidMinSegmentLength, double? infillFSolidMinSegmentLengthOver,
      double infillFSolidExtendIntoPerimeters, double? infillFSolidExtendIntoPerimetersOver,
      double infillPSolidExtrusionMultP, double? infillPSolidExtrusionMultPOver, double infillPSolidEWCoeff, double? infillPSolidEWCoeffOver,
      int infillSBottomTopLayerCount, int? infillSBottomTopLayerCountOver, double infillPSolidFillAngle, double? infillPSolidFillAngleOver, double infillPSolidFillAngleStep, double? infillPSolidFillAngleStepOver,
      bool infillPSolidDoThinLayersOnTop, bool? infillPSolidDoThinLayersOnTopOver, int infillPSolidSpeed, int? infillPSolidSpeedOver,
      SolidInfillType topMostSkinInfillPattern, SolidInfillType? topMostSkinInfillPatternOver,
      double topMostSkinExtrusionMultP, double? topMostSkinExtrusionMultPOver, double topMostSkinEWCoeff, double? topMostSkinEWCoeffOver,
      int topMostSkinSpeed, int? topMostSkinSpeedOver, double topMostSkinInfillAngle, double? topMostSkinInfillAngleOver,
      double topMostSkinInfillExtendIntoPerimeterRatio, double? topMostSkinInfillExtendIntoPerimeterRatioOver,
      SolidInfillType topIntermediateSkinInfillPattern, SolidInfillType? topIntermediateSkinInfillPatternOver,
      double topIntermediateSkinExtrusionMultP, double? topIntermediateSkinExtrusionMultPOver, double topIntermediateSkinEWCoeff, double? topIntermediateSkinEWCoeffOver,
      int topIntermediateSkinSpeed, int? topIntermediateSkinSpeedOver, double topIntermediateSkinInfillAngle, double? topIntermediateSkinInfillAngleOver,
      double topIntermediateSkinInfillExtendIntoPerimeterRatio, double? topIntermediateSkinInfillExtendIntoPerimeterRatioOver,
      SolidInfillType bottomSkinInfillPattern, SolidInfillType? bottomSkinInfillPatternOver,
      double bottomSkinExtrusionMultP, double? bottomSkinExtrusionMultPOver, double bottomSkinEWCoeff, double? bottomSkinEWCoeffOver,
      int bottomSkinSpeed, int? bottomSkinSpeedOver, double bottomSkinInfillAngle, double? bottomSkinInfillAngleOver,
      double bottomSkinInfillExtendIntoPerimeterRatio, double? bottomSkinInfillExtendIntoPerimeterRatioOver,
      MicroInfillType infillPMicroFillPattern, MicroInfillType? infillPMicroFillPatternOver,
      double infillPMicroExtrusionMultP, double? infillPMicroExtrusionMultPOver,
      int infillPMicroSpeed, int? infillPMicroSpeedOver,
      double infillPMicroFillAngle, double? infillPMicroFillAngleOver,
      double infillPMicroFillAngleStep, double? infillPMicroFillAngleStepOver,
      double infillPMicroInfillExtendIntoPerimeterRatio, double? infillPMicroInfillExtendIntoPerimeterRatioOver,
      bool generateSupport, bool? generateSupportOver, double supportExtrusionMultP, double? supportExtrusionMultPOver,
      double supportEWCoeff, double? supportEWCoeffOver, SupportInfillType supportFillType, SupportInfillType? supportFillTypeOver,
      double supportFillDensity, double? supportFillDensityOver, double classicSupportBaseFillAngle, double? classicSupportBaseFillAngleOver,
      int supportShellLoopsCount, int? supportShellLoopsCountOver, int supportSpeed, int? supportSpeedOver,
      bool supportDoAirgaps, bool? supportDoAirgapsOver, int supportAirGapTop, int? supportAirGapTopOver,
      double supportAirGapBottom, double? supportAirGapBottomOver, double classicSupportXYDistance, double? classicSupportXYDistanceOver,
      double classicSupportExpansion, double? classicSupportExpansionOver, double treeSupportExpansion, double? treeSupportExpansionOver,
      double selfSupportDistanceCoeff, double? selfSupportDistanceCoeffOver,
      bool generateInternalSupport, bool? generateInternalSupportOver, bool generateWipeTower, bool? generateWipeTowerOver,
      double wipeTowerPosX, double? wipeTowerPosXOver, double wipeTowerPosY, double? wipeTowerPosYOver,
      double wipeTowerWidth, double? wipeTowerWidthOver, double wipeTowerLength, double? wipeTowerLengthOver,
      int wipeTowerLoopsCount, int? wipeTowerLoopsCountOver, int wipeTowerBrimLoopsCount, int? wipeTowerBrimLoopsCountOver,
      int InfillSTopLayerCount, int? InfillSTopLayerCountOver, int InfillSBottomLayerCount, int? InfillSBottomLayerCountOver,
      int? CurrentTreeSupportStyle, int? CurrentTreeSupportStyleOver,
      int? TreeSupportThresholdAngle, int? TreeSupportThresholdAngleOver,
      double? TreeSupportBranchDistance, double? TreeSupportBranchDistanceOver,
      double? TreeSupportBranchDiameter, double? TreeSupportBranchDiameterOver,
      double? TreeSupportBranchAngle, double? TreeSupportBranchAngleOver,
      double? TreeSupportBranchDiameterAngle, double? TreeSupportBranchDiameterAngleOver,
      double treeSupportXYDistance, double? treeSupportXYDistanceOver,
      bool treeSupportAutoBrim,
      bool? treeSupportAutoBrimOver,
      bool classicSupportAutoBrim,
      bool? classicSupportAutoBrimOver,
      double treeSupportBrimWidth,
      double classicSupportBrimWidth,
      double? treeSupportBrimWidthOver,
      double? classicSupportBrimWidthOver,
      double treeSupportTopZDistance, double? treeSupportTopZDistanceOver,
      double treeSupportBottomZDistance, double? treeSupportBottomZDistanceOver,
      bool treeSupportUseIndependentLayerHeight, bool? treeSupportUseIndependentLayerHeightOver,
      double treeSupportMinLayerHeight, double? treeSupportMinLayerHeightOver,
      double treeSupportMaxLayerHeight, double? treeSupportMaxLayerHeightOver,
      double treeSupportInterfaceFillAngle, double? treeSupportInterfaceFillAngleOver,
      double treeSupportInterfaceFillAngleStep, double? treeSupportInterfaceFillAngleStepOver,
      int treeSupportBodyInfillType, int? treeSupportBodyInfillTypeOver,
      int treeSupportHybridNormalFillType, int? treeSupportHybridNormalFillTypeOver,
      int treeSupportBodyFillDensity, int? treeSupportBodyFillDensityOver,
      double treeSupportBodyFillAngle, double? treeSupportBodyFillAngleOver,
      double treeSupportBodyFillAngleStep, double? treeSupportBodyFillAngleStepOver,
      int treeSupportWallCount, int? treeSupportWallCountOver, int treeSupportMode, int? treeSupportModeOver,
      bool treeSupportCriticalRegionsOnly, bool? treeSupportCriticalRegionsOnlyOver,
      bool treeSupportRemoveSmallOverhangs, bool? treeSupportRemoveSmallOverhangsOver,
      double organicTreeSupportBranchAngle, double? organicTreeSupportBranchAngleOver,
      double organicTreeSupportPreferredBranchAngle, double? organicTreeSupportPreferredBranchAngleOver,
      double organicTreeSupportBranchDistance, double? organicTreeSupportBranchDistanceOver,
      double organicTreeSupportBranchDiameter, double? organicTreeSupportBranchDiameterOver,
      double organicTreeSupportTipDiameter, double? organicTreeSupportTipDiameterOver,
      int organicTreeSupportTopDensity, int? organicTreeSupportTopDensityOver,
      int? WipeTowerPrintSpeed, int? WipeTowerPrintSpeedOver,
      double InfillExtendIntoPerimeterRatioPlasticSolid, double? InfillExtendIntoPerimeterRatioPlasticSolidOver,
      double InfillExtendIntoPerimeterRatioPlasticCellular, double? InfillExtendIntoPerimeterRatioPlasticCellularOver,
      double PlasticExtrusionCompensationRatio, double? PlasticExtrusionCompensationRatioOver,
      double FiberExtrusionCompensationRatio, double? FiberExtrusionCompensationRatioOver,
      bool? EnableAdjustSeamStartPositionPlastic, int? SeamStartPositionTypePlastic, double? SeamStartPositionOffsetPlastic,
      bool? EnableAdjustSeamDistributionPositionPlastic, int? SeamDistributionPositionTypePlastic, double? SeamDistributionPositionOffsetPlastic,
      bool? EnableAdjustSeamStartPositionFiber, int? SeamStartPositionTypeFiber, double? SeamStartPositionOffsetFiber,
      bool? EnableAdjustSeamDistributionPositionFiber, int? SeamDistributionPositionTypeFiber, double? SeamDistributionPositionOffsetFiber,
      string? printMode = null
    )
    : base (
      id, edition, isBelmetoApproved, version,
      name, nameOver, isUniversal, isUniversalOver, isUniversal, isUniversalOver, generateBrim, generateBrimOver, generateBrimInHoles, generateBrimInHolesOver,
      brimEWCoeff, brimEWCoeffOver, brimExtrusionMultP, brimExtrusionMultPOver, brimLoops, brimLoopsOver,
      brimDistanceToPart, brimDistanceToPartOver, infillFCellularEW, infillFCellularEWOver, infillFCellularExtrusionFPercent, infillFCellularExtrusionFPercentOver,
      infillFCellularSpeedCoeff, infillFCellularSpeedCoeffOver, infillFCellularMinSegmentLength, infillFCellularMinSegmentLengthOver,
      infillFCellularExtendIntoPerimeters, infillFCellularExtendIntoPerimetersOver,
      infillPCellularExtrusionMultP, infillPCellularExtrusionMultPOver, infillPCellularEWCoeff, infillPCellularEWCoeffOver, infillPCellularFillType, infillPCellularFillTypeOver,
      infillPCellularFillDensity, infillPCellularFillDensityOver, infillPCellularFillAngle, infillPCellularFillAngleOver, infillPCellularFillAngleStep, infillPCellularFillAngleStepOver,
      infillPCellularSpeed, infillPCellularSpeedOver,
      inset0PrintOrder, inset0ExtrusionMultP, inset0ExtrusionMultPOver, inset0EWCoeff, inset0EWCoeffOver, inset0Count, inset0CountOver, inset0Speed, inset0SpeedOver,
      outerContourExpansion, outerContourExpansionOver, holesExpansion, holesExpansionOver, flExtrusionMultP, flExtrusionMultPOver, flewCoeff, flewCoeffOver,
      flThickness, flThicknessOver, flSpeed, flSpeedOver, generateSupportTopInterface, generateSupportTopInterfaceOver, generateSupportBottomInterface, generateSupportBottomInterfaceOver,
      supportTopInterfaceLayerCount, supportTopInterfaceLayerCountOver, supportBottomInterfaceLayerCount, supportBottomInterfaceLayerCountOver,
      supportInterfaceExtrusionMultrP, supportInterfaceExtrusionMultrPOver, supportInterfaceShellLoopsCount, supportInterfaceShellLoopsCountOver,
      supportInterfaceEWCoeff, supportInterfaceEWCoeffOver, supportInterfaceFillDensity, supportInterfaceFillDensityOver, supportInterfaceSpeed, supportInterfaceSpeedOver,
      treeInterfaceSupportInfillType, treeInterfaceSupportInfillTypeOver, macroLayerHeight, macroLayerHeightOver,
      inset0RatioToMacro, inset0RatioToMacroOver, insetXPRatioToMacro, insetXPRatioToMacroOver,
      infillRatioToMacro, infillRatioToMacroOver, supportThickRatioToMacro, supportThickRatioToMacroOver,
      doZHop, doZHopOver, doAvoidCrossingPerimeters, doAvoidCrossingPerimetersOver,
      avoidCrossingInnerOffsetCoeff, avoidCrossingInnerOffsetCoeffOver, avoidCrossingOuterOffsetCoeff, avoidCrossingOuterOffsetCoeffOver,
      doRetractOnlyWhenCrossingPerimeters, doRetractOnlyWhenCrossingPerimetersOver, doRetractOnLayerChange, doRetractOnLayerChangeOver,
      doCoastAtEnd, doCoastAtEndOver, doWipeNozzle, doWipeNozzleOver, infillExtensionIntoPerimeters, infillExtensionIntoPerimetersOver,
      minLayerTimeForSlowing, minLayerTimeForSlowingOver, trimGapRatio, trimGapRatioOver,
      startGCode, startGCodeOver, endGCode, endGCodeOver, description, descriptionOver,
      generateOverhangInsets, generateOverhangInsetsOver, overhangInsetPFlowMultiplier, overhangInsetPFlowMultiplierOver, overhangInsetPSpeed, overhangInsetPSpeedOver,
      generateOverhangInfill, generateOverhangInfillOver, overhangInfillTemperatureShift, overhangInfillTemperatureShiftOver,
      overhangInfillPExtrusionMult, overhangInfillPExtrusionMultOver, overhangInfillPSpeed, overhangInfillPSpeedOver,
      overhangInfillPFanSpeed, overhangInfillPFanSpeedOver, overhangInfillPOverrideFanSpeed, overhangInfillPOverrideFanSpeedOver,
      insetXPExtrusionMultP, insetXPExtrusionMultPOver, insetXpewCoeff, insetXpewCoeffOver, insetXPCount, insetXPCountOver, insetXPSpeed, insetXPSpeedOver,
      fiberDoZHopAfterCut, fiberDoZHopAfterCutOver, fiberPrintOrder, fiberPrintOrderOver,
      fiberStartMaxSpeed, fiberStartMaxSpeedOver, fiberStartMinSpeed, fiberStartMinSpeedOver, fiberStartMinLimitSpeed, fiberStartMinLimitSpeedOver,
      fiberNormalMaxSpeed, fiberNormalMaxSpeedOver, fiberNormalMinSpeed, fiberNormalMinSpeedOver, fiberNormalMinLimitSpeed, fiberNormalMinLimitSpeedOver,
      fiberFinishMaxSpeed, fiberFinishMaxSpeedOver, fiberFinishMinSpeed, fiberFinishMinSpeedOver, fiberFinishMinLimitSpeed, fiberFinishMinLimitSpeedOver,
      overrideCorrectionSegmentSpeed, overrideCorrectionSegmentSpeedOver, correctionMoveSpeed, correctionMoveSpeedOver,
      correctionMoveFiberFeedrate, correctionMoveFiberFeedrateOver, fiberMinRadius, fiberMinRadiusOver, fiberMaxArcSegmentLength, fiberMaxArcSegmentLengthOver,
      fiberStartLength, fiberStartLengthOver, fiberSlowLength, fiberSlowLengthOver, fiberTensionLength, fiberTensionLengthOver,
      fiberTensionFeedrate, fiberTensionFeedrateOver, fiberTensionReleaseFraction, fiberTensionReleaseFractionOver, fiberAfterCutExtrusionMultP, fiberAfterCutExtrusionMultPOver,
      generateFiberInfill, generateFiberInfillOver, infillFType, infillFTypeOver,
      infillFRhombicFillDensity, infillFRhombicFillDensityOver, infillFRhombicFirstRibAngle, infillFRhombicFirstRibAngleOver,
      infillFRhombicSecondRibAngle, infillFRhombicSecondRibAngleOver,
      infillFAnisogridFillDensity, infillFAnisogridFillDensityOver, infillFAnisogridFillAngle, infillFAnisogridFillAngleOver,
      infillFAnisogridRibsAngle, infillFAnisogridRibsAngleOver,
      infillFIsogridFillDensity, infillFIsogridFillDensityOver, infillFIsogridFillAngle, infillFIsogridFillAngleOver,
      infillFTetragridFillDensity, infillFTetragridFillDensityOver, infillFTetragridFillAngle, infillFTetragridFillAngleOver,
      infillFTetragridRibsAngle, infillFTetragridRibsAngleOver, infillFTetragridSideAngle, infillFTetragridSideAngleOver,
      infillFSolidAngleList, infillFSolidAngleListOver, infillFAnisogridRibPlacement, infillFAnisogridRibPlacementOver,
      generateFiberPerimeters, generateFiberPerimetersOver, insetFOuterCount, insetFOuterCountOver, insetFInnerCount, insetFInnerCountOver,
      insetXPOuterWithFiberCount, insetXPOuterWithFiberCountOver, insetXPInnerWithFiberCount, insetXPInnerWithFiberCountOver, insetXfew, insetXfewOver,
      insetXFExtrusionFPercent, insetXFExtrusionFPercentOver, insetXFSpeedCoeff, insetXFSpeedCoeffOver, minimumPerimeterLength, minimumPerimeterLengthOver,
      insetXFCalcOrder, insetXFCalcOrderOver, mustGenerateFiberPerimeters, mustGenerateFiberPerimetersOver, enableArcFitting, enableArcFittingOver,
      isSpiralVase, isSpiralVaseOver, generateSkirt, generateSkirtOver, skirtExtrusionMultP, skirtExtrusionMultPOver, skirtDistance, skirtDistanceOver, skirtLoops, skirtLoopsOver,
      infillFSolidEW, infillFSolidEWOver, infillFSolidExtrusionFPercent, infillFSolidExtrusionFPercentOver,
      infillFSolidSpeedCoeff, infillFSolidSpeedCoeffOver, infillFSolidMinSegmentLength, infillFSolidMinSegmentLengthOver,
      infillFSolidExtendIntoPerimeters, infillFSolidExtendIntoPerimetersOver,
      infillPSolidExtrusionMultP, infillPSolidExtrusionMultPOver, infillPSolidEWCoeff, infillPSolidEWCoeffOver,
      infillSBottomTopLayerCount, infillSBottomTopLayerCountOver, infillPSolidFillAngle, infillPSolidFillAngleOver, infillPSolidFillAngleStep, infillPSolidFillAngleStepOver,
      infillPSolidDoThinLayersOnTop, infillPSolidDoThinLayersOnTopOver, infillPSolidSpeed, infillPSolidSpeedOver,
      topMostSkinInfillPattern, topMostSkinInfillPatternOver, topMostSkinExtrusionMultP, topMostSkinExtrusionMultPOver,
      topMostSkinEWCoeff, topMostSkinEWCoeffOver, topMostSkinSpeed, topMostSkinSpeedOver,
      topMostSkinInfillAngle, topMostSkinInfillAngleOver, topMostSkinInfillExtendIntoPerimeterRatio, topMostSkinInfillExtendIntoPerimeterRatioOver,
      topIntermediateSkinInfillPattern, topIntermediateSkinInfillPatternOver, topIntermediateSkinExtrusionMultP, topIntermediateSkinExtrusionMultPOver,
      topIntermediateSkinEWCoeff, topIntermediateSkinEWCoeffOver, topIntermediateSkinSpeed, topIntermediateSkinSpeedOver,
      topIntermediateSkinInfillAngle, topIntermediateSkinInfillAngleOver, topIntermediateSkinInfillExtendIntoPerimeterRatio, topIntermediateSkinInfillExtendIntoPerimeterRatioOver,
      bottomSkinInfillPattern, bottomSkinInfillPatternOver, bottomSkinExtrusionMultP, bottomSkinExtrusionMultPOver,
      bottomSkinEWCoeff, bottomSkinEWCoeffOver, bottomSkinSpeed, bottomSkinSpeedOver,
      bottomSkinInfillAngle, bottomSkinInfillAngleOver, bottomSkinInfillExtendIntoPerimeterRatio, bottomSkinInfillExtendIntoPerimeterRatioOver,
      infillPMicroFillPattern, infillPMicroFillPatternOver,
      infillPMicroExtrusionMultP, infillPMicroExtrusionMultPOver,
      infillPMicroSpeed, infillPMicroSpeedOver,
      infillPMicroFillAngle, infillPMicroFillAngleOver,
      infillPMicroFillAngleStep, infillPMicroFillAngleStepOver,
      infillPMicroInfillExtendIntoPerimeterRatio, infillPMicroInfillExtendIntoPerimeterRatioOver,
      generateSupport, generateSupportOver, supportExtrusionMultP, supportExtrusionMultPOver,
      supportEWCoeff, supportEWCoeffOver, supportFillType, supportFillTypeOver,
      supportFillDensity, supportFillDensityOver, classicSupportBaseFillAngle, classicSupportBaseFillAngleOver,
      supportShellLoopsCount, supportShellLoopsCountOver, supportSpeed, supportSpeedOver,
      supportDoAirgaps, supportDoAirgapsOver, supportAirGapTop, supportAirGapTopOver,
      supportAirGapBottom, supportAirGapBottomOver, classicSupportXYDistance, classicSupportXYDistanceOver,
      classicSupportExpansion, classicSupportExpansionOver, treeSupportExpansion, treeSupportExpansionOver,
      selfSupportDistanceCoeff, selfSupportDistanceCoeffOver,
      generateInternalSupport, generateInternalSupportOver, generateWipeTower, generateWipeTowerOver,
      wipeTowerPosX, wipeTowerPosXOver, wipeTowerPosY, wipeTowerPosYOver, wipeTowerWidth, wipeTowerWidthOver, wipeTowerLength, wipeTowerLengthOver,
      wipeTowerLoopsCount, wipeTowerLoopsCountOver, wipeTowerBrimLoopsCount, wipeTowerBrimLoopsCountOver, InfillSTopLayerCount, InfillSTopLayerCountOver,
      InfillSBottomLayerCount, InfillSBottomLayerCountOver, CurrentTreeSupportStyle, CurrentTreeSupportStyleOver,
      TreeSupportThresholdAngle, TreeSupportThresholdAngleOver, TreeSupportBranchDistance, TreeSupportBranchDistanceOver, TreeSupportBranchDiameter, TreeSupportBranchDiameterOver,
      TreeSupportBranchAngle, TreeSupportBranchAngleOver, TreeSupportBranchDiameterAngle, TreeSupportBranchDiameterAngleOver,
      treeSupportXYDistance, treeSupportXYDistanceOver, treeSupportAutoBrim, classicSupportAutoBrim, treeSupportAutoBrimOver, classicSupportAutoBrimOver,
      treeSupportBrimWidth, classicSupportBrimWidth, treeSupportBrimWidthOver, classicSupportBrimWidthOver,
      treeSupportTopZDistance, treeSupportTopZDistanceOver, treeSupportBottomZDistance, treeSupportBottomZDistanceOver,
      treeSupportUseIndependentLayerHeight, treeSupportUseIndependentLayerHeightOver, treeSupportMinLayerHeight, treeSupportMinLayerHeightOver,
      treeSupportMaxLayerHeight, treeSupportMaxLayerHeightOver, treeSupportInterfaceFillAngle, treeSupportInterfaceFillAngleOver,
      treeSupportInterfaceFillAngleStep, treeSupportInterfaceFillAngleStepOver,
      treeSupportBodyInfillType, treeSupportBodyInfillTypeOver, treeSupportHybridNormalFillType, treeSupportHybridNormalFillTypeOver,
      treeSupportBodyFillDensity, treeSupportBodyFillDensityOver, treeSupportBodyFillAngle, treeSupportBodyFillAngleOver,
      treeSupportBodyFillAngleStep, treeSupportBodyFillAngleStepOver,
      treeSupportWallCount, treeSupportWallCountOver, treeSupportMode, treeSupportModeOver,
      treeSupportCriticalRegionsOnly, treeSupportCriticalRegionsOnlyOver, treeSupportRemoveSmallOverhangs, treeSupportRemoveSmallOverhangsOver,
      organicTreeSupportBranchAngle, organicTreeSupportBranchAngleOver, organicTreeSupportPreferredBranchAngle, organicTreeSupportPreferredBranchAngleOver,
      organicTreeSupportBranchDistance, organicTreeSupportBranchDistanceOver, organicTreeSupportBranchDiameter, organicTreeSupportBranchDiameterOver,
      organicTreeSupportTipDiameter, organicTreeSupportTipDiameterOver, organicTreeSupportTopDensity, organicTreeSupportTopDensityOver,
      WipeTowerPrintSpeed, WipeTowerPrintSpeedOver, InfillExtendIntoPerimeterRatioPlasticSolid, InfillExtendIntoPerimeterRatioPlasticSolidOver,
      InfillExtendIntoPerimeterRatioPlasticCellular, InfillExtendIntoPerimeterRatioPlasticCellularOver,
      PlasticExtrusionCompensationRatio, PlasticExtrusionCompensationRatioOver,
      FiberExtrusionCompensationRatio, FiberExtrusionCompensationRatioOver,
      EnableAdjustSeamStartPositionPlastic, SeamStartPositionTypePlastic, SeamStartPositionOffsetPlastic,
      EnableAdjustSeamDistributionPositionPlastic, SeamDistributionPositionTypePlastic, SeamDistributionPositionOffsetPlastic,
      EnableAdjustSeamStartPositionFiber, SeamStartPositionTypeFiber, SeamStartPositionOffsetFiber,
      EnableAdjustSeamDistributionPositionFiber, SeamDistributionPositionTypeFiber, SeamDistributionPositionOffsetFiber,
      printMode) {
      // The three scope fields are assigned after the base constructor has completed, since the
      // base has no parameters for them; readonly fields may still be written here inside the
      // constructor body.
      _companyId = companyId;
      _userId = userId;
      _projectId = projectId;
      // allowGenerateFiber is not among the base arguments, so the property is set here. This is
      // the last write during construction, so it wins over anything the base constructor stored
      // in it.
      AllowGenerateFiber = allowGenerateFiber;
    }

    /// <summary>
    /// Builds a new entity under targetId through FromAuraModel. With applyDefaultsIfMissing true,
    /// the defaulting runs on this instance before copying, so the source profile is modified as
    /// well as the copy. A non-null isAP replaces the copied approval flag. With
    /// copyProfileMaterials true, the copy gets a list of this profile's materials.
    /// </summary>
    public Profile DeepCopy (ScopedId targetId, bool copyProfileMaterials = false, bool? isAP = null, bool applyDefaultsIfMissing = true) {
      // Scope ids come from targetId and never from this instance, so a copy can be placed under
      // another company, user or project. Key and ProfileGroupKey are not carried over; the copy
      // holds 0 and null for them.
      var copy = FromAuraModel(targetId, this, isAP, applyDefaultsIfMissing);
      // ToList materializes the enumeration into a new list, so a lazily evaluated source is
      // evaluated now, and later changes to the source collection do not show in the copy. No
      // per-item copy logic runs. A null ProfileMaterials stays null. With copyProfileMaterials
      // false the copy's list is null, because FromAuraModel never sets it.
      if (copyProfileMaterials) copy.ProfileMaterials = ProfileMaterials?.ToList();
      return copy;
    }

    /// <summary>
    /// Starts from whatever AuraModel.Profile.Create returns and always applies the defaults, so
    /// any zero skin, micro infill or compensation values in that model are filled and its widths
    /// clamped before they are copied. The temporary model is not kept.
    /// </summary>
    public static Profile Create(ScopedId targetId) =>
      FromAuraModel(targetId, AuraModel.Profile.Create(), applyDefaultsIfMissing: true);

    /// <summary>
    /// Normalization used for JSON reads, in the order plastic micro infill, extrusion
    /// compensation, then extrusion widths. The three steps write disjoint sets of properties, so
    /// their order does not change the result. Solid skin defaults and
    /// EnsurePlasticSolidSkinOversFromBase are not part of it and run only inside FromAuraModel. It
    /// is internal and typed on the model, so it also accepts a plain AuraModel.Profile.
    /// </summary>
    internal static void ApplyProfileDefaultsIfMissing(AuraModel.Profile p) {
      ApplyProfilePlasticMicroInfillDefaultsIfMissing(p);
      ApplyProfileExtrusionCompensationDefaultsIfMissing(p);
      ApplyProfileEWMMDefaultsIfMissing(p);
    }

    /// <summary>
    /// Zero marks an unset ratio and is replaced by the ProfileLimits default, so a stored ratio of
    /// exactly 0 does not survive this step. An Over that is already non-null is kept as it is,
    /// even when it holds 0.
    /// </summary>
    private static void ApplyProfileExtrusionCompensationDefaultsIfMissing(AuraModel.Profile p) {
      var limits = new ProfileLimits();
      if (p.PlasticExtrusionCompensationRatio == 0) p.PlasticExtrusionCompensationRatio = limits.PlasticExtrusionCompensationRatio.DefaultValue;
      if (p.FiberExtrusionCompensationRatio == 0) p.FiberExtrusionCompensationRatio = limits.FiberExtrusionCompensationRatio.DefaultValue;
      // Must follow the two base assignments above. Worked case: with
      // PlasticExtrusionCompensationRatio at 0 and its Over null, the base first becomes the limit
      // default, and the Over then copies that default rather than 0.
      p.PlasticExtrusionCompensationRatioOver ??= p.PlasticExtrusionCompensationRatio;
      p.FiberExtrusionCompensationRatioOver ??= p.FiberExtrusionCompensationRatio;
    }

    /// <summary>
    /// Only the extrusion multiplier, speed and fill angle are checked for zero. The fill pattern,
    /// angle step and extend-into-perimeter ratio are kept as stored, zero included. A micro fill
    /// angle of 0 degrees is replaced by the limit default, so 0 cannot be kept for that angle
    /// through this step.
    /// </summary>
    private static void ApplyProfilePlasticMicroInfillDefaultsIfMissing(AuraModel.Profile p) {
      var limits = new ProfileLimits ();
      if (p.InfillPMicroExtrusionMultP == 0) p.InfillPMicroExtrusionMultP = limits.InfillPMicroExtrusionMultP.DefaultValue;
      if (p.InfillPMicroSpeed == 0) p.InfillPMicroSpeed = limits.InfillPMicroSpeed.DefaultValue;
      if (p.InfillPMicroFillAngle == 0) p.InfillPMicroFillAngle = limits.InfillPMicroFillAngle.DefaultValue;
      // Must run after the three base defaults. With InfillPMicroSpeed at 0 and its Over null, the
      // Over ends at the default speed instead of 0.
      EnsurePlasticMicroInfillOversFromBase (p);
    }

    /// <summary>
    /// Fills each of the six micro infill Over properties from its base value only when that Over
    /// is null. A non-null Over, including one that holds 0, is left alone, so an explicit Over is
    /// never replaced.
    /// </summary>
    private static void EnsurePlasticMicroInfillOversFromBase (AuraModel.Profile p) {
      p.InfillPMicroFillPatternOver ??= p.InfillPMicroFillPattern;
      p.InfillPMicroExtrusionMultPOver ??= p.InfillPMicroExtrusionMultP;
      p.InfillPMicroSpeedOver ??= p.InfillPMicroSpeed;
      p.InfillPMicroFillAngleOver ??= p.InfillPMicroFillAngle;
      p.InfillPMicroFillAngleStepOver ??= p.InfillPMicroFillAngleStep;
      p.InfillPMicroInfillExtendIntoPerimeterRatioOver ??= p.InfillPMicroInfillExtendIntoPerimeterRatio;
    }

    /// <summary>
    /// Clamps extrusion widths and a few related values in place. EWMMOrDefault substitutes its
    /// default only for NaN or infinity; any finite value is clamped to 0.01 through 2. BrimEWMM 0
    /// therefore becomes 0.01, not 0.4, and 2.5 becomes 2. A value that has already been clamped or
    /// defaulted passes through unchanged on a second run.
    /// </summary>
    private static void ApplyProfileEWMMDefaultsIfMissing(AuraModel.Profile p) {
      // The plastic widths take 0.4 as their fallback for NaN or infinity, and the fiber widths
      // further down take 0.68.
      p.BrimEWMM = EWMMOrDefault(p.BrimEWMM, 0.4);
      p.InfillPCellularEWMM = EWMMOrDefault(p.InfillPCellularEWMM, 0.4);
      p.Inset0EWMM = EWMMOrDefault(p.Inset0EWMM, 0.4);
      // Zero is exempt: a SupportInterfaceEWMM of exactly 0 stays 0 instead of rising to 0.01.
      // Every other value goes through the normal clamp, so -1 becomes 0.01 and NaN becomes 0.4,
      // because NaN == 0 is false.
      p.SupportInterfaceEWMM = p.SupportInterfaceEWMM == 0 ? 0 : EWMMOrDefault(p.SupportInterfaceEWMM, 0.4);
      p.InsetXPEWMM = EWMMOrDefault(p.InsetXPEWMM, 0.4);
      // Same zero exemption as SupportInterfaceEWMM: 0 is kept, and any other value is clamped or
      // defaulted by EWMMOrDefault.
      p.SupportEWMM = p.SupportEWMM == 0 ? 0 : EWMMOrDefault(p.SupportEWMM, 0.4);
      p.InfillPSolidEWMM = EWMMOrDefault(p.InfillPSolidEWMM, 0.4);
      p.TopMostSkinEWMM = EWMMOrDefault(p.TopMostSkinEWMM, 0.4);
      p.TopIntermediateSkinEWMM = EWMMOrDefault(p.TopIntermediateSkinEWMM, 0.4);
      p.BottomSkinEWMM = EWMMOrDefault(p.BottomSkinEWMM, 0.4);
      // Only the base widths are normalized. BottomMostSkinEWMMOver,
      // BottomIntermediateSkinEWMMOver and BridgeEWMMOver are not touched here and are later
      // copied exactly as the model holds them.
      p.BottomMostSkinEWMM = EWMMOrDefault(p.BottomMostSkinEWMM, 0.4);
      p.BottomIntermediateSkinEWMM = EWMMOrDefault(p.BottomIntermediateSkinEWMM, 0.4);
      p.BridgeEWMM = EWMMOrDefault(p.BridgeEWMM, 0.4);
      // Micro infill has its own narrower rule through MicroInfillEWMMOrDefault: zero or
      // non-finite becomes 0.4, and the result stays within 0.1 to 0.8.
      p.InfillPMicroEWMM = MicroInfillEWMMOrDefault(p.InfillPMicroEWMM);
      // Angle steps are not widths. A non-finite step becomes 45, and finite values are clamped to
      // -360 through 360, so 0 and negative steps are kept.
      p.TopIntermediateSkinInfillAngleStep = AngleStepOrDefault(p.TopIntermediateSkinInfillAngleStep);
      p.BottomSkinInfillAngleStep = AngleStepOrDefault(p.BottomSkinInfillAngleStep);
      p.BottomIntermediateSkinInfillAngleStep = AngleStepOrDefault(p.BottomIntermediateSkinInfillAngleStep);
      // The plastic first-layer width shares the 0.4 fallback of the other plastic widths.
      p.PlasticFLEWMM = EWMMOrDefault(p.PlasticFLEWMM, 0.4);
      // The fiber cellular infill and fiber inset widths fall back to 0.68 rather than 0.4, but
      // they share the same 0.01 to 2 clamp.
      p.InfillFCellularEWMM = EWMMOrDefault(p.InfillFCellularEWMM, 0.68);
      p.InsetXFEWMM = EWMMOrDefault(p.InsetXFEWMM, 0.68);
      // The fiber first-layer multiplier, thickness and speed coefficient reuse the width helper
      // for its NaN fallback and its clamp, so each is also held between 0.01 and 2. A
      // FiberFLSpeedCoeff of 3 becomes 2, and NaN becomes 1.
      p.FiberFLExtrusionMultP = EWMMOrDefault(p.FiberFLExtrusionMultP, 1);
      p.FiberFLEWMM = EWMMOrDefault(p.FiberFLEWMM, 0.68);
      // The thickness falls back to 0.2 on NaN or infinity; a thickness of 0 becomes 0.01 through
      // the lower bound.
      p.FiberFLThicknessMM = EWMMOrDefault(p.FiberFLThicknessMM, 0.2);
      p.FiberFLSpeedCoeff = EWMMOrDefault(p.FiberFLSpeedCoeff, 1);
    }

    /// <summary>
    /// The order of the checks matters. NaN fails every comparison, so without the first test it
    /// would pass both bounds and come back unchanged. Without it, positive infinity would become 2
    /// and negative infinity 0.01 instead of defaultValue. Worked values: NaN gives defaultValue,
    /// 0.004 gives 0.01, 0.6 stays 0.6, and 7 gives 2. defaultValue itself is returned unclamped.
    /// </summary>
    private static double EWMMOrDefault(double value, double defaultValue) {
      if (double.IsNaN(value) || double.IsInfinity(value)) return defaultValue;
      // Zero, negative and very small widths all come out as 0.01. This lower bound is what makes
      // a zero width end differently from a NaN width, which gets defaultValue.
      if (value < 0.01) return 0.01;
      if (value > 2) return 2;
      return value;
    }

    /// <summary>
    /// Same pattern as the width helper, with fixed bounds. NaN or either infinity gives 45, -400
    /// gives -360, 720 gives 360, and 0 or 90 are returned as they are.
    /// </summary>
    private static double AngleStepOrDefault(double value) {
      if (double.IsNaN(value) || double.IsInfinity(value)) return 45;
      if (value < -360) return -360;
      if (value > 360) return 360;
      return value;
    }

    /// <summary>
    /// Fills the top-most, top intermediate, bottom and bottom-most plastic solid skin groups and
    /// the bridge group from ProfileLimits wherever a value is zero. It is private and is called
    /// only from FromAuraModel, so profiles read from JSON do not pass through it until they are
    /// converted. The bottom skin values get their defaults before the bottom intermediate group
    /// may be derived from them.
    /// </summary>
    private static void ApplyPlasticSolidSkinDefaultsIfMissing(AuraModel.Profile p) {
      var limits = new ProfileLimits();
      if (p.TopMostSkinExtrusionMultP == 0) p.TopMostSkinExtrusionMultP = limits.TopMostSkinExtrusionMultP.DefaultValue;
      if (p.TopMostSkinEWCoeff == 0) p.TopMostSkinEWCoeff = limits.TopMostSkinEWCoeff.DefaultValue;
      if (p.TopMostSkinSpeed == 0) p.TopMostSkinSpeed = limits.TopMostSkinSpeed.DefaultValue;
      // Infill angles fall back to a literal 45 rather than a limits default, so an explicit 0
      // degree angle is replaced. Only the top-most, top intermediate and bottom skin angles get
      // this. Bottom-most, bottom intermediate and bridge angles are left as stored.
      if (p.TopMostSkinInfillAngle == 0) p.TopMostSkinInfillAngle = 45;
      if (p.TopIntermediateSkinExtrusionMultP == 0) p.TopIntermediateSkinExtrusionMultP = limits.TopIntermediateSkinExtrusionMultP.DefaultValue;
      if (p.TopIntermediateSkinEWCoeff == 0) p.TopIntermediateSkinEWCoeff = limits.TopIntermediateSkinEWCoeff.DefaultValue;
      if (p.TopIntermediateSkinSpeed == 0) p.TopIntermediateSkinSpeed = limits.TopIntermediateSkinSpeed.DefaultValue;
      if (p.TopIntermediateSkinInfillAngle == 0) p.TopIntermediateSkinInfillAngle = 45;
      if (p.BottomSkinExtrusionMultP == 0) p.BottomSkinExtrusionMultP = limits.BottomSkinExtrusionMultP.DefaultValue;
      if (p.BottomSkinEWCoeff == 0) p.BottomSkinEWCoeff = limits.BottomSkinEWCoeff.DefaultValue;
      if (p.BottomSkinSpeed == 0) p.BottomSkinSpeed = limits.BottomSkinSpeed.DefaultValue;
      if (p.BottomSkinInfillAngle == 0) p.BottomSkinInfillAngle = 45;
      // The bottom-most group gets zero defaults only for its multiplier, width coefficient and
      // speed; its pattern, angle and ratio are not touched.
      if (p.BottomMostSkinExtrusionMultP == 0) p.BottomMostSkinExtrusionMultP = limits.BottomMostSkinExtrusionMultP.DefaultValue;
      if (p.BottomMostSkinEWCoeff == 0) p.BottomMostSkinEWCoeff = limits.BottomMostSkinEWCoeff.DefaultValue;
      if (p.BottomMostSkinSpeed == 0) p.BottomMostSkinSpeed = limits.BottomMostSkinSpeed.DefaultValue;
      // A zero bottom intermediate multiplier marks the whole group as unset, and the group is
      // cloned from the bottom skin, including patterns, Overs, width, angle, angle step and
      // ratio. The bottom skin was defaulted above, so the clone receives defaulted values. The
      // width and angle step come across raw and are clamped later by the EWMM step in
      // FromAuraModel. BottomIntermediateSkinEWMMOver and
      // BottomIntermediateSkinInfillAngleStepOver are not part of the clone.
      if (p.BottomIntermediateSkinExtrusionMultP == 0) {
        p.BottomIntermediateSkinInfillPattern = p.BottomSkinInfillPattern;
        p.BottomIntermediateSkinInfillPatternOver = p.BottomSkinInfillPatternOver;
        p.BottomIntermediateSkinExtrusionMultP = p.BottomSkinExtrusionMultP;
        p.BottomIntermediateSkinExtrusionMultPOver = p.BottomSkinExtrusionMultPOver;
        p.BottomIntermediateSkinEWCoeff = p.BottomSkinEWCoeff;
        p.BottomIntermediateSkinEWCoeffOver = p.BottomSkinEWCoeffOver;
        p.BottomIntermediateSkinEWMM = p.BottomSkinEWMM;
        p.BottomIntermediateSkinSpeed = p.BottomSkinSpeed;
        p.BottomIntermediateSkinSpeedOver = p.BottomSkinSpeedOver;
        p.BottomIntermediateSkinInfillAngle = p.BottomSkinInfillAngle;
        p.BottomIntermediateSkinInfillAngleOver = p.BottomSkinInfillAngleOver;
        p.BottomIntermediateSkinInfillAngleStep = p.BottomSkinInfillAngleStep;
        p.BottomIntermediateSkinInfillExtendIntoPerimeterRatio = p.BottomSkinInfillExtendIntoPerimeterRatio;
        p.BottomIntermediateSkinInfillExtendIntoPerimeterRatioOver = p.BottomSkinInfillExtendIntoPerimeterRatioOver;
      }
      // After a clone, this fires only if the bottom skin multiplier is still 0 after its own
      // default. The width coefficient and speed checks also cover a second case: the multiplier
      // was non-zero, so no clone happened, but only the coefficient or the speed was zero.
      if (p.BottomIntermediateSkinExtrusionMultP == 0) p.BottomIntermediateSkinExtrusionMultP = limits.BottomIntermediateSkinExtrusionMultP.DefaultValue;
      if (p.BottomIntermediateSkinEWCoeff == 0) p.BottomIntermediateSkinEWCoeff = limits.BottomIntermediateSkinEWCoeff.DefaultValue;
      if (p.BottomIntermediateSkinSpeed == 0) p.BottomIntermediateSkinSpeed = limits.BottomIntermediateSkinSpeed.DefaultValue;
      // For the bridge group, only the multiplier, width coefficient and speed receive limit
      // defaults. Its pattern, angle and ratio stay as stored.
      if (p.BridgeExtrusionMultP == 0) p.BridgeExtrusionMultP = limits.BridgeExtrusionMultP.DefaultValue;
      if (p.BridgeEWCoeff == 0) p.BridgeEWCoeff = limits.BridgeEWCoeff.DefaultValue;
      if (p.BridgeSpeed == 0) p.BridgeSpeed = limits.BridgeSpeed.DefaultValue;
      // Called on the model as the last skin step. FromAuraModel calls it again once the micro
      // infill, compensation and width steps have also run.
      p.EnsurePlasticSolidSkinOversFromBase();
    }

    /// <summary>
    /// Zero joins NaN and infinity as a trigger for 0.4, whereas EWMMOrDefault raises zero to its
    /// minimum. Worked values: 0 gives 0.4, 0.05 gives 0.1, 0.5 stays 0.5, and 1.2 gives 0.8.
    /// </summary>
    private static double MicroInfillEWMMOrDefault(double value) {
      if (double.IsNaN(value) || double.IsInfinity(value) || value == 0) return 0.4;
      if (value < 0.1) return 0.1;
      if (value > 0.8) return 0.8;
      return value;
    }

    /// <summary>
    /// Converts a model profile into a scoped entity. With applyDefaultsIfMissing true, the input
    /// model is mutated in place before any value is read, so the caller's object ends with the
    /// same defaulted values as the result. Pass false to copy raw values and leave the input
    /// unchanged. A non-null isAP replaces the model's approval flag. A null profile throws at its
    /// first property access, whichever branch runs.
    /// </summary>
    public static Profile FromAuraModel(ScopedId targetId, AuraModel.Profile profile, bool? isAP = null, bool applyDefaultsIfMissing = true) {
      if (applyDefaultsIfMissing) {
        // Solid skins go first, so the bottom intermediate clone works on bottom skin values that
        // already have their defaults. The cloned width and angle step come across raw and are
        // normalized by the width step two calls later.
        ApplyPlasticSolidSkinDefaultsIfMissing(profile);
        ApplyProfilePlasticMicroInfillDefaultsIfMissing(profile);
        ApplyProfileExtrusionCompensationDefaultsIfMissing(profile);
        // Width clamping runs after the skin step, so the cloned BottomIntermediateSkinEWMM and
        // BottomIntermediateSkinInfillAngleStep are clamped just like the widths that were set
        // directly.
        ApplyProfileEWMMDefaultsIfMissing(profile);
        // Second call, made after every base value has reached its final form. It sees clamped and
        // defaulted values rather than the ones present during the first call inside
        // ApplyPlasticSolidSkinDefaultsIfMissing.
        profile.EnsurePlasticSolidSkinOversFromBase();
      }

      // ScopedId deconstructs into id, companyId, userId and projectId in that order. The entity's
      // identity and scope come only from here; the model's own id is never read.
      var (id, companyId, userId, projectId) = targetId;
      // Arguments follow this class's constructor order, including its auto brim order of tree
      // value, tree Over, classic value, classic Over. printMode is not passed, so it is null
      // during construction and set by the initializer. AllowGenerateFiber travels as a
      // constructor argument.
      var result = new Profile (
        id, companyId, userId, projectId,
        profile.Edition, isAP ?? profile.IsBelmetoApproved,
        profile.Version, profile.Name, profile.NameOver, profile.IsUniversal, profile.IsUniversalOver, profile.GenerateBrim, profile.GenerateBrimOver,
        profile.GenerateBrimInHoles, profile.GenerateBrimInHolesOver, profile.BrimEWCoeff, profile.BrimEWCoeffOver,
        profile.BrimExtrusionMultP, profile.BrimExtrusionMultPOver, profile.BrimLoops, profile.BrimLoopsOver,
        profile.BrimDistanceToPart, profile.BrimDistanceToPartOver, profile.InfillFCellularEW, profile.InfillFCellularEWOver,
        profile.InfillFCellularExtrusionFPercent, profile.InfillFCellularExtrusionFPercentOver,
        profile.InfillFCellularSpeedCoeff, profile.InfillFCellularSpeedCoeffOver,
        profile.InfillFCellularMinSegmentLength, profile.InfillFCellularMinSegmentLengthOver,
        profile.InfillFCellularExtendIntoPerimeters, profile.InfillFCellularExtendIntoPerimetersOver,
        profile.InfillPCellularExtrusionMultP, profile.InfillPCellularExtrusionMultPOver, profile.InfillPCellularEWCoeff, profile.InfillPCellularEWCoeffOver,
        profile.InfillPCellularFillType, profile.InfillPCellularFillTypeOver, profile.InfillPCellularFillDensity, profile.InfillPCellularFillDensityOver,
        profile.InfillPCellularFillAngle, profile.InfillPCellularFillAngleOver, profile.InfillPCellularFillAngleStep, profile.InfillPCellularFillAngleStepOver,
        profile.InfillPCellularSpeed, profile.InfillPCellularSpeedOver,
        profile.Inset0PrintOrder, profile.Inset0ExtrusionMultP, profile.Inset0ExtrusionMultPOver, profile.Inset0EWCoeff, profile.Inset0EWCoeffOver,
        profile.Inset0Count, profile.Inset0CountOver, profile.Inset0Speed, profile.Inset0SpeedOver,
        profile.OuterContourExpansion, profile.OuterContourExpansionOver, profile.HolesExpansion, profile.HolesExpansionOver, profile.FLExtrusionMultP, profile.FLExtrusionMultPOver,
        profile.FLEWCoeff, profile.FLEWCoeffOver, profile.FLThickness, profile.FLThicknessOver, profile.FLSpeed, profile.FLSpeedOver,
        profile.GenerateSupportTopInterface, profile.GenerateSupportTopInterfaceOver, profile.GenerateSupportBottomInterface, profile.GenerateSupportBottomInterfaceOver,
        profile.SupportTopInterfaceLayerCount, profile.SupportTopInterfaceLayerCountOver, profile.SupportBottomInterfaceLayerCount, profile.SupportBottomInterfaceLayerCountOver,
        profile.SupportInterfaceExtrusionMultrP, profile.SupportInterfaceExtrusionMultrPOver, profile.SupportInterfaceShellLoopsCount, profile.SupportInterfaceShellLoopsCountOver,
        profile.SupportInterfaceEWCoeff, profile.SupportInterfaceEWCoeffOver, profile.SupportInterfaceFillDensity, profile.SupportInterfaceFillDensityOver,
        profile.SupportInterfaceSpeed, profile.SupportInterfaceSpeedOver,
        profile.TreeInterfaceSupportInfillType, profile.TreeInterfaceSupportInfillTypeOver,
        profile.MacroLayerHeight, profile.MacroLayerHeightOver, profile.Inset0RatioToMacro, profile.Inset0RatioToMacroOver,
        profile.InsetXPRatioToMacro, profile.InsetXPRatioToMacroOver, profile.InfillRatioToMacro, profile.InfillRatioToMacroOver,
        profile.SupportThickRatioToMacro, profile.SupportThickRatioToMacroOver, profile.DoZHop, profile.DoZHopOver,
        profile.DoAvoidCrossingPerimeters, profile.DoAvoidCrossingPerimetersOver, profile.AvoidCrossingInnerOffsetCoeff, profile.AvoidCrossingInnerOffsetCoeffOver,
        profile.AvoidCrossingOuterOffsetCoeff, profile.AvoidCrossingOuterOffsetCoeffOver,
        profile.DoRetractOnlyWhenCrossingPerimeters, profile.DoRetractOnlyWhenCrossingPerimetersOver, profile.DoRetractOnLayerChange, profile.DoRetractOnLayerChangeOver,
        profile.DoCoastAtEnd, profile.DoCoastAtEndOver, profile.DoWipeNozzle, profile.DoWipeNozzleOver,
        profile.InfillExtensionIntoPerimeters, profile.InfillExtensionIntoPerimetersOver, profile.MinLayerTimeForSlowing, profile.MinLayerTimeForSlowingOver,
        profile.TrimGapRatio, profile.TrimGapRatioOver, profile.StartGCode, profile.StartGCodeOver, profile.EndGCode, profile.EndGCodeOver,
        profile.Description, profile.DescriptionOver, profile.GenerateOverhangInsets, profile.GenerateOverhangInsetsOver,
        profile.OverhangInsetPFlowMultiplier, profile.OverhangInsetPFlowMultiplierOver, profile.OverhangInsetPSpeed, profile.OverhangInsetPSpeedOver,
        profile.GenerateOverhangInfill, profile.GenerateOverhangInfillOver, profile.OverhangInfillTemperatureShift, profile.OverhangInfillTemperatureShiftOver,
        profile.OverhangInfillPExtrusionMult, profile.OverhangInfillPExtrusionMultOver, profile.OverhangInfillPSpeed, profile.OverhangInfillPSpeedOver,
        profile.OverhangInfillPFanSpeed, profile.OverhangInfillPFanSpeedOver, profile.OverhangInfillPOverrideFanSpeed, profile.OverhangInfillPOverrideFanSpeedOver,
        profile.InsetXPExtrusionMultP, profile.InsetXPExtrusionMultPOver, profile.InsetXPEWCoeff, profile.InsetXPEWCoeffOver, profile.InsetXPCount, profile.InsetXPCountOver,
        profile.InsetXPSpeed, profile.InsetXPSpeedOver,
        profile.AllowGenerateFiber,
        profile.FiberDoZHopAfterCut, profile.FiberDoZHopAfterCutOver, profile.FiberPrintOrder, profile.FiberPrintOrderOver,
        profile.FiberStartMaxSpeed, profile.FiberStartMaxSpeedOver, profile.FiberStartMinSpeed, profile.FiberStartMinSpeedOver, profile.FiberStartMinLimitSpeed, profile.FiberStartMinLimitSpeedOver,
        profile.FiberNormalMaxSpeed, profile.FiberNormalMaxSpeedOver, profile.FiberNormalMinSpeed, profile.FiberNormalMinSpeedOver, profile.FiberNormalMinLimitSpeed, profile.FiberNormalMinLimitSpeedOver,
        profile.FiberFinishMaxSpeed, profile.FiberFinishMaxSpeedOver, profile.FiberFinishMinSpeed, profile.FiberFinishMinSpeedOver, profile.FiberFinishMinLimitSpeed, profile.FiberFinishMinLimitSpeedOver,
        profile.OverrideCorrectionSegmentSpeed, profile.OverrideCorrectionSegmentSpeedOver, profile.CorrectionMoveSpeed, profile.CorrectionMoveSpeedOver,
        profile.CorrectionMoveFiberFeedrate, profile.CorrectionMoveFiberFeedrateOver, profile.FiberMinRadius, profile.FiberMinRadiusOver, profile.FiberMaxArcSegmentLength, profile.FiberMaxArcSegmentLengthOver,
        profile.FiberStartLength, profile.FiberStartLengthOver, profile.FiberSlowLength, profile.FiberSlowLengthOver, profile.FiberTensionLength, profile.FiberTensionLengthOver,
        profile.FiberTensionFeedrate, profile.FiberTensionFeedrateOver, profile.FiberTensionReleaseFraction, profile.FiberTensionReleaseFractionOver, profile.FiberAfterCutExtrusionMultP, profile.FiberAfterCutExtrusionMultPOver,
        profile.GenerateFiberInfill, profile.GenerateFiberInfillOver, profile.InfillFType, profile.InfillFTypeOver,
        profile.InfillFRhombicFillDensity, profile.InfillFRhombicFillDensityOver, profile.InfillFRhombicFirstRibAngle, profile.InfillFRhombicFirstRibAngleOver,
        profile.InfillFRhombicSecondRibAngle, profile.InfillFRhombicSecondRibAngleOver,
        profile.InfillFAnisogridFillDensity, profile.InfillFAnisogridFillDensityOver, profile.InfillFAnisogridFillAngle, profile.InfillFAnisogridFillAngleOver,
        profile.InfillFAnisogridRibsAngle, profile.InfillFAnisogridRibsAngleOver,
        profile.InfillFIsogridFillDensity, profile.InfillFIsogridFillDensityOver, profile.InfillFIsogridFillAngle, profile.InfillFIsogridFillAngleOver,
        profile.InfillFTetragridFillDensity, profile.InfillFTetragridFillDensityOver, profile.InfillFTetragridFillAngle, profile.InfillFTetragridFillAngleOver,
        profile.InfillFTetragridRibsAngle, profile.InfillFTetragridRibsAngleOver, profile.InfillFTetragridSideAngle, profile.InfillFTetragridSideAngleOver,
        profile.InfillFSolidAngleList, profile.InfillFSolidAngleListOver, profile.InfillFAnisogridRibPlacement, profile.InfillFAnisogridRibPlacementOver,
        profile.GenerateFiberPerimeters, profile.GenerateFiberPerimetersOver, profile.InsetFOuterCount, profile.InsetFOuterCountOver, profile.InsetFInnerCount, profile.InsetFInnerCountOver,
        profile.InsetXPOuterWithFiberCount, profile.InsetXPOuterWithFiberCountOver, profile.InsetXPInnerWithFiberCount, profile.InsetXPInnerWithFiberCountOver, profile.InsetXFEW, profile.InsetXFEWOver,
        profile.InsetXFExtrusionFPercent, profile.InsetXFExtrusionFPercentOver, profile.InsetXFSpeedCoeff, profile.InsetXFSpeedCoeffOver, profile.MinimumPerimeterLength, profile.MinimumPerimeterLengthOver,
        profile.InsetXFCalcOrder, profile.InsetXFCalcOrderOver, profile.MustGenerateFiberPerimeters, profile.MustGenerateFiberPerimetersOver, profile.EnableArcFitting, profile.EnableArcFittingOver,
        profile.IsSpiralVase, profile.IsSpiralVaseOver, profile.GenerateSkirt, profile.GenerateSkirtOver, profile.SkirtExtrusionMultP, profile.SkirtExtrusionMultPOver, profile.SkirtDistance, profile.SkirtDistanceOver, profile.SkirtLoops, profile.SkirtLoopsOver,
        profile.InfillFSolidEW, profile.InfillFSolidEWOver, profile.InfillFSolidExtrusionFPercent, profile.InfillFSolidExtrusionFPercentOver,
        profile.InfillFSolidSpeedCoeff, profile.InfillFSolidSpeedCoeffOver, profile.InfillFSolidMinSegmentLength, profile.InfillFSolidMinSegmentLengthOver,
        profile.InfillFSolidExtendIntoPerimeters, profile.InfillFSolidExtendIntoPerimetersOver,
        profile.InfillPSolidExtrusionMultP, profile.InfillPSolidExtrusionMultPOver, profile.InfillPSolidEWCoeff, profile.InfillPSolidEWCoeffOver,
        profile.InfillSBottomTopLayerCount, profile.InfillSBottomTopLayerCountOver, profile.InfillPSolidFillAngle, profile.InfillPSolidFillAngleOver,
        profile.InfillPSolidFillAngleStep, profile.InfillPSolidFillAngleStepOver,
        profile.InfillPSolidDoThinLayersOnTop, profile.InfillPSolidDoThinLayersOnTopOver, profile.InfillPSolidSpeed, profile.InfillPSolidSpeedOver,
        profile.TopMostSkinInfillPattern, profile.TopMostSkinInfillPatternOver, profile.TopMostSkinExtrusionMultP, profile.TopMostSkinExtrusionMultPOver,
        profile.TopMostSkinEWCoeff, profile.TopMostSkinEWCoeffOver, profile.TopMostSkinSpeed, profile.TopMostSkinSpeedOver,
        profile.TopMostSkinInfillAngle, profile.TopMostSkinInfillAngleOver, profile.TopMostSkinInfillExtendIntoPerimeterRatio, profile.TopMostSkinInfillExtendIntoPerimeterRatioOver,
        profile.TopIntermediateSkinInfillPattern, profile.TopIntermediateSkinInfillPatternOver, profile.TopIntermediateSkinExtrusionMultP, profile.TopIntermediateSkinExtrusionMultPOver,
        profile.TopIntermediateSkinEWCoeff, profile.TopIntermediateSkinEWCoeffOver, profile.TopIntermediateSkinSpeed, profile.TopIntermediateSkinSpeedOver,
        profile.TopIntermediateSkinInfillAngle, profile.TopIntermediateSkinInfillAngleOver, profile.TopIntermediateSkinInfillExtendIntoPerimeterRatio, profile.TopIntermediateSkinInfillExtendIntoPerimeterRatioOver,
        profile.BottomSkinInfillPattern, profile.BottomSkinInfillPatternOver, profile.BottomSkinExtrusionMultP, profile.BottomSkinExtrusionMultPOver,
        profile.BottomSkinEWCoeff, profile.BottomSkinEWCoeffOver, profile.BottomSkinSpeed, profile.BottomSkinSpeedOver,
        profile.BottomSkinInfillAngle, profile.BottomSkinInfillAngleOver, profile.BottomSkinInfillExtendIntoPerimeterRatio, profile.BottomSkinInfillExtendIntoPerimeterRatioOver,
        profile.InfillPMicroFillPattern, profile.InfillPMicroFillPatternOver, profile.InfillPMicroExtrusionMultP, profile.InfillPMicroExtrusionMultPOver,
        profile.InfillPMicroSpeed, profile.InfillPMicroSpeedOver, profile.InfillPMicroFillAngle, profile.InfillPMicroFillAngleOver,
        profile.InfillPMicroFillAngleStep, profile.InfillPMicroFillAngleStepOver, profile.InfillPMicroInfillExtendIntoPerimeterRatio, profile.InfillPMicroInfillExtendIntoPerimeterRatioOver,
        profile.GenerateSupport, profile.GenerateSupportOver, profile.SupportExtrusionMultP, profile.SupportExtrusionMultPOver,
        profile.SupportEWCoeff, profile.SupportEWCoeffOver, profile.SupportFillType, profile.SupportFillTypeOver,
        profile.SupportFillDensity, profile.SupportFillDensityOver, profile.ClassicSupportBaseFillAngle, profile.ClassicSupportBaseFillAngleOver,
        profile.SupportShellLoopsCount, profile.SupportShellLoopsCountOver, profile.SupportSpeed, profile.SupportSpeedOver,
        profile.SupportDoAirgaps, profile.SupportDoAirgapsOver, profile.SupportAirGapTop, profile.SupportAirGapTopOver,
        profile.SupportAirGapBottom, profile.SupportAirGapBottomOver, profile.ClassicSupportXYDistance, profile.ClassicSupportXYDistanceOver,
        profile.ClassicSupportExpansion, profile.ClassicSupportExpansionOver, profile.TreeSupportExpansion, profile.TreeSupportExpansionOver,
        profile.SelfSupportDistanceCoeff, profile.SelfSupportDistanceCoeffOver,
        profile.GenerateInternalSupport, profile.GenerateInternalSupportOver, profile.GenerateWipeTower, profile.GenerateWipeTowerOver,
        profile.WipeTowerPosX, profile.WipeTowerPosXOver, profile.WipeTowerPosY, profile.WipeTowerPosYOver, profile.WipeTowerWidth, profile.WipeTowerWidthOver,
        profile.WipeTowerLength, profile.WipeTowerLengthOver, profile.WipeTowerLoopsCount, profile.WipeTowerLoopsCountOver, profile.WipeTowerBrimLoopsCount, profile.WipeTowerBrimLoopsCountOver,
        profile.InfillSTopLayerCount, profile.InfillSTopLayerCountOver, profile.InfillSBottomLayerCount, profile.InfillSBottomLayerCountOver,
        profile.CurrentTreeSupportStyle, profile.CurrentTreeSupportStyleOver,
        profile.TreeSupportThresholdAngle, profile.TreeSupportThresholdAngleOver,
        profile.TreeSupportBranchDistance, profile.TreeSupportBranchDistanceOver,
        profile.TreeSupportBranchDiameter, profile.TreeSupportBranchDiameterOver,
        profile.TreeSupportBranchAngle, profile.TreeSupportBranchAngleOver,
        profile.TreeSupportBranchDiameterAngle, profile.TreeSupportBranchDiameterAngleOver,
        profile.TreeSupportXYDistance, profile.TreeSupportXYDistanceOver,
        profile.TreeSupportAutoBrim, profile.TreeSupportAutoBrimOver,
        profile.ClassicSupportAutoBrim, profile.ClassicSupportAutoBrimOver,
        profile.TreeSupportBrimWidth, profile.ClassicSupportBrimWidth,
        profile.TreeSupportBrimWidthOver, profile.ClassicSupportBrimWidthOver,
        profile.TreeSupportTopZDistance, profile.TreeSupportTopZDistanceOver, profile.TreeSupportBottomZDistance, profile.TreeSupportBottomZDistanceOver,
        profile.TreeSupportUseIndependentLayerHeight, profile.TreeSupportUseIndependentLayerHeightOver, profile.TreeSupportMinLayerHeight, profile.TreeSupportMinLayerHeightOver,
        profile.TreeSupportMaxLayerHeight, profile.TreeSupportMaxLayerHeightOver, profile.TreeSupportInterfaceFillAngle, profile.TreeSupportInterfaceFillAngleOver,
        profile.TreeSupportInterfaceFillAngleStep, profile.TreeSupportInterfaceFillAngleStepOver,
        profile.TreeSupportBodyInfillType, profile.TreeSupportBodyInfillTypeOver, profile.TreeSupportHybridNormalFillType, profile.TreeSupportHybridNormalFillTypeOver,
        profile.TreeSupportBodyFillDensity, profile.TreeSupportBodyFillDensityOver, profile.TreeSupportBodyFillAngle, profile.TreeSupportBodyFillAngleOver,
        profile.TreeSupportBodyFillAngleStep, profile.TreeSupportBodyFillAngleStepOver,
        profile.TreeSupportWallCount, profile.TreeSupportWallCountOver, profile.TreeSupportMode, profile.TreeSupportModeOver,
        profile.TreeSupportCriticalRegionsOnly, profile.TreeSupportCriticalRegionsOnlyOver, profile.TreeSupportRemoveSmallOverhangs, profile.TreeSupportRemoveSmallOverhangsOver,
        profile.OrganicTreeSupportBranchAngle, profile.OrganicTreeSupportBranchAngleOver, profile.OrganicTreeSupportPreferredBranchAngle, profile.OrganicTreeSupportPreferredBranchAngleOver,
        profile.OrganicTreeSupportBranchDistance, profile.OrganicTreeSupportBranchDistanceOver, profile.OrganicTreeSupportBranchDiameter, profile.OrganicTreeSupportBranchDiameterOver,
        profile.OrganicTreeSupportTipDiameter, profile.OrganicTreeSupportTipDiameterOver, profile.OrganicTreeSupportTopDensity, profile.OrganicTreeSupportTopDensityOver,
        profile.WipeTowerPrintSpeed, profile.WipeTowerPrintSpeedOver,
        profile.InfillExtendIntoPerimeterRatioPlasticSolid, profile.InfillExtendIntoPerimeterRatioPlasticSolidOver, profile.InfillExtendIntoPerimeterRatioPlasticCellular, profile.InfillExtendIntoPerimeterRatioPlasticCellularOver,
        profile.PlasticExtrusionCompensationRatio, profile.PlasticExtrusionCompensationRatioOver,
        profile.FiberExtrusionCompensationRatio, profile.FiberExtrusionCompensationRatioOver,
        profile.EnableAdjustSeamStartPositionPlastic, profile.SeamStartPositionTypePlastic, profile.SeamStartPositionOffsetPlastic,
        profile.EnableAdjustSeamDistributionPositionPlastic, profile.SeamDistributionPositionTypePlastic, profile.SeamDistributionPositionOffsetPlastic,
        profile.EnableAdjustSeamStartPositionFiber, profile.SeamStartPositionTypeFiber, profile.SeamStartPositionOffsetFiber,
        profile.EnableAdjustSeamDistributionPositionFiber, profile.SeamDistributionPositionTypeFiber, profile.SeamDistributionPositionOffsetFiber) {
        // The initializer runs after the constructor body. ProfileGroupId, PrintMode and a freshly
        // built fan speed array therefore overwrite whatever the constructor left in those
        // properties.
        ProfileGroupId = profile.ProfileGroupId,
        PrintMode = profile.PrintMode,
        LayersAndFanSpeedsArray = CopyLayersAndFanSpeedsArray(profile.LayersAndFanSpeedsArray)
      };
      // Copies the settings the constructor has no parameters for; without this call those
      // properties would keep their initial values on the result. It runs last because it writes
      // through the properties of the finished object.
      CopyProfileEWMMFields(result, profile);
      return result;
    }

    /// <summary>
    /// Builds a new array of new elements, so the result shares no LayersAndFanSpeedsModel instance
    /// with the source. Null and empty both give the shared Array.Empty instance, so callers always
    /// receive a non-null array. Only LayerIndex, AuxiliaryFanPowerPercentage and
    /// ExhaustFanPowerPercentage are copied. A source of two entries yields a two-element array
    /// whose entries hold the same three values but are distinct objects.
    /// </summary>
    private static AuraModel.LayersAndFanSpeedsModel[] CopyLayersAndFanSpeedsArray(AuraModel.LayersAndFanSpeedsModel[]? source) {
      if (source == null || source.Length == 0) 
        return System.Array.Empty<AuraModel.LayersAndFanSpeedsModel>();
      // The collection expression spreads the projected sequence into an array in source order,
      // with one element per source entry.
      return [.. source.Select(a => new AuraModel.LayersAndFanSpeedsModel {
        LayerIndex = a.LayerIndex,
        AuxiliaryFanPowerPercentage = a.AuxiliaryFanPowerPercentage,
        ExhaustFanPowerPercentage = a.ExhaustFanPowerPercentage
      })];
    }

    /// <summary>
    /// Model-to-entity copy of the properties outside the constructor. It calls
    /// CopySparseInfillFields and CopyClassicSupportFields, and finally
    /// CopyAdditionalPlasticSolidSkinFields, which in turn calls the overhang and gap fill helpers.
    /// The bottom-most, bottom intermediate and bridge widths are copied here, while the rest of
    /// those groups goes through CopyAdditionalPlasticSolidSkinFields.
    /// CopyProfileAdditionalFieldsToAuraModel writes the same set in the other direction, so a
    /// property added to one path must also go into the other for a round trip to keep it.
    /// </summary>
    private static void CopyProfileEWMMFields(Profile target, AuraModel.Profile source) {
      CopySparseInfillFields(target, source);
      target.BrimEWMM = source.BrimEWMM;
      target.InfillPCellularEWMM = source.InfillPCellularEWMM;
      target.Inset0EWMM = source.Inset0EWMM;
      // When FromAuraModel defaulted the model first, a zero support interface width arriving here
      // is a real zero that was kept by the exemption in ApplyProfileEWMMDefaultsIfMissing.
      target.SupportInterfaceEWMM = source.SupportInterfaceEWMM;
      target.InsetXPEWMM = source.InsetXPEWMM;
      target.SupportEWMM = source.SupportEWMM;
      CopyClassicSupportFields(target, source);
      target.InfillPSolidEWMM = source.InfillPSolidEWMM;
      target.TopMostSkinEWMM = source.TopMostSkinEWMM;
      target.TopIntermediateSkinEWMM = source.TopIntermediateSkinEWMM;
      target.BottomSkinEWMM = source.BottomSkinEWMM;
      target.BottomMostSkinEWMM = source.BottomMostSkinEWMM;
      // These Overs are copied as the model holds them; ApplyProfileEWMMDefaultsIfMissing clamps
      // only the matching base widths.
      target.BottomMostSkinEWMMOver = source.BottomMostSkinEWMMOver;
      target.BottomIntermediateSkinEWMM = source.BottomIntermediateSkinEWMM;
      target.BottomIntermediateSkinEWMMOver = source.BottomIntermediateSkinEWMMOver;
      target.BridgeEWMM = source.BridgeEWMM;
      target.BridgeEWMMOver = source.BridgeEWMMOver;
      target.InfillPMicroEWMM = source.InfillPMicroEWMM;
      target.PlasticFLEWMM = source.PlasticFLEWMM;
      target.InfillFCellularEWMM = source.InfillFCellularEWMM;
      target.InsetXFEWMM = source.InsetXFEWMM;
      target.FiberFLExtrusionMultP = source.FiberFLExtrusionMultP;
      target.FiberFLEWMM = source.FiberFLEWMM;
      target.FiberFLThicknessMM = source.FiberFLThicknessMM;
      target.FiberFLSpeedCoeff = source.FiberFLSpeedCoeff;
      target.TopIntermediateSkinInfillAngleStep = source.TopIntermediateSkinInfillAngleStep;
      target.BottomSkinInfillAngleStep = source.BottomSkinInfillAngleStep;
      // ProfileEnable sits among the width copies but is a separate setting and is copied without
      // an Over.
      target.ProfileEnable = source.ProfileEnable;
      // The bottom intermediate angle step and its Over are copied here, not in
      // CopyAdditionalPlasticSolidSkinFields, which handles the group's other values.
      target.BottomIntermediateSkinInfillAngleStep = source.BottomIntermediateSkinInfillAngleStep;
      target.BottomIntermediateSkinInfillAngleStepOver = source.BottomIntermediateSkinInfillAngleStepOver;
      CopyAdditionalPlasticSolidSkinFields(target, source);
    }

    /// <summary>
    /// Continues the model-to-entity copy with nozzle contact radius, bottom-most skin, bottom
    /// intermediate skin and bridge settings, each base value paired with its Over. It then hands
    /// the overhang, replace-fiber and gap fill settings to the shared helpers.
    /// </summary>
    private static void CopyAdditionalPlasticSolidSkinFields(Profile target, AuraModel.Profile source) {
      // The nozzle contact radius values receive no defaulting in this class and are copied
      // exactly as stored.
      target.NozzleContactRadius = source.NozzleContactRadius;
      target.NozzleContactRadiusOver = source.NozzleContactRadiusOver;
      target.NozzleContactRadiusExtended = source.NozzleContactRadiusExtended;
      target.NozzleContactRadiusExtendedOver = source.NozzleContactRadiusExtendedOver;
      target.BottomMostSkinInfillPattern = source.BottomMostSkinInfillPattern;
      target.BottomMostSkinInfillPatternOver = source.BottomMostSkinInfillPatternOver;
      target.BottomMostSkinExtrusionMultP = source.BottomMostSkinExtrusionMultP;
      target.BottomMostSkinExtrusionMultPOver = source.BottomMostSkinExtrusionMultPOver;
      target.BottomMostSkinEWCoeff = source.BottomMostSkinEWCoeff;
      target.BottomMostSkinEWCoeffOver = source.BottomMostSkinEWCoeffOver;
      target.BottomMostSkinSpeed = source.BottomMostSkinSpeed;
      target.BottomMostSkinSpeedOver = source.BottomMostSkinSpeedOver;
      target.BottomMostSkinInfillAngle = source.BottomMostSkinInfillAngle;
      target.BottomMostSkinInfillAngleOver = source.BottomMostSkinInfillAngleOver;
      target.BottomMostSkinInfillExtendIntoPerimeterRatio = source.BottomMostSkinInfillExtendIntoPerimeterRatio;
      target.BottomMostSkinInfillExtendIntoPerimeterRatioOver = source.BottomMostSkinInfillExtendIntoPerimeterRatioOver;
      // When FromAuraModel ran with defaults, the bottom intermediate values read here may be the
      // clone of the bottom skin made in ApplyPlasticSolidSkinDefaultsIfMissing.
      target.BottomIntermediateSkinInfillPattern = source.BottomIntermediateSkinInfillPattern;
      target.BottomIntermediateSkinInfillPatternOver = source.BottomIntermediateSkinInfillPatternOver;
      target.BottomIntermediateSkinExtrusionMultP = source.BottomIntermediateSkinExtrusionMultP;
      target.BottomIntermediateSkinExtrusionMultPOver = source.BottomIntermediateSkinExtrusionMultPOver;
      target.BottomIntermediateSkinEWCoeff = source.BottomIntermediateSkinEWCoeff;
      target.BottomIntermediateSkinEWCoeffOver = source.BottomIntermediateSkinEWCoeffOver;
      target.BottomIntermediateSkinSpeed = source.BottomIntermediateSkinSpeed;
      target.BottomIntermediateSkinSpeedOver = source.BottomIntermediateSkinSpeedOver;
      target.BottomIntermediateSkinInfillAngle = source.BottomIntermediateSkinInfillAngle;
      target.BottomIntermediateSkinInfillAngleOver = source.BottomIntermediateSkinInfillAngleOver;
      target.BottomIntermediateSkinInfillExtendIntoPerimeterRatio = source.BottomIntermediateSkinInfillExtendIntoPerimeterRatio;
      target.BottomIntermediateSkinInfillExtendIntoPerimeterRatioOver = source.BottomIntermediateSkinInfillExtendIntoPerimeterRatioOver;
      // The bridge pattern, angle and ratio are copied exactly as stored; only the bridge
      // multiplier, width coefficient and speed may have received zero defaults earlier.
      target.BridgeInfillPattern = source.BridgeInfillPattern;
      target.BridgeInfillPatternOver = source.BridgeInfillPatternOver;
      target.BridgeExtrusionMultP = source.BridgeExtrusionMultP;
      target.BridgeExtrusionMultPOver = source.BridgeExtrusionMultPOver;
      target.BridgeEWCoeff = source.BridgeEWCoeff;
      target.BridgeEWCoeffOver = source.BridgeEWCoeffOver;
      target.BridgeSpeed = source.BridgeSpeed;
      target.BridgeSpeedOver = source.BridgeSpeedOver;
      target.BridgeInfillAngle = source.BridgeInfillAngle;
      target.BridgeInfillAngleOver = source.BridgeInfillAngleOver;
      target.BridgeInfillExtendIntoPerimeterRatio = source.BridgeInfillExtendIntoPerimeterRatio;
      target.BridgeInfillExtendIntoPerimeterRatioOver = source.BridgeInfillExtendIntoPerimeterRatioOver;
      // Both parameters of the helper are model types. Profile derives from AuraModel.Profile, so
      // this entity is passed as the target without conversion.
      CopyOverhangAndReplaceFiberFields(target, source);
      // CopyGapFillFields takes the source first, the reverse of every other copy helper here.
      // Swapping the two arguments would still compile, and the entity's current values would be
      // copied back onto the model.
      CopyGapFillFields(source, target);
    }

    /// <summary>
    /// Typed on the model for both parameters, so FromAuraModel and ToAuraModel share it. It copies
    /// overhang infill, overhang speed tiers, slowdown, wipe and replace-fiber plastic solid
    /// settings with their Overs, and copies TopUseMicroInfill and PutFiberSeamOnLongestEdgeEnd
    /// without Overs. Nothing is defaulted or clamped on the way.
    /// </summary>
    private static void CopyOverhangAndReplaceFiberFields(AuraModel.Profile target, AuraModel.Profile source) {
      target.OverhangInfillPattern = source.OverhangInfillPattern;
      target.OverhangInfillPatternOver = source.OverhangInfillPatternOver;
      target.OverhangExtrusionMultP = source.OverhangExtrusionMultP;
      target.OverhangExtrusionMultPOver = source.OverhangExtrusionMultPOver;
      target.OverhangEWCoeff = source.OverhangEWCoeff;
      target.OverhangEWCoeffOver = source.OverhangEWCoeffOver;
      target.OverhangEWMM = source.OverhangEWMM;
      target.OverhangEWMMOver = source.OverhangEWMMOver;
      target.OverhangSpeed = source.OverhangSpeed;
      target.OverhangSpeedOver = source.OverhangSpeedOver;
      // The five percentage speed pairs are copied one by one; none is derived from OverhangSpeed
      // here, so each tier keeps its own stored value.
      target.Percent10OverhangSpeed = source.Percent10OverhangSpeed;
      target.Percent10OverhangSpeedOver = source.Percent10OverhangSpeedOver;
      target.Percent25OverhangSpeed = source.Percent25OverhangSpeed;
      target.Percent25OverhangSpeedOver = source.Percent25OverhangSpeedOver;
      target.Percent50OverhangSpeed = source.Percent50OverhangSpeed;
      target.Percent50OverhangSpeedOver = source.Percent50OverhangSpeedOver;
      target.Percent75OverhangSpeed = source.Percent75OverhangSpeed;
      target.Percent75OverhangSpeedOver = source.Percent75OverhangSpeedOver;
      target.Percent100OverhangSpeed = source.Percent100OverhangSpeed;
      target.Percent100OverhangSpeedOver = source.Percent100OverhangSpeedOver;
      target.EnableSlowDownAtOverhang = source.EnableSlowDownAtOverhang;
      target.EnableSlowDownAtOverhangOver = source.EnableSlowDownAtOverhangOver;
      target.EnableSlowDownAtPredictedWallCurl = source.EnableSlowDownAtPredictedWallCurl;
      target.EnableSlowDownAtPredictedWallCurlOver = source.EnableSlowDownAtPredictedWallCurlOver;
      target.EnableWallSpeedSmoothing = source.EnableWallSpeedSmoothing;
      target.EnableWallSpeedSmoothingOver = source.EnableWallSpeedSmoothingOver;
      target.WallSpeedSmoothingCoefficient = source.WallSpeedSmoothingCoefficient;
      target.WallSpeedSmoothingCoefficientOver = source.WallSpeedSmoothingCoefficientOver;
      target.EnableSlowDownAtShortPrintTimeLayer = source.EnableSlowDownAtShortPrintTimeLayer;
      target.EnableSlowDownAtShortPrintTimeLayerOver = source.EnableSlowDownAtShortPrintTimeLayerOver;
      target.MinPrintSpeedForSlowDownAtShortPrintTimeLayer = source.MinPrintSpeedForSlowDownAtShortPrintTimeLayer;
      target.MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver = source.MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver;
      // The height slowdown settings (enable flag, start and end heights, start and end speeds)
      // are split by the two wipe settings. Each is a plain assignment, so the order of these
      // lines has no effect.
      target.EnableHeightSlowdown = source.EnableHeightSlowdown;
      target.EnableHeightSlowdownOver = source.EnableHeightSlowdownOver;
      target.SlowdownStartHeight = source.SlowdownStartHeight;
      target.SlowdownStartHeightOver = source.SlowdownStartHeightOver;
      target.WipeSpeedPercent = source.WipeSpeedPercent;
      target.WipeSpeedPercentOver = source.WipeSpeedPercentOver;
      target.UseCurrentPrintSpeedForWipe = source.UseCurrentPrintSpeedForWipe;
      target.UseCurrentPrintSpeedForWipeOver = source.UseCurrentPrintSpeedForWipeOver;
      target.SlowdownStartSpeed = source.SlowdownStartSpeed;
      target.SlowdownStartSpeedOver = source.SlowdownStartSpeedOver;
      target.SlowdownEndHeight = source.SlowdownEndHeight;
      target.SlowdownEndHeightOver = source.SlowdownEndHeightOver;
      target.SlowdownEndSpeed = source.SlowdownEndSpeed;
      target.SlowdownEndSpeedOver = source.SlowdownEndSpeedOver;
      target.OverhangInfillAngle = source.OverhangInfillAngle;
      target.OverhangInfillAngleOver = source.OverhangInfillAngleOver;
      target.OverhangInfillExtendIntoPerimeterRatio = source.OverhangInfillExtendIntoPerimeterRatio;
      target.OverhangInfillExtendIntoPerimeterRatioOver = source.OverhangInfillExtendIntoPerimeterRatioOver;
      // The replace-fiber plastic solid group carries its own width in
      // ReplaceFiberPlasticSolidEWMM. ApplyProfileEWMMDefaultsIfMissing does not clamp it, so it
      // crosses in either direction as stored.
      target.ReplaceFiberPlasticSolidInfillPattern = source.ReplaceFiberPlasticSolidInfillPattern;
      target.ReplaceFiberPlasticSolidInfillPatternOver = source.ReplaceFiberPlasticSolidInfillPatternOver;
      target.ReplaceFiberPlasticSolidExtrusionMultP = source.ReplaceFiberPlasticSolidExtrusionMultP;
      target.ReplaceFiberPlasticSolidExtrusionMultPOver = source.ReplaceFiberPlasticSolidExtrusionMultPOver;
      target.ReplaceFiberPlasticSolidEWCoeff = source.ReplaceFiberPlasticSolidEWCoeff;
      target.ReplaceFiberPlasticSolidEWCoeffOver = source.ReplaceFiberPlasticSolidEWCoeffOver;
      target.ReplaceFiberPlasticSolidEWMM = source.ReplaceFiberPlasticSolidEWMM;
      target.ReplaceFiberPlasticSolidEWMMOver = source.ReplaceFiberPlasticSolidEWMMOver;
      target.ReplaceFiberPlasticSolidSpeed = source.ReplaceFiberPlasticSolidSpeed;
      target.ReplaceFiberPlasticSolidSpeedOver = source.ReplaceFiberPlasticSolidSpeedOver;
      target.ReplaceFiberPlasticSolidInfillAngle = source.ReplaceFiberPlasticSolidInfillAngle;
      target.ReplaceFiberPlasticSolidInfillAngleOver = source.ReplaceFiberPlasticSolidInfillAngleOver;
      target.ReplaceFiberPlasticSolidInfillAngleStep = source.ReplaceFiberPlasticSolidInfillAngleStep;
      target.ReplaceFiberPlasticSolidInfillAngleStepOver = source.ReplaceFiberPlasticSolidInfillAngleStepOver;
      target.ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatio = source.ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatio;
      target.ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatioOver = source.ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatioOver;
      // These two settings have no Over counterparts, so only their base values are copied.
      target.TopUseMicroInfill = source.TopUseMicroInfill;
      target.PutFiberSeamOnLongestEdgeEnd = source.PutFiberSeamOnLongestEdgeEnd;
    }

    /// <summary>
    /// Converts the entity back to a model under the given id. No defaulting runs and the entity is
    /// not mutated; values go out exactly as stored. The scope ids, Key, ProfileGroupKey and
    /// ProfileMaterials are not passed on. A non-null isAP replaces the approval flag in the
    /// result.
    /// </summary>
    public static AuraModel.Profile ToAuraModel(Guid id, Profile profile, bool? isAP = null) {
      // Argument order follows the model constructor. isUniversal and its Over fill two
      // consecutive pairs, auto brim values come as tree value, classic value, tree Over, classic
      // Over, and PrintMode is the final argument.
      var result = new AuraModel.Profile(
        id, profile.Edition, isAP ?? profile.IsBelmetoApproved,
        profile.Version, profile.Name, profile.NameOver, profile.IsUniversal, profile.IsUniversalOver, profile.IsUniversal, profile.IsUniversalOver, profile.GenerateBrim, profile.GenerateBrimOver,
        profile.GenerateBrimInHoles, profile.GenerateBrimInHolesOver, profile.BrimEWCoeff, profile.BrimEWCoeffOver,
        profile.BrimExtrusionMultP, profile.BrimExtrusionMultPOver, profile.BrimLoops, profile.BrimLoopsOver,
        profile.BrimDistanceToPart, profile.BrimDistanceToPartOver, profile.InfillFCellularEW, profile.InfillFCellularEWOver,
        profile.InfillFCellularExtrusionFPercent, profile.InfillFCellularExtrusionFPercentOver,
        profile.InfillFCellularSpeedCoeff, profile.InfillFCellularSpeedCoeffOver,
        profile.InfillFCellularMinSegmentLength, profile.InfillFCellularMinSegmentLengthOver,
        profile.InfillFCellularExtendIntoPerimeters, profile.InfillFCellularExtendIntoPerimetersOver,
        profile.InfillPCellularExtrusionMultP, profile.InfillPCellularExtrusionMultPOver, profile.InfillPCellularEWCoeff, profile.InfillPCellularEWCoeffOver,
        profile.InfillPCellularFillType, profile.InfillPCellularFillTypeOver, profile.InfillPCellularFillDensity, profile.InfillPCellularFillDensityOver,
        profile.InfillPCellularFillAngle, profile.InfillPCellularFillAngleOver, profile.InfillPCellularFillAngleStep, profile.InfillPCellularFillAngleStepOver,
        profile.InfillPCellularSpeed, profile.InfillPCellularSpeedOver,
        profile.Inset0PrintOrder, profile.Inset0ExtrusionMultP, profile.Inset0ExtrusionMultPOver, profile.Inset0EWCoeff, profile.Inset0EWCoeffOver,
        profile.Inset0Count, profile.Inset0CountOver, profile.Inset0Speed, profile.Inset0SpeedOver,
        profile.OuterContourExpansion, profile.OuterContourExpansionOver, profile.HolesExpansion, profile.HolesExpansionOver, profile.FLExtrusionMultP, profile.FLExtrusionMultPOver,
        profile.FLEWCoeff, profile.FLEWCoeffOver, profile.FLThickness, profile.FLThicknessOver, profile.FLSpeed, profile.FLSpeedOver,
        profile.GenerateSupportTopInterface, profile.GenerateSupportTopInterfaceOver, profile.GenerateSupportBottomInterface, profile.GenerateSupportBottomInterfaceOver,
        profile.SupportTopInterfaceLayerCount, profile.SupportTopInterfaceLayerCountOver, profile.SupportBottomInterfaceLayerCount, profile.SupportBottomInterfaceLayerCountOver,
        profile.SupportInterfaceExtrusionMultrP, profile.SupportInterfaceExtrusionMultrPOver, profile.SupportInterfaceShellLoopsCount, profile.SupportInterfaceShellLoopsCountOver,
        profile.SupportInterfaceEWCoeff, profile.SupportInterfaceEWCoeffOver, profile.SupportInterfaceFillDensity, profile.SupportInterfaceFillDensityOver,
        profile.SupportInterfaceSpeed, profile.SupportInterfaceSpeedOver,
        profile.TreeInterfaceSupportInfillType, profile.TreeInterfaceSupportInfillTypeOver,
        profile.MacroLayerHeight, profile.MacroLayerHeightOver, profile.Inset0RatioToMacro, profile.Inset0RatioToMacroOver,
        profile.InsetXPRatioToMacro, profile.InsetXPRatioToMacroOver, profile.InfillRatioToMacro, profile.InfillRatioToMacroOver,
        profile.SupportThickRatioToMacro, profile.SupportThickRatioToMacroOver, profile.DoZHop, profile.DoZHopOver,
        profile.DoAvoidCrossingPerimeters, profile.DoAvoidCrossingPerimetersOver, profile.AvoidCrossingInnerOffsetCoeff, profile.AvoidCrossingInnerOffsetCoeffOver,
        profile.AvoidCrossingOuterOffsetCoeff, profile.AvoidCrossingOuterOffsetCoeffOver,
        profile.DoRetractOnlyWhenCrossingPerimeters, profile.DoRetractOnlyWhenCrossingPerimetersOver, profile.DoRetractOnLayerChange, profile.DoRetractOnLayerChangeOver,
        profile.DoCoastAtEnd, profile.DoCoastAtEndOver, profile.DoWipeNozzle, profile.DoWipeNozzleOver,
        profile.InfillExtensionIntoPerimeters, profile.InfillExtensionIntoPerimetersOver, profile.MinLayerTimeForSlowing, profile.MinLayerTimeForSlowingOver,
        profile.TrimGapRatio, profile.TrimGapRatioOver, profile.StartGCode, profile.StartGCodeOver, profile.EndGCode, profile.EndGCodeOver,
        profile.Description, profile.DescriptionOver, profile.GenerateOverhangInsets, profile.GenerateOverhangInsetsOver,
        profile.OverhangInsetPFlowMultiplier, profile.OverhangInsetPFlowMultiplierOver, profile.OverhangInsetPSpeed, profile.OverhangInsetPSpeedOver,
        profile.GenerateOverhangInfill, profile.GenerateOverhangInfillOver, profile.OverhangInfillTemperatureShift, profile.OverhangInfillTemperatureShiftOver,
        profile.OverhangInfillPExtrusionMult, profile.OverhangInfillPExtrusionMultOver, profile.OverhangInfillPSpeed, profile.OverhangInfillPSpeedOver,
        profile.OverhangInfillPFanSpeed, profile.OverhangInfillPFanSpeedOver, profile.OverhangInfillPOverrideFanSpeed, profile.OverhangInfillPOverrideFanSpeedOver,
        profile.InsetXPExtrusionMultP, profile.InsetXPExtrusionMultPOver, profile.InsetXPEWCoeff, profile.InsetXPEWCoeffOver, profile.InsetXPCount, profile.InsetXPCountOver,
        profile.InsetXPSpeed, profile.InsetXPSpeedOver,
        profile.FiberDoZHopAfterCut, profile.FiberDoZHopAfterCutOver, profile.FiberPrintOrder, profile.FiberPrintOrderOver,
        profile.FiberStartMaxSpeed, profile.FiberStartMaxSpeedOver, profile.FiberStartMinSpeed, profile.FiberStartMinSpeedOver,
        profile.FiberStartMinLimitSpeed, profile.FiberStartMinLimitSpeedOver,
        profile.FiberNormalMaxSpeed, profile.FiberNormalMaxSpeedOver, profile.FiberNormalMinSpeed, profile.FiberNormalMinSpeedOver,
        profile.FiberNormalMinLimitSpeed, profile.FiberNormalMinLimitSpeedOver,
        profile.FiberFinishMaxSpeed, profile.FiberFinishMaxSpeedOver, profile.FiberFinishMinSpeed, profile.FiberFinishMinSpeedOver,
        profile.FiberFinishMinLimitSpeed, profile.FiberFinishMinLimitSpeedOver,
        profile.OverrideCorrectionSegmentSpeed, profile.OverrideCorrectionSegmentSpeedOver, profile.CorrectionMoveSpeed, profile.CorrectionMoveSpeedOver,
        profile.CorrectionMoveFiberFeedrate, profile.CorrectionMoveFiberFeedrateOver, profile.FiberMinRadius, profile.FiberMinRadiusOver,
        profile.FiberMaxArcSegmentLength, profile.FiberMaxArcSegmentLengthOver,
        profile.FiberStartLength, profile.FiberStartLengthOver, profile.FiberSlowLength, profile.FiberSlowLengthOver, profile.FiberTensionLength, profile.FiberTensionLengthOver,
        profile.FiberTensionFeedrate, profile.FiberTensionFeedrateOver, profile.FiberTensionReleaseFraction, profile.FiberTensionReleaseFractionOver,
        profile.FiberAfterCutExtrusionMultP, profile.FiberAfterCutExtrusionMultPOver,
        profile.GenerateFiberInfill, profile.GenerateFiberInfillOver, profile.InfillFType, profile.InfillFTypeOver,
        profile.InfillFRhombicFillDensity, profile.InfillFRhombicFillDensityOver, profile.InfillFRhombicFirstRibAngle, profile.InfillFRhombicFirstRibAngleOver,
        profile.InfillFRhombicSecondRibAngle, profile.InfillFRhombicSecondRibAngleOver,
        profile.InfillFAnisogridFillDensity, profile.InfillFAnisogridFillDensityOver, profile.InfillFAnisogridFillAngle, profile.InfillFAnisogridFillAngleOver,
        profile.InfillFAnisogridRibsAngle, profile.InfillFAnisogridRibsAngleOver,
        profile.InfillFIsogridFillDensity, profile.InfillFIsogridFillDensityOver, profile.InfillFIsogridFillAngle, profile.InfillFIsogridFillAngleOver,
        profile.InfillFTetragridFillDensity, profile.InfillFTetragridFillDensityOver, profile.InfillFTetragridFillAngle, profile.InfillFTetragridFillAngleOver,
        profile.InfillFTetragridRibsAngle, profile.InfillFTetragridRibsAngleOver, profile.InfillFTetragridSideAngle, profile.InfillFTetragridSideAngleOver,
        profile.InfillFSolidAngleList, profile.InfillFSolidAngleListOver, profile.InfillFAnisogridRibPlacement, profile.InfillFAnisogridRibPlacementOver,
        profile.GenerateFiberPerimeters, profile.GenerateFiberPerimetersOver, profile.InsetFOuterCount, profile.InsetFOuterCountOver, profile.InsetFInnerCount, profile.InsetFInnerCountOver,
        profile.InsetXPOuterWithFiberCount, profile.InsetXPOuterWithFiberCountOver, profile.InsetXPInnerWithFiberCount, profile.InsetXPInnerWithFiberCountOver, profile.InsetXFEW, profile.InsetXFEWOver,
        profile.InsetXFExtrusionFPercent, profile.InsetXFExtrusionFPercentOver, profile.InsetXFSpeedCoeff, profile.InsetXFSpeedCoeffOver, profile.MinimumPerimeterLength, profile.MinimumPerimeterLengthOver,
        profile.InsetXFCalcOrder, profile.InsetXFCalcOrderOver, profile.MustGenerateFiberPerimeters, profile.MustGenerateFiberPerimetersOver, profile.EnableArcFitting, profile.EnableArcFittingOver,
        profile.IsSpiralVase, profile.IsSpiralVaseOver, profile.GenerateSkirt, profile.GenerateSkirtOver, profile.SkirtExtrusionMultP, profile.SkirtExtrusionMultPOver, profile.SkirtDistance, profile.SkirtDistanceOver, profile.SkirtLoops, profile.SkirtLoopsOver,
        profile.InfillFSolidEW, profile.InfillFSolidEWOver, profile.InfillFSolidExtrusionFPercent, profile.InfillFSolidExtrusionFPercentOver,
        profile.InfillFSolidSpeedCoeff, profile.InfillFSolidSpeedCoeffOver, profile.InfillFSolidMinSegmentLength, profile.InfillFSolidMinSegmentLengthOver,
        profile.InfillFSolidExtendIntoPerimeters, profile.InfillFSolidExtendIntoPerimetersOver,
        profile.InfillPSolidExtrusionMultP, profile.InfillPSolidExtrusionMultPOver, profile.InfillPSolidEWCoeff, profile.InfillPSolidEWCoeffOver,
        profile.InfillSBottomTopLayerCount, profile.InfillSBottomTopLayerCountOver, profile.InfillPSolidFillAngle, profile.InfillPSolidFillAngleOver,
        profile.InfillPSolidFillAngleStep, profile.InfillPSolidFillAngleStepOver,
        profile.InfillPSolidDoThinLayersOnTop, profile.InfillPSolidDoThinLayersOnTopOver, profile.InfillPSolidSpeed, profile.InfillPSolidSpeedOver,
        profile.TopMostSkinInfillPattern, profile.TopMostSkinInfillPatternOver, profile.TopMostSkinExtrusionMultP, profile.TopMostSkinExtrusionMultPOver,
        profile.TopMostSkinEWCoeff, profile.TopMostSkinEWCoeffOver, profile.TopMostSkinSpeed, profile.TopMostSkinSpeedOver,
        profile.TopMostSkinInfillAngle, profile.TopMostSkinInfillAngleOver, profile.TopMostSkinInfillExtendIntoPerimeterRatio, profile.TopMostSkinInfillExtendIntoPerimeterRatioOver,
        profile.TopIntermediateSkinInfillPattern, profile.TopIntermediateSkinInfillPatternOver, profile.TopIntermediateSkinExtrusionMultP, profile.TopIntermediateSkinExtrusionMultPOver,
        profile.TopIntermediateSkinEWCoeff, profile.TopIntermediateSkinEWCoeffOver, profile.TopIntermediateSkinSpeed, profile.TopIntermediateSkinSpeedOver,
        profile.TopIntermediateSkinInfillAngle, profile.TopIntermediateSkinInfillAngleOver, profile.TopIntermediateSkinInfillExtendIntoPerimeterRatio, profile.TopIntermediateSkinInfillExtendIntoPerimeterRatioOver,
        profile.BottomSkinInfillPattern, profile.BottomSkinInfillPatternOver, profile.BottomSkinExtrusionMultP, profile.BottomSkinExtrusionMultPOver,
        profile.BottomSkinEWCoeff, profile.BottomSkinEWCoeffOver, profile.BottomSkinSpeed, profile.BottomSkinSpeedOver,
        profile.BottomSkinInfillAngle, profile.BottomSkinInfillAngleOver, profile.BottomSkinInfillExtendIntoPerimeterRatio, profile.BottomSkinInfillExtendIntoPerimeterRatioOver,
        profile.InfillPMicroFillPattern, profile.InfillPMicroFillPatternOver, profile.InfillPMicroExtrusionMultP, profile.InfillPMicroExtrusionMultPOver,
        profile.InfillPMicroSpeed, profile.InfillPMicroSpeedOver, profile.InfillPMicroFillAngle, profile.InfillPMicroFillAngleOver,
        profile.InfillPMicroFillAngleStep, profile.InfillPMicroFillAngleStepOver, profile.InfillPMicroInfillExtendIntoPerimeterRatio, profile.InfillPMicroInfillExtendIntoPerimeterRatioOver,
        profile.GenerateSupport, profile.GenerateSupportOver, profile.SupportExtrusionMultP, profile.SupportExtrusionMultPOver,
        profile.SupportEWCoeff, profile.SupportEWCoeffOver, profile.SupportFillType, profile.SupportFillTypeOver,
        profile.SupportFillDensity, profile.SupportFillDensityOver, profile.ClassicSupportBaseFillAngle, profile.ClassicSupportBaseFillAngleOver,
        profile.SupportShellLoopsCount, profile.SupportShellLoopsCountOver, profile.SupportSpeed, profile.SupportSpeedOver,
        profile.SupportDoAirgaps, profile.SupportDoAirgapsOver, profile.SupportAirGapTop, profile.SupportAirGapTopOver,
        profile.SupportAirGapBottom, profile.SupportAirGapBottomOver, profile.ClassicSupportXYDistance, profile.ClassicSupportXYDistanceOver,
        profile.ClassicSupportExpansion, profile.ClassicSupportExpansionOver, profile.TreeSupportExpansion, profile.TreeSupportExpansionOver,
        profile.SelfSupportDistanceCoeff, profile.SelfSupportDistanceCoeffOver,
        profile.GenerateInternalSupport, profile.GenerateInternalSupportOver, profile.GenerateWipeTower, profile.GenerateWipeTowerOver,
        profile.WipeTowerPosX, profile.WipeTowerPosXOver, profile.WipeTowerPosY, profile.WipeTowerPosYOver, profile.WipeTowerWidth, profile.WipeTowerWidthOver,
        profile.WipeTowerLength, profile.WipeTowerLengthOver, profile.WipeTowerLoopsCount, profile.WipeTowerLoopsCountOver, profile.WipeTowerBrimLoopsCount, profile.WipeTowerBrimLoopsCountOver,
        profile.InfillSTopLayerCount, profile.InfillSTopLayerCountOver, profile.InfillSBottomLayerCount, profile.InfillSBottomLayerCountOver,
        profile.CurrentTreeSupportStyle, profile.CurrentTreeSupportStyleOver,
        profile.TreeSupportThresholdAngle, profile.TreeSupportThresholdAngleOver,
        profile.TreeSupportBranchDistance, profile.TreeSupportBranchDistanceOver,
        profile.TreeSupportBranchDiameter, profile.TreeSupportBranchDiameterOver,
        profile.TreeSupportBranchAngle, profile.TreeSupportBranchAngleOver,
        profile.TreeSupportBranchDiameterAngle, profile.TreeSupportBranchDiameterAngleOver,
        profile.TreeSupportXYDistance, profile.TreeSupportXYDistanceOver,
        profile.TreeSupportAutoBrim, profile.ClassicSupportAutoBrim,
        profile.TreeSupportAutoBrimOver, profile.ClassicSupportAutoBrimOver,
        profile.TreeSupportBrimWidth, profile.ClassicSupportBrimWidth,
        profile.TreeSupportBrimWidthOver, profile.ClassicSupportBrimWidthOver,
        profile.TreeSupportTopZDistance, profile.TreeSupportTopZDistanceOver, profile.TreeSupportBottomZDistance, profile.TreeSupportBottomZDistanceOver,
        profile.TreeSupportUseIndependentLayerHeight, profile.TreeSupportUseIndependentLayerHeightOver, profile.TreeSupportMinLayerHeight, profile.TreeSupportMinLayerHeightOver,
        profile.TreeSupportMaxLayerHeight, profile.TreeSupportMaxLayerHeightOver, profile.TreeSupportInterfaceFillAngle, profile.TreeSupportInterfaceFillAngleOver,
        profile.TreeSupportInterfaceFillAngleStep, profile.TreeSupportInterfaceFillAngleStepOver,
        profile.TreeSupportBodyInfillType, profile.TreeSupportBodyInfillTypeOver, profile.TreeSupportHybridNormalFillType, profile.TreeSupportHybridNormalFillTypeOver,
        profile.TreeSupportBodyFillDensity, profile.TreeSupportBodyFillDensityOver, profile.TreeSupportBodyFillAngle, profile.TreeSupportBodyFillAngleOver,
        profile.TreeSupportBodyFillAngleStep, profile.TreeSupportBodyFillAngleStepOver,
        profile.TreeSupportWallCount, profile.TreeSupportWallCountOver, profile.TreeSupportMode, profile.TreeSupportModeOver,
        profile.TreeSupportCriticalRegionsOnly, profile.TreeSupportCriticalRegionsOnlyOver, profile.TreeSupportRemoveSmallOverhangs, profile.TreeSupportRemoveSmallOverhangsOver,
        profile.OrganicTreeSupportBranchAngle, profile.OrganicTreeSupportBranchAngleOver, profile.OrganicTreeSupportPreferredBranchAngle, profile.OrganicTreeSupportPreferredBranchAngleOver,
        profile.OrganicTreeSupportBranchDistance, profile.OrganicTreeSupportBranchDistanceOver, profile.OrganicTreeSupportBranchDiameter, profile.OrganicTreeSupportBranchDiameterOver,
        profile.OrganicTreeSupportTipDiameter, profile.OrganicTreeSupportTipDiameterOver, profile.OrganicTreeSupportTopDensity, profile.OrganicTreeSupportTopDensityOver,
        profile.WipeTowerPrintSpeed, profile.WipeTowerPrintSpeedOver,
        profile.InfillExtendIntoPerimeterRatioPlasticSolid, profile.InfillExtendIntoPerimeterRatioPlasticSolidOver, profile.InfillExtendIntoPerimeterRatioPlasticCellular, profile.InfillExtendIntoPerimeterRatioPlasticCellularOver,
        profile.PlasticExtrusionCompensationRatio, profile.PlasticExtrusionCompensationRatioOver,
        profile.FiberExtrusionCompensationRatio, profile.FiberExtrusionCompensationRatioOver,
        profile.EnableAdjustSeamStartPositionPlastic, profile.SeamStartPositionTypePlastic, profile.SeamStartPositionOffsetPlastic,
        profile.EnableAdjustSeamDistributionPositionPlastic, profile.SeamDistributionPositionTypePlastic, profile.SeamDistributionPositionOffsetPlastic,
        profile.EnableAdjustSeamStartPositionFiber, profile.SeamStartPositionTypeFiber, profile.SeamStartPositionOffsetFiber,
        profile.EnableAdjustSeamDistributionPositionFiber, profile.SeamDistributionPositionTypeFiber, profile.SeamDistributionPositionOffsetFiber, profile.PrintMode) {
        // PrintMode is set again to the value the constructor just received. The fan speed array
        // is rebuilt, so the model and the entity share no fan speed elements.
        ProfileGroupId = profile.ProfileGroupId,
        PrintMode = profile.PrintMode,
        LayersAndFanSpeedsArray = CopyLayersAndFanSpeedsArray(profile.LayersAndFanSpeedsArray)
      };
      // Writes the properties the model constructor does not take, mirroring what
      // CopyProfileEWMMFields does on the FromAuraModel path.
      CopyProfileAdditionalFieldsToAuraModel(result, profile);
      return result;
    }

    /// <summary>
    /// Entity-to-model copy of the same property set that CopyProfileEWMMFields and
    /// CopyAdditionalPlasticSolidSkinFields cover, written as one body instead of two helpers. It
    /// shares the sparse infill, classic support, overhang and gap fill helpers with that path.
    /// Here each skin group's width and width Over sit next to the group's other values.
    /// </summary>
    private static void CopyProfileAdditionalFieldsToAuraModel(AuraModel.Profile target, Profile source) {
      CopySparseInfillFields(target, source);
      target.BrimEWMM = source.BrimEWMM;
      target.InfillPCellularEWMM = source.InfillPCellularEWMM;
      target.Inset0EWMM = source.Inset0EWMM;
      target.SupportInterfaceEWMM = source.SupportInterfaceEWMM;
      target.InsetXPEWMM = source.InsetXPEWMM;
      target.SupportEWMM = source.SupportEWMM;
      CopyClassicSupportFields(target, source);
      target.InfillPSolidEWMM = source.InfillPSolidEWMM;
      target.TopMostSkinEWMM = source.TopMostSkinEWMM;
      target.TopIntermediateSkinEWMM = source.TopIntermediateSkinEWMM;
      target.BottomSkinEWMM = source.BottomSkinEWMM;
      // The micro infill width goes out as stored. Its 0.1 to 0.8 range is enforced only on the
      // FromAuraModel path or after a JSON read.
      target.InfillPMicroEWMM = source.InfillPMicroEWMM;
      target.PlasticFLEWMM = source.PlasticFLEWMM;
      target.InfillFCellularEWMM = source.InfillFCellularEWMM;
      target.InsetXFEWMM = source.InsetXFEWMM;
      target.FiberFLExtrusionMultP = source.FiberFLExtrusionMultP;
      target.FiberFLEWMM = source.FiberFLEWMM;
      target.FiberFLThicknessMM = source.FiberFLThicknessMM;
      target.FiberFLSpeedCoeff = source.FiberFLSpeedCoeff;
      target.TopIntermediateSkinInfillAngleStep = source.TopIntermediateSkinInfillAngleStep;
      target.BottomSkinInfillAngleStep = source.BottomSkinInfillAngleStep;
      // ProfileEnable is copied without an Over, as in the other direction.
      target.ProfileEnable = source.ProfileEnable;
      target.NozzleContactRadius = source.NozzleContactRadius;
      target.NozzleContactRadiusOver = source.NozzleContactRadiusOver;
      target.NozzleContactRadiusExtended = source.NozzleContactRadiusExtended;
      target.NozzleContactRadiusExtendedOver = source.NozzleContactRadiusExtendedOver;
      target.BottomMostSkinInfillPattern = source.BottomMostSkinInfillPattern;
      target.BottomMostSkinInfillPatternOver = source.BottomMostSkinInfillPatternOver;
      target.BottomMostSkinExtrusionMultP = source.BottomMostSkinExtrusionMultP;
      target.BottomMostSkinExtrusionMultPOver = source.BottomMostSkinExtrusionMultPOver;
      target.BottomMostSkinEWCoeff = source.BottomMostSkinEWCoeff;
      target.BottomMostSkinEWCoeffOver = source.BottomMostSkinEWCoeffOver;
      target.BottomMostSkinEWMM = source.BottomMostSkinEWMM;
      target.BottomMostSkinEWMMOver = source.BottomMostSkinEWMMOver;
      target.BottomMostSkinSpeed = source.BottomMostSkinSpeed;
      target.BottomMostSkinSpeedOver = source.BottomMostSkinSpeedOver;
      target.BottomMostSkinInfillAngle = source.BottomMostSkinInfillAngle;
      target.BottomMostSkinInfillAngleOver = source.BottomMostSkinInfillAngleOver;
      target.BottomMostSkinInfillExtendIntoPerimeterRatio = source.BottomMostSkinInfillExtendIntoPerimeterRatio;
      target.BottomMostSkinInfillExtendIntoPerimeterRatioOver = source.BottomMostSkinInfillExtendIntoPerimeterRatioOver;
      target.BottomIntermediateSkinInfillPattern = source.BottomIntermediateSkinInfillPattern;
      target.BottomIntermediateSkinInfillPatternOver = source.BottomIntermediateSkinInfillPatternOver;
      target.BottomIntermediateSkinExtrusionMultP = source.BottomIntermediateSkinExtrusionMultP;
      target.BottomIntermediateSkinExtrusionMultPOver = source.BottomIntermediateSkinExtrusionMultPOver;
      target.BottomIntermediateSkinEWCoeff = source.BottomIntermediateSkinEWCoeff;
      target.BottomIntermediateSkinEWCoeffOver = source.BottomIntermediateSkinEWCoeffOver;
      target.BottomIntermediateSkinEWMM = source.BottomIntermediateSkinEWMM;
      target.BottomIntermediateSkinEWMMOver = source.BottomIntermediateSkinEWMMOver;
      target.BottomIntermediateSkinSpeed = source.BottomIntermediateSkinSpeed;
      target.BottomIntermediateSkinSpeedOver = source.BottomIntermediateSkinSpeedOver;
      target.BottomIntermediateSkinInfillAngle = source.BottomIntermediateSkinInfillAngle;
      target.BottomIntermediateSkinInfillAngleOver = source.BottomIntermediateSkinInfillAngleOver;
      // The bottom intermediate angle step and its Over are copied inside the group here. In the
      // reverse path they are copied before CopyAdditionalPlasticSolidSkinFields runs.
      target.BottomIntermediateSkinInfillAngleStep = source.BottomIntermediateSkinInfillAngleStep;
      target.BottomIntermediateSkinInfillAngleStepOver = source.BottomIntermediateSkinInfillAngleStepOver;
      target.BottomIntermediateSkinInfillExtendIntoPerimeterRatio = source.BottomIntermediateSkinInfillExtendIntoPerimeterRatio;
      target.BottomIntermediateSkinInfillExtendIntoPerimeterRatioOver = source.BottomIntermediateSkinInfillExtendIntoPerimeterRatioOver;
      target.BridgeInfillPattern = source.BridgeInfillPattern;
      target.BridgeInfillPatternOver = source.BridgeInfillPatternOver;
      target.BridgeExtrusionMultP = source.BridgeExtrusionMultP;
      target.BridgeExtrusionMultPOver = source.BridgeExtrusionMultPOver;
      target.BridgeEWCoeff = source.BridgeEWCoeff;
      target.BridgeEWCoeffOver = source.BridgeEWCoeffOver;
      target.BridgeEWMM = source.BridgeEWMM;
      target.BridgeEWMMOver = source.BridgeEWMMOver;
      target.BridgeSpeed = source.BridgeSpeed;
      target.BridgeSpeedOver = source.BridgeSpeedOver;
      target.BridgeInfillAngle = source.BridgeInfillAngle;
      target.BridgeInfillAngleOver = source.BridgeInfillAngleOver;
      target.BridgeInfillExtendIntoPerimeterRatio = source.BridgeInfillExtendIntoPerimeterRatio;
      target.BridgeInfillExtendIntoPerimeterRatioOver = source.BridgeInfillExtendIntoPerimeterRatioOver;
      // Same helper as on the FromAuraModel path, with the model as the target this time.
      CopyOverhangAndReplaceFiberFields(target, source);
      // Source first again; here the source is the entity and the target is the new model.
      CopyGapFillFields(source, target);
    }

    /// <summary>
    /// Sparse infill settings shared by both directions. The multi-line count and the two anchor
    /// lengths have no Over copied. The lateral grid, lateral triangle, honeycomb, octahedral and
    /// cuboidal values are each paired with an Over. None of them is defaulted or clamped before
    /// copying.
    /// </summary>
    private static void CopySparseInfillFields(AuraModel.Profile target, AuraModel.Profile source) {
      target.InfillPCellularMultiLineCount = source.InfillPCellularMultiLineCount;
      target.InfillPCellularAnchorLengthMM = source.InfillPCellularAnchorLengthMM;
      target.InfillPCellularAnchorMaximumLengthMM = source.InfillPCellularAnchorMaximumLengthMM;
      // These angles are copied as stored. AngleStepOrDefault applies only to the three skin angle
      // steps, not to these lateral infill angles.
      target.InfillPLateralGridAngle1Degree = source.InfillPLateralGridAngle1Degree;
      target.InfillPLateralGridAngle1DegreeOver = source.InfillPLateralGridAngle1DegreeOver;
      target.InfillPLateralGridAngle2Degree = source.InfillPLateralGridAngle2Degree;
      target.InfillPLateralGridAngle2DegreeOver = source.InfillPLateralGridAngle2DegreeOver;
      target.InfillPLateralTrianglesSideAngleDegree = source.InfillPLateralTrianglesSideAngleDegree;
      target.InfillPLateralTrianglesSideAngleDegreeOver = source.InfillPLateralTrianglesSideAngleDegreeOver;
      target.InfillPLateralHoneycombOverhangAngleDegree = source.InfillPLateralHoneycombOverhangAngleDegree;
      target.InfillPLateralHoneycombOverhangAngleDegreeOver = source.InfillPLateralHoneycombOverhangAngleDegreeOver;
      target.InfillPOctahedralCellsSideAngleDegree = source.InfillPOctahedralCellsSideAngleDegree;
      target.InfillPOctahedralCellsSideAngleDegreeOver = source.InfillPOctahedralCellsSideAngleDegreeOver;
      target.InfillPOctahedralCellsMinLayerOverlapPercent = source.InfillPOctahedralCellsMinLayerOverlapPercent;
      target.InfillPOctahedralCellsMinLayerOverlapPercentOver = source.InfillPOctahedralCellsMinLayerOverlapPercentOver;
      target.InfillPCuboidalCellsHeightRatio = source.InfillPCuboidalCellsHeightRatio;
      target.InfillPCuboidalCellsHeightRatioOver = source.InfillPCuboidalCellsHeightRatioOver;
    }

    /// <summary>
    /// Copies support settings that the constructors do not take: classic support, the hybrid mode
    /// with its own tree and classic sub-settings, and organic tree support, each value with its
    /// Over. It is shared by both directions, so adding a support setting here covers
    /// FromAuraModel, ToAuraModel and DeepCopy at once.
    /// </summary>
    private static void CopyClassicSupportFields(AuraModel.Profile target, AuraModel.Profile source) {
      target.ClassicSupportMode = source.ClassicSupportMode;
      target.ClassicSupportModeOver = source.ClassicSupportModeOver;
      target.ClassicSupportBodyInfillType = source.ClassicSupportBodyInfillType;
      target.ClassicSupportBodyInfillTypeOver = source.ClassicSupportBodyInfillTypeOver;
      // SupportBasePatternSpacing and ClassicSupportBasePatternSpacing are separate properties and
      // both are copied; neither is derived from the other here.
      target.SupportBasePatternSpacing = source.SupportBasePatternSpacing;
      target.SupportBasePatternSpacingOver = source.SupportBasePatternSpacingOver;
      target.ClassicSupportBasePatternSpacing = source.ClassicSupportBasePatternSpacing;
      target.ClassicSupportBasePatternSpacingOver = source.ClassicSupportBasePatternSpacingOver;
      // The tree interface spacings travel through this helper, although the other tree support
      // settings go through the constructors.
      target.TreeSupportTopInterfaceSpacing = source.TreeSupportTopInterfaceSpacing;
      target.TreeSupportTopInterfaceSpacingOver = source.TreeSupportTopInterfaceSpacingOver;
      target.TreeSupportBottomInterfaceSpacing = source.TreeSupportBottomInterfaceSpacing;
      target.TreeSupportBottomInterfaceSpacingOver = source.TreeSupportBottomInterfaceSpacingOver;
      target.ClassicInterfaceSupportInfillType = source.ClassicInterfaceSupportInfillType;
      target.ClassicInterfaceSupportInfillTypeOver = source.ClassicInterfaceSupportInfillTypeOver;
      target.ClassicSupportTopInterfaceSpacing = source.ClassicSupportTopInterfaceSpacing;
      target.ClassicSupportTopInterfaceSpacingOver = source.ClassicSupportTopInterfaceSpacingOver;
      target.ClassicSupportBottomInterfaceSpacing = source.ClassicSupportBottomInterfaceSpacing;
      target.ClassicSupportBottomInterfaceSpacingOver = source.ClassicSupportBottomInterfaceSpacingOver;
      target.ClassicSupportInterfaceFillAngle = source.ClassicSupportInterfaceFillAngle;
      target.ClassicSupportInterfaceFillAngleOver = source.ClassicSupportInterfaceFillAngleOver;
      target.ClassicSupportInterfaceFillAngleStep = source.ClassicSupportInterfaceFillAngleStep;
      target.ClassicSupportInterfaceFillAngleStepOver = source.ClassicSupportInterfaceFillAngleStepOver;
      target.SupportThresholdAngleDegree = source.SupportThresholdAngleDegree;
      target.SupportThresholdAngleDegreeOver = source.SupportThresholdAngleDegreeOver;
      // The classic Z distances and layer heights are copied as independent pairs; the minimum and
      // maximum layer heights are not checked against each other.
      target.ClassicSupportTopZDistance = source.ClassicSupportTopZDistance;
      target.ClassicSupportTopZDistanceOver = source.ClassicSupportTopZDistanceOver;
      target.ClassicSupportBottomZDistance = source.ClassicSupportBottomZDistance;
      target.ClassicSupportBottomZDistanceOver = source.ClassicSupportBottomZDistanceOver;
      target.ClassicSupportUseIndependentLayerHeight = source.ClassicSupportUseIndependentLayerHeight;
      target.ClassicSupportUseIndependentLayerHeightOver = source.ClassicSupportUseIndependentLayerHeightOver;
      target.ClassicSupportMinLayerHeight = source.ClassicSupportMinLayerHeight;
      target.ClassicSupportMinLayerHeightOver = source.ClassicSupportMinLayerHeightOver;
      target.ClassicSupportMaxLayerHeight = source.ClassicSupportMaxLayerHeight;
      target.ClassicSupportMaxLayerHeightOver = source.ClassicSupportMaxLayerHeightOver;
      target.ClassicSupportRemoveSmallOverhang = source.ClassicSupportRemoveSmallOverhang;
      target.ClassicSupportRemoveSmallOverhangOver = source.ClassicSupportRemoveSmallOverhangOver;
      target.ClassicSupportWallCount = source.ClassicSupportWallCount;
      target.ClassicSupportWallCountOver = source.ClassicSupportWallCountOver;
      // Hybrid settings repeat the tree and classic groups under their own names. A profile's
      // hybrid values stay independent of the tree and classic values copied elsewhere, and none
      // is derived from another.
      target.HybridSupportMode = source.HybridSupportMode;
      target.HybridSupportModeOver = source.HybridSupportModeOver;
      target.HybridSupportOnBuildPlateOnly = source.HybridSupportOnBuildPlateOnly;
      target.HybridSupportOnBuildPlateOnlyOver = source.HybridSupportOnBuildPlateOnlyOver;
      target.HybridSupportThresholdAngleDegree = source.HybridSupportThresholdAngleDegree;
      target.HybridSupportThresholdAngleDegreeOver = source.HybridSupportThresholdAngleDegreeOver;
      target.HybridSupportCriticalRegionsOnly = source.HybridSupportCriticalRegionsOnly;
      target.HybridSupportCriticalRegionsOnlyOver = source.HybridSupportCriticalRegionsOnlyOver;
      target.HybridSupportRemoveSmallOverhangs = source.HybridSupportRemoveSmallOverhangs;
      target.HybridSupportRemoveSmallOverhangsOver = source.HybridSupportRemoveSmallOverhangsOver;
      target.HybridSupportExpansion = source.HybridSupportExpansion;
      target.HybridSupportExpansionOver = source.HybridSupportExpansionOver;
      target.HybridSupportXYDistance = source.HybridSupportXYDistance;
      target.HybridSupportXYDistanceOver = source.HybridSupportXYDistanceOver;
      target.HybridSupportTopZDistance = source.HybridSupportTopZDistance;
      target.HybridSupportTopZDistanceOver = source.HybridSupportTopZDistanceOver;
      target.HybridSupportBottomZDistance = source.HybridSupportBottomZDistance;
      target.HybridSupportBottomZDistanceOver = source.HybridSupportBottomZDistanceOver;
      target.HybridSupportUseIndependentLayerHeight = source.HybridSupportUseIndependentLayerHeight;
      target.HybridSupportUseIndependentLayerHeightOver = source.HybridSupportUseIndependentLayerHeightOver;
      target.HybridSupportMinLayerHeight = source.HybridSupportMinLayerHeight;
      target.HybridSupportMinLayerHeightOver = source.HybridSupportMinLayerHeightOver;
      target.HybridSupportMaxLayerHeight = source.HybridSupportMaxLayerHeight;
      target.HybridSupportMaxLayerHeightOver = source.HybridSupportMaxLayerHeightOver;
      target.HybridSupportGenerateTopInterface = source.HybridSupportGenerateTopInterface;
      target.HybridSupportGenerateTopInterfaceOver = source.HybridSupportGenerateTopInterfaceOver;
      target.HybridSupportTopInterfaceLayerCount = source.HybridSupportTopInterfaceLayerCount;
      target.HybridSupportTopInterfaceLayerCountOver = source.HybridSupportTopInterfaceLayerCountOver;
      target.HybridSupportGenerateBottomInterface = source.HybridSupportGenerateBottomInterface;
      target.HybridSupportGenerateBottomInterfaceOver = source.HybridSupportGenerateBottomInterfaceOver;
      target.HybridSupportBottomInterfaceLayerCount = source.HybridSupportBottomInterfaceLayerCount;
      target.HybridSupportBottomInterfaceLayerCountOver = source.HybridSupportBottomInterfaceLayerCountOver;
      // The hybrid tree branch distance, diameter, angle and diameter angle are copied as four
      // unchecked pairs.
      target.HybridTreeSupportBranchDistance = source.HybridTreeSupportBranchDistance;
      target.HybridTreeSupportBranchDistanceOver = source.HybridTreeSupportBranchDistanceOver;
      target.HybridTreeSupportBranchDiameter = source.HybridTreeSupportBranchDiameter;
      target.HybridTreeSupportBranchDiameterOver = source.HybridTreeSupportBranchDiameterOver;
      target.HybridTreeSupportBranchAngle = source.HybridTreeSupportBranchAngle;
      target.HybridTreeSupportBranchAngleOver = source.HybridTreeSupportBranchAngleOver;
      target.HybridTreeSupportBranchDiameterAngle = source.HybridTreeSupportBranchDiameterAngle;
      target.HybridTreeSupportBranchDiameterAngleOver = source.HybridTreeSupportBranchDiameterAngleOver;
      target.HybridTreeSupportBodyInfillType = source.HybridTreeSupportBodyInfillType;
      target.HybridTreeSupportBodyInfillTypeOver = source.HybridTreeSupportBodyInfillTypeOver;
      target.HybridTreeSupportBodyFillDensity = source.HybridTreeSupportBodyFillDensity;
      target.HybridTreeSupportBodyFillDensityOver = source.HybridTreeSupportBodyFillDensityOver;
      target.HybridTreeSupportBodyFillAngle = source.HybridTreeSupportBodyFillAngle;
      target.HybridTreeSupportBodyFillAngleOver = source.HybridTreeSupportBodyFillAngleOver;
      target.HybridTreeSupportBodyFillAngleStep = source.HybridTreeSupportBodyFillAngleStep;
      target.HybridTreeSupportBodyFillAngleStepOver = source.HybridTreeSupportBodyFillAngleStepOver;
      target.HybridTreeSupportWallCount = source.HybridTreeSupportWallCount;
      target.HybridTreeSupportWallCountOver = source.HybridTreeSupportWallCountOver;
      target.HybridClassicSupportBodyInfillType = source.HybridClassicSupportBodyInfillType;
      target.HybridClassicSupportBodyInfillTypeOver = source.HybridClassicSupportBodyInfillTypeOver;
      target.HybridClassicSupportBasePatternSpacing = source.HybridClassicSupportBasePatternSpacing;
      target.HybridClassicSupportBasePatternSpacingOver = source.HybridClassicSupportBasePatternSpacingOver;
      target.HybridClassicSupportBaseFillAngle = source.HybridClassicSupportBaseFillAngle;
      target.HybridClassicSupportBaseFillAngleOver = source.HybridClassicSupportBaseFillAngleOver;
      target.HybridClassicSupportWallCount = source.HybridClassicSupportWallCount;
      target.HybridClassicSupportWallCountOver = source.HybridClassicSupportWallCountOver;
      target.HybridTreeInterfaceSupportInfillType = source.HybridTreeInterfaceSupportInfillType;
      target.HybridTreeInterfaceSupportInfillTypeOver = source.HybridTreeInterfaceSupportInfillTypeOver;
      target.HybridTreeSupportInterfaceFillAngle = source.HybridTreeSupportInterfaceFillAngle;
      target.HybridTreeSupportInterfaceFillAngleOver = source.HybridTreeSupportInterfaceFillAngleOver;
      target.HybridTreeSupportInterfaceFillAngleStep = source.HybridTreeSupportInterfaceFillAngleStep;
      target.HybridTreeSupportInterfaceFillAngleStepOver = source.HybridTreeSupportInterfaceFillAngleStepOver;
      target.HybridTreeSupportTopInterfaceSpacing = source.HybridTreeSupportTopInterfaceSpacing;
      target.HybridTreeSupportTopInterfaceSpacingOver = source.HybridTreeSupportTopInterfaceSpacingOver;
      target.HybridTreeSupportBottomInterfaceSpacing = source.HybridTreeSupportBottomInterfaceSpacing;
      target.HybridTreeSupportBottomInterfaceSpacingOver = source.HybridTreeSupportBottomInterfaceSpacingOver;
      target.HybridClassicInterfaceSupportInfillType = source.HybridClassicInterfaceSupportInfillType;
      target.HybridClassicInterfaceSupportInfillTypeOver = source.HybridClassicInterfaceSupportInfillTypeOver;
      target.HybridClassicSupportTopInterfaceSpacing = source.HybridClassicSupportTopInterfaceSpacing;
      target.HybridClassicSupportTopInterfaceSpacingOver = source.HybridClassicSupportTopInterfaceSpacingOver;
      target.HybridClassicSupportBottomInterfaceSpacing = source.HybridClassicSupportBottomInterfaceSpacing;
      target.HybridClassicSupportBottomInterfaceSpacingOver = source.HybridClassicSupportBottomInterfaceSpacingOver;
      // The auto brim switch and brim width are copied separately for the hybrid tree half and the
      // hybrid classic half.
      target.HybridTreeSupportAutoBrim = source.HybridTreeSupportAutoBrim;
      target.HybridTreeSupportAutoBrimOver = source.HybridTreeSupportAutoBrimOver;
      target.HybridTreeSupportBrimWidth = source.HybridTreeSupportBrimWidth;
      target.HybridTreeSupportBrimWidthOver = source.HybridTreeSupportBrimWidthOver;
      target.HybridClassicSupportAutoBrim = source.HybridClassicSupportAutoBrim;
      target.HybridClassicSupportAutoBrimOver = source.HybridClassicSupportAutoBrimOver;
      target.HybridClassicSupportBrimWidth = source.HybridClassicSupportBrimWidth;
      target.HybridClassicSupportBrimWidthOver = source.HybridClassicSupportBrimWidthOver;
      // These organic tree settings complement the organic branch angle, distance, diameter, tip
      // and density values that travel through the constructors.
      target.OrganicTreeSupportBodyInfillType = source.OrganicTreeSupportBodyInfillType;
      target.OrganicTreeSupportBodyInfillTypeOver = source.OrganicTreeSupportBodyInfillTypeOver;
      target.OrganicTreeSupportBodyFillDensity = source.OrganicTreeSupportBodyFillDensity;
      target.OrganicTreeSupportBodyFillDensityOver = source.OrganicTreeSupportBodyFillDensityOver;
      target.OrganicTreeSupportBodyFillAngle = source.OrganicTreeSupportBodyFillAngle;
      target.OrganicTreeSupportBodyFillAngleOver = source.OrganicTreeSupportBodyFillAngleOver;
      target.OrganicTreeSupportBodyFillAngleStep = source.OrganicTreeSupportBodyFillAngleStep;
      target.OrganicTreeSupportBodyFillAngleStepOver = source.OrganicTreeSupportBodyFillAngleStepOver;
      target.OrganicTreeSupportMode = source.OrganicTreeSupportMode;
      target.OrganicTreeSupportModeOver = source.OrganicTreeSupportModeOver;
      target.OrganicTreeSupportExpansion = source.OrganicTreeSupportExpansion;
      target.OrganicTreeSupportExpansionOver = source.OrganicTreeSupportExpansionOver;
      target.OrganicTreeSupportAutoBrim = source.OrganicTreeSupportAutoBrim;
      target.OrganicTreeSupportAutoBrimOver = source.OrganicTreeSupportAutoBrimOver;
      target.OrganicTreeSupportBrimWidth = source.OrganicTreeSupportBrimWidth;
      target.OrganicTreeSupportBrimWidthOver = source.OrganicTreeSupportBrimWidthOver;
      target.OrganicTreeSupportInterfaceFillAngle = source.OrganicTreeSupportInterfaceFillAngle;
      target.OrganicTreeSupportInterfaceFillAngleOver = source.OrganicTreeSupportInterfaceFillAngleOver;
      target.OrganicTreeSupportInterfaceFillAngleStep = source.OrganicTreeSupportInterfaceFillAngleStep;
      target.OrganicTreeSupportInterfaceFillAngleStepOver = source.OrganicTreeSupportInterfaceFillAngleStepOver;
      target.OrganicTreeSupportBranchDiameterAngle = source.OrganicTreeSupportBranchDiameterAngle;
      target.OrganicTreeSupportBranchDiameterAngleOver = source.OrganicTreeSupportBranchDiameterAngleOver;
      target.OrganicTreeSupportWallCount = source.OrganicTreeSupportWallCount;
      target.OrganicTreeSupportWallCountOver = source.OrganicTreeSupportWallCountOver;
      target.OrganicTreeSupportXYDistance = source.OrganicTreeSupportXYDistance;
      target.OrganicTreeSupportXYDistanceOver = source.OrganicTreeSupportXYDistanceOver;
      target.OrganicTreeSupportTopZDistance = source.OrganicTreeSupportTopZDistance;
      target.OrganicTreeSupportTopZDistanceOver = source.OrganicTreeSupportTopZDistanceOver;
      target.OrganicTreeSupportBottomZDistance = source.OrganicTreeSupportBottomZDistance;
      target.OrganicTreeSupportBottomZDistanceOver = source.OrganicTreeSupportBottomZDistanceOver;
      target.OrganicTreeInterfaceSupportInfillType = source.OrganicTreeInterfaceSupportInfillType;
      target.OrganicTreeInterfaceSupportInfillTypeOver = source.OrganicTreeInterfaceSupportInfillTypeOver;
      target.OrganicTreeSupportTopInterfaceSpacing = source.OrganicTreeSupportTopInterfaceSpacing;
      target.OrganicTreeSupportTopInterfaceSpacingOver = source.OrganicTreeSupportTopInterfaceSpacingOver;
      target.OrganicTreeSupportBottomInterfaceSpacing = source.OrganicTreeSupportBottomInterfaceSpacing;
      target.OrganicTreeSupportBottomInterfaceSpacingOver = source.OrganicTreeSupportBottomInterfaceSpacingOver;
      // The organic interface layer counts are copied as given; a zero or negative count is not
      // corrected here.
      target.OrganicTreeSupportTopInterfaceLayerCount = source.OrganicTreeSupportTopInterfaceLayerCount;
      target.OrganicTreeSupportTopInterfaceLayerCountOver = source.OrganicTreeSupportTopInterfaceLayerCountOver;
      target.OrganicTreeSupportBottomInterfaceLayerCount = source.OrganicTreeSupportBottomInterfaceLayerCount;
      target.OrganicTreeSupportBottomInterfaceLayerCountOver = source.OrganicTreeSupportBottomInterfaceLayerCountOver;
    }

    /// <summary>
    /// Copies gap fill and wall generation settings with their Overs, source first. The five
    /// GapFill base values may have been filled by ApplyMissingGapFillDefaults if the model came
    /// through NormalizeAfterJsonRead with JSON. The wall transition, wall distribution, minimum
    /// width, feature size and classic generator values get no defaults from the helpers in this
    /// class.
    /// </summary>
    private static void CopyGapFillFields(AuraModel.Profile source, AuraModel.Profile target) {
      target.GapFillEnabled = source.GapFillEnabled;
      target.GapFillEnabledOver = source.GapFillEnabledOver;
      target.GapFillFlowRatio = source.GapFillFlowRatio;
      target.GapFillFlowRatioOver = source.GapFillFlowRatioOver;
      target.GapFillWidthTransitionTolerance = source.GapFillWidthTransitionTolerance;
      target.GapFillWidthTransitionToleranceOver = source.GapFillWidthTransitionToleranceOver;
      target.GapFillMinLength = source.GapFillMinLength;
      target.GapFillMinLengthOver = source.GapFillMinLengthOver;
      target.GapFillSpeed = source.GapFillSpeed;
      target.GapFillSpeedOver = source.GapFillSpeedOver;
      // The wall transition settings follow the gap fill values but, unlike the five GapFill
      // properties, receive no default when they are absent from the JSON.
      target.WallTransitioningThresholdAngle = source.WallTransitioningThresholdAngle;
      target.WallTransitioningThresholdAngleOver = source.WallTransitioningThresholdAngleOver;
      target.WallTransitioningFilterMargin = source.WallTransitioningFilterMargin;
      target.WallTransitioningFilterMarginOver = source.WallTransitioningFilterMarginOver;
      target.WallTransitionLength = source.WallTransitionLength;
      target.WallTransitionLengthOver = source.WallTransitionLengthOver;
      target.WallDistributionCount = source.WallDistributionCount;
      target.WallDistributionCountOver = source.WallDistributionCountOver;
      target.MinimumWallWidth = source.MinimumWallWidth;
      target.MinimumWallWidthOver = source.MinimumWallWidthOver;
      target.MinimumFeatureSize = source.MinimumFeatureSize;
      target.MinimumFeatureSizeOver = source.MinimumFeatureSizeOver;
      // Neither argument is checked for null, so a null source or target throws at the first
      // assignment of this method rather than here.
      target.UseClassicWallGenerator = source.UseClassicWallGenerator;
      target.UseClassicWallGeneratorOver = source.UseClassicWallGeneratorOver;
    }
  }
}
