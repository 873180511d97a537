/*
 * Resolves the position string a slot's tool move should use, replacing the Marlin base lookup
 * with one that picks a configured setting from the slot's slicing type, the feeder type and the
 * slot position. The three conditions cannot overlap, so at most one switch assigns a value, and
 * any combination left without one raises an exception instead of returning.
 */
using Aura2.Aura.Models.Entities.PrintData;
using Aura2.Aura.Models.Enums;
using Aura2.PostProcessors.Blocks;
using System;

namespace Aura2.PostProcessors
{
    public class PostProcessorNova : PostProcessorMarlin
    {
        protected override string ExtruderCoordinate(SlotData slot, FeederType feederType)
        {
            // Null marks "no match"; each switch's default arm keeps it, so positions outside 0–3
            // stay unresolved.
            string printWipeStop = null;

            if (slot.SlicingType == SlotSlicingType.Normal && feederType == FeederType.F)
            {
                printWipeStop = slot.Position switch
                {
                    0 => PrintPreferences.PostProcessorSettings.ExtruderAPosition,
                    1 => PrintPreferences.PostProcessorSettings.ExtruderBPosition,
                    2 => PrintPreferences.PostProcessorSettings.ExtruderCPosition,
                    3 => PrintPreferences.PostProcessorSettings.ExtruderDPosition,
                    _ => printWipeStop
                };
            }

            // For wipe slots, positions 0 and 2 take the Right settings and 1 and 3 the Left ones.
            if (slot.SlicingType == SlotSlicingType.Wipe && feederType == FeederType.H)
            {
                printWipeStop = slot.Position switch
                {
                    0 => PrintPreferences.PostProcessorSettings.WipeTowerXyzPositionRightA,
                    1 => PrintPreferences.PostProcessorSettings.WipeTowerXyzPositionLeftB,
                    2 => PrintPreferences.PostProcessorSettings.WipeTowerXyzPositionRightC,
                    3 => PrintPreferences.PostProcessorSettings.WipeTowerXyzPositionLeftD,
                    _ => printWipeStop
                };
            }

            if (slot.SlicingType == SlotSlicingType.Wipe && feederType == FeederType.F)
            {
                printWipeStop = slot.Position switch
                {
                    0 => PrintPreferences.PostProcessorSettings.ComponentsDensityXyzPositionRightA,
                    1 => PrintPreferences.PostProcessorSettings.ComponentsDensityXyzPositionLeftB,
                    2 => PrintPreferences.PostProcessorSettings.ComponentsDensityXyzPositionRightC,
                    3 => PrintPreferences.PostProcessorSettings.ComponentsDensityXyzPositionLeftD,
                    _ => printWipeStop
                };
            }

            // Reached with null for a Normal slot on feeder H, for any position above 3, or when
            // the chosen setting is itself null; for example Normal, position 1, feeder H throws.
            if (printWipeStop == null)
            {
                throw new Exception($"No printWipeStop for {slot.Position}, {slot.SlicingType} and {feederType}");
            }

            return printWipeStop;
        }
    }
}
