/*
 * Builds and holds one resolved set of print settings, with public getters and protected setters.
 * A set made from a Profile takes each value from the profile's Over entry when that is non-null
 * and from the base entry otherwise, after a support-settings validation call, and takes the two
 * extruder-change G-code texts from an optional PrinterTotal. A set made from another set first
 * copies it through SetProfileTotal and then overlays either a MaskPart, whose full or internal
 * type decides how much is replaced, or a LayupRule; both overlays change only fiber flags, inset
 * counts and infill pattern values. GetTrueAngles and CheckAngles turn the slash-separated solid
 * fiber angle text into integers.
 */
using System.Collections.Generic;
using System.Globalization;
using Aura2.Aura.Models.Enums;
using Aura.Models.Entities.Project;
using System;
using System.Linq;
using Aura.Models.Limits;

namespace Aura.Models.Entities.Total;

/// <summary>
/// Every constructor is protected, so instances come only through derived types, and each stored
/// property has a protected setter, so once built a set changes only through code in this class or
/// a derived one. The properties are virtual, letting a derived type replace a getter without
/// touching the copy logic.
/// </summary>
public class ProfileTotalBase
{
    // Brim
    public virtual bool GenerateBrim { get; protected set; }
    /// <summary>
    /// The brim values are read from the Profile with the Over entry first and copied as they are
    /// by SetProfileTotal; none of SetLayupRule, SetInternalMask or SetFullMask writes any of them,
    /// so a masked or layup-based set keeps the brim of its source set.
    /// </summary>
    public virtual bool GenerateBrimInHoles { get; protected set; }

    public virtual double BrimEWCoeff { get; protected set; }
    public virtual double BrimExtrusionMultP { get; protected set; }
    public virtual int BrimLoops { get; protected set; }
    public virtual double BrimDistanceToPart { get; protected set; }

    /// <summary>
    /// The fiber cellular infill parameters on this and the next lines stay as the source set had
    /// them when a LayupRule or MaskPart is applied: those overlays switch the fiber pattern and
    /// its density and angles, but not width, extrusion percent, speed coefficient, minimum segment
    /// length or extension.
    /// </summary>
    public virtual double InfillFCellularEW { get; protected set; }
    public virtual double InfillFCellularExtrusionFPercent { get; protected set; }
    public virtual double InfillFCellularSpeedCoeff { get; protected set; }
    public virtual double InfillFCellularMinSegmentLength { get; protected set; }
    /// <summary>
    /// Computed on every read rather than stored: the double is multiplied by 1000 and the int cast
    /// drops the fraction toward zero, so 0.25 gives 250 and 0.0004 gives 0. Because it is derived,
    /// SetProfileTotal does not copy it; it follows the copied InfillFCellularMinSegmentLength.
    /// </summary>
    public virtual int InfillFCellularMinSegmentLengthUM => (int)(InfillFCellularMinSegmentLength * 1000);
    public virtual double InfillFCellularExtendIntoPerimeters { get; protected set; }
    /// <summary>
    /// Same multiply-and-truncate rule: 0.1 gives 100, and a negative value such as -0.0007 gives 0
    /// rather than -1, since truncation moves toward zero for negatives too.
    /// </summary>
    public virtual int InfillFCellularExtendIntoPerimetersUM => (int)(InfillFCellularExtendIntoPerimeters * 1000);

    /// <summary>
    /// Of the plastic cellular values, only fill type, density, fill angle and angle step are
    /// overwritten by a LayupRule or MaskPart, and only when that rule or mask has fiber infill
    /// off; the extrusion multiplier, width coefficient and speed always stay as resolved from the
    /// Profile.
    /// </summary>
    public virtual double InfillPCellularExtrusionMultP { get; protected set; }
    public virtual double InfillPCellularEWCoeff { get; protected set; }
    public virtual InfillType InfillPCellularFillType { get; protected set; }
    public virtual int InfillPCellularFillDensity { get; protected set; }
    public virtual double InfillPCellularFillAngle { get; protected set; }
    public virtual double InfillPCellularFillAngleStep { get; protected set; }
    public virtual int InfillPCellularSpeed { get; protected set; }

    /// <summary>
    /// Inset0Count is the one value of these four that an overlay replaces: every LayupRule sets
    /// it, and a MaskPart sets it only through SetFullMask; an internal mask leaves it as copied.
    /// The multiplier, width coefficient and speed are not overlaid.
    /// </summary>
    public virtual double Inset0ExtrusionMultP { get; protected set; }
    public virtual double Inset0EWCoeff { get; protected set; }
    public virtual int Inset0Count { get; protected set; }
    public virtual int Inset0Speed { get; protected set; }

    /// <summary>
    /// Both expansions are plain Over-or-base values; no overlay or helper in this class reads or
    /// adjusts them, so a set copied from another carries them unchanged.
    /// </summary>
    public virtual double OuterContourExpansion { get; protected set; }
    public virtual double HolesExpansion { get; protected set; }

    public virtual double FLExtrusionMultP { get; protected set; }
    public virtual double FLEWCoeff { get; protected set; }
    public virtual double FLThickness { get; protected set; }
    /// <summary>
    /// Derived the same way as the other UM values: FLThickness 0.2 gives 200. It is recalculated
    /// from FLThickness on each read, so it cannot disagree with the stored thickness.
    /// </summary>
    public virtual int FLThicknessUM => (int)(FLThickness * 1000);

    /// <summary>
    /// FLSpeed and the shared support interface settings after it are resolved from the Profile and
    /// never overlaid. TreeInterfaceSupportInfillType uses an enum of the same name, while the
    /// Classic, Hybrid and Organic interface infill types further down are plain ints, so values
    /// cannot be assigned between them without a cast.
    /// </summary>
    public virtual int FLSpeed { get; protected set; }
    public virtual bool GenerateSupportTopInterface { get; protected set; }
    public virtual bool GenerateSupportBottomInterface { get; protected set; }
    public virtual int SupportTopInterfaceLayerCount { get; protected set; }
    public virtual int SupportBottomInterfaceLayerCount { get; protected set; }
    public virtual double SupportInterfaceExtrusionMultrP { get; protected set; }
    public virtual int SupportInterfaceShellLoopsCount { get; protected set; }
    public virtual double SupportInterfaceEWCoeff { get; protected set; }
    public virtual int SupportInterfaceFillDensity { get; protected set; }
    public virtual int SupportInterfaceSpeed { get; protected set; }
    public virtual TreeInterfaceSupportInfillType TreeInterfaceSupportInfillType { get; protected set; }

    /// <summary>
    /// MacroLayerHeight is the stored double; its UM companion multiplies it by 1000 and truncates,
    /// so 0.2 gives 200 and 0.1234 gives 123.
    /// </summary>
    public virtual double MacroLayerHeight { get; protected set; }
    public virtual int MacroLayerHeightUM => (int)(MacroLayerHeight * 1000);

    /// <summary>
    /// The four ratios are ints taken straight from the Profile and copied unchanged; this class
    /// never multiplies them by MacroLayerHeight or checks them against it.
    /// </summary>
    public virtual int Inset0RatioToMacro { get; protected set; }
    public virtual int InsetXPRatioToMacro { get; protected set; }
    public virtual int InfillRatioToMacro { get; protected set; }
    public virtual int SupportThickRatioToMacro { get; protected set; }

    /// <summary>
    /// The travel and retraction switches and both avoid-crossing coefficients come only from the
    /// Profile, so no mask or layup rule can give one set different travel values from the set it
    /// was copied from.
    /// </summary>
    public virtual bool DoZHop { get; protected set; }
    public virtual bool DoAvoidCrossingPerimeters { get; protected set; }
    public virtual double AvoidCrossingInnerOffsetCoeff { get; protected set; }
    public virtual double AvoidCrossingOuterOffsetCoeff { get; protected set; }
    public virtual bool DoRetractOnlyWhenCrossingPerimeters { get; protected set; }
    public virtual bool DoRetractOnLayerChange { get; protected set; }
    public virtual bool DoCoastAtEnd { get; protected set; }
    public virtual bool DoWipeNozzle { get; protected set; }

    /// <summary>
    /// The stored value is named InfillExtensionIntoPerimeters while its companion is
    /// InfillExtendIntoPerimeterUM; 0.05 here gives 50 there. It is separate from the plastic solid
    /// and cellular extension ratios declared near the constructors, which SetProfile resolves on
    /// their own.
    /// </summary>
    public virtual double InfillExtensionIntoPerimeters { get; protected set; }
    public virtual int InfillExtendIntoPerimeterUM => (int)(InfillExtensionIntoPerimeters * 1000);

    /// <summary>
    /// The time threshold is an int and the minimum slow-down speed a double; both are resolved
    /// from the Profile with Over first and are not overlaid, so every set built from another
    /// shares them.
    /// </summary>
    public virtual int MinLayerTimeForSlowing { get; protected set; }
    public virtual bool EnableSlowDownAtShortPrintTimeLayer { get; protected set; }
    public virtual double MinPrintSpeedForSlowDownAtShortPrintTimeLayer { get; protected set; }

    /// <summary>
    /// A single double resolved from the Profile, copied as is and not overlaid.
    /// </summary>
    public virtual double TrimGapRatio { get; protected set; }

    /// <summary>
    /// The start and end texts follow the Over rule like the other profile values; because ?? falls
    /// back only on null, any non-null Over text replaces the base text, including an empty one.
    /// </summary>
    public virtual string StartGCode { get; protected set; }
    public virtual string EndGCode { get; protected set; }

    /// <summary>
    /// These two are not part of the Profile resolution: the Profile constructor takes them from a
    /// PrinterTotal or sets string.Empty when none is given, and SetProfileTotal copies them, so a
    /// set copied from another keeps the source's printer texts. The parameterless constructor
    /// leaves both null.
    /// </summary>
    public virtual string GCodeBeforeExtruderChange { get; protected set; }
    public virtual string GCodeAfterExtruderChange { get; protected set; }

    /// <summary>
    /// Each overhang switch and its values are resolved independently, so a false
    /// GenerateOverhangInsets or GenerateOverhangInfill still leaves its flow, speed and fan values
    /// populated from the Profile.
    /// </summary>
    public virtual bool GenerateOverhangInsets { get; protected set; }

    public virtual double OverhangInsetPFlowMultiplier { get; protected set; }

    public virtual int OverhangInsetPSpeed { get; protected set; }

    /// <summary>
    /// An int shift resolved from the Profile like the values around it; no overlay changes it.
    /// </summary>
    public virtual int OverhangInfillTemperatureShift { get; protected set; }

    public virtual bool GenerateOverhangInfill { get; protected set; }

    public virtual double OverhangInfillPExtrusionMult { get; protected set; }

    public virtual int OverhangInfillPSpeed { get; protected set; }

    public virtual int OverhangInfillPFanSpeed { get; protected set; }

    /// <summary>
    /// The fan override flag and OverhangInfillPFanSpeed are separate entries, each with its own
    /// Over value, so one can be overridden without the other.
    /// </summary>
    public virtual bool OverhangInfillPOverrideFanSpeed { get; protected set; }

    /// <summary>
    /// InsetXPCount is the only one of these four an overlay replaces, and only on the branch where
    /// the LayupRule's or MaskPart's fiber-perimeter flag is false; on the other branch the
    /// with-fiber counts further down change instead and this count keeps its copied value.
    /// </summary>
    public virtual double InsetXPExtrusionMultP { get; protected set; }
    public virtual double InsetXPEWCoeff { get; protected set; }
    public virtual int InsetXPCount { get; protected set; }
    public virtual int InsetXPSpeed { get; protected set; }


    /// <summary>
    /// These eleven entries are FiberDoZHopAfterCut, FiberPrintOrder and, for the start, normal and
    /// finish phases, a max, min and min-limit int speed; they are copied one to one and no
    /// ordering between min and max is applied in this class.
    /// </summary>
    public virtual bool FiberDoZHopAfterCut { get; protected set; }
    public virtual FiberPrintOrder FiberPrintOrder { get; protected set; }
    public virtual int FiberStartMaxSpeed { get; protected set; }
    public virtual int FiberStartMinSpeed { get; protected set; }
    public virtual int FiberStartMinLimitSpeed { get; protected set; }
    public virtual int FiberNormalMaxSpeed { get; protected set; }
    public virtual int FiberNormalMinSpeed { get; protected set; }
    public virtual int FiberNormalMinLimitSpeed { get; protected set; }
    public virtual int FiberFinishMaxSpeed { get; protected set; }
    public virtual int FiberFinishMinSpeed { get; protected set; }
    public virtual int FiberFinishMinLimitSpeed { get; protected set; }
    /// <summary>
    /// OverrideCorrectionSegmentSpeed and the correction speed and feedrate are resolved
    /// separately, so the two doubles hold their Profile values even while the override flag is
    /// false.
    /// </summary>
    public virtual bool OverrideCorrectionSegmentSpeed { get; protected set; }
    public virtual double CorrectionMoveSpeed { get; protected set; }
    public virtual double CorrectionMoveFiberFeedrate { get; protected set; }

    /// <summary>
    /// The fiber geometry and tension values here are doubles resolved from the Profile and never
    /// overlaid; a MaskPart or LayupRule changes fiber flags, counts and patterns, not these
    /// values.
    /// </summary>
    public virtual double FiberMinRadius { get; protected set; }
    public virtual double FiberMaxArcSegmentLength { get; protected set; }
    public virtual double FiberStartLength { get; protected set; }
    public virtual double FiberSlowLength { get; protected set; }

    public virtual double FiberTensionLength { get; protected set; }
    public virtual double FiberTensionFeedrate { get; protected set; }
    public virtual double FiberTensionReleaseFraction { get; protected set; }
    public virtual double FiberAfterCutExtrusionMultP { get; protected set; }

