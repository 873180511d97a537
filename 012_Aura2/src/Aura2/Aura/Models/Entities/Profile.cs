/*
 * Stores a large set of named settings: brim, infill, wall, support, fiber, wipe-tower and G-code
 * values. Most settings are held twice, as a committed value and a nullable pending value whose
 * name ends in Over. Values come in through the long constructor, through Create, which seeds each
 * committed value from the DefaultValue members of ProfileLimits.Create(), or through the public
 * setters. FixChanges copies every non-null Over onto its committed value and then clears the
 * Overs through ResetChanges. FixChangesSetup and ResetChangesSetup do the same for a smaller
 * group of counts, fiber infill values and generate switches. CheckAngles parses comma-separated
 * text into whole-number angles.
 */
using Aura2.Aura.Models.Limits;
using Aura2.Aura.Models.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.Aura.Models.Entities;

public class Profile : ISetting
{
    #region Fields

    /// <summary>
    /// Readonly, and written only through the private init accessor of Edition. Create does not
    /// assign Edition, so a profile made there keeps default(Edition). Only the long constructor
    /// takes an explicit edition.
    /// </summary>
    private readonly Edition _edition;
    /// <summary>
    /// Readonly like _edition and written only through the init accessor of IsBelmetoApproved. The
    /// object initializer in Create sets it to false; the long constructor takes it from
    /// isBelmetoApproved.
    /// </summary>
    private readonly bool _isBelmetoApproved;
    /// <summary>
    /// Has no Over partner, so FixChanges, FixChangesSetup and both reset methods never touch it.
    /// Only the constructor, Create and the public setter write it.
    /// </summary>
    private int _version;
    /// <summary>
    /// First of the paired fields: _name holds the committed value and _nameOver the pending one.
    /// Every pair below follows this pattern. The Over field has the same type made nullable, and
    /// null in it means nothing is pending for that setting.
    /// </summary>
    private string? _name;
    private string? _nameOver;
    private bool _isUniversal;
    private bool? _isUniversalOver;
    private bool _generateBrim;
    private bool? _generateBrimOver;
    private bool _generateBrimInHoles;
    private bool? _generateBrimInHolesOver;
    private double _brimEWCoeff;
    private double? _brimEWCoeffOver;
    private double _brimExtrusionMultP;
    private double? _brimExtrusionMultPOver;
    private int _brimLoops;
    private int? _brimLoopsOver;
    private double _brimDistanceToPart;
    private double? _brimDistanceToPartOver;
    private double _infillFCellularEW;
    private double? _infillFCellularEWOver;
    private double _infillFCellularExtrusionFPercent;
    private double? _infillFCellularExtrusionFPercentOver;
    private double _infillFCellularSpeedCoeff;
    private double? _infillFCellularSpeedCoeffOver;
    private double _infillFCellularMinSegmentLength;
    private double? _infillFCellularMinSegmentLengthOver;
    private double _infillFCellularExtendIntoPerimeters;
    private double? _infillFCellularExtendIntoPerimetersOver;
    private double _infillPCellularExtrusionMultP;
    private double? _infillPCellularExtrusionMultPOver;
    private double _infillPCellularEWCoeff;
    private double? _infillPCellularEWCoeffOver;
    private InfillType _infillPCellularFillType;
    private InfillType? _infillPCellularFillTypeOver;
    private int _infillPCellularFillDensity;
    private int? _infillPCellularFillDensityOver;
    private double _infillPCellularFillAngle;
    private double? _infillPCellularFillAngleOver;
    private double _infillPCellularFillAngleStep;
    private double? _infillPCellularFillAngleStepOver;
    private int _infillPCellularSpeed;
    private int? _infillPCellularSpeedOver;
    /// <summary>
    /// Has no Over field and is set by neither constructor nor Create. It stays 0 until something
    /// assigns Inset0PrintOrder, and its name is absent from OverPropertyNames.
    /// </summary>
    private int _inset0PrintOrder;
    private double _inset0ExtrusionMultP;
    private double? _inset0ExtrusionMultPOver;
    private double _inset0EWCoeff;
    private double? _inset0EWCoeffOver;
    private int _inset0Count;
    private int? _inset0CountOver;
    private int _inset0Speed;
    private int? _inset0SpeedOver;
    private double _outerContourExpansion;
    private double? _outerContourExpansionOver;
    private double _holesExpansion;
    private double? _holesExpansionOver;
    private double _flExtrusionMultP;
    private double? _flExtrusionMultPOver;
    /// <summary>
    /// Backs FLEWCoeff; the long constructor feeds it from its flewCoeff parameter.
    /// </summary>
    private double _flewCoeff;
    private double? _flewCoeffOver;
    private double _flThickness;
    private double? _flThicknessOver;
    private int _flSpeed;
    private int? _flSpeedOver;
    private double _fiberFlExtrusionMultP;
    private double? _fiberFlExtrusionMultPOver;
    private double _fiberFlewCoeff;
    private double? _fiberFlewCoeffOver;
    private double _fiberFlThickness;
    private double? _fiberFlThicknessOver;
    private double _fiberFLSpeedCoeff;
    private double? _fiberFLSpeedCoeffOver;
    private bool _generateSupportTopInterface;
    private bool? _generateSupportTopInterfaceOver;
    private bool _generateSupportBottomInterface;
    private bool? _generateSupportBottomInterfaceOver;
    private int _supportTopInterfaceLayerCount;
    private int? _supportTopInterfaceLayerCountOver;
    private int _supportBottomInterfaceLayerCount;
    private int? _supportBottomInterfaceLayerCountOver;
    /// <summary>
    /// The name ending MultrP is used identically in the property, the constructor parameter,
    /// Create's limit lookup and OverPropertyNames. Renaming it means changing every one of them
    /// together.
    /// </summary>
    private double _supportInterfaceExtrusionMultrP;
    private double? _supportInterfaceExtrusionMultrPOver;
    private int _supportInterfaceShellLoopsCount;
    private int? _supportInterfaceShellLoopsCountOver;
    private double _supportInterfaceEWCoeff;
    private double? _supportInterfaceEWCoeffOver;
    private int _supportInterfaceFillDensity;
    private int? _supportInterfaceFillDensityOver;
    private int _supportInterfaceSpeed;
    private int? _supportInterfaceSpeedOver;
    private TreeInterfaceSupportInfillType _supportInterfaceFillType;
    private TreeInterfaceSupportInfillType? _supportInterfaceFillTypeOver;
    private double _macroLayerHeight;
    private double? _macroLayerHeightOver;
    private int _inset0RatioToMacro;
    private int? _inset0RatioToMacroOver;
    /// <summary>
    /// Backs InsetXPRatioToMacro; the field name differs from the property only in letter case.
    /// </summary>
    private int _insetXpratioToMacro;
    private int? _insetXpratioToMacroOver;
    private int _infillRatioToMacro;
    private int? _infillRatioToMacroOver;
    private int _supportThickRatioToMacro;
    private int? _supportThickRatioToMacroOver;
    private bool _doZHop;
    private bool? _doZHopOver;
    private bool _doAvoidCrossingPerimeters;
    private bool? _doAvoidCrossingPerimetersOver;
    private double _avoidCrossingInnerOffsetCoeff;
    private double? _avoidCrossingInnerOffsetCoeffOver;
    private double _avoidCrossingOuterOffsetCoeff;
    private double? _avoidCrossingOuterOffsetCoeffOver;
    private bool _doRetractOnlyWhenCrossingPerimeters;
    private bool? _doRetractOnlyWhenCrossingPerimetersOver;
    private bool _doRetractOnLayerChange;
    private bool? _doRetractOnLayerChangeOver;
    private bool _doCoastAtEnd;
    private bool? _doCoastAtEndOver;
    /// <summary>
    /// Neither this field nor _wipeSpeedPercentOver is a constructor parameter. Only Create or the
    /// WipeSpeedPercent setter gives the committed value anything other than 0.
    /// </summary>
    private double _wipeSpeedPercent;
    private double? _wipeSpeedPercentOver;
    /// <summary>
    /// The only private field with an initializer. Neither constructor sets
    /// UseCurrentPrintSpeedForWipe, so a profile they build keeps true here. Create overwrites it
    /// with a limit default.
    /// </summary>
    private bool _useCurrentPrintSpeedForWipe = true;
    private bool? _useCurrentPrintSpeedForWipeOver;
    private bool _doWipeNozzle;
    private bool? _doWipeNozzleOver;
    private double _infillExtensionIntoPerimeters;
    private double? _infillExtensionIntoPerimetersOver;
    private int _minLayerTimeForSlowing;
    private int? _minLayerTimeForSlowingOver;
    private double _trimGapRatio;
    private double? _trimGapRatioOver;
    private string? _startGCode;
    private string? _startGCodeOver;
    private string? _endGCode;
    private string? _endGCodeOver;
    private string? _description;
    private string? _descriptionOver;
    private bool _generateOverhangInsets;
    private bool? _generateOverhangInsetsOver;
    private double _overhangInsetPFlowMultiplier;
    private double? _overhangInsetPFlowMultiplierOver;
    private int _overhangInsetPSpeed;
    private int? _overhangInsetPSpeedOver;
    private bool _generateOverhangInfill;
    private bool? _generateOverhangInfillOver;
    private int _overhangInfillTemperatureShift;
    private int? _overhangInfillTemperatureShiftOver;
    private double _overhangInfillPExtrusionMult;
    private double? _overhangInfillPExtrusionMultOver;
    private int _overhangInfillPSpeed;
    private int? _overhangInfillPSpeedOver;
    private int _overhangInfillPFanSpeed;
    private int? _overhangInfillPFanSpeedOver;
    private bool _overhangInfillPOverrideFanSpeed;
    private bool? _overhangInfillPOverrideFanSpeedOver;
    /// <summary>
    /// Backs InsetXPExtrusionMultP. The next pairs back InsetXPEWCoeff, InsetXPCount and
    /// InsetXPSpeed, whose field names differ from the property names in casing.
    /// </summary>
    private double _insetXPextrusionMultP;
    private double? _insetXPextrusionMultPOver;
    private double _insetXPewCoeff;
    private double? _insetXPewCoeffOver;
    private int _insetXPCount;
    private int? _insetXPCountOver;
    private int _insetXPSpeed;
    private int? _insetXPSpeedOver;
    private bool _fiberDoZHopAfterCut;
    private bool? _fiberDoZHopAfterCutOver;
    private FiberPrintOrder _fiberPrintOrder;
    private FiberPrintOrder? _fiberPrintOrderOver;
    private int _fiberStartMaxSpeed;
    private int? _fiberStartMaxSpeedOver;
    private int _fiberStartMinSpeed;
    private int? _fiberStartMinSpeedOver;
    private int _fiberStartMinLimitSpeed;
    private int? _fiberStartMinLimitSpeedOver;
    private int _fiberNormalMaxSpeed;
    private int? _fiberNormalMaxSpeedOver;
    private int _fiberNormalMinSpeed;
    private int? _fiberNormalMinSpeedOver;
    private int _fiberNormalMinLimitSpeed;
    private int? _fiberNormalMinLimitSpeedOver;
    private int _fiberFinishMaxSpeed;
    private int? _fiberFinishMaxSpeedOver;
    private int _fiberFinishMinSpeed;
    private int? _fiberFinishMinSpeedOver;
    private int _fiberFinishMinLimitSpeed;
    private int? _fiberFinishMinLimitSpeedOver;
    private bool _overrideCorrectionSegmentSpeed;
    private bool? _overrideCorrectionSegmentSpeedOver;
    private double _correctionMoveSpeed;
    private double? _correctionMoveSpeedOver;
    private double _correctionMoveFiberFeedrate;
    private double? _correctionMoveFiberFeedrateOver;
    private double _fiberMinRadius;
    private double? _fiberMinRadiusOver;
    private double _fiberMaxArcSegmentLength;
    private double? _fiberMaxArcSegmentLengthOver;
    private double _fiberStartLength;
    private double? _fiberStartLengthOver;
    private double _fiberSlowLength;
    private double? _fiberSlowLengthOver;
    private double _fiberTensionLength;
    private double? _fiberTensionLengthOver;
    private double _fiberTensionFeedrate;
    private double? _fiberTensionFeedrateOver;
    private double _fiberTensionReleaseFraction;
    private double? _fiberTensionReleaseFractionOver;
    private double _fiberAfterCutExtrusionMultP;
    private double? _fiberAfterCutExtrusionMultPOver;
    private bool _generateFiberInfill;
    private bool? _generateFiberInfillOver;
    private FiberInfillType _infillFType;
    private FiberInfillType? _infillFTypeOver;
    private int _infillFRhombicFillDensity;
    private int? _infillFRhombicFillDensityOver;
    private int _infillFRhombicFirstRibAngle;
    private int? _infillFRhombicFirstRibAngleOver;
    private int _infillFRhombicSecondRibAngle;
    private int? _infillFRhombicSecondRibAngleOver;
    private int _infillFAnisogridFillDensity;
    private int? _infillFAnisogridFillDensityOver;
    private int _infillFAnisogridFillAngle;
    private int? _infillFAnisogridFillAngleOver;
    private int _infillFAnisogridRibsAngle;
    private int? _infillFAnisogridRibsAngleOver;
    private int _infillFIsogridFillDensity;
    private int? _infillFIsogridFillDensityOver;
    private int _infillFIsogridFillAngle;
    private int? _infillFIsogridFillAngleOver;
    private int _infillFTetragridFillDensity;
    private int? _infillFTetragridFillDensityOver;
    private int _infillFTetragridFillAngle;
    private int? _infillFTetragridFillAngleOver;
    private int _infillFTetragridRibsAngle;
    private int? _infillFTetragridRibsAngleOver;
    /// <summary>
    /// Read and written only through InfillFTetragridSideAngle, as is _infillFRhombicFillAngleOver
    /// on the next line. No rhombic-named property uses these two fields.
    /// </summary>
    private int _infillFRhombicFillAngle;
    private int? _infillFRhombicFillAngleOver;
    /// <summary>
    /// Kept as unparsed text. Its Over is a string too, so FixChanges and FixChangesSetup assign it
    /// by reference, without .Value.
    /// </summary>
    private string? _infillFSolidAngleList;
    private string? _infillFSolidAngleListOver;
    private AnisogridRibPlacement _infillFAnisogridRibPlacement;
    private AnisogridRibPlacement? _infillFAnisogridRibPlacementOver;
    private bool _generateFiberPerimeters;
    private bool? _generateFiberPerimetersOver;
    private int _insetFOuterCount;
    private int? _insetFOuterCountOver;
    private int _insetFInnerCount;
    private int? _insetFInnerCountOver;
    private int _insetXPOuterWithFiberCount;
    private int? _insetXPOuterWithFiberCountOver;
    private int _insetXPInnerWithFiberCount;
    private int? _insetXPInnerWithFiberCountOver;
    /// <summary>
    /// Backs InsetXFEW. The constructor parameter feeding it is insetXfew, and Create reads
    /// prservice.InsetXFew.
    /// </summary>
    private double _insetXFew;
    private double? _insetXFewOver;
    private double _insetXFExtrusionFPercent;
    private double? _insetXFExtrusionFPercentOver;
    private double _insetXFSpeedCoeff;
    private double? _insetXFSpeedCoeffOver;
    private double _minimumPerimeterLength;
    private double? _minimumPerimeterLengthOver;
    private bool _generateSkirt;
    private bool? _generateSkirtOver;
    private double _skirtExtrusionMultP;
    private double? _skirtExtrusionMultPOver;
    private double _skirtDistance;
    private double? _skirtDistanceOver;
    private int _skirtLoops;
    private int? _skirtLoopsOver;
    private double _infillFSolidEW;
    private double? _infillFSolidEWOver;
    private double _infillFSolidExtrusionFPercent;
    private double? _infillFSolidExtrusionFPercentOver;
    private double _infillFSolidSpeedCoeff;
    private double? _infillFSolidSpeedCoeffOver;
    private double _infillFSolidMinSegmentLength;
    private double? _infillFSolidMinSegmentLengthOver;
    private double _infillFSolidExtendIntoPerimeters;
    private double? _infillFSolidExtendIntoPerimetersOver;
    private double _infillPSolidExtrusionMultP;
    private double? _infillPSolidExtrusionMultPOver;
    private double _infillPSolidEWCoeff;
    private double? _infillPSolidEWCoeffOver;
    private int _infillSBottomTopLayerCount;
    private int? _infillSBottomTopLayerCountOver;
    private double _infillPSolidFillAngle;
    private double? _infillPSolidFillAngleOver;
    private double _infillPSolidFillAngleStep;
    private double? _infillPSolidFillAngleStepOver;
    private bool _infillPSolidDoThinLayersOnTop;
    private bool? _infillPSolidDoThinLayersOnTopOver;
    private int _infillPSolidSpeed;
    private int? _infillPSolidSpeedOver;
    private bool _generateSupport;
    private bool? _generateSupportOver;
    private double _supportExtrusionMultP;
    private double? _supportExtrusionMultPOver;
    private double _supportEWCoeff;
    private double? _supportEWCoeffOver;
    private SupportInfillType _supportFillType;
    private SupportInfillType? _supportFillTypeOver;
    /// <summary>
    /// Unlike most committed fields this one is itself nullable, so CurrentSupportType can hold
    /// null. Neither constructor sets it; Create assigns the limit default.
    /// </summary>
    private SupportType? _currentSupportType;
    private SupportType? _currentSupportTypeOver;
    /// <summary>
    /// Nullable like _currentSupportType and likewise absent from both constructors. Only Create or
    /// the CurrentNormalSupportStyle setter assigns it.
    /// </summary>
    private NormalSupportStyle? _currentNormalSupportStyle;
    private NormalSupportStyle? _currentNormalSupportStyleOver;
    private double _supportFillDensity;
    private double? _supportFillDensityOver;
    private double _supportFillAngle;
    private double? _supportFillAngleOver;
    private int _supportShellLoopsCount;
    private int? _supportShellLoopsCountOver;
    private int _supportSpeed;
    private int? _supportSpeedOver;
    private bool _supportDoAirgaps;
    private bool? _supportDoAirgapsOver;
    private int _supportAirGapTop;
    private int? _supportAirGapTopOver;
    private double _supportAirGapBottom;
    private double? _supportAirGapBottomOver;
    private double _supportXYDistance;
    private double? _supportXYDistanceOver;
    private double _treeSupportXYDistance;
    private double? _treeSupportXYDistanceOver;
    private double _supportExpansion;
    private double? _supportExpansionOver;
    private double _selfSupportDistanceCoeff;
    private double? _selfSupportDistanceCoeffOver;
    private bool _generateInternalSupport;
    private bool? _generateInternalSupportOver;
    private bool _generateWipeTower;
    private bool? _generateWipeTowerOver;
    private double _wipeTowerPosX;
    private double? _wipeTowerPosXOver;
    private double _wipeTowerPosY;
    private double? _wipeTowerPosYOver;
    private double _wipeTowerWidth;
    private double? _wipeTowerWidthOver;
    private double _wipeTowerLength;
    private double? _wipeTowerLengthOver;
    private int _wipeTowerLoopsCount;
    private int? _wipeTowerLoopsCountOver;
    private int _wipeTowerBrimLoopsCount;
    private int? _wipeTowerBrimLoopsCountOver;
    private bool _enableArcFitting;
    private bool? _enableArcFittingOver;
    private bool _isSpiralVase;
    private bool? _isSpiralVaseOver;
    /// <summary>
    /// Has no Over partner, and neither constructor nor Create assigns it. It stays null until the
    /// ProfileMaterials setter stores a sequence, and no commit or reset method reads it.
    /// </summary>
    private IEnumerable<ProfileMaterial>? _profileMaterials;

    #endregion

	#region Properties

	#region Base
	/// <summary>
	/// Get-only auto-property, so only constructors can assign it. The protected parameterless
	/// constructor leaves it unassigned, while the other two set it from their id argument.
	/// </summary>
	public virtual Guid Id { get; }

    /// <summary>
    /// Read-only to callers outside the class. Its private init accessor is what lets the long
    /// constructor and the object initializer in Create assign it while construction is under way.
    /// </summary>
    public Edition Edition
    {
        get => _edition;
        private init => _edition = value;
    }

    /// <summary>
    /// Same init-only pattern as Edition. Create passes false through its object initializer, and
    /// nothing can change the value after construction.
    /// </summary>
    public virtual bool IsBelmetoApproved
    {
		get => _isBelmetoApproved;
        private init => _isBelmetoApproved = value;
    }
    #endregion
    #region Commands
    /// <summary>
    /// Plain stored number without a pending twin. Create seeds it from
    /// prservice.Version.DefaultValue, and no commit method alters it.
    /// </summary>
    public virtual int Version
    {
        get => _version;



        set => _version = value;
    }
    /// <summary>
    /// Committed name. FixChanges replaces it with NameOver whenever that is non-null, assigning
    /// the string by reference since both sides are string.
    /// </summary>
    public virtual string? Name
    {
        get => _name;



        set => _name = value;
    }

    /// <summary>
    /// Pending name. The long constructor stores nameOver here without committing it, so a freshly
    /// built profile may already hold an uncommitted rename until FixChanges runs.
    /// </summary>
    public virtual string? NameOver
    {
        get => _nameOver;



        set => _nameOver = value;
    }

    /// <summary>
    /// Flag with a pending twin. Only FixChanges writes it from IsUniversalOver; FixChangesSetup
    /// does not touch it.
    /// </summary>
    public virtual bool IsUniversal
    {
        get => _isUniversal;



        set => _isUniversal = value;
    }

    /// <summary>
    /// Three states: null means no pending change, while true or false replaces IsUniversal on the
    /// next FixChanges. ResetChanges returns it to null either way.
    /// </summary>
    public virtual bool? IsUniversalOver
    {
        get => _isUniversalOver;



        set => _isUniversalOver = value;
    }

    /// <summary>
    /// One of three generate switches that FixChangesSetup also commits, together with
    /// GenerateSkirt and GenerateSupport. A setup-only commit can therefore turn the brim on or
    /// off.
    /// </summary>
    public virtual bool GenerateBrim
    {
        get => _generateBrim;



        set => _generateBrim = value;
    }

    /// <summary>
    /// Read by both FixChanges and FixChangesSetup and nulled by both reset methods. Either commit
    /// path settles a pending brim switch.
    /// </summary>
    public virtual bool? GenerateBrimOver
    {
        get => _generateBrimOver;



        set => _generateBrimOver = value;
    }

    /// <summary>
    /// Outside the setup subset. FixChangesSetup commits GenerateBrim but leaves
    /// GenerateBrimInHolesOver pending, so only a full FixChanges applies it.
    /// </summary>
    public virtual bool GenerateBrimInHoles
    {
        get => _generateBrimInHoles;



        set => _generateBrimInHoles = value;
    }

    /// <summary>
    /// Survives FixChangesSetup and ResetChangesSetup untouched. Only FixChanges applies it and
    /// only ResetChanges discards it.
    /// </summary>
    public virtual bool? GenerateBrimInHolesOver
    {
        get => _generateBrimInHolesOver;



        set => _generateBrimInHolesOver = value;
    }

    /// <summary>
    /// Stored as a raw double and the setter does no range check. Bounds held in ProfileLimits
    /// apply only where callers check values before assigning.
    /// </summary>
    public virtual double BrimEWCoeff
    {
        get => _brimEWCoeff;



        set => _brimEWCoeff = value;
    }

    /// <summary>
    /// A pending value of 0.0 is still non-null and is committed like any other; only null means no
    /// change. For example, BrimEWCoeff 1.0 with this Over at 1.2 becomes 1.2 after FixChanges.
    /// </summary>
    public virtual double? BrimEWCoeffOver
    {
        get => _brimEWCoeffOver;



        set => _brimEWCoeffOver = value;
    }

    /// <summary>
    /// Create seeds it from prservice.BrimExtrusionMultP.DefaultValue and the long constructor from
    /// brimExtrusionMultP. Its Over is committed only by FixChanges.
    /// </summary>
    public virtual double BrimExtrusionMultP
    {
        get => _brimExtrusionMultP;



        set => _brimExtrusionMultP = value;
    }

    public virtual double? BrimExtrusionMultPOver
    {
        get => _brimExtrusionMultPOver;



        set => _brimExtrusionMultPOver = value;
    }

    /// <summary>
    /// Integer loop count stored as given, negative values included, since the setter only assigns
    /// the field.
    /// </summary>
    public virtual int BrimLoops
    {
        get => _brimLoops;



        set => _brimLoops = value;
    }

    /// <summary>
    /// FixChanges reads .Value only after its null check, so a null here is skipped rather than
    /// thrown on.
    /// </summary>
    public virtual int? BrimLoopsOver
    {
        get => _brimLoopsOver;



        set => _brimLoopsOver = value;
    }

    /// <summary>
    /// Committed from its Over only by FixChanges; brim distance is not part of the setup subset,
    /// although the brim switch is.
    /// </summary>
    public virtual double BrimDistanceToPart
    {
        get => _brimDistanceToPart;



        set => _brimDistanceToPart = value;
    }

