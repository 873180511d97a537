/*
 * Holds one resolved, flat set of print settings that other code reads through virtual getters,
 * with protected setters so values change only inside this class or its subclasses. A Profile is
 * resolved field by field, and each nullable value falls back to that profile's matching Default
 * member. An existing instance can instead be copied whole and then partly overridden by a
 * MaskPart or a LayupRule, always copy first and override second. Several derived integer
 * properties scale a stored double by 1000, and GetTrueAngles turns the comma-separated solid
 * fiber angle text into integers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Aura2.Aura.Models.Enums;
using Aura2.Aura.Models.Entities.Project;

namespace Aura2.Aura.Models.Entities.Total;

/// <summary>
/// Every constructor is protected, so instances come only from subclasses. The constructor a
/// subclass chains to decides where values come from: a Profile, or a copy of another instance
/// followed by mask or rule overrides.
/// </summary>
public class ProfileTotalBase
{
    #region Properties

    // Brim
    
    public virtual bool GenerateBrim { get; protected set; }
    public virtual bool GenerateBrimInHoles { get; protected set; }
    public virtual double BrimEWCoeff { get; protected set; }
    public virtual double BrimExtrusionMultP { get; protected set; }
    public virtual int BrimLoops { get; protected set; }
    public virtual double BrimDistanceToPart {  get; protected set; }

    // FCellular
    
    public virtual double InfillFCellularEW { get; protected set; }
    public virtual double InfillFCellularExtrusionFPercent { get; protected set; }
    public virtual double InfillFCellularSpeedCoeff { get; protected set; }
    public virtual double InfillFCellularMinSegmentLength { get; protected set; }
    /// <summary>
    /// Derived on every read and never stored. It multiplies by 1000 and the int cast truncates
    /// toward zero, so 0.25 becomes 250 and 0.0007 becomes 0. It reads the virtual
    /// InfillFCellularMinSegmentLength getter, so a subclass that overrides that getter also
    /// changes this result.
    /// </summary>
    public virtual int InfillFCellularMinSegmentLengthUM => (int)(InfillFCellularMinSegmentLength * 1000);
    public virtual double InfillFCellularExtendIntoPerimeters { get; protected set; }
    /// <summary>
    /// Same scaling as the property above, and truncation applies to negative lengths as well, so
    /// -0.0015 gives -1, not -2.
    /// </summary>
    public virtual int InfillFCellularExtendIntoPerimetersUM => (int)(InfillFCellularExtendIntoPerimeters * 1000);
    
    // PCellular

    public virtual double InfillPCellularExtrusionMultP { get; protected set; }
    public virtual double InfillPCellularEWCoeff { get; protected set; }
    /// <summary>
    /// A LayupRule or MaskPart replaces this only on its non-fiber-infill branch, together with the
    /// density, angle and angle step below.
    /// </summary>
    public virtual InfillType InfillPCellularFillType { get; protected set; }
    public virtual int InfillPCellularFillDensity { get; protected set; }
    public virtual double InfillPCellularFillAngle { get; protected set; }
    public virtual double InfillPCellularFillAngleStep { get; protected set; }
    /// <summary>
    /// No rule or mask ever assigns this speed, so it keeps the value resolved from the Profile or
    /// copied from the source instance.
    /// </summary>
    public virtual int InfillPCellularSpeed { get; protected set; }

    // Inset 0
    
    public virtual double Inset0ExtrusionMultP { get; protected set; }
    public virtual double Inset0EWCoeff { get; protected set; }
    /// <summary>
    /// A LayupRule always overrides this count. A MaskPart overrides it only when the mask's
    /// InfillType is Pcellular; the Fcellular path goes through SetInternalMask, which leaves it as
    /// copied.
    /// </summary>
    public virtual int Inset0Count { get; protected set; }
    public virtual int Inset0Speed { get; protected set; }
    
    // Layer slice
    
    public virtual double OuterContourExpansion { get; protected set; }
    public virtual double HolesExpansion { get; protected set; }
    
    // First layer

    public virtual double FLExtrusionMultP { get; protected set; }
    public virtual double FLEWCoeff { get; protected set; }
    public virtual double FLThickness { get; protected set; }
    /// <summary>
    /// Scales FLThickness by 1000 with truncation, e.g. 0.25 gives 250 and 0.5 gives 500.
    /// </summary>
    public virtual int FLThicknessUM => (int)(FLThickness * 1000);
    public virtual int FLSpeed { get; protected set; }

    // Fiber first layer
    
    public virtual double FiberFLExtrusionMultP { get; protected set; }
    public virtual double FiberFLEWCoeff { get; protected set; }
    public virtual double FiberFLThickness { get; protected set; }
    /// <summary>
    /// Same truncating scale by 1000 as FLThicknessUM, applied to the fiber first-layer thickness.
    /// </summary>
    public virtual int FiberFLThicknessUM => (int)(FiberFLThickness * 1000);
    public virtual double FiberFLSpeedCoeff { get; protected set; }

    // Support top interface
    
    public virtual bool GenerateSupportTopInterface { get; protected set; }
    public virtual bool GenerateSupportBottomInterface { get; protected set; }
    /// <summary>
    /// Both layer counts are resolved separately from the two Generate flags above, and nothing in
    /// this class links a count to its flag.
    /// </summary>
    public virtual int SupportTopInterfaceLayerCount { get; protected set; }
    public virtual int SupportBottomInterfaceLayerCount { get; protected set; }
    public virtual double SupportInterfaceExtrusionMultrP { get; protected set; }
    public virtual int SupportInterfaceShellLoopsCount { get; protected set; }
    public virtual double SupportInterfaceEWCoeff { get; protected set; }
    public virtual int SupportInterfaceFillDensity { get; protected set; }
    public virtual int SupportInterfaceSpeed { get; protected set; }
    public virtual TreeInterfaceSupportInfillType SupportInterfaceFillType { get; protected set; }

    // Slicing
    
    public virtual double MacroLayerHeight { get; protected set; }
    /// <summary>
    /// Scales MacroLayerHeight by 1000 with truncation, e.g. 0.125 gives 125.
    /// </summary>
    public virtual int MacroLayerHeightUM => (int)(MacroLayerHeight * 1000);
    /// <summary>
    /// The four ratios are plain integers copied through unchanged; nothing here checks them
    /// against MacroLayerHeight or against each other.
    /// </summary>
    public virtual int Inset0RatioToMacro { get; protected set; }
    public virtual int InsetXPRatioToMacro { get; protected set; }
    public virtual int InfillRatioToMacro { get; protected set; } 
    public virtual int SupportThickRatioToMacro { get; protected set; }

    // Avoid crossing
    
    public virtual bool DoZHop { get; protected set; }
    public virtual bool DoAvoidCrossingPerimeters { get; protected set; }
    public virtual double AvoidCrossingInnerOffsetCoeff { get; protected set; }
    public virtual double AvoidCrossingOuterOffsetCoeff { get; protected set; }
    public virtual bool DoRetractOnlyWhenCrossingPerimeters { get; protected set; }
    public virtual bool DoRetractOnLayerChange { get; protected set; }
    
    // Ending
    
    public virtual bool DoCoastAtEnd { get; protected set; }
    /// <summary>
    /// Not virtual, unlike most members, so subclasses cannot override it. The 97 initializer
    /// survives only through the parameterless constructor, because both SetFromProfile overloads
    /// assign this property.
    /// </summary>
    public double WipeSpeedPercent { get; protected set; } = 97;
    /// <summary>
    /// Like WipeSpeedPercent, this is non-virtual, and its false initializer is replaced by both
    /// SetFromProfile overloads.
    /// </summary>
    public bool UseCurrentPrintSpeedForWipe { get; protected set; }= false;
    public virtual bool DoWipeNozzle { get; protected set; }
    
    // Infill extension
    
    public virtual double InfillExtensionIntoPerimeters { get; protected set; }
    /// <summary>
    /// Reads InfillExtensionIntoPerimeters, not the FCellular or FSolid extension values, and
    /// scales it by 1000 with truncation, e.g. 0.5 gives 500.
    /// </summary>
    public virtual int InfillExtendIntoPerimeterUM => (int)(InfillExtensionIntoPerimeters * 1000);

    // Temperature delay

    public virtual int MinLayerTimeForSlowing { get; protected set; }
    public virtual double TrimGapRatio { get; protected set; } 
    /// <summary>
    /// StartGCode and EndGCode can end up null when both the profile value and its default are
    /// null, because ?? passes a null default straight through.
    /// </summary>
    public virtual string StartGCode { get; protected set; }
    public virtual string EndGCode { get; protected set; }
    
    // Overhängender Druck
    
    public virtual bool GenerateOverhangInsets { get; protected set; }
    public virtual double OverhangInsetPFlowMultiplier { get; protected set; }
    public virtual int OverhangInsetPSpeed { get; protected set; }
    public virtual int OverhangInfillTemperatureShift { get; protected set; }
    
    // Overhang infill
    
    public virtual bool GenerateOverhangInfill { get; protected set; }
    public virtual double OverhangInfillPExtrusionMult { get; protected set; }
    public virtual int OverhangInfillPSpeed { get; protected set; }
    public virtual int OverhangInfillPFanSpeed { get; protected set; }
    public virtual bool OverhangInfillPOverrideFanSpeed { get; protected set; }
    
    // Perimeters
    
    public virtual bool UseClassicWallGenerator { get; protected set; }
    public virtual double Resolution { get; protected set; }
    /// <summary>
    /// Held as text, so a percentage form like the initializer's stays a string. Every constructor
    /// except the parameterless one replaces the initializer.
    /// </summary>
    public virtual string MinWidthTopSurface { get; protected set; } = "100%";
    
    // Внешностены
    
    public virtual double InsetXPExtrusionMultP { get; protected set; }
    public virtual double InsetXPEWCoeff { get; protected set; }
    /// <summary>
    /// A rule or mask replaces InsetXPCount only when its fiber perimeters are off. With them on,
    /// the four fiber-related counts change instead and this keeps the copied value.
    /// </summary>
    public virtual int InsetXPCount { get; protected set; }
    public virtual int InsetXPSpeed { get; protected set; }
    
    #region FIBER

    public virtual bool FiberDoZHopAfterCut { get; protected set; }
    /// <summary>
    /// The property has the same name as its enum type, which C# permits.
    /// </summary>
    public virtual FiberPrintOrder FiberPrintOrder { get; protected set; }
    
    #region Speed

    /// <summary>
    /// There are three speed bands, start, normal and finish, each with max, min and min-limit
    /// values. They are copied as given, and nothing here checks how they are ordered.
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

    public virtual bool OverrideCorrectionSegmentSpeed { get; protected set; }
    public virtual double CorrectionMoveSpeed { get; protected set; }
    public virtual double CorrectionMoveFiberFeedrate { get; protected set; }
    public virtual double FiberMinRadius { get; protected set; }
    public virtual double FiberMaxArcSegmentLength { get; protected set; }
    public virtual double FiberStartLength { get; protected set; }
    public virtual double FiberSlowLength { get; protected set; }
    public virtual double FiberTensionLength { get; protected set; }
    public virtual double FiberTensionFeedrate { get; protected set; }
    public virtual double FiberTensionReleaseFraction { get; protected set; }
    public virtual double FiberAfterCutExtrusionMultP { get; protected set; }
    
    #endregion

    #region FiberInfill

    /// <summary>
    /// In SetFromRule and SetInternalMask, this flag decides whether the fiber infill parameters or
    /// the four PCellular infill fields are overridden.
    /// </summary>
    public virtual bool GenerateFiberInfill { get; protected set; }
    /// <summary>
    /// Selects which fiber parameter group a rule or mask overrides. Groups belonging to other
    /// types keep the values copied from the source.
    /// </summary>
    public virtual FiberInfillType InfillFType { get; protected set; }

    // Rhombic

    public virtual int InfillFRhombicFillDensity { get; protected set; }
    public virtual int InfillFRhombicFirstRibAngle { get; protected set; }
    public virtual int InfillFRhombicSecondRibAngle { get; protected set; }

    // Anisgogrid

    public virtual int InfillFAnisogridFillDensity { get; protected set; }
    public virtual int InfillFAnisogridFillAngle { get; protected set; }
    public virtual int InfillFAnisogridRibsAngle { get; protected set; }

    // Isogrid

    public virtual int InfillFIsogridFillDensity { get; protected set; }
    public virtual int InfillFIsogridFillAngle { get; protected set; }

    // Solid

    public virtual string InfillFSolidAngleList { get; protected set; }
    
    // Anisgogrid 2.0

    public virtual AnisogridRibPlacement InfillFAnisogridRibPlacement { get; protected set; }

    // Tetragrid
    
    public virtual int InfillFTetragridFillDensity { get; protected set; }
    public virtual int InfillFTetragridFillAngle { get; protected set; }
    public virtual int InfillFTetragridRibsAngle { get; protected set; }
    public virtual int InfillFTetragridSideAngle { get; protected set; }
    
    #endregion

    #region FiberPerimeters

    /// <summary>
    /// When a rule or mask sets this true, it supplies InsetFOuterCount, InsetFInnerCount and the
    /// two InsetXP...WithFiberCount values. When false, it supplies InsetXPCount instead.
    /// </summary>
    public virtual bool GenerateFiberPerimeters { get; protected set; }
    public virtual int InsetFOuterCount { get; protected set; }
    public virtual int InsetFInnerCount { get; protected set; }
    public virtual int InsetXPOuterWithFiberCount { get; protected set; }
    public virtual int InsetXPInnerWithFiberCount { get; protected set; }
    public virtual double InsetXFEW { get; protected set; }
    public virtual double InsetXFExtrusionFPercent { get; protected set; }
    public virtual double InsetXFSpeedCoeff { get; protected set; }
    public virtual double MinimumPerimeterLength { get; protected set; }
    
    #endregion
    
    #endregion
    
    #region FSolid

    // Fill

    public virtual double InfillFSolidEW { get; protected set; }
    public virtual double InfillFSolidExtrusionFPercent { get; protected set; }
    public virtual double InfillFSolidSpeedCoeff { get; protected set; }
    public virtual double InfillFSolidMinSegmentLength { get; protected set; }
    /// <summary>
    /// Truncating scale by 1000 like the FCellular counterpart, e.g. 2.5 gives 2500.
    /// </summary>
    public virtual int InfillFSolidMinSegmentLengthUM => (int)(InfillFSolidMinSegmentLength * 1000);
    public virtual double InfillFSolidExtendIntoPerimeters { get; protected set; }
    /// <summary>
    /// Same scaling for the FSolid extension length; a value of 0.0009 truncates to 0.
    /// </summary>
    public virtual int InfillFSolidExtendIntoPerimetersUM => (int)(InfillFSolidExtendIntoPerimeters * 1000);

    // Normal

    public virtual double InfillPSolidExtrusionMultP { get; protected set; }
    public virtual double InfillPSolidEWCoeff { get; protected set; }
    /// <summary>
    /// Overridden from a MaskPart only on the Pcellular path in SetPCellularFromMask, and never
    /// from a LayupRule.
    /// </summary>
    public virtual int InfillSBottomTopLayerCount { get; protected set; }
    public virtual double InfillPSolidFillAngle { get; protected set; }
    public virtual double InfillPSolidFillAngleStep { get; protected set; }
    public virtual bool InfillPSolidDoThinLayersOnTop { get; protected set; }
    public virtual int InfillPSolidSpeed { get; protected set; }
    
    #endregion

    #region Skirt

    public virtual bool GenerateSkirt { get; protected set; }
    public virtual double SkirtExtrusionMultP { get; protected set; }
    public virtual double SkirtDistance { get; protected set; }
    /// <summary>
    /// Scales SkirtDistance by 1000 with truncation, e.g. 3 gives 3000 and 0.0005 gives 0.
    /// </summary>
    public virtual int SkirtDistanceUM => (int)(SkirtDistance * 1000);
    public virtual int SkirtLoops { get; protected set; }
    
    #endregion
    
    #region Support

    public virtual bool GenerateSupport { get; protected set; }
    public virtual double SupportExtrusionMultP { get; protected set; }
    public virtual double SupportEWCoeff { get; protected set; }
    public virtual SupportInfillType SupportFillType { get; protected set; }
    /// <summary>
    /// When a Profile is the source, this comes from the profile's default through
    /// GetValueOrDefault. If neither the profile value nor its default is set, it ends up as the
    /// enum's zero value; the same holds for CurrentNormalSupportStyle below.
    /// </summary>
    public virtual SupportType CurrentSupportType { get; protected set; }
    public virtual NormalSupportStyle CurrentNormalSupportStyle { get; protected set; }
    public virtual double SupportFillDensity { get; protected set; }
    public virtual double SupportFillAngle { get; protected set; }
    public virtual int SupportShellLoopsCount { get; protected set; }
    public virtual int SupportSpeed { get; protected set; }
    public virtual bool SupportDoAirgaps { get; protected set; }
    public virtual int SupportAirGapTop { get; protected set; }
    public virtual double SupportAirGapBottom { get; protected set; }
    public virtual double SupportXYDistance { get; protected set; }
    public virtual double TreeSupportXYDistance { get; protected set; }
    public virtual double SupportExpansion { get; protected set; }
    public virtual double SelfSupportDistanceCoeff { get; protected set; }
    
    #endregion
    
    #region Wipe tower

    public virtual bool GenerateInternalSupport { get; protected set; }
    public virtual bool GenerateWipeTower { get; protected set; }
    public virtual double WipeTowerPosX { get; protected set; }
    public virtual double WipeTowerPosY { get; protected set; }
    public virtual double WipeTowerWidth { get; protected set; }
    public virtual double WipeTowerLength { get; protected set; }
    public virtual int WipeTowerLoopsCount { get; protected set; }
    public virtual int WipeTowerBrimLoopsCount { get; protected set; }
    
    #endregion
    
    public virtual bool EnableArcFitting { get; protected set; }
    public virtual bool IsSpiralVase { get; protected set; }
    #endregion
    
    #region Methods

    /// <summary>
    /// Parses InfillFSolidAngleList with CheckAngles. If any token is neither an integer nor a
    /// decimal, the whole result becomes the single angle 0, e.g. "0,45,x" gives [0], while
    /// "0,45,90" gives [0,45,90]. A null or empty list is not a failure: it returns an empty list
    /// rather than [0], so a caller can receive no angles at all. Every call builds a new list.
    /// </summary>
    public virtual  List<int> GetTrueAngles()
    {
        // he is the success flag and list holds the parsed angles; list is null whenever he is
        // false.
        var (he, list) = CheckAngles(InfillFSolidAngleList);
        // The fallback is created fresh on each call, so a caller that changes it affects no other
        // result.
        if (he == false) return new List<int> { 0 };
        return list;
    }

    /// <summary>
    /// Splits on commas and parses with the invariant culture. Returns (true, list) on success,
    /// including the empty case. At the first bad token it returns (false, null) and discards the
    /// values already parsed. Because it is protected and static, subclasses can call it on other
    /// angle strings without an instance.
    /// </summary>
    protected static (bool, List<int>) CheckAngles(string angleStr)
    {
        // The invariant culture fixes '.' as the decimal separator whatever the machine locale, so
        // "22.5" is never read with a decimal comma that would clash with the comma used to
        // separate angles.
        var numberFormat = CultureInfo.InvariantCulture;
        var list = new List<int>();
        // Null and empty both count as valid and give an empty list. Any() on a string enumerates
        // its characters and stops at the first one.
        if (angleStr == null || !angleStr.Any()) return (true, list);
        // RemoveEmptyEntries drops the empty pieces that ",," or a trailing comma produce, so
        // "30,,60," gives [30,60]. A piece made only of spaces is kept, fails both parses, and
        // makes the whole string fail.
        foreach (var s in angleStr.Split(',', StringSplitOptions.RemoveEmptyEntries))
        {
            // The integer parse runs first. NumberStyles.Float allows surrounding whitespace, a
            // sign, a decimal point and an exponent, so " 45" and "90.0" both parse as integers. A
            // true fraction such as "90.6" fails here and goes to the double parse, where
            // Math.Round rounds half to even: "90.6" gives 91, "22.5" gives 22 and "23.5" gives
            // 24.
            if (int.TryParse(s, NumberStyles.Float, numberFormat, out int result)) list.Add(result);
            else if (double.TryParse(s, NumberStyles.Float, numberFormat, out double result2)) list.Add((int)Math.Round(result2));
            else return (false, null);
        }

        return (true, list);
    }

    #endregion
    
    #region Constructors

    /// <summary>
    /// Leaves every property at its type default (0, false, null or the enum's zero value), except
    /// the three with initializers: WipeSpeedPercent 97, UseCurrentPrintSpeedForWipe false and
    /// MinWidthTopSurface "100%". A subclass that uses this constructor must assign any other
    /// values itself.
    /// </summary>
    protected ProfileTotalBase()
    {
    }

    /// <summary>
    /// Resolves every stored property from the Profile, each falling back to that profile's
    /// default. A null profile throws NullReferenceException on the first property read.
    /// </summary>
    protected ProfileTotalBase(Profile profile)
    {
        SetFromProfile(profile);
    }

    /// <summary>
    /// Copy then override: SetFromProfile copies every value from the source instance, then the
    /// mask's InfillType chooses what to override. Fcellular applies SetInternalMask. Pcellular
    /// applies the same and also sets Inset0Count and InfillSBottomTopLayerCount. Any other type
    /// leaves the copy as it is. The copy must run first, or it would overwrite the mask values.
    /// </summary>
    protected ProfileTotalBase(ProfileTotalBase profile, MaskPart mask)
    {
        SetFromProfile(profile);
        switch (mask.InfillType)
        {
            case InfillType.Fcellular:
                SetInternalMask(mask);
                break;
            // Pcellular goes through SetPCellularFromMask, which also runs SetInternalMask, so
            // both mask paths apply the mask's fiber flags, perimeter counts and infill choice.
            case InfillType.Pcellular:
                SetPCellularFromMask(mask);
                break;
            // Any other mask infill type keeps all values copied from the source instance.
            default:
                break;
        }
    }
    /// <summary>
    /// Copies the source instance first, then lets the LayupRule replace inset counts, both fiber
    /// flags and one infill parameter group. The order matters because SetFromProfile assigns every
    /// stored property and would erase anything set before it.
    /// </summary>
    protected ProfileTotalBase(ProfileTotalBase profile, LayupRule layupRule)
    {
        SetFromProfile(profile);
        SetFromRule(layupRule);
    }

    #endregion

    #region Help

    /// <summary>
    /// Always takes Inset0Count and both fiber flags from the rule. The perimeter branch and the
    /// infill branch then each copy only the group chosen by the rule's own flag and leave the
    /// other group as copied. For example, a rule with GenerateFiberInfill true and InfillFType
    /// CELLULAR_ISOGRID changes InfillFType, InfillFIsogridFillDensity and InfillFIsogridFillAngle,
    /// while the rhombic and PCellular values keep the source's. The switch has no default, so a
    /// fiber infill type without a case changes only InfillFType.
    /// </summary>
    private void SetFromRule(LayupRule rec)
    {
        Inset0Count = rec.Inset0Count;
        GenerateFiberPerimeters = rec.GenerateFiberPerimeters;
        GenerateFiberInfill = rec.GenerateFiberInfill;

        // The fiber perimeter counts and InsetXPCount are alternatives: only the side that matches
        // the rule's flag is replaced, and the other keeps the copied value.
        if (rec.GenerateFiberPerimeters)
        {
            InsetFOuterCount = rec.InsetFOuterCount;
            InsetFInnerCount = rec.InsetFInnerCount;
            InsetXPOuterWithFiberCount = rec.InsetXPOuterWithFiberCount;
            InsetXPInnerWithFiberCount = rec.InsetXPInnerWithFiberCount;
        }
        else
        {
            InsetXPCount = rec.InsetXPCount;
        }

        if (rec.GenerateFiberInfill)
        {
            InfillFType = rec.InfillFType;
            switch (rec.InfillFType)
            {
                case FiberInfillType.SOLID:
                    InfillFSolidAngleList = rec.InfillFSolidAngleList;
                    break;
                case FiberInfillType.CELLULAR_RHOMBIC:
                    InfillFRhombicFillDensity = rec.InfillFRhombicFillDensity;
                    InfillFRhombicFirstRibAngle = rec.InfillFRhombicFirstRibAngle;
                    InfillFRhombicSecondRibAngle = rec.InfillFRhombicSecondRibAngle;
                    break;
                case FiberInfillType.CELLULAR_ISOGRID:
                    InfillFIsogridFillDensity = rec.InfillFIsogridFillDensity;
                    InfillFIsogridFillAngle = rec.InfillFIsogridFillAngle;
                    break;
                case FiberInfillType.CELLULAR_ANISOGRID:
                    InfillFAnisogridFillDensity = rec.InfillFAnisogridFillDensity;
                    InfillFAnisogridFillAngle = rec.InfillFAnisogridFillAngle;
                    InfillFAnisogridRibsAngle = rec.InfillFAnisogridRibsAngle;
                    break;
            }
        }
        else
        {
            // On the non-fiber path the four PCellular fields come from the rule.
            // InfillPCellularSpeed, InfillPCellularExtrusionMultP and InfillPCellularEWCoeff keep
            // the source values.
            InfillPCellularFillType = rec.InfillPCellularFillType;
            InfillPCellularFillAngle = rec.InfillPCellularFillAngle;
            InfillPCellularFillAngleStep = rec.InfillPCellularFillAngleStep;
            InfillPCellularFillDensity = rec.InfillPCellularFillDensity;
        }
    }
    /// <summary>
    /// Applies a MaskPart's perimeter and infill choices on top of values that are already set. It
    /// branches the same way as SetFromRule but never touches Inset0Count. Being protected, a
    /// subclass may call it after construction. For a fiber infill type outside the listed cases it
    /// throws ArgumentOutOfRangeException after the flags, perimeter counts and InfillFType are
    /// already assigned, so an instance updated outside a constructor is left partly changed.
    /// </summary>
    protected void SetInternalMask(MaskPart mask)
    {
        GenerateFiberPerimeters = mask.GenerateFiberPerimeters;
        GenerateFiberInfill = mask.GenerateFiberInfill;

        // The condition is inverted compared with SetFromRule but picks the same groups:
        // InsetXPCount without fiber perimeters, and the four fiber-related counts with them.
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

        if (mask.GenerateFiberInfill)
        {
            InfillFType = mask.InfillFType;
            switch (mask.InfillFType)
            {
                case FiberInfillType.SOLID:
                    InfillFSolidAngleList = mask.InfillFSolidAngleList;
                    break;
                case FiberInfillType.CELLULAR_RHOMBIC:
                    InfillFRhombicFillDensity = mask.InfillFRhombicFillDensity;
                    InfillFRhombicFirstRibAngle = mask.InfillFRhombicFirstRibAngle;
                    InfillFRhombicSecondRibAngle = mask.InfillFRhombicSecondRibAngle;
                    break;
                case FiberInfillType.CELLULAR_ISOGRID:
                    InfillFIsogridFillDensity = mask.InfillFIsogridFillDensity;
                    InfillFIsogridFillAngle = mask.InfillFIsogridFillAngle;
                    break;
                case FiberInfillType.CELLULAR_ANISOGRID:
                    InfillFAnisogridFillDensity = mask.InfillFAnisogridFillDensity;
                    InfillFAnisogridFillAngle = mask.InfillFAnisogridFillAngle;
                    break;
                // Tetragrid carries four parameters, including a side angle that no other type
                // uses.
                case FiberInfillType.CELLULAR_TETRAGRID:
                    InfillFTetragridFillDensity = mask.InfillFTetragridFillDensity;
                    InfillFTetragridFillAngle = mask.InfillFTetragridFillAngle;
                    InfillFTetragridRibsAngle = mask.InfillFTetragridRibsAngle;
                    InfillFTetragridSideAngle = mask.InfillFTetragridSideAngle;
                    break;
                // Reached only when fiber infill is on and InfillFType matches none of the five
                // cases above. The exception is thrown without a parameter name or message.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        else
        {
            // These are the same four PCellular fields that SetFromRule's non-fiber branch sets,
            // and the speed and multipliers are left as copied here too.
            InfillPCellularFillType = mask.InfillPCellularFillType;
            InfillPCellularFillAngle = mask.InfillPCellularFillAngle;
            InfillPCellularFillAngleStep = mask.InfillPCellularFillAngleStep;
            InfillPCellularFillDensity = mask.InfillPCellularFillDensity;
        }
    }
    /// <summary>
    /// A Pcellular mask also supplies Inset0Count and InfillSBottomTopLayerCount. Both are assigned
    /// after SetInternalMask returns, so they are skipped when that call throws.
    /// </summary>
    private void SetPCellularFromMask(MaskPart mask)
    {
        SetInternalMask(mask);
        Inset0Count = mask.Inset0Count;
        InfillSBottomTopLayerCount = mask.InfillSBottomTopLayerCount;
    }
    /// <summary>
    /// Each property takes the profile's own nullable value when it is set, and otherwise the
    /// profile's Default member through ??. For example, BrimLoops null with DefaultBrimLoops 3
    /// gives 3, but BrimLoops 0 stays 0 because only null falls back. For value-type properties the
    /// assignment compiles only if that Default member is non-nullable; the two support enums are
    /// the exception and use GetValueOrDefault instead.
    /// </summary>
    private void SetFromProfile(Profile profile)
    {
        // Brim
        
        GenerateBrim = profile.GenerateBrim ?? profile.DefaultGenerateBrim;
        GenerateBrimInHoles = profile.GenerateBrimInHoles ?? profile.DefaultGenerateBrimInHoles;
        BrimEWCoeff = profile.BrimEWCoeff ?? profile.DefaultBrimEWCoeff;
        BrimExtrusionMultP = profile.BrimExtrusionMultP ?? profile.DefaultBrimExtrusionMultP;
        BrimLoops = profile.BrimLoops ?? profile.DefaultBrimLoops;
        BrimDistanceToPart = profile.BrimDistanceToPart ?? profile.DefaultBrimDistanceToPart;
        
        // FCellular
        
        InfillFCellularEW = profile.InfillFCellularEW ?? profile.DefaultInfillFCellularEW;
        InfillFCellularExtrusionFPercent = profile.InfillFCellularExtrusionFPercent ?? profile.DefaultInfillFCellularExtrusionFPercent;
        InfillFCellularSpeedCoeff = profile.InfillFCellularSpeedCoeff ?? profile.DefaultInfillFCellularSpeedCoeff;
        InfillFCellularMinSegmentLength = profile.InfillFCellularMinSegmentLength ?? profile.DefaultInfillFCellularMinSegmentLength;
        InfillFCellularExtendIntoPerimeters = profile.InfillFCellularExtendIntoPerimeters ?? profile.DefaultInfillFCellularExtendIntoPerimeters;
        
        // PCellular
        
        InfillPCellularExtrusionMultP = profile.InfillPCellularExtrusionMultP ?? profile.DefaultInfillPCellularExtrusionMultP;
        InfillPCellularEWCoeff = profile.InfillPCellularEWCoeff ?? profile.DefaultInfillPCellularEWCoeff;
        InfillPCellularFillType = profile.InfillPCellularFillType ?? profile.DefaultInfillPCellularFillType;
        InfillPCellularFillDensity = profile.InfillPCellularFillDensity ?? profile.DefaultInfillPCellularFillDensity;
        InfillPCellularFillAngle = profile.InfillPCellularFillAngle ?? profile.DefaultInfillPCellularFillAngle;
        InfillPCellularFillAngleStep = profile.InfillPCellularFillAngleStep ?? profile.DefaultInfillPCellularFillAngleStep;
        InfillPCellularSpeed = profile.InfillPCellularSpeed ?? profile.DefaultInfillPCellularSpeed;
        
        // Inset 0
        
        Inset0ExtrusionMultP = profile.Inset0ExtrusionMultP ?? profile.DefaultInset0ExtrusionMultP;
        Inset0EWCoeff = profile.Inset0EWCoeff ?? profile.DefaultInset0EWCoeff;
        Inset0Count = profile.Inset0Count ?? profile.DefaultInset0Count;
        Inset0Speed = profile.Inset0Speed ?? profile.DefaultInset0Speed;
        
        // Layer slice
        
        OuterContourExpansion = profile.OuterContourExpansion ?? profile.DefaultOuterContourExpansion;
        HolesExpansion = profile.HolesExpansion ?? profile.DefaultHolesExpansion;
        
        // First layer
        
        FLExtrusionMultP = profile.FLExtrusionMultP ?? profile.DefaultFLExtrusionMultP;
        FLEWCoeff = profile.FLEWCoeff ?? profile.DefaultFLEWCoeff;
        FLThickness = profile.FLThickness ?? profile.DefaultFLThickness;
        FLSpeed = profile.FLSpeed ?? profile.DefaultFLSpeed;
            
        // FiberFL
        
        FiberFLExtrusionMultP = profile.FiberFLExtrusionMultP ?? profile.DefaultFiberFLExtrusionMultP;
        FiberFLEWCoeff = profile.FiberFLEWCoeff ?? profile.DefaultFiberFLEWCoeff;
        FiberFLThickness = profile.FiberFLThickness ?? profile.DefaultFiberFLThickness;
        FiberFLSpeedCoeff = profile.FiberFLSpeedCoeff ?? profile.DefaultFiberFLSpeedCoeff;
        
        // Support interface
        
        GenerateSupportTopInterface = profile.GenerateSupportTopInterface ?? profile.DefaultGenerateSupportTopInterface;
        GenerateSupportBottomInterface = profile.GenerateSupportBottomInterface ?? profile.DefaultGenerateSupportBottomInterface;
        SupportTopInterfaceLayerCount = profile.SupportTopInterfaceLayerCount ?? profile.DefaultSupportTopInterfaceLayerCount;
        SupportBottomInterfaceLayerCount = profile.SupportBottomInterfaceLayerCount ?? profile.DefaultSupportBottomInterfaceLayerCount;
        SupportInterfaceExtrusionMultrP = profile.SupportInterfaceExtrusionMultrP ?? profile.DefaultSupportInterfaceExtrusionMultrP;
        SupportInterfaceShellLoopsCount = profile.SupportInterfaceShellLoopsCount ?? profile.DefaultSupportInterfaceShellLoopsCount;
        SupportInterfaceEWCoeff = profile.SupportInterfaceEWCoeff ?? profile.DefaultSupportInterfaceEWCoeff;
        SupportInterfaceFillDensity = profile.SupportInterfaceFillDensity ?? profile.DefaultSupportInterfaceFillDensity;
        SupportInterfaceSpeed = profile.SupportInterfaceSpeed ?? profile.DefaultSupportInterfaceSpeed;
        SupportInterfaceFillType = profile.SupportInterfaceFillType ?? profile.DefaultSupportInterfaceFillType;
        
        // Slicing
        
        MacroLayerHeight = profile.MacroLayerHeight ?? profile.DefaultMacroLayerHeight;
        Inset0RatioToMacro = profile.Inset0RatioToMacro ?? profile.DefaultInset0RatioToMacro;
        InsetXPRatioToMacro = profile.InsetXPRatioToMacro ?? profile.DefaultInsetXPRatioToMacro;
        InfillRatioToMacro = profile.InfillRatioToMacro ?? profile.DefaultInfillRatioToMacro;
        SupportThickRatioToMacro = profile.SupportThickRatioToMacro ?? profile.DefaultSupportThickRatioToMacro;

        // Avoid crossing
        
        DoZHop = profile.DoZHop ?? profile.DefaultDoZHop;
        DoAvoidCrossingPerimeters = profile.DoAvoidCrossingPerimeters ?? profile.DefaultDoAvoidCrossingPerimeters;
        AvoidCrossingInnerOffsetCoeff = profile.AvoidCrossingInnerOffsetCoeff ?? profile.DefaultAvoidCrossingInnerOffsetCoeff;
        AvoidCrossingOuterOffsetCoeff = profile.AvoidCrossingOuterOffsetCoeff ?? profile.DefaultAvoidCrossingOuterOffsetCoeff;
        DoRetractOnlyWhenCrossingPerimeters = profile.DoRetractOnlyWhenCrossingPerimeters ?? profile.DefaultDoRetractOnlyWhenCrossingPerimeters;
        DoRetractOnLayerChange = profile.DoRetractOnLayerChange ?? profile.DefaultDoRetractOnLayerChange;

        // Ending
        
        DoCoastAtEnd = profile.DoCoastAtEnd ?? profile.DefaultDoCoastAtEnd;
        // Replaces the 97 initializer whenever a Profile is the source.
        WipeSpeedPercent = profile.WipeSpeedPercent ?? profile.DefaultWipeSpeedPercent;
        UseCurrentPrintSpeedForWipe = profile.UseCurrentPrintSpeedForWipe ?? profile.DefaultUseCurrentPrintSpeedForWipe;
        DoWipeNozzle = profile.DoWipeNozzle ?? profile.DefaultDoWipeNozzle;
        
        // Infill extension

        InfillExtensionIntoPerimeters = profile.InfillExtensionIntoPerimeters ?? profile.DefaultInfillExtensionIntoPerimeters;

        // Temperature delay

        MinLayerTimeForSlowing = profile.MinLayerTimeForSlowing ?? profile.DefaultMinLayerTimeForSlowing;
        TrimGapRatio = profile.TrimGapRatio ?? profile.DefaultTrimGapRatio;
        StartGCode = profile.StartGCode ?? profile.DefaultStartGCode;
        EndGCode = profile.EndGCode ?? profile.DefaultEndGCode;
        
        // Overhängender Druck
        
        GenerateOverhangInsets = profile.GenerateOverhangInsets ?? profile.DefaultGenerateOverhangInsets;
        OverhangInsetPFlowMultiplier = profile.OverhangInsetPFlowMultiplier ?? profile.DefaultOverhangInsetPFlowMultiplier;
        OverhangInsetPSpeed = profile.OverhangInsetPSpeed ?? profile.DefaultOverhangInsetPSpeed;
        OverhangInfillTemperatureShift = profile.OverhangInfillTemperatureShift ?? profile.DefaultOverhangInfillTemperatureShift;
        
        // Overhang infill
        
        GenerateOverhangInfill = profile.GenerateOverhangInfill ?? profile.DefaultGenerateOverhangInfill;
        OverhangInfillPExtrusionMult = profile.OverhangInfillPExtrusionMult ?? profile.DefaultOverhangInfillPExtrusionMult;
        OverhangInfillPSpeed = profile.OverhangInfillPSpeed ?? profile.DefaultOverhangInfillPSpeed;
        OverhangInfillPFanSpeed = profile.OverhangInfillPFanSpeed ?? profile.DefaultOverhangInfillPFanSpeed;
        OverhangInfillPOverrideFanSpeed = profile.OverhangInfillPOverrideFanSpeed ?? profile.DefaultOverhangInfillPOverrideFanSpeed;
        
        // Perimeters
        
        UseClassicWallGenerator = profile.UseClassicWallGenerator ?? profile.DefaultUseClassicWallGenerator;
        Resolution = profile.Resolution ?? profile.DefaultResolution;
        // Replaces the "100%" initializer; it becomes null if both the profile value and its
        // default are null.
        MinWidthTopSurface = profile.MinWidthTopSurface ?? profile.DefaultMinWidthTopSurface;
        
        // Внешностены
        
        InsetXPExtrusionMultP = profile.InsetXPExtrusionMultP ?? profile.DefaultInsetXPExtrusionMultP;
        InsetXPEWCoeff = profile.InsetXPEWCoeff ?? profile.DefaultInsetXPEWCoeff;
        InsetXPCount = profile.InsetXPCount ?? profile.DefaultInsetXPCount;
        InsetXPSpeed = profile.InsetXPSpeed ?? profile.DefaultInsetXPSpeed;
        
        // Fiber

        FiberDoZHopAfterCut = profile.FiberDoZHopAfterCut ?? profile.DefaultFiberDoZHopAfterCut;
        FiberPrintOrder = profile.FiberPrintOrder ?? profile.DefaultFiberPrintOrder;
        
        // Fiber Speed
        
        FiberStartMaxSpeed = profile.FiberStartMaxSpeed ?? profile.DefaultFiberStartMaxSpeed;
        FiberStartMinSpeed = profile.FiberStartMinSpeed ?? profile.DefaultFiberStartMinSpeed;
        FiberStartMinLimitSpeed = profile.FiberStartMinLimitSpeed ?? profile.DefaultFiberStartMinLimitSpeed;
        
        FiberNormalMaxSpeed = profile.FiberNormalMaxSpeed ?? profile.DefaultFiberNormalMaxSpeed;
        FiberNormalMinSpeed = profile.FiberNormalMinSpeed ?? profile.DefaultFiberNormalMinSpeed;
        FiberNormalMinLimitSpeed = profile.FiberNormalMinLimitSpeed ?? profile.DefaultFiberNormalMinLimitSpeed;
        
        FiberFinishMaxSpeed = profile.FiberFinishMaxSpeed ?? profile.DefaultFiberFinishMaxSpeed;
        FiberFinishMinSpeed = profile.FiberFinishMinSpeed ?? profile.DefaultFiberFinishMinSpeed;
        FiberFinishMinLimitSpeed = profile.FiberFinishMinLimitSpeed ?? profile.DefaultFiberFinishMinLimitSpeed;
        
        OverrideCorrectionSegmentSpeed = profile.OverrideCorrectionSegmentSpeed ?? profile.DefaultOverrideCorrectionSegmentSpeed;
        CorrectionMoveSpeed = profile.CorrectionMoveSpeed ?? profile.DefaultCorrectionMoveSpeed;
        CorrectionMoveFiberFeedrate = profile.CorrectionMoveFiberFeedrate ?? profile.DefaultCorrectionMoveFiberFeedrate;
        FiberMinRadius = profile.FiberMinRadius ?? profile.DefaultFiberMinRadius;
        FiberMaxArcSegmentLength = profile.FiberMaxArcSegmentLength ?? profile.DefaultFiberMaxArcSegmentLength;
        FiberStartLength = profile.FiberStartLength ?? profile.DefaultFiberStartLength;
        FiberSlowLength = profile.FiberSlowLength ?? profile.DefaultFiberSlowLength;
        FiberTensionLength = profile.FiberTensionLength ?? profile.DefaultFiberTensionLength;
        FiberTensionFeedrate = profile.FiberTensionFeedrate ?? profile.DefaultFiberTensionFeedrate;
        FiberTensionReleaseFraction = profile.FiberTensionReleaseFraction ?? profile.DefaultFiberTensionReleaseFraction;
        FiberAfterCutExtrusionMultP = profile.FiberAfterCutExtrusionMultP ?? profile.DefaultFiberAfterCutExtrusionMultP;
        
        // Fiber Infill
        
        GenerateFiberInfill = profile.GenerateFiberInfill ?? profile.DefaultGenerateFiberInfill;
        // Resolved even when GenerateFiberInfill is false, so every fiber infill parameter group
        // below is filled no matter which type is active.
        InfillFType = profile.InfillFType ?? profile.DefaultInfillFType;
        
        // Rhombic
        
        InfillFRhombicFillDensity = profile.InfillFRhombicFillDensity ?? profile.DefaultInfillFRhombicFillDensity;
        InfillFRhombicFirstRibAngle = profile.InfillFRhombicFirstRibAngle ?? profile.DefaultInfillFRhombicFirstRibAngle;
        InfillFRhombicSecondRibAngle = profile.InfillFRhombicSecondRibAngle ?? profile.DefaultInfillFRhombicSecondRibAngle;
        
        // Anisogrid
        
        InfillFAnisogridFillDensity = profile.InfillFAnisogridFillDensity ?? profile.DefaultInfillFAnisogridFillDensity;
        InfillFAnisogridFillAngle = profile.InfillFAnisogridFillAngle ?? profile.DefaultInfillFAnisogridFillAngle;
        InfillFAnisogridRibsAngle = profile.InfillFAnisogridRibsAngle ?? profile.DefaultInfillFAnisogridRibsAngle;
        
        // Isogrid

        InfillFIsogridFillDensity = profile.InfillFIsogridFillDensity ?? profile.DefaultInfillFIsogridFillDensity;
        InfillFIsogridFillAngle = profile.InfillFIsogridFillAngle ?? profile.DefaultInfillFIsogridFillAngle;
        
        // FSolid

        InfillFSolidAngleList = profile.InfillFSolidAngleList ?? profile.DefaultInfillFSolidAngleList;
        
        // Anisgogrid 2.0

        InfillFAnisogridRibPlacement = profile.InfillFAnisogridRibPlacement ?? profile.DefaultInfillFAnisogridRibPlacement;
        
        // Tetragrid
        
        InfillFTetragridFillDensity = profile.InfillFTetragridFillDensity ?? profile.DefaultInfillFTetragridFillDensity;
        InfillFTetragridFillAngle = profile.InfillFTetragridFillAngle ?? profile.DefaultInfillFTetragridFillAngle;
        InfillFTetragridRibsAngle = profile.InfillFTetragridRibsAngle ?? profile.DefaultInfillFTetragridRibsAngle;
        InfillFTetragridSideAngle = profile.InfillFTetragridSideAngle ?? profile.DefaultInfillFTetragridSideAngle;
        
        // FPerimeters

        GenerateFiberPerimeters = profile.GenerateFiberPerimeters ?? profile.DefaultGenerateFiberPerimeters;
        // The fiber perimeter counts here and InsetXPCount above are both resolved regardless of
        // GenerateFiberPerimeters.
        InsetFOuterCount = profile.InsetFOuterCount ?? profile.DefaultInsetFOuterCount;
        InsetFInnerCount = profile.InsetFInnerCount ?? profile.DefaultInsetFInnerCount;
        InsetXPOuterWithFiberCount = profile.InsetXPOuterWithFiberCount ?? profile.DefaultInsetXPOuterWithFiberCount;
        InsetXPInnerWithFiberCount = profile.InsetXPInnerWithFiberCount ?? profile.DefaultInsetXPInnerWithFiberCount;
        InsetXFEW = profile.InsetXFEW ?? profile.DefaultInsetXFEW;
        InsetXFExtrusionFPercent = profile.InsetXFExtrusionFPercent ?? profile.DefaultInsetXFExtrusionFPercent;
        InsetXFSpeedCoeff = profile.InsetXFSpeedCoeff ?? profile.DefaultInsetXFSpeedCoeff;
        MinimumPerimeterLength = profile.MinimumPerimeterLength ?? profile.DefaultMinimumPerimeterLength;
        
        // Skirt

        GenerateSkirt = profile.GenerateSkirt ?? profile.DefaultGenerateSkirt;
        SkirtExtrusionMultP = profile.SkirtExtrusionMultP ?? profile.DefaultSkirtExtrusionMultP;
        SkirtDistance = profile.SkirtDistance ?? profile.DefaultSkirtDistance;
        SkirtLoops = profile.SkirtLoops ?? profile.DefaultSkirtLoops;

        // FSolid

        InfillFSolidEW = profile.InfillFSolidEW ?? profile.DefaultInfillFSolidEW;
        InfillFSolidExtrusionFPercent = profile.InfillFSolidExtrusionFPercent ?? profile.DefaultInfillFSolidExtrusionFPercent;
        InfillFSolidSpeedCoeff = profile.InfillFSolidSpeedCoeff ?? profile.DefaultInfillFSolidSpeedCoeff;
        InfillFSolidMinSegmentLength = profile.InfillFSolidMinSegmentLength ?? profile.DefaultInfillFSolidMinSegmentLength;
        InfillFSolidExtendIntoPerimeters = profile.InfillFSolidExtendIntoPerimeters ?? profile.DefaultInfillFSolidExtendIntoPerimeters;
        
        // PSolid
        
        InfillPSolidExtrusionMultP = profile.InfillPSolidExtrusionMultP ?? profile.DefaultInfillPSolidExtrusionMultP;
        InfillPSolidEWCoeff = profile.InfillPSolidEWCoeff ?? profile.DefaultInfillPSolidEWCoeff;
        InfillSBottomTopLayerCount = profile.InfillSBottomTopLayerCount ?? profile.DefaultInfillSBottomTopLayerCount;
        InfillPSolidFillAngle = profile.InfillPSolidFillAngle ?? profile.DefaultInfillPSolidFillAngle;
        InfillPSolidFillAngleStep = profile.InfillPSolidFillAngleStep ?? profile.DefaultInfillPSolidFillAngleStep;
        InfillPSolidDoThinLayersOnTop = profile.InfillPSolidDoThinLayersOnTop ?? profile.DefaultInfillPSolidDoThinLayersOnTop;
        InfillPSolidSpeed = profile.InfillPSolidSpeed ?? profile.DefaultInfillPSolidSpeed;
        
        // Support
        
        GenerateSupport = profile.GenerateSupport ?? profile.DefaultGenerateSupport;
        SupportExtrusionMultP = profile.SupportExtrusionMultP ?? profile.DefaultSupportExtrusionMultP;
        SupportEWCoeff = profile.SupportEWCoeff ?? profile.DefaultSupportEWCoeff;
        SupportFillType = profile.SupportFillType ?? profile.DefaultSupportFillType;
        // Here the default member is nullable, and GetValueOrDefault turns a missing default into
        // the enum's zero value so the non-nullable property can be assigned.
        CurrentSupportType = profile.CurrentSupportType ?? profile.DefaultCurrentSupportType.GetValueOrDefault();
        CurrentNormalSupportStyle = profile.CurrentNormalSupportStyle ?? profile.DefaultCurrentNormalSupportStyle.GetValueOrDefault();
        SupportFillDensity = profile.SupportFillDensity ?? profile.DefaultSupportFillDensity;
        SupportFillAngle = profile.SupportFillAngle ?? profile.DefaultSupportFillAngle;
        SupportShellLoopsCount = profile.SupportShellLoopsCount ?? profile.DefaultSupportShellLoopsCount;
        SupportSpeed = profile.SupportSpeed ?? profile.DefaultSupportSpeed;
        SupportDoAirgaps = profile.SupportDoAirgaps ?? profile.DefaultSupportDoAirgaps;
        SupportAirGapTop = profile.SupportAirGapTop ?? profile.DefaultSupportAirGapTop;
        SupportAirGapBottom = profile.SupportAirGapBottom ?? profile.DefaultSupportAirGapBottom;
        SupportXYDistance = profile.SupportXYDistance ?? profile.DefaultSupportXYDistance;
        TreeSupportXYDistance = profile.TreeSupportXYDistance ?? profile.DefaultTreeSupportXYDistance;
        SupportExpansion = profile.SupportExpansion ?? profile.DefaultSupportExpansion;
        SelfSupportDistanceCoeff = profile.SelfSupportDistanceCoeff ?? profile.DefaultSelfSupportDistanceCoeff;
        
        // Wipe Tower
        
        GenerateInternalSupport = profile.GenerateInternalSupport ?? profile.DefaultGenerateInternalSupport;
        GenerateWipeTower = profile.GenerateWipeTower ?? profile.DefaultGenerateWipeTower;
        WipeTowerPosX = profile.WipeTowerPosX ?? profile.DefaultWipeTowerPosX;
        WipeTowerPosY = profile.WipeTowerPosY ?? profile.DefaultWipeTowerPosY;
        WipeTowerWidth = profile.WipeTowerWidth ?? profile.DefaultWipeTowerWidth;
        WipeTowerLength = profile.WipeTowerLength ?? profile.DefaultWipeTowerLength;
        WipeTowerLoopsCount = profile.WipeTowerLoopsCount ?? profile.DefaultWipeTowerLoopsCount;
        WipeTowerBrimLoopsCount = profile.WipeTowerBrimLoopsCount ?? profile.DefaultWipeTowerBrimLoopsCount;

        EnableArcFitting = profile.EnableArcFitting ?? profile.DefaultEnableArcFitting;
        IsSpiralVase = profile.IsSpiralVase ?? profile.DefaultIsSpiralVase;
    }
    /// <summary>
    /// Copies every stored property from another instance one to one, with no fallback, because the
    /// source already holds resolved values. Reads go through the virtual getters, so if the source
    /// overrides a getter, the overridden value is what this object stores. The derived ...UM
    /// properties are not copied; they recompute from the copied doubles. A new stored property
    /// needs a line in both SetFromProfile overloads, or it keeps its type default on the path that
    /// lacks one.
    /// </summary>
    private void SetFromProfile(ProfileTotalBase profile)
    {
        // Brim

        GenerateBrim = profile.GenerateBrim;
        GenerateBrimInHoles = profile.GenerateBrimInHoles;
        BrimEWCoeff = profile.BrimEWCoeff;
        BrimExtrusionMultP = profile.BrimExtrusionMultP;
        BrimLoops = profile.BrimLoops;
        BrimDistanceToPart = profile.BrimDistanceToPart;

        // FCellular

        InfillFCellularEW = profile.InfillFCellularEW;
        InfillFCellularExtrusionFPercent = profile.InfillFCellularExtrusionFPercent;
        InfillFCellularSpeedCoeff = profile.InfillFCellularSpeedCoeff;
        InfillFCellularMinSegmentLength = profile.InfillFCellularMinSegmentLength;
        InfillFCellularExtendIntoPerimeters = profile.InfillFCellularExtendIntoPerimeters;

        // PCellular

        InfillPCellularExtrusionMultP = profile.InfillPCellularExtrusionMultP;
        InfillPCellularEWCoeff = profile.InfillPCellularEWCoeff;
        InfillPCellularFillType = profile.InfillPCellularFillType;
        InfillPCellularFillDensity = profile.InfillPCellularFillDensity;
        InfillPCellularFillAngle = profile.InfillPCellularFillAngle;
        InfillPCellularFillAngleStep = profile.InfillPCellularFillAngleStep;
        InfillPCellularSpeed = profile.InfillPCellularSpeed;

        // Inset 0

        Inset0ExtrusionMultP = profile.Inset0ExtrusionMultP;
        Inset0EWCoeff = profile.Inset0EWCoeff;
        Inset0Count = profile.Inset0Count;
        Inset0Speed = profile.Inset0Speed;

        // Layer slice

        OuterContourExpansion = profile.OuterContourExpansion;
        HolesExpansion = profile.HolesExpansion;

        // First layer

        FLExtrusionMultP = profile.FLExtrusionMultP;
        FLEWCoeff = profile.FLEWCoeff;
        FLThickness = profile.FLThickness;
        FLSpeed = profile.FLSpeed;

        // FiberFL

        FiberFLExtrusionMultP = profile.FiberFLExtrusionMultP;
        FiberFLEWCoeff = profile.FiberFLEWCoeff;
        FiberFLThickness = profile.FiberFLThickness;
        FiberFLSpeedCoeff = profile.FiberFLSpeedCoeff;

        // Support interface

        GenerateSupportTopInterface = profile.GenerateSupportTopInterface;
        GenerateSupportBottomInterface = profile.GenerateSupportBottomInterface;
        SupportTopInterfaceLayerCount = profile.SupportTopInterfaceLayerCount;
        SupportBottomInterfaceLayerCount = profile.SupportBottomInterfaceLayerCount;
        SupportInterfaceExtrusionMultrP = profile.SupportInterfaceExtrusionMultrP;
        SupportInterfaceShellLoopsCount = profile.SupportInterfaceShellLoopsCount;
        SupportInterfaceEWCoeff = profile.SupportInterfaceEWCoeff;
        SupportInterfaceFillDensity = profile.SupportInterfaceFillDensity;
        SupportInterfaceSpeed = profile.SupportInterfaceSpeed;
        SupportInterfaceFillType = profile.SupportInterfaceFillType;

        // Slicing

        MacroLayerHeight = profile.MacroLayerHeight;
        Inset0RatioToMacro = profile.Inset0RatioToMacro;
        InsetXPRatioToMacro = profile.InsetXPRatioToMacro;
        InfillRatioToMacro = profile.InfillRatioToMacro;
        SupportThickRatioToMacro = profile.SupportThickRatioToMacro;

        // Avoid crossing

        DoZHop = profile.DoZHop;
        DoAvoidCrossingPerimeters = profile.DoAvoidCrossingPerimeters;
        AvoidCrossingInnerOffsetCoeff = profile.AvoidCrossingInnerOffsetCoeff;
        AvoidCrossingOuterOffsetCoeff = profile.AvoidCrossingOuterOffsetCoeff;
        DoRetractOnlyWhenCrossingPerimeters = profile.DoRetractOnlyWhenCrossingPerimeters;
        DoRetractOnLayerChange = profile.DoRetractOnLayerChange;

        // Ending

        DoCoastAtEnd = profile.DoCoastAtEnd;
        // Copies the resolved percentage, so the 97 initializer is replaced on the copy path as
        // well.
        WipeSpeedPercent = profile.WipeSpeedPercent;
        UseCurrentPrintSpeedForWipe = profile.UseCurrentPrintSpeedForWipe;
        DoWipeNozzle = profile.DoWipeNozzle;

        // Infill extension

        InfillExtensionIntoPerimeters = profile.InfillExtensionIntoPerimeters;

        // Temperature delay

        MinLayerTimeForSlowing = profile.MinLayerTimeForSlowing;
        TrimGapRatio = profile.TrimGapRatio;
        // The two strings are shared by reference, and since strings are immutable, neither object
        // can change the other's text through them.
        StartGCode = profile.StartGCode;
        EndGCode = profile.EndGCode;

        // Overhängender Druck

        GenerateOverhangInsets = profile.GenerateOverhangInsets;
        OverhangInsetPFlowMultiplier = profile.OverhangInsetPFlowMultiplier;
        OverhangInsetPSpeed = profile.OverhangInsetPSpeed;
        OverhangInfillTemperatureShift = profile.OverhangInfillTemperatureShift;

        // Overhang infill

        GenerateOverhangInfill = profile.GenerateOverhangInfill;
        OverhangInfillPExtrusionMult = profile.OverhangInfillPExtrusionMult;
        OverhangInfillPSpeed = profile.OverhangInfillPSpeed;
        OverhangInfillPFanSpeed = profile.OverhangInfillPFanSpeed;
        OverhangInfillPOverrideFanSpeed = profile.OverhangInfillPOverrideFanSpeed;

        // Perimeters

        UseClassicWallGenerator = profile.UseClassicWallGenerator;
        Resolution = profile.Resolution;
        MinWidthTopSurface = profile.MinWidthTopSurface;

        // Внешностены

        InsetXPExtrusionMultP = profile.InsetXPExtrusionMultP;
        InsetXPEWCoeff = profile.InsetXPEWCoeff;
        InsetXPCount = profile.InsetXPCount;
        InsetXPSpeed = profile.InsetXPSpeed;

        // Fiber

        FiberDoZHopAfterCut = profile.FiberDoZHopAfterCut;
        FiberPrintOrder = profile.FiberPrintOrder;

        // Fiber Speed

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

        // Fiber Infill

        GenerateFiberInfill = profile.GenerateFiberInfill;
        InfillFType = profile.InfillFType;

        // Rhombic

        InfillFRhombicFillDensity = profile.InfillFRhombicFillDensity;
        InfillFRhombicFirstRibAngle = profile.InfillFRhombicFirstRibAngle;
        InfillFRhombicSecondRibAngle = profile.InfillFRhombicSecondRibAngle;

        // Anisogrid

        InfillFAnisogridFillDensity = profile.InfillFAnisogridFillDensity;
        InfillFAnisogridFillAngle = profile.InfillFAnisogridFillAngle;
        InfillFAnisogridRibsAngle = profile.InfillFAnisogridRibsAngle;

        // Isogrid

        InfillFIsogridFillDensity = profile.InfillFIsogridFillDensity;
        InfillFIsogridFillAngle = profile.InfillFIsogridFillAngle;

        // FSolid

        InfillFSolidAngleList = profile.InfillFSolidAngleList;

        // Anisgogrid 2.0

        InfillFAnisogridRibPlacement = profile.InfillFAnisogridRibPlacement;

        // Tetragrid

        InfillFTetragridFillDensity = profile.InfillFTetragridFillDensity;
        InfillFTetragridFillAngle = profile.InfillFTetragridFillAngle;
        InfillFTetragridRibsAngle = profile.InfillFTetragridRibsAngle;
        InfillFTetragridSideAngle = profile.InfillFTetragridSideAngle;

        // FPerimeters

        GenerateFiberPerimeters = profile.GenerateFiberPerimeters;
        InsetFOuterCount = profile.InsetFOuterCount;
        InsetFInnerCount = profile.InsetFInnerCount;
        InsetXPOuterWithFiberCount = profile.InsetXPOuterWithFiberCount;
        InsetXPInnerWithFiberCount = profile.InsetXPInnerWithFiberCount;
        InsetXFEW = profile.InsetXFEW;
        InsetXFExtrusionFPercent = profile.InsetXFExtrusionFPercent;
        InsetXFSpeedCoeff = profile.InsetXFSpeedCoeff;
        MinimumPerimeterLength = profile.MinimumPerimeterLength;

        // Skirt

        GenerateSkirt = profile.GenerateSkirt;
        SkirtExtrusionMultP = profile.SkirtExtrusionMultP;
        SkirtDistance = profile.SkirtDistance;
        SkirtLoops = profile.SkirtLoops;

        // FSolid

        InfillFSolidEW = profile.InfillFSolidEW;
        InfillFSolidExtrusionFPercent = profile.InfillFSolidExtrusionFPercent;
        InfillFSolidSpeedCoeff = profile.InfillFSolidSpeedCoeff;
        InfillFSolidMinSegmentLength = profile.InfillFSolidMinSegmentLength;
        InfillFSolidExtendIntoPerimeters = profile.InfillFSolidExtendIntoPerimeters;

        // PSolid

        InfillPSolidExtrusionMultP = profile.InfillPSolidExtrusionMultP;
        InfillPSolidEWCoeff = profile.InfillPSolidEWCoeff;
        InfillSBottomTopLayerCount = profile.InfillSBottomTopLayerCount;
        InfillPSolidFillAngle = profile.InfillPSolidFillAngle;
        InfillPSolidFillAngleStep = profile.InfillPSolidFillAngleStep;
        InfillPSolidDoThinLayersOnTop = profile.InfillPSolidDoThinLayersOnTop;
        InfillPSolidSpeed = profile.InfillPSolidSpeed;

        // Support

        GenerateSupport = profile.GenerateSupport;
        SupportExtrusionMultP = profile.SupportExtrusionMultP;
        SupportEWCoeff = profile.SupportEWCoeff;
        SupportFillType = profile.SupportFillType;
        // Copied as already resolved values, so no GetValueOrDefault step is needed on this path.
        CurrentSupportType = profile.CurrentSupportType;
        CurrentNormalSupportStyle = profile.CurrentNormalSupportStyle;
        SupportFillDensity = profile.SupportFillDensity;
        SupportFillAngle = profile.SupportFillAngle;
        SupportShellLoopsCount = profile.SupportShellLoopsCount;
        SupportSpeed = profile.SupportSpeed;
        SupportDoAirgaps = profile.SupportDoAirgaps;
        SupportAirGapTop = profile.SupportAirGapTop;
        SupportAirGapBottom = profile.SupportAirGapBottom;
        SupportXYDistance = profile.SupportXYDistance;
        TreeSupportXYDistance = profile.TreeSupportXYDistance;
        SupportExpansion = profile.SupportExpansion;
        SelfSupportDistanceCoeff = profile.SelfSupportDistanceCoeff;

        // Wipe Tower

        GenerateInternalSupport = profile.GenerateInternalSupport;
        GenerateWipeTower = profile.GenerateWipeTower;
        WipeTowerPosX = profile.WipeTowerPosX;
        WipeTowerPosY = profile.WipeTowerPosY;
        WipeTowerWidth = profile.WipeTowerWidth;
        WipeTowerLength = profile.WipeTowerLength;
        WipeTowerLoopsCount = profile.WipeTowerLoopsCount;
        WipeTowerBrimLoopsCount = profile.WipeTowerBrimLoopsCount;

        EnableArcFitting = profile.EnableArcFitting;
        IsSpiralVase = profile.IsSpiralVase;
    }
    
    #endregion
}
