/*
 * Holds the segment paths of one cellular infill region at a given Z and layer index, and turns
 * them into print blocks. Paths are added through SegmentPaths. Prepare reorders them with the
 * polygon optimizer, reverses each loop for the current Z and stores the result.
 * GenerateBlocksToCollection emits that result with a tick value scaled by LayerHeightUM.
 * SetPrepared can replace the stored result, and one of the two must run first for any blocks to
 * be emitted. Clones and TakeCellularInfillByArea carry LayerHeightUM over to the new instance.
 */
using System;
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

public class CellularInfill : ICellularInfill, IGenerateBlocks
{
    private readonly SessionSet _sessionSet;
    /// <summary>
    /// Set only by Prepare or SetPrepared; empty or unset paths yield no blocks.
    /// </summary>
    private List<List<Segment>> _preparedPolygons;
    private readonly PolygonOptimizer _polygonOptimizerWrapper;
    private long _absoluteZUM;
    private int _layerIndex;
    /// <summary>
    /// Publicly settable; when 0 or negative, tick scaling and the final AddSegmentList argument
    /// are both skipped.
    /// </summary>
    private long _layerHeightUM;
    private readonly List<List<Segment>> _segmentPaths;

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

    public long LayerHeightUM
    {
        get => _layerHeightUM;
        set => _layerHeightUM = value;
    }

    public List<List<Segment>> SegmentPaths => _segmentPaths;
    public ISEMPPPlastic Slot { get; }

    public CellularInfill(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM,
        int layerIndex)
    {
        _sessionSet = sessionSet;
        AbsoluteZUM = absoluteZUM;
        LayerIndex = layerIndex;
        _polygonOptimizerWrapper = polygonOptimizerWrapper;
        _segmentPaths = new List<List<Segment>>();
        // Slot is taken from the session's active printer.
        Slot = sessionSet.GetActivePrinter();
    }

    public void GenerateBlocksToCollection(ref IPPBlocksCollectionBuilder collectionBuilder, double timeCoefficient = 1,
        GenerationService? generationData = null,
        CancellationToken token = default)
    {
        if (!_preparedPolygons.TrueAny())
        {
            return;
        }

        double tickInMM;
        int printSpeed;
        var isShaperOrPilot = _sessionSet.GetSettings().IsZShaper() || _sessionSet.GetSettings().IsAuraPilot();
        // A bridge on the builder switches both values to the OnFlush settings. Otherwise the tick
        // depends on ZShaper or AuraPilot, and the print speed comes from GetDiameter.
        if (collectionBuilder.HasBridge() != 0)
        {
            tickInMM = _sessionSet.GetSettings().GetCelularSpeedOnFlush();
            printSpeed = _sessionSet.GetSettings().GetCelularPrintSpeedOnFlush();
        }
        else
        {
            tickInMM = isShaperOrPilot
                ? _sessionSet.GetSettings().GetCelularSpeed()
                : _sessionSet.GetSettings().GetCelularDefaultSpeed();
            printSpeed = _sessionSet.GetSettings().GetDiameter();
        }

        // Convert.ToInt32 rounds half to even, e.g. 45 * 0.5 = 22.5 gives 22 but 23 * 0.5 = 11.5
        // gives 12.
        printSpeed = Convert.ToInt32(printSpeed * timeCoefficient);
        bool validCptop;
        int maxCptop;
        // Layer 0 uses the CPTop layer count; other layers use global height divided by layer
        // height.
        if (LayerIndex == 0)
        {
            validCptop = true;
        }
        else
        {
            validCptop = false;
        }

        if (validCptop)
        {
            maxCptop = Math.Max(1, _sessionSet.GetSettings().GetCPTopInLayers());
        }
        else
        {
            // Integer division, clamped to at least 1, with the divisor also clamped to 1, e.g.
            // 1000 / 200 = 5, and a layer height of 0 gives 1000 / 1.
            maxCptop = Math.Max(1, _sessionSet.GetSettings().GetGlobalHeightUM() / Math.Max(1, _sessionSet.GetSettings().GetLayerUM()));
        }

        if (LayerHeightUM > 0)
        {
            // For example, a tick of 2.0 with LayerHeightUM 300 and maxCptop 5 becomes 2.0 * 60 =
            // 120.
            tickInMM *= ((double) LayerHeightUM / (double) maxCptop);
        }
        
        // With LayerHeightUM 300 the last argument is 50.0; otherwise it is 0.
        collectionBuilder.AddSegmentList(GetFanSpeed(), _preparedPolygons, tickInMM, printSpeed, 0,
            LayerHeightUM > 0 ? (LayerHeightUM / 6.0) : 0);
    }

