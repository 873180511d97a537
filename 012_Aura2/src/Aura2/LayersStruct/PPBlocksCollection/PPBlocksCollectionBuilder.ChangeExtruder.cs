/*
 * Appends the blocks that switch printing from one extruder slot to another: retract and unretract
 * moves, pentane moves, lifting and parking the head, wiping at an optional wipe tower, heat-up
 * scheduling and extrusion-counter resets. AddChangeExtruder is the entry point. It stops the
 * current extruder, then picks one of two emit sequences by postprocessor type, and each sequence
 * calls the public helpers here in a fixed order. The helpers read the builder's lastSlot,
 * extruderValues and session settings, and write into its block list. AddPreheat can insert its
 * block back among blocks emitted earlier instead of appending it.
 */
namespace Aura2.LayersStruct.PPBlocksCollection;

using Aura.Engine.Util.GeometryBasics;
using Aura.Models.Enums;

using BlockFactory;

using Geometry;

using PostProcessors.Blocks;

using SettingsDB.Models;
using SettingsDB.Settings.PrintSettings;

using PrintLayer;
using PrintLayer.ModelPrintLayer;
using PostProcessors.Time;
using SettingsDB.Settings;
using System.Diagnostics.CodeAnalysis;
using SettingsDB.Enums;

public sealed partial class PPBlocksCollectionBuilder : IPPBlocksCollectionBuilder, IModelPathBlockEmitterD, IModelPathPolygonEmitterD
{
	public void AddUnretractAndRetractForNewExtruder(ISEMPP newSlot)
	{
		var significantTemp = ConstantProvider.NumericConstants(10);
		var cooldownThreshold = ConstantProvider.NumericConstants(7);

		// Slots whose stored extruder value is small in magnitude get nothing; the absolute value
		// is used, so a negative value counts by its size.
		if (Math.Abs(extruderValues[newSlot.Get()]) <= significantTemp)
			return;

		var newMaterial = newSlot.GetMaterial();
		// For example, a stored -12 with a retract total of 3 gives a volume of 15.
		var totalVolume = Math.Abs(extruderValues[newSlot.Get()]) + newMaterial.GetRetractSetting().Total;

		// The amount defaults to the threshold itself, which fails the strict greater-than checks
		// below, so no pentane block is added. Only a pentane setting above the threshold produces
		// one, raised by the session bias.
		double pentaneFillAmount = cooldownThreshold;
		if (newMaterial.GetPentaneSettings().Total > cooldownThreshold)
			pentaneFillAmount = newMaterial.GetPentaneSettings().Total +
			                    sessionSet.GetSession().GetBiasSetting().Total;

		if (newSlot is ISEMPPPlastic p)
		{
			// The cast throws if the material object is not plastic settings, so the slot and
			// material types must agree.
			var p1 = (PlasticSettings)newMaterial;

			AddUnretractAndRetract(p, p1.GetDeretractSetting().Total, totalVolume);

			if (pentaneFillAmount > cooldownThreshold)
			{
				AddPentane(p, pentaneFillAmount, p1.GetDeretractPentaneSetting().Total);
			}
		}

		if (newSlot is ISEMPPComposite c)
		{
			// The composite overload takes the volume first, then the threshold and the deretract
			// total.
			var c1 = (CompositeSettings)newMaterial;

			AddUnretractAndRetract(c, totalVolume, cooldownThreshold, c1.GetDeretractSetting().Total);

			if (pentaneFillAmount > cooldownThreshold)
				AddPentane(c, pentaneFillAmount, c1.GetDeretractPentaneSetting().Total);
		}
	}

	public void ExtruderUp(ISEMPP slot)
	{
		// The lift is the session up-move setting scaled by a constant and truncated to int.
		int ud = (int)(sessionSet.GetSession().GetUpMoveSetting().Total * ConstantProvider.NumericConstants(9));
		while (true)
		{
			// X and Y stay at the last position and only Z rises, so the head moves straight up.
			var parkPosition = new ScaledPoint(GetLastPosition().X, GetLastPosition().Y, GetLastPosition().Z + ud);

			AddTravel(slot, parkPosition, ConstantProvider.GetConstant(3) != 0);
			return;
		}
	}