    public virtual double? BrimDistanceToPartOver
    {
        get => _brimDistanceToPartOver;



        set => _brimDistanceToPartOver = value;
    }

    /// <summary>
    /// First of five InfillFCellular values. None is in the setup subset, so their Overs are
    /// applied only by FixChanges and cleared only by ResetChanges.
    /// </summary>
    public virtual double InfillFCellularEW
    {
        get => _infillFCellularEW;



        set => _infillFCellularEW = value;
    }

    public virtual double? InfillFCellularEWOver
    {
        get => _infillFCellularEWOver;



        set => _infillFCellularEWOver = value;
    }

    /// <summary>
    /// Create reads the limit of the same name and the constructor reads
    /// infillFCellularExtrusionFPercent. The setter stores the double without conversion.
    /// </summary>
    public virtual double InfillFCellularExtrusionFPercent
    {
        get => _infillFCellularExtrusionFPercent;



        set => _infillFCellularExtrusionFPercent = value;
    }

    public virtual double? InfillFCellularExtrusionFPercentOver
    {
        get => _infillFCellularExtrusionFPercentOver;



        set => _infillFCellularExtrusionFPercentOver = value;
    }

    public virtual double InfillFCellularSpeedCoeff
    {
        get => _infillFCellularSpeedCoeff;



        set => _infillFCellularSpeedCoeff = value;
    }

    public virtual double? InfillFCellularSpeedCoeffOver
    {
        get => _infillFCellularSpeedCoeffOver;



        set => _infillFCellularSpeedCoeffOver = value;
    }

    /// <summary>
    /// A double length accepted unchecked; zero or negative values pass through the setter and any
    /// commit unchanged.
    /// </summary>
    public virtual double InfillFCellularMinSegmentLength
    {
        get => _infillFCellularMinSegmentLength;



        set => _infillFCellularMinSegmentLength = value;
    }

    public virtual double? InfillFCellularMinSegmentLengthOver
    {
        get => _infillFCellularMinSegmentLengthOver;



        set => _infillFCellularMinSegmentLengthOver = value;
    }

    /// <summary>
    /// A separate value from InfillFSolidExtendIntoPerimeters and InfillExtensionIntoPerimeters.
    /// Each of the three has its own Over and is committed on its own.
    /// </summary>
    public virtual double InfillFCellularExtendIntoPerimeters
    {
        get => _infillFCellularExtendIntoPerimeters;



        set => _infillFCellularExtendIntoPerimeters = value;
    }

    public virtual double? InfillFCellularExtendIntoPerimetersOver
    {
        get => _infillFCellularExtendIntoPerimetersOver;



        set => _infillFCellularExtendIntoPerimetersOver = value;
    }

    /// <summary>
    /// Start of the InfillPCellular group. Of these values only InfillPCellularFillDensity is
    /// committed by FixChangesSetup; the rest wait for FixChanges.
    /// </summary>
    public virtual double InfillPCellularExtrusionMultP
    {
        get => _infillPCellularExtrusionMultP;



        set => _infillPCellularExtrusionMultP = value;
    }

    public virtual double? InfillPCellularExtrusionMultPOver
    {
        get => _infillPCellularExtrusionMultPOver;



        set => _infillPCellularExtrusionMultPOver = value;
    }

    /// <summary>
    /// Width coefficient for the InfillPCellular group, committed only by FixChanges like the
    /// multiplier above it.
    /// </summary>
    public virtual double InfillPCellularEWCoeff
    {
        get => _infillPCellularEWCoeff;



        set => _infillPCellularEWCoeff = value;
    }

    public virtual double? InfillPCellularEWCoeffOver
    {
        get => _infillPCellularEWCoeffOver;



        set => _infillPCellularEWCoeffOver = value;
    }

    /// <summary>
    /// Enum value. Its Over is a nullable enum that FixChanges unwraps with .Value, and it stays
    /// pending through FixChangesSetup.
    /// </summary>
    public virtual InfillType InfillPCellularFillType
    {
        get => _infillPCellularFillType;



        set => _infillPCellularFillType = value;
    }

    /// <summary>
    /// A pending fill type survives a setup commit: FixChangesSetup commits the density beside it
    /// but not this type.
    /// </summary>
    public virtual InfillType? InfillPCellularFillTypeOver
    {
        get => _infillPCellularFillTypeOver;



        set => _infillPCellularFillTypeOver = value;
    }

    /// <summary>
    /// The only InfillPCellular value in the setup subset. FixChangesSetup commits its Over, while
    /// the other InfillPCellular Overs wait for FixChanges.
    /// </summary>
    public virtual int InfillPCellularFillDensity
    {
        get => _infillPCellularFillDensity;



        set => _infillPCellularFillDensity = value;
    }

    /// <summary>
    /// Nulled by ResetChangesSetup as well as ResetChanges, so cancelling a setup edit also drops a
    /// pending density.
    /// </summary>
    public virtual int? InfillPCellularFillDensityOver
    {
        get => _infillPCellularFillDensityOver;



        set => _infillPCellularFillDensityOver = value;
    }

    /// <summary>
    /// A double angle, unlike the int angles of the fiber infill patterns further down, so
    /// fractional degrees are kept as given.
    /// </summary>
    public virtual double InfillPCellularFillAngle
    {
        get => _infillPCellularFillAngle;



        set => _infillPCellularFillAngle = value;
    }

    public virtual double? InfillPCellularFillAngleOver
    {
        get => _infillPCellularFillAngleOver;



        set => _infillPCellularFillAngleOver = value;
    }

    /// <summary>
    /// Also a double and stored apart from the angle. Committing the angle does not change the
    /// step, and the reverse holds too.
    /// </summary>
    public virtual double InfillPCellularFillAngleStep
    {
        get => _infillPCellularFillAngleStep;



        set => _infillPCellularFillAngleStep = value;
    }

    public virtual double? InfillPCellularFillAngleStepOver
    {
        get => _infillPCellularFillAngleStepOver;



        set => _infillPCellularFillAngleStepOver = value;
    }

    /// <summary>
    /// Integer speed accepted as any int; committed only by FixChanges.
    /// </summary>
    public virtual int InfillPCellularSpeed
    {
        get => _infillPCellularSpeed;



        set => _infillPCellularSpeed = value;
    }

    public virtual int? InfillPCellularSpeedOver
    {
        get => _infillPCellularSpeedOver;



        set => _infillPCellularSpeedOver = value;
    }

    /// <summary>
    /// Plain value with no pending twin, and absent from the long constructor, Create and
    /// OverPropertyNames. It holds 0 until its setter is called, and no commit or reset method
    /// changes it.
    /// </summary>
    public virtual int Inset0PrintOrder
    {
        get => _inset0PrintOrder;



        set => _inset0PrintOrder = value;
    }

    /// <summary>
    /// The Inset0 multiplier, width coefficient and speed wait for FixChanges. Only Inset0Count
    /// among the Inset0 values joins the setup subset.
    /// </summary>
    public virtual double Inset0ExtrusionMultP
    {
        get => _inset0ExtrusionMultP;



        set => _inset0ExtrusionMultP = value;
    }

    public virtual double? Inset0ExtrusionMultPOver
    {
        get => _inset0ExtrusionMultPOver;



        set => _inset0ExtrusionMultPOver = value;
    }

    public virtual double Inset0EWCoeff
    {
        get => _inset0EWCoeff;



        set => _inset0EWCoeff = value;
    }

    public virtual double? Inset0EWCoeffOver
    {
        get => _inset0EWCoeffOver;



        set => _inset0EWCoeffOver = value;
    }

    /// <summary>
    /// One of six wall counts committed by FixChangesSetup, along with InsetXPCount,
    /// InsetFOuterCount, InsetFInnerCount, InsetXPOuterWithFiberCount and
    /// InsetXPInnerWithFiberCount.
    /// </summary>
    public virtual int Inset0Count
    {
        get => _inset0Count;



        set => _inset0Count = value;
    }

    /// <summary>
    /// Nulled by both ResetChanges and ResetChangesSetup, so either cancel path drops a pending
    /// count.
    /// </summary>
    public virtual int? Inset0CountOver
    {
        get => _inset0CountOver;



        set => _inset0CountOver = value;
    }

    /// <summary>
    /// Integer speed for the same Inset0 group; outside the setup subset.
    /// </summary>
    public virtual int Inset0Speed
    {
        get => _inset0Speed;



        set => _inset0Speed = value;
    }

    public virtual int? Inset0SpeedOver
    {
        get => _inset0SpeedOver;



        set => _inset0SpeedOver = value;
    }

    /// <summary>
    /// Signed double stored as given, so a negative expansion is not rejected here. The limits
    /// decide nothing unless a caller checks them.
    /// </summary>
    public virtual double OuterContourExpansion
    {
        get => _outerContourExpansion;



        set => _outerContourExpansion = value;
    }

    public virtual double? OuterContourExpansionOver
    {
        get => _outerContourExpansionOver;



        set => _outerContourExpansionOver = value;
    }

    /// <summary>
    /// Create sets it near the top of its initializer, before most other settings. Order there has
    /// no effect because each setter writes only its own field.
    /// </summary>
    public virtual double HolesExpansion
    {
        get => _holesExpansion;



        set => _holesExpansion = value;
    }

    public virtual double? HolesExpansionOver
    {
        get => _holesExpansionOver;



        set => _holesExpansionOver = value;
    }

    /// <summary>
    /// First of the FL group: FLExtrusionMultP, FLEWCoeff, FLThickness and FLSpeed each have an
    /// Over that only FixChanges commits.
    /// </summary>
    public virtual double FLExtrusionMultP
    {
        get => _flExtrusionMultP;



        set => _flExtrusionMultP = value;
    }

    public virtual double? FLExtrusionMultPOver
    {
        get => _flExtrusionMultPOver;



        set => _flExtrusionMultPOver = value;
    }

    /// <summary>
    /// Backed by _flewCoeff. The constructor parameter is flewCoeff and Create reads
    /// prservice.FLEWCoeff.
    /// </summary>
    public virtual double FLEWCoeff
    {
        get => _flewCoeff;



        set => _flewCoeff = value;
    }

    public virtual double? FLEWCoeffOver
    {
        get => _flewCoeffOver;



        set => _flewCoeffOver = value;
    }

    /// <summary>
    /// A double thickness accepted unchecked, with no relation to MacroLayerHeight enforced in this
    /// class.
    /// </summary>
    public virtual double FLThickness
    {
        get => _flThickness;



        set => _flThickness = value;
    }

    public virtual double? FLThicknessOver
    {
        get => _flThicknessOver;



        set => _flThicknessOver = value;
    }

    /// <summary>
    /// An int, while the fiber FL group below uses a double speed coefficient in place of a speed.
    /// </summary>
    public virtual int FLSpeed
    {
        get => _flSpeed;



        set => _flSpeed = value;
    }

    public virtual int? FLSpeedOver
    {
        get => _flSpeedOver;



        set => _flSpeedOver = value;
    }

    /// <summary>
    /// The FiberFL group mirrors the FL group but holds FiberFLSpeedCoeff, a double, where the FL
    /// group holds the integer FLSpeed.
    /// </summary>
    public virtual double FiberFLExtrusionMultP
    {
        get => _fiberFlExtrusionMultP;



        set => _fiberFlExtrusionMultP = value;
    }

    public virtual double? FiberFLExtrusionMultPOver
    {
        get => _fiberFlExtrusionMultPOver;



        set => _fiberFlExtrusionMultPOver = value;
    }

    /// <summary>
    /// Backed by _fiberFlewCoeff; the constructor feeds it from fiberFlewCoeff.
    /// </summary>
    public virtual double FiberFLEWCoeff
    {
        get => _fiberFlewCoeff;



        set => _fiberFlewCoeff = value;
    }

    public virtual double? FiberFLEWCoeffOver
    {
        get => _fiberFlewCoeffOver;



        set => _fiberFlewCoeffOver = value;
    }

    public virtual double FiberFLThickness
    {
        get => _fiberFlThickness;



        set => _fiberFlThickness = value;
    }

    public virtual double? FiberFLThicknessOver
    {
        get => _fiberFlThicknessOver;



        set => _fiberFlThicknessOver = value;
    }

    /// <summary>
    /// Backed by _fiberFLSpeedCoeff. Being a double, it can hold fractions such as 0.5 that FLSpeed
    /// cannot.
    /// </summary>
    public virtual double FiberFLSpeedCoeff
    {
        get => _fiberFLSpeedCoeff;



        set => _fiberFLSpeedCoeff = value;
    }

    public virtual double? FiberFLSpeedCoeffOver
    {
        get => _fiberFLSpeedCoeffOver;



        set => _fiberFLSpeedCoeffOver = value;
    }
    #endregion
    #region Support


    /// <summary>
    /// Stored independently of GenerateSupport. FixChangesSetup commits GenerateSupport but not the
    /// interface switches, which need FixChanges.
    /// </summary>
    public virtual bool GenerateSupportTopInterface
    {
        get => _generateSupportTopInterface;



        set => _generateSupportTopInterface = value;
    }

    public virtual bool? GenerateSupportTopInterfaceOver
    {
        get => _generateSupportTopInterfaceOver;



        set => _generateSupportTopInterfaceOver = value;
    }

    /// <summary>
    /// Bottom counterpart of the top interface switch; committed and cleared by the same full
    /// methods only.
    /// </summary>
    public virtual bool GenerateSupportBottomInterface
    {
        get => _generateSupportBottomInterface;



        set => _generateSupportBottomInterface = value;
    }

    public virtual bool? GenerateSupportBottomInterfaceOver
    {
        get => _generateSupportBottomInterfaceOver;



        set => _generateSupportBottomInterfaceOver = value;
    }

    /// <summary>
    /// Integer layer count, stored whether or not GenerateSupportTopInterface is set. The setter
    /// accepts any int.
    /// </summary>
    public virtual int SupportTopInterfaceLayerCount
    {
        get => _supportTopInterfaceLayerCount;



        set => _supportTopInterfaceLayerCount = value;
    }

    public virtual int? SupportTopInterfaceLayerCountOver
    {
        get => _supportTopInterfaceLayerCountOver;



        set => _supportTopInterfaceLayerCountOver = value;
    }

    /// <summary>
    /// Kept separate from the top count, so the two can differ; each has its own Over.
    /// </summary>
    public virtual int SupportBottomInterfaceLayerCount
    {
        get => _supportBottomInterfaceLayerCount;



        set => _supportBottomInterfaceLayerCount = value;
    }

    public virtual int? SupportBottomInterfaceLayerCountOver
    {
        get => _supportBottomInterfaceLayerCountOver;



        set => _supportBottomInterfaceLayerCountOver = value;
    }

    /// <summary>
    /// Committed only by FixChanges. Create reads the limit of the same spelling,
    /// prservice.SupportInterfaceExtrusionMultrP.
    /// </summary>
    public virtual double SupportInterfaceExtrusionMultrP
    {
        get => _supportInterfaceExtrusionMultrP;



        set => _supportInterfaceExtrusionMultrP = value;
    }

    public virtual double? SupportInterfaceExtrusionMultrPOver
    {
        get => _supportInterfaceExtrusionMultrPOver;



        set => _supportInterfaceExtrusionMultrPOver = value;
    }

    /// <summary>
    /// Integer loop count for the interface, separate from SupportShellLoopsCount further down.
    /// </summary>
    public virtual int SupportInterfaceShellLoopsCount
    {
        get => _supportInterfaceShellLoopsCount;



        set => _supportInterfaceShellLoopsCount = value;
    }

    public virtual int? SupportInterfaceShellLoopsCountOver
    {
        get => _supportInterfaceShellLoopsCountOver;



        set => _supportInterfaceShellLoopsCountOver = value;
    }

    public virtual double SupportInterfaceEWCoeff
    {
        get => _supportInterfaceEWCoeff;



        set => _supportInterfaceEWCoeff = value;
    }

    public virtual double? SupportInterfaceEWCoeffOver
    {
        get => _supportInterfaceEWCoeffOver;



        set => _supportInterfaceEWCoeffOver = value;
    }

    /// <summary>
    /// An int here, while SupportFillDensity further down is a double. Values are not converted
    /// between the two.
    /// </summary>
    public virtual int SupportInterfaceFillDensity
    {
        get => _supportInterfaceFillDensity;



        set => _supportInterfaceFillDensity = value;
    }

    public virtual int? SupportInterfaceFillDensityOver
    {
        get => _supportInterfaceFillDensityOver;



        set => _supportInterfaceFillDensityOver = value;
    }

    public virtual int SupportInterfaceSpeed
    {
        get => _supportInterfaceSpeed;



        set => _supportInterfaceSpeed = value;
    }

    public virtual int? SupportInterfaceSpeedOver
    {
        get => _supportInterfaceSpeedOver;



        set => _supportInterfaceSpeedOver = value;
    }

    /// <summary>
    /// Typed TreeInterfaceSupportInfillType, a different enum from the SupportInfillType used by
    /// SupportFillType. A value of one cannot be assigned to the other without a cast.
    /// </summary>
    public virtual TreeInterfaceSupportInfillType SupportInterfaceFillType
    {
        get => _supportInterfaceFillType;



        set => _supportInterfaceFillType = value;
    }

    public virtual TreeInterfaceSupportInfillType? SupportInterfaceFillTypeOver
    {
        get => _supportInterfaceFillTypeOver;



        set => _supportInterfaceFillTypeOver = value;
    }

    /// <summary>
    /// Stored as a double beside four integer RatioToMacro values. This class neither multiplies
    /// them nor checks one against another.
    /// </summary>
    public virtual double MacroLayerHeight
    {
        get => _macroLayerHeight;



        set => _macroLayerHeight = value;
    }

    public virtual double? MacroLayerHeightOver
    {
        get => _macroLayerHeightOver;



        set => _macroLayerHeightOver = value;
    }

    /// <summary>
    /// Integer ratio; zero or negative values are accepted by the setter.
    /// </summary>
    public virtual int Inset0RatioToMacro
    {
        get => _inset0RatioToMacro;



        set => _inset0RatioToMacro = value;
    }

    public virtual int? Inset0RatioToMacroOver
    {
        get => _inset0RatioToMacroOver;



        set => _inset0RatioToMacroOver = value;
    }

    /// <summary>
    /// Backed by _insetXpratioToMacro; the property name differs from the field only in casing.
    /// </summary>
    public virtual int InsetXPRatioToMacro
    {
        get => _insetXpratioToMacro;



        set => _insetXpratioToMacro = value;
    }

    public virtual int? InsetXPRatioToMacroOver
    {
        get => _insetXpratioToMacroOver;



        set => _insetXpratioToMacroOver = value;
    }

    public virtual int InfillRatioToMacro
    {
        get => _infillRatioToMacro;



        set => _infillRatioToMacro = value;
    }

    public virtual int? InfillRatioToMacroOver
    {
        get => _infillRatioToMacroOver;



        set => _infillRatioToMacroOver = value;
    }

    /// <summary>
    /// Last of the four RatioToMacro ints, each committed only by FixChanges.
    /// </summary>
    public virtual int SupportThickRatioToMacro
    {
        get => _supportThickRatioToMacro;



        set => _supportThickRatioToMacro = value;
    }

    public virtual int? SupportThickRatioToMacroOver
    {
        get => _supportThickRatioToMacroOver;



        set => _supportThickRatioToMacroOver = value;
    }
    #endregion
    #region Contour
    /// <summary>
    /// Flag pair committed only by FixChanges. It is unrelated to FiberDoZHopAfterCut, which has
    /// its own pair.
    /// </summary>
    public virtual bool DoZHop
    {
        get => _doZHop;



        set => _doZHop = value;
    }

    public virtual bool? DoZHopOver
    {
        get => _doZHopOver;



        set => _doZHopOver = value;
    }



    /// <summary>
    /// The two offset coefficients below are stored whether this flag is on or off. FixChanges
    /// commits the flag and the coefficients independently.
    /// </summary>
    public virtual bool DoAvoidCrossingPerimeters
    {
        get => _doAvoidCrossingPerimeters;



        set => _doAvoidCrossingPerimeters = value;
    }

    public virtual bool? DoAvoidCrossingPerimetersOver
    {
        get => _doAvoidCrossingPerimetersOver;



        set => _doAvoidCrossingPerimetersOver = value;
    }

    /// <summary>
    /// Double coefficient accepted unchecked; its outer counterpart follows with its own Over.
    /// </summary>
    public virtual double AvoidCrossingInnerOffsetCoeff
    {
        get => _avoidCrossingInnerOffsetCoeff;



        set => _avoidCrossingInnerOffsetCoeff = value;
    }

    public virtual double? AvoidCrossingInnerOffsetCoeffOver
    {
        get => _avoidCrossingInnerOffsetCoeffOver;



        set => _avoidCrossingInnerOffsetCoeffOver = value;
    }

    public virtual double AvoidCrossingOuterOffsetCoeff
    {
        get => _avoidCrossingOuterOffsetCoeff;



        set => _avoidCrossingOuterOffsetCoeff = value;
    }

    public virtual double? AvoidCrossingOuterOffsetCoeffOver
    {
        get => _avoidCrossingOuterOffsetCoeffOver;



        set => _avoidCrossingOuterOffsetCoeffOver = value;
    }

    /// <summary>
    /// Committed independently of DoAvoidCrossingPerimeters; nothing here keeps the two flags
    /// consistent with each other.
    /// </summary>
    public virtual bool DoRetractOnlyWhenCrossingPerimeters
    {
        get => _doRetractOnlyWhenCrossingPerimeters;



        set => _doRetractOnlyWhenCrossingPerimeters = value;
    }

    public virtual bool? DoRetractOnlyWhenCrossingPerimetersOver
    {
        get => _doRetractOnlyWhenCrossingPerimetersOver;



        set => _doRetractOnlyWhenCrossingPerimetersOver = value;
    }

    /// <summary>
    /// Separate flag with its own pending twin, committed only by FixChanges.
    /// </summary>
    public virtual bool DoRetractOnLayerChange
    {
        get => _doRetractOnLayerChange;



        set => _doRetractOnLayerChange = value;
    }

    public virtual bool? DoRetractOnLayerChangeOver
    {
        get => _doRetractOnLayerChangeOver;



        set => _doRetractOnLayerChangeOver = value;
    }

    /// <summary>
    /// Flag committed only by FixChanges and absent from the setup subset.
    /// </summary>
    public virtual bool DoCoastAtEnd
    {
        get => _doCoastAtEnd;



        set => _doCoastAtEnd = value;
    }

    public virtual bool? DoCoastAtEndOver
    {
        get => _doCoastAtEndOver;



        set => _doCoastAtEndOver = value;
    }

    /// <summary>
    /// Not a constructor parameter. Create sets it from prservice.WipeSpeedPercent, a setter can
    /// too, and otherwise it stays 0.
    /// </summary>
    public virtual double WipeSpeedPercent
    {
        get => _wipeSpeedPercent;



        set => _wipeSpeedPercent = value;
    }

    /// <summary>
    /// Committed by FixChanges and cleared by ResetChanges like the constructor-fed pairs, though
    /// only its setter can make it non-null.
    /// </summary>
    public virtual double? WipeSpeedPercentOver
    {
        get => _wipeSpeedPercentOver;



        set => _wipeSpeedPercentOver = value;
    }

    /// <summary>
    /// Starts true from its field initializer. Create replaces it with
    /// prservice.UseCurrentPrintSpeedForWipePercent.DefaultValue, a limit whose name ends in
    /// Percent.
    /// </summary>
    public virtual bool UseCurrentPrintSpeedForWipe
    {
        get => _useCurrentPrintSpeedForWipe;



        set => _useCurrentPrintSpeedForWipe = value;
    }

    /// <summary>
    /// Not a constructor parameter, so only the setter fills it. FixChanges commits it through
    /// .Value.
    /// </summary>
    public virtual bool? UseCurrentPrintSpeedForWipeOver
    {
        get => _useCurrentPrintSpeedForWipeOver;



        set => _useCurrentPrintSpeedForWipeOver = value;
    }

    /// <summary>
    /// Flag committed only by FixChanges; WipeSpeedPercent and UseCurrentPrintSpeedForWipe are
    /// stored whether or not it is set.
    /// </summary>
    public virtual bool DoWipeNozzle
    {
        get => _doWipeNozzle;



        set => _doWipeNozzle = value;
    }

    public virtual bool? DoWipeNozzleOver
    {
        get => _doWipeNozzleOver;



        set => _doWipeNozzleOver = value;
    }

    /// <summary>
    /// A separate value from InfillFCellularExtendIntoPerimeters and
    /// InfillFSolidExtendIntoPerimeters; each has its own Over.
    /// </summary>
    public virtual double InfillExtensionIntoPerimeters
    {
        get => _infillExtensionIntoPerimeters;



        set => _infillExtensionIntoPerimeters = value;
    }

    public virtual double? InfillExtensionIntoPerimetersOver
    {
        get => _infillExtensionIntoPerimetersOver;



        set => _infillExtensionIntoPerimetersOver = value;
    }

