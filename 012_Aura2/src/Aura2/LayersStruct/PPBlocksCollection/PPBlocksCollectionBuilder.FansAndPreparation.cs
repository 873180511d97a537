/*
 * Builds the start-of-print and end-of-print sequences, tool changes, fan control, homing and
 * brush-station moves, all appended as blocks or raw G-code lines to the collection. Fan commands
 * go through a per-fan-index cache (fanPercentByExtruder), so a percent equal to the cached one
 * emits nothing. State.FanIndex, set by UpdateFanIndex, selects the fan that AddFanOnActive and
 * SwitchOffActiveFan act on. lastSlot, set by ChangeExtruderToNew, selects the slot whose fan
 * AddEndPreparation turns off. A tool change is expected to pick the fan index before the
 * active-fan calls use it.
 */
using Aura2.Aura.Models;
using Aura2.Aura.Models.Enums;
using Aura2.LayersStruct.BlockFactory;
using Aura2.PostProcessors.Blocks;
using System;
using System.Diagnostics.CodeAnalysis;
using Aura2.LayersStruct.PrintLayer;
using Aura2.Geometry;
using Aura2.LayersStruct.PPBlocksCollection;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Factory;
using Aura2.SettingsDB.Settings.PrintSettings;

namespace Aura2.LayersStruct.PPBlocksCollection
{
    public sealed partial class PPBlocksCollectionBuilder : IPPBlocksCollectionBuilder, IModelPathBlockEmitterD, PrintLayer.ModelPrintLayer.IModelPathPolygonEmitterD
    {
        [ExcludeFromCodeCoverage]
        public void AddFanOnInactive(int percent, ISEMPP slot)
        {
            // Emits a fan block for a given slot's own fan index, whether or not that slot is
            // active.
            FanOn slotFanOff_newSteering;
            // A disabled toolhead or an extruder without a fan gets no fan block and leaves the
            // cache unchanged.
            if (!slot.ToolheadData.IsEnabled.Total || !slot.Extruder.HasFan.Total)
                return;

            // Fans are cached by fan index, not by slot, so two slots sharing one fan share one
            // cache entry. A repeat of the same percent is dropped here.
            if (fanPercentByExtruder.TryGetValue(slot.Extruder.FanIndex.Total, out int previousPercent) &&
                previousPercent == percent)
            {
                return;
            }

            // The cache is written before the block is emitted, so the next call with the same
            // percent is skipped.
            fanPercentByExtruder[slot.Extruder.FanIndex.Total] = percent;

            slotFanOff_newSteering = blockFactory.SlotFanOn(slot.Extruder.FanIndex.Total, percent);
            AddBlock(slotFanOff_newSteering);
        }

        [ExcludeFromCodeCoverage]
        public void AddFanOnActive(int percent)
        {
            FanOn activeSlotFanOff;

            // A null State.FanIndex means the current slot has no fan (see UpdateFanIndex), and
            // the call does nothing.
            if (!(State.FanIndex is int activeFanIndex)) return;

            if (fanPercentByExtruder.TryGetValue(activeFanIndex, out int previousPercent) &&
                previousPercent == percent)
            {
                return;
            }

            fanPercentByExtruder[activeFanIndex] = percent;
            activeSlotFanOff = blockFactory.SlotFanOn(activeFanIndex, percent);
            AddBlock(activeSlotFanOff);
        }

        /// <summary>
        /// Always emits the fan block without reading the cached percent, and records the new
        /// percent in the cache so later cached calls compare against it.
        /// </summary>
        public void SetFanBasedOnIndex(int fanIndex, int powerPercentage)
        {
            fanPercentByExtruder[fanIndex] = powerPercentage;

            FanOn air_clear_SteeringFan_on = blockFactory.SlotFanOn(fanIndex, powerPercentage);
            AddBlock(air_clear_SteeringFan_on);
        }

