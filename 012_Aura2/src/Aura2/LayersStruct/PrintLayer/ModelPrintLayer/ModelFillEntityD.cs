using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Models.Entities.PrintData;
using Aura2.Aura.Engine.Util.PolygonOptimizer;
using Aura2.Aura.Engine.Util.Services;
using Aura2.Geometry;
using Aura2.LayersStruct.PPBlocksCollection;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings.PrintSettings;
using Clipper2Lib;
using EntityType = Aura2.SettingsDB.EntityType;

namespace Aura2.LayersStruct.PrintLayer.ModelPrintLayer
{
    /// <summary>
    /// Сущность заполнения на Д-принтере: содержит пути модели и параметры резки
    /// для построения блоков заполнения.
    /// </summary>
    public sealed class ModelFillEntityD : IModelPathEntityD, IGenerateBlocks, IModelEntityPreparationD
    {
        private readonly ModelPathPreparationD _preparation;
        private List<List<ModelPathSegmentD>> _cuttedModelPaths = new();

        public EntityType EntityType { get; }
        public SessionSet SessionSet { get; }
        public ISEMPPPlastic Slot { get; }
        public long AbsoluteZUM { get; }
        public int LayerIndex { get; }
        public int PrintSpeed { get; }
        public double FilamentPerMM { get; }
        public double NominalLineWidthMM { get; }
        public double NominalLineHeightMM { get; }

        // Храним пути как коллекцию замкнутых контуров (каждый — List<ModelPathSegmentD>).
        public List<List<ModelPathSegmentD>> Paths { get; } = new();

        /// <summary>
        /// Создаёт экземпляр ModelFillEntityD.
        /// </summary>
        /// <param name="sessionSet">Набор параметров сессии.</param>
        /// <param name="preparation">Предобработанные пути модели для данной сущности.</param>
        /// <param name="entityType">Тип сущности заполнения.</param>
        /// <param name="absoluteZUM">Абсолютная высота в микрометрах.</param>
        /// <param name="layerIndex">Индекс слоя.</param>
        /// <param name="printSpeed">Скорость печати.</param>
        /// <param name="filamentPerMM">Количество филамента на миллиметр.</param>
        /// <param name="nominalLineHeightMM">Номинальная высота линии в миллиметрах (опционально).</param>
        /// <param name="nominalLineWidthMM">Номинальная ширина линии в миллиметрах (опционально).</param>
        public ModelFillEntityD(
            SessionSet sessionSet,
            ModelPathPreparationD preparation,
            EntityType entityType,
            long absoluteZUM,
            int layerIndex,
            int printSpeed,
            double filamentPerMM,
            double? nominalLineHeightMM = null,
            double? nominalLineWidthMM = null)
        {
            // Only fill, support and wide-line kinds are accepted; any other entity type is
            // rejected before any state is set.
            if (entityType
                is not EntityType.InfillWide
                and not EntityType.InfillNarrow
                and not EntityType.Gyroid
                and not EntityType.Support
                and not EntityType.LineWide
                and not EntityType.Top
                and not EntityType.Bottom
                and not EntityType.Bridge
                and not EntityType.SupportInterface)
                throw new ArgumentOutOfRangeException(nameof(entityType));

            SessionSet = sessionSet;
            // Plain support takes the support print settings; every other accepted kind, support
            // interface included, takes the material settings.
            Slot = entityType == EntityType.Support
                ? sessionSet.GetSupportPrintSettings()
                : sessionSet.GetMaterialPrintSettings();

            _preparation   = preparation;
            EntityType     = entityType;
            AbsoluteZUM    = absoluteZUM;
            LayerIndex     = layerIndex;
            PrintSpeed     = printSpeed;
            FilamentPerMM  = filamentPerMM;

            // Загружаем параметры размеров из CuttingSettings
            EntityTypeSize? typeSize = null;
            // TypeSizes may be null or lack this entity type, and typeSize then stays null.
            sessionSet.CuttingSettings.TypeSizes?.TryGetValue(entityType, out typeSize);

            // Without an explicit width, the size table is the only source, so a missing entry for
            // this type is an error.
            if (nominalLineWidthMM == null)
            {
                if(typeSize == null)
                    throw new ArgumentOutOfRangeException(nameof(entityType));
            }

            // The first layer (index 0) takes the initial width and height; every later layer
            // takes the main ones. An explicit value always wins over the table.
            NominalLineWidthMM = nominalLineWidthMM ?? (layerIndex == 0 ? typeSize!.InitialWidth : typeSize!.MainWidth);
            NominalLineHeightMM = nominalLineHeightMM ?? (layerIndex == 0 ? typeSize!.InitialHeight : typeSize!.MainHeight);
        }

