/*
 * Turns lists of path segments into extrusion and travel points on this builder, for the wipe
 * tower, for sloped runs and for arc or spline fitting. AddMovePolygonForWipeTower builds a
 * connecting segment from the current head position and may notify the wipe tower controller and
 * emit a move sequence. It then picks between a plain emitter, a fallback emitter and arc fitting
 * followed by a fitted emitter. The per-segment emitters all compute extrusion as filamentPerMM ×
 * segment length × ExtrusionWidthCorrection and hand each point to VariableWidthEmitter. The
 * builder's shared state used here is extruderValues, sessionSet, lastSlot and the current
 * position read through CurrentPositionProvider2.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer;
using Aura2.PostProcessors.Blocks;
using Aura2.SettingsDB.Settings.PrintSettings;

namespace Aura2.LayersStruct.PPBlocksCollection
{
    public sealed partial class PPBlocksCollectionBuilder : IPPBlocksCollectionBuilder, IModelPathBlockEmitterD, IModelPathPolygonEmitterD
    {
        /// <summary>
        /// Emits one run whose height moves from switchZ towards switchZ plus the path height. Each
        /// segment gets a progress fraction equal to cumulative length over total length. For
        /// example, lengths 2, 3 and 5 (total 10) give progress 0.2, 0.5 and 1.0, which
        /// GetSlopeFactors maps to Z, flow and speed factors.
        /// </summary>
        private void EmitPathSegments(List<Segment> moveModel, ISEMPPPlastic region, double filamentPerMM, int printSpeed, ExtrusionPathSloped newExtrusionPath, 
            long switchZ, 
            double lastInfill = 0.0, double fallbackValue = 0.0)
        {
            // Ранний выход для пустых моделей
            if (moveModel.Count == 0)
                return;
            
            // Проверка длины модели
            double modelTotal = moveModel.Sum(s => SingletonHolder0715.ComputeLength(s));
            // Math.Max(0, double.MinValue) is 0, so a zero or negative total length returns here.
            // This also keeps the later division by modelTotal away from zero.
            if (modelTotal <= Math.Max(0, double.MinValue))
                return;
           
            // Also evaluates to 0, so the length accumulation starts from nothing.
            double previousCumulated = Math.Max(0, double.MinValue);
            
            // The path height is scaled by a factor from ConstantProvider and rounded to whole
            // units, so endZ sits that many units above startZ.
            long aboveZ = (long)Math.Round(BasePathHeightReader.GetHeight(newExtrusionPath) * ConstantProvider.NumericConstants(9));
            long startZ = switchZ;
            long endZ = switchZ + aboveZ;
            ScaledPoint lastPoint = SegmentStartPoint.GetStart(moveModel[0]);

            // A travel move is added if the head is farther than the tolerance in X or Y from the
            // first segment's start, or at any other Z. Without it, the first extruded point would
            // be drawn from wherever the head last stopped.
            if (Math.Abs(CurrentPositionProvider2.GetAbsLastPoint(this).X - lastPoint.X) > ConstantProvider.GetConstant(2) ||
                Math.Abs(CurrentPositionProvider2.GetAbsLastPoint(this).Y - lastPoint.Y) > ConstantProvider.GetConstant(2) ||
                CurrentPositionProvider2.GetAbsLastPoint(this).Z != startZ)
            {
                // Keeps the start's X and Y but forces Z to startZ, so the run begins at its base
                // height.
                ScaledPoint join = new ScaledPoint(lastPoint.X, lastPoint.Y, startZ);
                ExtrusionEmitter.AddTravelPoint(this, join, printSpeed);
            }
            
            // Итерация по сегментам модели
            foreach (var g in moveModel)
            {
                double thissLen = SingletonHolder0715.ComputeLength(g);
                // The length is added before progress is computed, so progress describes the end
                // of this segment rather than its start.
                previousCumulated += thissLen;
                double progress = previousCumulated / modelTotal;

                (double zFactor, double flowFactor, double speedOverride) = PathTripleCalculator.GetSlopeFactors(newExtrusionPath, progress);
                long segmentZ = PathPositionCalculator.InterpolateZ(this, startZ, endZ, zFactor);

                // Расчёт выдавливания
                double volAdd = filamentPerMM * thissLen * g.ExtrusionWidthCorrection * flowFactor;
                int? segmentSpeed = SingletonHolder2695.GetExFlow(g);
                // X and Y come from the segment's converted point, and Z is replaced by the
                // interpolated segmentZ.
                ScaledPoint cip = new ScaledPoint(ScaledPointConverter2.CreateScaledPoint(g).X, ScaledPointConverter2.CreateScaledPoint(g).Y, segmentZ);

                // A positive speedOverride from the slope wins. Otherwise the segment's own speed
                // is used, and printSpeed is used when that is null. For example, override 0,
                // segment speed null and printSpeed 40 give 40.
                int speed = speedOverride > 0.0 ? (int)speedOverride : segmentSpeed.GetValueOrDefault(printSpeed);
                VariableWidthEmitter.AddExtrudePathPoint(
                    this,
                    region,
                    cip,
                    volAdd,
                    speed,
                    0.0,
                    g.ExtrusionWidthCorrection,
                    lastInfill,
                    fallbackValue,
                    SingletonHolder5276.GetSegmentValue(g));
            }
        }
        
        /// <summary>
        /// Linear interpolation between two whole-unit positions, rounded to the nearest unit. For
        /// example, a = 100, b = 300 and perc = 0.25 give 100 + round(50) = 150. A perc outside
        /// 0..1 gives a point beyond a or b.
        /// </summary>
        private long InterpolateLongPosition(long a, long b, double perc)
        {
            long diff = b - a;
            
            return a + (long)Math.Round(perc * diff);
        }

        /// <summary>
        /// An empty polygon returns before anything is emitted, and lastSlot is left unchanged.
        /// Otherwise the steps run in this order: connecting segment, wipe tower request, optional
        /// move sequence and movement down, polygon emission, then recording the slot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void AddMovePolygonForWipeTower(ISEMPPPlastic slotP, List<Segment> polygon, double filamentPerMM, int moveSpeed)
        {
            if (!polygon.Any())
                return;

            // The connecting segment runs from the current absolute head position to the polygon's
            // first start point. Its converted point is what EmitMoveSequence receives.
            Segment ciPoint = SingletonHolder5345.CreateSegment();
            SingletonHolder5355.SetStart(ciPoint, new ScaledPoint(CurrentPositionProvider2.GetAbsLastPoint(this)));
            SingletonHolder5365.SetEnd(ciPoint, SegmentStartPoint.GetStart(polygon.First()));
            ciPoint.ExtrusionWidthCorrection = ConstantProvider.NumericConstants(2);

            // The controller is called only when the plastic's duration estimate is positive. The
            // requested length adds that estimate to the session temperature estimate, and the fan
            // estimate goes in separately.
            if (SingletonHolder4538.EstimateDuration(PlasticPropsReader.GetProps(slotP)).Total > 0.0)
            {
                WipeTowerController.OnMoveSequenceRequested(this, slotP,
                    SingletonHolder4538.EstimateDuration(PlasticPropsReader.GetProps(slotP)).Total + SingletonHolder4548.EstimateDuration(SessionMapper.GetTempParameters(sessionSet)).Total,
                    SingletonHolder4558.EstimateFanDuration(PlasticPropsReader.GetProps(slotP)).Total);
            }

            bool isFirst = false;

            // A negative stored value for this tool triggers the move sequence and a downward
            // movement. The distance is the value's magnitude plus the depressurization total. For
            // example, −1.5 with a depressurization of 0.5 gives 2.0.
            if (extruderValues[MaterialIdResolver.GetToolId(slotP)] < 0.0)
            {
                double movementDown = Math.Abs(extruderValues[MaterialIdResolver.GetToolId(slotP)]) +
                                      SlotPurgeCalculator.GetDepressurization(PlasticPropsReader.GetProps(slotP)).Total;

                MoveSequenceEmitter.EmitMoveSequence(
                    this,
                    slotP,
                    ScaledPointConverter2.CreateScaledPoint(ciPoint),
                    isFirst,
                    null);

                MovementDownEmitter.EmitMovementDown(
                    this,
                    slotP,
                    SingletonHolder4618.EstimateDuration(PlasticPropsReader.GetProps(slotP)).Total,
                    movementDown);
            }
            
            bool isWipeTowerEnabled = SessionFlagReader.IsEnabled(SingletonHolder2975.GetSettings(sessionSet));
            double wipeTowerSpacingMM = ConstantProvider.NumericConstants(88);
            bool hasForceDzzEnabled = IslandFlags.IsEnabled(SingletonHolder2975.GetSettings(sessionSet));
            int arcsTreshold = ConstantProvider.GetConstant(8);
            
            // polygon.Count + 1 is the point count the fitting branch would build: the first start
            // point plus one point per segment. With wipe tower enabled, enough points and the
            // flag set, fitting is skipped in favour of the fallback emitter.
            if (isWipeTowerEnabled && polygon.Count + 1 >= arcsTreshold && hasForceDzzEnabled)
            {
                FallbackPathEmitter.EmitPolygon(this, slotP, polygon, filamentPerMM, moveSpeed, 0.0, 0.0);
            }
            else
            {
                // Any exception from the shape checks, the fitting or the fitted emission is
                // caught, and the whole polygon is then sent to FallbackPathEmitter.
                try
                {
                    // Open polygons, and polygons the shape check rejects, go to PolygonEmitter
                    // rather than to arc fitting.
                    if (!PolygonClosedChecker.IsClosed(polygon) || !PolygonShapeChecker.IsFittable(polygon))
                    {
                        PolygonEmitter.EmitPolygon(this, slotP, polygon, filamentPerMM, moveSpeed, 0.0, 0.0);
                    }
                    else
                    {
                        // Capacity is Count + 1 because the list holds the first segment's start
                        // followed by one converted point per segment.
                        List<ScaledPoint> points = new List<ScaledPoint>(polygon.Count + 1) { SegmentStartPoint.GetStart(polygon[0]) };

                        points.AddRange(polygon.Select(x => ScaledPointConverter2.CreateScaledPoint(x)));
                        
                        List<PathFittingData> pathFittingData = new();

                        // The points list is passed by ref, so it can come back simplified or
                        // replaced. pathFittingData is filled in using wipeTowerSpacingMM as the
                        // tolerance.
                        ArcFitter.DoArcFittingAndSimplify(ref points, pathFittingData, wipeTowerSpacingMM);

                        // The fitted emitter is used only when fitting produced entries and left
                        // some points. Otherwise the fallback emitter handles the polygon.
                        if (pathFittingData.Count == 0 || !points.Any())
                        {
                            FallbackPathEmitter.EmitPolygon(this, slotP, polygon, filamentPerMM, moveSpeed, 0.0, 0.0);
                        }
                        else
                        {
                            // The false flag selects the point-based emitters in EmitMovePaths
                            // rather than the segment-based ones.
                            FittedPathEmitter2.MixAndEmitMove(this, slotP, polygon, points, pathFittingData, filamentPerMM, moveSpeed,
                                false, 0.0, 0.0);
                        }
                    }
                }
                catch (Exception)
                {
                    FallbackPathEmitter.EmitPolygon(this, slotP, polygon, filamentPerMM, moveSpeed, 0.0, 0.0);
                }
            }

            // The slot is recorded only after the emission has finished.
            lastSlot = slotP;
        }


        /// <summary>
        /// Делит полигон на группы подряд идущих сегментов с одинаковыми параметрами
        /// и выводит каждую группу отдельно.
        /// </summary>
        private void EmitSegmentRuns(ISEMPPPlastic slotP, List<Segment> polygon, double filamentPerMM, int printSpeed, double fitTolerance, int minPointCount)
        {
            // Consecutive segments are collected into a group while each one is mergeable with the
            // group's last segment, and order is kept. For example, A~B, B≁C and C~D give the
            // groups [A,B] and [C,D]. An empty polygon emits nothing.
            List<Segment> group = new List<Segment>();
            
            foreach (Segment segment in polygon)
            {
                if (group.Count > 0)
                {
                    if (!SegmentMergeChecker.AreMergeable(group[group.Count - 1], segment))
                    {
                        SegmentGroupEmitter.EmitGroup(this, slotP, group, filamentPerMM, printSpeed, fitTolerance, minPointCount);
                        // A new list is started instead of clearing the old one, so the group just
                        // passed to EmitGroup is not changed afterwards.
                        group = new List<Segment>();
                    }
                }
                
                group.Add(segment);
            }

            if (group.Count > 0)
            {
                SegmentGroupEmitter.EmitGroup(this, slotP, group, filamentPerMM, printSpeed, fitTolerance, minPointCount);
            }
        }

        /// <summary>
        /// Сравнивает два сегмента на совпадение скоростей (целой и дробной),
        /// признака IsForVase, ExtrusionWidthCorrection и дополнительных параметров сегмента.
        /// </summary>
        private static bool AreSegmentsMergeable(Segment first, Segment second)
        {
            int? distinctLayerwiseExtrusionBottom = SingletonHolder2695.GetExFlow(first);
            int? distinctLayerwiseExtrusionTop = SingletonHolder2695.GetExFlow(second);
            // Nullable equality: two nulls count as equal, while a null and a value do not.
            bool res1 = (distinctLayerwiseExtrusionBottom == distinctLayerwiseExtrusionTop);
            if (!res1) return false;
            
            double? extrusionBottom = SingletonHolder5286.GetThFlow(first);
            double? extrusionTop = SingletonHolder5286.GetThFlow(second);
            bool res2 = extrusionBottom == extrusionTop;
            if (!res2) return false;
            
            bool res3 = SingletonHolder5296.IsForVase(first) == SingletonHolder5296.IsForVase(second);
            if (!res3) return false;
            
            //due to weird float issues
            var e = Math.Abs(first.ExtrusionWidthCorrection - second.ExtrusionWidthCorrection);
            // The width corrections must differ by strictly less than the tolerance constant,
            // rather than being compared exactly.
            var r = e < ConstantProvider.NumericConstants(48);
            if (!r)
                return false;

            // The segment values use the same tolerance constant as the width corrections.
            var valueDiff = Math.Abs(Holder555.GetSegmentValue(first) - Holder555.GetSegmentValue(second));
            if (!(valueDiff < ConstantProvider.NumericConstants(48)))
                return false;

            double? optionalFirst = Holder2802.GetOptionalValue(first);
            double? optionalSecond = Holder2802.GetOptionalValue(second);
            // The optional values are compared exactly, with two nulls counting as equal.
            return optionalFirst == optionalSecond;
        }

        /// <summary>
        /// Обрабатывает группу сегментов с одной конфигурацией:
        /// - Если точек меньше порога → простой вывод
        /// - Пробует PathFitting (сплайны) для группы
        /// - Если сплайны найдены → MixAndEmitMove
        /// - Иначе → простой вывод
        /// </summary>
        private void EmitPolygonPoints(ISEMPPPlastic slotP, List<Segment> segments, double filamentPerMM,
            int printSpeed, double fitTolerance, int minPointCount)
        {
            // Выделяем точки этой группы
            List<ScaledPoint> points = new List<ScaledPoint> { SegmentStartPoint.GetStart(segments[0]) };
            // The point list holds the first segment's start plus one point per segment, so it has
            // segments.Count + 1 entries. An empty list throws at segments[0], which is outside
            // the try.
            points.AddRange(segments.Select(x => ScaledPointConverter2.CreateScaledPoint(x)));

            // The threshold applies to points, not segments. For example, minPointCount 5 with 3
            // segments gives 4 points, so the plain fallback is used.
            if (points.Count < minPointCount)
            {
                FallbackPathEmitter.EmitPolygon(this, slotP, segments, filamentPerMM, printSpeed, 0.0, 0.0);
                return;
            }
            
            try
            {
                // Попытка подогнать сплайны
                List<PathFittingData> pathFittingData = new List<PathFittingData>();
                ArcFitter.DoArcFittingAndSimplify(ref points, pathFittingData, fitTolerance);

                // Только если сплайны действительно найдены
                if (pathFittingData.Count == 0 || points.Count == 0)
                {
                    FallbackPathEmitter.EmitPolygon(this, slotP, segments, filamentPerMM, printSpeed, 0.0, 0.0);
                }
                else
                {
                    // The true flag makes EmitMovePaths use the segment-based loop and arc
                    // emitters.
                    FittedPathEmitter2.MixAndEmitMove(this, slotP, segments, points, pathFittingData, filamentPerMM, printSpeed, 
                        true, 0.0, 0.0);
                }
            }
            catch (Exception)
            {
                // Fallback на простое перемещение при ошибке
                FallbackPathEmitter.EmitPolygon(this, slotP, segments, filamentPerMM, printSpeed, 0.0, 0.0);
            }
        }

        /// <summary>
        /// Emits every segment with extrusion filamentPerMM × length × width correction, with no
        /// flow factor. The speed is the exact double speed if present, else the integer speed,
        /// else printSpeed. The optional value defaults to fallbackValue.
        /// </summary>
        private void EmitSegmentsAsArcs(ISEMPPPlastic region, List<Segment> moveModel, double filamentPerMM, int printSpeed, double lastInfill = 0.0, double fallbackValue = 0.0)
        {
            foreach (Segment g in moveModel)
            {
                double volAdd = filamentPerMM * SingletonHolder0715.ComputeLength(g) * g.ExtrusionWidthCorrection;

                ScaledPoint point = ScaledPointConverter2.CreateScaledPoint(g);
                double? exactSpeed = SingletonHolder5286.GetThFlow(g);
                double speed = exactSpeed.HasValue ? exactSpeed.GetValueOrDefault() : SingletonHolder2695.GetExFlow(g).GetValueOrDefault(printSpeed);

                VariableWidthEmitter.AddExtrudePathPoint(this, region, point, volAdd, speed, 0.0,
                    g.ExtrusionWidthCorrection, lastInfill,
                    Holder2802.GetOptionalValue(g).GetValueOrDefault(fallbackValue),
                    SingletonHolder5276.GetSegmentValue(g));
            }
        }
        
        private void EmitLongSegments(ISEMPPPlastic region, List<Segment> moveModel,
            double filamentPerMM, int printSpeed, double lastInfill = 0.0, double fallbackValue = 0.0)
        {
            int i = 0;
            while (i < moveModel.Count)
            {
                Segment g = moveModel[i];
                // Segments with non-positive length or non-positive width correction are skipped.
                // A NaN width correction still passes, because !(NaN <= 0.0) is true.
                if (SingletonHolder1345.GetLength(g) > 0 && !(g.ExtrusionWidthCorrection <= 0.0))
                {
                    ScaledPoint point = ScaledPointConverter2.CreateScaledPoint(g);
                    double volAdd = filamentPerMM * SingletonHolder0715.ComputeLength(g) * g.ExtrusionWidthCorrection;
                    double? exactSpeed = SingletonHolder5286.GetThFlow(g);
                    double speed = exactSpeed.HasValue ? exactSpeed.GetValueOrDefault() : SingletonHolder2695.GetExFlow(g).GetValueOrDefault(printSpeed);

                    VariableWidthEmitter.AddExtrudePathPoint(this, region, point, volAdd, speed, 0.0,
                        g.ExtrusionWidthCorrection, lastInfill,
                        Holder2802.GetOptionalValue(g).GetValueOrDefault(fallbackValue),
                        Holder555.GetSegmentValue(g));
                }

                i++;
            }
        }

        /// <summary>
        /// Walks the fitting entries in order and skips any whose start index is negative or whose
        /// end index is past the points list. Spline entries and clockwise or counter-clockwise arc
        /// entries are sent to segment-based or point-based emitters depending on useSegments.
        /// points[0] throws on an empty list.
        /// </summary>
        private void EmitMovePaths(ISEMPPPlastic region, List<Segment> segments, List<ScaledPoint> points,
            List<PathFittingData> pathFittingData, double filamentPerMM, int printSpeed, bool useSegments,
            double lastInfill = 0.0, double fallbackValue = 0.0)
        {
            ScaledPoint previousPoint = points[0];

            foreach (PathFittingData fitting in pathFittingData)
            {
                int startIndex = SingletonHolder4404.GetStartIndex(fitting);
                if (startIndex < 0)
                    continue;

                int endIndex = SingletonHolder4414.GetEndIndex(fitting);
                if (endIndex >= points.Count)
                    continue;

                (double centerX, double centerY, double radius) = ArcCenterCalculator.Calculate(this, segments, startIndex, endIndex, printSpeed);

                EMovePathType pathType = SingletonHolder4364.GetPathType(fitting);
                if (pathType == EMovePathType.Spline)
                {
                    if (useSegments)
                        LoopPathEmitter.Emit(this, region, segments, points, fitting, filamentPerMM, printSpeed, lastInfill, fallbackValue);
                    else
                        OuterPathEmitter.Emit(this, region, points, fitting, filamentPerMM, centerX, centerY, radius, lastInfill, fallbackValue);
                }
                else if (pathType == EMovePathType.Arc_move_cw || pathType == EMovePathType.Arc_move_ccw)
                {
                    if (useSegments)
                        ArcBlockEmitter.Emit(this, region, segments, points, fitting, filamentPerMM, printSpeed, lastInfill, fallbackValue);
                    else
                        ArcPolygonEmitter.Emit(this, region, previousPoint, points, fitting, filamentPerMM, centerX, centerY, radius, lastInfill, fallbackValue);
                }

                // This runs for every accepted entry, including types that emit nothing, so the
                // next arc starts from this entry's end point. The earlier end-index check keeps
                // this index below points.Count.
                previousPoint = points[endIndex];
            }
        }

        private void EmitArcsFromSingleFitData(ISEMPPPlastic region, List<Segment> segments, List<ScaledPoint> points,
            PathFittingData spline, double filamentPerMM, int printSpeed, double lastInfill = 0.0, double fallbackValue = 0.0)
        {
            // The single fitting entry is wrapped in an array for the builder. Each emission's
            // flow is scaled by filamentPerMM, and a missing offset falls back to fallbackValue.
            foreach (VariableWidthArcEmission emission in ArcEmissionBuilder.Build(segments, points, new[] { spline }, printSpeed))
            {
                VariableWidthEmitter.AddExtrudePathPoint(this, region,
                    ArcPointReader.GetPoint(emission),
                    filamentPerMM * ArcFlowReader.GetFlow(emission),
                    ArcSpeedReader.GetSpeed(emission),
                    0.0,
                    ArcWidthReader.GetWidth(emission),
                    lastInfill,
                    ArcOffsetReader.GetOffset(emission).GetValueOrDefault(fallbackValue),
                    ArcTimeReader.GetTime(emission));
            }
        }

        private void EmitArcsFromPathData(ISEMPPPlastic region, List<Segment> segments, List<ScaledPoint> points,
            PathFittingData spline, double filamentPerMM, int printSpeed, double lastInfill = 0.0, double fallbackValue = 0.0)
        {
            // Takes the same steps as EmitArcsFromSingleFitData: build emissions for one entry,
            // then add each as a variable-width extrusion point.
            foreach (VariableWidthArcEmission emission in ArcEmissionBuilder.Build(segments, points, new[] { spline }, printSpeed))
            {
                VariableWidthEmitter.AddExtrudePathPoint(this, region,
                    ArcPointReader.GetPoint(emission),
                    filamentPerMM * ArcFlowReader.GetFlow(emission),
                    ArcSpeedReader.GetSpeed(emission),
                    0.0,
                    ArcWidthReader.GetWidth(emission),
                    lastInfill,
                    ArcOffsetReader.GetOffset(emission).GetValueOrDefault(fallbackValue),
                    ArcTimeReader.GetTime(emission));
            }
        }
    }
}
