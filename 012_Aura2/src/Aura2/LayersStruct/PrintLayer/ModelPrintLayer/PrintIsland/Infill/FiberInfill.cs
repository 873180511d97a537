/*
 * Abstract base for fiber infill that owns one layer's fiber polygons at a fixed height and turns
 * them into print blocks through a polygon optimizer. Prepare orders the polygons from the last
 * nozzle point, records their print time, appends their outer contours to a block builder and
 * keeps the ordered list in _preparedPolygons. TakeFiberInfillByArea splits the polygons between
 * this object and a new one of the same concrete type, and the copy constructor makes an
 * independent copy for another height.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.Services;
using Aura2.Aura.Engine.Util.PolygonOptimizer;
using Aura2.Geometry;
using Aura2.LayersStruct.PPBlocksCollection;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings.PrintSettings;

namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill;

public abstract class FiberInfill : IFiberInfill, IGenerateBlocks
{
    protected readonly SessionSet SessionSet;
    /// <summary>
    /// Shared with clones and with objects produced by TakeFiberInfillByArea.
    /// </summary>
    protected readonly PolygonOptimizer _polygonOptimizerWrapper;
    protected readonly ISEMPPComposite _slotC;
    protected double _filamentPlasticPerMM;
    protected double _fiberPerMM;
    public long AbsoluteZUM { get; private set; }
    public int LayerIndex { get; private set; }
    protected List<PolygonFiber>? _preparedPolygons;
    public double _speedCoefficient;
    private readonly List<PolygonFiber> _polygons;
    public List<PolygonFiber> Polygons => _polygons;

    public FiberInfill(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex)
    {
        SessionSet = sessionSet;
        _polygonOptimizerWrapper = polygonOptimizerWrapper;
        AbsoluteZUM = absoluteZUM;
        LayerIndex = layerIndex;
        _slotC = SessionSet.GetSEMPPComposite();
        _polygons = new List<PolygonFiber>();
    }

    public abstract void GenerateBlocksToCollection(ref IPPBlocksCollectionBuilder collectionBuilder, double timeCoefficient = 1, GenerationService? generationData = null,
        CancellationToken token = default);

    [ExcludeFromCodeCoverage]
    public abstract IFiberInfill CloneWithAbsoluteZUM(long absoluteZUM, int layerIndex);

    public double Prepare(IPPBlocksCollectionBuilder collectionBuilder, ref ScaledPoint lastPointRef,
        CancellationToken cancellationToken = default)
    {
        // With no polygons the builder is not touched and _preparedPolygons keeps its previous
        // value.
        if (!Polygons.TrueAny()) return 0;
        int fiberCount = SessionSet.FiberControlSettings.FiberCount.GetFiberCount();
        // The optimizer gets a copy of the list, so the order of Polygons is left as it is, and
        // lastPointRef is passed on by reference.
        _preparedPolygons = _polygonOptimizerWrapper.Optimize(Polygons.ToList(), ref lastPointRef);
        _preparedPolygons.ForEach(x => GenerationTimeUtils.WritePolygonPrintTime(x.OuterPolygon, AbsoluteZUM));
        _preparedPolygons.ForEach(x => GenerationTimeUtils.WritePolygonPrintTime(x.OuterPolygonDeph, AbsoluteZUM));
        // Only outer contours are appended. The value returned here is whatever the builder
        // reports for them.
        return collectionBuilder.AppendPolygons(
            _preparedPolygons.Select(x => x.OuterPolygon).ToList(), fiberCount);
    }

    [ExcludeFromCodeCoverage]
    public FiberInfill(FiberInfill other, long absoluteZUM, int layerIndex) : this(other.SessionSet,
        other._polygonOptimizerWrapper, absoluteZUM, layerIndex)
    {
        if (other.Polygons.TrueAny())
        {
            var preparePolygons = new List<PolygonFiber>();
            foreach (var current in other.Polygons)
            {
                // Each contour list is rebuilt with ToList, so changing a clone's lists does not
                // change the source's lists. Null inner lists stay null.
                preparePolygons.Add(new PolygonFiber(
                    current.OuterPolygon.ToList(),
                    current.OuterPolygonDeph.ToList(),
                    current.InnerPolygons is not null ? current.InnerPolygons.ToList() : null,
                    current.InnerPolygonsDeph is not null ? current.InnerPolygonsDeph.ToList() : null));
            }

            _polygons = new List<PolygonFiber>(preparePolygons); // Повтоярем без ссылки в родетиле
        }
    }

    public ScaledPoint GetClosestStartPoint(ScaledPoint lastPoint, CancellationToken token = default)
    {
        return _polygonOptimizerWrapper.GetClosestStartPoint(Polygons, lastPoint);
    }

    /// <summary>
    /// Fiber infill never asks for a fan speed override, so the 0 below is not meant to be applied.
    /// </summary>
    public bool NeedOverrideFanSpeed()
    {
        return false;
    }

    public int GetFanSpeed()
    {
        return 0;
    }

    public void SetPrepared(List<PolygonFiber> prepared)
    {
        // Lets a caller set the prepared order without running Prepare, so no print times are
        // written and no blocks are appended.
        _preparedPolygons = prepared;
    }

    public IFiberInfill TakeFiberInfillByArea(List<List<ScaledPoint>> area)
    {
        IFiberInfill result;
        // Only these two concrete types can be split. Any other subclass causes an exception.
        if (GetType() == typeof(FiberInfillCellular))
            result = new FiberInfillCellular(SessionSet, _polygonOptimizerWrapper, AbsoluteZUM, LayerIndex);
        else if (GetType() == typeof(FiberInfillSolid))
            result = new FiberInfillSolid(SessionSet, _polygonOptimizerWrapper, AbsoluteZUM, LayerIndex);
        else
            throw new Exception("Нет реализации для данного типа");

        if (Polygons.TrueAny())
        {
            // Moved polygons end up in result in reverse of their original order.
            for (int i = Polygons.Count - 1; i >= 0; i--) // Сзади легче удалять
            {
                var polygon = Polygons[i];
                // A polygon is classed by its first outer point alone. An empty outer contour
                // makes First throw.
                var first = polygon.OuterPolygon.First();
                if (first.X.GetLong().IsPointInsidePolygons(first.Y.GetLong(),area))
                {
                    result.Polygons.Add(Polygons[i]);
                    Polygons.RemoveAt(i);
                }
            }
        }

        return result;
    }
}