    /// <summary>
    /// Integer time stored as given; the setter accepts 0 and negative values.
    /// </summary>
    public virtual int MinLayerTimeForSlowing
    {
        get => _minLayerTimeForSlowing;



        set => _minLayerTimeForSlowing = value;
    }

    public virtual int? MinLayerTimeForSlowingOver
    {
        get => _minLayerTimeForSlowingOver;



        set => _minLayerTimeForSlowingOver = value;
    }

    /// <summary>
    /// Double ratio with no clamping in the setter.
    /// </summary>
    public virtual double TrimGapRatio
    {
        get => _trimGapRatio;



        set => _trimGapRatio = value;
    }

    public virtual double? TrimGapRatioOver
    {
        get => _trimGapRatioOver;



        set => _trimGapRatioOver = value;
    }

    /// <summary>
    /// Free text stored as given. FixChanges copies StartGCodeOver by reference when non-null, with
    /// no parsing or merging.
    /// </summary>
    public virtual string? StartGCode
    {
        get => _startGCode;



        set => _startGCode = value;
    }

    /// <summary>
    /// A pending string replaces StartGCode entirely on commit rather than being appended to it.
    /// </summary>
    public virtual string? StartGCodeOver
    {
        get => _startGCodeOver;



        set => _startGCodeOver = value;
    }

    /// <summary>
    /// Same whole-text replacement as StartGCode; EndGCodeOver is applied only by FixChanges.
    /// </summary>
    public virtual string? EndGCode
    {
        get => _endGCode;



        set => _endGCode = value;
    }

    public virtual string? EndGCodeOver
    {
        get => _endGCodeOver;



        set => _endGCodeOver = value;
    }

    /// <summary>
    /// Text pair applied by reference in FixChanges, like Name and the G-code strings.
    /// </summary>
    public virtual string? Description
    {
        get => _description;



        set => _description = value;
    }

    public virtual string? DescriptionOver
    {
        get => _descriptionOver;



        set => _descriptionOver = value;
    }

    /// <summary>
    /// Flag committed only by FixChanges; the flow multiplier and speed below are stored whether it
    /// is on or off.
    /// </summary>
    public virtual bool GenerateOverhangInsets
    {
        get => _generateOverhangInsets;



        set => _generateOverhangInsets = value;
    }

    public virtual bool? GenerateOverhangInsetsOver
    {
        get => _generateOverhangInsetsOver;



        set => _generateOverhangInsetsOver = value;
    }

    /// <summary>
    /// Double multiplier with its own pending twin, independent of OverhangInfillPExtrusionMult.
    /// </summary>
    public virtual double OverhangInsetPFlowMultiplier
    {
        get => _overhangInsetPFlowMultiplier;



        set => _overhangInsetPFlowMultiplier = value;
    }

    public virtual double? OverhangInsetPFlowMultiplierOver
    {
        get => _overhangInsetPFlowMultiplierOver;



        set => _overhangInsetPFlowMultiplierOver = value;
    }

    public virtual int OverhangInsetPSpeed
    {
        get => _overhangInsetPSpeed;



        set => _overhangInsetPSpeed = value;
    }

    public virtual int? OverhangInsetPSpeedOver
    {
        get => _overhangInsetPSpeedOver;



        set => _overhangInsetPSpeedOver = value;
    }

    /// <summary>
    /// Overhang infill switch; the five overhang infill values below keep their values while it is
    /// off.
    /// </summary>
    public virtual bool GenerateOverhangInfill
    {
        get => _generateOverhangInfill;



        set => _generateOverhangInfill = value;
    }

    public virtual bool? GenerateOverhangInfillOver
    {
        get => _generateOverhangInfillOver;



        set => _generateOverhangInfillOver = value;
    }

    /// <summary>
    /// Signed int, so negative shifts pass through the setter unchanged.
    /// </summary>
    public virtual int OverhangInfillTemperatureShift
    {
        get => _overhangInfillTemperatureShift;



        set => _overhangInfillTemperatureShift = value;
    }

    public virtual int? OverhangInfillTemperatureShiftOver
    {
        get => _overhangInfillTemperatureShiftOver;



        set => _overhangInfillTemperatureShiftOver = value;
    }

    public virtual double OverhangInfillPExtrusionMult
    {
        get => _overhangInfillPExtrusionMult;



        set => _overhangInfillPExtrusionMult = value;
    }

    public virtual double? OverhangInfillPExtrusionMultOver
    {
        get => _overhangInfillPExtrusionMultOver;



        set => _overhangInfillPExtrusionMultOver = value;
    }

    public virtual int OverhangInfillPSpeed
    {
        get => _overhangInfillPSpeed;



        set => _overhangInfillPSpeed = value;
    }

    public virtual int? OverhangInfillPSpeedOver
    {
        get => _overhangInfillPSpeedOver;



        set => _overhangInfillPSpeedOver = value;
    }

    /// <summary>
    /// Stored independently of OverhangInfillPOverrideFanSpeed. The flag and the value are
    /// committed separately, so either may change without the other.
    /// </summary>
    public virtual int OverhangInfillPFanSpeed
    {
        get => _overhangInfillPFanSpeed;



        set => _overhangInfillPFanSpeed = value;
    }

    public virtual int? OverhangInfillPFanSpeedOver
    {
        get => _overhangInfillPFanSpeedOver;



        set => _overhangInfillPFanSpeedOver = value;
    }

    /// <summary>
    /// Flag paired with the fan speed above; committed by FixChanges only.
    /// </summary>
    public virtual bool OverhangInfillPOverrideFanSpeed
    {
        get => _overhangInfillPOverrideFanSpeed;



        set => _overhangInfillPOverrideFanSpeed = value;
    }

    public virtual bool? OverhangInfillPOverrideFanSpeedOver
    {
        get => _overhangInfillPOverrideFanSpeedOver;



        set => _overhangInfillPOverrideFanSpeedOver = value;
    }

    /// <summary>
    /// Auto-property with no private field, initialized to true. The long constructor's optional
    /// parameter has the same default, so omitting it keeps true.
    /// </summary>
    public virtual bool UseClassicWallGenerator { get; set; } = true;

    /// <summary>
    /// No initializer, so it starts null; FixChanges commits it and ResetChanges nulls it like the
    /// field-backed Overs.
    /// </summary>
    public virtual bool? UseClassicWallGeneratorOver { get; set; }

    /// <summary>
    /// Initialized to 10.0 / 1000, which evaluates to 0.01 as a double. The constructor's optional
    /// resolution uses the same expression.
    /// </summary>
    public virtual double Resolution { get; set; } = 10.0 / 1000;

    /// <summary>
    /// Pending double for Resolution; the constructor default is null, so nothing is pending unless
    /// a value is passed.
    /// </summary>
    public virtual double? ResolutionOver { get; set; }

    /// <summary>
    /// Kept as text rather than a number and initialized to the string 300%. The $ prefix has no
    /// placeholders, so the literal is used as is.
    /// </summary>
    public virtual string? MinWidthTopSurface { get; set; } = $"300%";

    /// <summary>
    /// String Over applied by reference in FixChanges, without .Value.
    /// </summary>
    public virtual string? MinWidthTopSurfaceOver { get; set; }
    #endregion
    #region Perimeter
    /// <summary>
    /// Create reads it from prservice.InsetXPextrusionMultP, whose casing differs from this
    /// property's.
    /// </summary>
    public virtual double InsetXPExtrusionMultP
    {
        get => _insetXPextrusionMultP;



        set => _insetXPextrusionMultP = value;
    }

    public virtual double? InsetXPExtrusionMultPOver
    {
        get => _insetXPextrusionMultPOver;



        set => _insetXPextrusionMultPOver = value;
    }

    /// <summary>
    /// Backed by _insetXPewCoeff. The constructor parameter is insetXpewCoeff and Create reads
    /// prservice.InsetXPewCoeff.
    /// </summary>
    public virtual double InsetXPEWCoeff
    {
        get => _insetXPewCoeff;



        set => _insetXPewCoeff = value;
    }

    public virtual double? InsetXPEWCoeffOver
    {
        get => _insetXPewCoeffOver;



        set => _insetXPewCoeffOver = value;
    }

    /// <summary>
    /// In the setup subset, unlike InsetXPExtrusionMultP, InsetXPEWCoeff and InsetXPSpeed, which
    /// wait for FixChanges.
    /// </summary>
    public virtual int InsetXPCount
    {
        get => _insetXPCount;



        set => _insetXPCount = value;
    }

    public virtual int? InsetXPCountOver
    {
        get => _insetXPCountOver;



        set => _insetXPCountOver = value;
    }

    /// <summary>
    /// Integer speed committed only by FixChanges.
    /// </summary>
    public virtual int InsetXPSpeed
    {
        get => _insetXPSpeed;



        set => _insetXPSpeed = value;
    }

    public virtual int? InsetXPSpeedOver
    {
        get => _insetXPSpeedOver;



        set => _insetXPSpeedOver = value;
    }

    /// <summary>
    /// Its own flag pair, separate from DoZHop; committed only by FixChanges.
    /// </summary>
    public virtual bool FiberDoZHopAfterCut
    {
        get => _fiberDoZHopAfterCut;



        set => _fiberDoZHopAfterCut = value;
    }

    public virtual bool? FiberDoZHopAfterCutOver
    {
        get => _fiberDoZHopAfterCutOver;



        set => _fiberDoZHopAfterCutOver = value;
    }

    /// <summary>
    /// The property and its enum type share the name FiberPrintOrder. C# resolves the declared type
    /// to the enum and member accesses to this property.
    /// </summary>
    public virtual FiberPrintOrder FiberPrintOrder
    {
        get => _fiberPrintOrder;



        set => _fiberPrintOrder = value;
    }

    public virtual FiberPrintOrder? FiberPrintOrderOver
    {
        get => _fiberPrintOrderOver;



        set => _fiberPrintOrderOver = value;
    }

    /// <summary>
    /// First of nine int fiber speeds, named Start, Normal and Finish with Max, Min and MinLimit
    /// each. The setters enforce no ordering such as Min below Max.
    /// </summary>
    public virtual int FiberStartMaxSpeed
    {
        get => _fiberStartMaxSpeed;



        set => _fiberStartMaxSpeed = value;
    }

    public virtual int? FiberStartMaxSpeedOver
    {
        get => _fiberStartMaxSpeedOver;



        set => _fiberStartMaxSpeedOver = value;
    }

    /// <summary>
    /// Stored apart from FiberStartMaxSpeed. A commit may leave Min above Max if the Overs say so,
    /// since nothing compares them.
    /// </summary>
    public virtual int FiberStartMinSpeed
    {
        get => _fiberStartMinSpeed;



        set => _fiberStartMinSpeed = value;
    }

    public virtual int? FiberStartMinSpeedOver
    {
        get => _fiberStartMinSpeedOver;



        set => _fiberStartMinSpeedOver = value;
    }

    /// <summary>
    /// Third Start value; committed only by FixChanges.
    /// </summary>
    public virtual int FiberStartMinLimitSpeed
    {
        get => _fiberStartMinLimitSpeed;



        set => _fiberStartMinLimitSpeed = value;
    }

    public virtual int? FiberStartMinLimitSpeedOver
    {
        get => _fiberStartMinLimitSpeedOver;



        set => _fiberStartMinLimitSpeedOver = value;
    }

    /// <summary>
    /// Normal phase maximum, an int with its own Over.
    /// </summary>
    public virtual int FiberNormalMaxSpeed
    {
        get => _fiberNormalMaxSpeed;



        set => _fiberNormalMaxSpeed = value;
    }

    public virtual int? FiberNormalMaxSpeedOver
    {
        get => _fiberNormalMaxSpeedOver;



        set => _fiberNormalMaxSpeedOver = value;
    }

    /// <summary>
    /// Committed independently of FiberNormalMaxSpeed, so the pair can end up in any order.
    /// </summary>
    public virtual int FiberNormalMinSpeed
    {
        get => _fiberNormalMinSpeed;



        set => _fiberNormalMinSpeed = value;
    }

    public virtual int? FiberNormalMinSpeedOver
    {
        get => _fiberNormalMinSpeedOver;



        set => _fiberNormalMinSpeedOver = value;
    }

    public virtual int FiberNormalMinLimitSpeed
    {
        get => _fiberNormalMinLimitSpeed;



        set => _fiberNormalMinLimitSpeed = value;
    }

    public virtual int? FiberNormalMinLimitSpeedOver
    {
        get => _fiberNormalMinLimitSpeedOver;



        set => _fiberNormalMinLimitSpeedOver = value;
    }

    /// <summary>
    /// Finish phase maximum; the Finish trio follows the same pattern as Start and Normal.
    /// </summary>
    public virtual int FiberFinishMaxSpeed
    {
        get => _fiberFinishMaxSpeed;



        set => _fiberFinishMaxSpeed = value;
    }

    public virtual int? FiberFinishMaxSpeedOver
    {
        get => _fiberFinishMaxSpeedOver;



        set => _fiberFinishMaxSpeedOver = value;
    }

    public virtual int FiberFinishMinSpeed
    {
        get => _fiberFinishMinSpeed;



        set => _fiberFinishMinSpeed = value;
    }

    public virtual int? FiberFinishMinSpeedOver
    {
        get => _fiberFinishMinSpeedOver;



        set => _fiberFinishMinSpeedOver = value;
    }

    public virtual int FiberFinishMinLimitSpeed
    {
        get => _fiberFinishMinLimitSpeed;



        set => _fiberFinishMinLimitSpeed = value;
    }

    public virtual int? FiberFinishMinLimitSpeedOver
    {
        get => _fiberFinishMinLimitSpeedOver;



        set => _fiberFinishMinLimitSpeedOver = value;
    }

    /// <summary>
    /// Flag stored apart from CorrectionMoveSpeed and CorrectionMoveFiberFeedrate, which keep their
    /// values whether it is on or off.
    /// </summary>
    public virtual bool OverrideCorrectionSegmentSpeed
    {
        get => _overrideCorrectionSegmentSpeed;



        set => _overrideCorrectionSegmentSpeed = value;
    }

    public virtual bool? OverrideCorrectionSegmentSpeedOver
    {
        get => _overrideCorrectionSegmentSpeedOver;



        set => _overrideCorrectionSegmentSpeedOver = value;
    }

    /// <summary>
    /// A double, unlike the integer fiber phase speeds above.
    /// </summary>
    public virtual double CorrectionMoveSpeed
    {
        get => _correctionMoveSpeed;



        set => _correctionMoveSpeed = value;
    }

    public virtual double? CorrectionMoveSpeedOver
    {
        get => _correctionMoveSpeedOver;



        set => _correctionMoveSpeedOver = value;
    }

    /// <summary>
    /// Double feed rate committed only by FixChanges.
    /// </summary>
    public virtual double CorrectionMoveFiberFeedrate
    {
        get => _correctionMoveFiberFeedrate;



        set => _correctionMoveFiberFeedrate = value;
    }

    public virtual double? CorrectionMoveFiberFeedrateOver
    {
        get => _correctionMoveFiberFeedrateOver;



        set => _correctionMoveFiberFeedrateOver = value;
    }

    /// <summary>
    /// Double radius accepted unchecked; a zero or negative value is stored as is.
    /// </summary>
    public virtual double FiberMinRadius
    {
        get => _fiberMinRadius;



        set => _fiberMinRadius = value;
    }

    public virtual double? FiberMinRadiusOver
    {
        get => _fiberMinRadiusOver;



        set => _fiberMinRadiusOver = value;
    }

    /// <summary>
    /// Double length with its own Over, unrelated in code to FiberMinRadius.
    /// </summary>
    public virtual double FiberMaxArcSegmentLength
    {
        get => _fiberMaxArcSegmentLength;



        set => _fiberMaxArcSegmentLength = value;
    }

    public virtual double? FiberMaxArcSegmentLengthOver
    {
        get => _fiberMaxArcSegmentLengthOver;



        set => _fiberMaxArcSegmentLengthOver = value;
    }

    /// <summary>
    /// First of several fiber lengths. Each is stored apart, and no relation between them, such as
    /// start shorter than slow, is checked here.
    /// </summary>
    public virtual double FiberStartLength
    {
        get => _fiberStartLength;



        set => _fiberStartLength = value;
    }

    public virtual double? FiberStartLengthOver
    {
        get => _fiberStartLengthOver;



        set => _fiberStartLengthOver = value;
    }

    public virtual double FiberSlowLength
    {
        get => _fiberSlowLength;



        set => _fiberSlowLength = value;
    }

    public virtual double? FiberSlowLengthOver
    {
        get => _fiberSlowLengthOver;



        set => _fiberSlowLengthOver = value;
    }

    /// <summary>
    /// Double length paired with FiberTensionFeedrate below; the two are committed separately.
    /// </summary>
    public virtual double FiberTensionLength
    {
        get => _fiberTensionLength;



        set => _fiberTensionLength = value;
    }

    public virtual double? FiberTensionLengthOver
    {
        get => _fiberTensionLengthOver;



        set => _fiberTensionLengthOver = value;
    }

    public virtual double FiberTensionFeedrate
    {
        get => _fiberTensionFeedrate;



        set => _fiberTensionFeedrate = value;
    }

    public virtual double? FiberTensionFeedrateOver
    {
        get => _fiberTensionFeedrateOver;



        set => _fiberTensionFeedrateOver = value;
    }

    /// <summary>
    /// Double accepted as given; the setter does not clamp it to any interval.
    /// </summary>
    public virtual double FiberTensionReleaseFraction
    {
        get => _fiberTensionReleaseFraction;



        set => _fiberTensionReleaseFraction = value;
    }

    public virtual double? FiberTensionReleaseFractionOver
    {
        get => _fiberTensionReleaseFractionOver;



        set => _fiberTensionReleaseFractionOver = value;
    }

    /// <summary>
    /// Double multiplier committed only by FixChanges.
    /// </summary>
    public virtual double FiberAfterCutExtrusionMultP
    {
        get => _fiberAfterCutExtrusionMultP;



        set => _fiberAfterCutExtrusionMultP = value;
    }

    public virtual double? FiberAfterCutExtrusionMultPOver
    {
        get => _fiberAfterCutExtrusionMultPOver;



        set => _fiberAfterCutExtrusionMultPOver = value;
    }

    /// <summary>
    /// Committed by FixChangesSetup as well as FixChanges, together with GenerateFiberPerimeters.
    /// </summary>
    public virtual bool GenerateFiberInfill
    {
        get => _generateFiberInfill;



        set => _generateFiberInfill = value;
    }

    public virtual bool? GenerateFiberInfillOver
    {
        get => _generateFiberInfillOver;



        set => _generateFiberInfillOver = value;
    }

    /// <summary>
    /// Selects among fiber infill kinds. The settings of every pattern are stored whichever type is
    /// chosen, and FixChangesSetup commits the type together with all of them.
    /// </summary>
    public virtual FiberInfillType InfillFType
    {
        get => _infillFType;



        set => _infillFType = value;
    }

    public virtual FiberInfillType? InfillFTypeOver
    {
        get => _infillFTypeOver;



        set => _infillFTypeOver = value;
    }

    /// <summary>
    /// Int density; FixChangesSetup commits its Over along with the fiber infill type.
    /// </summary>
    public virtual int InfillFRhombicFillDensity
    {
        get => _infillFRhombicFillDensity;



        set => _infillFRhombicFillDensity = value;
    }

    public virtual int? InfillFRhombicFillDensityOver
    {
        get => _infillFRhombicFillDensityOver;



        set => _infillFRhombicFillDensityOver = value;
    }

    /// <summary>
    /// Int angle, so a fractional value must be rounded before it can be stored; CheckAngles rounds
    /// in the same way for its list.
    /// </summary>
    public virtual int InfillFRhombicFirstRibAngle
    {
        get => _infillFRhombicFirstRibAngle;



        set => _infillFRhombicFirstRibAngle = value;
    }

    public virtual int? InfillFRhombicFirstRibAngleOver
    {
        get => _infillFRhombicFirstRibAngleOver;



        set => _infillFRhombicFirstRibAngleOver = value;
    }

    /// <summary>
    /// Separate int angle with its own Over, committed by both commit methods.
    /// </summary>
    public virtual int InfillFRhombicSecondRibAngle
    {
        get => _infillFRhombicSecondRibAngle;



        set => _infillFRhombicSecondRibAngle = value;
    }

    public virtual int? InfillFRhombicSecondRibAngleOver
    {
        get => _infillFRhombicSecondRibAngleOver;



        set => _infillFRhombicSecondRibAngleOver = value;
    }



    /// <summary>
    /// Anisogrid density, int; in the setup subset like the other pattern densities.
    /// </summary>
    public virtual int InfillFAnisogridFillDensity
    {
        get => _infillFAnisogridFillDensity;



        set => _infillFAnisogridFillDensity = value;
    }

    public virtual int? InfillFAnisogridFillDensityOver
    {
        get => _infillFAnisogridFillDensityOver;



        set => _infillFAnisogridFillDensityOver = value;
    }

    /// <summary>
    /// Int angle committed by FixChangesSetup and FixChanges.
    /// </summary>
    public virtual int InfillFAnisogridFillAngle
    {
        get => _infillFAnisogridFillAngle;



        set => _infillFAnisogridFillAngle = value;
    }

    public virtual int? InfillFAnisogridFillAngleOver
    {
        get => _infillFAnisogridFillAngleOver;



        set => _infillFAnisogridFillAngleOver = value;
    }

    /// <summary>
    /// Int rib angle for the same pattern; its placement enum below is outside the setup subset.
    /// </summary>
    public virtual int InfillFAnisogridRibsAngle
    {
        get => _infillFAnisogridRibsAngle;



        set => _infillFAnisogridRibsAngle = value;
    }

    public virtual int? InfillFAnisogridRibsAngleOver
    {
        get => _infillFAnisogridRibsAngleOver;



        set => _infillFAnisogridRibsAngleOver = value;
    }

    /// <summary>
    /// Isogrid values are a density and a single fill angle, both ints in the setup subset.
    /// </summary>
    public virtual int InfillFIsogridFillDensity
    {
        get => _infillFIsogridFillDensity;



        set => _infillFIsogridFillDensity = value;
    }

    public virtual int? InfillFIsogridFillDensityOver
    {
        get => _infillFIsogridFillDensityOver;



        set => _infillFIsogridFillDensityOver = value;
    }

    public virtual int InfillFIsogridFillAngle
    {
        get => _infillFIsogridFillAngle;



        set => _infillFIsogridFillAngle = value;
    }

    public virtual int? InfillFIsogridFillAngleOver
    {
        get => _infillFIsogridFillAngleOver;



        set => _infillFIsogridFillAngleOver = value;
    }

    /// <summary>
    /// Tetragrid has four ints: density, fill angle, ribs angle and the side angle below, all
    /// committed by FixChangesSetup.
    /// </summary>
    public virtual int InfillFTetragridFillDensity
    {
        get => _infillFTetragridFillDensity;



        set => _infillFTetragridFillDensity = value;
    }

    public virtual int? InfillFTetragridFillDensityOver
    {
        get => _infillFTetragridFillDensityOver;



        set => _infillFTetragridFillDensityOver = value;
    }

    public virtual int InfillFTetragridFillAngle
    {
        get => _infillFTetragridFillAngle;



        set => _infillFTetragridFillAngle = value;
    }

    public virtual int? InfillFTetragridFillAngleOver
    {
        get => _infillFTetragridFillAngleOver;



        set => _infillFTetragridFillAngleOver = value;
    }

    public virtual int InfillFTetragridRibsAngle
    {
        get => _infillFTetragridRibsAngle;



        set => _infillFTetragridRibsAngle = value;
    }

    public virtual int? InfillFTetragridRibsAngleOver
    {
        get => _infillFTetragridRibsAngleOver;



        set => _infillFTetragridRibsAngleOver = value;
    }

    /// <summary>
    /// Backed by _infillFRhombicFillAngle rather than a tetragrid-named field. The constructor,
    /// Create, FixChanges and FixChangesSetup all reach that field only through this property.
    /// </summary>
    public virtual int InfillFTetragridSideAngle
    {
        get => _infillFRhombicFillAngle;



        set => _infillFRhombicFillAngle = value;
    }

    /// <summary>
    /// Backed by _infillFRhombicFillAngleOver, so clearing this Over clears that field.
    /// </summary>
    public virtual int? InfillFTetragridSideAngleOver
    {
        get => _infillFRhombicFillAngleOver;



        set => _infillFRhombicFillAngleOver = value;
    }

    /// <summary>
    /// Text list committed by FixChangesSetup by reference. CheckAngles parses comma-separated text
    /// of this kind into ints.
    /// </summary>
    public virtual string? InfillFSolidAngleList
    {
        get => _infillFSolidAngleList;



        set => _infillFSolidAngleList = value;
    }

    /// <summary>
    /// String Over, applied without .Value and nulled by both reset methods.
    /// </summary>
    public virtual string? InfillFSolidAngleListOver
    {
        get => _infillFSolidAngleListOver;



        set => _infillFSolidAngleListOver = value;
    }

