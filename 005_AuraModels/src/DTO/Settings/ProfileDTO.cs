/*
 * Carries one print profile's settings as a flat record, filled by the constructor from an
 * AuraModels.Profile: each model member is read in a fixed order and assigned to the matching
 * property here. Most settings come as a pair: a base value, mostly init-only, and a nullable
 * companion ending in Overwrite that has a public setter. The constructor assigns no companion, so
 * every companion starts null. A few settings, such as the engineering-grid radii and the
 * grounding delays, are not read from the model at all and keep their initializer defaults. As a
 * record it compares by value across all these properties, overrides included.
 */
using Aura.Models.Entities;
using Aura2;
using Aura2.Aura.Models.Enums;
using Aura2.SettingsDB.Enums;
using System;
using System.Text.Json.Serialization;

namespace Aura.Models.DTO.Settings
{
    public partial record ProfileDTO
    {
        /// <summary>
        /// Copies one stored profile into this record. Each assignment runs in order inside a
        /// single try block. If any read from the model throws, copying stops at that line. The
        /// exception is written to the console and then passed on to the caller, so no partly
        /// copied record is returned. A null model fails on the first read of model.Id.
        /// </summary>
        public ProfileDTO(AuraModels.Profile model)
        {
            // The catch below writes every exception type to the console and rethrows it, so
            // callers never receive a partly copied profile.
            try
            {
                if (Description == null) Description = "";
                if (FilepathAndFilename == null) FilepathAndFilename = "";
                if (LayersAndFanSpeeds == null) LayersAndFanSpeeds = new LayersAndFanSpeedsModel[0];
                if (NameWithoutExtension == null) NameWithoutExtension = "";
                if (GCodePreambleFilePath == null) GCodePreambleFilePath = "";
                if (InternalPerimeterWallsGCodeCommandsFilePath == null) InternalPerimeterWallsGCodeCommandsFilePath = "";
                if (ExternalPerimeterWallsGCodeCommandsFilePath == null) ExternalPerimeterWallsGCodeCommandsFilePath = "";
                if (CoolProfileFilePath == null) CoolProfileFilePath = "";
                if (AdditionalCoolActionsFilePath == null) AdditionalCoolActionsFilePath = "";

                // Every assignment below targets a property declared further down. The init-only
                // ones accept a value here because constructor code may use init accessors. Once
                // the constructor returns, those properties change only through an object
                // initializer on the constructor call or a with expression that yields a new
                // record.
                Id = model.Id;
                // Only base values are copied. No Overwrite companion is read from the model, so
                // each one leaves the constructor as null whatever the model holds.
                AutomaticallyRetracted = model.AutomaticallyRetracted;
                // Boolean flags such as this one are copied as plain bool values. A copied false
                // looks the same as the property default, so the record alone cannot show whether
                // the model set the flag.
                BetweenLayersM600Cmd = model.BetweenLayersM600Cmd;
                CoolBelowZHeight = model.CoolBelowZHeight;
                BridgeGridOverlapInPixels = model.BridgeGridOverlapInPixels;
                Description = model.Description;
                // Edition has no Overwrite companion, so this copied value is the only edition the
                // record carries. It replaces the Edition.LEVEL_2 initializer.
                Edition = model.Edition;
                EnableRibs = model.EnableRibs;
                ExternalPerimeterWallsGCodeCommandsFilePath = model.ExternalPerimeterWallsGCodeCommandsFilePath;
                // FilamentUsedInMm and FilamentUseModelUse are copied one to one. No arithmetic,
                // rounding or unit conversion is applied anywhere in this constructor.
                FilamentUsedInMm = model.FilamentUsedInMm;
                FilamentUseModelUse = model.FilamentUseModelUse;
                FilepathAndFilename = model.FilepathAndFilename;
                FirstLayerAdditionalCleaningTemp = model.FirstLayerAdditionalCleaningTemp;
                FirstLayerExtrusionDelayMm = model.FirstLayerExtrusionDelayMm;
                // FlexibilityLevel is a double with an Overwrite companion and is stored as given,
                // with no range check.
                FlexibilityLevel = model.FlexibilityLevel;
                GCodePreambleFilePath = model.GCodePreambleFilePath;
                GenerateGroundingEnabled = model.GenerateGroundingEnabled;
                GroundingInProduction = model.GroundingInProduction;
                // The two sparse infill overlaps are separate doubles copied from separate model
                // members. Neither is derived from the other, so a change to one leaves the other
                // as it was.
                InfillSparseOverlap = model.InfillSparseOverlap;
                InfillSparsePerimOverlap = model.InfillSparsePerimOverlap;
                InternalPerimeterWallsGCodeCommandsFilePath = model.InternalPerimeterWallsGCodeCommandsFilePath;
                // LayerTransitionBaseTemperature and LayerTransitionHotThreshold, copied a few
                // lines apart, are independent doubles. No ordering between them is checked here,
                // so a threshold below the base temperature is kept as given.
                LayerTransitionBaseTemperature = model.LayerTransitionBaseTemperature;
                RibPerimeters = model.RibPerimeters;
                // LayerHeight is copied without a range check, so a zero or negative value passes
                // through unchanged to whatever reads this record.
                LayerHeight = model.LayerHeight;
                // LayersAndFanSpeeds has no Overwrite companion, like Id, Edition and
                // NameWithoutExtension. It holds exactly what the model supplies.
                LayersAndFanSpeeds = model.LayersAndFanSpeeds;
                LayerTransitionHotThreshold = model.LayerTransitionHotThreshold;
                MinLayerTime = model.MinLayerTime;
                MinPrint = model.MinPrint;
                NameWithoutExtension = model.NameWithoutExtension;
                // The Num counts are ints copied without clamping. For example, a model
                // NumPerimeters of 3 gives NumPerimeters 3 and NumPerimetersOverwrite null until a
                // caller sets it.
                NumFloorLayers = model.NumFloorLayers;
                NumInfillPerimeters = model.NumInfillPerimeters;
                NumPerimeters = model.NumPerimeters;
                NumRoofLayers = model.NumRoofLayers;
                NumSupportPerimeters = model.NumSupportPerimeters;
                NumWallPerimeters = model.NumWallPerimeters;
                // OffsetInfillAmountInMm and, further down, SpeedInfillAmountInMm are separate
                // doubles. Each comes from its own model member, and neither is computed from the
                // other.
                OffsetInfillAmountInMm = model.OffsetInfillAmountInMm;
                PerimeterMaterialPercentageMultiplier = model.PerimeterMaterialPercentageMultiplier;
                PrintAtAngle = model.PrintAtAngle;
                PrintBrim = model.PrintBrim;
                // PrintVolumeCenter is copied here, but its declaration does not appear among the
                // properties listed below. Its type and whether it has an Overwrite companion
                // cannot be told from these lines.
                PrintVolumeCenter = model.PrintVolumeCenter;
                PrintWalls = model.PrintWalls;
                PurgeInBrim = model.PurgeInBrim;
                PurgeInfill = model.PurgeInfill;
                // RibGridUnitHz and RibGridUnitVt are ints, so they hold whole numbers only, for
                // example 4 but not 4.5.
                RibGridUnitHz = model.RibGridUnitHz;
                RibGridUnitVt = model.RibGridUnitVt;
                ShowGCodeFlyover = model.ShowGCodeFlyover;
                SimulateGroundingActivity = model.SimulateGroundingActivity;
                // The four retraction values here are independent doubles. For example,
                // RetractionPreInMm 1.5 and RetractionPostInMm 0.8 are stored as given, with no
                // check that either is positive or that they relate.
                RetractionMinimumDistanceInMm = model.RetractionMinimumDistanceInMm;
                RetractionPostInMm = model.RetractionPostInMm;
                RetractionPreInMm = model.RetractionPreInMm;
                RetractionSpeedInMmPerS = model.RetractionSpeedInMmPerS;
                // SkirtDistanceFromPartInMm is a double while SkirtLayers is an int count. Both
                // are copied as they are.
                SkirtDistanceFromPartInMm = model.SkirtDistanceFromPartInMm;
                SkirtLayers = model.SkirtLayers;
                // The four SolidInfill temperature settings copied here have public setters rather
                // than init, unlike the speeds beside them. They can therefore change on this
                // instance after construction, which also changes how it compares with other
                // copies.
                SolidInfillBrimFirstLayerBedTemperature = model.SolidInfillBrimFirstLayerBedTemperature;
                SolidInfillBrimFirstLayerExtruderTemperature = model.SolidInfillBrimFirstLayerExtruderTemperature;
                SolidInfillExteriorPerimeterExtruderTemperature = model.SolidInfillExteriorPerimeterExtruderTemperature;
                SolidInfillExteriorPerimeterSpeedInMmPerS = model.SolidInfillExteriorPerimeterSpeedInMmPerS;
                SolidInfillInteriorPerimeterExtruderTemperature = model.SolidInfillInteriorPerimeterExtruderTemperature;
                SolidInfillInteriorPerimeterSpeedInMmPerS = model.SolidInfillInteriorPerimeterSpeedInMmPerS;
                SolidInfillLineDistanceInMm = model.SolidInfillLineDistanceInMm;
                SolidInfillSpeedInMmPerS = model.SolidInfillSpeedInMmPerS;
                // SolidInfillType is an enum copied directly. This line replaces the
                // SolidInfillType.None initializer with the model's value.
                SolidInfillType = model.SolidInfillType;
                SpeedInfillAmountInMm = model.SpeedInfillAmountInMm;
                SupportMaterial = model.SupportMaterial;
                SupportMaterialInterfaceLayers = model.SupportMaterialInterfaceLayers;
                SupportMaterialInterfaceOverlap = model.SupportMaterialInterfaceOverlap;
                SupportMaterialOverhangAngle = model.SupportMaterialOverhangAngle;
                // SupportMaterialPattern and SupportInfillType share the SupportInfillType enum
                // but are copied from two separate model members. They can disagree, and each
                // keeps its own Overwrite companion.
                SupportMaterialPattern = model.SupportMaterialPattern;
                WipeInBrim = model.WipeInBrim;
                WipeInfill = model.WipeInfill;
                WipingFixtureWidth = model.WipingFixtureWidth;
                // SimulationOfMicroModels and DoNotGenerateArcsAndSplines are bool flags copied
                // independently. Neither affects how any other value in this constructor is
                // copied.
                SimulationOfMicroModels = model.SimulationOfMicroModels;
                DoNotGenerateArcsAndSplines = model.DoNotGenerateArcsAndSplines;
                // GCodePreambleType is a plain string, not an enum, so any text the model holds is
                // stored without validation.
                GCodePreambleType = model.GCodePreambleType;
                // SoftenWallsCostInfluence and UseRelativeEDistances have public setters, unlike
                // most copied values around them. A caller can change them on this instance after
                // construction.
                SoftenWallsCostInfluence = model.SoftenWallsCostInfluence;
                UseRelativeEDistances = model.UseRelativeEDistances;
                MinFillInMetersWhenMicroInfilling = model.MinFillInMetersWhenMicroInfilling;
                // ProfileIntentType is also a string rather than an enum. No value is rejected or
                // normalised at this point.
                ProfileIntentType = model.ProfileIntentType;
                SupportInfillType = model.SupportInfillType;
                // The cold-pull settings are copied as separate fields. DoesNotUseColdPull does
                // not stop the temperature, distance, layer count and speeds from being copied, so
                // all of them are filled whatever the flag holds.
                ColdPullTemperature = model.ColdPullTemperature;
                CoolProfileFilePath = model.CoolProfileFilePath;
                DistanceFromPartToColdPullZone = model.DistanceFromPartToColdPullZone;
                DoesNotUseColdPull = model.DoesNotUseColdPull;
                EnableCoolingBelowZHeight = model.EnableCoolingBelowZHeight;
                NumLayersAtColdPullSpeed = model.NumLayersAtColdPullSpeed;
                SpeedFromPrintToColdPullInMmS = model.SpeedFromPrintToColdPullInMmS;
                MicroStructuredInfillToPartTransitionLayers = model.MicroStructuredInfillToPartTransitionLayers;
                SpeedColdPullMoveInMmPerS = model.SpeedColdPullMoveInMmPerS;
                // FanSpeedOverride is an int copied as is. No range is enforced, so negative or
                // very large values pass through.
                FanSpeedOverride = model.FanSpeedOverride;
                AdditionalCoolActionsFilePath = model.AdditionalCoolActionsFilePath;
                // SpeedTowerStartLayer is an int layer index while the two step values are
                // doubles. Each is copied independently, with no check on sign or size.
                SpeedTowerStartLayer = model.SpeedTowerStartLayer;
                SpeedTowerStepDown = model.SpeedTowerStepDown;
                SpeedTowerStepUp = model.SpeedTowerStepUp;
                // BridgeExtrusionDelayMm lands in an int property, unlike
                // FirstLayerExtrusionDelayMm which is a double. The two delays therefore differ in
                // precision.
                BridgeExtrusionDelayMm = model.BridgeExtrusionDelayMm;
                CurveStarts90OrLessInDegrees = model.CurveStarts90OrLessInDegrees;
                AntiWarpingToPartDistanceInMm = model.AntiWarpingToPartDistanceInMm;
                // The anti-warping settings arrive in two parts: the AntiWarpingRibs flag and
                // distance here, then the coverage, rib distance and layer count just below. The
                // flag does not stop the numeric values from being copied.
                AntiWarpingRibs = model.AntiWarpingRibs;
                CoolBelowZHeightCoverage = model.CoolBelowZHeightCoverage;
                PartToAntiWarpingRibsDistanceInMm = model.PartToAntiWarpingRibsDistanceInMm;
                AntiWarpingRibsLayers = model.AntiWarpingRibsLayers;
                RibSpacingInMm = model.RibSpacingInMm;
                RibHeightInMm = model.RibHeightInMm;
                // The gradient percentages are kept per axis as two doubles. No range check is
                // applied, so a value outside 0 to 100 is stored as given.
                GradientMaterialTransitionPercentageX = model.GradientMaterialTransitionPercentageX;
                GradientMaterialTransitionPercentageY = model.GradientMaterialTransitionPercentageY;
                PrintConc = model.PrintConc;
                RibAngle = model.RibAngle;
                RibWidthInMm = model.RibWidthInMm;
                MicroStructuredInfillPatternDimensionsInMm = model.MicroStructuredInfillPatternDimensionsInMm;
                // Like Edition and FiberInfillOrder, MicroInfillType defaults to a concrete enum
                // member rather than a None value. This line replaces that default with the
                // model's value.
                MicroInfillType = model.MicroInfillType;
                FluxConductance = model.FluxConductance;
                PctActiveConductanceWires = model.PctActiveConductanceWires;
                // Both conductivity thresholds are copied without checking that the minimum is
                // below the maximum. A model with Minimum 50 and Maximum 20 yields a record with
                // those same two values.
                MaximumGroundConductivityThresholdInKS = model.MaximumGroundConductivityThresholdInKS;
                MinimumGroundConductivityThresholdInKS = model.MinimumGroundConductivityThresholdInKS;
                // The five TreeInterfaceSupport settings are copied side by side. Their infill
                // type is an enum that defaults to NONE when not assigned.
                TreeInterfaceSupportLayers = model.TreeInterfaceSupportLayers;
                TreeInterfaceSupportInfillType = model.TreeInterfaceSupportInfillType;
                TreeInterfaceSupportLayerOverlap = model.TreeInterfaceSupportLayerOverlap;
                TreeInterfaceSupportMaterial = model.TreeInterfaceSupportMaterial;
                TreeInterfaceSupportPerimeters = model.TreeInterfaceSupportPerimeters;
                NumberOfExperimentalPrints = model.NumberOfExperimentalPrints;
                RetractionCoastInMm = model.RetractionCoastInMm;
                RibPerimetersInMm = model.RibPerimetersInMm;
                CanStartFiberUnderFirstLayer = model.CanStartFiberUnderFirstLayer;
                EnableInfillInSectionWithRibs = model.EnableInfillInSectionWithRibs;
                RibThicknessInMm = model.RibThicknessInMm;
                // TreeSettings is a single string, so any structured tree options travel as text
                // and are not parsed or checked here.
                TreeSettings = model.TreeSettings;
                PeanalExtrusionDelayInMm = model.PeanalExtrusionDelayInMm;
                BridgeJetFanSpeed = model.BridgeJetFanSpeed;
                // This property and the model member both use the spelling MicroStructrue, so a
                // rename on either side has to be matched in this assignment.
                MicroStructrueWBAndGDistInMm = model.MicroStructrueWBAndGDistInMm;
                WattsPerCentimeter = model.WattsPerCentimeter;
                // ApproxLinesPerWireTube is a bool, not a count, so it only switches on or off.
                ApproxLinesPerWireTube = model.ApproxLinesPerWireTube;
                // FiberInfillOrder is a FiberPrintOrder enum that defaults to WallsFirst. The
                // model's value replaces that default here.
                FiberInfillOrder = model.FiberInfillOrder;
                // The fiber retraction, start, end, layer-start and pause distances that follow
                // are separate doubles. Each is copied from its own model member, with no relation
                // between them checked.
                FiberRetractionPreInMm = model.FiberRetractionPreInMm;
                FiberRetractionPostInMm = model.FiberRetractionPostInMm;
                FiberStartExtraExtrusionInMm = model.FiberStartExtraExtrusionInMm;
                FiberStartDelayInMm = model.FiberStartDelayInMm;
                FiberEndOvershootInMm = model.FiberEndOvershootInMm;
                FiberEndDelayInMm = model.FiberEndDelayInMm;
                FiberLayerStartUpInMm = model.FiberLayerStartUpInMm;
                FiberLayerStartDownInMm = model.FiberLayerStartDownInMm;
                FiberPauseLengthInMm = model.FiberPauseLengthInMm;
                FiberNonPrintZoneInMm = model.FiberNonPrintZoneInMm;
                // The FiberMicroStructure values below are assigned here, but their declarations
                // do not appear among the properties listed in this record body. Their types
                // cannot be read from these lines.
                FiberMicroStructureDistanceToGroundInMm = model.FiberMicroStructureDistanceToGroundInMm;
                FiberMicroStructureSideInMm = model.FiberMicroStructureSideInMm;
                FiberMicroStructureLayers = model.FiberMicroStructureLayers;
                FiberMicroStructurePerimeters = model.FiberMicroStructurePerimeters;
                FiberMicroStructureSkin = model.FiberMicroStructureSkin;
                FiberMicroStructureInfill = model.FiberMicroStructureInfill;
                FiberMicroStructureSpeedMmPerS = model.FiberMicroStructureSpeedMmPerS;
                FiberMicroStructureSpeedModifier = model.FiberMicroStructureSpeedModifier;
                FiberMicroStructureAngle = model.FiberMicroStructureAngle;
                InfillFiberMinimumSeparationLengthInMm = model.InfillFiberMinimumSeparationLengthInMm;
                AnisogridRibPlacement = model.AnisogridRibPlacement;
                FiberSeparationInMm = model.FiberSeparationInMm;
                FiberWallThicknessInMm = model.FiberWallThicknessInMm;
                FiberNeckOffsetShortInMm = model.FiberNeckOffsetShortInMm;
                FiberPerimeterOffsetGapsInMm = model.FiberPerimeterOffsetGapsInMm;
                // The support fiber settings are copied as a block. SupportConc, like PrintConc
                // above, is assigned directly with no computation.
                SupportConc = model.SupportConc;
                SupportFiberSeparationInMm = model.SupportFiberSeparationInMm;
                SupportNoFiberGapInMm = model.SupportNoFiberGapInMm;
                SupportFiberExtension = model.SupportFiberExtension;
                SupportAdditionalFiberInMm = model.SupportAdditionalFiberInMm;
                ShellRainScreen = model.ShellRainScreen;
                FiberMicroStructurePattern = model.FiberMicroStructurePattern;
                SupportLinesPerFiberLayer = model.SupportLinesPerFiberLayer;
                FiberWaveHeightInMm = model.FiberWaveHeightInMm;
                FiberDegreesMax = model.FiberDegreesMax;
                MinimumLineLengthAtInfill = model.MinimumLineLengthAtInfill;
                MaximumLinesInLinGyr = model.MaximumLinesInLinGyr;
                MinimumSqWellDistance = model.MinimumSqWellDistance;
                TriHardInfillMinimumSeparationLengthInMm = model.TriHardInfillMinimumSeparationLengthInMm;
                ShellMinLayerHeightInMm = model.ShellMinLayerHeightInMm;
                FiberLowAngleInDegrees = model.FiberLowAngleInDegrees;
                FiberTriCoordPreInMm = model.FiberTriCoordPreInMm;
                FiberTriCoordPostInMm = model.FiberTriCoordPostInMm;
                FiberTrixialSpeedMmPerS = model.FiberTrixialSpeedMmPerS;
                IronTemperature = model.IronTemperature;
                TriHardingAngle = model.TriHardingAngle;
                TriXialControlDepositionProfileLineWidthInMmTimesTriQRatio = model.TriXialControlDepositionProfileLineWidthInMmTimesTriQRatio;
                // FiberMicroStructureRatio is what the constructor fills. The separately declared
                // MicroStructureRatio below is a different property and is not read from the
                // model.
                FiberMicroStructureRatio = model.FiberMicroStructureRatio;
                MinimumExtrusionAmountInMm = model.MinimumExtrusionAmountInMm;
                FiberFlexPostInMm = model.FiberFlexPostInMm;
                // CenterGasketInMm is one of the few settable base values, so it can change on
                // this instance after this copy.
                CenterGasketInMm = model.CenterGasketInMm;
                // NumberOfSupportPerimeters is filled from its own model member, separately from
                // the NumSupportPerimeters copied earlier, so the two counts can differ.
                NumberOfSupportPerimeters = model.NumberOfSupportPerimeters;
                SupportExtraSpacingInMm = model.SupportExtraSpacingInMm;
                BedSize = model.BedSize;
                FiberSmartCoordinationResolution = model.FiberSmartCoordinationResolution;
                SpeedDisplayEnabled = model.SpeedDisplayEnabled;
                // Unlike the neighbouring lines, these three are method calls on the model. Any
                // work they do, or any exception they raise, happens inside this try. Profile600
                // to Profile602 are nullable Guids with no Overwrite companion.
                Profile600 = model.profile600();
                Profile601 = model.profile601();
                Profile602 = model.profile602();
                MicroStructrueWBPatternDimensionsInMm = model.MicroStructrueWBPatternDimensionsInMm;
                XYEngineering = model.XYEngineering;
                AnisogridRibPatternDimensionsInMm = model.AnisogridRibPatternDimensionsInMm;
                PartToMicroDistInMm = model.PartToMicroDistInMm;
                // MirrorImage and the three RotateAround flags have public setters, so a caller
                // can flip them on this instance. The init-only settings around them change only
                // through a with copy.
                MirrorImage = model.MirrorImage;
                RotateAroundA = model.RotateAroundA;
                RotateAroundB = model.RotateAroundB;
                RotateAroundC = model.RotateAroundC;
                FlexRPM = model.FlexRPM;
                AnisogridSeparationInMm = model.AnisogridSeparationInMm;
                AnisogridAngleInDegrees = model.AnisogridAngleInDegrees;
                StartDelayInMillis = model.StartDelayInMillis;
                SequentialChittenPopOnlyFreeformWalls = model.SequentialChittenPopOnlyFreeformWalls;
                FiberPrintDirection = model.FiberPrintDirection;
                FiberClearForwardInMm = model.FiberClearForwardInMm;
                FiberClearUpInMm = model.FiberClearUpInMm;
                // The ground command settings below come in three sets: a base set, one for fiber
                // landing and one for termination. Each set has a delay and forward and up/down
                // velocities plus fletch settings, and every value comes from its matching model
                // member.
                GroundCommandDelayInMilliseconds = model.GroundCommandDelayInMilliseconds;
                ForwardVelocity = model.ForwardVelocity;
                UpDownVelocity = model.UpDownVelocity;
                SmallFletchPreInMm = model.SmallFletchPreInMm;
                SmallFletchPostInMm = model.SmallFletchPostInMm;
                FiberPreFletchSpeedMmPerS = model.FiberPreFletchSpeedMmPerS;
                FiberPostFletchSpeedMmPerS = model.FiberPostFletchSpeedMmPerS;
                GroundCommandDelayBasedOnHeightInMm = model.GroundCommandDelayBasedOnHeightInMm;
                ForwardVelocityWhileFiberLandingInMmPerS = model.ForwardVelocityWhileFiberLandingInMmPerS;
                UpDownVelocityWhileFiberLandingInMmPerS = model.UpDownVelocityWhileFiberLandingInMmPerS;
                FiberPreFletchSpeedWhileLandingInMmPerS = model.FiberPreFletchSpeedWhileLandingInMmPerS;
                FiberPostFletchSpeedWhileLandingInMmPerS = model.FiberPostFletchSpeedWhileLandingInMmPerS;
                GroundCommandDelayForTerminationInMilliseconds = model.GroundCommandDelayForTerminationInMilliseconds;
                ForwardVelocityWhileTerminatingInMmPerS = model.ForwardVelocityWhileTerminatingInMmPerS;
                // UpDownVelocityWhileTerminatiomnInMmPerS has the same spelling on both sides. The
                // V2 terminating velocities declared among the properties are not read from the
                // model.
                UpDownVelocityWhileTerminatiomnInMmPerS = model.UpDownVelocityWhileTerminatiomnInMmPerS;
                FiberPreFletchSpeedWhileTerminatingInMmPerS = model.FiberPreFletchSpeedWhileTerminatingInMmPerS;
                FiberPostFletchSpeedWhileTerminatingInMmPerS = model.FiberPostFletchSpeedWhileTerminatingInMmPerS;
                SmallFletchPreTerminationInMm = model.SmallFletchPreTerminationInMm;
                SmallFletchPostTerminationInMm = model.SmallFletchPostTerminationInMm;
                NumberOfFiberTubeChangePauses = model.NumberOfFiberTubeChangePauses;
                // The four FiberNonPrintControlNum values are separate ints, each with its own
                // Overwrite, rather than an array. They stay independent and are compared one by
                // one under record equality.
                FiberNonPrintControlNum0 = model.FiberNonPrintControlNum0;
                FiberNonPrintControlNum1 = model.FiberNonPrintControlNum1;
                FiberNonPrintControlNum2 = model.FiberNonPrintControlNum2;
                FiberNonPrintControlNum3 = model.FiberNonPrintControlNum3;
                // HeatTapeOn does not control whether the other heat tape settings are copied.
                // Temperatures, speed, height, spans, positions, offsets and the two flags are all
                // filled regardless.
                HeatTapeOn = model.HeatTapeOn;
                HeatTapeTemperature = model.HeatTapeTemperature;
                HeatTapeExtruderTemperature = model.HeatTapeExtruderTemperature;
                HeatTapeSpeedMmPerS = model.HeatTapeSpeedMmPerS;
                HeatTapeHeightInMm = model.HeatTapeHeightInMm;
                HeatTapeXSpanInMm = model.HeatTapeXSpanInMm;
                HeatTapeYSpanInMm = model.HeatTapeYSpanInMm;
                // The heat tape position, span and offset values are separate doubles with no
                // relation enforced here. For example, an offset larger than the span is kept as
                // given.
                HeatTapeXInMm = model.HeatTapeXInMm;
                HeatTapeYInMm = model.HeatTapeYInMm;
                HeatTapeAroundPartShellSpaceInMm = model.HeatTapeAroundPartShellSpaceInMm;
                HeatTapeWidthInMm = model.HeatTapeWidthInMm;
                HeatTapeInfillSpaceInMm = model.HeatTapeInfillSpaceInMm;
                HeatTapeOffsetXInMm = model.HeatTapeOffsetXInMm;
                HeatTapeOffsetYInMm = model.HeatTapeOffsetYInMm;
                HeatTapeDelayPrinting = model.HeatTapeDelayPrinting;
                HeatTapeStartPrintRight = model.HeatTapeStartPrintRight;
                UseClassicGCodes = model.UseClassicGCodes;
                // FiberPeriodicPauseLengthInMm is copied separately from FiberPauseLengthInMm
                // above. The two pause lengths can hold different values.
                FiberPeriodicPauseLengthInMm = model.FiberPeriodicPauseLengthInMm;
                SolidInfillNormalTypeMinimumLengthInMm = model.SolidInfillNormalTypeMinimumLengthInMm;
                // The record property drops the InMmPerS suffix that the model member carries, so
                // a search by the model's name will not find it here.
                SolidInfillFreeformInterfaceSpeed = model.SolidInfillFreeformInterfaceSpeedInMmPerS;
                // This is the last assignment. Everything not assigned above, including every
                // Overwrite companion, keeps its initializer value when the constructor returns.
                SolidInfillFreeformInterfaceExtruderTemperature = model.SolidInfillFreeformInterfaceExtruderTemperature;
            }
            catch (Exception ex) { Console.WriteLine(ex.ToString()); throw; }
        }
        /// <summary>
        /// For any instance built by the constructor above, this initializer is replaced with
        /// model.Id. Id has no Overwrite companion and is init-only.
        /// </summary>
        public Guid Id { get; init; } = new();
        /// <summary>
        /// After construction, these three hold whatever the model's profile600, profile601 and
        /// profile602 calls returned, including null.
        /// </summary>
        public Guid? Profile600 { get; init; } = null;
        public Guid? Profile601 { get; init; } = null;
        public Guid? Profile602 { get; init; } = null;
        /// <summary>
        /// Each base setting is followed by a nullable companion of the same type with Overwrite
        /// appended. Example: after dto2 = dto with { AutomaticallyRetractedOverwrite = true },
        /// dto2.AutomaticallyRetracted still holds the copied value while its companion holds true,
        /// and dto == dto2 is false.
        /// </summary>
        public bool AutomaticallyRetracted { get; init; } = false;
        public bool? AutomaticallyRetractedOverwrite { get; set; } = null;
        public bool BetweenLayersM600Cmd { get; init; } = false;
        public bool? BetweenLayersM600CmdOverwrite { get; set; } = null;
        public double CoolBelowZHeight { get; init; } = 0.0;
        public double? CoolBelowZHeightOverwrite { get; set; } = null;
        public double BridgeGridOverlapInPixels { get; init; } = 0.0;
        public double? BridgeGridOverlapInPixelsOverwrite { get; set; } = null;
        public double AntiWarpingToPartDistanceInMm { get; init; } = 0.0;
        public double? AntiWarpingToPartDistanceInMmOverwrite { get; set; } = null;
        public double CurveStarts90OrLessInDegrees { get; init; } = 0.0;
        public double? CurveStarts90OrLessInDegreesOverwrite { get; set; } = null;
        /// <summary>
        /// BridgeExtrusionDelayMm is an int while FirstLayerExtrusionDelayMm further down is a
        /// double. The bridge delay holds whole millimetres only, for example 2 rather than 2.5.
        /// </summary>
        public int BridgeExtrusionDelayMm { get; init; } = 0;
        public int? BridgeExtrusionDelayMmOverwrite { get; set; } = null;
        /// <summary>
        /// Description starts as an empty string. The constructor then replaces it with the model's
        /// description.
        /// </summary>
        public string Description { get; init; } = "";
        public string? DescriptionOverwrite { get; set; } = null;
        public Edition Edition { get; init; } = Edition.LEVEL_2;
        public bool EnableRibs { get; init; } = false;
        public bool? EnableRibsOverwrite { get; set; } = null;
        public bool SpeedDisplayEnabled { get; init; } = false;
        public bool? SpeedDisplayEnabledOverwrite { get; set; } = null;
        /// <summary>
        /// This is the only file path property that defaults to "NONE" instead of an empty string.
        /// The constructor replaces it with the model's value.
        /// </summary>
        public string ExternalPerimeterWallsGCodeCommandsFilePath { get; init; } = "NONE";
        public string? ExternalPerimeterWallsGCodeCommandsFilePathOverwrite { get; set; } = null;
        /// <summary>
        /// The engineering-grid block, from UseEngGridPartToPartHorizontal to
        /// EngGridEdgeFinalDynamicRadiusMultiplierY, is not assigned by the constructor. Every
        /// value starts at false or 0.0, and all of them, base values included, have public
        /// setters.
        /// </summary>
        public bool UseEngGridPartToPartHorizontal { get; set; } = false;
        public bool? UseEngGridPartToPartHorizontalOverwrite { get; set; } = null;
        public bool UseEngGridMicroToPartHorizontal { get; set; } = false;
        public bool? UseEngGridMicroToPartHorizontalOverwrite { get; set; } = null;
        /// <summary>
        /// The X and Y radius settings mirror each other. Each axis has End, DegreeToEnd and
        /// EndFinal values and Edge, DegreeToEdge and EdgeFinal values, six per axis and twelve in
        /// all.
        /// </summary>
        public double EngGridEndDynamicRadiusMultiplierX { get; set; } = 0.0;
        public double? EngGridEndDynamicRadiusMultiplierXOverwrite { get; set; } = null;
        public double EngGridDegreeToEndDynamicRadiusX { get; set; } = 0.0;
        public double? EngGridDegreeToEndDynamicRadiusXOverwrite { get; set; } = null;
        public double EngGridEndFinalDynamicRadiusMultiplierX { get; set; } = 0.0;
        public double? EngGridEndFinalDynamicRadiusMultiplierXOverwrite { get; set; } = null;
        public double EngGridEdgeDynamicRadiusMultiplierX { get; set; } = 0.0;
        public double? EngGridEdgeDynamicRadiusMultiplierXOverwrite { get; set; } = null;
        public double EngGridDegreeToEdgeDynamicRadiusX { get; set; } = 0.0;
        public double? EngGridDegreeToEdgeDynamicRadiusXOverwrite { get; set; } = null;
        public double EngGridEdgeFinalDynamicRadiusMultiplierX { get; set; } = 0.0;
        public double? EngGridEdgeFinalDynamicRadiusMultiplierXOverwrite { get; set; } = null;
        /// <summary>
        /// Setting an X value does not touch its Y counterpart. A change to one axis has to be
        /// repeated on the other when both should match.
        /// </summary>
        public double EngGridEndDynamicRadiusMultiplierY { get; set; } = 0.0;
        public double? EngGridEndDynamicRadiusMultiplierYOverwrite { get; set; } = null;
        public double EngGridDegreeToEndDynamicRadiusY { get; set; } = 0.0;
        public double? EngGridDegreeToEndDynamicRadiusYOverwrite { get; set; } = null;
        public double EngGridEndFinalDynamicRadiusMultiplierY { get; set; } = 0.0;
        public double? EngGridEndFinalDynamicRadiusMultiplierYOverwrite { get; set; } = null;
        public double EngGridEdgeDynamicRadiusMultiplierY { get; set; } = 0.0;
        public double? EngGridEdgeDynamicRadiusMultiplierYOverwrite { get; set; } = null;
        public double EngGridDegreeToEdgeDynamicRadiusY { get; set; } = 0.0;
        public double? EngGridDegreeToEdgeDynamicRadiusYOverwrite { get; set; } = null;
        public double EngGridEdgeFinalDynamicRadiusMultiplierY { get; set; } = 0.0;
        public double? EngGridEdgeFinalDynamicRadiusMultiplierYOverwrite { get; set; } = null;
        public double FilamentUsedInMm { get; init; } = 0.0;
        public double? FilamentUsedInMmOverwrite { get; set; } = null;
        public double FilamentUseModelUse { get; init; } = 0.0;
        public double? FilamentUseModelUseOverwrite { get; set; } = null;
        public string FilepathAndFilename { get; init; } = "";
        public string? FilepathAndFilenameOverwrite { get; set; } = null;
        public double FirstLayerAdditionalCleaningTemp { get; init; } = 0.0;
        public double? FirstLayerAdditionalCleaningTempOverwrite { get; set; } = null;
        public double FirstLayerExtrusionDelayMm { get; init; } = 0.0;
        public double? FirstLayerExtrusionDelayMmOverwrite { get; set; } = null;
        /// <summary>
        /// GroundingInProduction is a double while GenerateGroundingEnabled just below is a bool.
        /// One holds a number and the other only switches.
        /// </summary>
        public double GroundingInProduction { get; init; } = 0.0;
        public double? GroundingInProductionOverwrite { get; set; } = null;
        public bool GenerateGroundingEnabled { get; init; } = false;
        public bool? GenerateGroundingEnabledOverwrite { get; set; } = null;
        /// <summary>
        /// The two grounding delays are settable ints that the constructor leaves at 0, so a
        /// freshly copied record reports zero for both until a caller assigns them.
        /// </summary>
        public int GroundingDelayGenerationInSeconds { get; set; } = 0;
        public int? GroundingDelayGenerationInSecondsOverwrite { get; set; } = null;
        public int GroundingDelayProductionInSeconds { get; set; } = 0;
        public int? GroundingDelayProductionInSecondsOverwrite { get; set; } = null;
        public double FlexibilityLevel { get; init; } = 0.0;
        public double? FlexibilityLevelOverwrite { get; set; } = null;
        public string GCodePreambleFilePath { get; init; } = "";
        public string? GCodePreambleFilePathOverwrite { get; set; } = null;
        /// <summary>
        /// The int literal 0 converts implicitly to 0.0, so this default matches the 0.0 written on
        /// other double properties.
        /// </summary>
        public double InfillSparseOverlap { get; init; } = 0;
        public double? InfillSparseOverlapOverwrite { get; set; } = null;
        public double InfillSparsePerimOverlap { get; init; } = 0;
        public double? InfillSparsePerimOverlapOverwrite { get; set; } = null;
        public string InternalPerimeterWallsGCodeCommandsFilePath { get; init; } = "";
        public string? InternalPerimeterWallsGCodeCommandsFilePathOverwrite { get; set; } = null;
        public double LayerTransitionBaseTemperature { get; init; } = 0.0;
        public double? LayerTransitionBaseTemperatureOverwrite { get; set; } = null;
        public double LayerTransitionHotThreshold { get; init; } = 0.0;
        public double? LayerTransitionHotThresholdOverwrite { get; set; } = null;
        /// <summary>
        /// RibPerimeters is an int count, separate from the double RibPerimetersInMm further down.
        /// The constructor copies each from a distinct model member.
        /// </summary>
        public int RibPerimeters { get; init; } = 0;
        public int? RibPerimetersOverwrite { get; set; } = null;
        public double LayerHeight { get; init; } = 0.0;
        public double? LayerHeightOverwrite { get; set; } = null;
        /// <summary>
        /// The initializer creates an empty array. Record equality compares this property by
        /// reference, so two records holding arrays with equal contents are unequal unless they
        /// share the same array.
        /// </summary>
        public LayersAndFanSpeedsModel[] LayersAndFanSpeeds { get; init; } = new LayersAndFanSpeedsModel[0];
        public double MinLayerTime { get; init; } = 0.0;
        public double? MinLayerTimeOverwrite { get; set; } = null;
        public double MinPrint { get; init; } = 0.0;
        public double? MinPrintOverwrite { get; set; } = null;
        /// <summary>
        /// NameWithoutExtension has no Overwrite companion. Once copied from the model it is fixed
        /// for this instance and can change only through a with copy.
        /// </summary>
        public string NameWithoutExtension { get; init; } = "";
        /// <summary>
        /// NumFloorLayers and NumRoofLayers are independent ints. Neither is derived from
        /// LayerHeight or from the other.
        /// </summary>
        public int NumFloorLayers { get; init; } = 0;
        public int? NumFloorLayersOverwrite { get; set; } = null;
        public int NumInfillPerimeters { get; init; } = 0;
        public int? NumInfillPerimetersOverwrite { get; set; } = null;
        public int NumPerimeters { get; init; } = 0;
        public int? NumPerimetersOverwrite { get; set; } = null;
        public int NumRoofLayers { get; init; } = 0;
        public int? NumRoofLayersOverwrite { get; set; } = null;
        public int NumSupportPerimeters { get; init; } = 0;
        public int? NumSupportPerimetersOverwrite { get; set; } = null;
        public int NumWallPerimeters { get; init; } = 0;
        public int? NumWallPerimetersOverwrite { get; set; } = null;
        public double OffsetInfillAmountInMm { get; init; } = 0.0;
        public double? OffsetInfillAmountInMmOverwrite { get; set; } = null;
        public double PerimeterMaterialPercentageMultiplier { get; init; } = 0.0;
        public double? PerimeterMaterialPercentageMultiplierOverwrite { get; set; } = null;
        public bool PrintAtAngle { get; init; } = false;
        public bool? PrintAtAngleOverwrite { get; set; } = null;
        public bool PrintBrim { get; init; } = false;
        public bool? PrintBrimOverwrite { get; set; } = null;
        /// <summary>
        /// CenterGasketInMm sits among init-only print flags but has a public setter, so in this
        /// run it is the one that can change on an existing instance.
        /// </summary>
        public double CenterGasketInMm { get; set; } = 0.0;
        public double? CenterGasketInMmOverwrite { get; set; } = null;
        public bool PrintWalls { get; init; } = false;
        public bool? PrintWallsOverwrite { get; set; } = null;
        public bool PurgeInBrim { get; init; } = false;
        public bool? PurgeInBrimOverwrite { get; set; } = null;
        public bool PurgeInfill { get; init; } = false;
        public bool? PurgeInfillOverwrite { get; set; } = null;
        public int RibGridUnitHz { get; init; } = 0;
        public int? RibGridUnitHzOverwrite { get; set; } = null;
        public int RibGridUnitVt { get; init; } = 0;
        public int? RibGridUnitVtOverwrite { get; set; } = null;
        public bool ShowGCodeFlyover { get; init; } = false;
        public bool? ShowGCodeFlyoverOverwrite { get; set; } = null;
        public bool SimulateGroundingActivity { get; init; } = false;
        public bool? SimulateGroundingActivityOverwrite { get; set; } = null;
        public double RetractionMinimumDistanceInMm { get; init; } = 0.0;
        public double? RetractionMinimumDistanceInMmOverwrite { get; set; } = null;
        public double RetractionPostInMm { get; init; } = 0.0;
        public double? RetractionPostInMmOverwrite { get; set; } = null;
        public double RetractionPreInMm { get; init; } = 0.0;
        public double? RetractionPreInMmOverwrite { get; set; } = null;
        public double RetractionSpeedInMmPerS { get; init; } = 0.0;
        public double? RetractionSpeedInMmPerSOverwrite { get; set; } = null;
        public double SkirtDistanceFromPartInMm { get; init; } = 0.0;
        public double? SkirtDistanceFromPartInMmOverwrite { get; set; } = null;
        public int SkirtLayers { get; init; } = 0;
        public int? SkirtLayersOverwrite { get; set; } = null;
        /// <summary>
        /// The brim bed and extruder temperatures are ints, so a value like 60 is held exactly but
        /// fractional degrees cannot be represented.
        /// </summary>
        public int SolidInfillBrimFirstLayerBedTemperature { get; set; } = 0;
        public int? SolidInfillBrimFirstLayerBedTemperatureOverwrite { get; set; } = null;
        public int SolidInfillBrimFirstLayerExtruderTemperature { get; set; } = 0;
        public int? SolidInfillBrimFirstLayerExtruderTemperatureOverwrite { get; set; } = null;
        public int SolidInfillExteriorPerimeterExtruderTemperature { get; set; } = 0;
        public int? SolidInfillExteriorPerimeterExtruderTemperatureOverwrite { get; set; } = null;
        public double SolidInfillExteriorPerimeterSpeedInMmPerS { get; init; } = 0.0;
        public double? SolidInfillExteriorPerimeterSpeedInMmPerSOverwrite { get; set; } = null;
        public int SolidInfillInteriorPerimeterExtruderTemperature { get; set; } = 0;
        public int? SolidInfillInteriorPerimeterExtruderTemperatureOverwrite { get; set; } = null;
        public double SolidInfillInteriorPerimeterSpeedInMmPerS { get; init; } = 0.0;
        public double? SolidInfillInteriorPerimeterSpeedInMmPerSOverwrite { get; set; } = null;
        public double SolidInfillLineDistanceInMm { get; init; } = 0.0;
        public double? SolidInfillLineDistanceInMmOverwrite { get; set; } = null;
        public double SolidInfillSpeedInMmPerS { get; init; } = 0.0;
        public double? SolidInfillSpeedInMmPerSOverwrite { get; set; } = null;
        public SolidInfillType SolidInfillType { get; init; } = SolidInfillType.None;
        public SolidInfillType? SolidInfillTypeOverwrite { get; set; } = null;
        public double SpeedInfillAmountInMm { get; init; } = 0;
        public double? SpeedInfillAmountInMmOverwrite { get; set; } = null;
        public bool SupportMaterial { get; init; } = false;
        public bool? SupportMaterialOverwrite { get; set; } = null;
        public int SupportMaterialInterfaceLayers { get; init; } = 0;
        public int? SupportMaterialInterfaceLayersOverwrite { get; set; } = null;
        public double SupportMaterialInterfaceOverlap { get; init; } = 0.0;
        public double? SupportMaterialInterfaceOverlapOverwrite { get; set; } = null;
        public double SupportMaterialOverhangAngle { get; init; } = 0;
        public double? SupportMaterialOverhangAngleOverwrite { get; set; } = null;
        /// <summary>
        /// SupportMaterialPattern uses the SupportInfillType enum and defaults to NONE, the same
        /// default as SupportInfillType further down.
        /// </summary>
        public SupportInfillType SupportMaterialPattern { get; init; } = SupportInfillType.NONE;
        public SupportInfillType? SupportMaterialPatternOverwrite { get; set; } = null;
        public string GCodePreambleType { get; init; } = "";
        public string? GCodePreambleTypeOverwrite { get; set; } = null;
        public double SoftenWallsCostInfluence { get; set; } = 0.0;
        public double? SoftenWallsCostInfluenceOverwrite { get; set; } = null;
        /// <summary>
        /// UseRelativeEDistances has a public setter. Changing it after construction affects this
        /// instance only, since each record copy holds its own value.
        /// </summary>
        public bool UseRelativeEDistances { get; set; } = false;
        public bool? UseRelativeEDistancesOverwrite { get; set; } = null;
        public bool MirrorImage { get; set; } = false;
        public bool? MirrorImageOverwrite { get; set; } = null;
        public bool RotateAroundA { get; set; } = false;
        public bool? RotateAroundAOverwrite { get; set; } = null;
        public bool RotateAroundB { get; set; } = false;
        public bool? RotateAroundBOverwrite { get; set; } = null;
        public bool RotateAroundC { get; set; } = false;
        public bool? RotateAroundCOverwrite { get; set; } = null;
        /// <summary>
        /// WipeInBrim and WipeInfill are doubles, unlike PurgeInBrim and PurgeInfill above which
        /// are bools. The wipe settings hold a number while the purge settings hold only true or
        /// false.
        /// </summary>
        public double WipeInBrim { get; init; } = 0.0;
        public double? WipeInBrimOverwrite { get; set; } = null;
        public double WipeInfill { get; init; } = 0.0;
        public double? WipeInfillOverwrite { get; set; } = null;
        public double WipingFixtureWidth { get; init; } = 0;
        public double? WipingFixtureWidthOverwrite { get; set; } = null;
        public bool SimulationOfMicroModels { get; init; } = false;
        public bool? SimulationOfMicroModelsOverwrite { get; set; } = null;
        public bool DoNotGenerateArcsAndSplines { get; init; } = false;
        public bool? DoNotGenerateArcsAndSplinesOverwrite { get; set; } = null;
        public double MinFillInMetersWhenMicroInfilling { get; init; } = 0.0;
        public double? MinFillInMetersWhenMicroInfillingOverwrite { get; set; } = null;
        /// <summary>
        /// ProfileIntentType defaults to an empty string. Any string the model supplies replaces it
        /// without checks.
        /// </summary>
        public string ProfileIntentType { get; init; } = "";
        public string? ProfileIntentTypeOverwrite { get; set; } = null;
        public SupportInfillType SupportInfillType { get; init; } = SupportInfillType.NONE;
        public SupportInfillType? SupportInfillTypeOverwrite { get; set; } = null;
        public int ColdPullTemperature { get; init; } = 0;
        public int? ColdPullTemperatureOverwrite { get; set; } = null;
        public string CoolProfileFilePath { get; init; } = "";
        public string? CoolProfileFilePathOverwrite { get; set; } = null;
        public double DistanceFromPartToColdPullZone { get; init; } = 0.0;
        public double? DistanceFromPartToColdPullZoneOverwrite { get; set; } = null;
        public bool DoesNotUseColdPull { get; init; } = false;
        public bool? DoesNotUseColdPullOverwrite { get; set; } = null;
        public bool EnableCoolingBelowZHeight { get; init; } = false;
        public bool? EnableCoolingBelowZHeightOverwrite { get; set; } = null;
        public int NumLayersAtColdPullSpeed { get; init; } = 0;
        public int? NumLayersAtColdPullSpeedOverwrite { get; set; } = null;
        public double SpeedFromPrintToColdPullInMmS { get; init; } = 0.0;
        public double? SpeedFromPrintToColdPullInMmSOverwrite { get; set; } = null;
        public double SpeedColdPullMoveInMmPerS { get; init; } = 0.0;
        public double? SpeedColdPullMoveInMmPerSOverwrite { get; set; } = null;
        /// <summary>
        /// This transition layer count is copied from the model. The similarly named
        /// MicroStructuredInfillBufferLayers near the end is settable and left at 0 by the
        /// constructor.
        /// </summary>
        public int MicroStructuredInfillToPartTransitionLayers { get; init; } = 0;
        public int? MicroStructuredInfillToPartTransitionLayersOverwrite { get; set; } = null;
        public int FanSpeedOverride { get; init; } = 0;
        public int? FanSpeedOverrideOverwrite { get; set; } = null;
        public string AdditionalCoolActionsFilePath { get; init; } = "";
        public string? AdditionalCoolActionsFilePathOverwrite { get; set; } = null;
        public int SpeedTowerStartLayer { get; init; } = 0;
        public int? SpeedTowerStartLayerOverwrite { get; set; } = null;
        public double SpeedTowerStepDown { get; init; } = 0;
        public double? SpeedTowerStepDownOverwrite { get; set; } = null;
        public double SpeedTowerStepUp { get; init; } = 0;
        public double? SpeedTowerStepUpOverwrite { get; set; } = null;
        public bool AntiWarpingRibs { get; init; } = false;
        public bool? AntiWarpingRibsOverwrite { get; set; } = null;
        public double CoolBelowZHeightCoverage { get; init; } = 0.0;
        public double? CoolBelowZHeightCoverageOverwrite { get; set; } = null;
        public double PartToAntiWarpingRibsDistanceInMm { get; init; } = 0.0;
        public double? PartToAntiWarpingRibsDistanceInMmOverwrite { get; set; } = null;
        public int AntiWarpingRibsLayers { get; init; } = 0;
        public int? AntiWarpingRibsLayersOverwrite { get; set; } = null;
        public double RibSpacingInMm { get; init; } = 0.0;
        public double? RibSpacingInMmOverwrite { get; set; } = null;
        public double RibHeightInMm { get; init; } = 0;
        public double? RibHeightInMmOverwrite { get; set; } = null;
        /// <summary>
        /// The X and Y gradient percentages default to 0.0 and have independent Overwrite
        /// companions, so an override can be set on one axis alone.
        /// </summary>
        public double GradientMaterialTransitionPercentageX { get; init; } = 0.0;
        public double? GradientMaterialTransitionPercentageXOverwrite { get; set; } = null;
        public double GradientMaterialTransitionPercentageY { get; init; } = 0.0;
        public double? GradientMaterialTransitionPercentageYOverwrite { get; set; } = null;
        public double PrintConc { get; init; } = 0.0;
        public double? PrintConcOverwrite { get; set; } = null;
        public double RibAngle { get; init; } = 0.0;
        public double? RibAngleOverwrite { get; set; } = null;
        public double RibWidthInMm { get; init; } = 0.0;
        public double? RibWidthInMmOverwrite { get; set; } = null;
        public double MicroStructuredInfillPatternDimensionsInMm { get; init; } = 0.0;
        public double? MicroStructuredInfillPatternDimensionsInMmOverwrite { get; set; } = null;
        public InfillType MicroInfillType { get; init; } = InfillType.TriangularInfill;

