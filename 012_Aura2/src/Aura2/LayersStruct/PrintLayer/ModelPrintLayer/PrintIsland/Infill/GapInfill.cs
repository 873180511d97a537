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
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Settings.PrintSettings;
using EntityType = Aura2.Aura.Models.Enums.EntityType;

namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer.PrintIsland.Infill;

/// <summary>
/// Дополнительный типа GapFill заполняет лишнии пустоты
/// </summary>
public sealed class GapInfill : IGapInfill, IGenerateBlocks, IModelEntityPreparationD
{
    /// <summary>
    /// Отвечает за оптимизацию блоков
    /// </summary>
    private readonly PolygonOptimizer _polygonOptimizer;

    /// <summary>
    /// Упорядоченные пути, подготовленные для генерации блоков
    /// </summary>
    private List<List<Segment>>? _segmentPaths;

    /// <summary>
    /// Пути заполнения для моделей
    /// </summary>
    private List<List<ModelPathSegmentD>>? _modelFillPaths;

    /// <summary>
    /// Скорость печати блоков данного заполнения
    /// </summary>
    public int PrintSpeed { get; }

    /// <summary>
    /// Перевод в мм пут филамента
    /// </summary>
    public double FilamentPerMM { get; }

    /// <summary>
    /// Номинальная ширина в мкм
    /// </summary>
    public long NominalWidthUM { get; }

    /// <summary>
    /// Описывает часть заполнения острова. Обязательно заполняется блоками
    /// </summary>
    public List<List<Segment>> SegmentPaths { get; } = [];

    /// <summary>
    /// Резервная копия путей заполнения (<see cref="SegmentPaths"/>)
    /// Если задана, пути не переупорядочиваются
    /// </summary>
    public IReadOnlyList<List<Segment>>? SourceFillPaths { get; set; }

    /// <summary>
    /// Содержит результат генерации из ClassicGapFiller модели
    /// </summary>
    public ModelClassicGapFillResult? ModelResult { get; set; }

    /// <summary>
    /// Содержит ли заполнение пути в виде модели
    /// </summary>
    public bool HasModelPaths
    {
        get
        {
            // Model paths take precedence over SegmentPaths in every method that checks this.
            return ModelResult != null && ModelResult.FillPathsD.TrueAny();
        }
    }

    /// <summary>
    /// Описывает области, занимаемые данным заполнением
    /// </summary>
    public List<List<List<ScaledPoint>>> AreaOccupied { get; } = [];

    /// <summary>
    /// Содержит исходные области заполнения
    /// </summary>
    public List<List<List<ScaledPoint>>> SourceAreas { get; } = [];

    /// <summary>
    /// Тип сущности
    /// </summary>
    public EntityType SourceEntityType { get; }

    public ISEMPPPlastic SlotP { get; }

    public long AbsoluteZUM { get; }

    public int LayerIndex { get; }

    /// <summary>
    /// Конструктор GapInfill
    /// </summary>
    public GapInfill(PolygonOptimizer polygonOptimizer, ISEMPPPlastic slotP, long absoluteZUM, int layerIndex, long nominalWidthUM, int printSpeed, double filamentPerMM, EntityType sourceEntityType = EntityType.GAP_INFILL)
    {
        _polygonOptimizer = polygonOptimizer;

        SlotP = slotP;
        AbsoluteZUM = absoluteZUM;
        LayerIndex = layerIndex;
        NominalWidthUM = nominalWidthUM;
        PrintSpeed = printSpeed;
        FilamentPerMM = filamentPerMM;
        SourceEntityType = sourceEntityType;
    }

    /// <summary>
    /// Gets the closest model start point based on the given point.
    /// </summary>
    /// <param name="point">The starting point from which to calculate the closest model start point.</param>
    /// <param name="token">The cancellation token.</param>
    /// <returns>The closest model start point.</returns>
    public ModelPathPointD GetClosestModelStartPoint(ModelPathPointD point, CancellationToken token)
    {
        token.ThrowIfCancellationRequested();

        var resPoint = point;
        var bestDistance = double.MaxValue;

        // Assumes ModelResult is set and every model path holds at least one segment; an empty
        // path would throw on index 0.
        foreach (var fillPath in ModelResult!.FillPathsD)
        {
            FindClosestModelPoint(fillPath[0].From);
            FindClosestModelPoint(fillPath[^1].To);
        }

        return resPoint;

        void FindClosestModelPoint(ModelPathPointD candidate)
        {
            // Squared distances are compared, which keeps the same nearest point without a square
            // root.
            var delta = candidate - point;
            var distance = delta.X * delta.X + delta.Y * delta.Y;
            if (distance < bestDistance)
            {
                bestDistance = distance;
                resPoint = candidate;
            }
        }
    }

