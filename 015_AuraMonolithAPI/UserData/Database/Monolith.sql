-- Monolith.db: the tables of MonolithDbContext (006, 017) and PrintingDbContext (010, 016), which share
-- User.db, as EF maps them; a table two contexts share has the columns of both, NOT NULL only where all do.
-- Project-scoped rows keep their ProjectId without a key to Projects, as the project entity maps no navigation
-- to them. Remade by:
--   sqlite3 Monolith.db < Monolith.sql
PRAGMA page_size = 1024;
PRAGMA user_version = 29;
CREATE TABLE "Projects" (
  "Id" TEXT NOT NULL CONSTRAINT "PK_Projects" PRIMARY KEY, "UserId" TEXT NOT NULL, "CompanyId" TEXT NOT NULL, "Name"
  TEXT, "CreationDateTime" TEXT NOT NULL, "LastUpdateDateTime" TEXT, "LastSlicingDateTime" TEXT, "Thumbnail56" TEXT,
  "Thumbnail80" TEXT, "Thumbnail256" TEXT, "IsTemp" INTEGER NOT NULL DEFAULT 0, "PrintMode" TEXT, "Data" TEXT
);
CREATE TABLE "Composites" (
  "Key" INTEGER NOT NULL CONSTRAINT "PK_Composites" PRIMARY KEY AUTOINCREMENT, "CompanyId" TEXT NOT NULL, "UserId"
  TEXT, "ProjectId" TEXT, "SourceType" INTEGER NOT NULL, "SourceProjectId" TEXT, "OriginalApTemplateId" TEXT,
  "Edition" INTEGER NOT NULL, "IsBelmetoApproved" INTEGER NOT NULL, "Version" INTEGER NOT NULL, "Name" TEXT NOT NULL,
  "NameOver" TEXT, "FiberName" TEXT NOT NULL, "FiberNameOver" TEXT, "FiberType" TEXT NOT NULL, "FiberTypeOver" TEXT,
  "FiberManufacturer" TEXT NOT NULL, "FiberManufacturerOver" TEXT, "PlasticName" TEXT NOT NULL, "PlasticNameOver"
  TEXT, "PlasticType" TEXT NOT NULL, "PlasticTypeOver" TEXT, "PlasticManufacturer" TEXT NOT NULL,
  "PlasticManufacturerOver" TEXT, "Color" TEXT NOT NULL, "ColorOver" TEXT, "FiberDiameter" REAL NOT NULL,
  "FiberDiameterOver" REAL, "PlasticDiameter" REAL NOT NULL, "PlasticDiameterOver" REAL, "ExtrusionMultiplierP" REAL
  NOT NULL, "ExtrusionMultiplierPOver" REAL, "TemperaturePrint" INTEGER NOT NULL, "TemperaturePrintOver" INTEGER,
  "EnablePreheat" INTEGER NOT NULL, "EnablePreheatOver" INTEGER, "TemperaturePreheat" INTEGER NOT NULL,
  "TemperaturePreheatOver" INTEGER, "BedTemperature" INTEGER NOT NULL, "BedTemperatureOver" INTEGER,
  "ChamberTemperature" INTEGER NOT NULL, "ChamberTemperatureOver" INTEGER, "TemperatureWait" INTEGER NOT NULL,
  "TemperatureWaitOver" INTEGER, "FirstLayersHeight" REAL NOT NULL, "FirstLayersHeightOver" REAL, "TemperatureOnFLs"
  INTEGER NOT NULL, "TemperatureOnFLsOver" INTEGER, "BedTemperatureOnFLs" INTEGER NOT NULL, "BedTemperatureOnFLsOver"
  INTEGER, "EnablePrintCooling" INTEGER NOT NULL, "EnablePrintCoolingOver" INTEGER, "RegularFanSpeed" INTEGER NOT
  NULL, "RegularFanSpeedOver" INTEGER, "FirstLayersFanHeight" REAL NOT NULL, "FirstLayersFanHeightOver" REAL,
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
  "PlasticSpoolWeightOver" REAL, "Description" TEXT NOT NULL, "DescriptionOver" TEXT, "Id" TEXT NOT NULL
);
CREATE TABLE "Plastics" (
  "Key" INTEGER NOT NULL CONSTRAINT "PK_Plastics" PRIMARY KEY AUTOINCREMENT, "CompanyId" TEXT NOT NULL, "UserId" TEXT,
  "ProjectId" TEXT, "SourceType" INTEGER NOT NULL, "SourceProjectId" TEXT, "OriginalApTemplateId" TEXT, "Id" TEXT NOT
  NULL, "Edition" INTEGER NOT NULL, "IsBelmetoApproved" INTEGER NOT NULL, "Version" INTEGER NOT NULL, "Name" TEXT NOT
  NULL, "NameOver" TEXT, "PlasticType" TEXT NOT NULL, "PlasticTypeOver" TEXT, "Manufacturer" TEXT NOT NULL,
  "ManufacturerOver" TEXT, "Color" TEXT NOT NULL, "ColorOver" TEXT, "FilamentDiameter" REAL NOT NULL,
  "FilamentDiameterOver" REAL, "ExtrusionMultiplierP" REAL NOT NULL, "ExtrusionMultiplierPOver" REAL,
  "TemperaturePrint" INTEGER NOT NULL, "TemperaturePrintOver" INTEGER, "TemperatureOnFLs" INTEGER NOT NULL,
  "TemperatureOnFLsOver" INTEGER, "TemperatureWait" INTEGER NOT NULL, "TemperatureWaitOver" INTEGER, "EnablePreheat"
  INTEGER NOT NULL, "EnablePreheatOver" INTEGER, "TemperaturePreheat" INTEGER NOT NULL, "TemperaturePreheatOver"
  INTEGER, "BedTemperature" INTEGER NOT NULL, "BedTemperatureOver" INTEGER, "ChamberTemperature" INTEGER NOT NULL,
  "ChamberTemperatureOver" INTEGER, "BedTemperatureOnFLs" INTEGER NOT NULL, "BedTemperatureOnFLsOver" INTEGER,
  "FirstLayersHeight" REAL NOT NULL, "FirstLayersHeightOver" REAL, "RetractionSpeed" INTEGER NOT NULL,
  "RetractionSpeedOver" INTEGER, "RetractionLengthOnTravel" REAL NOT NULL, "RetractionLengthOnTravelOver" REAL,
  "RetractionLengthOnToolChange" REAL NOT NULL, "RetractionLengthOnToolChangeOver" REAL,
  "RetractMinimumTravelNoCrossing" REAL NOT NULL, "RetractMinimumTravelNoCrossingOver" REAL,
  "RetractMinimumTravelOnCrossing" REAL NOT NULL, "RetractMinimumTravelOnCrossingOver" REAL, "CoastAtEndLength" REAL
  NOT NULL, "CoastAtEndLengthOver" REAL, "WipeNozzleLength" REAL NOT NULL, "WipeNozzleLengthOver" REAL,
  "ExtrusionSpeedP" INTEGER NOT NULL, "ExtrusionSpeedPOver" INTEGER, "ExtraLengthP" REAL NOT NULL, "ExtraLengthPOver"
  REAL, "ExtraLengthPOnToolChange" REAL NOT NULL, "ExtraLengthPOnToolChangeOver" REAL, "ZhopP" REAL NOT NULL,
  "ZhopPOver" REAL, "EnablePrintCooling" INTEGER NOT NULL, "EnablePrintCoolingOver" INTEGER, "FirstLayersFanHeight"
  REAL NOT NULL, "FirstLayersFanHeightOver" REAL, "FirstLayersFanSpeed" INTEGER NOT NULL, "FirstLayersFanSpeedOver"
  INTEGER, "RegularFanSpeed" INTEGER NOT NULL, "RegularFanSpeedOver" INTEGER, "MaximumFanSpeed" INTEGER NOT NULL,
  "MaximumFanSpeedOver" INTEGER, "LayerTimeForMaxCooling" INTEGER NOT NULL, "LayerTimeForMaxCoolingOver" INTEGER,
  "EnableSlowDownAtShortPrintTimeLayer" INTEGER NOT NULL, "EnableSlowDownAtShortPrintTimeLayerOver" INTEGER,
  "MinPrintSpeedForSlowDownAtShortPrintTimeLayer" REAL NOT NULL, "MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver"
  REAL, "Density" REAL NOT NULL, "DensityOver" REAL, "CostPerSpool" REAL NOT NULL, "CostPerSpoolOver" REAL,
  "SpoolWeight" REAL NOT NULL, "SpoolWeightOver" REAL, "Description" TEXT NOT NULL, "DescriptionOver" TEXT
);
CREATE TABLE "PrinterProperties" (
  "Key" INTEGER NOT NULL CONSTRAINT "PK_PrinterProperties" PRIMARY KEY AUTOINCREMENT, "CompanyId" TEXT NOT NULL,
  "UserId" TEXT, "ProjectId" TEXT, "SourceType" INTEGER NOT NULL, "SourceProjectId" TEXT, "OriginalApTemplateId" TEXT,
  "Type" INTEGER NOT NULL, "Edition" INTEGER NOT NULL, "IsBelmetoApproved" INTEGER NOT NULL, "Version" INTEGER NOT
  NULL, "Name" TEXT NOT NULL, "NameOver" TEXT, "TravelSpeedXY" INTEGER NOT NULL, "TravelSpeedXYOver" INTEGER,
  "TravelSpeedZ" INTEGER NOT NULL, "TravelSpeedZOver" INTEGER, "AreaSizeX" REAL NOT NULL, "AreaSizeXOver" REAL,
  "AreaSizeY" REAL NOT NULL, "AreaSizeYOver" REAL, "AreaSizeZ" REAL NOT NULL, "AreaSizeZOver" REAL, "HomeXPosition"
  REAL NOT NULL, "HomeXPositionOver" REAL, "HomeYPosition" REAL NOT NULL, "HomeYPositionOver" REAL, "HomeZPosition"
  REAL NOT NULL, "HomeZPositionOver" REAL, "HasHeatedChamber" INTEGER NOT NULL, "HasHeatedChamberOver" INTEGER,
  "HeatedChamberIndex" INTEGER NOT NULL, "HeatedChamberIndexOver" INTEGER, "ChamberHeatupSpeed" REAL NOT NULL,
  "ChamberHeatupSpeedOver" REAL, "HasHeatedTable" INTEGER NOT NULL, "HasHeatedTableOver" INTEGER, "TableHeatupSpeed"
  REAL NOT NULL, "TableHeatupSpeedOver" REAL, "AdditionalRetract" REAL NOT NULL, "AdditionalRetractOver" REAL,
  "DoUnretractBeforeToolChange" INTEGER NOT NULL, "DoUnretractBeforeToolChangeOver" INTEGER, "ZLiftOnToolchange" REAL
  NOT NULL, "ZLiftOnToolchangeOver" REAL, "UseAccelerations" INTEGER NOT NULL, "UseAccelerationsOver" INTEGER,
  "Inset0Acceleration" INTEGER NOT NULL, "Inset0AccelerationOver" INTEGER, "OverhangSolidInfillAcceleration" INTEGER
  NOT NULL, "OverhangSolidInfillAccelerationOver" INTEGER, "InsetXPAcceleration" INTEGER NOT NULL,
  "InsetXPAccelerationOver" INTEGER, "SolidInfillAcceleration" INTEGER NOT NULL, "SolidInfillAccelerationOver"
  INTEGER, "TopMostSolidInfillAcceleration" INTEGER NOT NULL, "TopMostSolidInfillAccelerationOver" INTEGER,
  "TopIntermediateSolidInfillAcceleration" INTEGER NOT NULL, "TopIntermediateSolidInfillAccelerationOver" INTEGER,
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
  "GCodeAfterExtruderChangeOver" TEXT, "Id" TEXT NOT NULL
);
CREATE TABLE "profileGroups" (
  "Key" INTEGER NOT NULL CONSTRAINT "PK_profileGroups" PRIMARY KEY AUTOINCREMENT, "Id" TEXT NOT NULL, "CompanyId" TEXT
  NOT NULL, "UserId" TEXT, "ProjectId" TEXT, "Name" TEXT NOT NULL, "PrinterType" INTEGER NOT NULL, "IsBelmetoApproved"
  INTEGER NOT NULL, "SourceType" INTEGER NOT NULL, "SourceProjectId" TEXT, "OriginalApTemplateId" TEXT
);
CREATE TABLE "GlobalNotifications" (
  "Id" TEXT NOT NULL CONSTRAINT "PK_GlobalNotifications" PRIMARY KEY, "Message" TEXT NOT NULL, "UserId" TEXT NOT NULL,
  "StartShowing" TEXT NOT NULL, "EndShowing" TEXT NOT NULL, CONSTRAINT "FK_GlobalNotifications_MonolithUsers_UserId"
  FOREIGN KEY ("UserId") REFERENCES "MonolithUsers" ("Id") ON DELETE CASCADE
);
CREATE TABLE "ExtruderCs" (
  "Key" INTEGER NOT NULL CONSTRAINT "PK_ExtruderCs" PRIMARY KEY AUTOINCREMENT, "PrinterKey" INTEGER NOT NULL,
  "CompanyId" TEXT NOT NULL, "UserId" TEXT, "ProjectId" TEXT, "Id" TEXT NOT NULL, "PrinterId" TEXT NOT NULL, "Name"
  TEXT NOT NULL, "NameOver" TEXT, "OffsetX" REAL NOT NULL, "OffsetXOver" REAL, "OffsetY" REAL NOT NULL,
  "OffsetYOver" REAL, "OffsetZ" REAL NOT NULL, "OffsetZOver" REAL, "CutDistance" REAL NOT NULL, "CutDistanceOver"
  REAL, "FiberRestartLength" REAL NOT NULL, "FiberRestartLengthOver" REAL, "HeatupSpeed" REAL NOT NULL,
  "HeatupSpeedOver" REAL, "FanIndex" INTEGER NOT NULL, "FanIndexOver" INTEGER, "HasFan" INTEGER NOT NULL, "HasFanOver"
  INTEGER, "CutCode" TEXT NOT NULL, "CutCodeOver" TEXT, "NozzleContactRadius" REAL NOT NULL,
  "NozzleContactRadiusOver" REAL, "NozzleContactRadiusExtended" REAL NOT NULL, "NozzleContactRadiusExtendedOver" REAL,
  "NozzleCDiameter" REAL, "NozzleCDiameterOver" REAL, CONSTRAINT "FK_ExtruderCs_PrinterProperties_PrinterKey" FOREIGN
  KEY ("PrinterKey") REFERENCES "PrinterProperties" ("Key") ON DELETE CASCADE
);
CREATE TABLE "ExtruderPs" (
  "Key" INTEGER NOT NULL CONSTRAINT "PK_ExtruderPs" PRIMARY KEY AUTOINCREMENT, "PrinterKey" INTEGER NOT NULL,
  "CompanyId" TEXT NOT NULL, "UserId" TEXT, "ProjectId" TEXT, "Id" TEXT NOT NULL, "PrinterId" TEXT NOT NULL, "Name"
  TEXT NOT NULL, "NameOver" TEXT, "OffsetX" REAL NOT NULL, "OffsetXOver" REAL, "OffsetY" REAL NOT NULL,
  "OffsetYOver" REAL, "OffsetZ" REAL NOT NULL, "OffsetZOver" REAL, "NozzleDiameter" REAL NOT NULL,
  "NozzleDiameterOver" REAL, "HeatupSpeed" REAL NOT NULL, "HeatupSpeedOver" REAL, "HasFan" INTEGER NOT NULL,
  "HasFanOver" INTEGER, "FanIndex" INTEGER NOT NULL, "FanIndexOver" INTEGER, CONSTRAINT
  "FK_ExtruderPs_PrinterProperties_PrinterKey" FOREIGN KEY ("PrinterKey") REFERENCES "PrinterProperties" ("Key") ON
  DELETE CASCADE
);
CREATE TABLE "SettingsSets" (
  "Key" INTEGER NOT NULL CONSTRAINT "PK_SettingsSets" PRIMARY KEY AUTOINCREMENT, "Id" TEXT NOT NULL, "PrinterKey"
  INTEGER NOT NULL, "PrinterId" TEXT NOT NULL, "ProfileId" TEXT, "ProfileGroupId" TEXT, "Inset0SemId" TEXT NOT NULL,
  "InsetXPSemId" TEXT NOT NULL, "InfillPSemId" TEXT NOT NULL, "InfillPCellularSemId" TEXT NOT NULL, "SupportSemId"
  TEXT NOT NULL, "SupportInterfaceSemId" TEXT NOT NULL, "BrimSemId" TEXT NOT NULL, "SkirtSemId" TEXT NOT NULL,
  "InsetXFSemId" TEXT NOT NULL, "InfillFSemId" TEXT NOT NULL, "CompanyId" TEXT NOT NULL, "UserId" TEXT, "ProjectId"
  TEXT, CONSTRAINT "FK_SettingsSets_PrinterProperties_PrinterKey" FOREIGN KEY ("PrinterKey") REFERENCES
  "PrinterProperties" ("Key") ON DELETE CASCADE
);
CREATE TABLE "Slots" (
  "Key" INTEGER NOT NULL CONSTRAINT "PK_Slots" PRIMARY KEY AUTOINCREMENT, "PrinterKey" INTEGER NOT NULL, "CompanyId"
  TEXT NOT NULL, "UserId" TEXT, "ProjectId" TEXT, "Id" TEXT NOT NULL, "PrinterId" TEXT NOT NULL, "Index" INTEGER NOT
  NULL, "IndexOver" INTEGER, "Type" INTEGER NOT NULL, "TypeOver" INTEGER, CONSTRAINT
  "FK_Slots_PrinterProperties_PrinterKey" FOREIGN KEY ("PrinterKey") REFERENCES "PrinterProperties" ("Key") ON DELETE
  CASCADE
);
CREATE TABLE "ProfileMaterials" (
  "Key" INTEGER NOT NULL CONSTRAINT "PK_ProfileMaterials" PRIMARY KEY AUTOINCREMENT, "ProfileGroupKey" INTEGER NOT
  NULL, "CompanyId" TEXT NOT NULL, "UserId" TEXT, "ProjectId" TEXT, "ProfileId" TEXT NOT NULL, "CompositeId" TEXT,
  "PlasticId" TEXT, "Id" TEXT NOT NULL, CONSTRAINT "FK_ProfileMaterials_profileGroups_ProfileGroupKey" FOREIGN KEY
  ("ProfileGroupKey") REFERENCES "profileGroups" ("Key") ON DELETE CASCADE
);
CREATE TABLE "Profiles" (
  "Key" INTEGER NOT NULL CONSTRAINT "PK_Profiles" PRIMARY KEY AUTOINCREMENT, "ProfileGroupKey" INTEGER, "CompanyId"
  TEXT NOT NULL, "UserId" TEXT, "ProjectId" TEXT, "TopMostSkinInfillExtendIntoPerimeterRatio" REAL NOT NULL,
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
  "CurrentTreeSupportStyle" INTEGER NOT NULL, "CurrentTreeSupportStyleOver" INTEGER, "CurrentSupportType" INTEGER,
  "CurrentSupportTypeOver" INTEGER, "CurrentNormalSupportStyle" INTEGER, "CurrentNormalSupportStyleOver" INTEGER,
  "ClassicSupportBodyInfillType" INTEGER NOT NULL, "ClassicSupportBodyInfillTypeOver" INTEGER,
  "TreeSupportThresholdAngle" INTEGER NOT NULL, "TreeSupportThresholdAngleOver" INTEGER, "TreeSupportBranchDistance"
  REAL NOT NULL, "TreeSupportBranchDistanceOver" REAL, "TreeSupportBranchDiameter" REAL NOT NULL,
  "TreeSupportBranchDiameterOver" REAL, "TreeSupportBranchAngle" REAL NOT NULL, "TreeSupportBranchAngleOver" REAL,
  "TreeSupportBranchDiameterAngle" REAL NOT NULL, "TreeSupportBranchDiameterAngleOver" REAL, "TreeSupportXYDistance"
  REAL NOT NULL, "TreeSupportXYDistanceOver" REAL, "TreeSupportAutoBrim" INTEGER NOT NULL, "TreeSupportAutoBrimOver"
  INTEGER, "ClassicSupportAutoBrim" INTEGER NOT NULL, "ClassicSupportAutoBrimOver" INTEGER, "TreeSupportBrimWidth"
  REAL NOT NULL, "TreeSupportBrimWidthOver" REAL, "ClassicSupportBrimWidthOver" REAL, "TreeSupportTopZDistance" REAL
  NOT NULL, "TreeSupportTopZDistanceOver" REAL, "TreeSupportBottomZDistance" REAL NOT NULL,
  "TreeSupportBottomZDistanceOver" REAL, "TreeSupportUseIndependentLayerHeight" INTEGER NOT NULL,
  "TreeSupportUseIndependentLayerHeightOver" INTEGER, "TreeSupportMinLayerHeight" REAL NOT NULL,
  "TreeSupportMinLayerHeightOver" REAL, "TreeSupportMaxLayerHeight" REAL NOT NULL, "TreeSupportMaxLayerHeightOver"
  REAL, "TreeSupportInterfaceFillAngle" REAL NOT NULL, "TreeSupportInterfaceFillAngleOver" REAL,
  "TreeSupportInterfaceFillAngleStep" REAL NOT NULL, "TreeSupportInterfaceFillAngleStepOver" REAL,
  "TreeSupportBodyFillType" INTEGER NOT NULL, "TreeSupportBodyFillTypeOver" INTEGER, "TreeSupportHybridNormalFillType"
  INTEGER NOT NULL, "TreeSupportHybridNormalFillTypeOver" INTEGER, "TreeSupportBodyFillDensity" INTEGER NOT NULL,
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
  NULL, "OrganicTreeSupportBottomInterfaceLayerCountOver" INTEGER, "OrganicTreeSupportInterfaceFillType" INTEGER NOT
  NULL, "OrganicTreeSupportInterfaceFillTypeOver" INTEGER, "OrganicTreeSupportBranchAngle" REAL NOT NULL,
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
  "SupportInterfaceSpeedOver" INTEGER, "TreeSupportInterfaceFillType" INTEGER NOT NULL,
  "TreeSupportInterfaceFillTypeOver" INTEGER, "MacroLayerHeight" REAL NOT NULL, "MacroLayerHeightOver" REAL,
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
  "Id" TEXT NOT NULL, CONSTRAINT "FK_Profiles_profileGroups_ProfileGroupKey" FOREIGN KEY ("ProfileGroupKey")
  REFERENCES "profileGroups" ("Key")
);
CREATE TABLE "SlotExtruderMaterialEntity" (
  "Id" TEXT NOT NULL CONSTRAINT "PK_SlotExtruderMaterialEntity" PRIMARY KEY, "SlotId" TEXT NOT NULL, "ExtruderCId"
  TEXT, "ExtruderPId" TEXT, "PlasticId" TEXT, "CompositeId" TEXT, "SlotKey" INTEGER NOT NULL, CONSTRAINT
  "FK_SlotExtruderMaterialEntity_Slots_SlotKey" FOREIGN KEY ("SlotKey") REFERENCES "Slots" ("Key") ON DELETE CASCADE
);
CREATE TABLE "SlotExtruderMaterials" (
  "Key" INTEGER NOT NULL CONSTRAINT "PK_SlotExtruderMaterials" PRIMARY KEY AUTOINCREMENT, "Id" TEXT NOT NULL,
  "SlotKey" INTEGER NOT NULL, "ExtruderCId" TEXT, "ExtruderPId" TEXT, "PlasticId" TEXT, "CompositeId" TEXT, "SlotId"
  TEXT NOT NULL, "PrinterId" TEXT, "CompanyId" TEXT NOT NULL, "UserId" TEXT, "ProjectId" TEXT, CONSTRAINT
  "FK_SlotExtruderMaterials_Slots_SlotKey" FOREIGN KEY ("SlotKey") REFERENCES "Slots" ("Key") ON DELETE CASCADE
);
CREATE TABLE "MonolithCompanies" (
  "Id" TEXT NOT NULL CONSTRAINT "PK_MonolithCompanies" PRIMARY KEY, "Name" TEXT
);
CREATE TABLE "PrinterModels" (
  "Id" TEXT NOT NULL CONSTRAINT "PK_PrinterModels" PRIMARY KEY, "Name" TEXT NOT NULL, "ExtruderDiameterM" REAL NOT
  NULL
);
CREATE TABLE "CompanyStats" (
  "Id" TEXT NOT NULL CONSTRAINT "PK_CompanyStats" PRIMARY KEY, "CompanyId" TEXT NOT NULL, "JobCountWeek" INTEGER NOT
  NULL, "JobCountMonth" INTEGER NOT NULL, "JobCountYear" INTEGER NOT NULL, "JobCountWhole" INTEGER NOT NULL,
  "SourceCount" INTEGER NOT NULL, "PrintTimeWeekS" INTEGER NOT NULL, "PrintTimeMonthS" INTEGER NOT NULL,
  "PrintTimeYearS" INTEGER NOT NULL, "PrintTimeWholeS" INTEGER NOT NULL, "PlasticConsumedGr" REAL NOT NULL DEFAULT
  0.0, "CompositeConsumedM" REAL NOT NULL DEFAULT 0.0, "WorkloadAvg" REAL NOT NULL, "UsersCount" INTEGER NOT NULL
  DEFAULT 0, "PrintersCount" INTEGER NOT NULL DEFAULT 0, CONSTRAINT "FK_CompanyStats_MonolithCompanies_CompanyId"
  FOREIGN KEY ("CompanyId") REFERENCES "MonolithCompanies" ("Id") ON DELETE CASCADE
);
CREATE TABLE "MaterialConsumptionCompanyStats" (
  "Id" TEXT NOT NULL CONSTRAINT "PK_MaterialConsumptionCompanyStats" PRIMARY KEY, "CompanyId" TEXT NOT NULL,
  "MaterialName" TEXT NOT NULL, "MaterialType" INTEGER NOT NULL, "ConsumedWeek" REAL NOT NULL, "ConsumedMonth" REAL
  NOT NULL, "ConsumedYear" REAL NOT NULL, "ConsumedWhole" REAL NOT NULL, CONSTRAINT
  "FK_MaterialConsumptionCompanyStats_MonolithCompanies_CompanyId" FOREIGN KEY ("CompanyId") REFERENCES
  "MonolithCompanies" ("Id") ON DELETE CASCADE
);
CREATE TABLE "MonolithUsers" (
  "Id" TEXT NOT NULL CONSTRAINT "PK_MonolithUsers" PRIMARY KEY, "CompanyId" TEXT NOT NULL, "Email" TEXT NOT NULL,
  "FirstName" TEXT, "SecondName" TEXT, "Token" TEXT, "CloudUserId" TEXT, "RefreshToken" TEXT, "RoleLevel" INTEGER NOT
  NULL, "RefreshedDate" TEXT, "TokenExpirationDateTime" TEXT, CONSTRAINT
  "FK_MonolithUsers_MonolithCompanies_CompanyId" FOREIGN KEY ("CompanyId") REFERENCES "MonolithCompanies" ("Id") ON
  DELETE CASCADE
);
CREATE TABLE "TotalPrintTimeByWeekDayCompanyStats" (
  "Id" TEXT NOT NULL CONSTRAINT "PK_TotalPrintTimeByWeekDayCompanyStats" PRIMARY KEY, "CompanyId" TEXT NOT NULL,
  "MondayTimeS" INTEGER NOT NULL, "TuesdayTimeS" INTEGER NOT NULL, "WednesdayTimeS" INTEGER NOT NULL, "ThursdayTimeS"
  INTEGER NOT NULL, "FridayTimeS" INTEGER NOT NULL, "SaturdayTimeS" INTEGER NOT NULL, "SundayTimeS" INTEGER NOT NULL,
  CONSTRAINT "FK_TotalPrintTimeByWeekDayCompanyStats_MonolithCompanies_CompanyId" FOREIGN KEY ("CompanyId") REFERENCES
  "MonolithCompanies" ("Id") ON DELETE CASCADE
);
CREATE TABLE "UserStatArchieves" (
  "Id" TEXT NOT NULL CONSTRAINT "PK_UserStatArchieves" PRIMARY KEY, "UserId" TEXT NOT NULL, "CompanyId" TEXT NOT NULL,
  "JobCountWhole" INTEGER NOT NULL, "PrintTimeWholeS" INTEGER NOT NULL, "PlasticConsumedGr" REAL NOT NULL DEFAULT 0.0,
  "CompositeConsumedM" REAL NOT NULL DEFAULT 0.0, CONSTRAINT "FK_UserStatArchieves_MonolithCompanies_CompanyId"
  FOREIGN KEY ("CompanyId") REFERENCES "MonolithCompanies" ("Id") ON DELETE CASCADE
);
CREATE TABLE "UserUnknownStats" (
  "Id" TEXT NOT NULL CONSTRAINT "PK_UserUnknownStats" PRIMARY KEY, "CompanyId" TEXT NOT NULL, "JobCountWeek" INTEGER
  NOT NULL, "JobCountMonth" INTEGER NOT NULL, "JobCountYear" INTEGER NOT NULL, "JobCountWhole" INTEGER NOT NULL,
  "PrintTimeWeekS" INTEGER NOT NULL, "PrintTimeMonthS" INTEGER NOT NULL, "PrintTimeYearS" INTEGER NOT NULL,
  "PrintTimeWholeS" INTEGER NOT NULL, "PlasticConsumedGr" REAL NOT NULL DEFAULT 0.0, "CompositeConsumedM" REAL NOT
  NULL DEFAULT 0.0, CONSTRAINT "FK_UserUnknownStats_MonolithCompanies_CompanyId" FOREIGN KEY ("CompanyId") REFERENCES
  "MonolithCompanies" ("Id") ON DELETE CASCADE
);
CREATE TABLE "Printers" (
  "Id" TEXT NOT NULL CONSTRAINT "PK_Printers" PRIMARY KEY, "CompanyId" TEXT NOT NULL, "UserId" TEXT NOT NULL,
  "PrinterModelId" TEXT NOT NULL, "Name" TEXT NOT NULL, "Description" TEXT, "SerialNumber" TEXT, "HardwareVersion"
  TEXT, "FirmwareVersion" TEXT, "FirmwareType" TEXT, "CreationDate" INTEGER NOT NULL, "LogsReady"
  INTEGER NOT NULL, CONSTRAINT "FK_Printers_MonolithCompanies_CompanyId" FOREIGN KEY ("CompanyId") REFERENCES
  "MonolithCompanies" ("Id") ON DELETE CASCADE, CONSTRAINT "FK_Printers_MonolithUsers_UserId" FOREIGN KEY ("UserId")
  REFERENCES "MonolithUsers" ("Id") ON DELETE CASCADE, CONSTRAINT "FK_Printers_PrinterModels_PrinterModelId" FOREIGN
  KEY ("PrinterModelId") REFERENCES "PrinterModels" ("Id") ON DELETE CASCADE
);
CREATE TABLE "SourceGroups" (
  "Id" TEXT NOT NULL CONSTRAINT "PK_SourceGroups" PRIMARY KEY, "CompanyId" TEXT NOT NULL, "UserId" TEXT,
  "CreationDateTime" INTEGER NOT NULL, "Name" TEXT NOT NULL, "Description" TEXT, "LastUpdated" INTEGER,
  "FileCount" INTEGER NOT NULL, "IsVoid" INTEGER NOT NULL, CONSTRAINT "FK_SourceGroups_MonolithCompanies_CompanyId"
  FOREIGN KEY ("CompanyId") REFERENCES "MonolithCompanies" ("Id") ON DELETE CASCADE, CONSTRAINT
  "FK_SourceGroups_MonolithUsers_UserId" FOREIGN KEY ("UserId") REFERENCES "MonolithUsers" ("Id")
);
CREATE TABLE "UserSettings" (
  "Id" TEXT NOT NULL CONSTRAINT "PK_UserSettings" PRIMARY KEY, "UserId" TEXT NOT NULL, "CompanyId" TEXT NOT NULL,
  "OperateMode" INTEGER NOT NULL, "IsGuide" INTEGER NOT NULL, "MachineId" TEXT, "PlasticId" TEXT, "CompositeId" TEXT,
  "DefaultLanguage" TEXT NOT NULL, "UndoFastKey" TEXT NOT NULL, "RedoFastKey" TEXT NOT NULL, CONSTRAINT
  "FK_UserSettings_MonolithCompanies_CompanyId" FOREIGN KEY ("CompanyId") REFERENCES "MonolithCompanies" ("Id") ON
  DELETE CASCADE, CONSTRAINT "FK_UserSettings_MonolithUsers_UserId" FOREIGN KEY ("UserId") REFERENCES "MonolithUsers"
  ("Id") ON DELETE CASCADE
);
CREATE TABLE "UserStats" (
  "Id" TEXT NOT NULL CONSTRAINT "PK_UserStats" PRIMARY KEY, "UserId" TEXT NOT NULL, "CompanyId" TEXT NOT NULL,
  "JobCountWeek" INTEGER NOT NULL, "JobCountMonth" INTEGER NOT NULL, "JobCountYear" INTEGER NOT NULL, "JobCountWhole"
  INTEGER NOT NULL, "SourceCount" INTEGER NOT NULL, "PrintTimeWeekS" INTEGER NOT NULL, "PrintTimeMonthS" INTEGER NOT
  NULL, "PrintTimeYearS" INTEGER NOT NULL, "PrintTimeWholeS" INTEGER NOT NULL, "PlasticConsumedGr" REAL NOT NULL
  DEFAULT 0.0, "CompositeConsumedM" REAL NOT NULL DEFAULT 0.0, CONSTRAINT "FK_UserStats_MonolithCompanies_CompanyId"
  FOREIGN KEY ("CompanyId") REFERENCES "MonolithCompanies" ("Id") ON DELETE CASCADE, CONSTRAINT
  "FK_UserStats_MonolithUsers_UserId" FOREIGN KEY ("UserId") REFERENCES "MonolithUsers" ("Id") ON DELETE CASCADE
);
CREATE TABLE "MaterialConsumptionPrinterStats" (
  "Id" TEXT NOT NULL CONSTRAINT "PK_MaterialConsumptionPrinterStats" PRIMARY KEY, "PrinterId" TEXT NOT NULL,
  "CompanyId" TEXT NOT NULL, "MaterialName" TEXT NOT NULL, "MaterialType" INTEGER NOT NULL, "ConsumedWeek" REAL NOT
  NULL, "ConsumedMonth" REAL NOT NULL, "ConsumedYear" REAL NOT NULL, "ConsumedWhole" REAL NOT NULL, CONSTRAINT
  "FK_MaterialConsumptionPrinterStats_MonolithCompanies_CompanyId" FOREIGN KEY ("CompanyId") REFERENCES
  "MonolithCompanies" ("Id") ON DELETE CASCADE, CONSTRAINT "FK_MaterialConsumptionPrinterStats_Printers_PrinterId"
  FOREIGN KEY ("PrinterId") REFERENCES "Printers" ("Id") ON DELETE CASCADE
);
CREATE TABLE "PrinterStats" (
  "Id" TEXT NOT NULL CONSTRAINT "PK_PrinterStats" PRIMARY KEY, "PrinterId" TEXT NOT NULL, "CompanyId" TEXT NOT NULL,
  "JobCountWeek" INTEGER NOT NULL, "JobCountMonth" INTEGER NOT NULL, "JobCountYear" INTEGER NOT NULL, "JobCountWhole"
  INTEGER NOT NULL, "PrintTimeWeekS" INTEGER NOT NULL, "PrintTimeMonthS" INTEGER NOT NULL, "PrintTimeYearS" INTEGER
  NOT NULL, "PrintTimeWholeS" INTEGER NOT NULL, "PlasticConsumedGr" REAL NOT NULL DEFAULT 0.0, "CompositeConsumedM"
  REAL NOT NULL DEFAULT 0.0, "CreationDate" INTEGER NOT NULL, "WorkloadAvg" REAL NOT NULL, CONSTRAINT
  "FK_PrinterStats_MonolithCompanies_CompanyId" FOREIGN KEY ("CompanyId") REFERENCES "MonolithCompanies" ("Id") ON
  DELETE CASCADE, CONSTRAINT "FK_PrinterStats_Printers_PrinterId" FOREIGN KEY ("PrinterId") REFERENCES "Printers"
  ("Id") ON DELETE CASCADE
);
CREATE TABLE "Sources" (
  "Id" TEXT NOT NULL CONSTRAINT "PK_Sources" PRIMARY KEY, "CompanyId" TEXT NOT NULL, "GroupId" TEXT, "UserId" TEXT NOT
  NULL, "CreationDateTime" INTEGER NOT NULL, "CodePath" TEXT NOT NULL, "CodeFileName" TEXT NOT NULL, "ProjectPath"
  TEXT, "ProjectFileName" TEXT, "PrintDuration" INTEGER, "PrinterModel" TEXT, "CodeFileSize" INTEGER NOT NULL DEFAULT
  0, "ProjectFileSize" INTEGER NULL DEFAULT 0, "LastPrint" INTEGER, "PrintCount" INTEGER NOT NULL, CONSTRAINT
  "FK_Sources_MonolithCompanies_CompanyId" FOREIGN KEY ("CompanyId") REFERENCES "MonolithCompanies" ("Id") ON DELETE
  CASCADE, CONSTRAINT "FK_Sources_MonolithUsers_UserId" FOREIGN KEY ("UserId") REFERENCES "MonolithUsers" ("Id") ON
  DELETE CASCADE, CONSTRAINT "FK_Sources_SourceGroups_GroupId" FOREIGN KEY ("GroupId") REFERENCES "SourceGroups"
  ("Id")
);
CREATE TABLE "JobArchieves" (
  "Id" TEXT NOT NULL CONSTRAINT "PK_JobArchieves" PRIMARY KEY, "CompanyId" TEXT NOT NULL, "SourceId" TEXT, "UserId"
  TEXT, "LocalFilename" TEXT, "PrinterId" TEXT NOT NULL, "CreationDateTime" INTEGER NOT NULL,
  "ActualStartTime" INTEGER, "EndTime" INTEGER, "EndStatus" TEXT NOT NULL, "ErrorCount" INTEGER NOT NULL, CONSTRAINT
  "FK_JobArchieves_MonolithCompanies_CompanyId" FOREIGN KEY ("CompanyId") REFERENCES "MonolithCompanies" ("Id") ON
  DELETE CASCADE, CONSTRAINT "FK_JobArchieves_Printers_PrinterId" FOREIGN KEY ("PrinterId") REFERENCES "Printers"
  ("Id") ON DELETE CASCADE, CONSTRAINT "FK_JobArchieves_Sources_SourceId" FOREIGN KEY ("SourceId") REFERENCES
  "Sources" ("Id")
);
CREATE TABLE "Jobs" (
  "Id" TEXT NOT NULL CONSTRAINT "PK_Jobs" PRIMARY KEY, "CompanyId" TEXT NOT NULL, "PrintJobSourceId" TEXT, "UserId"
  TEXT, "LocalFilename" TEXT, "PrinterId" TEXT NOT NULL, "CreationDateTime" INTEGER NOT NULL, "Order"
  INTEGER, "ActualStartTime" INTEGER, CONSTRAINT "FK_Jobs_MonolithCompanies_CompanyId" FOREIGN KEY ("CompanyId")
  REFERENCES "MonolithCompanies" ("Id") ON DELETE CASCADE, CONSTRAINT "FK_Jobs_MonolithUsers_UserId" FOREIGN KEY
  ("UserId") REFERENCES "MonolithUsers" ("Id"), CONSTRAINT "FK_Jobs_Printers_PrinterId" FOREIGN KEY ("PrinterId")
  REFERENCES "Printers" ("Id") ON DELETE CASCADE, CONSTRAINT "FK_Jobs_Sources_PrintJobSourceId" FOREIGN KEY
  ("PrintJobSourceId") REFERENCES "Sources" ("Id")
);
CREATE TABLE "MaterialConsumptions" (
  "Id" TEXT NOT NULL CONSTRAINT "PK_MaterialConsumptions" PRIMARY KEY, "SourceId" TEXT NOT NULL, "MaterialName" TEXT
  NOT NULL, "ExtruderIndex" TEXT NOT NULL, "Count" REAL NOT NULL, "MaterialType" INTEGER NOT NULL, CONSTRAINT
  "FK_MaterialConsumptions_Sources_SourceId" FOREIGN KEY ("SourceId") REFERENCES "Sources" ("Id") ON DELETE CASCADE
);
CREATE TABLE "MaterialConsumptionArchives" (
  "Id" TEXT NOT NULL CONSTRAINT "PK_MaterialConsumptionArchives" PRIMARY KEY, "JobArchiveId" TEXT NOT NULL,
  "MaterialName" TEXT NOT NULL, "Consumed" REAL NOT NULL, "MaterialType" INTEGER NOT NULL, CONSTRAINT
  "FK_MaterialConsumptionArchives_JobArchieves_JobArchiveId" FOREIGN KEY ("JobArchiveId") REFERENCES "JobArchieves"
  ("Id") ON DELETE CASCADE
);
CREATE UNIQUE INDEX "IX_Composites_CompanyId_UserId_ProjectId_Id" ON "Composites" ("CompanyId", "UserId", "ProjectId", "Id");
CREATE INDEX "IX_ExtruderCs_Id_UserId_ProjectId_PrinterId" ON "ExtruderCs" ("Id", "UserId", "ProjectId", "PrinterId");
CREATE INDEX "IX_ExtruderCs_PrinterKey" ON "ExtruderCs" ("PrinterKey");
CREATE INDEX "IX_ExtruderPs_Id_UserId_ProjectId_PrinterId" ON "ExtruderPs" ("Id", "UserId", "ProjectId", "PrinterId");
CREATE INDEX "IX_ExtruderPs_PrinterKey" ON "ExtruderPs" ("PrinterKey");
CREATE INDEX "IX_GlobalNotifications_UserId" ON "GlobalNotifications" ("UserId");
CREATE UNIQUE INDEX "IX_Plastics_CompanyId_UserId_ProjectId_Id" ON "Plastics" ("CompanyId", "UserId", "ProjectId", "Id");
CREATE UNIQUE INDEX "IX_PrinterProperties_CompanyId_UserId_ProjectId_Id" ON "PrinterProperties" ("CompanyId", "UserId", "ProjectId", "Id");
CREATE UNIQUE INDEX "IX_profileGroups_CompanyId_UserId_ProjectId_Id" ON "profileGroups" ("CompanyId", "UserId", "ProjectId", "Id");
CREATE UNIQUE INDEX "IX_ProfileMaterials_CompanyId_UserId_ProjectId_Id" ON "ProfileMaterials" ("CompanyId", "UserId", "ProjectId", "Id");
CREATE INDEX "IX_ProfileMaterials_ProfileGroupKey" ON "ProfileMaterials" ("ProfileGroupKey");
CREATE UNIQUE INDEX "IX_Profiles_CompanyId_UserId_ProjectId_Id" ON "Profiles" ("CompanyId", "UserId", "ProjectId", "Id");
CREATE INDEX "IX_Profiles_ProfileGroupKey" ON "Profiles" ("ProfileGroupKey");
CREATE UNIQUE INDEX "IX_SettingsSets_CompanyId_UserId_ProjectId_Id" ON "SettingsSets" ("CompanyId", "UserId", "ProjectId", "Id");
CREATE INDEX "IX_SettingsSets_PrinterKey" ON "SettingsSets" ("PrinterKey");
CREATE INDEX "IX_SlotExtruderMaterialEntity_SlotKey" ON "SlotExtruderMaterialEntity" ("SlotKey");
CREATE INDEX "IX_SlotExtruderMaterials_Id_UserId_ProjectId_PrinterId" ON "SlotExtruderMaterials" ("Id", "UserId", "ProjectId", "PrinterId");
CREATE INDEX "IX_SlotExtruderMaterials_SlotKey" ON "SlotExtruderMaterials" ("SlotKey");
CREATE UNIQUE INDEX "IX_Slots_CompanyId_UserId_ProjectId_Id" ON "Slots" ("CompanyId", "UserId", "ProjectId", "Id");
CREATE INDEX "IX_Slots_PrinterKey" ON "Slots" ("PrinterKey");
CREATE INDEX "IX_CompanyStats_CompanyId" ON "CompanyStats" ("CompanyId");
CREATE INDEX "IX_JobArchieves_CompanyId" ON "JobArchieves" ("CompanyId");
CREATE INDEX "IX_JobArchieves_PrinterId" ON "JobArchieves" ("PrinterId");
CREATE INDEX "IX_JobArchieves_SourceId" ON "JobArchieves" ("SourceId");
CREATE INDEX "IX_Jobs_CompanyId" ON "Jobs" ("CompanyId");
CREATE INDEX "IX_Jobs_PrinterId" ON "Jobs" ("PrinterId");
CREATE INDEX "IX_Jobs_PrintJobSourceId" ON "Jobs" ("PrintJobSourceId");
CREATE INDEX "IX_Jobs_UserId" ON "Jobs" ("UserId");
CREATE INDEX "IX_MaterialConsumptionArchives_JobArchiveId" ON "MaterialConsumptionArchives" ("JobArchiveId");
CREATE INDEX "IX_MaterialConsumptionCompanyStats_CompanyId" ON "MaterialConsumptionCompanyStats" ("CompanyId");
CREATE INDEX "IX_MaterialConsumptionPrinterStats_CompanyId" ON "MaterialConsumptionPrinterStats" ("CompanyId");
CREATE INDEX "IX_MaterialConsumptionPrinterStats_PrinterId" ON "MaterialConsumptionPrinterStats" ("PrinterId");
CREATE INDEX "IX_MaterialConsumptions_SourceId" ON "MaterialConsumptions" ("SourceId");
CREATE INDEX "IX_MonolithUsers_CompanyId" ON "MonolithUsers" ("CompanyId");
CREATE INDEX "IX_Printers_CompanyId" ON "Printers" ("CompanyId");
CREATE INDEX "IX_Printers_PrinterModelId" ON "Printers" ("PrinterModelId");
CREATE INDEX "IX_Printers_UserId" ON "Printers" ("UserId");
CREATE INDEX "IX_PrinterStats_CompanyId" ON "PrinterStats" ("CompanyId");
CREATE INDEX "IX_PrinterStats_PrinterId" ON "PrinterStats" ("PrinterId");
CREATE INDEX "IX_SourceGroups_CompanyId" ON "SourceGroups" ("CompanyId");
CREATE INDEX "IX_SourceGroups_UserId" ON "SourceGroups" ("UserId");
CREATE INDEX "IX_Sources_CompanyId" ON "Sources" ("CompanyId");
CREATE INDEX "IX_Sources_GroupId" ON "Sources" ("GroupId");
CREATE INDEX "IX_Sources_UserId" ON "Sources" ("UserId");
CREATE UNIQUE INDEX "IX_TotalPrintTimeByWeekDayCompanyStats_CompanyId" ON "TotalPrintTimeByWeekDayCompanyStats" ("CompanyId");
CREATE INDEX "IX_UserSettings_CompanyId" ON "UserSettings" ("CompanyId");
CREATE INDEX "IX_UserSettings_UserId" ON "UserSettings" ("UserId");
CREATE INDEX "IX_UserStatArchieves_CompanyId" ON "UserStatArchieves" ("CompanyId");
CREATE INDEX "IX_UserStats_CompanyId" ON "UserStats" ("CompanyId");
CREATE INDEX "IX_UserStats_UserId" ON "UserStats" ("UserId");
CREATE INDEX "IX_UserUnknownStats_CompanyId" ON "UserUnknownStats" ("CompanyId");
INSERT INTO "PrinterModels" ("Id", "ExtruderDiameterM", "Name") VALUES ('3DD2CF48-5CAD-43B6-8F18-271AC2590300', 0.00175, 'Composer A4');
INSERT INTO "PrinterModels" ("Id", "ExtruderDiameterM", "Name") VALUES ('7F1F71A5-7188-407E-B495-C4D133681D85', 0.00175, 'Composer A3');
-- The local company and user the host signs every request in as (AddAuthenticationDummy: the empty Guid), with the
-- stat rows the company and user created messages leave (CompanyStatServiceM, UserUnknownStatServiceM,
-- TotalPrintTimeByWeekDayCompanyStatServiceM, UserStatServiceM).
INSERT INTO "MonolithCompanies" ("Id", "Name") VALUES ('00000000-0000-0000-0000-000000000000', 'local');
INSERT INTO "MonolithUsers" ("Id", "CompanyId", "Email", "FirstName", "SecondName", "RoleLevel") VALUES ('00000000-0000-0000-0000-000000000000', '00000000-0000-0000-0000-000000000000', 'local@example.com', 'Local', 'User', 1);
INSERT INTO "CompanyStats" ("Id", "CompanyId", "JobCountWeek", "JobCountMonth", "JobCountYear", "JobCountWhole", "SourceCount", "PrintTimeWeekS", "PrintTimeMonthS", "PrintTimeYearS", "PrintTimeWholeS", "PlasticConsumedGr", "CompositeConsumedM", "WorkloadAvg", "UsersCount", "PrintersCount") VALUES ('F1C2FD40-024A-4335-A62F-189437C13365', '00000000-0000-0000-0000-000000000000', 0, 0, 0, 0, 0, 0, 0, 0, 0, 0.0, 0.0, 0.0, 1, 0);
INSERT INTO "UserUnknownStats" ("Id", "CompanyId", "JobCountWeek", "JobCountMonth", "JobCountYear", "JobCountWhole", "PrintTimeWeekS", "PrintTimeMonthS", "PrintTimeYearS", "PrintTimeWholeS", "PlasticConsumedGr", "CompositeConsumedM") VALUES ('90714505-A3F7-46DD-ACCD-DFACF67069B4', '00000000-0000-0000-0000-000000000000', 0, 0, 0, 0, 0, 0, 0, 0, 0.0, 0.0);
INSERT INTO "TotalPrintTimeByWeekDayCompanyStats" ("Id", "CompanyId", "MondayTimeS", "TuesdayTimeS", "WednesdayTimeS", "ThursdayTimeS", "FridayTimeS", "SaturdayTimeS", "SundayTimeS") VALUES ('C7462450-790D-41C2-A45D-FF7BA5732890', '00000000-0000-0000-0000-000000000000', 0, 0, 0, 0, 0, 0, 0);
INSERT INTO "UserStats" ("Id", "UserId", "CompanyId", "JobCountWeek", "JobCountMonth", "JobCountYear", "JobCountWhole", "SourceCount", "PrintTimeWeekS", "PrintTimeMonthS", "PrintTimeYearS", "PrintTimeWholeS", "PlasticConsumedGr", "CompositeConsumedM") VALUES ('FA28F8A8-F7E5-4464-A473-E1176071066F', '00000000-0000-0000-0000-000000000000', '00000000-0000-0000-0000-000000000000', 0, 0, 0, 0, 0, 0, 0, 0, 0, 0.0, 0.0);
