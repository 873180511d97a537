/*
 * Turns each kind of print block into Marlin-style G-code text, with one GetBlockCode overload per
 * block type overriding the PostProcessor base. While building the text, the methods update the
 * shared CurrentSequence: current position, current speed, extruder mode, per-slot running
 * extrusion totals, fan speed and temperatures. Later blocks read that state back to decide which
 * X/Y/Z, extrusion and F words to write. Blocks therefore have to be passed through in print
 * order. The extruder mode recorded by SetExtruderMode decides whether extrusion words carry
 * running totals or per-block amounts, and ExtruderCoordinate supplies the axis letter for each
 * slot and feeder.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Models.Entities.PrintData;
using Aura2.Aura.Models.Enums;
using Aura2.PostProcessors.Blocks;
using Aura2.Geometry;
using System;
using System.Text;
using ExtruderMode = Aura2.Aura.Models.Enums.CoordinateMode;
using ArcMoveDirection = Aura2.PostProcessors.Blocks.ArcMoveType;


namespace Aura2.PostProcessors
{
    /// <summary>
    /// Every extrusion overload both formats text and changes totals in CurrentSequence, so calling
    /// one twice for the same block adds its extrusion twice and shifts later absolute values.
    /// </summary>
    public class PostProcessorMarlin : PostProcessor
    {
        /// <summary>
        /// Writes M204 P with the block's acceleration. The verbatim string begins and ends with a
        /// newline, so the command sits on a line of its own, as in the other heater blocks.
        /// InvariantCulture keeps a '.' decimal separator for fractional values whatever the
        /// machine locale is.
        /// </summary>
        protected override string GetBlockCode(Acceleration block)
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, 
                @"
M204 P{0}
", block.Acceleration_MMpSS);
        }

        /// <summary>
        /// M190 makes the firmware wait until the bed reaches the given temperature before it
        /// continues.
        /// </summary>
        protected override string GetBlockCode(BedHeatupFast block)
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, 
                @"
M190 S{0}
", block.Temperature);
        }

        /// <summary>
        /// M140 only sets the bed target and returns at once, so printing goes on while the bed
        /// heats.
        /// </summary>
        protected override string GetBlockCode(BedHeatupSlow block)
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, 
                @"
M140 S{0}
", block.Temperature);
        }

        /// <summary>
        /// Emits the chamber wait first and then the M116 line, whose H argument is the block's
        /// ThresholdOffsetTemperature.
        /// </summary>
        protected override string GetBlockCode(ChamberHeatupFast block)
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture,
                @"
M191 T1 S{0}   ; Wait for Chamber temperature
M116 H{1}      ; Wait for all heater temperature
", block.Temperature, block.ThresholdOffsetTemperature);
        }

        /// <summary>
        /// M141 sets the chamber target without waiting. The exhaust fan percentage is scaled to
        /// the 0–255 range of M106 S: 40 gives 40 * 255 / 100 = 102, and 100 gives 255.
        /// </summary>
        protected override string GetBlockCode(ChamberHeatupSlow block)
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, 
                @"
M141 S{0} 
M116 H{1}
M106 S{2}  ; Turn on circulation fan
", block.Temperature, block.ThresholdOffsetTemperature, block.ExhaustFanSpeedPercent * 255 / 100);
        }

        /// <summary>
        /// Records the new extruder temperature in the sequence before any text is built, so later
        /// blocks see it even though it is only written here as M104. The feeder type's enum name
        /// is placed after the M109 as comment text.
        /// </summary>
        protected override string GetBlockCode(ChangeExtruder block)
        {
            CurrentSequence.SetExtruderTemperature(block.Temperature);

            string type = Enum.GetName(typeof(FeederType), block.FeederType);

            // When IsPower is false, an M109 follows the M104. When it is true, the M109 line
            // starts with ';', so it becomes a G-code comment and only the non-waiting M104
            // reaches the firmware.
            if (block.IsPower == false)
            {
                return string.Format(System.Globalization.CultureInfo.InvariantCulture,
@"
M104 S{0}
M109 ; {1}

", block.Temperature, type);
            }
            else
            {
                return string.Format(System.Globalization.CultureInfo.InvariantCulture,
@"
M104 S{0}
;M109 ; {1}

", block.Temperature, type);
            }
        }

        /// <summary>
        /// Each entry becomes "; text" followed by a newline and a tab, so every following line
        /// starts with a tab. An empty Comments list yields an empty string.
        /// </summary>
        protected override string GetBlockCode(Comment block)
        {
            var result = String.Empty;
            foreach (var txt in block.Comments)
            {
                result += "; " + txt + "\n\t";
            }
            return result;                
        }

        protected override string GetBlockCode(CustomText block)
        {
            // Strips any run of trailing '\n' and adds exactly one: "M117 hi\n\n\n" becomes "M117
            // hi\n", and text with no newline gains one. Only '\n' is trimmed.
            return block.Text.TrimEnd('\n') + '\n';
        }

        /// <summary>
        /// Writes a header comment line and then the block's cut code, with its trailing '\n'
        /// characters removed and no newline added after it.
        /// </summary>
        protected override string GetBlockCode(Cut block)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(";CUT Extrusion");

            sb.Append(block.CutOperationCode.TrimEnd('\n') );

            return sb.ToString();
        }

        protected override string GetBlockCode(Delay block)
        {
            // G4 P receives DelayTime multiplied by PRINT_UNIT_SCALE_FACTOR, formatted with the
            // invariant culture.
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, 
                @"
G4 P{0}  ; wait
", block.DelayTime * Constants.PRINT_UNIT_SCALE_FACTOR);
        }

        /// <summary>
        /// Emits a comment banner naming the entity type of the paths that follow. The banner
        /// strings carry no trailing newline.
        /// </summary>
        protected override string GetBlockCode(CurrentEntityType block)
        {
            // The type is stored in the sequence before any branch is chosen, so it is recorded
            // even when no branch matches and the method throws.
            _ = CurrentSequence.SetCurrentEntityType(block.EntityType);

            if(block.EntityType == EntityType.PREMELT_MODEL)
            {
                return ";--------------PremeltModel--------------";
            }
            else if(block.EntityType == EntityType.OUTPUT_MODEL)
            {
                return ";--------------OutputModel--------------";
            }
            else if (block.EntityType == EntityType.SUPPORT)
            {
                return ";--------------Support--------------";
            }
            else if (block.EntityType == EntityType.TOUCH)
            {
                return ";--------------Touch--------------";
            }
            else if (block.EntityType == EntityType.BRIM_RAFT)
            {
                return ";--------------BrimOrRaft--------------";
            }
            else if (block.EntityType == EntityType.FILL_PAH)
            {
                return ";-------------- $fill_pah --------------"; //PAH
            }
            else if (block.EntityType == EntityType.CLAMPING_PAH)
            {
                return ";-------------- $clamping_pah --------------"; //PAH
            }
            else if (block.EntityType == EntityType.PATCH_PAH)
            {
                return ";-------------- $patch_pah --------------"; //PAH
            }
            else if (block.EntityType == EntityType.HALF_PATCH_PAH)
            {
                return ";-------------- $half_patch_pah --------------"; //PAH
            }

            else if (block.EntityType == EntityType.AFTER_FILL_PAH)
            {
                return ";-------------- $after_fill_pah --------------"; //PAH
            }
            else if (block.EntityType == EntityType.FINE_PAH)
            {
                return ";-------------- $fine_pah --------------"; //PAH
            }
            else if (block.EntityType == EntityType.ARCMOVE_PAH)
            {
                return ";-------------- $arcmove_pah --------------"; //PAH
            }
            else if (block.EntityType == EntityType.DETACH_PAH)
            {
                return ";-------------- $detach_pah --------------"; //PAH
            }

            else if (block.EntityType == EntityType.CLEAR_TRANSPARENT)
            {
                return ";-------------- $clear_transpatent_pah --------------"; //PAH
            }
            else if (block.EntityType == EntityType.MIDDLE_TRANSPARENT)
            {
                return ";-------------- $middle_transparent_pah --------------"; //PAH
            }
            else if (block.EntityType == EntityType.FULL_FILL_PAH)
            {
                return ";-------------- $full_fill_pah --------------"; //PAH
            }
            else if (block.EntityType == EntityType.FILL_CIP)
            {
                return ";-------------- $fill_cip --------------"; //CIP
            }
            else if (block.EntityType == EntityType.CLAMPING_CIP)
            {
                return ";-------------- $clamping_cip --------------"; //CIP
            }
            else if (block.EntityType == EntityType.PATCH_CIP)
            {
                return ";-------------- $patch_cip --------------"; //CIP
            }
            else if (block.EntityType == EntityType.HALF_PATCH_CIP)
            {
                return ";-------------- $half_patch_cip --------------"; //CIP
            }

            else if (block.EntityType == EntityType.AFTER_FILL_CIP)
            {
                return ";-------------- $after_fill_cip --------------"; //CIP
            }
            else if (block.EntityType == EntityType.FINE_CIP)
            {
                return ";-------------- $fine_cip --------------"; //CIP
            }
            else if (block.EntityType == EntityType.ARCMOVE_CIP)
            {
                return ";-------------- $arcmove_cip --------------"; //CIP
            }
            else if (block.EntityType == EntityType.DETACH_CIP)
            {
                return ";-------------- $detach_cip --------------"; //CIP
            }

            else if (block.EntityType == EntityType.CLEAR_TRANSPARENT_CIP)
            {
                return ";-------------- $clear_transpatent_pah --------------"; //CIP
            }
            else if (block.EntityType == EntityType.MIDDLE_TRANSPARENT_CIP)
            {
                return ";-------------- $middle_transparent_pah --------------"; //CIP
            }
            else
            {
                // Any EntityType value without a branch ends here, so a new enum member needs its
                // own case above or processing stops with this exception.
                throw new Exception("ENUM ERROR");
            }
        }

        /// <summary>
        /// Writes a G1 that sets the feed rate and extrudes in place, with no X/Y/Z words. The
        /// speed is converted from mm/ms to mm/min: 0.05 * 60 * 1000 = 3000 gives "G1 F3000".
        /// </summary>
        protected override string GetBlockCode(Extrude block)
        {
            const int e_digits = 3;

            StringBuilder sb = new StringBuilder();

            // Unlike the move blocks, the slot comes from the block's own SlotIndex rather than
            // from CurrentSequence.CurrentExtruding.
            var slot = CurrentSequence.GetSlotData(block.SlotIndex);

            sb.Append($"G1 F{(int)Math.Round(block.CurrentSlotSpeedMM_ms * 60 * 1000)}");
            // Storing the speed here lets the following move blocks compare against it and leave
            // out F when it has not changed.
            CurrentSequence.SetSlotCurrentSpeed(block.CurrentSlotSpeedMM_ms);
            // Totals are updated before formatting, so absolute mode writes a total that already
            // includes this block. These calls pass no ExtrusionMultiplier, whereas the move and
            // arc blocks do.
            slot.AddFirstExtrusion(block.FirstSlotExtrusionMM);
            slot.AddSecondExtrusion(block.SecondSlotExtrusionMM);

            // A single-slicing slot with a non-zero first extrusion gets one E word here. Dual
            // slots and near-zero first amounts go to the else branch, which checks each feeder
            // separately. Math.Abs means negative amounts pass these tests as well.
            if (Math.Abs(block.FirstSlotExtrusionMM) > Constants.PRINT_DOUBLE_PRECISION && slot.SlotSlicing != SlotSlicingType.DUAL)
            {
                if (slot.SlotSlicing == SlotSlicingType.SINGLE)
                {
                    sb.Append(" ");
                    sb.Append(ExtruderCoordinate(slot, FeederType.FEEDER_TYPE_FIRST));
                    // Absolute mode writes the running total and relative mode writes this block's
                    // amount: with a total of 12.0 before and a block of 0.5, absolute gives E12.5
                    // and relative gives E0.5.
                    if (CurrentSequence.ExtruderMode == ExtruderMode.ABSOLUTE)
                    {
                        sb.AppendRounded(slot.ExtrudedLength.First, e_digits);
                    }
                    else if (CurrentSequence.ExtruderMode == ExtruderMode.RELATIVE)
                    {
                        sb.AppendRounded(block.FirstSlotExtrusionMM, e_digits);
                    }
                }
            }
            else
            {
                // Each feeder's word is written only when its amount is more than
                // PRINT_DOUBLE_PRECISION away from zero. The first feeder uses
                // ExtruderCoordinate's first letter and the second feeder its second letter.
                if (Math.Abs(block.FirstSlotExtrusionMM) > Constants.PRINT_DOUBLE_PRECISION)
                {
                    sb.Append(" ");
                    sb.Append(ExtruderCoordinate(slot, FeederType.FEEDER_TYPE_FIRST));
                    if (CurrentSequence.ExtruderMode == ExtruderMode.ABSOLUTE)
                    {
                        sb.AppendRounded(slot.ExtrudedLength.First, e_digits);
                    }
                    else if (CurrentSequence.ExtruderMode == ExtruderMode.RELATIVE)
                    {
                        sb.AppendRounded(block.FirstSlotExtrusionMM, e_digits);
                    }
                }

                if (Math.Abs(block.SecondSlotExtrusionMM) > Constants.PRINT_DOUBLE_PRECISION)
                {
                    sb.Append(" ");
                    sb.Append(ExtruderCoordinate(slot, FeederType.FEEDER_TYPE_SECOND));
                    if (CurrentSequence.ExtruderMode == ExtruderMode.ABSOLUTE)
                    {
                        sb.AppendRounded(slot.ExtrudedLength.Second, e_digits);
                    }
                    else if (CurrentSequence.ExtruderMode == ExtruderMode.RELATIVE)
                    {
                        sb.AppendRounded(block.SecondSlotExtrusionMM, e_digits);
                    }
                }
            }

            // The line ends with a marker comment and a space, not a newline.
            sb.Append(" ;Extrude");
            sb.Append((char)Constants.ASCII_SPACE);
            return sb.ToString();
        }

        protected override string GetBlockCode(ExtruderHeatupFast block)
        {
            // The slot is looked up by the block's index, and its SlotIndex becomes the T tool
            // number. M109 waits for the temperature to be reached.
            var slot = CurrentSequence.GetSlotData(block.SlotIndex);

            return string.Format(System.Globalization.CultureInfo.InvariantCulture, 
                @"
M109 S{0} T{1} ;2
", block.Temperature, slot.SlotIndex);
        }

        protected override string GetBlockCode(ExtruderHeatupSlow block)
        {
            // Same tool lookup as the fast variant, but M104 only sets the target without waiting.
            var slot = CurrentSequence.GetSlotData(block.SlotIndex);

            return string.Format(System.Globalization.CultureInfo.InvariantCulture, 
                @"
M104 S{0} T{1} ;3
", block.Temperature, slot.SlotIndex);
        }

        protected override string GetBlockCode(FanOn block)
        {
            // The block's SlotIndex is used as the fan id. The speed is the percentage scaled to
            // 0–255: 40 gives 102.
            var fanData = CurrentSequence.GetFanById(block.SlotIndex);
            fanData.SetFanSpeed(block.LaserIntensityPercentage * 255 / 100);
            
            // The fan speed is stored here and written with the fan's channel and
            // location.
            return string.Format(System.Globalization.CultureInfo.InvariantCulture,
                @"
M106 P{0} S{2} L{1} ;5
",
fanData.FanChannel, fanData.FanChannelLocation, block.LaserIntensityPercentage * 255 / 100);
        }

        protected override string GetBlockCode(Home block)
        {
            // Stores the homed axes as the current position, so the next move writes only the axes
            // whose integer keys differ from that point.
            CurrentSequence.SetCurrentPosition(block.Axes.ToScaledPoint());
            return @"
G28 ;9
";
        }

        protected override string GetBlockCode(CurrentMacroLayer block)
        {
            // Writes the macro layer number as a comment line with blank lines around it, for
            // readers of the file.
            return $@"
;MacroLayer {block.MacroLayer}
";
        }

        protected override string GetBlockCode(LayersCount block)
        {
            // Same pattern as the macro layer banner, carrying LayersCount_ as comment text.
            return $@"
;LayersCount {block.LayersCount_}
";
        }

        protected override string GetBlockCode(Jerk block)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(";M205 J");
            sb.Append("M205 J");
            sb.AppendRounded(block.X_Jerk_mms, 3);
            sb.Append(" Z");
            sb.AppendRounded(block.X_Jerk_mms, 3);
            sb.Append(" ;11");
            return sb.ToString();
        }

        /// <summary>
        /// Writes a linear G1 move: only the changed axes, then the extrusion words for the slot's
        /// slicing type, then F if the speed changed.
        /// </summary>
        protected override string GetBlockCode(Move block)
        {
            const int e_digits = 3;
            const int digits = 3;

            // The slot is the one the sequence is currently extruding with; its model translation
            // offsets the coordinates below.
            var slot = CurrentSequence.GetSlotData(CurrentSequence.CurrentExtruding);
            // speedChanged is compared against the speed held before this block. It is used twice:
            // to store the new speed now and to append F at the end. An unchanged speed writes no
            // F, relying on the firmware keeping its last feed rate.
            bool speedChanged = Math.Abs(CurrentSequence.CurrentSlotSpeed_ms - block.CurrentSlotSpeedMM_ms) > Constants.PRINT_DOUBLE_PRECISION;
            if (speedChanged)
            {
                CurrentSequence.SetSlotCurrentSpeed(block.CurrentSlotSpeedMM_ms);
            }

            // Totals are updated with the sequence's ExtrusionMultiplier before formatting, so
            // absolute E values below already include this block.
            slot.AddFirstExtrusion(block.FirstSlotExtrusionMM, CurrentSequence.ExtrusionMultiplier);
            slot.AddSecondExtrusion(block.SecondSlotExtrusionMM, CurrentSequence.ExtrusionMultiplier);

            StringBuilder sb = new StringBuilder();

            // The target is taken as a scaled point, divided by PRINT_UNIT_SCALE_FACTOR and then
            // offset by the slot's translation to get output coordinates.
            var newPosition = block.TargetPosition.ToScaledPoint();

            sb.Append("G1 ");

            // ToString returns both the printed text and an integer key. Only the key is compared
            // with the stored position, so an axis whose key equals the previous move's key is
            // left out and a move along X alone writes just "G1 X…".
            var (strX, intDeltaX) = ToString(newPosition.X / Constants.PRINT_UNIT_SCALE_FACTOR - slot.XYAxesModelTranslationXmm);
            if (intDeltaX != CurrentSequence.CurrentPosition().X)
            {
                sb.Append("X");
                sb.Append(strX);
                sb.Append(" ");
            }
            var (strY, intDeltaY) = ToString(newPosition.Y / Constants.PRINT_UNIT_SCALE_FACTOR - slot.XYAxesModelTranslationYmm);
            if (intDeltaY != CurrentSequence.CurrentPosition().Y)
            {
                sb.Append("Y");
                sb.Append(strY);
                sb.Append(" ");
            }
            var (strZ, intDeltaZ) = ToString(newPosition.Z / Constants.PRINT_UNIT_SCALE_FACTOR - slot.XYAxesModelTranslationZmm);
            if (intDeltaZ != CurrentSequence.CurrentPosition().Z)
            {
                sb.Append("Z");
                sb.Append(strZ);
                sb.Append(" ");
            }
            
            // For dual slicing, a feeder's word is written only when its amount exceeds
            // EXTRUDE_DETECTION_MIN_MM, so zero and negative amounts are left out. For single
            // slicing, the first feeder's word is always written, even for zero extrusion. Any
            // other slicing type writes no extrusion.
            if (slot.SlotSlicing == SlotSlicingType.DUAL)
            {
                if (block.FirstSlotExtrusionMM > Constants.EXTRUDE_DETECTION_MIN_MM)
                {
                    sb.Append(ExtruderCoordinate(slot, FeederType.FEEDER_TYPE_FIRST));
                    if (CurrentSequence.ExtruderMode == ExtruderMode.ABSOLUTE)
                    {
                        sb.AppendRounded(slot.ExtrudedLength.First, e_digits);
                    }
                    else if (CurrentSequence.ExtruderMode == ExtruderMode.RELATIVE)
                    {
                        sb.AppendRounded(block.FirstSlotExtrusionMM, e_digits);
                    }
                    sb.Append(" "); 
                }

                if (block.SecondSlotExtrusionMM > Constants.EXTRUDE_DETECTION_MIN_MM)
                {
                    sb.Append(ExtruderCoordinate(slot, FeederType.FEEDER_TYPE_SECOND));
                    if (CurrentSequence.ExtruderMode == ExtruderMode.ABSOLUTE)
                    {
                        sb.AppendRounded(slot.ExtrudedLength.Second, e_digits);
                    }
                    else if (CurrentSequence.ExtruderMode == ExtruderMode.RELATIVE)
                    {
                        sb.AppendRounded(block.SecondSlotExtrusionMM, e_digits);
                    }
                    sb.Append(" ");
                }
            }
            else if (slot.SlotSlicing == SlotSlicingType.SINGLE)
            {
                sb.Append(ExtruderCoordinate(slot, FeederType.FEEDER_TYPE_FIRST));
                if (CurrentSequence.ExtruderMode == ExtruderMode.ABSOLUTE)
                {
                    sb.AppendRounded(slot.ExtrudedLength.First, e_digits);
                }
                else if (CurrentSequence.ExtruderMode == ExtruderMode.RELATIVE)
                {
                    sb.AppendRounded(block.FirstSlotExtrusionMM, e_digits);
                }
                sb.Append(" ");
            }

            // The stored position is made of the integer keys in translated output coordinates,
            // which is what the next move's axis checks compare against.
            CurrentSequence.SetCurrentPosition(new ScaledPoint(intDeltaX, intDeltaY, intDeltaZ));

            if (speedChanged)
            {
                // F comes last on the line. Math.Round runs before AppendRounded, so the feed rate
                // is always a whole number of mm/min.
                sb.Append("F");
                sb.AppendRounded((int)Math.Round(block.CurrentSlotSpeedMM_ms * 60 * 1000), digits);
                sb.Append(" ");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Same steps as the Move overload, but the target comes from ToModelPathPointD and is used
        /// without dividing by PRINT_UNIT_SCALE_FACTOR, so its coordinates are already in the units
        /// of the slot translation.
        /// </summary>
        protected override string GetBlockCode(ModelMoveD block)
        {
            const int e_digits = 3;
            const int d_digits = 3;

            var slot = CurrentSequence.GetSlotData(CurrentSequence.CurrentExtruding);
            bool speedChanged = Math.Abs(CurrentSequence.CurrentSlotSpeed_ms - block.CurrentSlotSpeedMM_ms) > Constants.PRINT_DOUBLE_PRECISION;
            if (speedChanged)
            {
                CurrentSequence.SetSlotCurrentSpeed(block.CurrentSlotSpeedMM_ms);
            }

            slot.AddFirstExtrusion(block.FirstSlotExtrusionMM, CurrentSequence.ExtrusionMultiplier);
            slot.AddSecondExtrusion(block.SecondSlotExtrusionMM, CurrentSequence.ExtrusionMultiplier);

            StringBuilder sb = new StringBuilder();

            var newPosition = block.TargetPosition.ToModelPathPointD();
            
            sb.Append("G1 ");

            var (strX, intDeltaX) = ToString(newPosition.X - slot.XYAxesModelTranslationXmm);
            if (intDeltaX != CurrentSequence.CurrentPosition().X)
            {
                sb.Append("X");
                sb.Append(strX);
                sb.Append(" ");
            }
            var (strY, intDeltaY) = ToString(newPosition.Y - slot.XYAxesModelTranslationYmm);
            if (intDeltaY != CurrentSequence.CurrentPosition().Y)
            {
                sb.Append("Y");
                sb.Append(strY);
                sb.Append(" ");
            }
            // As in Move, each axis key is compared with the position left by the previous move,
            // and the three keys are stored together after the extrusion words are written.
            var (strZ, intDeltaZ) = ToString(newPosition.Z - slot.XYAxesModelTranslationZmm);
            if (intDeltaZ != CurrentSequence.CurrentPosition().Z)
            {
                sb.Append("Z");
                sb.Append(strZ);
                sb.Append(" ");
            }

            if (slot.SlotSlicing == SlotSlicingType.DUAL)
            {
                if (block.FirstSlotExtrusionMM > Constants.EXTRUDE_DETECTION_MIN_MM)
                {
                    sb.Append(ExtruderCoordinate(slot, FeederType.FEEDER_TYPE_FIRST));
                    if (CurrentSequence.ExtruderMode == ExtruderMode.ABSOLUTE)
                    {
                        sb.AppendRounded(slot.ExtrudedLength.First, e_digits);
                    }
                    else if (CurrentSequence.ExtruderMode == ExtruderMode.RELATIVE)
                    {
                        sb.AppendRounded(block.FirstSlotExtrusionMM, e_digits);
                    }
                    sb.Append(" ");
                }

                if (block.SecondSlotExtrusionMM > Constants.EXTRUDE_DETECTION_MIN_MM)
                {
                    sb.Append(ExtruderCoordinate(slot, FeederType.FEEDER_TYPE_SECOND));
                    if (CurrentSequence.ExtruderMode == ExtruderMode.ABSOLUTE)
                    {
                        sb.AppendRounded(slot.ExtrudedLength.Second, e_digits);
                    }
                    else if (CurrentSequence.ExtruderMode == ExtruderMode.RELATIVE)
                    {
                        sb.AppendRounded(block.SecondSlotExtrusionMM, e_digits);
                    }
                    sb.Append(" ");
                }
            }
            else if (slot.SlotSlicing == SlotSlicingType.SINGLE)
            {
                sb.Append(ExtruderCoordinate(slot, FeederType.FEEDER_TYPE_FIRST));
                if (CurrentSequence.ExtruderMode == ExtruderMode.ABSOLUTE)
                {
                    sb.AppendRounded(slot.ExtrudedLength.First, e_digits);
                }
                else if (CurrentSequence.ExtruderMode == ExtruderMode.RELATIVE)
                {
                    sb.AppendRounded(block.FirstSlotExtrusionMM, e_digits);
                }
                sb.Append(" ");
            }

            CurrentSequence.SetCurrentPosition(new ScaledPoint(intDeltaX, intDeltaY, intDeltaZ));

            if (speedChanged)
            {
                sb.Append("F");
                sb.AppendRounded((int)Math.Round(block.CurrentSlotSpeedMM_ms * 60 * 1000), d_digits);
                sb.Append(" ");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Writes an arc as G2 when the direction is CW and as G3 otherwise. The block's
        /// IntermediatePoint supplies the X/Y/Z words and the ramp points supply the R and T words.
        /// </summary>
        protected override string GetBlockCode(ArcMove block)
        {
            const int e_digits = 3;
            const int digits = 3;

            var slot = CurrentSequence.GetSlotData(CurrentSequence.CurrentExtruding);
            bool speedChanged = Math.Abs(CurrentSequence.CurrentSlotSpeed_ms - block.CurrentSlotSpeedMM_ms) > Constants.PRINT_DOUBLE_PRECISION;
            if (speedChanged)
            {
                CurrentSequence.SetSlotCurrentSpeed(block.CurrentSlotSpeedMM_ms);
            }
            
            slot.AddFirstExtrusion(block.FirstSlotExtrusionMM, CurrentSequence.ExtrusionMultiplier);
            slot.AddSecondExtrusion(block.SecondSlotExtrusionMM, CurrentSequence.ExtrusionMultiplier);

            StringBuilder sb = new StringBuilder();

            var intermediatePosition = block.IntermediatePoint;

            sb.Append(block.ArcMoveDirection == ArcMoveDirection.CW ? "G2 " : "G3 ");

            // The key uses a truncating cast, not Math.Round, so it moves toward zero: a scaled
            // value of -1234.9 gives -1234. The printed text, by contrast, is rounded by
            // AppendRounded to three digits.
            double deltaX = intermediatePosition.X / Constants.PRINT_UNIT_SCALE_FACTOR - slot.XYAxesModelTranslationXmm;
            var intDeltaX = (int)(deltaX * Constants.PRINT_UNIT_SCALE_FACTOR);
            if (intDeltaX != CurrentSequence.CurrentPosition().X)
            {
                sb.Append("X");
                sb.AppendRounded(deltaX, digits);
                sb.Append(" ");
            }
            double deltaY = intermediatePosition.Y / Constants.PRINT_UNIT_SCALE_FACTOR - slot.XYAxesModelTranslationYmm;
            var intDeltaY = (int)(deltaY * Constants.PRINT_UNIT_SCALE_FACTOR);
            if (intDeltaY != CurrentSequence.CurrentPosition().Y)
            {
                sb.Append("Y");
                sb.AppendRounded(deltaY, digits);
                sb.Append(" ");
            }
            double deltaZ = intermediatePosition.Z / Constants.PRINT_UNIT_SCALE_FACTOR - slot.XYAxesModelTranslationZmm;
            var intDeltaZ = (int)(deltaZ * Constants.PRINT_UNIT_SCALE_FACTOR);
            if (intDeltaZ != CurrentSequence.CurrentPosition().Z)
            {
                sb.Append("Z");
                sb.AppendRounded(deltaZ, digits);
                sb.Append(" ");
            }

            var rStartPoint = block.RampStartPoint;
            var rTargetPoint = block.RampTargetPoint;
            // R and T are the X and Y differences between the ramp target and start, divided by
            // PRINT_UNIT_SCALE_FACTOR. They are written on every arc, even when they are zero.
            double deltaR_X = (rTargetPoint.X - rStartPoint.X) / Constants.PRINT_UNIT_SCALE_FACTOR;
            double deltaR_Y = (rTargetPoint.Y - rStartPoint.Y) / Constants.PRINT_UNIT_SCALE_FACTOR;
            sb.Append("R");
            sb.AppendRounded(deltaR_X, digits);
            sb.Append(" ");
            sb.Append("T");
            sb.AppendRounded(deltaR_Y, digits);
            sb.Append(" ");

            // Arcs write extrusion as linear moves do: the first feeder always for single slicing,
            // and each feeder above EXTRUDE_DETECTION_MIN_MM for dual slicing.
            if (slot.SlotSlicing != SlotSlicingType.DUAL)
            {
                if (slot.SlotSlicing == SlotSlicingType.SINGLE)
                {
                    sb.Append(ExtruderCoordinate(slot, FeederType.FEEDER_TYPE_FIRST));
                    if (CurrentSequence.ExtruderMode == ExtruderMode.ABSOLUTE)
                    {
                        sb.AppendRounded(slot.ExtrudedLength.First, e_digits);
                    }
                    else if (CurrentSequence.ExtruderMode == ExtruderMode.RELATIVE)
                    {
                        sb.AppendRounded(block.FirstSlotExtrusionMM, e_digits);
                    }
                    sb.Append(" ");
                }
            }
            else
            {
                AppendDualExtrusion(sb, slot, block.FirstSlotExtrusionMM, block.SecondSlotExtrusionMM, e_digits);
            }

            // The stored position is replaced only when it differs from block.IntermediatePoint
            // itself. When the two compare equal, the keys computed above are not stored.
            if (CurrentSequence.CurrentPosition() != block.IntermediatePoint)
            {
                CurrentSequence.SetCurrentPosition(new ScaledPoint(intDeltaX, intDeltaY, intDeltaZ));
            }

            if (speedChanged)
            {
                sb.Append("F");
                sb.AppendRounded((int)Math.Round(block.CurrentSlotSpeedMM_ms * 60 * 1000), digits);
                sb.Append(" ");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Arc variant for model-space points: the intermediate and ramp points are used without
        /// scaling, the axis keys come from ToString as in ModelMoveD, and the position is stored
        /// on every call.
        /// </summary>
        protected override string GetBlockCode(ModelArcMoveD block)
        {
            const int e_digits = 3;
            const int digits = 3;

            var slot = CurrentSequence.GetSlotData(CurrentSequence.CurrentExtruding);
            bool speedChanged = Math.Abs(CurrentSequence.CurrentSlotSpeed_ms - block.CurrentSlotSpeedMM_ms) > Constants.PRINT_DOUBLE_PRECISION;
            if (speedChanged)
            {
                CurrentSequence.SetSlotCurrentSpeed(block.CurrentSlotSpeedMM_ms);
            }

            slot.AddFirstExtrusion(block.FirstSlotExtrusionMM, CurrentSequence.ExtrusionMultiplier);
            slot.AddSecondExtrusion(block.SecondSlotExtrusionMM, CurrentSequence.ExtrusionMultiplier);

            StringBuilder sb = new StringBuilder();

            var intermediatePosition = block.IntermediatePoint;           

            sb.Append(block.ArcMoveDirection == ArcMoveDirection.CW ? "G2 " : "G3 ");

            var (strX, intDeltaX) = ToString(intermediatePosition.X - slot.XYAxesModelTranslationXmm);
            if (intDeltaX != CurrentSequence.CurrentPosition().X)
            {
                sb.Append("X");
                sb.Append(strX);
                sb.Append(" ");
            }
            var (strY, intDeltaY) = ToString(intermediatePosition.Y - slot.XYAxesModelTranslationYmm);
            if (intDeltaY != CurrentSequence.CurrentPosition().Y)
            {
                sb.Append("Y");
                sb.Append(strY);
                sb.Append(" ");
            }
            var (strZ, intDeltaZ) = ToString(intermediatePosition.Z - slot.XYAxesModelTranslationZmm);
            if (intDeltaZ != CurrentSequence.CurrentPosition().Z)
            {
                sb.Append("Z");
                sb.Append(strZ);
                sb.Append(" ");
            }

            var rStartPoint = block.RampStartPoint;
            var rTargetPoint = block.RampTargetPoint;
            // Here the ramp differences are plain subtractions with no scale factor, matching the
            // unscaled model-space coordinates.
            double deltaR_X = rTargetPoint.X - rStartPoint.X;
            double deltaR_Y = rTargetPoint.Y - rStartPoint.Y;
            sb.Append("R");
            sb.AppendRounded(deltaR_X, digits);
            sb.Append(" ");
            sb.Append("T");
            sb.AppendRounded(deltaR_Y, digits);
            sb.Append(" ");

            if (slot.SlotSlicing != SlotSlicingType.DUAL)
            {
                if (slot.SlotSlicing == SlotSlicingType.SINGLE)
                {
                    sb.Append(ExtruderCoordinate(slot, FeederType.FEEDER_TYPE_FIRST));
                    if (CurrentSequence.ExtruderMode == ExtruderMode.ABSOLUTE)
                    {
                        sb.AppendRounded(slot.ExtrudedLength.First, e_digits);
                    }
                    else if (CurrentSequence.ExtruderMode == ExtruderMode.RELATIVE)
                    {
                        sb.AppendRounded(block.FirstSlotExtrusionMM, e_digits);
                    }
                    sb.Append(" ");
                }
            }
            else
            {
                AppendDualExtrusion(sb, slot, block.FirstSlotExtrusionMM, block.SecondSlotExtrusionMM, e_digits);
            }

            CurrentSequence.SetCurrentPosition(new ScaledPoint(intDeltaX, intDeltaY, intDeltaZ));

            if (speedChanged)
            {
                sb.Append("F");
                sb.AppendRounded((int)Math.Round(block.CurrentSlotSpeedMM_ms * 60 * 1000), digits);
                sb.Append(" ");
            }

            return sb.ToString();
        }

        /// <summary>
        /// The two feeders' words of an arc on a dual-slicing slot, as linear moves write them: each
        /// only when its extrusion exceeds EXTRUDE_DETECTION_MIN_MM.
        /// </summary>
        private void AppendDualExtrusion(StringBuilder sb, SlotData slot, double firstSlotExtrusionMM, double secondSlotExtrusionMM, int e_digits)
        {
            // The feeders are checked independently and in a fixed order, so when both pass, the
            // first feeder's word always comes before the second's.
            AppendFeederExtrusion(sb, slot, FeederType.FEEDER_TYPE_FIRST, firstSlotExtrusionMM, slot.ExtrudedLength.First, e_digits);
            AppendFeederExtrusion(sb, slot, FeederType.FEEDER_TYPE_SECOND, secondSlotExtrusionMM, slot.ExtrudedLength.Second, e_digits);
        }

        /// <summary>
        /// Writes one feeder's letter and value, followed by a space, or nothing at all when its
        /// amount is at or below EXTRUDE_DETECTION_MIN_MM. The value is the running total in
        /// absolute mode and the block's own amount in relative mode.
        /// </summary>
        private void AppendFeederExtrusion(StringBuilder sb, SlotData slot, FeederType feeder, double extrusionMM, double extrudedLength, int e_digits)
        {
            if (extrusionMM <= Constants.EXTRUDE_DETECTION_MIN_MM)
                return;
            sb.Append(ExtruderCoordinate(slot, feeder));
            if (CurrentSequence.ExtruderMode == ExtruderMode.ABSOLUTE)
            {
                sb.AppendRounded(extrudedLength, e_digits);
            }
            else if (CurrentSequence.ExtruderMode == ExtruderMode.RELATIVE)
            {
                sb.AppendRounded(extrusionMM, e_digits);
            }
            sb.Append(" ");
        }

        protected override string GetBlockCode(Parking block)
        {
            // Parking produces only a comment marker: no motion command and no change to the
            // sequence.
            StringBuilder sb = new StringBuilder();
            sb.Append(";block.Type:Parking ");
            return sb.ToString();
        }

        protected override string GetBlockCode(Unparking block)
        {
            // Unparking likewise writes only a comment marker and leaves all state untouched.
            StringBuilder sb = new StringBuilder();
            sb.Append(";block.Type:Unparking ");
            return sb.ToString();
        }

        protected override string GetBlockCode(EndReinforcedPolygon block)
        {
            // Writes a closing brace that pairs with the opening brace from
            // StartReinforcedPolygon, so the two blocks must arrive in matched order.
            return @"
} ;31
";
        }

        protected override string GetBlockCode(StartReinforcedPolygon block)
        {
            // Opens a brace line that carries the polygon length, formatted with the invariant
            // culture.
            return @"
{ ;32 reinforced " + block.PolygonLength.ToString(System.Globalization.CultureInfo.InvariantCulture) + @"
";
        }

        /// <summary>
        /// Acts only in absolute mode: it zeroes the selected feeder's running total in the slot
        /// and returns a G92 line. In every other case, including a dual slot with an unmatched
        /// feeder, it returns an empty string.
        /// </summary>
        protected override string GetBlockCode(ResetExtrusion block)
        {
            if (CurrentSequence.ExtruderMode == ExtruderMode.ABSOLUTE)
            {
                var slot = CurrentSequence.GetSlotData(block.SlotIndex);
                if (slot.SlotSlicing == SlotSlicingType.DUAL)
                {
                    if (block.FeederType == FeederType.FEEDER_TYPE_FIRST)
                    {
                        slot.ResetFirstExtrusion();
                        // The returned text starts with ';', so the G92 reaches the output only as
                        // a comment while the internal total is still reset to 0.
                        return ";ResetExtrusion G92 " + ExtruderCoordinate(slot, FeederType.FEEDER_TYPE_FIRST) + "0";
                    }
                    if (block.FeederType == FeederType.FEEDER_TYPE_SECOND)
                    {
                        slot.ResetSecondExtrusion();
                        return ";ResetExtrusion G92 " + ExtruderCoordinate(slot, FeederType.FEEDER_TYPE_SECOND) + "0";
                    }
                }
                else if (slot.SlotSlicing == SlotSlicingType.SINGLE)
                {
                    slot.ResetFirstExtrusion();
                    return ";ResetExtrusion G92 " + ExtruderCoordinate(slot, FeederType.FEEDER_TYPE_FIRST) + "0";
                }
            }
            return "";
        }

        protected override string GetBlockCode(Retract block)
        {
            const int e_digits = 3;
            const int digits = 3;

            // As with Extrude, the slot comes from the block's SlotIndex rather than the currently
            // extruding slot.
            var slot = CurrentSequence.GetSlotData(block.SlotIndex);

            // The speed is stored before the length check, so a retraction that writes nothing
            // still changes the speed later moves compare against.
            if (Math.Abs(CurrentSequence.CurrentSlotSpeed_ms - block.CurrentSlotSpeedMM_ms) > Constants.PRINT_DOUBLE_PRECISION)
            {
                CurrentSequence.SetSlotCurrentSpeed(block.CurrentSlotSpeedMM_ms);
            }

            StringBuilder sb = new StringBuilder();

            // Returns before touching any totals, so a retraction at or below
            // EXTRUDE_DETECTION_MIN_MM leaves ExtrudedLength unchanged.
            if (block.RetractLength <= Constants.EXTRUDE_DETECTION_MIN_MM)
            {
                return string.Empty;
            }

            // Only the first feeder's total is reduced, for dual slots as well as single ones.
            slot.AddFirstExtrusion(-block.RetractLength);

            // Absolute mode writes the reduced total and relative mode writes the negative length:
            // with a total of 12.5 and a length of 0.8, absolute gives E11.7 and relative gives
            // E-0.8.
            if (slot.SlotSlicing == SlotSlicingType.SINGLE || slot.SlotSlicing == SlotSlicingType.DUAL)
            {
                sb.Append("G0 F");
                sb.AppendRounded(block.CurrentSlotSpeedMM_ms * 60 * 1000, digits);
                sb.Append(" ");
                sb.Append(ExtruderCoordinate(slot, FeederType.FEEDER_TYPE_FIRST));
                if (CurrentSequence.ExtruderMode == ExtruderMode.ABSOLUTE)
                {
                    sb.AppendRounded(slot.ExtrudedLength.First, e_digits);
                }
                else if (CurrentSequence.ExtruderMode == ExtruderMode.RELATIVE)
                {
                    sb.AppendRounded(-block.RetractLength, e_digits);
                }
            }

            // The retraction line ends, and G92 E0 follows on its own line with no newline after
            // it.
            sb.Append(" \n");
            sb.Append("G92 E0");
            
            return sb.ToString();
        }

        protected override string GetBlockCode(SetExtruderMode block)
        {
            // The mode is stored before it is checked, so every later extrusion word reads it from
            // CurrentSequence.ExtruderMode. An unrecognised mode is still stored before the
            // exception is thrown.
            CurrentSequence.SetExtruderMode(block.ExtruderMode);
            if (block.ExtruderMode == ExtruderMode.ABSOLUTE)
            {
                return "M82 ;12" + "\n" + "M83";
            }
            else if (block.ExtruderMode == ExtruderMode.RELATIVE)
            {
                return "M83 ;13"+ "\n" + "M82";
            }
            else
            {
                throw new Exception("Extrude Mode ??");
            }
        }

        protected override string GetBlockCode(SetAbsolutePositioning block)
        {
            // G90 makes the X/Y/Z values written by the move blocks absolute positions.
            return "G90 ;14";
        }

        protected override string GetBlockCode(SetUnitsToMM block)
        {
            // G21 sets millimetres as the unit for every coordinate and length that follows.
            return "G21 ;15";
        }

        protected override string GetBlockCode(SynchronizeMotions block)
        {
            // M400 makes the firmware finish all queued moves before it runs the next command.
            return "M400 ;16";
        }

        /// <summary>
        /// Writes a non-extruding move: G1 when ExtrudingTravel is true and G0 otherwise, with no
        /// extrusion words. Unlike Move, F is written on every travel, whether or not the speed
        /// changed.
        /// </summary>
        protected override string GetBlockCode(Travel block)
        {
            const int digits = 3;

            var slot = CurrentSequence.GetSlotData(CurrentSequence.CurrentExtruding);

            if (Math.Abs(CurrentSequence.CurrentSlotSpeed_ms - block.CurrentSlotSpeedMM_ms) > Constants.PRINT_DOUBLE_PRECISION)
            {
                CurrentSequence.SetSlotCurrentSpeed(block.CurrentSlotSpeedMM_ms);
            }

            StringBuilder sb = new StringBuilder();

            var newPosition = block.TargetPosition.ToScaledPoint();

            sb.Append(block.ExtrudingTravel == true ? "G1 " : "G0 ");

            // Same conversion as in ArcMove: scaled target divided by the scale factor, minus the
            // slot translation, with a truncated integer key for the comparison.
            double deltaX = newPosition.X / Constants.PRINT_UNIT_SCALE_FACTOR - slot.XYAxesModelTranslationXmm;
            var intDeltaX = (int)(deltaX * Constants.PRINT_UNIT_SCALE_FACTOR);
            if (intDeltaX != CurrentSequence.CurrentPosition().X)
            {
                sb.Append("X");
                sb.AppendRounded(deltaX, digits);
                sb.Append(" ");
            }

            double deltaY = newPosition.Y / Constants.PRINT_UNIT_SCALE_FACTOR - slot.XYAxesModelTranslationYmm;
            var intDeltaY = (int)(deltaY * Constants.PRINT_UNIT_SCALE_FACTOR);
            if (intDeltaY != CurrentSequence.CurrentPosition().Y)
            {
                sb.Append("Y");
                sb.AppendRounded(deltaY, digits);
                sb.Append(" ");
            }

            double deltaZ = newPosition.Z / Constants.PRINT_UNIT_SCALE_FACTOR - slot.XYAxesModelTranslationZmm;
            var intDeltaZ = (int)(deltaZ * Constants.PRINT_UNIT_SCALE_FACTOR);
            if (intDeltaZ != CurrentSequence.CurrentPosition().Z)
            {
                sb.Append("Z");
                sb.AppendRounded(deltaZ, digits);
                sb.Append(" ");
            }

            sb.Append("F");
            sb.AppendRounded((int)Math.Round(block.CurrentSlotSpeedMM_ms * 60 * 1000), digits);
            sb.Append(" ");

            // The keys are stored so that the next move writes only the axes that actually change.
            CurrentSequence.SetCurrentPosition(new ScaledPoint(intDeltaX, intDeltaY, intDeltaZ));

            return sb.ToString();
        }

        /// <summary>
        /// Model-space travel: coordinates come from ToModelPathPointD without scaling and go
        /// through ToString as in ModelMoveD. F is always written here too.
        /// </summary>
        protected override string GetBlockCode(ModelTravelD block)
        {
            const int digits = 3;

            var slot = CurrentSequence.GetSlotData(CurrentSequence.CurrentExtruding);

            if (Math.Abs(CurrentSequence.CurrentSlotSpeed_ms - block.CurrentSlotSpeedMM_ms) > Constants.PRINT_DOUBLE_PRECISION)
            {
                CurrentSequence.SetSlotCurrentSpeed(block.CurrentSlotSpeedMM_ms);
            }

            StringBuilder sb = new StringBuilder();

            var newPosition = block.TargetPosition.ToModelPathPointD();

            sb.Append(block.ExtrudingTravel == true ? "G1 " : "G0 ");

            var (strX, intDeltaX) = ToString(newPosition.X - slot.XYAxesModelTranslationXmm);
            if (intDeltaX != CurrentSequence.CurrentPosition().X)
            {
                sb.Append("X");
                sb.Append(strX);
                sb.Append(" ");
            }

            var (strY, intDeltaY) = ToString(newPosition.Y - slot.XYAxesModelTranslationYmm);
            if (intDeltaY != CurrentSequence.CurrentPosition().Y)
            {
                sb.Append("Y");
                sb.Append(strY);
                sb.Append(" ");
            }

            var (strZ, intDeltaZ) = ToString(newPosition.Z - slot.XYAxesModelTranslationZmm);
            if (intDeltaZ != CurrentSequence.CurrentPosition().Z)
            {
                sb.Append("Z");
                sb.Append(strZ);
                sb.Append(" ");
            }

            sb.Append("F");
            sb.AppendRounded((int)Math.Round(block.CurrentSlotSpeedMM_ms * 60 * 1000), digits);
            sb.Append(" ");

            CurrentSequence.SetCurrentPosition(new ScaledPoint(intDeltaX, intDeltaY, intDeltaZ));

            return sb.ToString();
        }

        /// <summary>
        /// Maps slicing type and feeder to an axis letter: a single slot's first feeder and a dual
        /// slot's first feeder give "E", and a dual slot's second feeder gives "b". Every other
        /// combination, such as the second feeder on a single slot, throws with the slot index,
        /// slicing type and feeder in the message.
        /// </summary>
        protected override string ExtruderCoordinate(SlotData slot, FeederType feederType)
        {
            string coordinate = null;

            if (slot.SlotSlicing == SlotSlicingType.SINGLE)
            {
                if (feederType == FeederType.FEEDER_TYPE_FIRST)
                {
                    coordinate = "E";
                }
            }
            else if (slot.SlotSlicing == SlotSlicingType.DUAL)
            {
                if (feederType == FeederType.FEEDER_TYPE_SECOND)
                {
                    coordinate = "b";
                }
                if (feederType == FeederType.FEEDER_TYPE_FIRST)
                {
                    coordinate = "E";
                }
            }

            if (coordinate == null)
            {
                throw new Exception(
                    $@"Feeder index error
[{slot.SlotIndex}] [{slot.SlotSlicing}] [{feederType}]");
            }

            return coordinate;
        }
    }
}
