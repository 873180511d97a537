/*
 * Holds one immutable set of profile settings as private readonly fields of a record that extends
 * ProfileBaseDTO. Most settings appear twice: a plain value-typed field and a Nullable twin with
 * the same stem plus the suffix Nullable, so a reader of the pair can tell an absent setting
 * (null) from an explicit 0, false or zero-valued enum. Some settings exist only in the plain form
 * and some only in the Nullable form, so absence can be expressed for some and not others. Because
 * the type is a record, its generated Equals, GetHashCode and copy constructor take in every field
 * declared here, so adding a field or changing its type changes equality and with-copies for all
 * instances.
 */
using System.Text.Json;
namespace Aura.Models.DTO.Settings.TypedProfiles
{
    public partial record SpeedyProfileDTO : ProfileBaseDTO
    {
        /// <summary>
        /// This pair shows the layout used through most of the type. A bool holds only false or
        /// true, so false in _adaptiveLayerHeightEnabled cannot say whether false was chosen or
        /// nothing was given; bool? adds null and keeps that distinction. Being readonly, both
        /// fields can be assigned only during construction or initialization of the record.
        /// </summary>
        private readonly bool _adaptiveLayerHeightEnabled;
        private readonly bool? _adaptiveLayerHeightEnabledNullable;
        /// <summary>
        /// The plain field and its Nullable twin are separate storage, so assigning one does not
        /// change the other. For example, with only _adaptiveLayerHeightMinimumVariation set to
        /// 0.25, _adaptiveLayerHeightMinimumVariationNullable still reads null (HasValue false),
        /// and an unassigned plain double reads 0.0.
        /// </summary>
        private readonly double _adaptiveLayerHeightMinimumVariation;
        private readonly double? _adaptiveLayerHeightMinimumVariationNullable;
        private readonly double _adaptiveLayerHeightQuality;
        private readonly double? _adaptiveLayerHeightQualityNullable;
        private readonly double _adaptiveLayerHeightVariation;
        private readonly double? _adaptiveLayerHeightVariationNullable;
        /// <summary>
        /// An int field spans -2147483648 to 2147483647, and the declaration by itself carries no
        /// range check, so a negative or out-of-scale fan speed can be stored here as readily as a
        /// sensible one.
        /// </summary>
        private readonly int _bottomFanSpeed;
        private readonly int? _bottomFanSpeedNullable;
        private readonly double _maxPrintHeadTravelSpeed;
        private readonly double? _maxPrintHeadTravelSpeedNullable;
        private readonly double _minPrintHeadTravelSpeed;
        private readonly double? _minPrintHeadTravelSpeedNullable;
        /// <summary>
        /// Generated record equality compares every instance field with
        /// EqualityComparer&lt;T&gt;.Default, private ones included. Two instances that both hold
        /// _printBedTemperature = 60 but differ in _printBedTemperatureNullable (60 against null)
        /// are therefore not equal.
        /// </summary>
        private readonly double _printBedTemperature;
        private readonly double? _printBedTemperatureNullable;
        private readonly int _defaultFanSpeed;
        private readonly int? _defaultFanSpeedNullable;
        private readonly double _printTemperature;
        private readonly double? _printTemperatureNullable;
        private readonly double _retractionDistance;
        private readonly double? _retractionDistanceNullable;
        private readonly bool _arachneEnabled;
        private readonly bool? _arachneEnabledNullable;
        private readonly bool _beautyModelEnabled;
        private readonly bool? _beautyModelEnabledNullable;
        private readonly bool _bridgeSettingsEnabled;
        private readonly bool? _bridgeSettingsEnabledNullable;
        private readonly double _bridgeWallMaskExpansion;
        private readonly double? _bridgeWallMaskExpansionNullable;
        private readonly double _bridgeWallMinLength;
        private readonly double? _bridgeWallMinLengthNullable;
        private readonly int _brimWallLineCount;
        private readonly int? _brimWallLineCountNullable;
        private readonly double _bridgingMaxBridgeLength;
        private readonly double? _bridgingMaxBridgeLengthNullable;
        private readonly double _bridgingMaxThreshold;
        private readonly double? _bridgingMaxThresholdNullable;
        private readonly double _bridgingLineWidth;
        private readonly double? _bridgingLineWidthNullable;
        /// <summary>
        /// Enum-typed fields use fully qualified names from Aura2.Aura.Models.Enums here and from
        /// Aura2.SettingsDB.Enums further down; these are distinct enum types, so a value of one
        /// cannot go into a field of the other without an explicit cast. An unassigned enum field
        /// holds underlying value 0 whether or not a named member has that value, while the
        /// Nullable twin holds null.
        /// </summary>
        private readonly Aura2.Aura.Models.Enums.InfillType _infillType;
        private readonly Aura2.Aura.Models.Enums.InfillType? _infillTypeNullable;
        private readonly int _infillWallLineCount;
        private readonly int? _infillWallLineCountNullable;
        /// <summary>
        /// _lengthenInfill and the two spacing-increase fields after it have no Nullable twin, so a
        /// stored 0 here cannot be told apart from a setting never supplied.
        /// _modelTopInfillSpacingIncrease, three fields down, returns to the paired layout.
        /// </summary>
        private readonly int _lengthenInfill;
        private readonly double _modelBottomInfillSpacingIncrease;
        private readonly double _modelSidesInfillSpacingIncrease;
        private readonly double _modelTopInfillSpacingIncrease;
        private readonly double? _modelTopInfillSpacingIncreaseNullable;
        private readonly double _modelTopInfillSpeedAdjustment;
        private readonly double? _modelTopInfillSpeedAdjustmentNullable;
        private readonly double _modelTopLayerSpacingIncrease;
        private readonly double? _modelTopLayerSpacingIncreaseNullable;
        private readonly double _modelTopLayerSpeedAdjustment;
        private readonly double? _modelTopLayerSpeedAdjustmentNullable;
        private readonly double _modelWallXYSpacingIncrease;
        private readonly double? _modelWallXYSpacingIncreaseNullable;
        private readonly double _modelWallZSpacingIncrease;
        private readonly double? _modelWallZSpacingIncreaseNullable;
        private readonly double _randomIssue;
        private readonly double? _randomIssueNullable;
        private readonly double _raycastClientZOffset;
        private readonly double? _raycastClientZOffsetNullable;
        /// <summary>
        /// double equality in the generated record Equals goes through double.Equals, which treats
        /// NaN as equal to NaN and 0.0 as equal to -0.0; two records whose
        /// _raycastSimplificationCurvature are both NaN therefore still compare equal on this
        /// field.
        /// </summary>
        private readonly double _raycastSimplificationCurvature;
        private readonly double? _raycastSimplificationCurvatureNullable;
        private readonly int _raycastKernelSize;
        private readonly int? _raycastKernelSizeNullable;
        /// <summary>
        /// _raycastKernelSizeVertical is plain-only, unlike _raycastKernelSize just above it, so
        /// only the horizontal kernel size can record that no value was given.
        /// </summary>
        private readonly int _raycastKernelSizeVertical;
        private readonly double _raycastSimplificationDeviation;
        private readonly double? _raycastSimplificationDeviationNullable;
        private readonly double _raftFillLineSpacing;
        private readonly double? _raftFillLineSpacingNullable;
        private readonly int _raftFillLineCount;
        private readonly int? _raftFillLineCountNullable;
        private readonly int _raftSurfaceLayers;
        private readonly int? _raftSurfaceLayersNullable;
        private readonly double _raftSurfaceLineWidth;
        private readonly double? _raftSurfaceLineWidthNullable;
        private readonly double _raftSurfaceSpeed;
        private readonly double? _raftSurfaceSpeedNullable;
        private readonly double _raftBaseLineWidth;
        private readonly double? _raftBaseLineWidthNullable;
        private readonly double _raftBaseSpeed;
        private readonly double? _raftBaseSpeedNullable;
        private readonly double _raftMargin;
        private readonly double? _raftMarginNullable;
        private readonly int _raftBaseLayers;
        private readonly int? _raftBaseLayersNullable;
        private readonly bool _coastingEnable;
        private readonly bool? _coastingEnableNullable;
        private readonly bool _combTravelTrace;
        private readonly bool? _combTravelTraceNullable;
        private readonly int _combPreferredDistance;
        private readonly int? _combPreferredDistanceNullable;
        private readonly int _combWithinInfillMaxDistance;
        private readonly int? _combWithinInfillMaxDistanceNullable;
        private readonly double _combWithinInfillRetractRatio;
        private readonly double? _combWithinInfillRetractRatioNullable;
        /// <summary>
        /// Record equality also checks EqualityContract, the runtime type, and the fields of
        /// ProfileBaseDTO, so a SpeedyProfileDTO never equals an instance of a different record
        /// type even when every field they share matches.
        /// </summary>
        private readonly int _retractionCountMax;
        private readonly int? _retractionCountMaxNullable;
        private readonly double _coastingVolume;
        private readonly double? _coastingVolumeNullable;
        private readonly int _retractionExtrusionWindow;
        private readonly int? _retractionExtrusionWindowNullable;
        private readonly int _crossInfillPocketSize;
        private readonly int? _crossInfillPocketSizeNullable;
        /// <summary>
        /// This enum and _conicalSupportPattern come from Aura2.Aura.Models.Enums, while the
        /// concentric and gyroid pattern fields below use Aura2.SettingsDB.Enums; pattern values
        /// from those groups cannot be copied across without a cast.
        /// </summary>
        private readonly Aura2.Aura.Models.Enums.TreeInterfaceSupportInfillType _treeSupportInterfaceInfillPattern;
        private readonly Aura2.Aura.Models.Enums.TreeInterfaceSupportInfillType? _treeSupportInterfaceInfillPatternNullable;
        private readonly bool _compactSupportTip;
        private readonly bool? _compactSupportTipNullable;
        private readonly bool _coordinateSystemIsRelative;
        private readonly bool? _coordinateSystemIsRelativeNullable;
        private readonly double _compactSupportTolerance;
        private readonly double? _compactSupportToleranceNullable;
        private readonly double _coastingSpeed;
        private readonly double? _coastingSpeedNullable;
        private readonly bool _flipCycloidDirection;
        private readonly bool? _flipCycloidDirectionNullable;
        private readonly bool _flexibilityModelEnabled;
        private readonly bool? _flexibilityModelEnabledNullable;
        private readonly bool _fixHorribleUnionAll;
        private readonly bool? _fixHorribleUnionAllNullable;
        /// <summary>
        /// _fixHorribleUseExtensiveStitching and _fixHorribleExtensiveStitchingEnabled further down
        /// are separate fields with separate Nullable twins; equality and copies treat them
        /// independently, so they can disagree.
        /// </summary>
        private readonly bool _fixHorribleUseExtensiveStitching;
        private readonly bool? _fixHorribleUseExtensiveStitchingNullable;
        private readonly double _fixHorribleUnionAllConvexity;
        private readonly double? _fixHorribleUnionAllConvexityNullable;
        private readonly int _infillExtruderNumber;
        private readonly int? _infillExtruderNumberNullable;
        /// <summary>
        /// A with expression on this record starts from the generated copy constructor, which
        /// copies every field here, private readonly ones included, so both halves of a pair such
        /// as _holeRemovalEnabled and _holeRemovalEnabledNullable carry into the copy as they were.
        /// </summary>
        private readonly bool _holeRemovalEnabled;
        private readonly bool? _holeRemovalEnabledNullable;
        private readonly double _holeRemovalMaxSize;
        private readonly double? _holeRemovalMaxSizeNullable;
        private readonly double _holeHorizontalExpansion;
        private readonly double? _holeHorizontalExpansionNullable;
        private readonly bool _hollowingEnabled;
        private readonly bool? _hollowingEnabledNullable;
        private readonly double _hollowingWallThickness;
        private readonly double? _hollowingWallThicknessNullable;
        private readonly int _infillWipeDistance;
        private readonly int? _infillWipeDistanceNullable;
        private readonly bool _isSupportGenerator;
        private readonly bool? _isSupportGeneratorNullable;
        private readonly int _infillExcessiveStepsRetraction;
        private readonly int? _infillExcessiveStepsRetractionNullable;
        private readonly double _infillSparseDenseAdjustment;
        private readonly double? _infillSparseDenseAdjustmentNullable;
        private readonly int _infillExcessiveStepsRetractionPrevention;
        private readonly int? _infillExcessiveStepsRetractionPreventionNullable;
        /// <summary>
        /// _infillSkipTopLayers has both forms, while _infillSkipTopLayersButTransferPattern
        /// further down exists only as int?; the two are independent values.
        /// </summary>
        private readonly int _infillSkipTopLayers;
        private readonly int? _infillSkipTopLayersNullable;
        private readonly bool _outerWallOnly;
        private readonly bool? _outerWallOnlyNullable;
        private readonly double _minimumPrintingSpeed;
        private readonly double? _minimumPrintingSpeedNullable;
        private readonly double _normalResolution;
        private readonly double? _normalResolutionNullable;
        private readonly int _perimetersApproxSkipFirstNumLayers;
        private readonly int? _perimetersApproxSkipFirstNumLayersNullable;
        private readonly int _perimetersApproxSkipNumLayers;
        private readonly int? _perimetersApproxSkipNumLayersNullable;
        private readonly bool _pacifierEnabled;
        private readonly bool? _pacifierEnabledNullable;
        private readonly double _outlineVarianceCompensation;
        private readonly double? _outlineVarianceCompensationNullable;
        private readonly double _postVolumetricExtrusionTemperature;
        private readonly double? _postVolumetricExtrusionTemperatureNullable;
        /// <summary>
        /// The generated ToString of a record prints only public fields and properties, so none of
        /// these private fields show up in its output. Lifted comparisons on int? give false when
        /// either side is null, so a check like _peckDistanceNullable &gt; 0 is false for null as
        /// well as for 0.
        /// </summary>
        private readonly int _peckDistance;
        private readonly int? _peckDistanceNullable;
        private readonly int _qualityFactorExtrusionPrecision;
        private readonly int? _qualityFactorExtrusionPrecisionNullable;
        private readonly bool _concentricInfillFirstWall;
        private readonly bool? _concentricInfillFirstWallNullable;
        /// <summary>
        /// Four concentric blocks (infill, outset, skin and top) each carry a pattern enum, a speed
        /// adjustment and a spacing adjustment, all paired with Nullable twins; the inset block
        /// carries only speed and spacing. _concentricTopInfillType uses MicroInfillType rather
        /// than SolidInfillType, so it cannot take values from the other pattern fields without a
        /// cast.
        /// </summary>
        private readonly Aura2.SettingsDB.Enums.SolidInfillType _concentricInfillPatternForInset;
        private readonly Aura2.SettingsDB.Enums.SolidInfillType? _concentricInfillPatternForInsetNullable;
        private readonly double _concentricInfillSpeedAdjustment;
        private readonly double? _concentricInfillSpeedAdjustmentNullable;
        private readonly double _concentricInfillSpacingAdjustment;
        private readonly double? _concentricInfillSpacingAdjustmentNullable;
        private readonly int _concentricInfillTransitionerDistance;
        private readonly int? _concentricInfillTransitionerDistanceNullable;
        private readonly double _concentricInsetSpeedAdjustment;
        private readonly double? _concentricInsetSpeedAdjustmentNullable;
        private readonly double _concentricInsetSpacingAdjustment;
        private readonly double? _concentricInsetSpacingAdjustmentNullable;
        private readonly Aura2.SettingsDB.Enums.SolidInfillType _concentricOutsetInfillPattern;
        private readonly Aura2.SettingsDB.Enums.SolidInfillType? _concentricOutsetInfillPatternNullable;
        private readonly double _concentricOutsetSpeedAdjustment;
        private readonly double? _concentricOutsetSpeedAdjustmentNullable;
        private readonly double _concentricOutsetSpacingAdjustment;
        private readonly double? _concentricOutsetSpacingAdjustmentNullable;
        private readonly int _concentricOutsetTransitionerDistance;
        private readonly int? _concentricOutsetTransitionerDistanceNullable;
        /// <summary>
        /// _concentricSpacingAdjust and _concentricSpeedAdjust are distinct from the per-region
        /// Adjustment fields around them; nothing in these declarations combines them, so each
        /// holds its own value.
        /// </summary>
        private readonly double _concentricSpacingAdjust;
        private readonly double? _concentricSpacingAdjustNullable;
        private readonly double _concentricSpeedAdjust;
        private readonly double? _concentricSpeedAdjustNullable;
        private readonly Aura2.SettingsDB.Enums.SolidInfillType _concentricSkinInfillPattern;
        private readonly Aura2.SettingsDB.Enums.SolidInfillType? _concentricSkinInfillPatternNullable;
        private readonly double _concentricSkinSpeedAdjustment;
        private readonly double? _concentricSkinSpeedAdjustmentNullable;
        private readonly double _concentricSkinSpacingAdjustment;
        private readonly double? _concentricSkinSpacingAdjustmentNullable;
        private readonly int _concentricSkinLines;
        private readonly int? _concentricSkinLinesNullable;
        private readonly double _concentricSkinWidthFactor;
        private readonly double? _concentricSkinWidthFactorNullable;
        private readonly double _concentricTopSpeedAdjust;
        private readonly double? _concentricTopSpeedAdjustNullable;
        private readonly Aura2.SettingsDB.Enums.MicroInfillType _concentricTopInfillType;
        private readonly Aura2.SettingsDB.Enums.MicroInfillType? _concentricTopInfillTypeNullable;
        private readonly double _concentricTopSpacingAdjust;
        private readonly double? _concentricTopSpacingAdjustNullable;
        private readonly int _concentricTopWallManualLines;
        private readonly int? _concentricTopWallManualLinesNullable;
        private readonly double _concentricTopWallSpeedAdjust;
        private readonly double? _concentricTopWallSpeedAdjustNullable;
        private readonly double _concentricTopWallWidthFactor;
        private readonly double? _concentricTopWallWidthFactorNullable;
        private readonly double _concentricTopWallOverlap;
        private readonly double? _concentricTopWallOverlapNullable;
        private readonly bool _coneSupportEnable;
        private readonly bool? _coneSupportEnableNullable;
        private readonly double _coneSupportRatio;
        private readonly double? _coneSupportRatioNullable;
        private readonly double _coneSupportMinWidth;
        private readonly double? _coneSupportMinWidthNullable;
        /// <summary>
        /// SupportInfillType is yet another enum type, separate from InfillType and
        /// TreeInterfaceSupportInfillType even though all come from the same namespace.
        /// </summary>
        private readonly Aura2.Aura.Models.Enums.SupportInfillType _conicalSupportPattern;
        private readonly Aura2.Aura.Models.Enums.SupportInfillType? _conicalSupportPatternNullable;
        private readonly double _coolAtMinLayerTimePowerLevel;
        private readonly double? _coolAtMinLayerTimePowerLevelNullable;
        private readonly double _coolAtPartialPowerPowerLevel;
        private readonly double? _coolAtPartialPowerPowerLevelNullable;
        /// <summary>
        /// _coolAtPartialPowerPowerX and _coolAtPartialPowerPowerY are independent ints with their
        /// own Nullable twins, so one can be null while the other holds a value.
        /// </summary>
        private readonly int _coolAtPartialPowerPowerX;
        private readonly int? _coolAtPartialPowerPowerXNullable;
        private readonly int _coolAtPartialPowerPowerY;
        private readonly int? _coolAtPartialPowerPowerYNullable;
        private readonly bool _coolHeadLift;
        private readonly bool? _coolHeadLiftNullable;
        private readonly int _coolingInitialLayerSpeed;
        private readonly int? _coolingInitialLayerSpeedNullable;
        private readonly double _coolingInitialLayerFanPercent;
        private readonly double? _coolingInitialLayerFanPercentNullable;
        private readonly double _coolingMinLayerTime;
        private readonly double? _coolingMinLayerTimeNullable;
        /// <summary>
        /// Lifted arithmetic on double? propagates null: when _coolingMinSpeedNullable is null, an
        /// expression like _coolingMinSpeedNullable * 2 is also null rather than 0, whereas the
        /// same arithmetic on _coolingMinSpeed gives 0.0 when it holds 0.
        /// </summary>
        private readonly double _coolingMinSpeed;
        private readonly double? _coolingMinSpeedNullable;
        private readonly double _coolingOutsideDiameter;
        private readonly double? _coolingOutsideDiameterNullable;
        private readonly double _coolingSignificantPartDiameter;
        private readonly double? _coolingSignificantPartDiameterNullable;
        private readonly bool _coolPrintLayerFanSpeedEnable;
        private readonly bool? _coolPrintLayerFanSpeedEnableNullable;
        private readonly bool _crossDeviation;
        private readonly bool? _crossDeviationNullable;
        private readonly double _coolPrintLayerFanSpeedMinSpeed;
        private readonly double? _coolPrintLayerFanSpeedMinSpeedNullable;
        private readonly double _coolPrintLayerFanSpeedPowerLevel;
        private readonly double? _coolPrintLayerFanSpeedPowerLevelNullable;
        private readonly double _coolTableSimplifyCurvature;
        private readonly double? _coolTableSimplifyCurvatureNullable;
        private readonly double _coolTableSimplifyDeviation;
        private readonly double? _coolTableSimplifyDeviationNullable;
        private readonly int _crossInfillDensityImage;
        private readonly int? _crossInfillDensityImageNullable;
        private readonly int _coolingStepsPerRegion;
        private readonly int? _coolingStepsPerRegionNullable;
        private readonly int _coolingStepsPerRotation;
        private readonly int? _coolingStepsPerRotationNullable;
        private readonly int _crossInfillSubdivisions;
        private readonly int? _crossInfillSubdivisionsNullable;
        /// <summary>
        /// From _supportExtruderNumber through _extruderPrimeY each setting exists only as a
        /// Nullable field with no plain twin, so null is the only marker of absence and a reader
        /// must handle HasValue being false. An int? holding 0 is a present value, not absence.
        /// </summary>
        private readonly int? _supportExtruderNumber;
        private readonly int? _supportInfillExtruderNumber;
        private readonly int? _supportInterfaceExtruderNumber;
        private readonly int? _supportRoofExtruderNumber;
        private readonly int? _supportBottomExtruderNumber;
        private readonly int? _adhesionExtruderNumber;
        private readonly int? _wallExtruderNumber;
        private readonly int? _outerWallExtruderNumber;
        private readonly int? _innerWallExtruderNumber;
        private readonly int? _topBottomExtruderNumber;
        /// <summary>
        /// The extruder offset, start, end and prime coordinates come as X/Y pairs of double?, and
        /// each coordinate can be null on its own, so a pair with X set and Y null can be stored.
        /// </summary>
        private readonly double? _extruderOffsetX;
        private readonly double? _extruderOffsetY;
        private readonly double? _extruderStartX;
        private readonly double? _extruderStartY;
        private readonly double? _extruderEndX;
        private readonly double? _extruderEndY;
        private readonly double? _extruderPrimeX;
        private readonly double? _extruderPrimeY;
        private readonly double _deltaSliceCoolingTimer;
        private readonly double? _deltaSliceCoolingTimerNullable;
        private readonly bool _deltaSliceZBackup;
        private readonly bool? _deltaSliceZBackupNullable;
        private readonly bool _deltaSliceZBackupIgnoreInFirstLayer;
        private readonly bool? _deltaSliceZBackupIgnoreInFirstLayerNullable;
        /// <summary>
        /// _deltaSliceRetractionArmLength and _deltaSliceServoMovingAngle are declared ahead of
        /// both their Nullable twins, so here the pairing goes by name stem rather than by adjacent
        /// position.
        /// </summary>
        private readonly double _deltaSliceRetractionArmLength;
        private readonly double _deltaSliceServoMovingAngle;
        private readonly double? _deltaSliceRetractionArmLengthNullable;
        private readonly double? _deltaSliceServoMovingAngleNullable;
        private readonly double _deltaSliceZDownAfterTool;
        private readonly double? _deltaSliceZDownAfterToolNullable;
        private readonly double _deltaSliceZDownBeforeTool;
        private readonly double? _deltaSliceZDownBeforeToolNullable;
        private readonly bool _doCollisionCheck;
        private readonly bool? _doCollisionCheckNullable;
        private readonly double _deltaSliceZOffset;
        private readonly double? _deltaSliceZOffsetNullable;
        private readonly double _deltaSlicePrimeZPosition;
        private readonly double? _deltaSlicePrimeZPositionNullable;
        private readonly double _deltaSliceRetractVelocity;
        private readonly double? _deltaSliceRetractVelocityNullable;
        private readonly double _failExponentBulgeOrDent;
        private readonly double? _failExponentBulgeOrDentNullable;
        private readonly int _displayMenuDelay;
        private readonly int? _displayMenuDelayNullable;
        private readonly int _differentModelMaxSize;
        private readonly int? _differentModelMaxSizeNullable;
        private readonly int _differentModelMinSize;
        private readonly int? _differentModelMinSizeNullable;
        private readonly double _feedRate;
        private readonly double? _feedRateNullable;
        private readonly double _feedRateMultiplier;
        private readonly double? _feedRateMultiplierNullable;
        private readonly int _doublePlateDistance;
        private readonly int? _doublePlateDistanceNullable;
        private readonly int _cutoffMinArea;
        private readonly int? _cutoffMinAreaNullable;
        /// <summary>
        /// This flag is a separate field from _fixHorribleUseExtensiveStitching declared earlier,
        /// with its own Nullable twin, so the two can hold different values in one instance.
        /// </summary>
        private readonly bool _fixHorribleExtensiveStitchingEnabled;
        private readonly bool? _fixHorribleExtensiveStitchingEnabledNullable;
        private readonly bool _flipUp;
        private readonly bool? _flipUpNullable;
        private readonly double _floatingHorizontalExpansion;
        private readonly double? _floatingHorizontalExpansionNullable;
        private readonly double _foamHeight;
        private readonly double? _foamHeightNullable;
        private readonly double _filamentDiameter;
        private readonly double? _filamentDiameterNullable;
        private readonly double _hidingXY;
        private readonly double? _hidingXYNullable;
        private readonly double _hidingZ;
        private readonly double? _hidingZNullable;
        private readonly int _infillRandomExcessiveStepType;
        private readonly int? _infillRandomExcessiveStepTypeNullable;
        /// <summary>
        /// _minimizeExtruderSwitchesDebugPath and _infillSkipTopLayersButTransferPattern are int?
        /// only; a reader that needs a number must decide what null means, since no plain
        /// counterpart supplies a fallback.
        /// </summary>
        private readonly int? _minimizeExtruderSwitchesDebugPath;
        private readonly int? _infillSkipTopLayersButTransferPattern;
        private readonly bool _holeHorizontalExpansionEnabled;
        private readonly bool? _holeHorizontalExpansionEnabledNullable;
        private readonly bool _jerkLimitDifferentiateSpeedLimitEnabled;
        private readonly bool? _jerkLimitDifferentiateSpeedLimitEnabledNullable;
        private readonly double _jerkLimitDifferentiateSpeedLimitStart;
        private readonly double? _jerkLimitDifferentiateSpeedLimitStartNullable;
        private readonly double _jerkLimitDifferentiateSpeedLimitStepSize;
        private readonly double? _jerkLimitDifferentiateSpeedLimitStepSizeNullable;
        private readonly double _jerkLimitMax;
        private readonly double? _jerkLimitMaxNullable;
        private readonly double _hidingZGapOverride;
        private readonly double? _hidingZGapOverrideNullable;
        private readonly double _infillSparseDenseOverlap;
        private readonly double? _infillSparseDenseOverlapNullable;
        private readonly double _supportAngle;
        private readonly double? _supportAngleNullable;
        private readonly double _minimumDeviationBeforeJerk;
        private readonly double? _minimumDeviationBeforeJerkNullable;
        /// <summary>
        /// From _minimizeExtruderSwitchesDebug to
        /// _minimumSurfaceAreaToCutOffDirectionalSlicingThreshold the fields are again
        /// Nullable-only, mixing bool?, int? and double?;
        /// _minimumSurfaceAreaToCutOffDirectionalSlicingEnabled being null is a third state besides
        /// true and false.
        /// </summary>
        private readonly bool? _minimizeExtruderSwitchesDebug;
        private readonly int? _jerkLimitDifferentiateSpeedLimitSteps;
        private readonly double? _minimumDeviatedZ;
        private readonly bool? _minimumSurfaceAreaToCutOffDirectionalSlicingEnabled;
        private readonly int? _overhangThresholdPointsCount;
        private readonly double? _minimumSurfaceAreaToCutOffDirectionalSlicingThreshold;
        /// <summary>
        /// From _minY to _overhangThreshold the settings are plain doubles with no Nullable twin;
        /// each reads 0.0 when unassigned, and 0.0 is also an ordinary value, so absence is not
        /// recorded for them. _minZoomRetractPause, _minZoomRetractPause2 and _minZoomRetractPause3
        /// are three independent fields.
        /// </summary>
        private readonly double _minY;
        private readonly double _minZ;
        private readonly double _minZoomRetractPause;
        private readonly double _minZoomRetractPause2;
        private readonly double _minZoomRetractPause3;
        private readonly double _mirrorPass;
        private readonly double _mirrorPlane;
        private readonly double _mirrorPointOmega;
        private readonly double _mirrorPointTheta;
        private readonly double _mirrorPointX;
        private readonly double _mirrorPointY;
        private readonly double _modelApproximationCircularFillPercentage;
        private readonly double _overhangThreshold;
        /// <summary>
        /// The gyroid settings repeat one block for infill, inset, outset and skin-top: a
        /// SolidInfillType pattern, speed, spacing and width-factor doubles and a line count, plus
        /// overlap and flow for the first three but not skin-top. Every member of these four blocks
        /// has a Nullable twin.
        /// </summary>
        private readonly Aura2.SettingsDB.Enums.SolidInfillType _gyroidInfillPattern;
        private readonly Aura2.SettingsDB.Enums.SolidInfillType? _gyroidInfillPatternNullable;
        private readonly double _gyroidInfillSpeedAdjustment;
        private readonly double? _gyroidInfillSpeedAdjustmentNullable;
        private readonly double _gyroidInfillSpacingAdjustment;
        private readonly double? _gyroidInfillSpacingAdjustmentNullable;
        private readonly double _gyroidInfillWidthFactor;
        private readonly double? _gyroidInfillWidthFactorNullable;
        private readonly int _gyroidInfillLines;
        private readonly int? _gyroidInfillLinesNullable;
        private readonly double _gyroidInfillOverlap;
        private readonly double? _gyroidInfillOverlapNullable;
        private readonly double _gyroidInfillFlow;
        private readonly double? _gyroidInfillFlowNullable;
        private readonly Aura2.SettingsDB.Enums.SolidInfillType _gyroidInsetPattern;
        private readonly Aura2.SettingsDB.Enums.SolidInfillType? _gyroidInsetPatternNullable;
        private readonly double _gyroidInsetSpeedAdjustment;
        private readonly double? _gyroidInsetSpeedAdjustmentNullable;
        private readonly double _gyroidInsetSpacingAdjustment;
        private readonly double? _gyroidInsetSpacingAdjustmentNullable;
        private readonly double _gyroidInsetWidthFactor;
        private readonly double? _gyroidInsetWidthFactorNullable;
        private readonly int _gyroidInsetLines;
        private readonly int? _gyroidInsetLinesNullable;
        private readonly double _gyroidInsetOverlap;
        private readonly double? _gyroidInsetOverlapNullable;
        private readonly double _gyroidInsetFlow;
        private readonly double? _gyroidInsetFlowNullable;
        private readonly Aura2.SettingsDB.Enums.SolidInfillType _gyroidOutsetPattern;
        private readonly Aura2.SettingsDB.Enums.SolidInfillType? _gyroidOutsetPatternNullable;
        private readonly double _gyroidOutsetSpeedAdjustment;
        private readonly double? _gyroidOutsetSpeedAdjustmentNullable;
        private readonly double _gyroidOutsetSpacingAdjustment;
        private readonly double? _gyroidOutsetSpacingAdjustmentNullable;
        private readonly double _gyroidOutsetWidthFactor;
        private readonly double? _gyroidOutsetWidthFactorNullable;
        private readonly int _gyroidOutsetLines;
        private readonly int? _gyroidOutsetLinesNullable;
        private readonly double _gyroidOutsetOverlap;
        private readonly double? _gyroidOutsetOverlapNullable;
        private readonly double _gyroidOutsetFlow;
        private readonly double? _gyroidOutsetFlowNullable;
        private readonly Aura2.SettingsDB.Enums.SolidInfillType _gyroidSkinTopInfillPattern;
        private readonly Aura2.SettingsDB.Enums.SolidInfillType? _gyroidSkinTopInfillPatternNullable;
        private readonly double _gyroidSkinTopSpeedAdjustment;
        private readonly double? _gyroidSkinTopSpeedAdjustmentNullable;
        private readonly double _gyroidSkinTopSpacingAdjustment;
        private readonly double? _gyroidSkinTopSpacingAdjustmentNullable;
        private readonly double _gyroidSkinTopWidthFactor;
        private readonly double? _gyroidSkinTopWidthFactorNullable;
        private readonly int _gyroidSkinTopLines;
        private readonly int? _gyroidSkinTopLinesNullable;
        /// <summary>
        /// _gyroidTop0Lines, _gyroidTop1Lines and _gyroidTop2Lines are three separate fields rather
        /// than an indexed collection, so each index has to be read or set by its own name; the
        /// Top0 to Top2 speed and spacing adjustments below follow the same scheme.
        /// </summary>
        private readonly int _gyroidTop0Lines;
        private readonly int? _gyroidTop0LinesNullable;
        private readonly int _gyroidTop1Lines;
        private readonly int? _gyroidTop1LinesNullable;
        private readonly int _gyroidTop2Lines;
        private readonly int? _gyroidTop2LinesNullable;
        private readonly int _gyroidBottomLines;
        private readonly int? _gyroidBottomLinesNullable;
        private readonly int _gyroidSkinTransitionLayers;
        private readonly int? _gyroidSkinTransitionLayersNullable;
        private readonly bool _gyroidConnectLines;
        private readonly bool? _gyroidConnectLinesNullable;
        private readonly bool _gyroidFlipDirection;
        private readonly bool? _gyroidFlipDirectionNullable;
        private readonly bool _gyroidSkinEnabled;
        private readonly bool? _gyroidSkinEnabledNullable;
        private readonly double _gyroidSkinOverlap;
        private readonly double? _gyroidSkinOverlapNullable;
        /// <summary>
        /// _gcodeMoveFanCommand sits among the gyroid fields but its name follows neither the
        /// gyroid prefix nor any gyroid block; placement in the declaration list has no effect on
        /// how it is stored.
        /// </summary>
        private readonly bool _gcodeMoveFanCommand;
        private readonly bool? _gcodeMoveFanCommandNullable;
        private readonly double _gyroidTop0SpeedAdjustment;
        private readonly double? _gyroidTop0SpeedAdjustmentNullable;
        private readonly double _gyroidTop1SpeedAdjustment;
        private readonly double? _gyroidTop1SpeedAdjustmentNullable;
        private readonly double _gyroidTop2SpeedAdjustment;
        private readonly double? _gyroidTop2SpeedAdjustmentNullable;
        private readonly double _gyroidTop0SpacingAdjustment;
        private readonly double? _gyroidTop0SpacingAdjustmentNullable;
        private readonly double _gyroidTop1SpacingAdjustment;
        private readonly double? _gyroidTop1SpacingAdjustmentNullable;
        private readonly double _gyroidTop2SpacingAdjustment;
        private readonly double? _gyroidTop2SpacingAdjustmentNullable;
        /// <summary>
        /// The _gyroidTop fields (pattern, speed, spacing, lines, width factor, overlap, flow) are
        /// distinct from the _gyroidSkinTop fields declared earlier, and from the numbered Top0 to
        /// Top2 fields; a value set in one group does not appear in the others.
        /// </summary>
        private readonly Aura2.SettingsDB.Enums.SolidInfillType _gyroidTopInfillPattern;
        private readonly Aura2.SettingsDB.Enums.SolidInfillType? _gyroidTopInfillPatternNullable;
        private readonly double _gyroidTopSpeedAdjustment;
        private readonly double? _gyroidTopSpeedAdjustmentNullable;
        private readonly double _gyroidTopSpacingAdjustment;
        private readonly double? _gyroidTopSpacingAdjustmentNullable;
        private readonly int _gyroidTopLines;
        private readonly int? _gyroidTopLinesNullable;
        private readonly double _gyroidTopWidthFactor;
        private readonly double? _gyroidTopWidthFactorNullable;
        private readonly double _gyroidTopOverlap;
        private readonly double? _gyroidTopOverlapNullable;
        private readonly double _gyroidTopFlow;
        private readonly double? _gyroidTopFlowNullable;
        /// <summary>
        /// _gyroidTopEnabled is a plain bool with no Nullable twin, unlike _gyroidSkinEnabled, so
        /// false here covers both a disabled setting and one never supplied.
        /// </summary>
        private readonly bool _gyroidTopEnabled;
        /// <summary>
        /// _holeMinimumSize is plain-only, while _holeRemovalMaxSize has a Nullable twin; a 0.0
        /// here cannot be distinguished from an absent value.
        /// </summary>
        private readonly double _holeMinimumSize;
    }
}
