/*
 * Slices a set of triangle models into layers and returns the sliced collection together with its
 * micro-layer contours. All stages share one generation context. First, layer data is built for
 * each model, and the layer indices of all models are merged into one ordered list. Progress
 * totals are then reported to the generation service, and each model is sliced on its own
 * background task. The results are gathered into a collection, which a final micro-layer pass
 * consumes. Cancellation is checked between stages, so a cancelled token ends the run with an
 * exception.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.Services;
using Aura2.EntityFiller;
using Aura2.SettingsDB.Models;
using Aura2.Slicer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Aura2.SlicingEngine
{

    public partial class SlicingEngine : ISlicingEngine, IGenerationResultBuilder
    {
        public async Task<(SlicedModelsCollection, List<MicroLayerContours>)> SliceModels(SessionSet session,
            IReadOnlyCollection<ITriangleModel> allModels,
            GenerationService generationService,
            CancellationToken cancellationToken)
        {
            // Every slice job below receives this same context instance as its Closure, so
            // concurrent tasks share its state.
            var context = GenerationContextFactory.egyv();
            context.Session = session;
            context.Engine = this;
            context.Service = generationService;
            context.CancelToken = cancellationToken;
            context.CancelToken.ThrowIfCancellationRequested();

            // Dictionary.Add throws if allModels contains the same model twice.
            context.ModelToLayers = new Dictionary<ITriangleModel, List<LayerData>>();
            foreach (var model in allModels)
            {
                context.CancelToken.ThrowIfCancellationRequested();
                // The maximum Z is truncated to an int, so a height of 12.7 is passed as 12.
                var layers = LayerDataBuilder.efxd(model, context.Session, (int)ModelBoundsMax.egdj(model).Z, context.CancelToken);
                context.ModelToLayers.Add(model, layers);
            }
            context.CancelToken.ThrowIfCancellationRequested();

            // The combined per-model indices are deduplicated and sorted ascending; for example,
            // {0,1,2} and {1,2,3} become {0,1,2,3}.
            context.LayerIndices = PolygonHelper.MakeAHugeMess<int>(
                    context.ModelToLayers.Select(CachedDelegates.DelegateHandlers.CollectLayerIndices).ToList())
                .Distinct()
                .OrderBy(CachedDelegates.DelegateHandlers.Identity)
                .ToList();

            context.ModelToIndices = context.ModelToLayers.ToDictionary(
                CachedDelegates.DelegateHandlers.GetModelKey,
                new Func<KeyValuePair<ITriangleModel, List<LayerData>>, List<int>>(context.bqoe));

            int indexCount = context.ModelToIndices.Values.Sum(CachedDelegates.DelegateHandlers.CountIndices);
            int secondCount = indexCount;
            int thirdCount = indexCount;
            int modelCount = allModels.Sum(new Func<ITriangleModel, int>(context.bqoe));
            int fifthCount = modelCount;

            // The total counts indexCount three times and modelCount twice. For example,
            // indexCount 10, modelCount 4 and 6 layer indices give 30+8+6=44.
            StaticSlot161.ddnu(context.Service, 0, ConstantProvider.GetConstant(36),
                indexCount + secondCount + thirdCount + modelCount + fifthCount + context.LayerIndices.Count,
                StringTable.GetFormatString(174483));
            StaticSlot162.ddnw(context.Service, StringTable.GetFormatString(174572), indexCount);
            StaticSlot162.ddnw(context.Service, StringTable.GetFormatString(174536), secondCount);
            StaticSlot162.ddnw(context.Service, StringTable.GetFormatString(174467), thirdCount);
            StaticSlot162.ddnw(context.Service, StringTable.GetFormatString(175685), context.LayerIndices.Count);

            var sliceTasks = new List<Task<List<ISlicedModel>>>();
            foreach (var model in allModels)
            {
                var job = LayerSliceJobFactory.egyx();
                job.Closure = context;
                job.Model = model;
                job.Closure.CancelToken.ThrowIfCancellationRequested();
                // Only models that pass the filter get a mask; for the others it stays null.
                job.MaskToLayers = ModelFilter.egrv(job.Model)
                    ? ModelSlicer.egyz(this, job.Closure.Session, ModelIdProvider.egrx(job.Model), (int)ModelBoundsMax.egdj(job.Model).Z, job.Closure.CancelToken)
                    : null;
                // Passing the token means a job cancelled before it starts never runs. In that
                // case the awaited WhenAll throws.
                var sliceTask = Task.Run<List<ISlicedModel>>(new Func<Task<List<ISlicedModel>>>(job.bqol), job.Closure.CancelToken);
                sliceTasks.Add(sliceTask);
            }

            // WhenAll returns results in the order of sliceTasks, which matches allModels, and
            // rethrows if any task failed.
            var sliceResults = await Task.WhenAll(sliceTasks);
            var slicedModels = sliceResults.SelectMany(CachedDelegates.DelegateHandlers.AsEnumerableModels).ToList();

            context.CancelToken.ThrowIfCancellationRequested();

            // The collection is built only after every slice task has finished.
            var slicedModelsCollection = SlicedModelsCollectionFactory.egzb(context.Session, bqin, ppBlocksBuilderHelperWrapper, entityFillerHelper, supportHelperWrapper);
            SlicedModelsFiller.egzd(slicedModelsCollection, slicedModels);

            // The micro-layer pass runs over the sorted, distinct LayerIndices and receives an
            // Action bound to the shared context.
            var microLayers = await ModelSliceRunner.egzf(slicedModelsCollection, context.LayerIndices, context.CancelToken, new Action(context.bqoe));

            context.CancelToken.ThrowIfCancellationRequested();
            // The same format string opened the progress report at the start, and it is reported
            // again here after the last cancellation check.
            StaticSlot164.ddoa(context.Service, StringTable.GetFormatString(174483));

            return (slicedModelsCollection, microLayers);
        }
    }
}