        public InfillType? MicroInfillTypeOverwrite { get; set; } = null;
        /// <summary>
        /// FluxConductance and PctActiveConductanceWires are ints, so percentages are held in whole
        /// units, for example 75 but not 75.5.
        /// </summary>
        public int FluxConductance { get; init; } = 0;
        public int? FluxConductanceOverwrite { get; set; } = null;
        public int PctActiveConductanceWires { get; init; } = 0;
        public int? PctActiveConductanceWiresOverwrite { get; set; } = null;
        public int MaximumGroundConductivityThresholdInKS { get; init; } = 0;
        public int? MaximumGroundConductivityThresholdInKSOverwrite { get; set; } = null;
        public int MinimumGroundConductivityThresholdInKS { get; init; } = 0;
        public int? MinimumGroundConductivityThresholdInKSOverwrite { get; set; } = null;
        /// <summary>
        /// TreeInterfaceSupportMaterial is an int here, unlike SupportMaterial which is a bool, so
        /// the two support settings carry different kinds of value.
        /// </summary>
        public int TreeInterfaceSupportLayers { get; init; } = 0;
        public int? TreeInterfaceSupportLayersOverwrite { get; set; } = null;
        public TreeInterfaceSupportInfillType TreeInterfaceSupportInfillType { get; init; } = TreeInterfaceSupportInfillType.NONE;
        public TreeInterfaceSupportInfillType? TreeInterfaceSupportInfillTypeOverwrite { get; set; } = null;
        public double TreeInterfaceSupportLayerOverlap { get; init; } = 0.0;
        public double? TreeInterfaceSupportLayerOverlapOverwrite { get; set; } = null;
        public int TreeInterfaceSupportMaterial { get; init; } = 0;
        public int? TreeInterfaceSupportMaterialOverwrite { get; set; } = null;
        public int TreeInterfaceSupportPerimeters { get; init; } = 0;
        public int? TreeInterfaceSupportPerimetersOverwrite { get; set; } = null;
        public int NumberOfExperimentalPrints { get; init; } = 0;
        public int? NumberOfExperimentalPrintsOverwrite { get; set; } = null;
        public double RetractionCoastInMm { get; init; } = 0.0;
        public double? RetractionCoastInMmOverwrite { get; set; } = null;
        public double RibPerimetersInMm { get; init; } = 0.0;
        public double? RibPerimetersInMmOverwrite { get; set; } = null;
        public bool CanStartFiberUnderFirstLayer { get; init; } = false;
        public bool? CanStartFiberUnderFirstLayerOverwrite { get; set; } = null;
        public bool EnableInfillInSectionWithRibs { get; init; } = false;
        public bool? EnableInfillInSectionWithRibsOverwrite { get; set; } = null;
        public double RibThicknessInMm { get; init; } = 0.0;
        public double? RibThicknessInMmOverwrite { get; set; } = null;
        /// <summary>
        /// TreeSettings defaults to an empty string and has an Overwrite companion of type string?,
        /// which stays null until set.
        /// </summary>
        public string TreeSettings { get; init; } = "";
        public string? TreeSettingsOverwrite { get; set; } = null;
        public double PeanalExtrusionDelayInMm { get; init; } = 0.0;
        public double? PeanalExtrusionDelayInMmOverwrite { get; set; } = null;
        public double BridgeJetFanSpeed { get; init; } = 0.0;
        public double? BridgeJetFanSpeedOverwrite { get; set; } = null;
        /// <summary>
        /// The two MicroStructrue properties have public setters, unlike the init-only settings
        /// around them, and the constructor fills both from the model.
        /// </summary>
        public double MicroStructrueWBAndGDistInMm { get; set; } = 0.0;
        public double? MicroStructrueWBAndGDistInMmOverwrite { get; set; } = null;
        public double MicroStructrueWBPatternDimensionsInMm { get; set; } = 0.0;
        public double? MicroStructrueWBPatternDimensionsInMmOverwrite { get; set; } = null;
        public double WattsPerCentimeter { get; init; } = 0.0;
        public double? WattsPerCentimeterOverwrite { get; set; } = null;
        public bool ApproxLinesPerWireTube { get; init; } = false;
        public bool? ApproxLinesPerWireTubeOverwrite { get; set; } = null;
        /// <summary>
        /// FiberInfillOrder defaults to FiberPrintOrder.WallsFirst, and its nullable companion can
        /// hold any FiberPrintOrder member or null.
        /// </summary>
        public FiberPrintOrder FiberInfillOrder { get; init; } = FiberPrintOrder.WallsFirst;
        public FiberPrintOrder? FiberInfillOrderOverwrite { get; set; } = null;
        public double FiberRetractionPreInMm { get; init; } = 0.0;
        public double? FiberRetractionPreInMmOverwrite { get; set; } = null;
        public double FiberRetractionPostInMm { get; init; } = 0.0;
        public double? FiberRetractionPostInMmOverwrite { get; set; } = null;
        public double FiberStartExtraExtrusionInMm { get; init; } = 0;
        public double? FiberStartExtraExtrusionInMmOverwrite { get; set; } = null;
        public double FiberStartDelayInMm { get; init; } = 0.0;
        public double? FiberStartDelayInMmOverwrite { get; set; } = null;
        public double FiberEndOvershootInMm { get; init; } = 0.0;
        public double? FiberEndOvershootInMmOverwrite { get; set; } = null;
        public double FiberEndDelayInMm { get; init; } = 0.0;
        public double? FiberEndDelayInMmOverwrite { get; set; } = null;
        public double FiberLayerStartUpInMm { get; init; } = 0.0;
        public double? FiberLayerStartUpInMmOverwrite { get; set; } = null;
        public double FiberLayerStartDownInMm { get; init; } = 0.0;
        public double? FiberLayerStartDownInMmOverwrite { get; set; } = null;
        /// <summary>
        /// FiberPauseLengthInMm and FiberPeriodicPauseLengthInMm near the end are separate doubles
        /// with separate Overwrite companions.
        /// </summary>
        public double FiberPauseLengthInMm { get; init; } = 0.0;
        public double? FiberPauseLengthInMmOverwrite { get; set; } = null;
        public double FiberNonPrintZoneInMm { get; init; } = 0.0;
        public double? FiberNonPrintZoneInMmOverwrite { get; set; } = null;
        public int GroundCommandDelayInMilliseconds { get; init; } = 0;
        public int? GroundCommandDelayInMillisecondsOverwrite { get; set; } = null;
        public double ForwardVelocity { get; init; } = 0.0;
        public double? ForwardVelocityOverwrite { get; set; } = null;
        public double UpDownVelocity { get; init; } = 0.0;
        public double? UpDownVelocityOverwrite { get; set; } = null;
        public double SmallFletchPreInMm { get; init; } = 0.0;
        public double? SmallFletchPreInMmOverwrite { get; set; } = null;
        public double SmallFletchPostInMm { get; init; } = 0.0;
        public double? SmallFletchPostInMmOverwrite { get; set; } = null;
        public double FiberPreFletchSpeedMmPerS { get; init; } = 0.0;
        public double? FiberPreFletchSpeedMmPerSOverwrite { get; set; } = null;
        public double FiberPostFletchSpeedMmPerS { get; init; } = 0.0;
        public double? FiberPostFletchSpeedMmPerSOverwrite { get; set; } = null;
        /// <summary>
        /// GroundCommandDelayBasedOnHeightInMm is an int, so the landing delay is held in whole
        /// millimetres while the base and termination delays are held in whole milliseconds.
        /// </summary>
        public int GroundCommandDelayBasedOnHeightInMm { get; init; } = 0;
        public int? GroundCommandDelayBasedOnHeightInMmOverwrite { get; set; } = null;
        public double ForwardVelocityWhileFiberLandingInMmPerS { get; init; } = 0.0;
        public double? ForwardVelocityWhileFiberLandingInMmPerSOverwrite { get; set; } = null;
        public double UpDownVelocityWhileFiberLandingInMmPerS { get; init; } = 0.0;
        public double? UpDownVelocityWhileFiberLandingInMmPerSOverwrite { get; set; } = null;
        public double FiberPreFletchSpeedWhileLandingInMmPerS { get; init; } = 0.0;
        public double? FiberPreFletchSpeedWhileLandingInMmPerSOverwrite { get; set; } = null;
        public double FiberPostFletchSpeedWhileLandingInMmPerS { get; init; } = 0.0;
        public double? FiberPostFletchSpeedWhileLandingInMmPerSOverwrite { get; set; } = null;
        public int GroundCommandDelayForTerminationInMilliseconds { get; init; } = 0;
        public int? GroundCommandDelayForTerminationInMillisecondsOverwrite { get; set; } = null;
        public double ForwardVelocityWhileTerminatingInMmPerS { get; init; } = 0.0;
        public double? ForwardVelocityWhileTerminatingInMmPerSOverwrite { get; set; } = null;
        public double UpDownVelocityWhileTerminatiomnInMmPerS { get; init; } = 0.0;
        public double? UpDownVelocityWhileTerminatiomnInMmPerSOverwrite { get; set; } = null;
        /// <summary>
        /// The V2 terminating velocities are init-only but not assigned by the constructor. They
        /// can get a value only in an object initializer on the constructor call, for example new
        /// ProfileDTO(model) { ForwardVelocityWhileTerminatingV2InMmPerS = 12.5 }, or through a
        /// with copy; otherwise they stay 0.0.
        /// </summary>
        public double ForwardVelocityWhileTerminatingV2InMmPerS { get; init; } = 0.0;
        public double? ForwardVelocityWhileTerminatingV2InMmPerSOverwrite { get; set; } = null;
        public double UpDownVelocityWhileTerminatiomnV2InMmPerS { get; init; } = 0.0;
        public double? UpDownVelocityWhileTerminatiomnV2InMmPerSOverwrite { get; set; } = null;
        public double FiberPreFletchSpeedWhileTerminatingInMmPerS { get; init; } = 0.0;
        public double? FiberPreFletchSpeedWhileTerminatingInMmPerSOverwrite { get; set; } = null;
        public double FiberPostFletchSpeedWhileTerminatingInMmPerS { get; init; } = 0.0;
        public double? FiberPostFletchSpeedWhileTerminatingInMmPerSOverwrite { get; set; } = null;
        public double SmallFletchPreTerminationInMm { get; init; } = 0.0;
        public double? SmallFletchPreTerminationInMmOverwrite { get; set; } = null;
        public double SmallFletchPostTerminationInMm { get; init; } = 0.0;
        public double? SmallFletchPostTerminationInMmOverwrite { get; set; } = null;
        /// <summary>
        /// NumberOfFiberTubeChangePauses is an int count copied from the model, with no lower bound
        /// checked.
        /// </summary>
        public int NumberOfFiberTubeChangePauses { get; init; } = 0;
        public int? NumberOfFiberTubeChangePausesOverwrite { get; set; } = null;
        public int FiberNonPrintControlNum0 { get; init; } = 0;
        public int? FiberNonPrintControlNum0Overwrite { get; set; } = null;
        public int FiberNonPrintControlNum1 { get; init; } = 0;
        public int? FiberNonPrintControlNum1Overwrite { get; set; } = null;
        public int FiberNonPrintControlNum2 { get; init; } = 0;
        public int? FiberNonPrintControlNum2Overwrite { get; set; } = null;
        public int FiberNonPrintControlNum3 { get; init; } = 0;
        public int? FiberNonPrintControlNum3Overwrite { get; set; } = null;
        /// <summary>
        /// MicroStructureRatio is not the FiberMicroStructureRatio the constructor copies. This
        /// init-only value is not read from the model and stays 0 unless set in an object
        /// initializer or with expression.
        /// </summary>
        public double MicroStructureRatio { get; init; } = 0;
        public double? MicroStructureRatioOverwrite { get; set; } = null;
        public bool SequentialChittenPopOnlyFreeformWalls { get; init; } = false;
        public bool? SequentialChittenPopOnlyFreeformWallsOverwrite { get; set; } = null;
        /// <summary>
        /// FiberPrintDirection is a string rather than an enum, so any text the model holds is
        /// accepted as the direction value.
        /// </summary>
        public string FiberPrintDirection { get; init; } = "";
        public string? FiberPrintDirectionOverwrite { get; set; } = null;
        public double FiberClearForwardInMm { get; init; } = 0.0;
        public double? FiberClearForwardInMmOverwrite { get; set; } = null;
        public double FiberClearUpInMm { get; init; } = 0.0;
        public double? FiberClearUpInMmOverwrite { get; set; } = null;
        public bool HeatTapeOn { get; init; } = false;
        public bool? HeatTapeOnOverwrite { get; set; } = null;
        /// <summary>
        /// The heat tape temperatures are doubles, unlike the int SolidInfill temperatures, so they
        /// can carry fractional degrees.
        /// </summary>
        public double HeatTapeTemperature { get; init; } = 0.0;
        public double? HeatTapeTemperatureOverwrite { get; set; } = null;
        public double HeatTapeExtruderTemperature { get; init; } = 0.0;
        public double? HeatTapeExtruderTemperatureOverwrite { get; set; } = null;
        public double HeatTapeSpeedMmPerS { get; init; } = 0.0;
        public double? HeatTapeSpeedMmPerSOverwrite { get; set; } = null;
        public double HeatTapeHeightInMm { get; init; } = 0.0;
        public double? HeatTapeHeightInMmOverwrite { get; set; } = null;
        public double HeatTapeXSpanInMm { get; init; } = 0.0;
        public double? HeatTapeXSpanInMmOverwrite { get; set; } = null;
        public double HeatTapeYSpanInMm { get; init; } = 0.0;
        public double? HeatTapeYSpanInMmOverwrite { get; set; } = null;
        public double HeatTapeXInMm { get; init; } = 0.0;
        public double? HeatTapeXInMmOverwrite { get; set; } = null;
        public double HeatTapeYInMm { get; init; } = 0.0;
        public double? HeatTapeYInMmOverwrite { get; set; } = null;
        public double HeatTapeAroundPartShellSpaceInMm { get; init; } = 0.0;
        public double? HeatTapeAroundPartShellSpaceInMmOverwrite { get; set; } = null;
        public double HeatTapeWidthInMm { get; init; } = 0.0;
        public double? HeatTapeWidthInMmOverwrite { get; set; } = null;
        public double HeatTapeInfillSpaceInMm { get; init; } = 0.0;
        public double? HeatTapeInfillSpaceInMmOverwrite { get; set; } = null;
        public double HeatTapeOffsetXInMm { get; init; } = 0.0;
        public double? HeatTapeOffsetXInMmOverwrite { get; set; } = null;
        public double HeatTapeOffsetYInMm { get; init; } = 0.0;
        public double? HeatTapeOffsetYInMmOverwrite { get; set; } = null;
        public bool HeatTapeDelayPrinting { get; init; } = false;
        public bool? HeatTapeDelayPrintingOverwrite { get; set; } = null;
        public bool HeatTapeStartPrintRight { get; init; } = false;
        public bool? HeatTapeStartPrintRightOverwrite { get; set; } = null;
        public bool UseClassicGCodes { get; init; } = false;
        public bool? UseClassicGCodesOverwrite { get; set; } = null;
        public double FiberPeriodicPauseLengthInMm { get; init; } = 0.0;
        public double? FiberPeriodicPauseLengthInMmOverwrite { get; set; } = null;
        /// <summary>
        /// MicroStructuredInfillBufferLayers is settable and not assigned by the constructor, so it
        /// reads 0 on every freshly copied record.
        /// </summary>
        public int MicroStructuredInfillBufferLayers { get; set; } = 0;
        public int? MicroStructuredInfillBufferLayersOverwrite { get; set; } = null;
        public double SolidInfillNormalTypeMinimumLengthInMm { get; init; } = 0.0;
        public double? SolidInfillNormalTypeMinimumLengthInMmOverwrite { get; set; } = null;
        /// <summary>
        /// The Y shoulder, X flip and Y offset settings that follow are settable and not filled by
        /// the constructor. They keep 0.0 or false until a caller assigns them.
        /// </summary>
        public double YMaxFinalShoulderOffset { get; set; } = 0.0;
        public double? YMaxFinalShoulderOffsetOverwrite { get; set; } = null;
        public double YMaxFinalShoulderAngle { get; set; } = 0.0;
        public double? YMaxFinalShoulderAngleOverwrite { get; set; } = null;
        public bool XFlipWhenPrintingVerticalBars { get; set; } = false;
        public bool? XFlipWhenPrintingVerticalBarsOverwrite { get; set; } = null;
        public double YPrintingOffsetShift { get; set; } = 0.0;
        public double? YPrintingOffsetShiftOverwrite { get; set; } = null;
        /// <summary>
        /// Filled from the model's SolidInfillFreeformInterfaceSpeedInMmPerS. Its Overwrite
        /// companion follows this record's shorter name.
        /// </summary>
        public double SolidInfillFreeformInterfaceSpeed { get; init; } = 0.0;
        public double? SolidInfillFreeformInterfaceSpeedOverwrite { get; set; } = null;
        /// <summary>
        /// This is a double, unlike the int SolidInfill temperatures above, so it can carry
        /// fractional degrees such as 212.5.
        /// </summary>
        public double SolidInfillFreeformInterfaceExtruderTemperature { get; init; } = 0.0;
        /// <summary>
        /// Like every other companion here, this one starts null and has a public setter, so it can
        /// be set without creating a new record.
        /// </summary>
        public double? SolidInfillFreeformInterfaceExtruderTemperatureOverwrite { get; set; } = null;
    }
}
