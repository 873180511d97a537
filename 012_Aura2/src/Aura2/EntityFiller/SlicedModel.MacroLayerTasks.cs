/*
 * Runs slicing work for the model on the thread pool. Most public methods start one Task.Run for
 * each entry in layerGroups or macroLayers and await them all together. They then check the token,
 * so cancellation seen inside work that returned normally still surfaces as
 * OperationCanceledException. DrawLayerWithSubSlicingAsync works in order: it prepares
 * sub-slicing, post-processes the filled micro layers, copies blocked order back index by index,
 * and then draws collected skins on one background task.
 */
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.Services;
using Aura2.EntityFiller;
using Aura2.EntityFiller.MicroLayer;
using Newtonsoft.Json;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Aura2.Geometry;
using Aura2.LayersStruct.PrintLayer.ModelPrintLayer;
using Unity;

namespace Aura2.EntityFiller
{
    public partial class SlicedModel : ISlicedModel
    {
        public async Task DrawSolidAreaAsync(GenerationService generationService, CancellationToken token)
        {
            // Every group's task is stored so WhenAll waits for all of them and rethrows any
            // failure.
            List<Task> tasks = new();
            foreach (var layers in layerGroups)
            {
                var task = Task.Run(() =>
                {
                    DrawSolidArea(layers, generationService, token);
                }, token);
                tasks.Add(task);
            }

            await Task.WhenAll(tasks);
            token.ThrowIfCancellationRequested();
        }

        public async Task DrawLayerWithSubSlicingAsync(GenerationService generationService, BoundingBox m_bounding_box, CancellationToken token)
        {
            PrepareSubSlicing(generationService, token);
            // The format string passed to DrawSkins depends on the IsDorrivex result; only a value
            // equal to false selects 44841.
            var visualDebugSettingType = this.IsDorrivex() != false ? StringTable.GetFormatString(44927) : StringTable.GetFormatString(44841);
            // Each filled micro layer is turned into a list of its cache keys, keeping the order
            // of _fulledLayers.
            var listOfLayers = _fulledLayers.Select<MicroLayerBase, IReadOnlyList<SliceCacheKey>>(x => x.ToList()).ToList();

            var postprocessedFullLayers = Helper.ApplyPostProcessWithDistorView(listOfLayers, token);
            // Results are paired by index, so the post-processed list must hold at least one entry
            // for each filled layer, in the same order.
            for (int i = 0; i < _fulledLayers.Count; i++)
            {
                MoveBlockedOrder(_fulledLayers[i], postprocessedFullLayers[i]);
            }
            var skins = CollectSkins();
            await Task.Run(() =>
            {
                DrawSkins(skins, generationService, visualDebugSettingType, m_bounding_box, token);
            }, token);
            token.ThrowIfCancellationRequested();
        }

        private async Task<Dictionary<int, List<List<List<ScaledPoint>>>>> BuildMicroLayersWithIRFAsync(GenerationService generationService, CancellationToken token)
        {
            // Load balancing hands out layers in small chunks, so a few slow layers do not leave
            // other threads idle.
            var partitioner = Partitioner.Create(_fulledLayers, loadBalance: true);
            var options = new ParallelOptions
            {
                CancellationToken = token,
                MaxDegreeOfParallelism = Environment.ProcessorCount
            };
            // Parallel.ForEach blocks until every layer is built, so this method does all its work
            // synchronously before returning.
            Parallel.ForEach(partitioner, options, microLayer =>
            {
                BuildMicroLayerIRF(microLayer, generationService, token);
            });
            // Keys come from each layer's Order, and a duplicate Order makes ToDictionary throw;
            // every value starts as an empty list.
            var microlayersWithIRF = _fulledLayers.ToDictionary(k => k.Order, v => new List<List<List<ScaledPoint>>>());
            return microlayersWithIRF;
        }

        public async Task RunMacroLayerTasksAsync(GenerationService generationService, CancellationToken token)
        {
            List<Task> tasks = new();
            foreach (var macroLayer in macroLayers)
            {
                // The token is also passed to Task.Run, so a task that has not started when
                // cancellation arrives ends cancelled.
                var task = Task.Run(() =>
                {
                    RunMacroLayerTask(macroLayer, generationService, token);
                }, token);
                tasks.Add(task);
            }

            await Task.WhenAll(tasks);
            token.ThrowIfCancellationRequested();
        }

        public async Task ProcessMacroLayersAsync(GenerationService generationService, CancellationToken token)
        {
            List<Task> tasks = new();
            foreach (var macroLayer in macroLayers)
            {
                var task = Task.Run(() =>
                {
                    ProcessMacroLayer(macroLayer, generationService, token);
                }, token);
                tasks.Add(task);
            }

            await Task.WhenAll(tasks);
            token.ThrowIfCancellationRequested();
        }

        public async Task ProcessMacroLayerBatchAsync(GenerationService generationService, CancellationToken token)
        {
            List<Task> tasks = new();
            foreach (var macroLayer in macroLayers)
            {
                var task = Task.Run(() =>
                {
                    ProcessMacroLayerBatch(macroLayer, generationService, token);
                }, token);
                tasks.Add(task);
            }

            await Task.WhenAll(tasks);
            token.ThrowIfCancellationRequested();
        }
    }
}
