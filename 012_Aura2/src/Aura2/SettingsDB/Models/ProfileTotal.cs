/*
 * Holds the effective slicing settings as one abstract object with many properties, most of them
 * with protected setters. Instances are filled by reflection. The ProfileSettings constructor
 * copies each settable property by name from a settings source and unwraps IValue wrappers. The
 * other two constructors first clone another ProfileTotal and then apply a MaskRule or LayupRule
 * on top. Every data constructor ends with UpdateProfileSettings, which clears the fiber flags
 * when fiber is not allowed. A few computed support properties resolve values through
 * Instance.QualityOverrideProfile before falling back to local values, and CheckAngles parses the
 * comma-separated fiber solid angle list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Aura2.SettingsDB.Attributes;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Settings.Profile;
using Aura2.SettingsDB.ValueGeneric;
using Newtonsoft.Json.Converters;
using Aura2.Aura.Models.Enums;

namespace Aura2.SettingsDB.Models;

public abstract partial class ProfileTotal
{
    /// <summary>
    /// Like nearly every settable property below, this value is overwritten by the reflective copy
    /// in SetProfile or SetProfileTotal. Its initializer only survives with the parameterless
    /// constructor, or when SetProfile skips a PropertyMarkerAttribute property that the source
    /// lacks.
    /// </summary>
    public virtual bool GenerateBrim { get; protected set; } = false;
        
    /// <summary>
    /// This property is not virtual, unlike most of its neighbours, so derived profiles cannot
    /// replace its getter. Both reflective copies still fill it because it has a setter.
    /// </summary>
    public bool GenerateBrimInHoles { get; protected set; } = false;
        
    public virtual double BrimEWCoeff { get; protected set; }
        
    public virtual double BrimEWMM { get; protected set; }
        
    public virtual double BrimExtrusionMultP { get; protected set; }
        
    public virtual int BrimLoops { get; protected set; } = 0;
    
    public double BrimDistanceToPart { get; protected set; }

    /* FCellular */
    public virtual double InfillFCellularEW { get; protected set; }
        
    public virtual double InfillFCellularEWMM { get; protected set; }
        
    public virtual double InfillFCellularExtrusionFPercent { get; protected set; }
        
    public virtual double InfillFCellularSpeedCoeff { get; protected set; }
     
    public virtual double InfillFCellularMinSegmentLength { get; protected set; }
    /// <summary>
    /// This property is computed and has no setter, so both reflective copies skip it and it always
    /// follows the current InfillFCellularMinSegmentLength. The product with Units.UnitsDef.fmm is
    /// cast to int, which truncates toward zero: a product of 1499.9 gives 1499, and -0.4 gives 0.
    /// </summary>
    public virtual int InfillFCellularMinSegmentLengthUM => (int)(InfillFCellularMinSegmentLength * Units.UnitsDef.fmm);

    public virtual double InfillFCellularExtendIntoPerimeters { get; protected set; }
    /// <summary>
    /// Uses the same scaling and truncation toward zero as InfillFCellularMinSegmentLengthUM,
    /// applied to the extension value.
    /// </summary>
    public virtual int InfillFCellularExtendIntoPerimetersUM => (int)(InfillFCellularExtendIntoPerimeters * Units.UnitsDef.fmm);

    /* PCellular */
    public virtual double InfillPCellularExtrusionMultP { get; protected set; }
        
    public virtual double InfillPCellularEWCoeff { get; protected set; }
        
    public virtual double InfillPCellularEWMM { get; protected set; }
        
    /// <summary>
    /// This property starts the plastic cellular infill group. SetLayupRule and SetInternalMask
    /// overwrite this group only when the rule's own GenerateFiberInfill total is false.
    /// </summary>
    public virtual InfillType InfillPCellularFillType { get; protected set; }
        
    public virtual int InfillPCellularFillDensity { get; protected set; } = 0;

    /// <summary>
    /// JsonProperty lets Json.NET assign this property through its protected setter during
    /// deserialization.
    /// </summary>
    [JsonProperty]
    public virtual int InfillPCellularMultiLineCount { get; protected set; } = 1;

    /// <summary>
    /// This property is also marked with JsonProperty. It is one of the cellular values that a
    /// layup rule or mask replaces when the rule supplies it and fiber infill is not requested.
    /// </summary>
    [JsonProperty]
    public virtual double InfillPCellularAnchorLengthMM { get; protected set; } = 3d;
        
    /// <summary>
    /// Initialized to 700. It is replaced together with the other cellular values when a mask or
    /// layup rule supplies it.
    /// </summary>
    [JsonProperty]
    public virtual double InfillPCellularAnchorMaximumLengthMM { get; protected set; } = 700;    
        
    public virtual double InfillPCellularFillAngle { get; protected set; }
        
    public virtual double InfillPCellularFillAngleStep { get; protected set; } = 0d;    

    public virtual double InfillPLateralGridAngle1Degree { get; protected set; }
        
    public virtual double InfillPLateralGridAngle2Degree { get; protected set; }
        
    public virtual double InfillPLateralTrianglesSideAngleDegree { get; protected set; }
        
    public virtual double InfillPLateralHoneycombOverhangAngleDegree { get; protected set; }
        
    public virtual double InfillPOctahedralCellsSideAngleDegree { get; protected set; }
        
    public virtual double InfillPOctahedralCellsMinLayerOverlapPercent { get; protected set; }
        
    public virtual double InfillPCuboidalCellsHeightRatio { get; protected set; }

    /* Lightning */
    public virtual double LightningInfillOverhangAngle { get; protected set; } = 45d;
        
    public virtual double LightningInfillPruneAngle { get; protected set; } = 45d;
        
    public virtual double LightningInfillStraighteningAngle { get; protected set; } = 45d;

    /* PPInset */
    public virtual int InfillPCellularSpeed { get; protected set; } = 0;
    
    public virtual int Inset0PrintOrder { get; protected set; } = 0;
    
    public virtual int InsetXFCalcOrder { get; protected set; }
    
    /// <summary>
    /// SetLayupRule and SetInternalMask clear this to false before applying any rule value. A
    /// profile built with a layup rule, a full mask or an internal mask therefore never inherits
    /// true here from the profile it was cloned from.
    /// </summary>
    public virtual bool MustGenerateFiberPerimeters { get; protected set; } = false;	    
    
    public virtual double Inset0ExtrusionMultP { get; protected set; }
    
    public virtual double Inset0EWCoeff { get; protected set; }
    
    public virtual double Inset0EWMM { get; protected set; }
    
    /// <summary>
    /// This property has a public setter, so code outside the hierarchy can change it after
    /// construction. SetLayupRule and SetFullMask replace it when the rule supplies a value;
    /// SetInternalMask leaves it alone.
    /// </summary>
    public virtual int Inset0Count { get; set; }
    
    public virtual int Inset0Speed { get; protected set; } = 0;
    
    public virtual double OuterContourExpansion { get; protected set; } = 0;
    
    public virtual double HolesExpansion { get; protected set; } = 0;

    /* PPInset - FL */	
    public virtual double FLExtrusionMultP { get; protected set; }
    
    public virtual double FLEWCoeffToNormal { get; protected set; }
    
    public virtual double PlasticFLEWMM { get; protected set; }
    
    public virtual double FLThickness { get; protected set; }
    /// <summary>
    /// Scaled by Units.UnitsDef.fmm and truncated toward zero by the int cast, the same as the
    /// other UM values that have no Floor.
    /// </summary>
    public virtual int FLThicknessUM => (int)(FLThickness * Units.UnitsDef.fmm);
    
    public virtual int FLSpeed { get; protected set; } = 0;

    /* PPInsetFiber - FLFiber */
    public virtual double FiberFLExtrusionMultP { get; protected set; }
    
    public virtual double FiberFLEWCoeffToNormal { get; protected set; }
    
    public virtual double FiberFLEWMM { get; protected set; }
    
    public virtual double FiberFLThickness { get; protected set; } = 0d;
    /// <summary>
    /// This value is stored separately from FiberFLThickness, and only this MM value feeds
    /// FiberFLThicknessUM.
    /// </summary>
    public virtual double FiberFLThicknessMM { get; protected set; } = 0d;
    /// <summary>
    /// Math.Floor runs before the int cast, so negative products round down rather than toward
    /// zero. A product of -0.4 gives -1 here, where the truncating UM properties give 0. Positive
    /// products behave the same in both: 1499.9 gives 1499.
    /// </summary>
    public virtual int FiberFLThicknessUM => (int) Math.Floor(FiberFLThicknessMM * Units.UnitsDef.fmm);
    
    public virtual double FiberFLSpeedCoeff { get; protected set; } = 0d;

    /* Support Interface */
    public virtual bool GenerateSupportTopInterface { get; protected set; } = false;
    
    public virtual bool GenerateSupportBottomInterface { get; protected set; } = false;
    public virtual int SupportTopInterfaceLayerCount { get; protected set; }
    public virtual int SupportBottomInterfaceLayerCount { get; protected set; }
    public virtual double SupportInterfaceExtrusionMultrP { get; protected set; }
    public virtual int SupportInterfaceShellLoopsCount { get; protected set; }
    public virtual double SupportInterfaceEWCoeff { get; protected set; }
    public virtual double SupportInterfaceEWMM { get; protected set; }
    public virtual int SupportInterfaceFillDensity { get; protected set; }
    public virtual int SupportInterfaceSpeed { get; protected set; } = 0;	
    public virtual TreeInterfaceSupportInfillType SupportInterfaceFillType { get; protected set; }
    
    public virtual double MacroLayerHeight { get; protected set; }
    /// <summary>
    /// Computed from MacroLayerHeight with the same scale and truncation, so it tracks any later
    /// change to that property.
    /// </summary>
    public virtual int MacroLayerHeightUM => (int)(MacroLayerHeight * Units.UnitsDef.fmm);
    
    /// <summary>
    /// These integer ratios are copied from the source as they stand, and nothing in this class
    /// derives other values from them.
    /// </summary>
    public virtual int Inset0RatioToMacro { get; protected set; }
    public virtual int InsetXPRatioToMacro { get; protected set; }
    public virtual int InfillRatioToMacro { get; protected set; }
    public virtual int SupportThickRatioToMacro { get; protected set; }
    
    public virtual bool DoZHop { get; protected set; } = false;
    
    public virtual bool DoAvoidCrossingPerimeters { get; protected set; } = false;
    
    public virtual double AvoidCrossingInnerOffsetCoeff { get; protected set; }
    
    public virtual double AvoidCrossingOuterOffsetCoeff { get; protected set; }
    
    public virtual bool DoRetractOnlyWhenCrossingPerimeters { get; protected set; }
    
    public virtual bool DoRetractOnLayerChange { get; protected set; } = false;
    
    public virtual bool DoCoastAtEnd { get; protected set; } = false;
    
    public virtual bool DoWipeNozzle { get; protected set; }
    
    /// <summary>
    /// This property is not virtual and defaults to 100. Like UseCurrentPrintSpeedForWipe below, it
    /// is still overwritten by both reflective copies.
    /// </summary>
    public double WipeSpeedPercent { get; protected set; } = 100;	
        
    public bool UseCurrentPrintSpeedForWipe { get; protected set; } = true;	
    
    public virtual double InfillExtensionIntoPerimeters { get; protected set; }
    /// <summary>
    /// The name differs from its source property InfillExtensionIntoPerimeters. The value is scaled
    /// by Units.UnitsDef.fmm and truncated toward zero like the other UM values.
    /// </summary>
    public virtual int InfillExtendIntoPerimeterUM => (int)(InfillExtensionIntoPerimeters * Units.UnitsDef.fmm);
    
    public virtual int MinLayerTimeForSlowing { get; protected set; }
    
    public virtual bool EnableSlowDownAtShortPrintTimeLayer { get; protected set; } = false;
    
    public virtual double MinPrintSpeedForSlowDownAtShortPrintTimeLayer { get; protected set; }
    
    public virtual double TrimGapRatio { get; protected set; }
    
    public virtual string StartGCode { get; protected set; }
    
    public virtual string EndGCode { get; protected set; }
    
    public virtual bool GenerateOverhangInsets { get; protected set; }
    
    public virtual double OverhangInsetPFlowMultiplier { get; protected set; }
    
    public virtual int OverhangInsetPSpeed { get; protected set; }
    
    public virtual int OverhangInfillTemperatureShift { get; protected set; } = 0;
    
    public virtual bool GenerateOverhangInfill { get; protected set; } = false;
    
    public virtual double OverhangInfillPExtrusionMult { get; protected set; }
    
    public virtual int OverhangInfillPSpeed { get; protected set; }
    
    public virtual int OverhangInfillPFanSpeed { get; protected set; }
    
    public virtual bool OverhangInfillPOverrideFanSpeed { get; protected set; } = false;
    
    public virtual bool UseClassicWallGenerator { get; protected set; } = false;
    
    public virtual double Resolution { get; protected set; }
    
    public virtual string MinWidthTopSurface { get; protected set; }
    
    public virtual double InsetXPExtrusionMultP { get; protected set; }
    
    public virtual double InsetXPEWCoeff { get; protected set; }
    
    public virtual double InsetXPEWMM { get; protected set; }
    
    public virtual int InsetXPCount { get; protected set; } = 0;
    
    public virtual int InsetXPSpeed { get; protected set; } = 0;
    
    /// <summary>
    /// This is the master gate for fiber output. UpdateProfileSettings clears GenerateFiberInfill
    /// and GenerateFiberPerimeters when this is false. SetLayupRule and SetInternalMask copy those
    /// two flags from a rule only while it is true.
    /// </summary>
    public virtual bool AllowGenerateFiber { get; protected set; } = false;
    
    /// <summary>
    /// Public setters on EnableArcFitting and IsSpiralVase let callers toggle them after
    /// construction without going through a mask or layup rule.
    /// </summary>
    public virtual bool EnableArcFitting { get; set; } = false;
    
    public virtual bool IsSpiralVase { get; set; } = false;
    
    /* Fiber */
    public virtual bool FiberDoZHopAfterCut { get; protected set; } = false;
    
    public virtual FiberPrintOrder FiberPrintOrder { get; protected set; }
    
    /// <summary>
    /// Fiber speeds come in start, normal and finish phases, each with max, min and min-limit
    /// values. This class stores them as read and relates none of them to each other.
    /// </summary>
    public virtual int FiberStartMaxSpeed { get; protected set; }
    
    public virtual int FiberStartMinSpeed { get; protected set; }

    public virtual int FiberStartMinLimitSpeed { get; protected set; }
    
    public virtual int FiberNormalMaxSpeed { get; protected set; }
    
    public virtual int FiberNormalMinSpeed { get; protected set; }

    public virtual int FiberNormalMinLimitSpeed { get; protected set; }
    
    public virtual int FiberFinishMaxSpeed { get; protected set; }
    
    public virtual int FiberFinishMinSpeed { get; protected set; }

    public virtual int FiberFinishMinLimitSpeed { get; protected set; }
    
    public virtual bool OverrideCorrectionSegmentSpeed { get; protected set; } = false;
    
    public virtual double CorrectionMoveSpeed { get; protected set; }
    
    public virtual double CorrectionMoveFiberFeedrate { get; protected set; }
    
    public virtual double FiberMinRadius { get; protected set; }
    
    public virtual double FiberMaxArcSegmentLength { get; protected set; } = 0d;
    
    public virtual double FiberStartLength { get; protected set; } = 0d;
    
    public virtual double FiberSlowLength { get; protected set; } = 0d;

    public virtual double FiberTensionLength { get; protected set; } = 0d;

    public virtual double FiberTensionFFeedrate { get; protected set; } = 0d;
    
    public virtual double FiberTensionReleaseFraction { get; protected set; } = 0d;
    
    public virtual double FiberAfterCutExtrusionMultP { get; protected set; } = 0d;
    
    public virtual double PlasticExtrusionCompensationRatio { get; protected set; }
    
    public virtual double FiberExtrusionCompensationRatio { get; protected set; }
    
    public virtual double NozzleContactRadius { get; protected set; }
    
    public virtual double NozzleContactRadiusExtended { get; protected set; }
    
    /* Infill */
    public virtual bool GenerateFiberInfill { get; protected set; } = false;
    
    /// <summary>
    /// This property selects the fiber infill pattern. SetLayupRule and SetInternalMask choose
    /// which pattern group to overwrite from the rule's InfillFType total, not from this property.
    /// </summary>
    public virtual FiberInfillType InfillFType { get; protected set; }
    
    public virtual int InfillFRhombicFillDensity { get; protected set; }
    
    public virtual int InfillFRhombicFirstRibAngle { get; protected set; } = 0;
    
    public virtual int InfillFRhombicSecondRibAngle { get; protected set; }
    
    public virtual int InfillFAnisogridFillDensity { get; protected set; }
    
    public virtual int InfillFAnisogridFillAngle { get; protected set; }
    
    public virtual int InfillFAnisogridRibsAngle { get; protected set; } = 0;
    
    public virtual int InfillFIsogridFillDensity { get; protected set; }
    
    public virtual int InfillFIsogridFillAngle { get; protected set; }

    /// <summary>
    /// GetTrueAngles parses this comma-separated text through CheckAngles. A rule replaces it only
    /// when the rule's fiber infill type is SOLID.
    /// </summary>
    public virtual string InfillFSolidAngleList { get; protected set; }
    
    public virtual AnisogridRibPlacement InfillFAnisogridRibPlacement { get; protected set; }
    
    public virtual int InfillFTetragridFillDensity { get; protected set; }
    
    public virtual int InfillFTetragridFillAngle { get; protected set; }
    
    public virtual int InfillFTetragridRibsAngle { get; protected set; } = 0;
    
    public virtual int InfillFTetragridSideAngle { get; protected set; }
    
    /* PerimeterFiber */
    public virtual bool GenerateFiberPerimeters { get; protected set; } = false;
    
    /// <summary>
    /// A layup rule or mask overwrites these four fiber perimeter counts only when the rule's own
    /// GenerateFiberPerimeters total is true. InsetXPCount is taken only when that total is false.
    /// </summary>
    public virtual int InsetFOuterCount { get; protected set; } = 0;
    
    public virtual int InsetFInnerCount { get; protected set; }
    
    public virtual int InsetXPOuterWithFiberCount { get; protected set; }
    
    public virtual int InsetXPInnerWithFiberCount { get; protected set; }
    
    public virtual double InsetXFEW { get; protected set; }
    
    public virtual double InsetXFEWMM { get; protected set; }
    
    public virtual double InsetXFExtrusionFPercent { get; protected set; }
    
    public virtual double InsetXFSpeedCoeff { get; protected set; }
    
    public virtual double MinimumPerimeterLength { get; protected set; }

    /* SkirtFiber */
    public virtual bool GenerateSkirt { get; protected set; } = false;
    
    public virtual double SkirtExtrusionMultP { get; protected set; }
    
    public virtual double SkirtDistance { get; protected set; }
    /// <summary>
    /// Computed from SkirtDistance by scaling with Units.UnitsDef.fmm and truncating toward zero;
    /// both copies skip it because it has no setter.
    /// </summary>
    public virtual int SkirtDistanceUM => (int)(SkirtDistance * Units.UnitsDef.fmm);
    
    public virtual int SkirtLoops { get; protected set; }
    
    public virtual double InfillFSolidEW { get; protected set; }
    
    public virtual double InfillFSolidExtrusionFPercent { get; protected set; }
    
    public virtual double InfillFSolidSpeedCoeff { get; protected set; }
    
    public virtual double InfillFSolidMinSegmentLength { get; protected set; }
    /// <summary>
    /// Same scaling and truncation as the cellular fiber segment length, applied to the solid fiber
    /// value.
    /// </summary>
    public virtual int InfillFSolidMinSegmentLengthUM => (int)(InfillFSolidMinSegmentLength * Units.UnitsDef.fmm);
    
    public virtual double InfillFSolidExtendIntoPerimeters { get; protected set; }
    /// <summary>
    /// Same scaling and truncation, applied to the solid fiber extension value.
    /// </summary>
    public virtual int InfillFSolidExtendIntoPerimetersUM => (int)(InfillFSolidExtendIntoPerimeters * Units.UnitsDef.fmm);

    /* PSolidInfill */
    
    public virtual double InfillPSolidExtrusionMultP { get; protected set; }
    
    public virtual double InfillPSolidEWCoeff { get; protected set; }
    
    public virtual double InfillPSolidEWMM { get; protected set; }
    
    /// <summary>
    /// This property has a public setter. Among the rule methods, only SetFullMask changes this and
    /// InfillSBottomLayerCount; internal masks and layup rules leave both alone.
    /// </summary>
    public virtual int InfillSTopLayerCount { get; set; }
    
    public virtual int InfillSBottomLayerCount { get; protected set; }
    
    public virtual double InfillPSolidFillAngle { get; protected set; }
    
    public virtual double InfillPSolidFillAngleStep { get; protected set; }
    
    public virtual bool InfillPSolidDoThinLayersOnTop { get; protected set; } = false;
    
    public virtual int InfillPSolidSpeed { get; protected set; }
    
    public virtual bool PrintInfillFirst { get; protected set; } = false;
    
    public virtual bool DetectNarrowInternalSolidInfill { get; protected set; } = false;
    
    public virtual bool DetectFloatingVerticalShell { get; protected set; } = false;
    
    public virtual double VerticalShellSpeed { get; protected set; }
    
    public virtual bool VerticalShellSpeedIsPercent { get; protected set; } = false;
    
    /* PMicroInfill */
    public virtual MicroInfillType InfillPMicroFillPattern { get; protected set; }
    
    public virtual double InfillPMicroExtrusionMultP { get; protected set; }
    
    public virtual double InfillPMicroEWMM { get; protected set; }
    
    public virtual int InfillPMicroSpeed { get; protected set; }
    
    public virtual double InfillPMicroFillAngle { get; protected set; }
    
    public virtual double InfillPMicroFillAngleStep { get; protected set; } = 0d;
    
    public virtual double InfillPMicroInfillExtendIntoPerimeterRatio { get; protected set; }
    
    public virtual bool TopUseMicroInfill { get; protected set; } = false;

    /* Support */
    public virtual bool GenerateSupport { get; set; } = false;
    
    public virtual double SupportExtrusionMultP { get; protected set; }
    
    public virtual double SupportEWCoeff { get; protected set; }
    
    public virtual double SupportEWMM { get; protected set; }
    
    public virtual SupportInfillType SupportFillType { get; protected set; }
    
    /// <summary>
    /// SupportAngleDegree, SupportOnBuildPlateOnly and IndependentSupportLayerHeight fall back to
    /// this value when the quality override supplies no SupportType.
    /// </summary>
    public virtual SupportType CurrentSupportType { get; protected set; }
    
    public virtual NormalSupportStyle CurrentNormalSupportStyle { get; protected set; }
    
    public virtual TreeSupportStyle CurrentTreeSupportStyle { get; protected set; }
    
    public virtual bool TreeSupportAutoBrim { get; protected set; } = false;
    
    public virtual bool ClassicSupportAutoBrim { get; protected set; } = false;
    
    public virtual double TreeSupportBrimWidth { get; protected set; }
    
    public virtual double ClassicSupportBrimWidth { get; protected set; } = 3d;
    
    public virtual double SupportTopZDistance { get; protected set; }
    
    public virtual double SupportBottomZDistance { get; protected set; }
    
    public virtual bool TreeSupportUseIndependentLayerHeight { get; protected set; } = false;
    
    public virtual double TreeSupportMinLayerHeight { get; protected set; }
    
    public virtual double TreeSupportMaxLayerHeight { get; protected set; }
    
    public virtual double InterfaceSupportFillAngle { get; protected set; }
    
    public virtual double InterfaceSupportFillAngleStep { get; protected set; }
    
    public virtual TreeSupportBodyInfillType TreeSupportBodyInfillType { get; protected set; }
    
    public virtual TreeSupportHybridNormalInfillType TreeSupportHybridNormalFillType { get; protected set; }
    
    public virtual int TreeSupportBodyFillDensity { get; protected set; }
    
    public virtual double TreeSupportBodyFillAngle { get; protected set; }
    
    public virtual double TreeSupportBodyFillAngleStep { get; protected set; }
    
    public virtual int TreeSupportWallCount { get; protected set; }
    
    public virtual TreeSupportGenerationMode TreeSupportMode { get; protected set; }
    
    /// <summary>
    /// Defaults to HYBRID, but like the other initialized values it is overwritten whenever the
    /// reflective copy finds it on the source.
    /// </summary>
    public virtual ClassicSupportGenerationMode ClassicSupportMode { get; protected set; } = ClassicSupportGenerationMode.HYBRID;
    
    public virtual bool TreeSupportCriticalRegionsOnly { get; protected set; } = false;
    
    public virtual bool TreeSupportRemoveSmallOverhangs { get; protected set; }
    
    public virtual double OrganicTreeSupportBranchAngle { get; protected set; }
    
    public virtual double OrganicTreeSupportPreferredBranchAngle { get; protected set; }
    
    public virtual double OrganicTreeSupportBranchDistance { get; protected set; }
    
    public virtual double OrganicTreeSupportBranchDiameter { get; protected set; }
    
    public virtual double OrganicTreeSupportTipDiameter { get; protected set; }
    
    public virtual int OrganicTreeSupportTopDensity { get; protected set; } = 0;
    
    public virtual TreeSupportBodyInfillType OrganicTreeSupportBodyInfillType { get; protected set; }
    
    public virtual int OrganicTreeSupportBodyFillDensity { get; protected set; } = 10;
    
    public virtual double OrganicTreeSupportBodyFillAngle { get; protected set; } = 45d;
    
    public virtual double OrganicTreeSupportBodyFillAngleStep { get; protected set; } = 60d;
    
    public virtual TreeSupportGenerationMode OrganicTreeSupportMode { get; protected set; } = TreeSupportGenerationMode.HYBRID;	
    
    public virtual double OrganicTreeSupportExpansion { get; protected set; }
    
    public virtual bool OrganicTreeSupportAutoBrim { get; protected set; } = true;
    
    public virtual double OrganicTreeSupportBrimWidth { get; protected set; } = 5d;
    
    public virtual double OrganicTreeSupportInterfaceFillAngle { get; protected set; } = 45d;
    
    public virtual double OrganicTreeSupportInterfaceFillAngleStep { get; protected set; } = 60d;
    
    public virtual double OrganicTreeSupportBranchDiameterAngle { get; protected set; } = 5d;   
    
    /* OTS WallCount */
    public virtual int OrganicTreeSupportWallCount { get; protected set; } = 0;	
    
    public virtual double OrganicTreeSupportXYDistance { get; protected set; } = 0.7d;
    
    public virtual double OrganicTreeSupportTopZDistance { get; protected set; } = 0.2d;
    
    public virtual double OrganicTreeSupportBottomZDistance { get; protected set; } = 0.2d;
    
    public virtual TreeInterfaceSupportInfillType OrganicTreeInterfaceSupportInfillType { get; protected set; }
    
    public virtual double OrganicTreeSupportTopInterfaceSpacing { get; protected set; } = 0.1d;
    
    public virtual double OrganicTreeSupportBottomInterfaceSpacing { get; protected set; } = 0.1d;
    
    public virtual int OrganicTreeSupportTopInterfaceLayerCount { get; protected set; } = 1;
    
    public virtual int OrganicTreeSupportBottomInterfaceLayerCount { get; protected set; } = 1;	
    
    /* TreeSupport Paras */
    public virtual int TreeSupportThresholdAngle { get; protected set; }
    
    public virtual double TreeSupportBranchDistance { get; protected set; }
        
    public virtual double TreeSupportBranchDiameter { get; protected set; }
    
    public virtual double TreeSupportBranchAngle { get; protected set; }
        
    public virtual double TreeSupportBranchDiameterAngle { get; protected set; }
        
    public virtual double SupportFillDensity { get; protected set; }
        
    public virtual double SupportFillAngle { get; protected set; } = 0d;
        
    public virtual int SupportShellLoopsCount { get; protected set; } = 0;
        
    public virtual int SupportSpeed { get; protected set; }
        
    public virtual bool SupportDoAirgaps { get; protected set; } = false;
        
    public virtual int SupportAirGapTop { get; protected set; }
        
    public virtual double SupportAirGapBottom { get; protected set; }
        
    public virtual double SupportXYDistance { get; protected set; }
        
    public virtual double TreeSupportXYDistance { get; protected set; }
        
    public virtual double SupportExpansion { get; protected set; } = 0d;
        
    public virtual double SelfSupportDistanceCoeff { get; protected set; }
        
    public virtual bool GenerateInternalSupport { get; protected set; } = false;

    public virtual ClassicSupportBodyInfillType ClassicSupportBodyInfillType { get; protected set; }
        
    public virtual double SupportBasePatternSpacing { get; protected set; }
    
    public virtual double ClassicSupportBasePatternSpacing { get; protected set; }
    
    public virtual double ClassicSupportBaseFillAngle { get; protected set; }
        
    /// <summary>
    /// The effective support type is the quality override's SupportType when HasValueTotal finds
    /// one, otherwise CurrentSupportType. For NORMAL this returns TreeSupportThresholdAngle; for
    /// every other type it returns SupportThresholdAngleDegree widened to double. Example: with an
    /// override of TREE, TreeSupportThresholdAngle 40 and SupportThresholdAngleDegree 30, the
    /// result is 30.
    /// </summary>
    public virtual double SupportAngleDegree => (QualityOverrideProfile.HasValueTotal(Instance.QualityOverrideProfile, x => x.SupportType, out SupportType st, false) ? st : CurrentSupportType) == SupportType.NORMAL ? 
        TreeSupportThresholdAngle :
        (double)SupportThresholdAngleDegree;
    public virtual double SupportTopInterfaceSpacing { get; protected set; }
    public virtual double SupportBottomInterfaceSpacing { get; protected set; }
    public virtual double TreeSupportTopInterfaceSpacing { get; protected set; }
    public virtual double TreeSupportBottomInterfaceSpacing { get; protected set; }
    public virtual TreeInterfaceSupportInfillType TreeInterfaceSupportInfillType { get; protected set; }
    public virtual double TreeSupportInterfaceFillAngle { get; protected set; }
    public virtual double TreeSupportInterfaceFillAngleStep { get; protected set; }
    public virtual double ClassicSupportTopInterfaceSpacing { get; protected set; }
    public virtual double ClassicSupportBottomInterfaceSpacing { get; protected set; }
    public virtual ClassicInterfaceSupportInfillType ClassicInterfaceSupportInfillType { get; protected set; }
    public virtual double ClassicSupportInterfaceFillAngle { get; protected set; }
    public virtual double ClassicSupportInterfaceFillAngleStep { get; protected set; }
    public virtual double ClassicSupportTopZDistance { get; protected set; }
    public virtual double ClassicSupportBottomZDistance { get; protected set; }
    public virtual double ClassicSupportXYDistance { get; protected set; }
    public virtual double SupportObjectFirstLayerGap { get; protected set; } = 0.2d;
    public virtual double ClassicSupportExpansion { get; protected set; } = 0d;
    public virtual double TreeSupportTopZDistance { get; protected set; }
    public virtual double TreeSupportBottomZDistance { get; protected set; }
    public virtual double TreeSupportExpansion { get; protected set; } = 0d;

    /// <summary>
    /// Each operand prefers the quality override when HasValueTotal finds one. The XY distance
    /// falls back to ClassicSupportXYDistance, and the layer count falls back to
    /// Instance.SupportInfillLayerCount. The count is then multiplied by SupportTopZDistance, which
    /// always comes from this object. Example: 0.7 - 2 * 0.2 = 0.3. With a count of 5 the result is
    /// -0.3, returned as it stands.
    /// </summary>
    public virtual double SupportObjectXYDistanceMM =>
        (QualityOverrideProfile.HasValueTotal(Instance.QualityOverrideProfile, x => x.SupportObjectXYDistance, out double a, false) ? a : ClassicSupportXYDistance) -
        (QualityOverrideProfile.HasValueTotal(Instance.QualityOverrideProfile, x => x.SupportInfillLayerCount, out int b, false)
            ? b
            : Instance.SupportInfillLayerCount) * SupportTopZDistance;
    /// <summary>
    /// True only when the effective support type, taken from the override first and then
    /// CurrentSupportType, is SHELL. HybridSupportOnBuildPlateOnly is a separate stored value that
    /// this property does not consult.
    /// </summary>
    public virtual bool SupportOnBuildPlateOnly => (QualityOverrideProfile.HasValueTotal(Instance.QualityOverrideProfile, x => x.SupportType, out SupportType a, false) ? a : CurrentSupportType) == SupportType.SHELL;
    public virtual int SupportThresholdAngleDegree { get; protected set; }
    /// <summary>
    /// IndependentSupportLayerHeight returns this flag for SHELL and HYBRID support types, taken
    /// from the override first and then CurrentSupportType. NORMAL, TREE and any other type use
    /// TreeSupportUseIndependentLayerHeight instead.
    /// </summary>
    public virtual bool ClassicSupportUseIndependentLayerHeight { get; protected set; } = false;				
    public virtual double ClassicSupportMinLayerHeight { get; protected set; }
    public virtual double ClassicSupportMaxLayerHeight { get; protected set; }

    /// <summary>
    /// 独立支撑层高
    /// </summary>
    public virtual bool IndependentSupportLayerHeight =>
        QualityOverrideProfile.HasValueTotal(Instance.QualityOverrideProfile, x => x.SupportType, out SupportType st, false)
            ? st switch
            {
                SupportType.NORMAL => TreeSupportUseIndependentLayerHeight,
                SupportType.TREE => TreeSupportUseIndependentLayerHeight,
                SupportType.SHELL => ClassicSupportUseIndependentLayerHeight,
                SupportType.HYBRID => ClassicSupportUseIndependentLayerHeight,
                _ => TreeSupportUseIndependentLayerHeight
            }
            : CurrentSupportType switch
            {
                SupportType.NORMAL => TreeSupportUseIndependentLayerHeight,
                SupportType.TREE => TreeSupportUseIndependentLayerHeight,
                SupportType.SHELL => ClassicSupportUseIndependentLayerHeight,
                SupportType.HYBRID => ClassicSupportUseIndependentLayerHeight,
                _ => TreeSupportUseIndependentLayerHeight
            };
    public virtual bool ClassicSupportRemoveSmallOverhang { get; protected set; }
    public virtual int ClassicSupportWallCount { get; protected set; } = 0;

    /* Hybrid Support */
    /* Common Settings */
    public virtual TreeSupportGenerationMode HybridSupportMode { get; protected set; } = TreeSupportGenerationMode.HYBRID;
    /// <summary>
    /// The hybrid support values carry non-zero initializers, but the reflective copies overwrite
    /// them like any other settable property.
    /// </summary>
    public virtual bool HybridSupportOnBuildPlateOnly { get; protected set; } = false;
    public virtual int HybridSupportThresholdAngleDegree { get; protected set; } = 30;
    public virtual bool HybridSupportCriticalRegionsOnly { get; protected set; } = false;
    public virtual bool HybridSupportRemoveSmallOverhangs { get; protected set; } = true;
    public virtual double HybridSupportExpansion { get; protected set; } = 0d;
    public virtual double HybridSupportXYDistance { get; protected set; } = 0.7d;
    public virtual double HybridSupportTopZDistance { get; protected set; } = 0.2d;
    public virtual double HybridSupportBottomZDistance { get; protected set; } = 0.2d;				
    public virtual bool HybridSupportUseIndependentLayerHeight { get; protected set; } = true;
    public virtual double HybridSupportMinLayerHeight { get; protected set; } = 0.15d;
    public virtual double HybridSupportMaxLayerHeight { get; protected set; } = 0.3d;
    public virtual bool HybridSupportGenerateTopInterface { get; protected set; } = true;
    public virtual int HybridSupportTopInterfaceLayerCount { get; protected set; } = 1;
    public virtual bool HybridSupportGenerateBottomInterface { get; protected set; } = true;
    public virtual int HybridSupportBottomInterfaceLayerCount { get; protected set; } = 1;

    /* Hybrid TreeSupport */
    /* Hybrid TreeSupport General Settings */
    public virtual double HybridTreeSupportBranchDistance { get; protected set; } = 5d;
    public virtual double HybridTreeSupportBranchDiameter { get; protected set; } = 3d;
    public virtual double HybridTreeSupportBranchAngle { get; protected set; } = 45d;
    public virtual double HybridTreeSupportBranchDiameterAngle { get; protected set; } = 5d;

    /* Hybrid TreeSupport Bottom Interface */
    public virtual TreeSupportBodyInfillType HybridTreeSupportBodyInfillType { get; protected set; }
    public virtual int HybridTreeSupportBodyFillDensity { get; protected set; } = 10;
    public virtual double HybridTreeSupportBodyFillAngle { get; protected set; } = 45d;
    public virtual double HybridTreeSupportBodyFillAngleStep { get; protected set; } = 60d;
    public virtual int HybridTreeSupportWallCount { get; protected set; }

    /* Hybrid ClassicSupport */
    public virtual ClassicSupportBodyInfillType HybridClassicSupportBodyInfillType { get; protected set; }
    public virtual double HybridClassicSupportBasePatternSpacing { get; protected set; } = 2.5d;
    public virtual double HybridClassicSupportBaseFillAngle { get; protected set; }
    public virtual int HybridClassicSupportWallCount { get; protected set; }

    /* Hybrid Support Interface */
    public virtual TreeInterfaceSupportInfillType HybridTreeInterfaceSupportInfillType { get; protected set; }
    public virtual double HybridTreeSupportInterfaceFillAngle { get; protected set; } = 45d;
    public virtual double HybridTreeSupportInterfaceFillAngleStep { get; protected set; } = 60d;
    public virtual double HybridTreeSupportTopInterfaceSpacing { get; protected set; } = 0.1d;
    public virtual double HybridTreeSupportBottomInterfaceSpacing { get; protected set; } = 0.1d;
    public virtual ClassicInterfaceSupportInfillType HybridClassicInterfaceSupportInfillType { get; protected set; }
    public virtual double HybridClassicSupportTopInterfaceSpacing { get; protected set; } = 0.1d;
    public virtual double HybridClassicSupportBottomInterfaceSpacing { get; protected set; } = 0.1d;
    public virtual bool HybridTreeSupportAutoBrim { get; protected set; } = true;
    public virtual bool HybridClassicSupportAutoBrim { get; protected set; } = false;				
    public virtual double HybridTreeSupportBrimWidth { get; protected set; } = 5d;
    public virtual double HybridClassicSupportBrimWidth { get; protected set; } = 3d;
    
    /* WipeTower */				
    public virtual bool GenerateWipeTower { get; protected set; } = false;
    
    public virtual int WipeTowerPrintSpeed { get; protected set; }
    
    public virtual double WipeTowerPosX { get; protected set; } = 0d;
    
    public virtual double WipeTowerPosY { get; protected set; } = 0d;
    
    public virtual double WipeTowerWidth { get; protected set; }
    
    public virtual double WipeTowerLength { get; protected set; }
    
    public virtual int WipeTowerLoopsCount { get; protected set; } = 0;
    
    public virtual int WipeTowerBrimLoopsCount { get; protected set; } = 0;			

    /* PrimingLine */

    public virtual double PrimingLineLength { get; protected set; }
    public virtual double PrimingLineCenterPosX { get; protected set; } = 0d;
    public virtual double PrimingLineCenterPosY { get; protected set; } = 0d;
    public virtual double PrimingLineWidth { get; protected set; }
    public virtual double PrimingLineHeight { get; protected set; }
    
    /// <summary>
    /// Inset0Generate, InsetXPGenerate and InfillGenerate default to true and have public setters,
    /// so callers may switch these features off after construction.
    /// </summary>
    public virtual bool Inset0Generate { get; set; } = true;
    
    public virtual bool InsetXPGenerate { get; set; } = true;

    public virtual bool InfillGenerate { get; set; } = true;		

    /// <summary>
    /// Leaves every property at its initializer or type default. No copy, rule or
    /// UpdateProfileSettings runs, so the fiber flags are not reconciled with AllowGenerateFiber.
    /// </summary>
    protected ProfileTotal()
    {
    }

    /// <summary>
    /// Checks for duplicate DataName attributes first, so a clash fails before any copying. It then
    /// copies from the settings and reconciles the fiber flags. SetProfile throws
    /// ArgumentNullException for a null profile and ProfileDataIncompleteException when anything is
    /// missing, null or incompatible.
    /// </summary>
    protected ProfileTotal(ProfileSettings profile)
    {
        AssertNoDuplicateDataNames();
        SetProfile(profile);
        // This call must stay last: it overrides the fiber flags just copied whenever
        // AllowGenerateFiber is false.
        UpdateProfileSettings();
    }

    /// <summary>
    /// Clones every settable value from the given profile, then applies the mask by its total
    /// MaskType. FULL_MASK uses SetFullMask and INTERNAL_MASK uses SetInternalMask. Any other mask
    /// type leaves the clone unchanged before the fiber flags are reconciled.
    /// </summary>
    protected ProfileTotal(ProfileTotal profile, MaskRule mask)
    {
        SetProfileTotal(profile);
        if (mask.MaskType.Total == MaskType.FULL_MASK)
        {
            SetFullMask(mask);
        }
        else if (mask.MaskType.Total == MaskType.INTERNAL_MASK)
        {
            SetInternalMask(mask);
        }

        UpdateProfileSettings();
    }

    /// <summary>
    /// Clones the given profile, applies the layup rule, then reconciles the fiber flags. Unlike
    /// the mask path there is no rule type check, so SetLayupRule always runs.
    /// </summary>
    protected ProfileTotal(ProfileTotal profile, LayupRule layupRule)
    {
        SetProfileTotal(profile);
        SetLayupRule(layupRule);
        UpdateProfileSettings();
    }
    
    /// <summary>
    /// Parses InfillFSolidAngleList with the invariant culture. An unparsable list yields the
    /// single angle 0. A null or empty list is valid and yields an empty list, so callers must
    /// handle zero angles. Example: "0,90" gives [0, 90], and "0,abc" gives [0].
    /// </summary>
    [ExcludeFromCodeCoverage]
    public List<int> GetTrueAngles()
    {
        var (isValid, intList) = CheckAngles(InfillFSolidAngleList);
        if (!isValid)
        {
            return new List<int> { 0 };
        }

        return intList;
    }

    /// <summary>
    /// Returns (true, list) when every comma-separated piece parses, otherwise (false, null); there
    /// is never a partial result. Null or empty text counts as valid and gives an empty list. A
    /// null culture means the invariant culture.
    /// </summary>
    public static (bool, List<int>) CheckAngles(string angleStr, CultureInfo cultureInfo = null)
    {
        cultureInfo ??= CultureInfo.InvariantCulture;
        var resultAngles = new List<int>();
        if (angleStr is null || !angleStr.Any())
        {
            return (true, resultAngles);
        }

        // StringSplitOptions.None keeps empty pieces, so a trailing or doubled comma yields an
        // empty piece that fails both parses: "0,45," returns (false, null). Splitting happens
        // before number parsing, so under a culture whose decimal separator is a comma, "0,5" is
        // still two angles, 0 and 5.
        var strAngles = angleStr.Split(',', StringSplitOptions.None);
        for (var i = 0; i < strAngles.Length; i++)
        {
            var strAngle = strAngles[i];
            // NumberStyles.Float allows surrounding white space, a sign, a decimal point and an
            // exponent. Through the int parse, " 45 " gives 45, "90.0" gives 90 and "1e2" gives
            // 100.
            if (int.TryParse(strAngle, NumberStyles.Float, cultureInfo, out var intnum))
            {
                resultAngles.Add(intnum);
            }
            else
            {
                // Pieces with a non-zero fraction fall through to the double parse and are rounded
                // with Math.Round's default round-to-even mode: "90.6" gives 91, "22.5" gives 22
                // and "23.5" gives 24.
                if (double.TryParse(strAngle, NumberStyles.Float, cultureInfo, out var doubleAngle))
                {
                    resultAngles.Add((int)Math.Round(doubleAngle));
                }
                else
                {
                    // The first bad piece aborts the whole parse, and angles already collected are
                    // discarded.
                    return (false, null);
                }
            }
        }

        return (true, resultAngles);
    }

    /* EnableAdjustSeamStartPositionPlastic */
    public virtual bool EnableAdjustSeamStartPositionPlastic { get; protected set; } = false;
        
    public virtual SeamStartPositionType SeamStartPositionTypePlastic { get; protected set; }
        
    public virtual double SeamStartPositionOffsetPlastic { get; protected set; } = 0d;
        
    public virtual bool EnableAdjustSeamDistributionPositionPlastic { get; protected set; } = false;
        
    public virtual SeamDistributionPositionType SeamDistributionPositionTypePlastic { get; protected set; }
        
    public virtual double SeamDistributionPositionOffsetPlastic { get; protected set; } = 0d;
        
    public virtual bool EnableAdjustSeamStartPositionFiber { get; protected set; } = false;
        
    public virtual SeamStartPositionType SeamStartPositionTypeFiber { get; protected set; }
        
    public virtual double SeamStartPositionOffsetFiber { get; protected set; } = 0d;
        
    public virtual bool EnableAdjustSeamDistributionPositionFiber { get; protected set; } = false;
        
    public virtual SeamDistributionPositionType SeamDistributionPositionTypeFiber { get; protected set; }
        
    public virtual double SeamDistributionPositionOffsetFiber { get; protected set; } = 0d;

    public virtual bool PutFiberSeamOnLongestEdgeEnd { get; protected set; } = false;

    public virtual double InfillExtendIntoPerimeterRatioPlasticSolid { get; protected set; }
    public virtual double InfillExtendIntoPerimeterRatioPlasticCellular { get; protected set; }

    /* top */
    /// <summary>
    /// 顶层填充样式
    /// </summary>
    public virtual SolidInfillType TopMostSkinInfillPattern { get; protected set; }
        
    public virtual double TopMostSkinExtrusionMultP { get; protected set; }
    /// <summary>
    /// The nullable Over companions of the skin, bridge and replacement settings default to null
    /// and are copied like any other settable property. This class never reads them to choose
    /// between them and the plain values.
    /// </summary>
    public virtual double? TopMostSkinExtrusionMultPOver { get; protected set; }
        
    public virtual double TopMostSkinEWCoeff { get; protected set; }
    public virtual double? TopMostSkinEWCoeffOver { get; protected set; }
        
    public virtual double TopMostSkinEWMM { get; protected set; }
        
    public virtual int TopMostSkinSpeed { get; protected set; }
        
    public virtual double TopMostSkinInfillAngle { get; protected set; }
        
    public virtual double TopMostSkinInfillExtendIntoPerimeterRatio { get; protected set; }
        
    public virtual double TopMostSkinExtrusionFilamentPerMM { get; protected set; }
        
    public virtual SolidInfillType TopIntermediateSkinInfillPattern { get; protected set; }
        
    public virtual double TopIntermediateSkinExtrusionMultP { get; protected set; }
    public virtual double? TopIntermediateSkinExtrusionMultPOver { get; protected set; }
        
    public virtual double TopIntermediateSkinEWCoeff { get; protected set; }
    public virtual double? TopIntermediateSkinEWCoeffOver { get; protected set; }
        
    public virtual double TopIntermediateSkinEWMM { get; protected set; }
        
    public virtual int TopIntermediateSkinSpeed { get; protected set; }
        
    public virtual double TopIntermediateSkinInfillAngle { get; protected set; }
    public virtual double? TopIntermediateSkinInfillAngleOver { get; protected set; }
        
    public virtual double TopIntermediateSkinInfillAngleStep { get; protected set; }
        
    public virtual double TopIntermediateSkinInfillExtendIntoPerimeterRatio { get; protected set; }
        
    public virtual double TopIntermediateSkinExtrusionFilamentPerMM { get; protected set; }
                
    /* Bottom */
    public virtual SolidInfillType BottomSkinInfillPattern { get; protected set; }
        
    public virtual double BottomSkinExtrusionMultP { get; protected set; }
    public virtual double? BottomSkinExtrusionMultPOver { get; protected set; }
        
    public virtual double BottomSkinEWCoeff { get; protected set; }
    public virtual double? BottomSkinEWCoeffOver { get; protected set; }
        
    public virtual double BottomSkinEWMM { get; protected set; }
        
    public virtual int BottomSkinSpeed { get; protected set; }
        
    public virtual double BottomSkinInfillAngle { get; protected set; }
    public virtual double? BottomSkinInfillAngleOver { get; protected set; }
        
    public virtual double BottomSkinInfillAngleStep { get; protected set; }
        
    public virtual double BottomSkinInfillExtendIntoPerimeterRatio { get; protected set; }
        
    public virtual double BottomSkinExtrusionFilamentPerMM { get; protected set; }
        
    public virtual SolidInfillType BottomMostSkinInfillPattern { get; protected set; }
    public virtual SolidInfillType? BottomMostSkinInfillPatternOver { get; protected set; }
        
    public virtual double BottomMostSkinExtrusionMultP { get; protected set; }
    /// <summary>
    /// 底层填充流量（Over装载的是重写的内容）单位：%
    /// </summary>
    public virtual double? BottomMostSkinExtrusionMultPOver { get; protected set; }
        
    public virtual double BottomMostSkinEWCoeff { get; protected set; }
    /// <summary>
    /// 底层填充流量系数（Over装载的是重写的内容）
    /// </summary>
    public virtual double? BottomMostSkinEWCoeffOver { get; protected set; }
        
    public virtual double BottomMostSkinEWMM { get; protected set; }
    /// <summary>
    /// 底层填充线宽（Over装载的是重写的内容）单位：mm
    /// </summary>
    public virtual double? BottomMostSkinEWMMOver { get; protected set; }

    /// <summary>
    /// 底层填充打印速度
    /// </summary>
    public virtual int BottomMostSkinSpeed { get; protected set; }
        
    /// <summary>
    /// 底层填充打印速度（Over装载的是重写的内容）单位：mm/s
    /// </summary>
    public virtual int? BottomMostSkinSpeedOver { get; protected set; }
        
    public virtual double BottomMostSkinInfillAngle { get; protected set; }
    /// <summary>
    /// 最底层最外层打印方向（Over装载的是重写的内容）单位：度
    /// </summary>
    public virtual double? BottomMostSkinInfillAngleOver { get; protected set; }
        
    public virtual double BottomMostSkinInfillExtendIntoPerimeterRatio { get; protected set; }
    public virtual double? BottomMostSkinInfillExtendIntoPerimeterRatioOver { get; protected set; }
        
    public virtual double BottomMostSkinExtrusionFilamentPerMM { get; protected set; }
        
    public virtual SolidInfillType BottomIntermediateSkinInfillPattern { get; protected set; }
    public virtual SolidInfillType? BottomIntermediateSkinInfillPatternOver { get; protected set; }
        
    public virtual double BottomIntermediateSkinExtrusionMultP { get; protected set; }
    public virtual double? BottomIntermediateSkinExtrusionMultPOver { get; protected set; }
        
    public virtual double BottomIntermediateSkinEWCoeff { get; protected set; }
    public virtual double? BottomIntermediateSkinEWCoeffOver { get; protected set; }
        
    public virtual double BottomIntermediateSkinEWMM { get; protected set; }
    public virtual double? BottomIntermediateSkinEWMMOver { get; protected set; }
        
    public virtual int BottomIntermediateSkinSpeed { get; protected set; }
    public virtual int? BottomIntermediateSkinSpeedOver { get; protected set; }
        
    public virtual double BottomIntermediateSkinInfillAngle { get; protected set; }
    public virtual double BottomIntermediateSkinInfillAngleOver { get; protected set; }
        
    public virtual double BottomIntermediateSkinInfillAngleStep { get; protected set; }
    public virtual double? BottomIntermediateSkinInfillAngleStepOver { get; protected set; }
        
    public virtual double BottomIntermediateSkinInfillExtendIntoPerimeterRatio { get; protected set; }
    public virtual double? BottomIntermediateSkinInfillExtendIntoPerimeterRatioOver { get; protected set; }
        
    public virtual double BottomIntermediateSkinExtrusionFilamentPerMM { get; protected set; }
        
    /* Bridges */
    public virtual SolidInfillType BridgeInfillPattern { get; protected set; }
    public virtual SolidInfillType? BridgeInfillPatternOver { get; protected set; }
        
    public virtual double BridgeExtrusionMultP { get; protected set; }
    public virtual double? BridgeExtrusionMultPOver { get; protected set; }
        
    public virtual double BridgeEWCoeff { get; protected set; }
    public virtual double? BridgeEWCoeffOver { get; protected set; }
        
    public virtual double BridgeEWMM { get; protected set; }
    public virtual double? BridgeEWMMOver { get; protected set; }
        
    public virtual int BridgeSpeed { get; protected set; }
    public virtual int? BridgeSpeedOver { get; protected set; }
        
    public virtual double BridgeInfillAngle { get; protected set; }
    public virtual double? BridgeInfillAngleOver { get; protected set; }
        
    public virtual double BridgeInfillExtendIntoPerimeterRatio { get; protected set; }
    public virtual double? BridgeInfillExtendIntoPerimeterRatioOver { get; protected set; }
        
    public virtual double BridgeExtrusionFilamentPerMM { get; protected set; }
        
    public virtual SolidInfillType OverhangInfillPattern { get; protected set; }

    public virtual double OverhangExtrusionMultP { get; protected set; }

    public virtual double OverhangEWMM { get; protected set; }

    public virtual int OverhangSpeed { get; protected set; }
    
    /// <summary>
    /// The five percentage-keyed overhang speeds are stored as read; this class does no
    /// interpolation between them.
    /// </summary>
    public virtual int Percent10OverhangSpeed { get; protected set; }
    
    public virtual int Percent25OverhangSpeed { get; protected set; }
    
    public virtual int Percent50OverhangSpeed { get; protected set; }
    
    public virtual int Percent75OverhangSpeed { get; protected set; }
    
    public virtual int Percent100OverhangSpeed { get; protected set; }
    
    public virtual bool EnableSlowDownAtOverhang { get; protected set; } = false;
    
    public virtual bool EnableSlowDownAtPredictedWallCurl { get; protected set; } = false;
    
    public virtual bool EnableWallSpeedSmoothing { get; protected set; } = false;

    public virtual double WallSpeedSmoothingCoefficient { get; protected set; }
    
    public virtual bool EnableHeightSlowdown { get; protected set; } = false;

    public virtual double SlowdownStartHeight { get; protected set; }
    
    public virtual double SlowdownStartSpeed { get; protected set; }
    
    public virtual double SlowdownEndHeight { get; protected set; }
    
    public virtual double SlowdownEndSpeed { get; protected set; }
    
    public virtual double OverhangInfillAngle { get; protected set; }

    public virtual double OverhangInfillExtendIntoPerimeterRatio { get; protected set; }
    
    public virtual SolidInfillType ReplaceFiberPlasticSolidInfillPattern { get; protected set; }
    
    public virtual SolidInfillType? ReplaceFiberPlasticSolidInfillPatternOver { get; protected set; }

    public virtual double ReplaceFiberPlasticSolidExtrusionMultP { get; protected set; }
    
    public virtual double? ReplaceFiberPlasticSolidExtrusionMultPOver { get; protected set; }

    public virtual double ReplaceFiberPlasticSolidEWCoeff { get; protected set; }
    
    public virtual double? ReplaceFiberPlasticSolidEWCoeffOver { get; protected set; }

    public virtual double ReplaceFiberPlasticSolidEWMM { get; protected set; }
    
    public virtual double? ReplaceFiberPlasticSolidEWMMOver { get; protected set; }

    public virtual int ReplaceFiberPlasticSolidSpeed { get; protected set; }
    
    public virtual int? ReplaceFiberPlasticSolidSpeedOver { get; protected set; }

    public virtual double ReplaceFiberPlasticSolidInfillAngle { get; protected set; }
    
    public virtual double? ReplaceFiberPlasticSolidInfillAngleOver { get; protected set; }

    public virtual double ReplaceFiberPlasticSolidInfillAngleStep { get; protected set; }
    
    public virtual double? ReplaceFiberPlasticSolidInfillAngleStepOver { get; protected set; }

    public virtual double ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatio { get; protected set; }
    
    public virtual double? ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatioOver { get; protected set; }

    /// <summary>
    /// Because this property is an array, SetProfileTotal copies the reference. A cloned profile
    /// and its source share one array, and element changes made through either are visible in both.
    /// </summary>
    public virtual LayersAndFanSpeedsModel[] LayersAndFanSpeedsArray { get; protected set; }

    /// <summary>
    /// This property is not virtual. Each GapFill value has a nullable Over partner defaulting to
    /// null, and this class reads neither to choose between them.
    /// </summary>
    public bool GapFillEnabled { get; protected set; } = false;
    public bool? GapFillEnabledOver { get; protected set; } = null;

    public double GapFillFlowRatio { get; protected set; }
    public double? GapFillFlowRatioOver { get; protected set; } = null;


    public double GapFillWidthTransitionTolerance { get; protected set; }
    public double? GapFillWidthTransitionToleranceOver { get; protected set; } = null;

    public virtual double GapFillMinLength { get; set; }
    public virtual double? GapFillMinLengthOver { get; set; } = null;

    /// <summary>
    /// This property has a public setter and an initializer of 30, which a reflective copy replaces
    /// when the source has the property.
    /// </summary>
    public virtual int GapFillSpeed { get; set; } = 30;
    public virtual int? GapFillSpeedOver { get; set; } = null;

    /// <summary>
    /// Forces both fiber generation flags off when AllowGenerateFiber is false and leaves them
    /// alone otherwise. All three data constructors call it last, so neither the source profile nor
    /// a rule leaves fiber output enabled when fiber is disallowed. It does not touch
    /// MustGenerateFiberPerimeters or any fiber counts.
    /// </summary>
    protected void UpdateProfileSettings()
    {
        if (!AllowGenerateFiber)
        {
            GenerateFiberInfill = false;
            GenerateFiberPerimeters = false;
        }
    }

    /// <summary>
    /// Scans the public instance properties of ProfileSettings for a DataNameAttribute, taking the
    /// attribute's first constructor argument as text. It throws InvalidOperationException when two
    /// or more properties share that text. Properties without the attribute, or whose first
    /// argument is null, are ignored. Nothing is returned on success.
    /// </summary>
    public static void AssertNoDuplicateDataNames()
    {
        // Each entry pairs the property name (First) with the attribute's first argument (Second).
        // For an attribute with no arguments, FirstOrDefault gives a default argument whose Value
        // is null, so Second is null and the Where drops the entry.
        var duplicates = typeof(ProfileSettings)
            .GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Select(p => new Pair<string, string>(
                p.Name,
                p.CustomAttributes
                    .FirstOrDefault(a => a.AttributeType == typeof(DataNameAttribute))
                    ?.ConstructorArguments.FirstOrDefault().Value?.ToString()))
            .Where(x => x.Second != null)
            .GroupBy(x => x.Second)
            .Where(g => g.Count() > 1)
            .ToList();

        // Example: if properties A and B both carry the same DataName, one group is reported with
        // that name as key and A and B as members. A name used only once produces no group.
        if (duplicates.Any())
        {
            // The separators and labels come from StringTable, and the property names in each
            // group appear in reflection order.
            var details = string.Join(
                StringTable.GetFormatString(139406),
                duplicates.Select(g => StringTable.GetFormatString(159755) + g.Key + StringTable.GetFormatString(159871) +
                                       string.Join(StringTable.GetFormatString(159843), g.Select(x => x.First))));
            throw new InvalidOperationException(StringTable.GetFormatString(139404) + details);
        }
    }

    /// <summary>
    /// Overwrites only the values the rule marks with HasValue, reading each through Total. The
    /// rule's own GenerateFiberPerimeters and GenerateFiberInfill totals decide which groups apply,
    /// not the flags on this object. So even when AllowGenerateFiber is false, the rule can still
    /// set the fiber perimeter counts while GenerateFiberPerimeters stays unchanged here.
    /// </summary>
    protected void SetLayupRule(LayupRule layupRule)
    {
        MustGenerateFiberPerimeters = false;
        // Applied whatever the fiber settings are.
        if (layupRule.Inset0Count.HasValue)
        {
            Inset0Count = layupRule.Inset0Count.Total;
        }

        if (AllowGenerateFiber && layupRule.GenerateFiberPerimeters.HasValue)
        {
            GenerateFiberPerimeters = layupRule.GenerateFiberPerimeters.Total;
        }

        if (AllowGenerateFiber && layupRule.GenerateFiberInfill.HasValue)
        {
            GenerateFiberInfill = layupRule.GenerateFiberInfill.Total;
        }

        // Plastic InsetXPCount and the four fiber perimeter counts are mutually exclusive: the
        // rule's GenerateFiberPerimeters total picks exactly one side.
        if (!layupRule.GenerateFiberPerimeters.Total && layupRule.InsetXPCount.HasValue)
        {
            InsetXPCount = layupRule.InsetXPCount.Total;
        }

        if (layupRule.GenerateFiberPerimeters.Total)
        {
            if (layupRule.InsetFOuterCount.HasValue) InsetFOuterCount = layupRule.InsetFOuterCount.Total;
            if (layupRule.InsetFInnerCount.HasValue) InsetFInnerCount = layupRule.InsetFInnerCount.Total;
            if (layupRule.InsetXPOuterWithFiberCount.HasValue) InsetXPOuterWithFiberCount = layupRule.InsetXPOuterWithFiberCount.Total;
            if (layupRule.InsetXPInnerWithFiberCount.HasValue) InsetXPInnerWithFiberCount = layupRule.InsetXPInnerWithFiberCount.Total;
        }

        // Plastic cellular infill values are taken only when the rule does not ask for fiber
        // infill. The same test then ends the method, so no fiber infill values are read in that
        // case.
        if (!layupRule.GenerateFiberInfill.Total)
        {
            if (layupRule.InfillPCellularFillType.HasValue) InfillPCellularFillType = layupRule.InfillPCellularFillType.Total;
            if (layupRule.InfillPCellularFillAngle.HasValue) InfillPCellularFillAngle = layupRule.InfillPCellularFillAngle.Total;
            if (layupRule.InfillPCellularFillAngleStep.HasValue) InfillPCellularFillAngleStep = layupRule.InfillPCellularFillAngleStep.Total;
            if (layupRule.InfillPCellularFillDensity.HasValue) InfillPCellularFillDensity = layupRule.InfillPCellularFillDensity.Total;
            if (layupRule.InfillPCellularMultiLineCount.HasValue) InfillPCellularMultiLineCount = layupRule.InfillPCellularMultiLineCount.Total;
            if (layupRule.InfillPCellularAnchorLengthMM.HasValue) InfillPCellularAnchorLengthMM = layupRule.InfillPCellularAnchorLengthMM.Total;
            if (layupRule.InfillPCellularAnchorMaximumLengthMM.HasValue) InfillPCellularAnchorMaximumLengthMM = layupRule.InfillPCellularAnchorMaximumLengthMM.Total;
        }

        if (!layupRule.GenerateFiberInfill.Total)
        {
            return;
        }

        if (layupRule.InfillFType.HasValue)
        {
            InfillFType = layupRule.InfillFType.Total;
        }

        // Branches on the rule's InfillFType total even when the rule holds no value of its own;
        // this object's InfillFType then keeps its cloned value. At most one of the type blocks
        // below matches, and rule settings for other fiber types are ignored. Example:
        // CELLULAR_ISOGRID applies only the isogrid density and angle.
        var fiberInfillType = layupRule.InfillFType.Total;
        if (fiberInfillType == FiberInfillType.SOLID)
        {
            if (layupRule.InfillFSolidAngleList.HasValue) InfillFSolidAngleList = layupRule.InfillFSolidAngleList.Total;
        }

        if (fiberInfillType == FiberInfillType.CELLULAR_RHOMBIC)
        {
            if (layupRule.InfillFRhombicFillDensity.HasValue) InfillFRhombicFillDensity = layupRule.InfillFRhombicFillDensity.Total;
            if (layupRule.InfillFRhombicFirstRibAngle.HasValue) InfillFRhombicFirstRibAngle = layupRule.InfillFRhombicFirstRibAngle.Total;
            if (layupRule.InfillFRhombicSecondRibAngle.HasValue) InfillFRhombicSecondRibAngle = layupRule.InfillFRhombicSecondRibAngle.Total;
        }

        if (fiberInfillType == FiberInfillType.CELLULAR_ISOGRID)
        {
            if (layupRule.InfillFIsogridFillDensity.HasValue) InfillFIsogridFillDensity = layupRule.InfillFIsogridFillDensity.Total;
            if (layupRule.InfillFIsogridFillAngle.HasValue) InfillFIsogridFillAngle = layupRule.InfillFIsogridFillAngle.Total;
        }

        if (fiberInfillType == FiberInfillType.CELLULAR_ANISOGRID)
        {
            if (layupRule.InfillFAnisogridFillDensity.HasValue) InfillFAnisogridFillDensity = layupRule.InfillFAnisogridFillDensity.Total;
            if (layupRule.InfillFAnisogridFillAngle.HasValue) InfillFAnisogridFillAngle = layupRule.InfillFAnisogridFillAngle.Total;
            if (layupRule.InfillFAnisogridRibsAngle.HasValue) InfillFAnisogridRibsAngle = layupRule.InfillFAnisogridRibsAngle.Total;
        }

        if (fiberInfillType == FiberInfillType.CELLULAR_TETRAGRID)
        {
            if (layupRule.InfillFTetragridFillDensity.HasValue) InfillFTetragridFillDensity = layupRule.InfillFTetragridFillDensity.Total;
            if (layupRule.InfillFTetragridFillAngle.HasValue) InfillFTetragridFillAngle = layupRule.InfillFTetragridFillAngle.Total;
            if (layupRule.InfillFTetragridRibsAngle.HasValue) InfillFTetragridRibsAngle = layupRule.InfillFTetragridRibsAngle.Total;
            if (layupRule.InfillFTetragridSideAngle.HasValue) InfillFTetragridSideAngle = layupRule.InfillFTetragridSideAngle.Total;
        }
    }

    /// <summary>
    /// Applies the same rule logic as SetLayupRule without Inset0Count. It copies the fiber flags
    /// only while AllowGenerateFiber is true. The rule's perimeter flag chooses plastic or fiber
    /// perimeter counts, and its fiber infill flag chooses plastic cellular or fiber infill values.
    /// It never touches the top or bottom solid layer counts.
    /// </summary>
    protected void SetInternalMask(MaskRule mask)
    {
        MustGenerateFiberPerimeters = false;
        if (AllowGenerateFiber && mask.GenerateFiberPerimeters.HasValue)
        {
            GenerateFiberPerimeters = mask.GenerateFiberPerimeters.Total;
        }

        if (AllowGenerateFiber && mask.GenerateFiberInfill.HasValue)
        {
            GenerateFiberInfill = mask.GenerateFiberInfill.Total;
        }

        if (!mask.GenerateFiberPerimeters.Total && mask.InsetXPCount.HasValue)
        {
            InsetXPCount = mask.InsetXPCount.Total;
        }

        if (mask.GenerateFiberPerimeters.Total)
        {
            if (mask.InsetFOuterCount.HasValue) InsetFOuterCount = mask.InsetFOuterCount.Total;
            if (mask.InsetFInnerCount.HasValue) InsetFInnerCount = mask.InsetFInnerCount.Total;
            if (mask.InsetXPOuterWithFiberCount.HasValue) InsetXPOuterWithFiberCount = mask.InsetXPOuterWithFiberCount.Total;
            if (mask.InsetXPInnerWithFiberCount.HasValue) InsetXPInnerWithFiberCount = mask.InsetXPInnerWithFiberCount.Total;
        }

        if (!mask.GenerateFiberInfill.Total)
        {
            if (mask.InfillPCellularFillType.HasValue) InfillPCellularFillType = mask.InfillPCellularFillType.Total;
            if (mask.InfillPCellularFillAngle.HasValue) InfillPCellularFillAngle = mask.InfillPCellularFillAngle.Total;
            if (mask.InfillPCellularFillAngleStep.HasValue) InfillPCellularFillAngleStep = mask.InfillPCellularFillAngleStep.Total;
            if (mask.InfillPCellularFillDensity.HasValue) InfillPCellularFillDensity = mask.InfillPCellularFillDensity.Total;
            if (mask.InfillPCellularMultiLineCount.HasValue) InfillPCellularMultiLineCount = mask.InfillPCellularMultiLineCount.Total;
            if (mask.InfillPCellularAnchorLengthMM.HasValue) InfillPCellularAnchorLengthMM = mask.InfillPCellularAnchorLengthMM.Total;
            if (mask.InfillPCellularAnchorMaximumLengthMM.HasValue) InfillPCellularAnchorMaximumLengthMM = mask.InfillPCellularAnchorMaximumLengthMM.Total;
        }

        // As in SetLayupRule, the branch uses the mask's InfillFType total, so only the settings
        // for that one fiber type are copied.
        if (mask.GenerateFiberInfill.Total)
        {
            if (mask.InfillFType.HasValue)
            {
                InfillFType = mask.InfillFType.Total;
            }

            var fiberInfillType = mask.InfillFType.Total;
            if (fiberInfillType == FiberInfillType.SOLID)
            {
                if (mask.InfillFSolidAngleList.HasValue) InfillFSolidAngleList = mask.InfillFSolidAngleList.Total;
            }

            if (fiberInfillType == FiberInfillType.CELLULAR_RHOMBIC)
            {
                if (mask.InfillFRhombicFillDensity.HasValue) InfillFRhombicFillDensity = mask.InfillFRhombicFillDensity.Total;
                if (mask.InfillFRhombicFirstRibAngle.HasValue) InfillFRhombicFirstRibAngle = mask.InfillFRhombicFirstRibAngle.Total;
                if (mask.InfillFRhombicSecondRibAngle.HasValue) InfillFRhombicSecondRibAngle = mask.InfillFRhombicSecondRibAngle.Total;
            }

            if (fiberInfillType == FiberInfillType.CELLULAR_ISOGRID)
            {
                if (mask.InfillFIsogridFillDensity.HasValue) InfillFIsogridFillDensity = mask.InfillFIsogridFillDensity.Total;
                if (mask.InfillFIsogridFillAngle.HasValue) InfillFIsogridFillAngle = mask.InfillFIsogridFillAngle.Total;
            }

            if (fiberInfillType == FiberInfillType.CELLULAR_ANISOGRID)
            {
                if (mask.InfillFAnisogridFillDensity.HasValue) InfillFAnisogridFillDensity = mask.InfillFAnisogridFillDensity.Total;
                if (mask.InfillFAnisogridFillAngle.HasValue) InfillFAnisogridFillAngle = mask.InfillFAnisogridFillAngle.Total;
                if (mask.InfillFAnisogridRibsAngle.HasValue) InfillFAnisogridRibsAngle = mask.InfillFAnisogridRibsAngle.Total;
            }

            if (fiberInfillType == FiberInfillType.CELLULAR_TETRAGRID)
            {
                if (mask.InfillFTetragridFillDensity.HasValue) InfillFTetragridFillDensity = mask.InfillFTetragridFillDensity.Total;
                if (mask.InfillFTetragridFillAngle.HasValue) InfillFTetragridFillAngle = mask.InfillFTetragridFillAngle.Total;
                if (mask.InfillFTetragridRibsAngle.HasValue) InfillFTetragridRibsAngle = mask.InfillFTetragridRibsAngle.Total;
                if (mask.InfillFTetragridSideAngle.HasValue) InfillFTetragridSideAngle = mask.InfillFTetragridSideAngle.Total;
            }
        }
    }

    /// <summary>
    /// Applies everything SetInternalMask does, then also the outer inset count and the top and
    /// bottom solid layer counts when the mask supplies them. The two sets of properties do not
    /// overlap, so their order does not change the result.
    /// </summary>
    protected void SetFullMask(MaskRule mask)
    {
        SetInternalMask(mask);
        if (mask.Inset0Count.HasValue)
        {
            Inset0Count = mask.Inset0Count.Total;
        }

        if (mask.InfillSTopLayerCount.HasValue)
        {
            InfillSTopLayerCount = mask.InfillSTopLayerCount.Total;
        }

        if (mask.InfillSBottomLayerCount.HasValue)
        {
            InfillSBottomLayerCount = mask.InfillSBottomLayerCount.Total;
        }
    }

    /// <summary>
    /// Copies values by name from a ProfileSettings object into every ProfileTotal public property
    /// with a setter of any visibility, reading the source through its runtime type. It collects
    /// every problem instead of stopping at the first. It then throws one
    /// ProfileDataIncompleteException carrying the missing names, the null wrapper names and the
    /// error messages. The constructors call this, so on a throw no instance is returned.
    /// </summary>
    protected void SetProfile(ProfileSettings profile)
    {
        if (profile == null)
        {
            throw new ArgumentNullException(StringTable.GetFormatString(139346), StringTable.GetFormatString(139338));
        }

        var profileType = profile.GetType();
        // Grouping by name keeps every PropertyInfo for a name. A type that hides an inherited
        // property with new exposes two properties with that name, and ToDictionary on bare names
        // would throw on the duplicate key.
        var sourceProperties = profileType.GetProperties()
            .GroupBy(p => p.Name)
            .ToDictionary(g => g.Key, g => g.ToArray());

        // The target list comes from ProfileTotal itself, not from this.GetType(), so properties
        // declared only in a derived class are never filled here.
        var properties = typeof(ProfileTotal).GetProperties();
        var missing = new List<string>();
        var errors = new List<string>();
        var nullValues = new List<string>();

        foreach (var property in properties)
        {
            // GetSetMethod(true) also returns protected and private setters, so protected-set
            // properties are filled. Expression-bodied values such as the UM and support helpers
            // have no setter and are skipped.
            if (property.GetSetMethod(true) == null)
            {
                continue;
            }

            // PropertyMarkerAttribute, searched with inherit set to true, makes a property
            // optional. When such a property is absent from the source, it keeps its initializer
            // instead of being reported missing.
            var isMarked = property.IsDefined(typeof(PropertyMarkerAttribute), true);
            if (!sourceProperties.TryGetValue(property.Name, out var candidates))
            {
                if (!isMarked)
                {
                    missing.Add(property.Name);
                }

                continue;
            }

            var source = FindSourceProperty(profileType, property.PropertyType, candidates);
            if (source == null)
            {
                // A name match whose type fits none of the candidates counts as an error, not as a
                // missing entry.
                errors.Add(string.Concat(StringTable.GetFormatString(140174), property.Name, StringTable.GetFormatString(140172), property.PropertyType.Name));
                continue;
            }

            try
            {
                // IValue-wrapped sources are unwrapped: the wrapper's property named by a
                // StringTable entry is read and its value stored. A null wrapper is reported under
                // nullValues using the source property's name.
                if (source.PropertyType.GetInterfaces().Contains(typeof(IValue)))
                {
                    var value = source.GetValue(profile);
                    if (value == null)
                    {
                        nullValues.Add(source.Name);
                        continue;
                    }

                    var totalProperty = value.GetType().GetProperty(StringTable.GetFormatString(140252));
                    if (totalProperty == null)
                    {
                        errors.Add($"{StringTable.GetFormatString(140174)}{source.Name}{StringTable.GetFormatString(140246)}{value.GetType().Name}{StringTable.GetFormatString(140231)}");
                        continue;
                    }

                    // Any exception from reading or assigning here is caught below and recorded,
                    // so one bad property does not stop the rest from being copied.
                    property.SetValue(this, totalProperty.GetValue(value));
                }
                else
                {
                    // Plain source values are assigned directly. A null here goes straight to
                    // SetValue and is not counted in nullValues.
                    property.SetValue(this, source.GetValue(profile));
                }
            }
            catch (Exception ex)
            {
                errors.Add($"{StringTable.GetFormatString(140174)}{source.Name}{StringTable.GetFormatString(140076)}{property.PropertyType.Name}{StringTable.GetFormatString(140159)}{ex.Message}");
            }
        }

        // All three lists are checked together. The message starts with a fixed header and adds,
        // for each non-empty list, a line with the count and the joined entries.
        if (missing.Count > 0 || nullValues.Count > 0 || errors.Count > 0)
        {
            var message = new StringBuilder();
            message.AppendLine(StringTable.GetFormatString(141846));
            if (missing.Count > 0)
            {
                message.AppendLine($"{StringTable.GetFormatString(141908)}{missing.Count}{StringTable.GetFormatString(153845)}{string.Join(StringTable.GetFormatString(153705), missing)}");
            }

            if (nullValues.Count > 0)
            {
                message.AppendLine($"{StringTable.GetFormatString(153710)}{nullValues.Count}{StringTable.GetFormatString(153845)}{string.Join(StringTable.GetFormatString(153705), nullValues)}");
            }

            if (errors.Count > 0)
            {
                message.AppendLine($"{StringTable.GetFormatString(153674)}{errors.Count}{StringTable.GetFormatString(154547)}{string.Join(StringTable.GetFormatString(154543), errors)}");
            }

            // The exception also carries the three lists themselves, so callers can inspect them
            // without parsing the message.
            throw new ProfileDataIncompleteException(message.ToString(), missing, nullValues, errors);
        }
    }

    /// <summary>
    /// Keeps the same-named source properties that are compatible with the target type. It prefers
    /// the one declared closest to the source's runtime type and breaks ties by MetadataToken, so
    /// the choice is stable; it returns null when none fits. Example: with Derived : Base, a
    /// property redeclared in Derived has distance 0 and wins over Base's at distance 1.
    /// </summary>
    private static PropertyInfo FindSourceProperty(Type sourceType, Type targetType, IEnumerable<PropertyInfo> candidates)
    {
        return candidates
            .Where(p => IsCompatibleSource(p, targetType))
            .OrderBy(p => GetInheritanceDistance(sourceType, p.DeclaringType))
            .ThenBy(p => p.MetadataToken)
            .FirstOrDefault();
    }

    /// <summary>
    /// For IValue types, compatibility is judged on the wrapper's property named by a StringTable
    /// entry, and a wrapper without that property is never compatible. Otherwise plain
    /// IsAssignableFrom decides, which allows reference conversions but no numeric widening. An int
    /// source therefore does not fit a double target, and an int? source does not fit an int
    /// target.
    /// </summary>
    private static bool IsCompatibleSource(PropertyInfo property, Type targetType)
    {
        if (property.PropertyType.GetInterfaces().Contains(typeof(IValue)))
        {
            var totalProperty = property.PropertyType.GetProperty(StringTable.GetFormatString(159939));
            if (totalProperty != null)
            {
                return targetType.IsAssignableFrom(totalProperty.PropertyType);
            }

            return false;
        }

        return targetType.IsAssignableFrom(property.PropertyType);
    }

    /// <summary>
    /// Counts BaseType steps from type up to baseType: 0 when they are equal, 1 for the direct
    /// base. It returns int.MaxValue when baseType is not on the chain, which sorts such candidates
    /// last.
    /// </summary>
    private static int GetInheritanceDistance(Type type, Type baseType)
    {
        var distance = 0;
        for (var current = type; current != null; current = current.BaseType)
        {
            if (current == baseType)
            {
                return distance;
            }

            distance++;
        }

        return int.MaxValue;
    }

    /// <summary>
    /// Makes a shallow member-wise copy from another ProfileTotal. Every public property with a
    /// setter, including the protected-set ones, is read and assigned, and computed properties are
    /// skipped. Reference-typed values are shared rather than cloned. Unlike SetProfile, there is
    /// no IValue unwrapping, no missing-value report and no exception handling.
    /// </summary>
    protected void SetProfileTotal(ProfileTotal profile)
    {
        // Like SetProfile, it enumerates ProfileTotal's own properties. Members declared only in a
        // derived class are not copied, even when both objects are of that class.
        var properties = typeof(ProfileTotal).GetProperties();
        foreach (var property in properties)
        {
            if (property.GetSetMethod(true) != null)
            {
                // Reflection invokes the getter and setter virtually on their respective objects,
                // so a derived override of either one takes part in the copy.
                property.SetValue(this, property.GetValue(profile));
            }
        }
    }
}
