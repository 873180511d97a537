/*
 * Builds print layers for every sliced model concurrently and tags each layer with the position of
 * the model it came from. Each model's layers come from two steps: perimeter layers are produced
 * first, then passed with entityFillerHelper to build the keyed layer lists that are returned.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Aura2.Aura.Engine.Util.Services;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Geometry;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer;

namespace Aura2.EntityFiller
{
    public partial class SlicedModelsCollection
    {
        internal async Task<List<Dictionary<int, List<IModelPrintLayer>>>> GetPartsLayers(List<ISlicedModel> _slicedModels, Dictionary<int, List<List<List<ScaledPoint>>>> modelContours, GenerationService generationService, BoundingBox boundingBox, CancellationToken ct)
        {
            // Select is lazy, but Task.WhenAll enumerates it once, so every model's work starts
            // before any result is awaited.
            var tasks = _slicedModels.Select(task => GetPartLayers(task, modelContours, generationService, boundingBox, ct));
            // WhenAll returns results in input order, so a list position matches the model's
            // position in _slicedModels.
            var allModelsLayers = (await Task.WhenAll(tasks)).ToList();

            for (int modelIndex = 0; modelIndex < allModelsLayers.Count; modelIndex++)
            {
                foreach (var layersList in allModelsLayers[modelIndex].Values)
                {
                    foreach (var layer in layersList)
                    {
                        // For example, every layer of the third model gets 2.
                        layer.BelongsToModelGroupWithIndex = modelIndex;
                    }
                }
            }

            return allModelsLayers;
        }

        private async Task<Dictionary<int, List<IModelPrintLayer>>> GetPartLayers(ISlicedModel slicedModel, Dictionary<int, List<List<List<ScaledPoint>>>> modelContours, GenerationService generationService, BoundingBox boundingBox, CancellationToken ct)
        {
            List<IModelPrintLayer> perimetersLayers
                = await StaticSlot191.ddqc(slicedModel, modelContours, generationService, boundingBox, ct);

            // Runs only after the awaited perimeter layers are complete.
            return StaticSlot192.ddqe(entityFillerHelper, perimetersLayers);
        }
    }
}