    /// <summary>
    /// GenerateFiberInfill and InfillFType are the values the infill branches of SetLayupRule and
    /// SetInternalMask replace first; the rhombic density and rib angles are overwritten only when
    /// the overlay's type is CELLULAR_RHOMBIC.
    /// </summary>
    public virtual bool GenerateFiberInfill { get; protected set; }
    public virtual FiberInfillType InfillFType { get; protected set; }
    public virtual int InfillFRhombicFillDensity { get; protected set; }
    public virtual int InfillFRhombicFirstRibAngle { get; protected set; }
    public virtual int InfillFRhombicSecondRibAngle { get; protected set; }

    /// <summary>
    /// A LayupRule of type CELLULAR_ANISOGRID overwrites these anisogrid values; for any other type
    /// they keep what the source set had.
    /// </summary>
    public virtual int InfillFAnisogridFillDensity { get; protected set; }
    public virtual int InfillFAnisogridFillAngle { get; protected set; }
    public virtual int InfillFAnisogridRibsAngle { get; protected set; }

    /// <summary>
    /// The isogrid pair is overwritten together by a LayupRule or MaskPart whose fiber infill type
    /// is CELLULAR_ISOGRID, and left as copied otherwise.
    /// </summary>
    public virtual int InfillFIsogridFillDensity { get; protected set; }
    public virtual int InfillFIsogridFillAngle { get; protected set; }

    /// <summary>
    /// Slash-separated angle text such as "0/90/45", turned into integers by GetTrueAngles. An
    /// overlay replaces it only when its fiber infill type is SOLID, so switching a set to a
    /// cellular type keeps the source's list intact.
    /// </summary>
    public virtual string InfillFSolidAngleList { get; protected set; }

    /// <summary>
    /// Only SetProfile resolves this placement and SetProfileTotal copies it; no overlay replaces
    /// it, so sets built from one another share it.
    /// </summary>
    public virtual AnisogridRibPlacement InfillFAnisogridRibPlacement { get; protected set; }

    /// <summary>
    /// A MaskPart of type CELLULAR_TETRAGRID overwrites all four tetragrid values in one case
    /// block; otherwise they stay as copied.
    /// </summary>
    public virtual int InfillFTetragridFillDensity { get; protected set; }
    public virtual int InfillFTetragridFillAngle { get; protected set; }
    public virtual int InfillFTetragridRibsAngle { get; protected set; }
    public virtual int InfillFTetragridSideAngle { get; protected set; }

    /// <summary>
    /// A LayupRule copies this flag outright and can turn fiber perimeters off, but SetInternalMask
    /// assigns it only when the mask's flag is true, so a MaskPart can switch fiber perimeters on
    /// and never off.
    /// </summary>
    public virtual bool GenerateFiberPerimeters { get; protected set; }


    /// <summary>
    /// These four counts are overwritten together by a LayupRule or MaskPart whose fiber-perimeter
    /// flag is true; otherwise they keep the copied values while InsetXPCount takes the overlay's
    /// count.
    /// </summary>
    public virtual int InsetFOuterCount { get; protected set; }
    public virtual int InsetFInnerCount { get; protected set; }
    public virtual int InsetXPOuterWithFiberCount { get; protected set; }
    public virtual int InsetXPInnerWithFiberCount { get; protected set; }

    /// <summary>
    /// Fiber perimeter width, extrusion percent, speed coefficient, minimum length,
    /// InsetXFCalcOrder and MustGenerateFiberPerimeters come only from the Profile; overlays change
    /// how many fiber insets there are, not these parameters.
    /// </summary>
    public virtual double InsetXFEW { get; protected set; }
    public virtual double InsetXFExtrusionFPercent { get; protected set; }
    public virtual double InsetXFSpeedCoeff { get; protected set; }
    public virtual double MinimumPerimeterLength { get; protected set; }
    public virtual int InsetXFCalcOrder { get; protected set; }
    public virtual bool MustGenerateFiberPerimeters { get; protected set; }

    /// <summary>
    /// Both switches are resolved from the Profile and copied unchanged, so no overlay can set
    /// IsSpiralVase or EnableArcFitting differently for a derived set.
    /// </summary>
    public virtual bool EnableArcFitting { get; protected set; }

    public virtual bool IsSpiralVase { get; protected set; }

    public virtual bool GenerateSkirt { get; protected set; }
    public virtual double SkirtExtrusionMultP { get; protected set; }
    public virtual double SkirtDistance { get; protected set; }
    /// <summary>
    /// SkirtDistance 1.5 gives 1500 here after the multiply-and-truncate; SkirtLoops beside it is
    /// an int count carried as is.
    /// </summary>
    public virtual int SkirtDistanceUM => (int)(SkirtDistance * 1000);
    public virtual int SkirtLoops { get; protected set; }

    /// <summary>
    /// The fiber solid values mirror the fiber cellular ones above but are separate properties with
    /// their own profile entries, so changing a cellular value leaves these untouched; overlays
    /// change neither group.
    /// </summary>
    public virtual double InfillFSolidEW { get; protected set; }
    public virtual double InfillFSolidExtrusionFPercent { get; protected set; }
    public virtual double InfillFSolidSpeedCoeff { get; protected set; }
    public virtual double InfillFSolidMinSegmentLength { get; protected set; }
    /// <summary>
    /// 0.5 gives 500; like the other UM values it is computed on read and not copied.
    /// </summary>
    public virtual int InfillFSolidMinSegmentLengthUM => (int)(InfillFSolidMinSegmentLength * 1000);

    public virtual double InfillFSolidExtendIntoPerimeters { get; protected set; }
    /// <summary>
    /// Same rule: 0.2 gives 200, and values below 0.001 give 0.
    /// </summary>
    public virtual int InfillFSolidExtendIntoPerimetersUM => (int)(InfillFSolidExtendIntoPerimeters * 1000);

    /// <summary>
    /// InfillSBottomTopLayerCount is the one value here an overlay touches, and only SetFullMask
    /// writes it; a LayupRule or internal mask keeps the source count.
    /// </summary>
    public virtual double InfillPSolidExtrusionMultP { get; protected set; }
    public virtual double InfillPSolidEWCoeff { get; protected set; }
    public virtual int InfillSBottomTopLayerCount { get; protected set; }
    public virtual double InfillPSolidFillAngle { get; protected set; }
    public virtual double InfillPSolidFillAngleStep { get; protected set; }
    public virtual bool InfillPSolidDoThinLayersOnTop { get; protected set; }
    public virtual int InfillPSolidSpeed { get; protected set; }

    /// <summary>
    /// SupportFillType is an enum, while CurrentSupportType, CurrentNormalSupportStyle and
    /// ClassicSupportMode are ints whose meanings this class does not interpret.
    /// </summary>
    public virtual bool GenerateSupport { get; protected set; }
    public virtual double SupportExtrusionMultP { get; protected set; }
    public virtual double SupportEWCoeff { get; protected set; }
    public virtual SupportInfillType SupportFillType { get; protected set; }
    /// <summary>
    /// The initializer of 3 applies only until a constructor writes this property: SetProfile and
    /// SetProfileTotal both overwrite it, so only an instance from the parameterless constructor
    /// keeps 3.
    /// </summary>
    public virtual int ClassicSupportMode { get; protected set; } = 3;
    /// <summary>
    /// In the Profile both the Over and base values of this entry are nullable, so SetProfile falls
    /// back to 0 when both are missing; CurrentNormalSupportStyle follows the same rule.
    /// </summary>
    public virtual int CurrentSupportType { get; protected set; }
    public virtual int CurrentNormalSupportStyle { get; protected set; }

    public virtual int ClassicSupportBodyInfillType { get; protected set; }
    /// <summary>
    /// SupportBasePatternSpacing and ClassicSupportBasePatternSpacing are distinct properties, each
    /// resolved from its own profile pair; setting one never changes the other.
    /// </summary>
    public virtual double SupportBasePatternSpacing { get; protected set; }
    public virtual double ClassicSupportBasePatternSpacing { get; protected set; }

    /// <summary>
    /// The tree interface spacings sit among the classic settings but are ordinary Over-or-base
    /// doubles like their neighbours.
    /// </summary>
    public virtual double TreeSupportTopInterfaceSpacing { get; protected set; }
    public virtual double TreeSupportBottomInterfaceSpacing { get; protected set; }
    public virtual int ClassicInterfaceSupportInfillType { get; protected set; }
    public virtual double ClassicSupportTopInterfaceSpacing { get; protected set; }
    public virtual double ClassicSupportBottomInterfaceSpacing { get; protected set; }
    public virtual double ClassicSupportInterfaceFillAngle { get; protected set; }
    public virtual double ClassicSupportInterfaceFillAngleStep { get; protected set; }
    /// <summary>
    /// An int angle in degrees, separate from HybridSupportThresholdAngleDegree further down; each
    /// is resolved from its own profile entries.
    /// </summary>
    public virtual int SupportThresholdAngleDegree { get; protected set; }
    public virtual double ClassicSupportTopZDistance { get; protected set; }
    public virtual double ClassicSupportBottomZDistance { get; protected set; }
    public virtual bool ClassicSupportUseIndependentLayerHeight { get; protected set; }
    public virtual double ClassicSupportMinLayerHeight { get; protected set; }
    public virtual double ClassicSupportMaxLayerHeight { get; protected set; }
    public virtual bool ClassicSupportRemoveSmallOverhang { get; protected set; }
    public virtual int ClassicSupportWallCount { get; protected set; }

    // Hybrid-specific settings
    public virtual int HybridSupportMode { get; protected set; }
    /// <summary>
    /// The hybrid values mirror several classic and tree settings but come from their own Hybrid
    /// profile entries, so a classic or tree override leaves the hybrid value unchanged. None of
    /// them is overlaid by a mask or layup rule.
    /// </summary>
    public virtual bool HybridSupportOnBuildPlateOnly { get; protected set; }
    public virtual int HybridSupportThresholdAngleDegree { get; protected set; }
    public virtual bool HybridSupportCriticalRegionsOnly { get; protected set; }
    public virtual bool HybridSupportRemoveSmallOverhangs { get; protected set; }
    public virtual double HybridSupportExpansion { get; protected set; }
    public virtual double HybridSupportXYDistance { get; protected set; }
    public virtual double HybridSupportTopZDistance { get; protected set; }
    public virtual double HybridSupportBottomZDistance { get; protected set; }
    public virtual bool HybridSupportUseIndependentLayerHeight { get; protected set; }
    public virtual double HybridSupportMinLayerHeight { get; protected set; }
    public virtual double HybridSupportMaxLayerHeight { get; protected set; }
    public virtual bool HybridSupportGenerateTopInterface { get; protected set; }
    public virtual int HybridSupportTopInterfaceLayerCount { get; protected set; }
    public virtual bool HybridSupportGenerateBottomInterface { get; protected set; }
    public virtual int HybridSupportBottomInterfaceLayerCount { get; protected set; }

    // Hybrid Tree settings
    public virtual double HybridTreeSupportBranchDistance { get; protected set; }
    /// <summary>
    /// Branch distance, diameter and angles are doubles while the body infill type, density and
    /// wall count are ints; all are straight Over-or-base values.
    /// </summary>
    public virtual double HybridTreeSupportBranchDiameter { get; protected set; }
    public virtual double HybridTreeSupportBranchAngle { get; protected set; }
    public virtual double HybridTreeSupportBranchDiameterAngle { get; protected set; }
    public virtual int HybridTreeSupportBodyInfillType { get; protected set; }
    public virtual int HybridTreeSupportBodyFillDensity { get; protected set; }
    public virtual double HybridTreeSupportBodyFillAngle { get; protected set; }
    public virtual double HybridTreeSupportBodyFillAngleStep { get; protected set; }
    public virtual int HybridTreeSupportWallCount { get; protected set; }

    // Hybrid Classic settings
    public virtual int HybridClassicSupportBodyInfillType { get; protected set; }
    /// <summary>
    /// These hybrid classic values are resolved independently of ClassicSupportBodyInfillType and
    /// ClassicSupportBasePatternSpacing, even though they describe the same kind of setting.
    /// </summary>
    public virtual double HybridClassicSupportBasePatternSpacing { get; protected set; }
    public virtual double HybridClassicSupportBaseFillAngle { get; protected set; }
    public virtual int HybridClassicSupportWallCount { get; protected set; }

    // Hybrid Interface settings (universal)
    public virtual int HybridTreeInterfaceSupportInfillType { get; protected set; }
    /// <summary>
    /// The hybrid interface infill types are ints, unlike TreeInterfaceSupportInfillType, and each
    /// spacing has its own profile entry.
    /// </summary>
    public virtual double HybridTreeSupportInterfaceFillAngle { get; protected set; }
    public virtual double HybridTreeSupportInterfaceFillAngleStep { get; protected set; }
    public virtual double HybridTreeSupportTopInterfaceSpacing { get; protected set; }
    public virtual double HybridTreeSupportBottomInterfaceSpacing { get; protected set; }
    public virtual int HybridClassicInterfaceSupportInfillType { get; protected set; }
    public virtual double HybridClassicSupportTopInterfaceSpacing { get; protected set; }
    public virtual double HybridClassicSupportBottomInterfaceSpacing { get; protected set; }

    // Hybrid Auto Brim settings
    public virtual bool HybridTreeSupportAutoBrim { get; protected set; }
    /// <summary>
    /// Each auto-brim flag has its own width; the width is resolved even when its flag is false.
    /// </summary>
    public virtual double HybridTreeSupportBrimWidth { get; protected set; }
    public virtual bool HybridClassicSupportAutoBrim { get; protected set; }
    public virtual double HybridClassicSupportBrimWidth { get; protected set; }