    /// <summary>
    /// Unlike the other anisogrid values, its Over is committed only by FixChanges, not by
    /// FixChangesSetup.
    /// </summary>
    public virtual AnisogridRibPlacement InfillFAnisogridRibPlacement
    {
        get => _infillFAnisogridRibPlacement;



        set => _infillFAnisogridRibPlacement = value;
    }

    /// <summary>
    /// Survives FixChangesSetup and ResetChangesSetup; only the full methods touch it.
    /// </summary>
    public virtual AnisogridRibPlacement? InfillFAnisogridRibPlacementOver
    {
        get => _infillFAnisogridRibPlacementOver;



        set => _infillFAnisogridRibPlacementOver = value;
    }
    #endregion
    #region Perimeter



    /// <summary>
    /// Committed by FixChangesSetup as well as FixChanges; the fiber perimeter counts below are in
    /// the setup subset too.
    /// </summary>
    public virtual bool GenerateFiberPerimeters
    {
        get => _generateFiberPerimeters;



        set => _generateFiberPerimeters = value;
    }

    public virtual bool? GenerateFiberPerimetersOver
    {
        get => _generateFiberPerimetersOver;



        set => _generateFiberPerimetersOver = value;
    }

    /// <summary>
    /// Int count in the setup subset. The setter accepts any value, and no sum with
    /// InsetFInnerCount is checked.
    /// </summary>
    public virtual int InsetFOuterCount
    {
        get => _insetFOuterCount;



        set => _insetFOuterCount = value;
    }

    public virtual int? InsetFOuterCountOver
    {
        get => _insetFOuterCountOver;



        set => _insetFOuterCountOver = value;
    }

    /// <summary>
    /// Int count committed together with the outer count by FixChangesSetup.
    /// </summary>
    public virtual int InsetFInnerCount
    {
        get => _insetFInnerCount;



        set => _insetFInnerCount = value;
    }

    public virtual int? InsetFInnerCountOver
    {
        get => _insetFInnerCountOver;



        set => _insetFInnerCountOver = value;
    }

    /// <summary>
    /// One of the two InsetXP...WithFiberCount values in the setup subset.
    /// </summary>
    public virtual int InsetXPOuterWithFiberCount
    {
        get => _insetXPOuterWithFiberCount;



        set => _insetXPOuterWithFiberCount = value;
    }

    public virtual int? InsetXPOuterWithFiberCountOver
    {
        get => _insetXPOuterWithFiberCountOver;



        set => _insetXPOuterWithFiberCountOver = value;
    }

    public virtual int InsetXPInnerWithFiberCount
    {
        get => _insetXPInnerWithFiberCount;



        set => _insetXPInnerWithFiberCount = value;
    }

    public virtual int? InsetXPInnerWithFiberCountOver
    {
        get => _insetXPInnerWithFiberCountOver;



        set => _insetXPInnerWithFiberCountOver = value;
    }

    /// <summary>
    /// Backed by _insetXFew; constructor parameter insetXfew, Create source prservice.InsetXFew.
    /// </summary>
    public virtual double InsetXFEW
    {
        get => _insetXFew;



        set => _insetXFew = value;
    }

    public virtual double? InsetXFEWOver
    {
        get => _insetXFewOver;



        set => _insetXFewOver = value;
    }

    /// <summary>
    /// Double committed only by FixChanges, unlike the counts above it.
    /// </summary>
    public virtual double InsetXFExtrusionFPercent
    {
        get => _insetXFExtrusionFPercent;



        set => _insetXFExtrusionFPercent = value;
    }

    public virtual double? InsetXFExtrusionFPercentOver
    {
        get => _insetXFExtrusionFPercentOver;



        set => _insetXFExtrusionFPercentOver = value;
    }

    public virtual double InsetXFSpeedCoeff
    {
        get => _insetXFSpeedCoeff;



        set => _insetXFSpeedCoeff = value;
    }

    public virtual double? InsetXFSpeedCoeffOver
    {
        get => _insetXFSpeedCoeffOver;



        set => _insetXFSpeedCoeffOver = value;
    }

    /// <summary>
    /// Double length accepted unchecked, committed only by FixChanges.
    /// </summary>
    public virtual double MinimumPerimeterLength
    {
        get => _minimumPerimeterLength;



        set => _minimumPerimeterLength = value;
    }

    public virtual double? MinimumPerimeterLengthOver
    {
        get => _minimumPerimeterLengthOver;



        set => _minimumPerimeterLengthOver = value;
    }

    /// <summary>
    /// Committed by FixChangesSetup; SkirtExtrusionMultP, SkirtDistance and SkirtLoops are not.
    /// </summary>
    public virtual bool GenerateSkirt
    {
        get => _generateSkirt;



        set => _generateSkirt = value;
    }

    public virtual bool? GenerateSkirtOver
    {
        get => _generateSkirtOver;



        set => _generateSkirtOver = value;
    }

    public virtual double SkirtExtrusionMultP
    {
        get => _skirtExtrusionMultP;



        set => _skirtExtrusionMultP = value;
    }

    public virtual double? SkirtExtrusionMultPOver
    {
        get => _skirtExtrusionMultPOver;



        set => _skirtExtrusionMultPOver = value;
    }

    /// <summary>
    /// Double distance, stored apart from BrimDistanceToPart; each has its own Over.
    /// </summary>
    public virtual double SkirtDistance
    {
        get => _skirtDistance;



        set => _skirtDistance = value;
    }

    public virtual double? SkirtDistanceOver
    {
        get => _skirtDistanceOver;



        set => _skirtDistanceOver = value;
    }

    /// <summary>
    /// Int loop count waiting for FixChanges even after a setup commit.
    /// </summary>
    public virtual int SkirtLoops
    {
        get => _skirtLoops;



        set => _skirtLoops = value;
    }

    public virtual int? SkirtLoopsOver
    {
        get => _skirtLoopsOver;



        set => _skirtLoopsOver = value;
    }
    #endregion
    #region Fill
    /// <summary>
    /// First of five InfillFSolid values, none in the setup subset.
    /// </summary>
    public virtual double InfillFSolidEW
    {
        get => _infillFSolidEW;



        set => _infillFSolidEW = value;
    }

    public virtual double? InfillFSolidEWOver
    {
        get => _infillFSolidEWOver;



        set => _infillFSolidEWOver = value;
    }

    public virtual double InfillFSolidExtrusionFPercent
    {
        get => _infillFSolidExtrusionFPercent;



        set => _infillFSolidExtrusionFPercent = value;
    }

    public virtual double? InfillFSolidExtrusionFPercentOver
    {
        get => _infillFSolidExtrusionFPercentOver;



        set => _infillFSolidExtrusionFPercentOver = value;
    }

    public virtual double InfillFSolidSpeedCoeff
    {
        get => _infillFSolidSpeedCoeff;



        set => _infillFSolidSpeedCoeff = value;
    }

    public virtual double? InfillFSolidSpeedCoeffOver
    {
        get => _infillFSolidSpeedCoeffOver;



        set => _infillFSolidSpeedCoeffOver = value;
    }

    public virtual double InfillFSolidMinSegmentLength
    {
        get => _infillFSolidMinSegmentLength;



        set => _infillFSolidMinSegmentLength = value;
    }

    public virtual double? InfillFSolidMinSegmentLengthOver
    {
        get => _infillFSolidMinSegmentLengthOver;



        set => _infillFSolidMinSegmentLengthOver = value;
    }

    public virtual double InfillFSolidExtendIntoPerimeters
    {
        get => _infillFSolidExtendIntoPerimeters;



        set => _infillFSolidExtendIntoPerimeters = value;
    }

    public virtual double? InfillFSolidExtendIntoPerimetersOver
    {
        get => _infillFSolidExtendIntoPerimetersOver;



        set => _infillFSolidExtendIntoPerimetersOver = value;
    }

    /// <summary>
    /// Start of the InfillPSolid values; they are committed only by FixChanges.
    /// </summary>
    public virtual double InfillPSolidExtrusionMultP
    {
        get => _infillPSolidExtrusionMultP;



        set => _infillPSolidExtrusionMultP = value;
    }

    public virtual double? InfillPSolidExtrusionMultPOver
    {
        get => _infillPSolidExtrusionMultPOver;



        set => _infillPSolidExtrusionMultPOver = value;
    }

    public virtual double InfillPSolidEWCoeff
    {
        get => _infillPSolidEWCoeff;



        set => _infillPSolidEWCoeff = value;
    }

    public virtual double? InfillPSolidEWCoeffOver
    {
        get => _infillPSolidEWCoeffOver;



        set => _infillPSolidEWCoeffOver = value;
    }

    /// <summary>
    /// The only solid infill value in the setup subset, committed by FixChangesSetup.
    /// </summary>
    public virtual int InfillSBottomTopLayerCount
    {
        get => _infillSBottomTopLayerCount;



        set => _infillSBottomTopLayerCount = value;
    }

    public virtual int? InfillSBottomTopLayerCountOver
    {
        get => _infillSBottomTopLayerCountOver;



        set => _infillSBottomTopLayerCountOver = value;
    }

    /// <summary>
    /// Double angle with its own step value below; the two are committed separately.
    /// </summary>
    public virtual double InfillPSolidFillAngle
    {
        get => _infillPSolidFillAngle;



        set => _infillPSolidFillAngle = value;
    }

    public virtual double? InfillPSolidFillAngleOver
    {
        get => _infillPSolidFillAngleOver;

        set => _infillPSolidFillAngleOver = value;
    }

    public virtual double InfillPSolidFillAngleStep
    {
        get => _infillPSolidFillAngleStep;



        set => _infillPSolidFillAngleStep = value;
    }

    public virtual double? InfillPSolidFillAngleStepOver
    {
        get => _infillPSolidFillAngleStepOver;



        set => _infillPSolidFillAngleStepOver = value;
    }

    /// <summary>
    /// Flag pair committed only by FixChanges.
    /// </summary>
    public virtual bool InfillPSolidDoThinLayersOnTop
    {
        get => _infillPSolidDoThinLayersOnTop;



        set => _infillPSolidDoThinLayersOnTop = value;
    }

    public virtual bool? InfillPSolidDoThinLayersOnTopOver
    {
        get => _infillPSolidDoThinLayersOnTopOver;



        set => _infillPSolidDoThinLayersOnTopOver = value;
    }

    /// <summary>
    /// Int speed accepted as given.
    /// </summary>
    public virtual int InfillPSolidSpeed
    {
        get => _infillPSolidSpeed;



        set => _infillPSolidSpeed = value;
    }

    public virtual int? InfillPSolidSpeedOver
    {
        get => _infillPSolidSpeedOver;



        set => _infillPSolidSpeedOver = value;
    }
    #endregion
    #region Support
    /// <summary>
    /// Committed by FixChangesSetup. Apart from this switch, the support settings below are
    /// committed only by FixChanges.
    /// </summary>
    public virtual bool GenerateSupport
    {
        get => _generateSupport;



        set => _generateSupport = value;
    }

    public virtual bool? GenerateSupportOver
    {
        get => _generateSupportOver;



        set => _generateSupportOver = value;
    }

    /// <summary>
    /// Double multiplier, separate from the interface multiplier above.
    /// </summary>
    public virtual double SupportExtrusionMultP
    {
        get => _supportExtrusionMultP;



        set => _supportExtrusionMultP = value;
    }

    public virtual double? SupportExtrusionMultPOver
    {
        get => _supportExtrusionMultPOver;



        set => _supportExtrusionMultPOver = value;
    }

    public virtual double SupportEWCoeff
    {
        get => _supportEWCoeff;



        set => _supportEWCoeff = value;
    }

    public virtual double? SupportEWCoeffOver
    {
        get => _supportEWCoeffOver;



        set => _supportEWCoeffOver = value;
    }

    /// <summary>
    /// Typed SupportInfillType, distinct from the interface fill type's enum.
    /// </summary>
    public virtual SupportInfillType SupportFillType
    {
        get => _supportFillType;



        set => _supportFillType = value;
    }

    public virtual SupportInfillType? SupportFillTypeOver
    {
        get => _supportFillTypeOver;



        set => _supportFillTypeOver = value;
    }

    /// <summary>
    /// Both this and its Over are nullable. FixChanges assigns CurrentSupportTypeOver.Value, so a
    /// commit never writes null here, though Create or a setter can.
    /// </summary>
    public virtual SupportType? CurrentSupportType
    {
        get => _currentSupportType;



        set => _currentSupportType = value;
    }

    /// <summary>
    /// Null means no pending change, so it cannot carry a request to reset CurrentSupportType to
    /// null.
    /// </summary>
    public virtual SupportType? CurrentSupportTypeOver
    {
        get => _currentSupportTypeOver;



        set => _currentSupportTypeOver = value;
    }

    /// <summary>
    /// Same nullable pattern as CurrentSupportType; neither constructor sets it.
    /// </summary>
    public virtual NormalSupportStyle? CurrentNormalSupportStyle
    {
        get => _currentNormalSupportStyle;



        set => _currentNormalSupportStyle = value;
    }

    /// <summary>
    /// Committed via .Value by FixChanges and nulled by ResetChanges.
    /// </summary>
    public virtual NormalSupportStyle? CurrentNormalSupportStyleOver
    {
        get => _currentNormalSupportStyleOver;



        set => _currentNormalSupportStyleOver = value;
    }

    /// <summary>
    /// A double here, while SupportInterfaceFillDensity is an int.
    /// </summary>
    public virtual double SupportFillDensity
    {
        get => _supportFillDensity;



        set => _supportFillDensity = value;
    }

    public virtual double? SupportFillDensityOver
    {
        get => _supportFillDensityOver;



        set => _supportFillDensityOver = value;
    }

    /// <summary>
    /// Double angle committed only by FixChanges.
    /// </summary>
    public virtual double SupportFillAngle
    {
        get => _supportFillAngle;



        set => _supportFillAngle = value;
    }

    public virtual double? SupportFillAngleOver
    {
        get => _supportFillAngleOver;



        set => _supportFillAngleOver = value;
    }

    /// <summary>
    /// Int loop count for the main support, separate from the interface loop count.
    /// </summary>
    public virtual int SupportShellLoopsCount
    {
        get => _supportShellLoopsCount;



        set => _supportShellLoopsCount = value;
    }

    public virtual int? SupportShellLoopsCountOver
    {
        get => _supportShellLoopsCountOver;



        set => _supportShellLoopsCountOver = value;
    }

    public virtual int SupportSpeed
    {
        get => _supportSpeed;



        set => _supportSpeed = value;
    }

    public virtual int? SupportSpeedOver
    {
        get => _supportSpeedOver;



        set => _supportSpeedOver = value;
    }

    /// <summary>
    /// Flag stored apart from the two gap values below, which keep their values while it is off.
    /// </summary>
    public virtual bool SupportDoAirgaps
    {
        get => _supportDoAirgaps;



        set => _supportDoAirgaps = value;
    }

    public virtual bool? SupportDoAirgapsOver
    {
        get => _supportDoAirgapsOver;



        set => _supportDoAirgapsOver = value;
    }

    /// <summary>
    /// An int, while SupportAirGapBottom below is a double. The two gaps are typed differently and
    /// stored separately.
    /// </summary>
    public virtual int SupportAirGapTop
    {
        get => _supportAirGapTop;



        set => _supportAirGapTop = value;
    }

    public virtual int? SupportAirGapTopOver
    {
        get => _supportAirGapTopOver;



        set => _supportAirGapTopOver = value;
    }

    /// <summary>
    /// Double gap with its own Over, committed independently of the top gap.
    /// </summary>
    public virtual double SupportAirGapBottom
    {
        get => _supportAirGapBottom;



        set => _supportAirGapBottom = value;
    }

    public virtual double? SupportAirGapBottomOver
    {
        get => _supportAirGapBottomOver;



        set => _supportAirGapBottomOver = value;
    }

    /// <summary>
    /// Separate from TreeSupportXYDistance below; each distance has its own pair.
    /// </summary>
    public virtual double SupportXYDistance
    {
        get => _supportXYDistance;



        set => _supportXYDistance = value;
    }

    public virtual double? SupportXYDistanceOver
    {
        get => _supportXYDistanceOver;



        set => _supportXYDistanceOver = value;
    }

    /// <summary>
    /// Tree support distance, a double committed only by FixChanges.
    /// </summary>
    public virtual double TreeSupportXYDistance
    {
        get => _treeSupportXYDistance;



        set => _treeSupportXYDistance = value;
    }

    public virtual double? TreeSupportXYDistanceOver
    {
        get => _treeSupportXYDistanceOver;



        set => _treeSupportXYDistanceOver = value;
    }

    /// <summary>
    /// Signed double stored as given.
    /// </summary>
    public virtual double SupportExpansion
    {
        get => _supportExpansion;



        set => _supportExpansion = value;
    }

    public virtual double? SupportExpansionOver
    {
        get => _supportExpansionOver;



        set => _supportExpansionOver = value;
    }

    /// <summary>
    /// Double coefficient accepted unchecked.
    /// </summary>
    public virtual double SelfSupportDistanceCoeff
    {
        get => _selfSupportDistanceCoeff;



        set => _selfSupportDistanceCoeff = value;
    }

    public virtual double? SelfSupportDistanceCoeffOver
    {
        get => _selfSupportDistanceCoeffOver;



        set => _selfSupportDistanceCoeffOver = value;
    }

    /// <summary>
    /// Flag committed only by FixChanges, independent of GenerateSupport.
    /// </summary>
    public virtual bool GenerateInternalSupport
    {
        get => _generateInternalSupport;



        set => _generateInternalSupport = value;
    }

    public virtual bool? GenerateInternalSupportOver
    {
        get => _generateInternalSupportOver;



        set => _generateInternalSupportOver = value;
    }

    /// <summary>
    /// The position, size and loop values below are stored even while this switch is off.
    /// </summary>
    public virtual bool GenerateWipeTower
    {
        get => _generateWipeTower;



        set => _generateWipeTower = value;
    }

    public virtual bool? GenerateWipeTowerOver
    {
        get => _generateWipeTowerOver;



        set => _generateWipeTowerOver = value;
    }

    /// <summary>
    /// Double coordinate accepted as given; this class checks no bed bounds.
    /// </summary>
    public virtual double WipeTowerPosX
    {
        get => _wipeTowerPosX;



        set => _wipeTowerPosX = value;
    }

    public virtual double? WipeTowerPosXOver
    {
        get => _wipeTowerPosXOver;



        set => _wipeTowerPosXOver = value;
    }

    public virtual double WipeTowerPosY
    {
        get => _wipeTowerPosY;



        set => _wipeTowerPosY = value;
    }

    public virtual double? WipeTowerPosYOver
    {
        get => _wipeTowerPosYOver;



        set => _wipeTowerPosYOver = value;
    }

    /// <summary>
    /// Width and length are independent doubles with separate Overs.
    /// </summary>
    public virtual double WipeTowerWidth
    {
        get => _wipeTowerWidth;



        set => _wipeTowerWidth = value;
    }

    public virtual double? WipeTowerWidthOver
    {
        get => _wipeTowerWidthOver;



        set => _wipeTowerWidthOver = value;
    }

    public virtual double WipeTowerLength
    {
        get => _wipeTowerLength;



        set => _wipeTowerLength = value;
    }

    public virtual double? WipeTowerLengthOver
    {
        get => _wipeTowerLengthOver;



        set => _wipeTowerLengthOver = value;
    }

    /// <summary>
    /// Int loop count, committed only by FixChanges.
    /// </summary>
    public virtual int WipeTowerLoopsCount
    {
        get => _wipeTowerLoopsCount;



        set => _wipeTowerLoopsCount = value;
    }

    public virtual int? WipeTowerLoopsCountOver
    {
        get => _wipeTowerLoopsCountOver;



        set => _wipeTowerLoopsCountOver = value;
    }

    /// <summary>
    /// Int brim loop count for the tower, separate from BrimLoops.
    /// </summary>
    public virtual int WipeTowerBrimLoopsCount
    {
        get => _wipeTowerBrimLoopsCount;



        set => _wipeTowerBrimLoopsCount = value;
    }

    public virtual int? WipeTowerBrimLoopsCountOver
    {
        get => _wipeTowerBrimLoopsCountOver;



        set => _wipeTowerBrimLoopsCountOver = value;
    }

    /// <summary>
    /// Flag pair committed only by FixChanges.
    /// </summary>
    public virtual bool EnableArcFitting
    {
        get => _enableArcFitting;



        set => _enableArcFitting = value;
    }

    public virtual bool? EnableArcFittingOver
    {
        get => _enableArcFittingOver;



        set => _enableArcFittingOver = value;
    }

    /// <summary>
    /// Last paired setting; also the last name in OverPropertyNames.
    /// </summary>
    public virtual bool IsSpiralVase
    {
        get => _isSpiralVase;



        set => _isSpiralVase = value;
    }

    public virtual bool? IsSpiralVaseOver
    {
        get => _isSpiralVaseOver;



        set => _isSpiralVaseOver = value;
    }

    /// <summary>
    /// Not virtual, unlike the settings above, and outside every commit and reset method. The
    /// setter stores the given sequence reference.
    /// </summary>
    public IEnumerable<ProfileMaterial>? ProfileMaterials
    {
        get => _profileMaterials;



        set => _profileMaterials = value;
    }
    #endregion
    #region Misc
    /// <param name="angleStr">Углы должны быть написаны на английском языке. Разделитель: ','.</param>
    public static (bool isError, List<int> angles) CheckAngles(string angleStr, System.Globalization.CultureInfo? cultureInfo = null)
    {
        // With no culture given, numbers are read with InvariantCulture, so '.' is the decimal
        // separator. Commas are split away before parsing in any case, so a culture whose decimal
        // separator is a comma never yields a fractional angle.
        var curCultureInfo = cultureInfo ?? System.Globalization.CultureInfo.InvariantCulture;
        // Collected in input order; duplicates are kept, so "90,0,90" gives [90, 0, 90].
        var angles = new List<int>();
        // Any() on a string checks for at least one character, so only a zero-length input takes
        // this exit, reported as an error with an empty list. Input made only of spaces goes on
        // and fails in the parse loop instead.
        if (!angleStr.Any()) return (true, angles);
        // RemoveEmptyEntries drops empty pieces between commas, so "30,,45" yields two pieces. A
        // lone "," yields none, in which case the loop is skipped and the method returns no error
        // with an empty list.
        var angleStrs = angleStr.Split(',', StringSplitOptions.RemoveEmptyEntries);
        // Each piece is parsed in turn. Pieces are not trimmed, but NumberStyles.Number allows
        // leading and trailing white space, so "30, 45" parses as [30, 45].
        for (int i = 0; i < angleStrs.Length; i++)
        {
            // A piece such as "44.5" fails int.TryParse and succeeds as a double. Math.Round then
            // uses its default to-even midpoint rule: "44.5" gives 44, "45.5" gives 46 and "10.7"
            // gives 11.
            string ang = angleStrs[i];
            // NumberStyles.Number allows a sign and a decimal point, so "-30" and "45.0" parse as
            // ints. A piece that neither parse accepts ends the method at once with an error and a
            // new empty list, discarding angles already collected.
            if (int.TryParse(ang, System.Globalization.NumberStyles.Number, curCultureInfo, out int angi))
                angles.Add(angi);
            else if (double.TryParse(ang, System.Globalization.NumberStyles.Number, curCultureInfo, out double angd))
                angles.Add((int)Math.Round(angd));
            else
                return (true, new List<int>());
        }
        // Reached only when every piece parsed. Values are not range-limited, so "-30,400" returns
        // [-30, 400] with no error.
        return (false, angles);
    }
    #endregion

    #endregion


    #region Public Methods

    /// <summary>
    /// Protected and empty, so only derived types can call it. It leaves Id, Edition and every
    /// setting at its default, apart from the initializers on _useCurrentPrintSpeedForWipe,
    /// UseClassicWallGenerator, Resolution and MinWidthTopSurface.
    /// </summary>
    protected Profile()
    {

    }

    /// <summary>
    /// Sets only the identity. Create builds on this constructor and fills the settings through its
    /// object initializer.
    /// </summary>
    public Profile(Guid id)
    {
        // Assigning the get-only Id is allowed here because this is a constructor.
        Id = id;
    }

