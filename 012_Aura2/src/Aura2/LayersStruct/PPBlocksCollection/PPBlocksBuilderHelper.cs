/*
 * Turns session settings into planner inputs and edits the post-processor block list around
 * retraction, coasting and fiber delay by splitting Move blocks, with pitch and ratio factors
 * shared out by length. It plans travel routes that detour along shrinked, expanded and island
 * contours, and finds hide points near seams. It groups print-island entities per extruder slot
 * and orders them nearest-first from a running last point passed by ref, summing print time as it
 * goes. It also picks fan speeds and splits long blocks so enough planner blocks follow an index.
 * Several methods replace entries of getter.Blocks in place rather than returning new lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.PolygonOptimizer;
using Aura2.Aura.Models.Entities.PrintData;
using Aura2.Aura.Models.Enums;
using Aura2.Geometry;
using Aura2.LayersStruct.PrintLayer;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset;
using Aura2.PostProcessors;
using Aura2.PostProcessors.Blocks;
using Aura2.PostProcessors.Time;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Settings.PrintSettings;

namespace Aura2.LayersStruct.PPBlocksCollection
{
	public static partial class PPBlocksBuilderHelper
	{
		/// <summary>
		/// Passes the maximum cartridge velocity, then the kinematics type cast by numeric value
		/// into the engine's KinematicsType enum, then two 13-entry arrays and one final scalar.
		/// The arrays are positional, so reordering entries or dropping the zeros moves every later
		/// value into a different slot. The two enums must keep matching numeric values for the
		/// cast to select the same kinematics.
		/// </summary>
		public static TimePlanner CompatCreateTimePlanner(PrinterSettings p) =>
			TimePlanner.CreateByLinearAlgebra(p.MaximumCartridgeVelocityMMMin.Total, (Aura2.Aura.Models.Enums.KinematicsType)p.KinematicsType.Total,
				[p.VelocityAccelerationMMS2X.Total, p.VelocityAccelerationMMS2Y.Total, p.BeltXMaximumVelocityPositiveMMS.Total, 0, 0, 0, 0, p.BeltYMaximumVelocityPositiveMMS.Total, 0, 0, 0, 0, p.BeltYMaximumVelocityPositiveMMS.Total],
				[p.BeltXMaximumVelocityNegativeMMS.Total, p.BeltYMaximumVelocityNegativeMMS.Total, p.CartesianXMaximumVelocityPositiveMMS.Total, 0, 0, 0, 0, p.CartesianYMaximumVelocityPositiveMMS.Total, 0, 0, 0, 0, p.CartesianYMaximumVelocityPositiveMMS.Total],
				p.CartesianXMaximumVelocityNegativeMMS.Total);

		/// <summary>
		/// Both maps come from the same session set, so inconsistent slot settings make this throw
		/// through either helper before any PrinterState exists.
		/// </summary>
		public static PrinterState CompatCreatePrinterState(SessionSet sessionSet)
		    => new PrinterState(GetSk3HeatingRates(sessionSet), GetSk3ExtruderDimensions(sessionSet));

		/// <summary>
		/// Starts with the bed and chamber rates, then adds one key per plastic slot and then per
		/// PF slot, through a local function that maps the slot key to a rate name. Repeated slot
		/// keys are allowed only when they carry the same rate. For example, two slots keyed P0
		/// with 2.0 and 2.0 give one entry, while 2.0 and 2.5 throw InvalidOperationException.
		/// </summary>
		public static IReadOnlyDictionary<string, double> GetSk3HeatingRates(SessionSet sessionSet)
		{
		    // OrdinalIgnoreCase means lookups whose keys differ only in letter case reach the same
		    // entry.
		    var rates = new Dictionary<string, double>(StringComparer.OrdinalIgnoreCase)
		    {
		        [TimeMatrixConstants.SlowingDownTimeBedKey] = sessionSet.BlocksCollectionPrintSettings.BedHeatingTimeSecPerDegrees.Total,
		        [TimeMatrixConstants.SlowingDownTimeChamberKey] = sessionSet.BlocksCollectionPrintSettings.ChamberHeatingTimeSecPerDegrees.Total
		    };

		    // A null slot collection is skipped, so the map can hold only the bed and chamber
		    // entries.
		    if (sessionSet.ExtrusionSettingsP is not null)
		    {
		        foreach (var slotP in sessionSet.ExtrusionSettingsP)
		        {
		            SetHeatingRate(slotP.Key, slotP.Extruder.HeatingTimeSecPerDegrees.Total);
		        }
		    }

		    if (sessionSet.ExtrusionSettingsPFs is not null)
		    {
		        foreach (var slotC in sessionSet.ExtrusionSettingsPFs)
		        {
		            SetHeatingRate(slotC.Key, slotC.Extruder.HeatingTimeSecPerDegrees.Total);
		        }
		    }

		    return rates;

		    // Writes into the captured rates dictionary, so plastic and PF slots share one
		    // collision check.
		    void SetHeatingRate(int key, double value)
		    {
		        // Only P0, P1 and PCLeft have rate names; any other slot key throws
		        // NotSupportedException and aborts the whole map.
		        var typeName = key switch
		        {
		            (int)SlotType.P0 => TimeMatrixConstants.SlowingDownTimeP0Key,
		            (int)SlotType.P1 => TimeMatrixConstants.SlowingDownTimeP1Key,
		            (int)SlotType.PCLeft => TimeMatrixConstants.SlowingDownTimePCLeftKey,
		            _ => throw new NotSupportedException($"-'{key}'."),
		        };

		        // The check also catches a plastic slot and a PF slot that resolve to the same
		        // name with different rates.
		        if (rates.TryGetValue(typeName, out var existingValue) && existingValue != value)
		        {
		            throw new InvalidOperationException($"Inconsistent heating-rate setting for '{typeName}'.");
		        }

		        rates[typeName] = value;
		    }
		}

		/// <summary>
		/// Plastic slots are keyed by their own slot key with extruder diameter and plastic
		/// extension. PF slots ignore their own key: each one writes to P0 (diameter, material
		/// thickness) and to PCLeft (diameter, print nozzle diameter). So every PF slot, and any
		/// plastic slot keyed P0 or PCLeft, must produce matching dimensions, or the method throws.
		/// </summary>
		public static IReadOnlyDictionary<int, Sk3ExtruderDimensions> GetSk3ExtruderDimensions(SessionSet sessionSet)
		{
		    var dimensions = new Dictionary<int, Sk3ExtruderDimensions>();

		    if (sessionSet.ExtrusionSettingsP is not null)
		    {
		        foreach (var slotP in sessionSet.ExtrusionSettingsP)
		        {
		            SetExtruderDimensions(slotP.Key, slotP.PlasticExtruder.Diameter.Total, slotP.Plastic.Extension.Total);
		        }
		    }

		    if (sessionSet.ExtrusionSettingsPFs is not null)
		    {
		        foreach (var slotC in sessionSet.ExtrusionSettingsPFs)
		        {
		            // The keys are fixed here, so two PF slots with different composite settings
		            // collide on P0 and throw.
		            SetExtruderDimensions((int)SlotType.P0, slotC.CompositeExtruder.Diameter.Total, slotC.CompositeMaterial.Thickness.Total);
		            SetExtruderDimensions((int)SlotType.PCLeft, slotC.CompositeExtruder.Diameter.Total, slotC.CompositeMaterial.PrintNozzleDiameter.Total);
		        }
		    }

		    return dimensions;

		    // The arguments go to the constructor in this order, so a holds the diameter and b the
		    // second dimension chosen by the caller.
		    void SetExtruderDimensions(int key, double a, double b)
		    {
		        var newDimensions = new Sk3ExtruderDimensions(a, b);

		        if (dimensions.TryGetValue(key, out var existingDimensions)
		            && existingDimensions != newDimensions)
		        {
		            throw new InvalidOperationException($"Inconsistent diameter/extension settings for fiber extruder slot '{key}'.");
		        }

		        dimensions[key] = newDimensions;
		    }
		}

		/// <summary>
		/// Produces one SlotData per slot, plastic slots first and then PF slots, each tagged with
		/// its slicing type and carrying the extruder's retraction speed, acceleration and factor.
		/// Null collections add nothing.
		/// </summary>
		private static List<SlotData> GetApplySlotsData(SessionSet a)
		{
			var result = new List<SlotData>();

			if (a.ExtrusionSettingsP != null)
			{
				result.AddRange(a.ExtrusionSettingsP
					.Select(b => new SlotData(b.Key, SlotSlicingType.Plastic, b.Extruder.RetractionSpeedMMS.Total, b.Extruder.RetractionAccelerationMMS2.Total,
						b.Extruder.RetractionFactor.Total)));
			}

			if (a.ExtrusionSettingsPFs != null)
			{
				result.AddRange(a.ExtrusionSettingsPFs
					.Select(b => new SlotData(b.Key, SlotSlicingType.Composite, b.Extruder.RetractionSpeedMMS.Total, b.Extruder.RetractionAccelerationMMS2.Total,
						b.Extruder.RetractionFactor.Total)));
			}

			return result;
		}

		/// <summary>
		/// Produces one FanData per plastic slot and per PF slot, built from the extruder's
		/// BlowingFan value. KURV3 sessions get two more entries built from the numeric values of
		/// slot types A and B.
		/// </summary>
		private static List<FanData> GetApplyFansData(SessionSet a)
		{
			var result = new List<FanData>();

			if (a.ExtrusionSettingsP != null)
			{
				result.AddRange(a.ExtrusionSettingsP
					.Select(b => new FanData(b.Extruder.BlowingFan.Total)));
			}

			if (a.ExtrusionSettingsPFs != null)
			{
				result.AddRange(a.ExtrusionSettingsPFs
					.Select(b => new FanData(b.Extruder.BlowingFan.Total)));
			}

			if (a.SlicerType == SlicerType.KURV3)
			{
				var generalSlotA = new FanData((int)SlotType.A);
				var generalSlotB = new FanData((int)SlotType.B);

				result.AddRange([
					generalSlotA, generalSlotB
				]);
			}

			return result;
		}

		/// <summary>
		/// Splits the Move at distFromStartUM into two Moves. Pitch is always shared by length, and
		/// the ratio factor is kept only on the halves flagged as carrying fiber. For example, a
		/// move of length 1000 with pitch 10 and ratio 10, split at 300 with startWithFiber false
		/// and endWithFiber true, gives pitch 3 and ratio 0 for the first half, and pitch 7 and
		/// ratio 7 for the second.
		/// </summary>
		public static (Move? move1, Move? move2) ConvertMoveIntoTwoFiber(int blockIndex, int distFromStartUM, bool startWithFiber, bool endWithFiber, IGetAllYouNeedFromBuilder getter)
		{
			var move = getter.Blocks[blockIndex] as Move;

			// The block at blockIndex must be a Move; any other block throws a bare Exception.
			if (move == null)
			{
				throw new Exception();
			}

			// Either half may come back null, and a zero-length half is also turned into null
			// below, so callers must filter nulls.
			var (startSegment, endSegment) = GeometryBasicsHelper.Split(move.Segment, distFromStartUM);
			var move1RatioFactor = 0.0;
			var move2RatioFactor = 0.0;

			if (startWithFiber)
			{
				move1RatioFactor = move.RatioFactor * distFromStartUM / move.Segment.Length;
			}

			if (endWithFiber)
			{
				move2RatioFactor = move.RatioFactor * (move.Segment.Length - distFromStartUM) / move.Segment.Length;
			}

			// The second pitch takes the remainder, so the two pitches always sum to the original
			// even after rounding.
			var movePitchFactor = move.PitchFactor * distFromStartUM / move.Segment.Length;
			var movePitchFactor2 = move.PitchFactor - movePitchFactor;

			// The new moves keep velocity, entity type and slot, but both compensation arguments
			// are reset to 1.
			var move1 = startSegment != null && startSegment.ComputeLength() > 0 ? new Move(
				getter.Planner,
				startSegment.P1,
				startSegment.P2,
				movePitchFactor,
				move1RatioFactor,
				move.VelocityMage,
				1,
				1,
				move.EntityType,
				move.SlotId) : null;

			var move2 = endSegment != null && endSegment.ComputeLength() > 0 ? new Move(
				getter.Planner,
				endSegment.P1,
				endSegment.P2,
				movePitchFactor2,
				move2RatioFactor,
				move.VelocityMage,
				1,
				1,
				move.EntityType,
				move.SlotId) : null;

			return (move1, move2);
		}

		/// <summary>
		/// Splits at the point distFromStartUM along the segment. Unlike the fiber variant, the
		/// ratio factor is 0 on both halves, and pitch goes only to the flagged halves, so an
		/// unflagged half moves without extrusion. For example, length 1000, pitch 10, split at 600
		/// with startWithPlastic true and endWithPlastic false gives pitch 6, then 0.
		/// </summary>
		public static (Move? move1, Move? move2) ConvertMoveIntoTwoPlastic(int blockIndex, int distFromStartUM, bool startWithPlastic, bool endWithPlastic , IGetAllYouNeedFromBuilder getter)
		{
			var move = getter.Blocks[blockIndex] as Move;

			if (move == null)
			{
				throw new Exception();
			}

			var planningPoint = move.Segment.GetPointFrom(distFromStartUM);
			var (segment1, segment2) = move.Segment.Split(planningPoint);
			var movePitchFactor = 0.0;
			var movePitchFactor2 = 0.0;

			if (startWithPlastic)
			{
				movePitchFactor = move.PitchFactor * distFromStartUM / move.Segment.Length;
			}

			if (endWithPlastic)
			{
				movePitchFactor2 = move.PitchFactor * (move.Segment.Length - distFromStartUM) / move.Segment.Length;
			}

			// Halves that are null or zero length become null, just as in the fiber split.
			var move1 = segment1 != null && segment1.ComputeLength() > 0 ? new Move(
				getter.Planner,
				segment1.P1,
				segment1.P2,
				movePitchFactor,
				0,
				move.VelocityMage,
				1,
				1,
				move.EntityType,
				move.SlotId) : null;

			var move2 = segment2 != null && segment2.ComputeLength() > 0 ? new Move(
				getter.Planner,
				segment2.P1,
				segment2.P2,
				movePitchFactor2,
				0,
				move.VelocityMage,
				1,
				1,
				move.EntityType,
				move.SlotId) : null;

			return (move1, move2);
		}

		/// <summary>
		/// Cuts the move into three pieces. The first and third factors are scaled by distFirstUM
		/// and distThirdUM over the full length, so distThirdUM acts as the third piece's length.
		/// The middle piece gets the remainder. For example, length 1000, first 200, third 300,
		/// pitch 10 and ratio 10 give pitches 2, 5, 3, and ratios 2, 5, 3; with secondWithFiber
		/// false the ratios become 2, 0, 3.
		/// </summary>
		public static (Move? move1, Move? move2, Move? move3) ConvertMoveIntoThree(int blockIndex, int distFirstUM, int distThirdUM, bool firstWithFiber, bool secondWithFiber, bool thirdWithFiber, IGetAllYouNeedFromBuilder getter)
		{
			var move = getter.Blocks[blockIndex] as Move;

			if (move == null)
			{
				throw new Exception();
			}

			var (segment1, segment2, segment3) = GeometryBasicsHelper.Split(move.Segment, distFirstUM, distThirdUM);

			var move1RatioFactor = 0.0;
			var move2RatioFactor = 0.0;
			var move3RatioFactor = 0.0;

			if (firstWithFiber)
			{
				move1RatioFactor = move.RatioFactor * distFirstUM / move.Segment.Length;
			}

			if (thirdWithFiber)
			{
				move3RatioFactor = move.RatioFactor * distThirdUM / move.Segment.Length;
			}

			// Computed last because it subtracts the first and third shares, whether or not those
			// pieces carry fiber.
			if (secondWithFiber)
			{
				move2RatioFactor = move.RatioFactor - move1RatioFactor - move3RatioFactor;
			}

			var movePitchFactor1 = move.PitchFactor * distFirstUM / move.Segment.Length;
			var movePitchFactor3 = move.PitchFactor * distThirdUM / move.Segment.Length;
			// Pitch ignores the fiber flags, so the three pieces always sum to the original pitch.
			var movePitchFactor2 = move.PitchFactor - movePitchFactor1 - movePitchFactor3;

			var move1 = segment1 != null && segment1.ComputeLength() > 0 ? new Move(
				getter.Planner,
				segment1.P1,
				segment1.P2,
				movePitchFactor1,
				move1RatioFactor,
				move.VelocityMage,
				1,
				1,
				move.EntityType,
				move.SlotId) : null;

			var move2 = segment2 != null && segment2.ComputeLength() > 0 ? new Move(
				getter.Planner,
				segment2.P1,
				segment2.P2,
				movePitchFactor2,
				move2RatioFactor,
				move.VelocityMage,
				1,
				1,
				move.EntityType,
				move.SlotId) : null;

			var move3 = segment3 != null && segment3.ComputeLength() > 0 ? new Move(
				getter.Planner,
				segment3.P1,
				segment3.P2,
				movePitchFactor3,
				move3RatioFactor,
				move.VelocityMage,
				1,
				1,
				move.EntityType,
				move.SlotId) : null;

			return (move1, move2, move3);
		}

		/// <summary>
		/// Walks backward from indexFrom, summing Move lengths, and returns the first block at
		/// which the sum exceeds distUM, together with the sum including that block. For example,
		/// with lengths 400, 300, 500 ending at indexFrom and distUM 600: 500 stays within the
		/// limit, 800 exceeds it, so the 300 block's index is returned with 800. If the walk runs
		/// out, the result is -1 with the total length.
		/// </summary>
		public static (int index, int distance)
			GetMoveBlockBeforeDist(int indexFrom, int distUM, List<PPBlock> blocks)
		{
			// Accepts the -1 that GetIndexLastMoveBlock returns for a list without moves.
			if (indexFrom == -1)
			{
				return (-1, 0);
			}

			var currentDist = 0;
			var latestIndexFound = -1;

			for (var i = indexFrom; i >= 0; i--)
			{
				// Any non-Move block inside the walked range throws instead of ending the walk.
				if (blocks[i] is not Move block)
				{
					throw new Exception();
				}

				currentDist += block.Segment.Length;

				if (currentDist <= distUM)
				{
					continue;
				}

				latestIndexFound = i;

				break;
			}

			return (latestIndexFound, currentDist);
		}

		/// <summary>
		/// Returns the highest index holding a Move, or -1 when there is none.
		/// </summary>
		public static int GetIndexLastMoveBlock(List<PPBlock> blocks)
		{
			var endIndex = -1;

			for (var i = blocks.Count - 1; i >= 0; i--)
			{
				if (blocks[i] is Move)
				{
					endIndex = i;

					break;
				}
			}

			return endIndex;
		}

		/// <summary>
		/// Works in three passes. First, moves from indexFrom that lie wholly within the composite
		/// delay distance are rebuilt with ratio factor 0 and the given compensations. Next, every
		/// Move from indexFrom to the end of Blocks has its pitch scaled by
		/// ExtrusionRetractionCoef. Last, the move that crossed the delay is split so that only its
		/// tail keeps fiber. For example, with a delay of 500 and moves of 200, 200 and 300, the
		/// first two lose fiber, and the third is split at 100: its first 100 have no fiber and its
		/// last 200 keep ratio times 200/300.
		/// </summary>
		public static void CreateFiberDelay(ISEMPPComposite slotC, int indexFrom, int indexTo, IGetAllYouNeedFromBuilder getter, double extrusionPCompensation, double extrusionFCompensation)
		{
			var currentDist = 0;
			var backIndex = -1;

			for (var i = indexFrom; i <= indexTo; i++)
			{
				if (getter.Blocks[i] is Move data)
				{
					currentDist += data.Segment.Length;

					backIndex = i;

					// The move that crosses the limit is not rebuilt; backIndex stays on it for
					// the final split.
					if (currentDist > slotC.CompositeExtruder.RetractionExtensionDelayUM)
					{
						break;
					}

					// Each move inside the delay is swapped for a single block, one for one, while
					// the loop continues.
					var emptyMove = new Move(getter.Planner, data.Segment.P1, data.Segment.P2, data.PitchFactor, 0, data.VelocityMage,
						extrusionPCompensation, extrusionFCompensation, data.EntityType, data.SlotId);

					getter.Blocks.Replace(i, [emptyMove]);
				}
			}

			// This pass runs to the end of Blocks rather than to indexTo, and it also scales the
			// moves rebuilt above.
			for (var i = indexFrom; i < getter.Blocks.Count; i++)
			{
				if (getter.Blocks[i] is Move data)
				{
					data.PitchFactor = data.PitchFactor * getter.SessionSet.Settings.ExtrusionRetractionCoef;
				}
			}

			if (backIndex != -1)
			{
				// backIndex is only ever set on a Move, so the cast holds. The cut point is the
				// part of this move still inside the delay.
				var restOfFiberDist = ((Move)getter.Blocks[backIndex]).Segment.Length -
				                      (currentDist - slotC.CompositeExtruder.RetractionExtensionDelayUM);

				var (cutMove1, cutMove2) = ConvertMoveIntoTwoFiber(backIndex, restOfFiberDist, false, true, getter);

				// Zero-length or missing halves are dropped before the replacement.
				List<PPBlock> blocks =
				[
					.. new List<PPBlock>([cutMove1, cutMove2]).Where(b => b != null)
				];

				getter.Blocks.Replace(backIndex, blocks);
			}
		}

		/// <summary>
		/// The threshold is inclusive: a layer exactly at FirstLayerThresholdUM still uses the
		/// first-layer temperature.
		/// </summary>
		public static int GetExtruderTemperature(IMaterial material, long ZUM) => ZUM <= material.FirstLayerThresholdUM ? material.FirstLayerPrintTemperature.Total : material.LayerPrintTemperature.Total;

		/// <summary>
		/// Builds the contour path between two points that lie on polygon segments. Equal points
		/// give an empty path. Otherwise both host segments are cut at their points, then the list
		/// is rotated to start at the segment equal to end.Segment and reversed toward end.Point.
		/// SingleOrDefault throws if the polygon holds more than one segment equal to a host
		/// segment.
		/// </summary>
		public static List<Segment> GetShortPath(
			List<Segment> polygon,
			(ScaledPoint Point, Segment Segment) start,
			(ScaledPoint Point, Segment Segment) end)
		{
			if (start.Point == end.Point)
			{
				return [];
			}

			// The removals and insertions below act on the list returned by ClonePolygon, not on
			// the polygon argument.
			var polygonCloned = polygon.ClonePolygon();

			var startSegment = polygonCloned.SingleOrDefault(s => s.Equals(start.Segment));

			var endSegment = polygonCloned.SingleOrDefault(s => s.Equals(end.Segment));

			var startSegmentIndex = polygonCloned.IndexOf(startSegment);
			polygonCloned.Remove(startSegment);
			var separatedStartSegment = startSegment.SeparatePointFromSegment(start.Point);
			polygonCloned.InsertRange(startSegmentIndex, separatedStartSegment);

			// Looked up only after the start segment's pieces are inserted, because that insertion
			// can move the end segment's position.
			var endSegmentIndex = polygonCloned.IndexOf(endSegment);
			polygonCloned.Remove(endSegment);
			var separatedEndSegment = endSegment.SeparatePointFromSegment(end.Point);
			polygonCloned.InsertRange(endSegmentIndex, separatedEndSegment);

			var reversedSegmentStart = polygonCloned.IndexOf(polygonCloned.SingleOrDefault(s => s.Equals(end.Segment)));
			var reordedList = polygonCloned.ReorderList(reversedSegmentStart).ReverseSegments(end.Point);

			return reordedList;
		}

		/// <summary>
		/// Compares two walks around the polygon to reach point. Walk A goes forward from segment 0
		/// until a segment ends at point. Walk B goes backward from the last segment until a
		/// segment starts at point. The shorter walk wins, and a tie goes to A. B is returned with
		/// each segment reversed, in the order it was collected. For example, on a square of four
		/// sides of 10 with point at the end of side 2, A costs 30 and B costs 10, so only side 3
		/// is returned, reversed. If point is never met, each walk covers the whole polygon.
		/// </summary>
		public static List<Segment> GetShortPath(List<Segment> polygon, ScaledPoint point)
		{
			var distA = (List: new List<Segment>(), Distance: 0L);

			for (var i = 0; i < polygon.Count; ++i)
			{
				distA.List.Add(polygon[i]);
				distA.Distance     += polygon[i].Length;
				var checkingPoint  =  polygon[i].P2;
				if (checkingPoint.Equals(point))
				{
					break;
				}
			}

			var distB = (List: new List<Segment>(), Distance: 0L);

			for (var i = polygon.Count - 1; i >= 0; --i)
			{
				distB.List.Add(polygon[i]);
				distB.Distance     += polygon[i].Length;
                var checkingPoint  =  polygon[i].P1;
				if (checkingPoint.Equals(point))
				{
					break;
				}
			}

			if (distA.Distance > distB.Distance)
			{
				return distB.List.Select(s => s.GetReverse()).ToList();
			}

			return distA.List;
		}

		/// <summary>
		/// Returns the two pieces of segment cut at point, leaving out any piece of zero length. A
		/// point at an endpoint therefore yields one segment, and a zero-length segment yields
		/// none.
		/// </summary>
		public static List<Segment> SplitSegmentAndGetSubstitutions(Segment segment, ScaledPoint point)
		{
			var (toPoint, fromPoint) = segment.Split(point);

			var result = new List<Segment>();

			if (toPoint.Length != 0)
			{
				result.Add(toPoint);
			}

			if (fromPoint.Length != 0)
			{
				result.Add(fromPoint);
			}

			return result;
		}

		/// <summary>
		/// Routes a travel move from startPoint to endPoint. It gathers every crossing of the
		/// straight segment with the shrinked, expanded and island contours and sorts the crossings
		/// by distance from the start. It goes straight to the first crossing, then either follows
		/// a contour between two crossings of the same polygon or jumps straight to the next
		/// non-island crossing. It ends with a leg to the end point. With no crossings at all, the
		/// result is one segment from startPoint to (endPoint.X, endPoint.Y, startPoint.Z).
		/// </summary>
		public static List<Segment> GetAvoidTravelSegments(ScaledPoint startPoint, ScaledPoint endPoint, MicroLayerContours mlcCurrent)
		{
            var travelSegment = new Segment(startPoint, endPoint);

			// Every leg, including the final one, is kept at the start Z, so endPoint.Z never
			// reaches the result.
			var pathPoint = startPoint.Z;
			var fromPolygon = GetIntersectionsWithContour(mlcCurrent.Shrinked, travelSegment, ContourType.SHRINKED);
			var expanding = GetIntersectionsWithContour(mlcCurrent.Expanded, travelSegment, ContourType.EXPANDED);
			var islands = GetIntersectionsWithContour(mlcCurrent.Islands, travelSegment, ContourType.ISLAND);
			var intersections = new List<Intersection>();

			if (fromPolygon.TrueAny())
			{
				intersections.AddRange(fromPolygon);
			}

			if (expanding.TrueAny())
			{
				intersections.AddRange(expanding);
			}

			if (islands.TrueAny())
			{
				intersections.AddRange(islands);
			}

			// Dist is measured from travelSegment.P1, so this order follows the direction of
			// travel.
			intersections = intersections.OrderBy(i => i.Dist).ToList();
			var result = new List<Segment>();

			if (intersections.Any())
			{
				var firstIntersection = intersections.First();
				// When the route begins by crossing an island, a matching shrinked-contour
				// crossing is looked up on a line that extends back from the start. It is placed
				// in front of all crossings, so the route first reaches that contour.
				if (firstIntersection.ContourType == ContourType.ISLAND)
				{
					var enteringExpandedPoint = intersections.FirstOrDefault(x => x.ContourType == ContourType.SHRINKED);
					// FirstOrDefault on this struct yields a default value with a null Polygon
					// when no shrinked crossing exists; that is the "not found" test.
					if (enteringExpandedPoint.Polygon != null)
					{
						// Takes a point at a negative distance from the start, which gives the far
						// end of the search line for the contour crossing behind the start.
						var specialIntersection = travelSegment.GetPointFrom(-travelSegment.Length);

						var (shrinkedIntersection, isEquality) = GetSpecialShrinkedIntersection(
							intersections,
							enteringExpandedPoint,
							travelSegment.P1,
							specialIntersection);

						if (shrinkedIntersection.HasValue)
						{
							intersections.Insert(0, shrinkedIntersection.Value);

							// With an odd number of later crossings on the same contour, a second
							// copy of the shrinked crossing is inserted just before its first
							// occurrence, so the pairing loop below can match it.
							if (isEquality)
							{
								var indexExpandedContour = intersections.IndexOf(enteringExpandedPoint);
								intersections.Insert(indexExpandedContour, enteringExpandedPoint);
							}
						}
					}
				}

				// Mirrors the island handling for the end of the route: it searches from P2 over
				// the reversed crossings and appends the result.
				var lastIntersection = intersections.Last();
				if (lastIntersection.ContourType == ContourType.ISLAND)
				{
					var exitingExpandedPoint = intersections.LastOrDefault(x => x.ContourType == ContourType.SHRINKED);
					if (exitingExpandedPoint.Polygon != null)
					{
						var specialIntersection = travelSegment.GetPointFromEnd(-travelSegment.Length);

						var (shrinkedIntersection, isEquality) = GetSpecialShrinkedIntersection(
							intersections.GetReverse(),
							exitingExpandedPoint,
							travelSegment.P2,
							specialIntersection);

						if (shrinkedIntersection.HasValue)
						{
							intersections.Add(shrinkedIntersection.Value);

							if (isEquality)
							{
								var indexExpandedContour = intersections.IndexOf(exitingExpandedPoint);
								intersections.Insert(indexExpandedContour, exitingExpandedPoint);
							}
						}
					}
				}

				// The first crossing may be the shrinked crossing inserted above, so the route
				// starts by heading to that contour.
				var fromSegment = new Segment(startPoint, intersections.First().Point);
				fromSegment.SetCustomHeightAboveBlow(pathPoint);
				result.Add(fromSegment);
			}

			for (var i = 0; i < intersections.Count - 1; i += 1)
			{
				var contourStart = intersections[i];

				// Island crossings never start a detour; they are only skipped over.
				if (contourStart.ContourType != ContourType.ISLAND)
				{
					var equalStart = false;
					for (var j = i + 1; j < intersections.Count; j += 1)
					{
						// Contours are matched by reference, because every crossing from one
						// polygon shares the same segment list.
						if (intersections[i].Polygon.Equals(intersections[j].Polygon))
						{
							equalStart = true;

							// A match that is the very next crossing does not end the search; the
							// loop looks further for a later crossing on the same polygon to route
							// along.
							if (j != i + 1)
							{
								var pointsBetween = GetShortPath(
									intersections[i].Polygon,
									(intersections[i].Point, intersections[i].Segment),
									(intersections[j].Point, intersections[j].Segment));

								pointsBetween.ForEach(p => p.SetCustomHeightAboveBlow(pathPoint));

								result.AddRange(pointsBetween);
								// Set to j - 1 so that the loop increment resumes at crossing j,
								// the exit point of the contour walk.
								i = j - 1;

								break;
							}
						}
					}

					// When no later crossing lies on the same polygon, the route goes straight to
					// the next crossing that is not an island.
					if (!equalStart)
					{
						for (var j = i + 1; j < intersections.Count; j += 1)
						{
							if (intersections[j].ContourType != ContourType.ISLAND)
							{
								// result is non-empty here: at least two crossings exist, so the
								// first leg was already added.
								var pointsBetween = new Segment(result.Last().P2, intersections[j].Point);
								pointsBetween.SetCustomHeightAboveBlow(pathPoint);
								result.Add(pointsBetween);
								i = j - 1;

								break;
							}
						}
					}
				}
			}

			var lastPoint = result.Any() ? result.Last().P2 : startPoint;
			result.Add(new Segment(lastPoint, new ScaledPoint(endPoint.X, endPoint.Y, pathPoint)));

			return result;
		}

		/// <summary>
		/// Checks the crossings after baseIntersection for the same polygon, toggling isEquality
		/// for each, so it ends true when their count is odd. It then intersects that polygon with
		/// the segment from backPoint to sourcePoint and returns the hit nearest sourcePoint as a
		/// new SHRINKED crossing with Dist 0. It returns (null, false) when nothing is hit or the
		/// nearest hit sits exactly on sourcePoint.
		/// </summary>
		public static (Intersection? intersection, bool isEquality) GetSpecialShrinkedIntersection(
			List<Intersection> intersections,
			Intersection baseIntersection,
			ScaledPoint sourcePoint,
			ScaledPoint backPoint)
		{
			// IndexOf uses field-wise struct equality, so the search starts after the first
			// crossing equal to baseIntersection.
			var newIntersections = intersections.Skip(intersections.IndexOf(baseIntersection) + 1).ToList();
			var isEquality = false;

			for (var i = 0; i < newIntersections.Count; i += 1)
			{
				if (newIntersections[i].Polygon.Equals(baseIntersection.Polygon))
				{
					isEquality = !isEquality;
				}
			}

			if (baseIntersection.Polygon.GetAllIntersectionsWithSegment(new Segment(backPoint, sourcePoint), out var intersectionPairs))
			{
				if (intersectionPairs.TrueAny())
				{
					var (dist, pointIntersection, segment) = GetClosest(intersectionPairs, sourcePoint);

					if (dist != 0)
					{
						return (new Intersection(
							0,
							pointIntersection,
							segment,
							ContourType.SHRINKED,
							baseIntersection.Polygon), isEquality);
					}
				}
			}

			return (null, false);
		}

		/// <summary>
		/// Linear scan for the pair nearest point; strict less-than keeps the first of equal
		/// distances. An empty list returns long.MaxValue with a default point and null segment.
		/// </summary>
		public static (long Distance, ScaledPoint Point, Segment Segment) GetClosest(List<(ScaledPoint, Segment)> pairIntersections, ScaledPoint point)
		{
			var result = (Distance: long.MaxValue, Point: default(ScaledPoint), Segment: default(Segment?));

			foreach (var (currentPoint, currentSegment) in pairIntersections)
			{
				var dist = (currentPoint - point).Length;

				if (dist >= result.Distance)
				{
					continue;
				}

				result.Distance = dist;
				result.Point = currentPoint;
				result.Segment = currentSegment;
			}

			return result;
		}

		/// <summary>
		/// Records one crossing of the travel segment. Dist is measured from the travel start, and
		/// Polygon is the segmented contour that the crossing belongs to. The routing code groups
		/// crossings by Polygon, and List equality is by reference.
		/// </summary>
		public struct Intersection
		{
			public long Dist { get; set; }
			public ScaledPoint Point { get; set; }
			public Segment Segment { get; set; }
			public ContourType ContourType { get; set; }
			public List<Segment> Polygon { get; set; }

			public Intersection(long dist, ScaledPoint point, Segment segment, ContourType contourType, List<Segment> polygon)
			{
				Dist = dist;
				Point = point;
				Segment = segment;
				ContourType = contourType;
				Polygon = polygon;
			}
		}

		/// <summary>
		/// Tags which contour set produced a crossing; routing treats ISLAND crossings differently
		/// from the other two.
		/// </summary>
		public enum ContourType
		{
			SHRINKED,
			EXPANDED,
			ISLAND,
		}

		/// <summary>
		/// Converts each polygon to closed segments once and shares that one list among all of the
		/// polygon's crossings; the routing code's same-contour test depends on this. Dist is the
		/// straight distance from travelSegment.P1 to the crossing.
		/// </summary>
		public static List<Intersection> GetIntersectionsWithContour(List<List<List<ScaledPoint>>> contours, Segment travelSegment, ContourType contourType)
		{
			var result = new List<Intersection>();

			foreach (var contour in contours)
			{
				foreach (var polygon in contour)
				{
					var polygonAsSegments = polygon.ToSegmented(true, 1.0);

					if (!polygonAsSegments.GetAllIntersectionsWithSegment(travelSegment, out var intersections))
					{
						continue;
					}

					foreach (var (pointOfIntersection, segmentOfIntersection) in intersections)
					{
						var dist = (travelSegment.P1 - pointOfIntersection).Length;
						result.Add(new Intersection(dist, pointOfIntersection, segmentOfIntersection, contourType, polygonAsSegments));
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Walks back from the last Move to collect wipe points, stopping at the first non-Move
		/// block. It adds each move's start point while the running length stays below
		/// RetractionUM. At the move where the length reaches it, it adds the point that makes the
		/// total exactly RetractionUM, then stops. For example, with RetractionUM 500 and moves of
		/// 200, 200, 300 from the end, the point lies 200 from the start of the 300 move. An empty
		/// list results when there is no move or RetractionUM is not positive.
		/// </summary>
		public static List<ScaledPoint> GetWipePoints(List<PPBlock> blocks, ISEMPPPlastic slotP)
		{
			var paths = new List<ScaledPoint>();

			var wipeDistance = 0;
			var lastPusherMoveIndex = GetIndexLastMoveBlock(blocks);

			if (lastPusherMoveIndex != -1 && slotP.Plastic.RetractionUM > 0)
			{
				for (var i = lastPusherMoveIndex; i >= 0; i--)
				{
					if (blocks[i] is not Move move)
					{
						break;
					}

					wipeDistance += move.Segment.Length;

					if (wipeDistance < slotP.Plastic.RetractionUM)
					{
						paths.Add(move.Segment.P1);
						continue;
					}

					var diffWipeDistance = wipeDistance - slotP.Plastic.RetractionUM;
					var newLastPoint = move.Segment.GetPointFrom(diffWipeDistance);
					paths.Add(newLastPoint);

					break;
				}
			}

			return paths;
		}

		/// <summary>
		/// Copies wipePolygon backward, skipping its last point, and then appends returnPoint. For
		/// example, [a, b, c] gives [b, a, returnPoint]; an empty or one-point list gives only
		/// returnPoint.
		/// </summary>
		public static List<ScaledPoint> GetWipeReturnPoints(ScaledPoint returnPoint, List<ScaledPoint> wipePolygon)
		{
			var paths = new List<ScaledPoint>();

			for (var i = wipePolygon.Count - 2; i >= 0; i -= 1)
			{
				var pointInPolygon = new ScaledPoint(wipePolygon[i]);

				paths.Add(pointInPolygon);
			}

			var point = new ScaledPoint(returnPoint);
			paths.Add(point);

			return paths;
		}

		/// <summary>
		/// Aims at a point 2 nozzle diameters from the seam. The direction is seam-to-next rotated
		/// by half the supplement of the corner angle; a 90-degree corner, for instance, rotates by
		/// 45. The point is used only if it lies inside a shrinked island. Otherwise, and when a
		/// neighbour coincides with the seam, the nearest shrinked contour is used instead.
		/// </summary>
		public static ScaledPoint? TryGetHidePoint(
			ISEMPPPlastic slotP,
			MicroLayerContours mlcCurrent,
			ScaledPoint prevPoint,
			ScaledPoint seamPoint,
			ScaledPoint nextPoint)
		{
			if (prevPoint == seamPoint || nextPoint == seamPoint)
			{
				return TryGetHidePointByShrinked(slotP, mlcCurrent, seamPoint);
			}

			var angleWithTolerance = (180 - prevPoint.AngleBetween(
				seamPoint,
				nextPoint)) / 2;

			var currDistNeedCross = (nextPoint - seamPoint).Rotated(angleWithTolerance);
			var intersectLength = currDistNeedCross.Length;

			// A zero-length direction would make the scaling below divide by zero.
			if (intersectLength == 0L)
			{
				return TryGetHidePointByShrinked(slotP, mlcCurrent, seamPoint);
			}

			// Multiplying by 2·nozzle and dividing by the vector's length rescales it to exactly
			// two nozzle diameters.
			var hidePoint = seamPoint + currDistNeedCross * 2 * slotP.PlasticExtruder.NozzleDiameterUM / intersectLength;

			foreach (var island in mlcCurrent.Shrinked)
			{
				if (hidePoint.IsInside(island))
				{
					return hidePoint;
				}
			}

			return TryGetHidePointByShrinked(slotP, mlcCurrent, seamPoint);
		}

		/// <summary>
		/// Finds the nearest shrinked-contour point. It gives up when there is none or when that
		/// point is more than 12 nozzle diameters away; with a 400 nozzle the limit is 4800.
		/// Otherwise it steps 2 nozzle diameters from the seam toward that point and returns the
		/// step if it lands inside a shrinked island. If not, it returns the contour point, moved
		/// to the seam's Z.
		/// </summary>
		public static ScaledPoint? TryGetHidePointByShrinked(
			ISEMPPPlastic slotP,
			MicroLayerContours mlcCurrent,
			ScaledPoint seamPoint)
		{
			var closestPolygonPoint = mlcCurrent.Shrinked.GetClosest(seamPoint);

			if (!closestPolygonPoint.HasValue || closestPolygonPoint.Value.Distance > 12 * slotP.PlasticExtruder.NozzleDiameterUM)
			{
				return null;
			}

			var property = closestPolygonPoint.Value.Point;
			property.Z = seamPoint.Z;

			var direction = property - seamPoint;
			var resultPoint = seamPoint;

			// When the seam already lies on the contour, the distance is 0, so the step is skipped
			// to avoid dividing by it.
			if (closestPolygonPoint.Value.Distance > 0)
			{
				resultPoint = resultPoint + direction * 2 * slotP.PlasticExtruder.NozzleDiameterUM / closestPolygonPoint.Value.Distance;
			}

			foreach (var island in mlcCurrent.Shrinked)
			{
				if (resultPoint.IsInside(island))
				{
					return resultPoint;
				}
			}

			return property;
		}

		/// <summary>
		/// Uses the segment that closes the polygon as the corner before the start: the last
		/// segment for a closed polygon, or a segment from the last end back to the first start.
		/// When a hide point exists, toNewPolygon.P1 is also set to it. polygon must be non-empty,
		/// because First throws otherwise.
		/// </summary>
		public static Segment? GetInset0HideEnter(ISEMPPPlastic slotP, MicroLayerContours mlcCurrent, List<Segment> polygon, Segment toNewPolygon)
		{
			Segment? result = null;

			var start = polygon.First().P1;
			var closed = start.Equals(polygon.Last().P2);

			var newPolygon = polygon[0];
			var act = closed ? polygon.Last() : new Segment(polygon.Last().P2, polygon[0].P1);
			var enterToInset = TryGetHidePoint(slotP, mlcCurrent, act.P1, act.P2, newPolygon.P2);

			if (enterToInset.HasValue)
			{
				result = new Segment(enterToInset.Value, toNewPolygon.P2);
				toNewPolygon.P1 = enterToInset.Value;
			}

			return result;
		}

		/// <summary>
		/// Finds a hide point at the end of the last Inset0 path. An ArcMove hides from its center.
		/// Otherwise the code walks back over the run of Moves to its first move, then forms the
		/// corner from the closing segment, or from the last move when the run ends at its own
		/// start, together with the end of that first move.
		/// </summary>
		public static ScaledPoint? GetInset0HideExit(List<PPBlock> blocks, ISEMPPPlastic slotP, MicroLayerContours mlcCurrent,
			EntityType prevEntityType, EntityType currEntityType)
		{
			var check = Inset0HideExitIsEnabled(blocks, prevEntityType, currEntityType);
			if (!check.isEnabled || check.index is null)
			{
				return null;
			}
			// ArcMove is tested before the Move cast, so the cast only ever sees the other block
			// type returned by the index search.
			if (blocks[check.index.Value] is ArcMove arcMove)
			{
				return TryGetHidePointByShrinked(slotP, mlcCurrent, arcMove.Center);
			}
			var currentMove = (Move)blocks[check.index.Value];

			int index = check.index.Value;
			Move prevMove = currentMove;
			while (index >= 0)
			{
				if (blocks[index] is not Move move) break;
				prevMove = move;
				index--;
			}
			var firstPoint = prevMove.Segment.P1;
			var secondPoint = firstPoint.Equals(currentMove.Segment.P2) ? currentMove.Segment : new Segment(currentMove.Segment.P2, prevMove.Segment.P1);
			var lastMove = prevMove.Segment;
			return TryGetHidePoint(slotP, mlcCurrent, secondPoint.P1, secondPoint.P2, lastMove.P2);
		}

		/// <summary>
		/// Compares the last Move or ArcMove with the last CurrentEntityType marker. Coming from
		/// Inset0, the hide exit is off only when switching away from Inset0 with a move after the
		/// marker. From any other type, it is off when the marker comes after the last move. For
		/// example, previous Inset0, current Infill and blocks [marker, move] is disabled, since 1
		/// &gt; 0.
		/// </summary>
		public static (bool isEnabled, int? index) Inset0HideExitIsEnabled(List<PPBlock> blocks, EntityType prevEntityType,
			EntityType currEntityType)
		{
			var lastMoveIndex = blocks.FindLastIndex(block => block is Move or ArcMove);
			var lastEntityTypeIndex = blocks.FindLastIndex(block => block is CurrentEntityType);

			if (prevEntityType == EntityType.Inset0)
			{
				if (currEntityType != EntityType.Inset0 && lastMoveIndex > lastEntityTypeIndex)
				{
					return (false, null);
				}
			}
			else if (lastMoveIndex < lastEntityTypeIndex)
			{
				return (false, null);
			}

			// FindLastIndex returns -1 when there are no moves, so nothing is left to hide.
			if (lastMoveIndex == -1)
			{
				return (false, null);
			}

			return (true, lastMoveIndex);
		}

		/// <summary>
		/// Coasts the final RetractionUM of travel. It walks back from the last Move until the
		/// summed length reaches the retraction distance, splits that move so its early part still
		/// extrudes, and sets every later move to pitch and ratio 0. For example, with RetractionUM
		/// 500 and final moves of 400 then 300, the 400 move is split at 200, and 200 + 300 = 500
		/// coasts. If a non-Move block or the start of the list comes first, nothing changes.
		/// </summary>
		public static void DoCoastBeforeRetract(
			IGetAllYouNeedFromBuilder getter,
			ISEMPPPlastic slotP)
		{
			var backIndex = -1;
			var currentDist = 0;

			var lastMoveIndex = getter.Blocks.FindLastIndex(block => block is Move);

			if (lastMoveIndex == -1)
			{
				return;
			}

			for (var i = lastMoveIndex; i >= 0; i -= 1)
			{
				if (getter.Blocks[i] is not Move moveData)
				{
					return;
				}

				currentDist += moveData.Segment.Length;

				if (currentDist < slotP.Plastic.RetractionUM)
				{
					continue;
				}

				backIndex = i;

				break;
			}

			if (backIndex != -1)
			{
				// The distance from the start of the reached move at which coasting begins.
				var restOfFiberDist = currentDist - slotP.Plastic.RetractionUM;
				var (cutMove1, cutMove2) = ConvertMoveIntoTwoPlastic(backIndex, restOfFiberDist, true, false, getter);

				List<PPBlock> blocks =
				[
					.. new List<PPBlock>([cutMove1, cutMove2]).Where(b => b != null)
				];

				getter.Blocks.Replace(backIndex, blocks);

				// After the split, the old last move sits blocks.Count - 1 positions later, so the
				// bound shifts by the number of extra pieces.
				for (var i = backIndex + 1; i <= lastMoveIndex + blocks.Count - 1; i++)
				{
					var move = getter.Blocks[i] as Move;

					// Every block in this range was checked to be a Move by the backward walk, so
					// the null-forgiving access holds.
					var emptyMove = new Move(getter.Planner, move!.Segment.P1, move.Segment.P2, 0, 0, move.VelocityMage, 1, 1, move.EntityType, move.SlotId);
					getter.Blocks[i] = emptyMove;
				}
			}
		}

		/// <summary>
		/// Returns false straight away when the slot's PlastX2Extrusions entry is not positive.
		/// Otherwise it hands the last point, the next start, the optional avoid path as
		/// double-precision segments, and the smoothing and minimum-space settings to
		/// PolygonCrossingLengther.RetractIsNeed. A null avoidCrossingPath is passed on as null.
		/// </summary>
		public static bool GetDoRetract(
			ISEMPPPlastic SlotP,
			ScaledPoint lastPoint,
			Segment firstSegment,
			bool travelSegmentIntersectsBorder,
			MicroLayerContours currentLayer,
			List<Segment>? avoidCrossingPath,
			IGetAllYouNeedFromBuilder getter)
		{
			if (getter.PlastX2Extrusions[SlotP.Key] <= 0)
			{
				return false;
			}

			var modelPathPointDLast = new ModelPathPointD(lastPoint);
			var modelPathPointDNext = new ModelPathPointD(firstSegment.P1);

			var pathSegments = avoidCrossingPath?.Select(s => new ModelPathSegmentD(new ModelPathPointD(s.P1), new ModelPathPointD(s.P2))).ToList();

			return PolygonCrossingLengther.RetractIsNeed(
				getter.PlastX2Extrusions[SlotP.Key],
				getter.SessionSet.Settings.PathSmoothingPrecisionMM,
				getter.SessionSet.Settings.PathSmoothingConstCorrectionMM,
				SlotP.Plastic.LayerNozzleDiameter.Total,
				SlotP.Plastic.RetractionMinExtensionSpaceMM.Total,
				modelPathPointDLast,
				modelPathPointDNext,
				pathSegments,
				getter.CheckPath);
		}

		/// <summary>
		/// Tests every edge of every polygon, including the closing edge from the last point back
		/// to the first, and returns on the first hit.
		/// </summary>
		public static bool HasIntersectWithBorders(Segment travelSegment, List<List<List<ScaledPoint>>> islands)
		{
			foreach (var island in islands)
			{
				foreach (var polygon in island)
				{
					for (var i = 0; i < polygon.Count - 1; ++i)
					{
						if (!Utils2DHelper.LineSegementsIntersection(
								polygon[i],
								polygon[i + 1],
								travelSegment.P1,
								travelSegment.P2,
								out _))
						{
							continue;
						}

						return true;
					}

					if (Utils2DHelper.LineSegementsIntersection(
							polygon.First(),
							polygon.Last(),
							travelSegment.P1,
							travelSegment.P2,
							out _))
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Builds, per island, the entity groups this plastic slot prints. Each group is gated by
		/// its flag and by the slot chosen in the matching print-order setting; Inset0, MicroInfill
		/// and OverhangMicroInfill all follow the Inset0 slot, while the solid family follows the
		/// Solid slot. Groups holding insets stay separate; all other entities merge into one
		/// GenerateBlockList. Islands left with no groups are dropped.
		/// </summary>
		public static List<List<List<IGenerateBlocks>>> GetEntitiesByExtruderP(
			EntityType entities,
			ISEMPPPlastic slotP,
			List<IPrintIsland> islands,
			SessionSet sessionSet)
		{
			var allIslands = new List<List<List<IGenerateBlocks>>>();

			foreach (var printIsland in islands)
			{
				// Shared with GetGapEntities and Apply for this island only; gaps they put here
				// are excluded from the remaining-gap group at the end.
				var gapInfills = new HashSet<IGapInfill>();
				var bestIslandByExtruder = new List<List<IGenerateBlocks>>();

				// The island's own infill comes first, followed by the extra infill entities
				// returned for this slot.
				if (entities.HasFlag(EntityType.Infill) && sessionSet.InfillPrintOrderExtrusion.Key == slotP.Key)
				{
					if (printIsland.Infill.TrueAny())
					{
						var infills = new List<IGenerateBlocks>();

						infills.AddRange(printIsland.Infill);
						infills.AddRange(GetEntitiesFromPrintIsland(EntityType.Infill, slotP, entities, printIsland));

						bestIslandByExtruder.Add(infills);
					}
					else
					{
						var singleInfillEntities = GetEntitiesFromPrintIsland(EntityType.Infill, slotP, entities, printIsland).ToList();

						if (singleInfillEntities.Count > 0)
						{
							bestIslandByExtruder.Add(singleInfillEntities);
						}
					}
				}

				if (entities.HasFlag(EntityType.InsetX) && sessionSet.InsetXPrintOrderExtrusion.Key == slotP.Key)
				{
					if (printIsland.InsetX.TrueAny())
					{
						var insetXList = new List<IGenerateBlocks>();

						insetXList.AddRange(printIsland.InsetX);

						bestIslandByExtruder.Add(insetXList);
					}
				}

				if (sessionSet.Inset0PrintOrderExtrusion.Key == slotP.Key)
				{
					if (entities.HasFlag(EntityType.Inset0))
					{
						if (printIsland.Inset0 != null)
						{
							var inset0List = new List<IGenerateBlocks>();

							inset0List.AddRange(printIsland.Inset0);

							bestIslandByExtruder.Add(inset0List);
						}
					}

					if (entities.HasFlag(EntityType.MicroInfill))
					{
						if (printIsland.MicroInfill.TrueAny())
						{
							var microInfills = new List<IGenerateBlocks>();

							microInfills.AddRange(printIsland.MicroInfill);

							bestIslandByExtruder.Add(microInfills);
						}
					}

					if (entities.HasFlag(EntityType.OverhangMicroInfill))
					{
						if (printIsland.OverhangMicroInfill.TrueAny())
						{
							var overhangMicroInfills = new List<IGenerateBlocks>();

							overhangMicroInfills.AddRange(printIsland.OverhangMicroInfill);

							bestIslandByExtruder.Add(overhangMicroInfills);
						}
					}
				}

				// Gap is gated only by its flag, not by a print-order slot, so every plastic slot
				// asked for gaps collects them.
				if (entities.HasFlag(EntityType.Gap))
				{
					var gapEntities = GetGapEntities(EntityType.Gap, bestIslandByExtruder, gapInfills, slotP, entities, printIsland);

					if (gapEntities.Count > 0)
					{
						bestIslandByExtruder.Add(gapEntities);
					}
				}

				if (entities.HasFlag(EntityType.Solid) && sessionSet.SolidPrintOrderExtrusion.Key == slotP.Key)
				{
					Apply(EntityType.Solid,
						(printIsland.Solid?.Cast<IGenerateBlocks>() ?? []).Concat(GetEntitiesFromPrintIsland(EntityType.Solid, slotP, entities, printIsland)),
						bestIslandByExtruder, gapInfills, slotP, entities, printIsland);

					if (entities.HasFlag(EntityType.Top))
					{
						if (printIsland.Top.TrueAny())
						{
							var tops = new List<IGenerateBlocks>();

							tops.AddRange(printIsland.Top);

							bestIslandByExtruder.Add(tops);
						}
					}

					if (entities.HasFlag(EntityType.TopMost))
					{
						Apply(EntityType.TopMost,
							(printIsland.TopMost?.Cast<IGenerateBlocks>() ?? []).Concat(GetEntitiesFromPrintIsland(EntityType.TopMost, slotP, entities, printIsland)),
							bestIslandByExtruder, gapInfills, slotP, entities, printIsland);
					}

					if (entities.HasFlag(EntityType.TopIntermediate))
					{
						Apply(EntityType.TopIntermediate,
							(printIsland.TopIntermediate?.Cast<IGenerateBlocks>() ?? []).Concat(GetEntitiesFromPrintIsland(EntityType.TopIntermediate, slotP, entities, printIsland)),
							bestIslandByExtruder, gapInfills, slotP, entities, printIsland);
					}

					if (entities.HasFlag(EntityType.Bottom))
					{
						Apply(EntityType.Bottom,
							(printIsland.Bottom?.Cast<IGenerateBlocks>() ?? []).Concat(GetEntitiesFromPrintIsland(EntityType.Bottom, slotP, entities, printIsland)),
							bestIslandByExtruder, gapInfills, slotP, entities, printIsland);
					}

					if (entities.HasFlag(EntityType.BottomMost))
					{
						Apply(EntityType.BottomMost,
							(printIsland.BottomMost?.Cast<IGenerateBlocks>() ?? []).Concat(GetEntitiesFromPrintIsland(EntityType.BottomMost, slotP, entities, printIsland)),
							bestIslandByExtruder, gapInfills, slotP, entities, printIsland);
					}

					if (entities.HasFlag(EntityType.BottomIntermediate))
					{
						Apply(EntityType.BottomIntermediate,
							(printIsland.BottomIntermediate?.Cast<IGenerateBlocks>() ?? []).Concat(GetEntitiesFromPrintIsland(EntityType.BottomIntermediate, slotP, entities, printIsland)),
							bestIslandByExtruder, gapInfills, slotP, entities, printIsland);
					}

					if (entities.HasFlag(EntityType.Bridge))
					{
						if (printIsland.Bridge.TrueAny())
						{
							var bridges = new List<IGenerateBlocks>();

							bridges.AddRange(printIsland.Bridge);
							bridges.AddRange(GetEntitiesFromPrintIsland(EntityType.Bridge, slotP, entities, printIsland));

							bestIslandByExtruder.Add(bridges);
						}
						else
						{
							var singleBridgeEntities = GetEntitiesFromPrintIsland(EntityType.Bridge, slotP, entities, printIsland).ToList();

							if (singleBridgeEntities.Count > 0)
							{
								bestIslandByExtruder.Add(singleBridgeEntities);
							}
						}
					}

					if (entities.HasFlag(EntityType.Overhang))
					{
						Apply(EntityType.Overhang,
							(printIsland.Overhang?.Cast<IGenerateBlocks>() ?? []).Concat(GetEntitiesFromPrintIsland(EntityType.Overhang, slotP, entities, printIsland)),
							bestIslandByExtruder, gapInfills, slotP, entities, printIsland);
					}

					if (entities.HasFlag(EntityType.OverhangSolid))
					{
						if (printIsland.OverhangSolid.TrueAny())
						{
							var overhang = new List<IGenerateBlocks>();

							overhang.AddRange(printIsland.OverhangSolid);

							bestIslandByExtruder.Add(overhang);
						}
					}
				}

				// Adds only gaps not already placed in gapInfills, so a gap is not scheduled twice
				// within this island.
				if (entities.HasFlag(EntityType.Gap))
				{
					if (printIsland.Gap.TrueAny())
					{
						var gaps = printIsland.Gap
							.Where(gap => !gapInfills.Contains(gap))
							.Cast<IGenerateBlocks>()
							.ToList();

						if (gaps.Count > 0)
						{
							bestIslandByExtruder.Add(gaps);
						}
					}
				}

				// A group counts as an inset group if any one of its entities is an Inset0 or
				// InsetX plastic entity.
				var insetGroups = bestIslandByExtruder
					.Where(group => group.Any(entity => entity is IInset0Plastic or IInsetXPlastic))
					.ToList();

				var otherEntities = bestIslandByExtruder
					.Where(group => !group.Any(entity => entity is IInset0Plastic or IInsetXPlastic))
					.SelectMany(group => group)
					.ToList();

				// The second argument is true unless the entity print order is Custom.
				var otherBlocks = new GenerateBlockList(otherEntities, sessionSet.Settings.EntitiesPrintOrder != PrintOrder.Custom);

				// Island index 0 always prints insets first, even with InfillBeforeInsets set.
				var printOthersFirst = sessionSet.Settings.InfillBeforeInsets && printIsland.Index != 0;

				var allInRightOrder = new List<List<IGenerateBlocks>>();
				if (printOthersFirst && otherEntities.Count > 0) allInRightOrder.Add(otherBlocks);
				allInRightOrder.AddRange(insetGroups);
				if (!printOthersFirst && otherEntities.Count > 0) allInRightOrder.Add(otherBlocks);

				if (allInRightOrder.Count > 0)
				{
					allIslands.Add(allInRightOrder);
				}
			}

			return allIslands;
		}

		/// <summary>
		/// Per island, collects the FiberX group, gated by the fiber print-order slot, and then the
		/// Fiber group, gated by the mixed-fiber slot. Islands with neither are dropped.
		/// </summary>
		public static List<List<List<IGenerateBlocks>>> GetEntitiesByExtruderPF(
			EntityType entities,
			ISEMPPComposite slotC,
			List<IPrintIsland> islands,
			SessionSet sessionSet)
		{
			var list = new List<List<List<IGenerateBlocks>>>();

			foreach (var printIsland in islands)
			{
				var bestIslandByExtruder = new List<List<IGenerateBlocks>>();

				if (entities.HasFlag(EntityType.FiberX) && slotC.Key == sessionSet.FiberPrintOrderExtrusion.Key)
				{
					if (printIsland.FiberX.TrueAny())
					{
						var fiberXList = new List<IGenerateBlocks>();

						fiberXList.AddRange(printIsland.FiberX);

						bestIslandByExtruder.Add(fiberXList);
					}
				}

				if (entities.HasFlag(EntityType.Fiber) && slotC.Key == sessionSet.MixedFiberPrintOrderExtrusion.Key)
				{
					if (printIsland.Fiber.TrueAny())
					{
						var fibers = new List<IGenerateBlocks>();

						fibers.AddRange(printIsland.Fiber);

						bestIslandByExtruder.Add(fibers);
					}
				}

				if (bestIslandByExtruder.Any())
				{
					list.Add(bestIslandByExtruder);
				}
			}

			return list;
		}

		/// <summary>
		/// ScaledPoint overload that converts to ModelPathPointD and back.
		/// </summary>
		public static ScaledPoint GetClosestStartPoint(List<IGenerateBlocks> entities, ScaledPoint point, CancellationToken token = default)
		{
			return GetClosestStartPoint(entities, new ModelPathPointD(point), token).To3d();
		}

		/// <summary>
		/// The ScaledPoint overloads in this group convert the point, call the ModelPathPointD
		/// version, and write the advanced last point back through ref.
		/// </summary>
		public static (List<IGenerateBlocks> blocks, double value) PreparePrintIslands(
			IPPBlocksCollectionBuilder builder,
			List<List<List<IGenerateBlocks>>> islands,
			ref ScaledPoint point,
			CancellationToken token = default)
		{
			var modelPathPointD = new ModelPathPointD(point);
			var result = PreparePrintIslands(builder, islands, ref modelPathPointD, token);
			point = modelPathPointD.To3d();
			return result;
		}

		public static (List<IGenerateBlocks> blocks, double time) PreparePrintIsland(
			IPPBlocksCollectionBuilder builder,
			List<List<IGenerateBlocks>> island,
			ref ScaledPoint point,
			CancellationToken token = default)
		{
			var modelPathPointD = new ModelPathPointD(point);
			var result = PreparePrintIsland(builder, island, ref modelPathPointD, token);
			point = modelPathPointD.To3d();
			return result;
		}

		public static (List<IGenerateBlocks> blocks, double time) PrepareEntities(
			IPPBlocksCollectionBuilder builder,
			List<IGenerateBlocks> entities,
			ref ScaledPoint point,
			CancellationToken token = default)
		{
			var modelPathPointD = new ModelPathPointD(point);
			var result = PrepareEntities(builder, entities, ref modelPathPointD, token);
			point = modelPathPointD.To3d();
			return result;
		}

		/// <summary>
		/// Asks each entity for its start point relative to lastPoint and keeps the nearest; strict
		/// less-than keeps the first of equal distances. An empty list returns lastPoint unchanged.
		/// </summary>
		public static ModelPathPointD GetClosestStartPoint(
			List<IGenerateBlocks> entities,
			ModelPathPointD lastPoint,
			CancellationToken cancellationToken = default)
		{
			var minimalDistance = double.MaxValue;
			var returnPoint = lastPoint;

			foreach (var entity in entities)
			{
				var startPoint = ModelPathLengtherWorker.GetStartPathToPoint(entity, lastPoint, cancellationToken);
				var shortPathBetweenPoints = lastPoint - startPoint;
				var distance = shortPathBetweenPoints.Length;

				if (!(distance < minimalDistance))
				{
					continue;
				}

				minimalDistance = distance;
				returnPoint = startPoint;
			}

			return returnPoint;
		}

		/// <summary>
		/// Defaults to greedy nearest-island ordering.
		/// </summary>
		public static (List<IGenerateBlocks> blocks, double value) PreparePrintIslands(IPPBlocksCollectionBuilder collectionBuilder, List<List<List<IGenerateBlocks>>> printIslands, ref ModelPathPointD lastPoint, CancellationToken cancellationToken = default)
		{
			return PreparePrintIslands(collectionBuilder, printIslands, ref lastPoint, false, cancellationToken);
		}

		/// <summary>
		/// Repeatedly takes the island whose first group has the nearest start point to the running
		/// lastPoint, or simply the first island when preserveIslandOrder is set or only one
		/// remains. Each chosen island is removed from printIslands, so the caller's list ends
		/// empty. lastPoint advances through each island, so the next choice is measured from where
		/// the previous island ended.
		/// </summary>
		public static (List<IGenerateBlocks> blocks, double value) PreparePrintIslands(IPPBlocksCollectionBuilder collectionBuilder, List<List<List<IGenerateBlocks>>> printIslands, ref ModelPathPointD lastPoint, bool preserveIslandOrder, CancellationToken cancellationToken = default)
		{
			cancellationToken.ThrowIfCancellationRequested();

			var all = new List<IGenerateBlocks>();
			var defTime = 0.0;

			while (printIslands.Count > 0)
			{
				var closestValue = double.MaxValue;

				var currentIsland = printIslands.First();

				if (!preserveIslandOrder && printIslands.Count > 1)
				{
					foreach (var island in printIslands)
					{
						var shortPathBetweenPoints = lastPoint - GetClosestStartPoint(island.First(), lastPoint, cancellationToken);
						var distance = shortPathBetweenPoints.Length;

						if (!(distance < closestValue))
						{
							continue;
						}

						closestValue = distance;
						currentIsland = island;
					}
				}

				printIslands.Remove(currentIsland);

				var res = PreparePrintIsland(collectionBuilder, currentIsland, ref lastPoint, cancellationToken);

				all.AddRange(res.blocks);
				defTime += res.value;
			}

			return (all, defTime);
		}

		/// <summary>
		/// Keeps the groups in the given order. A GenerateBlockList orders itself through Prepare,
		/// and any other group is ordered greedily by PrepareEntities. lastPoint carries over from
		/// group to group.
		/// </summary>
		public static (List<IGenerateBlocks> blocks, double value) PreparePrintIsland(IPPBlocksCollectionBuilder collectionBuilder, List<List<IGenerateBlocks>> printIsland, ref ModelPathPointD lastPoint, CancellationToken cancellationToken = default)
		{
			cancellationToken.ThrowIfCancellationRequested();

			var all = new List<IGenerateBlocks>();
			var defTime = 0.0;

			foreach (var curEntities in printIsland)
			{
				var (blocks, time) = curEntities is GenerateBlockList continuousEntities
					? continuousEntities.Prepare(collectionBuilder, ref lastPoint, cancellationToken)
					: PrepareEntities(collectionBuilder, curEntities, ref lastPoint, cancellationToken);

				all.AddRange(blocks);
				defTime += time;
			}

			return (all, defTime);
		}

		/// <summary>
		/// Greedy nearest-neighbour ordering: it repeatedly takes the entity whose start is nearest
		/// lastPoint, removes it from entities, which empties the caller's list, and adds its print
		/// time. GetPrintTime moves lastPoint to where that entity ends.
		/// </summary>
		public static (List<IGenerateBlocks> blocks, double time) PrepareEntities(IPPBlocksCollectionBuilder collectionBuilder, List<IGenerateBlocks> entities, ref ModelPathPointD lastPoint, CancellationToken cancellationToken = default)
		{
			cancellationToken.ThrowIfCancellationRequested();

			var resultPrintedEntities = new List<IGenerateBlocks>();
			var resultTime = 0.0;

			while (entities.Count > 0)
			{
				var minimalDistance = double.MaxValue;
				var firstEntity = entities.First();

				if (entities.Count > 1)
				{
					foreach (var entity in entities)
					{
						var shortPathBetweenPoints = lastPoint - ModelPathLengtherWorker.GetStartPathToPoint(entity, lastPoint, cancellationToken);
						var distance = shortPathBetweenPoints.Length;

						if (!(distance < minimalDistance))
						{
							continue;
						}

						minimalDistance = distance;
						firstEntity = entity;
					}
				}

				resultPrintedEntities.Add(firstEntity);

				entities.Remove(firstEntity);

				resultTime += firstEntity.GetPrintTime(collectionBuilder, ref lastPoint, cancellationToken);
			}

			return (resultPrintedEntities, resultTime);
		}

		/// <summary>
		/// Returns 1 unless the layer is faster than timeToSlowing, and then returns the ratio
		/// clamped below at 0.8. For example, with a threshold of 10, a 9-second layer gives 0.9
		/// and a 5-second layer gives 0.8; a layer exactly at 10 gives 1.
		/// </summary>
		public static double GetSlowCoefficient(double timeToSlowing, double layerTime)
		{
			var result = 1.0;

			if (layerTime < timeToSlowing)
			{
				result = Math.Max(layerTime / timeToSlowing, 0.8);
			}

			return result;
		}

		/// <summary>
		/// For composite material, heights at or below the slow-layer threshold get the slow-layer
		/// speed, and all others get the normal speed. For plastic, the height test comes first,
		/// then layers whose time is at or below SlowLayerTimeThreshold get the fast-layer speed,
		/// and all others get the normal speed. Any other material type throws.
		/// </summary>
		public static int GetFanSpeed(double layerTime, long layerHeightUM, IMaterial material)
		{
			if (material is CompositeSettings internalMaterial)
			{
				var NormalFanSpeedPercents = internalMaterial.CoolingFanSpeedPercents.Total;
				var SlowLayerHeightThreshold = internalMaterial.SlowLayerHeightThresholdUM;
				var SlowFanSpeedPercents = internalMaterial.CoolingFanSpeedSlowLayerPercents.Total;

				if (layerHeightUM <= SlowLayerHeightThreshold)
				{
					return SlowFanSpeedPercents;
				}

				return NormalFanSpeedPercents;
			}

			if (material is PlasticSettings pastedMaterial)
			{
				var SlowTimeToLayer = pastedMaterial.SlowLayerTimeThreshold.Total;
				var NormalFanSpeedPercents = pastedMaterial.CoolingFanSpeedPercents.Total;
				var FastLayerFanSpeedPercents = pastedMaterial.CoolingFanSpeedFastLayerPercents.Total;
				var SlowLayerHeightThreshold = pastedMaterial.SlowLayerHeightThresholdUM;
				var SlowFanSpeedPercents = pastedMaterial.CoolingFanSpeedSlowLayerPercents.Total;

				if (layerHeightUM <= SlowLayerHeightThreshold)
				{
					return SlowFanSpeedPercents;
				}

				if (layerTime <= SlowTimeToLayer)
				{
					return FastLayerFanSpeedPercents;
				}

				return NormalFanSpeedPercents;
			}

			throw new Exception("Не существует других поддерживаемых вариантов материала");
		}

		/// <summary>
		/// Returns 0 whenever the slot's material does not need cooling. Otherwise ZUM is passed to
		/// GetFanSpeed as its layer-height argument.
		/// </summary>
		public static int GetNeededFanValue(ISEMPP slot, long ZUM, double layerTime)
		{
			var material = slot.Material;

			return material.NeedCooling.Total ? GetFanSpeed(layerTime, ZUM, material) : 0;
		}

		/// <summary>
		/// With cooling off, the fan is set to 0. Otherwise a block that needs sync supplies its
		/// own percentage, and if not, the value comes from the slot's material, Z and layer time.
		/// </summary>
		public static void ChangeFanSpeedIfNeed(ISEMPP newData, IPPBlocksCollectionBuilder builder, IGenerateBlocks? block, long ZUM, double layerTime)
		{
			if (newData.Material.NeedCooling.Total)
			{
				if (block != null && block.NeedSync())
				{
					builder.SetCurrentCoolingFanSpeedInPercent(block.BlockCoolingFanSpeedInPercent());
				}
				else
				{
					var coolingSpeed = GetNeededFanValue(newData, ZUM, layerTime);

					builder.SetCurrentCoolingFanSpeedInPercent(coolingSpeed);
				}
			}
			else
			{
				builder.SetCurrentCoolingFanSpeedInPercent(0);
			}
		}

		/// <summary>
		/// Switches extruder only when a previous slot exists and differs by Equals, so the first
		/// slot used never triggers a switch. It then adds a retract when the slot's retraction
		/// extension is at least 0.06; composite slots also get an unretract when the additional
		/// extension is at least 0.06. For example, an extension of 0.05 adds no retract.
		/// </summary>
		public static void ChangeExtruderIfNeed(ISEMPP newData, IWipeTower wipeTower, IPPBlocksCollectionBuilder builder)
		{
			var prevData = builder.PrevSlotData;

			if(prevData != null)
			{
				if(!prevData.Equals(newData))
				{
					builder.SwitchExtruder(newData, wipeTower);
				}
			}

			var data = builder.GetApplySlotsData.GetSlotData(newData.Key);

			if (newData is ISEMPPPlastic slotP && data.Retraction.Extension >= 0.06)
			{
				builder.AddRetract(slotP);
			}

			if (newData is ISEMPPComposite slotC)
			{
				if (data.Retraction.Extension >= 0.06)
				{
					builder.AddRetract(slotC);
				}

				if (data.Retraction.AdditionalExtension >= 0.06)
				{
					builder.AddUnretract(slotC);
				}
			}
		}

		/// <summary>
		/// Scans from startIndex over splittable blocks only and returns the index of the longest
		/// Duration that is at least minBlockLength, or -1. Ties keep the earlier block, and the
		/// negated comparisons also reject NaN durations.
		/// </summary>
		public static int GetMaxBlockLengthIndex(int startIndex, double minBlockLength, List<PPBlock> blocks)
		{
			var resultIndex = -1;
			var bestMaxValue = 0.0;

			for (var i = startIndex; i < blocks.Count; i += 1)
			{
				if (blocks[i] is not ISplitBlock block)
				{
					continue;
				}

				var time = block.Duration;

				if (!(time >= minBlockLength))
				{
					continue;
				}

				if (!(time > bestMaxValue))
				{
					continue;
				}

				resultIndex = i;
				bestMaxValue = time;
			}

			return resultIndex;
		}

		/// <summary>
		/// A negative remainder means too few planner blocks follow startIndex. For example, with a
		/// buffer of 16 and 10 planner blocks the remainder is -5, allowing up to five splits.
		/// </summary>
		public static void SplitToFillBufferIfNeed(int startIndex, double minDividedBlockLength, List<PPBlock> blocks, int blocksBufferSize)
		{
			var remainder = GetRemainderForBuffer(startIndex, blocks, blocksBufferSize);

			if (remainder < 0)
			{
				SplitToFillBuffer(startIndex, remainder, minDividedBlockLength, blocks);
			}
		}

		/// <summary>
		/// Each pass splits the longest block that lasts at least twice minDividedBlockLength and
		/// counts the split as one added block, whatever number of pieces Split returns. It stops
		/// early when no block qualifies or Split returns null.
		/// </summary>
		public static void SplitToFillBuffer(int startIndex, int remainder, double minDividedBlockLength, List<PPBlock> blocks)
		{
			while (remainder < 0)
			{
				var indexLongBlock = GetMaxBlockLengthIndex(startIndex, 2 * minDividedBlockLength, blocks);

				List<PPBlock>? dividedBlocks = null;

				if (indexLongBlock < 0)
				{
					return;
				}

				var longBlock = blocks[indexLongBlock] as ISplitBlock;

				if (longBlock != null)
				{
					dividedBlocks = Extensions.Split(longBlock, minDividedBlockLength);
				}

				if (dividedBlocks == null)
				{
					return;
				}

				blocks.RemoveAt(indexLongBlock);
				blocks.InsertRange(indexLongBlock, dividedBlocks);

				remainder += 1;
			}
		}

		/// <summary>
		/// Counts planner blocks from index to the end and returns count - bufferSize + 1. For
		/// example, 10 blocks with a buffer of 16 give -5, and 15 blocks give 0.
		/// </summary>
		public static int GetRemainderForBuffer(int index, List<PPBlock> blocks, int bufferSize)
		{
			var count = 0;

			for (; index < blocks.Count; index++)
			{
				if (blocks[index] is not IPlannerBlock)
				{
					continue;
				}

				count++;
			}

			return count - bufferSize + 1;
		}

		/// <summary>
		/// Returns the index of the block at which the planner-block count first reaches
		/// bufferSize, or blocks.Count when it never does. For example, with a buffer of 2 and [P,
		/// X, P, P] starting at 0, it returns 2. A bufferSize of 0 stops at the starting index when
		/// that index is within the list.
		/// </summary>
		public static int GetOffsetIndexByBufferSize(int index, List<PPBlock> blocks, int bufferSize)
		{
			var count = 0;

			for (; index < blocks.Count; index++)
			{
				if (blocks[index] is IPlannerBlock)
				{
					count++;
				}

				if (count == bufferSize)
				{
					break;
				}
			}

			return index;
		}
	}
}