    /// <summary>
    /// Вычисляет обязательные параметры и возвращает модели пути
    /// </summary>
    public double PrepareModel(IModelPathPolygonEmitterD builder, ref ModelPathPointD point, CancellationToken token)
    {
        token.ThrowIfCancellationRequested();

        // Reorganize orders the model paths from the start point; Z is then set in millimetres,
        // e.g. 200 µm becomes 0.2.
        _modelFillPaths = ModelResult!.Reorganize(point);

        foreach (var fillPath in _modelFillPaths)
        foreach (var segment in fillPath)
            segment.SetZ(AbsoluteZUM / 1000.0);

        if (!_modelFillPaths.TrueAny()) return 0;

        var newModels = new List<List<ModelPathSegmentD>>();

        // The point passed by ref is advanced to the end of each reoriented path, so the caller
        // learns where the nozzle finishes.
        foreach (var fillPath in _modelFillPaths)
        {
            var newModel = fillPath.Reverse(point);
            newModels.Add(newModel);
            point = newModel[^1].To;
        }

        return builder.PasteModelPath(newModels, PrintSpeed);
    }

    /// <summary>
    /// Подготавливает блоки до генерации, упорядочивая пути <see cref="SegmentPaths"/>
    /// </summary>
    /// <param name="collectionBuilder">Билдер коллекции блоков</param>
    /// <param name="lastPointRef">точка начала расчёта</param>
    /// <returns>Время на печать</returns>
    public double Prepare(IPPBlocksCollectionBuilder collectionBuilder, ref ScaledPoint lastPointRef, CancellationToken cancellationToken = default)
    {
        if (HasModelPaths)
        {
            if (collectionBuilder is not IModelPathPolygonEmitterD pe)
                throw new InvalidOperationException("Эта версия программы не поддерживает Модели");

            // The model path must be prepared before GenerateBlocksToCollection, which throws if
            // _modelFillPaths is still null.
            var point = lastPointRef.IsCast();

            var res = PrepareModel(pe, ref point, cancellationToken);
            lastPointRef = ModelPathPointExtension.IsCast(point);

            return res;
        }

        // A non-positive width or no paths yields zero time and leaves _segmentPaths unset, which
        // makes block generation do nothing.
        if (!SegmentPaths.TrueAny() || NominalWidthUM <= 0) return 0;

        // With SourceFillPaths set, the given order is kept and only copied; otherwise paths are
        // sorted starting from the current nozzle position.
        var paths = SourceFillPaths == null ? SegmentPaths.SortPaths(lastPointRef) : [.. SegmentPaths];

        var allSegments = new List<List<Segment>>();
        _segmentPaths = paths;
        // Loops are reversed in place on the stored paths before orientation, so the same lists
        // are later used by GenerateBlocksToCollection.
        _segmentPaths.ForEach(path => LoopReverser.ReverseLoop(path, AbsoluteZUM));

        foreach (var path in _segmentPaths)
        {
            // Each path is oriented to start near the end of the previous one, and the end point
            // is carried forward, so total travel follows the chosen order.
            var notOrientedSegments = SourceFillPaths != null ? path : path.Reverse(lastPointRef);
            allSegments.Add(notOrientedSegments);
            lastPointRef = notOrientedSegments[^1].To;
        }

        return BlocksFactory.BuildResult(collectionBuilder, allSegments, PrintSpeed);
    }

    /// <summary>
    /// Генерирует блоки и вставляет в предоставленный билдер коллекции
    /// </summary>
    /// <param name="collectionBuilder">Предоставленный билдер коллекции блоков для вставки сгенерированных блоков</param>
    /// <param name="timeCoefficient">Коэффициент скорости - по умолчанию один</param>
    /// <param name="generationData">сервис хранения данных генерации</param>
    public void GenerateBlocksToCollection(ref IPPBlocksCollectionBuilder collectionBuilder,
        double timeCoefficient = 1, GenerationService generationData = null, CancellationToken token = default)
    {
        if (HasModelPaths)
        {
            if (collectionBuilder is not IModelPathPolygonEmitterD polygonEmitter)
                throw new InvalidOperationException("Эта версия программы не поддерживает Модели");
            if (_modelFillPaths == null)
                throw new InvalidOperationException("Сегменты модели не построены");

            foreach (var fillPath in _modelFillPaths)
            {
                token.ThrowIfCancellationRequested();
                // Each model path is oriented from the emitter's current point, not from the point
                // used during preparation, so generation follows the actual nozzle position.
                var point = polygonEmitter.GetPoint();
                var notOrientedSegments = fillPath.Reverse(point);
                polygonEmitter.GenerateBlockFromSegments(
                    SlotP,
                    notOrientedSegments.OrientationOnly(),
                    FilamentPerMM,
                    (int)(PrintSpeed * timeCoefficient),
                    ref point,
                    NominalWidthUM / 1000.0,
                    0,
                    token
                );
            }

            return;
        }

        // Prepare must run first; before it, or when it returned early, there is nothing to
        // generate.
        if (!_segmentPaths.TrueAny()) return;

        foreach (var path in _segmentPaths!)
        {
            token.ThrowIfCancellationRequested();
            // (int) truncates the scaled speed, e.g. 45 with coefficient 0.5 gives 22.
            var notOrientedSegments = SourceFillPaths != null ? path : path.Reverse(collectionBuilder.GetPoint());
            collectionBuilder.GenerateBlock(SlotP, notOrientedSegments.OrientationOnly(), FilamentPerMM,
                (int)(PrintSpeed * timeCoefficient), NominalWidthUM / 1000.0, 0);
        }

    }

