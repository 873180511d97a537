-- settings.db: the tables of AuraDbContext (011) as EF maps them, and one default row of each kind
-- (values are the entities' own initial values); Profiles also holds the columns the settings migrations add under
-- earlier names, and the history table lists those migrations.
-- Remade by: sqlite3 settings.db < settings.sql
PRAGMA page_size = 1024;
CREATE TABLE "Composites" (
  "Id" TEXT NOT NULL CONSTRAINT "PK_Composites" PRIMARY KEY, "Edition" INTEGER NOT NULL, "IsBelmetoApproved" INTEGER
  NOT NULL, "Version" INTEGER NOT NULL, "Name" TEXT NOT NULL, "NameOver" TEXT, "FiberName" TEXT NOT NULL,
  "FiberNameOver" TEXT, "FiberType" TEXT NOT NULL, "FiberTypeOver" TEXT, "FiberManufacturer" TEXT NOT NULL,
  "FiberManufacturerOver" TEXT, "PlasticName" TEXT NOT NULL, "PlasticNameOver" TEXT, "PlasticType" TEXT NOT NULL,
  "PlasticTypeOver" TEXT, "PlasticManufacturer" TEXT NOT NULL, "PlasticManufacturerOver" TEXT, "Color" TEXT NOT NULL,
  "ColorOver" TEXT, "FiberDiameter" REAL NOT NULL, "FiberDiameterOver" REAL, "PlasticDiameter" REAL NOT NULL,
  "PlasticDiameterOver" REAL, "ExtrusionMultiplierP" REAL NOT NULL, "ExtrusionMultiplierPOver" REAL,
  "TemperaturePrint" INTEGER NOT NULL, "TemperaturePrintOver" INTEGER, "EnablePreheat" INTEGER NOT NULL,
  "EnablePreheatOver" INTEGER, "TemperaturePreheat" INTEGER NOT NULL, "TemperaturePreheatOver" INTEGER,
  "BedTemperature" INTEGER NOT NULL, "BedTemperatureOver" INTEGER, "ChamberTemperature" INTEGER NOT NULL,
  "ChamberTemperatureOver" INTEGER, "TemperatureWait" INTEGER NOT NULL, "TemperatureWaitOver" INTEGER,
  "FirstLayersHeight" REAL NOT NULL, "FirstLayersHeightOver" REAL, "TemperatureOnFLs" INTEGER NOT NULL,
  "TemperatureOnFLsOver" INTEGER, "BedTemperatureOnFLs" INTEGER NOT NULL, "BedTemperatureOnFLsOver" INTEGER,
  "EnablePrintCooling" INTEGER NOT NULL, "EnablePrintCoolingOver" INTEGER, "RegularFanSpeed" INTEGER NOT NULL,
  "RegularFanSpeedOver" INTEGER, "FirstLayersFanHeight" REAL NOT NULL, "FirstLayersFanHeightOver" REAL,
  "FirstLayersFanSpeed" INTEGER NOT NULL, "FirstLayersFanSpeedOver" INTEGER, "RetractionLengthOnTravel" REAL NOT NULL,
  "RetractionLengthOnTravelOver" REAL, "RetractionLengthOnToolChange" REAL NOT NULL,
  "RetractionLengthOnToolChangeOver" REAL, "ExtrusionSpeedP" INTEGER NOT NULL, "ExtrusionSpeedPOver" INTEGER,
  "ExtraLengthP" REAL NOT NULL, "ExtraLengthPOver" REAL, "ExtraLengthPOnToolChange" REAL NOT NULL,
  "ExtraLengthPOnToolChangeOver" REAL, "RetractionSpeed" INTEGER NOT NULL, "RetractionSpeedOver" INTEGER,
  "ExtrusionSpeedF" INTEGER NOT NULL, "ExtrusionSpeedFOver" INTEGER, "ZHopF" REAL NOT NULL, "ZHopFOver" REAL,
  "ZHopFPauseAdhesion" REAL NOT NULL, "ZHopFPauseAdhesionOver" REAL, "FinishIroningDistance" REAL NOT NULL,
  "FinishIroningDistanceOver" REAL, "LinearDensity" REAL NOT NULL, "LinearDensityOver" REAL, "CostPerSpool" REAL NOT
  NULL, "CostPerSpoolOver" REAL, "FiberSpoolLength" REAL NOT NULL, "FiberSpoolLengthOver" REAL, "PrimingLineHeight"
  REAL NOT NULL, "PrimingLineHeightOver" REAL, "PlasticDensity" REAL NOT NULL, "PlasticDensityOver" REAL,
  "PlasticCostPerSpool" REAL NOT NULL, "PlasticCostPerSpoolOver" REAL, "PlasticSpoolWeight" REAL NOT NULL,
  "PlasticSpoolWeightOver" REAL, "Description" TEXT NOT NULL, "DescriptionOver" TEXT
);
CREATE TABLE "Plastics" (
  "Id" TEXT NOT NULL CONSTRAINT "PK_Plastics" PRIMARY KEY, "Edition" INTEGER NOT NULL, "IsBelmetoApproved" INTEGER NOT
  NULL, "Version" INTEGER NOT NULL, "Name" TEXT NOT NULL, "NameOver" TEXT, "PlasticType" TEXT NOT NULL,
  "PlasticTypeOver" TEXT, "Manufacturer" TEXT NOT NULL, "ManufacturerOver" TEXT, "Color" TEXT NOT NULL, "ColorOver"
  TEXT, "FilamentDiameter" REAL NOT NULL, "FilamentDiameterOver" REAL, "ExtrusionMultiplierP" REAL NOT NULL,
  "ExtrusionMultiplierPOver" REAL, "TemperaturePrint" INTEGER NOT NULL, "TemperaturePrintOver" INTEGER,
  "TemperatureOnFLs" INTEGER NOT NULL, "TemperatureOnFLsOver" INTEGER, "TemperatureWait" INTEGER NOT NULL,
  "TemperatureWaitOver" INTEGER, "EnablePreheat" INTEGER NOT NULL, "EnablePreheatOver" INTEGER, "TemperaturePreheat"
  INTEGER NOT NULL, "TemperaturePreheatOver" INTEGER, "BedTemperature" INTEGER NOT NULL, "BedTemperatureOver" INTEGER,
  "ChamberTemperature" INTEGER NOT NULL, "ChamberTemperatureOver" INTEGER, "BedTemperatureOnFLs" INTEGER NOT NULL,
  "BedTemperatureOnFLsOver" INTEGER, "FirstLayersHeight" REAL NOT NULL, "FirstLayersHeightOver" REAL,
  "RetractionSpeed" INTEGER NOT NULL, "RetractionSpeedOver" INTEGER, "RetractionLengthOnTravel" REAL NOT NULL,
  "RetractionLengthOnTravelOver" REAL, "RetractionLengthOnToolChange" REAL NOT NULL,
  "RetractionLengthOnToolChangeOver" REAL, "RetractMinimumTravelNoCrossing" REAL NOT NULL,
  "RetractMinimumTravelNoCrossingOver" REAL, "RetractMinimumTravelOnCrossing" REAL NOT NULL,
  "RetractMinimumTravelOnCrossingOver" REAL, "CoastAtEndLength" REAL NOT NULL, "CoastAtEndLengthOver" REAL,
  "WipeNozzleLength" REAL NOT NULL, "WipeNozzleLengthOver" REAL, "ExtrusionSpeedP" INTEGER NOT NULL,
  "ExtrusionSpeedPOver" INTEGER, "ExtraLengthP" REAL NOT NULL, "ExtraLengthPOver" REAL, "ExtraLengthPOnToolChange"
  REAL NOT NULL, "ExtraLengthPOnToolChangeOver" REAL, "ZhopP" REAL NOT NULL, "ZhopPOver" REAL, "EnablePrintCooling"
  INTEGER NOT NULL, "EnablePrintCoolingOver" INTEGER, "FirstLayersFanHeight" REAL NOT NULL, "FirstLayersFanHeightOver"
  REAL, "FirstLayersFanSpeed" INTEGER NOT NULL, "FirstLayersFanSpeedOver" INTEGER, "RegularFanSpeed" INTEGER NOT NULL,
  "RegularFanSpeedOver" INTEGER, "MaximumFanSpeed" INTEGER NOT NULL, "MaximumFanSpeedOver" INTEGER,
  "LayerTimeForMaxCooling" INTEGER NOT NULL, "LayerTimeForMaxCoolingOver" INTEGER,
  "EnableSlowDownAtShortPrintTimeLayer" INTEGER NOT NULL, "EnableSlowDownAtShortPrintTimeLayerOver" INTEGER,
  "MinPrintSpeedForSlowDownAtShortPrintTimeLayer" REAL NOT NULL, "MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver"
  REAL, "Density" REAL NOT NULL, "DensityOver" REAL, "CostPerSpool" REAL NOT NULL, "CostPerSpoolOver" REAL,
  "SpoolWeight" REAL NOT NULL, "SpoolWeightOver" REAL, "Description" TEXT NOT NULL, "DescriptionOver" TEXT
);
CREATE TABLE "Printers" (
  "Id" TEXT NOT NULL CONSTRAINT "PK_Printers" PRIMARY KEY, "Type" INTEGER NOT NULL, "Edition" INTEGER NOT NULL,
  "IsBelmetoApproved" INTEGER NOT NULL, "Version" INTEGER NOT NULL, "Name" TEXT NOT NULL, "NameOver" TEXT,
  "TravelSpeedXY" INTEGER NOT NULL, "TravelSpeedXYOver" INTEGER, "TravelSpeedZ" INTEGER NOT NULL, "TravelSpeedZOver"
  INTEGER, "AreaSizeX" REAL NOT NULL, "AreaSizeXOver" REAL, "AreaSizeY" REAL NOT NULL, "AreaSizeYOver" REAL,
  "AreaSizeZ" REAL NOT NULL, "AreaSizeZOver" REAL, "HomeXPosition" REAL NOT NULL, "HomeXPositionOver" REAL,
  "HomeYPosition" REAL NOT NULL, "HomeYPositionOver" REAL, "HomeZPosition" REAL NOT NULL, "HomeZPositionOver" REAL,
  "HasHeatedChamber" INTEGER NOT NULL, "HasHeatedChamberOver" INTEGER, "HeatedChamberIndex" INTEGER NOT NULL,
  "HeatedChamberIndexOver" INTEGER, "ChamberHeatupSpeed" REAL NOT NULL, "ChamberHeatupSpeedOver" REAL,
  "HasHeatedTable" INTEGER NOT NULL, "HasHeatedTableOver" INTEGER, "TableHeatupSpeed" REAL NOT NULL,
  "TableHeatupSpeedOver" REAL, "AdditionalRetract" REAL NOT NULL, "AdditionalRetractOver" REAL,
  "DoUnretractBeforeToolChange" INTEGER NOT NULL, "DoUnretractBeforeToolChangeOver" INTEGER, "ZLiftOnToolchange" REAL
  NOT NULL, "ZLiftOnToolchangeOver" REAL, "UseAccelerations" INTEGER NOT NULL, "UseAccelerationsOver" INTEGER,
  "Inset0Acceleration" INTEGER NOT NULL, "Inset0AccelerationOver" INTEGER, "OverhangSolidInfillAcceleration" INTEGER
  NOT NULL, "OverhangSolidInfillAccelerationOver" INTEGER, "InsetXPAcceleration" INTEGER NOT NULL,
  "InsetXPAccelerationOver" INTEGER, "SolidInfillAcceleration" INTEGER NOT NULL, "SolidInfillAccelerationOver"
  INTEGER, "TopMostSolidInfillAcceleration" INTEGER NOT NULL, "TopMostSolidInfillAccelerationOver" INTEGER,
  "TopIntermediateSolidInfillAcceleration" INTEGER NOT NULL, "TopIntermediateSolidInfillAccelerationOver" INTEGER,
  "BottomIntermediateSolidInfillAcceleration" INTEGER NOT NULL, "BottomIntermediateSolidInfillAccelerationOver"
  INTEGER, "BottomMostSolidInfillAcceleration" INTEGER NOT NULL, "BottomMostSolidInfillAccelerationOver" INTEGER,
  "BridgeSolidInfillAcceleration" INTEGER NOT NULL, "BridgeSolidInfillAccelerationOver" INTEGER,
  "BottomSolidInfillAcceleration" INTEGER NOT NULL, "BottomSolidInfillAccelerationOver" INTEGER,
  "CellularInfillAcceleration" INTEGER NOT NULL, "CellularInfillAccelerationOver" INTEGER, "InsetXFAcceleration"
  INTEGER NOT NULL, "InsetXFAccelerationOver" INTEGER, "FiberInfillAcceleration" INTEGER NOT NULL,
  "FiberInfillAccelerationOver" INTEGER, "WipeTowerAcceleration" INTEGER NOT NULL, "WipeTowerAccelerationOver"
  INTEGER, "FiberPreparationAcceleration" INTEGER NOT NULL, "FiberPreparationAccelerationOver" INTEGER,
  "SkirtAcceleration" INTEGER NOT NULL, "SkirtAccelerationOver" INTEGER, "BrimAcceleration" INTEGER NOT NULL,
  "BrimAccelerationOver" INTEGER, "SupportIslandAcceleration" INTEGER NOT NULL, "SupportIslandAccelerationOver"
  INTEGER, "SupportIslandInterfaceAcceleration" INTEGER NOT NULL, "SupportIslandInterfaceAccelerationOver" INTEGER,
  "RegularAcceleration" INTEGER NOT NULL, "RegularAccelerationOver" INTEGER, "UseJerks" INTEGER NOT NULL,
  "UseJerksOver" INTEGER, "Inset0Jerk" INTEGER NOT NULL, "Inset0JerkOver" INTEGER, "RegularJerk" INTEGER NOT NULL,
  "RegularJerkOver" INTEGER, "KinematicsType" INTEGER NOT NULL, "KinematicsTypeOver" INTEGER, "BlocksBufferSize"
  INTEGER NOT NULL, "BlocksBufferSizeOver" INTEGER, "DefaultAccelerationRetract" REAL NOT NULL,
  "DefaultAccelerationRetractOver" REAL, "DefaultAccelerationX" REAL NOT NULL, "DefaultAccelerationXOver" REAL,
  "DefaultAccelerationY" REAL NOT NULL, "DefaultAccelerationYOver" REAL, "DefaultAccelerationZ" REAL NOT NULL,
  "DefaultAccelerationZOver" REAL, "DefaultAccelerationE" REAL NOT NULL, "DefaultAccelerationEOver" REAL,
  "DefaultJerkX" REAL NOT NULL, "DefaultJerkXOver" REAL, "DefaultJerkY" REAL NOT NULL, "DefaultJerkYOver" REAL,
  "DefaultJerkZ" REAL NOT NULL, "DefaultJerkZOver" REAL, "DefaultJerkE" REAL NOT NULL, "DefaultJerkEOver" REAL,
  "PostprocessorType" INTEGER NOT NULL, "PostprocessorTypeOver" INTEGER, "UseRelativeExtrusionDistances" INTEGER NOT
  NULL, "UseRelativeExtrusionDistancesOver" INTEGER, "StartGCode" TEXT NOT NULL, "StartGCodeOver" TEXT, "EndGCode"
  TEXT NOT NULL, "EndGCodeOver" TEXT, "Description" TEXT NOT NULL, "DescriptionOver" TEXT, "GCodeBeforeExtruderChange"
  TEXT NOT NULL, "GCodeBeforeExtruderChangeOver" TEXT, "GCodeAfterExtruderChange" TEXT NOT NULL,
  "GCodeAfterExtruderChangeOver" TEXT
);
CREATE TABLE "Profiles" (
  "Id" TEXT NOT NULL CONSTRAINT "PK_Profiles" PRIMARY KEY, "TopMostSkinInfillExtendIntoPerimeterRatio" REAL NOT NULL,
  "TopMostSkinInfillExtendIntoPerimeterRatioOver" REAL, "TopIntermediateSkinInfillExtendIntoPerimeterRatio" REAL NOT
  NULL, "TopIntermediateSkinInfillExtendIntoPerimeterRatioOver" REAL, "BottomSkinInfillExtendIntoPerimeterRatio" REAL
  NOT NULL, "BottomSkinInfillExtendIntoPerimeterRatioOver" REAL, "BottomMostSkinInfillExtendIntoPerimeterRatio" REAL
  NOT NULL, "BottomMostSkinInfillExtendIntoPerimeterRatioOver" REAL,
  "BottomIntermediateSkinInfillExtendIntoPerimeterRatio" REAL NOT NULL,
  "BottomIntermediateSkinInfillExtendIntoPerimeterRatioOver" REAL, "BridgeInfillExtendIntoPerimeterRatio" REAL NOT
  NULL, "BridgeInfillExtendIntoPerimeterRatioOver" REAL, "OverhangInfillExtendIntoPerimeterRatio" REAL NOT NULL,
  "OverhangInfillExtendIntoPerimeterRatioOver" REAL, "ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatio" REAL NOT
  NULL, "ReplaceFiberPlasticSolidInfillExtendIntoPerimeterRatioOver" REAL, "InfillPMicroFillAngle" REAL NOT NULL,
  "InfillPMicroFillAngleOver" REAL, "InfillPMicroFillAngleStep" REAL NOT NULL, "InfillPMicroFillAngleStepOver" REAL,
  "InfillPMicroInfillExtendIntoPerimeterRatio" REAL NOT NULL, "InfillPMicroInfillExtendIntoPerimeterRatioOver" REAL,
  "BottomIntermediateSkinInfillPattern" INTEGER NOT NULL, "BottomIntermediateSkinInfillPatternOver" INTEGER,
  "BottomIntermediateSkinExtrusionMultP" REAL NOT NULL, "BottomIntermediateSkinExtrusionMultPOver" REAL,
  "BottomIntermediateSkinEWCoeff" REAL NOT NULL, "BottomIntermediateSkinEWCoeffOver" REAL,
  "BottomIntermediateSkinEWMMOver" REAL, "BottomIntermediateSkinSpeed" INTEGER NOT NULL,
  "BottomIntermediateSkinSpeedOver" INTEGER, "BottomIntermediateSkinInfillAngle" REAL NOT NULL,
  "BottomIntermediateSkinInfillAngleOver" REAL, "BottomIntermediateSkinInfillAngleStepOver" REAL,
  "BridgeInfillPattern" INTEGER NOT NULL, "BridgeInfillPatternOver" INTEGER, "BridgeExtrusionMultP" REAL NOT NULL,
  "BridgeExtrusionMultPOver" REAL, "BridgeEWCoeff" REAL NOT NULL, "BridgeEWCoeffOver" REAL, "BridgeEWMMOver" REAL,
  "BridgeSpeed" INTEGER NOT NULL, "BridgeSpeedOver" INTEGER, "BridgeInfillAngle" REAL NOT NULL,
  "BridgeInfillAngleOver" REAL, "OverhangInfillPattern" INTEGER NOT NULL, "OverhangInfillPatternOver" INTEGER,
  "OverhangExtrusionMultP" REAL NOT NULL, "OverhangExtrusionMultPOver" REAL, "OverhangEWCoeff" REAL NOT NULL,
  "OverhangEWCoeffOver" REAL, "OverhangEWMMOver" REAL, "OverhangSpeed" INTEGER NOT NULL, "OverhangSpeedOver" INTEGER,
  "Percent10OverhangSpeed" INTEGER NOT NULL, "Percent10OverhangSpeedOver" INTEGER, "Percent25OverhangSpeed" INTEGER
  NOT NULL, "Percent25OverhangSpeedOver" INTEGER, "Percent50OverhangSpeed" INTEGER NOT NULL,
  "Percent50OverhangSpeedOver" INTEGER, "Percent75OverhangSpeed" INTEGER NOT NULL, "Percent75OverhangSpeedOver"
  INTEGER, "Percent100OverhangSpeed" INTEGER NOT NULL, "Percent100OverhangSpeedOver" INTEGER,
  "EnableSlowDownAtOverhang" INTEGER NOT NULL, "EnableSlowDownAtOverhangOver" INTEGER,
  "EnableSlowDownAtPredictedWallCurl" INTEGER NOT NULL, "EnableSlowDownAtPredictedWallCurlOver" INTEGER,
  "EnableWallSpeedSmoothing" INTEGER NOT NULL, "EnableWallSpeedSmoothingOver" INTEGER, "WallSpeedSmoothingCoefficient"
  REAL NOT NULL, "WallSpeedSmoothingCoefficientOver" REAL, "OverhangInfillAngle" REAL NOT NULL,
  "OverhangInfillAngleOver" REAL, "ReplaceFiberPlasticSolidInfillPattern" INTEGER NOT NULL,
  "ReplaceFiberPlasticSolidInfillPatternOver" INTEGER, "ReplaceFiberPlasticSolidExtrusionMultP" REAL NOT NULL,
  "ReplaceFiberPlasticSolidExtrusionMultPOver" REAL, "ReplaceFiberPlasticSolidEWCoeff" REAL NOT NULL,
  "ReplaceFiberPlasticSolidEWCoeffOver" REAL, "ReplaceFiberPlasticSolidEWMMOver" REAL, "ReplaceFiberPlasticSolidSpeed"
  INTEGER NOT NULL, "ReplaceFiberPlasticSolidSpeedOver" INTEGER, "ReplaceFiberPlasticSolidInfillAngle" REAL NOT NULL,
  "ReplaceFiberPlasticSolidInfillAngleOver" REAL, "ReplaceFiberPlasticSolidInfillAngleStepOver" REAL,
  "TopUseMicroInfill" INTEGER NOT NULL, "PutFiberSeamOnLongestEdgeEnd" INTEGER NOT NULL, "GenerateSupport" INTEGER NOT
  NULL, "GenerateSupportOver" INTEGER, "SupportExtrusionMultP" REAL NOT NULL, "SupportExtrusionMultPOver" REAL,
  "SupportEWCoeff" REAL NOT NULL, "SupportEWCoeffOver" REAL, "SupportFillType" INTEGER NOT NULL, "SupportFillTypeOver"
  INTEGER, "SupportFillDensity" REAL NOT NULL, "SupportFillDensityOver" REAL, "ClassicSupportBaseFillAngle" REAL NOT
  NULL, "ClassicSupportBaseFillAngleOver" REAL, "SupportShellLoopsCount" INTEGER NOT NULL,
  "SupportShellLoopsCountOver" INTEGER, "SupportSpeed" INTEGER NOT NULL, "SupportSpeedOver" INTEGER,
  "SupportDoAirgaps" INTEGER NOT NULL, "SupportDoAirgapsOver" INTEGER, "SupportAirGapTop" INTEGER NOT NULL,
  "SupportAirGapTopOver" INTEGER, "SupportAirGapBottom" REAL NOT NULL, "SupportAirGapBottomOver" REAL,
  "ClassicSupportXYDistance" REAL NOT NULL, "ClassicSupportXYDistanceOver" REAL, "ClassicSupportExpansion" REAL NOT
  NULL, "ClassicSupportExpansionOver" REAL, "TreeSupportExpansion" REAL NOT NULL, "TreeSupportExpansionOver" REAL,
  "SelfSupportDistanceCoeff" REAL NOT NULL, "SelfSupportDistanceCoeffOver" REAL, "GenerateInternalSupport" INTEGER NOT
  NULL, "GenerateInternalSupportOver" INTEGER, "GenerateWipeTower" INTEGER NOT NULL, "GenerateWipeTowerOver" INTEGER,
  "WipeTowerPosX" REAL NOT NULL, "WipeTowerPosXOver" REAL, "WipeTowerPosY" REAL NOT NULL, "WipeTowerPosYOver" REAL,
  "WipeTowerWidth" REAL NOT NULL, "WipeTowerWidthOver" REAL, "WipeTowerLength" REAL NOT NULL, "WipeTowerLengthOver"
  REAL, "WipeTowerLoopsCount" INTEGER NOT NULL, "WipeTowerLoopsCountOver" INTEGER, "WipeTowerBrimLoopsCount" INTEGER
  NOT NULL, "WipeTowerBrimLoopsCountOver" INTEGER, "InfillSTopLayerCount" INTEGER NOT NULL, "InfillSTopLayerCountOver"
  INTEGER, "InfillSBottomLayerCount" INTEGER NOT NULL, "InfillSBottomLayerCountOver" INTEGER,
  "CurrentTreeSupportStyle" INTEGER, "CurrentTreeSupportStyleOver" INTEGER, "CurrentSupportType" INTEGER,
  "CurrentSupportTypeOver" INTEGER, "CurrentNormalSupportStyle" INTEGER, "CurrentNormalSupportStyleOver" INTEGER,
  "ClassicSupportBodyInfillType" INTEGER NOT NULL, "ClassicSupportBodyInfillTypeOver" INTEGER,
  "TreeSupportThresholdAngle" INTEGER, "TreeSupportThresholdAngleOver" INTEGER, "TreeSupportBranchDistance" REAL,
  "TreeSupportBranchDistanceOver" REAL, "TreeSupportBranchDiameter" REAL, "TreeSupportBranchDiameterOver" REAL,
  "TreeSupportBranchAngle" REAL, "TreeSupportBranchAngleOver" REAL, "TreeSupportBranchDiameterAngle" REAL,
  "TreeSupportBranchDiameterAngleOver" REAL, "TreeSupportXYDistance" REAL NOT NULL, "TreeSupportXYDistanceOver" REAL,
  "TreeSupportAutoBrim" INTEGER NOT NULL, "TreeSupportAutoBrimOver" INTEGER, "ClassicSupportAutoBrim" INTEGER NOT
  NULL, "ClassicSupportAutoBrimOver" INTEGER, "TreeSupportBrimWidth" REAL NOT NULL, "TreeSupportBrimWidthOver" REAL,
  "ClassicSupportBrimWidthOver" REAL, "TreeSupportTopZDistance" REAL NOT NULL, "TreeSupportTopZDistanceOver" REAL,
  "TreeSupportBottomZDistance" REAL NOT NULL, "TreeSupportBottomZDistanceOver" REAL,
  "TreeSupportUseIndependentLayerHeight" INTEGER NOT NULL, "TreeSupportUseIndependentLayerHeightOver" INTEGER,
  "TreeSupportMinLayerHeight" REAL NOT NULL, "TreeSupportMinLayerHeightOver" REAL, "TreeSupportMaxLayerHeight" REAL
  NOT NULL, "TreeSupportMaxLayerHeightOver" REAL, "TreeSupportInterfaceFillAngle" REAL NOT NULL,
  "TreeSupportInterfaceFillAngleOver" REAL, "TreeSupportInterfaceFillAngleStep" REAL NOT NULL,
  "TreeSupportInterfaceFillAngleStepOver" REAL, "TreeSupportBodyInfillType" INTEGER NOT NULL,
  "TreeSupportBodyInfillTypeOver" INTEGER, "TreeSupportHybridNormalFillType" INTEGER NOT NULL,
  "TreeSupportHybridNormalFillTypeOver" INTEGER, "TreeSupportBodyFillDensity" INTEGER NOT NULL,
  "TreeSupportBodyFillDensityOver" INTEGER, "TreeSupportBodyFillAngle" REAL NOT NULL, "TreeSupportBodyFillAngleOver"
  REAL, "TreeSupportBodyFillAngleStep" REAL NOT NULL, "TreeSupportBodyFillAngleStepOver" REAL, "TreeSupportWallCount"
  INTEGER NOT NULL, "TreeSupportWallCountOver" INTEGER, "TreeSupportMode" INTEGER NOT NULL, "TreeSupportModeOver"
  INTEGER, "TreeSupportCriticalRegionsOnly" INTEGER NOT NULL, "TreeSupportCriticalRegionsOnlyOver" INTEGER,
  "TreeSupportRemoveSmallOverhangs" INTEGER NOT NULL, "TreeSupportRemoveSmallOverhangsOver" INTEGER,
  "SupportBasePatternSpacingOver" REAL, "ClassicSupportBasePatternSpacingOver" REAL,
  "TreeSupportTopInterfaceSpacingOver" REAL, "TreeSupportBottomInterfaceSpacingOver" REAL,
  "ClassicInterfaceSupportInfillType" INTEGER NOT NULL, "ClassicInterfaceSupportInfillTypeOver" INTEGER,
  "ClassicSupportTopInterfaceSpacingOver" REAL, "ClassicSupportBottomInterfaceSpacingOver" REAL,
  "ClassicSupportInterfaceFillAngleOver" REAL, "ClassicSupportInterfaceFillAngleStepOver" REAL,
  "SupportThresholdAngleDegreeOver" INTEGER, "ClassicSupportTopZDistanceOver" REAL,
  "ClassicSupportBottomZDistanceOver" REAL, "ClassicSupportUseIndependentLayerHeightOver" INTEGER,
  "ClassicSupportMinLayerHeightOver" REAL, "ClassicSupportMaxLayerHeightOver" REAL,
  "ClassicSupportRemoveSmallOverhangOver" INTEGER, "ClassicSupportWallCount" INTEGER NOT NULL,
  "ClassicSupportWallCountOver" INTEGER, "ProfileEnable" INTEGER NOT NULL, "LayersAndFanSpeedsArray" TEXT NOT NULL,
  "BrimEWMM" REAL NOT NULL, "InfillFCellularEWMM" REAL NOT NULL, "InfillPCellularEWMM" REAL NOT NULL,
  "InfillPLateralGridAngle1Degree" REAL NOT NULL, "InfillPLateralGridAngle2Degree" REAL NOT NULL,
  "InfillPLateralTrianglesSideAngleDegree" REAL NOT NULL, "InfillPLateralHoneycombOverhangAngleDegree" REAL NOT NULL,
  "InfillPOctahedralCellsSideAngleDegree" REAL NOT NULL, "InfillPOctahedralCellsMinLayerOverlapPercent" REAL NOT NULL,
  "InfillPCuboidalCellsHeightRatio" REAL NOT NULL, "Inset0EWMM" REAL NOT NULL, "PlasticFLEWMM" REAL NOT NULL,
  "SupportInterfaceEWMM" REAL NOT NULL, "InsetXPEWMM" REAL NOT NULL, "FiberFLExtrusionMultP" REAL NOT NULL,
  "FiberFLEWMM" REAL NOT NULL, "FiberFLThicknessMM" REAL NOT NULL, "FiberFLSpeedCoeff" REAL NOT NULL, "InsetXFEWMM"
  REAL NOT NULL, "InfillPSolidEWMM" REAL NOT NULL, "TopMostSkinEWMM" REAL NOT NULL, "TopIntermediateSkinEWMM" REAL NOT
  NULL, "TopIntermediateSkinInfillAngleStep" REAL NOT NULL, "BottomSkinEWMM" REAL NOT NULL,
  "BottomSkinInfillAngleStep" REAL NOT NULL, "InfillPMicroEWMM" REAL NOT NULL, "GapFillEnabled" INTEGER NOT NULL,
  "GapFillFlowRatio" REAL NOT NULL, "GapFillWidthTransitionTolerance" REAL NOT NULL, "GapFillSpeed" INTEGER NOT NULL,
  "WallTransitioningThresholdAngle" REAL NOT NULL, "WallTransitioningFilterMargin" REAL NOT NULL,
  "WallTransitionLength" REAL NOT NULL, "WallDistributionCount" INTEGER NOT NULL, "MinimumWallWidth" REAL NOT NULL,
  "MinimumFeatureSize" REAL NOT NULL, "UseClassicWallGenerator" INTEGER NOT NULL, "BottomMostSkinEWMM" REAL NOT NULL,
  "BottomIntermediateSkinEWMM" REAL NOT NULL, "BottomIntermediateSkinInfillAngleStep" REAL NOT NULL, "BridgeEWMM" REAL
  NOT NULL, "OverhangEWMM" REAL NOT NULL, "ReplaceFiberPlasticSolidEWMM" REAL NOT NULL,
  "ReplaceFiberPlasticSolidInfillAngleStep" REAL NOT NULL, "SupportEWMM" REAL NOT NULL, "ClassicSupportBrimWidth" REAL
  NOT NULL, "SupportBasePatternSpacing" REAL NOT NULL, "ClassicSupportBasePatternSpacing" REAL NOT NULL,
  "TreeSupportTopInterfaceSpacing" REAL NOT NULL, "TreeSupportBottomInterfaceSpacing" REAL NOT NULL,
  "ClassicSupportTopInterfaceSpacing" REAL NOT NULL, "ClassicSupportBottomInterfaceSpacing" REAL NOT NULL,
  "ClassicSupportInterfaceFillAngle" REAL NOT NULL, "ClassicSupportInterfaceFillAngleStep" REAL NOT NULL,
  "SupportThresholdAngleDegree" INTEGER NOT NULL, "ClassicSupportTopZDistance" REAL NOT NULL,
  "ClassicSupportBottomZDistance" REAL NOT NULL, "ClassicSupportUseIndependentLayerHeight" INTEGER NOT NULL,
  "ClassicSupportMinLayerHeight" REAL NOT NULL, "ClassicSupportMaxLayerHeight" REAL NOT NULL,
  "ClassicSupportRemoveSmallOverhang" INTEGER NOT NULL, "OrganicTreeSupportInterfaceFillAngle" REAL NOT NULL,
  "OrganicTreeSupportInterfaceFillAngleOver" REAL, "OrganicTreeSupportInterfaceFillAngleStep" REAL NOT NULL,
  "OrganicTreeSupportInterfaceFillAngleStepOver" REAL, "OrganicTreeSupportBranchDiameterAngle" REAL NOT NULL,
  "OrganicTreeSupportBranchDiameterAngleOver" REAL, "OrganicTreeSupportWallCount" INTEGER NOT NULL,
  "OrganicTreeSupportWallCountOver" INTEGER, "OrganicTreeSupportXYDistance" REAL NOT NULL,
  "OrganicTreeSupportXYDistanceOver" REAL, "OrganicTreeSupportTopZDistance" REAL NOT NULL,
  "OrganicTreeSupportTopZDistanceOver" REAL, "OrganicTreeSupportBottomZDistance" REAL NOT NULL,
  "OrganicTreeSupportBottomZDistanceOver" REAL, "OrganicTreeSupportTopInterfaceSpacing" REAL NOT NULL,
  "OrganicTreeSupportTopInterfaceSpacingOver" REAL, "OrganicTreeSupportBottomInterfaceSpacing" REAL NOT NULL,
  "OrganicTreeSupportBottomInterfaceSpacingOver" REAL, "OrganicTreeSupportTopInterfaceLayerCount" INTEGER NOT NULL,
  "OrganicTreeSupportTopInterfaceLayerCountOver" INTEGER, "OrganicTreeSupportBottomInterfaceLayerCount" INTEGER NOT
  NULL, "OrganicTreeSupportBottomInterfaceLayerCountOver" INTEGER, "OrganicTreeInterfaceSupportInfillType" INTEGER NOT
  NULL, "OrganicTreeInterfaceSupportInfillTypeOver" INTEGER, "OrganicTreeSupportBranchAngle" REAL NOT NULL,
  "OrganicTreeSupportBranchAngleOver" REAL, "OrganicTreeSupportPreferredBranchAngle" REAL NOT NULL,
  "OrganicTreeSupportPreferredBranchAngleOver" REAL, "OrganicTreeSupportBranchDistance" REAL NOT NULL,
  "OrganicTreeSupportBranchDistanceOver" REAL, "OrganicTreeSupportBranchDiameter" REAL NOT NULL,
  "OrganicTreeSupportBranchDiameterOver" REAL, "OrganicTreeSupportTipDiameter" REAL NOT NULL,
  "OrganicTreeSupportTipDiameterOver" REAL, "OrganicTreeSupportTopDensity" INTEGER NOT NULL,
  "OrganicTreeSupportTopDensityOver" INTEGER, "WipeTowerPrintSpeed" INTEGER, "WipeTowerPrintSpeedOver" INTEGER,
  "EnableAdjustSeamStartPositionPlastic" INTEGER, "SeamStartPositionTypePlastic" INTEGER,
  "SeamStartPositionOffsetPlastic" REAL, "EnableAdjustSeamDistributionPositionPlastic" INTEGER,
  "SeamDistributionPositionTypePlastic" INTEGER, "SeamDistributionPositionOffsetPlastic" REAL,
  "EnableAdjustSeamStartPositionFiber" INTEGER, "SeamStartPositionTypeFiber" INTEGER, "SeamStartPositionOffsetFiber"
  REAL, "EnableAdjustSeamDistributionPositionFiber" INTEGER, "SeamDistributionPositionTypeFiber" INTEGER,
  "SeamDistributionPositionOffsetFiber" REAL, "InfillExtendIntoPerimeterRatioPlasticSolid" REAL NOT NULL,
  "InfillExtendIntoPerimeterRatioPlasticSolidOver" REAL, "InfillExtendIntoPerimeterRatioPlasticCellular" REAL NOT
  NULL, "InfillExtendIntoPerimeterRatioPlasticCellularOver" REAL, "PlasticExtrusionCompensationRatio" REAL NOT NULL,
  "PlasticExtrusionCompensationRatioOver" REAL, "FiberExtrusionCompensationRatio" REAL NOT NULL,
  "FiberExtrusionCompensationRatioOver" REAL, "ProfileGroupId" TEXT, "Edition" INTEGER NOT NULL, "IsBelmetoApproved"
  INTEGER NOT NULL, "Version" INTEGER NOT NULL, "Name" TEXT NOT NULL, "NameOver" TEXT, "AllowGenerateFiber" INTEGER
  NOT NULL, "AllowGenerateFiberOver" INTEGER, "IsUniversal" INTEGER NOT NULL, "IsUniversalOver" INTEGER, "PrintMode"
  TEXT NOT NULL, "GenerateBrim" INTEGER NOT NULL, "GenerateBrimOver" INTEGER, "GenerateBrimInHoles" INTEGER NOT NULL,
  "GenerateBrimInHolesOver" INTEGER, "BrimEWCoeff" REAL NOT NULL, "BrimEWCoeffOver" REAL, "BrimExtrusionMultP" REAL
  NOT NULL, "BrimExtrusionMultPOver" REAL, "BrimLoops" INTEGER NOT NULL, "BrimLoopsOver" INTEGER, "BrimDistanceToPart"
  REAL NOT NULL, "BrimDistanceToPartOver" REAL, "InfillFCellularEW" REAL NOT NULL, "InfillFCellularEWOver" REAL,
  "InfillFCellularExtrusionFPercent" REAL NOT NULL, "InfillFCellularExtrusionFPercentOver" REAL,
  "InfillFCellularSpeedCoeff" REAL NOT NULL, "InfillFCellularSpeedCoeffOver" REAL, "InfillFCellularMinSegmentLength"
  REAL NOT NULL, "InfillFCellularMinSegmentLengthOver" REAL, "InfillFCellularExtendIntoPerimeters" REAL NOT NULL,
  "InfillFCellularExtendIntoPerimetersOver" REAL, "InfillPCellularExtrusionMultP" REAL NOT NULL,
  "InfillPCellularExtrusionMultPOver" REAL, "InfillPCellularEWCoeff" REAL NOT NULL, "InfillPCellularEWCoeffOver" REAL,
  "InfillPCellularFillType" INTEGER NOT NULL, "InfillPCellularFillTypeOver" INTEGER, "InfillPCellularFillDensity"
  INTEGER NOT NULL, "InfillPCellularFillDensityOver" INTEGER, "InfillPLateralGridAngle1DegreeOver" REAL,
  "InfillPLateralGridAngle2DegreeOver" REAL, "InfillPLateralTrianglesSideAngleDegreeOver" REAL,
  "InfillPLateralHoneycombOverhangAngleDegreeOver" REAL, "InfillPOctahedralCellsSideAngleDegreeOver" REAL,
  "InfillPOctahedralCellsMinLayerOverlapPercentOver" REAL, "InfillPCuboidalCellsHeightRatioOver" REAL,
  "InfillPCellularFillAngle" REAL NOT NULL, "InfillPCellularFillAngleOver" REAL, "InfillPCellularFillAngleStep" REAL
  NOT NULL, "InfillPCellularFillAngleStepOver" REAL, "InfillPCellularSpeed" INTEGER NOT NULL,
  "InfillPCellularSpeedOver" INTEGER, "Inset0PrintOrder" INTEGER NOT NULL, "Inset0PrintOrderOver" INTEGER,
  "Inset0ExtrusionMultP" REAL NOT NULL, "Inset0ExtrusionMultPOver" REAL, "Inset0EWCoeff" REAL NOT NULL,
  "Inset0EWCoeffOver" REAL, "Inset0Count" INTEGER NOT NULL, "Inset0CountOver" INTEGER, "Inset0Speed" INTEGER NOT NULL,
  "Inset0SpeedOver" INTEGER, "OuterContourExpansion" REAL NOT NULL, "OuterContourExpansionOver" REAL, "HolesExpansion"
  REAL NOT NULL, "HolesExpansionOver" REAL, "FLExtrusionMultP" REAL NOT NULL, "FLExtrusionMultPOver" REAL, "FLEWCoeff"
  REAL NOT NULL, "FLEWCoeffOver" REAL, "FLThickness" REAL NOT NULL, "FLThicknessOver" REAL, "FLSpeed" INTEGER NOT
  NULL, "FLSpeedOver" INTEGER, "GenerateSupportTopInterface" INTEGER NOT NULL, "GenerateSupportTopInterfaceOver"
  INTEGER, "GenerateSupportBottomInterface" INTEGER NOT NULL, "GenerateSupportBottomInterfaceOver" INTEGER,
  "SupportTopInterfaceLayerCount" INTEGER NOT NULL, "SupportTopInterfaceLayerCountOver" INTEGER,
  "SupportBottomInterfaceLayerCount" INTEGER NOT NULL, "SupportBottomInterfaceLayerCountOver" INTEGER,
  "SupportInterfaceExtrusionMultrP" REAL NOT NULL, "SupportInterfaceExtrusionMultrPOver" REAL,
  "SupportInterfaceShellLoopsCount" INTEGER NOT NULL, "SupportInterfaceShellLoopsCountOver" INTEGER,
  "SupportInterfaceEWCoeff" REAL NOT NULL, "SupportInterfaceEWCoeffOver" REAL, "SupportInterfaceFillDensity" INTEGER
  NOT NULL, "SupportInterfaceFillDensityOver" INTEGER, "SupportInterfaceSpeed" INTEGER NOT NULL,
  "SupportInterfaceSpeedOver" INTEGER, "TreeInterfaceSupportInfillType" INTEGER NOT NULL,
  "TreeInterfaceSupportInfillTypeOver" INTEGER, "MacroLayerHeight" REAL NOT NULL, "MacroLayerHeightOver" REAL,
  "Inset0RatioToMacro" INTEGER NOT NULL, "Inset0RatioToMacroOver" INTEGER, "InsetXPRatioToMacro" INTEGER NOT NULL,
  "InsetXPRatioToMacroOver" INTEGER, "InfillRatioToMacro" INTEGER NOT NULL, "InfillRatioToMacroOver" INTEGER,
  "SupportThickRatioToMacro" INTEGER NOT NULL, "SupportThickRatioToMacroOver" INTEGER, "DoZHop" INTEGER NOT NULL,
  "DoZHopOver" INTEGER, "DoAvoidCrossingPerimeters" INTEGER NOT NULL, "DoAvoidCrossingPerimetersOver" INTEGER,
  "AvoidCrossingInnerOffsetCoeff" REAL NOT NULL, "AvoidCrossingInnerOffsetCoeffOver" REAL,
  "AvoidCrossingOuterOffsetCoeff" REAL NOT NULL, "AvoidCrossingOuterOffsetCoeffOver" REAL,
  "DoRetractOnlyWhenCrossingPerimeters" INTEGER NOT NULL, "DoRetractOnlyWhenCrossingPerimetersOver" INTEGER,
  "DoRetractOnLayerChange" INTEGER NOT NULL, "DoRetractOnLayerChangeOver" INTEGER, "DoCoastAtEnd" INTEGER NOT NULL,
  "DoCoastAtEndOver" INTEGER, "DoWipeNozzle" INTEGER NOT NULL, "DoWipeNozzleOver" INTEGER,
  "InfillExtensionIntoPerimeters" REAL NOT NULL, "InfillExtensionIntoPerimetersOver" REAL, "MinLayerTimeForSlowing"
  INTEGER NOT NULL, "MinLayerTimeForSlowingOver" INTEGER, "TrimGapRatio" REAL NOT NULL, "TrimGapRatioOver" REAL,
  "StartGCode" TEXT NOT NULL, "StartGCodeOver" TEXT, "EndGCode" TEXT NOT NULL, "EndGCodeOver" TEXT, "Description" TEXT
  NOT NULL, "DescriptionOver" TEXT, "GenerateOverhangInsets" INTEGER NOT NULL, "GenerateOverhangInsetsOver" INTEGER,
  "OverhangInsetPFlowMultiplier" REAL NOT NULL, "OverhangInsetPFlowMultiplierOver" REAL, "OverhangInsetPSpeed" INTEGER
  NOT NULL, "OverhangInsetPSpeedOver" INTEGER, "GenerateOverhangInfill" INTEGER NOT NULL, "GenerateOverhangInfillOver"
  INTEGER, "OverhangInfillTemperatureShift" INTEGER NOT NULL, "OverhangInfillTemperatureShiftOver" INTEGER,
  "OverhangInfillPExtrusionMult" REAL NOT NULL, "OverhangInfillPExtrusionMultOver" REAL, "OverhangInfillPSpeed"
  INTEGER NOT NULL, "OverhangInfillPSpeedOver" INTEGER, "OverhangInfillPFanSpeed" INTEGER NOT NULL,
  "OverhangInfillPFanSpeedOver" INTEGER, "OverhangInfillPOverrideFanSpeed" INTEGER NOT NULL,
  "OverhangInfillPOverrideFanSpeedOver" INTEGER, "InsetXPExtrusionMultP" REAL NOT NULL, "InsetXPExtrusionMultPOver"
  REAL, "InsetXPEWCoeff" REAL NOT NULL, "InsetXPEWCoeffOver" REAL, "InsetXPCount" INTEGER NOT NULL, "InsetXPCountOver"
  INTEGER, "InsetXPSpeed" INTEGER NOT NULL, "InsetXPSpeedOver" INTEGER, "FiberDoZHopAfterCut" INTEGER NOT NULL,
  "FiberDoZHopAfterCutOver" INTEGER, "FiberPrintOrder" INTEGER NOT NULL, "FiberPrintOrderOver" INTEGER,
  "FiberStartMaxSpeed" INTEGER NOT NULL, "FiberStartMaxSpeedOver" INTEGER, "FiberStartMinSpeed" INTEGER NOT NULL,
  "FiberStartMinSpeedOver" INTEGER, "FiberStartMinLimitSpeed" INTEGER NOT NULL, "FiberStartMinLimitSpeedOver" INTEGER,
  "FiberNormalMaxSpeed" INTEGER NOT NULL, "FiberNormalMaxSpeedOver" INTEGER, "FiberNormalMinSpeed" INTEGER NOT NULL,
  "FiberNormalMinSpeedOver" INTEGER, "FiberNormalMinLimitSpeed" INTEGER NOT NULL, "FiberNormalMinLimitSpeedOver"
  INTEGER, "FiberFinishMaxSpeed" INTEGER NOT NULL, "FiberFinishMaxSpeedOver" INTEGER, "FiberFinishMinSpeed" INTEGER
  NOT NULL, "FiberFinishMinSpeedOver" INTEGER, "FiberFinishMinLimitSpeed" INTEGER NOT NULL,
  "FiberFinishMinLimitSpeedOver" INTEGER, "OverrideCorrectionSegmentSpeed" INTEGER NOT NULL,
  "OverrideCorrectionSegmentSpeedOver" INTEGER, "CorrectionMoveSpeed" REAL NOT NULL, "CorrectionMoveSpeedOver" REAL,
  "CorrectionMoveFiberFeedrate" REAL NOT NULL, "CorrectionMoveFiberFeedrateOver" REAL, "FiberMinRadius" REAL NOT NULL,
  "FiberMinRadiusOver" REAL, "FiberMaxArcSegmentLength" REAL NOT NULL, "FiberMaxArcSegmentLengthOver" REAL,
  "FiberStartLength" REAL NOT NULL, "FiberStartLengthOver" REAL, "FiberSlowLength" REAL NOT NULL,
  "FiberSlowLengthOver" REAL, "FiberTensionLength" REAL NOT NULL, "FiberTensionLengthOver" REAL,
  "FiberTensionFeedrate" REAL NOT NULL, "FiberTensionFeedrateOver" REAL, "FiberTensionReleaseFraction" REAL NOT NULL,
  "FiberTensionReleaseFractionOver" REAL, "FiberAfterCutExtrusionMultP" REAL NOT NULL,
  "FiberAfterCutExtrusionMultPOver" REAL, "GenerateFiberInfill" INTEGER NOT NULL, "GenerateFiberInfillOver" INTEGER,
  "InfillFType" INTEGER NOT NULL, "InfillFTypeOver" INTEGER, "InfillFRhombicFillDensity" INTEGER NOT NULL,
  "InfillFRhombicFillDensityOver" INTEGER, "InfillFRhombicFirstRibAngle" INTEGER NOT NULL,
  "InfillFRhombicFirstRibAngleOver" INTEGER, "InfillFRhombicSecondRibAngle" INTEGER NOT NULL,
  "InfillFRhombicSecondRibAngleOver" INTEGER, "InfillFAnisogridFillDensity" INTEGER NOT NULL,
  "InfillFAnisogridFillDensityOver" INTEGER, "InfillFAnisogridFillAngle" INTEGER NOT NULL,
  "InfillFAnisogridFillAngleOver" INTEGER, "InfillFAnisogridRibsAngle" INTEGER NOT NULL,
  "InfillFAnisogridRibsAngleOver" INTEGER, "InfillFIsogridFillDensity" INTEGER NOT NULL,
  "InfillFIsogridFillDensityOver" INTEGER, "InfillFIsogridFillAngle" INTEGER NOT NULL, "InfillFIsogridFillAngleOver"
  INTEGER, "InfillFTetragridFillDensity" INTEGER NOT NULL, "InfillFTetragridFillDensityOver" INTEGER,
  "InfillFTetragridFillAngle" INTEGER NOT NULL, "InfillFTetragridFillAngleOver" INTEGER, "InfillFTetragridRibsAngle"
  INTEGER NOT NULL, "InfillFTetragridRibsAngleOver" INTEGER, "InfillFTetragridSideAngle" INTEGER NOT NULL,
  "InfillFTetragridSideAngleOver" INTEGER, "InfillFSolidAngleList" TEXT NOT NULL, "InfillFSolidAngleListOver" TEXT,
  "InfillFAnisogridRibPlacement" INTEGER NOT NULL, "InfillFAnisogridRibPlacementOver" INTEGER,
  "GenerateFiberPerimeters" INTEGER NOT NULL, "GenerateFiberPerimetersOver" INTEGER, "InsetFOuterCount" INTEGER NOT
  NULL, "InsetFOuterCountOver" INTEGER, "InsetFInnerCount" INTEGER NOT NULL, "InsetFInnerCountOver" INTEGER,
  "InsetXPOuterWithFiberCount" INTEGER NOT NULL, "InsetXPOuterWithFiberCountOver" INTEGER,
  "InsetXPInnerWithFiberCount" INTEGER NOT NULL, "InsetXPInnerWithFiberCountOver" INTEGER, "InsetXFEW" REAL NOT NULL,
  "InsetXFEWOver" REAL, "InsetXFExtrusionFPercent" REAL NOT NULL, "InsetXFExtrusionFPercentOver" REAL,
  "InsetXFSpeedCoeff" REAL NOT NULL, "InsetXFSpeedCoeffOver" REAL, "MinimumPerimeterLength" REAL NOT NULL,
  "MinimumPerimeterLengthOver" REAL, "InsetXFCalcOrder" INTEGER NOT NULL, "InsetXFCalcOrderOver" INTEGER,
  "MustGenerateFiberPerimeters" INTEGER NOT NULL, "MustGenerateFiberPerimetersOver" INTEGER, "EnableArcFitting"
  INTEGER NOT NULL, "EnableArcFittingOver" INTEGER, "IsSpiralVase" INTEGER NOT NULL, "IsSpiralVaseOver" INTEGER,
  "GenerateSkirt" INTEGER NOT NULL, "GenerateSkirtOver" INTEGER, "SkirtExtrusionMultP" REAL NOT NULL,
  "SkirtExtrusionMultPOver" REAL, "SkirtDistance" REAL NOT NULL, "SkirtDistanceOver" REAL, "SkirtLoops" INTEGER NOT
  NULL, "SkirtLoopsOver" INTEGER, "InfillFSolidEW" REAL NOT NULL, "InfillFSolidEWOver" REAL,
  "InfillFSolidExtrusionFPercent" REAL NOT NULL, "InfillFSolidExtrusionFPercentOver" REAL, "InfillFSolidSpeedCoeff"
  REAL NOT NULL, "InfillFSolidSpeedCoeffOver" REAL, "InfillFSolidMinSegmentLength" REAL NOT NULL,
  "InfillFSolidMinSegmentLengthOver" REAL, "InfillFSolidExtendIntoPerimeters" REAL NOT NULL,
  "InfillFSolidExtendIntoPerimetersOver" REAL, "InfillPSolidExtrusionMultP" REAL NOT NULL,
  "InfillPSolidExtrusionMultPOver" REAL, "InfillPSolidEWCoeff" REAL NOT NULL, "InfillPSolidEWCoeffOver" REAL,
  "InfillSBottomTopLayerCount" INTEGER NOT NULL, "InfillSBottomTopLayerCountOver" INTEGER, "InfillPSolidFillAngle"
  REAL NOT NULL, "InfillPSolidFillAngleOver" REAL, "InfillPSolidFillAngleStep" REAL NOT NULL,
  "InfillPSolidFillAngleStepOver" REAL, "InfillPSolidDoThinLayersOnTop" INTEGER NOT NULL,
  "InfillPSolidDoThinLayersOnTopOver" INTEGER, "InfillPSolidSpeed" INTEGER NOT NULL, "InfillPSolidSpeedOver" INTEGER,
  "TopMostSkinInfillPattern" INTEGER NOT NULL, "TopMostSkinInfillPatternOver" INTEGER, "TopMostSkinExtrusionMultP"
  REAL NOT NULL, "TopMostSkinExtrusionMultPOver" REAL, "TopMostSkinEWCoeff" REAL NOT NULL, "TopMostSkinEWCoeffOver"
  REAL, "TopMostSkinSpeed" INTEGER NOT NULL, "TopMostSkinSpeedOver" INTEGER, "TopMostSkinInfillAngle" REAL NOT NULL,
  "TopMostSkinInfillAngleOver" REAL, "TopIntermediateSkinInfillPattern" INTEGER NOT NULL,
  "TopIntermediateSkinInfillPatternOver" INTEGER, "TopIntermediateSkinExtrusionMultP" REAL NOT NULL,
  "TopIntermediateSkinExtrusionMultPOver" REAL, "TopIntermediateSkinEWCoeff" REAL NOT NULL,
  "TopIntermediateSkinEWCoeffOver" REAL, "TopIntermediateSkinSpeed" INTEGER NOT NULL, "TopIntermediateSkinSpeedOver"
  INTEGER, "TopIntermediateSkinInfillAngle" REAL NOT NULL, "TopIntermediateSkinInfillAngleOver" REAL,
  "BottomSkinInfillPattern" INTEGER NOT NULL, "BottomSkinInfillPatternOver" INTEGER, "BottomSkinExtrusionMultP" REAL
  NOT NULL, "BottomSkinExtrusionMultPOver" REAL, "BottomSkinEWCoeff" REAL NOT NULL, "BottomSkinEWCoeffOver" REAL,
  "BottomSkinSpeed" INTEGER NOT NULL, "BottomSkinSpeedOver" INTEGER, "BottomSkinInfillAngle" REAL NOT NULL,
  "BottomSkinInfillAngleOver" REAL, "InfillPMicroFillPattern" INTEGER NOT NULL, "InfillPMicroFillPatternOver" INTEGER,
  "InfillPMicroExtrusionMultP" REAL NOT NULL, "InfillPMicroExtrusionMultPOver" REAL, "InfillPMicroSpeed" INTEGER NOT
  NULL, "InfillPMicroSpeedOver" INTEGER, "GapFillEnabledOver" INTEGER, "GapFillFlowRatioOver" REAL,
  "GapFillWidthTransitionToleranceOver" REAL, "GapFillMinLength" REAL NOT NULL, "GapFillMinLengthOver" REAL,
  "GapFillSpeedOver" INTEGER, "WallTransitioningThresholdAngleOver" REAL, "WallTransitioningFilterMarginOver" REAL,
  "WallTransitionLengthOver" REAL, "WallDistributionCountOver" INTEGER, "MinimumWallWidthOver" REAL,
  "MinimumFeatureSizeOver" REAL, "UseClassicWallGeneratorOver" INTEGER, "NozzleContactRadius" REAL NOT NULL,
  "NozzleContactRadiusOver" REAL, "NozzleContactRadiusExtended" REAL NOT NULL, "NozzleContactRadiusExtendedOver" REAL,
  "BottomMostSkinInfillPattern" INTEGER NOT NULL, "BottomMostSkinInfillPatternOver" INTEGER,
  "BottomMostSkinExtrusionMultP" REAL NOT NULL, "BottomMostSkinExtrusionMultPOver" REAL, "BottomMostSkinEWCoeff" REAL
  NOT NULL, "BottomMostSkinEWCoeffOver" REAL, "BottomMostSkinEWMMOver" REAL, "BottomMostSkinSpeed" INTEGER NOT NULL,
  "BottomMostSkinSpeedOver" INTEGER, "BottomMostSkinInfillAngle" REAL NOT NULL, "BottomMostSkinInfillAngleOver" REAL,
  "BottomSkinInfillExtension" REAL NOT NULL DEFAULT 0, "BottomSkinInfillExtensionOver" REAL,
  "TopIntermediateSkinInfillExtension" REAL NOT NULL DEFAULT 0, "TopIntermediateSkinInfillExtensionOver" REAL,
  "TopMostSkinInfillExtension" REAL NOT NULL DEFAULT 0, "TopMostSkinInfillExtensionOver" REAL, "InfillPMicroEWCoeff"
  REAL NOT NULL DEFAULT 1, "InfillPMicroEWCoeffOver" REAL, "InfillPMicroInfillExtension" REAL NOT NULL DEFAULT 0,
  "InfillPMicroInfillExtensionOver" REAL, "ClassicSupportBasePattern" INTEGER NOT NULL DEFAULT 0,
  "ClassicSupportBasePatternOver" INTEGER, "SupportTopInterfaceSpacing" REAL NOT NULL DEFAULT 0.5,
  "SupportTopInterfaceSpacingOver" REAL, "SupportBottomInterfaceSpacing" REAL NOT NULL DEFAULT 0.5,
  "SupportBottomInterfaceSpacingOver" REAL, "ClassicSupportInterfaceFillType" INTEGER NOT NULL DEFAULT 0,
  "ClassicSupportInterfaceFillTypeOver" INTEGER, "TreeSupportInterfaceFillType" INTEGER NOT NULL DEFAULT 0,
  "TreeSupportInterfaceFillTypeOver" INTEGER
);
CREATE TABLE "ExtruderCs" (
  "Id" TEXT NOT NULL CONSTRAINT "PK_ExtruderCs" PRIMARY KEY, "PrinterId" TEXT NOT NULL, "Name" TEXT NOT NULL,
  "NameOver" TEXT NOT NULL, "OffsetX" REAL NOT NULL, "OffsetXOver" REAL, "OffsetY" REAL NOT NULL, "OffsetYOver" REAL,
  "OffsetZ" REAL NOT NULL, "OffsetZOver" REAL, "CutDistance" REAL NOT NULL, "CutDistanceOver" REAL,
  "FiberRestartLength" REAL NOT NULL, "FiberRestartLengthOver" REAL, "HeatupSpeed" REAL NOT NULL, "HeatupSpeedOver"
  REAL, "FanIndex" INTEGER NOT NULL, "FanIndexOver" INTEGER, "HasFan" INTEGER NOT NULL, "HasFanOver" INTEGER,
  "CutCode" TEXT NOT NULL, "CutCodeOver" TEXT NOT NULL, "NozzleContactRadius" REAL NOT NULL, "NozzleContactRadiusOver"
  REAL, "NozzleContactRadiusExtended" REAL NOT NULL, "NozzleContactRadiusExtendedOver" REAL, "NozzleCDiameter" REAL,
  "NozzleCDiameterOver" REAL, CONSTRAINT "FK_ExtruderCs_Printers_PrinterId" FOREIGN KEY ("PrinterId") REFERENCES
  "Printers" ("Id") ON DELETE CASCADE
);
CREATE TABLE "ExtruderPs" (
  "Id" TEXT NOT NULL CONSTRAINT "PK_ExtruderPs" PRIMARY KEY, "PrinterId" TEXT NOT NULL, "Name" TEXT NOT NULL,
  "NameOver" TEXT NOT NULL, "OffsetX" REAL NOT NULL, "OffsetXOver" REAL, "OffsetY" REAL NOT NULL, "OffsetYOver" REAL,
  "OffsetZ" REAL NOT NULL, "OffsetZOver" REAL, "NozzleDiameter" REAL NOT NULL, "NozzleDiameterOver" REAL,
  "HeatupSpeed" REAL NOT NULL, "HeatupSpeedOver" REAL, "HasFan" INTEGER NOT NULL, "HasFanOver" INTEGER, "FanIndex"
  INTEGER NOT NULL, "FanIndexOver" INTEGER, CONSTRAINT "FK_ExtruderPs_Printers_PrinterId" FOREIGN KEY ("PrinterId")
  REFERENCES "Printers" ("Id") ON DELETE CASCADE
);
CREATE TABLE "SettingsSets" (
  "Id" TEXT NOT NULL CONSTRAINT "PK_SettingsSets" PRIMARY KEY, "PrinterId" TEXT NOT NULL, "ProfileId" TEXT,
  "Inset0SemId" TEXT, "InsetXPSemId" TEXT, "InfillPSemId" TEXT, "InfillPCellularSemId" TEXT, "SupportSemId" TEXT,
  "SupportInterfaceSemId" TEXT, "BrimSemId" TEXT, "SkirtSemId" TEXT, "InsetXFSemId" TEXT, "InfillFSemId" TEXT,
  CONSTRAINT "FK_SettingsSets_Printers_PrinterId" FOREIGN KEY ("PrinterId") REFERENCES "Printers" ("Id") ON DELETE
  CASCADE
);
CREATE TABLE "Slots" (
  "Id" TEXT NOT NULL CONSTRAINT "PK_Slots" PRIMARY KEY, "PrinterId" TEXT NOT NULL, "Index" INTEGER NOT NULL,
  "IndexOver" INTEGER, "Type" INTEGER NOT NULL, "TypeOver" INTEGER, CONSTRAINT "FK_Slots_Printers_PrinterId" FOREIGN
  KEY ("PrinterId") REFERENCES "Printers" ("Id") ON DELETE CASCADE
);
CREATE TABLE "ProfileMaterials" (
  "Id" TEXT NOT NULL CONSTRAINT "PK_ProfileMaterials" PRIMARY KEY, "ProfileId" TEXT NOT NULL, "ProfileGroupId" TEXT
  NOT NULL, "CompositeId" TEXT, "PlasticId" TEXT, CONSTRAINT "FK_ProfileMaterials_Composites_CompositeId" FOREIGN KEY
  ("CompositeId") REFERENCES "Composites" ("Id"), CONSTRAINT "FK_ProfileMaterials_Plastics_PlasticId" FOREIGN KEY
  ("PlasticId") REFERENCES "Plastics" ("Id"), CONSTRAINT "FK_ProfileMaterials_Profiles_ProfileId" FOREIGN KEY
  ("ProfileId") REFERENCES "Profiles" ("Id") ON DELETE CASCADE
);
CREATE TABLE "SlotExtruderMaterials" (
  "Id" TEXT NOT NULL CONSTRAINT "PK_SlotExtruderMaterials" PRIMARY KEY, "SlotId" TEXT NOT NULL, "ExtruderCId" TEXT,
  "ExtruderPId" TEXT, "PlasticId" TEXT, "CompositeId" TEXT, CONSTRAINT "FK_SlotExtruderMaterials_Slots_SlotId" FOREIGN
  KEY ("SlotId") REFERENCES "Slots" ("Id") ON DELETE CASCADE
);
CREATE INDEX "IX_ExtruderCs_PrinterId" ON "ExtruderCs" ("PrinterId");
CREATE INDEX "IX_ExtruderPs_PrinterId" ON "ExtruderPs" ("PrinterId");
CREATE INDEX "IX_ProfileMaterials_CompositeId" ON "ProfileMaterials" ("CompositeId");
CREATE INDEX "IX_ProfileMaterials_PlasticId" ON "ProfileMaterials" ("PlasticId");
CREATE INDEX "IX_ProfileMaterials_ProfileId" ON "ProfileMaterials" ("ProfileId");
CREATE INDEX "IX_SettingsSets_PrinterId" ON "SettingsSets" ("PrinterId");
CREATE INDEX "IX_SlotExtruderMaterials_SlotId" ON "SlotExtruderMaterials" ("SlotId");
CREATE INDEX "IX_Slots_PrinterId" ON "Slots" ("PrinterId");
CREATE TABLE "__EFMigrationsHistory" ("MigrationId" TEXT NOT NULL CONSTRAINT "PK___EFMigrationsHistory" PRIMARY KEY, "ProductVersion" TEXT NOT NULL);
INSERT INTO "__EFMigrationsHistory" VALUES ('20220218113524_Init', '6.0.2'), ('20260414120000_AddProfilePlasticSolidSkin', '10.0.15'), ('20260618120000_AddProfilePlasticMicroInfill', '10.0.15'), ('20260723120000_RenameInfillExtensionsToRatios', '10.0.15'), ('20260901120000_AddProfileLateralCellParameters', '10.0.15'), ('20260903120000_AddClassicSupportSettings', '10.0.15'), ('20260904120000_AddClassicSupportWallCount', '10.0.15'), ('20260904130000_SplitClassicSupportControls', '10.0.15'), ('20260904170000_SplitSupportGeometryOwnership', '10.0.15'), ('20260907120000_AddClassicSupportBrim', '10.0.15');
INSERT INTO Composites VALUES('00000000-0000-0000-0000-000000000006',0,1,1,'Default composite',NULL,'',NULL,'',NULL,'',NULL,'',NULL,'',NULL,'',NULL,'',NULL,0.0,NULL,0.0,NULL,0.0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0.0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0.0,NULL,0,NULL,0.0,NULL,0.0,NULL,0,NULL,0.0,NULL,0.0,NULL,0,NULL,0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,'',NULL);
INSERT INTO Plastics VALUES('00000000-0000-0000-0000-000000000005',0,1,1,'Default plastic',NULL,'',NULL,'',NULL,'',NULL,0.0,NULL,0.0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0.0,NULL,0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0,NULL,0.0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,'',NULL);
INSERT INTO Printers VALUES('00000000-0000-0000-0000-000000000001',0,0,1,1,'Default printer',NULL,0,NULL,0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0,NULL,0,NULL,0.0,NULL,0,NULL,0.0,NULL,0.0,NULL,0,NULL,0.0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0,NULL,0,NULL,'',NULL,'',NULL,'',NULL,'',NULL,'',NULL);
INSERT INTO Profiles VALUES('00000000-0000-0000-0000-000000000007',0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0,NULL,0.0,NULL,0.0,NULL,NULL,0,NULL,0.0,NULL,NULL,0,NULL,0.0,NULL,0.0,NULL,NULL,0,NULL,0.0,NULL,0,NULL,0.0,NULL,0.0,NULL,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0.0,NULL,0.0,NULL,0,NULL,0.0,NULL,0.0,NULL,NULL,0,NULL,0.0,NULL,NULL,0,0,0,NULL,0.0,NULL,0.0,NULL,0,NULL,0.0,NULL,0.0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0,NULL,0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,NULL,NULL,NULL,NULL,0,NULL,30,NULL,5.0,NULL,2.0,NULL,45.0,NULL,5.0,NULL,0.0,NULL,0,NULL,0,NULL,0.0,NULL,NULL,0.0,NULL,0.0,NULL,0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0,NULL,0,NULL,0,NULL,0.0,NULL,0.0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,NULL,NULL,NULL,NULL,0,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,0,NULL,1,'[]',0.4000000000000000222,0.68000000000000004884,0.4000000000000000222,-45.0,45.0,30.0,60.0,35.264389680000000737,60.0,1.0,0.4000000000000000222,0.4000000000000000222,0.4000000000000000222,0.4000000000000000222,1.0,0.68000000000000004884,0.2000000000000000111,1.0,0.68000000000000004884,0.4000000000000000222,0.4000000000000000222,0.4000000000000000222,45.0,0.4000000000000000222,45.0,0.4000000000000000222,1,1.0,0.050000000000000002775,30,10.0,0.25,1.0,1,0.84999999999999997779,0.25,1,0.4000000000000000222,0.4000000000000000222,45.0,0.4000000000000000222,0.4000000000000000222,0.4000000000000000222,45.0,0.4000000000000000222,2.0,2.5,2.5,0.5,0.5,0.5,0.5,45.0,90.0,30,0.2000000000000000111,0.2000000000000000111,1,0.080000000000000001665,0.28000000000000002664,1,45.0,NULL,90.0,NULL,5.0,NULL,0,NULL,0.4000000000000000222,NULL,0.2000000000000000111,NULL,0.2000000000000000111,NULL,0.5,NULL,0.5,NULL,2,NULL,2,NULL,0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,NULL,0,1,1,'Default profile',NULL,0,NULL,0,NULL,'',0,NULL,0,NULL,0.0,NULL,0.0,NULL,0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0,NULL,0,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,0.0,NULL,0.0,NULL,0,NULL,0,NULL,0.0,NULL,0.0,NULL,0,NULL,0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0.0,NULL,0,NULL,0.0,NULL,0,NULL,0,NULL,0,NULL,0.0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0.0,NULL,0.0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0.0,NULL,0,NULL,0.0,NULL,'',NULL,'',NULL,'',NULL,0,NULL,0.0,NULL,0,NULL,0,NULL,0,NULL,0.0,NULL,0,NULL,0,NULL,0,NULL,0.0,NULL,0.0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,'',NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0,NULL,0.0,NULL,0.0,NULL,0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0,NULL,0.0,NULL,0.0,NULL,0,NULL,0,NULL,0,NULL,0.0,NULL,0.0,NULL,0,NULL,0.0,NULL,0,NULL,0.0,NULL,0.0,NULL,0,NULL,0.0,NULL,0,NULL,0.0,NULL,0.0,NULL,0,NULL,0.0,NULL,0,NULL,0.0,NULL,0,NULL,NULL,NULL,NULL,0.29999999999999998889,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,10.0,NULL,10.0,NULL,1,NULL,100.0,NULL,100.0,NULL,NULL,10000,NULL,90.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,1.0,NULL,0.0,NULL,0,NULL,0.5,NULL,0.5,NULL,0,NULL,0,NULL);
INSERT INTO ExtruderCs VALUES('00000000-0000-0000-0000-000000000003','00000000-0000-0000-0000-000000000001','Default extruder C','',0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0.0,NULL,0,NULL,0,NULL,'','',0.0,NULL,0.0,NULL,NULL,NULL);
INSERT INTO ExtruderPs VALUES('00000000-0000-0000-0000-000000000002','00000000-0000-0000-0000-000000000001','Default extruder P','',0.0,NULL,0.0,NULL,0.0,NULL,0.4000000000000000222,NULL,0.0,NULL,0,NULL,0,NULL);
INSERT INTO SettingsSets VALUES('00000000-0000-0000-0000-000000000010','00000000-0000-0000-0000-000000000001','00000000-0000-0000-0000-000000000007','00000000-0000-0000-0000-000000000009','00000000-0000-0000-0000-000000000009','00000000-0000-0000-0000-000000000009','00000000-0000-0000-0000-000000000009','00000000-0000-0000-0000-000000000009','00000000-0000-0000-0000-000000000009','00000000-0000-0000-0000-000000000009','00000000-0000-0000-0000-000000000009','00000000-0000-0000-0000-000000000009','00000000-0000-0000-0000-000000000009');
INSERT INTO Slots VALUES('00000000-0000-0000-0000-000000000004','00000000-0000-0000-0000-000000000001',0,NULL,0,NULL);
INSERT INTO ProfileMaterials VALUES('00000000-0000-0000-0000-000000000008','00000000-0000-0000-0000-000000000007','00000000-0000-0000-0000-000000000007',NULL,'00000000-0000-0000-0000-000000000005');
INSERT INTO SlotExtruderMaterials VALUES('00000000-0000-0000-0000-000000000009','00000000-0000-0000-0000-000000000004',NULL,'00000000-0000-0000-0000-000000000002','00000000-0000-0000-0000-000000000005',NULL);
