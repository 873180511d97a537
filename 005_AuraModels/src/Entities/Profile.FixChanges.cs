/*
 * Copies each override value that is set onto its matching base property of the Profile, then
 * calls ResetChanges. Every override is a property named like its target with Over appended, and
 * each one is tested for null. A null override leaves the base property as it was, and any other
 * value replaces it, after a cast, a .Value read or a direct assignment that matches the target's
 * type. The right-hand sides read only Over properties, so no copy depends on another, and
 * ResetChanges is called once, after all of them. FixChanges is virtual, so a derived class can
 * replace or extend this merge.
 */
using Aura2.Aura.Models.Enums;
using Aura2.SettingsDB.Enums;

namespace Aura.Models.Entities
{
    public partial class Profile
    {
        /// <summary>
        /// The result is produced in place: nothing is returned, and afterwards the base properties
        /// hold the merged values. Only null counts as "no override". An override equal to the
        /// current base value is still assigned, so the outcome is unchanged but the property
        /// setter still runs.
        /// </summary>
        public virtual void FixChanges()
        {
            // NameOver is assigned as is, with no cast or .Value, so Name must accept NameOver's
            // own type. If NameOver holds any value, Name takes it. If NameOver is null, Name
            // keeps whatever it held before the call.
            if (NameOver != null) Name = NameOver;
            // The explicit (bool) cast unwraps the override. On a nullable bool the cast throws
            // InvalidOperationException when there is no value, and that is why each cast in this
            // method sits behind its own null test. Example: IsUniversal true and IsUniversalOver
            // false give IsUniversal false, because false is a value, not null.
            if (IsUniversalOver != null) IsUniversal = (bool)IsUniversalOver;
            if (GenerateBrimOver != null) GenerateBrim = (bool)GenerateBrimOver;
            if (GenerateBrimInHolesOver != null) GenerateBrimInHoles = (bool)GenerateBrimInHolesOver;
            // Double overrides are unwrapped the same way, so a BrimEWCoeffOver of 1.2 makes
            // BrimEWCoeff exactly 1.2. No range check is made here. A zero or negative override
            // passes straight through to the base property, and any limits are applied elsewhere.
            if (BrimEWCoeffOver != null) BrimEWCoeff = (double)BrimEWCoeffOver;
            if (BrimExtrusionMultPOver != null) BrimExtrusionMultP = (double)BrimExtrusionMultPOver;
            // With BrimLoops 2 and BrimLoopsOver 5 the result is 5. With BrimLoopsOver null it
            // stays 2. A zero override is a value, so it also replaces the base count.
            if (BrimLoopsOver != null) BrimLoops = (int)BrimLoopsOver;
            if (BrimDistanceToPartOver != null) BrimDistanceToPart = (double)BrimDistanceToPartOver;

            // The five InfillFCellular values are copied one by one with no cross-checks, so one
            // override can be set without its neighbours. For example, if only
            // InfillFCellularSpeedCoeffOver is set, the other four InfillFCellular base values
            // stay unchanged.
            if (InfillFCellularEWOver != null) InfillFCellularEW = (double)InfillFCellularEWOver;
            if (InfillFCellularExtrusionFPercentOver != null)
                InfillFCellularExtrusionFPercent = (double)InfillFCellularExtrusionFPercentOver;
            if (InfillFCellularSpeedCoeffOver != null) InfillFCellularSpeedCoeff = (double)InfillFCellularSpeedCoeffOver;
            if (InfillFCellularMinSegmentLengthOver != null) InfillFCellularMinSegmentLength = (double)InfillFCellularMinSegmentLengthOver;
            if (InfillFCellularExtendIntoPerimetersOver != null) InfillFCellularExtendIntoPerimeters = (double)InfillFCellularExtendIntoPerimetersOver;

            if (InfillPCellularExtrusionMultPOver != null) InfillPCellularExtrusionMultP = (double)InfillPCellularExtrusionMultPOver;
            if (InfillPCellularEWCoeffOver != null) InfillPCellularEWCoeff = (double)InfillPCellularEWCoeffOver;
            // The cast turns the stored override into InfillType, the type of the base property. A
            // C# enum cast does not check that the number matches a defined member, so if the
            // override holds an integer type, any integer passes through unchecked.
            if (InfillPCellularFillTypeOver != null) InfillPCellularFillType = (InfillType)InfillPCellularFillTypeOver;
            // Fill density is cast to int here, while the angles below are cast to double. When
            // either type changes, each cast must follow its own target property.
            if (InfillPCellularFillDensityOver != null) InfillPCellularFillDensity = (int)InfillPCellularFillDensityOver;
            if (InfillPLateralGridAngle1DegreeOver != null) InfillPLateralGridAngle1Degree = (double)InfillPLateralGridAngle1DegreeOver;
            if (InfillPLateralGridAngle2DegreeOver != null) InfillPLateralGridAngle2Degree = (double)InfillPLateralGridAngle2DegreeOver;
            if (InfillPLateralTrianglesSideAngleDegreeOver != null) InfillPLateralTrianglesSideAngleDegree = (double)InfillPLateralTrianglesSideAngleDegreeOver;
            if (InfillPLateralHoneycombOverhangAngleDegreeOver != null) InfillPLateralHoneycombOverhangAngleDegree = (double)InfillPLateralHoneycombOverhangAngleDegreeOver;
            if (InfillPOctahedralCellsSideAngleDegreeOver != null) InfillPOctahedralCellsSideAngleDegree = (double)InfillPOctahedralCellsSideAngleDegreeOver;
            if (InfillPOctahedralCellsMinLayerOverlapPercentOver != null) InfillPOctahedralCellsMinLayerOverlapPercent = (double)InfillPOctahedralCellsMinLayerOverlapPercentOver;
            if (InfillPCuboidalCellsHeightRatioOver != null) InfillPCuboidalCellsHeightRatio = (double)InfillPCuboidalCellsHeightRatioOver;
            if (InfillPCellularFillAngleOver != null) InfillPCellularFillAngle = (double)InfillPCellularFillAngleOver;
            if (InfillPCellularFillAngleStepOver != null) InfillPCellularFillAngleStep = (double)InfillPCellularFillAngleStepOver;
            if (InfillPCellularSpeedOver != null) InfillPCellularSpeed = (int)InfillPCellularSpeedOver;

            // The Inset0 values are copied independently of the InsetXP values further down, so
            // overriding one group never changes the other. For example, Inset0CountOver 2 changes
            // Inset0Count to 2 and leaves InsetXPCount as it was.
            if (Inset0PrintOrderOver != null) Inset0PrintOrder = (int)Inset0PrintOrderOver;
            if (Inset0ExtrusionMultPOver != null) Inset0ExtrusionMultP = (double)Inset0ExtrusionMultPOver;
            if (Inset0EWCoeffOver != null) Inset0EWCoeff = (double)Inset0EWCoeffOver;
            if (Inset0CountOver != null) Inset0Count = (int)Inset0CountOver;
            if (Inset0SpeedOver != null) Inset0Speed = (int)Inset0SpeedOver;

            // The expansion values are plain doubles with no sign check, so a negative override is
            // copied exactly like a positive one.
            if (OuterContourExpansionOver != null) OuterContourExpansion = (double)OuterContourExpansionOver;
            if (HolesExpansionOver != null) HolesExpansion = (double)HolesExpansionOver;
            if (FLExtrusionMultPOver != null) FLExtrusionMultP = (double)FLExtrusionMultPOver;
            if (FLEWCoeffOver != null) FLEWCoeff = (double)FLEWCoeffOver;
            if (FLThicknessOver != null) FLThickness = (double)FLThicknessOver;
            if (FLSpeedOver != null) FLSpeed = (int)FLSpeedOver;
            // A flag and the layer count it goes with are separate overrides. Setting
            // GenerateSupportTopInterfaceOver to false does not clear
            // SupportTopInterfaceLayerCount, and setting only the count leaves the flag as it was.
            if (GenerateSupportTopInterfaceOver != null) GenerateSupportTopInterface = (bool)GenerateSupportTopInterfaceOver;
            if (GenerateSupportBottomInterfaceOver != null) GenerateSupportBottomInterface = (bool)GenerateSupportBottomInterfaceOver;
            if (SupportTopInterfaceLayerCountOver != null) SupportTopInterfaceLayerCount = (int)SupportTopInterfaceLayerCountOver;
            if (SupportBottomInterfaceLayerCountOver != null) SupportBottomInterfaceLayerCount = (int)SupportBottomInterfaceLayerCountOver;
            if (SupportInterfaceExtrusionMultrPOver != null) SupportInterfaceExtrusionMultrP = (double)SupportInterfaceExtrusionMultrPOver;
            if (SupportInterfaceShellLoopsCountOver != null) SupportInterfaceShellLoopsCount = (int)SupportInterfaceShellLoopsCountOver;
            if (SupportInterfaceEWCoeffOver != null) SupportInterfaceEWCoeff = (double)SupportInterfaceEWCoeffOver;
            if (SupportInterfaceFillDensityOver != null) SupportInterfaceFillDensity = (int)SupportInterfaceFillDensityOver;
            if (SupportInterfaceSpeedOver != null) SupportInterfaceSpeed = (int)SupportInterfaceSpeedOver;
            // The target type here has the same name as the property, so the cast names the enum
            // type, not the property.
            if (TreeInterfaceSupportInfillTypeOver != null) TreeInterfaceSupportInfillType = (TreeInterfaceSupportInfillType)TreeInterfaceSupportInfillTypeOver;

            // The layer height and the four ratio values are copied separately. An override of
            // MacroLayerHeight does not rescale the ratios, and each ratio stays an int: a ratio
            // override of 3 gives exactly 3.
            if (MacroLayerHeightOver != null) MacroLayerHeight = (double)MacroLayerHeightOver;
            if (Inset0RatioToMacroOver != null) Inset0RatioToMacro = (int)Inset0RatioToMacroOver;
            if (InsetXPRatioToMacroOver != null) InsetXPRatioToMacro = (int)InsetXPRatioToMacroOver;
            if (InfillRatioToMacroOver != null) InfillRatioToMacro = (int)InfillRatioToMacroOver;
            if (SupportThickRatioToMacroOver != null) SupportThickRatioToMacro = (int)SupportThickRatioToMacroOver;

            // Each Do flag has its own line, so a profile can override one switch and inherit the
            // rest. For example, DoZHopOver true with DoAvoidCrossingPerimetersOver null sets
            // DoZHop and leaves DoAvoidCrossingPerimeters unchanged.
            if (DoZHopOver != null) DoZHop = (bool)DoZHopOver;

            if (DoAvoidCrossingPerimetersOver != null) DoAvoidCrossingPerimeters = (bool)DoAvoidCrossingPerimetersOver;

            // The inner and outer offset coefficients are unrelated here. Neither is checked
            // against the other or against DoAvoidCrossingPerimeters, so one can be set while the
            // flag stays false.
            if (AvoidCrossingInnerOffsetCoeffOver != null) AvoidCrossingInnerOffsetCoeff = (double)AvoidCrossingInnerOffsetCoeffOver;

            if (AvoidCrossingOuterOffsetCoeffOver != null) AvoidCrossingOuterOffsetCoeff = (double)AvoidCrossingOuterOffsetCoeffOver;

            if (DoRetractOnlyWhenCrossingPerimetersOver != null) DoRetractOnlyWhenCrossingPerimeters = (bool)DoRetractOnlyWhenCrossingPerimetersOver;

            if (DoRetractOnLayerChangeOver != null) DoRetractOnLayerChange = (bool)DoRetractOnLayerChangeOver;

            if (DoCoastAtEndOver != null) DoCoastAtEnd = (bool)DoCoastAtEndOver;

            if (DoWipeNozzleOver != null) DoWipeNozzle = (bool)DoWipeNozzleOver;

            if (InfillExtensionIntoPerimetersOver != null) InfillExtensionIntoPerimeters = (double)InfillExtensionIntoPerimetersOver;

            // The time threshold is cast to int and the minimum speed two lines below to double.
            // The enable flag between them is separate, so overriding the threshold alone does not
            // switch on EnableSlowDownAtShortPrintTimeLayer.
            if (MinLayerTimeForSlowingOver != null) MinLayerTimeForSlowing = (int)MinLayerTimeForSlowingOver;
            if (EnableSlowDownAtShortPrintTimeLayerOver != null)
                EnableSlowDownAtShortPrintTimeLayer = (bool)EnableSlowDownAtShortPrintTimeLayerOver;
            if (MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver != null)
                MinPrintSpeedForSlowDownAtShortPrintTimeLayer = (double)MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver;

            if (TrimGapRatioOver != null) TrimGapRatio = (double)TrimGapRatioOver;

            // These three overrides are assigned without a cast, like Name, so each one's type
            // already equals its target's. Any non-null value replaces the base text-bearing
            // property, whatever it contains.
            if (StartGCodeOver != null) StartGCode = StartGCodeOver;
            if (EndGCodeOver != null) EndGCode = EndGCodeOver;
            if (DescriptionOver != null) Description = DescriptionOver;

            // The overhang inset flag, flow multiplier and speed are copied independently. Setting
            // only OverhangInsetPSpeedOver to 20 gives OverhangInsetPSpeed 20 and leaves
            // GenerateOverhangInsets as before.
            if (GenerateOverhangInsetsOver != null) GenerateOverhangInsets = (bool)GenerateOverhangInsetsOver;
            if (OverhangInsetPFlowMultiplierOver != null) OverhangInsetPFlowMultiplier = (double)OverhangInsetPFlowMultiplierOver;
            if (OverhangInsetPSpeedOver != null) OverhangInsetPSpeed = (int)OverhangInsetPSpeedOver;

            if (GenerateOverhangInfillOver != null) GenerateOverhangInfill = (bool)GenerateOverhangInfillOver;
            // The temperature shift is an int copied with no sign or range check, so a negative
            // shift such as -5 is stored as -5.
            if (OverhangInfillTemperatureShiftOver != null) OverhangInfillTemperatureShift = (int)OverhangInfillTemperatureShiftOver;
            if (OverhangInfillPExtrusionMultOver != null) OverhangInfillPExtrusionMult = (double)OverhangInfillPExtrusionMultOver;
            if (OverhangInfillPSpeedOver != null) OverhangInfillPSpeed = (int)OverhangInfillPSpeedOver;
            if (OverhangInfillPFanSpeedOver != null) OverhangInfillPFanSpeed = (int)OverhangInfillPFanSpeedOver;
            // OverhangInfillPOverrideFanSpeed and OverhangInfillPFanSpeed are separate overrides.
            // A fan speed override is copied even if the bool that goes with it stays false.
            if (OverhangInfillPOverrideFanSpeedOver != null) OverhangInfillPOverrideFanSpeed = (bool)OverhangInfillPOverrideFanSpeedOver;
            
            if (InsetXPExtrusionMultPOver != null) InsetXPExtrusionMultP = (double)InsetXPExtrusionMultPOver;
            if (InsetXPEWCoeffOver != null) InsetXPEWCoeff = (double)InsetXPEWCoeffOver;
            if (InsetXPCountOver != null) InsetXPCount = (int)InsetXPCountOver;
            if (InsetXPSpeedOver != null) InsetXPSpeed = (int)InsetXPSpeedOver;

            // The Max, Min and MinLimit speeds for the Start, Normal and Finish stages are nine
            // separate int copies with no ordering check. With a base FiberStartMaxSpeed of 50 and
            // a FiberStartMinSpeedOver of 60, the result holds a minimum above the maximum.
            if (FiberDoZHopAfterCutOver != null) FiberDoZHopAfterCut = (bool)FiberDoZHopAfterCutOver;
            // FiberPrintOrder is converted by an enum cast, so the same unchecked-member rule as
            // the other enum casts applies.
            if (FiberPrintOrderOver != null) FiberPrintOrder = (FiberPrintOrder)FiberPrintOrderOver;
            if (FiberStartMaxSpeedOver != null) FiberStartMaxSpeed = (int)FiberStartMaxSpeedOver;
            if (FiberStartMinSpeedOver != null) FiberStartMinSpeed = (int)FiberStartMinSpeedOver;
            if (FiberStartMinLimitSpeedOver != null) FiberStartMinLimitSpeed = (int)FiberStartMinLimitSpeedOver;
            if (FiberNormalMaxSpeedOver != null) FiberNormalMaxSpeed = (int)FiberNormalMaxSpeedOver;
            if (FiberNormalMinSpeedOver != null) FiberNormalMinSpeed = (int)FiberNormalMinSpeedOver;
            if (FiberNormalMinLimitSpeedOver != null) FiberNormalMinLimitSpeed = (int)FiberNormalMinLimitSpeedOver;
            if (FiberFinishMaxSpeedOver != null) FiberFinishMaxSpeed = (int)FiberFinishMaxSpeedOver;
            if (FiberFinishMinSpeedOver != null) FiberFinishMinSpeed = (int)FiberFinishMinSpeedOver;
            if (FiberFinishMinLimitSpeedOver != null) FiberFinishMinLimitSpeed = (int)FiberFinishMinLimitSpeedOver;
            // The override flag for correction speed and the two correction doubles are
            // independent, so CorrectionMoveSpeed is copied whether or not
            // OverrideCorrectionSegmentSpeed ends up true.
            if (OverrideCorrectionSegmentSpeedOver != null) OverrideCorrectionSegmentSpeed = (bool)OverrideCorrectionSegmentSpeedOver;
            if (CorrectionMoveSpeedOver != null) CorrectionMoveSpeed = (double)CorrectionMoveSpeedOver;
            if (CorrectionMoveFiberFeedrateOver != null) CorrectionMoveFiberFeedrate = (double)CorrectionMoveFiberFeedrateOver;
            if (FiberMinRadiusOver != null) FiberMinRadius = (double)FiberMinRadiusOver;
            if (FiberMaxArcSegmentLengthOver != null) FiberMaxArcSegmentLength = (double)FiberMaxArcSegmentLengthOver;
            if (FiberStartLengthOver != null) FiberStartLength = (double)FiberStartLengthOver;
            if (FiberSlowLengthOver != null) FiberSlowLength = (double)FiberSlowLengthOver;
            if (FiberTensionLengthOver != null) FiberTensionLength = (double)FiberTensionLengthOver;
            if (FiberTensionFeedrateOver != null) FiberTensionFeedrate = (double)FiberTensionFeedrateOver;
            if (FiberTensionReleaseFractionOver != null) FiberTensionReleaseFraction = (double)FiberTensionReleaseFractionOver;
            if (FiberAfterCutExtrusionMultPOver != null) FiberAfterCutExtrusionMultP = (double)FiberAfterCutExtrusionMultPOver;
            if (GenerateFiberInfillOver != null) GenerateFiberInfill = (bool)GenerateFiberInfillOver;
            // InfillFType is copied like the per-pattern values below it, and none of those
            // depends on it here. Overriding the type still copies the density and angles of every
            // other pattern that has an override set.
            if (InfillFTypeOver != null) InfillFType = (FiberInfillType)InfillFTypeOver;
            // The rib and fill angles in these pattern groups are cast to int, unlike the double
            // angles of the plastic infill groups, so fractional degrees are not representable in
            // these targets.
            if (InfillFRhombicFillDensityOver != null) InfillFRhombicFillDensity = (int)InfillFRhombicFillDensityOver;
            if (InfillFRhombicFirstRibAngleOver != null) InfillFRhombicFirstRibAngle = (int)InfillFRhombicFirstRibAngleOver;
            if (InfillFRhombicSecondRibAngleOver != null) InfillFRhombicSecondRibAngle = (int)InfillFRhombicSecondRibAngleOver;
            if (InfillFAnisogridFillDensityOver != null) InfillFAnisogridFillDensity = (int)InfillFAnisogridFillDensityOver;
            if (InfillFAnisogridFillAngleOver != null) InfillFAnisogridFillAngle = (int)InfillFAnisogridFillAngleOver;
            if (InfillFAnisogridRibsAngleOver != null) InfillFAnisogridRibsAngle = (int)InfillFAnisogridRibsAngleOver;
            if (InfillFIsogridFillDensityOver != null) InfillFIsogridFillDensity = (int)InfillFIsogridFillDensityOver;
            if (InfillFIsogridFillAngleOver != null) InfillFIsogridFillAngle = (int)InfillFIsogridFillAngleOver;
            if (InfillFTetragridFillDensityOver != null) InfillFTetragridFillDensity = (int)InfillFTetragridFillDensityOver;
            if (InfillFTetragridFillAngleOver != null) InfillFTetragridFillAngle = (int)InfillFTetragridFillAngleOver;
            if (InfillFTetragridRibsAngleOver != null) InfillFTetragridRibsAngle = (int)InfillFTetragridRibsAngleOver;
            if (InfillFTetragridSideAngleOver != null) InfillFTetragridSideAngle = (int)InfillFTetragridSideAngleOver;
            // The angle list is assigned without a cast, so its type equals the base property's
            // type. A non-null list replaces the base value as a whole; its elements are not
            // merged.
            if (InfillFSolidAngleListOver != null) InfillFSolidAngleList = InfillFSolidAngleListOver;
            // The rib placement is converted by an enum cast, placed after the list but
            // independent of it.
            if (InfillFAnisogridRibPlacementOver != null) InfillFAnisogridRibPlacement = (AnisogridRibPlacement)InfillFAnisogridRibPlacementOver;

            // The fiber perimeter flag and the outer and inner inset counts are copied separately.
            // A count override of 0 is a value and replaces the base count.
            if (GenerateFiberPerimetersOver != null) GenerateFiberPerimeters = (bool)GenerateFiberPerimetersOver;
            if (InsetFOuterCountOver != null) InsetFOuterCount = (int)InsetFOuterCountOver;
            if (InsetFInnerCountOver != null) InsetFInnerCount = (int)InsetFInnerCountOver;

            // These are separate fields from InsetXPCount above, so an InsetXPCountOver does not
            // touch the with-fiber counts, and the reverse holds too.
            if (InsetXPOuterWithFiberCountOver != null) InsetXPOuterWithFiberCount = (int)InsetXPOuterWithFiberCountOver;
            if (InsetXPInnerWithFiberCountOver != null) InsetXPInnerWithFiberCount = (int)InsetXPInnerWithFiberCountOver;
            if (InsetXFEWOver != null) InsetXFEW = (double)InsetXFEWOver;
            if (InsetXFExtrusionFPercentOver != null) InsetXFExtrusionFPercent = (double)InsetXFExtrusionFPercentOver;
            if (InsetXFSpeedCoeffOver != null) InsetXFSpeedCoeff = (double)InsetXFSpeedCoeffOver;

            // A single double copy that is not grouped with any other field.
            if (MinimumPerimeterLengthOver != null) MinimumPerimeterLength = (double)MinimumPerimeterLengthOver;

            // The skirt flag, multiplier, distance and loop count are independent. SkirtLoopsOver
            // 3 sets SkirtLoops to 3 even when GenerateSkirt stays false.
            if (GenerateSkirtOver != null) GenerateSkirt = (bool)GenerateSkirtOver;
            if (SkirtExtrusionMultPOver != null) SkirtExtrusionMultP = (double)SkirtExtrusionMultPOver;
            if (SkirtDistanceOver != null) SkirtDistance = (double)SkirtDistanceOver;
            if (SkirtLoopsOver != null) SkirtLoops = (int)SkirtLoopsOver;


            // The InfillFSolid group uses the same five suffixes as the InfillFCellular group near
            // the top, but the two groups are separate fields. An override in one never reaches
            // the other.
            if (InfillFSolidEWOver != null) InfillFSolidEW = (double)InfillFSolidEWOver;
            if (InfillFSolidExtrusionFPercentOver != null)
                InfillFSolidExtrusionFPercent = (double)InfillFSolidExtrusionFPercentOver;
            if (InfillFSolidSpeedCoeffOver != null) InfillFSolidSpeedCoeff = (double)InfillFSolidSpeedCoeffOver;
            if (InfillFSolidMinSegmentLengthOver != null) InfillFSolidMinSegmentLength = (double)InfillFSolidMinSegmentLengthOver;
            if (InfillFSolidExtendIntoPerimetersOver != null) InfillFSolidExtendIntoPerimeters = (double)InfillFSolidExtendIntoPerimetersOver;
            if (InfillPSolidExtrusionMultPOver != null) InfillPSolidExtrusionMultP = (double)InfillPSolidExtrusionMultPOver;
            if (InfillPSolidEWCoeffOver != null) InfillPSolidEWCoeff = (double)InfillPSolidEWCoeffOver;
            // InfillSBottomTopLayerCount is a different field from InfillSTopLayerCount and
            // InfillSBottomLayerCount, which are copied much further down. Setting one override
            // does not affect the other two.
            if (InfillSBottomTopLayerCountOver != null) InfillSBottomTopLayerCount = (int)InfillSBottomTopLayerCountOver;
            if (InfillPSolidFillAngleOver != null) InfillPSolidFillAngle = (double)InfillPSolidFillAngleOver;
            if (InfillPSolidFillAngleStepOver != null) InfillPSolidFillAngleStep = (double)InfillPSolidFillAngleStepOver;
            if (InfillPSolidDoThinLayersOnTopOver != null) InfillPSolidDoThinLayersOnTop = (bool)InfillPSolidDoThinLayersOnTopOver;
            if (InfillPSolidSpeedOver != null) InfillPSolidSpeed = (int)InfillPSolidSpeedOver;


            // Each skin block has its own pattern, multiplier, width coefficient, speed, angle and
            // extend ratio. When a field is added to one block, the others are not covered by it
            // and need their own lines.
            if (TopMostSkinInfillPatternOver != null) TopMostSkinInfillPattern = (SolidInfillType)TopMostSkinInfillPatternOver;
            if (TopMostSkinExtrusionMultPOver != null) TopMostSkinExtrusionMultP = (double)TopMostSkinExtrusionMultPOver;
            if (TopMostSkinEWCoeffOver != null) TopMostSkinEWCoeff = (double)TopMostSkinEWCoeffOver;
            if (TopMostSkinSpeedOver != null) TopMostSkinSpeed = (int)TopMostSkinSpeedOver;
            if (TopMostSkinInfillAngleOver != null) TopMostSkinInfillAngle = (double)TopMostSkinInfillAngleOver;
            if (TopMostSkinInfillExtendIntoPerimeterRatioOver != null)
                TopMostSkinInfillExtendIntoPerimeterRatio = (double)TopMostSkinInfillExtendIntoPerimeterRatioOver;
            // The TopIntermediate block repeats the TopMost structure with separate overrides.
            // TopMostSkinSpeedOver 30 leaves TopIntermediateSkinSpeed unchanged.
            if (TopIntermediateSkinInfillPatternOver != null) TopIntermediateSkinInfillPattern = (SolidInfillType)TopIntermediateSkinInfillPatternOver;
            if (TopIntermediateSkinExtrusionMultPOver != null) TopIntermediateSkinExtrusionMultP = (double)TopIntermediateSkinExtrusionMultPOver;
            if (TopIntermediateSkinEWCoeffOver != null) TopIntermediateSkinEWCoeff = (double)TopIntermediateSkinEWCoeffOver;
            if (TopIntermediateSkinSpeedOver != null) TopIntermediateSkinSpeed = (int)TopIntermediateSkinSpeedOver;
            if (TopIntermediateSkinInfillAngleOver != null) TopIntermediateSkinInfillAngle = (double)TopIntermediateSkinInfillAngleOver;
            if (TopIntermediateSkinInfillExtendIntoPerimeterRatioOver != null)
                TopIntermediateSkinInfillExtendIntoPerimeterRatio = (double)TopIntermediateSkinInfillExtendIntoPerimeterRatioOver;

            // The Bottom block has no EWMM or angle-step value, unlike the BottomMost and
            // BottomIntermediate blocks below it, so a copy for those would need new lines.
            if (BottomSkinInfillPatternOver != null) BottomSkinInfillPattern = (SolidInfillType)BottomSkinInfillPatternOver;
            if (BottomSkinExtrusionMultPOver != null) BottomSkinExtrusionMultP = (double)BottomSkinExtrusionMultPOver;
            if (BottomSkinEWCoeffOver != null) BottomSkinEWCoeff = (double)BottomSkinEWCoeffOver;
            if (BottomSkinSpeedOver != null) BottomSkinSpeed = (int)BottomSkinSpeedOver;
            if (BottomSkinInfillAngleOver != null) BottomSkinInfillAngle = (double)BottomSkinInfillAngleOver;
            if (BottomSkinInfillExtendIntoPerimeterRatioOver != null)
                BottomSkinInfillExtendIntoPerimeterRatio = (double)BottomSkinInfillExtendIntoPerimeterRatioOver;
            // The two nozzle radius values sit between skin blocks, but placement has no effect,
            // because no line here reads a value written by another.
            if (NozzleContactRadiusOver != null) NozzleContactRadius = (double)NozzleContactRadiusOver;
            if (NozzleContactRadiusExtendedOver != null) NozzleContactRadiusExtended = (double)NozzleContactRadiusExtendedOver;
            if (BottomMostSkinInfillPatternOver != null) BottomMostSkinInfillPattern = (SolidInfillType)BottomMostSkinInfillPatternOver;
            if (BottomMostSkinExtrusionMultPOver != null) BottomMostSkinExtrusionMultP = (double)BottomMostSkinExtrusionMultPOver;
            if (BottomMostSkinEWCoeffOver != null) BottomMostSkinEWCoeff = (double)BottomMostSkinEWCoeffOver;
            // EWMM and EWCoeff are both copied when set, and nothing here keeps them consistent
            // with each other.
            if (BottomMostSkinEWMMOver != null) BottomMostSkinEWMM = (double)BottomMostSkinEWMMOver;
            if (BottomMostSkinSpeedOver != null) BottomMostSkinSpeed = (int)BottomMostSkinSpeedOver;
            if (BottomMostSkinInfillAngleOver != null) BottomMostSkinInfillAngle = (double)BottomMostSkinInfillAngleOver;
            if (BottomMostSkinInfillExtendIntoPerimeterRatioOver != null)
                BottomMostSkinInfillExtendIntoPerimeterRatio = (double)BottomMostSkinInfillExtendIntoPerimeterRatioOver;
            // The BottomIntermediate block is the only skin block here with its own angle step.
            // Its extend-ratio line is wrapped across lines but is a single assignment.
            if (BottomIntermediateSkinInfillPatternOver != null)
                BottomIntermediateSkinInfillPattern = (SolidInfillType)BottomIntermediateSkinInfillPatternOver;
            if (BottomIntermediateSkinExtrusionMultPOver != null)
                BottomIntermediateSkinExtrusionMultP = (double)BottomIntermediateSkinExtrusionMultPOver;
            if (BottomIntermediateSkinEWCoeffOver != null) BottomIntermediateSkinEWCoeff = (double)BottomIntermediateSkinEWCoeffOver;
            if (BottomIntermediateSkinEWMMOver != null) BottomIntermediateSkinEWMM = (double)BottomIntermediateSkinEWMMOver;
            if (BottomIntermediateSkinSpeedOver != null) BottomIntermediateSkinSpeed = (int)BottomIntermediateSkinSpeedOver;
            if (BottomIntermediateSkinInfillAngleOver != null) BottomIntermediateSkinInfillAngle = (double)BottomIntermediateSkinInfillAngleOver;
            if (BottomIntermediateSkinInfillAngleStepOver != null)
                BottomIntermediateSkinInfillAngleStep = (double)BottomIntermediateSkinInfillAngleStepOver;
            if (BottomIntermediateSkinInfillExtendIntoPerimeterRatioOver != null)
                BottomIntermediateSkinInfillExtendIntoPerimeterRatio = (double)
                    BottomIntermediateSkinInfillExtendIntoPerimeterRatioOver;

            // The Bridge block follows the BottomMost shape, with EWMM but no angle step.
            if (BridgeInfillPatternOver != null) BridgeInfillPattern = (SolidInfillType)BridgeInfillPatternOver;
            if (BridgeExtrusionMultPOver != null) BridgeExtrusionMultP = (double)BridgeExtrusionMultPOver;
            if (BridgeEWCoeffOver != null) BridgeEWCoeff = (double)BridgeEWCoeffOver;
            if (BridgeEWMMOver != null) BridgeEWMM = (double)BridgeEWMMOver;
            if (BridgeSpeedOver != null) BridgeSpeed = (int)BridgeSpeedOver;
            if (BridgeInfillAngleOver != null) BridgeInfillAngle = (double)BridgeInfillAngleOver;
            if (BridgeInfillExtendIntoPerimeterRatioOver != null)
                BridgeInfillExtendIntoPerimeterRatio = (double)BridgeInfillExtendIntoPerimeterRatioOver;


            // The Overhang block repeats that shape and is followed by five speeds keyed by
            // percentage.
            if (OverhangInfillPatternOver != null) OverhangInfillPattern = (SolidInfillType)OverhangInfillPatternOver;
            if (OverhangExtrusionMultPOver != null) OverhangExtrusionMultP = (double)OverhangExtrusionMultPOver;
            if (OverhangEWCoeffOver != null) OverhangEWCoeff = (double)OverhangEWCoeffOver;
            if (OverhangEWMMOver != null) OverhangEWMM = (double)OverhangEWMMOver;
            if (OverhangSpeedOver != null) OverhangSpeed = (int)OverhangSpeedOver;
            // The speeds for 10, 25, 50, 75 and 100 percent are five independent int copies with
            // no monotonic check. An override of 40 at 10 percent, with a base of 30 at 25
            // percent, is kept as given.
            if (Percent10OverhangSpeedOver != null) Percent10OverhangSpeed = (int)Percent10OverhangSpeedOver;
            if (Percent25OverhangSpeedOver != null) Percent25OverhangSpeed = (int)Percent25OverhangSpeedOver;
            if (Percent50OverhangSpeedOver != null) Percent50OverhangSpeed = (int)Percent50OverhangSpeedOver;
            if (Percent75OverhangSpeedOver != null) Percent75OverhangSpeed = (int)Percent75OverhangSpeedOver;
            if (Percent100OverhangSpeedOver != null) Percent100OverhangSpeed = (int)Percent100OverhangSpeedOver;
            // The two slowdown flags are separate from the five speeds above, so those speeds are
            // copied even if both flags stay false.
            if (EnableSlowDownAtOverhangOver != null) EnableSlowDownAtOverhang = (bool)EnableSlowDownAtOverhangOver;
            if (EnableSlowDownAtPredictedWallCurlOver != null)
                EnableSlowDownAtPredictedWallCurl = (bool)EnableSlowDownAtPredictedWallCurlOver;
            // The smoothing flag and its coefficient are copied independently, and the coefficient
            // has no range check.
            if (EnableWallSpeedSmoothingOver != null) EnableWallSpeedSmoothing = (bool)EnableWallSpeedSmoothingOver;
            if (WallSpeedSmoothingCoefficientOver != null) WallSpeedSmoothingCoefficient = (double)WallSpeedSmoothingCoefficientOver;

            // The height slowdown flag, start height and start speed, and end height and end speed
            // are split by the wipe lines, but each is copied on its own. No check keeps the start
            // height below the end height.
            if (EnableHeightSlowdownOver != null) EnableHeightSlowdown = (bool)EnableHeightSlowdownOver;
            if (SlowdownStartHeightOver != null) SlowdownStartHeight = (double)SlowdownStartHeightOver;
            // The type pattern succeeds only when the override holds a double, and it binds that
            // value. This does the null test and the unwrap with a single read of
            // WipeSpeedPercentOver.
            if (WipeSpeedPercentOver is double wipeSpeedOverCasted) WipeSpeedPercent = wipeSpeedOverCasted;
            // The same pattern form, for a bool. A false override still matches and is copied,
            // because only a missing value fails the test.
            if (UseCurrentPrintSpeedForWipeOver is bool useCurrentPrintSpeedForWipeOverCasted)
                UseCurrentPrintSpeedForWipe = useCurrentPrintSpeedForWipeOverCasted;
            if (SlowdownStartSpeedOver != null) SlowdownStartSpeed = (double)SlowdownStartSpeedOver;
            if (SlowdownEndHeightOver != null) SlowdownEndHeight = (double)SlowdownEndHeightOver;
            if (SlowdownEndSpeedOver != null) SlowdownEndSpeed = (double)SlowdownEndSpeedOver;
            // The overhang infill angle and extend ratio close the Overhang block that began above
            // the speed lines.
            if (OverhangInfillAngleOver != null) OverhangInfillAngle = (double)OverhangInfillAngleOver;
            if (OverhangInfillExtendIntoPerimeterRatioOver != null)
                OverhangInfillExtendIntoPerimeterRatio = (double)OverhangInfillExtendIntoPerimeterRatioOver;


            // ReplaceFiberPlasticSolid follows the BottomIntermediate shape, with EWMM and an
            // angle step, and is its own set of fields.
            if (ReplaceFiberPlasticSolidInfillPatternOver != null)
                ReplaceFiberPlasticSolidInfillPattern = (SolidInfillType)ReplaceFiberPlasticSolidInfillPatternOver;
            if (ReplaceFiberPlasticSolidExtrusionMultPOver != null)
                ReplaceFiberPlasticSolidExtrusionMultP = (double)ReplaceFiberPlasticSolidExtrusionMultPOver;
            if (ReplaceFiberPlasticSolidEWCoeffOver != null) ReplaceFiberPlasticSolidEWCoeff = (double)ReplaceFiberPlasticSolidEWCoeffOver;
            if (ReplaceFiberPlasticSolidEWMMOver != null) ReplaceFiberPlasticSolidEWMM = (double)ReplaceFiberPlasticSolidEWMMOver;
            if (ReplaceFiberPlasticSolidSpeedOver != null) ReplaceFiberPlasticSolidSpeed = (int)ReplaceFiberPlasticSolidSpeedOver;
            if (ReplaceFiberPlasticSolidInfillAngleOver != null)
                ReplaceFiberPlasticSolidInfillAngle = (double)ReplaceFiberPlasticSolidInfillAngleOver;
            if (ReplaceFiberPlasticSolidInfillAngleStepOver != null)
                ReplaceFiberPlasticSolidInfillAngleStep = (double)ReplaceFiberPlasticSolidInfillAngleStepOver;
            if (ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatioOver != null)
                ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatio = (double)
                    ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatioOver;


            // The micro pattern is converted to MicroInfillType, a different enum from the
            // SolidInfillType used by the skin blocks.
            if (InfillPMicroFillPatternOver != null) InfillPMicroFillPattern = (MicroInfillType)InfillPMicroFillPatternOver;
            if (InfillPMicroExtrusionMultPOver != null) InfillPMicroExtrusionMultP = (double)InfillPMicroExtrusionMultPOver;
            if (InfillPMicroSpeedOver != null) InfillPMicroSpeed = (int)InfillPMicroSpeedOver;
            if (InfillPMicroFillAngleOver != null) InfillPMicroFillAngle = (double)InfillPMicroFillAngleOver;
            if (InfillPMicroFillAngleStepOver != null) InfillPMicroFillAngleStep = (double)InfillPMicroFillAngleStepOver;
            if (InfillPMicroInfillExtendIntoPerimeterRatioOver != null)
                InfillPMicroInfillExtendIntoPerimeterRatio = (double)InfillPMicroInfillExtendIntoPerimeterRatioOver;

            // The gap fill flag, ratio, tolerance, minimum length and speed are independent.
            // GapFillSpeedOver 25 sets GapFillSpeed to 25 whatever GapFillEnabled ends up being.
            if (GapFillEnabledOver != null) GapFillEnabled = (bool)GapFillEnabledOver;
            if (GapFillFlowRatioOver != null) GapFillFlowRatio = (double)GapFillFlowRatioOver;
            if (GapFillWidthTransitionToleranceOver != null) GapFillWidthTransitionTolerance = (double)GapFillWidthTransitionToleranceOver;
            if (GapFillMinLengthOver != null) GapFillMinLength = (double)GapFillMinLengthOver;
            if (GapFillSpeedOver != null) GapFillSpeed = (int)GapFillSpeedOver;

            // The wall transition doubles, the int count and the bool generator switch are copied
            // with no mutual checks. UseClassicWallGenerator does not gate the other six copies.
            if (WallTransitioningThresholdAngleOver != null) WallTransitioningThresholdAngle = (double)WallTransitioningThresholdAngleOver;
            if (WallTransitioningFilterMarginOver != null) WallTransitioningFilterMargin = (double)WallTransitioningFilterMarginOver;
            if (WallTransitionLengthOver != null) WallTransitionLength = (double)WallTransitionLengthOver;
            if (WallDistributionCountOver != null) WallDistributionCount = (int)WallDistributionCountOver;
            if (MinimumWallWidthOver != null) MinimumWallWidth = (double)MinimumWallWidthOver;
            if (MinimumFeatureSizeOver != null) MinimumFeatureSize = (double)MinimumFeatureSizeOver;
            if (UseClassicWallGeneratorOver != null) UseClassicWallGenerator = (bool)UseClassicWallGeneratorOver;


            // The support flag and the basic support values are independent copies, so support
            // fields can be overridden while GenerateSupport stays false.
            if (GenerateSupportOver != null) GenerateSupport = (bool)GenerateSupportOver;
            if (SupportExtrusionMultPOver != null) SupportExtrusionMultP = (double)SupportExtrusionMultPOver;
            if (SupportEWCoeffOver != null) SupportEWCoeff = (double)SupportEWCoeffOver;
            if (SupportFillTypeOver != null) SupportFillType = (SupportInfillType)SupportFillTypeOver;
            // SupportFillDensity is cast to double here, while other fill densities in this method
            // are cast to int. Each cast follows its own target.
            if (SupportFillDensityOver != null) SupportFillDensity = (double)SupportFillDensityOver;
            if (ClassicSupportBaseFillAngleOver != null) ClassicSupportBaseFillAngle = (double)ClassicSupportBaseFillAngleOver;
            if (SupportShellLoopsCountOver != null) SupportShellLoopsCount = (int)SupportShellLoopsCountOver;
            if (SupportSpeedOver != null) SupportSpeed = (int)SupportSpeedOver;
            if (SupportDoAirgapsOver != null) SupportDoAirgaps = (bool)SupportDoAirgapsOver;
            // SupportAirGapTop is cast to int and SupportAirGapBottom to double. A change to
            // either target's type needs its own cast changed to match.
            if (SupportAirGapTopOver != null) SupportAirGapTop = (int)SupportAirGapTopOver;
            if (SupportAirGapBottomOver != null) SupportAirGapBottom = (double)SupportAirGapBottomOver;
            if (ClassicSupportXYDistanceOver != null) ClassicSupportXYDistance = (double)ClassicSupportXYDistanceOver;
            if (SupportObjectFirstLayerGapOver != null) SupportObjectFirstLayerGap = (double)SupportObjectFirstLayerGapOver;
            if (ClassicSupportExpansionOver != null) ClassicSupportExpansion = (double)ClassicSupportExpansionOver;
            if (TreeSupportExpansionOver != null) TreeSupportExpansion = (double)TreeSupportExpansionOver;
            if (SelfSupportDistanceCoeffOver != null) SelfSupportDistanceCoeff = (double)SelfSupportDistanceCoeffOver;
            if (GenerateInternalSupportOver != null) GenerateInternalSupport = (bool)GenerateInternalSupportOver;
            // The wipe tower position, size, loops and brim loops are copied here. Its print speed
            // is copied near the end, separately, so all six lines apply together only if all
            // their overrides are set.
            if (GenerateWipeTowerOver != null) GenerateWipeTower = (bool)GenerateWipeTowerOver;
            if (WipeTowerPosXOver != null) WipeTowerPosX = (double)WipeTowerPosXOver;
            if (WipeTowerPosYOver != null) WipeTowerPosY = (double)WipeTowerPosYOver;
            if (WipeTowerWidthOver != null) WipeTowerWidth = (double)WipeTowerWidthOver;
            if (WipeTowerLengthOver != null) WipeTowerLength = (double)WipeTowerLengthOver;
            if (WipeTowerLoopsCountOver != null) WipeTowerLoopsCount = (int)WipeTowerLoopsCountOver;
            if (WipeTowerBrimLoopsCountOver != null) WipeTowerBrimLoopsCount = (int)WipeTowerBrimLoopsCountOver;
            // These two counts are separate from InfillSBottomTopLayerCount copied earlier.
            if (InfillSTopLayerCountOver != null) InfillSTopLayerCount = (int)InfillSTopLayerCountOver;
            if (InfillSBottomLayerCountOver != null) InfillSBottomLayerCount = (int)InfillSBottomLayerCountOver;

            // These three are assigned without a cast, so each target must accept the override's
            // own type. A non-null value replaces the current selection.
            if (CurrentTreeSupportStyleOver != null) CurrentTreeSupportStyle = CurrentTreeSupportStyleOver;
            if (CurrentSupportTypeOver != null) CurrentSupportType = CurrentSupportTypeOver;
            if (CurrentNormalSupportStyleOver != null) CurrentNormalSupportStyle = CurrentNormalSupportStyleOver;
            // ClassicSupportMode and ClassicSupportBodyInfillType are stored as int here, not as
            // an enum, so any int override is copied unchanged.
            if (ClassicSupportModeOver != null) ClassicSupportMode = (int)ClassicSupportModeOver;
            if (ClassicSupportBodyInfillTypeOver != null) ClassicSupportBodyInfillType = (int)ClassicSupportBodyInfillTypeOver;

            // These five lines assign the override as a whole, not its .Value, so each target must
            // accept the nullable or reference type of its override. The null test still means the
            // target is only written when a value is present.
            if (TreeSupportThresholdAngleOver != null) TreeSupportThresholdAngle = TreeSupportThresholdAngleOver;
            if (TreeSupportBranchDistanceOver != null) TreeSupportBranchDistance = TreeSupportBranchDistanceOver;
            if (TreeSupportBranchDiameterOver != null) TreeSupportBranchDiameter = TreeSupportBranchDiameterOver;
            if (TreeSupportBranchAngleOver != null) TreeSupportBranchAngle = TreeSupportBranchAngleOver;
            if (TreeSupportBranchDiameterAngleOver != null) TreeSupportBranchDiameterAngle = TreeSupportBranchDiameterAngleOver;
            // From here on most lines read .Value instead of casting. On a Nullable<T> both forms
            // return the stored value and both throw when it is empty, so the null test in front
            // is what keeps either form from throwing.
            if (TreeSupportXYDistanceOver != null)
                TreeSupportXYDistance = TreeSupportXYDistanceOver.Value;
            if (TreeSupportAutoBrimOver != null)
                TreeSupportAutoBrim = TreeSupportAutoBrimOver.Value;
            if (ClassicSupportAutoBrimOver != null)
                ClassicSupportAutoBrim = ClassicSupportAutoBrimOver.Value;
            if (TreeSupportBrimWidthOver != null)
                TreeSupportBrimWidth = TreeSupportBrimWidthOver.Value;
            if (ClassicSupportBrimWidthOver != null)
                ClassicSupportBrimWidth = ClassicSupportBrimWidthOver.Value;
            // The Z distances are copied independently, with no check that they fit the layer
            // height values below.
            if (TreeSupportTopZDistanceOver != null) TreeSupportTopZDistance = TreeSupportTopZDistanceOver.Value;
            if (TreeSupportBottomZDistanceOver != null) TreeSupportBottomZDistance = TreeSupportBottomZDistanceOver.Value;
            // The independent layer height flag and its min and max are separate copies. Nothing
            // keeps the minimum at or below the maximum, so an override of 0.3 for the minimum,
            // with a base maximum of 0.2, is kept.
            if (TreeSupportUseIndependentLayerHeightOver != null) TreeSupportUseIndependentLayerHeight = TreeSupportUseIndependentLayerHeightOver.Value;
            if (TreeSupportMinLayerHeightOver != null) TreeSupportMinLayerHeight = TreeSupportMinLayerHeightOver.Value;
            if (TreeSupportMaxLayerHeightOver != null) TreeSupportMaxLayerHeight = TreeSupportMaxLayerHeightOver.Value;
            if (TreeSupportInterfaceFillAngleOver != null) TreeSupportInterfaceFillAngle = TreeSupportInterfaceFillAngleOver.Value;
            if (TreeSupportInterfaceFillAngleStepOver != null) TreeSupportInterfaceFillAngleStep = TreeSupportInterfaceFillAngleStepOver.Value;
            if (TreeSupportBodyInfillTypeOver != null) TreeSupportBodyInfillType = TreeSupportBodyInfillTypeOver.Value;
            if (TreeSupportHybridNormalFillTypeOver != null) TreeSupportHybridNormalFillType = TreeSupportHybridNormalFillTypeOver.Value;
            if (TreeSupportBodyFillDensityOver != null) TreeSupportBodyFillDensity = TreeSupportBodyFillDensityOver.Value;
            if (TreeSupportBodyFillAngleOver != null) TreeSupportBodyFillAngle = TreeSupportBodyFillAngleOver.Value;
            if (TreeSupportBodyFillAngleStepOver != null) TreeSupportBodyFillAngleStep = TreeSupportBodyFillAngleStepOver.Value;
            if (TreeSupportWallCountOver != null) TreeSupportWallCount = TreeSupportWallCountOver.Value;
            if (TreeSupportModeOver != null) TreeSupportMode = TreeSupportModeOver.Value;
            if (TreeSupportCriticalRegionsOnlyOver != null) TreeSupportCriticalRegionsOnly = TreeSupportCriticalRegionsOnlyOver.Value;
            if (TreeSupportRemoveSmallOverhangsOver != null) TreeSupportRemoveSmallOverhangs = TreeSupportRemoveSmallOverhangsOver.Value;

            // The first organic tree support values appear here. The rest of the organic group is
            // copied later, after the hybrid block, and the split has no effect on the result.
            if (OrganicTreeSupportBranchAngleOver != null) OrganicTreeSupportBranchAngle = OrganicTreeSupportBranchAngleOver.Value;
            if (OrganicTreeSupportPreferredBranchAngleOver != null) OrganicTreeSupportPreferredBranchAngle = OrganicTreeSupportPreferredBranchAngleOver.Value;
            if (OrganicTreeSupportBranchDistanceOver != null) OrganicTreeSupportBranchDistance = OrganicTreeSupportBranchDistanceOver.Value;
            if (OrganicTreeSupportBranchDiameterOver != null) OrganicTreeSupportBranchDiameter = OrganicTreeSupportBranchDiameterOver.Value;
            if (OrganicTreeSupportTipDiameterOver != null) OrganicTreeSupportTipDiameter = OrganicTreeSupportTipDiameterOver.Value;

            // The hybrid fields are distinct from the plain TreeSupport and ClassicSupport fields.
            // TreeSupportBranchDistanceOver does not set HybridTreeSupportBranchDistance, and each
            // hybrid value needs its own override.
            if (HybridSupportModeOver != null) HybridSupportMode = HybridSupportModeOver.Value;
            if (HybridSupportOnBuildPlateOnlyOver != null) HybridSupportOnBuildPlateOnly = HybridSupportOnBuildPlateOnlyOver.Value;
            if (HybridSupportThresholdAngleDegreeOver != null) HybridSupportThresholdAngleDegree = HybridSupportThresholdAngleDegreeOver.Value;
            if (HybridSupportCriticalRegionsOnlyOver != null) HybridSupportCriticalRegionsOnly = HybridSupportCriticalRegionsOnlyOver.Value;
            if (HybridSupportRemoveSmallOverhangsOver != null) HybridSupportRemoveSmallOverhangs = HybridSupportRemoveSmallOverhangsOver.Value;
            if (HybridSupportExpansionOver != null) HybridSupportExpansion = HybridSupportExpansionOver.Value;
            if (HybridSupportXYDistanceOver != null) HybridSupportXYDistance = HybridSupportXYDistanceOver.Value;
            if (HybridSupportTopZDistanceOver != null) HybridSupportTopZDistance = HybridSupportTopZDistanceOver.Value;
            if (HybridSupportBottomZDistanceOver != null) HybridSupportBottomZDistance = HybridSupportBottomZDistanceOver.Value;
            if (HybridSupportUseIndependentLayerHeightOver != null) HybridSupportUseIndependentLayerHeight = HybridSupportUseIndependentLayerHeightOver.Value;
            if (HybridSupportMinLayerHeightOver != null) HybridSupportMinLayerHeight = HybridSupportMinLayerHeightOver.Value;
            if (HybridSupportMaxLayerHeightOver != null) HybridSupportMaxLayerHeight = HybridSupportMaxLayerHeightOver.Value;
            // Each hybrid interface flag and its layer count are separate overrides, as with the
            // plain support interface values above.
            if (HybridSupportGenerateTopInterfaceOver != null) HybridSupportGenerateTopInterface = HybridSupportGenerateTopInterfaceOver.Value;
            if (HybridSupportTopInterfaceLayerCountOver != null) HybridSupportTopInterfaceLayerCount = HybridSupportTopInterfaceLayerCountOver.Value;
            if (HybridSupportGenerateBottomInterfaceOver != null) HybridSupportGenerateBottomInterface = HybridSupportGenerateBottomInterfaceOver.Value;
            if (HybridSupportBottomInterfaceLayerCountOver != null) HybridSupportBottomInterfaceLayerCount = HybridSupportBottomInterfaceLayerCountOver.Value;
            if (HybridTreeSupportBranchDistanceOver != null) HybridTreeSupportBranchDistance = HybridTreeSupportBranchDistanceOver.Value;
            if (HybridTreeSupportBranchDiameterOver != null) HybridTreeSupportBranchDiameter = HybridTreeSupportBranchDiameterOver.Value;
            if (HybridTreeSupportBranchAngleOver != null) HybridTreeSupportBranchAngle = HybridTreeSupportBranchAngleOver.Value;
            if (HybridTreeSupportBranchDiameterAngleOver != null) HybridTreeSupportBranchDiameterAngle = HybridTreeSupportBranchDiameterAngleOver.Value;
            if (HybridTreeSupportBodyInfillTypeOver != null) HybridTreeSupportBodyInfillType = HybridTreeSupportBodyInfillTypeOver.Value;
            if (HybridTreeSupportBodyFillDensityOver != null) HybridTreeSupportBodyFillDensity = HybridTreeSupportBodyFillDensityOver.Value;
            if (HybridTreeSupportBodyFillAngleOver != null) HybridTreeSupportBodyFillAngle = HybridTreeSupportBodyFillAngleOver.Value;
            if (HybridTreeSupportBodyFillAngleStepOver != null) HybridTreeSupportBodyFillAngleStep = HybridTreeSupportBodyFillAngleStepOver.Value;
            if (HybridTreeSupportWallCountOver != null) HybridTreeSupportWallCount = HybridTreeSupportWallCountOver.Value;
            // The hybrid classic body, base and wall values are copied separately from the hybrid
            // tree values just above.
            if (HybridClassicSupportBodyInfillTypeOver != null) HybridClassicSupportBodyInfillType = HybridClassicSupportBodyInfillTypeOver.Value;
            if (HybridClassicSupportBasePatternSpacingOver != null) HybridClassicSupportBasePatternSpacing = HybridClassicSupportBasePatternSpacingOver.Value;
            if (HybridClassicSupportBaseFillAngleOver != null) HybridClassicSupportBaseFillAngle = HybridClassicSupportBaseFillAngleOver.Value;
            if (HybridClassicSupportWallCountOver != null) HybridClassicSupportWallCount = HybridClassicSupportWallCountOver.Value;
            if (HybridTreeInterfaceSupportInfillTypeOver != null) HybridTreeInterfaceSupportInfillType = HybridTreeInterfaceSupportInfillTypeOver.Value;
            if (HybridTreeSupportInterfaceFillAngleOver != null) HybridTreeSupportInterfaceFillAngle = HybridTreeSupportInterfaceFillAngleOver.Value;
            if (HybridTreeSupportInterfaceFillAngleStepOver != null) HybridTreeSupportInterfaceFillAngleStep = HybridTreeSupportInterfaceFillAngleStepOver.Value;
            if (HybridTreeSupportTopInterfaceSpacingOver != null) HybridTreeSupportTopInterfaceSpacing = HybridTreeSupportTopInterfaceSpacingOver.Value;
            if (HybridTreeSupportBottomInterfaceSpacingOver != null) HybridTreeSupportBottomInterfaceSpacing = HybridTreeSupportBottomInterfaceSpacingOver.Value;
            if (HybridClassicInterfaceSupportInfillTypeOver != null) HybridClassicInterfaceSupportInfillType = HybridClassicInterfaceSupportInfillTypeOver.Value;
            if (HybridClassicSupportTopInterfaceSpacingOver != null) HybridClassicSupportTopInterfaceSpacing = HybridClassicSupportTopInterfaceSpacingOver.Value;
            if (HybridClassicSupportBottomInterfaceSpacingOver != null) HybridClassicSupportBottomInterfaceSpacing = HybridClassicSupportBottomInterfaceSpacingOver.Value;
            // The four hybrid brim lines pair an auto flag with a width. The width is copied even
            // when the flag stays false.
            if (HybridTreeSupportAutoBrimOver != null) HybridTreeSupportAutoBrim = HybridTreeSupportAutoBrimOver.Value;
            if (HybridTreeSupportBrimWidthOver != null) HybridTreeSupportBrimWidth = HybridTreeSupportBrimWidthOver.Value;
            if (HybridClassicSupportAutoBrimOver != null) HybridClassicSupportAutoBrim = HybridClassicSupportAutoBrimOver.Value;
            if (HybridClassicSupportBrimWidthOver != null) HybridClassicSupportBrimWidth = HybridClassicSupportBrimWidthOver.Value;

            // This continues the organic tree group that began above the hybrid block. All of
            // these lines use .Value behind a null test.
            if (OrganicTreeSupportBodyInfillTypeOver != null) OrganicTreeSupportBodyInfillType = OrganicTreeSupportBodyInfillTypeOver.Value;
            if (OrganicTreeSupportBodyFillDensityOver != null) OrganicTreeSupportBodyFillDensity = OrganicTreeSupportBodyFillDensityOver.Value;
            if (OrganicTreeSupportBodyFillAngleOver != null) OrganicTreeSupportBodyFillAngle = OrganicTreeSupportBodyFillAngleOver.Value;
            if (OrganicTreeSupportBodyFillAngleStepOver != null) OrganicTreeSupportBodyFillAngleStep = OrganicTreeSupportBodyFillAngleStepOver.Value;
            if (OrganicTreeSupportModeOver != null) OrganicTreeSupportMode = OrganicTreeSupportModeOver.Value;
            if (OrganicTreeSupportExpansionOver != null) OrganicTreeSupportExpansion = OrganicTreeSupportExpansionOver.Value;
            if (OrganicTreeSupportAutoBrimOver != null) OrganicTreeSupportAutoBrim = OrganicTreeSupportAutoBrimOver.Value;
            if (OrganicTreeSupportBrimWidthOver != null) OrganicTreeSupportBrimWidth = OrganicTreeSupportBrimWidthOver.Value;
            if (OrganicTreeSupportInterfaceFillAngleOver != null) OrganicTreeSupportInterfaceFillAngle = OrganicTreeSupportInterfaceFillAngleOver.Value;
            if (OrganicTreeSupportInterfaceFillAngleStepOver != null)
                OrganicTreeSupportInterfaceFillAngleStep = OrganicTreeSupportInterfaceFillAngleStepOver.Value;
            if (OrganicTreeSupportBranchDiameterAngleOver != null) OrganicTreeSupportBranchDiameterAngle = OrganicTreeSupportBranchDiameterAngleOver.Value;
            if (OrganicTreeSupportWallCountOver != null) OrganicTreeSupportWallCount = OrganicTreeSupportWallCountOver.Value;

            // The organic distances, interface spacings and layer counts are independent, and no
            // check keeps the top and bottom values consistent.
            if (OrganicTreeSupportXYDistanceOver != null) OrganicTreeSupportXYDistance = OrganicTreeSupportXYDistanceOver.Value;
            if (OrganicTreeSupportTopZDistanceOver != null) OrganicTreeSupportTopZDistance = OrganicTreeSupportTopZDistanceOver.Value;
            if (OrganicTreeSupportBottomZDistanceOver != null) OrganicTreeSupportBottomZDistance = OrganicTreeSupportBottomZDistanceOver.Value;
            if (OrganicTreeInterfaceSupportInfillTypeOver != null) OrganicTreeInterfaceSupportInfillType = OrganicTreeInterfaceSupportInfillTypeOver.Value;
            if (OrganicTreeSupportTopInterfaceSpacingOver != null) OrganicTreeSupportTopInterfaceSpacing = OrganicTreeSupportTopInterfaceSpacingOver.Value;
            if (OrganicTreeSupportBottomInterfaceSpacingOver != null) OrganicTreeSupportBottomInterfaceSpacing = OrganicTreeSupportBottomInterfaceSpacingOver.Value;
            if (OrganicTreeSupportTopInterfaceLayerCountOver != null) OrganicTreeSupportTopInterfaceLayerCount = OrganicTreeSupportTopInterfaceLayerCountOver.Value;
            if (OrganicTreeSupportBottomInterfaceLayerCountOver != null) OrganicTreeSupportBottomInterfaceLayerCount = OrganicTreeSupportBottomInterfaceLayerCountOver.Value;
            // OrganicTreeSupportTopDensity is the last organic copy and has no bound check.
            if (OrganicTreeSupportTopDensityOver != null) OrganicTreeSupportTopDensity = OrganicTreeSupportTopDensityOver.Value;

            // This print speed belongs with the wipe tower lines earlier. It uses an int cast
            // rather than .Value, but it is guarded in the same way.
            if (WipeTowerPrintSpeedOver != null) WipeTowerPrintSpeed = (int)WipeTowerPrintSpeedOver;
            
            // The two compensation ratios are read through .Value and copied independently. A
            // plastic override does not affect the fiber ratio.
            if (PlasticExtrusionCompensationRatioOver != null) PlasticExtrusionCompensationRatio = PlasticExtrusionCompensationRatioOver.Value;
            if (FiberExtrusionCompensationRatioOver != null) FiberExtrusionCompensationRatio = FiberExtrusionCompensationRatioOver.Value;
            
            // Reached only after the last copy, and only if no cast or setter above throws. An
            // exception partway through leaves the earlier assignments in place and skips this
            // call.
            ResetChanges();
        }
    }
}