    /// <summary>
    /// Takes each paired setting as committed value then Over and routes all of them through the
    /// public setters. The last three pairs are optional and default to the same values as their
    /// property initializers. WipeSpeedPercent, UseCurrentPrintSpeedForWipe, CurrentSupportType,
    /// CurrentNormalSupportStyle, Inset0PrintOrder and ProfileMaterials are not parameters, so they
    /// keep their initial values.
    /// </summary>
    public Profile(Guid id, Edition edition, bool isBelmetoApproved, int version,
        string? name, string? nameOver, bool isUniversal, bool? isUniversalOver,
        bool generateBrim, bool? generateBrimOver, bool generateBrimInHoles, bool? generateBrimInHolesOver,
        double brimEWCoeff, double? brimEWCoeffOver, double brimExtrusionMultP, double? brimExtrusionMultPOver,
        int brimLoops, int? brimLoopsOver, double brimDistanceToPart, double? brimDistanceToPartOver,
        double infillFCellularEW, double? infillFCellularEWOver,
        double infillFCellularExtrusionFPercent, double? infillFCellularExtrusionFPercentOver,
        double infillFCellularSpeedCoeff, double? infillFCellularSpeedCoeffOver,
        double infillFCellularMinSegmentLength, double? infillFCellularMinSegmentLengthOver,
        double infillFCellularExtendIntoPerimeters, double? infillFCellularExtendIntoPerimetersOver,
        double infillPCellularExtrusionMultP, double? infillPCellularExtrusionMultPOver,
        double infillPCellularEWCoeff, double? infillPCellularEWCoeffOver,
        InfillType infillPCellularFillType, InfillType? infillPCellularFillTypeOver,
        int infillPCellularFillDensity, int? infillPCellularFillDensityOver,
        double infillPCellularFillAngle, double? infillPCellularFillAngleOver,
        double infillPCellularFillAngleStep, double? infillPCellularFillAngleStepOver,
        int infillPCellularSpeed, int? infillPCellularSpeedOver,
        double inset0ExtrusionMultP, double? inset0ExtrusionMultPOver,
        double inset0EWCoeff, double? inset0EWCoeffOver,
        int inset0Count, int? inset0CountOver,
        int inset0Speed, int? inset0SpeedOver,
        double outerContourExpansion, double? outerContourExpansionOver,
        double holesExpansion, double? holesExpansionOver,
        double flExtrusionMultP, double? flExtrusionMultPOver,
        double flewCoeff, double? flewCoeffOver,
        double flThickness, double? flThicknessOver,
        int flSpeed, int? flSpeedOver,
        double fiberFlExtrusionMultP, double? fiberFlExtrusionMultPOver,
        double fiberFlewCoeff, double? fiberFlewCoeffOver,
        double fiberFlThickness, double? fiberFlThicknessOver,
        double fiberFLSpeedCoeff, double? fiberFLSpeedCoeffOver,
        bool generateSupportTopInterface, bool? generateSupportTopInterfaceOver,
        bool generateSupportBottomInterface, bool? generateSupportBottomInterfaceOver,
        int supportTopInterfaceLayerCount, int? supportTopInterfaceLayerCountOver,
        int supportBottomInterfaceLayerCount, int? supportBottomInterfaceLayerCountOver,
        double supportInterfaceExtrusionMultrP, double? supportInterfaceExtrusionMultrPOver,
        int supportInterfaceShellLoopsCount, int? supportInterfaceShellLoopsCountOver,
        double supportInterfaceEWCoeff, double? supportInterfaceEWCoeffOver,
        int supportInterfaceFillDensity, int? supportInterfaceFillDensityOver,
        int supportInterfaceSpeed, int? supportInterfaceSpeedOver,
        TreeInterfaceSupportInfillType supportInterfaceFillType, TreeInterfaceSupportInfillType? supportInterfaceFillTypeOver,
        double macroLayerHeight, double? macroLayerHeightOver,
        int inset0RatioToMacro, int? inset0RatioToMacroOver,
        int insetXPRatioToMacro, int? insetXPRatioToMacroOver,
        int infillRatioToMacro, int? infillRatioToMacroOver,
        int supportThickRatioToMacro, int? supportThickRatioToMacroOver,
        bool doZHop, bool? doZHopOver,
        bool doAvoidCrossingPerimeters, bool? doAvoidCrossingPerimetersOver,
        double avoidCrossingInnerOffsetCoeff, double? avoidCrossingInnerOffsetCoeffOver,
        double avoidCrossingOuterOffsetCoeff, double? avoidCrossingOuterOffsetCoeffOver,
        bool doRetractOnlyWhenCrossingPerimeters, bool? doRetractOnlyWhenCrossingPerimetersOver,
        bool doRetractOnLayerChange, bool? doRetractOnLayerChangeOver,
        bool doCoastAtEnd, bool? doCoastAtEndOver,
        bool doWipeNozzle, bool? doWipeNozzleOver,
        double infillExtensionIntoPerimeters, double? infillExtensionIntoPerimetersOver,
        int minLayerTimeForSlowing, int? minLayerTimeForSlowingOver,
        double trimGapRatio, double? trimGapRatioOver,
        string? startGCode, string? startGCodeOver,
        string? endGCode, string? endGCodeOver,
        string? description, string? descriptionOver,
        bool generateOverhangInsets, bool? generateOverhangInsetsOver,
        double overhangInsetPFlowMultiplier, double? overhangInsetPFlowMultiplierOver,
        int overhangInsetPSpeed, int? overhangInsetPSpeedOver,
        bool generateOverhangInfill, bool? generateOverhangInfillOver,
        int overhangInfillTemperatureShift, int? overhangInfillTemperatureShiftOver,
        double overhangInfillPExtrusionMult, double? overhangInfillPExtrusionMultOver,
        int overhangInfillPSpeed, int? overhangInfillPSpeedOver,
        int overhangInfillPFanSpeed, int? overhangInfillPFanSpeedOver,
        bool overhangInfillPOverrideFanSpeed, bool? overhangInfillPOverrideFanSpeedOver,
        double insetXPExtrusionMultP, double? insetXPExtrusionMultPOver,
        double insetXpewCoeff, double? insetXpewCoeffOver,
        int insetXPCount, int? insetXPCountOver,
        int insetXPSpeed, int? insetXPSpeedOver,
        bool fiberDoZHopAfterCut, bool? fiberDoZHopAfterCutOver,
        FiberPrintOrder fiberPrintOrder, FiberPrintOrder? fiberPrintOrderOver,
        int fiberStartMaxSpeed, int? fiberStartMaxSpeedOver,
        int fiberStartMinSpeed, int? fiberStartMinSpeedOver,
        int fiberStartMinLimitSpeed, int? fiberStartMinLimitSpeedOver,
        int fiberNormalMaxSpeed, int? fiberNormalMaxSpeedOver,
        int fiberNormalMinSpeed, int? fiberNormalMinSpeedOver,
        int fiberNormalMinLimitSpeed, int? fiberNormalMinLimitSpeedOver,
        int fiberFinishMaxSpeed, int? fiberFinishMaxSpeedOver,
        int fiberFinishMinSpeed, int? fiberFinishMinSpeedOver,
        int fiberFinishMinLimitSpeed, int? fiberFinishMinLimitSpeedOver,
        bool overrideCorrectionSegmentSpeed, bool? overrideCorrectionSegmentSpeedOver,
        double correctionMoveSpeed, double? correctionMoveSpeedOver,
        double correctionMoveFiberFeedrate, double? correctionMoveFiberFeedrateOver,
        double fiberMinRadius, double? fiberMinRadiusOver,
        double fiberMaxArcSegmentLength, double? fiberMaxArcSegmentLengthOver,
        double fiberStartLength, double? fiberStartLengthOver,
        double fiberSlowLength, double? fiberSlowLengthOver,
        double fiberTensionLength, double? fiberTensionLengthOver,
        double fiberTensionFeedrate, double? fiberTensionFeedrateOver,
        double fiberTensionReleaseFraction, double? fiberTensionReleaseFractionOver,
        double fiberAfterCutExtrusionMultP, double? fiberAfterCutExtrusionMultPOver,
        bool generateFiberInfill, bool? generateFiberInfillOver,
        FiberInfillType infillFType, FiberInfillType? infillFTypeOver,
        int infillFRhombicFillDensity, int? infillFRhombicFillDensityOver,
        int infillFRhombicFirstRibAngle, int? infillFRhombicFirstRibAngleOver,
        int infillFRhombicSecondRibAngle, int? infillFRhombicSecondRibAngleOver,
        int infillFAnisogridFillDensity, int? infillFAnisogridFillDensityOver,
        int infillFAnisogridFillAngle, int? infillFAnisogridFillAngleOver,
        int infillFAnisogridRibsAngle, int? infillFAnisogridRibsAngleOver,
        int infillFIsogridFillDensity, int? infillFIsogridFillDensityOver,
        int infillFIsogridFillAngle, int? infillFIsogridFillAngleOver,
        int infillFTetragridFillDensity, int? infillFTetragridFillDensityOver,
        int infillFTetragridFillAngle, int? infillFTetragridFillAngleOver,
        int infillFTetragridRibsAngle, int? infillFTetragridRibsAngleOver,
        int infillFTetragridSideAngle, int? infillFTetragridSideAngleOver,
        string? infillFSolidAngleList, string? infillFSolidAngleListOver,
        AnisogridRibPlacement infillFAnisogridRibPlacement, AnisogridRibPlacement? infillFAnisogridRibPlacementOver,
        bool generateFiberPerimeters, bool? generateFiberPerimetersOver,
        int insetFOuterCount, int? insetFOuterCountOver,
        int insetFInnerCount, int? insetFInnerCountOver,
        int insetXPOuterWithFiberCount, int? insetXPOuterWithFiberCountOver,
        int insetXPInnerWithFiberCount, int? insetXPInnerWithFiberCountOver,
        double insetXfew, double? insetXfewOver,
        double insetXFExtrusionFPercent, double? insetXFExtrusionFPercentOver,
        double insetXFSpeedCoeff, double? insetXFSpeedCoeffOver,
        double minimumPerimeterLength, double? minimumPerimeterLengthOver,
        bool generateSkirt, bool? generateSkirtOver,
        double skirtExtrusionMultP, double? skirtExtrusionMultPOver,
        double skirtDistance, double? skirtDistanceOver,
        int skirtLoops, int? skirtLoopsOver,
        double infillFSolidEW, double? infillFSolidEWOver,
        double infillFSolidExtrusionFPercent, double? infillFSolidExtrusionFPercentOver,
        double infillFSolidSpeedCoeff, double? infillFSolidSpeedCoeffOver,
        double infillFSolidMinSegmentLength, double? infillFSolidMinSegmentLengthOver,
        double infillFSolidExtendIntoPerimeters, double? infillFSolidExtendIntoPerimetersOver,
        double infillPSolidExtrusionMultP, double? infillPSolidExtrusionMultPOver,
        double infillPSolidEWCoeff, double? infillPSolidEWCoeffOver,
        int infillSBottomTopLayerCount, int? infillSBottomTopLayerCountOver,
        double infillPSolidFillAngle, double? infillPSolidFillAngleOver,
        double infillPSolidFillAngleStep, double? infillPSolidFillAngleStepOver,
        bool infillPSolidDoThinLayersOnTop, bool? infillPSolidDoThinLayersOnTopOver,
        int infillPSolidSpeed, int? infillPSolidSpeedOver,
        bool generateSupport, bool? generateSupportOver,
        double supportExtrusionMultP, double? supportExtrusionMultPOver,
        double supportEWCoeff, double? supportEWCoeffOver,
        SupportInfillType supportFillType, SupportInfillType? supportFillTypeOver,
        double supportFillDensity, double? supportFillDensityOver,
        double supportFillAngle, double? supportFillAngleOver,
        int supportShellLoopsCount, int? supportShellLoopsCountOver,
        int supportSpeed, int? supportSpeedOver,
        bool supportDoAirgaps, bool? supportDoAirgapsOver,
        int supportAirGapTop, int? supportAirGapTopOver,
        double supportAirGapBottom, double? supportAirGapBottomOver,
        double supportXYDistance, double? supportXYDistanceOver,
        double treeSupportXYDistance, double? treeSupportXYDistanceOver,
        double supportExpansion, double? supportExpansionOver,
        double selfSupportDistanceCoeff, double? selfSupportDistanceCoeffOver,
        bool generateInternalSupport, bool? generateInternalSupportOver,
        bool generateWipeTower, bool? generateWipeTowerOver,
        double wipeTowerPosX, double? wipeTowerPosXOver,
        double wipeTowerPosY, double? wipeTowerPosYOver,
        double wipeTowerWidth, double? wipeTowerWidthOver,
        double wipeTowerLength, double? wipeTowerLengthOver,
        int wipeTowerLoopsCount, int? wipeTowerLoopsCountOver,
        int wipeTowerBrimLoopsCount, int? wipeTowerBrimLoopsCountOver,
        bool enableArcFitting, bool? enableArcFittingOver,
        bool isSpiralVase, bool? isSpiralVaseOver,
        bool useClassicWallGenerator = true, bool? useClassicWallGeneratorOver = null,
        double resolution = 10.0 / 1000, double? resolutionOver = null,
        string minWidthTopSurface = @"300%", string? minWidthTopSurfaceOver = null)
    {
        Id = id;
        // Edition and IsBelmetoApproved can be set here only because their init accessors run
        // inside construction.
        Edition = edition;
        IsBelmetoApproved = isBelmetoApproved;
        // Version has no Over parameter, so this is its only input here.
        Version = version;
        // Over arguments are stored as passed, not committed. A non-null nameOver stays pending
        // until FixChanges copies it onto Name.
        Name = name;
        NameOver = nameOver;
        IsUniversal = isUniversal;
        IsUniversalOver = isUniversalOver;
        GenerateBrim = generateBrim;
        GenerateBrimOver = generateBrimOver;
        GenerateBrimInHoles = generateBrimInHoles;
        GenerateBrimInHolesOver = generateBrimInHolesOver;
        BrimEWCoeff = brimEWCoeff;
        BrimEWCoeffOver = brimEWCoeffOver;
        BrimExtrusionMultP = brimExtrusionMultP;
        BrimExtrusionMultPOver = brimExtrusionMultPOver;
        BrimLoops = brimLoops;
        BrimLoopsOver = brimLoopsOver;
        BrimDistanceToPart = brimDistanceToPart;
        BrimDistanceToPartOver = brimDistanceToPartOver;
        InfillFCellularEW = infillFCellularEW;
        InfillFCellularEWOver = infillFCellularEWOver;
        InfillFCellularExtrusionFPercent = infillFCellularExtrusionFPercent;
        InfillFCellularExtrusionFPercentOver = infillFCellularExtrusionFPercentOver;
        InfillFCellularSpeedCoeff = infillFCellularSpeedCoeff;
        InfillFCellularSpeedCoeffOver = infillFCellularSpeedCoeffOver;
        InfillFCellularMinSegmentLength = infillFCellularMinSegmentLength;
        InfillFCellularMinSegmentLengthOver = infillFCellularMinSegmentLengthOver;
        InfillFCellularExtendIntoPerimeters = infillFCellularExtendIntoPerimeters;
        InfillFCellularExtendIntoPerimetersOver = infillFCellularExtendIntoPerimetersOver;
        InfillPCellularExtrusionMultP = infillPCellularExtrusionMultP;
        InfillPCellularExtrusionMultPOver = infillPCellularExtrusionMultPOver;
        InfillPCellularEWCoeff = infillPCellularEWCoeff;
        InfillPCellularEWCoeffOver = infillPCellularEWCoeffOver;
        InfillPCellularFillType = infillPCellularFillType;
        InfillPCellularFillTypeOver = infillPCellularFillTypeOver;
        InfillPCellularFillDensity = infillPCellularFillDensity;
        InfillPCellularFillDensityOver = infillPCellularFillDensityOver;
        InfillPCellularFillAngle = infillPCellularFillAngle;
        InfillPCellularFillAngleOver = infillPCellularFillAngleOver;
        InfillPCellularFillAngleStep = infillPCellularFillAngleStep;
        InfillPCellularFillAngleStepOver = infillPCellularFillAngleStepOver;
        InfillPCellularSpeed = infillPCellularSpeed;
        InfillPCellularSpeedOver = infillPCellularSpeedOver;
        // The Inset0 parameters follow the InfillPCellular ones in the signature; inset0PrintOrder
        // is not among them.
        Inset0ExtrusionMultP = inset0ExtrusionMultP;
        Inset0ExtrusionMultPOver = inset0ExtrusionMultPOver;
        Inset0EWCoeff = inset0EWCoeff;
        Inset0EWCoeffOver = inset0EWCoeffOver;
        Inset0Count = inset0Count;
        Inset0CountOver = inset0CountOver;
        Inset0Speed = inset0Speed;
        Inset0SpeedOver = inset0SpeedOver;
        OuterContourExpansion = outerContourExpansion;
        OuterContourExpansionOver = outerContourExpansionOver;
        HolesExpansion = holesExpansion;
        HolesExpansionOver = holesExpansionOver;
        FLExtrusionMultP = flExtrusionMultP;
        FLExtrusionMultPOver = flExtrusionMultPOver;
        // The parameter flewCoeff feeds FLEWCoeff, which stores into _flewCoeff.
        FLEWCoeff = flewCoeff;
        FLEWCoeffOver = flewCoeffOver;
        FLThickness = flThickness;
        FLThicknessOver = flThicknessOver;
        FLSpeed = flSpeed;
        FLSpeedOver = flSpeedOver;
        FiberFLExtrusionMultP = fiberFlExtrusionMultP;
        FiberFLExtrusionMultPOver = fiberFlExtrusionMultPOver;
        FiberFLEWCoeff = fiberFlewCoeff;
        FiberFLEWCoeffOver = fiberFlewCoeffOver;
        FiberFLThickness = fiberFlThickness;
        FiberFLThicknessOver = fiberFlThicknessOver;
        FiberFLSpeedCoeff = fiberFLSpeedCoeff;
        FiberFLSpeedCoeffOver = fiberFLSpeedCoeffOver;
        GenerateSupportTopInterface = generateSupportTopInterface;
        GenerateSupportTopInterfaceOver = generateSupportTopInterfaceOver;
        GenerateSupportBottomInterface = generateSupportBottomInterface;
        GenerateSupportBottomInterfaceOver = generateSupportBottomInterfaceOver;
        SupportTopInterfaceLayerCount = supportTopInterfaceLayerCount;
        SupportTopInterfaceLayerCountOver = supportTopInterfaceLayerCountOver;
        SupportBottomInterfaceLayerCount = supportBottomInterfaceLayerCount;
        SupportBottomInterfaceLayerCountOver = supportBottomInterfaceLayerCountOver;
        // Uses the MultrP spelling on both sides, matching the property and field.
        SupportInterfaceExtrusionMultrP = supportInterfaceExtrusionMultrP;
        SupportInterfaceExtrusionMultrPOver = supportInterfaceExtrusionMultrPOver;
        SupportInterfaceShellLoopsCount = supportInterfaceShellLoopsCount;
        SupportInterfaceShellLoopsCountOver = supportInterfaceShellLoopsCountOver;
        SupportInterfaceEWCoeff = supportInterfaceEWCoeff;
        SupportInterfaceEWCoeffOver = supportInterfaceEWCoeffOver;
        SupportInterfaceFillDensity = supportInterfaceFillDensity;
        SupportInterfaceFillDensityOver = supportInterfaceFillDensityOver;
        SupportInterfaceSpeed = supportInterfaceSpeed;
        SupportInterfaceSpeedOver = supportInterfaceSpeedOver;
        SupportInterfaceFillType = supportInterfaceFillType;
        SupportInterfaceFillTypeOver = supportInterfaceFillTypeOver;
        MacroLayerHeight = macroLayerHeight;
        MacroLayerHeightOver = macroLayerHeightOver;
        Inset0RatioToMacro = inset0RatioToMacro;
        Inset0RatioToMacroOver = inset0RatioToMacroOver;
        InsetXPRatioToMacro = insetXPRatioToMacro;
        InsetXPRatioToMacroOver = insetXPRatioToMacroOver;
        InfillRatioToMacro = infillRatioToMacro;
        InfillRatioToMacroOver = infillRatioToMacroOver;
        SupportThickRatioToMacro = supportThickRatioToMacro;
        SupportThickRatioToMacroOver = supportThickRatioToMacroOver;
        DoZHop = doZHop;
        DoZHopOver = doZHopOver;
        DoAvoidCrossingPerimeters = doAvoidCrossingPerimeters;
        DoAvoidCrossingPerimetersOver = doAvoidCrossingPerimetersOver;
        AvoidCrossingInnerOffsetCoeff = avoidCrossingInnerOffsetCoeff;
        AvoidCrossingInnerOffsetCoeffOver = avoidCrossingInnerOffsetCoeffOver;
        AvoidCrossingOuterOffsetCoeff = avoidCrossingOuterOffsetCoeff;
        AvoidCrossingOuterOffsetCoeffOver = avoidCrossingOuterOffsetCoeffOver;
        DoRetractOnlyWhenCrossingPerimeters = doRetractOnlyWhenCrossingPerimeters;
        DoRetractOnlyWhenCrossingPerimetersOver = doRetractOnlyWhenCrossingPerimetersOver;
        DoRetractOnLayerChange = doRetractOnLayerChange;
        DoRetractOnLayerChangeOver = doRetractOnLayerChangeOver;
        DoCoastAtEnd = doCoastAtEnd;
        DoCoastAtEndOver = doCoastAtEndOver;
        // The wipe speed values are skipped between DoCoastAtEnd and DoWipeNozzle because they
        // have no parameters.
        DoWipeNozzle = doWipeNozzle;
        DoWipeNozzleOver = doWipeNozzleOver;
        InfillExtensionIntoPerimeters = infillExtensionIntoPerimeters;
        InfillExtensionIntoPerimetersOver = infillExtensionIntoPerimetersOver;
        MinLayerTimeForSlowing = minLayerTimeForSlowing;
        MinLayerTimeForSlowingOver = minLayerTimeForSlowingOver;
        TrimGapRatio = trimGapRatio;
        TrimGapRatioOver = trimGapRatioOver;
        StartGCode = startGCode;
        StartGCodeOver = startGCodeOver;
        EndGCode = endGCode;
        EndGCodeOver = endGCodeOver;
        Description = description;
        DescriptionOver = descriptionOver;
        GenerateOverhangInsets = generateOverhangInsets;
        GenerateOverhangInsetsOver = generateOverhangInsetsOver;
        OverhangInsetPFlowMultiplier = overhangInsetPFlowMultiplier;
        OverhangInsetPFlowMultiplierOver = overhangInsetPFlowMultiplierOver;
        OverhangInsetPSpeed = overhangInsetPSpeed;
        OverhangInsetPSpeedOver = overhangInsetPSpeedOver;
        GenerateOverhangInfill = generateOverhangInfill;
        GenerateOverhangInfillOver = generateOverhangInfillOver;
        OverhangInfillTemperatureShift = overhangInfillTemperatureShift;
        OverhangInfillTemperatureShiftOver = overhangInfillTemperatureShiftOver;
        OverhangInfillPExtrusionMult = overhangInfillPExtrusionMult;
        OverhangInfillPExtrusionMultOver = overhangInfillPExtrusionMultOver;
        OverhangInfillPSpeed = overhangInfillPSpeed;
        OverhangInfillPSpeedOver = overhangInfillPSpeedOver;
        OverhangInfillPFanSpeed = overhangInfillPFanSpeed;
        OverhangInfillPFanSpeedOver = overhangInfillPFanSpeedOver;
        OverhangInfillPOverrideFanSpeed = overhangInfillPOverrideFanSpeed;
        OverhangInfillPOverrideFanSpeedOver = overhangInfillPOverrideFanSpeedOver;
        InsetXPExtrusionMultP = insetXPExtrusionMultP;
        InsetXPExtrusionMultPOver = insetXPExtrusionMultPOver;
        // The parameter insetXpewCoeff feeds InsetXPEWCoeff.
        InsetXPEWCoeff = insetXpewCoeff;
        InsetXPEWCoeffOver = insetXpewCoeffOver;
        InsetXPCount = insetXPCount;
        InsetXPCountOver = insetXPCountOver;
        InsetXPSpeed = insetXPSpeed;
        InsetXPSpeedOver = insetXPSpeedOver;
        FiberDoZHopAfterCut = fiberDoZHopAfterCut;
        FiberDoZHopAfterCutOver = fiberDoZHopAfterCutOver;
        FiberPrintOrder = fiberPrintOrder;
        FiberPrintOrderOver = fiberPrintOrderOver;
        FiberStartMaxSpeed = fiberStartMaxSpeed;
        FiberStartMaxSpeedOver = fiberStartMaxSpeedOver;
        FiberStartMinSpeed = fiberStartMinSpeed;
        FiberStartMinSpeedOver = fiberStartMinSpeedOver;
        FiberStartMinLimitSpeed = fiberStartMinLimitSpeed;
        FiberStartMinLimitSpeedOver = fiberStartMinLimitSpeedOver;
        FiberNormalMaxSpeed = fiberNormalMaxSpeed;
        FiberNormalMaxSpeedOver = fiberNormalMaxSpeedOver;
        FiberNormalMinSpeed = fiberNormalMinSpeed;
        FiberNormalMinSpeedOver = fiberNormalMinSpeedOver;
        FiberNormalMinLimitSpeed = fiberNormalMinLimitSpeed;
        FiberNormalMinLimitSpeedOver = fiberNormalMinLimitSpeedOver;
        FiberFinishMaxSpeed = fiberFinishMaxSpeed;
        FiberFinishMaxSpeedOver = fiberFinishMaxSpeedOver;
        FiberFinishMinSpeed = fiberFinishMinSpeed;
        FiberFinishMinSpeedOver = fiberFinishMinSpeedOver;
        FiberFinishMinLimitSpeed = fiberFinishMinLimitSpeed;
        FiberFinishMinLimitSpeedOver = fiberFinishMinLimitSpeedOver;
        OverrideCorrectionSegmentSpeed = overrideCorrectionSegmentSpeed;
        OverrideCorrectionSegmentSpeedOver = overrideCorrectionSegmentSpeedOver;
        CorrectionMoveSpeed = correctionMoveSpeed;
        CorrectionMoveSpeedOver = correctionMoveSpeedOver;
        CorrectionMoveFiberFeedrate = correctionMoveFiberFeedrate;
        CorrectionMoveFiberFeedrateOver = correctionMoveFiberFeedrateOver;
        FiberMinRadius = fiberMinRadius;
        FiberMinRadiusOver = fiberMinRadiusOver;
        FiberMaxArcSegmentLength = fiberMaxArcSegmentLength;
        FiberMaxArcSegmentLengthOver = fiberMaxArcSegmentLengthOver;
        FiberStartLength = fiberStartLength;
        FiberStartLengthOver = fiberStartLengthOver;
        FiberSlowLength = fiberSlowLength;
        FiberSlowLengthOver = fiberSlowLengthOver;
        FiberTensionLength = fiberTensionLength;
        FiberTensionLengthOver = fiberTensionLengthOver;
        FiberTensionFeedrate = fiberTensionFeedrate;
        FiberTensionFeedrateOver = fiberTensionFeedrateOver;
        FiberTensionReleaseFraction = fiberTensionReleaseFraction;
        FiberTensionReleaseFractionOver = fiberTensionReleaseFractionOver;
        FiberAfterCutExtrusionMultP = fiberAfterCutExtrusionMultP;
        FiberAfterCutExtrusionMultPOver = fiberAfterCutExtrusionMultPOver;
        GenerateFiberInfill = generateFiberInfill;
        GenerateFiberInfillOver = generateFiberInfillOver;
        InfillFType = infillFType;
        InfillFTypeOver = infillFTypeOver;
        InfillFRhombicFillDensity = infillFRhombicFillDensity;
        InfillFRhombicFillDensityOver = infillFRhombicFillDensityOver;
        InfillFRhombicFirstRibAngle = infillFRhombicFirstRibAngle;
        InfillFRhombicFirstRibAngleOver = infillFRhombicFirstRibAngleOver;
        InfillFRhombicSecondRibAngle = infillFRhombicSecondRibAngle;
        InfillFRhombicSecondRibAngleOver = infillFRhombicSecondRibAngleOver;
        InfillFAnisogridFillDensity = infillFAnisogridFillDensity;
        InfillFAnisogridFillDensityOver = infillFAnisogridFillDensityOver;
        InfillFAnisogridFillAngle = infillFAnisogridFillAngle;
        InfillFAnisogridFillAngleOver = infillFAnisogridFillAngleOver;
        InfillFAnisogridRibsAngle = infillFAnisogridRibsAngle;
        InfillFAnisogridRibsAngleOver = infillFAnisogridRibsAngleOver;
        InfillFIsogridFillDensity = infillFIsogridFillDensity;
        InfillFIsogridFillDensityOver = infillFIsogridFillDensityOver;
        InfillFIsogridFillAngle = infillFIsogridFillAngle;
        InfillFIsogridFillAngleOver = infillFIsogridFillAngleOver;
        InfillFTetragridFillDensity = infillFTetragridFillDensity;
        InfillFTetragridFillDensityOver = infillFTetragridFillDensityOver;
        InfillFTetragridFillAngle = infillFTetragridFillAngle;
        InfillFTetragridFillAngleOver = infillFTetragridFillAngleOver;
        InfillFTetragridRibsAngle = infillFTetragridRibsAngle;
        InfillFTetragridRibsAngleOver = infillFTetragridRibsAngleOver;
        // Goes through InfillFTetragridSideAngle into _infillFRhombicFillAngle.
        InfillFTetragridSideAngle = infillFTetragridSideAngle;
        InfillFTetragridSideAngleOver = infillFTetragridSideAngleOver;
        InfillFSolidAngleList = infillFSolidAngleList;
        InfillFSolidAngleListOver = infillFSolidAngleListOver;
        InfillFAnisogridRibPlacement = infillFAnisogridRibPlacement;
        InfillFAnisogridRibPlacementOver = infillFAnisogridRibPlacementOver;
        GenerateFiberPerimeters = generateFiberPerimeters;
        GenerateFiberPerimetersOver = generateFiberPerimetersOver;
        InsetFOuterCount = insetFOuterCount;
        InsetFOuterCountOver = insetFOuterCountOver;
        InsetFInnerCount = insetFInnerCount;
        InsetFInnerCountOver = insetFInnerCountOver;
        InsetXPOuterWithFiberCount = insetXPOuterWithFiberCount;
        InsetXPOuterWithFiberCountOver = insetXPOuterWithFiberCountOver;
        InsetXPInnerWithFiberCount = insetXPInnerWithFiberCount;
        InsetXPInnerWithFiberCountOver = insetXPInnerWithFiberCountOver;
        // The parameter insetXfew feeds InsetXFEW, which stores into _insetXFew.
        InsetXFEW = insetXfew;
        InsetXFEWOver = insetXfewOver;
        InsetXFExtrusionFPercent = insetXFExtrusionFPercent;
        InsetXFExtrusionFPercentOver = insetXFExtrusionFPercentOver;
        InsetXFSpeedCoeff = insetXFSpeedCoeff;
        InsetXFSpeedCoeffOver = insetXFSpeedCoeffOver;
        MinimumPerimeterLength = minimumPerimeterLength;
        MinimumPerimeterLengthOver = minimumPerimeterLengthOver;
        GenerateSkirt = generateSkirt;
        GenerateSkirtOver = generateSkirtOver;
        SkirtExtrusionMultP = skirtExtrusionMultP;
        SkirtExtrusionMultPOver = skirtExtrusionMultPOver;
        SkirtDistance = skirtDistance;
        SkirtDistanceOver = skirtDistanceOver;
        SkirtLoops = skirtLoops;
        SkirtLoopsOver = skirtLoopsOver;
        InfillFSolidEW = infillFSolidEW;
        InfillFSolidEWOver = infillFSolidEWOver;
        InfillFSolidExtrusionFPercent = infillFSolidExtrusionFPercent;
        InfillFSolidExtrusionFPercentOver = infillFSolidExtrusionFPercentOver;
        InfillFSolidSpeedCoeff = infillFSolidSpeedCoeff;
        InfillFSolidSpeedCoeffOver = infillFSolidSpeedCoeffOver;
        InfillFSolidMinSegmentLength = infillFSolidMinSegmentLength;
        InfillFSolidMinSegmentLengthOver = infillFSolidMinSegmentLengthOver;
        InfillFSolidExtendIntoPerimeters = infillFSolidExtendIntoPerimeters;
        InfillFSolidExtendIntoPerimetersOver = infillFSolidExtendIntoPerimetersOver;
        InfillPSolidExtrusionMultP = infillPSolidExtrusionMultP;
        InfillPSolidExtrusionMultPOver = infillPSolidExtrusionMultPOver;
        InfillPSolidEWCoeff = infillPSolidEWCoeff;
        InfillPSolidEWCoeffOver = infillPSolidEWCoeffOver;
        InfillSBottomTopLayerCount = infillSBottomTopLayerCount;
        InfillSBottomTopLayerCountOver = infillSBottomTopLayerCountOver;
        InfillPSolidFillAngle = infillPSolidFillAngle;
        InfillPSolidFillAngleOver = infillPSolidFillAngleOver;
        InfillPSolidFillAngleStep = infillPSolidFillAngleStep;
        InfillPSolidFillAngleStepOver = infillPSolidFillAngleStepOver;
        InfillPSolidDoThinLayersOnTop = infillPSolidDoThinLayersOnTop;
        InfillPSolidDoThinLayersOnTopOver = infillPSolidDoThinLayersOnTopOver;
        InfillPSolidSpeed = infillPSolidSpeed;
        InfillPSolidSpeedOver = infillPSolidSpeedOver;
        GenerateSupport = generateSupport;
        GenerateSupportOver = generateSupportOver;
        SupportExtrusionMultP = supportExtrusionMultP;
        SupportExtrusionMultPOver = supportExtrusionMultPOver;
        SupportEWCoeff = supportEWCoeff;
        SupportEWCoeffOver = supportEWCoeffOver;
        // CurrentSupportType and CurrentNormalSupportStyle have no parameters, so the support
        // values run from fill type straight to fill density.
        SupportFillType = supportFillType;
        SupportFillTypeOver = supportFillTypeOver;
        SupportFillDensity = supportFillDensity;
        SupportFillDensityOver = supportFillDensityOver;
        SupportFillAngle = supportFillAngle;
        SupportFillAngleOver = supportFillAngleOver;
        SupportShellLoopsCount = supportShellLoopsCount;
        SupportShellLoopsCountOver = supportShellLoopsCountOver;
        SupportSpeed = supportSpeed;
        SupportSpeedOver = supportSpeedOver;
        SupportDoAirgaps = supportDoAirgaps;
        SupportDoAirgapsOver = supportDoAirgapsOver;
        SupportAirGapTop = supportAirGapTop;
        SupportAirGapTopOver = supportAirGapTopOver;
        SupportAirGapBottom = supportAirGapBottom;
        SupportAirGapBottomOver = supportAirGapBottomOver;
        SupportXYDistance = supportXYDistance;
        SupportXYDistanceOver = supportXYDistanceOver;
        TreeSupportXYDistance = treeSupportXYDistance;
        TreeSupportXYDistanceOver = treeSupportXYDistanceOver;
        SupportExpansion = supportExpansion;
        SupportExpansionOver = supportExpansionOver;
        SelfSupportDistanceCoeff = selfSupportDistanceCoeff;
        SelfSupportDistanceCoeffOver = selfSupportDistanceCoeffOver;
        GenerateInternalSupport = generateInternalSupport;
        GenerateInternalSupportOver = generateInternalSupportOver;
        GenerateWipeTower = generateWipeTower;
        GenerateWipeTowerOver = generateWipeTowerOver;
        WipeTowerPosX = wipeTowerPosX;
        WipeTowerPosXOver = wipeTowerPosXOver;
        WipeTowerPosY = wipeTowerPosY;
        WipeTowerPosYOver = wipeTowerPosYOver;
        WipeTowerWidth = wipeTowerWidth;
        WipeTowerWidthOver = wipeTowerWidthOver;
        WipeTowerLength = wipeTowerLength;
        WipeTowerLengthOver = wipeTowerLengthOver;
        WipeTowerLoopsCount = wipeTowerLoopsCount;
        WipeTowerLoopsCountOver = wipeTowerLoopsCountOver;
        WipeTowerBrimLoopsCount = wipeTowerBrimLoopsCount;
        WipeTowerBrimLoopsCountOver = wipeTowerBrimLoopsCountOver;
        EnableArcFitting = enableArcFitting;
        EnableArcFittingOver = enableArcFittingOver;
        IsSpiralVase = isSpiralVase;
        IsSpiralVaseOver = isSpiralVaseOver;
        // The last three pairs come from optional parameters. Callers that omit them get true,
        // 0.01 and the text 300%, with null Overs.
        UseClassicWallGenerator = useClassicWallGenerator;
        UseClassicWallGeneratorOver = useClassicWallGeneratorOver;
        Resolution = resolution;
        ResolutionOver = resolutionOver;
        MinWidthTopSurface = minWidthTopSurface;
        MinWidthTopSurfaceOver = minWidthTopSurfaceOver;
    }