    // Organic Tree Support settings
    public virtual int OrganicTreeSupportBodyInfillType { get; protected set; }
    /// <summary>
    /// The organic tree values mix ints for types, density, mode and counts with doubles for
    /// angles, distances and widths; SetProfile resolves them in several blocks, and they arrive
    /// unchanged in any copied set.
    /// </summary>
    public virtual int OrganicTreeSupportBodyFillDensity { get; protected set; }
    public virtual double OrganicTreeSupportBodyFillAngle { get; protected set; }
    public virtual double OrganicTreeSupportBodyFillAngleStep { get; protected set; }
    public virtual int OrganicTreeSupportMode { get; protected set; }
    public virtual double OrganicTreeSupportExpansion { get; protected set; }
    public virtual bool OrganicTreeSupportAutoBrim { get; protected set; }
    public virtual double OrganicTreeSupportBrimWidth { get; protected set; }
    public virtual double OrganicTreeSupportInterfaceFillAngle { get; protected set; }
    public virtual double OrganicTreeSupportInterfaceFillAngleStep { get; protected set; }
    public virtual double OrganicTreeSupportBranchDiameterAngle { get; protected set; }
    public virtual int OrganicTreeSupportWallCount { get; protected set; }
    public virtual double OrganicTreeSupportXYDistance { get; protected set; }
    public virtual double OrganicTreeSupportTopZDistance { get; protected set; }
    public virtual double OrganicTreeSupportBottomZDistance { get; protected set; }
    public virtual int OrganicTreeInterfaceSupportInfillType { get; protected set; }
    public virtual double OrganicTreeSupportTopInterfaceSpacing { get; protected set; }
    public virtual double OrganicTreeSupportBottomInterfaceSpacing { get; protected set; }
    public virtual int OrganicTreeSupportTopInterfaceLayerCount { get; protected set; }
    public virtual int OrganicTreeSupportBottomInterfaceLayerCount { get; protected set; }

    /// <summary>
    /// SupportAirGapTop is an int while SupportAirGapBottom is a double; both are read from the
    /// Profile as is, so neither is rounded or converted here.
    /// </summary>
    public virtual double SupportFillDensity { get; protected set; }
    public virtual double ClassicSupportBaseFillAngle { get; protected set; }
    public virtual int SupportShellLoopsCount { get; protected set; }
    public virtual int SupportSpeed { get; protected set; }
    public virtual bool SupportDoAirgaps { get; protected set; }
    public virtual int SupportAirGapTop { get; protected set; }
    public virtual double SupportAirGapBottom { get; protected set; }

    /// <summary>
    /// These XY and first-layer gaps and the auto-brim pairs below are plain Over-or-base doubles
    /// and flags.
    /// </summary>
    public virtual double ClassicSupportXYDistance { get; protected set; }
    public virtual double SupportObjectFirstLayerGap { get; protected set; }

    public virtual bool TreeSupportAutoBrim { get; protected set; }
    public virtual bool ClassicSupportAutoBrim { get; protected set; }
    public virtual double TreeSupportBrimWidth { get; protected set; }
    public virtual double ClassicSupportBrimWidth { get; protected set; }

    /// <summary>
    /// Tree support Z distances and independent layer heights follow the same pattern as the
    /// classic and hybrid ones but come from separate profile entries; min and max heights are not
    /// compared here.
    /// </summary>
    public virtual double TreeSupportTopZDistance { get; protected set; }
    public virtual double TreeSupportBottomZDistance { get; protected set; }
    public virtual bool TreeSupportUseIndependentLayerHeight { get; protected set; }
    public virtual double TreeSupportMinLayerHeight { get; protected set; }
    public virtual double TreeSupportMaxLayerHeight { get; protected set; }

    public virtual double TreeSupportInterfaceFillAngle { get; protected set; }
    public virtual double TreeSupportInterfaceFillAngleStep { get; protected set; }
    public virtual int TreeSupportBodyInfillType { get; protected set; }
    /// <summary>
    /// TreeSupportHybridNormalFillType is separate from the Hybrid block above and resolved from
    /// its own profile pair.
    /// </summary>
    public virtual int TreeSupportHybridNormalFillType { get; protected set; }
    public virtual int TreeSupportBodyFillDensity { get; protected set; }
    public virtual double TreeSupportBodyFillAngle { get; protected set; }
    public virtual double TreeSupportBodyFillAngleStep { get; protected set; }
    public virtual int TreeSupportWallCount { get; protected set; }
    public virtual int TreeSupportMode { get; protected set; }
    public virtual bool TreeSupportCriticalRegionsOnly { get; protected set; }
    public virtual bool TreeSupportRemoveSmallOverhangs { get; protected set; }

    /// <summary>
    /// The organic branch geometry values are doubles except OrganicTreeSupportTopDensity, which is
    /// an int.
    /// </summary>
    public virtual double OrganicTreeSupportBranchAngle { get; protected set; }
    public virtual double OrganicTreeSupportPreferredBranchAngle { get; protected set; }
    public virtual double OrganicTreeSupportBranchDistance { get; protected set; }
    public virtual double OrganicTreeSupportBranchDiameter { get; protected set; }
    public virtual double OrganicTreeSupportTipDiameter { get; protected set; }
    public virtual int OrganicTreeSupportTopDensity { get; protected set; }

    /// <summary>
    /// Both support expansions here and SelfSupportDistanceCoeff are doubles;
    /// GenerateInternalSupport is a flag resolved with the same Over-first rule.
    /// </summary>
    public virtual double ClassicSupportExpansion { get; protected set; }
    public virtual double TreeSupportExpansion { get; protected set; }
    public virtual double SelfSupportDistanceCoeff { get; protected set; }
    public virtual bool GenerateInternalSupport { get; protected set; }

    /// <summary>
    /// Wipe tower position, size and loop counts are taken from the Profile and copied as is.
    /// </summary>
    public virtual bool GenerateWipeTower { get; protected set; }
    public virtual double WipeTowerPosX { get; protected set; }
    public virtual double WipeTowerPosY { get; protected set; }
    public virtual double WipeTowerWidth { get; protected set; }
    public virtual double WipeTowerLength { get; protected set; }
    public virtual int WipeTowerLoopsCount { get; protected set; }
    public virtual int WipeTowerBrimLoopsCount { get; protected set; }

    /// <summary>
    /// Returns the solid fiber angles as integers, parsing InfillFSolidAngleList on every call
    /// through CheckAngles. A list that fails to parse becomes the single angle 0, so callers get a
    /// usable list instead of null: "0/90" gives [0, 90], "0/abc" gives [0], and a null or empty
    /// list passes the check and gives an empty list rather than [0].
    /// </summary>
    public virtual List<int> GetTrueAngles()
    {
        // Reads the property through its virtual getter, so a derived type that overrides
        // InfillFSolidAngleList changes what is parsed here.
        var checkResult = CheckAngles(InfillFSolidAngleList);
        // Only a failed parse reaches this fallback; Item2 is null in that case, so returning it
        // directly would hand callers null.
        if (!checkResult.Item1)
            return [0];

        // On success Item2 is the list built inside CheckAngles, never null but possibly empty.
        return checkResult.Item2;
    }

    /// <summary>
    /// Splits angleStr on '/', parses each piece and returns (true, angles) in input order, or
    /// (false, null) at the first piece that neither integer nor decimal parsing accepts. The tuple
    /// keeps a rejected string distinct from a valid empty one. Being static and protected, it can
    /// check any angle text a derived type holds, not only InfillFSolidAngleList.
    /// </summary>
    protected static (bool, List<int>) CheckAngles(string angleStr)
    {
        // Invariant culture fixes the decimal separator to '.', so "22.5" parses the same on any
        // machine while "22,5" fails both parses, since thousands separators are not allowed
        // either.
        var inv = CultureInfo.InvariantCulture;
        var result = new List<int>();

        // Null or zero length counts as valid with no angles. Any() on a string enumerates its
        // characters, so it is false only for the empty string; a string of spaces goes on to
        // parsing and is rejected.
        if (angleStr == null || !angleStr.Any())
            return (true, result);

        // Split keeps empty pieces, so "0//90" or a trailing slash in "0/90/" produces an empty
        // segment that fails both parses and makes the whole list invalid.
        var angles = angleStr.Split('/');
        // Segments are handled left to right and the method returns at the first bad one,
        // discarding any angles already parsed.
        foreach (var angle in angles)
        {
            // The integer parse runs first; with AllowDecimalPoint it accepts a point only when
            // all digits after it are zero, so "45.0" gives 45 here and "45.5" falls to the double
            // parse. That fallback rounds with Math.Round's default to-even rule: 45.5 gives 46,
            // 44.5 gives 44, 44.6 gives 45. Neither style allows whitespace, so " 45" is rejected.
            if (int.TryParse(angle, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, inv, out var v))
                result.Add(v);
            else if (double.TryParse(angle, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, inv, out var d))
                result.Add((int)Math.Round(d));
            else
                return (false, null);
        }

        // Every segment parsed; duplicates and values outside one turn are kept as given, so
        // "0/90/0" gives [0, 90, 0] and "-45/400" gives [-45, 400].
        return (true, result);
    }

    // Only for plastic
    // SolidFill
    public virtual double InfillExtendIntoPerimeterRatioPlasticSolid { get; protected set; }
    public virtual double? InfillExtendIntoPerimeterRatioPlasticSolidOver { get; protected set; }

    // CellularFill
    public virtual double InfillExtendIntoPerimeterRatioPlasticCellular { get; protected set; }
    public virtual double? InfillExtendIntoPerimeterRatioPlasticCellularOver { get; protected set; }

    /// <summary>
    /// Leaves each stored property at its type default of false, zero or null, except
    /// ClassicSupportMode, which its initializer sets to 3; the extruder-change texts stay null
    /// because only the other constructors set them.
    /// </summary>
    protected ProfileTotalBase() { }

    /// <summary>
    /// Fills the set from a Profile and then sets the extruder-change texts, which SetProfile does
    /// not touch; without a PrinterTotal both texts become string.Empty.
    /// </summary>
    protected ProfileTotalBase(Profile profile, PrinterTotal printerTotal = null)
    {
        // SetProfile calls the support-settings validation before it reads any value; if that call
        // throws, no property has been set yet.
        SetProfile(profile);
        // printerTotal defaults to null, so callers may omit it; only the two extruder-change
        // texts depend on it.
        if (printerTotal != null)
        {
            GCodeBeforeExtruderChange = printerTotal.GCodeBeforeExtruderChange;
            GCodeAfterExtruderChange = printerTotal.GCodeAfterExtruderChange;
        }
        else
        {
            GCodeBeforeExtruderChange = string.Empty;
            GCodeAfterExtruderChange = string.Empty;
        }
    }
    /// <summary>
    /// Starts from a copy of an already resolved set and overlays a MaskPart by its type: FULL_MASK
    /// goes through SetFullMask, INTERNAL_MASK through SetInternalMask, and any other MaskType
    /// leaves the plain copy. The returns make the two cases exclusive.
    /// </summary>
    protected ProfileTotalBase(ProfileTotalBase profile, MaskPart mask)
    {
        // The copy has to come first: each overlay writes only a few fields and relies on every
        // other field already holding the source set's value.
        SetProfileTotal(profile);
        // Only MaskType decides the path; a FULL_MASK with fiber infill on runs SetInternalMask's
        // fiber branch and then also sets Inset0Count and InfillSBottomTopLayerCount.
        if (mask.MaskType == MaskType.FULL_MASK)
        {
            SetFullMask(mask);
            return;
        }

        if (mask.MaskType == MaskType.INTERNAL_MASK)
        {
            SetInternalMask(mask);
            return;
        }
    }

    /// <summary>
    /// Builds a set from a resolved source set and a LayupRule: the source is copied in full and
    /// the rule then replaces Inset0Count, both fiber flags and the inset and infill values its
    /// branches select.
    /// </summary>
    protected ProfileTotalBase(ProfileTotalBase profile, LayupRule layupRule)
    {
        // As with masks, copying before SetLayupRule makes the fields the rule does not write keep
        // the source values instead of defaults.
        SetProfileTotal(profile);
        SetLayupRule(layupRule);
    }

    /// <summary>
    /// Unlike a mask, a LayupRule assigns both fiber flags outright, so it can turn fiber
    /// perimeters or infill off as well as on, and it always replaces Inset0Count.
    /// </summary>
    private void SetLayupRule(LayupRule layupRule)
    {
        // Set unconditionally, so a LayupRule always decides Inset0Count, whereas a MaskPart does
        // so only as a full mask.
        Inset0Count = layupRule.Inset0Count;

        GenerateFiberPerimeters = layupRule.GenerateFiberPerimeters;
        GenerateFiberInfill = layupRule.GenerateFiberInfill;

        // The rule's flag picks which counts it supplies: with fiber perimeters the four
        // fiber-related counts, without them InsetXPCount alone; the counts of the other branch
        // keep the source values.
        if (layupRule.GenerateFiberPerimeters)
        {
            InsetFOuterCount = layupRule.InsetFOuterCount;
            InsetFInnerCount = layupRule.InsetFInnerCount;
            InsetXPOuterWithFiberCount = layupRule.InsetXPOuterWithFiberCount;
            InsetXPInnerWithFiberCount = layupRule.InsetXPInnerWithFiberCount;
        }
        else
        {
            // Taken only on the plastic branch; a rule with fiber perimeters off and InsetXPCount
            // 3 sets 3 here while InsetFOuterCount keeps the source's value.
            InsetXPCount = layupRule.InsetXPCount;
        }

        // With fiber infill the rule sets the fiber type and then only that type's fields; without
        // it, the four plastic cellular pattern values are taken and the fiber fields keep the
        // source values.
        if (layupRule.GenerateFiberInfill)
        {
            // The per-type checks below test the rule's InfillFType, which equals the property
            // just assigned, so each check selects one type's fields.
            InfillFType = layupRule.InfillFType;
            // Each assignment is guarded by its own type test; for CELLULAR_RHOMBIC all three
            // rhombic values change while the isogrid and anisogrid values stay as copied.
            if (layupRule.InfillFType == FiberInfillType.SOLID)
                InfillFSolidAngleList = layupRule.InfillFSolidAngleList;
            if (layupRule.InfillFType == FiberInfillType.CELLULAR_RHOMBIC)
                InfillFRhombicFillDensity = layupRule.InfillFRhombicFillDensity;
            if (layupRule.InfillFType == FiberInfillType.CELLULAR_RHOMBIC)
                InfillFRhombicFirstRibAngle = layupRule.InfillFRhombicFirstRibAngle;
            if (layupRule.InfillFType == FiberInfillType.CELLULAR_RHOMBIC)
                InfillFRhombicSecondRibAngle = layupRule.InfillFRhombicSecondRibAngle;
            if (layupRule.InfillFType == FiberInfillType.CELLULAR_ISOGRID)
                InfillFIsogridFillDensity = layupRule.InfillFIsogridFillDensity;
            if (layupRule.InfillFType == FiberInfillType.CELLULAR_ISOGRID)
                InfillFIsogridFillAngle = layupRule.InfillFIsogridFillAngle;
            if (layupRule.InfillFType == FiberInfillType.CELLULAR_ANISOGRID)
                InfillFAnisogridFillDensity = layupRule.InfillFAnisogridFillDensity;
            if (layupRule.InfillFType == FiberInfillType.CELLULAR_ANISOGRID)
                InfillFAnisogridFillAngle = layupRule.InfillFAnisogridFillAngle;
            if (layupRule.InfillFType == FiberInfillType.CELLULAR_ANISOGRID)
                InfillFAnisogridRibsAngle = layupRule.InfillFAnisogridRibsAngle;
        }
        else
        {
            // Plastic cellular pattern, angle, step and density replace the source values; speed,
            // width coefficient and extrusion multiplier are not taken from the rule.
            InfillPCellularFillType = layupRule.InfillPCellularFillType;
            InfillPCellularFillAngle = layupRule.InfillPCellularFillAngle;
            InfillPCellularFillAngleStep = layupRule.InfillPCellularFillAngleStep;
            InfillPCellularFillDensity = layupRule.InfillPCellularFillDensity;
        }
    }

