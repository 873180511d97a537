/*
 * Holds overhang infill paths for one layer and turns them into print blocks through the same two
 * stages as micro infill, but draws speeds and feed from the print settings in several places.
 * Prepare orders the raw paths from the previous end point under a first-layer or overhang time
 * limit, reverses loops for the layer height and stores the result. GenerateBlocksToCollection
 * emits that stored result at a time-scaled speed, and when the block collection is still empty it
 * replaces the stored feed and speed with values from the settings. Clones and area splits work as
 * they do in micro infill.
 */
using Aura2.Aura.Engine.Util;
using Aura2.PostProcessors.Blocks;

namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill;

using System.Diagnostics.CodeAnalysis;
using Aura.Engine.Util.GeometryBasics;
using Aura.Engine.Util.PolygonOptimizer;
using Aura2.Aura.Engine.Util.Services;
using Aura2.Geometry;
using Aura2.LayersStruct.PPBlocksCollection;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings.PrintSettings;

[method: ExcludeFromCodeCoverage]
public class OverhangInfill(
	SessionSet sessionSet,
    PolygonOptimizer wrapper,
	long absoluteZUM,
	int layerIndex,
	int printSpeed,
	double filamentPerMM
) : IOverhangInfill, IGenerateBlocks {
	public int PrintSpeed { get => printSpeed; private set => printSpeed = value; }
	public double FilamentPerMM { get => filamentPerMM; private set => filamentPerMM = value; }
	private readonly SessionSet sessionSet = sessionSet;
	private readonly PolygonOptimizer polygonOptimizerWrapper = wrapper;
	/// <summary>
	/// Set only by Prepare or SetPrepared; generation is skipped while it is null or empty.
	/// </summary>
	private List<List<Segment>>? segmentsPathsPrepared;
	private List<List<Segment>>? segmentPaths = new();
	public List<List<Segment>>? SegmentPaths => this.segmentPaths;
    public ISEMPPPlastic SlotP { get; } = sessionSet.First<ISEMPPPlastic>();
	[ExcludeFromCodeCoverage]
	public long AbsoluteZUM { get => absoluteZUM;
		private set => absoluteZUM = value; }
	public int LayerIndex { get => layerIndex;
		private set => layerIndex = value; }

	public void GenerateBlocksToCollection(
		ref IPPBlocksCollectionBuilder collectionBuilder,
		double timeCoefficient = 1,
		GenerationService? generationData = null,
		CancellationToken token = default
	) {
		// Если сегменты не были подготовлены, то инфилла нет
		if (!this.segmentsPathsPrepared.TrueAny()) return;

		var extrusion = this.FilamentPerMM;
		var speed = this.PrintSpeed;
		// Для первого блока в коллекции подача и скорость берутся из настроек
		if (collectionBuilder.Count == 0) {
			var settings = SingletonHolder2975.GetSettings(this.sessionSet);
			// The cooling feed is used only when adaptive connection speed or overhang cooling is
			// on and the fan cooling mode is General; every other combination falls back to the
			// first feed value.
			var coolingEnabled = settings.IsAdaptiveConnectionSpeedEnabled() || settings.IsOverhangCoolingEnabled();
			extrusion = coolingEnabled && settings.GetFanCoolingMode() == FanLayerCoolingModeE.General
				? settings.GetCoolingFilamentPerMM()
				: settings.GetFirstFilamentPerMM();
			speed = Holder3073.GetDiameter(settings);
		}
		// Scaling applies to either speed source and truncates, so 40 with a coefficient of 0.75
		// gives 30, and 25 with 0.9 gives 22.5 and then 22.
		speed = (int) (speed*timeCoefficient);
		BlockGenUtils.GenerateMicroInfillExtFieldOnPPs(
			collectionBuilder,
            this.SlotP,
			this.segmentsPathsPrepared,
			extrusion,
			speed,
			0,
			0);
	}

	// ReSharper disable once NotNullOrRequiredMemberIsNotInitialized
	public double Prepare(IPPBlocksCollectionBuilder collectionBuilder, ref ScaledPoint lastPointRef, CancellationToken cancellationToken = default) {
		// Если нет инфилла, сразу выходим
		if (!this.SegmentPaths.TrueAny()) return 0;

		var settings = SingletonHolder2975.GetSettings(this.sessionSet);
		int wallPrintSpeed;
		long wallPrintTime;
		// На первом слое используются отдельные скорость и время печати
		if (this.LayerIndex == 0) {
			wallPrintTime = settings.GetFirstLayerPrintTime();
			wallPrintSpeed = Holder3073.GetDiameter(settings);
		} else {
			wallPrintSpeed = settings.GetOverhangPrintSpeed();
			wallPrintTime = settings.GetOverhangPrintTime();
		}
        // The time limit is passed twice, once truncated to int and once as long.
        this.segmentsPathsPrepared = this.polygonOptimizerWrapper.Optimize(
            this.SegmentPaths,
            PolygonOptimizer.GetPointByClosestPoint,
            ref lastPointRef,
            (int) wallPrintTime,
            wallPrintTime,
            true
        );
		// Reverses each optimized path in place using AbsoluteZUM.
		this.segmentsPathsPrepared.ForEach(s => LoopReverser.ReverseLoop(s, this.AbsoluteZUM));
		// The result is built with the chosen wall speed rather than PrintSpeed, so it follows the
		// layer-0 or overhang settings.
		return BlocksFactory.BuildResult(collectionBuilder, this.segmentsPathsPrepared, wallPrintSpeed);
	}

	public ScaledPoint GetClosestStartPoint(ScaledPoint lastPoint, CancellationToken token = default) =>
		this.polygonOptimizerWrapper.GetStartPoint(this.SegmentPaths, PolygonOptimizer.GetPointByClosestPoint, lastPoint);

	public void SetPrepared(List<List<Segment>> prepared) {
		this.segmentsPathsPrepared = prepared;
	}

	// ReSharper disable once NotNullOrRequiredMemberIsNotInitialized
	public OverhangInfill(
		OverhangInfill other,
		long absoluteZUM,
		int layerIndex,
		int printSpeed,
		double filamentPerMM
	) : this(other.sessionSet, other.polygonOptimizerWrapper, absoluteZUM, layerIndex, printSpeed, filamentPerMM) {
		// Only paths that are not empty are copied, and prepared paths are not copied at all, so
		// the clone must be prepared again before it generates blocks.
		if (other.SegmentPaths.TrueAny()) this.segmentPaths = other.SegmentPaths!.DoubleBreakCopy();
	}

	[ExcludeFromCodeCoverage]
	public IOverhangInfill CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex) {
		return new OverhangInfill(this, absoluteZUM, layerIndex, this.PrintSpeed, this.FilamentPerMM);
	}
    
    /// <summary>
    /// Always requests a fan override, with GetFanSpeed giving 0 as the speed.
    /// </summary>
    public bool NeedOverrideFanSpeed() {
        return true;
    }

    public int GetFanSpeed() {
        return 0;
    }

    /// <summary>
    /// Moves each path whose first segment's midpoint lies inside area into a new instance with the
    /// same layer, height, speed and feed. Walking backwards keeps RemoveAt from shifting an index
    /// not yet visited, and the taken paths end up in reversed order.
    /// </summary>
    public IOverhangInfill TakeOverhangInfillByArea(List<List<ScaledPoint>> area) {
	    var takeTarget = new OverhangInfill(this.sessionSet, this.polygonOptimizerWrapper, this.AbsoluteZUM, this.LayerIndex, this.PrintSpeed, this.FilamentPerMM);
		if (this.SegmentPaths.TrueAny()) {
			for (var i = this.SegmentPaths!.Count - 1; i >= 0; i--) {
                var segment = this.SegmentPaths[i].First();
                var pos = (segment.Start + segment.End) / 2;
				if (area.IsPointInPolygons(pos)) {
					takeTarget.SegmentPaths!.Add(this.SegmentPaths[i]);
					this.SegmentPaths.RemoveAt(i);
				}
			}
		}
		return takeTarget;
	}
}