    /// <summary>
    /// Walks the paired settings and, for each Over that is non-null, copies it onto the committed
    /// value; settings whose Over is null stay as they are. The closing ResetChanges call then
    /// clears every Over, so no pending value remains. Order matters here: clearing first would
    /// discard each pending value before it was applied.
    /// </summary>
    public virtual void FixChanges()
    {
        // String pairs such as Name, StartGCode, EndGCode, Description, MinWidthTopSurface and
        // InfillFSolidAngleList are copied by reference without .Value. Value-type pairs unwrap
        // the nullable.
        if (NameOver != null) Name = NameOver;
        // With IsUniversal false and IsUniversalOver true, the profile ends with IsUniversal true
        // and IsUniversalOver null. With IsUniversalOver null, IsUniversal stays false.
        if (IsUniversalOver != null)
            IsUniversal = IsUniversalOver.Value;
        if (GenerateBrimOver != null)
            GenerateBrim = GenerateBrimOver.Value;
        if (GenerateBrimInHolesOver != null)
            GenerateBrimInHoles = GenerateBrimInHolesOver.Value;
        // BrimEWCoeff 1.0 with BrimEWCoeffOver 1.2 becomes 1.2 here. The value is copied without
        // validation.
        if (BrimEWCoeffOver != null)
            BrimEWCoeff = BrimEWCoeffOver.Value;
        if (BrimExtrusionMultPOver != null)
            BrimExtrusionMultP = BrimExtrusionMultPOver.Value;
        if (BrimLoopsOver != null)
            BrimLoops = BrimLoopsOver.Value;
        if (BrimDistanceToPartOver != null)
            BrimDistanceToPart = BrimDistanceToPartOver.Value;

        // Each step writes only its own pair, so the order of these copies has no effect on the
        // result; only the final reset must come last.
        if (InfillFCellularEWOver != null) InfillFCellularEW = InfillFCellularEWOver.Value;
        if (InfillFCellularExtrusionFPercentOver != null)
            InfillFCellularExtrusionFPercent = InfillFCellularExtrusionFPercentOver.Value;
        if (InfillFCellularSpeedCoeffOver != null)
            InfillFCellularSpeedCoeff = InfillFCellularSpeedCoeffOver.Value;
        if (InfillFCellularMinSegmentLengthOver != null)
            InfillFCellularMinSegmentLength = InfillFCellularMinSegmentLengthOver.Value;
        if (InfillFCellularExtendIntoPerimetersOver != null)
            InfillFCellularExtendIntoPerimeters = InfillFCellularExtendIntoPerimetersOver.Value;
        if (InfillPCellularExtrusionMultPOver != null)
            InfillPCellularExtrusionMultP = InfillPCellularExtrusionMultPOver.Value;
        if (InfillPCellularEWCoeffOver != null)
            InfillPCellularEWCoeff = InfillPCellularEWCoeffOver.Value;
        // Enum Overs are unwrapped with .Value after the null check, like numeric ones.
        if (InfillPCellularFillTypeOver != null)
            InfillPCellularFillType = InfillPCellularFillTypeOver.Value;
        if (InfillPCellularFillDensityOver != null)
            InfillPCellularFillDensity = InfillPCellularFillDensityOver.Value;
        if (InfillPCellularFillAngleOver != null)
            InfillPCellularFillAngle = InfillPCellularFillAngleOver.Value;
        if (InfillPCellularFillAngleStepOver != null)
            InfillPCellularFillAngleStep = InfillPCellularFillAngleStepOver.Value;
        if (InfillPCellularSpeedOver != null)
            InfillPCellularSpeed = InfillPCellularSpeedOver.Value;
        if (Inset0ExtrusionMultPOver != null)
            Inset0ExtrusionMultP = Inset0ExtrusionMultPOver.Value;
        if (Inset0EWCoeffOver != null)
            Inset0EWCoeff = Inset0EWCoeffOver.Value;
        if (Inset0CountOver != null)
            Inset0Count = Inset0CountOver.Value;
        if (Inset0SpeedOver != null)
            Inset0Speed = Inset0SpeedOver.Value;
        if (OuterContourExpansionOver != null)
            OuterContourExpansion = OuterContourExpansionOver.Value;
        if (HolesExpansionOver != null)
            HolesExpansion = HolesExpansionOver.Value;
        if (FLExtrusionMultPOver != null)
            FLExtrusionMultP = FLExtrusionMultPOver.Value;
        if (FLEWCoeffOver != null)
            FLEWCoeff = FLEWCoeffOver.Value;
        if (FLThicknessOver != null)
            FLThickness = FLThicknessOver.Value;
        if (FLSpeedOver != null)
            FLSpeed = FLSpeedOver.Value;
        if (FiberFLExtrusionMultPOver != null)
            FiberFLExtrusionMultP = FiberFLExtrusionMultPOver.Value;
        if (FiberFLEWCoeffOver != null)
            FiberFLEWCoeff = FiberFLEWCoeffOver.Value;
        if (FiberFLThicknessOver != null)
            FiberFLThickness = FiberFLThicknessOver.Value;
        if (FiberFLSpeedCoeffOver != null)
            FiberFLSpeedCoeff = FiberFLSpeedCoeffOver.Value;
        if (GenerateSupportTopInterfaceOver != null)
            GenerateSupportTopInterface = GenerateSupportTopInterfaceOver.Value;
        if (GenerateSupportBottomInterfaceOver != null)
            GenerateSupportBottomInterface = GenerateSupportBottomInterfaceOver.Value;
        if (SupportTopInterfaceLayerCountOver != null)
            SupportTopInterfaceLayerCount = SupportTopInterfaceLayerCountOver.Value;
        if (SupportBottomInterfaceLayerCountOver != null)
            SupportBottomInterfaceLayerCount = SupportBottomInterfaceLayerCountOver.Value;
        if (SupportInterfaceExtrusionMultrPOver != null)
            SupportInterfaceExtrusionMultrP = SupportInterfaceExtrusionMultrPOver.Value;
        if (SupportInterfaceShellLoopsCountOver != null)
            SupportInterfaceShellLoopsCount = SupportInterfaceShellLoopsCountOver.Value;
        if (SupportInterfaceEWCoeffOver != null)
            SupportInterfaceEWCoeff = SupportInterfaceEWCoeffOver.Value;
        if (SupportInterfaceFillDensityOver != null)
            SupportInterfaceFillDensity = SupportInterfaceFillDensityOver.Value;
        if (SupportInterfaceSpeedOver != null)
            SupportInterfaceSpeed = SupportInterfaceSpeedOver.Value;
        if (SupportInterfaceFillTypeOver != null)
            SupportInterfaceFillType = SupportInterfaceFillTypeOver.Value;
        if (MacroLayerHeightOver != null)
            MacroLayerHeight = MacroLayerHeightOver.Value;
        if (Inset0RatioToMacroOver != null)
            Inset0RatioToMacro = Inset0RatioToMacroOver.Value;
        if (InsetXPRatioToMacroOver != null)
            InsetXPRatioToMacro = InsetXPRatioToMacroOver.Value;
        if (InfillRatioToMacroOver != null)
            InfillRatioToMacro = InfillRatioToMacroOver.Value;
        if (SupportThickRatioToMacroOver != null)
            SupportThickRatioToMacro = SupportThickRatioToMacroOver.Value;
        // Flags are committed as they stand. No step here reconciles one flag with another, such
        // as DoAvoidCrossingPerimeters with DoRetractOnlyWhenCrossingPerimeters.
        if (DoZHopOver != null)
            DoZHop = DoZHopOver.Value;
        if (DoAvoidCrossingPerimetersOver != null)
            DoAvoidCrossingPerimeters = DoAvoidCrossingPerimetersOver.Value;
        if (AvoidCrossingInnerOffsetCoeffOver != null)
            AvoidCrossingInnerOffsetCoeff = AvoidCrossingInnerOffsetCoeffOver.Value;
        if (AvoidCrossingOuterOffsetCoeffOver != null)
            AvoidCrossingOuterOffsetCoeff = AvoidCrossingOuterOffsetCoeffOver.Value;
        if (DoRetractOnlyWhenCrossingPerimetersOver != null)
            DoRetractOnlyWhenCrossingPerimeters = DoRetractOnlyWhenCrossingPerimetersOver.Value;
        if (DoRetractOnLayerChangeOver != null)
            DoRetractOnLayerChange = DoRetractOnLayerChangeOver.Value;
        if (DoCoastAtEndOver != null)
            DoCoastAtEnd = DoCoastAtEndOver.Value;
        // WipeSpeedPercent and UseCurrentPrintSpeedForWipe have Overs here even though the
        // constructor has no parameters for them; their Overs can only come from setters.
        if (WipeSpeedPercentOver != null)
            WipeSpeedPercent = WipeSpeedPercentOver.Value;
        if (UseCurrentPrintSpeedForWipeOver != null)
            UseCurrentPrintSpeedForWipe = UseCurrentPrintSpeedForWipeOver.Value;
        if (DoWipeNozzleOver != null)
            DoWipeNozzle = DoWipeNozzleOver.Value;
        if (InfillExtensionIntoPerimetersOver != null)
            InfillExtensionIntoPerimeters = InfillExtensionIntoPerimetersOver.Value;
        if (MinLayerTimeForSlowingOver != null)
            MinLayerTimeForSlowing = MinLayerTimeForSlowingOver.Value;
        if (TrimGapRatioOver != null)
            TrimGapRatio = TrimGapRatioOver.Value;
        // A non-null StartGCodeOver replaces the whole text; the two are not combined.
        if (StartGCodeOver != null)
            StartGCode = StartGCodeOver;
        if (EndGCodeOver != null)
            EndGCode = EndGCodeOver;
        if (DescriptionOver != null)
            Description = DescriptionOver;
        if (GenerateOverhangInsetsOver != null)
            GenerateOverhangInsets = GenerateOverhangInsetsOver.Value;
        if (OverhangInsetPFlowMultiplierOver != null)
            OverhangInsetPFlowMultiplier = OverhangInsetPFlowMultiplierOver.Value;
        if (OverhangInsetPSpeedOver != null)
            OverhangInsetPSpeed = OverhangInsetPSpeedOver.Value;
        if (GenerateOverhangInfillOver != null)
            GenerateOverhangInfill = GenerateOverhangInfillOver.Value;
        if (OverhangInfillTemperatureShiftOver != null)
            OverhangInfillTemperatureShift = OverhangInfillTemperatureShiftOver.Value;
        if (OverhangInfillPExtrusionMultOver != null)
            OverhangInfillPExtrusionMult = OverhangInfillPExtrusionMultOver.Value;
        if (OverhangInfillPSpeedOver != null)
            OverhangInfillPSpeed = OverhangInfillPSpeedOver.Value;
        if (OverhangInfillPFanSpeedOver != null)
            OverhangInfillPFanSpeed = OverhangInfillPFanSpeedOver.Value;
        if (OverhangInfillPOverrideFanSpeedOver != null)
            OverhangInfillPOverrideFanSpeed = OverhangInfillPOverrideFanSpeedOver.Value;
        // The three auto-property pairs are committed between the overhang and InsetXP groups.
        // Placement has no effect because each assignment touches only its own pair.
        if (UseClassicWallGeneratorOver != null)
            UseClassicWallGenerator = UseClassicWallGeneratorOver.Value;
        if (ResolutionOver != null)
            Resolution = ResolutionOver.Value;
        if (MinWidthTopSurfaceOver != null)
            MinWidthTopSurface = MinWidthTopSurfaceOver;
        if (InsetXPExtrusionMultPOver != null)
            InsetXPExtrusionMultP = InsetXPExtrusionMultPOver.Value;
        if (InsetXPEWCoeffOver != null)
            InsetXPEWCoeff = InsetXPEWCoeffOver.Value;
        if (InsetXPCountOver != null)
            InsetXPCount = InsetXPCountOver.Value;
        if (InsetXPSpeedOver != null)
            InsetXPSpeed = InsetXPSpeedOver.Value;

        // The fiber groups follow. None of them is skipped by FixChanges, although FixChangesSetup
        // covers only part of the infill and perimeter values.
        if (FiberDoZHopAfterCutOver != null)
            FiberDoZHopAfterCut = FiberDoZHopAfterCutOver.Value;
        if (FiberPrintOrderOver != null)
            FiberPrintOrder = FiberPrintOrderOver.Value;
        if (FiberStartMaxSpeedOver != null)
            FiberStartMaxSpeed = FiberStartMaxSpeedOver.Value;
        if (FiberStartMinSpeedOver != null)
            FiberStartMinSpeed = FiberStartMinSpeedOver.Value;
        if (FiberStartMinLimitSpeedOver != null)
            FiberStartMinLimitSpeed = FiberStartMinLimitSpeedOver.Value;
        if (FiberNormalMaxSpeedOver != null)
            FiberNormalMaxSpeed = FiberNormalMaxSpeedOver.Value;
        if (FiberNormalMinSpeedOver != null)
            FiberNormalMinSpeed = FiberNormalMinSpeedOver.Value;
        if (FiberNormalMinLimitSpeedOver != null)
            FiberNormalMinLimitSpeed = FiberNormalMinLimitSpeedOver.Value;
        if (FiberFinishMaxSpeedOver != null)
            FiberFinishMaxSpeed = FiberFinishMaxSpeedOver.Value;
        if (FiberFinishMinSpeedOver != null)
            FiberFinishMinSpeed = FiberFinishMinSpeedOver.Value;
        if (FiberFinishMinLimitSpeedOver != null)
            FiberFinishMinLimitSpeed = FiberFinishMinLimitSpeedOver.Value;
        if (OverrideCorrectionSegmentSpeedOver != null)
            OverrideCorrectionSegmentSpeed = OverrideCorrectionSegmentSpeedOver.Value;
        if (CorrectionMoveSpeedOver != null)
            CorrectionMoveSpeed = CorrectionMoveSpeedOver.Value;
        if (CorrectionMoveFiberFeedrateOver != null)
            CorrectionMoveFiberFeedrate = CorrectionMoveFiberFeedrateOver.Value;
        if (FiberMinRadiusOver != null)
            FiberMinRadius = FiberMinRadiusOver.Value;
        if (FiberMaxArcSegmentLengthOver != null)
            FiberMaxArcSegmentLength = FiberMaxArcSegmentLengthOver.Value;
        if (FiberStartLengthOver != null)
            FiberStartLength = FiberStartLengthOver.Value;
        if (FiberSlowLengthOver != null)
            FiberSlowLength = FiberSlowLengthOver.Value;
        if (FiberTensionLengthOver != null)
            FiberTensionLength = FiberTensionLengthOver.Value;
        if (FiberTensionFeedrateOver != null)
            FiberTensionFeedrate = FiberTensionFeedrateOver.Value;
        if (FiberTensionReleaseFractionOver != null)
            FiberTensionReleaseFraction = FiberTensionReleaseFractionOver.Value;
        if (FiberAfterCutExtrusionMultPOver != null)
            FiberAfterCutExtrusionMultP = FiberAfterCutExtrusionMultPOver.Value;

        if (GenerateFiberInfillOver != null)
            GenerateFiberInfill = GenerateFiberInfillOver.Value;
        if (InfillFTypeOver != null)
            InfillFType = InfillFTypeOver.Value;
        if (InfillFRhombicFillDensityOver != null)
            InfillFRhombicFillDensity = InfillFRhombicFillDensityOver.Value;
        if (InfillFRhombicFirstRibAngleOver != null)
            InfillFRhombicFirstRibAngle = InfillFRhombicFirstRibAngleOver.Value;
        if (InfillFRhombicSecondRibAngleOver != null)
            InfillFRhombicSecondRibAngle = InfillFRhombicSecondRibAngleOver.Value;
        if (InfillFAnisogridFillDensityOver != null)
            InfillFAnisogridFillDensity = InfillFAnisogridFillDensityOver.Value;
        if (InfillFAnisogridFillAngleOver != null)
            InfillFAnisogridFillAngle = InfillFAnisogridFillAngleOver.Value;
        if (InfillFAnisogridRibsAngleOver != null)
            InfillFAnisogridRibsAngle = InfillFAnisogridRibsAngleOver.Value;
        if (InfillFIsogridFillDensityOver != null)
            InfillFIsogridFillDensity = InfillFIsogridFillDensityOver.Value;
        if (InfillFIsogridFillAngleOver != null)
            InfillFIsogridFillAngle = InfillFIsogridFillAngleOver.Value;
        if (InfillFTetragridFillDensityOver != null)
            InfillFTetragridFillDensity = InfillFTetragridFillDensityOver.Value;
        if (InfillFTetragridFillAngleOver != null)
            InfillFTetragridFillAngle = InfillFTetragridFillAngleOver.Value;
        if (InfillFTetragridRibsAngleOver != null)
            InfillFTetragridRibsAngle = InfillFTetragridRibsAngleOver.Value;
        // Writes through InfillFTetragridSideAngle, so the committed value lands in
        // _infillFRhombicFillAngle.
        if (InfillFTetragridSideAngleOver != null)
            InfillFTetragridSideAngle = InfillFTetragridSideAngleOver.Value;
        // String list copied by reference, as in FixChangesSetup.
        if (InfillFSolidAngleListOver != null)
            InfillFSolidAngleList = InfillFSolidAngleListOver;
        if (InfillFAnisogridRibPlacementOver != null)
            InfillFAnisogridRibPlacement = InfillFAnisogridRibPlacementOver.Value;

        if (GenerateFiberPerimetersOver != null)
            GenerateFiberPerimeters = GenerateFiberPerimetersOver.Value;
        if (InsetFOuterCountOver != null)
            InsetFOuterCount = InsetFOuterCountOver.Value;
        if (InsetFInnerCountOver != null)
            InsetFInnerCount = InsetFInnerCountOver.Value;
        if (InsetXPOuterWithFiberCountOver != null)
            InsetXPOuterWithFiberCount = InsetXPOuterWithFiberCountOver.Value;
        if (InsetXPInnerWithFiberCountOver != null)
            InsetXPInnerWithFiberCount = InsetXPInnerWithFiberCountOver.Value;
        if (InsetXFEWOver != null)
            InsetXFEW = InsetXFEWOver.Value;
        if (InsetXFExtrusionFPercentOver != null)
            InsetXFExtrusionFPercent = InsetXFExtrusionFPercentOver.Value;
        if (InsetXFSpeedCoeffOver != null)
            InsetXFSpeedCoeff = InsetXFSpeedCoeffOver.Value;
        if (MinimumPerimeterLengthOver != null)
            MinimumPerimeterLength = MinimumPerimeterLengthOver.Value;
        if (GenerateSkirtOver != null)
            GenerateSkirt = GenerateSkirtOver.Value;
        if (SkirtExtrusionMultPOver != null)
            SkirtExtrusionMultP = SkirtExtrusionMultPOver.Value;
        if (SkirtDistanceOver != null)
            SkirtDistance = SkirtDistanceOver.Value;
        if (SkirtLoopsOver != null)
            SkirtLoops = SkirtLoopsOver.Value;

        if (InfillFSolidEWOver != null)
            InfillFSolidEW = InfillFSolidEWOver.Value;
        if (InfillFSolidExtrusionFPercentOver != null)
            InfillFSolidExtrusionFPercent = InfillFSolidExtrusionFPercentOver.Value;
        if (InfillFSolidSpeedCoeffOver != null)
            InfillFSolidSpeedCoeff = InfillFSolidSpeedCoeffOver.Value;
        if (InfillFSolidMinSegmentLengthOver != null)
            InfillFSolidMinSegmentLength = InfillFSolidMinSegmentLengthOver.Value;
        if (InfillFSolidExtendIntoPerimetersOver != null)
            InfillFSolidExtendIntoPerimeters = InfillFSolidExtendIntoPerimetersOver.Value;
        if (InfillPSolidExtrusionMultPOver != null)
            InfillPSolidExtrusionMultP = InfillPSolidExtrusionMultPOver.Value;
        if (InfillPSolidEWCoeffOver != null)
            InfillPSolidEWCoeff = InfillPSolidEWCoeffOver.Value;
        if (InfillSBottomTopLayerCountOver != null)
            InfillSBottomTopLayerCount = InfillSBottomTopLayerCountOver.Value;
        if (InfillPSolidFillAngleOver != null)
            InfillPSolidFillAngle = InfillPSolidFillAngleOver.Value;
        if (InfillPSolidFillAngleStepOver != null)
            InfillPSolidFillAngleStep = InfillPSolidFillAngleStepOver.Value;
        if (InfillPSolidDoThinLayersOnTopOver != null)
            InfillPSolidDoThinLayersOnTop = InfillPSolidDoThinLayersOnTopOver.Value;
        if (InfillPSolidSpeedOver != null)
            InfillPSolidSpeed = InfillPSolidSpeedOver.Value;

        if (GenerateSupportOver != null)
            GenerateSupport = GenerateSupportOver.Value;
        if (SupportExtrusionMultPOver != null)
            SupportExtrusionMultP = SupportExtrusionMultPOver.Value;
        if (SupportEWCoeffOver != null)
            SupportEWCoeff = SupportEWCoeffOver.Value;
        if (SupportFillTypeOver != null)
            SupportFillType = SupportFillTypeOver.Value;
        // CurrentSupportTypeOver.Value is non-null at this point, so a commit can replace the
        // support type but cannot reset it to null.
        if (CurrentSupportTypeOver != null)
            CurrentSupportType = CurrentSupportTypeOver.Value;
        if (CurrentNormalSupportStyleOver != null)
            CurrentNormalSupportStyle = CurrentNormalSupportStyleOver.Value;
        if (SupportFillDensityOver != null)
            SupportFillDensity = SupportFillDensityOver.Value;
        if (SupportFillAngleOver != null)
            SupportFillAngle = SupportFillAngleOver.Value;
        if (SupportShellLoopsCountOver != null)
            SupportShellLoopsCount = SupportShellLoopsCountOver.Value;
        if (SupportSpeedOver != null)
            SupportSpeed = SupportSpeedOver.Value;
        if (SupportDoAirgapsOver != null)
            SupportDoAirgaps = SupportDoAirgapsOver.Value;
        if (SupportAirGapTopOver != null)
            SupportAirGapTop = SupportAirGapTopOver.Value;
        if (SupportAirGapBottomOver != null)
            SupportAirGapBottom = SupportAirGapBottomOver.Value;
        if (SupportXYDistanceOver != null)
            SupportXYDistance = SupportXYDistanceOver.Value;
        if (TreeSupportXYDistanceOver != null)
            TreeSupportXYDistance = TreeSupportXYDistanceOver.Value;
        if (SupportExpansionOver != null)
            SupportExpansion = SupportExpansionOver.Value;
        if (SelfSupportDistanceCoeffOver != null)
            SelfSupportDistanceCoeff = SelfSupportDistanceCoeffOver.Value;
        if (GenerateInternalSupportOver != null)
            GenerateInternalSupport = GenerateInternalSupportOver.Value;
        if (GenerateWipeTowerOver != null)
            GenerateWipeTower = GenerateWipeTowerOver.Value;
        if (WipeTowerPosXOver != null)
            WipeTowerPosX = WipeTowerPosXOver.Value;
        if (WipeTowerPosYOver != null)
            WipeTowerPosY = WipeTowerPosYOver.Value;
        if (WipeTowerWidthOver != null)
            WipeTowerWidth = WipeTowerWidthOver.Value;
        if (WipeTowerLengthOver != null)
            WipeTowerLength = WipeTowerLengthOver.Value;
        if (WipeTowerLoopsCountOver != null)
            WipeTowerLoopsCount = WipeTowerLoopsCountOver.Value;
        if (WipeTowerBrimLoopsCountOver != null)
            WipeTowerBrimLoopsCount = WipeTowerBrimLoopsCountOver.Value;
        if (EnableArcFittingOver != null)
            EnableArcFitting = EnableArcFittingOver.Value;
        if (IsSpiralVaseOver != null)
            IsSpiralVase = IsSpiralVaseOver.Value;

        // Clears every Over, including those whose values were just copied. ResetChanges is
        // virtual, so an override changes what is cleared here.
        ResetChanges();
    }

