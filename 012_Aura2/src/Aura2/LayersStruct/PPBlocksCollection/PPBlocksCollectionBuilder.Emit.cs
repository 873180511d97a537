/*
 * Turns lists of path segments into post-processing blocks appended to the shared `blocks` list.
 * The nozzle position is threaded through every call by reference, so each path picks up where the
 * previous one left off. The three public entry points differ only in the speed, width, role and
 * seam-travel flag they pass per path. AddPathBlocks then opens the path, moves to its start and
 * emits it through one of three emitters: sloped, arc-fitted, or plain segment by segment.
 * Afterwards it closes the path's block range, tags it and records the last segment and slot.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.LayersStruct.PrintLayer;
using Aura2.PostProcessors.Blocks;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Settings.PrintSettings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Aura2.LayersStruct.PPBlocksCollection
{
    public sealed partial class PPBlocksCollectionBuilder : IPPBlocksCollectionBuilder, IModelPathBlockEmitterD, PrintLayer.ModelPrintLayer.IModelPathPolygonEmitterD
    {
        /// <summary>
        /// Generic entry point: passes the caller's nominal width through, no polygon role, and
        /// never suppresses seam travel. A null list emits nothing and leaves the position
        /// untouched.
        /// </summary>
        public void AddModelMovePolygons(
            ISEMPPPlastic slot,
            IReadOnlyList<List<ModelPathSegmentD>>? paths,
            double filamentPerMM,
            int moveSpeed,
            ref ModelPathPointD currentPosition,
            double nominalLineWidthMM,
            double nominalLineHeightMM,
            CancellationToken cancellationToken)
        {
            if (paths is null)
            {
                return;
            }
            foreach (var path in paths)
            {
                // Cancellation is checked only between paths, so a path that has started is
                // emitted in full.
                cancellationToken.ThrowIfCancellationRequested();
                AddPathBlocks(slot, path, filamentPerMM, moveSpeed, ref currentPosition, nominalLineWidthMM, nominalLineHeightMM, null, false);
            }
        }

        public void AddModelMovePolygonsForInset0Plastic(
            ISEMPPPlastic slot,
            IReadOnlyList<List<ModelPathSegmentD>>? paths,
            IReadOnlyList<PolygonRoleType> roles,
            double filamentPerMM,
            int speed,
            double nominalLineHeightMM,
            ref ModelPathPointD position,
            CancellationToken cancellationToken)
        {
            if (paths is null)
            {
                return;
            }

            // Sloped seams apply only when the setting is on and the path-layer index has reached
            // ZSeamInset0PointDecisionPolicy. For example, with a value of 3, layers 0 to 2 never
            // use them.
            var useSlopedSeam = sessionSet.Settings.SlopedPathsEnabled
                && !(_pathLayerIndex < sessionSet.Settings.ZSeamInset0PointDecisionPolicy);

            for (int i = 0; i < paths.Count; i++)
            {
                cancellationToken.ThrowIfCancellationRequested();
                // If roles is shorter than paths, the remaining paths get the default role instead
                // of throwing.
                var role = i < roles.Count ? roles[i] : default(PolygonRoleType);

                // Perimeter and overhang perimeter paths suppress seam travel only when sloped
                // seams are not in use on this layer.
                bool suppressSeamTravel = !useSlopedSeam && (role == PolygonRoleType.Perimeter || role == PolygonRoleType.OverhangPerimeter);

                // Only paths with the default role on layer zero take
                // FirstLayerWPPNonOuterSpeed. Every other path keeps the given speed.
                int appliedSpeed = (_layerIndex == 0 && role == default(PolygonRoleType)) ? sessionSet.Settings.FirstLayerWPPNonOuterSpeed : speed;
                // Width is passed as 0.0 rather than a nominal width; the arc branch resolves it
                // through ResolveLineWidth together with the segment's own width.
                AddPathBlocks(slot, paths[i], filamentPerMM, appliedSpeed, ref position,
                    0.0, nominalLineHeightMM, role, suppressSeamTravel);
            }
        }

        public void AddModelMovePolygonsForInsetXPlastic(
            ISEMPPPlastic slot,
            IReadOnlyList<List<ModelPathSegmentD>>? paths,
            IReadOnlyList<PolygonRoleType> roles,
            double filamentPerMM,
            int speed,
            double nominalLineHeightMM,
            ref ModelPathPointD position,
            CancellationToken cancellationToken)
        {
            if (paths is null)
            {
                return;
            }

            for (int i = 0; i < paths.Count; i++)
            {
                cancellationToken.ThrowIfCancellationRequested();
                var role = i < roles.Count ? roles[i] : default(PolygonRoleType);
                // Unlike the inset-0 variant, suppression here ignores the sloped-seam setting,
                // and the speed is never replaced on the first layer.
                bool suppressSeamTravel = role == PolygonRoleType.Perimeter || role == PolygonRoleType.OverhangPerimeter;
                AddPathBlocks(slot, paths[i], filamentPerMM, speed, ref position,
                    0.0, nominalLineHeightMM, role, suppressSeamTravel);
            }
        }

        private void AddPathBlocks(
            ISEMPPPlastic slot,
            List<ModelPathSegmentD> segments,
            double filamentPerMM,
            int emitSpeed,
            ref ModelPathPointD position,
            double emitWidthMM,
            double emitHeight,
            PolygonRoleType? polygonRole,
            bool suppressSeamTravel)
        {
            // An empty path returns before anything changes, so the position, lastSlot and the
            // remembered last segment all keep their previous values.
            if (segments.Count == 0)
            {
                return;
            }

            // The identity is taken from the first segment only and later applied to the whole
            // path in TagPathBlocks.
            var extrusionSource = ExtrusionSourceIdentity.From(segments[0]);
            // Captured before MoveToPathStart updates the position, so sloped paths ramp from the
            // height the nozzle had on entry.
            double startZ = position.z;
            var extrusionPath = extrusionPathProvider is { } rampProvider
                ? rampProvider.GetApplicableEntry(sessionSet.Settings.ZSeamInset0PointDecisionPolicy)
                : null;
            // A non-positive height falls back to the entry's BaseHeight only when that is
            // positive. For example, a height of 0 with a BaseHeight of 0.2 emits at 0.2.
            if (emitHeight <= 0.0 && extrusionPath is not null && extrusionPath.BaseHeight > 0.0)
            {
                emitHeight = extrusionPath.BaseHeight;
            }
            BeginPath(segments, emitSpeed, extrusionPath, polygonRole);
            PrepareExtrusionState(segments, emitSpeed, slot, filamentPerMM);
            var sloped = extrusionPath as ExtrusionPathSloped;
            bool slopedPathsEnabled = sessionSet.Settings.SlopedPathsEnabled;
            ModelPathPointD startPoint = segments[0].p0;
            // For sloped paths the move targets the current height instead of the first point's
            // own z.
            if (slopedPathsEnabled && sloped is not null)
            {
                startPoint.z = startZ;
            }
            MoveToPathStart(slot, segments, ref position, startPoint);

            // Marks where this path's blocks begin in the list so FinishPathBlocks can work on
            // just that range.
            int firstBlockIndex = blocks.Count;
            ModelPathPointD pathStart = segments[0].p0;
            if (slopedPathsEnabled && sloped is not null)
            {
                AddSlopedBlocks(segments, slot, filamentPerMM, emitSpeed, sloped, startZ, emitWidthMM, emitHeight, ref position);
            }
            else if (sessionSet.Settings.ArcFittingEnabled && segments.Count + 1 >= 3 && !slopedPathsEnabled)
            {
                // Arc fitting needs at least three points, which is two segments. It is skipped
                // whenever sloped paths are enabled globally, even if no sloped entry applies to
                // this path.
                AddFittedPathBlocks(slot, segments, filamentPerMM, emitSpeed, emitWidthMM, emitHeight, ref position);
            }
            else
            {
                AddSimpleSegmentBlocks(slot, segments, filamentPerMM, emitSpeed, emitWidthMM, emitHeight, ref position);
            }

            // FinishPathBlocks receives the suppression flag only if the path was not emitted
            // through the sloped branch.
            FinishPathBlocks(slot, firstBlockIndex, suppressSeamTravel && (!slopedPathsEnabled || sloped is null));
            // The labelled travel block is added whenever suppression was requested, sloped or
            // not. Its coordinates appear only in the label, and the position is not changed here.
            if (suppressSeamTravel)
            {
                ModelPathPointD entryPos = (pathStart + position) * ConstantProvider.NumericConstants(16);
                blocks.Add(blockFactory.CreateBlock<PPBlockTravel>(
                    $"PPMovePathInfillTravelSlope Pos[x={entryPos.x:F3}, y={entryPos.y:F3}, z={entryPos.z:F3}"));
            }
            TagPathBlocks(slot, segments, extrusionSource);

            var lastSegment = segments[segments.Count - 1];
            // The stored last segment and slot are what the next path compares against.
            RememberLastSegment(slot, polygonRole, lastSegment.p0, lastSegment.p1);
            lastSlot = slot;
        }

        private void AddSegmentBlocks(
            ISEMPPPlastic slot,
            IEnumerable<ModelPathSegmentD> segments,
            double filamentPerMM,
            int speed,
            double lineWidthMM,
            double lineHeightMM,
            ref ModelPathPointD position)
        {
            // Extrusion is filamentPerMM times length times FlowRatio, for example 0.05 × 10 × 1.0
            // = 0.5. Speed is the segment's Feedrate, else its Speed, else the argument. Unlike
            // AddSimpleSegmentBlocks, zero-length and zero-flow segments are not skipped.
            foreach (var segment in segments)
            {
                double extrusion = filamentPerMM * segment.Length * segment.FlowRatio;
                double segmentSpeed = segment.Feedrate ?? segment.Speed ?? speed;
                AddSegmentBlock(slot, segment, extrusion, segmentSpeed, ref position, lineWidthMM, segment.Height ?? lineHeightMM);
            }
        }

        private void AddSlopedBlocks(
            List<ModelPathSegmentD> segments,
            ISEMPPPlastic slot,
            double filamentPerMM,
            int speed,
            ExtrusionPathSloped sloped,
            double startZ,
            double lineWidthMM,
            double lineHeightMM,
            ref ModelPathPointD position)
        {
            double totalLength = segments.Sum(s => s.Length);
            // A zero total length returns before any travel move and also avoids dividing by zero
            // in the sampling below.
            if (totalLength <= 0.0)
            {
                return;
            }

            ModelPathPointD start = segments[0].p0;
            // A travel move is inserted if XY drifts beyond the tolerance or z differs at all from
            // startZ.
            if (Math.Abs(position.x - start.x) > ConstantProvider.NumericConstants(81)
                || Math.Abs(position.y - start.y) > ConstantProvider.NumericConstants(81)
                || position.z != startZ)
            {
                ModelPathPointD travelTarget = start;
                travelTarget.z = startZ;
                AddTravelMove(travelTarget, speed, ref position);
            }

            double travelled = 0.0;
            // Each segment end is set to z = baseZ + zFactor × BaseHeight. For example, startZ
            // 1.0, BaseHeight 0.2 and zFactor 0.5 give 1.3.
            double baseZ = startZ + sloped.BaseHeight;
            foreach (var segment in segments)
            {
                // The length is added before sampling, so each segment samples at its end
                // fraction. Lengths 2, 3 and 5 sample 0.2, 0.5 and 1.0.
                travelled += segment.Length;
                var (zFactor, flowFactor, speedOverride) = sloped.Sample(travelled / totalLength);
                // Only the end z of the clone is changed; p0 and the list entry stay as they were.
                ModelPathSegmentD slopedSegment = segment.Clone();

                ModelPathPointD end = slopedSegment.p1;
                end.z = baseZ + zFactor * sloped.BaseHeight;
                slopedSegment.p1 = end;

                double extrusion = filamentPerMM * segment.Length * segment.FlowRatio * flowFactor;
                // A positive override wins and is truncated to an int; otherwise the segment's
                // Speed, else the argument. Feedrate is not consulted here.
                int segmentSpeed = speedOverride > 0.0 ? (int)speedOverride : segment.Speed.GetValueOrDefault(speed);
                // The height is always lineHeightMM; any per-segment Height is ignored on sloped
                // paths.
                AddSegmentBlock(slot, slopedSegment, extrusion, segmentSpeed, ref position, lineWidthMM, lineHeightMM);
            }
        }

        private void AddFittedPathBlocks(
            ISEMPPPlastic slot,
            List<ModelPathSegmentD> segments,
            double filamentPerMM,
            int speed,
            double lineWidthMM,
            double lineHeightMM,
            ref ModelPathPointD position)
        {
            var firstSegmentHolder = new SegmentHolder { Segment = segments[0] };
            // If any segment's settings differ from the first, the path goes to the mixed emitter.
            // Should that throw, it falls back to plain per-segment blocks.
            if (segments.Any(firstSegmentHolder.HasDifferentSettings))
            {
                try
                {
                    AddMixedSegmentBlocks(slot, segments, filamentPerMM, speed, lineWidthMM, lineHeightMM, ref position);
                }
                catch (Exception)
                {
                    AddSimpleSegmentBlocks(slot, segments, filamentPerMM, speed, lineWidthMM, lineHeightMM, ref position);
                }
                return;
            }

            // Point list of count segments + 1: the first start point followed by every end point.
            var points = new List<ModelPathPointD> { segments[0].p0 };
            points.AddRange(segments.Select(s => s.p1));
            var fittings = new List<ModelPathFittingDataD>();
            try
            {
                // The fitter may rewrite points by reference, so fitting indices refer to the
                // rewritten list, not to segments.
                ModelArcFitterD.DoArcFittingAndSimplify(ref points, fittings, ConstantProvider.NumericConstants(47));
                if (fittings.Count == 0 || points.Count == 0)
                {
                    AddSimpleSegmentBlocks(slot, segments, filamentPerMM, speed, lineWidthMM, lineHeightMM, ref position);
                    return;
                }

                ModelPathPointD current = points[0];
                foreach (var fitting in fittings)
                {
                    // Fittings with out-of-range indices are skipped without advancing current.
                    if (fitting.StartIndex < 0 || fitting.EndIndex >= points.Count)
                    {
                        continue;
                    }

                    // Settings come from the segment at the middle of the fitting's index range,
                    // clamped to the list. StartIndex 2 and EndIndex 7 pick segment 4.
                    ModelPathSegmentD source = segments[Math.Clamp((fitting.StartIndex + fitting.EndIndex) / 2, 0, segments.Count - 1)];
                    if (fitting.Type == ModelPathFittingType.Line)
                    {
                        for (int i = fitting.StartIndex + 1; i <= fitting.EndIndex; i++)
                        {
                            ModelPathPointD delta = points[i] - points[i - 1];
                            double length = Math.Sqrt(delta.x * delta.x + delta.y * delta.y);
                            // Length is measured in XY only; pieces shorter than the threshold
                            // emit nothing.
                            if (length < ConstantProvider.NumericConstants(48))
                            {
                                continue;
                            }

                            ModelPathSegmentD lineSegment = source.Clone();
                            lineSegment.p0 = points[i - 1];
                            lineSegment.p1 = points[i];
                            double segmentSpeed = source.Feedrate ?? source.Speed ?? speed;
                            // Extrusion uses this XY length, not segment.Length, and the height is
                            // lineHeightMM rather than the segment's Height.
                            AddSegmentBlock(slot, lineSegment, filamentPerMM * length * source.FlowRatio, segmentSpeed, ref position, lineWidthMM, lineHeightMM);
                        }
                    }
                    else if (fitting.Type == ModelPathFittingType.ArcClockwise || fitting.Type == ModelPathFittingType.ArcCounterClockwise)
                    {
                        // An arc shorter than the threshold emits nothing, but current still
                        // advances to its end below, so the next fitting starts there.
                        if (fitting.Arc.Length >= ConstantProvider.NumericConstants(4))
                        {
                            var arcType = fitting.Type == ModelPathFittingType.ArcClockwise ? ArcMoveType.G2_Clockwise : ArcMoveType.G3_CounterClockwise;
                            double arcSpeed = source.Feedrate ?? source.Speed ?? speed;
                            // The arc starts from current, the previous fitting's end, not from
                            // points[StartIndex].
                            AddArcBlock(
                                slot,
                                current,
                                points[fitting.EndIndex],
                                fitting.Arc.Center,
                                arcType,
                                filamentPerMM * fitting.Arc.Length * source.FlowRatio,
                                arcSpeed,
                                ref position,
                                ResolveLineWidth(source.Width, lineWidthMM),
                                ResolveLineHeight(lineHeightMM),
                                false);
                        }
                    }
                    current = points[fitting.EndIndex];
                }
            }
            catch (Exception)
            {
                // Any exception from fitting or emission sends the whole path through the plain
                // emitter.
                AddSimpleSegmentBlocks(slot, segments, filamentPerMM, speed, lineWidthMM, lineHeightMM, ref position);
            }
        }

        private void AddSimpleSegmentBlocks(
            ISEMPPPlastic slot,
            List<ModelPathSegmentD> segments,
            double filamentPerMM,
            int speed,
            double lineWidthMM,
            double lineHeightMM,
            ref ModelPathPointD position)
        {
            for (int i = 0; i < segments.Count; i++)
            {
                ModelPathSegmentD segment = segments[i];
                // Zero-length or non-positive-flow segments produce no block and leave the
                // position as it was.
                if (segment.Length <= 0.0 || segment.FlowRatio <= 0.0)
                {
                    continue;
                }

                double extrusion = filamentPerMM * segment.Length * segment.FlowRatio;
                double segmentSpeed = segment.Feedrate ?? segment.Speed ?? speed;
                // A segment's own Height overrides the path height here, unlike in the arc-fitted
                // and sloped emitters.
                AddSegmentBlock(slot, segment, extrusion, segmentSpeed, ref position, lineWidthMM, segment.Height ?? lineHeightMM);
            }
        }
    }
}