    /// <summary>
    /// Overlays an internal mask onto an already filled set in three stages: fiber flags, then
    /// inset counts, then infill pattern values. It is protected, unlike SetFullMask, so a derived
    /// type can apply it to a set it holds, and it is also the first step of SetFullMask.
    /// </summary>
    protected void SetInternalMask(MaskPart mask)
    {
        // Assigning only when the mask's value is true means a mask can switch fiber perimeters on
        // but never off; with false, the flag keeps whatever the source set had.
        if (mask.GenerateFiberPerimeters)
            GenerateFiberPerimeters = mask.GenerateFiberPerimeters;
        // Same one-way rule for fiber infill: a mask can switch it on, never off.
        if (mask.GenerateFiberInfill)
            GenerateFiberInfill = mask.GenerateFiberInfill;

        // The branch reads the mask's own flag rather than GenerateFiberPerimeters after the step
        // above, so the mask alone decides which counts it supplies.
        if (!mask.GenerateFiberPerimeters)
        {
            InsetXPCount = mask.InsetXPCount;
        }
        else
        {
            InsetFOuterCount = mask.InsetFOuterCount;
            InsetFInnerCount = mask.InsetFInnerCount;
            InsetXPOuterWithFiberCount = mask.InsetXPOuterWithFiberCount;
            InsetXPInnerWithFiberCount = mask.InsetXPInnerWithFiberCount;
        }

        // Also decided by the mask's own flag: fiber infill on takes the fiber type and that
        // type's values, off takes the four plastic cellular pattern values.
        if (mask.GenerateFiberInfill)
        {
            // InfillFType is written before the switch, so when the type matches no case the
            // exception leaves the flags, counts and type already changed; inside a constructor
            // the object is never returned, but a derived type calling this directly keeps those
            // changes.
            InfillFType = mask.InfillFType;
            // One case runs per mask; CELLULAR_ISOGRID, for example, writes only the isogrid
            // density and angle and leaves the other patterns' values as copied.
            switch (mask.InfillFType)
            {
                // A solid mask replaces only the angle text, which GetTrueAngles later parses; the
                // text is not parsed or checked here.
                case FiberInfillType.SOLID:
                    InfillFSolidAngleList = mask.InfillFSolidAngleList;
                    break;
                // Rhombic takes density and both rib angles together, so a mask cannot change one
                // rib angle alone.
                case FiberInfillType.CELLULAR_RHOMBIC:
                    InfillFRhombicFillDensity = mask.InfillFRhombicFillDensity;
                    InfillFRhombicFirstRibAngle = mask.InfillFRhombicFirstRibAngle;
                    InfillFRhombicSecondRibAngle = mask.InfillFRhombicSecondRibAngle;
                    break;
                case FiberInfillType.CELLULAR_ISOGRID:
                    InfillFIsogridFillDensity = mask.InfillFIsogridFillDensity;
                    InfillFIsogridFillAngle = mask.InfillFIsogridFillAngle;
                    break;
                // Anisogrid takes density and fill angle from the mask.
                case FiberInfillType.CELLULAR_ANISOGRID:
                    InfillFAnisogridFillDensity = mask.InfillFAnisogridFillDensity;
                    InfillFAnisogridFillAngle = mask.InfillFAnisogridFillAngle;
                    break;
                // Tetragrid takes all four of its values in one block.
                case FiberInfillType.CELLULAR_TETRAGRID:
                    InfillFTetragridFillDensity = mask.InfillFTetragridFillDensity;
                    InfillFTetragridFillAngle = mask.InfillFTetragridFillAngle;
                    InfillFTetragridRibsAngle = mask.InfillFTetragridRibsAngle;
                    InfillFTetragridSideAngle = mask.InfillFTetragridSideAngle;
                    break;
                default:
                    // Reached for any FiberInfillType outside the five cases, including a numeric
                    // value with no named member; the exception is created without a parameter
                    // name or message.
                    throw new ArgumentOutOfRangeException();
            }
        }
        else
        {
            // Plastic branch: the mask supplies the pattern type, angle, step and density, while
            // speed, width coefficient and extrusion multiplier stay as copied.
            InfillPCellularFillType = mask.InfillPCellularFillType;
            InfillPCellularFillAngle = mask.InfillPCellularFillAngle;
            InfillPCellularFillAngleStep = mask.InfillPCellularFillAngleStep;
            InfillPCellularFillDensity = mask.InfillPCellularFillDensity;
        }
    }

    /// <summary>
    /// A full mask is an internal mask plus Inset0Count and InfillSBottomTopLayerCount.
    /// SetInternalMask writes neither of these, so running it first does not change their result,
    /// but an exception from its switch stops before they are set.
    /// </summary>
    private void SetFullMask(MaskPart mask)
    {
        SetInternalMask(mask);

        // These two are what set a full mask apart: an internal mask keeps the source set's
        // Inset0Count and InfillSBottomTopLayerCount.
        Inset0Count = mask.Inset0Count;
        InfillSBottomTopLayerCount = mask.InfillSBottomTopLayerCount;
    }

