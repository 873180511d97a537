/*
 * Builds a ProfileDTO by copying each constructor argument into the record member of the same
 * name, in declaration order. Most settings arrive as a pair: a plain value and a nullable
 * companion whose name ends in Over. The constructor stores both without choosing between them,
 * merging them or filling one from the other. No value is validated, clamped, converted or
 * derived, so null strings, negative counts, angles past 360 or undefined enum values land in the
 * record exactly as passed. No assignment reads another member, so the order of the assignments
 * carries no meaning and nothing is shared beyond the instance being built.
 */
using Aura2.Aura.Models.Enums;
using Aura2.SettingsDB.Enums;
using System;

namespace Aura.Models.DTO.Settings
{
  public partial record ProfileDTO
  {
    /// <summary>
    /// Parameters mostly come in pairs of a value and its Over companion. The unpaired ones are the
    /// identity and ownership fields, Edition, Version, IsBelmetoApproved, Inset0PrintOrder,
    /// AllowGenerateFiber, the seam settings and PrintMode. Parameter order is the contract for
    /// every positional caller, and many neighbouring parameters share a type, so moving or
    /// inserting one silently changes what existing calls mean. For example, passing the
    /// BrimExtrusionMultP value in the BrimEWCoeff slot still compiles, since both are double, and
    /// the two members end up swapped.
    /// </summary>
    public ProfileDTO(
      Guid Id,
      Guid? CompanyId,
      Guid? UserId,
      Guid? ProjectId,
      Edition Edition,
      int Version,
      bool IsBelmetoApproved,
      string Name, string NameOver,
      bool IsUniversal, bool? IsUniversalOver,
      bool GenerateBrim, bool? GenerateBrimOver,
      bool GenerateBrimInHoles, bool? GenerateBrimInHolesOver,
      double BrimEWCoeff, double? BrimEWCoeffOver,
      double BrimExtrusionMultP, double? BrimExtrusionMultPOver,
      int BrimLoops, int? BrimLoopsOver,
      double BrimDistanceToPart, double? BrimDistanceToPartOver,
      double InfillFCellularEW, double? InfillFCellularEWOver,
      double InfillFCellularExtrusionFPercent, double? InfillFCellularExtrusionFPercentOver,
      double InfillFCellularSpeedCoeff, double? InfillFCellularSpeedCoeffOver,
      double InfillFCellularMinSegmentLength, double? InfillFCellularMinSegmentLengthOver,
      double InfillFCellularExtendIntoPerimeters, double? InfillFCellularExtendIntoPerimetersOver,
      double InfillPCellularExtrusionMultP, double? InfillPCellularExtrusionMultPOver,
      double InfillPCellularEWCoeff, double? InfillPCellularEWCoeffOver,
      InfillType InfillPCellularFillType, InfillType? InfillPCellularFillTypeOver,
      int InfillPCellularFillDensity, int? InfillPCellularFillDensityOver,
      double InfillPCellularFillAngle, double? InfillPCellularFillAngleOver,
      double InfillPCellularFillAngleStep, double? InfillPCellularFillAngleStepOver,
      int InfillPCellularSpeed, int? InfillPCellularSpeedOver,
      int Inset0PrintOrder,
      double Inset0ExtrusionMultP, double? Inset0ExtrusionMultPOver,
      double Inset0EWCoeff, double? Inset0EWCoeffOver,
      int Inset0Count, int? Inset0CountOver,
      int Inset0Speed, int? Inset0SpeedOver,
      double OuterContourExpansion, double? OuterContourExpansionOver,
      double HolesExpansion, double? HolesExpansionOver,
      double FLExtrusionMultP, double? FLExtrusionMultPOver,
      double FlewCoeff, double? FlewCoeffOver,
      double FLThickness, double? FLThicknessOver,
      int FLSpeed, int? FLSpeedOver,
      bool GenerateSupportTopInterface, bool? GenerateSupportTopInterfaceOver,
      bool GenerateSupportBottomInterface, bool? GenerateSupportBottomInterfaceOver,
      int SupportTopInterfaceLayerCount, int? SupportTopInterfaceLayerCountOver,
      int SupportBottomInterfaceLayerCount, int? SupportBottomInterfaceLayerCountOver,
      double SupportInterfaceExtrusionMultrP, double? SupportInterfaceExtrusionMultrPOver,
      int SupportInterfaceShellLoopsCount, int? SupportInterfaceShellLoopsCountOver,
      double SupportInterfaceEWCoeff, double? SupportInterfaceEWCoeffOver,
      int SupportInterfaceFillDensity, int? SupportInterfaceFillDensityOver,
      int SupportInterfaceSpeed, int? SupportInterfaceSpeedOver,
      TreeInterfaceSupportInfillType TreeInterfaceSupportInfillType, TreeInterfaceSupportInfillType? TreeInterfaceSupportInfillTypeOver,
      double MacroLayerHeight, double? MacroLayerHeightOver,
      int Inset0RatioToMacro, int? Inset0RatioToMacroOver,
      int InsetXPRatioToMacro, int? InsetXPRatioToMacroOver,
      int InfillRatioToMacro, int? InfillRatioToMacroOver,
      int SupportThickRatioToMacro, int? SupportThickRatioToMacroOver,
      bool DoZHop, bool? DoZHopOver, bool DoAvoidCrossingPerimeters, bool? DoAvoidCrossingPerimetersOver,
      double AvoidCrossingInnerOffsetCoeff, double? AvoidCrossingInnerOffsetCoeffOver,
      double AvoidCrossingOuterOffsetCoeff, double? AvoidCrossingOuterOffsetCoeffOver,
      bool DoRetractOnlyWhenCrossingPerimeters, bool? DoRetractOnlyWhenCrossingPerimetersOver,
      bool DoRetractOnLayerChange, bool? DoRetractOnLayerChangeOver,
      bool DoCoastAtEnd, bool? DoCoastAtEndOver, bool DoWipeNozzle, bool? DoWipeNozzleOver,
      double InfillExtensionIntoPerimeters, double? InfillExtensionIntoPerimetersOver,
      int MinLayerTimeForSlowing, int? MinLayerTimeForSlowingOver,
      double TrimGapRatio, double? TrimGapRatioOver,
      string StartGcode, string StartGcodeOver, string EndGCode, string EndGCodeOver,
      string Description, string DescriptionOver,
      bool GenerateOverhangInsets, bool? GenerateOverhangInsetsOver,
      double OverhangInsetPFlowMultiplier, double? OverhangInsetPFlowMultiplierOver,
      int OverhangInsetPSpeed, int? OverhangInsetPSpeedOver,
      bool GenerateOverhangInfill, bool? GenerateOverhangInfillOver,
      int OverhangInfillTemperatureShift, int? OverhangInfillTemperatureShiftOver,
      double OverhangInfillPExtrusionMult, double? OverhangInfillPExtrusionMultOver,
      int OverhangInfillPSpeed, int? OverhangInfillPSpeedOver,
      int OverhangInfillPFanSpeed, int? OverhangInfillPFanSpeedOver,
      bool OverhangInfillPOverrideFanSpeed, bool? OverhangInfillPOverrideFanSpeedOver,
      double InsetXPExtrusionMultP, double? InsetXPExtrusionMultPOver,
      double InsetXPEWCoeff, double? InsetXPEWCoeffOver,
      int InsetXPCount, int? InsetXPCountOver,
      int InsetXPSpeed, int? InsetXPSpeedOver,
      bool AllowGenerateFiber, 
      bool FiberDoZHopAfterCut, bool? FiberDoZHopAfterCutOver,
      FiberPrintOrder FiberPrintOrder, FiberPrintOrder? FiberPrintOrderOver,
      int FiberStartMaxSpeed, int? FiberStartMaxSpeedOver,
      int FiberStartMinSpeed, int? FiberStartMinSpeedOver,
      int FiberStartMinLimitSpeed, int? FiberStartMinLimitSpeedOver,
      int FiberNormalMaxSpeed, int? FiberNormalMaxSpeedOver,
      int FiberNormalMinSpeed, int? FiberNormalMinSpeedOver,
      int FiberNormalMinLimitSpeed, int? FiberNormalMinLimitSpeedOver,
      int FiberFinishMaxSpeed, int? FiberFinishMaxSpeedOver,
      int FiberFinishMinSpeed, int? FiberFinishMinSpeedOver,
      int FiberFinishMinLimitSpeed, int? FiberFinishMinLimitSpeedOver,
      bool OverrideCorrectionSegmentSpeed, bool? OverrideCorrectionSegmentSpeedOver,
      double CorrectionMoveSpeed, double? CorrectionMoveSpeedOver,
      double CorrectionMoveFiberFeedrate, double? CorrectionMoveFiberFeedrateOver,
      double FiberMinRadius, double? FiberMinRadiusOver,
      double FiberMaxArcSegmentLength, double? FiberMaxArcSegmentLengthOver,
      double FiberStartLength, double? FiberStartLengthOver,
      double FiberSlowLength, double? FiberSlowLengthOver,
      double FiberTensionLength, double? FiberTensionLengthOver,
      double FiberTensionFeedrate, double? FiberTensionFeedrateOver,
      double FiberTensionReleaseFraction, double? FiberTensionReleaseFractionOver,
      double FiberAfterCutExtrusionMultP, double? FiberAfterCutExtrusionMultPOver,
      bool GenerateFiberInfill, bool? GenerateFiberInfillOver,
      FiberInfillType InfillFType, FiberInfillType? InfillFTypeOver,
      int InfillFRhombicFillDensity, int? InfillFRhombicFillDensityOver,
      int InfillFRhombicFirstRibAngle, int? InfillFRhombicFirstRibAngleOver,
      int InfillFRhombicSecondRibAngle, int? InfillFRhombicSecondRibAngleOver,
      int InfillFAnisogridFillDensity, int? InfillFAnisogridFillDensityOver,
      int InfillFAnisogridFillAngle, int? InfillFAnisogridFillAngleOver,
      int InfillFAnisogridRibsAngle, int? InfillFAnisogridRibsAngleOver,
      int InfillFIsogridFillDensity, int? InfillFIsogridFillDensityOver,
      int InfillFIsogridFillAngle, int? InfillFIsogridFillAngleOver,
      int InfillFTetragridFillDensity, int? InfillFTetragridFillDensityOver,
      int InfillFTetragridFillAngle, int? InfillFTetragridFillAngleOver,
      int InfillFTetragridRibsAngle, int? InfillFTetragridRibsAngleOver,
      int InfillFTetragridSideAngle, int? InfillFTetragridSideAngleOver,
      string InfillFSolidAngleList, string InfillFSolidAngleListOver,
      AnisogridRibPlacement InfillFAnisogridRibPlacement, AnisogridRibPlacement? InfillFAnisogridRibPlacementOver,
      bool GenerateFiberPerimeters, bool? GenerateFiberPerimetersOver,
      int InsetFOuterCount, int? InsetFOuterCountOver,
      int InsetFInnerCount, int? InsetFInnerCountOver,
      int InsetXPOuterWithFiberCount, int? InsetXPOuterWithFiberCountOver,
      int InsetXPInnerWithFiberCount, int? InsetXPInnerWithFiberCountOver,
      double InsetXFEW, double? InsetXFEWOver,
      double InsetXFExtrusionFPercent, double? InsetXFExtrusionFPercentOver,
      double InsetXFSpeedCoeff, double? InsetXFSpeedCoeffOver,
      double MinimumPerimeterLength, double? MinimumPerimeterLengthOver,
      bool GenerateSkirt, bool? GenerateSkirtOver,
      double SkirtExtrusionMultP, double? SkirtExtrusionMultPOver,
      double SkirtDistance, double? SkirtDistanceOver,
      int SkirtLoops, int? SkirtLoopsOver,
      double InfillFSolidEW, double? InfillFSolidEWOver,
      double InfillFSolidExtrusionFPercent, double? InfillFSolidExtrusionFPercentOver,
      double InfillFSolidSpeedCoeff, double? InfillFSolidSpeedCoeffOver,
      double InfillFSolidMinSegmentLength, double? InfillFSolidMinSegmentLengthOver,
      double InfillFSolidExtendIntoPerimeters, double? InfillFSolidExtendIntoPerimetersOver,
      int InfillPSolidBottomTopLayerCount, int? InfillPSolidBottomTopLayerCountOver,
      bool InfillPSolidDoThinLayersOnTop, bool? InfillPSolidDoThinLayersOnTopOver,
      SolidInfillType TopMostSkinInfillPattern, SolidInfillType? TopMostSkinInfillPatternOver,
      double TopMostSkinExtrusionMultP, double? TopMostSkinExtrusionMultPOver,
      double TopMostSkinEWCoeff, double? TopMostSkinEWCoeffOver,
      int TopMostSkinSpeed, int? TopMostSkinSpeedOver,
      double TopMostSkinInfillAngle, double? TopMostSkinInfillAngleOver,
      double TopMostSkinInfillExtendIntoPerimeterRatio, double? TopMostSkinInfillExtendIntoPerimeterRatioOver,
      SolidInfillType TopIntermediateSkinInfillPattern, SolidInfillType? TopIntermediateSkinInfillPatternOver,
      double TopIntermediateSkinExtrusionMultP, double? TopIntermediateSkinExtrusionMultPOver,
      double TopIntermediateSkinEWCoeff, double? TopIntermediateSkinEWCoeffOver,
      int TopIntermediateSkinSpeed, int? TopIntermediateSkinSpeedOver,
      double TopIntermediateSkinInfillAngle, double? TopIntermediateSkinInfillAngleOver,
      double TopIntermediateSkinInfillExtendIntoPerimeterRatio, double? TopIntermediateSkinInfillExtendIntoPerimeterRatioOver,
      SolidInfillType BottomSkinInfillPattern, SolidInfillType? BottomSkinInfillPatternOver,
      double BottomSkinExtrusionMultP, double? BottomSkinExtrusionMultPOver,
      double BottomSkinEWCoeff, double? BottomSkinEWCoeffOver,
      int BottomSkinSpeed, int? BottomSkinSpeedOver,
      double BottomSkinInfillAngle, double? BottomSkinInfillAngleOver,
      double BottomSkinInfillExtendIntoPerimeterRatio, double? BottomSkinInfillExtendIntoPerimeterRatioOver,
      MicroInfillType InfillPMicroFillPattern, MicroInfillType? InfillPMicroFillPatternOver,
      double InfillPMicroExtrusionMultP, double? InfillPMicroExtrusionMultPOver,
      int InfillPMicroSpeed, int? InfillPMicroSpeedOver,
      double InfillPMicroFillAngle, double? InfillPMicroFillAngleOver,
      double InfillPMicroFillAngleStep, double? InfillPMicroFillAngleStepOver,
      double InfillPMicroInfillExtendIntoPerimeterRatio, double? InfillPMicroInfillExtendIntoPerimeterRatioOver,
      bool GenerateSupport, bool? GenerateSupportOver,
      double SupportExtrusionMultP, double? SupportExtrusionMultPOver,
      double SupportEWCoeff, double? SupportEWCoeffOver,
      SupportInfillType SupportFillType, SupportInfillType? SupportFillTypeOver,
      double SupportFillDensity, double? SupportFillDensityOver,
      double ClassicSupportBaseFillAngle, double? ClassicSupportBaseFillAngleOver,
      int SupportShellLoopsCount, int? SupportShellLoopsCountOver,
      int SupportSpeed, int? SupportSpeedOver,
      bool SupportDoAirgaps, bool? SupportDoAirgapsOver,
      int SupportAirGapTop, int? SupportAirGapTopOver,
      double SupportAirGapBottom, double? SupportAirGapBottomOver,
      double ClassicSupportXYDistance, double? ClassicSupportXYDistanceOver,
      double ClassicSupportExpansion, double? ClassicSupportExpansionOver,
      double? TreeSupportExpansion, double? TreeSupportExpansionOver,
      double SelfSupportDistanceCoeff, double? SelfSupportDistanceCoeffOver,
      bool GenerateInternalSupport, bool? GenerateInternalSupportOver,
      bool GenerateWipeTower, bool? GenerateWipeTowerOver,
      double WipeTowerPosX, double? WipeTowerPosXOver, double WipeTowerPosY, double? WipeTowerPosYOver,
      double WipeTowerWidth, double? WipeTowerWidthOver,
      double WipeTowerLength, double? WipeTowerLengthOver,
      int WipeTowerLoopsCount, int? WipeTowerLoopsCountOver,
      int WipeTowerBrimLoopsCount, int? WipeTowerBrimLoopsCountOver,
      int InfillSTopLayerCount, int? InfillSTopLayerCountOver,
      int InfillSBottomLayerCount, int? InfillSBottomLayerCountOver,
      int? CurrentTreeSupportStyle, int? CurrentTreeSupportStyleOver,
      int? TreeSupportThresholdAngle, int? TreeSupportThresholdAngleOver,
      double? TreeSupportBranchDistance, double? TreeSupportBranchDistanceOver,
      double? TreeSupportBranchDiameter, double? TreeSupportBranchDiameterOver,
      double? TreeSupportBranchAngle, double? TreeSupportBranchAngleOver,
      double? TreeSupportBranchDiameterAngle, double? TreeSupportBranchDiameterAngleOver,
      double TreeSupportXYDistance, double? TreeSupportXYDistanceOver,
      bool TreeSupportAutoBrim, bool? TreeSupportAutoBrimOver,
      bool ClassicSupportAutoBrim, bool? ClassicSupportAutoBrimOver,
      double TreeSupportBrimWidth, double ClassicSupportBrimWidth,
      double? TreeSupportBrimWidthOver, double? ClassicSupportBrimWidthOver,
      double TreeSupportTopZDistance, double? TreeSupportTopZDistanceOver,
      double TreeSupportBottomZDistance, double? TreeSupportBottomZDistanceOver,
      bool TreeSupportUseIndependentLayerHeight, bool? TreeSupportUseIndependentLayerHeightOver,
      double TreeSupportMinLayerHeight, double? TreeSupportMinLayerHeightOver,
      double TreeSupportMaxLayerHeight, double? TreeSupportMaxLayerHeightOver,
      double TreeSupportInterfaceFillAngle, double? TreeSupportInterfaceFillAngleOver,
      double TreeSupportInterfaceFillAngleStep, double? TreeSupportInterfaceFillAngleStepOver,
      int TreeSupportBodyInfillType, int? TreeSupportBodyInfillTypeOver,
      int TreeSupportHybridNormalFillType, int? TreeSupportHybridNormalFillTypeOver,
      int TreeSupportBodyFillDensity, int? TreeSupportBodyFillDensityOver,
      double TreeSupportBodyFillAngle, double? TreeSupportBodyFillAngleOver,
      double TreeSupportBodyFillAngleStep, double? TreeSupportBodyFillAngleStepOver,
      int TreeSupportWallCount, int? TreeSupportWallCountOver,
      int TreeSupportMode, int? TreeSupportModeOver,
      bool TreeSupportCriticalRegionsOnly, bool? TreeSupportCriticalRegionsOnlyOver,
      bool TreeSupportRemoveSmallOverhangs, bool? TreeSupportRemoveSmallOverhangsOver,
      double OrganicTreeSupportBranchAngle, double? OrganicTreeSupportBranchAngleOver,
      double OrganicTreeSupportPreferredBranchAngle, double? OrganicTreeSupportPreferredBranchAngleOver,
      double OrganicTreeSupportBranchDistance, double? OrganicTreeSupportBranchDistanceOver,
      double OrganicTreeSupportBranchDiameter, double? OrganicTreeSupportBranchDiameterOver,
      double OrganicTreeSupportTipDiameter, double? OrganicTreeSupportTipDiameterOver,
      int OrganicTreeSupportTopDensity, int? OrganicTreeSupportTopDensityOver,
      int? WipeTowerPrintSpeed, int? WipeTowerPrintSpeedOver,
      int InsetXFCalcOrder, int? InsetXFCalcOrderOver,
      bool MustGenerateFiberPerimeters, bool? MustGenerateFiberPerimetersOver,
      bool EnableArcFitting, bool? EnableArcFittingOver,
      bool IsSpiralVase, bool? IsSpiralVaseOver,
      double PrimingLineLength, double? PrimingLineLengthOver,
      double PrimingLineCenterPosX, double? PrimingLineCenterPosXOver,
      double PrimingLineCenterPosY, double? PrimingLineCenterPosYOver,
      double PrimingLineWidth, double? PrimingLineWidthOver,
      double PrimingLineHeight, double? PrimingLineHeightOver,
      double InfillExtendIntoPerimeterRatioPlasticSolid, double? InfillExtendIntoPerimeterRatioPlasticSolidOver,
      double InfillExtendIntoPerimeterRatioPlasticCellular, double? InfillExtendIntoPerimeterRatioPlasticCellularOver,
      double PlasticExtrusionCompensationRatio, double? PlasticExtrusionCompensationRatioOver,
      double FiberExtrusionCompensationRatio, double? FiberExtrusionCompensationRatioOver,
      bool? EnableAdjustSeamStartPositionPlastic, int? SeamStartPositionTypePlastic, double? SeamStartPositionOffsetPlastic,
      bool? EnableAdjustSeamDistributionPositionPlastic, int? SeamDistributionPositionTypePlastic, double? SeamDistributionPositionOffsetPlastic,
      bool? EnableAdjustSeamStartPositionFiber, int? SeamStartPositionTypeFiber, double? SeamStartPositionOffsetFiber,
      bool? EnableAdjustSeamDistributionPositionFiber, int? SeamDistributionPositionTypeFiber, double? SeamDistributionPositionOffsetFiber,
      string PrintMode = null)
    {
      // Every assignment needs the this. qualifier because each parameter has the same name as its
      // member; without it the line would assign the parameter to itself and leave the member
      // unset. Id is a non-nullable Guid and is stored as given, with Guid.Empty accepted like any
      // other value.
      this.Id = Id;
      // CompanyId, UserId and ProjectId are each nullable and are copied independently. The
      // constructor accepts all three null, all three set or any mix, and does not check that they
      // agree with one another.
      this.CompanyId = CompanyId;
      this.UserId = UserId;
      this.ProjectId = ProjectId;
      // Edition, Version and IsBelmetoApproved are copied through unchecked. Version is not
      // incremented here, so any bump has to happen before this call.
      this.Edition = Edition;
      this.Version = Version;
      this.IsBelmetoApproved = IsBelmetoApproved;
      // Name and NameOver are the first value and companion pair, and both are strings. Unlike the
      // numeric pairs, the base value here is itself a reference that may be null, so a null Name
      // is stored as null and no default name is substituted.
      this.Name = Name;
      this.NameOver = NameOver;
      // From here on each base value is followed by its Over companion. The companion is nullable,
      // so null is a stored state distinct from false or zero. IsUniversal true with
      // IsUniversalOver null is kept as exactly those two values, and false with false is a
      // different record state.
      this.IsUniversal = IsUniversal;
      this.IsUniversalOver = IsUniversalOver;
      // GenerateBrimInHoles is stored independently of GenerateBrim. A record can therefore hold
      // brim-in-holes true while GenerateBrim is false, and no dependency between them is enforced
      // here.
      this.GenerateBrim = GenerateBrim;
      this.GenerateBrimOver = GenerateBrimOver;
      this.GenerateBrimInHoles = GenerateBrimInHoles;
      this.GenerateBrimInHolesOver = GenerateBrimInHolesOver;
      this.BrimEWCoeff = BrimEWCoeff;
      this.BrimEWCoeffOver = BrimEWCoeffOver;
      this.BrimExtrusionMultP = BrimExtrusionMultP;
      this.BrimExtrusionMultPOver = BrimExtrusionMultPOver;
      // BrimLoops is an int with no bound check, so -1 is stored as -1 and 0 as 0.
      this.BrimLoops = BrimLoops;
      this.BrimLoopsOver = BrimLoopsOver;
      // BrimDistanceToPart is a double, so NaN or infinity also pass through unchanged.
      this.BrimDistanceToPart = BrimDistanceToPart;
      this.BrimDistanceToPartOver = BrimDistanceToPartOver;
      // The InfillFCellular values and the InfillPCellular values that follow are separate
      // members, and setting one group never changes the other. InfillFCellularExtrusionFPercent
      // is a double that is not clamped, so 150 is stored as 150.
      this.InfillFCellularEW = InfillFCellularEW;
      this.InfillFCellularEWOver = InfillFCellularEWOver;
      this.InfillFCellularExtrusionFPercent = InfillFCellularExtrusionFPercent;
      this.InfillFCellularExtrusionFPercentOver = InfillFCellularExtrusionFPercentOver;
      this.InfillFCellularSpeedCoeff = InfillFCellularSpeedCoeff;
      this.InfillFCellularSpeedCoeffOver = InfillFCellularSpeedCoeffOver;
      this.InfillFCellularMinSegmentLength = InfillFCellularMinSegmentLength;
      this.InfillFCellularMinSegmentLengthOver = InfillFCellularMinSegmentLengthOver;
      this.InfillFCellularExtendIntoPerimeters = InfillFCellularExtendIntoPerimeters;
      this.InfillFCellularExtendIntoPerimetersOver = InfillFCellularExtendIntoPerimetersOver;
      this.InfillPCellularExtrusionMultP = InfillPCellularExtrusionMultP;
      this.InfillPCellularExtrusionMultPOver = InfillPCellularExtrusionMultPOver;
      this.InfillPCellularEWCoeff = InfillPCellularEWCoeff;
      this.InfillPCellularEWCoeffOver = InfillPCellularEWCoeffOver;
      // InfillPCellularFillType and its companion are enum-typed. C# allows any integer of the
      // underlying type to be cast to an enum, and nothing here checks that the value is defined,
      // so an undefined value such as (InfillType)99 is kept as it is.
      this.InfillPCellularFillType = InfillPCellularFillType;
      this.InfillPCellularFillTypeOver = InfillPCellularFillTypeOver;
      // InfillPCellularFillDensity is an int, while SupportFillDensity further down is a double.
      // The constructor keeps each in its own type and converts neither.
      this.InfillPCellularFillDensity = InfillPCellularFillDensity;
      this.InfillPCellularFillDensityOver = InfillPCellularFillDensityOver;
      // The fill angle and the fill angle step are stored as given, with no normalising to a
      // range: an angle of 450 stays 450 rather than becoming 90, and the step is not added to the
      // angle here.
      this.InfillPCellularFillAngle = InfillPCellularFillAngle;
      this.InfillPCellularFillAngleOver = InfillPCellularFillAngleOver;
      this.InfillPCellularFillAngleStep = InfillPCellularFillAngleStep;
      this.InfillPCellularFillAngleStepOver = InfillPCellularFillAngleStepOver;
      this.InfillPCellularSpeed = InfillPCellularSpeed;
      this.InfillPCellularSpeedOver = InfillPCellularSpeedOver;
      // Inset0PrintOrder is the only Inset0 setting with no Over companion. A positional caller
      // passes exactly one int here before the Inset0 pairs begin, and Inset0ExtrusionMultP is
      // paired with Inset0ExtrusionMultPOver, not with Inset0PrintOrder.
      this.Inset0PrintOrder = Inset0PrintOrder;
      this.Inset0ExtrusionMultP = Inset0ExtrusionMultP;
      this.Inset0ExtrusionMultPOver = Inset0ExtrusionMultPOver;
      this.Inset0EWCoeff = Inset0EWCoeff;
      this.Inset0EWCoeffOver = Inset0EWCoeffOver;
      // Inset0Count and Inset0Speed are ints, and zero or negative values pass through.
      this.Inset0Count = Inset0Count;
      this.Inset0CountOver = Inset0CountOver;
      this.Inset0Speed = Inset0Speed;
      this.Inset0SpeedOver = Inset0SpeedOver;
      // OuterContourExpansion and HolesExpansion are independent doubles. A negative value is
      // stored as negative, since no absolute value or sign check is applied.
      this.OuterContourExpansion = OuterContourExpansion;
      this.OuterContourExpansionOver = OuterContourExpansionOver;
      this.HolesExpansion = HolesExpansion;
      this.HolesExpansionOver = HolesExpansionOver;
      // FLExtrusionMultP, FlewCoeff, FLThickness and FLSpeed are used by their exact names.
      // FlewCoeff differs in casing from the FL prefix of its neighbours, so a case-sensitive
      // search for FL will not find it.
      this.FLExtrusionMultP = FLExtrusionMultP;
      this.FLExtrusionMultPOver = FLExtrusionMultPOver;
      this.FlewCoeff = FlewCoeff;
      this.FlewCoeffOver = FlewCoeffOver;
      this.FLThickness = FLThickness;
      this.FLThicknessOver = FLThicknessOver;
      this.FLSpeed = FLSpeed;
      this.FLSpeedOver = FLSpeedOver;
      // The top and bottom support interface switches, layer counts and settings are independent
      // values. A layer count is stored even when its Generate switch is false, so a disabled
      // interface may still carry a nonzero count.
      this.GenerateSupportTopInterface = GenerateSupportTopInterface;
      this.GenerateSupportTopInterfaceOver = GenerateSupportTopInterfaceOver;
      this.GenerateSupportBottomInterface = GenerateSupportBottomInterface;
      this.GenerateSupportBottomInterfaceOver = GenerateSupportBottomInterfaceOver;
      this.SupportTopInterfaceLayerCount = SupportTopInterfaceLayerCount;
      this.SupportTopInterfaceLayerCountOver = SupportTopInterfaceLayerCountOver;
      this.SupportBottomInterfaceLayerCount = SupportBottomInterfaceLayerCount;
      this.SupportBottomInterfaceLayerCountOver = SupportBottomInterfaceLayerCountOver;
      // SupportInterfaceExtrusionMultrP is spelled with Multr rather than the Mult used by its
      // neighbours. The parameter and the member share that exact spelling, and the assignment
      // depends on the two names matching.
      this.SupportInterfaceExtrusionMultrP = SupportInterfaceExtrusionMultrP;
      this.SupportInterfaceExtrusionMultrPOver = SupportInterfaceExtrusionMultrPOver;
      this.SupportInterfaceShellLoopsCount = SupportInterfaceShellLoopsCount;
      this.SupportInterfaceShellLoopsCountOver = SupportInterfaceShellLoopsCountOver;
      this.SupportInterfaceEWCoeff = SupportInterfaceEWCoeff;
      this.SupportInterfaceEWCoeffOver = SupportInterfaceEWCoeffOver;
      this.SupportInterfaceFillDensity = SupportInterfaceFillDensity;
      this.SupportInterfaceFillDensityOver = SupportInterfaceFillDensityOver;
      this.SupportInterfaceSpeed = SupportInterfaceSpeed;
      this.SupportInterfaceSpeedOver = SupportInterfaceSpeedOver;
      // TreeInterfaceSupportInfillType is an enum, while the tree support body and hybrid fill
      // types further down are plain ints. Only this one of them gets enum typing at compile time.
      this.TreeInterfaceSupportInfillType = TreeInterfaceSupportInfillType;
      this.TreeInterfaceSupportInfillTypeOver = TreeInterfaceSupportInfillTypeOver;
      // MacroLayerHeight is a double, and the four RatioToMacro values after it are ints. The
      // constructor computes no layer height from them: MacroLayerHeight 0.3 with
      // Inset0RatioToMacro 3 is stored as 0.3 and 3, and any product or quotient is left to
      // whatever reads the record.
      this.MacroLayerHeight = MacroLayerHeight;
      this.MacroLayerHeightOver = MacroLayerHeightOver;
      this.Inset0RatioToMacro = Inset0RatioToMacro;
      this.Inset0RatioToMacroOver = Inset0RatioToMacroOver;
      this.InsetXPRatioToMacro = InsetXPRatioToMacro;
      this.InsetXPRatioToMacroOver = InsetXPRatioToMacroOver;
      this.InfillRatioToMacro = InfillRatioToMacro;
      this.InfillRatioToMacroOver = InfillRatioToMacroOver;
      this.SupportThickRatioToMacro = SupportThickRatioToMacro;
      this.SupportThickRatioToMacroOver = SupportThickRatioToMacroOver;
      // The travel and retraction switches, such as DoZHop, DoAvoidCrossingPerimeters,
      // DoRetractOnlyWhenCrossingPerimeters, DoCoastAtEnd and DoWipeNozzle, are stored as separate
      // booleans, and no combination of them is rejected.
      this.DoZHop = DoZHop;
      this.DoZHopOver = DoZHopOver;
      this.DoAvoidCrossingPerimeters = DoAvoidCrossingPerimeters;
      this.DoAvoidCrossingPerimetersOver = DoAvoidCrossingPerimetersOver;
      // AvoidCrossingInnerOffsetCoeff and AvoidCrossingOuterOffsetCoeff are kept apart. The
      // constructor does not require inner to be below outer or either to be positive.
      this.AvoidCrossingInnerOffsetCoeff = AvoidCrossingInnerOffsetCoeff;
      this.AvoidCrossingInnerOffsetCoeffOver = AvoidCrossingInnerOffsetCoeffOver;
      this.AvoidCrossingOuterOffsetCoeff = AvoidCrossingOuterOffsetCoeff;
      this.AvoidCrossingOuterOffsetCoeffOver = AvoidCrossingOuterOffsetCoeffOver;
      this.DoRetractOnlyWhenCrossingPerimeters = DoRetractOnlyWhenCrossingPerimeters;
      this.DoRetractOnlyWhenCrossingPerimetersOver = DoRetractOnlyWhenCrossingPerimetersOver;
      this.DoRetractOnLayerChange = DoRetractOnLayerChange;
      this.DoRetractOnLayerChangeOver = DoRetractOnLayerChangeOver;
      this.DoCoastAtEnd = DoCoastAtEnd;
      this.DoCoastAtEndOver = DoCoastAtEndOver;
      this.DoWipeNozzle = DoWipeNozzle;
      this.DoWipeNozzleOver = DoWipeNozzleOver;
      this.InfillExtensionIntoPerimeters = InfillExtensionIntoPerimeters;
      this.InfillExtensionIntoPerimetersOver = InfillExtensionIntoPerimetersOver;
      // MinLayerTimeForSlowing is an int and TrimGapRatio a double, and neither has a range check,
      // so a TrimGapRatio of 1.5 or -0.2 is stored unchanged.
      this.MinLayerTimeForSlowing = MinLayerTimeForSlowing;
      this.MinLayerTimeForSlowingOver = MinLayerTimeForSlowingOver;
      this.TrimGapRatio = TrimGapRatio;
      this.TrimGapRatioOver = TrimGapRatioOver;
      // StartGcode and EndGCode, with their companions, are copied as whole strings, with no
      // trimming, line-ending conversion or placeholder substitution. The two names differ in
      // casing (Gcode versus GCode), and each assignment matches its own spelling.
      this.StartGcode = StartGcode;
      this.StartGcodeOver = StartGcodeOver;
      this.EndGCode = EndGCode;
      this.EndGCodeOver = EndGCodeOver;
      // Description and DescriptionOver follow the same string pairing as Name and NameOver, and
      // either may be null.
      this.Description = Description;
      this.DescriptionOver = DescriptionOver;
      // GenerateOverhangInsets and GenerateOverhangInfill sit in front of their own groups of
      // overhang values, but those values are stored whatever the switches hold.
      this.GenerateOverhangInsets = GenerateOverhangInsets;
      this.GenerateOverhangInsetsOver = GenerateOverhangInsetsOver;
      this.OverhangInsetPFlowMultiplier = OverhangInsetPFlowMultiplier;
      this.OverhangInsetPFlowMultiplierOver = OverhangInsetPFlowMultiplierOver;
      this.OverhangInsetPSpeed = OverhangInsetPSpeed;
      this.OverhangInsetPSpeedOver = OverhangInsetPSpeedOver;
      this.GenerateOverhangInfill = GenerateOverhangInfill;
      this.GenerateOverhangInfillOver = GenerateOverhangInfillOver;
      // OverhangInfillTemperatureShift is an int and may be negative. It is not added to any other
      // temperature here.
      this.OverhangInfillTemperatureShift = OverhangInfillTemperatureShift;
      this.OverhangInfillTemperatureShiftOver = OverhangInfillTemperatureShiftOver;
      this.OverhangInfillPExtrusionMult = OverhangInfillPExtrusionMult;
      this.OverhangInfillPExtrusionMultOver = OverhangInfillPExtrusionMultOver;
      this.OverhangInfillPSpeed = OverhangInfillPSpeed;
      this.OverhangInfillPSpeedOver = OverhangInfillPSpeedOver;
      // OverhangInfillPFanSpeed is stored even when OverhangInfillPOverrideFanSpeed is false, and
      // the flag neither clears nor masks the speed in this constructor.
      this.OverhangInfillPFanSpeed = OverhangInfillPFanSpeed;
      this.OverhangInfillPFanSpeedOver = OverhangInfillPFanSpeedOver;
      this.OverhangInfillPOverrideFanSpeed = OverhangInfillPOverrideFanSpeed;
      this.OverhangInfillPOverrideFanSpeedOver = OverhangInfillPOverrideFanSpeedOver;
      // The InsetXP values mirror the Inset0 ones but have no print-order entry, so this group is
      // four pairs with no unpaired value in front.
      this.InsetXPExtrusionMultP = InsetXPExtrusionMultP;
      this.InsetXPExtrusionMultPOver = InsetXPExtrusionMultPOver;
      this.InsetXPEWCoeff = InsetXPEWCoeff;
      this.InsetXPEWCoeffOver = InsetXPEWCoeffOver;
      this.InsetXPCount = InsetXPCount;
      this.InsetXPCountOver = InsetXPCountOver;
      this.InsetXPSpeed = InsetXPSpeed;
      this.InsetXPSpeedOver = InsetXPSpeedOver;
      // AllowGenerateFiber has no Over companion, so the next argument is FiberDoZHopAfterCut, a
      // plain bool. Because the two are adjacent bools, a caller that swaps them gets no compile
      // error.
      this.AllowGenerateFiber = AllowGenerateFiber;
      this.FiberDoZHopAfterCut = FiberDoZHopAfterCut;
      this.FiberDoZHopAfterCutOver = FiberDoZHopAfterCutOver;
      // FiberPrintOrder is enum-typed like the other pattern and order settings, and any cast
      // value is kept.
      this.FiberPrintOrder = FiberPrintOrder;
      this.FiberPrintOrderOver = FiberPrintOrderOver;
      // Each fiber phase (Start, Normal, Finish) has a Max, Min and MinLimit speed, nine ints in
      // all, each with its companion. No ordering is enforced among them: Min 40 with Max 30 is
      // stored as given, and nothing checks that MinLimit lies at or below Min.
      this.FiberStartMaxSpeed = FiberStartMaxSpeed;
      this.FiberStartMaxSpeedOver = FiberStartMaxSpeedOver;
      this.FiberStartMinSpeed = FiberStartMinSpeed;
      this.FiberStartMinSpeedOver = FiberStartMinSpeedOver;
      this.FiberStartMinLimitSpeed = FiberStartMinLimitSpeed;
      this.FiberStartMinLimitSpeedOver = FiberStartMinLimitSpeedOver;
      this.FiberNormalMaxSpeed = FiberNormalMaxSpeed;
      this.FiberNormalMaxSpeedOver = FiberNormalMaxSpeedOver;
      this.FiberNormalMinSpeed = FiberNormalMinSpeed;
      this.FiberNormalMinSpeedOver = FiberNormalMinSpeedOver;
      this.FiberNormalMinLimitSpeed = FiberNormalMinLimitSpeed;
      this.FiberNormalMinLimitSpeedOver = FiberNormalMinLimitSpeedOver;
      this.FiberFinishMaxSpeed = FiberFinishMaxSpeed;
      this.FiberFinishMaxSpeedOver = FiberFinishMaxSpeedOver;
      this.FiberFinishMinSpeed = FiberFinishMinSpeed;
      this.FiberFinishMinSpeedOver = FiberFinishMinSpeedOver;
      this.FiberFinishMinLimitSpeed = FiberFinishMinLimitSpeed;
      this.FiberFinishMinLimitSpeedOver = FiberFinishMinLimitSpeedOver;
      // OverrideCorrectionSegmentSpeed is a switch stored beside CorrectionMoveSpeed and
      // CorrectionMoveFiberFeedrate, and the two doubles are stored whatever the switch holds.
      this.OverrideCorrectionSegmentSpeed = OverrideCorrectionSegmentSpeed;
      this.OverrideCorrectionSegmentSpeedOver = OverrideCorrectionSegmentSpeedOver;
      this.CorrectionMoveSpeed = CorrectionMoveSpeed;
      this.CorrectionMoveSpeedOver = CorrectionMoveSpeedOver;
      this.CorrectionMoveFiberFeedrate = CorrectionMoveFiberFeedrate;
      this.CorrectionMoveFiberFeedrateOver = CorrectionMoveFiberFeedrateOver;
      // FiberMinRadius and FiberMaxArcSegmentLength are independent doubles. Zero is accepted, and
      // nothing here divides by either, so a zero cannot fail during construction.
      this.FiberMinRadius = FiberMinRadius;
      this.FiberMinRadiusOver = FiberMinRadiusOver;
      this.FiberMaxArcSegmentLength = FiberMaxArcSegmentLength;
      this.FiberMaxArcSegmentLengthOver = FiberMaxArcSegmentLengthOver;
      // FiberStartLength, FiberSlowLength and FiberTensionLength are neither summed nor compared.
      // FiberTensionReleaseFraction is a double with no range check, so 1.2 is stored as 1.2.
      this.FiberStartLength = FiberStartLength;
      this.FiberStartLengthOver = FiberStartLengthOver;
      this.FiberSlowLength = FiberSlowLength;
      this.FiberSlowLengthOver = FiberSlowLengthOver;
      this.FiberTensionLength = FiberTensionLength;
      this.FiberTensionLengthOver = FiberTensionLengthOver;
      this.FiberTensionFeedrate = FiberTensionFeedrate;
      this.FiberTensionFeedrateOver = FiberTensionFeedrateOver;
      this.FiberTensionReleaseFraction = FiberTensionReleaseFraction;
      this.FiberTensionReleaseFractionOver = FiberTensionReleaseFractionOver;
      this.FiberAfterCutExtrusionMultP = FiberAfterCutExtrusionMultP;
      this.FiberAfterCutExtrusionMultPOver = FiberAfterCutExtrusionMultPOver;
      // InfillFType is stored alongside the settings for every grid name below. The Rhombic,
      // Anisogrid, Isogrid and Tetragrid values all arrive and are kept together, whichever
      // InfillFType is set and whatever GenerateFiberInfill holds.
      this.GenerateFiberInfill = GenerateFiberInfill;
      this.GenerateFiberInfillOver = GenerateFiberInfillOver;
      this.InfillFType = InfillFType;
      this.InfillFTypeOver = InfillFTypeOver;
      // The rhombic, anisogrid, isogrid and tetragrid densities and angles are ints, unlike the
      // double fill angles of the plastic groups, so fractional angles cannot be passed for them.
      this.InfillFRhombicFillDensity = InfillFRhombicFillDensity;
      this.InfillFRhombicFillDensityOver = InfillFRhombicFillDensityOver;
      this.InfillFRhombicFirstRibAngle = InfillFRhombicFirstRibAngle;
      this.InfillFRhombicFirstRibAngleOver = InfillFRhombicFirstRibAngleOver;
      this.InfillFRhombicSecondRibAngle = InfillFRhombicSecondRibAngle;
      this.InfillFRhombicSecondRibAngleOver = InfillFRhombicSecondRibAngleOver;
      this.InfillFAnisogridFillDensity = InfillFAnisogridFillDensity;
      this.InfillFAnisogridFillDensityOver = InfillFAnisogridFillDensityOver;
      this.InfillFAnisogridFillAngle = InfillFAnisogridFillAngle;
      this.InfillFAnisogridFillAngleOver = InfillFAnisogridFillAngleOver;
      this.InfillFAnisogridRibsAngle = InfillFAnisogridRibsAngle;
      this.InfillFAnisogridRibsAngleOver = InfillFAnisogridRibsAngleOver;
      this.InfillFIsogridFillDensity = InfillFIsogridFillDensity;
      this.InfillFIsogridFillDensityOver = InfillFIsogridFillDensityOver;
      this.InfillFIsogridFillAngle = InfillFIsogridFillAngle;
      this.InfillFIsogridFillAngleOver = InfillFIsogridFillAngleOver;
      this.InfillFTetragridFillDensity = InfillFTetragridFillDensity;
      this.InfillFTetragridFillDensityOver = InfillFTetragridFillDensityOver;
      this.InfillFTetragridFillAngle = InfillFTetragridFillAngle;
      this.InfillFTetragridFillAngleOver = InfillFTetragridFillAngleOver;
      this.InfillFTetragridRibsAngle = InfillFTetragridRibsAngle;
      this.InfillFTetragridRibsAngleOver = InfillFTetragridRibsAngleOver;
      this.InfillFTetragridSideAngle = InfillFTetragridSideAngle;
      this.InfillFTetragridSideAngleOver = InfillFTetragridSideAngleOver;
      // InfillFSolidAngleList is a single string and is kept unparsed. The constructor does not
      // split it, check its separators or convert its entries to numbers, so a malformed list is
      // still accepted here.
      this.InfillFSolidAngleList = InfillFSolidAngleList;
      this.InfillFSolidAngleListOver = InfillFSolidAngleListOver;
      // InfillFAnisogridRibPlacement is an enum with a nullable companion, typed apart from the
      // int anisogrid angles above it.
      this.InfillFAnisogridRibPlacement = InfillFAnisogridRibPlacement;
      this.InfillFAnisogridRibPlacementOver = InfillFAnisogridRibPlacementOver;
      // GenerateFiberPerimeters here and MustGenerateFiberPerimeters further down are separate
      // members with separate companions, and the constructor does not tie one to the other.
      this.GenerateFiberPerimeters = GenerateFiberPerimeters;
      this.GenerateFiberPerimetersOver = GenerateFiberPerimetersOver;
      // InsetFOuterCount, InsetFInnerCount and the two InsetXP WithFiber counts are independent
      // ints, and no total is formed: outer 2 and inner 3 are stored as 2 and 3, not as 5.
      this.InsetFOuterCount = InsetFOuterCount;
      this.InsetFOuterCountOver = InsetFOuterCountOver;
      this.InsetFInnerCount = InsetFInnerCount;
      this.InsetFInnerCountOver = InsetFInnerCountOver;
      this.InsetXPOuterWithFiberCount = InsetXPOuterWithFiberCount;
      this.InsetXPOuterWithFiberCountOver = InsetXPOuterWithFiberCountOver;
      this.InsetXPInnerWithFiberCount = InsetXPInnerWithFiberCount;
      this.InsetXPInnerWithFiberCountOver = InsetXPInnerWithFiberCountOver;
      // InsetXFEW, InsetXFExtrusionFPercent and InsetXFSpeedCoeff are stored as three independent
      // doubles, with none scaled by another.
      this.InsetXFEW = InsetXFEW;
      this.InsetXFEWOver = InsetXFEWOver;
      this.InsetXFExtrusionFPercent = InsetXFExtrusionFPercent;
      this.InsetXFExtrusionFPercentOver = InsetXFExtrusionFPercentOver;
      this.InsetXFSpeedCoeff = InsetXFSpeedCoeff;
      this.InsetXFSpeedCoeffOver = InsetXFSpeedCoeffOver;
      // MinimumPerimeterLength is a double copied as it is, and zero or negative values are not
      // rejected.
      this.MinimumPerimeterLength = MinimumPerimeterLength;
      this.MinimumPerimeterLengthOver = MinimumPerimeterLengthOver;
      // The skirt settings are stored whatever GenerateSkirt holds. SkirtLoops is an int and
      // SkirtDistance a double, and neither is range-checked.
      this.GenerateSkirt = GenerateSkirt;
      this.GenerateSkirtOver = GenerateSkirtOver;
      this.SkirtExtrusionMultP = SkirtExtrusionMultP;
      this.SkirtExtrusionMultPOver = SkirtExtrusionMultPOver;
      this.SkirtDistance = SkirtDistance;
      this.SkirtDistanceOver = SkirtDistanceOver;
      this.SkirtLoops = SkirtLoops;
      this.SkirtLoopsOver = SkirtLoopsOver;
      // The InfillFSolid group mirrors the InfillFCellular group field by field but has its own
      // members, so changing one group's values never changes the other's.
      this.InfillFSolidEW = InfillFSolidEW;
      this.InfillFSolidEWOver = InfillFSolidEWOver;
      this.InfillFSolidExtrusionFPercent = InfillFSolidExtrusionFPercent;
      this.InfillFSolidExtrusionFPercentOver = InfillFSolidExtrusionFPercentOver;
      this.InfillFSolidSpeedCoeff = InfillFSolidSpeedCoeff;
      this.InfillFSolidSpeedCoeffOver = InfillFSolidSpeedCoeffOver;
      this.InfillFSolidMinSegmentLength = InfillFSolidMinSegmentLength;
      this.InfillFSolidMinSegmentLengthOver = InfillFSolidMinSegmentLengthOver;
      this.InfillFSolidExtendIntoPerimeters = InfillFSolidExtendIntoPerimeters;
      this.InfillFSolidExtendIntoPerimetersOver = InfillFSolidExtendIntoPerimetersOver;
      // InfillPSolidBottomTopLayerCount is a single count stored apart from InfillSTopLayerCount
      // and InfillSBottomLayerCount further down. The constructor does not derive one from the
      // others or check that they agree.
      this.InfillPSolidBottomTopLayerCount = InfillPSolidBottomTopLayerCount;
      this.InfillPSolidBottomTopLayerCountOver = InfillPSolidBottomTopLayerCountOver;
      this.InfillPSolidDoThinLayersOnTop = InfillPSolidDoThinLayersOnTop;
      this.InfillPSolidDoThinLayersOnTopOver = InfillPSolidDoThinLayersOnTopOver;
      // The three skin groups, TopMost, TopIntermediate and Bottom, each carry the same six
      // settings: a SolidInfillType pattern, an extrusion multiplier, an EW coefficient, an int
      // speed, an angle and an extend-into-perimeter ratio. They are stored side by side with no
      // defaulting between them, so a null TopIntermediateSkinInfillAngleOver is not filled from
      // TopMostSkinInfillAngleOver.
      this.TopMostSkinInfillPattern = TopMostSkinInfillPattern;
      this.TopMostSkinInfillPatternOver = TopMostSkinInfillPatternOver;
      this.TopMostSkinExtrusionMultP = TopMostSkinExtrusionMultP;
      this.TopMostSkinExtrusionMultPOver = TopMostSkinExtrusionMultPOver;
      this.TopMostSkinEWCoeff = TopMostSkinEWCoeff;
      this.TopMostSkinEWCoeffOver = TopMostSkinEWCoeffOver;
      this.TopMostSkinSpeed = TopMostSkinSpeed;
      this.TopMostSkinSpeedOver = TopMostSkinSpeedOver;
      this.TopMostSkinInfillAngle = TopMostSkinInfillAngle;
      this.TopMostSkinInfillAngleOver = TopMostSkinInfillAngleOver;
      // The extend-into-perimeter ratios are doubles with no clamp, so 0, 1 and values outside
      // that span are all stored as passed.
      this.TopMostSkinInfillExtendIntoPerimeterRatio = TopMostSkinInfillExtendIntoPerimeterRatio;
      this.TopMostSkinInfillExtendIntoPerimeterRatioOver = TopMostSkinInfillExtendIntoPerimeterRatioOver;
      this.TopIntermediateSkinInfillPattern = TopIntermediateSkinInfillPattern;
      this.TopIntermediateSkinInfillPatternOver = TopIntermediateSkinInfillPatternOver;
      this.TopIntermediateSkinExtrusionMultP = TopIntermediateSkinExtrusionMultP;
      this.TopIntermediateSkinExtrusionMultPOver = TopIntermediateSkinExtrusionMultPOver;
      this.TopIntermediateSkinEWCoeff = TopIntermediateSkinEWCoeff;
      this.TopIntermediateSkinEWCoeffOver = TopIntermediateSkinEWCoeffOver;
      this.TopIntermediateSkinSpeed = TopIntermediateSkinSpeed;
      this.TopIntermediateSkinSpeedOver = TopIntermediateSkinSpeedOver;
      this.TopIntermediateSkinInfillAngle = TopIntermediateSkinInfillAngle;
      this.TopIntermediateSkinInfillAngleOver = TopIntermediateSkinInfillAngleOver;
      this.TopIntermediateSkinInfillExtendIntoPerimeterRatio = TopIntermediateSkinInfillExtendIntoPerimeterRatio;
      this.TopIntermediateSkinInfillExtendIntoPerimeterRatioOver = TopIntermediateSkinInfillExtendIntoPerimeterRatioOver;
      this.BottomSkinInfillPattern = BottomSkinInfillPattern;
      this.BottomSkinInfillPatternOver = BottomSkinInfillPatternOver;
      this.BottomSkinExtrusionMultP = BottomSkinExtrusionMultP;
      this.BottomSkinExtrusionMultPOver = BottomSkinExtrusionMultPOver;
      this.BottomSkinEWCoeff = BottomSkinEWCoeff;
      this.BottomSkinEWCoeffOver = BottomSkinEWCoeffOver;
      this.BottomSkinSpeed = BottomSkinSpeed;
      this.BottomSkinSpeedOver = BottomSkinSpeedOver;
      this.BottomSkinInfillAngle = BottomSkinInfillAngle;
      this.BottomSkinInfillAngleOver = BottomSkinInfillAngleOver;
      this.BottomSkinInfillExtendIntoPerimeterRatio = BottomSkinInfillExtendIntoPerimeterRatio;
      this.BottomSkinInfillExtendIntoPerimeterRatioOver = BottomSkinInfillExtendIntoPerimeterRatioOver;
      // The InfillPMicro group has a MicroInfillType pattern and a double angle with a separate
      // angle step, and the step is not applied to the angle here.
      this.InfillPMicroFillPattern = InfillPMicroFillPattern;
      this.InfillPMicroFillPatternOver = InfillPMicroFillPatternOver;
      this.InfillPMicroExtrusionMultP = InfillPMicroExtrusionMultP;
      this.InfillPMicroExtrusionMultPOver = InfillPMicroExtrusionMultPOver;
      this.InfillPMicroSpeed = InfillPMicroSpeed;
      this.InfillPMicroSpeedOver = InfillPMicroSpeedOver;
      this.InfillPMicroFillAngle = InfillPMicroFillAngle;
      this.InfillPMicroFillAngleOver = InfillPMicroFillAngleOver;
      this.InfillPMicroFillAngleStep = InfillPMicroFillAngleStep;
      this.InfillPMicroFillAngleStepOver = InfillPMicroFillAngleStepOver;
      this.InfillPMicroInfillExtendIntoPerimeterRatio = InfillPMicroInfillExtendIntoPerimeterRatio;
      this.InfillPMicroInfillExtendIntoPerimeterRatioOver = InfillPMicroInfillExtendIntoPerimeterRatioOver;
      // GenerateSupport is stored alongside every classic and tree support setting, and the
      // constructor keeps both families whatever its value.
      this.GenerateSupport = GenerateSupport;
      this.GenerateSupportOver = GenerateSupportOver;
      this.SupportExtrusionMultP = SupportExtrusionMultP;
      this.SupportExtrusionMultPOver = SupportExtrusionMultPOver;
      this.SupportEWCoeff = SupportEWCoeff;
      this.SupportEWCoeffOver = SupportEWCoeffOver;
      this.SupportFillType = SupportFillType;
      this.SupportFillTypeOver = SupportFillTypeOver;
      // SupportFillDensity is a double, while SupportInterfaceFillDensity and
      // TreeSupportBodyFillDensity are ints, so the three densities do not share one numeric type.
      this.SupportFillDensity = SupportFillDensity;
      this.SupportFillDensityOver = SupportFillDensityOver;
      this.ClassicSupportBaseFillAngle = ClassicSupportBaseFillAngle;
      this.ClassicSupportBaseFillAngleOver = ClassicSupportBaseFillAngleOver;
      this.SupportShellLoopsCount = SupportShellLoopsCount;
      this.SupportShellLoopsCountOver = SupportShellLoopsCountOver;
      this.SupportSpeed = SupportSpeed;
      this.SupportSpeedOver = SupportSpeedOver;
      this.SupportDoAirgaps = SupportDoAirgaps;
      this.SupportDoAirgapsOver = SupportDoAirgapsOver;
      // SupportAirGapTop is an int while SupportAirGapBottom is a double. A caller holding 0.2 for
      // the top gap needs an explicit cast to pass it, and that cast truncates 0.2 to 0.
      this.SupportAirGapTop = SupportAirGapTop;
      this.SupportAirGapTopOver = SupportAirGapTopOver;
      this.SupportAirGapBottom = SupportAirGapBottom;
      this.SupportAirGapBottomOver = SupportAirGapBottomOver;
      this.ClassicSupportXYDistance = ClassicSupportXYDistance;
      this.ClassicSupportXYDistanceOver = ClassicSupportXYDistanceOver;
      this.ClassicSupportExpansion = ClassicSupportExpansion;
      this.ClassicSupportExpansionOver = ClassicSupportExpansionOver;
      // TreeSupportExpansion is one of the settings whose base value is itself nullable, so it and
      // its companion can both be null at once. ClassicSupportExpansion just above is a plain
      // double.
      this.TreeSupportExpansion = TreeSupportExpansion;
      this.TreeSupportExpansionOver = TreeSupportExpansionOver;
      // SelfSupportDistanceCoeff and GenerateInternalSupport are stored without reference to
      // GenerateSupport.
      this.SelfSupportDistanceCoeff = SelfSupportDistanceCoeff;
      this.SelfSupportDistanceCoeffOver = SelfSupportDistanceCoeffOver;
      this.GenerateInternalSupport = GenerateInternalSupport;
      this.GenerateInternalSupportOver = GenerateInternalSupportOver;
      // The wipe tower position, size and loop counts are kept as separate numbers. The
      // constructor does not check that width and length are positive or that the position falls
      // in any range. WipeTowerPrintSpeed for the same tower is assigned much later, after the
      // organic tree support values.
      this.GenerateWipeTower = GenerateWipeTower;
      this.GenerateWipeTowerOver = GenerateWipeTowerOver;
      this.WipeTowerPosX = WipeTowerPosX;
      this.WipeTowerPosXOver = WipeTowerPosXOver;
      this.WipeTowerPosY = WipeTowerPosY;
      this.WipeTowerPosYOver = WipeTowerPosYOver;
      this.WipeTowerWidth = WipeTowerWidth;
      this.WipeTowerWidthOver = WipeTowerWidthOver;
      this.WipeTowerLength = WipeTowerLength;
      this.WipeTowerLengthOver = WipeTowerLengthOver;
      this.WipeTowerLoopsCount = WipeTowerLoopsCount;
      this.WipeTowerLoopsCountOver = WipeTowerLoopsCountOver;
      // WipeTowerBrimLoopsCount is independent of BrimLoops, and setting one does not affect the
      // other.
      this.WipeTowerBrimLoopsCount = WipeTowerBrimLoopsCount;
      this.WipeTowerBrimLoopsCountOver = WipeTowerBrimLoopsCountOver;
      // InfillSTopLayerCount and InfillSBottomLayerCount are separate ints, so a top count of 4
      // and a bottom count of 3 are stored as 4 and 3.
      this.InfillSTopLayerCount = InfillSTopLayerCount;
      this.InfillSTopLayerCountOver = InfillSTopLayerCountOver;
      this.InfillSBottomLayerCount = InfillSBottomLayerCount;
      this.InfillSBottomLayerCountOver = InfillSBottomLayerCountOver;
      // CurrentTreeSupportStyle through TreeSupportBranchDiameterAngle have nullable base values
      // as well as nullable companions, so null in either slot is stored as null.
      // CurrentTreeSupportStyle is an int? rather than an enum, so its values have no limit.
      this.CurrentTreeSupportStyle = CurrentTreeSupportStyle;
      this.CurrentTreeSupportStyleOver = CurrentTreeSupportStyleOver;
      this.TreeSupportThresholdAngle = TreeSupportThresholdAngle;
      this.TreeSupportThresholdAngleOver = TreeSupportThresholdAngleOver;
      this.TreeSupportBranchDistance = TreeSupportBranchDistance;
      this.TreeSupportBranchDistanceOver = TreeSupportBranchDistanceOver;
      this.TreeSupportBranchDiameter = TreeSupportBranchDiameter;
      this.TreeSupportBranchDiameterOver = TreeSupportBranchDiameterOver;
      this.TreeSupportBranchAngle = TreeSupportBranchAngle;
      this.TreeSupportBranchAngleOver = TreeSupportBranchAngleOver;
      this.TreeSupportBranchDiameterAngle = TreeSupportBranchDiameterAngle;
      this.TreeSupportBranchDiameterAngleOver = TreeSupportBranchDiameterAngleOver;
      // From TreeSupportXYDistance on, the tree support base values are non-nullable again.
      this.TreeSupportXYDistance = TreeSupportXYDistance;
      this.TreeSupportXYDistanceOver = TreeSupportXYDistanceOver;
      // TreeSupportAutoBrim and ClassicSupportAutoBrim are separate switches, and each brim width
      // below is stored whether or not its switch is set.
      this.TreeSupportAutoBrim = TreeSupportAutoBrim;
      this.TreeSupportAutoBrimOver = TreeSupportAutoBrimOver;
      this.ClassicSupportAutoBrim = ClassicSupportAutoBrim;
      this.ClassicSupportAutoBrimOver = ClassicSupportAutoBrimOver;
      // The brim widths break the usual pattern: both base widths come first and both companions
      // after them. The positional order is TreeSupportBrimWidth, ClassicSupportBrimWidth,
      // TreeSupportBrimWidthOver, ClassicSupportBrimWidthOver. Swapping the two base widths
      // compiles silently because both are doubles.
      this.TreeSupportBrimWidth = TreeSupportBrimWidth;
      this.ClassicSupportBrimWidth = ClassicSupportBrimWidth;
      this.TreeSupportBrimWidthOver = TreeSupportBrimWidthOver;
      this.ClassicSupportBrimWidthOver = ClassicSupportBrimWidthOver;
      // TreeSupportTopZDistance and TreeSupportBottomZDistance are independent doubles, not tied
      // to SupportAirGapTop or SupportAirGapBottom.
      this.TreeSupportTopZDistance = TreeSupportTopZDistance;
      this.TreeSupportTopZDistanceOver = TreeSupportTopZDistanceOver;
      this.TreeSupportBottomZDistance = TreeSupportBottomZDistance;
      this.TreeSupportBottomZDistanceOver = TreeSupportBottomZDistanceOver;
      this.TreeSupportUseIndependentLayerHeight = TreeSupportUseIndependentLayerHeight;
      this.TreeSupportUseIndependentLayerHeightOver = TreeSupportUseIndependentLayerHeightOver;
      // TreeSupportMinLayerHeight and TreeSupportMaxLayerHeight are stored even when
      // TreeSupportUseIndependentLayerHeight is false. Nothing keeps min at or below max, so min
      // 0.3 with max 0.1 is stored as given.
      this.TreeSupportMinLayerHeight = TreeSupportMinLayerHeight;
      this.TreeSupportMinLayerHeightOver = TreeSupportMinLayerHeightOver;
      this.TreeSupportMaxLayerHeight = TreeSupportMaxLayerHeight;
      this.TreeSupportMaxLayerHeightOver = TreeSupportMaxLayerHeightOver;
      this.TreeSupportInterfaceFillAngle = TreeSupportInterfaceFillAngle;
      this.TreeSupportInterfaceFillAngleOver = TreeSupportInterfaceFillAngleOver;
      this.TreeSupportInterfaceFillAngleStep = TreeSupportInterfaceFillAngleStep;
      this.TreeSupportInterfaceFillAngleStepOver = TreeSupportInterfaceFillAngleStepOver;
      // TreeSupportBodyInfillType, TreeSupportHybridNormalFillType and TreeSupportMode are plain
      // ints, not enums, so any int value, negatives included, is accepted without a cast.
      this.TreeSupportBodyInfillType = TreeSupportBodyInfillType;
      this.TreeSupportBodyInfillTypeOver = TreeSupportBodyInfillTypeOver;
      this.TreeSupportHybridNormalFillType = TreeSupportHybridNormalFillType;
      this.TreeSupportHybridNormalFillTypeOver = TreeSupportHybridNormalFillTypeOver;
      this.TreeSupportBodyFillDensity = TreeSupportBodyFillDensity;
      this.TreeSupportBodyFillDensityOver = TreeSupportBodyFillDensityOver;
      this.TreeSupportBodyFillAngle = TreeSupportBodyFillAngle;
      this.TreeSupportBodyFillAngleOver = TreeSupportBodyFillAngleOver;
      this.TreeSupportBodyFillAngleStep = TreeSupportBodyFillAngleStep;
      this.TreeSupportBodyFillAngleStepOver = TreeSupportBodyFillAngleStepOver;
      // TreeSupportWallCount is an int with no lower bound check.
      this.TreeSupportWallCount = TreeSupportWallCount;
      this.TreeSupportWallCountOver = TreeSupportWallCountOver;
      this.TreeSupportMode = TreeSupportMode;
      this.TreeSupportModeOver = TreeSupportModeOver;
      // TreeSupportCriticalRegionsOnly and TreeSupportRemoveSmallOverhangs are independent
      // booleans, each with its own companion.
      this.TreeSupportCriticalRegionsOnly = TreeSupportCriticalRegionsOnly;
      this.TreeSupportCriticalRegionsOnlyOver = TreeSupportCriticalRegionsOnlyOver;
      this.TreeSupportRemoveSmallOverhangs = TreeSupportRemoveSmallOverhangs;
      this.TreeSupportRemoveSmallOverhangsOver = TreeSupportRemoveSmallOverhangsOver;
      // The Organic tree support values are a separate set from the earlier TreeSupportBranch
      // values. OrganicTreeSupportBranchAngle and TreeSupportBranchAngle are distinct members, and
      // neither is copied into the other. OrganicTreeSupportBranchAngle and
      // OrganicTreeSupportPreferredBranchAngle are not compared either.
      this.OrganicTreeSupportBranchAngle = OrganicTreeSupportBranchAngle;
      this.OrganicTreeSupportBranchAngleOver = OrganicTreeSupportBranchAngleOver;
      this.OrganicTreeSupportPreferredBranchAngle = OrganicTreeSupportPreferredBranchAngle;
      this.OrganicTreeSupportPreferredBranchAngleOver = OrganicTreeSupportPreferredBranchAngleOver;
      this.OrganicTreeSupportBranchDistance = OrganicTreeSupportBranchDistance;
      this.OrganicTreeSupportBranchDistanceOver = OrganicTreeSupportBranchDistanceOver;
      this.OrganicTreeSupportBranchDiameter = OrganicTreeSupportBranchDiameter;
      this.OrganicTreeSupportBranchDiameterOver = OrganicTreeSupportBranchDiameterOver;
      this.OrganicTreeSupportTipDiameter = OrganicTreeSupportTipDiameter;
      this.OrganicTreeSupportTipDiameterOver = OrganicTreeSupportTipDiameterOver;
      // OrganicTreeSupportTopDensity is an int, unlike the double organic diameters and distances
      // before it.
      this.OrganicTreeSupportTopDensity = OrganicTreeSupportTopDensity;
      this.OrganicTreeSupportTopDensityOver = OrganicTreeSupportTopDensityOver;
      // WipeTowerPrintSpeed has a nullable base value, so a record can hold no wipe tower speed at
      // all while GenerateWipeTower is true. The constructor does not fill one in.
      this.WipeTowerPrintSpeed = WipeTowerPrintSpeed;
      this.WipeTowerPrintSpeedOver = WipeTowerPrintSpeedOver;
      // InsetXFCalcOrder is a plain int with no range check.
      this.InsetXFCalcOrder = InsetXFCalcOrder;
      this.InsetXFCalcOrderOver = InsetXFCalcOrderOver;
      this.MustGenerateFiberPerimeters = MustGenerateFiberPerimeters;
      this.MustGenerateFiberPerimetersOver = MustGenerateFiberPerimetersOver;
      // EnableArcFitting and IsSpiralVase are stored without any check against other settings, so
      // IsSpiralVase true alongside a nonzero InsetXPCount is accepted.
      this.EnableArcFitting = EnableArcFitting;
      this.EnableArcFittingOver = EnableArcFittingOver;
      this.IsSpiralVase = IsSpiralVase;
      this.IsSpiralVaseOver = IsSpiralVaseOver;
      // The priming line length, center position, width and height are doubles stored without
      // bounds, and the center X and Y are not compared with the wipe tower position.
      this.PrimingLineLength = PrimingLineLength;
      this.PrimingLineLengthOver = PrimingLineLengthOver;
      this.PrimingLineCenterPosX = PrimingLineCenterPosX;
      this.PrimingLineCenterPosXOver = PrimingLineCenterPosXOver;
      this.PrimingLineCenterPosY = PrimingLineCenterPosY;
      this.PrimingLineCenterPosYOver = PrimingLineCenterPosYOver;
      this.PrimingLineWidth = PrimingLineWidth;
      this.PrimingLineWidthOver = PrimingLineWidthOver;
      this.PrimingLineHeight = PrimingLineHeight;
      this.PrimingLineHeightOver = PrimingLineHeightOver;
      // InfillExtendIntoPerimeterRatioPlasticSolid and
      // InfillExtendIntoPerimeterRatioPlasticCellular are distinct from
      // InfillExtensionIntoPerimeters and from the InfillFCellular and InfillFSolid extend values.
      // Each is stored separately, and none is derived from another.
      this.InfillExtendIntoPerimeterRatioPlasticSolid = InfillExtendIntoPerimeterRatioPlasticSolid;
      this.InfillExtendIntoPerimeterRatioPlasticSolidOver = InfillExtendIntoPerimeterRatioPlasticSolidOver;
      this.InfillExtendIntoPerimeterRatioPlasticCellular = InfillExtendIntoPerimeterRatioPlasticCellular;
      this.InfillExtendIntoPerimeterRatioPlasticCellularOver = InfillExtendIntoPerimeterRatioPlasticCellularOver;
      // PlasticExtrusionCompensationRatio and FiberExtrusionCompensationRatio are separate
      // doubles. A ratio of 0 is stored as 0 and is not treated as a missing value.
      this.PlasticExtrusionCompensationRatio = PlasticExtrusionCompensationRatio;
      this.PlasticExtrusionCompensationRatioOver = PlasticExtrusionCompensationRatioOver;
      this.FiberExtrusionCompensationRatio = FiberExtrusionCompensationRatio;
      this.FiberExtrusionCompensationRatioOver = FiberExtrusionCompensationRatioOver;
      // The seam settings come in four groups of three (plastic and fiber, start and
      // distribution), each made of an enable flag, an int type and a double offset. All twelve
      // are nullable and none has an Over companion, so null is the only way to leave a seam value
      // unset. The type is a plain int, so any value is kept.
      this.EnableAdjustSeamStartPositionPlastic = EnableAdjustSeamStartPositionPlastic;
      this.SeamStartPositionTypePlastic = SeamStartPositionTypePlastic;
      this.SeamStartPositionOffsetPlastic = SeamStartPositionOffsetPlastic;
      this.EnableAdjustSeamDistributionPositionPlastic = EnableAdjustSeamDistributionPositionPlastic;
      this.SeamDistributionPositionTypePlastic = SeamDistributionPositionTypePlastic;
      this.SeamDistributionPositionOffsetPlastic = SeamDistributionPositionOffsetPlastic;
      // The fiber seam groups repeat the plastic layout exactly. A positional caller that passes a
      // plastic triple in the fiber slots gets no compile error, because the types match.
      this.EnableAdjustSeamStartPositionFiber = EnableAdjustSeamStartPositionFiber;
      this.SeamStartPositionTypeFiber = SeamStartPositionTypeFiber;
      this.SeamStartPositionOffsetFiber = SeamStartPositionOffsetFiber;
      this.EnableAdjustSeamDistributionPositionFiber = EnableAdjustSeamDistributionPositionFiber;
      this.SeamDistributionPositionTypeFiber = SeamDistributionPositionTypeFiber;
      this.SeamDistributionPositionOffsetFiber = SeamDistributionPositionOffsetFiber;
      // PrintMode is the only optional parameter and defaults to null, so callers that omit it
      // store null. C# requires optional parameters to follow every required one, which keeps it
      // last, and any new required parameter has to be inserted before it.
      this.PrintMode = PrintMode;
    }

  }
}
