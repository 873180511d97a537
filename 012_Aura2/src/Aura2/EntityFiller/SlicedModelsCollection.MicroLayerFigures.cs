/*
 * Turns sliced models into micro-layer polygon sets and contour figures, running the per-model and
 * per-layer work concurrently on the thread pool. SliceMicroLayers converts every model in
 * parallel and drops null results. GenerateMicroLayerFigures starts one task per entry of the
 * layer list and gathers their results in list order. Both methods check the cancellation token
 * before and after the parallel work.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.Services;
using Aura2.Geometry;
using Aura2.LayersStruct;
using Aura2.LayersStruct.PrintLayer;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer;
using Aura2.PostProcessors.Blocks;
using Aura2.Slicer;
using ClipperLib;
using Newtonsoft.Json;
using g3;
using Aura2.EntityFiller.MicroLayer;
using System.Linq;

namespace Aura2.EntityFiller
{
    public partial class SlicedModelsCollection
    {
        /// <summary>
        /// Создает микро слой на основе срезанной модели
        /// </summary>
        /// <param name="generationService"></param>
        /// <returns></returns>
        public async Task<List<Dictionary<int, List<List<List<ScaledPoint>>>>>> SliceMicroLayers(GenerationService generationService, List<ISlicedModel> models,
            CancellationToken cancellationToken)
        {
            // Task.WhenAll waits for every conversion and keeps the input order; if any conversion
            // throws, the exception surfaces here.
            var microLayers = await Task.WhenAll(models.Select(r => ConvertToPolygons(generationService, r, cancellationToken)));
            // Null conversions are removed, so the result can be shorter than models and its
            // positions may no longer match them.
            var listToReturn = microLayers.ToList().Where(r => r != null).ToList();
            return listToReturn;
        }

        /// <summary>
        /// По массиву слоев строит фигуры - контуры
        /// </summary>
        /// <param name="model"></param>
        /// <param name="layers"></param>
        public async Task<List<MicroLayerContours>> GenerateMicroLayerFigures(SlicedModelsCollection model, List<int> layers)
        {
            // Runs without cancellation and without a progress callback.
            return await GenerateMicroLayerFigures(model, layers, CancellationToken.None, null);
        }

        /// <summary>
        /// По массиву слоев строит фигуры - контуры
        /// </summary>
        /// <param name="model"></param>
        /// <param name="layers"></param>
        public async Task<List<MicroLayerContours>> GenerateMicroLayerFigures(SlicedModelsCollection model, List<int> layers,
            CancellationToken cancellationToken, Action progressChanged = null)
        {
            cancellationToken.ThrowIfCancellationRequested();
            List<Task<MicroLayerContours>> tasks = new List<Task<MicroLayerContours>>();
            var maxOver = (int)(model.OriginalModel.Count * model.Settings.ModelQualityBuildOptions.SafetyCoeff);
            var minOver = (int)(model.OriginalModel.Count * model.Settings.ModelQualityBuildOptions.GapCoeff);

            for (int i = 0; i < layers.Count; i++)
            {
                // A for-loop variable is shared across iterations, so each closure needs its own
                // copy to see its own index rather than a later value of i.
                var temp = i;
                cancellationToken.ThrowIfCancellationRequested();

                // The token passed to Task.Run only stops tasks that have not started yet.
                tasks.Add(Task.Run(() =>
                {
                    MicroLayerContours firstMl = null;

                    firstMl = model.AngleTreeLayers.FindFirstNotNull(r => GenerateMicroLayer(temp, out firstMl));

                    return firstMl;
                }, cancellationToken));
            }

            // Result k comes from task k, so the output follows the order of positions in layers.
            var listToReturn = (await Task.WhenAll(tasks)).ToList();
            // Cancellation after the tasks finish throws and discards the results already
            // gathered.
            cancellationToken.ThrowIfCancellationRequested();
            return listToReturn;
        }
    }
}