    /// <summary>
    /// Resolves each profile-backed value with the Over entry first: BrimLoopsOver 3 with BrimLoops
    /// 2 gives 3, and a null BrimLoopsOver gives 2. Values are taken as given, with no clamping or
    /// conversion in the assignments, and the UM companions are computed later on read.
    /// </summary>
    private void SetProfile(Profile profile)
    {
        // Runs before any assignment, so whatever this call does happens while every property
        // still holds its initial value.
        ProfileLimits.ValidateOwnedSupportSettings(profile);

        // The first use of the pattern that runs through this method: a nullable Over beside a
        // plain base value, so a false Over still wins because ?? falls back only on null.
        GenerateBrim = profile.GenerateBrimOver ?? profile.GenerateBrim;
        GenerateBrimInHoles = profile.GenerateBrimInHolesOver ?? profile.GenerateBrimInHoles;
        BrimEWCoeff = profile.BrimEWCoeffOver ?? profile.BrimEWCoeff;
        BrimExtrusionMultP = profile.BrimExtrusionMultPOver ?? profile.BrimExtrusionMultP;
        BrimLoops = profile.BrimLoopsOver ?? profile.BrimLoops;
        BrimDistanceToPart = profile.BrimDistanceToPartOver ?? profile.BrimDistanceToPart;

        InfillFCellularEW = profile.InfillFCellularEWOver ?? profile.InfillFCellularEW;
        InfillFCellularExtrusionFPercent = profile.InfillFCellularExtrusionFPercentOver ?? profile.InfillFCellularExtrusionFPercent;
        InfillFCellularSpeedCoeff = profile.InfillFCellularSpeedCoeffOver ?? profile.InfillFCellularSpeedCoeff;
        InfillFCellularMinSegmentLength = profile.InfillFCellularMinSegmentLengthOver ?? profile.InfillFCellularMinSegmentLength;
        InfillFCellularExtendIntoPerimeters = profile.InfillFCellularExtendIntoPerimetersOver ?? profile.InfillFCellularExtendIntoPerimeters;

        InfillPCellularExtrusionMultP = profile.InfillPCellularExtrusionMultPOver ?? profile.InfillPCellularExtrusionMultP;
        InfillPCellularEWCoeff = profile.InfillPCellularEWCoeffOver ?? profile.InfillPCellularEWCoeff;
        // Enum entries follow the same rule: a non-null InfillPCellularFillTypeOver wins, even
        // when it names the same type as the base.
        InfillPCellularFillType = profile.InfillPCellularFillTypeOver ?? profile.InfillPCellularFillType;
        InfillPCellularFillDensity = profile.InfillPCellularFillDensityOver ?? profile.InfillPCellularFillDensity;
        InfillPCellularFillAngle = profile.InfillPCellularFillAngleOver ?? profile.InfillPCellularFillAngle;
        InfillPCellularFillAngleStep = profile.InfillPCellularFillAngleStepOver ?? profile.InfillPCellularFillAngleStep;
        InfillPCellularSpeed = profile.InfillPCellularSpeedOver ?? profile.InfillPCellularSpeed;

        Inset0ExtrusionMultP = profile.Inset0ExtrusionMultPOver ?? profile.Inset0ExtrusionMultP;
        Inset0EWCoeff = profile.Inset0EWCoeffOver ?? profile.Inset0EWCoeff;
        // This is only the starting value; a LayupRule or full MaskPart applied to a copy of this
        // set replaces it.
        Inset0Count = profile.Inset0CountOver ?? profile.Inset0Count;
        Inset0Speed = profile.Inset0SpeedOver ?? profile.Inset0Speed;

        OuterContourExpansion = profile.OuterContourExpansionOver ?? profile.OuterContourExpansion;
        HolesExpansion = profile.HolesExpansionOver ?? profile.HolesExpansion;

        FLExtrusionMultP = profile.FLExtrusionMultPOver ?? profile.FLExtrusionMultP;
        FLEWCoeff = profile.FLEWCoeffOver ?? profile.FLEWCoeff;
        FLThickness = profile.FLThicknessOver ?? profile.FLThickness;
        FLSpeed = profile.FLSpeedOver ?? profile.FLSpeed;

        GenerateSupportTopInterface = profile.GenerateSupportTopInterfaceOver ?? profile.GenerateSupportTopInterface;
        GenerateSupportBottomInterface = profile.GenerateSupportBottomInterfaceOver ?? profile.GenerateSupportBottomInterface;
        SupportTopInterfaceLayerCount = profile.SupportTopInterfaceLayerCountOver ?? profile.SupportTopInterfaceLayerCount;
        SupportBottomInterfaceLayerCount = profile.SupportBottomInterfaceLayerCountOver ?? profile.SupportBottomInterfaceLayerCount;
        SupportInterfaceExtrusionMultrP = profile.SupportInterfaceExtrusionMultrPOver ?? profile.SupportInterfaceExtrusionMultrP;
        SupportInterfaceShellLoopsCount = profile.SupportInterfaceShellLoopsCountOver ?? profile.SupportInterfaceShellLoopsCount;
        SupportInterfaceEWCoeff = profile.SupportInterfaceEWCoeffOver ?? profile.SupportInterfaceEWCoeff;
        SupportInterfaceFillDensity = profile.SupportInterfaceFillDensityOver ?? profile.SupportInterfaceFillDensity;
        SupportInterfaceSpeed = profile.SupportInterfaceSpeedOver ?? profile.SupportInterfaceSpeed;
        TreeInterfaceSupportInfillType = profile.TreeInterfaceSupportInfillTypeOver ?? profile.TreeInterfaceSupportInfillType;

        MacroLayerHeight = profile.MacroLayerHeightOver ?? profile.MacroLayerHeight;

        Inset0RatioToMacro = profile.Inset0RatioToMacroOver ?? profile.Inset0RatioToMacro;
        InsetXPRatioToMacro = profile.InsetXPRatioToMacroOver ?? profile.InsetXPRatioToMacro;
        InfillRatioToMacro = profile.InfillRatioToMacroOver ?? profile.InfillRatioToMacro;
        SupportThickRatioToMacro = profile.SupportThickRatioToMacroOver ?? profile.SupportThickRatioToMacro;

        DoZHop = profile.DoZHopOver ?? profile.DoZHop;
        DoAvoidCrossingPerimeters = profile.DoAvoidCrossingPerimetersOver ?? profile.DoAvoidCrossingPerimeters;
        AvoidCrossingInnerOffsetCoeff = profile.AvoidCrossingInnerOffsetCoeffOver ?? profile.AvoidCrossingInnerOffsetCoeff;
        AvoidCrossingOuterOffsetCoeff = profile.AvoidCrossingOuterOffsetCoeffOver ?? profile.AvoidCrossingOuterOffsetCoeff;
        DoRetractOnlyWhenCrossingPerimeters = profile.DoRetractOnlyWhenCrossingPerimetersOver ?? profile.DoRetractOnlyWhenCrossingPerimeters;
        DoRetractOnLayerChange = profile.DoRetractOnLayerChangeOver ?? profile.DoRetractOnLayerChange;
        DoCoastAtEnd = profile.DoCoastAtEndOver ?? profile.DoCoastAtEnd;
        DoWipeNozzle = profile.DoWipeNozzleOver ?? profile.DoWipeNozzle;

        InfillExtensionIntoPerimeters = profile.InfillExtensionIntoPerimetersOver ?? profile.InfillExtensionIntoPerimeters;

        MinLayerTimeForSlowing = profile.MinLayerTimeForSlowingOver ?? profile.MinLayerTimeForSlowing;
        EnableSlowDownAtShortPrintTimeLayer = profile.EnableSlowDownAtShortPrintTimeLayerOver ?? profile.EnableSlowDownAtShortPrintTimeLayer;
        MinPrintSpeedForSlowDownAtShortPrintTimeLayer = profile.MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver ??
                                                        profile.MinPrintSpeedForSlowDownAtShortPrintTimeLayer;

        TrimGapRatio = profile.TrimGapRatioOver ?? profile.TrimGapRatio;

        StartGCode = profile.StartGCodeOver ?? profile.StartGCode;
        EndGCode = profile.EndGCodeOver ?? profile.EndGCode;

        GenerateOverhangInsets = profile.GenerateOverhangInsetsOver ?? profile.GenerateOverhangInsets;
        OverhangInsetPFlowMultiplier = profile.OverhangInsetPFlowMultiplierOver ?? profile.OverhangInsetPFlowMultiplier;
        OverhangInsetPSpeed = profile.OverhangInsetPSpeedOver ?? profile.OverhangInsetPSpeed;
        OverhangInfillTemperatureShift = profile.OverhangInfillTemperatureShiftOver ?? profile.OverhangInfillTemperatureShift;

        GenerateOverhangInfill = profile.GenerateOverhangInfillOver ?? profile.GenerateOverhangInfill;
        OverhangInfillPExtrusionMult = profile.OverhangInfillPExtrusionMultOver ?? profile.OverhangInfillPExtrusionMult;
        OverhangInfillPSpeed = profile.OverhangInfillPSpeedOver ?? profile.OverhangInfillPSpeed;
        OverhangInfillPFanSpeed = profile.OverhangInfillPFanSpeedOver ?? profile.OverhangInfillPFanSpeed;
        OverhangInfillPOverrideFanSpeed = profile.OverhangInfillPOverrideFanSpeedOver ?? profile.OverhangInfillPOverrideFanSpeed;

        InsetXPExtrusionMultP = profile.InsetXPExtrusionMultPOver ?? profile.InsetXPExtrusionMultP;
        InsetXPEWCoeff = profile.InsetXPEWCoeffOver ?? profile.InsetXPEWCoeff;
        // Like Inset0Count, this is a starting value that an overlay may replace on a copied set
        // when its fiber-perimeter flag is false.
        InsetXPCount = profile.InsetXPCountOver ?? profile.InsetXPCount;
        InsetXPSpeed = profile.InsetXPSpeedOver ?? profile.InsetXPSpeed;

        FiberDoZHopAfterCut = profile.FiberDoZHopAfterCutOver ?? profile.FiberDoZHopAfterCut;
        // FiberPrintOrder is an enum resolved like the numeric values; no overlay changes it.
        FiberPrintOrder = profile.FiberPrintOrderOver ?? profile.FiberPrintOrder;
        FiberStartMaxSpeed = profile.FiberStartMaxSpeedOver ?? profile.FiberStartMaxSpeed;
        FiberStartMinSpeed = profile.FiberStartMinSpeedOver ?? profile.FiberStartMinSpeed;
        FiberStartMinLimitSpeed = profile.FiberStartMinLimitSpeedOver ?? profile.FiberStartMinLimitSpeed;
        FiberNormalMaxSpeed = profile.FiberNormalMaxSpeedOver ?? profile.FiberNormalMaxSpeed;
        FiberNormalMinSpeed = profile.FiberNormalMinSpeedOver ?? profile.FiberNormalMinSpeed;
        FiberNormalMinLimitSpeed = profile.FiberNormalMinLimitSpeedOver ?? profile.FiberNormalMinLimitSpeed;
        FiberFinishMaxSpeed = profile.FiberFinishMaxSpeedOver ?? profile.FiberFinishMaxSpeed;
        FiberFinishMinSpeed = profile.FiberFinishMinSpeedOver ?? profile.FiberFinishMinSpeed;
        FiberFinishMinLimitSpeed = profile.FiberFinishMinLimitSpeedOver ?? profile.FiberFinishMinLimitSpeed;

        OverrideCorrectionSegmentSpeed = profile.OverrideCorrectionSegmentSpeedOver ?? profile.OverrideCorrectionSegmentSpeed;
        CorrectionMoveSpeed = profile.CorrectionMoveSpeedOver ?? profile.CorrectionMoveSpeed;
        CorrectionMoveFiberFeedrate = profile.CorrectionMoveFiberFeedrateOver ?? profile.CorrectionMoveFiberFeedrate;

        FiberMinRadius = profile.FiberMinRadiusOver ?? profile.FiberMinRadius;
        FiberMaxArcSegmentLength = profile.FiberMaxArcSegmentLengthOver ?? profile.FiberMaxArcSegmentLength;
        FiberStartLength = profile.FiberStartLengthOver ?? profile.FiberStartLength;
        FiberSlowLength = profile.FiberSlowLengthOver ?? profile.FiberSlowLength;

        FiberTensionLength = profile.FiberTensionLengthOver ?? profile.FiberTensionLength;
        FiberTensionFeedrate = profile.FiberTensionFeedrateOver ?? profile.FiberTensionFeedrate;
        FiberTensionReleaseFraction = profile.FiberTensionReleaseFractionOver ?? profile.FiberTensionReleaseFraction;
        FiberAfterCutExtrusionMultP = profile.FiberAfterCutExtrusionMultPOver ?? profile.FiberAfterCutExtrusionMultP;

        GenerateFiberInfill = profile.GenerateFiberInfillOver ?? profile.GenerateFiberInfill;
        // The fiber infill flag and type resolved here are the defaults a LayupRule or MaskPart
        // may replace on copied sets; the overlays branch on their own type values, not on these.
        InfillFType = profile.InfillFTypeOver ?? profile.InfillFType;
        InfillFRhombicFillDensity = profile.InfillFRhombicFillDensityOver ?? profile.InfillFRhombicFillDensity;
        InfillFRhombicFirstRibAngle = profile.InfillFRhombicFirstRibAngleOver ?? profile.InfillFRhombicFirstRibAngle;
        InfillFRhombicSecondRibAngle = profile.InfillFRhombicSecondRibAngleOver ?? profile.InfillFRhombicSecondRibAngle;

        InfillFAnisogridFillDensity = profile.InfillFAnisogridFillDensityOver ?? profile.InfillFAnisogridFillDensity;
        InfillFAnisogridFillAngle = profile.InfillFAnisogridFillAngleOver ?? profile.InfillFAnisogridFillAngle;
        InfillFAnisogridRibsAngle = profile.InfillFAnisogridRibsAngleOver ?? profile.InfillFAnisogridRibsAngle;

        InfillFIsogridFillDensity = profile.InfillFIsogridFillDensityOver ?? profile.InfillFIsogridFillDensity;
        InfillFIsogridFillAngle = profile.InfillFIsogridFillAngleOver ?? profile.InfillFIsogridFillAngle;

        // Only a null Over falls back to the base text; any non-null Over text replaces it, even
        // one GetTrueAngles cannot parse.
        InfillFSolidAngleList = profile.InfillFSolidAngleListOver ?? profile.InfillFSolidAngleList;

        InfillFAnisogridRibPlacement = profile.InfillFAnisogridRibPlacementOver ?? profile.InfillFAnisogridRibPlacement;

        InfillFTetragridFillDensity = profile.InfillFTetragridFillDensityOver ?? profile.InfillFTetragridFillDensity;
        InfillFTetragridFillAngle = profile.InfillFTetragridFillAngleOver ?? profile.InfillFTetragridFillAngle;
        InfillFTetragridRibsAngle = profile.InfillFTetragridRibsAngleOver ?? profile.InfillFTetragridRibsAngle;
        InfillFTetragridSideAngle = profile.InfillFTetragridSideAngleOver ?? profile.InfillFTetragridSideAngle;

        // The Profile can set this flag either way; only the mask overlay is limited to turning it
        // on.
        GenerateFiberPerimeters = profile.GenerateFiberPerimetersOver ?? profile.GenerateFiberPerimeters;
        InsetFOuterCount = profile.InsetFOuterCountOver ?? profile.InsetFOuterCount;
        InsetFInnerCount = profile.InsetFInnerCountOver ?? profile.InsetFInnerCount;
        InsetXPOuterWithFiberCount = profile.InsetXPOuterWithFiberCountOver ?? profile.InsetXPOuterWithFiberCount;
        InsetXPInnerWithFiberCount = profile.InsetXPInnerWithFiberCountOver ?? profile.InsetXPInnerWithFiberCount;
        InsetXFEW = profile.InsetXFEWOver ?? profile.InsetXFEW;
        InsetXFExtrusionFPercent = profile.InsetXFExtrusionFPercentOver ?? profile.InsetXFExtrusionFPercent;
        InsetXFSpeedCoeff = profile.InsetXFSpeedCoeffOver ?? profile.InsetXFSpeedCoeff;
        MinimumPerimeterLength = profile.MinimumPerimeterLengthOver ?? profile.MinimumPerimeterLength;
        InsetXFCalcOrder = profile.InsetXFCalcOrderOver ?? profile.InsetXFCalcOrder;
        MustGenerateFiberPerimeters = profile.MustGenerateFiberPerimetersOver ?? profile.MustGenerateFiberPerimeters;

        EnableArcFitting = profile.EnableArcFittingOver ?? profile.EnableArcFitting;
        IsSpiralVase = profile.IsSpiralVaseOver ?? profile.IsSpiralVase;

        GenerateSkirt = profile.GenerateSkirtOver ?? profile.GenerateSkirt;
        SkirtExtrusionMultP = profile.SkirtExtrusionMultPOver ?? profile.SkirtExtrusionMultP;
        SkirtDistance = profile.SkirtDistanceOver ?? profile.SkirtDistance;
        SkirtLoops = profile.SkirtLoopsOver ?? profile.SkirtLoops;

        InfillFSolidEW = profile.InfillFSolidEWOver ?? profile.InfillFSolidEW;
        InfillFSolidExtrusionFPercent = profile.InfillFSolidExtrusionFPercentOver ?? profile.InfillFSolidExtrusionFPercent;
        InfillFSolidSpeedCoeff = profile.InfillFSolidSpeedCoeffOver ?? profile.InfillFSolidSpeedCoeff;
        InfillFSolidMinSegmentLength = profile.InfillFSolidMinSegmentLengthOver ?? profile.InfillFSolidMinSegmentLength;
        InfillFSolidExtendIntoPerimeters = profile.InfillFSolidExtendIntoPerimetersOver ?? profile.InfillFSolidExtendIntoPerimeters;

        InfillPSolidExtrusionMultP = profile.InfillPSolidExtrusionMultPOver ?? profile.InfillPSolidExtrusionMultP;
        InfillPSolidEWCoeff = profile.InfillPSolidEWCoeffOver ?? profile.InfillPSolidEWCoeff;
        InfillSBottomTopLayerCount = profile.InfillSBottomTopLayerCountOver ?? profile.InfillSBottomTopLayerCount;
        InfillPSolidFillAngle = profile.InfillPSolidFillAngleOver ?? profile.InfillPSolidFillAngle;
        InfillPSolidFillAngleStep = profile.InfillPSolidFillAngleStepOver ?? profile.InfillPSolidFillAngleStep;
        InfillPSolidDoThinLayersOnTop = profile.InfillPSolidDoThinLayersOnTopOver ?? profile.InfillPSolidDoThinLayersOnTop;
        InfillPSolidSpeed = profile.InfillPSolidSpeedOver ?? profile.InfillPSolidSpeed;

        GenerateSupport = profile.GenerateSupportOver ?? profile.GenerateSupport;
        SupportExtrusionMultP = profile.SupportExtrusionMultPOver ?? profile.SupportExtrusionMultP;
        SupportEWCoeff = profile.SupportEWCoeffOver ?? profile.SupportEWCoeff;
        SupportFillType = profile.SupportFillTypeOver ?? profile.SupportFillType;

        // Two-step fallback: Over, then base, then 0. With Over null and base 2 the result is 2;
        // with both null it is 0.
        CurrentSupportType = profile.CurrentSupportTypeOver ?? profile.CurrentSupportType ?? 0;
        CurrentNormalSupportStyle = profile.CurrentNormalSupportStyleOver ?? profile.CurrentNormalSupportStyle ?? 0;
        // Overwrites the initializer's 3 with the Profile's resolved mode.
        ClassicSupportMode = profile.ClassicSupportModeOver ?? profile.ClassicSupportMode;


        ClassicSupportBodyInfillType = profile.ClassicSupportBodyInfillTypeOver ?? profile.ClassicSupportBodyInfillType;
        // Two separate base-pattern spacings are resolved, each from its own pair; neither falls
        // back to the other.
        SupportBasePatternSpacing = profile.SupportBasePatternSpacingOver ?? profile.SupportBasePatternSpacing;
        ClassicSupportBasePatternSpacing = profile.ClassicSupportBasePatternSpacingOver ?? profile.ClassicSupportBasePatternSpacing;

        TreeSupportTopInterfaceSpacing = profile.TreeSupportTopInterfaceSpacingOver ?? profile.TreeSupportTopInterfaceSpacing;
        TreeSupportBottomInterfaceSpacing = profile.TreeSupportBottomInterfaceSpacingOver ?? profile.TreeSupportBottomInterfaceSpacing;

        ClassicInterfaceSupportInfillType = profile.ClassicInterfaceSupportInfillTypeOver ?? profile.ClassicInterfaceSupportInfillType;
        ClassicSupportTopInterfaceSpacing = profile.ClassicSupportTopInterfaceSpacingOver ?? profile.ClassicSupportTopInterfaceSpacing;
        ClassicSupportBottomInterfaceSpacing = profile.ClassicSupportBottomInterfaceSpacingOver ?? profile.ClassicSupportBottomInterfaceSpacing;
        ClassicSupportInterfaceFillAngle = profile.ClassicSupportInterfaceFillAngleOver ?? profile.ClassicSupportInterfaceFillAngle;
        ClassicSupportInterfaceFillAngleStep = profile.ClassicSupportInterfaceFillAngleStepOver ?? profile.ClassicSupportInterfaceFillAngleStep;
        SupportThresholdAngleDegree = profile.SupportThresholdAngleDegreeOver ?? profile.SupportThresholdAngleDegree;
        ClassicSupportTopZDistance = profile.ClassicSupportTopZDistanceOver ?? profile.ClassicSupportTopZDistance;
        ClassicSupportBottomZDistance = profile.ClassicSupportBottomZDistanceOver ?? profile.ClassicSupportBottomZDistance;
        ClassicSupportUseIndependentLayerHeight = profile.ClassicSupportUseIndependentLayerHeightOver ?? profile.ClassicSupportUseIndependentLayerHeight;
        ClassicSupportMinLayerHeight = profile.ClassicSupportMinLayerHeightOver ?? profile.ClassicSupportMinLayerHeight;
        ClassicSupportMaxLayerHeight = profile.ClassicSupportMaxLayerHeightOver ?? profile.ClassicSupportMaxLayerHeight;
        ClassicSupportRemoveSmallOverhang = profile.ClassicSupportRemoveSmallOverhangOver ?? profile.ClassicSupportRemoveSmallOverhang;
        ClassicSupportWallCount = profile.ClassicSupportWallCountOver ?? profile.ClassicSupportWallCount;

        OrganicTreeSupportInterfaceFillAngle = profile.OrganicTreeSupportInterfaceFillAngleOver ?? profile.OrganicTreeSupportInterfaceFillAngle;
        OrganicTreeSupportInterfaceFillAngleStep = profile.OrganicTreeSupportInterfaceFillAngleStepOver ?? profile.OrganicTreeSupportInterfaceFillAngleStep;
        OrganicTreeSupportBranchDiameterAngle = profile.OrganicTreeSupportBranchDiameterAngleOver ?? profile.OrganicTreeSupportBranchDiameterAngle;
        OrganicTreeSupportWallCount = profile.OrganicTreeSupportWallCountOver ?? profile.OrganicTreeSupportWallCount;
        OrganicTreeSupportXYDistance = profile.OrganicTreeSupportXYDistanceOver ?? profile.OrganicTreeSupportXYDistance;
        OrganicTreeSupportTopZDistance = profile.OrganicTreeSupportTopZDistanceOver ?? profile.OrganicTreeSupportTopZDistance;
        OrganicTreeSupportBottomZDistance = profile.OrganicTreeSupportBottomZDistanceOver ?? profile.OrganicTreeSupportBottomZDistance;
        OrganicTreeInterfaceSupportInfillType = profile.OrganicTreeInterfaceSupportInfillTypeOver ?? profile.OrganicTreeInterfaceSupportInfillType;
        OrganicTreeSupportTopInterfaceSpacing = profile.OrganicTreeSupportTopInterfaceSpacingOver ?? profile.OrganicTreeSupportTopInterfaceSpacing;
        OrganicTreeSupportBottomInterfaceSpacing = profile.OrganicTreeSupportBottomInterfaceSpacingOver ?? profile.OrganicTreeSupportBottomInterfaceSpacing;
        OrganicTreeSupportTopInterfaceLayerCount = profile.OrganicTreeSupportTopInterfaceLayerCountOver ?? profile.OrganicTreeSupportTopInterfaceLayerCount;
        OrganicTreeSupportBottomInterfaceLayerCount = profile.OrganicTreeSupportBottomInterfaceLayerCountOver ?? profile.OrganicTreeSupportBottomInterfaceLayerCount;

        SupportFillDensity = profile.SupportFillDensityOver ?? profile.SupportFillDensity;
        ClassicSupportBaseFillAngle = profile.ClassicSupportBaseFillAngleOver ?? profile.ClassicSupportBaseFillAngle;
        SupportShellLoopsCount = profile.SupportShellLoopsCountOver ?? profile.SupportShellLoopsCount;
        SupportSpeed = profile.SupportSpeedOver ?? profile.SupportSpeed;
        SupportDoAirgaps = profile.SupportDoAirgapsOver ?? profile.SupportDoAirgaps;
        SupportAirGapTop = profile.SupportAirGapTopOver ?? profile.SupportAirGapTop;
        SupportAirGapBottom = profile.SupportAirGapBottomOver ?? profile.SupportAirGapBottom;

        ClassicSupportXYDistance = profile.ClassicSupportXYDistanceOver ?? profile.ClassicSupportXYDistance;
        SupportObjectFirstLayerGap = profile.SupportObjectFirstLayerGapOver ?? profile.SupportObjectFirstLayerGap;

        TreeSupportAutoBrim = profile.TreeSupportAutoBrimOver ?? profile.TreeSupportAutoBrim;
        ClassicSupportAutoBrim = profile.ClassicSupportAutoBrimOver ?? profile.ClassicSupportAutoBrim;
        TreeSupportBrimWidth = profile.TreeSupportBrimWidthOver ?? profile.TreeSupportBrimWidth;
        ClassicSupportBrimWidth = profile.ClassicSupportBrimWidthOver ?? profile.ClassicSupportBrimWidth;

        TreeSupportTopZDistance = profile.TreeSupportTopZDistanceOver ?? profile.TreeSupportTopZDistance;
        TreeSupportBottomZDistance = profile.TreeSupportBottomZDistanceOver ?? profile.TreeSupportBottomZDistance;
        TreeSupportUseIndependentLayerHeight = profile.TreeSupportUseIndependentLayerHeightOver ?? profile.TreeSupportUseIndependentLayerHeight;
        TreeSupportMinLayerHeight = profile.TreeSupportMinLayerHeightOver ?? profile.TreeSupportMinLayerHeight;
        TreeSupportMaxLayerHeight = profile.TreeSupportMaxLayerHeightOver ?? profile.TreeSupportMaxLayerHeight;
        TreeSupportInterfaceFillAngle = profile.TreeSupportInterfaceFillAngleOver ?? profile.TreeSupportInterfaceFillAngle;
        TreeSupportInterfaceFillAngleStep = profile.TreeSupportInterfaceFillAngleStepOver ?? profile.TreeSupportInterfaceFillAngleStep;
        TreeSupportBodyInfillType = profile.TreeSupportBodyInfillTypeOver ?? profile.TreeSupportBodyInfillType;
        TreeSupportHybridNormalFillType = profile.TreeSupportHybridNormalFillTypeOver ?? profile.TreeSupportHybridNormalFillType;
        TreeSupportBodyFillDensity = profile.TreeSupportBodyFillDensityOver ?? profile.TreeSupportBodyFillDensity;
        TreeSupportBodyFillAngle = profile.TreeSupportBodyFillAngleOver ?? profile.TreeSupportBodyFillAngle;
        TreeSupportBodyFillAngleStep = profile.TreeSupportBodyFillAngleStepOver ?? profile.TreeSupportBodyFillAngleStep;
        TreeSupportWallCount = profile.TreeSupportWallCountOver ?? profile.TreeSupportWallCount;
        TreeSupportMode = profile.TreeSupportModeOver ?? profile.TreeSupportMode;
        TreeSupportCriticalRegionsOnly = profile.TreeSupportCriticalRegionsOnlyOver ?? profile.TreeSupportCriticalRegionsOnly;
        TreeSupportRemoveSmallOverhangs = profile.TreeSupportRemoveSmallOverhangsOver ?? profile.TreeSupportRemoveSmallOverhangs;

        OrganicTreeSupportBranchAngle = profile.OrganicTreeSupportBranchAngleOver ?? profile.OrganicTreeSupportBranchAngle;
        OrganicTreeSupportPreferredBranchAngle = profile.OrganicTreeSupportPreferredBranchAngleOver ?? profile.OrganicTreeSupportPreferredBranchAngle;
        OrganicTreeSupportBranchDistance = profile.OrganicTreeSupportBranchDistanceOver ?? profile.OrganicTreeSupportBranchDistance;
        OrganicTreeSupportBranchDiameter = profile.OrganicTreeSupportBranchDiameterOver ?? profile.OrganicTreeSupportBranchDiameter;
        OrganicTreeSupportTipDiameter = profile.OrganicTreeSupportTipDiameterOver ?? profile.OrganicTreeSupportTipDiameter;
        OrganicTreeSupportTopDensity = profile.OrganicTreeSupportTopDensityOver ?? profile.OrganicTreeSupportTopDensity;

        // Hybrid values resolve from their own entries, even where classic or tree entries with a
        // similar role exist above.
        HybridSupportMode = profile.HybridSupportModeOver ?? profile.HybridSupportMode;
        HybridSupportOnBuildPlateOnly = profile.HybridSupportOnBuildPlateOnlyOver ?? profile.HybridSupportOnBuildPlateOnly;
        HybridSupportThresholdAngleDegree = profile.HybridSupportThresholdAngleDegreeOver ?? profile.HybridSupportThresholdAngleDegree;
        HybridSupportCriticalRegionsOnly = profile.HybridSupportCriticalRegionsOnlyOver ?? profile.HybridSupportCriticalRegionsOnly;
        HybridSupportRemoveSmallOverhangs = profile.HybridSupportRemoveSmallOverhangsOver ?? profile.HybridSupportRemoveSmallOverhangs;
        HybridSupportExpansion = profile.HybridSupportExpansionOver ?? profile.HybridSupportExpansion;
        HybridSupportXYDistance = profile.HybridSupportXYDistanceOver ?? profile.HybridSupportXYDistance;
        HybridSupportTopZDistance = profile.HybridSupportTopZDistanceOver ?? profile.HybridSupportTopZDistance;
        HybridSupportBottomZDistance = profile.HybridSupportBottomZDistanceOver ?? profile.HybridSupportBottomZDistance;
        HybridSupportUseIndependentLayerHeight = profile.HybridSupportUseIndependentLayerHeightOver ?? profile.HybridSupportUseIndependentLayerHeight;
        HybridSupportMinLayerHeight = profile.HybridSupportMinLayerHeightOver ?? profile.HybridSupportMinLayerHeight;
        HybridSupportMaxLayerHeight = profile.HybridSupportMaxLayerHeightOver ?? profile.HybridSupportMaxLayerHeight;
        HybridSupportGenerateTopInterface = profile.HybridSupportGenerateTopInterfaceOver ?? profile.HybridSupportGenerateTopInterface;
        HybridSupportTopInterfaceLayerCount = profile.HybridSupportTopInterfaceLayerCountOver ?? profile.HybridSupportTopInterfaceLayerCount;
        HybridSupportGenerateBottomInterface = profile.HybridSupportGenerateBottomInterfaceOver ?? profile.HybridSupportGenerateBottomInterface;
        HybridSupportBottomInterfaceLayerCount = profile.HybridSupportBottomInterfaceLayerCountOver ?? profile.HybridSupportBottomInterfaceLayerCount;

        HybridTreeSupportBranchDistance = profile.HybridTreeSupportBranchDistanceOver ?? profile.HybridTreeSupportBranchDistance;
        HybridTreeSupportBranchDiameter = profile.HybridTreeSupportBranchDiameterOver ?? profile.HybridTreeSupportBranchDiameter;
        HybridTreeSupportBranchAngle = profile.HybridTreeSupportBranchAngleOver ?? profile.HybridTreeSupportBranchAngle;
        HybridTreeSupportBranchDiameterAngle = profile.HybridTreeSupportBranchDiameterAngleOver ?? profile.HybridTreeSupportBranchDiameterAngle;
        HybridTreeSupportBodyInfillType = profile.HybridTreeSupportBodyInfillTypeOver ?? profile.HybridTreeSupportBodyInfillType;
        HybridTreeSupportBodyFillDensity = profile.HybridTreeSupportBodyFillDensityOver ?? profile.HybridTreeSupportBodyFillDensity;
        HybridTreeSupportBodyFillAngle = profile.HybridTreeSupportBodyFillAngleOver ?? profile.HybridTreeSupportBodyFillAngle;
        HybridTreeSupportBodyFillAngleStep = profile.HybridTreeSupportBodyFillAngleStepOver ?? profile.HybridTreeSupportBodyFillAngleStep;
        HybridTreeSupportWallCount = profile.HybridTreeSupportWallCountOver ?? profile.HybridTreeSupportWallCount;
        HybridClassicSupportBodyInfillType = profile.HybridClassicSupportBodyInfillTypeOver ?? profile.HybridClassicSupportBodyInfillType;
        HybridClassicSupportBasePatternSpacing = profile.HybridClassicSupportBasePatternSpacingOver ?? profile.HybridClassicSupportBasePatternSpacing;
        HybridClassicSupportBaseFillAngle = profile.HybridClassicSupportBaseFillAngleOver ?? profile.HybridClassicSupportBaseFillAngle;
        HybridClassicSupportWallCount = profile.HybridClassicSupportWallCountOver ?? profile.HybridClassicSupportWallCount;

        HybridTreeInterfaceSupportInfillType = profile.HybridTreeInterfaceSupportInfillTypeOver ?? profile.HybridTreeInterfaceSupportInfillType;
        HybridTreeSupportInterfaceFillAngle = profile.HybridTreeSupportInterfaceFillAngleOver ?? profile.HybridTreeSupportInterfaceFillAngle;
        HybridTreeSupportInterfaceFillAngleStep = profile.HybridTreeSupportInterfaceFillAngleStepOver ?? profile.HybridTreeSupportInterfaceFillAngleStep;
        HybridTreeSupportTopInterfaceSpacing = profile.HybridTreeSupportTopInterfaceSpacingOver ?? profile.HybridTreeSupportTopInterfaceSpacing;
        HybridTreeSupportBottomInterfaceSpacing = profile.HybridTreeSupportBottomInterfaceSpacingOver ?? profile.HybridTreeSupportBottomInterfaceSpacing;
        HybridClassicInterfaceSupportInfillType = profile.HybridClassicInterfaceSupportInfillTypeOver ?? profile.HybridClassicInterfaceSupportInfillType;
        HybridClassicSupportTopInterfaceSpacing = profile.HybridClassicSupportTopInterfaceSpacingOver ?? profile.HybridClassicSupportTopInterfaceSpacing;
        HybridClassicSupportBottomInterfaceSpacing = profile.HybridClassicSupportBottomInterfaceSpacingOver ?? profile.HybridClassicSupportBottomInterfaceSpacing;

        HybridTreeSupportAutoBrim = profile.HybridTreeSupportAutoBrimOver ?? profile.HybridTreeSupportAutoBrim;
        HybridTreeSupportBrimWidth = profile.HybridTreeSupportBrimWidthOver ?? profile.HybridTreeSupportBrimWidth;
        HybridClassicSupportAutoBrim = profile.HybridClassicSupportAutoBrimOver ?? profile.HybridClassicSupportAutoBrim;
        HybridClassicSupportBrimWidth = profile.HybridClassicSupportBrimWidthOver ?? profile.HybridClassicSupportBrimWidth;

        OrganicTreeSupportBodyInfillType = profile.OrganicTreeSupportBodyInfillTypeOver ?? profile.OrganicTreeSupportBodyInfillType;
        OrganicTreeSupportBodyFillDensity = profile.OrganicTreeSupportBodyFillDensityOver ?? profile.OrganicTreeSupportBodyFillDensity;
        OrganicTreeSupportBodyFillAngle = profile.OrganicTreeSupportBodyFillAngleOver ?? profile.OrganicTreeSupportBodyFillAngle;
        OrganicTreeSupportBodyFillAngleStep = profile.OrganicTreeSupportBodyFillAngleStepOver ?? profile.OrganicTreeSupportBodyFillAngleStep;
        OrganicTreeSupportMode = profile.OrganicTreeSupportModeOver ?? profile.OrganicTreeSupportMode;
        OrganicTreeSupportExpansion = profile.OrganicTreeSupportExpansionOver ?? profile.OrganicTreeSupportExpansion;
        OrganicTreeSupportAutoBrim = profile.OrganicTreeSupportAutoBrimOver ?? profile.OrganicTreeSupportAutoBrim;
        OrganicTreeSupportBrimWidth = profile.OrganicTreeSupportBrimWidthOver ?? profile.OrganicTreeSupportBrimWidth;

        ClassicSupportExpansion = profile.ClassicSupportExpansionOver ?? profile.ClassicSupportExpansion;
        TreeSupportExpansion = profile.TreeSupportExpansionOver ?? profile.TreeSupportExpansion;
        SelfSupportDistanceCoeff = profile.SelfSupportDistanceCoeffOver ?? profile.SelfSupportDistanceCoeff;
        GenerateInternalSupport = profile.GenerateInternalSupportOver ?? profile.GenerateInternalSupport;

        // Wipe tower values are the last block resolved from plain Over-or-base pairs before the
        // plastic extension ratios.
        GenerateWipeTower = profile.GenerateWipeTowerOver ?? profile.GenerateWipeTower;
        WipeTowerPosX = profile.WipeTowerPosXOver ?? profile.WipeTowerPosX;
        WipeTowerPosY = profile.WipeTowerPosYOver ?? profile.WipeTowerPosY;
        WipeTowerWidth = profile.WipeTowerWidthOver ?? profile.WipeTowerWidth;
        WipeTowerLength = profile.WipeTowerLengthOver ?? profile.WipeTowerLength;
        WipeTowerLoopsCount = profile.WipeTowerLoopsCountOver ?? profile.WipeTowerLoopsCount;
        WipeTowerBrimLoopsCount = profile.WipeTowerBrimLoopsCountOver ?? profile.WipeTowerBrimLoopsCount;

        // These two ratios are resolved from the Profile here. Sets built by copying from another
        // set take them from the source set.
        InfillExtendIntoPerimeterRatioPlasticSolid = profile.InfillExtendIntoPerimeterRatioPlasticSolidOver ?? profile.InfillExtendIntoPerimeterRatioPlasticSolid;
        InfillExtendIntoPerimeterRatioPlasticCellular = profile.InfillExtendIntoPerimeterRatioPlasticCellularOver ?? profile.InfillExtendIntoPerimeterRatioPlasticCellular;
    }

