/*
 * Holds one layer's solid infill segment paths and turns them into print blocks in two steps.
 * Prepare reorders SegmentPaths through the optimizer, starting near the last printed point. It
 * stores the result in PreparePath, fills per-path information and returns what
 * BlocksHelper.ZMoveInCollection gives; SetPrepared can set PreparePath directly instead.
 * GenerateBlocksToCollection then writes PreparePath into the collection builder, using a filament
 * rate and speed chosen from the settings. Clones and area splits create new instances that reuse
 * the same session settings and optimizer.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.PolygonOptimizer;
using Aura2.Aura.Engine.Util.Services;
using Aura2.Geometry;
using Aura2.LayersStruct.PPBlocksCollection;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings.PrintSettings;

namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill;

public class TopIntermediateSolidInfill : ITopIntermediateSolidInfill, IGenerateBlocks
{
	private readonly SessionSet sessionSet;

	private readonly PolygonOptimizer optimizer;

	/// <summary>
	/// Stays unset until Prepare or SetPrepared assigns it; generation reads only this list, never
	/// SegmentPaths.
	/// </summary>
	private List<List<Segment>> PreparePath { get; set; }

	public int PrintSpeed { get; private set; }

	public double FilamentPerMM { get; private set; }

	public List<List<Segment>> SegmentPaths { get; }

	public ISEMPPPlastic SlotP { get; }

	[ExcludeFromCodeCoverage]
	public long AbsoluteZUM { get; private set; }

	public int LayerIndex { get; private set; }

	[ExcludeFromCodeCoverage]
	public TopIntermediateSolidInfill(SessionSet sessionSet, PolygonOptimizer wrapper, long absoluteZUM, int layerIndex, int printSpeed, double filamentPerMM)
	{
		this.sessionSet = sessionSet;
		LayerIndex = layerIndex;
		SlotP = sessionSet.SlotP;
		PrintSpeed = printSpeed;
		AbsoluteZUM = absoluteZUM;
		FilamentPerMM = filamentPerMM;
		SegmentPaths = new List<List<Segment>>();
		optimizer = wrapper;
	}

	public void GenerateBlocksToCollection(ref IPPBlocksCollectionBuilder collectionBuilder, double timeCoefficient = 1.0, GenerationService generationData = null, CancellationToken token = default(CancellationToken))
	{
		// Nothing is emitted unless Prepare or SetPrepared has left paths to print.
		if (!PreparePath.TrueAny()) return;
		double filamentPerMM;
		int time;
		// If the builder already has a layer, both branches use this instance's FilamentPerMM and
		// PrintSpeed. Otherwise Rds or Rhomboid mode without Glide takes
		// TopIntermediateSolidInfillFilamentPerMM, and every other mix takes InfillFilamentPerMM;
		// both use ForInfill.
		if ((sessionSet.SlotP.UseRdsTopIntermediateSolidInfill || sessionSet.SlotP.UseRhomboidTopIntermediateSolidInfill) && !sessionSet.SlotP.UseGlideTopIntermediateSolidInfill)
		{
			if (collectionBuilder.HasLayer())
			{
				filamentPerMM = FilamentPerMM;
				time = PrintSpeed;
			}
			else
			{
				filamentPerMM = sessionSet.SlotP.TopIntermediateSolidInfillFilamentPerMM;
				time = sessionSet.SlotP.ForInfill;
			}
		}
		else if (collectionBuilder.HasLayer())
		{
			filamentPerMM = FilamentPerMM;
			time = PrintSpeed;
		}
		else
		{
			filamentPerMM = sessionSet.SlotP.InfillFilamentPerMM;
			time = sessionSet.SlotP.ForInfill;
		}
		// The cast truncates, so a time of 33 with coefficient 0.75 gives 24.75 and becomes 24.
		time = (int)(time * timeCoefficient);
		collectionBuilder.InfillSegmentsToCollectionFrom(AbsoluteZUM, PreparePath, filamentPerMM, time, 0.0, 0.0);
	}

	public double Prepare(IPPBlocksCollectionBuilder collectionBuilder, ref ScaledPoint lastPointRef, CancellationToken cancellationToken = default(CancellationToken))
	{
		if (!SegmentPaths.TrueAny()) return 0.0;
		int time;
		long offset;
		// Only the first layer (index 0) uses ForInfill and InfillZMove; every later layer uses
		// ForInfilllt and InfilllZMove.
		if (LayerIndex == 0)
		{
			time = sessionSet.SlotP.ForInfill;
			offset = sessionSet.SlotP.InfillZMove;
		}
		else
		{
			time = sessionSet.SlotP.ForInfilllt;
			offset = sessionSet.SlotP.InfilllZMove;
		}
		// lastPointRef is passed by reference, so the optimizer can move it on for the next
		// element printed. The same offset is given both as an int and as a long.
		PreparePath = optimizer.OptimizeClosestPath(SegmentPaths, PolygonOptimizer.GetPointByClosestPoint, ref lastPointRef, (int)offset, offset, removeCollinear: true);
		// Each path gets FillInternalInformation with this layer's AbsoluteZUM.
		PreparePath.ForEach(SetNormalSpeed);
		return BlocksHelper.ZMoveInCollection(collectionBuilder, PreparePath, time);
	}

	public ScaledPoint GetClosestStartPoint(ScaledPoint lastPoint, CancellationToken token = default(CancellationToken))
	{
		// Reads the unoptimized SegmentPaths, so it works before Prepare has run.
		return optimizer.GetClosestStartPoint(SegmentPaths, PolygonOptimizer.GetPointByClosestPoint, lastPoint);
	}

	public void SetPrepared(List<List<Segment>> prepared)
	{
		PreparePath = prepared;
	}

	/// <summary>
	/// The chained constructor starts with an empty list. The list is replaced by a deep copy only
	/// when the source has paths, so later edits do not reach the source's lists.
	/// </summary>
	public TopIntermediateSolidInfill(TopIntermediateSolidInfill other, long absoluteZUM, int layerIndex, int printSpeed, double filamentPerMM)
		: this(other.sessionSet, other.optimizer, absoluteZUM, layerIndex, printSpeed, filamentPerMM)
	{
		if (other.SegmentPaths.TrueAny())
		{
			SegmentPaths = other.SegmentPaths.DeepCopy();
		}
	}

	[ExcludeFromCodeCoverage]
	public ITopIntermediateSolidInfill CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex)
	{
		return new TopIntermediateSolidInfill(this, absoluteZUM, layerIndex, PrintSpeed, FilamentPerMM);
	}

	/// <summary>
	/// This infill never asks for a fan override, so GetFanSpeed's 0 is not applied.
	/// </summary>
	public bool NeedOverrideFanSpeed()
	{
		return false;
	}

	public int GetFanSpeed()
	{
		return 0;
	}

	/// <summary>
	/// Moves each path whose start point lies inside area into a new instance and removes it from
	/// this one. Walking backwards keeps RemoveAt from shifting indices not yet visited.
	/// </summary>
	public ITopIntermediateSolidInfill TakeTopIntermediateSolidInfillByArea(List<List<ScaledPoint>> area)
	{
		TopIntermediateSolidInfill topIntermediateSolidInfill = new TopIntermediateSolidInfill(sessionSet, optimizer, AbsoluteZUM, LayerIndex, PrintSpeed, FilamentPerMM);
		if (SegmentPaths.TrueAny())
		{
			for (int num = SegmentPaths.Count - 1; num >= 0; num--)
			{
				// Only the first segment's Point1 decides membership, so a path that leaves the
				// area still moves whole.
				Segment segment = SegmentPaths[num].First();
				if (ClipperService.CheckPointInPoly(new ScaledPoint(segment.Point1.X, segment.Point1.Y), area))
				{
					List<Segment> list = SegmentPaths[num];
					// Because the walk runs backwards, curve-only paths at indices 1 and 3 end up
					// in front as [1, 3], while other paths at 0 and 2 are appended as [2, 0].
					if (list.All((Segment a) => a.IsCurve))
					{
						topIntermediateSolidInfill.SegmentPaths.Insert(0, SegmentPaths[num]);
					}
					else
					{
						topIntermediateSolidInfill.SegmentPaths.Add(SegmentPaths[num]);
					}
					SegmentPaths.RemoveAt(num);
				}
			}
		}
		return topIntermediateSolidInfill;
	}

	private void SetNormalSpeed(List<Segment> a)
	{
		SelfOuterWallService.FillInternalInformation(a, AbsoluteZUM);
	}
}