    /// <summary>
    /// Commits a narrower group: the fiber perimeter and fiber infill switches, the six wall
    /// counts, the InfillPCellular density, and the fiber infill type with its rhombic, anisogrid,
    /// isogrid and tetragrid ints. It also commits the solid angle list, the solid bottom/top layer
    /// count, and the brim, skirt and support switches. ResetChangesSetup then clears exactly these
    /// Overs, leaving all others pending for a later FixChanges.
    /// </summary>
    public virtual void FixChangesSetup()
    {
        // Each copy writes only its own pair, so reordering these steps would not change the
        // result.
        if (GenerateFiberPerimetersOver != null)
            GenerateFiberPerimeters = GenerateFiberPerimetersOver.Value;
        if (GenerateFiberInfillOver != null)
            GenerateFiberInfill = GenerateFiberInfillOver.Value;

        // Wall counts are committed here while their multipliers, width coefficients and speeds
        // stay pending.
        if (Inset0CountOver != null)
            Inset0Count = Inset0CountOver.Value;
        if (InsetXPCountOver != null)
            InsetXPCount = InsetXPCountOver.Value;
        if (InsetFOuterCountOver != null)
            InsetFOuterCount = InsetFOuterCountOver.Value;
        if (InsetFInnerCountOver != null)
            InsetFInnerCount = InsetFInnerCountOver.Value;
        if (InsetXPOuterWithFiberCountOver != null)
            InsetXPOuterWithFiberCount = InsetXPOuterWithFiberCountOver.Value;
        if (InsetXPInnerWithFiberCountOver != null)
            InsetXPInnerWithFiberCount = InsetXPInnerWithFiberCountOver.Value;

        if (InfillPCellularFillDensityOver != null)
            InfillPCellularFillDensity = InfillPCellularFillDensityOver.Value;
        // InfillFType is committed with every fiber pattern's settings, so the chosen type and its
        // pattern values change in one call. InfillFAnisogridRibPlacement is not among them.
        if (InfillFTypeOver != null)
            InfillFType = InfillFTypeOver.Value;
        if (InfillFRhombicFillDensityOver != null)
            InfillFRhombicFillDensity = InfillFRhombicFillDensityOver.Value;
        if (InfillFRhombicFirstRibAngleOver != null)
            InfillFRhombicFirstRibAngle = InfillFRhombicFirstRibAngleOver.Value;
        if (InfillFRhombicSecondRibAngleOver != null)
            InfillFRhombicSecondRibAngle = InfillFRhombicSecondRibAngleOver.Value;
        if (InfillFAnisogridFillDensityOver != null)
            InfillFAnisogridFillDensity = InfillFAnisogridFillDensityOver.Value;
        if (InfillFAnisogridFillAngleOver != null)
            InfillFAnisogridFillAngle = InfillFAnisogridFillAngleOver.Value;
        if (InfillFAnisogridRibsAngleOver != null)
            InfillFAnisogridRibsAngle = InfillFAnisogridRibsAngleOver.Value;
        if (InfillFIsogridFillDensityOver != null)
            InfillFIsogridFillDensity = InfillFIsogridFillDensityOver.Value;
        if (InfillFIsogridFillAngleOver != null)
            InfillFIsogridFillAngle = InfillFIsogridFillAngleOver.Value;
        if (InfillFTetragridFillDensityOver != null)
            InfillFTetragridFillDensity = InfillFTetragridFillDensityOver.Value;
        if (InfillFTetragridFillAngleOver != null)
            InfillFTetragridFillAngle = InfillFTetragridFillAngleOver.Value;
        if (InfillFTetragridRibsAngleOver != null)
            InfillFTetragridRibsAngle = InfillFTetragridRibsAngleOver.Value;
        if (InfillFTetragridSideAngleOver != null)
            InfillFTetragridSideAngle = InfillFTetragridSideAngleOver.Value;
        // String list copied by reference when non-null.
        if (InfillFSolidAngleListOver != null)
            InfillFSolidAngleList = InfillFSolidAngleListOver;
        if (InfillSBottomTopLayerCountOver != null)
            InfillSBottomTopLayerCount = InfillSBottomTopLayerCountOver.Value;

        // Brim, skirt and support switches are committed here, but their other settings, such as
        // BrimLoops or SkirtDistance, keep their Overs until FixChanges.
        if (GenerateBrimOver != null)
            GenerateBrim = GenerateBrimOver.Value;
        if (GenerateSkirtOver != null)
            GenerateSkirt = GenerateSkirtOver.Value;
        if (GenerateSupportOver != null)
            GenerateSupport = GenerateSupportOver.Value;

        // Must follow the copies above. It nulls the same 27 Overs this method reads, and no
        // others.
        ResetChangesSetup();
    }

    /// <summary>
    /// Discards pending edits without applying them by nulling every Over, covering the same pairs
    /// FixChanges reads. Committed values are left as they are. FixChanges calls it after copying,
    /// and it can also be called alone to drop edits.
    /// </summary>
    public virtual void ResetChanges()
    {
        // A pair added to FixChanges needs its Over cleared here too, or it would stay pending
        // after a commit.
        NameOver = null;
        IsUniversalOver = null;
        GenerateBrimOver = null;
        GenerateBrimInHolesOver = null;
        BrimEWCoeffOver = null;
        BrimExtrusionMultPOver = null;
        BrimLoopsOver = null;
        BrimDistanceToPartOver = null;

        // Nulling order has no effect; each line clears one independent Over.
        InfillFCellularEWOver = null;
        InfillFCellularExtrusionFPercentOver = null;
        InfillFCellularSpeedCoeffOver = null;
        InfillFCellularMinSegmentLengthOver = null;
        InfillFCellularExtendIntoPerimetersOver = null;
        InfillPCellularExtrusionMultPOver = null;
        InfillPCellularEWCoeffOver = null;
        InfillPCellularFillTypeOver = null;
        InfillPCellularFillDensityOver = null;
        InfillPCellularFillAngleOver = null;
        InfillPCellularFillAngleStepOver = null;
        InfillPCellularSpeedOver = null;
        Inset0ExtrusionMultPOver = null;
        Inset0EWCoeffOver = null;
        Inset0CountOver = null;
        Inset0SpeedOver = null;
        OuterContourExpansionOver = null;
        HolesExpansionOver = null;
        FLExtrusionMultPOver = null;
        FLEWCoeffOver = null;
        FLThicknessOver = null;
        FLSpeedOver = null;
        FiberFLExtrusionMultPOver = null;
        FiberFLEWCoeffOver = null;
        FiberFLThicknessOver = null;
        FiberFLSpeedCoeffOver = null;
        GenerateSupportTopInterfaceOver = null;
        GenerateSupportBottomInterfaceOver = null;
        SupportTopInterfaceLayerCountOver = null;
        SupportBottomInterfaceLayerCountOver = null;
        SupportInterfaceExtrusionMultrPOver = null;
        SupportInterfaceShellLoopsCountOver = null;
        SupportInterfaceEWCoeffOver = null;
        SupportInterfaceFillDensityOver = null;
        SupportInterfaceSpeedOver = null;
        SupportInterfaceFillTypeOver = null;
        MacroLayerHeightOver = null;
        Inset0RatioToMacroOver = null;
        InsetXPRatioToMacroOver = null;
        InfillRatioToMacroOver = null;
        SupportThickRatioToMacroOver = null;
        DoZHopOver = null;
        DoAvoidCrossingPerimetersOver = null;
        AvoidCrossingInnerOffsetCoeffOver = null;
        AvoidCrossingOuterOffsetCoeffOver = null;
        DoRetractOnlyWhenCrossingPerimetersOver = null;
        DoRetractOnLayerChangeOver = null;
        DoCoastAtEndOver = null;
        // WipeSpeedPercentOver and UseCurrentPrintSpeedForWipeOver are cleared like the rest, even
        // though no constructor parameter sets them.
        WipeSpeedPercentOver = null;
        UseCurrentPrintSpeedForWipeOver = null;
        DoWipeNozzleOver = null;
        InfillExtensionIntoPerimetersOver = null;
        MinLayerTimeForSlowingOver = null;
        TrimGapRatioOver = null;
        StartGCodeOver = null;
        EndGCodeOver = null;
        DescriptionOver = null;
        GenerateOverhangInsetsOver = null;
        OverhangInsetPFlowMultiplierOver = null;
        OverhangInsetPSpeedOver = null;
        GenerateOverhangInfillOver = null;
        OverhangInfillTemperatureShiftOver = null;
        OverhangInfillPExtrusionMultOver = null;
        OverhangInfillPSpeedOver = null;
        OverhangInfillPFanSpeedOver = null;
        OverhangInfillPOverrideFanSpeedOver = null;
        // Also clears the Overs of the three auto-properties, which have no backing fields of
        // their own.
        UseClassicWallGeneratorOver = null;
        ResolutionOver = null;
        MinWidthTopSurfaceOver = null;
        InsetXPExtrusionMultPOver = null;
        InsetXPEWCoeffOver = null;
        InsetXPCountOver = null;
        InsetXPSpeedOver = null;

        FiberDoZHopAfterCutOver = null;
        FiberPrintOrderOver = null;
        FiberStartMaxSpeedOver = null;
        FiberStartMinSpeedOver = null;
        FiberStartMinLimitSpeedOver = null;
        FiberNormalMaxSpeedOver = null;
        FiberNormalMinSpeedOver = null;
        FiberNormalMinLimitSpeedOver = null;
        FiberFinishMaxSpeedOver = null;
        FiberFinishMinSpeedOver = null;
        FiberFinishMinLimitSpeedOver = null;
        OverrideCorrectionSegmentSpeedOver = null;
        CorrectionMoveSpeedOver = null;
        CorrectionMoveFiberFeedrateOver = null;
        FiberMinRadiusOver = null;
        FiberMaxArcSegmentLengthOver = null;
        FiberStartLengthOver = null;
        FiberSlowLengthOver = null;
        FiberTensionLengthOver = null;
        FiberTensionFeedrateOver = null;
        FiberTensionReleaseFractionOver = null;
        FiberAfterCutExtrusionMultPOver = null;

        GenerateFiberInfillOver = null;
        InfillFTypeOver = null;
        InfillFRhombicFillDensityOver = null;
        InfillFRhombicFirstRibAngleOver = null;
        InfillFRhombicSecondRibAngleOver = null;
        InfillFAnisogridFillDensityOver = null;
        InfillFAnisogridFillAngleOver = null;
        InfillFAnisogridRibsAngleOver = null;
        InfillFIsogridFillDensityOver = null;
        InfillFIsogridFillAngleOver = null;
        InfillFTetragridFillDensityOver = null;
        InfillFTetragridFillAngleOver = null;
        InfillFTetragridRibsAngleOver = null;
        InfillFTetragridSideAngleOver = null;
        InfillFSolidAngleListOver = null;
        InfillFAnisogridRibPlacementOver = null;

        GenerateFiberPerimetersOver = null;
        InsetFOuterCountOver = null;
        InsetFInnerCountOver = null;
        InsetXPOuterWithFiberCountOver = null;
        InsetXPInnerWithFiberCountOver = null;
        InsetXFEWOver = null;
        InsetXFExtrusionFPercentOver = null;
        InsetXFSpeedCoeffOver = null;
        MinimumPerimeterLengthOver = null;
        GenerateSkirtOver = null;
        SkirtExtrusionMultPOver = null;
        SkirtDistanceOver = null;
        SkirtLoopsOver = null;

        InfillFSolidEWOver = null;
        InfillFSolidExtrusionFPercentOver = null;
        InfillFSolidSpeedCoeffOver = null;
        InfillFSolidMinSegmentLengthOver = null;
        InfillFSolidExtendIntoPerimetersOver = null;
        InfillPSolidExtrusionMultPOver = null;
        InfillPSolidEWCoeffOver = null;
        InfillSBottomTopLayerCountOver = null;
        InfillPSolidFillAngleOver = null;
        InfillPSolidFillAngleStepOver = null;
        InfillPSolidDoThinLayersOnTopOver = null;
        InfillPSolidSpeedOver = null;

        GenerateSupportOver = null;
        SupportExtrusionMultPOver = null;
        SupportEWCoeffOver = null;
        SupportFillTypeOver = null;
        // The nullable support type and style Overs are nulled here; their committed values, which
        // can themselves be null, stay.
        CurrentSupportTypeOver = null;
        CurrentNormalSupportStyleOver = null;
        SupportFillDensityOver = null;
        SupportFillAngleOver = null;
        SupportShellLoopsCountOver = null;
        SupportSpeedOver = null;
        SupportDoAirgapsOver = null;
        SupportAirGapTopOver = null;
        SupportAirGapBottomOver = null;
        SupportXYDistanceOver = null;
        TreeSupportXYDistanceOver = null;
        SupportExpansionOver = null;
        SelfSupportDistanceCoeffOver = null;
        GenerateInternalSupportOver = null;
        GenerateWipeTowerOver = null;
        WipeTowerPosXOver = null;
        WipeTowerPosYOver = null;
        WipeTowerWidthOver = null;
        WipeTowerLengthOver = null;
        WipeTowerLoopsCountOver = null;
        WipeTowerBrimLoopsCountOver = null;
        EnableArcFittingOver = null;
        IsSpiralVaseOver = null;
    }

    /// <summary>
    /// Cancels only the setup group, the Overs that FixChangesSetup reads. Every other pending
    /// value, such as BrimLoopsOver or InfillFAnisogridRibPlacementOver, survives.
    /// </summary>
    public virtual void ResetChangesSetup()
    {
        GenerateFiberPerimetersOver = null;
        GenerateFiberInfillOver = null;

        Inset0CountOver = null;
        InsetXPCountOver = null;
        InsetFOuterCountOver = null;
        InsetFInnerCountOver = null;
        InsetXPOuterWithFiberCountOver = null;
        InsetXPInnerWithFiberCountOver = null;

        InfillPCellularFillDensityOver = null;
        InfillFTypeOver = null;
        InfillFRhombicFillDensityOver = null;
        InfillFRhombicFirstRibAngleOver = null;
        InfillFRhombicSecondRibAngleOver = null;
        InfillFAnisogridFillDensityOver = null;
        InfillFAnisogridFillAngleOver = null;
        InfillFAnisogridRibsAngleOver = null;
        InfillFIsogridFillDensityOver = null;
        InfillFIsogridFillAngleOver = null;
        InfillFTetragridFillDensityOver = null;
        InfillFTetragridFillAngleOver = null;
        InfillFTetragridRibsAngleOver = null;
        InfillFTetragridSideAngleOver = null;
        InfillFSolidAngleListOver = null;
        InfillSBottomTopLayerCountOver = null;

        // The three switches are cleared, while the Overs of their related settings stay.
        GenerateBrimOver = null;
        GenerateSkirtOver = null;
        GenerateSupportOver = null;
    }