	public void ParkOnChangeExtruder(ISEMPP oldData, IWipeTower? wt = null)
	{
		// For this postprocessor type no parking move is emitted.
		if ((int)sessionSet.GetPostprocessorType() == ConstantProvider.GetConstant(8))
			return;

		if (wt != null)
		{
			// With a wipe tower, the head goes to the tower's left-bottom corner at the current Z
			// instead of homing.
			AddTravel(oldData, new ScaledPoint(wt.GetLeftBottom().X, wt.GetLeftBottom().Y, GetLastPosition().Z), ConstantProvider.GetConstant(3) != 0);
			return;
		}

		AddHome();
	}

	public void ClearExtruderAtWipeTower(ISEMPP slot, long currentLayerZ, IWipeTower? wt = null)
	{
		// Without a wipe tower this method emits nothing.
		if (wt != null)
		{
			AddTravel(slot, new ScaledPoint(wt.GetLeftBottom().X, wt.GetLeftBottom().Y, currentLayerZ), ConstantProvider.GetConstant(3) != 0);

			var wipeTowerLine = wt.GetClearNozzlePolygon().GetClosedSegments();
			// The tower's cleaning outline is moved to the given layer height before it is traced.
			wipeTowerLine.UpdateZ(currentLayerZ);

			var parkPosition = wipeTowerLine.First().GetFirstPoint();
			AddTravel(slot, parkPosition, ConstantProvider.GetConstant(3) != 0, ConstantProvider.GetConstant(79));
			// After travelling to the first segment's start, each segment's end is visited, so the
			// closed outline is traced once.
			foreach (var line in wipeTowerLine)
				AddTravel(slot, line.GetSecondPoint(), ConstantProvider.GetConstant(3) != 0, ConstantProvider.GetConstant(79));
		}
	}

	public void AddPreheat(ISEMPP newSlot)
	{
		double totalCenters = 0;
		TimePlanner timePlanner;
		int blockIndex;
		double prevPercent;

		var material = newSlot.GetMaterial();

		// Nothing is emitted when heat-up is off for the material.
		if (!material.GetHeatupSetting().Total)
			return;

		var heatupBlock = blockFactory.CreateHeatupFast(newSlot.Get(), material.GetHeatupTempSetting().Total);

		totalCenters = newSlot.GetTotalCenters();

		if ((int)sessionSet.GetPostprocessorType() == ConstantProvider.GetConstant(8))
		{
			// For this postprocessor type, the heat-up block is appended at the current end rather
			// than scheduled earlier.
			blocks.Add(heatupBlock);
			return;
		}

		newSlot.HandleSegmentCooling(material.GetHeatupTempSetting().Total);

		// When the slot's center total differs from the constant, the heat-up is moved back in
		// time. The planner returns the block where that total falls and the fraction within it.
		if (totalCenters != ConstantProvider.NumericConstants(7))
		{
			var minTempSegment = ConstantProvider.NumericConstants(76);

			timePlanner = sessionSet.GetSession().GetTimePlanner();
			(blockIndex, prevPercent) = timePlanner.FindBlockIndexAndPercentage(blocks, totalCenters);

			// An index inside the committed blocks would place the heat-up in start code that can
			// no longer change, so the change fails.
			if (blockIndex < committedBlockCount)
			{
				throw new InvalidOperationException("Startendcode is too long so we have no time for heat chamber. Please change Start endcode");
			}

			var block = blocks[blockIndex];

			// The block is split only when both parts around the fraction last longer than the
			// minimum segment time.
			if (block is ISplitBlock b && b.GetPassedTime() * prevPercent > minTempSegment &&
			    b.GetPassedTime() * (ConstantProvider.NumericConstants(2) - prevPercent) > minTempSegment)
			{
				var splittedBlocks = new List<PPBlock>();
				if (block is Move m1)
					splittedBlocks = m1.SplitMoveIfSubsegmentIsTooSmall(prevPercent);

				if (block is Travel t1)
					splittedBlocks = t1.SplitMoveIfSubsegmentIsTooSmall(prevPercent);

				// The split replaces the original block only when it yields more blocks than the
				// constant, and the index then steps by a constant.
				if (splittedBlocks.Count > ConstantProvider.GetConstant(3))
				{
					blocks.RemoveAt(blockIndex);
					blocks.InsertRange(blockIndex, splittedBlocks);
					blockIndex += ConstantProvider.GetConstant(0);
				}

			}
			else if (prevPercent > ConstantProvider.NumericConstants(16))
				blockIndex += ConstantProvider.GetConstant(0);

			// Helper data is recorded before the helper picks the final heat-up index from the
			// adjusted index and the planner's M104 maximum.
			helperWrapper.AppendPreheatHelperData(blockIndex, minTempSegment, blocks, timePlanner.GetState().M104Max);

			while (true)
			{
				blockIndex = helperWrapper.GetHeatupFastIndex(blockIndex, blocks, timePlanner.GetState().M104Max);
				blocks.Insert(blockIndex, heatupBlock);
				break;
			}
		}

	}

