using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.Services;
using Aura2.Aura.Models.Entities.PrintData;
using Aura2.Aura.Models.Enums;
using Aura2.EntityFiller;
using Aura2.LayersStruct.PPBlocksCollection;
using Aura2.PostProcessors;
using Aura2.PostProcessors.Blocks;
using Aura2.PostProcessors.Time;
using Aura2.SettingsDB.Models;
using Aura2.SlicingEngine;

namespace Aura2.LayersStruct
{
    /// <summary>
    /// Turns the layer structure into code: the blocks of the layers are built batch by batch,
    /// timed by the printer's time planner and written by the post-processor of the printer's
    /// type into the writer as they come.
    /// </summary>
    public static class GFactory
    {
        public static async Task<(RawMementoBundle MementoBundle, GenerationSummary Summary)> GenerateAsync<TEntityType>(
            List<(TEntityType EntityType, List<LayerStruct> Layers)> layerStructs,
            SessionSet sessionSet,
            SlicedModelsCollection slicedModels,
            IPPBlocksBuilderHelperWrapper helperWrapper,
            List<MicroLayerContours> microLayerContours,
            GenerationService generationData,
            Stopwatch stopwatch,
            TextWriter gCodeWriter,
            InsetFiberHelper insetFiberHelper,
            CancellationToken ct)
        {
            ct.ThrowIfCancellationRequested();

            // Every group's macro layers are printed together, bottom up.
            var macroLayers = layerStructs.SelectMany(g => g.Layers).OrderBy(l => l.Index).ToList();
            var layers = macroLayers.SelectMany(m => m.PrintLayers).ToList();

            IPPBlocksCollectionBuilder builder = new PPBlocksCollectionBuilder(new BlockFactory.BlockFactory(), helperWrapper, sessionSet,
                microLayerContours, layers.Any(l => l.HasReinforcedInsets()), layers.Any(l => l.HasReinforcedInfills()));

            // The caller may hand no progress service; the batches then report to the default one.
            var batches = new PrintLayersCollection(sessionSet, macroLayers).GenerateBlockBatches(builder, generationData ?? GenerationService.Default, ct);

            TimeConsumption timeConsumption = null;
            await StreamingCodeOutput.WriteAsync(
                CreatePostProcessor(sessionSet.PPType),
                PPBlocksBuilderHelper.CompatCreateTimePlanner(sessionSet.Printer),
                ToAsync(batches, ct),
                PPBlocksBuilderHelper.CompatCreatePrinterState(sessionSet),
                gCodeWriter,
                ct,
                time => timeConsumption = time).ConfigureAwait(false);

            await gCodeWriter.FlushAsync().ConfigureAwait(false);

            // No settings memento is made here; the caller's memento creator makes it.
            return (null, new GenerationSummary
            {
                DateTime = DateTime.UtcNow,
                Time = timeConsumption?.TotalAmountTime ?? 0,
            });
        }

        /// <summary>
        /// One post-processor per printer type; a type with none stops the generation.
        /// </summary>
        private static PostProcessor CreatePostProcessor(PostprocessorType type) => type switch
        {
            PostprocessorType.MARLIN => new PostProcessorMarlin(),
            PostprocessorType.PROM => new PostProcessorProm(),
            PostprocessorType.NOVA => new PostProcessorNova(),
            PostprocessorType.SK3 => new PostProcessorSk3(),
            _ => throw new NotSupportedException($"No post-processor for {type}"),
        };

        private static async IAsyncEnumerable<IReadOnlyList<PPBlock>> ToAsync(IEnumerable<IReadOnlyList<PPBlock>> batches,
            [EnumeratorCancellation] CancellationToken ct)
        {
            foreach (var batch in batches)
            {
                ct.ThrowIfCancellationRequested();
                yield return batch;
            }
            await Task.CompletedTask;
        }
    }
}