        public void AddStartPreparation()
        {
            // The flow-rate percentage is passed on as text to the preliminary blocks.
            var flowRate = sessionSet.OverallParams.FlowRatePercentage.ToString();
            AddPreliminaryBlocksToEndBlock(flowRate);

            // Composite and pellet setups take their parameters from the active composite slot.
            // All other setups use the active plastic slot. Apart from that, the two branches emit
            // the same sequence.
            if (IsComposite || IsPelletXtrudr)
            {
                var compositeMPP = sessionSet.ActiveCompositeMPP;
                // First-layer values apply when the overall first layer height is below the slot's
                // offset height. For example, 0.2 against 0.3 selects FirstLayerTemperature and
                // FirstLayerBedTemperature. 0.3 against 0.3 selects the normal values.
                var isFirstLayer = sessionSet.OverallParams.FirstLayerHeight < compositeMPP.Mppc.FirstLayerOffsetHeight.Total;

                SetCompositeTemperature(
                    compositeMPP,
                    isFirstLayer
                        ? compositeMPP.Mppc.FirstLayerTemperature.Total
                        : compositeMPP.Mppc.Temperature.Total
                );

                SetBedTemperature(isFirstLayer
                    ? compositeMPP.Mppc.FirstLayerBedTemperature.Total
                    : compositeMPP.Mppc.BedTemperature.Total);

                SetChamberTemperature(compositeMPP.Mppc.ChamberTemperature.Total);

                // Target temperatures are set before the start G-code, and the Wait calls come
                // after it. Both the set and the wait calls use the bed value chosen by the same
                // isFirstLayer test.
                SwitchOffInactiveMPPC();
                InitialKOFromCorner();
                KOFromCornerTest();

                // First-layer probing is skipped when the brush-station postprocessor is selected.
                if (sessionSet.Postprocessor != PostprocessorType.WithBrushStation)
                {
                    ProbeFirstLayerHeight();
                }

                AddGCodeLine(sessionSet.Printer.StartGCode.Total);

                WaitBedTemperature(isFirstLayer
                        ? compositeMPP.Mppc.FirstLayerBedTemperature.Total
                        : compositeMPP.Mppc.BedTemperature.Total,
                    sessionSet.Printer.BedWaitTime.Total);
                WaitChamberTemperature(compositeMPP.Mppc.ChamberTemperature.Total, sessionSet.Printer.ChamberWaitTime.Total);
                WaitExtruderTemperature(compositeMPP);
                SetRetract100Percent();
            }
            else
            {
                var zeroMPP = sessionSet.ActivePlasticMPP;
                var isFirstLayer = sessionSet.OverallParams.FirstLayerHeight < zeroMPP.Mppc.FirstLayerOffsetHeight.Total;

                SetPlasticTemperature(zeroMPP, isFirstLayer
                    ? zeroMPP.Mppc.FirstLayerTemperature.Total
                    : zeroMPP.Mppc.Temperature.Total);

                SetBedTemperature(isFirstLayer
                    ? zeroMPP.Mppc.FirstLayerBedTemperature.Total
                    : zeroMPP.Mppc.BedTemperature.Total);

                SetChamberTemperature(zeroMPP.Mppc.ChamberTemperature.Total);

                SwitchOffInactiveMPPC();
                InitialKOFromCorner();
                KOFromCornerTest();

                if (sessionSet.Postprocessor != PostprocessorType.WithBrushStation)
                {
                    ProbeFirstLayerHeight();
                }

                AddGCodeLine(sessionSet.Printer.StartGCode.Total);

                WaitBedTemperature(isFirstLayer
                        ? zeroMPP.Mppc.FirstLayerBedTemperature.Total
                        : zeroMPP.Mppc.BedTemperature.Total,
                    sessionSet.Printer.BedWaitTime.Total);
                WaitChamberTemperature(zeroMPP.Mppc.ChamberTemperature.Total, sessionSet.Printer.ChamberWaitTime.Total);
                WaitExtruderTemperature(zeroMPP);
                SetRetract100Percent();
            }
        }


        public void AddEndPreparation()
        {
            var active = ActiveSEMPP;
            var endFilament = sessionSet.OverallParams.EndFilament;
            var endGCode = sessionSet.Printer.EndGCode.Total;

            // Only a plastic active slot gets a final retract, using its full RetractLimit. A
            // composite active slot gets none here.
            if (active is ISEMPPPlastic activePlastic)
            {
                AddRetract(activePlastic, activePlastic.Mppc.RetractLimit.Total,
                    activePlastic.Mppc.RetractSpeed.Total);
            }

            TurnOnCutter();

            // Every plastic and composite slot is set to 0, not just the active one.
            foreach (var _plasticMPPCollection in plasticSlots)
            {
                SetPlasticTemperature(_plasticMPPCollection, 0);
            }
            foreach (var _compositeMPPCollection in compositeSlots)
            {
                SetCompositeTemperature(_compositeMPPCollection, 0);
            }

            // This uses the slot from the last ChangeExtruderToNew call. AddFanOnInactive emits
            // nothing if that slot has no fan, is disabled, or is already cached at 0.
            AddFanOnInactive(0, lastSlot);
            RemoveFilament(endFilament);
            SetBedTemperature(0);
            SetChamberTemperature(0);
            AddEndGCode(endGCode);
        }