	/// <summary>
	/// Emits a preheat sequence for a slot between two marker comment lines, running setup,
	/// retract, preheat, extruder start, feeder, fiber and bed steps in that order.
	/// </summary>
	[ExcludeFromCodeCoverage]
	private void EmitUnloadSequence(ISEMPP a)
	{
		AddLine(";***PREHEAD from new slot after it is ready***");

		AddHomeExtruder();
		AddMCodeInFirstSlotStart(a);
		AddPrintSpeedSetup(a);
		AddRetract(a);
		AddPreheat(a);
		AddExtruderStart(a, null, ConstantProvider.GetConstant(0) != 0);
		AddFeederReset();
		AddFiberPosition();
		AddSheathStart();
		AddBedTemperatureChange(a);

		AddLine(";***PREHEAD end***");
	}

	public void AddChangeExtruder(ISEMPP newSlot, IWipeTower? wt = null)
	{
		// The current extruder is stopped before either sequence runs.
		AddExtruderStopP();

		if ((int)sessionSet.GetPostprocessorType() == ConstantProvider.GetConstant(8))
		{
			EmitToolChangeSequence(newSlot, wt);
			return;
		}

		EmitSlotSwitchSequence(newSlot, wt);
	}

	private void EmitToolChangeSequence(ISEMPP a, IWipeTower? wt = null)
	{
		var startendcode = sessionSet.GetSession().GetStartEndCode().Total;
		var startendcodeAfterChangeExtruder = sessionSet.GetSession().GetStartEndCodeAfterChangeExtruder().Total;
		// The previous slot s is used for lifting, parking and the first wipe, and the new slot a
		// for setup and the second wipe. When there is no previous slot, chamber temperature falls
		// back to a.
		var s = GetLastSlot();

		AddBedTemperatureChange(a);
		AddLine(";***START***");

		// Session start code is inserted only when it is set.
		if (!string.IsNullOrEmpty(startendcode))
			AddPowerData(startendcode);

		AddHomeExtruder();

		ExtruderUp(s);

		AddChamberTemperatureChange(s ?? a);
		ParkOnChangeExtruder(s, wt);
		AddMCodeInFirstSlotStart(a);
		AddPrintSpeedSetup(a);
		AddExtruderChange(a);
		AddRetract(a);

		if (sessionSet.GetSession().IsChambermarkerEnabled().Total)
		{
			AddStartCodeForChamberMarker(a);
		}

		ClearExtruderAtWipeTower(s, GetCurrentLayerZ(), wt);
		AddPreheat(a);
		AddExtruderStart(a, s, ConstantProvider.GetConstant(3) != 0);

		// Without a wipe tower, the nozzle is ironed in place of the tower wipe.
		if (wt == null)
			AddIronNozzle();

		ClearExtruderAtWipeTower(a, GetCurrentLayerZ(), wt);

		if (!string.IsNullOrEmpty(startendcodeAfterChangeExtruder))
			AddPowerData(startendcodeAfterChangeExtruder);

		AddLine(";***START finished***");
	}