        /// <summary>True если есть пути для обработки.</summary>
        public bool HasModelPaths => Paths.Count > 0;

        // ========================================
        // IModelPathEntityD
        // ========================================

        /// <summary>
        /// Разрезает пути модели и возвращает оценку времени их печати.
        /// </summary>
        /// <param name="builder">Построитель блоков заполнения.</param>
        /// <param name="lastPoint">Последняя точка (меняется).</param>
        /// <param name="cancellationToken">Отмена.</param>
        public double Prepare(IModelPathPolygonEmitterD builder, ref ModelPathPointD lastPoint, CancellationToken cancellationToken = default)
        {
            // Cancellation is checked before any work, so a cancelled call leaves the earlier cut
            // result in place.
            cancellationToken.ThrowIfCancellationRequested();
    
            if (Paths.Count == 0)
                return 0;
    
            // This replaces the cut result from any earlier call. GenerateBlocks emits only what
            // the latest Prepare left here. Support is cut at 1.8 times the line width, so 0.4 mm
            // gives 0.72 mm, and other kinds use the width itself. The last flag is false only for
            // support with the zigzag pattern.
            _cuttedModelPaths = _preparation.PrepareGeneratedInfillPaths(
                Paths, 
                ref lastPoint, 
                EntityType == EntityType.Support ? NominalLineWidthMM * 1.8 : NominalLineWidthMM, NominalLineWidthMM,
                EntityType != EntityType.Support || SessionSet.GetModelSupportSettings().SupportPattern != SupportPattern.Zigzag
            );
            
            // Проставляем высоту слоя в миллиметрах всем сегментам
            foreach (var polygon in _cuttedModelPaths)
                foreach (var segment in polygon)
                    segment.Z = AbsoluteZUM / 1000.0;
            
            // Each segment adds length divided by speed, rounded to 8 digits. For example, 10 mm
            // at 50 mm/s adds 0.2.
            var totalDistance = _cuttedModelPaths.Sum(CalcPathDistance);
            
            // Each gap from the end of one path to the start of the next is added too. The loop
            // stops one short of the end because the last path has no successor.
            for (var i = 0; i < _cuttedModelPaths.Count - 1; i++)
            {
                var prevPolygon = _cuttedModelPaths[i];
                var prevPoint = prevPolygon[^1];
                var predLine = prevPoint.EndPoint;
                var currentLine = _cuttedModelPaths[i + 1][0].StartPoint;
                var predDistance = predLine.DistToPoint(currentLine);
                // The gap is travelled at the printer's XY travel speed; the time is rounded to 8
                // digits.
                totalDistance +=
                    Math.Round(predDistance / 
                               SessionSet.Printer.TravelSpeedXY.Total, 8);
            }
    
            return totalDistance;
        }

        /// <summary>
        /// Возвращает ближайшую начальную точку модели для заполнения, выбирая между концами замкнутых контуров.
        /// </summary>
        public ModelPathPointD GetClosestStartPoint(ModelPathPointD lastPoint, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // Only the uncut Paths are searched, so the result does not depend on whether Prepare
            // has run.
            return _preparation.GetClosestStartPoint(Paths, lastPoint);
        }

        /// <summary>
        /// Возвращает ближайшую точку старта в модельных координатах (Engine.Util.GeometryBasics.ModelPathPointD).
        /// </summary>
        public ModelPathPointD GetClosestModelStartPoint(ModelPathPointD point, CancellationToken cancellationToken)
        {
            return GetClosestStartPoint(point, cancellationToken);
        }

