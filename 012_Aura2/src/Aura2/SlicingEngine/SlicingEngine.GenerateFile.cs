/*
 * Produces a G-code file: GenerateFileAsync runs the shared generation pipeline with the caller's
 * writer and turns a successful result into a GenerationSummary of slot lengths, weights and time.
 * Generate is the output stage. It builds the block list, estimates print time, and chooses a
 * post-processor from PostprocessorType. It then prepends initialization blocks and post-processes
 * everything into a buffer. The slot data that comes out of that pass drives the print data and
 * heat-up estimates that go into the header, and the header is written before the buffered body.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Aura2.Aura.Engine.Util.Services;
using Aura2.Aura.Models.Entities.PrintData;
using Aura2.Aura.Models.Enums;
using Aura2.LayersStruct;
using Aura2.LayersStruct.PPBlocksCollection;
using Aura2.LayersStruct.PrintLayer;
using Aura2.PostProcessors;
using Aura2.PostProcessors.Blocks;
using Aura2.PostProcessors.Time;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Models;
using Aura2.SettingsDB.Settings.PrintSettings;
using Newtonsoft.Json;

namespace Aura2.SlicingEngine;

public partial class SlicingEngine : ISlicingEngine, IGenerationResultBuilder
{
    //=============================================================
    public async Task<(GenerationSummary? result, Exception? exception)> GenerateFileAsync(TextWriter gcodeWriter,
        SessionSet sessionSet, List<Part> parts,
        GenerationService generationService, CancellationToken cancellationToken,
        SlicingRuntimeOptions runtimeOptions)
    {
        Exception? exception = null;

        // A null writer fails here, before any generation work or progress reporting begins.
        if (gcodeWriter == null)
            throw new ArgumentNullException(nameof(gcodeWriter));

        var generationResult =
            await GenerateAsync(sessionSet, parts, generationService, cancellationToken, null,
                gcodeWriter, runtimeOptions);

        exception = generationResult.exception;

        GenerationSummary summary = null;

        // A summary is built only when no exception came back, so callers get either a summary or
        // an exception, not both.
        if (exception == null)
            summary = new GenerationSummary
            {
                SlotLengths = generationResult.generationResult!.SlotLengths,
                SlotWeights = generationResult.generationResult.SlotWeights,
                TimeConsumption = generationResult.generationResult.TimeConsumption
            };

        return (summary, exception);
    }

    //=============================================================
    private async Task<IGenerationResult> Generate(SessionSet sessionSet, GenerationService generationService,
        IPPBlocksCollectionBuilder blocksBuilder, IEnumerable<IReadOnlyList<PPBlock>> layerGroups,
        List<PrintLayerMacro> macroLayers, TextWriter gcodeWriter, Action<string> log,
        CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        // The same built blocks feed the time estimate, the step-weight table and the second loop
        // of EnumerateBlocks.
        var blocks = blocksBuilder.Build();

        // FinishOperation further down is reached only if every step in between completes without
        // throwing or being cancelled.
        generationService.StartOperation("Generation");

        var timePlanners = new TimePlanner(sessionSet.PrintSettings);

        foreach (var _ in layerGroups)
            cancellationToken.ThrowIfCancellationRequested();

        TimeConsumption printTime;

        // Only Sk3subsonic estimates time with its own post-processor and a printer state. Every
        // other type uses the TimePlanner built from the print settings.
        if (sessionSet.PrintSettings.PostprocessorType != PostprocessorType.Sk3subsonic)
        {
            printTime = timePlanners.CalculateTimeConsumption(blocks, cancellationToken, null);
        }
        else
        {
            var timePostProcessor = new PostProcessorSk3
            {
                Logger = _logger,
                PrintSettings = sessionSet.PrintSettings,
                MachineState = sessionSet.MachineState
            };

            printTime = timePostProcessor.CalculateTimeConsumption(blocks, PrinterStateFactory.Create(sessionSet),
                cancellationToken, null);
        }

        cancellationToken.ThrowIfCancellationRequested();

        // For example, two macros with 3 and 5 layers give 8, which is passed both to block
        // initialization and to the header.
        var totalMacros = macroLayers.Sum(macro => macro.LayersCount);

        var postprocessorType = sessionSet.PrintSettings.PostprocessorType;

        PostProcessor postProcessor;

        // An unlisted type throws here, before anything is written to the output.
        switch (postprocessorType)
        {
            case PostprocessorType.None:
                postProcessor = new PostProcessorPreview(); break;
            case PostprocessorType.Marlin:
                postProcessor = new PostProcessorMarlin(); break;
            case PostprocessorType.SkBinary:
                postProcessor = new PostprocessorSBF(); break;
            case PostprocessorType.Sk3subsonic:
                postProcessor = new PostProcessorSk3(); break;
            default:
                throw new Exception("No defined firmware");
        }

        var printerState = PrinterStateFactory.Create(sessionSet);

        var ppBlocks = new List<PPBlock>();

        // Fills ppBlocks with the blocks that EnumerateBlocks yields ahead of the built blocks.
        PostprocessorFactoryLoader.InitializePPBlocks(ref ppBlocks, sessionSet, printerState.Slots, totalMacros);

        // Keeps the last CurrentLayer for each step, with groups in order of first appearance. For
        // example, (1, 0.2), (1, 0.5), (2, 0.3) becomes (1, 0.5), (2, 0.3).
        var stepWeights = blocks
            .OfType<CurrentLayer>()
            .Select(layer => new Pair2<int, double>(layer.Step, layer.Weight))
            .GroupBy(weight => weight.Key)
            .Select(group => group.Last())
            .ToList();

        // Replaces each step with its position in the list, so the example above becomes [[0,
        // 0.5], [1, 0.3]] as double arrays.
        var stepWeightTable = stepWeights
            .Select((weight, index) => new[] { index, weight.Value })
            .ToArray();

        // Uses an empty TimeConsumption, so the preview entities come from the initial slots
        // rather than the post-processed slot data.
        var initialEntityPrintData = CalculateEntityPrintData(sessionSet, printerState.Slots, new TimeConsumption());

        var previewEntities = initialEntityPrintData
            .ToDictionary(entity => entity.Key, entity => new PreviewEntityDTO(entity.Value));

        // Each printer position component is divided by 1000, so 15000 becomes 15.0.
        var previewContext = new PreviewContextDTO
        {
            Position = new PreviewPositionDTO
            {
                X = printerState.Position.X / 1000.0,
                Y = printerState.Position.Y / 1000.0,
                Z = printerState.Position.Z / 1000.0
            },
            Entities = previewEntities,
            StepWeights = stepWeightTable,
            PrintTime = printTime.TotalTime
        };

        // The body is buffered because the header depends on slot data that exists only after
        // post-processing.
        using var bodyWriter = new StringWriter();

        var (_, slotData) = await postProcessor.PostprocessBlocksAsync(EnumerateBlocks(cancellationToken),
            printerState, printTime.TotalTime, bodyWriter, cancellationToken, true, null);

        var slotPrintData = CreateSlotPrintData(slotData, sessionSet.PrintSettings.Material,
            sessionSet.PrintSettings.Composite);

        // Recomputed from the post-processed slot data and the real print time, unlike the preview
        // copy above.
        var entityPrintData = CalculateEntityPrintData(sessionSet, slotData, printTime);

        var heatupTime = CalculateHeatupTime(slotData, sessionSet.PrintSettings.Material,
            sessionSet.PrintSettings.Composite, cancellationToken);

        cancellationToken.ThrowIfCancellationRequested();

        // The preview context goes into the header as a JSON string.
        var header = BuildGCodeHeader(sessionSet, slotPrintData, entityPrintData, printTime, totalMacros,
            triangleModels, heatupTime, JsonConvert.SerializeObject(previewContext));

        log("G-code header is ready");

        // The post-processed body was buffered, so the header is written first and the body
        // follows it in the output.
        await gcodeWriter.WriteAsync(header.AsMemory(), cancellationToken);
        await gcodeWriter.WriteAsync(bodyWriter.ToString().AsMemory(), cancellationToken);
        await gcodeWriter.FlushAsync(cancellationToken);

        generationService.FinishOperation("Generation");

        return new GenerationResult
        {
            SessionSet = sessionSet,
            Message = string.Empty,
            HeatupTime = heatupTime,
            PrintTime = printTime.TotalTime,
            Timestamp = DateTime.UtcNow
        };

        // A lazy iterator that yields the initialization blocks first and then the built blocks,
        // checking cancellation before each one so a long post-processing pass can stop between
        // blocks.
        IEnumerable<PPBlock> EnumerateBlocks(CancellationToken token)
        {
            foreach (var block in ppBlocks)
            {
                token.ThrowIfCancellationRequested();
                yield return block;
            }

            foreach (var block in blocks)
            {
                token.ThrowIfCancellationRequested();
                yield return block;
            }
        }
    }
}
