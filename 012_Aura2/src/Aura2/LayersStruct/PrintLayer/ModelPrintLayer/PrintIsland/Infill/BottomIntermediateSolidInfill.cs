/*
 * Holds the bottom intermediate solid infill paths of one print island at one Z and turns them
 * into plastic extrusion blocks. Raw paths collect in _preparedPolygons. Prepare orders them from
 * the previous nozzle position through the polygon optimizer into _preparedSegments and reports
 * the moves to the collection builder. GenerateBlocksToCollection then emits blocks from those
 * ordered segments, so Prepare or SetPrepared must run first. Feed rate and filament per
 * millimetre come from the constructor values on first-distribution layer types and from the
 * session's slicing settings otherwise. TakeBottomIntermediateSolidInfillByArea moves the paths
 * lying in an area into a new instance.
 */
using System.Diagnostics.CodeAnalysis;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.PolygonOptimizer;
using Aura2.Aura.Engine.Util.Services;
using Aura2.Geometry;
using Aura2.LayersStruct.PPBlocksCollection;
using Aura2.PostProcessors.Blocks;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings.PrintSettings;

namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill;

public class BottomIntermediateSolidInfill : IBottomIntermediateSolidInfill, IGenerateBlocks
{
    /// <summary>
    /// Shared by reference with every clone and every split instance created here.
    /// </summary>
    private readonly SessionSet _sessionSet;
    private readonly PolygonOptimizer _polygonOptimizerWrapper;

    /// <summary>
    /// Ordered output of Prepare or SetPrepared; it stays null until one of them runs, and copies
    /// made by the clone constructor do not carry it over.
    /// </summary>
    private List<List<Segment>>? _preparedSegments;
    private int _printSpeed;
    private double _filamentPerMM;
    /// <summary>
    /// Raw paths as collected, before ordering; SegmentPaths exposes this same list rather than a
    /// copy, so callers and TakeBottomIntermediateSolidInfillByArea add to it directly.
    /// </summary>
    private readonly List<List<Segment>> _preparedPolygons;
    private readonly ISEMPPPlastic _slotC;
    private long _absoluteZUM;
    private int _layerIndex;

    public List<List<Segment>> SegmentPaths => _preparedPolygons;
    public int PrintSpeed { get => _printSpeed; private set => _printSpeed = value; }
    public double FilamentPerMM { get => _filamentPerMM; private set => _filamentPerMM = value; }
    public ISEMPPPlastic SlotP => _slotC;
    [ExcludeFromCodeCoverage]
    public long AbsoluteZUM { get => _absoluteZUM; private set => _absoluteZUM = value; }
    public int LayerIndex { get => _layerIndex; private set => _layerIndex = value; }

    [ExcludeFromCodeCoverage]
    public BottomIntermediateSolidInfill(
        SessionSet sessionSet,
        PolygonOptimizer wrapper,
        long absoluteZUM,
        int layerIndex,
        int printSpeed,
        double filamentPerMM)
    {
        _sessionSet = sessionSet;
        _absoluteZUM = absoluteZUM;
        _layerIndex = layerIndex;
        _polygonOptimizerWrapper = wrapper;
        _preparedPolygons = new List<List<Segment>>();
        _slotC = _sessionSet.P_GetSlotC();
        _printSpeed = printSpeed;
        _filamentPerMM = filamentPerMM;
    }

    /// <summary>
    /// Emits plastic blocks from the ordered segments. First-distribution layer types use the speed
    /// and filament given at construction. Other layers use the bottom speed setting, and their
    /// filament setting depends on whether cellular infill is enabled together with zero layer
    /// height.
    /// </summary>
    public void GenerateBlocksToCollection(ref IPPBlocksCollectionBuilder collectionBuilder,
        double timeCoefficient = 1,
        GenerationService? generationData = null,
        CancellationToken token = default)
    {
        if (!_preparedSegments.TrueAny())
        {
            return;
        }

        var filamentPerMM = 0d;
        var printSpeed = 0;
        if ((_sessionSet.SlicingSettings.FirstLayerSupplement.UseForceCellularInfill ||
             _sessionSet.SlicingSettings.FirstLayerSupplement.UseCellularInfill) &&
            _sessionSet.LayerHeight_um == 0)
        {
            if (!collectionBuilder.IsFirstDistributionLayerType())
            {
                filamentPerMM = _sessionSet.SlicingSettings.FirstLayer.BottomFilamentPerMMSupplement;
                printSpeed = _sessionSet.SlicingSettings.Speed.BottomIntermediateSolidInfillSpeed_mms100;
            }
            else
            {
                filamentPerMM = _filamentPerMM;
                printSpeed = _printSpeed;
            }
        }
        else
        {
            if (!collectionBuilder.IsFirstDistributionLayerType())
            {
                printSpeed = _sessionSet.SlicingSettings.Speed.BottomIntermediateSolidInfillSpeed_mms100;
                filamentPerMM = _sessionSet.SlicingSettings.BottomLayers.FilamentPerMMSupplement;
            }
            else
            {
                filamentPerMM = _filamentPerMM;
                printSpeed = _printSpeed;
            }
        }

        // The cast truncates toward zero: speed 3000 with coefficient 0.5 gives 1500, and 1001
        // with 0.5 gives 500 rather than 500.5.
        var adjustedTime = (int)(printSpeed * timeCoefficient);
        PlasticInfillPiece.GenerateBlocksToCollection(collectionBuilder, _slotC, _preparedSegments, filamentPerMM,
            adjustedTime, 0, 0);
    }