        /// <summary>
        /// Подготавливает пути модели и возвращает оценку времени их печати.
        /// </summary>
        public double PrepareModel(
            IModelPathPolygonEmitterD builder,
            ref ModelPathPointD point,
            CancellationToken cancellationToken)
        {
            return this.Prepare(builder, ref point, cancellationToken);
        }

        // ========================================
        // IModelPathEntityD
        // ========================================

        /// <summary>
        /// Строит блоки заполнения с учётом времени и коэффициента; добавляет их в builder.
        /// </summary>
        /// <param name="builder">Построитель блоков заполнения.</param>
        /// <param name="currentPosition">Последняя обработанная точка (меняется).</param>
        /// <param name="timeCoefficient">Коэффициент, применяемый к скорости печати.</param>
        /// <param name="cancellationToken">Отменяет операцию.</param>
        public void GenerateBlocks(IModelPathPolygonEmitterD builder, ref ModelPathPointD currentPosition, double timeCoefficient = 1,
            CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // Nothing is emitted until Prepare has produced cut paths. An entity with no paths
            // emits nothing either.
            if (_cuttedModelPaths.Count == 0)
                return;

            var printSpeed = PrintSpeed;
            var filamentPerMM = FilamentPerMM;

            // The time coefficient scales the speed and the product is truncated to an int. For
            // example, 45 × 1.1 = 49.5 becomes 49.
            builder.AddModelMovePolygons(Slot, _cuttedModelPaths, filamentPerMM, (int)(printSpeed * timeCoefficient), ref currentPosition,
                NominalLineWidthMM,
                NominalLineHeightMM, cancellationToken);
        }

        // ========================================
        // IModelEntityPreparationD (Aura2.LayersStruct.PPBlocksCollection)
        // Методы работают с Aura2.Geometry.ScaledPoint, чтобы поддерживать текущий
        // конвейер PPBlock. Внутри они конвертируют из/в Engine.Util.GeometryBasics.
        // ========================================

        /// <summary>
        /// Подготавливает пути модели для данной сущности и изменяет
        /// параметр lastPoint (тип Geometry.ScaledPoint).
        /// </summary>
        /// <param name="builder">Построитель коллекции блоков.</param>
        /// <param name="lastPoint">Последняя обработанная точка (меняется).</param>
        /// <param name="cancellationToken">Отменяет операцию.</param>
        public double Prepare(IPPBlocksCollectionBuilder builder, ref ScaledPoint lastPoint,
            CancellationToken cancellationToken = default)
        {
            // This entry point works only with builders that can also emit model path polygons.
            // Any other builder is refused.
            if (builder is not IModelPathPolygonEmitterD vb)
                throw new InvalidOperationException("Ожидался IModelPathPolygonEmitter для EntityType={EntityType} (тип ['Model']), но получен {builder.GetType().FullName}.");

            // Конвертируем ScaledPoint -> ModelPathPointD для внутренних вычислений.
            var prevPoint = lastPoint.ToModelPathPoint();
            // The point is converted to model coordinates for the work and written back
            // afterwards, so the caller sees where the cut paths end.
            var totalDistance = PrepareModel(vb, ref prevPoint, cancellationToken);

            // Сохраняем результат обратно в ScaledPoint.
            lastPoint = prevPoint.ToScaledPoint();
            return totalDistance;
        }


        /// <summary>
        /// Возвращает ближайшую начальную точку модели для заполнения, выбирая между концами замкнутых контуров.
        /// </summary>
        public ScaledPoint GetClosestStartPoint(ScaledPoint lastPoint, CancellationToken cancellationToken = default)
        {
            return this.GetClosestModelStartPoint(lastPoint.ToModelPathPoint(), cancellationToken).ToScaledPoint();
        }