    /// <summary>
    /// Получение ближайшей точки начала
    /// </summary>
    /// <param name="lastPoint"></param>
    /// <param name="token"></param>
    /// <returns></returns>
    public ScaledPoint GetClosestStartPoint(ScaledPoint lastPoint, CancellationToken token = default)
    {
        if (HasModelPaths)
            return GetClosestModelStartPoint(ModelPathPointExtension.IsCast(lastPoint), token).IsCast();

        var resPoint = lastPoint;
        var bestDistance = double.MaxValue;

        foreach (var path in SegmentPaths)
        {
            // Empty paths are skipped; if none remain, lastPoint itself is returned.
            if (!path.TrueAny()) continue;
            FindClosestStartPoint(path[0].From);
            FindClosestStartPoint(path[^1].To);
        }

        return resPoint;

        void FindClosestStartPoint(ScaledPoint candidate)
        {
            // Coordinates are widened to double before subtraction and squaring so large scaled
            // values do not overflow.
            double dx = (double)candidate.X - (double)lastPoint.X;
            double dy = (double)candidate.Y - (double)lastPoint.Y;
            double distance = dx * dx + dy * dy;
            if (distance < bestDistance)
            {
                bestDistance = distance;
                resPoint = candidate;
            }
        }
    }

    /// <summary>
    /// Нужно ли переопределять скорость вентилятора
    /// </summary>
    public bool NeedOverrideFanSpeed() => false;

    /// <summary>
    /// Скорость вращения кулера
    /// </summary>
    public int GetFanSpeed() => 0;

    /// <summary>
    /// Забирает часть заполнения, попадающую в заданную область
    /// </summary>
    public IGapInfill TakeGapInfillByArea(List<List<ScaledPoint>> area)
    {
        var ret = new GapInfill(_polygonOptimizer, SlotP, AbsoluteZUM, LayerIndex, NominalWidthUM, PrintSpeed,
            FilamentPerMM, SourceEntityType);

        if (SourceAreas.TrueAny())
        {
            var sourceFillPaths = SourceFillPaths;
            var hasSourceFillPaths = sourceFillPaths != null && sourceFillPaths.Count > 0;
            // When source fill paths exist, their first point decides membership; otherwise the
            // first point of the first source area does. One probe point stands for the whole
            // fill, so the fill moves all-or-nothing.
            var probe = hasSourceFillPaths ? SourceFillPaths![0][0].From : SourceAreas[0][0][0];
            if (!probe.InsideModel(area))
                return ret;

            // Every other source area must lie in the same region as the probe; a split fill
            // cannot be handed over whole, so this throws instead of moving part of it.
            if (SourceAreas.Skip(1).Any(w => !w[0][0].InsideModel(area)))
                throw new InvalidOperationException(
                    "Заполнение перемещается за границу в ходе своей итерации. SourceAreas");

            // Everything is moved into the new fill and cleared here, so afterwards this instance
            // holds no paths, model result, occupied area or source areas.
            ret.SegmentPaths.AddRange(SegmentPaths);

            ret.ModelResult = ModelResult;
            ret.AreaOccupied.AddRange(AreaOccupied);
            ModelResult = null;
            AreaOccupied.Clear();
            ret.SourceFillPaths = SourceFillPaths;
            SourceFillPaths = null;
            ret.SourceAreas.AddRange(SourceAreas);
            SourceAreas.Clear();
            SegmentPaths.Clear();

            return ret;
        }

        // Without source areas a model fill cannot be split by path, so it is rejected rather than
        // moved partly.
        if (HasModelPaths) throw new InvalidOperationException("Кусочек заполнения не сгенерирован");
        // Walking backwards keeps RemoveAt from shifting indexes that are still to be visited.
        for (int k = SegmentPaths.Count - 1; k >= 0; k--)
        {
            var path = SegmentPaths[k];
            if (!path.TrueAny()) continue;
            var segment = path[0];
            // Membership is judged by the midpoint of the first segment only; the rest of the path
            // follows it even if it leaves the region.
            if (!((segment.From + segment.To) / 2).InsideModel(area)) continue;

            ret.SegmentPaths.Add(path);
            SegmentPaths.RemoveAt(k);
        }

        if (ret.SegmentPaths.TrueAny())
        {
            // Paths were collected in reverse order, so reversing restores their original relative
            // order in the new fill.
            ret.SegmentPaths.Reverse();
            // The occupied area is rebuilt from the moved paths at the nominal width, while this
            // fill's own AreaOccupied is left unchanged.
            ret.AreaOccupied.AddRange(ret.SegmentPaths.GenerateArea(NominalWidthUM, true, true, "", 0.5));
        }

        return ret;
    }
}
