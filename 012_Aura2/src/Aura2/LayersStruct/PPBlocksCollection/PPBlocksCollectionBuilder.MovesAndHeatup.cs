/*
 * Turns print-path requests for one print layer into post-processor blocks and appends them, in
 * call order, to the current block collection: straight and arc extrusion moves, composite
 * plastic-plus-fiber moves, retractions, extruder, bed and chamber heat-ups, and unit, positioning
 * and extrusion-mode commands. Move methods share builder state: they set currentPosition to their
 * end point, record the last extrusion amount per slot index in extruderValues and remember the
 * slot in lastSlot. The next move then starts from that position, and the next retract reads that
 * amount. Extrusions and retractions are also added to the matching extruder's statistics.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Models.Entities.PrintData;
using Aura2.Aura.Models.Enums;
using Aura2.Geometry;
using Aura2.LayersStruct.PrintLayer;
using Aura2.PostProcessors.Blocks;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings.PrintSettings;
using System.Diagnostics.CodeAnalysis;

namespace Aura2.LayersStruct.PPBlocksCollection
{
    public sealed partial class PPBlocksCollectionBuilder : IPPBlocksCollectionBuilder, IModelPathBlockEmitterD, PrintLayer.ModelPrintLayer.IModelPathPolygonEmitterD
    {
        // ── IModelPathPolygonEmitterD: public entry point ─────────────────────

        public void AddMove(ISEMPPPlastic slotP, ScaledPoint endPoint, double extrusionDeltaPlastic, double speed, double timeCorrection = 0, double extrusionWidthCorrection = 1.0, double nominalLineWidthMM = 0.0, double nominalLineHeightMM = 0.0, double? physicalLineWidthCorrection = null)
        {
            // In absolute mode no Move block is built here; the move becomes a double-precision
            // model path segment handed to EmitModelPathSegment with the extrusion, speed and
            // nominal sizes, and this method does not do the statistics, speed limiting or
            // extruderValues updates itself on this path.
            if (isAbsolute)
            {
                ModelPathPointD currentPoint = GetCurrentModelPathPoint();
                // The end point is divided by the same scaling constant that CalculateEntitySpeed
                // applies to currentLayerZ, giving the double coordinates the segment uses; the
                // segment starts at the current model path point.
                var explicitMove = new ModelPathSegmentD(
                    currentPoint,
                    new ModelPathPointD(endPoint.X / ConstantProvider.NumericConstants(9), endPoint.Y / ConstantProvider.NumericConstants(9),
                                        endPoint.Z / ConstantProvider.NumericConstants(9)));

                // The corrections are stored on the segment itself, so whatever consumes it later
                // sees both the requested width correction and the optional physical override.
                ModelPathSegmentDExtensions.SetExtrusionWidthCorrection(explicitMove, extrusionWidthCorrection);
                ModelPathSegmentDExtensions.SetPhysicalLineWidthCorrection(explicitMove, physicalLineWidthCorrection);

                EmitModelPathSegment(slotP, explicitMove, extrusionDeltaPlastic, speed,
                    ref currentPoint, nominalLineWidthMM, nominalLineHeightMM);

                // currentPosition is updated only after the segment is emitted, so the next call
                // starts from this end point.
                SetCurrentPosition(endPoint);
                return;
            }

            // Statistics are counted before the block is built, with the requested plastic delta,
            // even when the move turns out to have zero length.
            currentBlocksCollection.GetExtruder(slotP.Index).Statistics.AddPlasticExtrusion(extrusionDeltaPlastic);

            var startPoint = new ScaledPoint(currentPosition);
            // A physical line width correction, when given, replaces extrusionWidthCorrection
            // rather than combining with it: a null override with 1.1 passes 1.1, while an
            // override of 0.95 passes 0.95 whatever extrusionWidthCorrection is.
            double widthCorrection = AdjustExtrusionWidth(physicalLineWidthCorrection ?? extrusionWidthCorrection, nominalLineWidthMM);
            double heightCorrection = AdjustExtrusionHeight(nominalLineHeightMM);
            // A plain plastic move has zero fiber delta and both geometry factors set to 1.0,
            // unlike the composite overload, which passes the profile's composite factors.
            Move move = blockFactory.CreateMove(startPoint, endPoint, extrusionDeltaPlastic, 0.0, speed, 1.0, 1.0, widthCorrection, heightCorrection);
            // The first speed cap comes from SpeedLimiter. It takes the requested speed, the
            // material's max volumetric speed, the move length, the filament diameter and the
            // block's extrusion width, and returns the speed the move keeps.
            move.SetSpeed(SpeedLimiter.Limit(move.Speed, slotP.Plastic.MaxVolumetricSpeed.Total, move.Length,
                slotP.Plastic.FilamentDiameter.Total, move.ExtrusionWidth));
            // Zero-length moves keep the limited speed; only moves with real length go through the
            // per-entity speed calculation.
            if (move.Length > 0.0)
            {
                move.SetSpeed(CalculateEntitySpeed(move.Speed));
            }

            AppendBlock(move);
            SetCurrentPosition(endPoint);
            // extruderValues holds the last extrusion amount for the slot, not a running total;
            // AddRetract reads it to decide whether retractions accumulate.
            extruderValues[slotP.Index] = extrusionDeltaPlastic;
            lastSlot = slotP;
        }

        /// <summary>
        /// Appends an arc move block to the current PPBlockCollection for print layer
        /// </summary>
        /// <param name="slotP"></param>
        /// <param name="startPoint"></param>
        /// <param name="endPoint"></param>
        /// <param name="centerPoint"></param>
        /// <param name="moveType"></param>
        /// <param name="extrusionDeltaPlastic"></param>
        /// <param name="speed"></param>
        /// <param name="extrusionWidthCorrection"></param>
        /// <param name="nominalLineWidthMM"></param>
        /// <param name="nominalLineHeightMM"></param>
        /// <param name="physicalLineWidthCorrection"></param>
        public void AddArcMove(ISEMPPPlastic slotP, ScaledPoint startPoint, ScaledPoint endPoint, ScaledPoint centerPoint, ArcMoveType moveType, double extrusionDeltaPlastic,
            double speed, double extrusionWidthCorrection = 1.0, double nominalLineWidthMM = 0.0, double nominalLineHeightMM = 0.0, double? physicalLineWidthCorrection = null)
        {
            // Same pipeline as the relative straight move, but there is no absolute-mode branch
            // and the start point comes from the caller instead of currentPosition; only the end
            // point feeds back into currentPosition.
            currentBlocksCollection.GetExtruder(slotP.Index).Statistics.AddPlasticExtrusion(extrusionDeltaPlastic);

            double widthCorrection = AdjustExtrusionWidth(physicalLineWidthCorrection ?? extrusionWidthCorrection, nominalLineWidthMM);
            double heightCorrection = AdjustExtrusionHeight(nominalLineHeightMM);
            ArcMove move = blockFactory.CreateArcMove(startPoint, endPoint, centerPoint, moveType, extrusionDeltaPlastic, 0.0,
                speed, widthCorrection, heightCorrection);
            move.SetSpeed(SpeedLimiter.Limit(move.Speed, slotP.Plastic.MaxVolumetricSpeed.Total, move.Length,
                slotP.Plastic.FilamentDiameter.Total, move.ExtrusionWidth));
            if (move.Length > 0.0)
            {
                move.SetSpeed(CalculateEntitySpeed(move.Speed));
            }

            AppendBlock(move);
            SetCurrentPosition(endPoint);
            extruderValues[slotP.Index] = extrusionDeltaPlastic;
            lastSlot = slotP;
        }

        /// <summary>
        /// Combines the already-limited speed with the layer Z divided by the scaling constant, the
        /// profile's per-feature speeds and the collection's entity type; which feature speed
        /// applies is decided inside EntitySpeedCalculator.
        /// </summary>
        private double CalculateEntitySpeed(double speed)
        {
            ProfilePP profile = sessionSet.ProfilePP;
            return EntitySpeedCalculator.Calculate(speed, currentLayerZ / ConstantProvider.NumericConstants(9),
                profile.ExternalPerimeterSpeedMMPerSecond, profile.PerimeterSpeedMMPerSecond, profile.InfillSpeedMMPerSecond,
                profile.SolidInfillSpeedMMPerSecond, profile.BridgeInfillSpeedMMPerSecond,
                currentBlocksCollection.EntityType);
        }

        /// <summary>
        /// Returns 0 for a non-positive factor. A non-positive speed falls back to the entity
        /// type's configured speed, using the first-layer speed when currentLayerNumber is 0.
        /// Example: factor 0.5, speed 0 and entity Speed 40 on layer 3 gives 40 × 0.5 = 20. With no
        /// table or no entry, the result is 0.
        /// </summary>
        private double GetCurrentDesiredSpeedSafe(double speedFactor, double speed)
        {
            if (speedFactor <= 0.0)
            {
                return 0.0;
            }

            if (speed <= 0.0)
            {
                if (sessionSet.EntityTypeSizes != null)
                {
                    if (sessionSet.EntityTypeSizes.TryGetValue(currentBlocksCollection.EntityType, out EntityTypeSize speedEntity))
                    {
                        speed = currentLayerNumber == 0 ? speedEntity.FirstLayerSpeed : speedEntity.Speed;
                    }
                }
            }

            if (speed <= 0.0)
            {
                return 0.0;
            }

            return speed * speedFactor;
        }

        /// <summary>
        /// A positive speed is returned unchanged. Otherwise the entity's MaxSpeed is used, or
        /// FirstLayerMaxSpeed on layer 0 or when IsPerimeter matches. If neither gives a positive
        /// value, the result is 0, never a negative speed.
        /// </summary>
        private double GetSpecificMaxSpeedSafe(double speed)
        {
            EntityType entityType = currentBlocksCollection.EntityType;
            if (speed <= 0.0)
            {
                if (sessionSet.EntityTypeSizes != null)
                {
                    if (sessionSet.EntityTypeSizes.TryGetValue(entityType, out EntityTypeSize speedEntity))
                    {
                        if (currentLayerNumber != 0 && !IsPerimeter(entityType))
                        {
                            speed = speedEntity.MaxSpeed;
                        }
                        else
                        {
                            speed = speedEntity.FirstLayerMaxSpeed;
                        }
                    }
                }
            }

            if (speed <= 0.0)
            {
                return 0.0;
            }

            return speed;
        }

        /// <summary>
        /// Only the two entity type codes compared here can match. For them, with no special layers
        /// configured the answer is whether this is layer 0; otherwise it is whether currentLayerZ
        /// exactly equals the Z built from the profile's special layer count, layer height, first
        /// layer height and Z offset. Any other Z returns false.
        /// </summary>
        private bool IsPerimeter(EntityType entityType)
        {
            if ((int)entityType != ConstantProvider.GetConstant(37) && (int)entityType != ConstantProvider.GetConstant(38))
            {
                return false;
            }

            int layersCount = sessionSet.ProfilePP.SpecialLayersCount;
            if (layersCount <= 0)
            {
                return currentLayerNumber == 0;
            }

            int specialLayerZ = (layersCount - ConstantProvider.GetConstant(0)) * sessionSet.ProfilePP.LayerHeight
                + sessionSet.ProfilePP.FirstLayerHeight + sessionSet.ProfilePP.ZOffset;
            return currentLayerZ == specialLayerZ;
        }

        #region Composite version

        /// <summary>
        /// The composite move counts both plastic and fiber, scales geometry by the profile's
        /// composite width and height factors, and uses the neutral width and height adjustments.
        /// No speed limiting is applied, and the fiber amount is kept per slot in lastExtrudeFiber.
        /// </summary>
        public void AddMove(ISEMPPComposite slotC, ScaledPoint endPoint, double extrusionDeltaPlastic, double extrusionDeltaFiber, int speed, double timeCorrection = 0)
        {
            currentBlocksCollection.GetExtruder(slotC.Index).Statistics.AddPlasticExtrusion(extrusionDeltaPlastic);
            currentBlocksCollection.GetExtruder(slotC.Index).Statistics.AddFiberExtrusion(extrusionDeltaFiber);

            var startPoint = new ScaledPoint(currentPosition);
            Move move = blockFactory.CreateMove(startPoint, endPoint, extrusionDeltaPlastic, extrusionDeltaFiber, speed,
                sessionSet.ProfilePP.CompositeWidthFactor, sessionSet.ProfilePP.CompositeHeightFactor,
                AdjustExtrusionWidth(1.0, 0.0), AdjustExtrusionHeight(0.0));

            AppendBlock(move);
            SetCurrentPosition(endPoint);
            extruderValues[slotC.Index] = extrusionDeltaPlastic;
            lastExtrudeFiber[slotC.Index] = extrusionDeltaFiber;
            lastSlot = slotC;
        }

        #endregion


        #region Retract, Unretract version

        /// <summary>
        /// Add retract for plastic or fiber extruders
        /// </summary>
        public void AddRetract(ISEMPP slot, double retractDeltaPlastic, int speed)
        {
            // Both slot kinds record the retraction as negative plastic extrusion; a slot of
            // neither kind still gets a retract block but is not counted.
            if (slot is ISEMPPPlastic slotP)
            {
                currentBlocksCollection.GetExtruder(slotP.Index).Statistics.AddPlasticExtrusion(-retractDeltaPlastic);
            }

            if (slot is ISEMPPComposite slotC)
            {
                currentBlocksCollection.GetExtruder(slotC.Index).Statistics.AddPlasticExtrusion(-retractDeltaPlastic);
            }

            var retract = blockFactory.CreateRetract(slot.Index, retractDeltaPlastic, speed);
            AppendBlock(retract);

            // Retractions accumulate only while the slot's last value is negative: a value of -1.0
            // and a retract of 0.5 give -1.5. After an extrusion of 2.0, or at 0, the same retract
            // gives -0.5, replacing the stored amount.
            double currentFilamentSizePlastic = extruderValues[slot.Index];
            if (currentFilamentSizePlastic < 0.0)
            {
                extruderValues[slot.Index] = currentFilamentSizePlastic - retractDeltaPlastic;
            }
            else
            {
                extruderValues[slot.Index] = -retractDeltaPlastic;
            }

            lastSlot = slot;
        }
        #endregion

        #region Extruder heatup version

        /// <summary>
        /// Command to the printer to wait for determined extruder temperature to continue printing
        /// </summary>
        /// <param name="slotP"></param>
        /// <param name="temperature"></param>
        public void AddExtruderHeatupSlow(ISEMPPPlastic slotP, int temperature)
        {
            // The slow heat-up block gets the target temperature, the slot's temperature delta and
            // the extruder's heat-up feed rate. The slot's current temperature is set before the
            // block is appended.
            var extruderHeatupSlow = blockFactory.CreateExtruderHeatupSlow(slotP.Index, temperature, slotP.TemperatureDelta,
                slotP.Extruder.HeatupFeedRate.Total);

            slotP.SetCurrentTemperature(temperature);
            AppendBlock(extruderHeatupSlow);
        }

        /// <summary>
        /// Command to the printer to wait for determined extruder temperature to continue printing
        /// </summary>
        /// <param name="slotC"></param>
        /// <param name="temperature"></param>
        public void AddExtruderHeatupSlow(ISEMPPComposite slotC, int temperature)
        {
            // Same as the plastic overload, applied to a composite slot's delta and feed rate.
            var extruderHeatupSlow = blockFactory.CreateExtruderHeatupSlow(slotC.Index, temperature, slotC.TemperatureDelta,
                slotC.Extruder.HeatupFeedRate.Total);

            slotC.SetCurrentTemperature(temperature);
            AppendBlock(extruderHeatupSlow);
        }

        public void AddExtruderHeatupFast(ISEMPPPlastic slotP, int temperature)
        {
            // The fast variant passes only index and temperature, without delta or feed rate, but
            // still updates the slot's current temperature.
            var extruderHeatupFast = blockFactory.CreateExtruderHeatupFast(slotP.Index, temperature);

            slotP.SetCurrentTemperature(temperature);
            AppendBlock(extruderHeatupFast);
        }

        public void AddExtruderHeatupFast(ISEMPPComposite slotC, int temperature)
        {
            var extruderHeatupFast = blockFactory.CreateExtruderHeatupFast(slotC.Index, temperature);

            slotC.SetCurrentTemperature(temperature);
            AppendBlock(extruderHeatupFast);
        }

        #endregion

        #region Aasumption heat up bed and chamber version

        [ExcludeFromCodeCoverage]
        public void AddHeatupBedSlow(int temperature, double heatupSpeed)
        {
            // Without a heated bed, the call is dropped entirely: no block is added and no bed
            // temperature is recorded.
            if (!sessionSet.PrinterSettings.HeatedBed.Total)
            {
                return;
            }
            // The slow bed heat-up also receives the collection's temperature retractions and the
            // caller's heat-up speed.
            var bedHeatupSlow = blockFactory.CreateBedHeatupSlow(temperature, currentBlocksCollection.TemperatureRetractions, heatupSpeed);

            currentBlocksCollection.SetBedTemperature(temperature);
            AppendBlock(bedHeatupSlow);
        }

        [ExcludeFromCodeCoverage]
        public void AddHeatupBedFast(int temperature)
        {
            if (!sessionSet.PrinterSettings.HeatedBed.Total)
            {
                return;
            }
            var bedHeatupFast = blockFactory.CreateBedHeatupFast(temperature);

            currentBlocksCollection.SetBedTemperature(temperature);
            AppendBlock(bedHeatupFast);
        }

        [ExcludeFromCodeCoverage]
        public void AddHeatupChamberSlow(int temperature, double heatupSpeed)
        {
            // Chamber calls are likewise dropped without a heated chamber; both chamber variants
            // pass the printer's maximum chamber temperature to the factory alongside the target.
            if (!sessionSet.PrinterSettings.HeatedChamber.Total)
            {
                return;
            }
            var chamberHeatupSlow = blockFactory.CreateChamberHeatupSlow(temperature, sessionSet.PrinterSettings.MaxChamberTemperature.Total,
                currentBlocksCollection.TemperatureRetractions, heatupSpeed);

            currentBlocksCollection.SetChamberTemperature(temperature);
            AppendBlock(chamberHeatupSlow);
        }

        [ExcludeFromCodeCoverage]
        public void AddHeatupChamberFast(int temperature)
        {
            if (!sessionSet.PrinterSettings.HeatedChamber.Total)
            {
                return;
            }
            var chamberHeatupFast = blockFactory.CreateChamberHeatupFast(temperature, sessionSet.PrinterSettings.MaxChamberTemperature.Total);

            currentBlocksCollection.SetChamberTemperature(temperature);
            AppendBlock(chamberHeatupFast);
        }

        #endregion

        #region Misc

        /// <summary>
        /// Each of these setup commands appends one block and leaves position and extruder state
        /// unchanged.
        /// </summary>
        public void AddSetToMillimeters()
        {
            var setUnitsToMM = blockFactory.CreateUnitsToMM();

            AppendBlock(setUnitsToMM);
        }

        public void AddSetAbsolutePositioning()
        {
            var setAbsolutePositioning = blockFactory.CreateAbsolutePositioning();

            AppendBlock(setAbsolutePositioning);
        }

        public void AddSetAbsoluteModeExtruder()
        {
            // The extruder mode follows the printer's AbsoluteExtrusion setting, not the builder's
            // isAbsolute flag that AddMove checks.
            var coordinateMode = sessionSet.PrinterSettings.AbsoluteExtrusion.Total
                    ? CoordinateMode.Absolute : CoordinateMode.Relative;

            SetExtruderMode setExtruderMode = blockFactory.CreateExtruderMode(coordinateMode);

            AppendBlock(setExtruderMode);
        }

        /// <summary>
        /// The text is wrapped in a block exactly as given.
        /// </summary>
        public void AddCustomText(string text)
        {
            var customText = blockFactory.CreateCustomText(text);

            AppendBlock(customText);
        }
        #endregion
    }
}