        /// <summary>
        /// Генерирует блоки заполнения из ранее подготовленных путей и добавляет их в предоставленный построитель.
        /// </summary>
        /// <param name="collectionBuilder">Построитель блоков, куда добавляются сгенерированные блоки.</param>
        /// <param name="timeCoefficient">Коэффициент, применяемый к скорости печати.</param>
        /// <param name="cancellationToken">Отменяет операцию.</param>
        public void GenerateBlocksToCollection(ref IPPBlocksCollectionBuilder collectionBuilder,
            double timeCoefficient = 1, GenerationService? generationData = null,
            CancellationToken cancellationToken = default)
        {
            if (collectionBuilder is not IModelPathPolygonEmitterD vb)
                throw new InvalidOperationException("Ожидался IModelPathPolygonEmitter для EntityType={EntityType} (тип ['Model']), но получен {collectionBuilder.GetType().FullName}.");

            // Emission starts from the builder's current position. The updated position stays in
            // the local copy and is not written back to the builder.
            var pos = vb.CurrentPositionMM;
            GenerateBlocks(vb, ref pos, timeCoefficient, cancellationToken);
        }

        /// <summary>
        /// Требуется ли переопределить текущую скорость вентилятора перед печатью этой сущности.
        /// </summary>
        public bool NeedOverrideFanSpeed() => false;

        /// <summary>
        /// Возвращает скорость вентилятора в диапазоне 0-100 для использования, когда требуется переопределение.
        /// </summary>
        public int GetFanSpeed() => 0;
        
        /// <summary>
        /// The clone shares the session, the preparation object and the source's explicit width and
        /// height. The layer-0 rule is therefore not applied again for the new layer index.
        /// Segments are deep-cloned, so changes to the clone's segments do not reach this entity.
        /// The clone starts with no cut paths, so it needs its own Prepare.
        /// </summary>
        public IModelPathEntityD CloneWithZ(long absoluteZUM, int layerIndex)
        {
            var clone = new ModelFillEntityD(SessionSet, _preparation, EntityType, absoluteZUM, layerIndex, PrintSpeed, FilamentPerMM, NominalLineHeightMM, NominalLineWidthMM);
            clone.Paths.AddRange(Paths.Select(path => path.Select(segment => segment.Clone()).ToList()));
            return clone;
        }
        
        public IModelPathEntityD TakeByArea(
            SurfaceGeometryD area)
        {
            ModelPathPointD endPoint;
            var moveEntity = new ModelFillEntityD(SessionSet, _preparation, EntityType, AbsoluteZUM, LayerIndex, PrintSpeed, FilamentPerMM, NominalLineHeightMM, NominalLineWidthMM);
            var areaPaths = area.SplitComponents().Select(a => a.GetPathsD()).ToList();
            // The walk runs backwards so that RemoveAt never shifts the indices still to be
            // visited.
            for (var i = Paths.Count - 1; i >= 0; i--)
            {
                // A path is judged only by the first point of its first segment. A path that
                // starts inside the area moves whole, even if it leaves the area.
                endPoint = Paths[i][0].ToPoint();

                if (areaPaths.Any(a => a.Any(path =>
                    {
                        var point = new PointD(endPoint.X, endPoint.Y);
                        // Points on the area boundary count as inside, because only IsOutside
                        // rejects a point.
                        return Clipper.PointInPolygon(point, path) != PointInPolygonResult.IsOutside;
                    })))
                {
                    // Paths whose segments can all be extended go to the front. Because the walk
                    // is backwards, inserting at 0 keeps their original relative order. The other
                    // moved paths are appended in reverse order.
                    if (Paths[i].All(a => a.CanExtend == true))
                    {
                        moveEntity.Paths.Insert(0, Paths[i]);
                    }
                    else
                    {
                        moveEntity.Paths.Add(Paths[i]);
                    }

                    // The path is removed from this entity, so each path ends up in exactly one of
                    // the two entities.
                    Paths.RemoveAt(i);
                }
            }

            return moveEntity;
        }


            #region Рассчет объема путей модели

            /// <summary>
            /// An empty path contributes zero time.
            /// </summary>
            private double CalcPathDistance(List<ModelPathSegmentD> pathData)
            {
                if (pathData.Count == 0)
                    return 0;

                return pathData.Sum(CalcPathDistance);
            }

            private double CalcPathDistance(ModelPathSegmentD pathData)
            {
                var distance = pathData.Length;
                // Speed falls back from the segment's own speed to the entity's PrintSpeed. A zero
                // speed here would give an infinite or NaN time.
                var speed = pathData.SpeedMMperSec ?? PrintSpeed;

                return Math.Round(distance / speed, 8);
            }
            #endregion
        }
    }