	private void EmitSlotSwitchSequence(ISEMPP a, IWipeTower? wt = null)
	{
		var startendcode = sessionSet.GetSession().GetStartEndCode().Total;
		var startendcodeAfterChangeExtruder = sessionSet.GetSession().GetStartEndCodeAfterChangeExtruder().Total;
		var s = GetLastSlot();
		// This path lifts before homing and does not park. Whether the new slot is plastic decides
		// whether the extruder starts before or after the feeder and fiber steps. Both branches
		// end with preheat and a pause.
		var isPlastic = a is ISEMPPPlastic;

		AddBedTemperatureChange(a);
		AddLine(";***START for CF***");

		if (!string.IsNullOrEmpty(startendcode))
			AddPowerData(startendcode);

		ExtruderUp(s);
		AddHomeExtruder();
		AddExtruderChange(a);
		AddMCodeInFirstSlotStart(a);
		AddChamberTemperatureChange(s ?? a);

		if (isPlastic)
		{
			AddExtruderStart(a, s, ConstantProvider.GetConstant(3) != 0);
			AddFeederReset();
			AddRetract(a);
			AddFiberPosition();
			AddSheathStart();
			AddPreheat(a);
			AddPause(ConstantProvider.GetConstant(45));
		}
		else
		{
			AddFeederReset();
			AddFiberPosition();
			AddSheathStart();
			AddExtruderStart(a, s, ConstantProvider.GetConstant(3) != 0);
			AddRetract(a);
			AddPreheat(a);
			AddPause(ConstantProvider.GetConstant(45));
		}

		if (sessionSet.GetSession().IsChambermarkerEnabled().Total)
		{
			AddStartCodeForChamberMarker(a);
		}

		// Only the new slot is wiped, and only when a tower exists.
		if (wt != null)
			ClearExtruderAtWipeTower(a, GetCurrentLayerZ(), wt);

		if (!string.IsNullOrEmpty(startendcodeAfterChangeExtruder))
			AddPowerData(startendcodeAfterChangeExtruder);

		AddLine(";***START finished for CF***");
	}

	private void ApplyAllSlotDefaults()
	{
		// Plastic slots reset only the extruder counter; composite slots reset both the extruder
		// and feeder counters.
		foreach (var plastic in plasticSlots)
		{
			AddResetExtrusionP(plastic);
		}

		foreach (var composite in compositeSlots)
		{
			AddResetExtrusionP(composite);
			AddResetExtrusionF(composite);
		}
	}

	public void AddResetExtrusionP(ISEMPPPlastic data)
	{
		var extrusionSetback =
			blockFactory.CreateResetExtrusion(data.Get(), FeederType.Extruder);

		// The session's tracked extrusion is reset alongside the emitted block, so the tracked
		// value matches the output.
		Session.GetSlotState(data.Get()).GetExtruder().ResetExtrusion();
		AddBlock(extrusionSetback);
	}

	public void AddResetExtrusionP(ISEMPPComposite data)
	{
		var extrusionSetback =
			blockFactory.CreateResetExtrusion(data.Get(), FeederType.Extruder);

		Session.ResetExtruderExtrusion(data.Get());
		AddBlock(extrusionSetback);
	}

	public void AddResetExtrusionF(ISEMPPComposite data)
	{
		var extrusionSetback =
			blockFactory.CreateResetExtrusion(data.Get(), FeederType.Feeds);

		Session.ResetFeederExtrusion(data.Get());
		AddBlock(extrusionSetback);
	}

	public ISEMPP GetLastSlot()
	{
		return lastSlot;
	}

	[ExcludeFromCodeCoverage]
	public void AddComment(string comment)
	{
		var b = blockFactory.CreateComment(comment);
		AddBlock(b);
	}

	public void AddCurrentEntityType(SettingsDB.EntityType entityType)
	{
		// The session type and the emitted block both take the value, cast between the two
		// EntityType enums by their underlying value.
		Session.CurrentEntityType = (Aura.Models.Enums.EntityType)entityType;

		var b = blockFactory.CreateCurrentEntityType((Aura.Models.Enums.EntityType)entityType);
		AddBlock(b);
	}

	public double GetTimeForSegments(List<Segment> polygon, int moveSpeed)
	{
		// Timing is delegated to the segment-list extension using the given move speed.
		return polygon.GetTimeForSegments(moveSpeed);
	}
}
