/*
 * Turns each print block into G-code text or a printer macro line (SET_VELOCITY_LIMIT,
 * PRINTER_PARAM, LOAD_LAYER, PARKING). It does this through one GetBlockCode override per block
 * type on PostProcessor. Many overrides also update state held in the base class: current
 * velocity, extruder position, extrusion mode, feeder type, entity type, and per-slot SlotData
 * with its offsets and running extrusion totals. The outputs depend on that state, so block order
 * matters. A CurrentEntityType block picks the slot that later moves use. SetExtruderMode decides
 * whether a delta or a running total follows each T0/T1 word. The stored position lets a move
 * leave out axes that have not changed.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Models.Entities.PrintData;
using Aura2.Aura.Models.Enums;
using Aura2.Geometry;
using Aura2.PostProcessors.Blocks;
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Aura2.PostProcessors
{
    /// <summary>
    /// Each override returns the text for one block. Blocks that produce nothing return an empty
    /// string, never null.
    /// </summary>
    public class PostProcessorKlipper : PostProcessor
    {
        protected override string GetBlockCode(Acceleration block)
        {
            // Every numeric format here uses the invariant culture, so decimals always use a dot
            // whatever the machine's locale is.
            return string.Format(CultureInfo.InvariantCulture, "SET_VELOCITY_LIMIT ACCEL={0};", block.GetAcceleration());
        }
        /// <summary>
        /// Fast and slow bed heating write the same parameter line, so the output does not show
        /// which one was requested.
        /// </summary>
        protected override string GetBlockCode(BedHeatupFast block)
        {
            return string.Format(CultureInfo.InvariantCulture, "PRINTER_PARAM BED_TEMP={0}", block.GetTemperature());
        }
        protected override string GetBlockCode(BedHeatupSlow block)
        {
            return string.Format(CultureInfo.InvariantCulture, "PRINTER_PARAM BED_TEMP={0}", block.GetTemperature());
        }
        /// <summary>
        /// As with the bed, fast and slow chamber heating write the same line.
        /// </summary>
        protected override string GetBlockCode(ChamberHeatupFast block)
        {
            return string.Format(CultureInfo.InvariantCulture, "PRINTER_PARAM CHAMBER_TEMP={0}", block.GetTemperature());
        }
        protected override string GetBlockCode(ChamberHeatupSlow block)
        {
            return string.Format(CultureInfo.InvariantCulture, "PRINTER_PARAM CHAMBER_TEMP={0}", block.GetTemperature());
        }
        protected override string GetBlockCode(ChangeExtruder block)
        {
            // The feeder type is stored before anything is returned. Later Move and arc blocks
            // pass it to AddExtruderDistance and AddFeederDistance.
            SetCurrentFeederType(block.GetFeeder());
            string type = Enum.GetName(typeof(FeederType), block.GetFeeder());
            // A prime-only block asks for the PRIME macro. Otherwise the CHANGE_TO macro is used.
            // Both are built from the same feeder value and its FeederType name.
            if (block.IsOnlyPrime())
                return string.Format(CultureInfo.InvariantCulture, "T{0}_PRIME_{1}", block.GetFeeder(), type);
            else
                return string.Format(CultureInfo.InvariantCulture, "T{0}_CHANGE_TO_{1}", block.GetFeeder(), type);
        }
        protected override string GetBlockCode(Comment block)
        {
            string code = string.Empty;

            // Each name becomes its own "# " line. A block with no names yields an empty string.
            foreach (var name in block.GetNames())
            {
                code += "# " + name + "\\n";
            }
            return code;
        }
        protected override string GetBlockCode(CustomText block)
        {
            // Only trailing '\n' characters are trimmed, so a text ending in "\r\n" keeps its
            // '\r'. A single terminator is then appended, so extra trailing newlines in the text
            // never become blank lines.
            return block.GetText().TrimEnd("\n".ToCharArray()) + "\\n";
        }
        protected override string GetBlockCode(Cut block)
        {
            StringBuilder newCode = new StringBuilder();
            // AppendLine("") puts Environment.NewLine before the cut code, so the code starts on a
            // fresh line. Trailing '\n' characters are trimmed and no terminator is added after
            // it.
            newCode.AppendLine("");
            newCode.Append(block.GetCode().TrimEnd("\n".ToCharArray()));
            return newCode.ToString();
        }
        protected override string GetBlockCode(Delay block)
        {
            // The milliseconds are written as the dwell time of the pause.
            return string.Format(CultureInfo.InvariantCulture, "G4 P{0}", block.GetMiliseconds());
        }
        protected override string GetBlockCode(CurrentEntityType block)
        {
            // The entity type is stored before the switch, so it is recorded even when the default
            // branch throws. Move, arc and travel blocks later read the slot of this entity
            // through GetCurrentEntityTypeSlot.
            SetCurrentEntityType(block.GetEntity());
            switch (block.GetEntity())
            {
                case GCode.SlicingEntities.PrintEntityBase.PrintEntityType.FanOn:
                    return ";TYPE:Custom";
                case GCode.SlicingEntities.PrintEntityBase.PrintEntityType.HeatupBed:
                    return ";TYPE:Custom";
                case GCode.SlicingEntities.PrintEntityBase.PrintEntityType.HeatupChamber:
                    return ";TYPE:Custom";
                case GCode.SlicingEntities.PrintEntityBase.PrintEntityType.Home:
                    return ";TYPE:Custom";
                case GCode.SlicingEntities.PrintEntityBase.PrintEntityType.HomeAfterInterrupt:
                    return ";TYPE:Custom";
                case GCode.SlicingEntities.PrintEntityBase.PrintEntityType.JerkChange:
                    return ";TYPE:Custom";
                // Move, arc, travel, pre/post-print and SetExtruderMode entities map to
                // ";TYPE:Move". Perimeter and Retract keep their own names. Every other listed
                // value maps to ";TYPE:Custom".
                case GCode.SlicingEntities.PrintEntityBase.PrintEntityType.ModelMove:
                    return ";TYPE:Move";
                case GCode.SlicingEntities.PrintEntityBase.PrintEntityType.MoveInSlot:
                    return ";TYPE:Move";
                case GCode.SlicingEntities.PrintEntityBase.PrintEntityType.None:
                    return ";TYPE:Custom";
                case GCode.SlicingEntities.PrintEntityBase.PrintEntityType.Parking:
                    return ";TYPE:Custom";
                case GCode.SlicingEntities.PrintEntityBase.PrintEntityType.Perimeter:
                    return ";TYPE:Perimeter";
                case GCode.SlicingEntities.PrintEntityBase.PrintEntityType.PostPrintMove:
                    return ";TYPE:Move";
                case GCode.SlicingEntities.PrintEntityBase.PrintEntityType.PrePrintMove:
                    return ";TYPE:Move";
                case GCode.SlicingEntities.PrintEntityBase.PrintEntityType.Retract:
                    return ";TYPE:Retract";
                case GCode.SlicingEntities.PrintEntityBase.PrintEntityType.SetAbsolutePositioning:
                    return ";TYPE:Custom";
                case GCode.SlicingEntities.PrintEntityBase.PrintEntityType.SetUnitsToMM:
                    return ";TYPE:Custom";
                case GCode.SlicingEntities.PrintEntityBase.PrintEntityType.SetVelocity:
                    return ";TYPE:Custom";
                case GCode.SlicingEntities.PrintEntityBase.PrintEntityType.ExtruderHeatupFast:
                    return ";TYPE:Custom";
                case GCode.SlicingEntities.PrintEntityBase.PrintEntityType.ExtruderHeatupSlow:
                    return ";TYPE:Custom";
                case GCode.SlicingEntities.PrintEntityBase.PrintEntityType.ChangeExtruder:
                    return ";TYPE:Custom";
                case GCode.SlicingEntities.PrintEntityBase.PrintEntityType.ModelArcMove:
                    return ";TYPE:Move";
                case GCode.SlicingEntities.PrintEntityBase.PrintEntityType.ArcMoveInSlot:
                    return ";TYPE:Move";
                case GCode.SlicingEntities.PrintEntityBase.PrintEntityType.ResetExtrusion:
                    return ";TYPE:Custom";
                case GCode.SlicingEntities.PrintEntityBase.PrintEntityType.ModelTravel:
                    return ";TYPE:Move";
                case GCode.SlicingEntities.PrintEntityBase.PrintEntityType.MoveTravel:
                    return ";TYPE:Move";
                case GCode.SlicingEntities.PrintEntityBase.PrintEntityType.SetExtruderMode:
                    return ";TYPE:Move";
                default:
                    // Any entity type not listed above throws instead of writing a type line.
                    throw new Exception(";TYPE:Custom detected");
            }
        }
        /// <summary>
        /// Writes a G1 with a feed word and extrusion words only, with no X/Y/Z words, so the
        /// stored extruder position is left untouched. The slot comes from the block itself, not
        /// from the current entity type.
        /// </summary>
        protected override string GetBlockCode(Extrude block)
        {
            // 13 is the number of digits passed to AppendStr for extrusion values. Coordinates use
            // MICROMETER_STR_COUNT instead.
            int count = 13;
            StringBuilder newCode = new StringBuilder();
            SlotData slot = GetCurrentSlotData(block.GetSlot());
            SetCurrentVelocity(block.GetVelocity());
            // The running totals are updated before any word is written, so absolute mode writes
            // the totals after this block. For example, if distExtruder goes from 10 to 10.5,
            // absolute mode writes 10.5 and relative mode writes the offset 0.5.
            slot.AddExtruderDistance(block.GetOffsetX());
            slot.AddFeederDistance(block.GetOffsetZ());
            // The velocity is multiplied by 60 for the F word, so a velocity of 50 gives F3000.
            // This F word is written even when the velocity is unchanged.
            newCode.Append("G1 F" + block.GetVelocity() * 60);

            if (slot.slotType == SlotSlicingType.Feeder)
            {
                // Math.Abs means a negative offset still writes a word. Only offsets within 1e-7
                // of zero are left out. The move blocks instead test "> 8e-8", which also drops
                // negative amounts.
                if (Math.Abs(block.GetOffsetX()) > 1e-7)
                {
                    newCode.Append(" " + ExtruderCoordinate(slot, FeederType.FEEDER));
                    if (GetCurrentExtrusionMode() == GCode.FdmExtrusionMode.Relative)
                    {
                        StrBuilderExt.AppendStr(newCode, block.GetOffsetX(), count);
                    }
                    else if (GetCurrentExtrusionMode() == GCode.FdmExtrusionMode.Absolute)
                    {
                        StrBuilderExt.AppendStr(newCode, slot.distances.distExtruder, count);
                    }
                }
                if (Math.Abs(block.GetOffsetZ()) > 1e-7)
                {
                    // In a feeder slot the Z offset drives the NOZZLE word (T1), while the X
                    // offset drives the FEEDER word (T0).
                    newCode.Append(" " + ExtruderCoordinate(slot, FeederType.NOZZLE));
                    if (GetCurrentExtrusionMode() == GCode.FdmExtrusionMode.Relative)
                    {
                        StrBuilderExt.AppendStr(newCode, block.GetOffsetZ(), count);
                    }
                    else if (GetCurrentExtrusionMode() == GCode.FdmExtrusionMode.Absolute)
                    {
                        StrBuilderExt.AppendStr(newCode, slot.distances.distForFeeder, count);
                    }
                }
            }
            else if (slot.slotType == SlotSlicingType.NormalLiquid)
            {
                // A NormalLiquid slot always writes its T0 word, even for a zero offset. Slots of
                // any other type get no extrusion word at all.
                newCode.Append(" " + ExtruderCoordinate(slot, FeederType.FEEDER));
                if (GetCurrentExtrusionMode() == GCode.FdmExtrusionMode.Relative)
                {
                    StrBuilderExt.AppendStr(newCode, block.GetOffsetX(), count);
                }
                else if (GetCurrentExtrusionMode() == GCode.FdmExtrusionMode.Absolute)
                {
                    StrBuilderExt.AppendStr(newCode, slot.distances.distExtruder, count);
                }
            }
            newCode.Append("\\n");
            newCode.Append((char)count);

            return newCode.ToString();
        }
        protected override string GetBlockCode(ExtruderHeatupFast block)
        {
            // The slot data is looked up only for its slotNumber. The block's slot key is not
            // written directly.
            var slot = GetCurrentSlotData(block.GetSlot());
            // The slot number is the first argument and fills the brackets, and the temperature is
            // the second and follows the equals sign.
            return string.Format(CultureInfo.InvariantCulture, "PRINTER_PARAM NOZZLE_TEMP[{0}]={1}", slot.slotNumber, block.GetTemperature());
        }
        protected override string GetBlockCode(ExtruderHeatupSlow block)
        {
            var slot = GetCurrentSlotData(block.GetSlot());
            // Slow heating writes the same line as fast heating.
            return string.Format(CultureInfo.InvariantCulture, "PRINTER_PARAM NOZZLE_TEMP[{0}]={1}", slot.slotNumber, block.GetTemperature());
        }
        protected override string GetBlockCode(FanOn block)
        {
            var fan = GetCurrentFanData(block.GetFeeder());
            // The speed is scaled to the 0–255 range, so 100 becomes 255 and 0 stays 0. The scaled
            // value is kept on the fan data before being written with the fan's number as P.
            fan.inProcessFanSpeed = block.GetFanSpeed() * 255 / 100;
            return string.Format(CultureInfo.InvariantCulture, "M106 P{0} S{1}", fan.fanNumber, fan.inProcessFanSpeed);
        }
        protected override string GetBlockCode(Home block)
        {
            // The home point is stored as the current position, so the next move compares its axes
            // against home and leaves out any axis that already matches. The emitted command homes
            // X and Y only.
            SetCurrentExtruderPosition(GeometryConverter.ConvertPoint3DToScaledPoint(block.GetHome()));
            return "G28 X Y";
        }
        protected override string GetBlockCode(CurrentMacroLayer block)
        {
            StringBuilder newCode = new StringBuilder();
            // Writes the layer index and its height in one macro call.
            newCode.Append(string.Format(CultureInfo.InvariantCulture, "LOAD_LAYER CURRENT={0} Z={1}\\n",
                block.GetCurrentLayer(), block.GetCurrentLayerHeight()));

            return newCode.ToString();
        }
        protected override string GetBlockCode(LayersCount block)
        {
            StringBuilder newCode = new StringBuilder();
            // The layer count is read through GetCurrentLayer and written as MAX_LAYER.
            newCode.Append("PRINTER_PARAM MAX_LAYER="
                + block.GetCurrentLayer() + "\\n");

            return newCode.ToString();
        }
        protected override string GetBlockCode(Jerk block)
        {
            StringBuilder jerkCode = new StringBuilder();

            // Only the XY jerk is written, as the single key of this line.
            jerkCode.Append("SET_VELOCITY_LIMIT ");
            jerkCode.Append("SQUARE_CORNER_VELOCITY=");
            // The XY jerk is written under this key, with the micrometer number of digits.
            StrBuilderExt.AppendStr(jerkCode, block.GetJerkXY(), Constants.GeometryConstants.MICROMETER_STR_COUNT);
            jerkCode.Append("\\n");

            return jerkCode.ToString();
        }
        /// <summary>
        /// Builds a linear move. The block's point is converted to a ScaledPoint, divided by
        /// MICROMETERS_IN_1_MILLIMETERS, and shifted by the slot offset. Extrusion words follow,
        /// chosen by slot type and extrusion mode. The line ends with an F word only when the speed
        /// changed.
        /// </summary>
        protected override string GetBlockCode(Move block)
        {
            int count = 13;
            // The slot comes from the entity set by the last CurrentEntityType block, so that
            // block must be processed first.
            SlotData slot = GetCurrentSlotData(GetCurrentEntityTypeSlot());
            // The comparison happens before SetCurrentVelocity, so it sees the previous speed. A
            // difference within 1e-7 counts as unchanged, and no F word is written.
            bool velocityChanged = Math.Abs(GetCurrentVelocity() - block.GetVelocity()) > 1e-7;
            if (velocityChanged)
                SetCurrentVelocity(block.GetVelocity());
            // Both totals are updated before the words are written, using the feeder type stored
            // by the last ChangeExtruder block.
            slot.AddExtruderDistance(block.GetTransitionExtruder(), GetCurrentFeederType());
            slot.AddFeederDistance(block.GetPrintingExtruder(), GetCurrentFeederType());

            StringBuilder newCode = new StringBuilder();
            var p = GeometryConverter.ConvertPoint3DToScaledPoint(block.GetPoint());
            newCode.Append("G1");
            // GetXCode is used for all three axes. Its Item1 is the text to write, and Item2 is
            // compared against the stored position. An axis whose Item2 equals the stored value is
            // left out of the line.
            var xCode = GetXCode(p.X / Constants.GeometryConstants.MICROMETERS_IN_1_MILLIMETERS - slot.offsetX);
            if (xCode.Item2 != GetCurrentExtruderPosition().X)
            {
                newCode.Append(" X");
                newCode.Append(xCode.Item1);
                newCode.Append(" ");
            }
            var yCode = GetXCode(p.Y / Constants.GeometryConstants.MICROMETERS_IN_1_MILLIMETERS - slot.offsetY);
            if (yCode.Item2 != GetCurrentExtruderPosition().Y)
            {
                newCode.Append(" Y");
                newCode.Append(yCode.Item1);
                newCode.Append(" ");
            }
            var zCode = GetXCode(p.Z / Constants.GeometryConstants.MICROMETERS_IN_1_MILLIMETERS - slot.offsetZ);
            if (zCode.Item2 != GetCurrentExtruderPosition().Z)
            {
                newCode.Append(" Z");
                newCode.Append(zCode.Item1);
                newCode.Append(" ");
            }

            // In a feeder slot, T0 carries the transition amount and T1 the printing amount. Each
            // is written only when strictly above 8e-8, so zero or negative amounts add no word.
            if (slot.slotType == SlotSlicingType.Feeder)
            {
                if (block.GetTransitionExtruder() > 8e-8)
                {
                    newCode.Append(ExtruderCoordinate(slot, FeederType.FEEDER));
                    if (GetCurrentExtrusionMode() == GCode.FdmExtrusionMode.Relative)
                    {
                        StrBuilderExt.AppendStr(newCode, block.GetTransitionExtruder(), count);
                    }
                    else if (GetCurrentExtrusionMode() == GCode.FdmExtrusionMode.Absolute)
                    {
                        StrBuilderExt.AppendStr(newCode, slot.distances.distExtruder, count);
                    }
                    newCode.Append(" ");
                }
                if (block.GetPrintingExtruder() > 8e-8)
                {
                    newCode.Append(ExtruderCoordinate(slot, FeederType.NOZZLE));
                    if (GetCurrentExtrusionMode() == GCode.FdmExtrusionMode.Relative)
                    {
                        StrBuilderExt.AppendStr(newCode, block.GetPrintingExtruder(), count);
                    }
                    else if (GetCurrentExtrusionMode() == GCode.FdmExtrusionMode.Absolute)
                    {
                        StrBuilderExt.AppendStr(newCode, slot.distances.distForFeeder, count);
                    }
                    newCode.Append(" ");
                }
            }
            else if (slot.slotType == SlotSlicingType.NormalLiquid)
            {
                // A NormalLiquid slot always writes T0 with the transition amount, even when that
                // amount is zero.
                newCode.Append(ExtruderCoordinate(slot, FeederType.FEEDER));
                if (GetCurrentExtrusionMode() == GCode.FdmExtrusionMode.Relative)
                {
                    StrBuilderExt.AppendStr(newCode, block.GetTransitionExtruder(), count);
                }
                else if (GetCurrentExtrusionMode() == GCode.FdmExtrusionMode.Absolute)
                {
                    StrBuilderExt.AppendStr(newCode, slot.distances.distExtruder, count);
                }
                newCode.Append(" ");
            }
            // The position is stored only after all three axis comparisons. Storing it earlier
            // would make every axis compare equal to itself and be left out.
            SetCurrentExtruderPosition(new ScaledPoint(xCode.Item2, yCode.Item2, zCode.Item2));
            if (velocityChanged)
            {
                newCode.Append("F");
                // The feed is truncated to an int before formatting. For example, a velocity of
                // 33.335 gives 2000.1, which is written as F2000.
                StrBuilderExt.AppendStr(newCode, (int)(block.GetVelocity() * 60), Constants.GeometryConstants.MICROMETER_STR_COUNT);
                newCode.Append(" ");
            }
            return newCode.ToString();
        }
        /// <summary>
        /// Works like Move, except the point comes from ConvertToModelPathPointD. Its coordinates
        /// are used without dividing by MICROMETERS_IN_1_MILLIMETERS, and only the slot offset is
        /// subtracted.
        /// </summary>
        protected override string GetBlockCode(ModelMoveD block)
        {
            int count = 13;
            // As in Move, the slot follows the current entity type, and the speed is compared
            // before it is stored.
            SlotData slot = GetCurrentSlotData(GetCurrentEntityTypeSlot());
            bool velocityChanged = Math.Abs(GetCurrentVelocity() - block.GetVelocity()) > 1e-7;
            if (velocityChanged)
                SetCurrentVelocity(block.GetVelocity());
            slot.AddExtruderDistance(block.GetTransitionExtruder(), GetCurrentFeederType());
            slot.AddFeederDistance(block.GetPrintingExtruder(), GetCurrentFeederType());

            StringBuilder newCode = new StringBuilder();
            var p = block.GetPoint().ConvertToModelPathPointD();
            newCode.Append("G1");
            // Only an axis whose Item2 differs from the stored position gets a word.
            var xCode = GetXCode(p.X - slot.offsetX);
            if (xCode.Item2 != GetCurrentExtruderPosition().X)
            {
                newCode.Append(" X");
                newCode.Append(xCode.Item1);
                newCode.Append(" ");
            }
            var yCode = GetXCode(p.Y - slot.offsetY);
            if (yCode.Item2 != GetCurrentExtruderPosition().Y)
            {
                newCode.Append(" Y");
                newCode.Append(yCode.Item1);
                newCode.Append(" ");
            }
            var zCode = GetXCode(p.Z - slot.offsetZ);
            if (zCode.Item2 != GetCurrentExtruderPosition().Z)
            {
                newCode.Append(" Z");
                newCode.Append(zCode.Item1);
                newCode.Append(" ");
            }

            // The same extrusion rules as Move apply: feeder-slot words only above 8e-8, and a
            // NormalLiquid T0 word always.
            if (slot.slotType == SlotSlicingType.Feeder)
            {
                if (block.GetTransitionExtruder() > 8e-8)
                {
                    newCode.Append(ExtruderCoordinate(slot, FeederType.FEEDER));
                    if (GetCurrentExtrusionMode() == GCode.FdmExtrusionMode.Relative)
                    {
                        StrBuilderExt.AppendStr(newCode, block.GetTransitionExtruder(), count);
                    }
                    else if (GetCurrentExtrusionMode() == GCode.FdmExtrusionMode.Absolute)
                    {
                        StrBuilderExt.AppendStr(newCode, slot.distances.distExtruder, count);
                    }
                    newCode.Append(" ");
                }
                if (block.GetPrintingExtruder() > 8e-8)
                {
                    newCode.Append(ExtruderCoordinate(slot, FeederType.NOZZLE));
                    if (GetCurrentExtrusionMode() == GCode.FdmExtrusionMode.Relative)
                    {
                        StrBuilderExt.AppendStr(newCode, block.GetPrintingExtruder(), count);
                    }
                    else if (GetCurrentExtrusionMode() == GCode.FdmExtrusionMode.Absolute)
                    {
                        StrBuilderExt.AppendStr(newCode, slot.distances.distForFeeder, count);
                    }
                    newCode.Append(" ");
                }
            }
            else if (slot.slotType == SlotSlicingType.NormalLiquid)
            {
                newCode.Append(ExtruderCoordinate(slot, FeederType.FEEDER));
                if (GetCurrentExtrusionMode() == GCode.FdmExtrusionMode.Relative)
                {
                    StrBuilderExt.AppendStr(newCode, block.GetTransitionExtruder(), count);
                }
                else if (GetCurrentExtrusionMode() == GCode.FdmExtrusionMode.Absolute)
                {
                    StrBuilderExt.AppendStr(newCode, slot.distances.distExtruder, count);
                }
                newCode.Append(" ");
            }
            // The new position is stored after the comparisons so the next move can leave out
            // unchanged axes.
            SetCurrentExtruderPosition(new ScaledPoint(xCode.Item2, yCode.Item2, zCode.Item2));
            if (velocityChanged)
            {
                newCode.Append("F");
                StrBuilderExt.AppendStr(newCode, (int)(block.GetVelocity() * 60), Constants.GeometryConstants.MICROMETER_STR_COUNT);
                newCode.Append(" ");
            }
            return newCode.ToString();
        }
        protected override string GetBlockCode(ArcMove block)
        {
            int count = 13;
            SlotData slot = GetCurrentSlotData(GetCurrentEntityTypeSlot());
            bool velocityChanged = Math.Abs(GetCurrentVelocity() - block.GetVelocity()) > 1e-7;
            if (velocityChanged)
                SetCurrentVelocity(block.GetVelocity());
            slot.AddExtruderDistance(block.GetTransitionExtruder(), GetCurrentFeederType());
            slot.AddFeederDistance(block.GetPrintingExtruder(), GetCurrentFeederType());

            StringBuilder newCode = new StringBuilder();
            var p = block.GetEndPoint();
            newCode.Append(block.GetDirection() == ArcDirection.Clockwise ? "G2" : "G3");
            var pX = p.X / Constants.GeometryConstants.MICROMETERS_IN_1_MILLIMETERS - slot.offsetX;
            // The millimetre value is scaled back and truncated to an int so it can be compared
            // with the stored position. The word itself is written from the untruncated millimetre
            // value.
            int xCode = (int)(pX * Constants.GeometryConstants.MICROMETERS_IN_1_MILLIMETERS);
            if (xCode != GetCurrentExtruderPosition().X)
            {
                newCode.Append(" X");
                StrBuilderExt.AppendStr(newCode, pX, Constants.GeometryConstants.MICROMETER_STR_COUNT);
                newCode.Append(" ");
            }
            var pY = p.Y / Constants.GeometryConstants.MICROMETERS_IN_1_MILLIMETERS - slot.offsetY;
            int yCode = (int)(pY * Constants.GeometryConstants.MICROMETERS_IN_1_MILLIMETERS);
            if (yCode != GetCurrentExtruderPosition().Y)
            {
                newCode.Append(" Y");
                StrBuilderExt.AppendStr(newCode, pY, Constants.GeometryConstants.MICROMETER_STR_COUNT);
                newCode.Append(" ");
            }
            var pZ = p.Z / Constants.GeometryConstants.MICROMETERS_IN_1_MILLIMETERS - slot.offsetZ;
            int zCode = (int)(pZ * Constants.GeometryConstants.MICROMETERS_IN_1_MILLIMETERS);
            if (zCode != GetCurrentExtruderPosition().Z)
            {
                newCode.Append(" Z");
                StrBuilderExt.AppendStr(newCode, pZ, Constants.GeometryConstants.MICROMETER_STR_COUNT);
                newCode.Append(" ");
            }

            var pStart = block.GetStartPoint();
            var pCenter = block.GetCenterPoint();
            // pX and pY are reused for the I/J offsets once the axis words are written. These
            // offsets are divided into millimetres just as the end point is.
            pX = (pCenter.X - pStart.X) / Constants.GeometryConstants.MICROMETERS_IN_1_MILLIMETERS;
            pY = (pCenter.Y - pStart.Y) / Constants.GeometryConstants.MICROMETERS_IN_1_MILLIMETERS;
            {
                newCode.Append(" I");
                StrBuilderExt.AppendStr(newCode, pX, Constants.GeometryConstants.MICROMETER_STR_COUNT);
                newCode.Append(" ");
                newCode.Append(" J");
                StrBuilderExt.AppendStr(newCode, pY, Constants.GeometryConstants.MICROMETER_STR_COUNT);
                newCode.Append(" ");
            }

            // Arcs write the extruder words as linear moves do: a FEEDER word for liquid slots, and
            // FEEDER and NOZZLE words above 8e-8 for feeder slots.
            if (slot.slotType == SlotSlicingType.NormalLiquid)
            {
                newCode.Append(ExtruderCoordinate(slot, FeederType.FEEDER));
                if (GetCurrentExtrusionMode() == GCode.FdmExtrusionMode.Relative)
                {
                    StrBuilderExt.AppendStr(newCode, block.GetTransitionExtruder(), count);
                }
                else if (GetCurrentExtrusionMode() == GCode.FdmExtrusionMode.Absolute)
                {
                    StrBuilderExt.AppendStr(newCode, slot.distances.distExtruder, count);
                }
                newCode.Append(" ");
            }
            else if (slot.slotType == SlotSlicingType.Feeder)
            {
                AppendFeederExtrusion(newCode, slot, block.GetTransitionExtruder(), block.GetPrintingExtruder(), count);
            }
            // The stored position is replaced only when it differs from the block's end point.
            // When it is replaced, the truncated codes computed above are used.
            if (GetCurrentExtruderPosition() != block.GetEndPoint())
                SetCurrentExtruderPosition(new ScaledPoint(xCode, yCode, zCode));
            if (velocityChanged)
            {
                // As in Move, the F word goes last and only when the speed changed.
                newCode.Append("F");
                StrBuilderExt.AppendStr(newCode, (int)(block.GetVelocity() * 60), Constants.GeometryConstants.MICROMETER_STR_COUNT);
                newCode.Append(" ");
            }
            return newCode.ToString();
        }
        /// <summary>
        /// Works like ArcMove, but the end point goes through GetXCode without division. The I/J
        /// offsets are written as the raw center-minus-start differences.
        /// </summary>
        protected override string GetBlockCode(ModelArcMoveD block)
        {
            int count = 13;
            SlotData slot = GetCurrentSlotData(GetCurrentEntityTypeSlot());
            bool velocityChanged = Math.Abs(GetCurrentVelocity() - block.GetVelocity()) > 1e-7;
            if (velocityChanged)
                SetCurrentVelocity(block.GetVelocity());
            slot.AddExtruderDistance(block.GetTransitionExtruder(), GetCurrentFeederType());
            slot.AddFeederDistance(block.GetPrintingExtruder(), GetCurrentFeederType());

            StringBuilder newCode = new StringBuilder();
            var p = block.GetEndPoint();
            newCode.Append(block.GetDirection() == ArcDirection.Clockwise ? "G2" : "G3");
            var xCode = GetXCode(p.X - slot.offsetX);
            if (xCode.Item2 != GetCurrentExtruderPosition().X)
            {
                newCode.Append(" X");
                newCode.Append(xCode.Item1);
                newCode.Append(" ");
            }
            var yCode = GetXCode(p.Y - slot.offsetY);
            if (yCode.Item2 != GetCurrentExtruderPosition().Y)
            {
                newCode.Append(" Y");
                newCode.Append(yCode.Item1);
                newCode.Append(" ");
            }
            var zCode = GetXCode(p.Z - slot.offsetZ);
            if (zCode.Item2 != GetCurrentExtruderPosition().Z)
            {
                newCode.Append(" Z");
                newCode.Append(zCode.Item1);
                newCode.Append(" ");
            }

            var pStart = block.GetStartPoint();
            var pCenter = block.GetCenterPoint();
            // These differences are not divided by MICROMETERS_IN_1_MILLIMETERS before being
            // written.
            double dX = pCenter.X - pStart.X;
            double dY = pCenter.Y - pStart.Y;
            {
                newCode.Append(" I");
                StrBuilderExt.AppendStr(newCode, dX, Constants.GeometryConstants.MICROMETER_STR_COUNT);
                newCode.Append(" ");
                newCode.Append(" J");
                StrBuilderExt.AppendStr(newCode, dY, Constants.GeometryConstants.MICROMETER_STR_COUNT);
                newCode.Append(" ");
            }

            // A NormalLiquid slot always writes its T0 word. A feeder slot hands both amounts to
            // AppendFeederExtrusion.
            if (slot.slotType == SlotSlicingType.NormalLiquid)
            {
                newCode.Append(ExtruderCoordinate(slot, FeederType.FEEDER));
                if (GetCurrentExtrusionMode() == GCode.FdmExtrusionMode.Relative)
                {
                    StrBuilderExt.AppendStr(newCode, block.GetTransitionExtruder(), count);
                }
                else if (GetCurrentExtrusionMode() == GCode.FdmExtrusionMode.Absolute)
                {
                    StrBuilderExt.AppendStr(newCode, slot.distances.distExtruder, count);
                }
                newCode.Append(" ");
            }
            else if (slot.slotType == SlotSlicingType.Feeder)
            {
                AppendFeederExtrusion(newCode, slot, block.GetTransitionExtruder(), block.GetPrintingExtruder(), count);
            }
            // The position is stored unconditionally here, unlike in ArcMove.
            SetCurrentExtruderPosition(new ScaledPoint(xCode.Item2, yCode.Item2, zCode.Item2));
            if (velocityChanged)
            {
                newCode.Append("F");
                StrBuilderExt.AppendStr(newCode, (int)(block.GetVelocity() * 60), Constants.GeometryConstants.MICROMETER_STR_COUNT);
                newCode.Append(" ");
            }
            return newCode.ToString();
        }
        /// <summary>
        /// The FEEDER and NOZZLE words of an arc in a feeder slot, as linear moves write them: each
        /// only above 8e-8.
        /// </summary>
        private void AppendFeederExtrusion(StringBuilder newCode, SlotData slot, double transitionExtruder, double printingExtruder, int count)
        {
            // The check is strictly greater than, so a zero or negative transition amount writes
            // no FEEDER word.
            if (transitionExtruder > 8e-8)
            {
                newCode.Append(ExtruderCoordinate(slot, FeederType.FEEDER));
                if (GetCurrentExtrusionMode() == GCode.FdmExtrusionMode.Relative)
                {
                    StrBuilderExt.AppendStr(newCode, transitionExtruder, count);
                }
                else if (GetCurrentExtrusionMode() == GCode.FdmExtrusionMode.Absolute)
                {
                    // In absolute mode the slot total is written. The caller has already updated
                    // it with this block's amounts.
                    StrBuilderExt.AppendStr(newCode, slot.distances.distExtruder, count);
                }
                newCode.Append(" ");
            }
            if (printingExtruder > 8e-8)
            {
                newCode.Append(ExtruderCoordinate(slot, FeederType.NOZZLE));
                if (GetCurrentExtrusionMode() == GCode.FdmExtrusionMode.Relative)
                {
                    StrBuilderExt.AppendStr(newCode, printingExtruder, count);
                }
                else if (GetCurrentExtrusionMode() == GCode.FdmExtrusionMode.Absolute)
                {
                    StrBuilderExt.AppendStr(newCode, slot.distances.distForFeeder, count);
                }
                newCode.Append(" ");
            }
        }

        protected override string GetBlockCode(Parking block)
        {
            var newCode = new StringBuilder();
            // The parking macro ends with Environment.NewLine, while most other blocks add no
            // terminator of their own.
            newCode.Append("PARKING" + Environment.NewLine);
            return newCode.ToString();
        }
        protected override string GetBlockCode(Unparking block)
        {
            var newCode = new StringBuilder();
            newCode.Append("UNPARKING" + Environment.NewLine);
            return newCode.ToString();
        }
        protected override string GetBlockCode(EndReinforcedPolygon block)
        {
            // Reinforced polygon start and end markers produce no output.
            return "";
        }
        protected override string GetBlockCode(StartReinforcedPolygon block)
        {
            return "";
        }
        protected override string GetBlockCode(ResetExtrusion block)
        {
            // Resetting only matters in absolute mode. In relative mode each word is already a
            // delta, so nothing is written and the totals are kept.
            if (GetCurrentExtrusionMode() == GCode.FdmExtrusionMode.Absolute)
            {
                SlotData slot = GetCurrentSlotData(block.GetSlot());
                if (slot.slotType == SlotSlicingType.Feeder)
                {
                    // In a feeder slot the feeder type picks which total is reset and which T word
                    // G92 sets to 0. Any other feeder type gives an empty string.
                    if (block.GetFeederType() == FeederType.FEEDER)
                    {
                        // The internal total is zeroed together with the G92 line, so the next
                        // absolute value counts from the same zero as the printer.
                        slot.ResetExtruderDistance();
                        return "G92" + ExtruderCoordinate(slot, FeederType.FEEDER) + " 0" + Environment.NewLine;
                    }
                    if (block.GetFeederType() == FeederType.NOZZLE)
                    {
                        slot.ResetFeederDistance();
                        return "G92" + ExtruderCoordinate(slot, FeederType.NOZZLE) + " 0" + Environment.NewLine;
                    }
                }
                else if (slot.slotType == SlotSlicingType.NormalLiquid)
                {
                    // A NormalLiquid slot always resets the extruder total on T0, whatever feeder
                    // type the block names.
                    slot.ResetExtruderDistance();
                    return "G92" + ExtruderCoordinate(slot, FeederType.FEEDER) + " 0" + Environment.NewLine;
                }
            }
            return "";
        }
        protected override string GetBlockCode(Retract block)
        {
            int count = 13;
            SlotData slot = GetCurrentSlotData(block.GetSlot());
            // The speed is stored when it changes, but the F word below is written on every
            // retract line regardless.
            if (Math.Abs(GetCurrentVelocity() - block.GetVelocity()) > 1e-7)
                SetCurrentVelocity(block.GetVelocity());
            // Nothing is written unless the retract amount is strictly above 8e-8.
            if (block.GetValue() > 8e-8)
            {
                // The amount is subtracted from the extruder total. In relative mode the negated
                // amount is written, so a retract of 1.5 writes -1.5 after T0. In absolute mode
                // the lowered total is written.
                slot.AddExtruderDistance(-block.GetValue());

                StringBuilder newCode = new StringBuilder();
                switch (slot.slotType)
                {
                    case SlotSlicingType.Feeder:
                        newCode.Append("G1 F");
                        // Unlike the move blocks, the feed here is not truncated to an int before
                        // formatting.
                        StrBuilderExt.AppendStr(newCode, block.GetVelocity() * 60, Constants.GeometryConstants.MICROMETER_STR_COUNT);
                        newCode.Append(" " + ExtruderCoordinate(slot, FeederType.FEEDER));
                        if (GetCurrentExtrusionMode() == GCode.FdmExtrusionMode.Relative)
                        {
                            StrBuilderExt.AppendStr(newCode, -block.GetValue(), count);
                        }
                        else if (GetCurrentExtrusionMode() == GCode.FdmExtrusionMode.Absolute)
                        {
                            StrBuilderExt.AppendStr(newCode, slot.distances.distExtruder, count);
                        }
                        break;
                    case SlotSlicingType.NormalLiquid:
                        newCode.Append("G1 F");
                        StrBuilderExt.AppendStr(newCode, block.GetVelocity() * 60, Constants.GeometryConstants.MICROMETER_STR_COUNT);
                        newCode.Append(" " + ExtruderCoordinate(slot, FeederType.FEEDER));
                        if (GetCurrentExtrusionMode() == GCode.FdmExtrusionMode.Relative)
                        {
                            StrBuilderExt.AppendStr(newCode, -block.GetValue(), count);
                        }
                        else if (GetCurrentExtrusionMode() == GCode.FdmExtrusionMode.Absolute)
                        {
                            StrBuilderExt.AppendStr(newCode, slot.distances.distExtruder, count);
                        }
                        break;
                    default:
                        return string.Empty;
                }
                newCode.Append(" ");
                newCode.Append("\\n");

                return newCode.ToString();
            }
            return string.Empty;
        }
        protected override string GetBlockCode(SetExtruderMode block)
        {
            // The mode is stored before being checked, so it is recorded even when the else branch
            // throws. M83 selects relative extrusion and M82 absolute.
            SetCurrentExtrusionMode(block.GetMode());
            if (block.GetMode() == GCode.FdmExtrusionMode.Relative)
            {
                return "M83" + Environment.NewLine;
            }
            else if (block.GetMode() == GCode.FdmExtrusionMode.Absolute)
            {
                return "M82" + Environment.NewLine;
            }
            else
            {
                throw new Exception("Error in SetExtruderMode");
            }
        }
        protected override string GetBlockCode(SetAbsolutePositioning block)
        {
            // G90 is absolute positioning and G21 sets units to millimetres.
            return "G90" + Environment.NewLine;
        }
        protected override string GetBlockCode(SetUnitsToMM block)
        {
            return "G21" + Environment.NewLine;
        }
        protected override string GetBlockCode(SynchronizeMotions block)
        {
            // M400 waits for all queued moves to finish.
            return "M400" + Environment.NewLine;
        }
        /// <summary>
        /// Builds a travel: G1 when the block carries material and G0 otherwise. No extrusion words
        /// are written and the running totals are untouched.
        /// </summary>
        protected override string GetBlockCode(Travel block)
        {
            // The slot comes from the current entity type. Only its offsets are used here.
            SlotData slot = GetCurrentSlotData(GetCurrentEntityTypeSlot());
            if (Math.Abs(GetCurrentVelocity() - block.GetVelocity()) > 1e-7)
                SetCurrentVelocity(block.GetVelocity());

            StringBuilder newCode = new StringBuilder();
            var p = GeometryConverter.ConvertPoint3DToScaledPoint(block.GetPoint());
            newCode.Append((block.WithMaterial()) ? "G1" : "G0");
            var pX = p.X / Constants.GeometryConstants.MICROMETERS_IN_1_MILLIMETERS - slot.offsetX;
            // The axis value is truncated to an int so it can be compared with the stored
            // position. An axis that matches the stored position is left out.
            int xCode = (int)(pX * Constants.GeometryConstants.MICROMETERS_IN_1_MILLIMETERS);
            if (xCode != GetCurrentExtruderPosition().X)
            {
                newCode.Append(" X");
                StrBuilderExt.AppendStr(newCode, pX, Constants.GeometryConstants.MICROMETER_STR_COUNT);
                newCode.Append(" ");
            }
            var pY = p.Y / Constants.GeometryConstants.MICROMETERS_IN_1_MILLIMETERS - slot.offsetY;
            int yCode = (int)(pY * Constants.GeometryConstants.MICROMETERS_IN_1_MILLIMETERS);
            if (yCode != GetCurrentExtruderPosition().Y)
            {
                newCode.Append(" Y");
                StrBuilderExt.AppendStr(newCode, pY, Constants.GeometryConstants.MICROMETER_STR_COUNT);
                newCode.Append(" ");
            }
            var pZ = p.Z / Constants.GeometryConstants.MICROMETERS_IN_1_MILLIMETERS - slot.offsetZ;
            int zCode = (int)(pZ * Constants.GeometryConstants.MICROMETERS_IN_1_MILLIMETERS);
            if (zCode != GetCurrentExtruderPosition().Z)
            {
                newCode.Append(" Z");
                StrBuilderExt.AppendStr(newCode, pZ, Constants.GeometryConstants.MICROMETER_STR_COUNT);
                newCode.Append(" ");
            }
            // Unlike Move, the F word is always written here, even when the speed is unchanged.
            newCode.Append(" ");
            newCode.Append("F");
            StrBuilderExt.AppendStr(newCode, (int)(block.GetVelocity() * 60), Constants.GeometryConstants.MICROMETER_STR_COUNT);

            // The stored position gets the truncated codes, so the next block compares against the
            // same integers.
            SetCurrentExtruderPosition(new ScaledPoint(xCode, yCode, zCode));
            return newCode.ToString();
        }
        /// <summary>
        /// Works like Travel, but uses model-path coordinates through GetXCode without division by
        /// MICROMETERS_IN_1_MILLIMETERS.
        /// </summary>
        protected override string GetBlockCode(ModelTravelD block)
        {
            SlotData slot = GetCurrentSlotData(GetCurrentEntityTypeSlot());
            if (Math.Abs(GetCurrentVelocity() - block.GetVelocity()) > 1e-7)
                SetCurrentVelocity(block.GetVelocity());

            StringBuilder newCode = new StringBuilder();
            var p = block.GetPoint().ConvertToModelPathPointD();
            newCode.Append((block.WithMaterial()) ? "G1" : "G0");
            var xCode = GetXCode(p.X - slot.offsetX);
            if (xCode.Item2 != GetCurrentExtruderPosition().X)
            {
                newCode.Append(" X");
                newCode.Append(xCode.Item1);
                newCode.Append(" ");
            }
            var yCode = GetXCode(p.Y - slot.offsetY);
            if (yCode.Item2 != GetCurrentExtruderPosition().Y)
            {
                newCode.Append(" Y");
                newCode.Append(yCode.Item1);
                newCode.Append(" ");
            }
            var zCode = GetXCode(p.Z - slot.offsetZ);
            if (zCode.Item2 != GetCurrentExtruderPosition().Z)
            {
                newCode.Append(" Z");
                newCode.Append(zCode.Item1);
                newCode.Append(" ");
            }
            // As in Travel, the F word is always written.
            newCode.Append(" ");
            newCode.Append("F");
            StrBuilderExt.AppendStr(newCode, (int)(block.GetVelocity() * 60), Constants.GeometryConstants.MICROMETER_STR_COUNT);

            SetCurrentExtruderPosition(new ScaledPoint(xCode.Item2, yCode.Item2, zCode.Item2));
            return newCode.ToString();
        }
        /// <summary>
        /// Maps a slot and feeder kind to a T word. In either slot type the FEEDER kind maps to T0,
        /// and in a feeder slot NOZZLE maps to T1. Every other pairing throws, for example a
        /// NormalLiquid slot asked for NOZZLE.
        /// </summary>
        protected override string ExtruderCoordinate(SlotData slot, FeederType feederType)
        {
            string coordinate = null;

            if (slot.slotType == SlotSlicingType.NormalLiquid)
            {
                if (FeederType.FEEDER == feederType)
                {
                    coordinate = "T0";
                }
            }
            else if (slot.slotType == SlotSlicingType.Feeder)
            {
                if (FeederType.NOZZLE == feederType)
                {
                    coordinate = "T1";
                }
                if (FeederType.FEEDER == feederType)
                {
                    coordinate = "T0";
                }
            }

            if (coordinate == null)
            {
                // The exception message names the slot number, slot type and feeder type that had
                // no mapping.
                throw new Exception(string.Format("Incorrect coordinate: T{0} {1} {2}", slot.slotNumber, slot.slotType, feederType));
            }

            return coordinate;
        }
    }
}