    /// <summary>
    /// Copies an already merged set field by field, with no further override lookup. The
    /// InfillExtendIntoPerimeterRatioPlastic values are copied as well.
    /// </summary>
    private void SetProfileTotal(ProfileTotalBase profile)
    {
        // Copies stored values one to one with no Over lookup, since the source is already
        // resolved. The order of these lines does not matter because each reads only the source
        // and writes one property here.
        GenerateBrim = profile.GenerateBrim;
        GenerateBrimInHoles = profile.GenerateBrimInHoles;
        BrimEWCoeff = profile.BrimEWCoeff;
        BrimExtrusionMultP = profile.BrimExtrusionMultP;
        BrimLoops = profile.BrimLoops;
        BrimDistanceToPart = profile.BrimDistanceToPart;

        InfillFCellularEW = profile.InfillFCellularEW;
        InfillFCellularExtrusionFPercent = profile.InfillFCellularExtrusionFPercent;
        InfillFCellularSpeedCoeff = profile.InfillFCellularSpeedCoeff;
        InfillFCellularMinSegmentLength = profile.InfillFCellularMinSegmentLength;
        InfillFCellularExtendIntoPerimeters = profile.InfillFCellularExtendIntoPerimeters;

        InfillPCellularExtrusionMultP = profile.InfillPCellularExtrusionMultP;
        InfillPCellularEWCoeff = profile.InfillPCellularEWCoeff;
        InfillPCellularFillType = profile.InfillPCellularFillType;
        InfillPCellularFillDensity = profile.InfillPCellularFillDensity;
        InfillPCellularFillAngle = profile.InfillPCellularFillAngle;
        InfillPCellularFillAngleStep = profile.InfillPCellularFillAngleStep;
        InfillPCellularSpeed = profile.InfillPCellularSpeed;

        Inset0ExtrusionMultP = profile.Inset0ExtrusionMultP;
        Inset0EWCoeff = profile.Inset0EWCoeff;
        // Copied here, then replaced by SetLayupRule or SetFullMask when one of those runs next.
        Inset0Count = profile.Inset0Count;
        Inset0Speed = profile.Inset0Speed;

        OuterContourExpansion = profile.OuterContourExpansion;
        HolesExpansion = profile.HolesExpansion;

        FLExtrusionMultP = profile.FLExtrusionMultP;
        FLEWCoeff = profile.FLEWCoeff;
        FLThickness = profile.FLThickness;
        FLSpeed = profile.FLSpeed;

        GenerateSupportTopInterface = profile.GenerateSupportTopInterface;
        GenerateSupportBottomInterface = profile.GenerateSupportBottomInterface;
        SupportTopInterfaceLayerCount = profile.SupportTopInterfaceLayerCount;
        SupportBottomInterfaceLayerCount = profile.SupportBottomInterfaceLayerCount;
        SupportInterfaceExtrusionMultrP = profile.SupportInterfaceExtrusionMultrP;
        SupportInterfaceShellLoopsCount = profile.SupportInterfaceShellLoopsCount;
        SupportInterfaceEWCoeff = profile.SupportInterfaceEWCoeff;
        SupportInterfaceFillDensity = profile.SupportInterfaceFillDensity;
        SupportInterfaceSpeed = profile.SupportInterfaceSpeed;
        TreeInterfaceSupportInfillType = profile.TreeInterfaceSupportInfillType;

        MacroLayerHeight = profile.MacroLayerHeight;

        Inset0RatioToMacro = profile.Inset0RatioToMacro;
        InsetXPRatioToMacro = profile.InsetXPRatioToMacro;
        InfillRatioToMacro = profile.InfillRatioToMacro;
        SupportThickRatioToMacro = profile.SupportThickRatioToMacro;

        DoZHop = profile.DoZHop;
        DoAvoidCrossingPerimeters = profile.DoAvoidCrossingPerimeters;
        AvoidCrossingInnerOffsetCoeff = profile.AvoidCrossingInnerOffsetCoeff;
        AvoidCrossingOuterOffsetCoeff = profile.AvoidCrossingOuterOffsetCoeff;
        DoRetractOnlyWhenCrossingPerimeters = profile.DoRetractOnlyWhenCrossingPerimeters;
        DoRetractOnLayerChange = profile.DoRetractOnLayerChange;
        DoCoastAtEnd = profile.DoCoastAtEnd;
        DoWipeNozzle = profile.DoWipeNozzle;

        InfillExtensionIntoPerimeters = profile.InfillExtensionIntoPerimeters;

        MinLayerTimeForSlowing = profile.MinLayerTimeForSlowing;
        EnableSlowDownAtShortPrintTimeLayer = profile.EnableSlowDownAtShortPrintTimeLayer;
        MinPrintSpeedForSlowDownAtShortPrintTimeLayer = profile.MinPrintSpeedForSlowDownAtShortPrintTimeLayer;

        TrimGapRatio = profile.TrimGapRatio;

        StartGCode = profile.StartGCode;
        EndGCode = profile.EndGCode;

        // Copied here although SetProfile never sets them, so masked and layup-based sets keep the
        // source set's printer texts.
        GCodeBeforeExtruderChange = profile.GCodeBeforeExtruderChange;
        GCodeAfterExtruderChange = profile.GCodeAfterExtruderChange;

        GenerateOverhangInsets = profile.GenerateOverhangInsets;
        OverhangInsetPFlowMultiplier = profile.OverhangInsetPFlowMultiplier;
        OverhangInsetPSpeed = profile.OverhangInsetPSpeed;
        OverhangInfillTemperatureShift = profile.OverhangInfillTemperatureShift;

        GenerateOverhangInfill = profile.GenerateOverhangInfill;
        OverhangInfillPExtrusionMult = profile.OverhangInfillPExtrusionMult;
        OverhangInfillPSpeed = profile.OverhangInfillPSpeed;
        OverhangInfillPFanSpeed = profile.OverhangInfillPFanSpeed;
        OverhangInfillPOverrideFanSpeed = profile.OverhangInfillPOverrideFanSpeed;

        InsetXPExtrusionMultP = profile.InsetXPExtrusionMultP;
        InsetXPEWCoeff = profile.InsetXPEWCoeff;
        // Copied here, then replaced by an overlay whose fiber-perimeter flag is false.
        InsetXPCount = profile.InsetXPCount;
        InsetXPSpeed = profile.InsetXPSpeed;

        FiberDoZHopAfterCut = profile.FiberDoZHopAfterCut;
        FiberPrintOrder = profile.FiberPrintOrder;
        FiberStartMaxSpeed = profile.FiberStartMaxSpeed;
        FiberStartMinSpeed = profile.FiberStartMinSpeed;
        FiberStartMinLimitSpeed = profile.FiberStartMinLimitSpeed;
        FiberNormalMaxSpeed = profile.FiberNormalMaxSpeed;
        FiberNormalMinSpeed = profile.FiberNormalMinSpeed;
        FiberNormalMinLimitSpeed = profile.FiberNormalMinLimitSpeed;
        FiberFinishMaxSpeed = profile.FiberFinishMaxSpeed;
        FiberFinishMinSpeed = profile.FiberFinishMinSpeed;
        FiberFinishMinLimitSpeed = profile.FiberFinishMinLimitSpeed;

        OverrideCorrectionSegmentSpeed = profile.OverrideCorrectionSegmentSpeed;
        CorrectionMoveSpeed = profile.CorrectionMoveSpeed;
        CorrectionMoveFiberFeedrate = profile.CorrectionMoveFiberFeedrate;

        FiberMinRadius = profile.FiberMinRadius;
        FiberMaxArcSegmentLength = profile.FiberMaxArcSegmentLength;
        FiberStartLength = profile.FiberStartLength;
        FiberSlowLength = profile.FiberSlowLength;

        FiberTensionLength = profile.FiberTensionLength;
        FiberTensionFeedrate = profile.FiberTensionFeedrate;
        FiberTensionReleaseFraction = profile.FiberTensionReleaseFraction;
        FiberAfterCutExtrusionMultP = profile.FiberAfterCutExtrusionMultP;

        // A MaskPart whose fiber flags are false leaves these copied values in place, so a masked
        // set keeps the source's fiber infill choice unless the mask turns it on.
        GenerateFiberInfill = profile.GenerateFiberInfill;
        InfillFType = profile.InfillFType;
        InfillFRhombicFillDensity = profile.InfillFRhombicFillDensity;
        InfillFRhombicFirstRibAngle = profile.InfillFRhombicFirstRibAngle;
        InfillFRhombicSecondRibAngle = profile.InfillFRhombicSecondRibAngle;

        InfillFAnisogridFillDensity = profile.InfillFAnisogridFillDensity;
        InfillFAnisogridFillAngle = profile.InfillFAnisogridFillAngle;
        InfillFAnisogridRibsAngle = profile.InfillFAnisogridRibsAngle;

        InfillFIsogridFillDensity = profile.InfillFIsogridFillDensity;
        InfillFIsogridFillAngle = profile.InfillFIsogridFillAngle;

        // The angle text is copied unparsed; GetTrueAngles on this set parses the same text as on
        // the source.
        InfillFSolidAngleList = profile.InfillFSolidAngleList;

        InfillFAnisogridRibPlacement = profile.InfillFAnisogridRibPlacement;

        InfillFTetragridFillDensity = profile.InfillFTetragridFillDensity;
        InfillFTetragridFillAngle = profile.InfillFTetragridFillAngle;
        InfillFTetragridRibsAngle = profile.InfillFTetragridRibsAngle;
        InfillFTetragridSideAngle = profile.InfillFTetragridSideAngle;

        // Copied unchanged; SetLayupRule may overwrite it either way, SetInternalMask only with
        // true.
        GenerateFiberPerimeters = profile.GenerateFiberPerimeters;
        InsetFOuterCount = profile.InsetFOuterCount;
        InsetFInnerCount = profile.InsetFInnerCount;
        InsetXPOuterWithFiberCount = profile.InsetXPOuterWithFiberCount;
        InsetXPInnerWithFiberCount = profile.InsetXPInnerWithFiberCount;
        InsetXFEW = profile.InsetXFEW;
        InsetXFExtrusionFPercent = profile.InsetXFExtrusionFPercent;
        InsetXFSpeedCoeff = profile.InsetXFSpeedCoeff;
        MinimumPerimeterLength = profile.MinimumPerimeterLength;
        InsetXFCalcOrder = profile.InsetXFCalcOrder;
        MustGenerateFiberPerimeters = profile.MustGenerateFiberPerimeters;

        EnableArcFitting = profile.EnableArcFitting;
        IsSpiralVase = profile.IsSpiralVase;

        GenerateSkirt = profile.GenerateSkirt;
        SkirtExtrusionMultP = profile.SkirtExtrusionMultP;
        SkirtDistance = profile.SkirtDistance;
        SkirtLoops = profile.SkirtLoops;

        InfillFSolidEW = profile.InfillFSolidEW;
        InfillFSolidExtrusionFPercent = profile.InfillFSolidExtrusionFPercent;
        InfillFSolidSpeedCoeff = profile.InfillFSolidSpeedCoeff;
        InfillFSolidMinSegmentLength = profile.InfillFSolidMinSegmentLength;
        InfillFSolidExtendIntoPerimeters = profile.InfillFSolidExtendIntoPerimeters;

        InfillPSolidExtrusionMultP = profile.InfillPSolidExtrusionMultP;
        InfillPSolidEWCoeff = profile.InfillPSolidEWCoeff;
        // Copied here; only SetFullMask replaces it later.
        InfillSBottomTopLayerCount = profile.InfillSBottomTopLayerCount;
        InfillPSolidFillAngle = profile.InfillPSolidFillAngle;
        InfillPSolidFillAngleStep = profile.InfillPSolidFillAngleStep;
        InfillPSolidDoThinLayersOnTop = profile.InfillPSolidDoThinLayersOnTop;
        InfillPSolidSpeed = profile.InfillPSolidSpeed;

        GenerateSupport = profile.GenerateSupport;
        SupportExtrusionMultP = profile.SupportExtrusionMultP;
        SupportEWCoeff = profile.SupportEWCoeff;
        SupportFillType = profile.SupportFillType;

        // Already resolved, including any 0 fallback, so no null handling is needed here.
        CurrentSupportType = profile.CurrentSupportType;
        CurrentNormalSupportStyle = profile.CurrentNormalSupportStyle;
        // Replaces the initializer's 3 with the source set's value.
        ClassicSupportMode = profile.ClassicSupportMode;


        ClassicSupportBodyInfillType = profile.ClassicSupportBodyInfillType;
        SupportBasePatternSpacing = profile.SupportBasePatternSpacing;
        ClassicSupportBasePatternSpacing = profile.ClassicSupportBasePatternSpacing;

        TreeSupportTopInterfaceSpacing = profile.TreeSupportTopInterfaceSpacing;
        TreeSupportBottomInterfaceSpacing = profile.TreeSupportBottomInterfaceSpacing;

        ClassicInterfaceSupportInfillType = profile.ClassicInterfaceSupportInfillType;
        ClassicSupportTopInterfaceSpacing = profile.ClassicSupportTopInterfaceSpacing;
        ClassicSupportBottomInterfaceSpacing = profile.ClassicSupportBottomInterfaceSpacing;
        ClassicSupportInterfaceFillAngle = profile.ClassicSupportInterfaceFillAngle;
        ClassicSupportInterfaceFillAngleStep = profile.ClassicSupportInterfaceFillAngleStep;
        SupportThresholdAngleDegree = profile.SupportThresholdAngleDegree;
        ClassicSupportTopZDistance = profile.ClassicSupportTopZDistance;
        ClassicSupportBottomZDistance = profile.ClassicSupportBottomZDistance;
        ClassicSupportUseIndependentLayerHeight = profile.ClassicSupportUseIndependentLayerHeight;
        ClassicSupportMinLayerHeight = profile.ClassicSupportMinLayerHeight;
        ClassicSupportMaxLayerHeight = profile.ClassicSupportMaxLayerHeight;
        ClassicSupportRemoveSmallOverhang = profile.ClassicSupportRemoveSmallOverhang;
        ClassicSupportWallCount = profile.ClassicSupportWallCount;

        OrganicTreeSupportInterfaceFillAngle = profile.OrganicTreeSupportInterfaceFillAngle;
        OrganicTreeSupportInterfaceFillAngleStep = profile.OrganicTreeSupportInterfaceFillAngleStep;
        OrganicTreeSupportBranchDiameterAngle = profile.OrganicTreeSupportBranchDiameterAngle;
        OrganicTreeSupportWallCount = profile.OrganicTreeSupportWallCount;
        OrganicTreeSupportXYDistance = profile.OrganicTreeSupportXYDistance;
        OrganicTreeSupportTopZDistance = profile.OrganicTreeSupportTopZDistance;
        OrganicTreeSupportBottomZDistance = profile.OrganicTreeSupportBottomZDistance;
        OrganicTreeInterfaceSupportInfillType = profile.OrganicTreeInterfaceSupportInfillType;
        OrganicTreeSupportTopInterfaceSpacing = profile.OrganicTreeSupportTopInterfaceSpacing;
        OrganicTreeSupportBottomInterfaceSpacing = profile.OrganicTreeSupportBottomInterfaceSpacing;
        OrganicTreeSupportTopInterfaceLayerCount = profile.OrganicTreeSupportTopInterfaceLayerCount;
        OrganicTreeSupportBottomInterfaceLayerCount = profile.OrganicTreeSupportBottomInterfaceLayerCount;

        SupportFillDensity = profile.SupportFillDensity;
        ClassicSupportBaseFillAngle = profile.ClassicSupportBaseFillAngle;
        SupportShellLoopsCount = profile.SupportShellLoopsCount;
        SupportSpeed = profile.SupportSpeed;
        SupportDoAirgaps = profile.SupportDoAirgaps;
        SupportAirGapTop = profile.SupportAirGapTop;
        SupportAirGapBottom = profile.SupportAirGapBottom;

        ClassicSupportXYDistance = profile.ClassicSupportXYDistance;
        SupportObjectFirstLayerGap = profile.SupportObjectFirstLayerGap;

        TreeSupportAutoBrim = profile.TreeSupportAutoBrim;
        ClassicSupportAutoBrim = profile.ClassicSupportAutoBrim;
        TreeSupportBrimWidth = profile.TreeSupportBrimWidth;
        ClassicSupportBrimWidth = profile.ClassicSupportBrimWidth;

        TreeSupportTopZDistance = profile.TreeSupportTopZDistance;
        TreeSupportBottomZDistance = profile.TreeSupportBottomZDistance;
        TreeSupportUseIndependentLayerHeight = profile.TreeSupportUseIndependentLayerHeight;
        TreeSupportMinLayerHeight = profile.TreeSupportMinLayerHeight;
        TreeSupportMaxLayerHeight = profile.TreeSupportMaxLayerHeight;
        TreeSupportInterfaceFillAngle = profile.TreeSupportInterfaceFillAngle;
        TreeSupportInterfaceFillAngleStep = profile.TreeSupportInterfaceFillAngleStep;
        TreeSupportBodyInfillType = profile.TreeSupportBodyInfillType;
        TreeSupportHybridNormalFillType = profile.TreeSupportHybridNormalFillType;
        TreeSupportBodyFillDensity = profile.TreeSupportBodyFillDensity;
        TreeSupportBodyFillAngle = profile.TreeSupportBodyFillAngle;
        TreeSupportBodyFillAngleStep = profile.TreeSupportBodyFillAngleStep;
        TreeSupportWallCount = profile.TreeSupportWallCount;
        TreeSupportMode = profile.TreeSupportMode;
        TreeSupportCriticalRegionsOnly = profile.TreeSupportCriticalRegionsOnly;
        TreeSupportRemoveSmallOverhangs = profile.TreeSupportRemoveSmallOverhangs;

        OrganicTreeSupportBranchAngle = profile.OrganicTreeSupportBranchAngle;
        OrganicTreeSupportPreferredBranchAngle = profile.OrganicTreeSupportPreferredBranchAngle;
        OrganicTreeSupportBranchDistance = profile.OrganicTreeSupportBranchDistance;
        OrganicTreeSupportBranchDiameter = profile.OrganicTreeSupportBranchDiameter;
        OrganicTreeSupportTipDiameter = profile.OrganicTreeSupportTipDiameter;
        OrganicTreeSupportTopDensity = profile.OrganicTreeSupportTopDensity;

        HybridSupportMode = profile.HybridSupportMode;
        HybridSupportOnBuildPlateOnly = profile.HybridSupportOnBuildPlateOnly;
        HybridSupportThresholdAngleDegree = profile.HybridSupportThresholdAngleDegree;
        HybridSupportCriticalRegionsOnly = profile.HybridSupportCriticalRegionsOnly;
        HybridSupportRemoveSmallOverhangs = profile.HybridSupportRemoveSmallOverhangs;
        HybridSupportExpansion = profile.HybridSupportExpansion;
        HybridSupportXYDistance = profile.HybridSupportXYDistance;
        HybridSupportTopZDistance = profile.HybridSupportTopZDistance;
        HybridSupportBottomZDistance = profile.HybridSupportBottomZDistance;
        HybridSupportUseIndependentLayerHeight = profile.HybridSupportUseIndependentLayerHeight;
        HybridSupportMinLayerHeight = profile.HybridSupportMinLayerHeight;
        HybridSupportMaxLayerHeight = profile.HybridSupportMaxLayerHeight;
        HybridSupportGenerateTopInterface = profile.HybridSupportGenerateTopInterface;
        HybridSupportTopInterfaceLayerCount = profile.HybridSupportTopInterfaceLayerCount;
        HybridSupportGenerateBottomInterface = profile.HybridSupportGenerateBottomInterface;
        HybridSupportBottomInterfaceLayerCount = profile.HybridSupportBottomInterfaceLayerCount;

        HybridTreeSupportBranchDistance = profile.HybridTreeSupportBranchDistance;
        HybridTreeSupportBranchDiameter = profile.HybridTreeSupportBranchDiameter;
        HybridTreeSupportBranchAngle = profile.HybridTreeSupportBranchAngle;
        HybridTreeSupportBranchDiameterAngle = profile.HybridTreeSupportBranchDiameterAngle;
        HybridTreeSupportBodyInfillType = profile.HybridTreeSupportBodyInfillType;
        HybridTreeSupportBodyFillDensity = profile.HybridTreeSupportBodyFillDensity;
        HybridTreeSupportBodyFillAngle = profile.HybridTreeSupportBodyFillAngle;
        HybridTreeSupportBodyFillAngleStep = profile.HybridTreeSupportBodyFillAngleStep;
        HybridTreeSupportWallCount = profile.HybridTreeSupportWallCount;
        HybridClassicSupportBodyInfillType = profile.HybridClassicSupportBodyInfillType;
        HybridClassicSupportBasePatternSpacing = profile.HybridClassicSupportBasePatternSpacing;
        HybridClassicSupportBaseFillAngle = profile.HybridClassicSupportBaseFillAngle;
        HybridClassicSupportWallCount = profile.HybridClassicSupportWallCount;

        HybridTreeInterfaceSupportInfillType = profile.HybridTreeInterfaceSupportInfillType;
        HybridTreeSupportInterfaceFillAngle = profile.HybridTreeSupportInterfaceFillAngle;
        HybridTreeSupportInterfaceFillAngleStep = profile.HybridTreeSupportInterfaceFillAngleStep;
        HybridTreeSupportTopInterfaceSpacing = profile.HybridTreeSupportTopInterfaceSpacing;
        HybridTreeSupportBottomInterfaceSpacing = profile.HybridTreeSupportBottomInterfaceSpacing;
        HybridClassicInterfaceSupportInfillType = profile.HybridClassicInterfaceSupportInfillType;
        HybridClassicSupportTopInterfaceSpacing = profile.HybridClassicSupportTopInterfaceSpacing;
        HybridClassicSupportBottomInterfaceSpacing = profile.HybridClassicSupportBottomInterfaceSpacing;

        HybridTreeSupportAutoBrim = profile.HybridTreeSupportAutoBrim;
        HybridTreeSupportBrimWidth = profile.HybridTreeSupportBrimWidth;
        HybridClassicSupportAutoBrim = profile.HybridClassicSupportAutoBrim;
        HybridClassicSupportBrimWidth = profile.HybridClassicSupportBrimWidth;

        OrganicTreeSupportBodyInfillType = profile.OrganicTreeSupportBodyInfillType;
        OrganicTreeSupportBodyFillDensity = profile.OrganicTreeSupportBodyFillDensity;
        OrganicTreeSupportBodyFillAngle = profile.OrganicTreeSupportBodyFillAngle;
        OrganicTreeSupportBodyFillAngleStep = profile.OrganicTreeSupportBodyFillAngleStep;
        OrganicTreeSupportMode = profile.OrganicTreeSupportMode;
        OrganicTreeSupportExpansion = profile.OrganicTreeSupportExpansion;
        OrganicTreeSupportAutoBrim = profile.OrganicTreeSupportAutoBrim;
        OrganicTreeSupportBrimWidth = profile.OrganicTreeSupportBrimWidth;

        ClassicSupportExpansion = profile.ClassicSupportExpansion;
        TreeSupportExpansion = profile.TreeSupportExpansion;
        SelfSupportDistanceCoeff = profile.SelfSupportDistanceCoeff;
        GenerateInternalSupport = profile.GenerateInternalSupport;

        GenerateWipeTower = profile.GenerateWipeTower;
        WipeTowerPosX = profile.WipeTowerPosX;
        WipeTowerPosY = profile.WipeTowerPosY;
        WipeTowerWidth = profile.WipeTowerWidth;
        WipeTowerLength = profile.WipeTowerLength;
        WipeTowerLoopsCount = profile.WipeTowerLoopsCount;
        WipeTowerBrimLoopsCount = profile.WipeTowerBrimLoopsCount;

        InfillExtendIntoPerimeterRatioPlasticSolid = profile.InfillExtendIntoPerimeterRatioPlasticSolid;
        InfillExtendIntoPerimeterRatioPlasticCellular = profile.InfillExtendIntoPerimeterRatioPlasticCellular;
    }
}
