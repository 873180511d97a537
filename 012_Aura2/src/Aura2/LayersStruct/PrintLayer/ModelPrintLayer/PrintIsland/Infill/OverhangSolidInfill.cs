/*
 * Holds overhang solid-infill paths for one layer and turns them into print blocks. Prepare must
 * come before GenerateBlocksToCollection: it builds the prepared path list, and that list is the
 * only one GenerateBlocksToCollection prints, using the overhang feed rate and an optional
 * temperature change made at park. TakeOverhangSolidInfillByArea splits paths whose first segment
 * lies in an area into a new instance for the same height and layer.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill;

using Aura.Engine.Util.PolygonOptimizer;

using Aura.Engine.Util;
using Aura.Engine.Util.GeometryBasics;
using Aura.Engine.Util.Services;

using Geometry;

using LayersStruct.PPBlocksCollection;



using SettingsDB.Factory;
using SettingsDB.Models;
using SettingsDB.Settings.PrintSettings;


public class OverhangSolidInfill : IOverhangSolidInfill, IGenerateBlocks
{
  private SessionSet SessionSet { get; }
  private PolygonOptimizer PolygonOptimizer { get; }
  /// <summary>
  /// Set only by Prepare, from SegmentPaths after loop ordering, filtering and reversal; reading it
  /// before Prepare gives an unassigned list.
  /// </summary>
  private List<List<Segment>> SegmentPathsChangeable { get; set; }
  /// <summary>
  /// Input paths that are filled from outside; the list is mutable even though the property has no
  /// setter.
  /// </summary>
  public List<List<Segment>> SegmentPaths { get; }
  private ISEMPPPlastic SlotPRemark { get; }
  public ISEMPPPlastic SlotP => this.SlotPRemark;

  private long AbsoluteZUMChangeable { get; set; }
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public long AbsoluteZUM
  {
    get => this.AbsoluteZUMChangeable;
    private set => this.AbsoluteZUMChangeable = value;
  }

  private int LayerIndexChangeable { get; set; }
  public int LayerIndex
  {
    get => this.LayerIndexChangeable;
    private set => this.LayerIndexChangeable = value;
  }

  public OverhangSolidInfill(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex)
  {
    this.SessionSet = sessionSet;

    this.PolygonOptimizer = polygonOptimizerWrapper;
    this.LayerIndex = layerIndex;

    this.SegmentPaths = [];
    // Slot created once per instance; its Temperature is the base for the temperature shift during
    // block generation.
    this.SlotPRemark = this.SessionSet.GetHardwareSet().CreateSEMPPPlastic();

    this.AbsoluteZUM = absoluteZUM;
  }

  public void GenerateBlocksToCollection(
    ref IPPBlocksCollectionBuilder collectionBuilder,
    double timeCoefficient = 1,
    GenerationService generationData = null,
    CancellationToken token = default)
  {
    if (!this.SegmentPathsChangeable.TrueAny())
      return;

    double ecf = this.SessionSet.GetMaterialSettings().GetExtrusionWidthMm() * SettingsStorage.GetEaa5(this.SessionSet);
    int feedRate = this.SessionSet.GetMachineSettings().InfillSettings.OverhangFeedRate;
    // Truncation after scaling: rate 1200 with coefficient 0.75 gives 900, and with 0.9999 gives
    // 1199.
    feedRate = (int)(feedRate * timeCoefficient);

    if (this.SessionSet.GetMachineSettings().OverhangTemperatureShift != 0)
    {
      // The temperature change is bracketed around the paths: shift before, base temperature after.
      this.PostGenerateBlocksToCollectionForFirstAction(ref collectionBuilder, this.SessionSet.GetMachineSettings().OverhangTemperatureShift);
    }

    SegmentPathsWorker.AutoTransferSegmentPathsToCollection(
      collectionBuilder,
      this.SlotP,
      this.SegmentPathsChangeable,
      ecf,
      feedRate,
      0,
      0
    );

    // The same setting is read again here, so the closing reset pairs with the opening shift only
    // if the setting does not change between the two reads.
    if (this.SessionSet.GetMachineSettings().OverhangTemperatureShift != 0)
    {
      this.PostGenerateBlocksToCollectionForFirstAction(ref collectionBuilder, 0);
    }
  }

  private void PostGenerateBlocksToCollectionForFirstAction(ref IPPBlocksCollectionBuilder subCollectionBuilder, int temperatureShift)
  {
    // Park Z is the slot's ParkZ plus the model ZOffset; the move from park reuses that Z with
    // ParkX, so the head returns at the same height.
    subCollectionBuilder.MoveToPark(this.SlotP, PlasticPropsReader.GetProps(this.SlotP).ParkZ.Total + SessionMapper.GetModel(this.SessionSet).ZOffset.Total, PlasticPropsReader.GetProps(this.SlotP).ParkY.Total);
    // Based on the slot temperature, so a zero shift lands back on that value.
    subCollectionBuilder.SetTemperature(this.SlotP, this.SlotP.Temperature + temperatureShift);
    // Blocks until the new temperature is reached, so the following paths or moves start at that
    // temperature.
    subCollectionBuilder.WaitForTemperature();
    subCollectionBuilder.MoveFromPark(this.SlotP, PlasticPropsReader.GetProps(this.SlotP).ParkX.Total, PlasticPropsReader.GetProps(this.SlotP).ParkZ.Total + SessionMapper.GetModel(this.SessionSet).ZOffset.Total);
    subCollectionBuilder.SetAbsoluteMovement();
  }

  public double Prepare(IPPBlocksCollectionBuilder collectionBuilder, ref ScaledPoint lastPointRef, CancellationToken cancellationToken = default)
  {
    if (!this.SegmentPaths.TrueAny())
      return 0;

    int ffr = this.SessionSet.GetMachineSettings().InfillSettings.OverhangFeedRate;

    double outWallWidth = this.SessionSet.GetMaterialSettings().VisibleLayerWidths.OuterWall;
    // Orders loops from the caller's last point, passed by ref so the next island can continue
    // from where these paths end; the threshold is the outer wall width times a constant, cast to
    // int.
    List<List<Segment>> optimizedPaths = LoopOptimizer.OptimizeLoops(this.PolygonOptimizer, this.SegmentPaths, PolygonOptimizer.GetPointByClosestPoint, ref lastPointRef, (int)(outWallWidth * ConstantProvider.NumericConstants(59)));

    // Removes loops based on the outer wall width and replaces any previously prepared list.
    this.SegmentPathsChangeable = this.PolygonOptimizer.PolygonRemove(optimizedPaths, outWallWidth);

    // Each loop is reversed in place according to AbsoluteZUM.
    this.SegmentPathsChangeable.ForEach(this.PostPrepare);

    // Uses the raw OverhangFeedRate; timeCoefficient is applied only when blocks are generated.
    return BlocksFactory.BuildResult(collectionBuilder, this.SegmentPathsChangeable, ffr);
  }

  private void PostPrepare(List<Segment> segments)
  {
    LoopReverser.ReverseLoop(segments, this.AbsoluteZUM);
  }

  public ScaledPoint GetClosestStartPoint(ScaledPoint lastPoint, CancellationToken token = default)
  {
    // Works on the unprepared SegmentPaths, not on the list Prepare produces.
    return this.PolygonOptimizer.GetClosestStartPoint(this.SegmentPaths, PolygonOptimizer.GetPointByClosestPoint, lastPoint);
  }

  public bool NeedOverrideFanSpeed()
  {
    return this.SessionSet.GetMachineSettings().OverhangFanAllow;
  }

  public int GetFanSpeed()
  {
    return this.SessionSet.GetMachineSettings().OverhangFanSpeed;
  }

  public IOverhangSolidInfill TakeOverhangSolidInfillByArea(List<List<ScaledPoint>> area)
  {
    OverhangSolidInfill infill = OverhangSolidInfillFactory.Create(SessionSet, PolygonOptimizer, this.AbsoluteZUM, this.LayerIndex);

    if (this.SegmentPaths.TrueAny())
    {
      // Iterates from the end so removals do not skip entries; matching paths are appended to the
      // new instance in reverse of their original order.
      for (int i = this.SegmentPaths.Count - 1; i >= 0; i -= 1)
      {
        // Membership is judged by one point, the middle of the first segment: a path that starts
        // inside the area moves completely even if it leaves the area.
        Segment segment = this.SegmentPaths[i].First();
        if (area.OccupyArea(segment.Middle()))
        {
          infill.SegmentPaths.Add(this.SegmentPaths[i]);
          this.SegmentPaths.RemoveAt(i);
        }
      }
    }

    return infill;
  }
}