    /// <summary>
    /// Orders the raw paths into _preparedSegments, starting from lastPointRef, which the optimizer
    /// receives by ref. Returns what MoveByPolygonSegments reports for those segments with the
    /// chosen filament per mm. With no raw paths it returns 0 and leaves _preparedSegments
    /// unchanged.
    /// </summary>
    public double Prepare(IPPBlocksCollectionBuilder collectionBuilder, ref ScaledPoint lastPointRef, CancellationToken cancellationToken = default)
    {
        if (!_preparedPolygons.TrueAny())
        {
            return 0;
        }

        var filamentPerMM = 0d;
        var speed = 0L;
        // Both branches pick the same values for the three first-distribution layer types and
        // differ only in the filament setting for other layers. A layer type matching none of the
        // three cases leaves filamentPerMM and speed at 0.
        if (_sessionSet.SlicingSettings.FirstLayerSupplement.UseForceCellularInfill ||
            _sessionSet.LayerHeight_um == 0)
        {
            if (collectionBuilder.IsFirstDistributionLayerType())
            {
                switch (collectionBuilder.MyPrintLayerType)
                {
                    case (int)PrintLayerType.FirstLayerType.FirstDistributionLayer1:
                        filamentPerMM =
                            _sessionSet.SlicingSettings.FirstLayerSupplement.BottomFilamentPerMMSupplement;
                        speed = _sessionSet.Configuration.FirstLayer.SpeedSettings.SpeedCoefficients
                            .BottomTravelSpeed;
                        break;
                    case (int)PrintLayerType.FirstLayerType.FirstDistributionLayer2:
                        filamentPerMM = _sessionSet.SlicingSettings.FirstLayerZero.FilamentPerMMSupplement;
                        speed = _sessionSet.Configuration.FirstLayer.SpeedSettings.SpeedCoefficients
                            .BottomTravelSpeed;
                        break;
                    case (int)PrintLayerType.FirstLayerType.FirstDistributionLayer3:
                        filamentPerMM = _sessionSet.SlicingSettings.BottomLayers.FilamentPerMMSupplement;
                        speed = _sessionSet.Configuration.Common.SpeedSettings.RapidTravelSpeed;
                        break;
                }
            }
            else
            {
                filamentPerMM = _sessionSet.SlicingSettings.FirstLayer.BottomFilamentPerMMSupplement;
                speed = _sessionSet.Configuration.SpeedSettings.SpeedCoefficients.BottomTravelSpeed;
            }
        }
        else
        {
            if (collectionBuilder.IsFirstDistributionLayerType())
            {
                switch (collectionBuilder.MyPrintLayerType)
                {
                    case (int)PrintLayerType.FirstLayerType.FirstDistributionLayer1:
                        filamentPerMM =
                            _sessionSet.SlicingSettings.FirstLayerSupplement.BottomFilamentPerMMSupplement;
                        speed = _sessionSet.Configuration.FirstLayer.SpeedSettings.SpeedCoefficients
                            .BottomTravelSpeed;
                        break;
                    case (int)PrintLayerType.FirstLayerType.FirstDistributionLayer2:
                        filamentPerMM = _sessionSet.SlicingSettings.FirstLayerZero.FilamentPerMMSupplement;
                        speed = _sessionSet.Configuration.FirstLayer.SpeedSettings.SpeedCoefficients
                            .BottomTravelSpeed;
                        break;
                    case (int)PrintLayerType.FirstLayerType.FirstDistributionLayer3:
                        filamentPerMM = _sessionSet.SlicingSettings.BottomLayers.FilamentPerMMSupplement;
                        speed = _sessionSet.Configuration.Common.SpeedSettings.RapidTravelSpeed;
                        break;
                }
            }
            else
            {
                filamentPerMM = _sessionSet.SlicingSettings.BottomLayers.FilamentPerMMSupplement;
                speed = _sessionSet.Configuration.SpeedSettings.SpeedCoefficients.BottomTravelSpeed;
            }
        }

        // The optimizer gets the raw list, a point-picking delegate, the last point by ref, and
        // the speed twice: once cast to int and once as the original long.
        _preparedSegments = _polygonOptimizerWrapper.GetPrepareDone(_preparedPolygons,
            PolygonOptimizer.GetPointByClosestPoint,
            ref lastPointRef, (int)speed, speed);
        // Runs SetClosedIfFirstSameAsLast on each ordered path before MoveByPolygonSegments reads
        // them, so the move count sees the final closed flags.
        _preparedSegments.ForEach(x => { x.SetClosedIfFirstSameAsLast(_polygonOptimizerWrapper); });
        return collectionBuilder.MoveByPolygonSegments(_preparedSegments, filamentPerMM);
    }