    public double Prepare(IPPBlocksCollectionBuilder collectionBuilder, ref ScaledPoint lastPointRef,
        CancellationToken cancellationToken = default)
    {
        if (!_segmentPaths.TrueAny()) return 0;
        int heightInMM;
        long xyFlowLiters;
        if (LayerIndex == 0)
        {
            // Both branches read the same cellular XY flow; the height comes from GetDiameter on
            // layer 0 and from the OnFlush print speed setting elsewhere.
            xyFlowLiters = _sessionSet.GetSettings().GetCelularXYFlowLiters();
            heightInMM = _sessionSet.GetSettings().GetDiameter();
        }
        else
        {
            heightInMM = _sessionSet.GetSettings().GetCelularPrintSpeedOnFlush();
            xyFlowLiters = _sessionSet.GetSettings().GetCelularXYFlowLiters();
        }

        // The first flow argument is half the flow, truncated, e.g. 401 gives 200. The final flag
        // is false only when the printer hardware value equals 1. The optimizer's end point is
        // written back to lastPointRef.
        _preparedPolygons = _polygonOptimizerWrapper.OptimizePreparedPolygons(_segmentPaths,
            PolygonOptimizer.GetPointByClosestPoint, out lastPointRef, (int) (xyFlowLiters * 0.5), xyFlowLiters,
            (int) _sessionSet.GetSettings().GetPrinterHardware() != 1);
        _preparedPolygons.ForEach(delegate(List<Segment> obj)
        {
            obj.ReverseLoop(AbsoluteZUM);
        });
        return collectionBuilder.BuildResult(_preparedPolygons, heightInMM);
    }

    public ScaledPoint GetClosestStartPoint(ScaledPoint lastPoint, CancellationToken token = default)
    {
        return _polygonOptimizerWrapper.GetClosestStartPoint(_segmentPaths, PolygonOptimizer.GetPointByClosestPoint,
            lastPoint);
    }

    public void SetPrepared(List<List<Segment>> preparedPolygons)
    {
        _preparedPolygons = preparedPolygons;
    }

    [ExcludeFromCodeCoverage]
    public CellularInfill(CellularInfill other, long absoluteZUM, int layerIndex) : this(other._sessionSet,
        other._polygonOptimizerWrapper, absoluteZUM, layerIndex)
    {
        // LayerHeightUM is copied explicitly because the chained constructor does not set it; the
        // path list is deep-cloned only when the source has paths.
        LayerHeightUM = other.LayerHeightUM;
        if (other._segmentPaths.TrueAny())
        {
            _segmentPaths = other._segmentPaths.DeepClone();
        }
    }

    [ExcludeFromCodeCoverage]
    public ICellularInfill CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex)
    {
        return new CellularInfill(this, absoluteZUM, layerIndex);
    }
    
    public bool NeedOverrideFanSpeed()
    {
        return true;
    }

    public int GetFanSpeed()
    {
        return 0;
    }

    public ICellularInfill TakeCellularInfillByArea(List<List<ScaledPoint>> area)
    {
        // The new instance inherits Z, layer index and LayerHeightUM, so its tick scaling matches
        // the source.
        CellularInfill cellularInfill = new CellularInfill(_sessionSet, _polygonOptimizerWrapper, AbsoluteZUM,
            LayerIndex)
        {
            LayerHeightUM = LayerHeightUM
        };
        if (_segmentPaths.TrueAny())
        {
            // Runs backwards so removals do not skip entries. Each path is judged by its first
            // segment only and is moved, not copied.
            for (var i = _segmentPaths.Count - 1;
                 i >= 0;
                 i--)
            {
                var firstSegment = _segmentPaths[i].First();
                if (area.ContainPoint(new Vector3Scaled(new ScaledPoint(firstSegment.GetX(),
                        firstSegment.CreateScaledPoint()), 5)))
                {
                    cellularInfill._segmentPaths.Add(_segmentPaths[i]);
                    _segmentPaths.RemoveAt(i);
                }
            }
        }
        
        return cellularInfill;
    }
}
