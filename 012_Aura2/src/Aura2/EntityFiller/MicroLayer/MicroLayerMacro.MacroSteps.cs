/*
 * Runs the macro's layer steps and the fill that turns a surface into fibers, inner shapes, holes
 * and overlaps, with all state read from and written back to a LayerContext. RunMacroSteps loops,
 * emitting the previous layer each pass, then ends the run, hands off to EligibleProcessor, or
 * advances an index with a periodic reset. FillLayer splits the surface into slices, fills
 * state.Results in parallel through state.ProcessSlice, then merges the results one at a time.
 * Results that have a partner are grouped and built into batches before everything is written
 * back. The cancellation token is re-read from the context at each checkpoint rather than cached.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Aura2.Geometry;
using Aura2.Aura.Engine.Util;
using Aura2.Aura.Engine.Util.GeometryBasics;

namespace Aura2.EntityFiller.MicroLayer
{
    public partial class MicroLayerMacro : MicroLayerBase
    {
        /// <summary>
        /// The loop ends when HaltPredicate holds or the iteration cap (constant 45) is reached. It
        /// returns early after the pending branch, or after EligibleProcessor when the count is
        /// zero or AvailabilityChecker passes. It breaks when CompletionPredicate or
        /// ValidityPredicate fails.
        /// </summary>
        private void RunMacroSteps(
            LayerContext context)
        {
            // Counts index advances since the last periodic reset. When it reaches constant 2, the
            // index is rewritten from IndexReader and the layer is cleared and emitted again.
            int stepsSinceReset = 0;
            int iteration = 0;

            // Guards the pending branch so it can run at most once in this call.
            bool pendingDone = false;

            // Seeds the layer emitted on the first pass. Later passes use the value captured from
            // LayerReader.
            List<List<List<ScaledPoint>>> previousLayer =
                SingletonHolder5622.Copy(LayerAccessor3.Get(context));

            while (!HaltPredicate.Check(context) &&
                   iteration < ConstantProvider.GetConstant(45))
            {
                // Throws OperationCanceledException at the start of any pass once the context's
                // token is cancelled.
                CancellationToken cancellationToken = CancellationSource2.Get(context);
                cancellationToken.ThrowIfCancellationRequested();

                StepEmitter.Emit(
                    this,
                    context,
                    previousLayer,
                    ConstantProvider.GetConstant(13));

                // The pending branch clears the layer and writes the accessor's layer back. It
                // then emits the selected layer, runs PostStepper and returns without reaching the
                // completion check.
                if (!pendingDone &&
                    StepPredicate.Check(this, context))
                {
                    pendingDone = true;

                    LayerClearer.Clear(this, context);

                    LayerWriter2.Write(
                        this,
                        context,
                        LayerAccessor3.Get(context));

                    StepEmitter.Emit(
                        this,
                        context,
                        SingletonHolder5622.Copy(LayerSelector.Select(context)),
                        ConstantProvider.GetConstant(13));

                    PostStepper.Step(this, context);

                    return;
                }

                // A failed completion check ends the loop without calling EligibleProcessor.
                if (!CompletionPredicate.Check(this, context))
                {
                    break;
                }

                // The layer is captured before LayerWriter2 overwrites it with LayerSource2's
                // value, so the next pass emits this pass's state, not the freshly written one.
                previousLayer = SingletonHolder5622.Copy(LayerReader.Read(context));

                // A zero count is tested before any write in this pass, so EligibleProcessor sees
                // the layer as LayerReader returned it.
                if (CountReader2.Read(context) == 0)
                {
                    EligibleProcessor.Process(this, context);

                    return;
                }

                LayerWriter2.Write(
                    this,
                    context,
                    LayerSource2.Read(context));

                if (AvailabilityChecker.Check(context))
                {
                    EligibleProcessor.Process(this, context);

                    return;
                }

                if (!ValidityPredicate.Check(context))
                {
                    break;
                }

                // Advances the index to the current count plus one.
                IndexWriter.Write(
                    context,
                    CountReader2.Read(context) + 1);

                stepsSinceReset += 1;

                // Periodic reset: the index comes from IndexReader, the counter returns to zero,
                // and the cleared layer is re-emitted before completion is checked again.
                if (stepsSinceReset >= ConstantProvider.GetConstant(2))
                {
                    IndexWriter.Write(
                        context,
                        IndexReader.Read(context));

                    stepsSinceReset = 0;

                    LayerClearer.Clear(this, context);

                    StepEmitter.Emit(
                        this,
                        context,
                        SingletonHolder5622.Copy(LayerAccessor3.Get(context)),
                        ConstantProvider.GetConstant(13));

                    // A failure here leaves before iteration is incremented.
                    if (!CompletionPredicate.Check(this, context))
                    {
                        break;
                    }
                }

                iteration += 1;
            }
        }

        /// <summary>
        /// One-shot action. done is set through the ref before any work, so the caller's flag stays
        /// true even if a later step throws and the action is not repeated. If the completion check
        /// fails after the emit, neither LayerWriter2 nor PostStepper runs.
        /// </summary>
        private void RunPendingAction(
            LayerContext context,
            ref bool done)
        {
            if (done)
            {
                return;
            }

            done = true;

            LayerClearer.Clear(this, context);

            StepEmitter.Emit(
                this,
                context,
                SingletonHolder5622.Copy(LayerAccessor3.Get(context)),
                ConstantProvider.GetConstant(13));

            if (!CompletionPredicate.Check(this, context))
            {
                return;
            }

            LayerWriter2.Write(
                this,
                context,
                LayerSource2.Read(context));

            PostStepper.Step(this, context);
        }

        /// <summary>
        /// Results reach the caller only through the context writers. On every path that fills
        /// normally or takes the empty branches, the fiber, geometry, hole, inner, overlap, brim
        /// and result outputs are all written.
        /// </summary>
        private void FillLayer(
            LayerContext context,
            List<List<List<ScaledPoint>>> surface,
            int minInset)
        {
            FillState state = FillStateFactory2.Create();

            state.Context = context;
            state.Owner = this;

            CancellationToken cancellationToken = CancellationSource2.Get(state.Context);
            cancellationToken.ThrowIfCancellationRequested();

            // A non-positive threshold skips slicing. Index 0 and empty lists are written, while
            // brim and result receive the surface passed through SingletonHolder5622.Copy.
            if (ThresholdReader.Read(state.Context) <= 0)
            {
                IntWriter.Write(state.Context, 0);

                FiberListWriter.Write(state.Context, new List<PolygonFiber>());

                GeometryListWriter.Write(state.Context, new List<List<List<ScaledPoint>>>());

                HoleListWriter.Write(state.Context, new List<List<List<ScaledPoint>>>());

                BrimApplier.Apply(
                    state.Context,
                    (surface != null ? SingletonHolder5622.Copy(surface) : null)
                        ?? new List<List<List<ScaledPoint>>>());

                InnerWriter.Write(state.Context, new List<List<List<ScaledPoint>>>());

                OverlapWriter.Write(state.Context, new List<List<List<ScaledPoint>>>());

                ResultWriter.Write(
                    state.Context,
                    (surface != null ? SingletonHolder5622.Copy(surface) : null)
                        ?? new List<List<List<ScaledPoint>>>());

                return;
            }

            state.Slices = SliceSplitter.Split(
                surface,
                SliceInfoReader.Read(state.Context));

            // With no slices, EmptyPredicate picks between writing the same empty outputs, without
            // touching IntWriter, and delegating to FallbackFiller.
            if (state.Slices.Count == 0)
            {
                if (EmptyPredicate.Check(surface, SliceInfoReader.Read(state.Context)))
                {
                    FiberListWriter.Write(state.Context, new List<PolygonFiber>());

                    GeometryListWriter.Write(state.Context, new List<List<List<ScaledPoint>>>());

                    HoleListWriter.Write(state.Context, new List<List<List<ScaledPoint>>>());

                    BrimApplier.Apply(
                        state.Context,
                        (surface != null ? SingletonHolder5622.Copy(surface) : null)
                            ?? new List<List<List<ScaledPoint>>>());

                    InnerWriter.Write(state.Context, new List<List<List<ScaledPoint>>>());

                    OverlapWriter.Write(state.Context, new List<List<List<ScaledPoint>>>());

                    ResultWriter.Write(
                        state.Context,
                        (surface != null ? SingletonHolder5622.Copy(surface) : null)
                            ?? new List<List<List<ScaledPoint>>>());

                    return;
                }

                FallbackFiller.Fill(this, state.Context, surface, minInset);

                return;
            }

            // BaseInset is at least 1 and MaxInset is at least BaseInset. For example, threshold 3
            // with minInset 5 gives 3 and 5, and with minInset 2 gives 3 and 3.
            state.BaseInset = Math.Max(1, ThresholdReader.Read(state.Context));

            state.MaxInset = Math.Max(state.BaseInset, minInset);

            // Limits the slice index reach of multi-slice builds to the context's slice index plus
            // constant 253.
            state.SliceLimit = SliceIndexReader.Read(state.Context) + ConstantProvider.GetConstant(253);

            var fibers = new List<PolygonFiber>();

            var innerShapes = new List<List<List<ScaledPoint>>>();

            var holes = new List<List<List<ScaledPoint>>>();

            var overlaps = new List<List<List<ScaledPoint>>>();

            // Shared with FiberCollector across every batch, so a name seen in an earlier batch is
            // known to later ones.
            var fiberNames = new HashSet<string>();

            // Starts at BaseInset and only rises, taking the largest ShapeIndexReader value of any
            // batch.
            int highestInset = state.BaseInset;

            state.Bounds = BoundsReader.Read(state.Context);

            // One slot per slice, filled by index from ProcessSlice. Slots can stay null, and
            // those are skipped below.
            state.Results = new FillResult[state.Slices.Count];

            // Cancellation stops the parallel run with OperationCanceledException. Parallelism is
            // capped at the processor count.
            Parallel.For(
                0,
                state.Slices.Count,
                new ParallelOptions()
                {
                    CancellationToken = CancellationSource2.Get(state.Context),
                    MaxDegreeOfParallelism = Environment.ProcessorCount
                },
                state.ProcessSlice);

            // Unpartnered results merge straight into the context geometry and the hole list.
            // Partnered ones are deferred in ascending index order for grouping.
            var pendingIndices = new List<int>();

            for (int index = 0; index < state.Slices.Count; index++)
            {
                cancellationToken = CancellationSource2.Get(state.Context);
                cancellationToken.ThrowIfCancellationRequested();

                FillResult result = state.Results[index];

                if (result == null)
                {
                    continue;
                }

                if (PartnerReader.Read(result) == null)
                {
                    GeometryStore.Store(
                        state.Context,
                        LayerAccumulator.Merge(
                            GeometryReader.Read(state.Context),
                            PartGeometryReader.Read(result)));

                    holes = LayerAccumulator.Merge(
                        holes,
                        PartHoleReader.Read(result));
                }
                else
                {
                    pendingIndices.Add(index);
                }
            }

            foreach (List<int> group in GroupSelector.Select(state.Results, pendingIndices))
            {
                // A single-index group is built from its own result. Larger groups are built with
                // access to all slices, results, bounds and the slice limit.
                FillBatch batch = group.Count == 1
                    ? SingleFiberBuilder.Build(state.Results[group[0]])
                    : MultiFiberBuilder.Build(
                        this,
                        state.Context,
                        state.Slices,
                        state.Results,
                        group,
                        state.Bounds,
                        state.SliceLimit);

                // innerShapes holds only batches accepted earlier. A multi-slice batch whose shape
                // overlaps them is rebuilt from the results, using its own shape index.
                if (group.Count > 1 &&
                    ShapeReader.Read(batch).TrueAny() &&
                    Holder1972.IntersectArea(innerShapes, ShapeReader.Read(batch)).TrueAny())
                {
                    batch = ShapeRebuilder.Rebuild(
                        state.Results,
                        group,
                        ShapeIndexReader.Read(batch));
                }

                FiberCollector.Collect(
                    fibers,
                    fiberNames,
                    FiberReader.Read(batch));

                innerShapes = LayerAccumulator.Merge(innerShapes, ShapeReader.Read(batch));

                holes = LayerAccumulator.Merge(holes, HoleReader.Read(batch));

                overlaps = LayerAccumulator.Merge(overlaps, OverlapReader.Read(batch));

                GeometryStore.Store(
                    state.Context,
                    LayerAccumulator.Merge(
                        GeometryReader.Read(state.Context),
                        ShapeAppender.Read(batch)));

                highestInset = Math.Max(highestInset, ShapeIndexReader.Read(batch));
            }

            // Written after all batches, so each writer receives the fully merged lists.
            FiberListWriter.Write(state.Context, fibers);

            GeometryListWriter.Write(state.Context, innerShapes);

            HoleListWriter.Write(state.Context, holes);

            OverlapWriter.Write(state.Context, overlaps);

            IntWriter.Write(state.Context, highestInset);

            // Reads the context geometry after every merge above, so it includes both unpartnered
            // results and batch shapes.
            InnerWriter.Write(
                state.Context,
                SingletonHolder5622.Copy(GeometryReader.Read(state.Context)));

            BrimApplier.Apply(
                state.Context,
                SliceMerger.Merge(surface, ThresholdProvider.Read(state.Context)));

            ResultWriter.Write(
                state.Context,
                LayerCombiner.Combine(surface, innerShapes, holes));
        }

        /// <summary>
        /// Builds one slice result by trying insets from firstInset to lastInset. It stops at the
        /// first inset whose slice leaves the boundary and returns at the first inset that yields
        /// any fibers.
        /// </summary>
        private FillResult BuildSlice(
            LayerContext context,
            FiberGroup group,
            SurfaceGeometryD boundary,
            int firstInset,
            int lastInset,
            int windowSize)
        {
            CancellationToken cancellationToken = CancellationSource2.Get(context);
            cancellationToken.ThrowIfCancellationRequested();

            List<List<List<ScaledPoint>>> baseSlice = SliceFactory.Create(
                SliceGeometryReader.Read(group),
                SliceLevelReader.Read(group),
                firstInset,
                ContextFillRule.Read(context));

            // If even the first inset falls outside the boundary, an empty result is returned and
            // no slice context is created.
            if (!ContainmentPredicate.Check(baseSlice, boundary))
            {
                return EmptyResultFactory.Create();
            }

            // Per-inset writes go to this separate context instead of the caller's.
            LayerContext sliceContext = LayerFactory4.Create(
                this,
                context,
                SliceGeometryReader.Read(group));

            // The first pass rebuilds the firstInset slice already checked above. If lastInset is
            // below firstInset, the loop never runs and the fallback is returned.
            for (int inset = firstInset; inset <= lastInset; inset++)
            {
                cancellationToken = CancellationSource2.Get(context);
                cancellationToken.ThrowIfCancellationRequested();

                List<List<List<ScaledPoint>>> slice = SliceFactory.Create(
                    SliceGeometryReader.Read(group),
                    SliceLevelReader.Read(group),
                    inset,
                    ContextFillRule.Read(context));

                if (!ContainmentPredicate.Check(slice, boundary))
                {
                    break;
                }

                IntWriter.Write(sliceContext, inset);

                FiberWriter.Write(sliceContext, SurfaceConverter.Convert(slice));

                LayerRefresher.Refresh(
                    this,
                    sliceContext,
                    LayerAccessor3.Get(sliceContext));

                FiberResult sliceResult = SliceResultFactory.Create(
                    SliceWindowFactory.Create(
                        sliceContext,
                        LayerAccessor3.Get(sliceContext),
                        inset,
                        windowSize,
                        inset),
                    SliceLevelReader.Read(group),
                    SliceOptionsReader.Read(group));

                if (FiberCounter.Read(sliceResult).TrueAny())
                {
                    // The inset's slice becomes the result shape, and the base slice is stored as
                    // its hole geometry.
                    FillResult result = EmptyResultFactory.Create();

                    ResultSetter.Set(result, slice);

                    ResultHoleSetter.Set(result, SingletonHolder5622.Copy(baseSlice));

                    ResultSliceSetter.Set(result, sliceResult);

                    return result;
                }
            }

            // No inset produced fibers, so the base slice serves as both shape and holes with no
            // slice result set.
            FillResult fallback = EmptyResultFactory.Create();

            ResultSetter.Set(fallback, baseSlice);

            ResultHoleSetter.Set(fallback, SingletonHolder5622.Copy(baseSlice));

            return fallback;
        }

        /// <summary>
        /// Breadth-first search splits indices into connected groups. An index leaves remaining
        /// when it is enqueued, so each distinct index lands in exactly one group and a duplicate
        /// in indices is skipped. For example, with indices [4,1,7], where only 4 and 7 are
        /// adjacent, the result is [[4,7],[1]]. Groups follow the order of first appearance and
        /// each is sorted ascending.
        /// </summary>
        internal static List<List<int>> GroupConnectedIndices(
            IReadOnlyList<FillResult> results,
            IReadOnlyList<int> indices)
        {
            var groups = new List<List<int>>();

            var remaining = new HashSet<int>(indices);

            foreach (int start in indices)
            {
                if (!remaining.Remove(start))
                {
                    continue;
                }

                var group = new List<int>();

                var queue = new Queue<int>();

                queue.Enqueue(start);

                while (queue.Count > 0)
                {
                    int current = queue.Dequeue();

                    group.Add(current);

                    // The current index was already removed from remaining, so it is never
                    // compared with itself.
                    foreach (int neighbor in indices)
                    {
                        if (!remaining.Contains(neighbor))
                        {
                            continue;
                        }

                        // Both regions are converted again for every pair checked, and a null
                        // result gives a null region.
                        FillResult currentResult = results[current];
                        FiberResult currentRegion = currentResult == null
                            ? null
                            : RegionConverter2.Convert(currentResult);

                        FillResult neighborResult = results[neighbor];
                        FiberResult neighborRegion = neighborResult == null
                            ? null
                            : RegionConverter2.Convert(neighborResult);

                        if (AdjacencyChecker.Check(currentRegion, neighborRegion))
                        {
                            remaining.Remove(neighbor);
                            queue.Enqueue(neighbor);
                        }
                    }
                }

                group.Sort();

                groups.Add(group);
            }

            return groups;
        }

        /// <summary>
        /// Returns false when either region is null or empty. Otherwise it returns whether the two
        /// region geometries share a non-empty intersection area.
        /// </summary>
        private static bool AreAdjacent(
            FiberResult first,
            FiberResult second)
        {
            if (first != null &&
                RegionReader.Read(first).TrueAny() &&
                second != null &&
                RegionReader.Read(second).TrueAny())
            {
                return Holder1972
                    .IntersectArea(
                        RegionGeometryReader.Read(first),
                        RegionGeometryReader.Read(second))
                    .TrueAny();
            }

            return false;
        }
    }
}