        private void EmitPrefixLine(string flowRate)
        {
            // A null or empty value emits nothing, not even the marker lines.
            if (string.IsNullOrEmpty(flowRate))
            {
                return;
            }

            AddGCodeLine("Line block added using GCode");
            AddGCodeLine(flowRate);
            AddGCodeLine("Line block end");
        }
        private void EmitSuffixLine(string flowRate)
        {
            if (string.IsNullOrEmpty(flowRate))
            {
                return;
            }

            AddGCodeLine("Wipe block added using GCode");
            AddGCodeLine(flowRate);
            AddGCodeLine("Wipe block end");
        }
        private void EmitCommentLine(string flowRate)
        {
            if (string.IsNullOrEmpty(flowRate))
            {
                return;
            }

            AddGCodeLine("Line Filled block added using GCode");
            AddGCodeLine(flowRate);
            AddGCodeLine("Line Filled block end");
        }

        public void AddHome()
        {
            // The home block is built from the position before homing. The position fields are
            // updated only after the block is added.
            var home = blockFactory.Home(
                CurrentPosition,
                sessionSet.Printer.XHomingLocation.Total,
                sessionSet.Printer.YHomingLocation.Total,
                sessionSet.Printer.ZHomingLocation.Total);

            AddBlock(home);

            // Homing locations are stored as integers scaled by 1000 and rounded. For example,
            // 150.25 becomes 150250 and 0.0004 becomes 0.
            var x = (int)Math.Round(sessionSet.Printer.XHomingLocation.Total * 1000);
            var y = (int)Math.Round(sessionSet.Printer.YHomingLocation.Total * 1000);
            var z = (int)Math.Round(sessionSet.Printer.ZHomingLocation.Total * 1000);
            // Two separate ScaledPoint instances are assigned, so CurrentPosition and
            // State.Position start equal but are not the same object.
            CurrentPosition = new ScaledPoint(x, y, z);
            State.Position = new ScaledPoint(x, y, z);

        }

        public void CoolInactiveExtruders(ISEMPP newSlot)
        {
            // Every slot other than newSlot drops to its TemperatureDrop value. Slots are compared
            // with Equals, not by toolhead index.
            foreach (ISEMPPPlastic plasticMPP in plasticSlots)
            {
                if (!plasticMPP.Equals(newSlot))
                {
                    SetPlasticTemperature(plasticMPP, plasticMPP.Mppc.TemperatureDrop.Total);

                    if (plasticMPP.Extruder.HasFan.Total)
                    {
                        // The inactive fan is set only when both slots have fans on different
                        // indices. A shared index would otherwise overwrite the fan that newSlot
                        // uses.
                        if (newSlot.Extruder.HasFan.Total && (newSlot.Extruder.FanIndex.Total !=
                            plasticMPP.Extruder.FanIndex.Total))
                        {
                            AddFanOnInactive(plasticMPP.Mppc.FanOnPecent.Total, plasticMPP);
                        }
                    }
                }
            }

            foreach (var compositeSEMPP in compositeSlots)
            {
                if (!compositeSEMPP.Equals(newSlot))
                {

                    SetCompositeTemperature(compositeSEMPP, compositeSEMPP.Mppc.TemperatureDrop.Total);

                    if (compositeSEMPP.Extruder.HasFan.Total)
                    {
                        if (newSlot.Extruder.HasFan.Total && (newSlot.Extruder.FanIndex.Total !=
                            compositeSEMPP.Extruder.FanIndex.Total))
                        {
                            AddFanOnInactive(compositeSEMPP.Mppc.FanOnPecent.Total, compositeSEMPP);
                        }
                    }
                }
            }
        }

        public void MoveToBrushStation()
        {
            // The three brush-station moves emit fixed X travel lines at feed 30000, only for the
            // brush-station postprocessor. Other postprocessors get nothing from them.
            if (sessionSet.Postprocessor == PostprocessorType.WithBrushStation)
            {
                AddRawStatement("G0 X360 F30000");
            }
        }

        public void CleanNozzle()
        {
            if (sessionSet.Postprocessor == PostprocessorType.WithBrushStation)
            {
                AddRawStatement("G0 X345 F30000");
            }
        }

        public void MoveOutBrushStation()
        {
            if (sessionSet.Postprocessor == PostprocessorType.WithBrushStation)
            {
                AddRawStatement("G0 X330 F30000");
            }
        }

        public void SwitchOffActiveFan(ISEMPP newSlot)
        {
            // This turns off the fan in State.FanIndex, not newSlot's fan index. Before
            // UpdateFanIndex it affects the previous slot's fan. After it, it affects newSlot's
            // fan.
            if (newSlot.Extruder.HasFan.Total)
            {
                AddFanOnActive(0);
            }
        }

