/*
 * Holds the segment paths of one bridge solid infill region at a given Z and layer index, and
 * turns them into print blocks. Paths are added through SegmentPaths. Prepare reorders them with
 * the polygon optimizer, reverses each loop for the current Z and stores the result.
 * GenerateBlocksToCollection then emits that stored result. SetPrepared can supply the result
 * instead, so one of the two must run before block generation, which emits nothing otherwise.
 * Clones deep-copy the paths for a new Z, and TakeBridgeSolidInfillByArea moves matching paths
 * into a new instance.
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

public class BridgeSolidInfill : IBridgeSolidInfill, IGenerateBlocks
{
    private readonly SessionSet _sessionSet;
    private readonly PolygonOptimizer _polygonOptimizerWrapper;
    /// <summary>
    /// Set only by Prepare or SetPrepared; constructors leave it unset, so a fresh or cloned
    /// instance has nothing to emit yet.
    /// </summary>
    private List<List<Segment>> _preparedPolygons;
    private int _printSpeed;
    private double _filamentPerMM;
    /// <summary>
    /// Raw, unoptimized paths; readonly, but its contents are moved out by
    /// TakeBridgeSolidInfillByArea.
    /// </summary>
    private readonly List<List<Segment>> _segmentPaths;

    public int PrintSpeed
    {
        get => _printSpeed;
        private set => _printSpeed = value;
    }

    public double FilamentPerMM
    {
        get => _filamentPerMM;
        private set => _filamentPerMM = value;
    }

    public List<List<Segment>> SegmentPaths => _segmentPaths;

    public ISEMPPPlastic SlotP { get; }
    private long _absoluteZUM;
    private int _layerIndex;

    [ExcludeFromCodeCoverage]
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

    /// <summary>
    /// Starts with an empty path list; SlotP comes from the session's InfillSolidSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public BridgeSolidInfill(SessionSet sessionSet, PolygonOptimizer wrapper, long absoluteZUM, int layerIndex,
        int printSpeed,
        double filamentPerMM)
    {
        _sessionSet = sessionSet;
        _polygonOptimizerWrapper = wrapper;
        AbsoluteZUM = absoluteZUM;
        LayerIndex = layerIndex;
        PrintSpeed = printSpeed;
        FilamentPerMM = filamentPerMM;
        _segmentPaths = new List<List<Segment>>();
        SlotP = _sessionSet.InfillSolidSlot;
    }

    public void GenerateBlocksToCollection(ref IPPBlocksCollectionBuilder collectionBuilder, double timeCoefficient = 1,
        GenerationService? generationData = null,
        CancellationToken token = default)
    {
        if (!_preparedPolygons.TrueAny())
        {
            return;
        }

        double height;
        int speed;
        // The Ex layer height applies only to ZShaper or AuraPilot setups that are not composite.
        var useLayerHeightEx = (_sessionSet.GetSettings().IsZShaper() || _sessionSet.GetSettings().IsAuraPilot()) &&
                               _sessionSet.GetSettings().IsComposite() == 0;
        // Without a bridge on the builder, settings values are used; with one, the per-instance
        // FilamentPerMM and PrintSpeed given at construction are used.
        if (collectionBuilder.HasBridge() == 0)
        {
            height = useLayerHeightEx
                ? _sessionSet.GetSettings().GetLayerHeightInMMEx()
                : _sessionSet.GetSettings().GetLayerHeightInMM();
            speed = _sessionSet.GetSettings().GetDiameter();
        }
        else
        {
            height = FilamentPerMM;
            speed = PrintSpeed;
        }

        // The cast truncates toward zero, e.g. 45 * 0.5 = 22.5 becomes 22.
        speed = (int) (speed * timeCoefficient);
        // Fan speed passed is always 0, matching GetFanSpeed.
        collectionBuilder.AddSegmentList(GetFanSpeed(), _preparedPolygons, height, speed, 0, 0);
    }

    public double Prepare(IPPBlocksCollectionBuilder collectionBuilder, ref ScaledPoint lastPointRef,
        CancellationToken cancellationToken = default)
    {
        // Returns 0 and leaves the prepared list untouched when there are no paths.
        if (!_segmentPaths.TrueAny()) return 0;
        int heightInMM;
        long xyFlowLiters;
        // Both branches read the same XY flow value; only the height differs (GetDiameter on layer
        // 0, the Z-flow Ex height elsewhere).
        if (LayerIndex == 0)
        {
            xyFlowLiters = _sessionSet.GetSettings().GetXYFlowLiters();
            heightInMM = _sessionSet.GetSettings().GetDiameter();
        }
        else
        {
            heightInMM = _sessionSet.GetSettings().GetZFlowLayerHeightInMMEx();
            xyFlowLiters = _sessionSet.GetSettings().GetXYFlowLiters();
        }

        // Also writes the optimizer's end point into lastPointRef, so the caller can chain the
        // next region's start from it.
        _preparedPolygons = _polygonOptimizerWrapper.OptimizePreparedPolygons(_segmentPaths,
            PolygonOptimizer.GetPointByClosestPoint, out lastPointRef, (int) xyFlowLiters, xyFlowLiters, true);
        // Each prepared loop is reversed in place relative to this instance's Z.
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

    public void SetPrepared(List<List<Segment>> prepared)
    {
        _preparedPolygons = prepared;
    }

    public BridgeSolidInfill(BridgeSolidInfill other, long absoluteZUM, int layerIndex, int printSpeed,
        double filamentPerMM)
        : this(other._sessionSet, other._polygonOptimizerWrapper, absoluteZUM, layerIndex, printSpeed, filamentPerMM)
    {
        // The chained constructor already created an empty list; it is replaced only when the
        // source has paths, so clones never share path lists with the source.
        if (other._segmentPaths.TrueAny())
        {
            _segmentPaths = other._segmentPaths.DeepClone();
        }
    }

    /// <summary>
    /// Keeps the source's PrintSpeed and FilamentPerMM; the prepared polygons are not copied.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public IBridgeSolidInfill CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex)
    {
        return new BridgeSolidInfill(this, absoluteZUM, layerIndex, PrintSpeed, FilamentPerMM);
    }
    
    /// <summary>
    /// Always requests a fan override, and the override value is 0.
    /// </summary>
    public bool NeedOverrideFanSpeed()
    {
        return true;
    }

    public int GetFanSpeed()
    {
        return 0;
    }

    public IBridgeSolidInfill TakeBridgeSolidInfillByArea(List<List<ScaledPoint>> area)
    {
        BridgeSolidInfill bridgeSolidInfill = new BridgeSolidInfill(_sessionSet, _polygonOptimizerWrapper,
            AbsoluteZUM,
            LayerIndex, PrintSpeed, FilamentPerMM);
        if (_segmentPaths.TrueAny())
        {
            // Iterates from the end so RemoveAt does not shift indices still to be visited; moved
            // paths therefore land in the new instance in reverse order.
            for (var i = _segmentPaths.Count - 1;
                 i >= 0;
                 i--)
            {
                var firstSegment = _segmentPaths[i].First();
                // Only each path's first segment is tested against the area, so a path is moved
                // whole or not at all.
                if (area.ContainPoint(new Vector3Scaled(new ScaledPoint(firstSegment.GetX(),
                        firstSegment.CreateScaledPoint()), 5)))
                {
                    bridgeSolidInfill._segmentPaths.Add(_segmentPaths[i]);
                    _segmentPaths.RemoveAt(i);
                }
            }
        }

        return bridgeSolidInfill;
    }
}
