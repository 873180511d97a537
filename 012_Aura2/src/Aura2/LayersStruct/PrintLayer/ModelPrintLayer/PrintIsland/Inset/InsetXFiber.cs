/*
 * Holds the fiber inset polygons of one layer at a given Z height and layer index, and turns them
 * into print blocks. Prepare must run, or SetPrepared be called, before
 * GenerateBlocksToCollection. Prepare orders and scales the polygons through the optimizer from
 * the last nozzle point, passes holes and outlines to LoopReverser with AreaOccupied, and returns
 * a result built from the outlines. Generation picks a fan speed and volumetric limit from
 * settings and builder state, then imports the prepared fibers.
 */
using System;
using System.Collections.Generic;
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

namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Inset
{
  public class InsetXFiber : IInsetXFiber, IGenerateBlocks
  {
    private readonly SessionSet _sessionSet;
    private readonly ISEMPPComposite _parameter;
    private readonly PolygonOptimizer _polygonOptimizerWrapper;
    /// <summary>
    /// Set only by Prepare or SetPrepared. GenerateBlocksToCollection emits nothing while it holds
    /// no items.
    /// </summary>
    private List<PolygonFiber> _insetXFPrepared;
    private long _absoluteZUM;
    private int _layerIndex;
    private readonly List<PolygonFiber> _polygons;
    /// <summary>
    /// Prepare passes it to LoopReverser for holes first, then outlines. Prepare never clears it.
    /// </summary>
    private List<List<List<ScaledPoint>>> _areaOccupied;

    public long AbsoluteZUM 
    { 
      get => _absoluteZUM; 
      private set => _absoluteZUM = value; 
    }
    
    public int LayerIndex
    {
      get => _layerIndex;
      private set => _layerIndex = value;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public List<PolygonFiber> Polygons => _polygons;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public List<List<List<ScaledPoint>>> AreaOccupied
    {
      get => _areaOccupied;
      set => _areaOccupied = value;
    }

    // ✅ Конструктор для стандартного создания
    public InsetXFiber(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex)
    {
      _sessionSet = sessionSet;
      _polygonOptimizerWrapper = polygonOptimizerWrapper;
      _parameter = CompositeFactory.CreateComposite(_sessionSet);
      AbsoluteZUM = absoluteZUM;
      LayerIndex = layerIndex;
      AreaOccupied = new();
      _polygons = new();
    }
    
    /// <summary>
    /// Copies each polygon's outline, hole, face and neighbor lists into new lists; null faces or
    /// neighbors stay null. AreaOccupied is copied one level down only: the innermost point lists
    /// are shared with the source.
    /// </summary>
    public InsetXFiber(InsetXFiber insetXfiber, long absoluteZUM, int layerIndex)
      : this(insetXfiber._sessionSet, insetXfiber._polygonOptimizerWrapper, absoluteZUM, layerIndex)
    {
      if (insetXfiber.Polygons.TrueAny())
      {
        var polygons = new List<PolygonFiber>();
        foreach (var polygon in insetXfiber.Polygons)
        {
          polygons.Add(new PolygonFiber(
            polygon.POutlines.ToList(),
            polygon.PHoles.ToList(),
            polygon.MFaces?.Select(x => x.ToList()).ToList(),
            polygon.MNeighbors?.Select(x => x.ToList()).ToList()
          ));
        }

        // Replaces the empty list set by the chained constructor, which is allowed for a readonly
        // field inside a constructor.
        _polygons = new List<PolygonFiber>(polygons);
      }

      if (insetXfiber.AreaOccupied.TrueAny())
      {
        AreaOccupied = insetXfiber.AreaOccupied.Select(x => x.ToList()).ToList();
      }
    }

    // Создание копии для нового Z
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public IInsetXFiber CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex)
    {
      return new InsetXFiber(this, absoluteZUM, layerIndex);
    }

    public bool NeedOverrideFanSpeed() => false;
    public int GetFanSpeed() => 0;

    public void GenerateBlocksToCollection(
      ref IPPBlocksCollectionBuilder collectionBuilder,
      double timeCoefficient = 1.0,
      GenerationService generationData = null,
      CancellationToken token = default)
    {
      if (!_insetXFPrepared.TrueAny())
      {
        return;
      }

      var decimalize = SingletonHolder2975.GetSettings(_sessionSet);
      var chamberTempStage = decimalize.IslandChamberTemperatureStage.index;
      var chamberTempStep = decimalize.IslandChamberTemperatureStepDegC.absDegreeCelcium;
      var chamberTempFrom = decimalize.IslandDesiredChamberTemperature.temperature;
      var chamberTempOffset = decimalize.IslandChamberTemperatureOffsetDegC.absDegreeCelcium;
      // Target chamber temperature for the current stage, e.g. stage 3, step 5, from 40, offset 2
      // gives (3-1)*5+40+2 = 52.
      var chamberTempTo = (chamberTempStage - 1) * chamberTempStep + chamberTempFrom + chamberTempOffset;
      double fanSpeed;
      double maxVolumetric;
      // With neither fan nor chamber control, or at stage 0, the hot-chamber speed is used once
      // the builder has a processing island. Otherwise a computed speed is used without fan or
      // chamber control, and the cool speed at stage 0. Every branch takes the same volumetric
      // limit.
      if (!decimalize.HardwareHasIslandFanControlAbility.enable && !decimalize.IslandEnableChamberTemperatureControl.enable)
      {
        if (!collectionBuilder.HasProcessingIsland())
        {
          fanSpeed = SingletonHolder2228.ComputeSpeed(decimalize);
        }
        else
        {
          fanSpeed = decimalize.FanSpeedWhenChamberIsHot.fanSpeed;
        }
        maxVolumetric = SingletonHolder2188.ComputeLimit(decimalize);
      }
      else if (chamberTempStage == 0)
      {
        if (!collectionBuilder.HasProcessingIsland())
        {
          fanSpeed = decimalize.FanSpeedWhenChamberIsCool.fanSpeed;
        }
        else
        {
          fanSpeed = decimalize.FanSpeedWhenChamberIsHot.fanSpeed;
        }
        maxVolumetric = SingletonHolder2188.ComputeLimit(decimalize);
      }
      else if (!collectionBuilder.HasProcessingIsland())
      {
        fanSpeed = SingletonHolder2228.ComputeSpeed(decimalize);
        maxVolumetric = SingletonHolder2188.ComputeLimit(decimalize);
      }
      else if (collectionBuilder.GetProcessingChamberTemperature() == chamberTempTo)
      {
        fanSpeed = decimalize.FanSpeedWhenChamberIsCool.fanSpeed;
        maxVolumetric = SingletonHolder2188.ComputeLimit(decimalize);
      }
      else
      {
        fanSpeed = decimalize.FanSpeedWhenChamberIsHot.fanSpeed;
        maxVolumetric = SingletonHolder2188.ComputeLimit(decimalize);
      }
      // The hardware volumetric ceiling is passed alongside the computed limit.
      collectionBuilder.ImportPolygonFibers(_parameter, _insetXFPrepared, fanSpeed, maxVolumetric, decimalize.HardwareMaxVolumetricSpeed.volumetric);
    }

    public double Prepare(IPPBlocksCollectionBuilder collectionBuilder, ref ScaledPoint lastPointRef, CancellationToken cancellationToken = default)
    {
      // Returns 0 and leaves any earlier prepared list untouched.
      if (!Polygons.TrueAny()) { return 0; }

      var versionIdx = SingletonHolder2268.ComputeFeed(SingletonHolder2975.GetSettings(_sessionSet));
      
      // lastPointRef is passed by ref, so the optimizer can move the caller's start point for the
      // next element.
      _insetXFPrepared = _polygonOptimizerWrapper.PrepareScalePolygonFibers(Polygons.ToList(), ref lastPointRef); 
      _insetXFPrepared.ForEach((a) => GeneratorAreaOccupied1(a));
      _insetXFPrepared.ForEach((a) => GeneratorAreaOccupied(a));
      return BlocksFactory.BuildResult(collectionBuilder, _insetXFPrepared.Select(l => l.POutlines).ToList(), versionIdx);
    }

    public ScaledPoint GetClosestStartPoint(ScaledPoint lastPoint, CancellationToken token = default)
    {
      return _polygonOptimizerWrapper.RetrieveClosestStartPointOnPrinter(Polygons, lastPoint);
    }

    /// <summary>
    /// Bypasses Prepare, so AreaOccupied is not updated for these fibers.
    /// </summary>
    public void SetPrepared(List<PolygonFiber> prepared)
    {
      _insetXFPrepared = prepared;
    }

    /// <summary>
    /// Moves every polygon whose outlines lie inside the area into a new instance at the same Z and
    /// layer, removing it from this one.
    /// </summary>
    public IInsetXFiber TakeInsetXFByArea(List<List<ScaledPoint>> area)
    {
      var ifb = new InsetXFiber(_sessionSet, _polygonOptimizerWrapper, AbsoluteZUM, LayerIndex);
      if (Polygons.TrueAny())
      {
        // Walks backward so RemoveAt never shifts indices still to be visited.
        for (var i = Polygons.Count - 1; i >= 0; i--)
        {
          if (Polygons[i].POutlines.IsCoveredBy(area))
          {
            ifb.Polygons.Add(Polygons[i]);
            Polygons.RemoveAt(i);
          }
        }
        // Restores source order: with A, B, C where A and C are covered, the loop adds C then A,
        // and reversing gives A, C while B stays here.
        ifb.Polygons.Reverse();
      }
      return ifb;
    }

    private void GeneratorAreaOccupied(PolygonFiber fb)
    {
      LoopReverser.ReverseLoop(fb.POutlines, AreaOccupied);
    }
    
    private void GeneratorAreaOccupied1(PolygonFiber fb)
    {
      LoopReverser.ReverseLoop(fb.PHoles, AreaOccupied);
    }
  }
}