    #endregion

    #region Factory methods

    /// <summary>
    /// Builds a profile with a fresh Guid and takes each committed value from the DefaultValue of
    /// the matching limit in ProfileLimits.Create(). No Over is set, so nothing is pending.
    /// Edition, Inset0PrintOrder and ProfileMaterials are not assigned and keep their defaults.
    /// </summary>
    public static Profile Create()
    {
        // The limits object is created on each call and used here only to read defaults. Its
        // member names mostly match the properties, with exceptions such as
        // UseCurrentPrintSpeedForWipePercent, InsetXPextrusionMultP, InsetXPewCoeff and InsetXFew.
        var prservice = ProfileLimits.Create();

        // The object initializer runs after the Guid constructor and goes through the public
        // setters. IsBelmetoApproved, whose accessor is private init, can be assigned because the
        // initializer sits inside the class.
        var defaultProfile = new Profile(Guid.NewGuid())
        {
            Version = prservice.Version.DefaultValue,
            IsBelmetoApproved = false,
            HolesExpansion = prservice.HolesExpansion.DefaultValue,
            Name = prservice.Name.DefaultValue,
            IsUniversal = prservice.IsUniversal.DefaultValue,
            GenerateBrim = prservice.GenerateBrim.DefaultValue,
            GenerateBrimInHoles = prservice.GenerateBrimInHoles.DefaultValue,
            BrimEWCoeff = prservice.BrimEWCoeff.DefaultValue,
            BrimExtrusionMultP = prservice.BrimExtrusionMultP.DefaultValue,
            BrimLoops = prservice.BrimLoops.DefaultValue,
            BrimDistanceToPart = prservice.BrimDistanceToPart.DefaultValue,
            InfillFCellularEW = prservice.InfillFCellularEW.DefaultValue,
            InfillFCellularExtrusionFPercent = prservice.InfillFCellularExtrusionFPercent.DefaultValue,
            InfillFCellularSpeedCoeff = prservice.InfillFCellularSpeedCoeff.DefaultValue,
            InfillFCellularMinSegmentLength = prservice.InfillFCellularMinSegmentLength.DefaultValue,
            InfillFCellularExtendIntoPerimeters = prservice.InfillFCellularExtendIntoPerimeters.DefaultValue,
            InfillPCellularExtrusionMultP = prservice.InfillPCellularExtrusionMultP.DefaultValue,
            InfillPCellularEWCoeff = prservice.InfillPCellularEWCoeff.DefaultValue,
            InfillPCellularFillType = prservice.InfillPCellularFillType.DefaultValue,
            InfillPCellularFillDensity = prservice.InfillPCellularFillDensity.DefaultValue,
            InfillPCellularFillAngle = prservice.InfillPCellularFillAngle.DefaultValue,
            InfillPCellularFillAngleStep = prservice.InfillPCellularFillAngleStep.DefaultValue,
            InfillPCellularSpeed = prservice.InfillPCellularSpeed.DefaultValue,
            Inset0ExtrusionMultP = prservice.Inset0ExtrusionMultP.DefaultValue,
            Inset0EWCoeff = prservice.Inset0EWCoeff.DefaultValue,
            Inset0Count = prservice.Inset0Count.DefaultValue,
            Inset0Speed = prservice.Inset0Speed.DefaultValue,
            OuterContourExpansion = prservice.OuterContourExpansion.DefaultValue,
            FLExtrusionMultP = prservice.FLExtrusionMultP.DefaultValue,
            FLEWCoeff = prservice.FLEWCoeff.DefaultValue,
            FLThickness = prservice.FLThickness.DefaultValue,
            FLSpeed = prservice.FLSpeed.DefaultValue,
            FiberFLExtrusionMultP = prservice.FiberFLExtrusionMultP.DefaultValue,
            FiberFLEWCoeff = prservice.FiberFLEWCoeff.DefaultValue,
            FiberFLThickness = prservice.FiberFLThickness.DefaultValue,
            FiberFLSpeedCoeff = prservice.FiberFLSpeedCoeff.DefaultValue,
            GenerateSupportTopInterface = prservice.GenerateSupportTopInterface.DefaultValue,
            GenerateSupportBottomInterface = prservice.GenerateSupportBottomInterface.DefaultValue,
            SupportTopInterfaceLayerCount = prservice.SupportTopInterfaceLayerCount.DefaultValue,
            SupportBottomInterfaceLayerCount = prservice.SupportBottomInterfaceLayerCount.DefaultValue,
            SupportInterfaceExtrusionMultrP = prservice.SupportInterfaceExtrusionMultrP.DefaultValue,
            SupportInterfaceShellLoopsCount = prservice.SupportInterfaceShellLoopsCount.DefaultValue,
            SupportInterfaceEWCoeff = prservice.SupportInterfaceEWCoeff.DefaultValue,
            SupportInterfaceFillDensity = prservice.SupportInterfaceFillDensity.DefaultValue,
            SupportInterfaceSpeed = prservice.SupportInterfaceSpeed.DefaultValue,
            SupportInterfaceFillType = prservice.SupportInterfaceFillType.DefaultValue,
            MacroLayerHeight = prservice.MacroLayerHeight.DefaultValue,
            Inset0RatioToMacro = prservice.Inset0RatioToMacro.DefaultValue,
            InsetXPRatioToMacro = prservice.InsetXPRatioToMacro.DefaultValue,
            InfillRatioToMacro = prservice.InfillRatioToMacro.DefaultValue,
            SupportThickRatioToMacro = prservice.SupportThickRatioToMacro.DefaultValue,
            DoZHop = prservice.DoZHop.DefaultValue,
            DoAvoidCrossingPerimeters = prservice.DoAvoidCrossingPerimeters.DefaultValue,
            AvoidCrossingInnerOffsetCoeff = prservice.AvoidCrossingInnerOffsetCoeff.DefaultValue,
            AvoidCrossingOuterOffsetCoeff = prservice.AvoidCrossingOuterOffsetCoeff.DefaultValue,
            DoRetractOnlyWhenCrossingPerimeters = prservice.DoRetractOnlyWhenCrossingPerimeters.DefaultValue,
            DoRetractOnLayerChange = prservice.DoRetractOnLayerChange.DefaultValue,
            DoCoastAtEnd = prservice.DoCoastAtEnd.DefaultValue,
            WipeSpeedPercent = prservice.WipeSpeedPercent.DefaultValue,
            UseCurrentPrintSpeedForWipe = prservice.UseCurrentPrintSpeedForWipePercent.DefaultValue,
            DoWipeNozzle = prservice.DoWipeNozzle.DefaultValue,
            InfillExtensionIntoPerimeters = prservice.InfillExtensionIntoPerimeters.DefaultValue,
            MinLayerTimeForSlowing = prservice.MinLayerTimeForSlowing.DefaultValue,
            TrimGapRatio = prservice.TrimGapRatio.DefaultValue,
            StartGCode = prservice.StartGCode.DefaultValue,
            EndGCode = prservice.EndGCode.DefaultValue,
            Description = prservice.Description.DefaultValue,
            GenerateOverhangInsets = prservice.GenerateOverhangInsets.DefaultValue,
            OverhangInsetPFlowMultiplier = prservice.OverhangInsetPFlowMultiplier.DefaultValue,
            OverhangInsetPSpeed = prservice.OverhangInsetPSpeed.DefaultValue,
            GenerateOverhangInfill = prservice.GenerateOverhangInfill.DefaultValue,
            OverhangInfillTemperatureShift = prservice.OverhangInfillTemperatureShift.DefaultValue,
            OverhangInfillPExtrusionMult = prservice.OverhangInfillPExtrusionMult.DefaultValue,
            OverhangInfillPSpeed = prservice.OverhangInfillPSpeed.DefaultValue,
            OverhangInfillPFanSpeed = prservice.OverhangInfillPFanSpeed.DefaultValue,
            OverhangInfillPOverrideFanSpeed = prservice.OverhangInfillPOverrideFanSpeed.DefaultValue,
            InsetXPExtrusionMultP = prservice.InsetXPextrusionMultP.DefaultValue,
            InsetXPEWCoeff = prservice.InsetXPewCoeff.DefaultValue,
            InsetXPCount = prservice.InsetXPCount.DefaultValue,
            InsetXPSpeed = prservice.InsetXPSpeed.DefaultValue,
            FiberDoZHopAfterCut = prservice.FiberDoZHopAfterCut.DefaultValue,
            FiberPrintOrder = prservice.FiberPrintOrder.DefaultValue,
            FiberStartMaxSpeed = prservice.FiberStartMaxSpeed.DefaultValue,
            FiberStartMinSpeed = prservice.FiberStartMinSpeed.DefaultValue,
            FiberStartMinLimitSpeed = prservice.FiberStartMinLimitSpeed.DefaultValue,
            FiberNormalMaxSpeed = prservice.FiberNormalMaxSpeed.DefaultValue,
            FiberNormalMinSpeed = prservice.FiberNormalMinSpeed.DefaultValue,
            FiberNormalMinLimitSpeed = prservice.FiberNormalMinLimitSpeed.DefaultValue,
            FiberFinishMaxSpeed = prservice.FiberFinishMaxSpeed.DefaultValue,
            FiberFinishMinSpeed = prservice.FiberFinishMinSpeed.DefaultValue,
            FiberFinishMinLimitSpeed = prservice.FiberFinishMinLimitSpeed.DefaultValue,
            OverrideCorrectionSegmentSpeed = prservice.OverrideCorrectionSegmentSpeed.DefaultValue,
            CorrectionMoveSpeed = prservice.CorrectionMoveSpeed.DefaultValue,
            CorrectionMoveFiberFeedrate = prservice.CorrectionMoveFiberFeedrate.DefaultValue,
            FiberMinRadius = prservice.FiberMinRadius.DefaultValue,
            FiberMaxArcSegmentLength = prservice.FiberMaxArcSegmentLength.DefaultValue,
            FiberStartLength = prservice.FiberStartLength.DefaultValue,
            FiberSlowLength = prservice.FiberSlowLength.DefaultValue,
            FiberTensionLength = prservice.FiberTensionLength.DefaultValue,
            FiberTensionFeedrate = prservice.FiberTensionFeedrate.DefaultValue,
            FiberTensionReleaseFraction = prservice.FiberTensionReleaseFraction.DefaultValue,
            FiberAfterCutExtrusionMultP = prservice.FiberAfterCutExtrusionMultP.DefaultValue,
            GenerateFiberInfill = prservice.GenerateFiberInfill.DefaultValue,
            InfillFType = prservice.InfillFType.DefaultValue,
            InfillFRhombicFillDensity = prservice.InfillFRhombicFillDensity.DefaultValue,
            InfillFRhombicFirstRibAngle = prservice.InfillFRhombicFirstRibAngle.DefaultValue,
            InfillFRhombicSecondRibAngle = prservice.InfillFRhombicSecondRibAngle.DefaultValue,
            InfillFAnisogridFillDensity = prservice.InfillFAnisogridFillDensity.DefaultValue,
            InfillFAnisogridFillAngle = prservice.InfillFAnisogridFillAngle.DefaultValue,
            InfillFAnisogridRibsAngle = prservice.InfillFAnisogridRibsAngle.DefaultValue,
            InfillFIsogridFillDensity = prservice.InfillFIsogridFillDensity.DefaultValue,
            InfillFIsogridFillAngle = prservice.InfillFIsogridFillAngle.DefaultValue,
            InfillFTetragridFillDensity = prservice.InfillFTetragridFillDensity.DefaultValue,
            InfillFTetragridFillAngle = prservice.InfillFTetragridFillAngle.DefaultValue,
            InfillFTetragridRibsAngle = prservice.InfillFTetragridRibsAngle.DefaultValue,
            InfillFTetragridSideAngle = prservice.InfillFTetragridSideAngle.DefaultValue,
            InfillFSolidAngleList = prservice.InfillFSolidAngleList.DefaultValue,
            InfillFAnisogridRibPlacement = prservice.InfillFAnisogridRibPlacement.DefaultValue,
            GenerateFiberPerimeters = prservice.GenerateFiberPerimeters.DefaultValue,
            InsetFOuterCount = prservice.InsetFOuterCount.DefaultValue,
            InsetFInnerCount = prservice.InsetFInnerCount.DefaultValue,
            InsetXPOuterWithFiberCount = prservice.InsetXPOuterWithFiberCount.DefaultValue,
            InsetXPInnerWithFiberCount = prservice.InsetXPInnerWithFiberCount.DefaultValue,
            InsetXFEW = prservice.InsetXFew.DefaultValue,
            InsetXFExtrusionFPercent = prservice.InsetXFExtrusionFPercent.DefaultValue,
            InsetXFSpeedCoeff = prservice.InsetXFSpeedCoeff.DefaultValue,
            MinimumPerimeterLength = prservice.MinimumPerimeterLength.DefaultValue,
            GenerateSkirt = prservice.GenerateSkirt.DefaultValue,
            SkirtExtrusionMultP = prservice.SkirtExtrusionMultP.DefaultValue,
            SkirtDistance = prservice.SkirtDistance.DefaultValue,
            SkirtLoops = prservice.SkirtLoops.DefaultValue,
            InfillFSolidEW = prservice.InfillFSolidEW.DefaultValue,
            InfillFSolidExtrusionFPercent = prservice.InfillFSolidExtrusionFPercent.DefaultValue,
            InfillFSolidSpeedCoeff = prservice.InfillFSolidSpeedCoeff.DefaultValue,
            InfillFSolidMinSegmentLength = prservice.InfillFSolidMinSegmentLength.DefaultValue,
            InfillFSolidExtendIntoPerimeters = prservice.InfillFSolidExtendIntoPerimeters.DefaultValue,
            InfillPSolidExtrusionMultP = prservice.InfillPSolidExtrusionMultP.DefaultValue,
            InfillPSolidEWCoeff = prservice.InfillPSolidEWCoeff.DefaultValue,
            InfillSBottomTopLayerCount = prservice.InfillSBottomTopLayerCount.DefaultValue,
            InfillPSolidFillAngle = prservice.InfillPSolidFillAngle.DefaultValue,
            InfillPSolidFillAngleStep = prservice.InfillPSolidFillAngleStep.DefaultValue,
            InfillPSolidDoThinLayersOnTop = prservice.InfillPSolidDoThinLayersOnTop.DefaultValue,
            InfillPSolidSpeed = prservice.InfillPSolidSpeed.DefaultValue,
            GenerateSupport = prservice.GenerateSupport.DefaultValue,
            SupportExtrusionMultP = prservice.SupportExtrusionMultP.DefaultValue,
            SupportEWCoeff = prservice.SupportEWCoeff.DefaultValue,
            SupportFillType = prservice.SupportFillType.DefaultValue,
            CurrentSupportType = prservice.CurrentSupportType.DefaultValue,
            CurrentNormalSupportStyle = prservice.CurrentNormalSupportStyle.DefaultValue,
            SupportFillDensity = prservice.SupportFillDensity.DefaultValue,
            SupportFillAngle = prservice.SupportFillAngle.DefaultValue,
            SupportShellLoopsCount = prservice.SupportShellLoopsCount.DefaultValue,
            SupportSpeed = prservice.SupportSpeed.DefaultValue,
            SupportDoAirgaps = prservice.SupportDoAirgaps.DefaultValue,
            SupportAirGapTop = prservice.SupportAirGapTop.DefaultValue,
            SupportAirGapBottom = prservice.SupportAirGapBottom.DefaultValue,
            SupportXYDistance = prservice.SupportXYDistance.DefaultValue,
            TreeSupportXYDistance = prservice.TreeSupportXYDistance.DefaultValue,
            SupportExpansion = prservice.SupportExpansion.DefaultValue,
            SelfSupportDistanceCoeff = prservice.SelfSupportDistanceCoeff.DefaultValue,
            GenerateInternalSupport = prservice.GenerateInternalSupport.DefaultValue,
            GenerateWipeTower = prservice.GenerateWipeTower.DefaultValue,
            WipeTowerPosX = prservice.WipeTowerPosX.DefaultValue,
            WipeTowerPosY = prservice.WipeTowerPosY.DefaultValue,
            WipeTowerWidth = prservice.WipeTowerWidth.DefaultValue,
            WipeTowerLength = prservice.WipeTowerLength.DefaultValue,
            WipeTowerLoopsCount = prservice.WipeTowerLoopsCount.DefaultValue,
            WipeTowerBrimLoopsCount = prservice.WipeTowerBrimLoopsCount.DefaultValue,
            EnableArcFitting = prservice.EnableArcFitting.DefaultValue,
            IsSpiralVase = prservice.IsSpiralVase.DefaultValue,
            UseClassicWallGenerator = prservice.UseClassicWallGenerator.DefaultValue,
            Resolution = prservice.Resolution.DefaultValue,
            MinWidthTopSurface = prservice.MinWidthTopSurface.DefaultValue,
        };
        // Returned without a FixChanges call, which would change nothing since every Over is null.
        return defaultProfile;
    }

    #endregion

    ///<summary>
    /// Имена свойств, у которых есть свойства Over
    ///</summary>
    public static readonly List<string> OverPropertyNames = new()
    {
        nameof(Name),
        nameof(IsUniversal),
        nameof(GenerateBrim),
        nameof(GenerateBrimInHoles),
        nameof(BrimEWCoeff),
        nameof(BrimExtrusionMultP),
        nameof(BrimLoops),
        nameof(BrimDistanceToPart),
        nameof(InfillFCellularEW),
        nameof(InfillFCellularExtrusionFPercent),
        nameof(InfillFCellularSpeedCoeff),
        nameof(InfillFCellularMinSegmentLength),
        nameof(InfillFCellularExtendIntoPerimeters),
        nameof(InfillPCellularExtrusionMultP),
        nameof(InfillPCellularEWCoeff),
        nameof(InfillPCellularFillType),
        nameof(InfillPCellularFillDensity),
        nameof(InfillPCellularFillAngle),
        nameof(InfillPCellularFillAngleStep),
        nameof(InfillPCellularSpeed),
        nameof(Inset0ExtrusionMultP),
        nameof(Inset0EWCoeff),
        nameof(Inset0Count),
        nameof(Inset0Speed),
        nameof(OuterContourExpansion),
        nameof(HolesExpansion),
        nameof(FLExtrusionMultP),
        nameof(FLEWCoeff),
        nameof(FLThickness),
        nameof(FLSpeed),
        nameof(FiberFLExtrusionMultP),
        nameof(FiberFLEWCoeff),
        nameof(FiberFLThickness),
        nameof(FiberFLSpeedCoeff),
        nameof(GenerateSupportTopInterface),
        nameof(GenerateSupportBottomInterface),
        nameof(SupportTopInterfaceLayerCount),
        nameof(SupportBottomInterfaceLayerCount),
        nameof(SupportInterfaceExtrusionMultrP),
        nameof(SupportInterfaceShellLoopsCount),
        nameof(SupportInterfaceEWCoeff),
        nameof(SupportInterfaceFillDensity),
        nameof(SupportInterfaceSpeed),
        nameof(SupportInterfaceFillType),
        nameof(MacroLayerHeight),
        nameof(Inset0RatioToMacro),
        nameof(InsetXPRatioToMacro),
        nameof(InfillRatioToMacro),
        nameof(SupportThickRatioToMacro),
        nameof(DoZHop),
        nameof(DoAvoidCrossingPerimeters),
        nameof(AvoidCrossingInnerOffsetCoeff),
        nameof(AvoidCrossingOuterOffsetCoeff),
        nameof(DoRetractOnlyWhenCrossingPerimeters),
        nameof(DoRetractOnLayerChange),
        nameof(DoCoastAtEnd),
        nameof(WipeSpeedPercent),
        nameof(UseCurrentPrintSpeedForWipe),
        nameof(DoWipeNozzle),
        nameof(InfillExtensionIntoPerimeters),
        nameof(MinLayerTimeForSlowing),
        nameof(TrimGapRatio),
        nameof(StartGCode),
        nameof(EndGCode),
        nameof(Description),
        nameof(GenerateOverhangInsets),
        nameof(OverhangInsetPFlowMultiplier),
        nameof(OverhangInsetPSpeed),
        nameof(GenerateOverhangInfill),
        nameof(OverhangInfillTemperatureShift),
        nameof(OverhangInfillPExtrusionMult),
        nameof(OverhangInfillPSpeed),
        nameof(OverhangInfillPFanSpeed),
        nameof(OverhangInfillPOverrideFanSpeed),
        nameof(InsetXPExtrusionMultP),
        nameof(InsetXPEWCoeff),
        nameof(InsetXPCount),
        nameof(InsetXPSpeed),
        nameof(UseClassicWallGenerator),
        nameof(Resolution),
        nameof(MinWidthTopSurface),
        nameof(FiberDoZHopAfterCut),
        nameof(FiberPrintOrder),
        nameof(FiberStartMaxSpeed),
        nameof(FiberStartMinSpeed),
        nameof(FiberStartMinLimitSpeed),
        nameof(FiberNormalMaxSpeed),
        nameof(FiberNormalMinSpeed),
        nameof(FiberNormalMinLimitSpeed),
        nameof(FiberFinishMaxSpeed),
        nameof(FiberFinishMinSpeed),
        nameof(FiberFinishMinLimitSpeed),
        nameof(OverrideCorrectionSegmentSpeed),
        nameof(CorrectionMoveSpeed),
        nameof(CorrectionMoveFiberFeedrate),
        nameof(FiberMinRadius),
        nameof(FiberMaxArcSegmentLength),
        nameof(FiberStartLength),
        nameof(FiberSlowLength),
        nameof(FiberTensionLength),
        nameof(FiberTensionFeedrate),
        nameof(FiberTensionReleaseFraction),
        nameof(FiberAfterCutExtrusionMultP),
        nameof(GenerateFiberInfill),
        nameof(InfillFType),
        nameof(InfillFRhombicFillDensity),
        nameof(InfillFRhombicFirstRibAngle),
        nameof(InfillFRhombicSecondRibAngle),
        nameof(InfillFAnisogridFillDensity),
        nameof(InfillFAnisogridFillAngle),
        nameof(InfillFAnisogridRibsAngle),
        nameof(InfillFIsogridFillDensity),
        nameof(InfillFIsogridFillAngle),
        nameof(InfillFTetragridFillDensity),
        nameof(InfillFTetragridFillAngle),
        nameof(InfillFTetragridRibsAngle),
        nameof(InfillFTetragridSideAngle),
        nameof(InfillFSolidAngleList),
        nameof(InfillFAnisogridRibPlacement),
        nameof(GenerateFiberPerimeters),
        nameof(InsetFOuterCount),
        nameof(InsetFInnerCount),
        nameof(InsetXPOuterWithFiberCount),
        nameof(InsetXPInnerWithFiberCount),
        nameof(InsetXFEW),
        nameof(InsetXFExtrusionFPercent),
        nameof(InsetXFSpeedCoeff),
        nameof(MinimumPerimeterLength),
        nameof(GenerateSkirt),
        nameof(SkirtExtrusionMultP),
        nameof(SkirtDistance),
        nameof(SkirtLoops),
        nameof(InfillFSolidEW),
        nameof(InfillFSolidExtrusionFPercent),
        nameof(InfillFSolidSpeedCoeff),
        nameof(InfillFSolidMinSegmentLength),
        nameof(InfillFSolidExtendIntoPerimeters),
        nameof(InfillPSolidExtrusionMultP),
        nameof(InfillPSolidEWCoeff),
        nameof(InfillSBottomTopLayerCount),
        nameof(InfillPSolidFillAngle),
        nameof(InfillPSolidFillAngleStep),
        nameof(InfillPSolidDoThinLayersOnTop),
        nameof(InfillPSolidSpeed),
        nameof(GenerateSupport),
        nameof(SupportExtrusionMultP),
        nameof(SupportEWCoeff),
        nameof(SupportFillType),
        nameof(CurrentSupportType),
        nameof(CurrentNormalSupportStyle),
        nameof(SupportFillDensity),
        nameof(SupportFillAngle),
        nameof(SupportShellLoopsCount),
        nameof(SupportSpeed),
        nameof(SupportDoAirgaps),
        nameof(SupportAirGapTop),
        nameof(SupportAirGapBottom),
        nameof(SupportXYDistance),
        nameof(TreeSupportXYDistance),
        nameof(SupportExpansion),
        nameof(SelfSupportDistanceCoeff),
        nameof(GenerateInternalSupport),
        nameof(GenerateWipeTower),
        nameof(WipeTowerPosX),
        nameof(WipeTowerPosY),
        nameof(WipeTowerWidth),
        nameof(WipeTowerLength),
        nameof(WipeTowerLoopsCount),
        nameof(WipeTowerBrimLoopsCount),
        nameof(EnableArcFitting),
        nameof(IsSpiralVase),

    };
}
