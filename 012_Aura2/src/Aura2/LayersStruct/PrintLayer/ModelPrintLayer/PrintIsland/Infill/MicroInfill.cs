/*
 * Holds micro-infill segment paths for one layer and turns them into print blocks in two stages.
 * Prepare orders the raw SegmentPaths starting near the previous end point, then picks path
 * directions, reverses loops for the layer height and stores the result.
 * GenerateBlocksToCollection later emits that stored result at a time-scaled speed, and
 * SetPrepared can supply the result instead of Prepare. Clones and area splits create new
 * instances that share the session set and optimizer but own their own path lists, and a split
 * moves paths out of this instance.
 */
namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill;

using System.Diagnostics.CodeAnalysis;
using Aura.Engine.Util.GeometryBasics;
using Aura.Engine.Util.PolygonOptimizer;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.Services;
using Aura2.Geometry;
using Aura2.LayersStruct.PPBlocksCollection;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings.PrintSettings;

public class MicroInfill(
	SessionSet sessionSet,
    PolygonOptimizer polygonOptimizerWrapper,
	long absoluteZUM,
	int layerIndex,
	int printSpeed,
	double filamentPerMM
) : IMicroInfill, IGenerateBlocks {
	public int PrintSpeed { get => printSpeed; private set => printSpeed = value; }
	public double FilamentPerMM { get => filamentPerMM; private set => filamentPerMM = value; }
	private SessionSet sessionSet = sessionSet;
	private readonly PolygonOptimizer polygonOptimizerWrapper = polygonOptimizerWrapper;
	/// <summary>
	/// Set only by Prepare or SetPrepared; while it is null or empty, block generation writes
	/// nothing.
	/// </summary>
	private List<List<Segment>>? segmentsPathsPrepared;
	/// <summary>
	/// Raw, unordered paths, where each inner list is one path of segments.
	/// </summary>
	private List<List<Segment>>? segmentPaths = new();
	public List<List<Segment>>? SegmentPaths => this.segmentPaths;
    private List<List<List<ScaledPoint>>>? areaOccupied = new();
    public List<List<List<ScaledPoint>>>? AreaOccupied => this.areaOccupied;
    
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
		// The cast truncates, so a PrintSpeed of 33 with a coefficient of 1.5 gives 49.5 and then
		// 49.
		var speed = (int) (this.PrintSpeed*timeCoefficient);

		BlockGenUtils.GenerateMicroInfillExtFieldOnPPs(
			collectionBuilder,
            this.SlotP,
			this.segmentsPathsPrepared,
			this.FilamentPerMM,
			speed,
			0,
			0);
	}

	// ReSharper disable once NotNullOrRequiredMemberIsNotInitialized
	public double Prepare(IPPBlocksCollectionBuilder collectionBuilder, ref ScaledPoint lastPointRef, CancellationToken cancellationToken = default) {
		// Если нет инфилла, сразу выходим
		if (!this.SegmentPaths.TrueAny()) return 0;

		var timeMultiplier = SingletonHolder2975.GetSettings(this.sessionSet).GetPrintSpeedMultiplier();
        // The print speed multiplier also scales the optimizer's integer argument, so a multiplier
        // of 1.5 gives 90; lastPointRef is passed by ref, so the call may update the caller's
        // point.
        this.segmentsPathsPrepared = LoopOptimizer.OptimizeLoops(this.polygonOptimizerWrapper, this.SegmentPaths, PolygonOptimizer.GetPointByClosestPoint, ref lastPointRef, (int) (timeMultiplier * 60));
		this.segmentsPathsPrepared = this.polygonOptimizerWrapper.ReversePolygonsSegmentsByAngleMinimization(this.segmentsPathsPrepared, timeMultiplier);

		// Reverses each path in place using AbsoluteZUM, and runs on the output of both
		// optimization passes.
		this.segmentsPathsPrepared.ForEach(s => LoopReverser.ReverseLoop(s, this.AbsoluteZUM));
		// The return value is built with the unscaled PrintSpeed, so timeCoefficient only affects
		// the generated blocks.
		return BlocksFactory.BuildResult(collectionBuilder, this.segmentsPathsPrepared, this.PrintSpeed);
	}

	public ScaledPoint GetClosestStartPoint(ScaledPoint lastPoint, CancellationToken token = default) =>
		this.polygonOptimizerWrapper.GetStartPoint(this.SegmentPaths, PolygonOptimizer.GetPointByClosestPoint, lastPoint);

	public void SetPrepared(List<List<Segment>> prepared) {
		this.segmentsPathsPrepared = prepared;
	}

	// ReSharper disable once NotNullOrRequiredMemberIsNotInitialized
	[ExcludeFromCodeCoverage]
	public MicroInfill(
		MicroInfill other,
		long absoluteZUM,
		int layerIndex,
		int printSpeed,
		double filamentPerMM
	) : this(other.sessionSet, other.polygonOptimizerWrapper, absoluteZUM, layerIndex, printSpeed, filamentPerMM) {
		// Copies only sources that are not empty, so otherwise the clone keeps its new empty
		// lists. Prepared paths are not copied, so a clone needs Prepare or SetPrepared before it
		// can generate blocks.
		if (other.SegmentPaths.TrueAny()) this.segmentPaths = other.SegmentPaths!.DoubleBreakCopy();
        if (other.AreaOccupied.TrueAny()) this.areaOccupied = other.AreaOccupied.DoubleBreakCopy();
    }

    [ExcludeFromCodeCoverage]
    public IMicroInfill CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex) {
        return new MicroInfill(this, absoluteZUM, layerIndex, this.PrintSpeed, this.FilamentPerMM);
    }
    
    /// <summary>
    /// Always requests a fan override, with GetFanSpeed giving 0 as the value.
    /// </summary>
    public bool NeedOverrideFanSpeed() {
        return true;
    }

    public int GetFanSpeed() {
        return 0;
    }

    /// <summary>
    /// Moves every path whose first segment's midpoint lies inside area into a new instance with
    /// the same height, layer, speed and feed. Walking from the end keeps RemoveAt from shifting
    /// paths not yet visited, and the taken paths end up in reverse of their original order.
    /// Prepared paths are left as they are on both instances.
    /// </summary>
    public IMicroInfill TakeMicroInfillByArea(List<List<ScaledPoint>> area) {
        var takeTarget = new MicroInfill(this.sessionSet, this.polygonOptimizerWrapper, this.AbsoluteZUM, this.LayerIndex, this.PrintSpeed, this.FilamentPerMM);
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
