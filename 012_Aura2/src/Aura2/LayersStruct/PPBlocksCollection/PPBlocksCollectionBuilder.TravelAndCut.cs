/*
 * Adds non-extruding travel moves and cut operations to the builder's block list, and updates the
 * builder's last position after each emitted travel. The isAbsolute flag picks the branch. In
 * absolute mode, scaled integer points are divided by 1000 and passed to inline helpers that take
 * the current location by ref. Otherwise, Travel or ArcMove blocks are built by blockFactory and
 * appended with Add. AddTravelAvoidCrossing splits a path into runs of vertical and planar
 * segments, fits planar runs into arcs when enabled, and falls back to straight moves through
 * EmitMove. AddCut replaces a located range of blocks with smooth-end moves around a Cut block,
 * then adds inline cutting segments after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Aura2.LayersStruct.PrintLayer;
using Aura2.LayersStruct.BlockFactory;

using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;

using Aura2.PostProcessors.Blocks;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings.PrintSettings;
using Aura2.Geometry;

namespace Aura2.LayersStruct.PPBlocksCollection
{
    public sealed partial class PPBlocksCollectionBuilder : IPPBlocksCollectionBuilder, IModelPathBlockEmitterD, PrintLayer.ModelPrintLayer.IModelPathPolygonEmitterD
    {
        // Публичные процедуры ------------------------>
        public void AddTravel(ISEMPP slot, ScaledPoint endPoint, bool doZHop, int? travelSpeedXY = null)
        {
            // Absolute mode hands the whole hop decision to ApplyZHop, passing the start location
            // by ref, then records the exact scaled target as the last point.
            if (this.isAbsolute)
            {
                ModelPathPointD startPoint = this.GetLastPoint();

                this.ApplyZHop(
                    slot,
                    new ModelPathPointD(endPoint.X / 1000d, endPoint.Y / 1000d, endPoint.Z / 1000d),
                    doZHop,
                    ref startPoint,
                    travelSpeedXY
                );

                this.SetLastPoint(endPoint);
            }
            else
            {
                Segment lineSegment = new Segment
                {
                    First = new ScaledPoint(this.GetLastScaledPoint()),
                    Second = new ScaledPoint(endPoint)
                };

                // A zero-length travel emits nothing and leaves the last point unchanged.
                if (lineSegment.Direction == Directions.None)
                {
                    return;
                }

                // An explicit travelSpeedXY wins, and null falls back to the session's JobSpeedXY
                // total.
                int? travelSpeedXY_i = travelSpeedXY;
                int jobSpeedXY =
                    (travelSpeedXY_i != null) ? travelSpeedXY_i.GetValueOrDefault() : this.sessionSet.GetSessionDetails().JobSpeedXY.Total;

                int zHopHeight = 0;
                // A hop height is read only when hopping is requested, the slot is a plastic slot
                // and the segment carries a Left or Right direction flag. Otherwise zHopHeight
                // stays 0 and the plain moves below are used.
                if (doZHop)
                {
                    ISEMPPPlastic ispp_P = slot as ISEMPPPlastic;

                    if (ispp_P != null)
                    {
                        if (lineSegment.Direction.HasFlag(Directions.Left) || lineSegment.Direction.HasFlag(Directions.Right))
                        {
                            zHopHeight = Convert.ToInt32(ispp_P.ZHopHeight);
                        }
                    }
                }

                // With a positive hop height, AddTravelWithZHop handles the whole travel, getting
                // the single unscaled destination, its Z as final height and the chosen speed.
                if (zHopHeight > 0)
                {
                    this.AddTravelWithZHop(
                        new ModelPathPointD[1]
                        {
                            new ModelPathPointD(endPoint.X, endPoint.Y, endPoint.Z)
                        }, endPoint.Z, zHopHeight, jobSpeedXY);
                    return;
                }

                // Without a hop, the planar leg runs at the higher of the two heights: raise,
                // cross, then lower. Example: Z 100 to Z 200 raises to 200 and then crosses, while
                // Z 200 to Z 100 crosses at 200 and then drops to 100.
                long diffZ = lineSegment.Second.Z - lineSegment.First.Z;
                if (diffZ > 0)
                {
                    ScaledPoint raisedPoint = new ScaledPoint
                    (
                        lineSegment.First.X,
                        lineSegment.First.Y,
                        lineSegment.First.Z + diffZ
                    );

                    this.EmitMove(raisedPoint, this.sessionSet.GetSessionDetails().JobSpeedZ.Total);
                }

                if
                (
                    ((lineSegment.Direction != Directions.None) && lineSegment.Direction.HasFlag(Directions.Left))
                    || lineSegment.Direction.HasFlag(Directions.Right)
                )
                {
                    // The target X and Y are reached at the current Z, which after a raise already
                    // equals the destination height.
                    ScaledPoint destinationWithHop = new ScaledPoint
                    (
                        lineSegment.Second.X,
                        lineSegment.Second.Y,
                        this.GetLastScaledPoint().Z
                    );

                    this.EmitMove(destinationWithHop, jobSpeedXY);
                }

                // Lowering comes last, at the Z job speed, so the descent happens only over the
                // destination.
                if (this.GetLastScaledPoint().Z > lineSegment.Second.Z)
                {
                    this.EmitMove(lineSegment.Second, this.sessionSet.GetSessionDetails().JobSpeedZ.Total);
                }
            }
        }

        public void AddTravelAvoidCrossing
        (
            ISEMPPPlastic slotP,
            List<Segment> path,
            bool doZHop,
            long destinationZ
        )
        {
            // movesDiffZ is a rise applied at the path start and lastDiffZ a drop appended at its
            // end. They are set in exclusive branches, so at most one is non-zero.
            long movesDiffZ = 0L;
            long firstLocationZ = 0L;
            long lastDiffZ = 0L;

            // An empty path adds no moves.
            if (!path.TrueAny<Segment>())
            {
                return;
            }

            // With a positive hop height, all segment endpoints go to the hop helpers and the
            // method returns. Absolute mode scales coordinates, destinationZ and hop height by
            // 1/1000 (12500 becomes 12.5) and stores the location reached.
            if (doZHop && Convert.ToInt32(slotP.ZHopHeight) > 0)
            {
                if (this.isAbsolute)
                {
                    ModelPathPointD currentLocation = this.GetLastPoint();

                    this.AddTravelWithZHopInline(
                        path.Select(s => new ModelPathPointD(s.Second.X / 1000d, s.Second.Y / 1000d, s.Second.Z / 1000d)).ToList(),
                        destinationZ / 1000d,
                        Convert.ToInt32(slotP.ZHopHeight) / 1000d,
                        this.sessionSet.GetSessionDetails().JobSpeedXY.Total,
                        ref currentLocation
                    );

                    this.SetLastPoint(currentLocation.ToScaledPoint());
                    return;
                }

                this.AddTravelWithZHop(
                    path.Select(s => new ModelPathPointD(s.Second.X, s.Second.Y, s.Second.Z)).ToList(),
                    destinationZ,
                    Convert.ToInt32(slotP.ZHopHeight),
                    this.sessionSet.GetSessionDetails().JobSpeedXY.Total
                );
                return;
            }

            Segment firstSegment = path.First<Segment>();

            // Without a hop, lastDiffZ is how far the start lies above destinationZ. With a hop
            // requested but a zero height, movesDiffZ is how far destinationZ lies above the
            // start. Negative differences clamp to 0.
            if (!doZHop)
            {
                lastDiffZ = Math.Max(firstSegment.First.Z - destinationZ, 0L);
            }
            else
            {
                movesDiffZ = Math.Max(destinationZ - firstSegment.First.Z, 0L);
            }

            // A rise lifts the path: endpoints at the original start height are raised by
            // movesDiffZ, and a vertical segment to the raised start goes first in the caller's
            // list. Example: start Z 200 and destinationZ 300 give movesDiffZ 100, endpoints at
            // 200 move to 300, and the path begins with a 200-to-300 segment.
            if (movesDiffZ > 0L)
            {
                Segment zHopSegment = new Segment
                (
                    new ScaledPoint(firstSegment.First),

                    new ScaledPoint
                    (
                        firstSegment.First.X,
                        firstSegment.First.Y,
                        firstSegment.First.Z + movesDiffZ
                    )
                );

                firstLocationZ = firstSegment.First.Z;
                path.ForEach((Segment s) =>
                {
                    if (s.First.Z == firstLocationZ)
                    {
                        s.First = new ScaledPoint(s.First.X, s.First.Y, s.First.Z + movesDiffZ);
                    }

                    if (s.Second.Z == firstLocationZ)
                    {
                        s.Second = new ScaledPoint(s.Second.X, s.Second.Y, s.Second.Z + movesDiffZ);
                    }
                });
                path.Insert(0, zHopSegment);
            }

            Segment lastSegment = path.Last<Segment>();

            // A drop appends a vertical segment from the last endpoint down by lastDiffZ, so the
            // descent happens after the planar travel.
            if (lastDiffZ > 0L)
            {
                Segment lastZHopSegment = new Segment
                (
                    new ScaledPoint(lastSegment.Second),

                    new ScaledPoint
                    (
                        lastSegment.Second.X,
                        lastSegment.Second.Y,
                        lastSegment.Second.Z - lastDiffZ
                    )
                );
                path.Add(lastZHopSegment);
            }

            bool isTravelInFillingDirection = this.sessionSet.GetSettings().IsTravelInFillingDirection;
            double clipperCoefficient = ConstantProvider.NumericConstants(88);
            // The minimum is three points because a one-segment run yields only two points, which
            // are sent as a plain move.
            int minPointsForFitting = 3;

            // Consecutive segments are grouped by whether they change Z, keeping path order.
            // Example: rise, XY, XY, drop gives a vertical group, a planar group of two and a
            // vertical group.
            List<(bool IsZMove, List<Segment> Segments)> segmentGroups =
                new List<(bool IsZMove, List<Segment> Segments)>();
            foreach (Segment segment in path)
            {
                bool isZMove = segment.First.Z != segment.Second.Z;

                if (segmentGroups.Count > 0 && segmentGroups[segmentGroups.Count - 1].IsZMove == isZMove)
                {
                    segmentGroups[segmentGroups.Count - 1].Segments.Add(segment);
                }
                else
                {
                    segmentGroups.Add((isZMove, new List<Segment> { segment }));
                }
            }

            foreach ((bool IsZMove, List<Segment> Segments) segmentGroup in segmentGroups)
            {
                if (segmentGroup.IsZMove)
                {
                    // Vertical segments are always emitted one by one at the Z job speed, never
                    // fitted.
                    foreach (Segment segment in segmentGroup.Segments)
                    {
                        this.EmitMove
                        (
                            segment.Second,
                            this.sessionSet.GetSessionDetails().JobSpeedZ.Total
                        );
                    }
                    continue;
                }

                // A planar run becomes a polyline of the first segment's start plus every
                // segment's end, so n segments give n+1 points.
                List<Segment> joinedSegments = segmentGroup.Segments;
                List<ScaledPoint> scaledPoints = new List<ScaledPoint>();
                scaledPoints.Add(joinedSegments.First().First);

                scaledPoints.AddRange(
                    joinedSegments.Select(s => new ScaledPoint(s.Second))
                );

                // Fitting is skipped when travel in filling direction is off or the run is too
                // short; each segment end is then a straight move at the XY job speed.
                if (!isTravelInFillingDirection || (scaledPoints.Count < minPointsForFitting))
                {
                    foreach (Segment segment in joinedSegments)
                    {
                        this.EmitMove
                        (
                            segment.Second,
                            this.sessionSet.GetSessionDetails().JobSpeedXY.Total
                        );
                    }
                    continue;
                }

                try
                {
                    List<PathFittingData> data = new List<PathFittingData>();

                    // Build may replace scaledPoints through ref and fills data with index ranges
                    // into that list, which EmitArcs reads.
                    Build(ref scaledPoints, data, clipperCoefficient);

                    // An empty fitting result falls back to straight moves through every segment
                    // end.
                    if ((data.Count == 0) || (scaledPoints.Count == 0))
                    {
                        foreach (Segment segment in joinedSegments)
                        {
                            this.EmitMove
                            (
                                segment.Second,
                                this.sessionSet.GetSessionDetails().JobSpeedXY.Total
                            );
                        }
                        continue;
                    }

                    this.EmitArcs(slotP, scaledPoints, data);
                }
                catch (Exception)
                {
                    // Any exception during fitting or arc emission also falls back to straight
                    // moves for this run.
                    foreach (Segment segment in joinedSegments)
                    {
                        this.EmitMove
                        (
                            segment.Second,
                            this.sessionSet.GetSessionDetails().JobSpeedXY.Total
                        );
                    }
                }
            }
        }

        public void AddCut(ISEMPPComposite slotC)
        {
            int startIndex;
            int add_from;
            int add_to;

            // The helper returns -1 when there is nothing to cut at; the method then adds nothing,
            // not even the cut-home travel.
            int previousLargestSegmentIndex = this.helperWrapper.GetLargestCutFirstSegment(this.blocks);

            if (previousLargestSegmentIndex == -1)
            {
                return;
            }

            // A travel is added first only when the cut-home distance exceeds
            // ConstantProvider.NumericConstants(7), passing that distance plus the pause between
            // slots and the cut-home speed.
            if (slotC.GetCutHome().Distance.Total > ConstantProvider.NumericConstants(7))
            {
                this.AddTravel
                (
                    slotC,
                    slotC.GetCutHome().Distance.Total + this.sessionSet.GetSessionDetails().PauseBetweenSlots.Total,
                    slotC.GetCutHome().Speed.Total
                );
            }

            int v3 = Convert.ToInt32(this.sessionSet.GetSettings().G0XYSpeed);

            // startIndex is the cut settings' StartPoint minus the G0XYSpeed setting as an int; it
            // drives the range lookup and offsets add_to below.
            startIndex = slotC.GetCutSettings().StartPoint - v3;

            (int FirstSegmentIndex, int LastSegmentIndex) sli = this.helperWrapper.GetSmoothEndLastSegmentIndices(
                previousLargestSegmentIndex,
                startIndex,
                this.blocks
            );

            add_from = sli.FirstSegmentIndex;
            add_to = sli.LastSegmentIndex;

            // A first index of -1 means no range was found, so the method throws the formatted
            // string-table message before touching blocks.
            if (add_from == -1)
            {
                throw new Exception(StringTable.GetFormatString(60681));
            }

            // BuildSmoothEndMoves gets add_from and add_to minus startIndex and returns the moves
            // placed before and after the cut.
            Move previousMove;
            Move newMove;

            (previousMove, newMove) = this.helperWrapper.BuildSmoothEndMoves(
                add_from,
                Convert.ToInt32(add_to - startIndex),
                true,
                true,
                this.bixx
            );

            Cut cut = this.blockFactory.BuildCut(slotC.GetCutSettings().Extrusion.Total);

            List<PPBlock> replacement = new List<PPBlock>()
            {
                previousMove,
                cut,
                newMove
            };

            // Moves with Distance 0 or less are dropped, while non-Move blocks such as the cut are
            // always kept.
            List<PPBlock> movesWithDistance = replacement.Where(
                m => (m is Move m1 && m1.Distance>0) || m is not Move
            ).ToList();

            // The list holds at most three blocks, so this is true only when both moves survive.
            // Example: previousMove with Distance 0 leaves cut and newMove, count 2.
            bool hasMovement =
                movesWithDistance.Count >= 3;

            // The indices passed to AddInlineCuttingSegments are shifted by 2 when all three
            // blocks are kept and by 1 otherwise.
            int additionalSegmentsCount = hasMovement ? 2 : 1;

            this.blocks.Replace(add_from, movesWithDistance);

            this.helperWrapper.AddInlineCuttingSegments(
                slotC,
                Convert.ToInt32(add_from + additionalSegmentsCount),
                Convert.ToInt32(previousLargestSegmentIndex + additionalSegmentsCount),
                this.bixx,
                this.sessionSet.GetSettings().Marker1,
                this.sessionSet.GetSettings().Marker2
            );

            // After the cut, this micro-layer's entry in lastExtrudeFiber is set to
            // ConstantProvider.NumericConstants(54).
            this.lastExtrudeFiber[slotC.GetMLayerIndex()] =
                ConstantProvider.NumericConstants(54);
        }
        // <---------------------- Публичные процедуры



        // Приватные процеудры ------------------------>
        #region Основные
        private void EmitArcs(ISEMPPPlastic slot, List<ScaledPoint> lineSegments, List<PathFittingData> fittingData)
        {
            int jobSpeedXY = this.sessionSet.GetSessionDetails().JobSpeedXY.Total;

            // Each fitting entry names an inclusive range Start..End in lineSegments; entries with
            // a negative Start or an End past the list emit nothing.
            foreach (PathFittingData d1 in fittingData)
            {
                int startIndex = d1.Start;
                int endIndex = d1.End;

                if (startIndex < 0)
                {
                    continue;
                }

                if (endIndex >= lineSegments.Count)
                {
                    continue;
                }

                EMovePathType pathType = d1.MovementType;

                if (pathType == EMovePathType.Linear_move)
                {
                    // Straight moves go to the points after Start up to End, since the point at
                    // Start is treated as already reached.
                    for (int i = startIndex + 1; i <= endIndex; i++)
                    {
                        this.EmitMove(lineSegments[i], jobSpeedXY);
                    }
                    continue;
                }

                // Entry types other than linear and the two arc kinds are ignored.
                if (pathType != EMovePathType.Arc_move_cw && pathType != EMovePathType.Arc_move_ccw)
                {
                    continue;
                }

                ArcSegment segment = d1.GetArcSegment();
                // The arc starts at the builder's current position, not at lineSegments[Start], so
                // it depends on earlier entries having ended there. The center comes from the
                // fitted arc segment.
                ScaledPoint start = new ScaledPoint(this.GetLastScaledPoint());
                ScaledPoint end = lineSegments[endIndex];

                ArcMoveType movementType = d1.MovementType == EMovePathType.Arc_move_cw
                    ? ArcMoveType.G2_Clockwise
                    : ArcMoveType.G3_CounterClockwise;

                // Arc moves are appended with Add in both isAbsolute modes, and the arc end
                // becomes the last point for the next entry.
                ArcMove arcMove = this.blockFactory.BuildArcMove(
                    start,
                    end,
                    segment.Center,
                    movementType,
                    ConstantProvider.NumericConstants(7),
                    ConstantProvider.NumericConstants(7),
                    jobSpeedXY,
                    ConstantProvider.NumericConstants(7),
                    ConstantProvider.NumericConstants(7)
                );

                this.Add(arcMove);
                this.SetLastPoint(end);
            }
        }

        /// <summary>
        /// Emits one straight travel from the last position to endPoint and always records endPoint
        /// as the new last point. Absolute mode divides coordinates by 1000 and calls
        /// AddTravelInline with the location by ref; otherwise a Travel block is appended.
        /// </summary>
        private void EmitMove(ScaledPoint endPoint, int travelSpeedXY)
        {
            Travel travel;
            if (this.isAbsolute)
            {
                ModelPathPointD currentLocation = this.GetLastPoint();
                this.AddTravelInline(
                    new ModelPathPointD(endPoint.X / 1000d, endPoint.Y / 1000d, endPoint.Z / 1000d),
                    travelSpeedXY,
                    ref currentLocation
                );
                this.SetLastPoint(endPoint);
                return;
            }
            travel = this.blockFactory.BuildTravelPath(this.GetLastScaledPoint(), endPoint, travelSpeedXY);
            this.Add(travel);
            this.SetLastPoint(endPoint);
        }

        /// <summary>
        /// Scans from the last segment down to 0 and returns the highest index whose biys entry has
        /// GlobalMicroLayerIndex equal to end, or index unchanged when none matches. Example:
        /// matches at 4 and 7 among 10 segments give 7.
        /// </summary>
        private int FindLayerIndex(int index, long end)
        {
            int result = index;
            for (int i = this.GetSegmentsCount() - 1; i >= 0; i--)
            {
                if (this.biys[i].GlobalMicroLayerIndex == end)
                {
                    result = i;
                    break;
                }
            }
            return result;
        }
        #endregion
    }
}
