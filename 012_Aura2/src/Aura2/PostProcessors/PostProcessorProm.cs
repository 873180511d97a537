/*
 * Turns print blocks into G-code text, with one GetBlockCode overload per block type, each
 * returning the text for its block and updating the shared Slice state as it goes. That state
 * holds the active extruder slot, the current feed rate, the absolute or relative extrusion mode
 * and the last written scaled position. Blocks must therefore be handled in print order: motion
 * blocks leave out axes that match the stored position, most leave out an unchanged feed rate, and
 * extrusion values depend on earlier totals. ExtruderCoordinate maps an extruder and feeder to its
 * axis letter. The FeederCoordinate helpers emit a feeder line and zero a slot's running total
 * whenever NextCycleIncreasesRemain finds that the next step would wrap it.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Models.Entities.PrintData;
using Aura2.Aura.Models.Enums;
using Aura2.Geometry;
using Aura2.PostProcessors.Blocks;
using System;
using System.Globalization;
using System.Text;
using RelativeMode = Aura2.Aura.Models.Enums.CoordinateMode;

namespace Aura2.PostProcessors
{
	/// <summary>
	/// All position, feed-rate and extrusion tracking lives on the inherited Slice, so each block's
	/// output depends on every block processed before it.
	/// </summary>
	public class PostProcessorProm:PostProcessor
	{
		/// <summary>
		/// The fast heat-up variants emit the waiting M-codes (M191, M190) and the slow variants
		/// the non-waiting ones (M141, M140); each temperature is written as the block value's
		/// default text.
		/// </summary>
		protected override string GetBlockCode(ChamberHeatupFast block)=>string.Format(CultureInfo.InvariantCulture, $"M191 S{block.ChamberTemperature}\n");
		protected override string GetBlockCode(ChamberHeatupSlow block)=>string.Format(CultureInfo.InvariantCulture, $"M141 S{block.ChamberTemperature}\n");
		protected override string GetBlockCode(BedHeatupFast block)=>string.Format(CultureInfo.InvariantCulture, $"M190 S{block.BedTemperature}\n");
		protected override string GetBlockCode(BedHeatupSlow block)=>string.Format(CultureInfo.InvariantCulture, $"M140 S{block.BedTemperature}\n");
		/// <summary>
		/// Makes block.SlotId the active slot, which later Move, ArcMove and Travel blocks read to
		/// pick their offsets and totals. The tool number is the zero-based ExtruderId plus one, so
		/// ExtruderId 0 prints 1. The feeder name comes from Enum.GetName, which yields null, and
		/// so prints nothing, when block.Value is not a defined FeederType.
		/// </summary>
		protected override string GetBlockCode(Blocks.ChangeExtruder block)
		{
			Slice.CurrentExtruderSlotId=block.SlotId;
			var z=Slice.GetExtruderById(block.SlotId).ExtruderId+1;
			var feederType=Enum.GetName(typeof(FeederType), block.Value);
			return string.Format(CultureInfo.InvariantCulture, $"{StringTable.GetFormatString(7824)}{z}{StringTable.GetFormatString(7818)}{feederType}");
		}
		private const int angScale = 100000;
		/// <summary>
		/// Each entry in block.Text becomes its own line, opened by a newline and a ';' and closed
		/// by the table suffix; an empty Text gives an empty string.
		/// </summary>
		protected override string GetBlockCode(Blocks.Comment block)
		{
			string comment = string.Empty;
			foreach(var item in block.Text)
				comment += $"\n;{item}{StringTable.GetFormatString(7914)}";
			return comment;
		}
		/// <summary>
		/// Trailing newlines are trimmed and exactly one is added back, so "G1 X1" with two, one or
		/// no trailing newlines always comes out with exactly one.
		/// </summary>
		protected override string GetBlockCode(CustomText block)=>$"{block.Commands.TrimEnd('\n')}\n";
		/// <summary>
		/// The table header line comes first, then the block's commands with trailing newlines
		/// removed; unlike CustomText, no newline is appended after them.
		/// </summary>
		protected override string GetBlockCode(Blocks.Cut block)
		{
			var sb=new StringBuilder();
			sb.AppendLine(StringTable.GetFormatString(7906));
			sb.Append(block.Commands.TrimEnd('\n'));
			return sb.ToString();
		}
		/// <summary>
		/// Stores the entity type in Slice before mapping it, so the state changes even when the
		/// method then throws. Undefined, Marker and ExtrudeSpot produce no text, and any type not
		/// listed raises an exception, so a new EntityType member needs a branch here.
		/// </summary>
		protected override string GetBlockCode(CurrentEntityType block)
		{
			Slice.CurrentEntityType=block.EntityType;
			if(block.EntityType==EntityType.Shell)
				return $";TYPE:WALL-OUTER\n";
			else if(block.EntityType==EntityType.Infill)
				return $";TYPE:FILL\n";
			else if(block.EntityType==EntityType.HorizontalSolid)
				return $";TYPE:SKIN\n";
			else if(block.EntityType==EntityType.VerticalTravel)
				return $";TYPE:MOVE VERTICALLY\n";
			else if(block.EntityType==EntityType.Boundary)
				return $";TYPE:WALL-INNER\n";
			else if(block.EntityType==EntityType.Collide)
				return $";TYPE:STOP-COLLIDE\n";
			else if(block.EntityType==EntityType.AdhesionBrim)
				return $";TYPE:BRIM\n";
			else if(block.EntityType==EntityType.AdhesionLayer)
				return $";TYPE:\n";
			else if(block.EntityType==EntityType.AdhesionSkirt)
				return $";TYPE:SKIRT\n";
			else if(block.EntityType==EntityType.Support)
				return StringTable.GetFormatString(6560);
			else if(block.EntityType==EntityType.SupportInterface)
				return StringTable.GetFormatString(6547);
			else if(block.EntityType==EntityType.Raft)
				return StringTable.GetFormatString(6530);
			else if(block.EntityType==EntityType.Travel)
				return StringTable.GetFormatString(6645);
			else if(block.EntityType==EntityType.Bridge)
				return StringTable.GetFormatString(6606);
			else if(block.EntityType==EntityType.Ironing)
				return StringTable.GetFormatString(6434);
			else if(block.EntityType==EntityType.PrimeTower)
				return StringTable.GetFormatString(6410);
			else if(block.EntityType==EntityType.Wipe)
				return StringTable.GetFormatString(6517);
			else if(block.EntityType==EntityType.Composite)
				return StringTable.GetFormatString(6472);
			else if(block.EntityType==EntityType.CompositeInfill)
				return StringTable.GetFormatString(6320);
			else if(block.EntityType==EntityType.Retraction)
				return StringTable.GetFormatString(6308);
			else if(block.EntityType==EntityType.Seam)
				return StringTable.GetFormatString(6287);
			else if(block.EntityType==EntityType.Overhang)
				return StringTable.GetFormatString(6387);
			else if(block.EntityType==EntityType.Perimeter)
				return StringTable.GetFormatString(6382);
			else if(block.EntityType==EntityType.Undefined)
				return "";
			else if(block.EntityType==EntityType.Marker)
				return "";
			else if(block.EntityType==EntityType.ExtrudeSpot)
				return "";
			else throw new Exception($"Unknown block.EntityType");
		}
		/// <summary>
		/// Period is written with at most three decimals and no trailing zeros: 1.5 gives "g4
		/// P1.5", 2.0 gives "g4 P2" and 0.12345 gives "g4 P0.123".
		/// </summary>
		protected override string GetBlockCode(Delay block)=>string.Format(CultureInfo.InvariantCulture, "g4 P{0:0.###}\n", block.Period);
		/// <summary>
		/// Emits an extrusion-only command for the block's own SlotId rather than the active slot.
		/// FeederCoordinate runs before the totals grow, so a total about to wrap is reset first
		/// and the step then starts from zero. Here the totals take E1 and E2 without
		/// Slice.ExtrusionFactor, Slice.FeedRate is set without a change check, and the speed is
		/// always written.
		/// </summary>
		protected override string GetBlockCode(Extrude block)
		{
			// n is the precision passed to RoundGCode for extrusion values; coordinates and speeds
			// in this class use 3.
			int n=5;
			var slot=Slice.GetExtruderById(block.SlotId);
			var feeder=FeederCoordinate(slot, block.E1, block.E2);
			Slice.FeedRate=block.Speed;
			slot.AddPrimary(block.E1);
			slot.AddSecondary(block.E2);
			var E=new StringBuilder();
			E.Append(feeder);
			E.Append(FormattableString.Invariant($"{StringTable.GetFormatString(6149)}{block.Speed*ConstantProvider.GetConstant(42)}"));
			// The test uses the step's magnitude, so a negative step beyond the threshold is
			// printed too, unlike the signed test in Move.
			if (Math.Abs(block.E1) > ConstantProvider.NumericConstants(10))
			{
				E.Append($"{StringTable.GetFormatString(6145)}{ExtruderCoordinate(slot, FeederType.Bowden)}{StringTable.GetFormatString(6151)}");
				// Absolute mode prints the running total after this step, and relative mode prints
				// only the step: with a total of 10.2 and E1 of 0.3, absolute gives 10.5 and
				// relative 0.3. In any other mode the axis letter is written with no value.
				if (Slice.RelativeAxisEMode==RelativeMode.Absolute)
				{
					PrintHelper.RoundGCode(E, slot.Extruded.Primary, n);
				}
				else if (Slice.RelativeAxisEMode==RelativeMode.Relative)
				{
					PrintHelper.RoundGCode(E, block.E1, n);
				}
			}
			// The same rule for the Direct axis and the secondary total.
			if (Math.Abs(block.E2) > ConstantProvider.NumericConstants(10))
			{
				E.Append($"{StringTable.GetFormatString(6145)}{ExtruderCoordinate(slot, FeederType.Direct)}{StringTable.GetFormatString(6151)}");
				if (Slice.RelativeAxisEMode==RelativeMode.Absolute)
				{
					PrintHelper.RoundGCode(E, slot.Extruded.Secondary, n);
				}
				else if (Slice.RelativeAxisEMode==RelativeMode.Relative)
				{
					PrintHelper.RoundGCode(E, block.E2, n);
				}
			}
			E.Append(StringTable.GetFormatString(6264));
			return E.ToString();
		}
		/// <summary>
		/// The heater index starts at constant 50 and advances by three per extruder, so ExtruderId
		/// 2 adds 6 to that base.
		/// </summary>
		protected override string GetBlockCode(ExtruderHeatupFast block)
		{
			var slot=Slice.GetExtruderById(block.SlotId);
			return string.Format(CultureInfo.InvariantCulture, $"{StringTable.GetFormatString(6270)}{ConstantProvider.GetConstant(50)+3*slot.ExtruderId}{StringTable.GetFormatString(6268)}{block.Temperature}{StringTable.GetFormatString(6257)}");
		}
		/// <summary>
		/// The same stride of three per extruder, from a base of constant 51.
		/// </summary>
		protected override string GetBlockCode(ExtruderHeatupSlow block)
		{
			var slot=Slice.GetExtruderById(block.SlotId);
			return string.Format(CultureInfo.InvariantCulture, $"{StringTable.GetFormatString(6263)}{ConstantProvider.GetConstant(51)+3*slot.ExtruderId}{StringTable.GetFormatString(6261)}{block.Temperature}{StringTable.GetFormatString(6250)}");
		}
		/// <summary>
		/// The block value is rescaled by the ratio of constants 44 and 45 and stored as the fan's
		/// start speed. The S word prints fan.GetFanSpeed rather than the raw block value, and P
		/// prints the fan's FanType.
		/// </summary>
		protected override string GetBlockCode(FanOn block)
		{
			var fan=Slice.GetFanById(block.FanId);
			fan.StartFanSpeed=block.Value*ConstantProvider.GetConstant(44)/ConstantProvider.GetConstant(45);
			return string.Format(CultureInfo.InvariantCulture, $"M106 P{fan.FanType} S{fan.GetFanSpeed}\n");
		}
		/// <summary>
		/// Records the rounded home position as the current point, so the next move's per-axis
		/// comparison starts from it; the emitted G28 names only X and Y.
		/// </summary>
		protected override string GetBlockCode(Blocks.Home block)
		{
			Slice.ChangeCurrentScaledPoint(Slices.RoundScaledPoint(block.Position));
			return $"G28 X Y\n";
		}
		/// <summary>
		/// A non-blank Comment is trimmed and followed by one space, and a blank or null one adds
		/// nothing. The layer number is written twice, and the text ends in a space, not a newline:
		/// LayerNr 5 with comment " top " puts "5 top " between the first two table strings.
		/// </summary>
		protected override string GetBlockCode(CurrentLayer block)
		{
			string commandNumber = string.IsNullOrWhiteSpace(block.Comment) ? string.Empty : block.Comment.Trim() + ' ';
			return $"{StringTable.GetFormatString(6231)}{block.LayerNr} {commandNumber}{StringTable.GetFormatString(6222)}{block.LayerNr} ";
		}
		/// <summary>
		/// The macro-layer number is written twice between table strings.
		/// </summary>
		protected override string GetBlockCode(CurrentMacroLayer block)
		{
			return $"{StringTable.GetFormatString(6213)}{block.LayerNr}{StringTable.GetFormatString(7095)}{block.LayerNr}{StringTable.GetFormatString(6215)}";
		}
		protected override string GetBlockCode(LayersCount block)
		{
			return $"{StringTable.GetFormatString(7085)}{block.Layers}{StringTable.GetFormatString(7087)}";
		}
		/// <summary>
		/// Writes a linear move for the active slot. Order matters: the wrap check and reset run
		/// before the totals grow, and Slice.FeedRate is updated before output so the next block
		/// compares against it. At the end the current point is replaced with all three rounded
		/// values, including axes left out because they matched.
		/// </summary>
		protected override string GetBlockCode(Move block)
		{
			int n = 5;
			var slot=Slice.GetExtruderById(Slice.CurrentExtruderSlotId);
			var t=FeederCoordinate(slot, block.E1, block.E2);
			// Speeds closer than the threshold count as unchanged, so no F word is written and the
			// stored rate is kept.
			bool feedRateChanged=Math.Abs(Slice.FeedRate - block.Speed) > ConstantProvider.NumericConstants(10);
			if (feedRateChanged)
				Slice.FeedRate=block.Speed;
			// The totals grow by the steps with Slice.ExtrusionFactor passed along; in absolute
			// mode those totals are what gets printed below.
			slot.AddPrimary(block.E1, Slice.ExtrusionFactor);
			slot.AddSecondary(block.E2, Slice.ExtrusionFactor);

			StringBuilder gcode=new StringBuilder();
			gcode.Append(t);
			ScaledPoint point=Slices.RoundScaledPoint(block.TargetPosition);
			gcode.Append(StringTable.GetFormatString(7078));
			// The scaled coordinate is divided by constant 9 and the slot offset is subtracted.
			// RoundCoordinate returns the text to print in Item1 and the integer form compared
			// with Slice.CurrentScaledPoint in Item2. An axis is written only when that integer
			// differs, so a move along X alone prints only X.
			var xRounded=PrintHelper.RoundCoordinate(point.X/ConstantProvider.NumericConstants(9) - slot.Offset.X);
			if (xRounded.Item2 != Slice.CurrentScaledPoint.X)
			{
				gcode.Append($" X");
				gcode.Append(xRounded.Item1);
				gcode.Append(StringTable.GetFormatString(7071));
			}
			var yRounded=PrintHelper.RoundCoordinate(point.Y/ConstantProvider.NumericConstants(9) - slot.Offset.Y);
			if (yRounded.Item2 != Slice.CurrentScaledPoint.Y)
			{
				gcode.Append($" Y");
				gcode.Append(yRounded.Item1);
				gcode.Append(StringTable.GetFormatString(7071));
			}
			var zRounded=PrintHelper.RoundCoordinate(point.Z/ConstantProvider.NumericConstants(9) - slot.Offset.Z);
			if (zRounded.Item2 != Slice.CurrentScaledPoint.Z)
			{
				gcode.Append($" Z");
				gcode.Append(zRounded.Item1);
				gcode.Append(StringTable.GetFormatString(7071));
			}
			// This test is signed, so only steps above the threshold get an E word; negative steps
			// still went into the totals above.
			if (block.E1 > ConstantProvider.NumericConstants(7))
			{
				gcode.Append($"{ExtruderCoordinate(slot, FeederType.Bowden)}{StringTable.GetFormatString(7063)}");
				if (Slice.RelativeAxisEMode==RelativeMode.Absolute)
					PrintHelper.RoundGCode(gcode, slot.Extruded.Primary, n);
				else if (Slice.RelativeAxisEMode==RelativeMode.Relative)
					PrintHelper.RoundGCode(gcode, block.E1, n);
				gcode.Append(StringTable.GetFormatString(7071));
			}
			if (block.E2 > ConstantProvider.NumericConstants(7))
			{
				gcode.Append($"{ExtruderCoordinate(slot, FeederType.Direct)}{StringTable.GetFormatString(7063)}");
				if (Slice.RelativeAxisEMode==RelativeMode.Absolute)
					PrintHelper.RoundGCode(gcode, slot.Extruded.Secondary, n);
				else if (Slice.RelativeAxisEMode==RelativeMode.Relative)
					PrintHelper.RoundGCode(gcode, block.E2, n);
				gcode.Append(StringTable.GetFormatString(7071));
			}
			// The F value is the speed times constant 11, truncated to an integer before
			// formatting.
			if (feedRateChanged)
			{
				gcode.Append(StringTable.GetFormatString(7061));
				PrintHelper.RoundGCode(gcode, (int)(block.Speed*ConstantProvider.NumericConstants(11)), 3);
				gcode.Append(StringTable.GetFormatString(7051));
			}
            // These are the Item2 integers that the next block's axis checks compare against.
            Slice.ChangeCurrentScaledPoint(new ScaledPoint(xRounded.Item2, yRounded.Item2, zRounded.Item2));
			return gcode.ToString();
		}
		/// <summary>
		/// Follows the same flow as Move, but the target is a model-path point, so its coordinates
		/// are offset and rounded without dividing by constant 9.
		/// </summary>
		protected override string GetBlockCode(ModelMoveD block)
		{
			int n = 5;
			var slot=Slice.GetExtruderById(Slice.CurrentExtruderSlotId);
			var t=FeederCoordinate(slot, block.E1, block.E2);
			bool feedRateChanged=Math.Abs(Slice.FeedRate - block.Speed) > ConstantProvider.NumericConstants(10);
			if (feedRateChanged)
				Slice.FeedRate = block.Speed;
			slot.AddPrimary(block.E1, Slice.ExtrusionFactor);
			slot.AddSecondary(block.E2, Slice.ExtrusionFactor);
			StringBuilder gcode=new StringBuilder();
			gcode.Append(t);
			var point=Slices.RoundModelPathPoint(block.TargetPosition);
			gcode.Append(StringTable.GetFormatString(7045));
			var x = PrintHelper.RoundCoordinate(point.X - slot.Offset.X);
			long longX = x.Item2;
			if (longX != Slice.CurrentScaledPoint.X)
			{
				gcode.Append($" X");
				gcode.Append(x.Item1);
				gcode.Append(StringTable.GetFormatString(7166));
			}
			var y = PrintHelper.RoundCoordinate(point.Y - slot.Offset.Y);
			long longY = y.Item2;
			if (longY != Slice.CurrentScaledPoint.Y)
			{
				gcode.Append($" Y");
				gcode.Append(y.Item1);
				gcode.Append(StringTable.GetFormatString(7166));
			}
			var z = PrintHelper.RoundCoordinate(point.Z - slot.Offset.Z);
			long longZ = z.Item2;
			if (longZ != Slice.CurrentScaledPoint.Z)
			{
				gcode.Append($" Z");
				gcode.Append(z.Item1);
				gcode.Append(StringTable.GetFormatString(7166));
			}

			if (block.E1 > ConstantProvider.NumericConstants(7))
			{
				gcode.Append($"{ExtruderCoordinate(slot, FeederType.Bowden)}{StringTable.GetFormatString(7158)}");
				if (Slice.RelativeAxisEMode==RelativeMode.Absolute)
					PrintHelper.RoundGCode(gcode, slot.Extruded.Primary, n);
				else if (Slice.RelativeAxisEMode==RelativeMode.Relative)
					PrintHelper.RoundGCode(gcode, block.E1, n);
				gcode.Append(StringTable.GetFormatString(7166));
			}
			if (block.E2 > ConstantProvider.NumericConstants(7))
			{
				gcode.Append($"{ExtruderCoordinate(slot, FeederType.Direct)}{StringTable.GetFormatString(7158)}");
				if (Slice.RelativeAxisEMode==RelativeMode.Absolute)
					PrintHelper.RoundGCode(gcode, slot.Extruded.Secondary, n);
				else if (Slice.RelativeAxisEMode==RelativeMode.Relative)
					PrintHelper.RoundGCode(gcode, block.E2, n);
				gcode.Append(StringTable.GetFormatString(7166));
			}
			if (feedRateChanged)
			{
				gcode.Append(StringTable.GetFormatString(7144));
				PrintHelper.RoundGCode(gcode, (int)(block.Speed*ConstantProvider.NumericConstants(11)), 3);
				gcode.Append(StringTable.GetFormatString(7138));
			}
			Slice.ChangeCurrentScaledPoint(new ScaledPoint(longX, longY, longZ));
			return gcode.ToString();
		}
		/// <summary>
		/// Writes G2 for clockwise arcs and G3 otherwise. Unlike Move, it calls no
		/// FeederCoordinate, so no feeder reset line is written before an arc. Coordinates are
		/// truncated with an int cast instead of going through RoundCoordinate, and are printed
		/// through RoundGCode with precision 3.
		/// </summary>
		protected override string GetBlockCode(ArcMove block)
		{
			int n = 5;
			var slot=Slice.GetExtruderById(Slice.CurrentExtruderSlotId);
			bool feedRateChanged=Math.Abs(Slice.FeedRate - block.Speed) > ConstantProvider.NumericConstants(10);
			if (feedRateChanged)
				Slice.FeedRate = block.Speed;
			slot.AddPrimary(block.E1, Slice.ExtrusionFactor);
			slot.AddSecondary(block.E2, Slice.ExtrusionFactor);
			StringBuilder gcode=new StringBuilder();
			var scaled_destination=block.ScaledDestination;

			gcode.Append($" {(block.ArcDirection == ArcDirection.Clockwise ? "G2" : "G3")}");
            
            double calculatedX= scaled_destination.X / ConstantProvider.NumericConstants(9) - slot.Offset.X;
            // The comparison value is calculatedX times constant 9, truncated toward zero, so any
            // fraction of a scaled unit is dropped before comparing with the current point.
            int xRounded=(int)(calculatedX*ConstantProvider.NumericConstants(9));
			if (xRounded != Slice.CurrentScaledPoint.X)
			{
				gcode.Append($" X");
				PrintHelper.RoundGCode(gcode, calculatedX, 3);
				gcode.Append(StringTable.GetFormatString(7114));
			}
            double calculatedY= scaled_destination.Y / ConstantProvider.NumericConstants(9) - slot.Offset.Y;
            int yRounded=(int)(calculatedY*ConstantProvider.NumericConstants(9));
			if (yRounded != Slice.CurrentScaledPoint.Y)
			{
				gcode.Append($" Y");
				PrintHelper.RoundGCode(gcode, calculatedY, 3);
				gcode.Append(StringTable.GetFormatString(7114));
			}
			double calculatedZ=scaled_destination.Z / ConstantProvider.NumericConstants(9) - slot.Offset.Z;
			int zRounded=(int)(calculatedZ*ConstantProvider.NumericConstants(9));
			if (zRounded != Slice.CurrentScaledPoint.Z)
			{
				gcode.Append($" Z");
				PrintHelper.RoundGCode(gcode, calculatedZ, 3);
				gcode.Append(StringTable.GetFormatString(7114));
			}

			var startPoint=block.ScaledStart;
			var endPoint=block.ScaledEnd;
			var centerPointX=(endPoint.X - startPoint.X)/ConstantProvider.NumericConstants(9);
			var centerPointY=(endPoint.Y - startPoint.Y)/ConstantProvider.NumericConstants(9);
			gcode.Append($" I");
			PrintHelper.RoundGCode(gcode, centerPointX, 3);
			gcode.Append(StringTable.GetFormatString(7114));
			gcode.Append($" J");
			PrintHelper.RoundGCode(gcode, centerPointY, 3);
			gcode.Append(StringTable.GetFormatString(7114));
			// Only Plastic slots get an E word; Composite and any other slicing type print no
			// extrusion, although both totals were updated above.
			if (slot.SlicingType != SlotSlicingType.Composite)
			{
				if (slot.SlicingType == SlotSlicingType.Plastic)
				{
					gcode.Append(ExtruderCoordinate(slot, FeederType.Bowden));
					if (Slice.RelativeAxisEMode==RelativeMode.Absolute)
						PrintHelper.RoundGCode(gcode, slot.Extruded.Primary, n);
					else if (Slice.RelativeAxisEMode==RelativeMode.Relative)
						PrintHelper.RoundGCode(gcode, block.E1, n);
					gcode.Append(StringTable.GetFormatString(7114));
				}
			}

			// The current point changes only when ScaledPointDoesNotBelongToZeroArea holds for the
			// old point and the destination; otherwise the next block still compares against the
			// old point.
			if (ScaledPointDoesNotBelongToZeroArea(Slice.CurrentScaledPoint, block.ScaledDestination))
				Slice.ChangeCurrentScaledPoint(new ScaledPoint(xRounded, yRounded, zRounded));
			// F is written last, and only when the speed changed.
			if (feedRateChanged)
			{
				gcode.Append(StringTable.GetFormatString(7110));
				PrintHelper.RoundGCode(gcode, (int)(block.Speed*ConstantProvider.NumericConstants(11)), 3);
				gcode.Append(StringTable.GetFormatString(7108));
			}
			return gcode.ToString();
		}
		protected override string GetBlockCode(ModelArcMoveD block)
		{
			int n = 5;
			var slot=Slice.GetExtruderById(Slice.CurrentExtruderSlotId);
			bool feedRateChanged=Math.Abs(Slice.FeedRate - block.Speed) > ConstantProvider.NumericConstants(10);
			if (feedRateChanged)
				Slice.FeedRate = block.Speed;
			slot.AddPrimary(block.E1, Slice.ExtrusionFactor);
			slot.AddSecondary(block.E2, Slice.ExtrusionFactor);

			StringBuilder gcode=new StringBuilder();
			var destination = block.DestinationPoint;

			gcode.Append($" {(block.ArcDirection == ArcDirection.Clockwise ? "G2" : "G3")}");
			var calculatedX=PrintHelper.RoundCoordinate(destination.X - slot.Offset.X);
            long xRounded=calculatedX.Item2;
			if (xRounded != Slice.CurrentScaledPoint.X)
			{
				gcode.Append($" X");
				gcode.Append(calculatedX.Item1);
				gcode.Append(StringTable.GetFormatString(7019));
			}
			var calculatedY=PrintHelper.RoundCoordinate(destination.Y - slot.Offset.Y);
            long yRounded=calculatedY.Item2;
			if (yRounded != Slice.CurrentScaledPoint.Y)
			{
				gcode.Append($" Y");
				gcode.Append(calculatedY.Item1);
				gcode.Append(StringTable.GetFormatString(7019));
			}
			var calculatedZ=PrintHelper.RoundCoordinate(destination.Z - slot.Offset.Z);
            long zRounded=calculatedZ.Item2;
			if (zRounded != Slice.CurrentScaledPoint.Z)
			{
				gcode.Append($" Z");
				gcode.Append(calculatedZ.Item1);
				gcode.Append(StringTable.GetFormatString(7019));
			}

			var startPoint=block.StartPoint;
			var endPoint=block.EndPoint;
			var diffX=endPoint.X - startPoint.X;
			var diffY=endPoint.Y - startPoint.Y;
			gcode.Append($" I");
			PrintHelper.RoundGCode(gcode, diffX, 3);
			gcode.Append(StringTable.GetFormatString(7019));
			gcode.Append($" J");
			PrintHelper.RoundGCode(gcode, diffY, 3);
			gcode.Append(StringTable.GetFormatString(7019));
			if (slot.SlicingType != SlotSlicingType.Composite)
			{
				if (slot.SlicingType == SlotSlicingType.Plastic)
				{
					gcode.Append(ExtruderCoordinate(slot, FeederType.Bowden));
					if (Slice.RelativeAxisEMode==RelativeMode.Absolute)
						PrintHelper.RoundGCode(gcode, slot.Extruded.Primary, n);
					else if (Slice.RelativeAxisEMode==RelativeMode.Relative)
						PrintHelper.RoundGCode(gcode, block.E1, n);
					gcode.Append(StringTable.GetFormatString(7019));
				}
			}

            Slice.ChangeCurrentScaledPoint(new ScaledPoint(xRounded, yRounded, zRounded));
			if (feedRateChanged)
			{
				gcode.Append(StringTable.GetFormatString(7015));
				PrintHelper.RoundGCode(gcode, (int)(block.Speed*ConstantProvider.NumericConstants(11)), 3);
				gcode.Append(StringTable.GetFormatString(7013));
			}
			return gcode.ToString();
		}
		/// <summary>
		/// Only absolute mode keeps totals to reset, so relative mode returns an empty string and
		/// changes nothing. A Plastic slot resets its primary total whatever FeederType says, while
		/// a Composite slot resets the total that matches the feeder. Any other non-composite type
		/// resets nothing but still emits the feeder line.
		/// </summary>
		protected override string GetBlockCode(ResetExtrusion block)
		{
			if (Slice.RelativeAxisEMode==RelativeMode.Absolute)
			{
				var slot=Slice.GetExtruderById(block.SlotId);
				if (slot.SlicingType!=SlotSlicingType.Composite)
				{
					if (slot.SlicingType==SlotSlicingType.Plastic)
						slot.ResetPrimary();
				}
				else if (block.FeederType==FeederType.Bowden)
				{
					slot.ResetPrimary();
				}
				else if (block.FeederType==FeederType.Direct)
				{
					slot.ResetSecondary();
				}
				// If the slot has no axis for block.FeederType, for example ExtruderId 0 with
				// Direct, ExtruderCoordinate throws here.
				return FeederCoordinate(slot, block.FeederType);
			}
			return "";
		}
		/// <summary>
		/// Slice.FeedRate is updated before the distance check, so even a skipped retraction
		/// changes the stored rate. Distances at or below the threshold return an empty string and
		/// leave the total untouched. Otherwise the primary total drops by Distance: with a total
		/// of 12.0 and a Distance of 0.8, absolute mode prints 11.2 and relative mode prints -0.8.
		/// Only the Bowden axis is used, and the speed is always written.
		/// </summary>
		protected override string GetBlockCode(Blocks.Retract block)
		{
			int n=5;
			SlotData slot=Slice.GetExtruderById(block.SlotId);
			if (Math.Abs(Slice.FeedRate - block.Speed)>ConstantProvider.NumericConstants(10))
			{
				Slice.FeedRate=block.Speed;
			}
			StringBuilder gcode=new StringBuilder();
			if (block.Distance <= ConstantProvider.NumericConstants(7))
				return string.Empty;
			slot.AddPrimary(-block.Distance);
			gcode.Append(StringTable.GetFormatString(6784));
			PrintHelper.RoundGCode(gcode, block.Speed*ConstantProvider.GetConstant(42), 3);
			gcode.Append($"{StringTable.GetFormatString(6816)}{ExtruderCoordinate(slot, FeederType.Bowden)}{StringTable.GetFormatString(6786)}");
			if (Slice.RelativeAxisEMode==RelativeMode.Absolute)
			{
				PrintHelper.RoundGCode(gcode, slot.Extruded.Primary, n);
			}
			else if (Slice.RelativeAxisEMode==RelativeMode.Relative)
			{
				PrintHelper.RoundGCode(gcode, -block.Distance, n);
			}
			gcode.Append(StringTable.GetFormatString(6907));
            return gcode.ToString();
		}
		/// <summary>
		/// The mode is stored before it is checked, so an invalid value stays in Slice even though
		/// an exception follows. Later extrusion blocks read this mode to choose between running
		/// totals and per-block steps.
		/// </summary>
		protected override string GetBlockCode(Blocks.SetExtruderMode block)
		{
			Slice.RelativeAxisEMode=block.Value;
			if (block.Value==RelativeMode.Absolute)
				return $"M82\n";
            else if (block.Value==RelativeMode.Relative)
				return $"M83\n";
            else 
				throw new Exception($"Wrong RelativeAxisEMode value");
		}
		protected override string GetBlockCode(Blocks.SetAbsolutePositioning block)
		{
			return $"G90\n";
		}
		protected override string GetBlockCode(Blocks.SynchronizeMotions block)
		{
			return $"M400\n";
		}
		/// <summary>
		/// Writes a G0 move with no extrusion and no wrap check. Each axis is compared after
		/// truncating the offset value times constant 9 to an int, and F is always written, even
		/// when the speed is unchanged. The stored current point is built from x, y and z times
		/// constant 9, before any int cast.
		/// </summary>
		protected override string GetBlockCode(Blocks.Travel block)
		{
			var slot=Slice.GetExtruderById(Slice.CurrentExtruderSlotId);
			if (Math.Abs(Slice.FeedRate - block.Speed) > ConstantProvider.NumericConstants(10))
			{
				Slice.FeedRate = block.Speed;
			}
			StringBuilder gcode=new StringBuilder();
			var point=Slices.RoundScaledPoint(block.Position);
			gcode.Append($" G0");
			var x=point.X / ConstantProvider.NumericConstants(9) - slot.Offset.X;
			if ((int)(x*ConstantProvider.NumericConstants(9)) != Slice.CurrentScaledPoint.X)
			{
				gcode.Append($" X");
				PrintHelper.RoundGCode(gcode, x, 3);
				gcode.Append(StringTable.GetFormatString(6657));
			}
			var y=point.Y / ConstantProvider.NumericConstants(9) - slot.Offset.Y;
			if ((int)(y*ConstantProvider.NumericConstants(9)) != Slice.CurrentScaledPoint.Y)
			{
				gcode.Append($" Y");
				PrintHelper.RoundGCode(gcode, y, 3);
				gcode.Append(StringTable.GetFormatString(6657));
			}
			var z=point.Z / ConstantProvider.NumericConstants(9) - slot.Offset.Z;
			if ((int)(z*ConstantProvider.NumericConstants(9)) != Slice.CurrentScaledPoint.Z)
			{
				gcode.Append($" Z");
				PrintHelper.RoundGCode(gcode, z, 3);
				gcode.Append(StringTable.GetFormatString(6657));
			}
			gcode.Append($" F");
			PrintHelper.RoundGCode(gcode, (int)(block.Speed*ConstantProvider.NumericConstants(11)), 3);
			gcode.Append('\n');
			Slice.ChangeCurrentScaledPoint(new ScaledPoint(x*ConstantProvider.NumericConstants(9), y*ConstantProvider.NumericConstants(9), z*ConstantProvider.NumericConstants(9)));
			return gcode.ToString();
		}
		/// <summary>
		/// The model-path counterpart of Travel: axes are compared using RoundCoordinate's integer
		/// form, but the stored current point is built from the unrounded offsets times constant 9,
		/// not from those integers.
		/// </summary>
		protected override string GetBlockCode(ModelTravelD block)
		{
			var slot=Slice.GetExtruderById(Slice.CurrentExtruderSlotId);
			if (Math.Abs(Slice.FeedRate - block.Speed) > ConstantProvider.NumericConstants(10))
			{
				Slice.FeedRate = block.Speed;
			}
			StringBuilder gcode=new StringBuilder();
			var destination = Slices.RoundModelPathPoint(block.DestinationPoint);
			gcode.Append($" G0");
			var x=destination.X - slot.Offset.X;
			var longX=PrintHelper.RoundCoordinate(x);
			if (longX.Item2 != Slice.CurrentScaledPoint.X)
			{
				gcode.Append($" X");
				gcode.Append(longX.Item1);
				gcode.Append(StringTable.GetFormatString(1464));
			}
			var y=destination.Y - slot.Offset.Y;
			var longY=PrintHelper.RoundCoordinate(y);
			if (longY.Item2 != Slice.CurrentScaledPoint.Y)
			{
				gcode.Append($" Y");
				gcode.Append(longY.Item1);
				gcode.Append(StringTable.GetFormatString(1464));
			}
			var z=destination.Z - slot.Offset.Z;
			var longZ=PrintHelper.RoundCoordinate(z);
			if (longZ.Item2 != Slice.CurrentScaledPoint.Z)
			{
				gcode.Append($" Z");
				gcode.Append(longZ.Item1);
				gcode.Append(StringTable.GetFormatString(1464));
			}
			gcode.Append($" F");
			PrintHelper.RoundGCode(gcode, (int)(block.Speed*ConstantProvider.NumericConstants(11)), 3);
			gcode.Append('\n');
			Slice.ChangeCurrentScaledPoint(new ScaledPoint(x*ConstantProvider.NumericConstants(9), y*ConstantProvider.NumericConstants(9), z*ConstantProvider.NumericConstants(9)));
			return gcode.ToString();
		}
		/// <summary>
		/// Maps the extruder id and feeder to an axis letter. Extruder 0 with Bowden is E; extruder
		/// 1 is E2 for Bowden and E4 for Direct; extruder 2 with Bowden is E1; extruder 3 is A for
		/// Bowden and B for Direct. Any other id, or a feeder with no entry such as Direct on
		/// extruder 0 or 2, leaves the letter null and throws with the id, slicing type and feeder
		/// in the message.
		/// </summary>
		protected override string ExtruderCoordinate(SlotData slot, FeederType feederType)
		{
			string coordinate=null;
			var id=slot.ExtruderId;
			switch (id)
			{
				case 0:
					if (feederType==FeederType.Bowden)
					{
						coordinate="E";
					}
					break;
				case 1:
					if (feederType==FeederType.Bowden)
					{
						coordinate="E2";
					}
					if (feederType==FeederType.Direct)
					{
						coordinate="E4";
					}
					break;
				case 2:
					if (feederType==FeederType.Bowden)
					{
						coordinate="E1";
					}
					break;
				case 3:
					if (feederType==FeederType.Bowden)
					{
						coordinate="A";
					}
					if (feederType==FeederType.Direct)
					{
						coordinate="B";
					}
					break;
				default:
					break;
			}
			if (coordinate==null)
				throw new Exception($"Unknown extruder id = {slot.ExtruderId}; {slot.SlicingType} ; feeder = {feederType}{StringTable.GetFormatString(1415)}");
			return coordinate;
		}
		/// <summary>
		/// Builds a G1 line that names only the feeder's axis, followed by the table text;
		/// ResetExtrusion and the wrap check both emit it.
		/// </summary>
		private string FeederCoordinate(SlotData slot, FeederType feederType)
		{
			return $" G1 {ExtruderCoordinate(slot, feederType)}{StringTable.GetFormatString(1478)}";
		}
		/// <summary>
		/// Checks the primary and secondary totals separately against the coming steps x and y. For
		/// each total that would wrap, it appends that axis's feeder line and zeroes the total, so
		/// the caller's following AddPrimary or AddSecondary starts from zero. It must run before
		/// the caller adds the steps, and it returns an empty string when neither total wraps.
		/// </summary>
		private string FeederCoordinate(SlotData slot, double x, double y)
		{
			var slotString="";
			if (NextCycleIncreasesRemain(slot.Extruded.Primary, x))
			{
				slotString+=FeederCoordinate(slot, FeederType.Bowden);
				slot.ResetPrimary();
			}
			if (NextCycleIncreasesRemain(slot.Extruded.Secondary, y))
			{
				slotString+=FeederCoordinate(slot, FeederType.Direct);
				slot.ResetSecondary();
			}
			return slotString;
		}
        /// <summary>
        /// The cast binds before %, so eLength and eLength+step are truncated to integers and then
        /// reduced modulo constant 53. A smaller remainder after the step means the sum crossed a
        /// multiple of that constant. With modulus M, a total of M-0.4 and a step of 0.7 give a
        /// remainder of M-1 before and 0 after, so the method returns true.
        /// </summary>
        private static bool NextCycleIncreasesRemain(double eLength, double step)
		{
			int prevCycle=(int)eLength%ConstantProvider.GetConstant(53);
			int nextCycle=(int)(eLength + step)%ConstantProvider.GetConstant(53);
			return nextCycle < prevCycle;
		}
	}
}
