/*
 * Turns fitted path data and composite polygons into print blocks for this builder. Straight
 * fitted runs and arcs are emitted as moves, with plastic proportional to the scaled length of
 * each step. Small helpers read width, width-correction and pressure-advance values from segments.
 * The two polygon routines emit one fixed sequence of blocks: approach, start block, optional
 * fiber prime, travel, optional unretract, delay, reinforced moves, speed adjustments, retraction,
 * tail wipe and end block. They share the builder's `blocks` list, the per-slot `extruderValues`
 * and `lastExtrudeFiber`, and `lastSlot`, and they use the block count taken before the moves as
 * the start of the range that later passes adjust.
 */
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.LayersStruct.BlockFactory;
using Aura2.LayersStruct.PrintLayer;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer;
using Aura2.PostProcessors.Blocks;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings.PrintSettings;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.LayersStruct.PPBlocksCollection
{
    public sealed partial class PPBlocksCollectionBuilder : IPPBlocksCollectionBuilder, IModelPathBlockEmitterD, IModelPathPolygonEmitterD
    {
        /// <summary>
        /// Emits one move per step from IndexStartFit to IndexEndFit. A step shorter than the
        /// threshold is skipped without moving `from`, so short steps add up until the distance
        /// from the last emitted point reaches the threshold.
        /// </summary>
        private void AddFittedPath(ISEMPPPlastic slotC, List<ScaledPoint> points, PathFittingData pathData, double plasticPerMM, double extrusionWidthCorrection,
            double extrusionWidth, double pressureAdvanceFactor, double offsetX = 0d, double offsetY = 0d)
        {
            // `to`, `lengthPathSegment` and `plastic` are reassigned on every pass, so their
            // initial values are never emitted.
            var to = default(ScaledPoint);
            var from = points[pathData.IndexStartFit];

            var lengthPathSegment = default(double);
            var plastic = default(double);

            for (var iPoint = pathData.IndexStartFit + 1; iPoint <= pathData.IndexEndFit; iPoint++)
            {
                to = points[iPoint];

                // параметры расчетов 
                lengthPathSegment = GetDistance(from, to);
                // If every remaining point is within the threshold of `from`, the loop emits
                // nothing for this run.
                if (lengthPathSegment < ConstantProvider.NumericConstants(48))
                {
                    continue;
                }

                // Plastic scales linearly with the scaled length and with the width correction,
                // e.g. 0.05 per unit × 4 × 1.2 = 0.24.
                plastic = plasticPerMM * lengthPathSegment * extrusionWidthCorrection;

                // добавление команды движения 
                VariableWidthEmitter.AddMove(this, slotC, to, plastic, pressureAdvanceFactor, 0d,
                    extrusionWidthCorrection, offsetX, offsetY, extrusionWidth);
                // Only advancing here makes the next distance measure from the last emitted point,
                // not from the last input point.
                from = to;
            }
        }

        /// <summary>
        /// Emits one arc move from `from` to the point at IndexEndFit. Arcs below the length
        /// threshold produce no block at all.
        /// </summary>
        private void AddArcPath(ISEMPPPlastic slotC, ScaledPoint from, List<ScaledPoint> points, PathFittingData pathData, double plasticPerMM, double extrusionWidthCorrection, double extrusionWidth, double pressureAdvanceFactor, double offsetX = 0.0, double offsetY = 0.0)
        {
            var arc = ArcSegmentFactory.Create(pathData);
            var arcLength = ArcLengthReader.GetLength(arc);
            // The threshold is compared with the unscaled arc length here, while the plastic below
            // uses the length divided by the scale constant.
            if (arcLength < ConstantProvider.NumericConstants(48))
            {
                return;
            }

            // The arc always ends on the last fitted point. Intermediate points are carried only
            // by the arc built from `pathData`.
            var to = points[pathData.IndexEndFit];

            // параметры расчетов  
            var lengthSegment = arcLength / ConstantProvider.NumericConstants(9);
            // The plastic formula matches AddFittedPath, so straight and arc runs with equal
            // scaled length get equal plastic.
            var plastic = plasticPerMM * lengthSegment * extrusionWidthCorrection;

            // типы дуг: по часовой или против
            var moveType = (byte)SingletonHolder4364.GetArcDirection(pathData) == 2
                ? ArcMoveType.G2_Clockwise
                : ArcMoveType.G3_CounterClockwise;

            // The direction value 2 selects G2 (clockwise). Any other value selects G3
            // (counter-clockwise).
            ArcMoveEmitter.AddMoveArc(this, slotC, from, to, SingletonHolder4674.GetRadius(arc), moveType, plastic,
                pressureAdvanceFactor, extrusionWidthCorrection, offsetX, offsetY, extrusionWidth);
        }
        
        /// <summary>
        /// Picks one representative segment and returns its width correction, pressure-advance
        /// factor and extrusion width.
        /// </summary>
        private (double extrusionWidthCorrection, double pressureAdvanceFactor, double extrusionWidth) GetMidSegmentParams(List<Segment> segments,int index, int neighbourhood,  int additional)
        {
            if (segments.Count == 0)
            {
                // Empty input gives neutral factors of 1.0, and `additional` is used as the width.
                return (1.0, 1.0, additional);
            }
            
            // Попытка найти подходящий сегмент 
            int centerIndex = (index + neighbourhood) / 2;
            // The midpoint uses integer division and is clamped into range. For example, index 4
            // and neighbourhood 10 give 7, which is clamped to 4 when there are 5 segments.
            centerIndex = Math.Min(Math.Max(0, centerIndex), segments.Count - 1);

            var k = segments[centerIndex]; 
            var extrusionWidthCorrection = k.ExtrusionWidthCorrection;
            var pressureAdvanceFactor = Holder555.GetPressureAdvanceFactor(k);
            var extrusionWidth = SingletonHolder5286.GetExtrusionWidth(k);

            // Width falls back in order: the segment's extrusion width, then its default width,
            // then `additional`.
            return (extrusionWidthCorrection, pressureAdvanceFactor, extrusionWidth ?? SingletonHolder2695.GetDefaultWidth(k).GetValueOrDefault(additional)) ;
        }
        
        /// <summary>
        /// Хелпер: одинаковы ли ExtrusionWidthCorrection и коэффициент давления для всех сегментов
        /// </summary>
        /// <param name="polygon">сегменты</param>
        /// <returns>результат All</returns>
        static bool AreSegmentsUniformWidth(List<Segment>? polygon)
        {
            // Null lists and lists of fewer than two segments count as uniform.
            if (polygon == null || polygon.Count < 2)
            {
                return true;
            }

            // Each segment is compared against the first one using exact equality, so any tiny
            // floating-point difference makes the result false.
            var extrusionWidthCorrection = polygon[0].ExtrusionWidthCorrection;
            var pressureAdvanceFactor = Holder555.GetPressureAdvanceFactor(polygon[0]);

            // `All` stops at the first segment whose correction or pressure-advance factor
            // differs.
            return polygon.All(p =>

                p.ExtrusionWidthCorrection == extrusionWidthCorrection 
                && Holder555.GetPressureAdvanceFactor(p) == pressureAdvanceFactor);
        }

        /// <summary>
        /// Checks that every segment has the same default width and the same extrusion width as the
        /// first. Null and single-segment lists count as uniform.
        /// </summary>
        static bool AreSegmentsUniformFlow(List<Segment>? polygon)
        {
            if (polygon == null || polygon.Count < 2)
            {
                return true;
            }

            // Values are compared with `==`, so two missing widths count as equal.
            var defaultWidth = SingletonHolder2695.GetDefaultWidth(polygon[0]);
            var extrusionWidth = SingletonHolder5286.GetExtrusionWidth(polygon[0]);

            // `All` returns false at the first mismatch in either value.
            return polygon.All(p =>

                SingletonHolder2695.GetDefaultWidth(p) == defaultWidth 
                && SingletonHolder5286.GetExtrusionWidth(p) == extrusionWidth);
        }
        
        /// <summary>
        /// Returns the planar distance between two scaled points in output units.
        /// </summary>
        private double GetDistance(ScaledPoint from, ScaledPoint to)
        {
            var dx = to.X - from.X;
            var dy = to.Y - from.Y;

            // Z is ignored. Dividing by constant 9 uses the same scale the perimeter routine
            // applies to coordinates in its text blocks.
            var length = Math.Sqrt(dx * dx + dy * dy) / ConstantProvider.NumericConstants(9);
            
            return length;
        }
        
        /// <summary/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public void AddMovePolygon(ISEMPPComposite slotC, List<Segment> polygon, List<Segment> tail,
            double filamentPerMM, double fiberPerMM, double speedCoeff)
        {
            // An empty polygon emits nothing, not even the start comment, and leaves `lastSlot`
            // unchanged.
            if (!polygon.Any())
            {
                return;
            }

            CommentEmitter.AddComment(this, StringTable.GetFormatString(60406));

            var material = CompositeMaterialResolver.GetMaterial(slotC);
            var slotId = MaterialIdResolver.GetId(slotC);

            // Only the first segment is needed to place the approach and travel target.
            var from = polygon.First();  
            
            // точка подхода над началом полигона
            var approachPoint = SegmentPointSampler.PointAt(from, -ApproachOffsetReader.GetApproachOffset(material));
            // The approach point is sampled at a negative distance along the first segment, then
            // raised in Z by the same offset.
            var to = new ScaledPoint(approachPoint.X, approachPoint.Y, approachPoint.Z + ApproachOffsetReader.GetApproachOffset(material));
            MoveEmitter.AddMove(this, slotC, to, false, null);

            // The summed polygon length is scaled and rounded to 3 decimals for the start block.
            var polygonLength = Math.Round((double)(SingletonHolder1105.GetPolygonLength(polygon) / ConstantProvider.GetConstant(9)), 3);
            var startBlock = StartPolygonBlockFactory.CreateStart(blockFactory, polygonLength);
            BlockAppender.Append(this, startBlock);

            // Fiber is primed only when this slot's last fiber value lies within a tolerance of
            // constant 54. Plastic is 0 in this extrude.
            if (Math.Abs(lastExtrudeFiber[slotId] - ConstantProvider.NumericConstants(54)) < ConstantProvider.NumericConstants(15))
            {
               ExtrudeEmitter.AddExtrude(this, slotC, 0d, FiberPrimeReader.GetFiberPrime(ExtruderResolver.GetExtruder(slotC)).Total, PrimeSpeedReader.GetPrimeSpeed(material).Total);    
            }

            // The travel runs from the raised approach point to the true start of the first
            // segment.
            var travelBlock = TravelBlockFactory.CreateTravel(blockFactory, to, SegmentStartPoint.Get(from), TravelSpeedReader.GetTravelSpeed(SessionMapper.GetPrintSettings(sessionSet)).Total);
            BlockAppender.Append(this, travelBlock);            

            // The position is set explicitly so later moves are measured from the segment start.
            PositionEmitter.SetPosition(this, SegmentStartPoint.Get(from));

            // A negative extruder value marks a retracted slot, so it is unretracted before
            // printing.
            if (extruderValues[slotId] < 0d)
            {
               // The unretract restores the retracted amount plus the extra prime, e.g. -1.2 and
               // 0.3 give 1.5.
               var plasticBeforeRetract = Math.Abs(extruderValues[slotId]) + ExtraPrimeReader.GetExtraPrime(material).Total;

               ExtrudeEmitter.AddExtrude(this, slotC, plasticBeforeRetract, 0d, UnretractSpeedReader.GetUnretractSpeed(material).Total);
            } 
            
            var delayBlock = DelayBlockFactory.CreateDelay(blockFactory, DelayReader.GetDelay(material).Total);
            BlockAppender.Append(this, delayBlock);

            var settings = SingletonHolder2975.GetSettings(sessionSet);
            
            // This index marks the first path move. The speed passes and the retraction all start
            // from it.
            var initialIndex = blocks.Count;
            foreach (var seg in polygon)
            {
                // Zero-length segments are skipped, so they emit no move, plastic or fiber.
                if (SingletonHolder1345.GetLength(seg) != 0)
                {
                    // Plastic uses the width correction and fiber does not, so fiber per unit
                    // length stays fixed while plastic varies with width.
                    var plastic = filamentPerMM * SingletonHolder0715.ComputeLength(seg) * seg.ExtrusionWidthCorrection;
                    var fiber = fiberPerMM * SingletonHolder0715.ComputeLength(seg);

                    ReinforcedMoveEmitter.AddMove(this, slotC, ScaledPointConverter2.CreateScaledPoint(seg), plastic, fiber, SingletonHolder2268.ComputeFeed(settings), 0d);
                }
            }

            // The coefficient is multiplied by the scale constant before the speed limiter gets
            // it.
            var speedKoeff = SpeedCoefficientReader.GetCoefficient(settings) * ConstantProvider.NumericConstants(9);

            var pathEndText = CustomTextFactory.Create(blockFactory, StringTable.GetFormatString(60361));

            // Limiter, slot update and coefficient run after all moves exist and before the
            // retraction is added.
            PathSpeedLimiter.Apply(this, initialIndex, speedKoeff);
            SlotStateUpdater.Update(this, slotC);
            SpeedCoefficientApplier.Apply(this, initialIndex, speedCoeff);
            
            int retractionSpeed = SingletonHolder3365.RoundToInt(RetractionSpeedReader.GetRetractionSpeed(settings));
            int travelSpeed = SingletonHolder3365.RoundToInt(SpeedResolver.Resolve(settings));
            
            // The retraction is built from the moves starting at `initialIndex`, using wipe,
            // extra-restart and deceleration settings.
            RetractionEmitter.AddRetraction(this, initialIndex, retractionSpeed, travelSpeed,
                ExtruderSettingsReader.GetExtraRestart(ExtruderResolver.GetExtruder(slotC)), WipeLengthReader.GetWipeLength(settings),
                WipeExtrusionReader.GetWipeExtrusion(settings), DecelerationReader.GetDecelerationLength(settings)); 

            // The end text goes just before the last block, so it sits ahead of whatever the
            // retraction appended last.
            blocks.Insert(blocks.Count - 1, pathEndText);

            var retractionLength = RetractionLengthReader.GetRetractionLength(material);
            // The wipe speed is the mean of the minimum and maximum wipe speeds.
            var wipeSpeed = (WipeSpeedReader.GetMinSpeed(settings) + WipeSpeedLimitReader.GetMaxSpeed(settings)) / 2;
            
            // Travels along the tail until the retraction length is used up, ending exactly at
            // that distance.
            foreach (var seg in tail)
            {
                // The remaining length goes negative inside the segment where the retraction
                // distance ends.
                retractionLength -= SingletonHolder1345.GetLength(seg);
                if (retractionLength < 0)
                {
                    // Adding back the overshoot gives the distance into this segment. For example,
                    // with retraction 5 and tail lengths 3 and 4, the move ends 2 into the second
                    // segment.
                    var point = SegmentPointSampler.PointAt(seg, SingletonHolder1345.GetLength(seg) + retractionLength);
                    
                    MoveEmitter.AddMove(this, slotC, point, false, wipeSpeed);
                    break;
                }
                
                MoveEmitter.AddMove(this, slotC, ScaledPointConverter2.CreateScaledPoint(seg), false, wipeSpeed);
            }

            var finishBlock = EndPolygonBlockFactory.CreateEnd(blockFactory);
            BlockAppender.Append(this, finishBlock);
            
            // Records the slot so the next call can compare against it.
            lastSlot = slotC;
        }

        /// <summary/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public void AddMovePolygonForPerimeter(ISEMPPComposite slotC, List<Segment> polygon, List<Segment> tail, double filamentPerMM, double fiberPerMM, double speedCoeff)
        {
            if (!polygon.Any())
            {
                return;
            }
            
            // Same sequence as AddMovePolygon. It also adds text blocks with the start and end
            // coordinates.
            CommentEmitter.AddComment(this, "PathStart");

            var material = CompositeMaterialResolver.GetMaterial(slotC);
            var slotId = MaterialIdResolver.GetId(slotC);
            
            var from = polygon.First();  
            
            // точка подхода над началом полигона
            var approachPoint = SegmentPointSampler.PointAt(from, -ApproachOffsetReader.GetApproachOffset(material));
            var to = new ScaledPoint(approachPoint.X, approachPoint.Y, approachPoint.Z + ApproachOffsetReader.GetApproachOffset(material));
            MoveEmitter.AddMove(this, slotC, to, false, null);

            var polygonLength = Math.Round((double)(SingletonHolder1105.GetPolygonLength(polygon) / ConstantProvider.GetConstant(9)), 3);
            var startBlock = StartPolygonBlockFactory.CreateStart(blockFactory, polygonLength);
            BlockAppender.Append(this, startBlock);

            if (Math.Abs(lastExtrudeFiber[slotId] - ConstantProvider.NumericConstants(54)) < ConstantProvider.NumericConstants(15))
            {
               ExtrudeEmitter.AddExtrude(this, slotC, 0d, FiberPrimeReader.GetFiberPrime(ExtruderResolver.GetExtruder(slotC)).Total, PrimeSpeedReader.GetPrimeSpeed(material).Total);    
            }

            var travelBlock = TravelBlockFactory.CreateTravel(blockFactory, to, SegmentStartPoint.Get(from), TravelSpeedReader.GetTravelSpeed(SessionMapper.GetPrintSettings(sessionSet)).Total);
            BlockAppender.Append(this, travelBlock);            

            PositionEmitter.SetPosition(this, SegmentStartPoint.Get(from));

            if (extruderValues[slotId] < 0d)
            {
               var plasticBeforeRetract = Math.Abs(extruderValues[slotId]) + ExtraPrimeReader.GetExtraPrime(material).Total;

               ExtrudeEmitter.AddExtrude(this, slotC, plasticBeforeRetract, 0d, UnretractSpeedReader.GetUnretractSpeed(material).Total);
            } 
            
            var delayBlock = DelayBlockFactory.CreateDelay(blockFactory, DelayReader.GetDelay(material).Total);
            BlockAppender.Append(this, delayBlock);

            var settings = SingletonHolder2975.GetSettings(sessionSet);
            
            // This index is used again after the retraction to find the first path move.
            var initialIndex = blocks.Count;
            foreach (var seg in polygon)
            {
                if (SingletonHolder1345.GetLength(seg) != 0)
                {
                    var plastic = filamentPerMM * SingletonHolder0715.ComputeLength(seg) * seg.ExtrusionWidthCorrection;
                    var fiber = fiberPerMM * SingletonHolder0715.ComputeLength(seg);

                    ReinforcedMoveEmitter.AddMove(this, slotC, ScaledPointConverter2.CreateScaledPoint(seg), plastic, fiber, SingletonHolder2268.ComputeFeed(settings), 0d);
                }
            }

            var speedKoeff = SpeedCoefficientReader.GetCoefficient(settings) * ConstantProvider.NumericConstants(9);
            
            var text = CustomTextFactory.Create(blockFactory, "PathEnd");
            
            PathSpeedLimiter.Apply(this, initialIndex, speedKoeff);
            SlotStateUpdater.Update(this, slotC);
            SpeedCoefficientApplier.Apply(this, initialIndex, speedCoeff);
            
            // The start coordinate stays at the origin unless the first block at `initialIndex` is
            // a Move.
            var xyz = new ScaledPoint(0, 0, 0);
            // The cast yields null if the speed or slot passes left a non-move block at that
            // index.
            var move = blocks[initialIndex] as Move;
            if (move != null)
            {
                xyz = SegmentStartPoint.Get(MoveTargetReader.GetSegment(move));
            }
            
            int retractionSpeed = SingletonHolder3365.RoundToInt(RetractionSpeedReader.GetRetractionSpeed(settings));
            int travelSpeed = SingletonHolder3365.RoundToInt(SpeedResolver.Resolve(settings));
            
            RetractionEmitter.AddRetraction(this, initialIndex, retractionSpeed, travelSpeed,
                ExtruderSettingsReader.GetExtraRestart(ExtruderResolver.GetExtruder(slotC)), WipeLengthReader.GetWipeLength(settings),
                WipeExtrusionReader.GetWipeExtrusion(settings), DecelerationReader.GetDecelerationLength(settings)); 

            // Coordinates in the text blocks are divided by this scale and printed with two
            // decimals.
            var scale = ConstantProvider.NumericConstants(9);
            // The position is read after the retraction, so it reflects where the retraction moves
            // ended.
            var dist = CurrentPositionProvider2.GetCurrentPosition(this);

            var xyzPolicy = CustomTextFactory.Create(blockFactory, $"smpp_{xyz.X / scale:F2} {xyz.Y / scale:F2} {xyz.Z / scale:F2}");
            var speedPolicy = CustomTextFactory.Create(blockFactory, $"smpp_{dist.X / scale:F2} {dist.Y / scale:F2} {dist.Z / scale:F2}");
            
            // The start text goes ahead of the first path move. This shifts later blocks by one
            // but does not change the count-based insertions below.
            blocks.Insert(initialIndex, xyzPolicy);
            // Each insertion at Count-1 lands just before the final block, so the end-position
            // text comes before the "PathEnd" text and both come before the last retraction block.
            blocks.Insert(blocks.Count - 1, speedPolicy);
            blocks.Insert(blocks.Count - 1, text);

            // The tail wipe works the same way as in AddMovePolygon.
            var retractionLength = RetractionLengthReader.GetRetractionLength(material);
            var wipeSpeed = (WipeSpeedReader.GetMinSpeed(settings) + WipeSpeedLimitReader.GetMaxSpeed(settings)) / 2;
            
            foreach (var seg in tail)
            {
                retractionLength -= SingletonHolder1345.GetLength(seg);
                if (retractionLength < 0)
                {
                    var point = SegmentPointSampler.PointAt(seg, SingletonHolder1345.GetLength(seg) + retractionLength);
                    
                    MoveEmitter.AddMove(this, slotC, point, false, wipeSpeed);
                    break;
                }
                
                MoveEmitter.AddMove(this, slotC, ScaledPointConverter2.CreateScaledPoint(seg), false, wipeSpeed);
            }

            var finishBlock = EndPolygonBlockFactory.CreateEnd(blockFactory);
            BlockAppender.Append(this, finishBlock);
            
            lastSlot = slotC;
        }
        
        /// <summary/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        void SplitMoveAt(int index, double targetLength)
        {
            // The target is truncated to an integer before lengths are subtracted, so fractional
            // parts are dropped.
            var extra = (int)targetLength;

            // Walks the moves from `index`, subtracting each move's length until the running
            // remainder first goes negative.
            for (var a = index; a < blocks.Count; a++)
            {
                var move = blocks[a] as Move;
                
                // For example, with a target of 10 and lengths 4, 4 and 5, the remainder goes 6,
                // 2, then -3, and the third move is split.
                extra -= SingletonHolder1345.GetLength(MoveTargetReader.GetSegment(move));
                if (extra >= 0)
                {
                    continue;
                }
            
                // The split point is the move length plus the negative remainder, i.e. the
                // distance still needed into this move (5 - 3 = 2 in the example).
                var (startBlock, finishBlock) = MoveSplitter.Split(helperWrapper, a, SingletonHolder1345.GetLength(MoveTargetReader.GetSegment(move)) + extra, true, true, bixx);
            
                // Null halves are dropped, so a split that yields only one part replaces the move
                // with that part.
                var replace = new List<PPBlock> { startBlock, finishBlock }.Where(x => x != null).ToList();
            
                // The block is replaced in place and the method stops after one split. If the
                // total length never reaches the target, `blocks` is left unchanged.
                blocks.Replace(a, replace);
                return;
            }
        }
    }
}
