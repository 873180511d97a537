/*
 * Holds overhang solid-infill paths for one layer and turns them into print blocks. Callers fill
 * SegmentPaths and then call Prepare, which reorders, filters and reverses the paths into a second
 * list and returns a result from BlocksFactory. GenerateBlocksToCollection then prints only that
 * second list, optionally wrapped in temperature changes made at the park position.
 * TakeOverhangMicroInfillByArea moves paths into a new instance that has the same session,
 * optimizer, height and layer.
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



using SettingsDB.Models;
using SettingsDB.Settings.PrintSettings;


public class OverhangMicroInfill : IOverhangMicroInfill, IGenerateBlocks
{
  private SessionSet SessionSet { get; }
  private PolygonOptimizer PolygonOptimizer { get; }
  /// <summary>
  /// Output of Prepare and the list that GenerateBlocksToCollection prints; it stays unassigned
  /// until Prepare runs on a non-empty SegmentPaths.
  /// </summary>
  private List<List<Segment>> SegmentPathsChangeable { get; set; }
  /// <summary>
  /// Raw input paths; the property has only a getter, but TakeOverhangMicroInfillByArea adds to and
  /// removes from the list itself.
  /// </summary>
  public List<List<Segment>> SegmentPaths { get; }

  private List<List<List<ScaledPoint>>> AreaOccupiedChangeable { get; }
  public List<List<List<ScaledPoint>>> AreaOccupied => this.AreaOccupiedChangeable;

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

  public OverhangMicroInfill(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex)
  {
    this.SessionSet = sessionSet;

    this.PolygonOptimizer = polygonOptimizerWrapper;
    this.LayerIndex = layerIndex;

    this.AreaOccupiedChangeable = [];
    this.SegmentPaths = [];
    // The micro infill takes its slot from CreateEXTMPPlastic, where the solid infill uses
    // CreateSEMPPPlastic.
    this.SlotPRemark = this.SessionSet.GetHardwareSet().CreateEXTMPPlastic();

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
    // The scaled speed is truncated to int: OverhangFeedRate 1500 with timeCoefficient 0.8 gives
    // 1200, and with 0.333 gives 499 (499.5 truncated).
    int feedRate = (int)(this.SessionSet.GetMachineSettings().InfillSettings.OverhangFeedRate * timeCoefficient);

    // A non-zero shift changes the slot temperature at the park position before any path is
    // printed.
    if (this.SessionSet.GetMachineSettings().OverhangTemperatureShift != 0)
    {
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

    // Applies a zero shift after printing, so the slot ends at the temperature it had before
    // this block.
    if (this.SessionSet.GetMachineSettings().OverhangTemperatureShift != 0)
    {
      this.PostGenerateBlocksToCollectionForFirstAction(ref collectionBuilder, 0);
    }
  }

  private void PostGenerateBlocksToCollectionForFirstAction(ref IPPBlocksCollectionBuilder subCollectionBuilder, int temperatureShift)
  {
    // Parks, sets the slot to its base temperature plus the shift, waits for it, then leaves the
    // park, so printing resumes only once the target is reached; both park moves add the model
    // ZOffset to ParkZ.
    subCollectionBuilder.MoveToPark(this.SlotP, PlasticPropsReader.GetProps(this.SlotP).ParkZ.Total + SessionMapper.GetModel(this.SessionSet).ZOffset.Total, PlasticPropsReader.GetProps(this.SlotP).ParkY.Total);
    subCollectionBuilder.SetTemperature(this.SlotP, this.SlotP.Temperature + temperatureShift);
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
    // Reorders the loops starting near lastPointRef, which is passed by ref so the optimizer can
    // return the new end point; the last argument is the outer wall width times a constant,
    // truncated to int.
    List<List<Segment>> optimizedPaths = LoopOptimizer.OptimizeLoops(this.PolygonOptimizer, this.SegmentPaths, PolygonOptimizer.GetPointByClosestPoint, ref lastPointRef, (int)(outWallWidth * ConstantProvider.NumericConstants(59)));

    // Filters the reordered loops against the outer wall width; the result replaces any list from
    // an earlier Prepare call.
    this.SegmentPathsChangeable = this.PolygonOptimizer.PolygonRemove(optimizedPaths, outWallWidth);

    this.SegmentPathsChangeable.ForEach(this.PostPrepare);

    // Estimated with the unscaled OverhangFeedRate, while GenerateBlocksToCollection later
    // multiplies that rate by timeCoefficient.
    return BlocksFactory.BuildResult(collectionBuilder, this.SegmentPathsChangeable, ffr);
  }

  private void PostPrepare(List<Segment> segments)
  {
    LoopReverser.ReverseLoop(segments, this.AbsoluteZUM);
  }

  public ScaledPoint GetClosestStartPoint(ScaledPoint lastPoint, CancellationToken token = default)
  {
    // Searches the raw SegmentPaths, so it works before Prepare has run.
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

  public IOverhangMicroInfill TakeOverhangMicroInfillByArea(List<List<ScaledPoint>> area)
  {
    OverhangMicroInfill microInfill = OverhangMicroInfillFactory.Create(SessionSet, PolygonOptimizer, this.AbsoluteZUM, this.LayerIndex);

    if (this.SegmentPaths.TrueAny())
    {
      // Walks backwards so RemoveAt never shifts an index not yet visited; moved paths reach the
      // new instance in reverse order, e.g. paths A, B, C with B and C inside give the new list C,
      // B and leave A here.
      for (int i = this.SegmentPaths.Count - 1; i >= 0; i -= 1)
      {
        // Only the middle of each path's first segment decides membership, so a path crossing the
        // area border moves or stays as a whole; First throws on an empty path.
        Segment segment = this.SegmentPaths[i].First();
        if (area.OccupyArea(segment.Middle()))
        {
          microInfill.SegmentPaths.Add(this.SegmentPaths[i]);
          this.SegmentPaths.RemoveAt(i);
        }
      }
    }

    return microInfill;
  }
}
