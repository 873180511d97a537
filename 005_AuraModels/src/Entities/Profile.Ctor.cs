using Aura2.Aura.Models.Enums;
using Aura2.SettingsDB.Enums;

namespace Aura.Models.Entities;

public partial class Profile
{
    /// <summary>
    /// Builds a profile from every stored setting. Each parameter is named as the property it
    /// fills, so ProfileMapper passes them by name; the value is stored as given.
    /// </summary>
    public Profile(
        Guid id,
        Edition edition,
        bool isBelmetoApproved,
        int version,
        string name,
        string? nameOver,
        bool allowGenerateFiber,
        bool? allowGenerateFiberOver,
        bool isUniversal,
        bool? isUniversalOver,
        bool generateBrim,
        bool? generateBrimOver,
        bool generateBrimInHoles,
        bool? generateBrimInHolesOver,
        double brimEWCoeff,
        double? brimEWCoeffOver,
        double brimExtrusionMultP,
        double? brimExtrusionMultPOver,
        int brimLoops,
        int? brimLoopsOver,
        double brimDistanceToPart,
        double? brimDistanceToPartOver,
        double infillFCellularEW,
        double? infillFCellularEWOver,
        double infillFCellularExtrusionFPercent,
        double? infillFCellularExtrusionFPercentOver,
        double infillFCellularSpeedCoeff,
        double? infillFCellularSpeedCoeffOver,
        double infillFCellularMinSegmentLength,
        double? infillFCellularMinSegmentLengthOver,
        double infillFCellularExtendIntoPerimeters,
        double? infillFCellularExtendIntoPerimetersOver,
        double infillPCellularExtrusionMultP,
        double? infillPCellularExtrusionMultPOver,
        double infillPCellularEWCoeff,
        double? infillPCellularEWCoeffOver,
        InfillType infillPCellularFillType,
        InfillType? infillPCellularFillTypeOver,
        int infillPCellularFillDensity,
        int? infillPCellularFillDensityOver,
        double infillPCellularFillAngle,
        double? infillPCellularFillAngleOver,
        double infillPCellularFillAngleStep,
        double? infillPCellularFillAngleStepOver,
        int infillPCellularSpeed,
        int? infillPCellularSpeedOver,
        int inset0PrintOrder,
        double inset0ExtrusionMultP,
        double? inset0ExtrusionMultPOver,
        double inset0EWCoeff,
        double? inset0EWCoeffOver,
        int inset0Count,
        int? inset0CountOver,
        int inset0Speed,
        int? inset0SpeedOver,
        double outerContourExpansion,
        double? outerContourExpansionOver,
        double holesExpansion,
        double? holesExpansionOver,
        double fLExtrusionMultP,
        double? fLExtrusionMultPOver,
        double fLEWCoeff,
        double? fLEWCoeffOver,
        double fLThickness,
        double? fLThicknessOver,
        int fLSpeed,
        int? fLSpeedOver,
        bool generateSupportTopInterface,
        bool? generateSupportTopInterfaceOver,
        bool generateSupportBottomInterface,
        bool? generateSupportBottomInterfaceOver,
        int supportTopInterfaceLayerCount,
        int? supportTopInterfaceLayerCountOver,
        int supportBottomInterfaceLayerCount,
        int? supportBottomInterfaceLayerCountOver,
        double supportInterfaceExtrusionMultrP,
        double? supportInterfaceExtrusionMultrPOver,
        int supportInterfaceShellLoopsCount,
        int? supportInterfaceShellLoopsCountOver,
        double supportInterfaceEWCoeff,
        double? supportInterfaceEWCoeffOver,
        int supportInterfaceFillDensity,
        int? supportInterfaceFillDensityOver,
        int supportInterfaceSpeed,
        int? supportInterfaceSpeedOver,
        TreeInterfaceSupportInfillType treeInterfaceSupportInfillType,
        TreeInterfaceSupportInfillType? treeInterfaceSupportInfillTypeOver,
        double macroLayerHeight,
        double? macroLayerHeightOver,
        int inset0RatioToMacro,
        int? inset0RatioToMacroOver,
        int insetXPRatioToMacro,
        int? insetXPRatioToMacroOver,
        int infillRatioToMacro,
        int? infillRatioToMacroOver,
        int supportThickRatioToMacro,
        int? supportThickRatioToMacroOver,
        bool doZHop,
        bool? doZHopOver,
        bool doAvoidCrossingPerimeters,
        bool? doAvoidCrossingPerimetersOver,
        double avoidCrossingInnerOffsetCoeff,
        double? avoidCrossingInnerOffsetCoeffOver,
        double avoidCrossingOuterOffsetCoeff,
        double? avoidCrossingOuterOffsetCoeffOver,
        bool doRetractOnlyWhenCrossingPerimeters,
        bool? doRetractOnlyWhenCrossingPerimetersOver,
        bool doRetractOnLayerChange,
        bool? doRetractOnLayerChangeOver,
        bool doCoastAtEnd,
        bool? doCoastAtEndOver,
        bool doWipeNozzle,
        bool? doWipeNozzleOver,
        double infillExtensionIntoPerimeters,
        double? infillExtensionIntoPerimetersOver,
        int minLayerTimeForSlowing,
        int? minLayerTimeForSlowingOver,
        double trimGapRatio,
        double? trimGapRatioOver,
        string startGCode,
        string? startGCodeOver,
        string endGCode,
        string? endGCodeOver,
        string description,
        string? descriptionOver,
        bool generateOverhangInsets,
        bool? generateOverhangInsetsOver,
        double overhangInsetPFlowMultiplier,
        double? overhangInsetPFlowMultiplierOver,
        int overhangInsetPSpeed,
        int? overhangInsetPSpeedOver,
        bool generateOverhangInfill,
        bool? generateOverhangInfillOver,
        int overhangInfillTemperatureShift,
        int? overhangInfillTemperatureShiftOver,
        double overhangInfillPExtrusionMult,
        double? overhangInfillPExtrusionMultOver,
        int overhangInfillPSpeed,
        int? overhangInfillPSpeedOver,
        int overhangInfillPFanSpeed,
        int? overhangInfillPFanSpeedOver,
        bool overhangInfillPOverrideFanSpeed,
        bool? overhangInfillPOverrideFanSpeedOver,
        double insetXPExtrusionMultP,
        double? insetXPExtrusionMultPOver,
        double insetXPEWCoeff,
        double? insetXPEWCoeffOver,
        int insetXPCount,
        int? insetXPCountOver,
        int insetXPSpeed,
        int? insetXPSpeedOver,
        bool fiberDoZHopAfterCut,
        bool? fiberDoZHopAfterCutOver,
        FiberPrintOrder fiberPrintOrder,
        FiberPrintOrder? fiberPrintOrderOver,
        int fiberStartMaxSpeed,
        int? fiberStartMaxSpeedOver,
        int fiberStartMinSpeed,
        int? fiberStartMinSpeedOver,
        int fiberStartMinLimitSpeed,
        int? fiberStartMinLimitSpeedOver,
        int fiberNormalMaxSpeed,
        int? fiberNormalMaxSpeedOver,
        int fiberNormalMinSpeed,
        int? fiberNormalMinSpeedOver,
        int fiberNormalMinLimitSpeed,
        int? fiberNormalMinLimitSpeedOver,
        int fiberFinishMaxSpeed,
        int? fiberFinishMaxSpeedOver,
        int fiberFinishMinSpeed,
        int? fiberFinishMinSpeedOver,
        int fiberFinishMinLimitSpeed,
        int? fiberFinishMinLimitSpeedOver,
        bool overrideCorrectionSegmentSpeed,
        bool? overrideCorrectionSegmentSpeedOver,
        double correctionMoveSpeed,
        double? correctionMoveSpeedOver,
        double correctionMoveFiberFeedrate,
        double? correctionMoveFiberFeedrateOver,
        double fiberMinRadius,
        double? fiberMinRadiusOver,
        double fiberMaxArcSegmentLength,
        double? fiberMaxArcSegmentLengthOver,
        double fiberStartLength,
        double? fiberStartLengthOver,
        double fiberSlowLength,
        double? fiberSlowLengthOver,
        double fiberTensionLength,
        double? fiberTensionLengthOver,
        double fiberTensionFeedrate,
        double? fiberTensionFeedrateOver,
        double fiberTensionReleaseFraction,
        double? fiberTensionReleaseFractionOver,
        double fiberAfterCutExtrusionMultP,
        double? fiberAfterCutExtrusionMultPOver,
        bool generateFiberInfill,
        bool? generateFiberInfillOver,
        FiberInfillType infillFType,
        FiberInfillType? infillFTypeOver,
        int infillFRhombicFillDensity,
        int? infillFRhombicFillDensityOver,
        int infillFRhombicFirstRibAngle,
        int? infillFRhombicFirstRibAngleOver,
        int infillFRhombicSecondRibAngle,
        int? infillFRhombicSecondRibAngleOver,
        int infillFAnisogridFillDensity,
        int? infillFAnisogridFillDensityOver,
        int infillFAnisogridFillAngle,
        int? infillFAnisogridFillAngleOver,
        int infillFAnisogridRibsAngle,
        int? infillFAnisogridRibsAngleOver,
        int infillFIsogridFillDensity,
        int? infillFIsogridFillDensityOver,
        int infillFIsogridFillAngle,
        int? infillFIsogridFillAngleOver,
        int infillFTetragridFillDensity,
        int? infillFTetragridFillDensityOver,
        int infillFTetragridFillAngle,
        int? infillFTetragridFillAngleOver,
        int infillFTetragridRibsAngle,
        int? infillFTetragridRibsAngleOver,
        int infillFTetragridSideAngle,
        int? infillFTetragridSideAngleOver,
        string infillFSolidAngleList,
        string? infillFSolidAngleListOver,
        AnisogridRibPlacement infillFAnisogridRibPlacement,
        AnisogridRibPlacement? infillFAnisogridRibPlacementOver,
        bool generateFiberPerimeters,
        bool? generateFiberPerimetersOver,
        int insetFOuterCount,
        int? insetFOuterCountOver,
        int insetFInnerCount,
        int? insetFInnerCountOver,
        int insetXPOuterWithFiberCount,
        int? insetXPOuterWithFiberCountOver,
        int insetXPInnerWithFiberCount,
        int? insetXPInnerWithFiberCountOver,
        double insetXFEW,
        double? insetXFEWOver,
        double insetXFExtrusionFPercent,
        double? insetXFExtrusionFPercentOver,
        double insetXFSpeedCoeff,
        double? insetXFSpeedCoeffOver,
        double minimumPerimeterLength,
        double? minimumPerimeterLengthOver,
        int insetXFCalcOrder,
        int? insetXFCalcOrderOver,
        bool mustGenerateFiberPerimeters,
        bool? mustGenerateFiberPerimetersOver,
        bool enableArcFitting,
        bool? enableArcFittingOver,
        bool isSpiralVase,
        bool? isSpiralVaseOver,
        bool generateSkirt,
        bool? generateSkirtOver,
        double skirtExtrusionMultP,
        double? skirtExtrusionMultPOver,
        double skirtDistance,
        double? skirtDistanceOver,
        int skirtLoops,
        int? skirtLoopsOver,
        double infillFSolidEW,
        double? infillFSolidEWOver,
        double infillFSolidExtrusionFPercent,
        double? infillFSolidExtrusionFPercentOver,
        double infillFSolidSpeedCoeff,
        double? infillFSolidSpeedCoeffOver,
        double infillFSolidMinSegmentLength,
        double? infillFSolidMinSegmentLengthOver,
        double infillFSolidExtendIntoPerimeters,
        double? infillFSolidExtendIntoPerimetersOver,
        double infillPSolidExtrusionMultP,
        double? infillPSolidExtrusionMultPOver,
        double infillPSolidEWCoeff,
        double? infillPSolidEWCoeffOver,
        int infillSBottomTopLayerCount,
        int? infillSBottomTopLayerCountOver,
        double infillPSolidFillAngle,
        double? infillPSolidFillAngleOver,
        double infillPSolidFillAngleStep,
        double? infillPSolidFillAngleStepOver,
        bool infillPSolidDoThinLayersOnTop,
        bool? infillPSolidDoThinLayersOnTopOver,
        int infillPSolidSpeed,
        int? infillPSolidSpeedOver,
        SolidInfillType topMostSkinInfillPattern,
        SolidInfillType? topMostSkinInfillPatternOver,
        double topMostSkinExtrusionMultP,
        double? topMostSkinExtrusionMultPOver,
        double topMostSkinEWCoeff,
        double? topMostSkinEWCoeffOver,
        int topMostSkinSpeed,
        int? topMostSkinSpeedOver,
        double topMostSkinInfillAngle,
        double? topMostSkinInfillAngleOver,
        double topMostSkinInfillExtendIntoPerimeterRatio,
        double? topMostSkinInfillExtendIntoPerimeterRatioOver,
        SolidInfillType topIntermediateSkinInfillPattern,
        SolidInfillType? topIntermediateSkinInfillPatternOver,
        double topIntermediateSkinExtrusionMultP,
        double? topIntermediateSkinExtrusionMultPOver,
        double topIntermediateSkinEWCoeff,
        double? topIntermediateSkinEWCoeffOver,
        int topIntermediateSkinSpeed,
        int? topIntermediateSkinSpeedOver,
        double topIntermediateSkinInfillAngle,
        double? topIntermediateSkinInfillAngleOver,
        double topIntermediateSkinInfillExtendIntoPerimeterRatio,
        double? topIntermediateSkinInfillExtendIntoPerimeterRatioOver,
        SolidInfillType bottomSkinInfillPattern,
        SolidInfillType? bottomSkinInfillPatternOver,
        double bottomSkinExtrusionMultP,
        double? bottomSkinExtrusionMultPOver,
        double bottomSkinEWCoeff,
        double? bottomSkinEWCoeffOver,
        int bottomSkinSpeed,
        int? bottomSkinSpeedOver,
        double bottomSkinInfillAngle,
        double? bottomSkinInfillAngleOver,
        double bottomSkinInfillExtendIntoPerimeterRatio,
        double? bottomSkinInfillExtendIntoPerimeterRatioOver,
        MicroInfillType infillPMicroFillPattern,
        MicroInfillType? infillPMicroFillPatternOver,
        double infillPMicroExtrusionMultP,
        double? infillPMicroExtrusionMultPOver,
        int infillPMicroSpeed,
        int? infillPMicroSpeedOver,
        double infillPMicroFillAngle,
        double? infillPMicroFillAngleOver,
        double infillPMicroFillAngleStep,
        double? infillPMicroFillAngleStepOver,
        double infillPMicroInfillExtendIntoPerimeterRatio,
        double? infillPMicroInfillExtendIntoPerimeterRatioOver,
        bool generateSupport,
        bool? generateSupportOver,
        double supportExtrusionMultP,
        double? supportExtrusionMultPOver,
        double supportEWCoeff,
        double? supportEWCoeffOver,
        SupportInfillType supportFillType,
        SupportInfillType? supportFillTypeOver,
        double supportFillDensity,
        double? supportFillDensityOver,
        double classicSupportBaseFillAngle,
        double? classicSupportBaseFillAngleOver,
        int supportShellLoopsCount,
        int? supportShellLoopsCountOver,
        int supportSpeed,
        int? supportSpeedOver,
        bool supportDoAirgaps,
        bool? supportDoAirgapsOver,
        int supportAirGapTop,
        int? supportAirGapTopOver,
        double supportAirGapBottom,
        double? supportAirGapBottomOver,
        double classicSupportXYDistance,
        double? classicSupportXYDistanceOver,
        double classicSupportExpansion,
        double? classicSupportExpansionOver,
        double treeSupportExpansion,
        double? treeSupportExpansionOver,
        double selfSupportDistanceCoeff,
        double? selfSupportDistanceCoeffOver,
        bool generateInternalSupport,
        bool? generateInternalSupportOver,
        bool generateWipeTower,
        bool? generateWipeTowerOver,
        double wipeTowerPosX,
        double? wipeTowerPosXOver,
        double wipeTowerPosY,
        double? wipeTowerPosYOver,
        double wipeTowerWidth,
        double? wipeTowerWidthOver,
        double wipeTowerLength,
        double? wipeTowerLengthOver,
        int wipeTowerLoopsCount,
        int? wipeTowerLoopsCountOver,
        int wipeTowerBrimLoopsCount,
        int? wipeTowerBrimLoopsCountOver,
        int infillSTopLayerCount,
        int? infillSTopLayerCountOver,
        int infillSBottomLayerCount,
        int? infillSBottomLayerCountOver,
        int? currentTreeSupportStyle,
        int? currentTreeSupportStyleOver,
        int? treeSupportThresholdAngle,
        int? treeSupportThresholdAngleOver,
        double? treeSupportBranchDistance,
        double? treeSupportBranchDistanceOver,
        double? treeSupportBranchDiameter,
        double? treeSupportBranchDiameterOver,
        double? treeSupportBranchAngle,
        double? treeSupportBranchAngleOver,
        double? treeSupportBranchDiameterAngle,
        double? treeSupportBranchDiameterAngleOver,
        double treeSupportXYDistance,
        double? treeSupportXYDistanceOver,
        bool treeSupportAutoBrim,
        bool classicSupportAutoBrim,
        bool? treeSupportAutoBrimOver,
        bool? classicSupportAutoBrimOver,
        double treeSupportBrimWidth,
        double classicSupportBrimWidth,
        double? treeSupportBrimWidthOver,
        double? classicSupportBrimWidthOver,
        double treeSupportTopZDistance,
        double? treeSupportTopZDistanceOver,
        double treeSupportBottomZDistance,
        double? treeSupportBottomZDistanceOver,
        bool treeSupportUseIndependentLayerHeight,
        bool? treeSupportUseIndependentLayerHeightOver,
        double treeSupportMinLayerHeight,
        double? treeSupportMinLayerHeightOver,
        double treeSupportMaxLayerHeight,
        double? treeSupportMaxLayerHeightOver,
        double treeSupportInterfaceFillAngle,
        double? treeSupportInterfaceFillAngleOver,
        double treeSupportInterfaceFillAngleStep,
        double? treeSupportInterfaceFillAngleStepOver,
        int treeSupportBodyInfillType,
        int? treeSupportBodyInfillTypeOver,
        int treeSupportHybridNormalFillType,
        int? treeSupportHybridNormalFillTypeOver,
        int treeSupportBodyFillDensity,
        int? treeSupportBodyFillDensityOver,
        double treeSupportBodyFillAngle,
        double? treeSupportBodyFillAngleOver,
        double treeSupportBodyFillAngleStep,
        double? treeSupportBodyFillAngleStepOver,
        int treeSupportWallCount,
        int? treeSupportWallCountOver,
        int treeSupportMode,
        int? treeSupportModeOver,
        bool treeSupportCriticalRegionsOnly,
        bool? treeSupportCriticalRegionsOnlyOver,
        bool treeSupportRemoveSmallOverhangs,
        bool? treeSupportRemoveSmallOverhangsOver,
        double organicTreeSupportBranchAngle,
        double? organicTreeSupportBranchAngleOver,
        double organicTreeSupportPreferredBranchAngle,
        double? organicTreeSupportPreferredBranchAngleOver,
        double organicTreeSupportBranchDistance,
        double? organicTreeSupportBranchDistanceOver,
        double organicTreeSupportBranchDiameter,
        double? organicTreeSupportBranchDiameterOver,
        double organicTreeSupportTipDiameter,
        double? organicTreeSupportTipDiameterOver,
        int organicTreeSupportTopDensity,
        int? organicTreeSupportTopDensityOver,
        int? wipeTowerPrintSpeed,
        int? wipeTowerPrintSpeedOver,
        double infillExtendIntoPerimeterRatioPlasticSolid,
        double? infillExtendIntoPerimeterRatioPlasticSolidOver,
        double infillExtendIntoPerimeterRatioPlasticCellular,
        double? infillExtendIntoPerimeterRatioPlasticCellularOver,
        double plasticExtrusionCompensationRatio,
        double? plasticExtrusionCompensationRatioOver,
        double fiberExtrusionCompensationRatio,
        double? fiberExtrusionCompensationRatioOver,
        bool? enableAdjustSeamStartPositionPlastic,
        int? seamStartPositionTypePlastic,
        double? seamStartPositionOffsetPlastic,
        bool? enableAdjustSeamDistributionPositionPlastic,
        int? seamDistributionPositionTypePlastic,
        double? seamDistributionPositionOffsetPlastic,
        bool? enableAdjustSeamStartPositionFiber,
        int? seamStartPositionTypeFiber,
        double? seamStartPositionOffsetFiber,
        bool? enableAdjustSeamDistributionPositionFiber,
        int? seamDistributionPositionTypeFiber,
        double? seamDistributionPositionOffsetFiber,
        string printMode)
    {
        Id = id;
        Edition = edition;
        IsBelmetoApproved = isBelmetoApproved;
        Version = version;
        Name = name;
        NameOver = nameOver;
        AllowGenerateFiber = allowGenerateFiber;
        AllowGenerateFiberOver = allowGenerateFiberOver;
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
        Inset0PrintOrder = inset0PrintOrder;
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
        FLExtrusionMultP = fLExtrusionMultP;
        FLExtrusionMultPOver = fLExtrusionMultPOver;
        FLEWCoeff = fLEWCoeff;
        FLEWCoeffOver = fLEWCoeffOver;
        FLThickness = fLThickness;
        FLThicknessOver = fLThicknessOver;
        FLSpeed = fLSpeed;
        FLSpeedOver = fLSpeedOver;
        GenerateSupportTopInterface = generateSupportTopInterface;
        GenerateSupportTopInterfaceOver = generateSupportTopInterfaceOver;
        GenerateSupportBottomInterface = generateSupportBottomInterface;
        GenerateSupportBottomInterfaceOver = generateSupportBottomInterfaceOver;
        SupportTopInterfaceLayerCount = supportTopInterfaceLayerCount;
        SupportTopInterfaceLayerCountOver = supportTopInterfaceLayerCountOver;
        SupportBottomInterfaceLayerCount = supportBottomInterfaceLayerCount;
        SupportBottomInterfaceLayerCountOver = supportBottomInterfaceLayerCountOver;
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
        TreeInterfaceSupportInfillType = treeInterfaceSupportInfillType;
        TreeInterfaceSupportInfillTypeOver = treeInterfaceSupportInfillTypeOver;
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
        InsetXPEWCoeff = insetXPEWCoeff;
        InsetXPEWCoeffOver = insetXPEWCoeffOver;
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
        InsetXFEW = insetXFEW;
        InsetXFEWOver = insetXFEWOver;
        InsetXFExtrusionFPercent = insetXFExtrusionFPercent;
        InsetXFExtrusionFPercentOver = insetXFExtrusionFPercentOver;
        InsetXFSpeedCoeff = insetXFSpeedCoeff;
        InsetXFSpeedCoeffOver = insetXFSpeedCoeffOver;
        MinimumPerimeterLength = minimumPerimeterLength;
        MinimumPerimeterLengthOver = minimumPerimeterLengthOver;
        InsetXFCalcOrder = insetXFCalcOrder;
        InsetXFCalcOrderOver = insetXFCalcOrderOver;
        MustGenerateFiberPerimeters = mustGenerateFiberPerimeters;
        MustGenerateFiberPerimetersOver = mustGenerateFiberPerimetersOver;
        EnableArcFitting = enableArcFitting;
        EnableArcFittingOver = enableArcFittingOver;
        IsSpiralVase = isSpiralVase;
        IsSpiralVaseOver = isSpiralVaseOver;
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
        TopMostSkinInfillPattern = topMostSkinInfillPattern;
        TopMostSkinInfillPatternOver = topMostSkinInfillPatternOver;
        TopMostSkinExtrusionMultP = topMostSkinExtrusionMultP;
        TopMostSkinExtrusionMultPOver = topMostSkinExtrusionMultPOver;
        TopMostSkinEWCoeff = topMostSkinEWCoeff;
        TopMostSkinEWCoeffOver = topMostSkinEWCoeffOver;
        TopMostSkinSpeed = topMostSkinSpeed;
        TopMostSkinSpeedOver = topMostSkinSpeedOver;
        TopMostSkinInfillAngle = topMostSkinInfillAngle;
        TopMostSkinInfillAngleOver = topMostSkinInfillAngleOver;
        TopMostSkinInfillExtendIntoPerimeterRatio = topMostSkinInfillExtendIntoPerimeterRatio;
        TopMostSkinInfillExtendIntoPerimeterRatioOver = topMostSkinInfillExtendIntoPerimeterRatioOver;
        TopIntermediateSkinInfillPattern = topIntermediateSkinInfillPattern;
        TopIntermediateSkinInfillPatternOver = topIntermediateSkinInfillPatternOver;
        TopIntermediateSkinExtrusionMultP = topIntermediateSkinExtrusionMultP;
        TopIntermediateSkinExtrusionMultPOver = topIntermediateSkinExtrusionMultPOver;
        TopIntermediateSkinEWCoeff = topIntermediateSkinEWCoeff;
        TopIntermediateSkinEWCoeffOver = topIntermediateSkinEWCoeffOver;
        TopIntermediateSkinSpeed = topIntermediateSkinSpeed;
        TopIntermediateSkinSpeedOver = topIntermediateSkinSpeedOver;
        TopIntermediateSkinInfillAngle = topIntermediateSkinInfillAngle;
        TopIntermediateSkinInfillAngleOver = topIntermediateSkinInfillAngleOver;
        TopIntermediateSkinInfillExtendIntoPerimeterRatio = topIntermediateSkinInfillExtendIntoPerimeterRatio;
        TopIntermediateSkinInfillExtendIntoPerimeterRatioOver = topIntermediateSkinInfillExtendIntoPerimeterRatioOver;
        BottomSkinInfillPattern = bottomSkinInfillPattern;
        BottomSkinInfillPatternOver = bottomSkinInfillPatternOver;
        BottomSkinExtrusionMultP = bottomSkinExtrusionMultP;
        BottomSkinExtrusionMultPOver = bottomSkinExtrusionMultPOver;
        BottomSkinEWCoeff = bottomSkinEWCoeff;
        BottomSkinEWCoeffOver = bottomSkinEWCoeffOver;
        BottomSkinSpeed = bottomSkinSpeed;
        BottomSkinSpeedOver = bottomSkinSpeedOver;
        BottomSkinInfillAngle = bottomSkinInfillAngle;
        BottomSkinInfillAngleOver = bottomSkinInfillAngleOver;
        BottomSkinInfillExtendIntoPerimeterRatio = bottomSkinInfillExtendIntoPerimeterRatio;
        BottomSkinInfillExtendIntoPerimeterRatioOver = bottomSkinInfillExtendIntoPerimeterRatioOver;
        InfillPMicroFillPattern = infillPMicroFillPattern;
        InfillPMicroFillPatternOver = infillPMicroFillPatternOver;
        InfillPMicroExtrusionMultP = infillPMicroExtrusionMultP;
        InfillPMicroExtrusionMultPOver = infillPMicroExtrusionMultPOver;
        InfillPMicroSpeed = infillPMicroSpeed;
        InfillPMicroSpeedOver = infillPMicroSpeedOver;
        InfillPMicroFillAngle = infillPMicroFillAngle;
        InfillPMicroFillAngleOver = infillPMicroFillAngleOver;
        InfillPMicroFillAngleStep = infillPMicroFillAngleStep;
        InfillPMicroFillAngleStepOver = infillPMicroFillAngleStepOver;
        InfillPMicroInfillExtendIntoPerimeterRatio = infillPMicroInfillExtendIntoPerimeterRatio;
        InfillPMicroInfillExtendIntoPerimeterRatioOver = infillPMicroInfillExtendIntoPerimeterRatioOver;
        GenerateSupport = generateSupport;
        GenerateSupportOver = generateSupportOver;
        SupportExtrusionMultP = supportExtrusionMultP;
        SupportExtrusionMultPOver = supportExtrusionMultPOver;
        SupportEWCoeff = supportEWCoeff;
        SupportEWCoeffOver = supportEWCoeffOver;
        SupportFillType = supportFillType;
        SupportFillTypeOver = supportFillTypeOver;
        SupportFillDensity = supportFillDensity;
        SupportFillDensityOver = supportFillDensityOver;
        ClassicSupportBaseFillAngle = classicSupportBaseFillAngle;
        ClassicSupportBaseFillAngleOver = classicSupportBaseFillAngleOver;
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
        ClassicSupportXYDistance = classicSupportXYDistance;
        ClassicSupportXYDistanceOver = classicSupportXYDistanceOver;
        ClassicSupportExpansion = classicSupportExpansion;
        ClassicSupportExpansionOver = classicSupportExpansionOver;
        TreeSupportExpansion = treeSupportExpansion;
        TreeSupportExpansionOver = treeSupportExpansionOver;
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
        InfillSTopLayerCount = infillSTopLayerCount;
        InfillSTopLayerCountOver = infillSTopLayerCountOver;
        InfillSBottomLayerCount = infillSBottomLayerCount;
        InfillSBottomLayerCountOver = infillSBottomLayerCountOver;
        CurrentTreeSupportStyle = currentTreeSupportStyle;
        CurrentTreeSupportStyleOver = currentTreeSupportStyleOver;
        TreeSupportThresholdAngle = treeSupportThresholdAngle;
        TreeSupportThresholdAngleOver = treeSupportThresholdAngleOver;
        TreeSupportBranchDistance = treeSupportBranchDistance;
        TreeSupportBranchDistanceOver = treeSupportBranchDistanceOver;
        TreeSupportBranchDiameter = treeSupportBranchDiameter;
        TreeSupportBranchDiameterOver = treeSupportBranchDiameterOver;
        TreeSupportBranchAngle = treeSupportBranchAngle;
        TreeSupportBranchAngleOver = treeSupportBranchAngleOver;
        TreeSupportBranchDiameterAngle = treeSupportBranchDiameterAngle;
        TreeSupportBranchDiameterAngleOver = treeSupportBranchDiameterAngleOver;
        TreeSupportXYDistance = treeSupportXYDistance;
        TreeSupportXYDistanceOver = treeSupportXYDistanceOver;
        TreeSupportAutoBrim = treeSupportAutoBrim;
        ClassicSupportAutoBrim = classicSupportAutoBrim;
        TreeSupportAutoBrimOver = treeSupportAutoBrimOver;
        ClassicSupportAutoBrimOver = classicSupportAutoBrimOver;
        TreeSupportBrimWidth = treeSupportBrimWidth;
        ClassicSupportBrimWidth = classicSupportBrimWidth;
        TreeSupportBrimWidthOver = treeSupportBrimWidthOver;
        ClassicSupportBrimWidthOver = classicSupportBrimWidthOver;
        TreeSupportTopZDistance = treeSupportTopZDistance;
        TreeSupportTopZDistanceOver = treeSupportTopZDistanceOver;
        TreeSupportBottomZDistance = treeSupportBottomZDistance;
        TreeSupportBottomZDistanceOver = treeSupportBottomZDistanceOver;
        TreeSupportUseIndependentLayerHeight = treeSupportUseIndependentLayerHeight;
        TreeSupportUseIndependentLayerHeightOver = treeSupportUseIndependentLayerHeightOver;
        TreeSupportMinLayerHeight = treeSupportMinLayerHeight;
        TreeSupportMinLayerHeightOver = treeSupportMinLayerHeightOver;
        TreeSupportMaxLayerHeight = treeSupportMaxLayerHeight;
        TreeSupportMaxLayerHeightOver = treeSupportMaxLayerHeightOver;
        TreeSupportInterfaceFillAngle = treeSupportInterfaceFillAngle;
        TreeSupportInterfaceFillAngleOver = treeSupportInterfaceFillAngleOver;
        TreeSupportInterfaceFillAngleStep = treeSupportInterfaceFillAngleStep;
        TreeSupportInterfaceFillAngleStepOver = treeSupportInterfaceFillAngleStepOver;
        TreeSupportBodyInfillType = treeSupportBodyInfillType;
        TreeSupportBodyInfillTypeOver = treeSupportBodyInfillTypeOver;
        TreeSupportHybridNormalFillType = treeSupportHybridNormalFillType;
        TreeSupportHybridNormalFillTypeOver = treeSupportHybridNormalFillTypeOver;
        TreeSupportBodyFillDensity = treeSupportBodyFillDensity;
        TreeSupportBodyFillDensityOver = treeSupportBodyFillDensityOver;
        TreeSupportBodyFillAngle = treeSupportBodyFillAngle;
        TreeSupportBodyFillAngleOver = treeSupportBodyFillAngleOver;
        TreeSupportBodyFillAngleStep = treeSupportBodyFillAngleStep;
        TreeSupportBodyFillAngleStepOver = treeSupportBodyFillAngleStepOver;
        TreeSupportWallCount = treeSupportWallCount;
        TreeSupportWallCountOver = treeSupportWallCountOver;
        TreeSupportMode = treeSupportMode;
        TreeSupportModeOver = treeSupportModeOver;
        TreeSupportCriticalRegionsOnly = treeSupportCriticalRegionsOnly;
        TreeSupportCriticalRegionsOnlyOver = treeSupportCriticalRegionsOnlyOver;
        TreeSupportRemoveSmallOverhangs = treeSupportRemoveSmallOverhangs;
        TreeSupportRemoveSmallOverhangsOver = treeSupportRemoveSmallOverhangsOver;
        OrganicTreeSupportBranchAngle = organicTreeSupportBranchAngle;
        OrganicTreeSupportBranchAngleOver = organicTreeSupportBranchAngleOver;
        OrganicTreeSupportPreferredBranchAngle = organicTreeSupportPreferredBranchAngle;
        OrganicTreeSupportPreferredBranchAngleOver = organicTreeSupportPreferredBranchAngleOver;
        OrganicTreeSupportBranchDistance = organicTreeSupportBranchDistance;
        OrganicTreeSupportBranchDistanceOver = organicTreeSupportBranchDistanceOver;
        OrganicTreeSupportBranchDiameter = organicTreeSupportBranchDiameter;
        OrganicTreeSupportBranchDiameterOver = organicTreeSupportBranchDiameterOver;
        OrganicTreeSupportTipDiameter = organicTreeSupportTipDiameter;
        OrganicTreeSupportTipDiameterOver = organicTreeSupportTipDiameterOver;
        OrganicTreeSupportTopDensity = organicTreeSupportTopDensity;
        OrganicTreeSupportTopDensityOver = organicTreeSupportTopDensityOver;
        WipeTowerPrintSpeed = wipeTowerPrintSpeed;
        WipeTowerPrintSpeedOver = wipeTowerPrintSpeedOver;
        InfillExtendIntoPerimeterRatioPlasticSolid = infillExtendIntoPerimeterRatioPlasticSolid;
        InfillExtendIntoPerimeterRatioPlasticSolidOver = infillExtendIntoPerimeterRatioPlasticSolidOver;
        InfillExtendIntoPerimeterRatioPlasticCellular = infillExtendIntoPerimeterRatioPlasticCellular;
        InfillExtendIntoPerimeterRatioPlasticCellularOver = infillExtendIntoPerimeterRatioPlasticCellularOver;
        PlasticExtrusionCompensationRatio = plasticExtrusionCompensationRatio;
        PlasticExtrusionCompensationRatioOver = plasticExtrusionCompensationRatioOver;
        FiberExtrusionCompensationRatio = fiberExtrusionCompensationRatio;
        FiberExtrusionCompensationRatioOver = fiberExtrusionCompensationRatioOver;
        EnableAdjustSeamStartPositionPlastic = enableAdjustSeamStartPositionPlastic;
        SeamStartPositionTypePlastic = seamStartPositionTypePlastic;
        SeamStartPositionOffsetPlastic = seamStartPositionOffsetPlastic;
        EnableAdjustSeamDistributionPositionPlastic = enableAdjustSeamDistributionPositionPlastic;
        SeamDistributionPositionTypePlastic = seamDistributionPositionTypePlastic;
        SeamDistributionPositionOffsetPlastic = seamDistributionPositionOffsetPlastic;
        EnableAdjustSeamStartPositionFiber = enableAdjustSeamStartPositionFiber;
        SeamStartPositionTypeFiber = seamStartPositionTypeFiber;
        SeamStartPositionOffsetFiber = seamStartPositionOffsetFiber;
        EnableAdjustSeamDistributionPositionFiber = enableAdjustSeamDistributionPositionFiber;
        SeamDistributionPositionTypeFiber = seamDistributionPositionTypeFiber;
        SeamDistributionPositionOffsetFiber = seamDistributionPositionOffsetFiber;
        PrintMode = printMode;
    }
}