        public void HeatUpActiveExtruder(ISEMPP newSlot)
        {
            // The two type checks are independent, so an object implementing both interfaces would
            // get both heat blocks.
            if (newSlot is ISEMPPPlastic newPlasticMPP)
            {
                // The temperature comes from helperWrapper.InactiveToolheadTemperature, which
                // takes the slot's Mppc, the session parameters and bixx.
                AddHeatBlock(newPlasticMPP, helperWrapper.InactiveToolheadTemperature(newPlasticMPP.Mppc, SessionParams, bixx));
            }

            if (newSlot is ISEMPPComposite newCompositeMPP)
            {
                AddActiveCompositeHeatBlock(newCompositeMPP, helperWrapper.InactiveToolheadTemperature(newCompositeMPP.Mppc, SessionParams, bixx));
            }
        }

        public void SwitchOffInactiveExtruder(ISEMPP newSlot)
        {
            // Uses the same filter as CoolInactiveExtruders, but sets the qualifying fans to 0 and
            // leaves temperatures alone.
            foreach (ISEMPPPlastic plasticMPP in plasticSlots)
            {
                if (!plasticMPP.Equals(newSlot))
                {
                    if (plasticMPP.Extruder.HasFan.Total)
                    {
                        if (newSlot.Extruder.HasFan.Total && (newSlot.Extruder.FanIndex.Total !=
                            plasticMPP.Extruder.FanIndex.Total))
                        {
                            AddFanOnInactive(0, plasticMPP);
                        }
                    }
                }
            }

            foreach (var compositeSEMPP in compositeSlots)
            {
                if (!compositeSEMPP.Equals(newSlot))
                {
                    if (compositeSEMPP.Extruder.HasFan.Total)
                    {
                        if (newSlot.Extruder.HasFan.Total && (newSlot.Extruder.FanIndex.Total !=
                            compositeSEMPP.Extruder.FanIndex.Total))
                        {
                            AddFanOnInactive(0, compositeSEMPP);
                        }
                    }
                }
            }
        }

        public void ChangeExtruderToNew(ISEMPP newSlot, ISEMPP? oldSlot, bool forceSwitch = false)
        {
            // Only the concrete SEMPPPlastic class counts as FeederType.Extruder. Every other slot
            // type, including other ISEMPPPlastic implementations, is sent as Composite.
            var newFeederType = (newSlot is SEMPPPlastic) ? FeederType.Extruder : FeederType.Composite;

            // A null oldSlot is passed as toolhead index -1.
            var changeExtruder = blockFactory.ChangeExtruder(
                newSlot.ToolheadIndex,
                newFeederType,
                oldSlot != null ? oldSlot.ToolheadIndex : -1, forceSwitch);

            AddBlock(changeExtruder);
            // Recorded so that AddEndPreparation can switch off this slot's fan at the end of the
            // print.
            lastSlot = newSlot;
        }

        public void AddSyncMotion()
        {
            var synchronizeMotion = blockFactory.SynchronizeMotionsBlock();
            AddBlock(synchronizeMotion);
        }

        public void AddPausePrint(string gCode)
        {
            var pausePrint = blockFactory.PausePrintBlock(gCode);
            AddBlock(pausePrint);
        }

        public void UpdateFanIndex(ISEMPP slot)
        {
            // A slot without a fan leaves State.FanIndex null, which turns later AddFanOnActive
            // calls into no-ops.
            int? selectedIndex = null;

            if (slot.Extruder.HasFan.Total)
            {
                selectedIndex = slot.Extruder.FanIndex.Total;
            }

            State.FanIndex = selectedIndex;
        }

        public void AddRetractForOldExtruder(ISEMPP oldData)
        {
            if (oldData is ISEMPPPlastic plasticMPP)
            {
                // The retract is reduced by the toolhead's value in extruderValues: by 3 if the
                // value exceeds 3, otherwise by its absolute value. With RetractLimit 5, a value
                // of 1 gives 4, so a retract of 4 is emitted. A value of -2 gives 3, so nothing is
                // emitted.
                var newRetractLimit = plasticMPP.Mppc.RetractLimit.Total - (extruderValues[plasticMPP.ToolheadIndex] > 3 ? 3 : Math.Abs(extruderValues[plasticMPP.ToolheadIndex]));

                // The retract is emitted only when the reduced amount is strictly greater than 3.
                if (newRetractLimit > 3)
                    AddRetract(plasticMPP, newRetractLimit, plasticMPP.Mppc.RetractSpeed.Total);
            }

            if (oldData is ISEMPPComposite compositeMPP)
            {
                var newRetractLimit = compositeMPP.Mppc.RetractLimit.Total - (extruderValues[compositeMPP.ToolheadIndex] > 3 ? 3 : Math.Abs(extruderValues[compositeMPP.ToolheadIndex]));

                if (newRetractLimit > 3)
                    AddRetract(compositeMPP, newRetractLimit, compositeMPP.Mppc.CompositeRetractSpeed.Total);
            }
        }
    }
}