    /// <summary>
    /// Asks the optimizer for a start point on the raw paths relative to lastPoint, without
    /// ordering them or changing any state.
    /// </summary>
    public ScaledPoint GetClosestStartPoint(ScaledPoint lastPoint, CancellationToken token = default)
    {
        return _polygonOptimizerWrapper.GetClosedStartPointTo(_preparedPolygons, PolygonOptimizer.GetPointByClosestPoint,
            lastPoint);
    }

    /// <summary>
    /// Installs already ordered segments in place of Prepare; GenerateBlocksToCollection then emits
    /// them exactly as given.
    /// </summary>
    public void SetPrepared(List<List<Segment>> prepared)
    {
        _preparedSegments = prepared;
    }

    /// <summary>
    /// Copies an instance to a new Z and layer. It chains to the main constructor, which starts
    /// with an empty path list, then replaces that list with a deep clone of the other instance's
    /// raw paths, so later splits do not alter the source.
    /// </summary>
    public BottomIntermediateSolidInfill(BottomIntermediateSolidInfill other, long absoluteZUM, int layerIndex,
        int printSpeed, double filamentPerMM) : this(other._sessionSet, other._polygonOptimizerWrapper, absoluteZUM,
        layerIndex, printSpeed, filamentPerMM)
    {
        if (other.SegmentPaths.TrueAny())
        {
            _preparedPolygons = other.SegmentPaths.TDeepClone();
        }
    }

    /// <summary>
    /// Keeps this instance's speed and filament per mm; only the Z and the layer index change.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public IBottomIntermediateSolidInfill CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex)
    {
        return new BottomIntermediateSolidInfill(this, absoluteZUM, layerIndex, _printSpeed, _filamentPerMM);
    }

    /// <summary>
    /// Always asks for a fan override, and GetFanSpeed supplies 0 as the overriding value.
    /// </summary>
    public bool NeedOverrideFanSpeed()
    {
        return true;
    }

    public int GetFanSpeed()
    {
        return 0;
    }

    /// <summary>
    /// Moves every raw path whose test point lies in area out of this instance and into a new one
    /// with the same settings. Paths outside the area stay here.
    /// </summary>
    public IBottomIntermediateSolidInfill TakeBottomIntermediateSolidInfillByArea(
        List<List<ScaledPoint>> area)
    {
        var result = new BottomIntermediateSolidInfill(_sessionSet, _polygonOptimizerWrapper, _absoluteZUM,
            _layerIndex, _printSpeed, _filamentPerMM);

        if (_preparedPolygons.TrueAny())
        {
            // Walks backwards so that RemoveAt does not shift paths not yet visited.
            for (var i = _preparedPolygons.Count - 1; i >= 0; i--)
            {
                // Each path must be non-empty, because First() throws on an empty list. The test
                // point is the sum of the first segment's start and end points with DivideBy2
                // applied.
                var firstSegment = _preparedPolygons[i].First();
                var centerOfSegment =
                    new ScaledPoint(firstSegment.StartPoint.XUM, firstSegment.StartPoint.YUM)
                        .Add(new ScaledPoint(firstSegment.EndPoint.XUM, firstSegment.EndPoint.YUM))
                        .DivideBy2();
                if (centerOfSegment.IsPointInAreas(area))
                {
                    // A path counts as open only if none of its segments is closed. With open
                    // paths at indices 1 and 3 and closed ones at 0 and 2, the backward walk
                    // yields 1, 3, 2, 0: open paths in their original order, then closed paths
                    // reversed.
                    if (_preparedPolygons[i].All(x => x.Closed == false)) //for lines insert at first index
                    {
                        result.SegmentPaths.Insert(0, _preparedPolygons[i]);
                    }
                    else //for polygon insert at end
                    {
                        result.SegmentPaths.Add(_preparedPolygons[i]);
                    }

                    _preparedPolygons.RemoveAt(i);
                }
            }
        }

        return result;
    }
}
