/*
 * Builds the print path for one support island on a layer. Perimeters and infill are merged in
 * that order, then either kept as given or reordered by the polygon optimizer, and the result is
 * stored for output. Prepare (or SetPrepared) must run before GenerateBlocksToCollection, because
 * that method only emits what _preparedPolygons holds. Subclasses set the slot, speed, extrusion
 * width, filament rate and entity type that both steps read. GetClosestStartPoint uses the same
 * merge and ordering rule without storing anything, so a caller can choose the island's entry
 * point before preparing it.
 */
using System.Diagnostics.CodeAnalysis;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.PolygonOptimizer;
using Aura2.Aura.Engine.Util.Services;
using Aura2.Geometry;
using Aura2.LayersStruct.PPBlocksCollection;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings.PrintSettings;
using EntityType = Aura2.SettingsDB.EntityType;

namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer.SupportIsland;

public abstract class SupportIsland : ISupportIsland, IGenerateBlocks
{
    protected readonly SessionSet SessionSet;
    protected readonly PolygonOptimizer _polygonOptimizerWrapper;
    /// <summary>
    /// Filled by Prepare or SetPrepared; GenerateBlocksToCollection returns without output when it
    /// holds no paths.
    /// </summary>
    protected List<List<Segment>> _preparedPolygons;
    protected int _speed;
    /// <summary>
    /// Extrusion width in micrometres; half of it is the value handed to the optimizer in Prepare.
    /// </summary>
    protected int _ewum;
    protected double _filamentPerMM;
    protected EntityType _entityType;
    public EntityType PrintEntityType => _entityType;

    /// <summary>
    /// Базовая реализация для неподдерживаемых островов бросает InvalidOperationException.
    /// </summary>
    public virtual void ConfigureSupportTransition(bool useInterfaceFlow)
    {
        throw new InvalidOperationException(GetType().Name);
    }

    protected int SupportLayerHeightUM { get; }

    public long AbsoluteZUM { get; private set; }

    public int LayerIndex { get; private set; }

    public List<List<ScaledPoint>> Contour { get; protected set; }

    public List<List<Segment>> Perimeters { get; protected set; }

    public List<List<Segment>> Infill { get; protected set; }

    public bool PreservePathOrderAndDirection { get; set; } = false;

    public ISEMPPPlastic SlotP { get; protected set; }

    public SupportIsland(SessionSet sessionSet, PolygonOptimizer polygonOptimizerWrapper, long absoluteZUM, int layerIndex, int layerHeightUM = 0)
    {
        SessionSet = sessionSet;
        LayerIndex = layerIndex;
        AbsoluteZUM = absoluteZUM;
        Contour = [];
        Perimeters = [];
        Infill = [];
        _polygonOptimizerWrapper = polygonOptimizerWrapper;
        SupportLayerHeightUM = layerHeightUM;
    }

    /// <summary>
    /// Emits all prepared paths as one slot area; the coefficient changes only the speed of this
    /// output, not the time Prepare estimated.
    /// </summary>
    public void GenerateBlocksToCollection(ref IPPBlocksCollectionBuilder collectionBuilder, double timeCoefficient = 1, GenerationService? generationData = null, CancellationToken token = default)
    {
        token.ThrowIfCancellationRequested();
        
        if (!_preparedPolygons.TrueAny())
            return;

        // The scaled speed is kept local, so the stored speed stays as configured; e.g. 40
        // with coefficient 0.5 gives 20 on every call.
        var scaledSpeed = (int)(_speed * timeCoefficient);
        
        // GetFanSpeed returns 0 here, so the last argument is 0; a nonzero speed would be divided
        // by 256.
        collectionBuilder.AddSlotArea(
            SlotP,
            _preparedPolygons,
            _filamentPerMM,
            scaledSpeed,
            token,
            0,
            GetFanSpeed() > 0 ? GetFanSpeed() / 256d : 0d);
        
        token.ThrowIfCancellationRequested();
    }


    public double Prepare(IPPBlocksCollectionBuilder collectionBuilder, ref ScaledPoint lastPointRef, CancellationToken cancellationToken = default)
    {
        if (IsEmpty())
            return 0;

        #region Подготовка полигонов по принципу разделения на периметры + оптимизация порядка

        //Собираем воедино периметры и инфилл
        var polygonsPath = new List<List<Segment>>();

        // Perimeters go in before infill, so in preserved mode perimeters print first.
        if(Perimeters.TrueAny())
            polygonsPath.AddRange(Perimeters);
            
        //Добавляем инфилл
        if (Infill.TrueAny())
            polygonsPath.AddRange(Infill);

        //Если порядок сохранен - просто паддинг и выход
        if (PreservePathOrderAndDirection)
        {
            _preparedPolygons = polygonsPath
                .Select(p => p.ToList()).ToList();
            
            _preparedPolygons.ForEach(a => a.Reorder(LayerIndex));
            // The end of the last segment of the last non-empty path becomes the next start point;
            // if every path is empty, lastPointRef keeps its old value.
            var lastPath = _preparedPolygons.LastOrDefault(a => a.TrueAny());
            if(lastPath is not null)
                lastPointRef = lastPath[^1].End;

            //Посчитаем время
            return _preparedPolygons.EstimateTime(collectionBuilder, _speed);
        }

        //Разделенные по периметрам полигоны, подготовленные к оптимизации.
        _preparedPolygons = _polygonOptimizerWrapper.Optimize(polygonsPath, PolygonOptimizer.GetPointByClosestPoint, ref lastPointRef, (int)(_ewum * 0.5d));
        _preparedPolygons.ForEach(a => a.Reorder(LayerIndex));
        
        //Посчитаем время
        return _preparedPolygons.EstimateTime(collectionBuilder, _speed);
        
        #endregion
    }

    public ScaledPoint GetClosestStartPoint(ScaledPoint lastPoint, CancellationToken token = default)
    {
        var polygonsPath = new List<List<Segment>>();

        if(Perimeters.TrueAny())
            polygonsPath.AddRange(Perimeters);

        if (Infill.TrueAny())
            polygonsPath.AddRange(Infill);

        if (PreservePathOrderAndDirection)
        {
            // Only the first segment of the first non-empty path counts; with no paths the
            // caller's point is returned unchanged.
            var firstPrimitive = polygonsPath.FirstOrDefault(a => a.TrueAny());
            if(firstPrimitive is not null)
                return firstPrimitive[0].Start;
                
            return lastPoint;
        }
        
        return _polygonOptimizerWrapper.GetClosestStartPointOptimized(polygonsPath, PolygonOptimizer.GetPointByClosestPoint, lastPoint);
    }
        
    /// <summary>
    /// Stores paths directly, skipping the merge, optimization and time estimate done in Prepare.
    /// </summary>
    public void SetPrepared(List<List<Segment>> prepared)
    {
        _preparedPolygons = prepared;
    }

        [ExcludeFromCodeCoverage]
        public List<ScaledPoint>? GetConvex()
        {
            if(Contour.TrueAny())
                return PolygonHelper.MakeAHugeMess(Contour).ToList();

            return null;
        }

        /// <summary>
        /// An island counts as empty only when it has neither perimeters nor infill; Contour is not
        /// checked.
        /// </summary>
        public bool IsEmpty() => !Perimeters.TrueAny() && !Infill.TrueAny();

        public bool NeedOverrideFanSpeed() => false;

        public int GetFanSpeed() => 0;
}
